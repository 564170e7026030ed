/// <summary>
/// A running task (construction, drill, research, healing, trade, item use) as the quick button
/// lists it: title, description, progress from 0 to 1 and remaining time text.
/// </summary>
public interface IQuickButtonTaskData
{
	string GetTaskTitle();
	string GetTaskDescription();
	float GetTaskProgressValue();
	string GetTaskRemainingTime();
}
