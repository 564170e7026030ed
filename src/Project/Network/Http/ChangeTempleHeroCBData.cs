/// <summary>
/// Reply to changing the temple hero, with its ChangeResCode.
/// </summary>
public class ChangeTempleHeroCBData : CommonCBData {
    public int ChangeResCode;
}
