/*
 * Builds a hero skill's runtime record from its code-table entry. It copies the fixed fields,
 * indexes effects by buff type, and lists the arm unit types the skill affects. Name and
 * Description are resolved through the localized string formatter on every read, not cached.
 * AddBuffEffectData and AddEffecteeData drop duplicates with a warning, so the first entry per
 * buff type or unit type is kept. The query methods read only these two collections.
 */
using System;
using System.Collections.Generic;

public class HeroSkillData
{
	private int							m_ID								= 0;
	private GLEnum.HeroSkillCategory	m_SkillCategory						= GLEnum.HeroSkillCategory.None;
	private GLEnum.HeroSkillType		m_SkillType							= GLEnum.HeroSkillType.None;
	private int							m_SkillTransType					= 0;
	private GLEnum.BuildingType			m_DeployBuildingType				= GLEnum.BuildingType.None;
	private long						m_NameFmID							= 0;
	private long						m_DescriptionFmID					= 0;
	private string						m_ProfileSpriteName					= "";
	private double						m_Probability						= 0.0;

	private Dictionary<GLEnum.BuffEffectType, HeroSkillData.BuffEffectData> m_BuffEffectDict	= null;
	private List<int>					m_EffecteeList						= null;
	

	public HeroSkillData(JStruct.HeroUnitCodeData.HeroSkillData heroSkillData)
	{
		m_ID				= heroSkillData.SkillID;
		m_SkillCategory		= heroSkillData.SkillCategory;
		m_SkillType			= heroSkillData.SkillType;
		m_SkillTransType	= heroSkillData.SkillTransType;
		m_DeployBuildingType= heroSkillData.DeployBuilding;
		m_NameFmID			= heroSkillData.NameFmID;
		m_DescriptionFmID	= heroSkillData.DescriptionFmID;
		m_ProfileSpriteName = heroSkillData.ProfileSpriteName;
		m_Probability		= heroSkillData.Probability;

		// The dictionary must exist before the loop, because AddBuffEffectData reads it. The
		// effectee list below is created before its loop for the same reason.
		m_BuffEffectDict	= new Dictionary<GLEnum.BuffEffectType, BuffEffectData>();
		foreach(JStruct.HeroUnitCodeData.HeroSkillData.Effect effect in heroSkillData.EffectList)
		{
			AddBuffEffectData(new HeroSkillData.BuffEffectData(effect));
		}

		m_EffecteeList		= new List<int>();
		foreach (int effecteeData in heroSkillData.EffectArmUnitList)
		{
			AddEffecteeData(effecteeData);
		}
	}

	// Properties
	public int	ID
	{
		get { return m_ID; }
	}

	public GLEnum.HeroSkillCategory	SkillCategory
	{
		get { return m_SkillCategory; }
	}

	public GLEnum.HeroSkillType	SkillType
	{
		get { return m_SkillType; }
	}

	public int SkillTransType
	{
		get { return m_SkillTransType; }
	}

	public GLEnum.BuildingType DeployBuildingType
	{
		get { return m_DeployBuildingType; }
	}

	public long NameFmID
	{
		get { return m_NameFmID; }
	}

	public string Name
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID); }
	}

	public long DescriptionFmID
	{
		get { return m_DescriptionFmID; }
	}

	public string Description
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); }
	}

	public string ProfileSpriteName
	{
		get { return m_ProfileSpriteName; }
	}

	public double Probability
	{
		get { return m_Probability; }
	}

	public Dictionary<GLEnum.BuffEffectType, HeroSkillData.BuffEffectData>	BuffEffectDict
	{
		get { return m_BuffEffectDict; }
	}


	//Modifier
	public void AddBuffEffectData(HeroSkillData.BuffEffectData data)
	{
		if(m_BuffEffectDict.ContainsKey(data.BuffEffectType))
		{
			GL.Inst.DebugLogWarning("HeroSkillData::AddEffectData("+data.BuffEffectType.ToString()+") key has already existed!");
			return;
		}

		m_BuffEffectDict.Add(data.BuffEffectType, data);
	}

	public HeroSkillData.BuffEffectData GetBuffEffectData(GLEnum.BuffEffectType type)
	{
		BuffEffectData data = null;
		// TryGetValue leaves data null when the type is absent, so callers get null for a buff
		// type the skill lacks.
		m_BuffEffectDict.TryGetValue(type, out data);
		return data;
	}

	/// <summary>
	/// Returns true when every buff type stored on the skill appears in the given list. It counts
	/// the listed types found in the dictionary and compares that count to the dictionary size. For
	/// example, with effects {A, B}, the list [A, B, C] gives 2 == 2, so true, and [A] gives 1 !=
	/// 2, so false.
	/// </summary>
	public bool IsOnlyIncludeBuffEffectType(List<GLEnum.BuffEffectType> typeEffectTypeList)
	{
		int beCount = m_BuffEffectDict.Count;
		int effectTypeCount = 0;

		// A skill with no effects returns false even for an empty list.
		if (beCount == 0)   return false;
		
		foreach(GLEnum.BuffEffectType type in typeEffectTypeList)
		{
			if (m_BuffEffectDict.ContainsKey(type))
			{
				effectTypeCount++;
			}
		}

		return (beCount == effectTypeCount);
	}

	public void AddEffecteeData(int armUnitType)
	{
		// Contains is a linear scan of the list.
		if(m_EffecteeList.Contains(armUnitType))
		{
			GL.Inst.DebugLogWarning("HeroSkillData::AddEffecteeData("+armUnitType.ToString()+") key has already existed!");
			return;
		}
		m_EffecteeList.Add(armUnitType);
	}

	public bool HasEffecteeData(int armUnitType)
	{
		return m_EffecteeList.Contains(armUnitType);
	}

	/// <summary>
	/// Holds one effect's buff type and value, copied from the table entry. Neither can be changed
	/// after construction.
	/// </summary>
	public class BuffEffectData
	{
		private GLEnum.BuffEffectType m_BuffEffectType	= GLEnum.BuffEffectType.None;
		private double		m_BuffEffectValue				= 0.0;
		
		public BuffEffectData(JStruct.HeroUnitCodeData.HeroSkillData.Effect effect)
		{
			m_BuffEffectType	= effect.EffectType;
			m_BuffEffectValue	= effect.EffectValue;
		}
		
		public GLEnum.BuffEffectType BuffEffectType
		{
			get { return m_BuffEffectType; }
		}

		public double BuffEffectValue
		{
			get { return m_BuffEffectValue; }
		}		
	}
}
