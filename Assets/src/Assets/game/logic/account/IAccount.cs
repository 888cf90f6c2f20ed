/*
 * Contract for the player's wallet and unlocks. It exposes observable gold, tickets, selected
 * knife and level, best score and spin fee. Its methods pay for spins, grant rewards and unlocks,
 * and select only owned items.
 */
using Assets.game.model.shared.award;
using DraneTro.Async;

namespace Assets.game.logic.account
{
    public interface IAccount
    {
        IAtom<int> gold { get; }
        IAtom<int> tickets { get; }
        IAtom<string> activeKnife { get; }
        IAtom<string> activeLevel { get; }
        IAtom<int> bestScore { get; }
        IAtom<int> spinGoldFee { get; }

        bool HasKnife(string knifeId);
        bool HasLevel(string levelId);
        void SelectKnife(string knifeId);
        void SelectLevel(string levelId);
        bool CanSpin();
        bool CanSpin(SpinType type);
        void Spin(SpinType type);
        void GiveFlipReward(int gold, int score);
        void GiveGoldReward(int gold);
        void GrantKnife(string knifeId);
        Future GrantAward(AwardDef award);
    }
}
