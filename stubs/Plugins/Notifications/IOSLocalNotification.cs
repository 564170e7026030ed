// Stand-in for the iOS local-notification plugin (IOSLocalNotification): nothing is shown on a
// desktop; it keeps the ids of the notifications scheduled and not cancelled.

using System.Collections.Generic;

public static class IOSLocalNotification
{
	/// <summary>
	/// Ids of the scheduled notifications.
	/// </summary>
	public static readonly HashSet<int> Scheduled = new HashSet<int>();

	public static bool SoundOn { get; private set; }

	public static void NotificationSetting(bool soundOn)
	{
		SoundOn = soundOn;
	}

	public static void SendNotification(int id, long delay, string title, string message)
	{
		Scheduled.Add(id);
	}

	public static void CancelNotification(int id)
	{
		Scheduled.Remove(id);
	}

	public static void CancelAllNotification()
	{
		Scheduled.Clear();
	}
}
