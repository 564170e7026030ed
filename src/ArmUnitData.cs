using System;
using System.Collections.Generic;

/// <summary>
/// One arm unit type of the ArmUnit code table: its stats, drill cost and the buildings and techs
/// that unlock and show it.
/// </summary>
public class ArmUnitData : IComparable<ArmUnitData>
{
	/// <summary>Chooses the sort order: true sorts by drill order, false by section, then order.</summary>
	public static bool IsDrillSort = false;

	private int m_UnitType;
	private GLEnum.ArmCategoryType m_ArmCategory;
	private GLEnum.ArmSectionType m_SectionType;
	private GLEnum.ArmAttackType m_AttackType;
	private int m_Order;
	private long m_NameFmID;
	private long m_DescriptionFmID;
	private string m_ProfileSpriteName;
	private string m_IconSpriteName;
	private int m_HitPoint;
	private int m_AttackPoint;
	private int m_LightArmorPoint;
	private int m_HeavyArmorPoint;
	private int m_MagicArmorPoint;
	private int m_MovingPoint;
	private int m_ConvoyPoint;
	private int m_BattleReqFood;
	private GLEnum.BuildingType m_DrillBuildingType;
	private Dictionary<GLEnum.ReqResourceType, int> m_DrillReqResDict = new Dictionary<GLEnum.ReqResourceType, int>();
	private int m_DrillReqTime;
	private Dictionary<GLEnum.BuildingType, int> m_ReqBuildingDict = new Dictionary<GLEnum.BuildingType, int>();
	private Dictionary<int, int> m_ReqTechDict = new Dictionary<int, int>();
	private Dictionary<GLEnum.BuildingType, int> m_ViewBuildingDict = new Dictionary<GLEnum.BuildingType, int>();
	private Dictionary<int, int> m_ViewTechDict = new Dictionary<int, int>();
	private List<GLEnum.WeaponType> m_WeaponTypeList;
	private List<GLEnum.WeaponType> m_AttackWeaponTypeList;

	public ArmUnitData(JStruct.ArmUnitCodeData.ArmUnitData armUnitData)
	{
		m_UnitType = armUnitData.UnitType;
		m_ArmCategory = armUnitData.ArmCategory;
		m_SectionType = armUnitData.SectionType;
		m_AttackType = armUnitData.AttackType;
		m_Order = armUnitData.Order;
		m_NameFmID = armUnitData.NameFmID;
		m_DescriptionFmID = armUnitData.DescriptionFmID;
		m_ProfileSpriteName = armUnitData.ProfileSpriteName;
		m_IconSpriteName = armUnitData.IconSpriteName;
		m_HitPoint = armUnitData.HitPoint;
		m_AttackPoint = armUnitData.AttackPoint;
		m_LightArmorPoint = armUnitData.LightArmorPoint;
		m_HeavyArmorPoint = armUnitData.HeavyArmorPoint;
		m_MagicArmorPoint = armUnitData.MagicArmorPoint;
		m_MovingPoint = armUnitData.MovingPoint;
		m_ConvoyPoint = armUnitData.ConvoyPoint;
		m_BattleReqFood = armUnitData.BattleReqFood;
		m_DrillBuildingType = armUnitData.DrillBuildingType;
		m_DrillReqResDict[GLEnum.ReqResourceType.Gold] = armUnitData.DrillReqGold;
		m_DrillReqResDict[GLEnum.ReqResourceType.Food] = armUnitData.DrillReqFood;
		m_DrillReqResDict[GLEnum.ReqResourceType.Wood] = armUnitData.DrillReqWood;
		m_DrillReqResDict[GLEnum.ReqResourceType.Iron] = armUnitData.DrillReqIron;
		m_DrillReqResDict[GLEnum.ReqResourceType.Water] = armUnitData.DrillReqWater;
		m_DrillReqResDict[GLEnum.ReqResourceType.Fire] = armUnitData.DrillReqFire;
		m_DrillReqResDict[GLEnum.ReqResourceType.Light] = armUnitData.DrillReqLight;
		m_DrillReqResDict[GLEnum.ReqResourceType.Wind] = armUnitData.DrillReqWind;
		m_DrillReqResDict[GLEnum.ReqResourceType.Earth] = armUnitData.DrillReqEarth;
		m_DrillReqTime = armUnitData.DrillReqTime;
		foreach (JStruct.ArmUnitCodeData.BuildingLevelData data in armUnitData.ReqBuildingList)
		{
			m_ReqBuildingDict[data.BuildingType] = data.BuildingLevel;
		}
		foreach (JStruct.ArmUnitCodeData.TechLevelData data in armUnitData.ReqTechList)
		{
			m_ReqTechDict[data.TechType] = data.TechLevel;
		}
		foreach (JStruct.ArmUnitCodeData.BuildingLevelData data in armUnitData.ViewBuildingList)
		{
			m_ViewBuildingDict[data.BuildingType] = data.BuildingLevel;
		}
		foreach (JStruct.ArmUnitCodeData.TechLevelData data in armUnitData.ViewTechList)
		{
			m_ViewTechDict[data.TechType] = data.TechLevel;
		}
		m_WeaponTypeList = new List<GLEnum.WeaponType>(armUnitData.WeaponList);
		m_AttackWeaponTypeList = new List<GLEnum.WeaponType>(armUnitData.AttackWeaponList);
	}

