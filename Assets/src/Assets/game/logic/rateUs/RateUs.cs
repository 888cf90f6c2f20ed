using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.rateUs
{
    public class RateUs
    {
        private readonly Atom<int> m_rating = AtomStorage.IntValue(Locator.Resolve<IStorage>(), "rateus.rating", 0);

        /// <summary>
        /// 0 until the player rates the game.
        /// </summary>
        public IAtom<int> rating { get { return m_rating; } }

        /// <summary>
        /// A dismissed rating (null) keeps the one given before.
        /// </summary>
        public void SetRating(int? rating)
        {
            if (rating.HasValue)
                m_rating.value = rating.Value;
        }
    }
}
