/*
 * Kinds of award; AwardUtils maps a config type string to one.
 */
namespace Assets.game.model.shared.award
{
    public enum AwardType
    {
        Gold,
        Ticket,
        Knife,
        Level
    }
}