	#region properties
	public int UnitType { get { return m_UnitType; } }
	public GLEnum.ArmCategoryType ArmCategory { get { return m_ArmCategory; } }
	public GLEnum.ArmSectionType SectionType { get { return m_SectionType; } }
	public GLEnum.ArmAttackType AttackType { get { return m_AttackType; } }
	public int Order { get { return m_Order; } }
	public string Name { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID); } }
	public string Description { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); } }
	public string ProfileSpriteName { get { return m_ProfileSpriteName; } }
	public string IconSpriteName { get { return m_IconSpriteName; } }
	public int HitPoint { get { return m_HitPoint; } }
	public int AttackPoint { get { return m_AttackPoint; } }
	public int LightArmorPoint { get { return m_LightArmorPoint; } }
	public int HeavyArmorPoint { get { return m_HeavyArmorPoint; } }
	public int MagicArmorPoint { get { return m_MagicArmorPoint; } }
	/// <summary>The three armours together, as a hero's ArmorPoint is.</summary>
	public int ArmorPoint { get { return m_LightArmorPoint + m_HeavyArmorPoint + m_MagicArmorPoint; } }
	public int MovingPoint { get { return m_MovingPoint; } }
	public int ConvoyPoint { get { return m_ConvoyPoint; } }
	public int BattleReqFood { get { return m_BattleReqFood; } }
	public GLEnum.BuildingType DrillBuildingType { get { return m_DrillBuildingType; } }
	public int DrillReqGold { get { return DrillReqRes(GLEnum.ReqResourceType.Gold); } }
	public int DrillReqFood { get { return DrillReqRes(GLEnum.ReqResourceType.Food); } }
	public int DrillReqWood { get { return DrillReqRes(GLEnum.ReqResourceType.Wood); } }
	public int DrillReqIron { get { return DrillReqRes(GLEnum.ReqResourceType.Iron); } }
	public int DrillReqWater { get { return DrillReqRes(GLEnum.ReqResourceType.Water); } }
	public int DrillReqFire { get { return DrillReqRes(GLEnum.ReqResourceType.Fire); } }
	public int DrillReqLight { get { return DrillReqRes(GLEnum.ReqResourceType.Light); } }
	public int DrillReqWind { get { return DrillReqRes(GLEnum.ReqResourceType.Wind); } }
	public int DrillReqEarth { get { return DrillReqRes(GLEnum.ReqResourceType.Earth); } }
	public int DrillReqTime { get { return m_DrillReqTime; } }
	public Dictionary<GLEnum.BuildingType, int> ReqBuildingDict { get { return m_ReqBuildingDict; } }
	public Dictionary<int, int> ReqTechDict { get { return m_ReqTechDict; } }
	public Dictionary<GLEnum.BuildingType, int> ViewBuildingDict { get { return m_ViewBuildingDict; } }
	public Dictionary<int, int> ViewTechDict { get { return m_ViewTechDict; } }
	#endregion

	/// <summary>The drill cost of one unit in the resource; 0 for one it does not cost.</summary>
	public int DrillReqRes(GLEnum.ReqResourceType resourceType)
	{
		int count;
		return m_DrillReqResDict.TryGetValue(resourceType, out count) ? count : 0;
	}

	/// <summary>The weapons the unit carries.</summary>
	public List<GLEnum.WeaponType> GetWeaponDataList()
	{
		return m_WeaponTypeList;
	}

	/// <summary>The weapons the unit attacks with.</summary>
	public List<GLEnum.WeaponType> GetAttackWeaponTypeList()
	{
		return m_AttackWeaponTypeList;
	}

	public int CompareTo(ArmUnitData other)
	{
		if (!IsDrillSort && m_SectionType != other.m_SectionType)
		{
			return m_SectionType.CompareTo(other.m_SectionType);
		}
		if (m_Order != other.m_Order)
		{
			return m_Order.CompareTo(other.m_Order);
		}
		return m_UnitType.CompareTo(other.m_UnitType);
	}
}
