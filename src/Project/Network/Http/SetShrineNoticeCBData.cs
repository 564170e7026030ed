/// <summary>
/// Shrine notice reply; ChangeResCode is separate from ResCode.
/// </summary>
public class SetShrineNoticeCBData : CommonCBData {
    public int ChangeResCode;
}
