// Stand-in for the iOS local-notification plugin (IOSLocalNotification): nothing is shown on a
// desktop; it keeps the notifications scheduled and not cancelled, and logs each one (id, time,
// text).

using System;
using System.Collections.Generic;
using UnityEngine;

public static class IOSLocalNotification
{
	/// <summary>
	/// The scheduled notifications: id to "time: title: message".
	/// </summary>
	public static readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();

	public static bool SoundOn { get; private set; }

	public static void NotificationSetting(bool soundOn)
	{
		SoundOn = soundOn;
	}

	public static void SendNotification(int id, long delay, string title, string message)
	{
		string text = string.Format("{0:u}: {1}: {2}", DateTime.UtcNow.AddSeconds(delay), title, message);
		Scheduled[id] = text;
		Debug.Log("IOSLocalNotification::SendNotification(" + id + ") " + text);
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
