// The Building code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	/// <summary>
	/// Two row arrays, each null unless assigned.
	/// </summary>
	public class BuildingCodeData
	{
		public BuildingData[] BuildingDataList { get; set; }
		public ShrineExplorationData[] ShrineExplorationDataList { get; set; }

		public class ShrineExplorationData
		{
			public int HellgateBuildingLevel { get; set; }
			public long TitleFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public string EssenceIconSpriteName { get; set; }
			public string ItemIconSpriteName { get; set; }
			public double HellItemProb { get; set; }
			public int MemberMaxCount { get; set; }
			public RewardData[] RewardList { get; set; }

			/// <summary>
			/// RewardType is the QuestRewardType enum and RewardCount is a long here. The reward
			/// rows in ManageInfoCodeData hold both as int, so code that handles rewards from
			/// several tables cannot assume one field type.
			/// </summary>
			public class RewardData
			{
				public GLEnum.QuestRewardType RewardType { get; set; }
				public long RewardCount { get; set; }
				public int RewardTarget { get; set; }
				public int ReplaceTarget { get; set; }
			}
		}

		/// <summary>
		/// MaxLevel and LevelDataList are separate fields, and nothing in this class ties the
		/// array's length or its Level values to MaxLevel.
		/// </summary>
		public class BuildingData
		{
			public GLEnum.BuildingType BuildingType { get; set; }
			public GLEnum.TerritoryLandType LandType { get; set; }
			public long NameFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public long TipFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public int MaxLevel { get; set; }
			public LevelData[] LevelDataList { get; set; }
			public Effect[] DeployEffectList { get; set; }

			/// <summary>
			/// Reuses ArmUnitCodeData.BuildingLevelData and TechLevelData for its requirement
			/// lists, so a change there also changes this row. It holds its nine resource costs as
			/// long.
			/// </summary>
			public class LevelData
			{
				public int Level { get; set; }
				public long ReqGold { get; set; }
				public long ReqFood { get; set; }
				public long ReqWood { get; set; }
				public long ReqIron { get; set; }
				public long ReqWater { get; set; }
				public long ReqFire { get; set; }
				public long ReqLight { get; set; }
				public long ReqWind { get; set; }
				public long ReqEarth { get; set; }
				public int ReqTime { get; set; }
				public int ReqProsperity { get; set; }
				public int Prosperity { get; set; }
				public long BuffInfoFmID { get; set; }
				public ArmUnitCodeData.BuildingLevelData[] ReqBuildingList { get; set; }
				public ArmUnitCodeData.TechLevelData[] ReqTechList { get; set; }
				public Effect[] EffectList { get; set; }
			}

			/// <summary>
			/// EffectValue is a double. This one Effect type serves both DeployEffectList and
			/// LevelData.EffectList.
			/// </summary>
			public class Effect
			{
				public GLEnum.BuffEffectType EffectType { get; set; }
				public double EffectValue { get; set; }
				public long DescriptionFmID { get; set; }
			}
		}
	}
}
