/// <summary>
/// Reply to changing the game ID info, with its ChangeResCode.
/// </summary>
public class ChangeGameIDInfoCBData : CommonCBData {
    public int ChangeResCode;
}
