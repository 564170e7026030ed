/// <summary>
/// Reply to deploying a hero to training, with its DeployResCode.
/// </summary>
public class HeroTrainingDeployCBData : CommonCBData {
    public int DeployResCode;
}
