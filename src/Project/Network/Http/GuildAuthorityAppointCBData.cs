/// <summary>
/// Reply to appointing a guild authority, with its AppointResCode.
/// </summary>
public class GuildAuthorityAppointCBData : CommonCBData {
    public int AppointResCode;
}
