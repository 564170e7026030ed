/// <summary>
/// Reply to the hero skill deletion notice; it adds no fields to CommonCBData.
/// </summary>
public class DeleteHeroSkillNotifyCBData : CommonCBData {
}
