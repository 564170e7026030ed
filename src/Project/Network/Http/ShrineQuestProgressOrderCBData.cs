/// <summary>
/// Base of QuestProgressOrderCBData, which adds ProgressType to this QuestResCode.
/// </summary>
public class ShrineQuestProgressOrderCBData : CommonCBData {
    public int QuestResCode;
}
