/// <summary>
/// Carries the TerritorySimpleData built fresh for each TerritoryHeroListAll reply.
/// </summary>
public class TerritoryHeroListAllCBData : CommonCBData {
    public TerritorySimpleData TerritorySimpleData;
}
