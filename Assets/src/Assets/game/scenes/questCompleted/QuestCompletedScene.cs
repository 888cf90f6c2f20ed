/*
 * Shows a quest screen with a localized title, the quest description and its award line, and one
 * Close button that goes Back. All texts are read once, when the scene is built, with Atom.Value.
 */
using Assets.game.logic.quests;
using Assets.game.model.shared.award;
using Assets.game.scenes.helpers;
using Assets.game.views.list;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.questCompleted
{
    /// <summary>
    /// The quest's title, text and award; closing pops the scene, which completes the router's
    /// future.
    /// </summary>
    internal class QuestCompletedScene : SingleViewScene<ListView, ListModel>
    {
        /// <summary>
        /// Uses the QUEST_COMPLETED title key.
        /// </summary>
        public QuestCompletedScene() : this("QUEST_COMPLETED")
        {
        }

        /// <summary>
        /// Lets subclasses pick their own title key. The quest title is passed into it as the
        /// "title" argument.
        /// </summary>
        protected QuestCompletedScene(string titleKey)
        {
            var questHelper = new QuestHelper();
            var def = Locator.Resolve<Quests>().currentDef;
            // Produces the amount, a space, then the award key, or the key for the award type when
            // awardKey is null. An amount of 50 with key K gives "50 K". With no current quest or
            // no award it is empty.
            var award = def != null && def.award != null ? def.award.amount + " " + (def.award.awardKey ?? AwardUtils.GetAwardTypeKey(def.award.type)) : "";
            CreateView(ListView.PREFAB, new ListModel
            {
                title = Atom.Value(titleKey.Localize("title", questHelper.GetQuestLocalizedTitle())),
                text = Atom.Value(questHelper.GetQuestLocalizedDescription() + "\n" + award),
                items = new[] { new ListItemModel("Close", "CLOSE", () => Back()) }
            });
        }
    }
}
