/// <summary>
/// Shrine message reply carrying ChangeResCode beside the common result.
/// </summary>
public class SetShrineMessageCBData : CommonCBData {
    public int ChangeResCode;
}
