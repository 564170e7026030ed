/// <summary>
/// Attendance reply; InfoResCode repeats LoginEventData.InfoResCode so it can be checked quickly.
/// </summary>
public class LoginEventInfoCBData : CommonCBData {
    public LoginEventData LoginEventData;
    public int InfoResCode;
}
