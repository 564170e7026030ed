/// <summary>
/// Reply to changing the lord hero greeting, with its ChangeResCode.
/// </summary>
public class ChangeLordHeroGreetingCBData : CommonCBData {
    public int ChangeResCode;
}
