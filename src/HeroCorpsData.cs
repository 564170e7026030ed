/*
 * Models one hero corps, made of a master hero plus heroes placed on numbered formation positions,
 * loaded from a JSON dictionary or built up in code. A position dictionary and a set of hired IDs
 * are kept in step by the master setter and by the add, remove and clear methods. Membership tests
 * go through the set, and slot lookups go through the dictionary. GetSectionBuff reads the heroes
 * from the current territory, scores how well each fits its slot and the rest of the corps, and
 * stores per-arm-section buffs, which the GetArmSectionBuffData overloads then return. The class
 * also orders corps for sorting and compares them by members and IDs.
 */
using System.Collections.Generic;

public class HeroCorpsData : System.IComparable<HeroCorpsData>, System.Collections.Generic.IEqualityComparer<HeroCorpsData>
{
	public enum State
	{
		None = -1,
		Normal = 0,
	} // end enum
	long							m_CorpsID			= 0;
	/// <summary>
	/// -1 means no master; CorpsState then reports None, and GetSectionBuff returns an empty
	/// result.
	/// </summary>
	long							m_MasterHiredID		= -1;
	int								m_CorpsFlagID		= 0;
	int								m_FormationID		= 0;
	System.DateTime					m_CreatedTime;
	/// <summary>
	/// Maps a formation position ID to the hired ID of the hero placed there; the master is not
	/// stored here.
	/// </summary>
	Dictionary<int, long>			m_PostionDataDict	= new Dictionary<int, long>();

	/// <summary>
	/// Every hero in the corps, master included; AddPositionData checks it to refuse a hero that is
	/// already in the corps.
	/// </summary>
	HashSet<long>					m_CorpsHiredIDSet	= new HashSet<long>();
	/// <summary>
	/// Per-section buff values; within this class only GetSectionBuff writes them.
	/// </summary>
	Dictionary<GLEnum.ArmSectionType, float> m_ArmSectionBuffDict = new Dictionary<GLEnum.ArmSectionType, float>();

	State							m_CorpsState		= State.Normal;

	public long						CorpsID				{ set { m_CorpsID = value; } get { return m_CorpsID; } }
	public long						MasterHiredID		{
															set
															{
																// Swapping masters drops the old master from the
																// member set. The new one is added unless it is -1,
																// which leaves the corps without a master.
																if (m_CorpsHiredIDSet.Contains(m_MasterHiredID))
																	m_CorpsHiredIDSet.Remove(m_MasterHiredID);
																m_MasterHiredID = value;
																if (m_MasterHiredID != -1)
																	m_CorpsHiredIDSet.Add(m_MasterHiredID);
															}
															get { return m_MasterHiredID; }
														}
	public int						CorpsFlagID			{ set { m_CorpsFlagID = value; } get { return m_CorpsFlagID; } }
	public int						FormationID			{ set { m_FormationID = value; } get { return m_FormationID; } }
	public System.DateTime			CreatedTime			{ set { m_CreatedTime = value; } get { return m_CreatedTime; } }
	/// <summary>
	/// Derived from the master ID rather than stored, so setting MasterHiredID to -1 is what makes
	/// a corps None.
	/// </summary>
	public State					CorpsState			{ get { return m_MasterHiredID == -1 ? State.None : State.Normal; } }
	public Dictionary<int, long>	PostionDataDict		{ get { return m_PostionDataDict; } }
	
	public HeroCorpsData()
	{
		m_MasterHiredID = -1;
		m_PostionDataDict = new Dictionary<int, long>();
		m_CorpsHiredIDSet = new HashSet<long>();
		m_ArmSectionBuffDict = new Dictionary<GLEnum.ArmSectionType, float>();
	} // end HeroCorpsData

