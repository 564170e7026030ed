/*
 * Holds the state of one battle unit during a replay. A unit is either a hero group whose HP is
 * the sum of its heroes' HP, or a unit built with a fixed hit point value. Heroes are registered
 * with AddBattleHeroData and AddHeroProfileInfo. SetDamageData then applies each logged attack: it
 * updates the per-hero HP, the unit HP and the current main hero whose profile is shown. Units
 * sort by ascending Priority through CompareTo.
 */
using System;
using System.Collections.Generic;

public class BattleUnitData : IComparable<BattleUnitData>
{
	/// <summary>
	/// Pairs the atlas name and sprite name of one hero's profile image, keyed by hero ID in
	/// m_HeroAtlasInfoDict.
	/// </summary>
	public struct BattleHeroAtlasInfo
	{
		public string AtlasName;
		public string SpriteName;

		public BattleHeroAtlasInfo( string atlasName, string sprintName )
		{
			AtlasName = atlasName;
			SpriteName = sprintName;
		}
	}

	private string m_Name = null;
	private GLEnum.BattleUnitType m_BattleUnitType = GLEnum.BattleUnitType.None;
	private GLEnum.ArmSectionType m_ArmSectionType = GLEnum.ArmSectionType.None;
	private GLEnum.ArmAttackType m_ArmAttackType = GLEnum.ArmAttackType.Normal;

	/// <summary>
	/// Hero whose entry in AddBattleHeroData supplies the unit's priority; it is -1 for units built
	/// with a hit point value.
	/// </summary>
	private int m_HeroID = -1;
	private int m_ArmUnitType = -1;

	// 유닛 HP
	// HP 값의 합산으로 유닛 HP 계산
	private long m_HP = 0;
	private long m_MaxHP = 0;

	// 우선순위
	private int m_Priority = 0;

	// 영웅 정보
	private List<int> m_HeroIDList = null;
	private Dictionary<int, long> m_HeroHPDict = null;
	private Dictionary<int, BattleHeroAtlasInfo> m_HeroAtlasInfoDict = null;

	/// <summary>
	/// Hero whose profile is shown; it changes when heroes die (CheckMainHeroProfile) and whenever
	/// GetHeroProfileInfo finds a hero.
	/// </summary>
	private int m_CurMainHeroID = -1;

	/// <summary>
	/// Hero unit: HP and MaxHP start at 0 and grow only through AddBattleHeroData.
	/// </summary>
	public BattleUnitData( GLEnum.BattleUnitType battleUnitType, int heroID )
	{
		m_HeroIDList = new List<int>();
		m_HeroHPDict = new Dictionary<int, long>();
		m_HeroAtlasInfoDict = new Dictionary<int, BattleHeroAtlasInfo>();

		m_BattleUnitType = battleUnitType;
		m_ArmSectionType = GLEnum.ArmSectionType.None;
		m_ArmAttackType = GLEnum.ArmAttackType.Normal;

		m_HeroID = heroID;
		m_CurMainHeroID = heroID;
		m_ArmUnitType = -1;
	}

	/// <summary>
	/// Unit with a fixed hit point value: HP and MaxHP both start at hitPoint, and no hero is
	/// attached.
	/// </summary>
	public BattleUnitData( GLEnum.BattleUnitType battleUnitType, int armUnitType, long hitPoint, int priority )
    {
		m_BattleUnitType = battleUnitType;
		m_ArmSectionType = GLEnum.ArmSectionType.None;

		m_HeroID = -1;
		m_CurMainHeroID = -1;
		m_ArmUnitType = armUnitType;
		m_ArmAttackType = GLEnum.ArmAttackType.Normal;

		m_HP = hitPoint;
		m_MaxHP = hitPoint;
		m_Priority = priority;

		m_HeroIDList = new List<int>();
		m_HeroHPDict = new Dictionary<int, long>();
		m_HeroAtlasInfoDict = new Dictionary<int, BattleHeroAtlasInfo>();
	}

