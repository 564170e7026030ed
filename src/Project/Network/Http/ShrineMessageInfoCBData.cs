/// <summary>
/// Empty subclass; handlers read only the inherited result fields.
/// </summary>
public class ShrineMessageInfoCBData : CommonCBData {
}
