using System.Collections.Generic;

/// <summary>
/// A corps formation of the ArmUnit code table: the arm section and liked position of each slot
/// and the buffs it gives its units.
/// </summary>
public class FormationData
{
	/// <summary>One slot of the formation (the key in PositionDataDict is its position).</summary>
	public class PositionData
	{
		private int m_Position;
		private GLEnum.HeroLikePosition m_PostionType;
		private GLEnum.ArmSectionType m_ArmSection;

		public PositionData(JStruct.ArmUnitCodeData.FormationData.PositionData positionData)
		{
			m_Position = positionData.Position;
			m_PostionType = positionData.PositionType;
			m_ArmSection = positionData.ArmSection;
		}

		public int Position { get { return m_Position; } }
		public GLEnum.HeroLikePosition PostionType { get { return m_PostionType; } }
		public GLEnum.ArmSectionType ArmSection { get { return m_ArmSection; } }
	}

	private GLEnum.HeroFormation m_ID;
	private long m_TitleFmID;
	private long m_DescriptionFmID;
	private string m_ProfileSpriteName;
	private Dictionary<int, PositionData> m_PositionDataDict = new Dictionary<int, PositionData>();
	private List<PositionData> m_PositionDataList = new List<PositionData>();
	private List<JStruct.ArmUnitCodeData.FormationData.Effect> m_EffectList;

	public FormationData(JStruct.ArmUnitCodeData.FormationData formationData)
	{
		m_ID = (GLEnum.HeroFormation)formationData.FormationID;
		m_TitleFmID = formationData.TitleFmID;
		m_DescriptionFmID = formationData.DescriptionFmID;
		m_ProfileSpriteName = formationData.ProfileSpriteName;
		foreach (JStruct.ArmUnitCodeData.FormationData.PositionData data in formationData.PositionList)
		{
			PositionData positionData = new PositionData(data);
			m_PositionDataDict[positionData.Position] = positionData;
			m_PositionDataList.Add(positionData);
		}
		m_EffectList = new List<JStruct.ArmUnitCodeData.FormationData.Effect>(formationData.EffectList);
	}

	public int ID { get { return (int)m_ID; } }
	public string Title { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TitleFmID); } }
	public string Description { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); } }
	public string ProfileSpriteName { get { return m_ProfileSpriteName; } }
	public Dictionary<int, PositionData> PositionDataDict { get { return m_PositionDataDict; } }
	/// <summary>The slots in table order.</summary>
	public List<PositionData> PositionDataList { get { return m_PositionDataList; } }

	/// <summary>Null when the formation has no such slot.</summary>
	public PositionData GetPositionData(int position)
	{
		PositionData data;
		return m_PositionDataDict.TryGetValue(position, out data) ? data : null;
	}

	public Dictionary<int, GLEnum.ArmSectionType> GetPositionArmSectionData()
	{
		Dictionary<int, GLEnum.ArmSectionType> result = new Dictionary<int, GLEnum.ArmSectionType>();
		foreach (PositionData data in m_PositionDataList)
		{
			result[data.Position] = data.ArmSection;
		}
		return result;
	}

	/// <summary>
	/// The formation's buff of the type for an arm unit type: the sum of its effects of that type
	/// whose effectee list is empty (every unit) or holds the unit type.
	/// </summary>
	public double GetEffectData(GLEnum.BuffEffectType effectType, int unitType)
	{
		double value = 0;
		foreach (JStruct.ArmUnitCodeData.FormationData.Effect effect in m_EffectList)
		{
			if (effect.EffectType == effectType && (effect.EffecteeArmUnitList.Length == 0 || System.Array.IndexOf(effect.EffecteeArmUnitList, unitType) >= 0))
			{
				value += effect.EffectValue;
			}
		}
		return value;
	}
}
