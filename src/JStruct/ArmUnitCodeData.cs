// The ArmUnit code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	/// <summary>
	/// Holds five row arrays, one for each list in the table. Each auto-property starts as null and
	/// stays null unless something assigns it, so code that walks a list must allow for null rather
	/// than an empty array. BuildingLevelData and TechLevelData have no top-level list here. They
	/// only give the element shape for other rows' requirement lists.
	/// </summary>
	public class ArmUnitCodeData
	{
		public ArmUnitData[] ArmUnitDataList { get; set; }
		public ArmSectionData[] ArmSectionDataList { get; set; }
		public AttackTypeData[] AttackTypeDataList { get; set; }
		public FormationData[] FormationDataList { get; set; }
		public WeaponData[] WeaponDataList { get; set; }

		/// <summary>
		/// One row per attack type. It has a float coefficient for each of the three armor kinds
		/// (light, heavy, magic), and ArmUnitData and HeroUnitData each carry an int point value
		/// for the same three kinds.
		/// </summary>
		public class AttackTypeData
		{
			public GLEnum.ArmAttackType AttackType { get; set; }
			public long AttackTypeNameFmID { get; set; }
			public float LightArmorCoef { get; set; }
			public float HeavyArmorCoef { get; set; }
			public float MagicArmorCoef { get; set; }
		}

		/// <summary>
		/// The attack-strategy fields come as two parallel numbered sets, suffix 1 and suffix 2,
		/// with the same field list except that set 2 also has ATKStrategyEffectName2FmID. The
		/// section-type fields use the same enum as ArmSection, so a row can name other sections of
		/// this same table.
		/// </summary>
		public class ArmSectionData
		{
			public GLEnum.ArmSectionType ArmSection { get; set; }
			public long SectionNameFmID { get; set; }
			public int ATKTurnPriority { get; set; }
			public int DEFTurnPriority { get; set; }
			public int EXPATKTurnPriority { get; set; }
			public int EXPDEFTurnPriority { get; set; }
			public long ATKStrategyName1FmID { get; set; }
			public GLEnum.ArmSectionType ATKTGSectionType1 { get; set; }
			public GLEnum.ArmATKTGPriorityType ATKTGPriorityType1 { get; set; }
			public float ATKPointCoef1 { get; set; }
			public GLEnum.ArmSectionType ATKCondASectionType1 { get; set; }
			public GLEnum.ArmSectionType ATKCondDSectionType1 { get; set; }
			public float ATKCondACoef1 { get; set; }
			public float ATKCondDCoef1 { get; set; }
			public GLEnum.ArmATKConditionType ATKConditionType1 { get; set; }
			public long ATKStrategyName2FmID { get; set; }
			public long ATKStrategyEffectName2FmID { get; set; }
			public GLEnum.ArmSectionType ATKTGSectionType2 { get; set; }
			public GLEnum.ArmATKTGPriorityType ATKTGPriorityType2 { get; set; }
			public float ATKPointCoef2 { get; set; }
			public GLEnum.ArmSectionType ATKCondASectionType2 { get; set; }
			public GLEnum.ArmSectionType ATKCondDSectionType2 { get; set; }
			public float ATKCondACoef2 { get; set; }
			public float ATKCondDCoef2 { get; set; }
			public GLEnum.ArmATKConditionType ATKConditionType2 { get; set; }
		}

		/// <summary>
		/// Shared element type, used by ArmUnitData's ReqBuildingList and ViewBuildingList and by
		/// BuildingCodeData.BuildingData.LevelData.ReqBuildingList. Changing its fields changes the
		/// shape of both tables.
		/// </summary>
		public class BuildingLevelData
		{
			public GLEnum.BuildingType BuildingType { get; set; }
			public int BuildingLevel { get; set; }
		}

		/// <summary>
		/// TechType is a plain int, while BuildingLevelData keys its building with the BuildingType
		/// enum.
		/// </summary>
		public class TechLevelData
		{
			public int TechType { get; set; }
			public int TechLevel { get; set; }
		}

		/// <summary>
		/// The nine drill resource costs and DrillReqTime are int here, while
		/// BuildingCodeData.BuildingData.LevelData holds its resource costs as long. The Req and
		/// View lists share the same two element types.
		/// </summary>
		public class ArmUnitData
		{
			public int UnitType { get; set; }
			public GLEnum.ArmCategoryType ArmCategory { get; set; }
			public GLEnum.ArmSectionType SectionType { get; set; }
			public GLEnum.ArmAttackType AttackType { get; set; }
			public int Order { get; set; }
			public long NameFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public string IconSpriteName { get; set; }
			public int HitPoint { get; set; }
			public int AttackPoint { get; set; }
			public int LightArmorPoint { get; set; }
			public int HeavyArmorPoint { get; set; }
			public int MagicArmorPoint { get; set; }
			public int MovingPoint { get; set; }
			public int ConvoyPoint { get; set; }
			public int BattleReqFood { get; set; }
			public GLEnum.BuildingType DrillBuildingType { get; set; }
			public int DrillReqGold { get; set; }
			public int DrillReqFood { get; set; }
			public int DrillReqWood { get; set; }
			public int DrillReqIron { get; set; }
			public int DrillReqWater { get; set; }
			public int DrillReqFire { get; set; }
			public int DrillReqLight { get; set; }
			public int DrillReqWind { get; set; }
			public int DrillReqEarth { get; set; }
			public int DrillReqTime { get; set; }
			public BuildingLevelData[] ReqBuildingList { get; set; }
			public TechLevelData[] ReqTechList { get; set; }
			public BuildingLevelData[] ViewBuildingList { get; set; }
			public TechLevelData[] ViewTechList { get; set; }
			/// <summary>
			/// Both lists hold WeaponType values, the same enum that keys WeaponData rows.
			/// </summary>
			public GLEnum.WeaponType[] WeaponList { get; set; }
			public GLEnum.WeaponType[] AttackWeaponList { get; set; }
		}

		public class FormationData
		{
			public int FormationID { get; set; }
			public long TitleFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public PositionData[] PositionList { get; set; }
			public Effect[] EffectList { get; set; }

			public class PositionData
			{
				public int Position { get; set; }
				/// <summary>
				/// Same enum as HeroUnitData.LikePosition.
				/// </summary>
				public GLEnum.HeroLikePosition PositionType { get; set; }
				public GLEnum.ArmSectionType ArmSection { get; set; }
			}

			public class Effect
			{
				public GLEnum.BuffEffectType EffectType { get; set; }
				public double EffectValue { get; set; }
				public int[] EffecteeArmUnitList { get; set; }
			}
		}

		public class WeaponData
		{
			public GLEnum.WeaponType WeaponType { get; set; }
			public long NameFmID { get; set; }
			public string ProfileSpriteName { get; set; }
		}
	}
}