	public HeroCorpsData(Dictionary<string, object> dataDict)
	{
		m_PostionDataDict = new Dictionary<int, long>();
		m_CorpsHiredIDSet = new HashSet<long>();
		m_ArmSectionBuffDict = new Dictionary<GLEnum.ArmSectionType, float>();

		m_CorpsID = JsonUtil.GetLongValue(dataDict, "CorpsID");
		// The master joins the member set before positions are read, so AddPositionData refuses a
		// position entry that names the master. A corps without a master loads no positions at
		// all.
		m_MasterHiredID = JsonUtil.GetLongValue(dataDict, "MasterHiredID");
		m_CorpsFlagID = JsonUtil.GetIntValue(dataDict, "CorpsFlagID");
		m_FormationID = JsonUtil.GetIntValue(dataDict, "FormationID");
		m_CreatedTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "CreatedTime"));
		if (m_MasterHiredID != -1)
		{
			m_CorpsHiredIDSet.Add(m_MasterHiredID);
			List<object> positionList = JsonUtil.GetListValue(dataDict, "PositionList");
			
			foreach (Dictionary<string, object> position in positionList)
			{
				int posID = JsonUtil.GetIntValue(position, "PositionID");
				long hiredID = JsonUtil.GetLongValue(position, "HiredID");
				AddPositionData(posID, hiredID);
			}
		}
	} // end HeroCorpsData

	/// <summary>
	/// Refuses, with a warning, a slot that is already filled or a hero already in the corps. Each
	/// hero therefore appears at most once across the master and all positions.
	/// </summary>
	public void AddPositionData(int posID, long hiredID)
	{
		if (m_PostionDataDict.ContainsKey(posID))
		{
			GL.Inst.DebugLogWarning("HeroCorpsData::AddPositionData " + posID + " position is already setted.");
		}
		else if(m_CorpsHiredIDSet.Contains(hiredID))
		{
			GL.Inst.DebugLogWarning("HeroCorpsData::AddPositionData " + hiredID + " duplicated hiredID");
		}
		else
		{
			m_PostionDataDict.Add(posID, hiredID);
			m_CorpsHiredIDSet.Add(hiredID);
		}
	} // end AddPositionData

	/// <summary>
	/// Frees the slot and the hero's membership together; asking for an empty slot only logs a
	/// warning.
	/// </summary>
	public void RemovePositionData(int posID)
	{
		if (m_PostionDataDict.ContainsKey(posID))
		{
			long hiredID = m_PostionDataDict[posID];
			m_PostionDataDict.Remove(posID);
			m_CorpsHiredIDSet.Remove(hiredID);
		}
		else
		{
			GL.Inst.DebugLogWarning("HeroCorpsData::RemovePositionData " + posID + " position is not setted.");
		}
	} // end RemovePositionData

	/// <summary>
	/// Empties all positions but puts the master ID back in the member set.
	/// </summary>
	public void ClearPositionData()
	{
		m_PostionDataDict.Clear();
		m_CorpsHiredIDSet.Clear();
		m_CorpsHiredIDSet.Add(m_MasterHiredID);
	} // end ClearPositionData

	public bool IsCorpsHero(long hiredID)
	{
		return m_CorpsHiredIDSet.Contains(hiredID);
	}

	/// <summary>
	/// 군단장 판별
	/// </summary>
	/// <param name="heroData">if set null, return false</param>
	public bool IsCorpsMaster(TerritoryHeroData heroData)
	{
		if (heroData != null)
			return m_MasterHiredID == heroData.HiredID;
		return false;
	}

	/// <summary>
	/// Averages levels over the master and the positioned heroes found in the current territory,
	/// skipping IDs it cannot find. Integer division truncates, so levels 10 and 11 give 10; if no
	/// heroes are found, the result is 0.
	/// </summary>
	public int GetAvgLevel()
	{
		int count = 0, sum = 0;
		TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;

		TerritoryHeroData heroData;
		foreach(long id in m_CorpsHiredIDSet)
		{
			heroData = territoryData.GetHeroData(id);
			if(heroData != null)
			{
				++count;
				sum += heroData.Level;
			}
		}

		return count == 0 ? 0 : sum / count;
	}

	/// <summary>
	/// Returns a copy, so callers cannot change membership through it.
	/// </summary>
	public List<long> CorpsHiredIDList()
	{
		return new List<long>(m_CorpsHiredIDSet);
	}

	/// <summary>
	/// Returns the live dictionary, holding whatever the last GetSectionBuff call left in it.
	/// </summary>
	public Dictionary<GLEnum.ArmSectionType, float> GetArmSectionBuffData()
	{
		return m_ArmSectionBuffDict;
	}

	public float GetArmSectionBuffData(GLEnum.ArmSectionType armSection)
	{
		float value = 0f;
		// A section with no entry yields 0.
		m_ArmSectionBuffDict.TryGetValue(armSection, out value);
		return value;
	}

	public Dictionary<GLEnum.ArmSectionType, float> GetSectionBuff()
	{
		// Results are rebuilt from scratch on every call. A corps without a master, or whose
		// master is not in the current territory, gets back the cleared, empty dictionary.
		m_ArmSectionBuffDict.Clear();
		if (m_MasterHiredID == -1)
		{
			return m_ArmSectionBuffDict;
		}

		TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;

		// Heroes are keyed by position, with the master under -1. Members missing from the
		// territory are left out and contribute no buff.
		Dictionary<int, TerritoryHeroData> corpsHeroDataDict = new Dictionary<int, TerritoryHeroData>();
		TerritoryHeroData leaderData = territoryData.GetHeroData(m_MasterHiredID);
		if (leaderData == null)
		{
			return m_ArmSectionBuffDict;
		}
		corpsHeroDataDict.Add(-1, leaderData);
		foreach (int posID in m_PostionDataDict.Keys)
		{
			TerritoryHeroData memberData = territoryData.GetHeroData(m_PostionDataDict[posID]);
			if (memberData != null)
				corpsHeroDataDict.Add(posID, memberData);
		}

		
		// The formation supplies the position type and arm section that each slot expects.
		FormationData formantionData = DM.Inst.GetFormationData((GLEnum.HeroFormation)m_FormationID);
		FormationData.PositionData posData = null;

		// Synergy per position key, clamped to the range 0 to 1 before it scales any stat.
		Dictionary<int, float> synergyBuffDict = new Dictionary<int, float>();
		decimal likePosSynergy = new decimal(0);

		TerritoryHeroData master = territoryData.GetHeroData(m_MasterHiredID);
		TerritoryHeroData targetHero = null;

		// 계급 시너지.
		likePosSynergy = new decimal(0);
		
		// The master's synergy always gets the like-position and master-region buffs. It then gets
		// one same-region buff or one different-region debuff for each other corps hero, compared
		// against the master's region.
		likePosSynergy += (decimal)DM.Inst.ManageData.SameLikePositionATKBuff;

		// 지역 보너스
		likePosSynergy += (decimal)DM.Inst.ManageData.SameMasterRegionATKBuff;
		foreach (TerritoryHeroData heroData in corpsHeroDataDict.Values)
		{
			if (heroData.HiredID == m_MasterHiredID)
				continue;
			
			// 지역 보너스
			if (heroData.RegionType == master.RegionType)
				likePosSynergy += (decimal)DM.Inst.ManageData.SameHeroRegionATKBuff;
			else
				likePosSynergy += (decimal)DM.Inst.ManageData.DifferentHeroRegionATKDeBuff;

		}

		// Clamping means a total of 1.3 is stored as 1 and a total of -0.2 as 0.
		synergyBuffDict.Add(-1, System.Math.Min(1f, System.Math.Max(0, (float)likePosSynergy)));

		foreach(int posID in m_PostionDataDict.Keys)
		{
			// Slots whose hero was not found in the territory are skipped and get no synergy
			// entry.
			if (!corpsHeroDataDict.TryGetValue(posID, out targetHero))
				continue;
			posData = formantionData.GetPositionData(posID);

			likePosSynergy = new decimal(0);

			// 계급 보너스
			if(targetHero.LikePosition == posData.PostionType)
				likePosSynergy += (decimal)DM.Inst.ManageData.SameLikePositionATKBuff;

			// 지역 보너스
			if(master.RegionType == targetHero.RegionType)
				likePosSynergy += (decimal)DM.Inst.ManageData.SameMasterRegionATKBuff;
			else
				likePosSynergy += (decimal)DM.Inst.ManageData.DifferentMasterRegionATKDeBuff;
			
			// 용맹 시너지
			float attackMasterRelative = (master.Strength + master.Dexterity + master.Charm) / 3.0f + master.Leadership;
			// Each side scores the mean of strength, dexterity and charm, plus leadership. A
			// master at 60, 60, 60 with leadership 40 scores 100, and a member at 30, 30, 30 with
			// 20 scores 50. That gives a ratio of 2.0, which GetHeroStatRelativeValue maps and the
			// member's ProCourage scales.
			float deffendMasterRelative = (targetHero.Strength + targetHero.Dexterity + targetHero.Charm) / 3.0f + targetHero.Leadership;
			float synergyCourageRelative = attackMasterRelative / deffendMasterRelative;
			likePosSynergy += (decimal)(targetHero.ProCourage * DM.Inst.ManageData.GetHeroStatRelativeValue(synergyCourageRelative));
			
			// 지력 시너지
			float attackMasterRelativeIntellect = (float)(master.Intelligence + master.Statesmanship);
			float deffendMasterRelativeIntellect = (float)(targetHero.Intelligence + targetHero.Statesmanship);
			// The intellect term works the same way on intelligence plus statesmanship, scaled by
			// ProIntellect.
			float synergyIntellectRelative = attackMasterRelativeIntellect / deffendMasterRelativeIntellect;
			likePosSynergy += (decimal)(targetHero.ProIntellect * DM.Inst.ManageData.GetHeroStatRelativeValue(synergyIntellectRelative));
			
			// Every other member, excluding this one and the master, adds a buff if it shares this
			// member's region and a debuff if it does not.
			foreach(TerritoryHeroData heroData in corpsHeroDataDict.Values)
			{
				if(heroData.HiredID == targetHero.HiredID || heroData.HiredID == m_MasterHiredID)
				{
					continue;
				}
				
				// 지역 보너스
				if(heroData.RegionType == targetHero.RegionType)
					likePosSynergy += (decimal)DM.Inst.ManageData.SameHeroRegionATKBuff;
				else
					likePosSynergy += (decimal)DM.Inst.ManageData.DifferentHeroRegionATKDeBuff;
			}
			
			synergyBuffDict.Add(posID, System.Math.Min(1f, System.Math.Max(0, (float)likePosSynergy)));
		}

		// Records each section the first time it appears, so every section is rounded exactly once
		// after all its contributions are summed.
		List<GLEnum.ArmSectionType> resetBuffList = new List<GLEnum.ArmSectionType>();

		GLEnum.ArmSectionType sectionType = GLEnum.ArmSectionType.None;
		float armSectionBuffValue = 0;
		float findBuffValue = 0;

		// 병종 시너지 보기.
		sectionType = master.SectionType;
		foreach(int posID in corpsHeroDataDict.Keys)
		{
			armSectionBuffValue = 0;
			findBuffValue = 0;
			targetHero = corpsHeroDataDict[posID];

			// The master counts toward its own section and always gets the same-section buff. A
			// member counts toward the section its slot expects and gets that buff only when its
			// own section matches.
			if(posID == -1)
			{
				sectionType = master.SectionType;
				armSectionBuffValue += DM.Inst.ManageData.SameArmSectionATKBuff;
			}
			else
			{
				sectionType = formantionData.GetPositionData(posID).ArmSection;
				if (sectionType == targetHero.SectionType)
					armSectionBuffValue += DM.Inst.ManageData.SameArmSectionATKBuff;
			}

			// Adds the hero's section stat scaled by its clamped synergy; for example, a stat
			// value of 0.2 at synergy 0.5 adds 0.1.
			armSectionBuffValue += CalAppendStat(sectionType, targetHero) * synergyBuffDict[posID];

			// Heroes feeding the same section add together.
			if (m_ArmSectionBuffDict.TryGetValue(sectionType, out findBuffValue))
			{
				armSectionBuffValue = findBuffValue + armSectionBuffValue;
				m_ArmSectionBuffDict[sectionType] = armSectionBuffValue;
			}
			else
			{
				m_ArmSectionBuffDict.Add(sectionType, armSectionBuffValue);
				resetBuffList.Add(sectionType);
			}
		}

		// 값 재설정.
		int decimalUnit = 3;
		float result = 0f;
		foreach (GLEnum.ArmSectionType sec in resetBuffList)
		{
			result = m_ArmSectionBuffDict[sec];
			// Rounded to three places, so 0.12345 becomes 0.123.
			m_ArmSectionBuffDict[sec] = (float)System.Math.Round(result, decimalUnit);
		}

		return m_ArmSectionBuffDict;

	} // end GetSectionBuff

	// 병종 유리도 계산
	private float CalAppendStat(GLEnum.ArmSectionType sectionType, TerritoryHeroData data)
	{
		HeroSectionData secData = null;
		// Transport sections read the convey-passive coefficient and all other sections read the
		// corps attack coefficient; missing section data contributes 0.
		if (sectionType == GLEnum.ArmSectionType.Transport)
		{
			secData = DM.Inst.GetHeroSectionData(sectionType, GLEnum.HeroStatCoefType.ConveyPassiveCoef);	
		}
		else
		{
			secData = DM.Inst.GetHeroSectionData(sectionType, GLEnum.HeroStatCoefType.HeroCorpsAtkCoef);
		}

		if (secData == null)
			return 0;

		return secData.GetStatValue(data);
	} // end CalAppendStat

	//----------------------------------------------------------------------
	// IComparable
	//----------------------------------------------------------------------
	public int CompareTo(HeroCorpsData other) 
	{
		// Normal corps, which have a master, sort before None corps because the state comparison
		// is reversed. The remaining ties break by ascending flag ID, then master ID, then corps
		// ID.
		if (CorpsState != other.CorpsState)
			return other.CorpsState.CompareTo(CorpsState);
		if (CorpsFlagID != other.CorpsFlagID)
			return CorpsFlagID.CompareTo(other.CorpsFlagID);
		if (MasterHiredID != other.MasterHiredID)
			return MasterHiredID.CompareTo(other.MasterHiredID);
		return CorpsID.CompareTo(other.CorpsID);
	} // end CompareTo
	
	//----------------------------------------------------------------------
	// IEqualityComparer
	//----------------------------------------------------------------------
	public int GetHashCode(HeroCorpsData co)
	{
		if (co == null)
			return 0;
		// Hashes only CorpsID, which Equals also requires to match, so equal corps hash alike.
		return co.CorpsID.GetHashCode();
	}

	public bool Equals(HeroCorpsData x1, HeroCorpsData x2)
	{
		if (object.ReferenceEquals(x1, x2))
			return true;
		if (object.ReferenceEquals(x1, null) || object.ReferenceEquals(x2, null))
			return false;

		List<long> x1HiredIDs = x1.CorpsHiredIDList();
		List<long> x2HiredIDs = x2.CorpsHiredIDList();
		// An equal member count plus every member of x1 being found in x2 means the member sets
		// are identical; CorpsID and master must then match too.
		if (x1HiredIDs.Count == x2HiredIDs.Count)
		{
			int count = 0;
			foreach (long hiredID in x1HiredIDs)
			{
				if (x2.IsCorpsHero(hiredID))
					count += 1;
			}
			if (x1HiredIDs.Count != count)
				return false;
		}
		else
			return false;

		return x1.CorpsID == x2.CorpsID && x1.MasterHiredID == x2.MasterHiredID;
	}
} // end class
