/*
 * Replaces a scheduled Android local notification identified by an id. Any pending notification
 * with that id is cancelled, and then a new one is sent with the given message and delay.
 */
using System;
using DraneTro.Async;

namespace Assets.game.scenes.commands
{
    internal sealed class RegisterNotificationCommand
    {
        private int m_id;
        private string m_message;
		private TimeSpan? m_delay;

		public RegisterNotificationCommand(int id, string message, TimeSpan? delay)
        {
            m_id = id;
			m_delay = delay;
            m_message = message;
        }

        public Future Execute()
        {
            return Future.Sync(() =>
            {
                // Cancelling first means a null, zero or negative delay simply removes the pending
                // notification. Reusing an id replaces the earlier notification instead of adding
                // a second one.
                SimpleAndroidNotifications.NotificationManager.Cancel(m_id);

				if(m_delay.HasValue){
					var timeInterval = m_delay.Value;
					if (timeInterval > TimeSpan.Zero)
                    {
						// The app's product name is used as the title, and the message doubles as
						// the ticker text.
						SimpleAndroidNotifications.NotificationManager.Send(new SimpleAndroidNotifications.NotificationParams()
                        {
                            Id = m_id,
							Delay = timeInterval,
                            Title = UnityEngine.Application.productName,
                            Message = m_message,
                            Ticker = m_message,
                            Sound = true,
                            Vibrate = false,
                            Light = false,
							SmallIcon = SimpleAndroidNotifications.NotificationIcon.Message,
                            SmallIconColor = new UnityEngine.Color(0.2F, 0.2666667F, 0.2666667F),
                            LargeIcon = "app_icon",
                        });
					}
				}


            });
        }
    }
}
