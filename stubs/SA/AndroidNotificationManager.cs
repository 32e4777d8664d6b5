// Stand-in for Stan's Assets' Android Native AndroidNotificationManager: local notifications. The
// scheduled ones are kept in memory (Scheduled) so a test can read what the game asked for.
using System.Collections.Generic;
using SA.Common.Pattern;

public class AN_LocalNotificationTemplate {

	public AN_LocalNotificationTemplate(int id, string title, string message, int delaySeconds) {
		Id = id;
		Title = title;
		Message = message;
		DelaySeconds = delaySeconds;
	}

	public int Id { get; private set; }
	public string Title { get; private set; }
	public string Message { get; private set; }
	public int DelaySeconds { get; private set; }
}

public class AndroidNotificationManager : Singleton<AndroidNotificationManager> {

	public static readonly List<AN_LocalNotificationTemplate> Scheduled = new List<AN_LocalNotificationTemplate>();
	private static int lastId;

	// Returns the new notification's id, which CancelLocalNotification takes.
	public int ScheduleLocalNotification(string title, string message, int seconds) {
		lastId++;
		Scheduled.Add(new AN_LocalNotificationTemplate(lastId, title, message, seconds));
		return lastId;
	}

	public void CancelLocalNotification(int id) {
		Scheduled.RemoveAll(n => n.Id == id);
	}

	public void CancelAllLocalNotifications() {
		Scheduled.Clear();
	}
}
