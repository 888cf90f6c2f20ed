// Stand-in for the Simple Android Notifications asset: small icon kinds.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Message
    }
}
