// Stand-in for the Area730 Android local notifications plug-in (a device service): keeps and prints
// the scheduled notifications.
using System;
using System.Collections.Generic;

namespace Area730.Notifications {

	public class Notification {
		public int id;
		public string title, message;
		public long delay;
	}

	public class NotificationBuilder {
		readonly Notification notification;

		public NotificationBuilder (int id, string title, string message) {
			notification = new Notification { id = id, title = title, message = message };
		}

		public NotificationBuilder setAlertOnlyOnce (bool alertOnlyOnce) { return this; }
		public NotificationBuilder setDelay (long delayMs) { notification.delay = delayMs; return this; }
		public NotificationBuilder setSmallIcon (string icon) { return this; }
		public NotificationBuilder setSound (string sound) { return this; }
		public NotificationBuilder setTicker (string ticker) { return this; }
		public Notification build () { return notification; }
	}

	public static class AndroidNotifications {
		public static readonly List<Notification> scheduled = new List<Notification> ();

		public static void scheduleNotification (Notification notification) {
			scheduled.Add (notification);
			Console.WriteLine ("[notification] #" + notification.id + " in " + notification.delay + " ms: " + notification.message);
		}

		public static void cancelAll () {
			scheduled.Clear ();
			Console.WriteLine ("[notification] all cancelled");
		}
	}
}
