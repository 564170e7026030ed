/*
 * A mission reward whose count can be raised by a fractional bonus, FixRewardValue.
 */
using System;

public class MissionRewardData : CommonRewardBase, IComparable<MissionRewardData>
{
	#region IComparable
	// 정렬
	public int CompareTo(MissionRewardData other)
	{
		return base.CompareTo(other);
	}
	#endregion //IComparable

	#region method

	float m_FixRewardValue;

	public float FixRewardValue
	{
		get { return m_FixRewardValue; }
		set { m_FixRewardValue = value; }
	}

	public override long RewardCount
	{
		get
		{
			if (0 == m_FixRewardValue)
				return m_RewardCount;
			else
				return (long)Math.Round(m_RewardCount * (1 + m_FixRewardValue));
		}
		set
		{
			// Stores the unscaled count, so writing back a value read from the getter applies the
			// bonus twice.
			m_RewardCount = (long)value;
		}
	}

	// 생성자
	public MissionRewardData()
	{
		m_FixRewardValue = 0;
	}

	public MissionRewardData(JStruct.QuestCodeData.QuestData.MissionData.MissionReward missionReward)
	{
		m_RewardType = missionReward.RewardType;
		m_RewardCount = missionReward.RewardCount;
		m_RewardTarget = missionReward.RewardTarget;
		m_ReplaceTarget = missionReward.ReplaceTarget;
	}
	#endregion //method
}
