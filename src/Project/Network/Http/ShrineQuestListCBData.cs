/// <summary>
/// Adds no fields; callers get only the CommonCBData values.
/// </summary>
public class ShrineQuestListCBData : CommonCBData {
}
