/// <summary>
/// Reply to hiring a lord hero, with its HireLordResCode.
/// </summary>
public class HireLordHeroCBData : CommonCBData {
    public int HireLordResCode;
}
