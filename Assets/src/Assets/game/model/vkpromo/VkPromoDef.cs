/*
 * Reads a social promo's settings: an award for logging in, an award for inviting friends, and two
 * integers for an initial friend count and a step. Both award nodes are read unconditionally.
 */
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.vkpromo
{
    public class VkPromoDef
    {
        public readonly AwardDef loginAward;
        public readonly AwardDef friendInviteAward;
        public readonly int friendsRequiredInitial;
        public readonly int friendsRequiredStep;

        public VkPromoDef(RawNode node)
        {
            loginAward = new AwardDef(node.GetNode("login_award"));
            friendInviteAward = new AwardDef(node.GetNode("friend_invite_award"));
            friendsRequiredInitial = node.GetInt("friends_required_initial");
            friendsRequiredStep = node.GetInt("friends_required_step");
        }
    }
}