	/// <summary>
	/// Marks the unit with arm unit type 99, the same value that SetDamageData checks to read hero
	/// hit point fields, and gives it priority -1.
	/// </summary>
	public BattleUnitData( GLEnum.BattleUnitType battleUnitType, long hitPoint )
	{
		m_BattleUnitType = battleUnitType;
		m_ArmSectionType = GLEnum.ArmSectionType.None;

		m_HeroID = -1;
		m_CurMainHeroID = -1;
		m_ArmUnitType = 99;
		m_ArmAttackType = GLEnum.ArmAttackType.Normal;
		
		m_HP = hitPoint;
		m_MaxHP = hitPoint;
		m_Priority = -1;

		m_HeroIDList = new List<int>();
		m_HeroHPDict = new Dictionary<int, long>();
		m_HeroAtlasInfoDict = new Dictionary<int, BattleHeroAtlasInfo>();
	}

	public BattleUnitData()
	{
		m_Name = string.Empty;
		m_BattleUnitType = GLEnum.BattleUnitType.None;
		m_ArmSectionType = GLEnum.ArmSectionType.None;

		m_HeroID = -1;
		m_CurMainHeroID = -1;
		m_ArmUnitType = -1;
		m_ArmAttackType = GLEnum.ArmAttackType.Normal;

		m_HP = 0;
		m_MaxHP = 0;
		m_Priority = 0;

		m_HeroIDList = new List<int>();
		m_HeroHPDict = new Dictionary<int, long>();
		m_HeroAtlasInfoDict = new Dictionary<int, BattleHeroAtlasInfo>();
	}

	/// <summary>
	/// Every call adds the hero's hit points to both HP and MaxHP and appends the ID to the list,
	/// even when the ID repeats; the per-hero HP keeps the first value given.
	/// </summary>
	public void AddBattleHeroData( BattleLogInfoData.BattleLogHeroData battleHeroData )
	{
		int heroID = battleHeroData.HeroID;
		long hitPoint = battleHeroData.HitPoint;

		m_HeroIDList.Add(heroID);

		if( !m_HeroHPDict.ContainsKey(heroID) )
		{
			m_HeroHPDict.Add(heroID, hitPoint);
		}
		
		// Priority comes only from the entry whose ID matches m_HeroID, so a unit with no matching
		// hero keeps priority 0.
		if( m_HeroID == battleHeroData.HeroID )
		{
			m_Priority = battleHeroData.Priority;
		}

		m_HP += hitPoint;
		m_MaxHP += hitPoint;
	}

	/// <summary>
	/// The first registration for a hero wins; a repeat is logged as a warning and ignored.
	/// </summary>
	public void AddHeroProfileInfo( int heroID, string atlasName, string spriteName )
	{
		if( m_HeroAtlasInfoDict.ContainsKey(heroID) )
		{
			GL.Inst.DebugLogWarning("BattleUnitData::AddHeroProfileInfo::Hero Profile Atlas Info is already registered - HeroID : "+ heroID);
			return;
		}

		m_HeroAtlasInfoDict.Add(heroID, new BattleHeroAtlasInfo(atlasName, spriteName));
	}

	/// <summary>
	/// 히어로가 모두 죽어있을때 HP가 있는 다른 히어로 찾기
	/// </summary>
	private void CheckMainHeroProfile()
	{
		// Takes the first key with HP above 0 in the dictionary's enumeration order, which may
		// differ from the current main hero; if none is alive, the main hero is left unchanged.
		foreach( int heroID in m_HeroHPDict.Keys )
		{
			if( m_HeroHPDict[heroID] > 0 )
			{
				m_CurMainHeroID = heroID;
				break;
			}
		}
	}

	/// <summary>
	/// Goes through GetHeroProfileInfo, which re-sets m_CurMainHeroID to the same ID when it is
	/// found and returns empty strings when it is not.
	/// </summary>
	public void GetMainHeroProfileInfo( out string atlasName, out string spriteName )
	{
		GetHeroProfileInfo( m_CurMainHeroID, out atlasName, out spriteName);
	}

