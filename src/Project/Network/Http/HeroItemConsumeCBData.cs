/// <summary>
/// Reply to consuming a hero item: the used and reward items, hero ID and quest data.
/// </summary>
public class HeroItemConsumeCBData : CommonCBData {
    public HeroItemData RewardHeroItemData;
    public int HeroID;
    public UserQuestData UserQuestData;
    public int ConsumeResCode;
    public HeroItemData UseHeroItemData;
}
