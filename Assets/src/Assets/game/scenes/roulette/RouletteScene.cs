/*
 * Offers three ways to pay for a roulette spin: gold, tickets or a rewarded ad. Each button is
 * enabled through an atom that checks whether that payment is possible now. Every payment is
 * turned into a Future and passed to Spin. Once the payment resolves, Spin draws an award, grants
 * it to the account and opens the grab screen with it.
 */
using System;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.roulette;
using Assets.game.views.list;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.roulette
{
    /// <summary>
    /// A spin paid with gold, tickets or a rewarded ad; the drawn award is granted, then grabbed.
    /// </summary>
    internal class RouletteScene : SingleViewScene<ListView, ListModel>
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly Roulette m_roulette = Locator.Resolve<Roulette>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();

        public RouletteScene()
        {
            // The title re-reads spinGoldFee inside an atom, so it follows fee changes. Each
            // button's fourth argument is an Atom.Func over CanSpin or the ad's readiness.
            CreateView(ListView.PREFAB, new ListModel
            {
                title = Atom.Func(() => "ROULETTE_TITLE".Localize("gold", m_account.spinGoldFee.value)),
                items = new[]
                {
                    new ListItemModel("Spin", "ROULETTE_SPIN_GOLD", () => Spin(Future.Sync(() => m_account.Spin(SpinType.Gold))),
                        Atom.Func(() => m_account.CanSpin(SpinType.Gold))),
                    new ListItemModel("SpinTickets", "ROULETTE_SPIN_TICKETS", () => Spin(Future.Sync(() => m_account.Spin(SpinType.Tickets))),
                        Atom.Func(() => m_account.CanSpin(SpinType.Tickets))),
                    new ListItemModel("SpinAds", "ROULETTE_SPIN_ADS", () => Spin(m_ads.ShowRouletteRewarded()),
                        Atom.Func(() => m_ads.IsRouletteRewardedReady))
                }
            });
        }

        protected override bool? backButtonVisible
        {
            get { return true; }
        }

        protected override bool? ticketsVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Payment must finish before the award is drawn, and the grant must finish before the grab
        /// screen opens. Cancellation is caught at the end, so a cancelled payment or ad simply
        /// stops the chain.
        /// </summary>
        private Future Spin(Future paid)
        {
            return paid.Then(() =>
            {
                // Draws the award only after payment, so a cancelled payment draws nothing.
                var award = m_roulette.Spin();
                return m_account.GrantAward(award).Then(() => router.OpenGrab("YOUR_AWARD".Localize(), award));
            }).Catch<OperationCanceledException>();
        }
    }
}
