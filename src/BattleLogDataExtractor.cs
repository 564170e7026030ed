using System.Collections.Generic;

/// <summary>Reads a battle log reply into DM's BattleLogInfoData (reached as DM.BattleLogDataExtractor).</summary>
public class BattleLogDataExtractor
{
	public void ExtractBattleLogInfoData(long logID, GLEnum.BattleResultType result, Dictionary<string, object> dataDict)
	{
		DM.Inst.BattleLogInfoData = new BattleLogInfoData(logID, result, dataDict);
	}
}
