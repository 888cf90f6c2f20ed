using System.Linq;
using OEPFramework;

namespace Assets.game.model.ads
{
    public class AdsDef
    {
        public readonly int interstitialDefeats;
        public readonly int[] gameRewardedRewards;

        public AdsDef(RawNode node)
        {
            // An interstitial is offered after every this many defeats.
            interstitialDefeats = node.GetInt("interstitial_defeats");
            // Game rewarded ads give these amounts in turn, the last one repeating.
            gameRewardedRewards = node.GetStringArray("game_rewarded_rewards").Select(int.Parse).ToArray();
        }
    }
}
