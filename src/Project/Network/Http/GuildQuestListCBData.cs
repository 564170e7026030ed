/// <summary>
/// Reply to the guild quest list; it adds no fields to CommonCBData.
/// </summary>
public class GuildQuestListCBData : CommonCBData {
}
