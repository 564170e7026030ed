/// <summary>
/// Shrine message delete reply carrying its own DeleteResCode.
/// </summary>
public class ShrineMessageDeleteCBData : CommonCBData {
    public int DeleteResCode;
}
