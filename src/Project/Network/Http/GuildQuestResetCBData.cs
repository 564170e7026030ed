/// <summary>
/// Reply to resetting guild quests, with its ResetResCode.
/// </summary>
public class GuildQuestResetCBData : CommonCBData {
    public int ResetResCode;
}
