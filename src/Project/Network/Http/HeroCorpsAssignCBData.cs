/// <summary>
/// Reply to assigning a hero to a corps, with its AssignResCode.
/// </summary>
public class HeroCorpsAssignCBData : CommonCBData {
    public int AssignResCode;
}
