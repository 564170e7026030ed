/// <summary>
/// Inherits QuestResCode and HiredLogID from ShrineQuestProgressEndCBData and adds nothing.
/// </summary>
public class QuestProgressEndCBData : ShrineQuestProgressEndCBData {
}
