/*
 * Result screen shown after a game. Activate wires six buttons to the model's callbacks. Render
 * copies the score, the localized best score and quest line and the ad award into texts, and
 * toggles the roulette, ads, skill-ad and quest-skip controls. Deactivate strips the listeners
 * from those buttons. OnSkillUsed replaces the skill-ad text, and adsPoint and skillAdsPoint
 * expose the world positions of two controls.
 */
using System;
using DraneTro.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.gameResult
{
    public class GameResultView : UIView<IGameResultModel>
    {
        [SerializeField] Text m_score;
        [SerializeField] Text m_bestScore;
        [SerializeField] Text m_quest;
        [SerializeField] Text m_adsAward;
        [SerializeField] Text m_skillAds;
        [SerializeField] Button m_play;
        [SerializeField] Button m_menu;
        [SerializeField] Button m_collection;
        [SerializeField] Button m_roulette;
        [SerializeField] Button m_ads;
        [SerializeField] Button m_questSkip;

        public Vector3 adsPoint => m_ads.transform.position;
        public Vector3 skillAdsPoint => m_skillAds.transform.position;

        protected override void Activate()
        {
            // Each listener fetches the model's callback on click, not when wired, so a callback
            // reassigned on the model after Activate is the one that runs.
            Listen(m_play, () => model.onPlayClick);
            Listen(m_menu, () => model.onMenuClick);
            Listen(m_collection, () => model.onCollectionClick);
            Listen(m_roulette, () => model.onRouletteClick);
            Listen(m_ads, () => model.onAdsClick);
            Listen(m_questSkip, () => model.onQuestSkip);
        }

        protected override void Deactivate()
        {
            // RemoveAllListeners also drops listeners added elsewhere to these six buttons, not
            // only the ones Activate added.
            foreach (var button in new[] { m_play, m_menu, m_collection, m_roulette, m_ads, m_questSkip })
                button.onClick.RemoveAllListeners();
        }

        protected override void Render()
        {
            m_score.text = model.score.value;
            m_bestScore.text = "GAME_RESULT_BEST".Localize("num", model.bestScore.value);
            // The fraction becomes a whole percent, e.g. 0.734 gives 73, which is passed as the
            // progress argument of the localized quest text.
            var progress = Mathf.RoundToInt(model.questProgress.value * 100);
            m_quest.text = "GAME_RESULT_QUEST".Localize("title", model.questTitle.value, "number", model.questNumber.value, "text", model.questText.value, "progress", progress);
            m_adsAward.text = model.adsAward.value;
            m_roulette.interactable = model.canSpinRoulette.value;
            m_ads.gameObject.SetActive(model.isAdsAvailable.value);
            // The skill-ad text shows only when ads are available and a skill icon is set; a null
            // icon hides it even when ads are available.
            m_skillAds.gameObject.SetActive(model.isAdsAvailable.value && model.skillAdsIcon.value != null);
            m_questSkip.gameObject.SetActive(model.questCanClose.value);
        }

        public void OnSkillUsed()
        {
            m_skillAds.text = "GAME_RESULT_SKILL_BONUS".Localize();
        }

        /// <summary>
        /// Takes a getter rather than the Action itself, so the callback is looked up at click
        /// time.
        /// </summary>
        static void Listen(Button button, Func<Action> action)
        {
            button.onClick.AddListener(() => action().TryInvoke());
        }
    }
}
