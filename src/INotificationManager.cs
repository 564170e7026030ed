/*
 * Interface for scheduling and clearing local notifications. SetActionTime has two overloads: one
 * takes a start time and a required duration, the other an end-time string. ResetActionTime takes
 * a start time and duration together with an end-time string.
 */
using System;

/// <summary>
/// Local notifications for finished building, research, drill and hero actions.
/// </summary>
public interface INotificationManager
{
	bool IsNotifySupport { get; }
	bool IsSoundSupport { get; }
	bool IsVibrateSupport { get; }

	void Init();
	void InitNotifyData();
	void ClearNotifyData();
	void UpdateNotifySetting();
	/// <summary>
	/// The start time plus reqTime overload, next to the end-time string overload below.
	/// </summary>
	void SetActionTime(GLEnum.CompleteType type, int notifyVariable, string territoryName, DateTime startTime, long reqTime);
	void SetActionTime(GLEnum.CompleteType type, int notifyVariable, string territoryName, string endTime);
	void ResetActionTime(DateTime compStartTime, long compReqTime, GLEnum.CompleteType type, int notifyVariable, string territoryName, string endTime);
	void RemoveActionTime(GLEnum.CompleteType type, DateTime startTime, long reqTime);
	void EmptyNotifyData(GLEnum.CompleteType type);
}
