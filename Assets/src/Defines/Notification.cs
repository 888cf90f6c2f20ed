/*
 * Notification identifiers; the daily bonus uses id 1.
 */
namespace Defines
{
    public static class Notification
    {
        public const int DailyBonusId = 1;
    }
}
