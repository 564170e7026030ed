using System;
using System.Globalization;

/// <summary>
/// The server's clock: set once from the ServerTime reply, then keeps running with the real
/// time that passes. Also parses and formats the server's "yyyy-MM-dd HH:mm:ss" times.
/// </summary>
public class TimeManager
{
	private const string	DATETIME_FORMAT	= "yyyy-MM-dd HH:mm:ss";
	private const string	TIME_FORMAT		= "HH:mm:ss";
	private const double	ONE_MONTH_SECONDS	= 30 * 24 * 60 * 60;

	private DateTime		m_ServerTime;		// server time when it was last set
	private DateTime		m_SetRealTime;		// real (UTC) time at that moment

	public TimeManager()
	{
		ServerTime = DateTime.Now;
	}

	public DateTime ServerTime
	{
		get { return m_ServerTime + (DateTime.UtcNow - m_SetRealTime); }
		set
		{
			m_ServerTime = value;
			m_SetRealTime = DateTime.UtcNow;
		}
	}

	/// <summary>
	/// Hours between the device's time zone and UTC.
	/// </summary>
	public int TimeZoneDiff
	{
		get { return (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours; }
	}

	/// <summary>
	/// ServerTime always runs on; this keeps the callers' "refresh now" step.
	/// </summary>
	public void UpdateServerTime()
	{
		ServerTime = ServerTime;
	}

	/// <summary>
	/// Asks the server for its time again (after the app comes back to the foreground).
	/// </summary>
	public void SyncServerData(bool isForced)
	{
		GL.Inst.HttpNetMgr.ServerTime(delegate(CommonCBData cbData)
		{
			ServerTimeCBData timeCBData = cbData as ServerTimeCBData;
			if (cbData != null && cbData.ResCode == 0 && timeCBData != null)
				ServerTime = timeCBData.CurrServerTime;
		}, isForced);
	}

	/// <summary>
	/// An empty, null or unparsable time (e.g. "0000-00-00 00:00:00") gives DateTime.MinValue.
	/// </summary>
	public DateTime ParseExact(string timeString)
	{
		DateTime result;
		if (string.IsNullOrEmpty(timeString) || DateTime.TryParseExact(timeString, DATETIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) == false)
			return DateTime.MinValue;
		return result;
	}

	/// <summary>
	/// "HH:mm:ss" on today's server date.
	/// </summary>
	public DateTime ParseExactTime(string timeString)
	{
		DateTime result;
		if (string.IsNullOrEmpty(timeString) || DateTime.TryParseExact(timeString, TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) == false)
			return ServerTime.Date;
		return ServerTime.Date + result.TimeOfDay;
	}

	/// <summary>
	/// OneStore receipts give the time as milliseconds since 1970 (UTC).
	/// </summary>
	public DateTime ParseExactOneStore(string logTime)
	{
		long millis;
		if (long.TryParse(logTime, out millis) == false)
			return ParseExact(logTime);
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(millis).ToLocalTime();
	}

	public TimeSpan GetTimeSpan(double seconds)
	{
		return TimeSpan.FromSeconds(Math.Max(0, seconds));
	}

	public DateTime GetCompleteTime(DateTime startTime, double durationSeconds)
	{
		return startTime.AddSeconds(durationSeconds);
	}

	/// <summary>
	/// Time left until endTime; below zero once it has passed.
	/// </summary>
	public TimeSpan GetRemainTime(DateTime endTime)
	{
		return endTime - ServerTime;
	}

	public TimeSpan GetProgressTime(DateTime startTime)
	{
		TimeSpan progress = ServerTime - startTime;
		return progress.Ticks > 0 ? progress : TimeSpan.Zero;
	}

	/// <summary>
	/// Share of the duration that has passed since startTime, 0 to 1.
	/// </summary>
	public float GetTimeProgressValue(DateTime startTime, double durationSeconds)
	{
		if (durationSeconds <= 0)
			return 1f;
		double value = (ServerTime - startTime).TotalSeconds / durationSeconds;
		return (float)Math.Min(1.0, Math.Max(0.0, value));
	}

	/// <summary>
	/// A repeating event: the end of the period of durationSeconds that the server time is in.
	/// </summary>
	public DateTime GetEventCompleteTime(DateTime startTime, double durationSeconds)
	{
		if (durationSeconds <= 0)
			return startTime;
		double passed = (ServerTime - startTime).TotalSeconds;
		double periods = passed <= 0 ? 1 : Math.Ceiling(passed / durationSeconds);
		if (periods < 1)
			periods = 1;
		return startTime.AddSeconds(periods * durationSeconds);
	}

	public TimeSpan GetEventRemainTime(DateTime startTime, double durationSeconds)
	{
		return GetRemainTime(GetEventCompleteTime(startTime, durationSeconds));
	}

	public bool IsTimeOverOneMonth(double seconds)
	{
		return seconds > ONE_MONTH_SECONDS;
	}

	/// <summary>
	/// True when the two times fall on different days.
	/// </summary>
	public bool DateDayDiff(DateTime time1, DateTime time2)
	{
		return time1.Date != time2.Date;
	}

	public bool DateDayDiffByServerDate(DateTime serverTime, DateTime otherTime)
	{
		return DateDayDiff(serverTime, otherTime);
	}

	public string DateTimeBaseString(DateTime time)
	{
		return time.ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture);
	}

	public string DateTimeString(DateTime time)
	{
		return time.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	public string DateTimeShortString(DateTime time)
	{
		return time.ToString("yyyy.MM.dd HH:mm", CultureInfo.InvariantCulture);
	}

	public string DateString(DateTime time)
	{
		return time.ToString("yyyy.MM.dd", CultureInfo.InvariantCulture);
	}

	public string DateShortString(DateTime time)
	{
		return time.ToString("MM.dd", CultureInfo.InvariantCulture);
	}

	public string TimeString(DateTime time)
	{
		return time.ToString("HH:mm", CultureInfo.InvariantCulture);
	}
}