	/// <summary>
	/// Returns the damage taken in this attack; for a hero target it also lowers the unit's summed
	/// HP by that amount.
	/// </summary>
	public long SetDamageData( BattleLogInfoData.TurnAttackTargetData targetData )
	{
		long heroTotalDamage = 0;
		long heroReducedDamage = 0;

		if( targetData.ATKTGHeroID != -1 )
		{
			// 영웅 데미지
			heroTotalDamage = targetData.ATKTGHeroHitPoint;
            heroReducedDamage = targetData.ATKTGReducedHitPoint;

			if( m_HeroHPDict.ContainsKey(targetData.ATKTGHeroID) )
			{
				// The logged hit point minus the reduced amount becomes the hero's remaining HP;
				// for example, 500 and 120 give 380, and 380 is then taken off m_HP.
				m_HeroHPDict[targetData.ATKTGHeroID] = heroTotalDamage - heroReducedDamage;

				// 메인 영웅이 죽었을때 다시 찾아준다
				if( m_HeroHPDict[targetData.ATKTGHeroID] <= 0 )
				{
					CheckMainHeroProfile();
				}
			}
			else
			{
				GL.Inst.DebugLogWarning("BattleUnitData::SetDamageData::HeroData is missing - HeroID : "+targetData.ATKTGHeroID);
			}

			m_HP -= heroReducedDamage;
		}
		else
		{
			// 병과 데미지
			if( targetData.ATKTGUnitType == 99 )
			{
				heroTotalDamage = targetData.ATKTGHeroHitPoint;
				heroReducedDamage = targetData.ATKTGReducedHitPoint;
			}
			else
			{
				// Here HP is a head count; for example, 100 units with 30 killed set HP to 70 and
				// return 30.
				heroTotalDamage = targetData.ATKTGUnitCount;
				heroReducedDamage = targetData.ATKTGKilledCount;
			}

			m_HP = heroTotalDamage - heroReducedDamage;
		}

		return heroReducedDamage;
	}

	/// <summary>
	/// A successful lookup also makes this hero the main hero, so the next GetMainHeroProfileInfo
	/// returns this profile.
	/// </summary>
	public void GetHeroProfileInfo( int heroID, out string atlasName, out string spriteName )
	{
		BattleHeroAtlasInfo atlasInfo;

		if( m_HeroAtlasInfoDict.TryGetValue(heroID, out atlasInfo) )
		{
			m_CurMainHeroID = heroID;

			atlasName = atlasInfo.AtlasName;
			spriteName = atlasInfo.SpriteName;
		}
		else
		{
			atlasName = string.Empty;
			spriteName = string.Empty;
		}
	}

#region getset
	public string Name
    {
		get
		{
			return m_Name;
		}
		set
        {
			m_Name = value;
		}
    }

	public GLEnum.BattleUnitType BattleUnitType
    {
		get
		{
			return m_BattleUnitType;
		}
		set
        {
			m_BattleUnitType = value;
		}
    }

	public GLEnum.ArmSectionType ArmSectionType
    {
		get
		{
			return m_ArmSectionType;
		}
		set
        {
			m_ArmSectionType = value;
		}
    }

	public int HeroID
    {
		get
		{
			return m_HeroID;
		}
		set
        {
			m_HeroID = value;
		}
    }

	public int ArmUnitType
    {
		get
		{
			return m_ArmUnitType;
		}
		set
        {
			m_ArmUnitType = value;
		}
    }

	public GLEnum.ArmAttackType ArmAttackType
    {
		get
		{
			return m_ArmAttackType;
		}
		set
        {
			m_ArmAttackType = value;
		}
    }

	public long HP
    {
		get
		{
			return m_HP;
		}
		set
        {
			m_HP = value;
		}
    }

	public long MaxHP
    {
		get
		{
			return m_MaxHP;
		}
		set
        {
			m_MaxHP = value;
		}
    }

	public float progress
    {
		get
        {
			// Fraction of remaining HP, capped at 1; for example, HP 150 with MaxHP 100 gives 1,
			// and HP 40 gives 0.4.
			double percentHP = ((double)m_HP / (double)m_MaxHP);
			return (percentHP > 1)?1:(float)percentHP;
        }
    }

	public int Priority
    {
		get
		{
			return m_Priority;
		}
		set
        {
			m_Priority = value;
		}
    }

	public List<int> HeroIDList
    {
		get
		{
			return m_HeroIDList;
		}
    }

	/// <summary>
	/// Checks the list filled by AddBattleHeroData, so it sees every registered hero, including
	/// those whose HP has reached 0.
	/// </summary>
	public bool IsExistHero( int heroID )
    {
		return m_HeroIDList.Contains(heroID);
    }
#endregion

	/// <summary>
	/// Negating other's comparison gives ascending priority order; for example, this at 1 and other
	/// at 3 gives -1, so this sorts first.
	/// </summary>
	public int CompareTo( BattleUnitData other)
	{
		return -other.m_Priority.CompareTo(m_Priority);
	}
}
