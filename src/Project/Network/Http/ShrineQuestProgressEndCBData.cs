/// <summary>
/// Base of QuestProgressEndCBData, holding QuestResCode and a long HiredLogID.
/// </summary>
public class ShrineQuestProgressEndCBData : CommonCBData {
    public int QuestResCode;
    public long HiredLogID;
}
