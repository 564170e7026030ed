/// <summary>
/// Carries only the common result; the lord data goes to UserInfoData.
/// </summary>
public class LordInfoCBData : CommonCBData {
}
