/// <summary>
/// Temple hero list reply with only ResCode; TempleHeroList keeps the heroes in DM.
/// </summary>
public class TempleHeroListCBData : CommonCBData {
}
