/// <summary>
/// Reply to activating a guild building, with its ActivateResCode.
/// </summary>
public class GuildBuildingActivateCBData : CommonCBData {
    public int ActivateResCode;
}
