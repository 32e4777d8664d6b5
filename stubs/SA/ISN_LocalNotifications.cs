// Stand-in for Stan's Assets' iOS Native local notifications: ISN_LocalNotification (its id is given
// when it is made) and ISN_LocalNotificationsController. The scheduled ones are kept in memory
// (Scheduled) so a test can read what the game asked for; scheduling succeeds at once.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;

public class ISN_LocalNotification {

	private static int lastId;

	public ISN_LocalNotification(DateTime date, string message, bool useSound) {
		lastId++;
		Id = lastId;
		Date = date;
		Message = message;
		UseSound = useSound;
	}

	public int Id { get; private set; }
	public DateTime Date { get; private set; }
	public string Message { get; private set; }
	public bool UseSound { get; private set; }

	public void Schedule() {
		ISN_LocalNotificationsController.Instance.ScheduleNotification(this);
	}
}

public class ISN_LocalNotificationsController : Singleton<ISN_LocalNotificationsController> {

	public static event Action<Result> OnNotificationScheduleResult = delegate { };

	public static readonly List<ISN_LocalNotification> Scheduled = new List<ISN_LocalNotification>();

	public void ScheduleNotification(ISN_LocalNotification notification) {
		Scheduled.Add(notification);
		OnNotificationScheduleResult(new Result());
	}

	public void CancelLocalNotificationById(int id) {
		Scheduled.RemoveAll(n => n.Id == id);
	}

	public void CancelAllLocalNotifications() {
		Scheduled.Clear();
	}
}
