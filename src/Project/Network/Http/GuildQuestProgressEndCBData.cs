/// <summary>
/// Reply to ending guild quest progress, with its QuestResCode.
/// </summary>
public class GuildQuestProgressEndCBData : CommonCBData {
    public int QuestResCode;
}
