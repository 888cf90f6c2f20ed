/*
 * Contract of the currency bar model: counts, visibility flags and click handlers for back and
 * currencies.
 */
using DraneTro.Async;

namespace Assets.game.views.currencies
{
    public interface ICurrenciesModel
    {
        IAtom<int> gold { get; }
        IAtom<int> tickets { get; }
        IAtom<bool> backVisible { get; }
        IAtom<bool> goldVisible { get; }
        IAtom<bool> ticketsVisible { get; }
        void OnBackClick();
        void OnCurrencyClick(string currency);
    }
}
