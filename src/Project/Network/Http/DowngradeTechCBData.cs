/// <summary>
/// Reply to downgrading a tech, with its DowngradeResCode.
/// </summary>
public class DowngradeTechCBData : CommonCBData {
    public int DowngradeResCode;
}
