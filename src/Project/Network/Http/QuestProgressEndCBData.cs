public class QuestProgressEndCBData : CommonCBData {
    public int QuestResCode;
    public long HiredLogID;
}
