/// <summary>
/// Reply to creating a session: the last client version and notice ID.
/// </summary>
public class CreateSessionCBData : CommonCBData {
    public string LastClientVersion;
    public int LastNoticeID;
}
