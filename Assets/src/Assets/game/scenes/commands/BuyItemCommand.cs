/*
 * Runs one purchase and turns its outcome into a BuyItemCommandResult. Payment depends on the
 * price type: either a real-money store purchase, or rewarded ads whose views are counted per item
 * key. Once paid, every award is granted on the account, and then each is shown on a grab screen.
 * The trailing Catch handlers map the exceptions raised along the way to Processed, Failure (after
 * an alert) or Cancelled.
 */
using System;
using DraneTro.Async;
using DraneTro.Purchasing;
using DraneTro.Unity;
using Assets.game.logic.ads;
using Assets.game.logic.adsStore;
using Assets.game.logic.analytics;
using Assets.game.logic.account;
using Assets.game.model.shared;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.scenes.alertBox;
using Assets.game.scenes.storeGrab;
using DraneTro.Logging;
using DraneTro.Localization;
using DraneTro.Social;


namespace Assets.game.scenes.commands
{
    internal class BuyItemCommand
    {
        /// <summary>
        /// Marker exceptions used only to steer Execute's chain into its matching Catch handlers.
        /// </summary>
        private class NoAdsAvailableException : Exception
        {
            public NoAdsAvailableException() : base() { }
        }

        private class AdsProcessedException : Exception
        {
            public AdsProcessedException() : base() { }
        }

        private static readonly ILog m_log = LogManager.GetLogger(typeof(BuyItemCommand));

        /// <summary>
        /// Services are resolved from the Locator when each command instance is constructed.
        /// </summary>
        private readonly IStore m_store = Locator.Resolve<DraneTro.Purchasing.IStore>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly AdsStore m_adsStore = Locator.Resolve<AdsStore>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();

        private readonly string m_itemKey;
        private readonly PriceDef m_priceDef;
        /// <summary>
        /// A params array, so a caller may pass several awards. The grant and grab steps each walk
        /// all of them.
        /// </summary>
        private readonly AwardDef[] m_awardDef;

        public BuyItemCommand(string itemKey, PriceDef priceDef, params AwardDef[] awardDef)
        {
            m_itemKey = itemKey;
            m_priceDef = priceDef;
            m_awardDef = awardDef;
        }

        public Future<BuyItemCommandResult> Execute()
        {
            return Future.Run(() =>
            {
                switch (m_priceDef.type)
                {
                    case PriceType.Real:
                        return m_store.BuyProduct(m_itemKey);
                    case PriceType.Ads:
                        // Checked before showing anything, so a missing ad ends as an alert plus
                        // Failure rather than an ad attempt.
                        if (m_ads.IsCollectionRewardedReady == false)
                        {
                            throw new NoAdsAvailableException();
                        }
                        return m_ads.ShowCollectionRewarded().Then(() =>
                        {
                            // Each watched ad adds one view, and amount is the price in views. If
                            // Left still reports views remaining (for example 2 left after the
                            // first view of a 3-view price), AdsProcessedException skips the grant
                            // and grab steps and the result is Processed.
                            m_adsStore.Add(m_itemKey, count: 1);
                            if (m_adsStore.Left(m_itemKey, m_priceDef.amount) > 0)
                            {
                                throw new AdsProcessedException();
                            }
                            return Future.Value();
                        });
                    default:
                        throw new ArgumentException("Unknown price type " + m_priceDef.type);
                }
            }).Then(() =>
            {
                // All awards are granted before any grab screen is shown.
                return Future.ForEach(m_awardDef, (award) =>
                {
                    return m_account.GrantAward(award);
                });
            }).Then(() =>
            {
                return Future.ForEach(m_awardDef, (award) =>
                {
                    return m_router.OpenGrab(Localization.Localize("GREAT_PURCHASE"), award);
                });
            }).Then(() =>
            {
                return Future.Value<BuyItemCommandResult>(BuyItemCommandResult.Success);
            }).Catch((AdsProcessedException ex) =>
            {
                return BuyItemCommandResult.Processed;
            }).CatchAsync((NoAdsAvailableException ex) =>
            {
                string title = Localization.Localize("NO_ADS_AVAILABLE_TITLE");
                // The description differs when a rewarded ad is still loading.
                string message = m_ads.IsRewardedAdLoading == true ? Localization.Localize("NO_ADS_AVAILABLE_FAST_DESC") : Localization.Localize("NO_ADS_AVAILABLE_DESC");
                string ok = Localization.Localize("NO_ADS_AVAILABLE_OK");
                return Future.Value().Then(() =>
                {
                    // The chosen button is ignored, and the command reports Failure after the
                    // alert completes.
                    return m_router.Alert(title, message, true, negative: null, positive: ok);
                }).Then(() =>
                {
                    return Future.Value(BuyItemCommandResult.Failure);
                });
            }).CatchAsync((StoreException ex) =>
            {
                // This handler is given the predicate ex.error == StoreError.UserError, so it
                // applies to that error. It logs, shows a store-connection alert, and reports
                // Failure.
                m_log.ErrorFormat("BuyItemCommandFailed: {0}", ex);
                // The title is the StoreError name itself, not a localized string.
                string title = ex.error.ToString();
                string message = Localization.Localize("NO_STORE_CONNECTION_DESC", "social", GetSocialNetworkLocalizedString());
                string ok = Localization.Localize("NO_STORE_CONNECTION_OK");
                return Future.Value().Then(() =>
                {
                    return m_router.Alert(title, message, true, negative: null, positive: ok);
                }).Then(() =>
                {
                    return Future.Value(BuyItemCommandResult.Failure);
                });
            }, ex => ex.error == StoreError.UserError).Catch((OperationCanceledException ex) =>
            {
                // A cancelled operation yields Cancelled with no alert.
                return BuyItemCommandResult.Cancelled;
            });
        }

        private static string GetSocialNetworkLocalizedString()
        {
            // Fills the social placeholder in NO_STORE_CONNECTION_DESC.
            return Localization.Localize("GOOGLEPLAY");
        }
    }
}
