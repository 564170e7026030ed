/// <summary>
/// User info reply carrying only the common ResCode.
/// </summary>
public class UserInfoCBData : CommonCBData {
}
