/// <summary>
/// Reply to deploying a hero on patrol, with its DeployResCode.
/// </summary>
public class HeroPatrolDeployCBData : CommonCBData {
    public int DeployResCode;
}
