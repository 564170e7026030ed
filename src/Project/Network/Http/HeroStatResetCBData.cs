/// <summary>
/// Reply to resetting a hero's stats, with its StatResetResCode.
/// </summary>
public class HeroStatResetCBData : CommonCBData {
    public int StatResetResCode;
}
