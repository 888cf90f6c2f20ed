/*
 * Runs one flip round. It owns the Knife, forwards throws and frame updates to it, and turns each
 * successful landing into score plus a ThrowInfo holding that throw's gold parts. Gravity and turn
 * rate come per mode from the settings under knife_modes/<mode>/. Until SetKnifeMode has run,
 * gravity stays 0 and Knife ignores every throw. A failed landing only breaks the perfect streak.
 */
using System;
using System.Linq;
using Assets.game.model.knife;
using OEPFramework;

namespace Assets.game.logic.playground
{
    public class Game
    {
        public event Action<int> scoreChanged;
        public event Action<KnifeMode> knifeModeChanged;
        public event Action<ThrowInfo> onThrowSuccess;

        private readonly KnivesRepoDef m_knives;
        private readonly RawNode m_settings;
        /// <summary>
        /// Perfect landings in a row. Any non-perfect success, a failed throw or Restart sets it
        /// back to 0.
        /// </summary>
        private int m_perfectRow;

        public Knife knife { get; private set; }
        public KnifeDef knifeDef { get { return knife.def; } }
        public KnifeMode knifeMode { get; private set; }
        public int score { get; private set; }

        public Game(RawNode knivesConfig, RawNode settings)
        {
            m_knives = new KnivesRepoDef(knivesConfig);
            m_settings = settings;
            knife = new Knife(settings);
            knife.throwSuccess += OnThrowSuccess;
            knife.throwFail += deltaAngle => m_perfectRow = 0;
        }

        public void SetKnifeMode(string knifeId, KnifeMode mode)
        {
            // First throws for a knife id the config does not list, before the knife or the mode
            // changes.
            KnifeDef def = m_knives.knives.First(k => k.id == knifeId);
            string path = "knife_modes/" + mode + "/";
            knife.Setup(def, m_settings.GetFloat(path + "gravity"), m_settings.GetFloat(path + "turn_rate"));

            knifeMode = mode;
            if (knifeModeChanged != null)
                knifeModeChanged(mode);
        }

        public void Restart()
        {
            m_perfectRow = 0;
            // scoreChanged fires only if the score was not already 0.
            SetScore(0);
            knife.Restart();
        }

        public void Throw(float force)
        {
            knife.Throw(force);
        }

        public void Update(float dt)
        {
            knife.Update(dt);
        }

        private void OnThrowSuccess(int flips, bool isPerfect, SkillType skill)
        {
            // The streak counts this landing. The third perfect in a row gives perfectRow 3, and
            // with gold_per_perfect 5 that makes perfectGold 15 below.
            m_perfectRow = isPerfect ? m_perfectRow + 1 : 0;

            // A step is reached each time the score passes a multiple of score_step: with a step
            // of 10, going from 8 to 12 reaches step 1.
            int before = score;
            int step = m_settings.GetInt("score_step");
            SetScore(score + flips);
            // extraStep is the step reached, or -1 when no multiple was crossed or score_step is 0
            // or less. A jump from 8 to 25 with step 10 crosses two multiples but reports only
            // step 2 and pays gold_per_step once.
            int extraStep = step > 0 && score / step > before / step ? score / step : -1;

            int skillGold = 0;
            // Perfect gold needs both a perfect landing and the knife's PerfectGold skill. The
            // flag is added to the skills reported as used.
            if (isPerfect && (knifeDef.skill & SkillType.PerfectGold) != 0)
            {
                skill |= SkillType.PerfectGold;
                skillGold = m_settings.GetInt("skill_perfect_gold");
            }

            // The info carries the score this throw earned; the round's total stays in score.
            var info = new ThrowInfo
            {
                flips = flips,
                score = score - before,
                perfectRow = isPerfect ? m_perfectRow : 0,
                skill = skill,
                extraStep = extraStep,
                flipsGold = flips * m_settings.GetInt("gold_per_flip"),
                perfectGold = isPerfect ? m_perfectRow * m_settings.GetInt("gold_per_perfect") : 0,
                extraStepGold = extraStep != -1 ? m_settings.GetInt("gold_per_step") : 0,
                skillGold = skillGold
            };

            if (onThrowSuccess != null)
                onThrowSuccess(info);
        }

        private void SetScore(int value)
        {
            // Setting the same score again raises no event.
            if (score == value)
                return;
            score = value;
            if (scoreChanged != null)
                scoreChanged(value);
        }
    }
}
