/*
 * Reply to deploying a hero to a building: result code and the deploy time.
 */
using System;

public class HeroBuildingDeployCBData : CommonCBData {
    public int DeployResCode;
    public DateTime DeployTime;
}
