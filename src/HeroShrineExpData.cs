/*
 * Tracks one shrine exploration for a hired hero: its exploration ID, hired hero ID, end time and
 * status. When the end time has passed, Complete moves an Exploring entry to Compelte and asks the
 * server for the reward. The callback then sets the status to Clear, or back to Exploring, from
 * the result code. CompareTo orders entries by exploration ID and then hired ID, and the
 * Equals/GetHashCode pair lets entries serve as keys in hashed collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;

// 영웅 제단 탐색 데이터
public class HeroShrineExpData : ExternalHeroData, IComparable<HeroShrineExpData>, IEqualityComparer<HeroShrineExpData>
{
	// 정보
	private long m_ExplorationID;
	private long m_HeroHiredID;
	private DateTime m_EndTime;
	private GLEnum.ExplorationStatus m_ExplorationStatus;


	// 생성자
	public HeroShrineExpData()
    {
	}


	// 프로퍼티
	public long ExplorationID
	{
		get { return m_ExplorationID; }
		set { m_ExplorationID = value; }
	}

	public long HeroHiredID
	{
		get { return m_HeroHiredID; }
		set
		{
			m_HeroHiredID = value;
			// Also writes the base class's m_HiredID, which CompareTo and Equals read through
			// HiredID, so the two fields stay equal.
			m_HiredID = value;
		}
	}

	public DateTime EndTime
	{
		get { return m_EndTime; }
		set { m_EndTime = value; }
	}

	public GLEnum.ExplorationStatus ExplorationStatus
	{
		get { return m_ExplorationStatus; }
		set { m_ExplorationStatus = value; }
	}


	// 정보 작업 (완료하기)
	public void Complete()
	{
		// Entries with no status or an unset end time are skipped.
		if (ExplorationStatus == GLEnum.ExplorationStatus.None || DateTime.Compare(DateTime.MinValue, EndTime) == 0)
        {
			return;
        }

		// A negative remaining time means the end time has passed. Only Exploring entries qualify.
		if (GL.Inst.TimeMgr.GetRemainTime(EndTime).TotalSeconds < 0 && m_ExplorationStatus == GLEnum.ExplorationStatus.Exploring)
		{
			// The status is changed before the request is sent. A second Complete call while the
			// response is pending then fails the Exploring check and sends no duplicate request.
			m_ExplorationStatus = GLEnum.ExplorationStatus.Compelte;
			GL.Inst.HttpNetMgr.ShrineExplorationReward(ExplorationID, ShrineExplorationRewardCallBack);
		}
	}

	private void ShrineExplorationRewardCallBack(CommonCBData cbData)
	{
		ShrineExplorationRewardCBData rewardCBData = cbData as ShrineExplorationRewardCBData;

		switch (rewardCBData.RewardResCode)
		{
			case 0:     // 탐색 완료
				{
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ShrineExploreCompleteMessage);
					m_ExplorationStatus = GLEnum.ExplorationStatus.Clear;
				}
				break;
			case 1:     // 보상 대기
				{
					// Result code 1 puts the entry back to Exploring, so a later Complete call
					// sends the reward request again.
					m_ExplorationStatus = GLEnum.ExplorationStatus.Exploring;
				}
				break;
			default:    // 기타. 서버에서 대기상태가 아니라고 response하면 이리로 들어옴. 탐색중인데 서버에서 Wait라고 하면 오류. 그래서 Clear로 설정.
				{
					m_ExplorationStatus = GLEnum.ExplorationStatus.Clear;
				}
				break;
		}
	}
	
	public int CompareTo(HeroShrineExpData other)
	{
		if (m_ExplorationID != other.ExplorationID)
        {
			return m_ExplorationID.CompareTo(other.ExplorationID);
        }

		return m_HiredID.CompareTo(other.HiredID);
    }

	public int GetHashCode(HeroShrineExpData co)
	{
		if (co == null)
		{
			return 0;
		}

		// The hash uses only the exploration ID. Entries that Equals treats as equal share that
		// ID, so their hashes match.
		return co.m_ExplorationID.GetHashCode();
	}
	
	public bool Equals(HeroShrineExpData x1, HeroShrineExpData x2)
	{
		if (object.ReferenceEquals(x1, x2))
		{
			return true;
		}

		if (object.ReferenceEquals(x1, null) || object.ReferenceEquals(x2, null))
		{
			return false;
		}
		
		// Equality also requires the same hired ID and end time, which is stricter than
		// CompareTo's ordering.
		return x1.m_ExplorationID == x2.m_ExplorationID && x1.HiredID == x2.HiredID && x1.m_EndTime == x2.m_EndTime;
	}
}
