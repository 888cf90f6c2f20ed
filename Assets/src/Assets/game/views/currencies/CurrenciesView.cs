/*
 * Draws the currency bar: back, gold and ticket buttons with their counts, and a toast line.
 * Button clicks are forwarded to the model with the currency name "gold" or "tickets". Render
 * shows or hides each button from the model's flags and writes both counts.
 */
using DraneTro.Async;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.currencies
{
    public class CurrenciesView : UIView<ICurrenciesModel>
    {
        [SerializeField] Button m_back;
        [SerializeField] Button m_gold;
        [SerializeField] Button m_tickets;
        [SerializeField] Text m_goldText;
        [SerializeField] Text m_ticketsText;
        [SerializeField] Text m_toast;

        /// <summary>
        /// The pending hide of the current toast. Toast disposes it before starting another.
        /// </summary>
        Timer m_toastTimer;

        protected override void Activate()
        {
            m_back.onClick.AddListener(() => model.OnBackClick());
            m_gold.onClick.AddListener(() => model.OnCurrencyClick("gold"));
            m_tickets.onClick.AddListener(() => model.OnCurrencyClick("tickets"));
        }

        protected override void Deactivate()
        {
            m_back.onClick.RemoveAllListeners();
            m_gold.onClick.RemoveAllListeners();
            m_tickets.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Runs on model changes and sets visibility and counts together.
        /// </summary>
        protected override void Render()
        {
            m_back.gameObject.SetActive(model.backVisible.value);
            m_gold.gameObject.SetActive(model.goldVisible.value);
            m_tickets.gameObject.SetActive(model.ticketsVisible.value);
            m_goldText.text = model.gold.value.ToString();
            m_ticketsText.text = model.tickets.value.ToString();
        }

        /// <summary>
        /// A short message over every scene; a newer one replaces it.
        /// </summary>
        public void Toast(string text)
        {
            // Disposing the old timer keeps its hide from cutting a newer toast short.
            if (m_toastTimer != null)
                m_toastTimer.Dispose();
            m_toast.text = text;
            m_toast.gameObject.SetActive(true);
            // Hides the toast after 2 seconds unless another toast disposes this timer first.
            m_toastTimer = Timer.Delayed(2f, () => m_toast.gameObject.SetActive(false));
        }

        /// <summary>
        /// Coins flying from a point into the counter, shown as a toast.
        /// </summary>
        public void Simulate(string currency, int amount, Vector3 from)
        {
            // A currency of "gold" with 50 shows "+50 gold".
            Toast("+" + amount + " " + currency);
        }
    }
}
