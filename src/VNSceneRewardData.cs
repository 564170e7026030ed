using System;
using System.Collections.Generic;

/// <summary>
/// One reward a scene gives; it shows and sorts as any other reward.
/// </summary>
public class VNSceneRewardData : CommonRewardBase, IComparable<VNSceneRewardData>
{
	public VNSceneRewardData(Dictionary<string, object> dataDict)
	{
		m_RewardType = (GLEnum.QuestRewardType)JsonUtil.GetIntValue(dataDict, "RT");
		m_RewardCount = JsonUtil.GetLongValue(dataDict, "RC");
		m_RewardTarget = JsonUtil.GetIntValue(dataDict, "TG");
		m_ReplaceTarget = JsonUtil.GetIntValue(dataDict, "RP");
	}

	public int CompareTo(VNSceneRewardData other)
	{
		return base.CompareTo(other);
	}
}
