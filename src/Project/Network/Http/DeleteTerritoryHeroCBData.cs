/// <summary>
/// Reply to deleting a territory hero, with its DeleteResCode.
/// </summary>
public class DeleteTerritoryHeroCBData : CommonCBData {
    public int DeleteResCode;
}
