/*
 * Exposes the account's gold and tickets atoms with writable visibility flags for the currency
 * bar. Back clicks go to onBackClick, and currency clicks go to the action given to the
 * constructor.
 */
using System;
using Assets.game.logic.account;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.views.currencies
{
    internal class CurrenciesModel : ICurrenciesModel
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly Action<string> m_onAddCurrency;

        public CurrenciesModel(Action<string> onAddCurrency)
        {
            m_onAddCurrency = onAddCurrency;
        }

        public Action onBackClick { get; set; }
        public IAtom<int> gold => m_account.gold;
        public IAtom<int> tickets => m_account.tickets;
        /// <summary>
        /// Writable atoms for whoever owns the model, exposed read-only through the interface
        /// below. Back starts hidden; gold and tickets start shown.
        /// </summary>
        public Atom<bool> backVisible { get; } = Atom.Value(false);
        public Atom<bool> goldVisible { get; } = Atom.Value(true);
        public Atom<bool> ticketsVisible { get; } = Atom.Value(true);

        IAtom<bool> ICurrenciesModel.backVisible => backVisible;
        IAtom<bool> ICurrenciesModel.goldVisible => goldVisible;
        IAtom<bool> ICurrenciesModel.ticketsVisible => ticketsVisible;

        public void OnBackClick()
        {
            onBackClick.TryInvoke();
        }

        /// <summary>
        /// Passes "gold" or "tickets", as sent by the view, to the constructor's action.
        /// </summary>
        public void OnCurrencyClick(string currency)
        {
            m_onAddCurrency(currency);
        }
    }
}
