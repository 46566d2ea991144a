/*
 * Backwash that queues a notification with the Notifier singleton when it runs. The notification
 * is either built from a name, a description and an appearance time, or passed in ready-made.
 */
using Assets.Scripts.Notifications;
using Assets.Scripts.Tools;


namespace Assets.Scripts.Quests.Backwashes {
    public class NotificationBW : Backwash {
        private readonly Notification _notification;

        public NotificationBW(string name, string description, float timeToAppear) {
            this._notification = new Notification(name, description, timeToAppear);
        }

        public NotificationBW(Notification notification) {
            this._notification = notification;
        }

        public override string GetDescription() {
            return string.Empty;
        }

        /// <summary>
        /// Every run queues the same stored Notification instance, and the adventure and party are
        /// not used.
        /// </summary>
        public override void Run(Adventure adventure, Party party) {
            this.Run();
        }

        public override void Run() {
            Singleton<Notifier>.Instance.AddNotification(this._notification);
        }
    }
}
