using Assets.game.logic.account;
using Assets.game.logic.quests;
using Assets.game.model.shared.price;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.commands
{
    internal sealed class CompleteQuestCommand
    {
        /// <summary>
        /// Skipping a quest that is not done yet costs one rewarded ad.
        /// </summary>
        private static readonly PriceDef SkipPrice = new PriceDef(PriceType.Ads, 1);

        private readonly Quests m_quests = Locator.Resolve<Quests>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();
        private bool m_tryBuyCompletion;

        public CompleteQuestCommand SetTryBuyCompletion(bool tryBuy)
        {
            m_tryBuyCompletion = tryBuy;
            return this;
        }

        /// <summary>
        /// An unlocked quest is completed; one still locked only when its completion is bought.
        /// </summary>
        public Future Execute()
        {
            var quest = m_quests.currentQuest;
            if (quest == null)
                return Future.Value();
            if (quest.unlocked)
                return Complete();
            if (!m_tryBuyCompletion)
                return Future.Value();
            return new BuyItemCommand("quest." + quest.id, SkipPrice).Execute().
                Then(result => result == BuyItemCommandResult.Success ? Complete() : Future.Value());
        }

        /// <summary>
        /// The award is granted before any screen opens, and the chain moves on to the next quest
        /// only after the completed one has been shown.
        /// </summary>
        private Future Complete()
        {
            var award = m_quests.currentDef.award;
            return Future.Value().
                Then(() => award == null ? Future.Value() :
                    m_account.GrantAward(award).Then(() => m_router.OpenGrab(Localization.Localize("YOUR_AWARD"), award))).
                Then(() => m_router.ShowQuestCompleted()).
                Then(() =>
                {
                    m_quests.Complete();
                    return m_quests.currentDef != null ? m_router.ShowQuestNext() : Future.Value();
                });
        }
    }
}
