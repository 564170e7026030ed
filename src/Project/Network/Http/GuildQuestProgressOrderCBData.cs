/// <summary>
/// Reply to a guild quest progress order: progress type and result code.
/// </summary>
public class GuildQuestProgressOrderCBData : CommonCBData {
    public GLEnum.GuildQuestProgressType ProgressType;
    public int QuestResCode;
}
