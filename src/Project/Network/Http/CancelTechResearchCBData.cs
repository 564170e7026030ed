/// <summary>
/// Reply to cancelling a tech research, with its CancelResCode.
/// </summary>
public class CancelTechResearchCBData : CommonCBData {
    public int CancelResCode;
}
