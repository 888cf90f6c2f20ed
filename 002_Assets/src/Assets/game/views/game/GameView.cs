using Assets.game.model.knife;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public class GameView : UIView<IGameModel>
    {
        [SerializeField] Text m_score;
        [SerializeField] Text m_message;
        [SerializeField] Text m_award;
        [SerializeField] GameObject m_speedsPanel;
        [SerializeField] Button[] m_speeds;
        [SerializeField] Button m_settings;
        [SerializeField] Button m_skill;

        public Vector3 skillWorldPosition => m_skill.transform.position;

        protected override void Activate()
        {
            for (var i = 0; i < m_speeds.Length; i++)
            {
                var speed = model.speeds[i];
                m_speeds[i].onClick.AddListener(() => speed.onSpeedClick());
            }
            m_settings.onClick.AddListener(() => model.onSettingsClick());
            m_skill.onClick.AddListener(() => model.onSkillClick());
        }

        protected override void Deactivate()
        {
            foreach (var button in m_speeds)
                button.onClick.RemoveAllListeners();
            m_settings.onClick.RemoveAllListeners();
            m_skill.onClick.RemoveAllListeners();
        }

        protected override void Render()
        {
            m_score.text = model.score.value;
            var canChange = model.canChangeSpeed.value;
            for (var i = 0; i < m_speeds.Length; i++)
            {
                var speed = model.speeds[i];
                m_speeds[i].interactable = canChange && speed.enabled.value;
                m_speeds[i].GetComponent<Text>().text = KnifeUtils.AllKnifeModes[i] + (speed.active.value ? " *" : "");
            }
            m_skill.gameObject.SetActive(model.skillIcon.value != null);
        }

        public void SetSpeedsOpened(bool opened)
        {
            m_speedsPanel.SetActive(opened);
        }

        public void OnFlip(int flipsSinceThrow)
        {
            Message("Flip x" + flipsSinceThrow);
        }

        public void OnSoClose()
        {
            Message("So close!");
        }

        public void OnFailFlip()
        {
            Message("Fail");
        }

        public void OnSkillUsed()
        {
            Message("Skill!");
        }

        public void OnPerfectFlip(int flips, int perfectRow)
        {
            Message("Perfect x" + perfectRow);
        }

        public void OnScoreStep(int extraStep)
        {
            Message("Step +" + extraStep);
        }

        public void OnSuccessFlip()
        {
            Message("Nice!");
        }

        public void OnAward(string text)
        {
            m_award.text = text;
        }

        public void OnQuestCompleted()
        {
            Message("Quest completed!");
        }

        public void OnCustomText(string text)
        {
            Message(text);
        }

        void Message(string text)
        {
            m_message.text = text;
        }
    }
}
