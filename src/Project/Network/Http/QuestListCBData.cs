/// <summary>
/// No own members; the callback sees just the shared result fields.
/// </summary>
public class QuestListCBData : CommonCBData {
}
