public class KingdomLandVilInfoCBData : CommonCBData {
    public int VilInfoResCode;
    /// <summary>
    /// Null unless VilInfoResCode is 0.
    /// </summary>
    public TerritoryData VilTerritoryData;
}
