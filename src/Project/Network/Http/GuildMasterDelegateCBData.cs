/// <summary>
/// Reply to delegating the guild master, with its DelegateResCode.
/// </summary>
public class GuildMasterDelegateCBData : CommonCBData {
    public int DelegateResCode;
}
