/// <summary>
/// Reply to cancelling a hero attribute transfer: result code and updated stats.
/// </summary>
public class HeroAttributeTransCancelCBData : CommonCBData {
    public int CancelResCode;
    public HeroUnitData.UpdateStat UpdateStat;
}
