/// <summary>
/// Keep reply carrying KeepResCode beside the common result fields.
/// </summary>
public class MessageKeepCBData : CommonCBData {
    public int KeepResCode;
}
