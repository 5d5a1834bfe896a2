// Stand-in for Stan's Assets' UM_NotificationController: keeps the scheduled local notifications and shown popups instead of posting them.
using System.Collections.Generic;

public class UM_NotificationController
{
	public class Notification
	{
		public int id, seconds;
		public string title, message;
	}

	public static readonly UM_NotificationController Instance = new UM_NotificationController();

	public readonly List<Notification> Scheduled = new List<Notification>();
	public readonly List<Notification> ShownPopups = new List<Notification>();
	int lastId;

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		Scheduled.Add(new Notification { id = ++lastId, title = title, message = message, seconds = seconds });
		return lastId;
	}

	public void CancelAllLocalNotifications() { Scheduled.Clear(); }

	public void ShowNotificationPoup(string title, string message)
	{
		ShownPopups.Add(new Notification { title = title, message = message });
	}
}
