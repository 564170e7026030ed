/// <summary>
/// Reply to resetting a guild shrine building, with its ResetResCode.
/// </summary>
public class GuildShrineBuildingResetCBData : CommonCBData {
    public int ResetResCode;
}
