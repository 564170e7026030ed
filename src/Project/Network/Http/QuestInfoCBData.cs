/// <summary>
/// Adds no fields; only the inherited CommonCBData values reach handlers.
/// </summary>
public class QuestInfoCBData : CommonCBData {
}
