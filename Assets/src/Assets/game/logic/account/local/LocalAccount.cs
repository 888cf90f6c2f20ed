/*
 * Keeps the player's account on the device. Balances, best score, selected knife and level, and
 * the lists of owned knives and levels live in atoms read from storage, with LocalAccountSettings
 * supplying the defaults for a new account. Selections succeed only for owned ids, spins are paid
 * in gold or tickets, and rewards add to the atoms. Owned lists grow without duplicates.
 */
using System;
using System.Linq;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.account.local
{
    public class LocalAccount : IAccount
    {
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        private readonly Atom<int> m_gold;
        private readonly Atom<int> m_tickets;
        private readonly Atom<int> m_bestScore;
        private readonly Atom<string> m_activeKnife;
        private readonly Atom<string> m_activeLevel;
        private readonly Atom<string[]> m_knives;
        private readonly Atom<string[]> m_levels;

        public LocalAccount(LocalAccountSettings settings)
        {
            // Gold, tickets and best score come from AtomStorage under their keys, seeded with the
            // settings values. This class never calls Set for them, so writing them back is left
            // to AtomStorage.
            m_gold = AtomStorage.IntValue(m_storage, "account.gold", settings.startGold);
            m_tickets = AtomStorage.IntValue(m_storage, "account.tickets", settings.startTickets);
            m_bestScore = AtomStorage.IntValue(m_storage, "account.best", 0);
            // The selection atoms take the stored id, or the start knife or level if none is
            // stored. Select writes them back by hand.
            m_activeKnife = Atom.Value(m_storage.Get("account.knife", settings.startKnife));
            m_activeLevel = Atom.Value(m_storage.Get("account.level", settings.startLevel));
            // When nothing is stored, a new account owns just the start knife and the start level,
            // so the default selections are owned.
            m_knives = Atom.Value(m_storage.Get("account.knives", new[] { settings.startKnife }));
            m_levels = Atom.Value(m_storage.Get("account.levels", new[] { settings.startLevel }));
            // The fee is not stored; it comes from the settings on every run.
            spinGoldFee = Atom.Value(settings.spinGoldFee);
        }

        public IAtom<int> gold { get { return m_gold; } }
        public IAtom<int> tickets { get { return m_tickets; } }
        public IAtom<string> activeKnife { get { return m_activeKnife; } }
        public IAtom<string> activeLevel { get { return m_activeLevel; } }
        public IAtom<int> bestScore { get { return m_bestScore; } }
        public IAtom<int> spinGoldFee { get; private set; }

        public bool HasKnife(string knifeId)
        {
            return m_knives.value.Contains(knifeId);
        }

        public bool HasLevel(string levelId)
        {
            return m_levels.value.Contains(levelId);
        }

        public void SelectKnife(string knifeId)
        {
            Select(m_activeKnife, "account.knife", HasKnife(knifeId), knifeId);
        }

        public void SelectLevel(string levelId)
        {
            Select(m_activeLevel, "account.level", HasLevel(levelId), levelId);
        }

        public bool CanSpin()
        {
            // True when either currency is enough, for example with 0 gold but 1 ticket.
            return CanSpin(SpinType.Gold) || CanSpin(SpinType.Tickets);
        }

        public bool CanSpin(SpinType type)
        {
            // Gold needs at least the fee, so with a fee of 100 a balance of exactly 100 can spin
            // and drops to 0. Tickets need one or more.
            return type == SpinType.Gold ? m_gold.value >= spinGoldFee.value : m_tickets.value > 0;
        }

        public void Spin(SpinType type)
        {
            // Paying without enough of the chosen currency throws, and nothing is deducted.
            if (!CanSpin(type))
                throw new InvalidOperationException("Can't pay for a spin with " + type);
            if (type == SpinType.Gold)
                m_gold.value -= spinGoldFee.value;
            else
                m_tickets.value -= 1;
        }

        public void GiveFlipReward(int gold, int score)
        {
            m_gold.value += gold;
            // The best score only ever rises: a round of 30 after a best of 40 keeps 40. The gold
            // is added either way.
            if (score > m_bestScore.value)
                m_bestScore.value = score;
        }

        public void GiveGoldReward(int gold)
        {
            m_gold.value += gold;
        }

        public void GrantKnife(string knifeId)
        {
            Add(m_knives, "account.knives", knifeId);
        }

        public Future GrantAward(AwardDef award)
        {
            // The award is applied inside Future.Sync. Knife and level awards go through the
            // duplicate-ignoring Add, so granting one already owned changes nothing.
            return Future.Sync(() =>
            {
                switch (award.type)
                {
                    case AwardType.Gold:
                        m_gold.value += award.amount;
                        break;
                    case AwardType.Ticket:
                        m_tickets.value += award.amount;
                        break;
                    case AwardType.Knife:
                        GrantKnife(award.awardKey);
                        break;
                    case AwardType.Level:
                        Add(m_levels, "account.levels", award.awardKey);
                        break;
                    default:
                        throw new ArgumentException("Unknown award type " + award.type);
                }
            });
        }

        private void Select(Atom<string> atom, string key, bool owned, string id)
        {
            // Selecting an unowned id throws before the atom or storage change.
            if (!owned)
                throw new InvalidOperationException("Not owned: " + id);
            atom.value = id;
            m_storage.Set(key, id);
        }

        private void Add(Atom<string[]> atom, string key, string id)
        {
            // A duplicate id is ignored, so a list never holds the same id twice.
            if (atom.value.Contains(id))
                return;
            // A new array is built and assigned rather than changed in place: ["a"] plus "b"
            // becomes ["a", "b"]. The new array is then saved under the key.
            atom.value = atom.value.Concat(new[] { id }).ToArray();
            m_storage.Set(key, atom.value);
        }
    }
}
