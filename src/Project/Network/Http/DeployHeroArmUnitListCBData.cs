/// <summary>
/// Reply to deploying a hero's arm unit list, with its DeployResCode.
/// </summary>
public class DeployHeroArmUnitListCBData : CommonCBData {
    public int DeployResCode;
}
