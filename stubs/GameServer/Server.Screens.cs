// Game server stand-in: what the screen frame asks for besides the games (Server.Games.cs): the footer info.
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        public int physical;
        public int practiceNotificationCount;
        /// <summary>Seconds the client waits before it asks for the footer info again.</summary>
        public int pollingTimeInterval;

        private void ResetScreens()
        {
            physical = 100;
            practiceNotificationCount = 0;
            pollingTimeInterval = 60;
        }

        [Endpoint("footer/info", Needs.Session)]
        private object FooterInfo(Call call)
        {
            return new JObject
            {
                ["unread_count"] = call.user.gifts.Count,
                ["physical"] = physical,
                ["practice_notification_count"] = practiceNotificationCount,
                ["polling_time_interval"] = pollingTimeInterval,
            };
        }
    }
}
