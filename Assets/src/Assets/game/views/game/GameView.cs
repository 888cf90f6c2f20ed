/*
 * Runs the in-game HUD. Activate wires each speed button to its speed model and wires the speeds,
 * settings and skill buttons. Render writes the score, labels each speed with its mode name, marks
 * the active one, and shows locked ones through a localized text. The event methods write short
 * localized messages into separate texts, and ClearMessages empties them all.
 */
using System.Linq;
using Assets.game.model.knife;
using DraneTro.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public class GameView : UIView<IGameModel>
    {
        [SerializeField] Text m_score;
        [SerializeField] Text m_message;
        [SerializeField] Text m_award;
        [SerializeField] Text m_soClose;
        [SerializeField] Text m_skillUsed;
        [SerializeField] Text m_questCompleted;
        [SerializeField] GameObject m_speedsPanel;
        [SerializeField] Button m_openSpeeds;
        [SerializeField] Button[] m_speeds;
        [SerializeField] Button m_settings;
        [SerializeField] Button m_skill;

        public Vector3 skillWorldPosition => m_skill.transform.position;

        protected override void Activate()
        {
            // Button i goes with model.speeds[i], so the model needs at least as many speeds as
            // there are buttons. The local copy gives each listener its own speed.
            for (var i = 0; i < m_speeds.Length; i++)
            {
                var speed = model.speeds[i];
                m_speeds[i].onClick.AddListener(() => speed.onSpeedClick());
            }
            // Only opens the speeds panel; SetSpeedsOpened(false) must be called elsewhere to
            // close it.
            m_openSpeeds.onClick.AddListener(() => SetSpeedsOpened(true));
            m_settings.onClick.AddListener(() => model.onSettingsClick());
            m_skill.onClick.AddListener(() => model.onSkillClick());
        }

        protected override void Deactivate()
        {
            foreach (var button in m_speeds)
                button.onClick.RemoveAllListeners();
            m_openSpeeds.onClick.RemoveAllListeners();
            m_settings.onClick.RemoveAllListeners();
            m_skill.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Speed buttons all follow canChangeSpeed, as does the open-speeds button.
        /// </summary>
        protected override void Render()
        {
            m_score.text = model.score.value;
            var canChange = model.canChangeSpeed.value;
            for (var i = 0; i < m_speeds.Length; i++)
            {
                var speed = model.speeds[i];
                // Button i takes the name of KnifeUtils.AllKnifeModes[i], with " *" appended when
                // that speed is active.
                var label = KnifeUtils.AllKnifeModes[i] + (speed.active.value ? " *" : "");
                m_speeds[i].interactable = canChange;
                // Reads the Text on the button itself. A locked speed shows GAME_SPEED_LOCKED with
                // the label as "speed".
                m_speeds[i].GetComponent<Text>().text = speed.enabled.value ? label : "GAME_SPEED_LOCKED".Localize("speed", label);
            }
            // Opening the panel is offered only when more than one speed is enabled.
            m_openSpeeds.gameObject.SetActive(model.speeds.Count(s => s.enabled.value) > 1);
            m_openSpeeds.interactable = canChange;
            // Without a skill icon the skill button is hidden.
            m_skill.gameObject.SetActive(model.skillIcon.value != null);
        }

        public void SetSpeedsOpened(bool opened)
        {
            m_speedsPanel.SetActive(opened);
        }

        /// <summary>
        /// Empties all five message texts.
        /// </summary>
        public void ClearMessages()
        {
            foreach (var text in new[] { m_message, m_award, m_soClose, m_skillUsed, m_questCompleted })
                text.text = "";
        }

        public void OnFlip(int flipsSinceThrow)
        {
            Message("GAME_FLIP".Localize("num", flipsSinceThrow));
        }

        public void OnSoClose()
        {
            m_soClose.text = "GAME_SO_CLOSE".Localize();
        }

        public void OnFailFlip()
        {
            Message("GAME_FAIL".Localize());
        }

        public void OnSkillUsed()
        {
            m_skillUsed.text = "GAME_SKILL".Localize();
        }

        /// <summary>
        /// Only perfectRow reaches the text; flips is passed in as well.
        /// </summary>
        public void OnPerfectFlip(int flips, int perfectRow)
        {
            Message("GAME_PERFECT".Localize("num", perfectRow));
        }

        public void OnScoreStep(int extraStep)
        {
            Message("GAME_STEP".Localize("num", extraStep));
        }

        public void OnSuccessFlip()
        {
            Message("GAME_NICE".Localize());
        }

        public void OnAward(string text)
        {
            m_award.text = text;
        }

        public void OnQuestCompleted()
        {
            m_questCompleted.text = "GAME_QUEST_COMPLETED".Localize();
        }

        public void OnCustomText(string text)
        {
            Message(text);
        }

        /// <summary>
        /// Flip, fail, perfect, step, nice and custom messages all share m_message, so each
        /// replaces the last.
        /// </summary>
        void Message(string text)
        {
            m_message.text = text;
        }
    }
}
