// The Guild code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	/// <summary>
	/// This table carries a block of single settings before its seven row arrays. The int, long and
	/// float settings default to zero and the arrays to null when not assigned.
	/// </summary>
	public class GuildCodeData
	{
		public int GuildCreateDiaCount { get; set; }
		public int GuildMarkChangeDiaCount { get; set; }
		public int GuildNameChangeDiaCount { get; set; }
		public int GuildUserBlockDiaCount { get; set; }
		public int BankruptcyDiaCount { get; set; }
		/// <summary>
		/// This is a separate value from ManageInfoCodeData.TaskSecondsPerDiamond, and nothing here
		/// links the two.
		/// </summary>
		public int TaskSecondsPerDiamond { get; set; }
		public int ConstructionLineCount { get; set; }
		public int ShrineActivationMaxCount { get; set; }
		public int ShrineBuildingMaxCount { get; set; }
		/// <summary>
		/// The name length limits come as min and max int pairs. Nothing in the class requires the
		/// min not to exceed the max.
		/// </summary>
		public int MinCharGuildName { get; set; }
		public int MaxCharGuildName { get; set; }
		public int MinCharAuthorityName { get; set; }
		public int MaxCharAuthorityName { get; set; }
		/// <summary>
		/// Durations and intervals are long, while the counts above are int.
		/// </summary>
		public long BankruptcyDurationTime { get; set; }
		public long BankruptcyReqInterval { get; set; }
		public long BankruptcyGuildJoinInterval { get; set; }
		public long DiplomacyReqInterval { get; set; }
		public long DiplomacyReqDurationTime { get; set; }
		public long IndependenceReqInterval { get; set; }
		/// <summary>
		/// Alliance, Peace and War each have their own float rates, and Alliance and Peace also
		/// have an int ReputationPoint. The three groups do not carry the same set of fields.
		/// </summary>
		public float AllianceTradeGoldIncRate { get; set; }
		public float AllianceATKPointRedRate { get; set; }
		public int AllianceReputationPoint { get; set; }
		public float PeaceATKPointRedRate { get; set; }
		public int PeaceReputationPoint { get; set; }
		public float WarTradeGoldRedRate { get; set; }
		public float WarATKPointIncRate { get; set; }
		public float WarExpPointIncRate { get; set; }
		public float SlaveTaxRate { get; set; }
		/// <summary>
		/// ContributionPerDiamond is an int, while the per-gold and per-special-resource values are
		/// floats.
		/// </summary>
		public float ContributionPerGold { get; set; }
		public int ContributionPerDiamond { get; set; }
		public float ContributionPerSpecialResource { get; set; }
		public int QuestResetDiaCount { get; set; }
		public GuildBuildingData[] GuildBuildingDataList { get; set; }
		public GuildBuildingPeriodDiscount[] GuildBuildingPeriodDiscountList { get; set; }
		public GuildMarkData[] GuildMarkDataList { get; set; }
		public GuildMarkPaymentData[] GuildMarkPaymentDataList { get; set; }
		public GuildStatusData[] GuildStatusDataList { get; set; }
		public GuildManageData[] GuildManageDataList { get; set; }
		public GuildDonationResource[] GuildDonationResourceList { get; set; }

		/// <summary>
		/// BuildingType is a plain int here, not the GLEnum.BuildingType used by BuildingCodeData.
		/// </summary>
		public class GuildBuildingData
		{
			public int BuildingType { get; set; }
			public GLEnum.GuildBuildingCategory BuildingCategory { get; set; }
			public int MaxLevel { get; set; }
			public long NameFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public LevelData[] LevelDataList { get; set; }
			public EffectDesc[] EffectDescList { get; set; }
			public EffectArmUnit[] EffectArmUnitList { get; set; }
			public UsingData[] UsingDataList { get; set; }

			/// <summary>
			/// Costs are long and cover gold plus five other resources. There is no food, wood or
			/// iron, which BuildingCodeData's level rows do have.
			/// </summary>
			public class LevelData
			{
				public int Level { get; set; }
				public long ReqGold { get; set; }
				public long ReqWater { get; set; }
				public long ReqFire { get; set; }
				public long ReqLight { get; set; }
				public long ReqWind { get; set; }
				public long ReqEarth { get; set; }
				public int ReqTime { get; set; }
				public int ReqShrineCount { get; set; }
				public int ReqContribution { get; set; }
				public long BuffInfoFmID { get; set; }
				public ReqBuilding[] ReqBuildingList { get; set; }
				public Effect[] EffectList { get; set; }
				public PrimaryEffect[] PrimaryEffectList { get; set; }

				/// <summary>
				/// Uses its own ReqBuilding pair of ints rather than
				/// ArmUnitCodeData.BuildingLevelData.
				/// </summary>
				public class ReqBuilding
				{
					public int ReqBuildingType { get; set; }
					public int ReqBuildingLevel { get; set; }
				}

				/// <summary>
				/// PrimaryEffect and Effect have the same three fields but are distinct types. A
				/// value of one cannot be assigned to the other without copying it field by field.
				/// </summary>
				public class PrimaryEffect
				{
					public GLEnum.GuildBuffEffectType EffectType { get; set; }
					public double EffectValue { get; set; }
					public int ShrineCountFlag { get; set; }
				}

				public class Effect
				{
					public GLEnum.GuildBuffEffectType EffectType { get; set; }
					public double EffectValue { get; set; }
					public int ShrineCountFlag { get; set; }
				}
			}

			public class EffectDesc
			{
				public GLEnum.GuildBuffEffectType EffectType { get; set; }
				public int PrimaryEffectFlag { get; set; }
				public long DescriptionFmID { get; set; }
			}

			public class EffectArmUnit
			{
				public GLEnum.GuildBuffEffectType EffectType { get; set; }
				public int EffecteeArmUnit { get; set; }
			}

			/// <summary>
			/// Has the same six cost fields as LevelData, without the time or requirement fields.
			/// </summary>
			public class UsingData
			{
				public long ReqGold { get; set; }
				public long ReqWater { get; set; }
				public long ReqFire { get; set; }
				public long ReqLight { get; set; }
				public long ReqWind { get; set; }
				public long ReqEarth { get; set; }
			}
		}

		public class GuildDonationResource
		{
			public GLEnum.GuildResourceType ResourceType { get; set; }
			public int DonationCount { get; set; }
		}

		/// <summary>
		/// GuildMarkPaymentData rows carry the same int MarkCategory field.
		/// </summary>
		public class GuildMarkData
		{
			public int MarkID { get; set; }
			public int MarkCategory { get; set; }
			public string ProfileSpriteName { get; set; }
		}

		public class GuildMarkPaymentData
		{
			public int MarkCategory { get; set; }
			public long MarkCategoryNameFmID { get; set; }
			public int MarkDiaCount { get; set; }
		}

		public class GuildStatusData
		{
			public GLEnum.GuildStatusType StatusID { get; set; }
			public long StatusTitleFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
		}

		public class GuildManageData
		{
			public GLEnum.GuildManageType ManageID { get; set; }
			public long ManageTitleFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public int AuthorityID { get; set; }
		}

		/// <summary>
		/// One DiscountRate double for each UsingPeriod row.
		/// </summary>
		public class GuildBuildingPeriodDiscount
		{
			public int UsingPeriod { get; set; }
			public double DiscountRate { get; set; }
		}
	}
}
