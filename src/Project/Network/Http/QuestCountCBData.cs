/// <summary>
/// Empty subclass; callers get only the common result fields.
/// </summary>
public class QuestCountCBData : CommonCBData {
}
