using System.Collections.Generic;
using System.Text;

/// <summary>
/// A building of the Building code table: its names, the land it stands on, the cost and effects
/// of each level, and the effects it gives when a hero is deployed in it. A building made from its
/// type alone (the patrol entry of the deploy list) is a dummy with no levels.
/// </summary>
public class BuildingData
{
	/// <summary>One level of a building: its cost and what it gives once built.</summary>
	public class LevelData
	{
		private JStruct.BuildingCodeData.BuildingData.LevelData m_LevelData;
		private Dictionary<GLEnum.BuildingType, int> m_ReqBuildingDict = new Dictionary<GLEnum.BuildingType, int>();
		private Dictionary<int, int> m_ReqTechDict = new Dictionary<int, int>();

		public LevelData(JStruct.BuildingCodeData.BuildingData.LevelData levelData)
		{
			m_LevelData = levelData;
			foreach (JStruct.ArmUnitCodeData.BuildingLevelData data in levelData.ReqBuildingList)
			{
				m_ReqBuildingDict[data.BuildingType] = data.BuildingLevel;
			}
			foreach (JStruct.ArmUnitCodeData.TechLevelData data in levelData.ReqTechList)
			{
				m_ReqTechDict[data.TechType] = data.TechLevel;
			}
		}

		public int Level { get { return m_LevelData.Level; } }
		public long ReqGold { get { return m_LevelData.ReqGold; } }
		public long ReqFood { get { return m_LevelData.ReqFood; } }
		public long ReqWood { get { return m_LevelData.ReqWood; } }
		public long ReqIron { get { return m_LevelData.ReqIron; } }
		public long ReqWater { get { return m_LevelData.ReqWater; } }
		public long ReqFire { get { return m_LevelData.ReqFire; } }
		public long ReqLight { get { return m_LevelData.ReqLight; } }
		public long ReqWind { get { return m_LevelData.ReqWind; } }
		public long ReqEarth { get { return m_LevelData.ReqEarth; } }
		public int ReqTime { get { return m_LevelData.ReqTime; } }
		public int ReqProsperity { get { return m_LevelData.ReqProsperity; } }
		public int Prosperity { get { return m_LevelData.Prosperity; } }
		public string BuffInfo { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_LevelData.BuffInfoFmID); } }
		public Dictionary<GLEnum.BuildingType, int> ReqBuildingDict { get { return m_ReqBuildingDict; } }
		public Dictionary<int, int> ReqTechDict { get { return m_ReqTechDict; } }

		/// <summary>The sum of the level's effects of the type; 0 when it has none.</summary>
		public double GetEffectData(GLEnum.BuffEffectType effectType)
		{
			return SumEffect(m_LevelData.EffectList, effectType);
		}
	}

	private GLEnum.BuildingType m_BuildingType;
	private JStruct.BuildingCodeData.BuildingData m_BuildingData;
	private Dictionary<int, LevelData> m_LevelDataDict = new Dictionary<int, LevelData>();

	public BuildingData(JStruct.BuildingCodeData.BuildingData buildingData)
	{
		m_BuildingType = buildingData.BuildingType;
		m_BuildingData = buildingData;
		foreach (JStruct.BuildingCodeData.BuildingData.LevelData levelData in buildingData.LevelDataList)
		{
			m_LevelDataDict[levelData.Level] = new LevelData(levelData);
		}
	}

	/// <summary>A dummy: names and sprite from the table's row of the type if there is one, no levels.</summary>
	public BuildingData(GLEnum.BuildingType buildingType)
	{
		m_BuildingType = buildingType;
		BuildingData tableData = DM.Inst.GetBuildingData(buildingType);
		m_BuildingData = (tableData != null) ? tableData.m_BuildingData : new JStruct.BuildingCodeData.BuildingData();
	}

	public GLEnum.BuildingType BuildingType { get { return m_BuildingType; } }
	public bool IsDummy { get { return m_LevelDataDict.Count == 0; } }
	public GLEnum.TerritoryLandType LandType { get { return m_BuildingData.LandType; } }
	public string Name { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_BuildingData.NameFmID); } }
	public string Description { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_BuildingData.DescriptionFmID); } }
	public string Tip { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_BuildingData.TipFmID); } }
	public string ProfileSpriteName { get { return m_BuildingData.ProfileSpriteName; } }
	public int MaxLevel { get { return m_BuildingData.MaxLevel; } }

	/// <summary>Null for a level the table does not have.</summary>
	public LevelData GetLevelData(int level)
	{
		LevelData data;
		return m_LevelDataDict.TryGetValue(level, out data) ? data : null;
	}

	/// <summary>The building's deploy effect of the type, given to any hero deployed in it.</summary>
	public double GetBuildDeployEffectValue(GLEnum.BuffEffectType effectType, TerritoryHeroData heroData)
	{
		return SumEffect(m_BuildingData.DeployEffectList, effectType);
	}

	/// <summary>The building's deploy effects as text, one a line; empty when it has none.</summary>
	public string BuildBuff(HeroUnitData heroData)
	{
		StringBuilder builder = new StringBuilder();
		foreach (JStruct.BuildingCodeData.BuildingData.Effect effect in m_BuildingData.DeployEffectList ?? new JStruct.BuildingCodeData.BuildingData.Effect[0])
		{
			if (builder.Length > 0)
			{
				builder.Append("\n");
			}
			builder.Append(GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(effect.DescriptionFmID, effect.EffectValue.ToString()));
		}
		return builder.ToString();
	}

	/// <summary>The descriptions of the hero's opened skills that work in this building.</summary>
	public List<string> BuildHeroSkillDescList(HeroUnitData heroData)
	{
		List<string> list = new List<string>();
		foreach (HeroUnitData.BasicSkillData skillData in heroData.GetBasicSkillDataList(true))
		{
			HeroSkillData heroSkillData = skillData.HeroSkillData;
			if (heroSkillData != null && heroSkillData.DeployBuildingType == m_BuildingType)
			{
				list.Add(heroSkillData.Description);
			}
		}
		return list;
	}

	private static double SumEffect(JStruct.BuildingCodeData.BuildingData.Effect[] effectList, GLEnum.BuffEffectType effectType)
	{
		double value = 0;
		if (effectList == null)
		{
			return value;
		}
		foreach (JStruct.BuildingCodeData.BuildingData.Effect effect in effectList)
		{
			if (effect.EffectType == effectType)
			{
				value += effect.EffectValue;
			}
		}
		return value;
	}
}
