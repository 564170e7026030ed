/// <summary>
/// Reply to resetting an active guild building, with its ResetResCode.
/// </summary>
public class GuildActiveBuildingResetCBData : CommonCBData {
    public int ResetResCode;
}
