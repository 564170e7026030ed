// The ManageInfo code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	/// <summary>
	/// A single settings record: a long run of single values followed by seventeen row arrays.
	/// Unassigned numbers stay zero, and unassigned strings and arrays stay null.
	/// </summary>
	public class ManageInfoCodeData
	{
		/// <summary>
		/// Title and contents come as two pairs of longs, one pair for policy and one for privacy,
		/// with PolicyVersion beside them as an int.
		/// </summary>
		public long PolicyTitleFmID { get; set; }
		public long PolicyContentsFmID { get; set; }
		public long PrivacyTitleFmID { get; set; }
		public long PrivacyContentsFmID { get; set; }
		public int PolicyVersion { get; set; }
		public long NameFilterTextFmID { get; set; }
		public long ChattingFilterTextFmID { get; set; }
		/// <summary>
		/// Length limits come as MinChar and MaxChar int pairs, one pair per kind of text. Nothing
		/// here checks that each min is below its max.
		/// </summary>
		public int MinCharGameID { get; set; }
		public int MaxCharGameID { get; set; }
		public int MinCharPassword { get; set; }
		public int MaxCharPassword { get; set; }
		public int MinCharNickName { get; set; }
		public int MaxCharNickName { get; set; }
		public int MinCharTerrName { get; set; }
		public int MaxCharTerrName { get; set; }
		public int MinCharHeroGreeting { get; set; }
		public int MaxCharHeroGreeting { get; set; }
		public int MinCharHeroComment { get; set; }
		public int MaxCharHeroComment { get; set; }
		public int DiscountReqDiaCount { get; set; }
		/// <summary>
		/// Five separate SecondsPerDiamond ints: Task, Action, ETC, Temple and Settlement. This
		/// TaskSecondsPerDiamond is a different property from the one in GuildCodeData.
		/// </summary>
		public int TaskSecondsPerDiamond { get; set; }
		public int ActionSecondsPerDiamond { get; set; }
		public int ETCSecondsPerDiamond { get; set; }
		public int TempleSecondsPerDiamond { get; set; }
		public int SettlementSecondsPerDiamond { get; set; }
		/// <summary>
		/// Two int counts and a float rate share the TaskSecondsRed prefix.
		/// </summary>
		public int TaskSecondsRedDefaultDiaCount { get; set; }
		public int TaskSecondsRedDiaCount { get; set; }
		public float TaskSecondsRedRate { get; set; }
		public int QuickSlotDiaCount { get; set; }
		public int HeroStatResetDiaCount { get; set; }
		public int AbandonTerritoryDiaCount { get; set; }
		public int GuildActiveBuildingResetDiaCount { get; set; }
		/// <summary>
		/// An int count with a float IncRate beside it. PrimaryTerrDiaCount below has the same
		/// pairing.
		/// </summary>
		public int HeroMaxPlusDiaCount { get; set; }
		public float HeroMaxPlusDiaIncRate { get; set; }
		public float HeroDrillExpPointRate { get; set; }
		public float HeroDrillReqGoldCoef { get; set; }
		public float HeroAttrTransExpPointRedRate { get; set; }
		public int PatrolHeroMaxCount { get; set; }
		public int AllHeroHealingDiaCount { get; set; }
		/// <summary>
		/// Interval values across this record are long, while counts are int.
		/// </summary>
		public long PrimaryTerrInterval { get; set; }
		public int PrimaryTerrDiaCount { get; set; }
		public float PrimaryTerrDiaIncRate { get; set; }
		public int AllTradeDiaCount { get; set; }
		public int AllTradeReqTechType { get; set; }
		public float ArmUnitDrillResIncRate { get; set; }
		public long SettlementActionInterval { get; set; }
		public int TotalLoginRewardListCount { get; set; }
		public int VIPNextLevelListCount { get; set; }
		public float BuyDiaBonusRate { get; set; }
		/// <summary>
		/// The three distances are doubles, unlike most other numeric settings here, which are int
		/// or float.
		/// </summary>
		public double KingdomDistance { get; set; }
		public double WorldDistance { get; set; }
		public double ExploreDistance { get; set; }
		public float ActionReqFoodRate { get; set; }
		public float CreateBigCrackProb { get; set; }
		public int AllExpReqTechType { get; set; }
		public int KingdomTerritoryPoint { get; set; }
		public long TerrProtectionRestrictInterval { get; set; }
		public float HeroCaptureUnitRedRate { get; set; }
		public int ATKRedKingdomDiff { get; set; }
		public float ATKRedRatePerKingdom { get; set; }
		public int ShrineTempBattleKingdomDiff { get; set; }
		/// <summary>
		/// Kept as a string, so any time value must be parsed from it before use.
		/// </summary>
		public string DailyQuestTime { get; set; }
		public float BkcyGuildMerchantQuestRewardIncRate { get; set; }
		public int PrimaryQuestID { get; set; }
		public int PrimaryQuestMissionID { get; set; }
		/// <summary>
		/// Both alias settings are strings.
		/// </summary>
		public string NickNameAliasString { get; set; }
		public string TerrNameAliasString { get; set; }
		public int MessageMaxCountToKeep { get; set; }
		public long UserMessageDurationTime { get; set; }
		public int FBInvitationLimitCount { get; set; }
		public long FBInvitationDurationTime { get; set; }
		public int AbandonShrineDiaCount { get; set; }
		public long ShrineActionInterval { get; set; }
		public long ShrineExpDurationTime { get; set; }
		public long ShrineExpInterval { get; set; }
		public long ShrineExpInviteInterval { get; set; }
		/// <summary>
		/// An int, the same type as HeroItemData.ItemID.
		/// </summary>
		public int ShrineExpHellItemID { get; set; }
		public int ShrineNoticeDiaCount { get; set; }
		public int ShrineMessageDiaCount { get; set; }
		public int ShrineMessageChangeDiaCount { get; set; }
		public int ShrineMessageDelayDiaCount { get; set; }
		public long ShrineMessageDurationTime { get; set; }
		/// <summary>
		/// These four limits put Min or Max after the subject, the reverse of the MinChar and
		/// MaxChar names above.
		/// </summary>
		public int ShrineNoticeMinChar { get; set; }
		public int ShrineNoticeMaxChar { get; set; }
		public int ShrineMessageMinChar { get; set; }
		public int ShrineMessageMaxChar { get; set; }
		public float ArmUnitHealingResRate { get; set; }
		public float MasterHeroArmSectionATKBuff { get; set; }
		public int HeroMaxLevel { get; set; }
		public float ItemEnchantReqDiaRate { get; set; }
		/// <summary>
		/// A base rate with separate Min and Max floats beside it.
		/// </summary>
		public float ItemBreakReturnRate { get; set; }
		public float ItemBreakReturnRateMin { get; set; }
		public float ItemBreakReturnRateMax { get; set; }
		public long HeroCorpsAssignInterval { get; set; }
		/// <summary>
		/// Master region and hero region each have a Same buff and a Different debuff, while arm
		/// section and like position have only a Same entry.
		/// </summary>
		public float SameArmSectionATKBuff { get; set; }
		public float SameLikePositionATKBuff { get; set; }
		public float SameMasterRegionATKBuff { get; set; }
		public float DifferentMasterRegionATKDeBuff { get; set; }
		public float SameHeroRegionATKBuff { get; set; }
		public float DifferentHeroRegionATKDeBuff { get; set; }
		public float ProCourageCoef { get; set; }
		public float ExpBigCrackProb { get; set; }
		public float SkillTransSuccessProb { get; set; }
		public int RequestFamilyMaxCount { get; set; }
		/// <summary>
		/// A string, like ImageURL in FaceBookBoast rows.
		/// </summary>
		public string FBBoastLinkURL { get; set; }
		public int ShrineCorpsCallDiaCount { get; set; }
		public int ShrineCorpsCallReputationValue { get; set; }
		/// <summary>
		/// An int, the same type as HeroUnitData.HeroID.
		/// </summary>
		public int ShrineCorpsCallHeroID { get; set; }
		public long NPCActionEndInterval { get; set; }
		/// <summary>
		/// These four settings are counted in days as ints, unlike the long Interval and
		/// DurationTime values elsewhere.
		/// </summary>
		public int ClientVersionCheckIntervalDay { get; set; }
		public int NoticeIntervalDay { get; set; }
		public int ShopItemCoffeeIntervalDay { get; set; }
		public int ShopItemSubscRemindingDay { get; set; }
		public long TradeQuickSaleInterval { get; set; }
		public float TradeQuickSaleRedRate { get; set; }
		/// <summary>
		/// Another int item ID, like ShrineExpHellItemID.
		/// </summary>
		public int ReportRewardItemID { get; set; }
		/// <summary>
		/// Each list stays null unless assigned, and code reading them has to allow for that.
		/// </summary>
		public KingdomActionType[] KingdomActionTypeList { get; set; }
		public BoardData[] BoardDataList { get; set; }
		public SignalLightData[] SignalLightDataList { get; set; }
		public SkillTransPayment[] SkillTransPaymentList { get; set; }
		public AttributeTransPayment[] AttributeTransPaymentList { get; set; }
		public PrimaryTerrEffect[] PrimaryTerrEffectList { get; set; }
		public ChangeTempleHero[] ChangeTempleHeroList { get; set; }
		public BigCrackProbInc[] BigCrackProbIncList { get; set; }
		public HeroGradeCollectReward[] HeroGradeCollectRewardList { get; set; }
		public KakaoInvitationReward[] KakaoInvitationRewardList { get; set; }
		public FaceBookBoast[] FaceBookBoastList { get; set; }
		public UserSymbol[] UserSymbolList { get; set; }
		public HeroStatRelative[] HeroStatRelativeList { get; set; }
		public RealWorld[] RealWorldList { get; set; }
		public TerritoryInfoData[] TerritoryInfoList { get; set; }
		public HeroCollectionData[] HeroCollectionList { get; set; }
		public UserSymbolColor[] UserSymbolColorList { get; set; }

		/// <summary>
		/// A pair of floats that maps one stat value to a relative value.
		/// </summary>
		public class HeroStatRelative
		{
			public float HeroStatValue { get; set; }
			public float RelativeValue { get; set; }
		}

		public class RealWorld
		{
			public int WorldID { get; set; }
			public long WorldNameFmID { get; set; }
		}

		/// <summary>
		/// One row per KingdomLandType, all ints. Gold, food, wood and iron are given per report,
		/// and the five other resources per day.
		/// </summary>
		public class TerritoryInfoData
		{
			public GLEnum.KingdomLandType KingdomLandType { get; set; }
			public int GoldCountPerReport { get; set; }
			public int FoodCountPerReport { get; set; }
			public int WoodCountPerReport { get; set; }
			public int IronCountPerReport { get; set; }
			public int WaterCountPerDay { get; set; }
			public int FireCountPerDay { get; set; }
			public int LightCountPerDay { get; set; }
			public int WindCountPerDay { get; set; }
			public int EarthCountPerDay { get; set; }
		}

		public class BoardData
		{
			public int BoardID { get; set; }
			public GLEnum.ManageBoardType BoardType { get; set; }
			public long BoardTitleFmID { get; set; }
			public long BoardURLFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
		}

		/// <summary>
		/// A pair of long bounds for each signal light type.
		/// </summary>
		public class SignalLightData
		{
			public GLEnum.SignalLightType SignalLightType { get; set; }
			public long LoginMinDurationTime { get; set; }
			public long LoginMaxDurationTime { get; set; }
		}

		/// <summary>
		/// Each row carries both a hero grade and a skill slot. Gold is long and diamonds are int.
		/// </summary>
		public class SkillTransPayment
		{
			public int HeroGrade { get; set; }
			public int SkillSlotID { get; set; }
			public long GoldCount { get; set; }
			public int DiamondCount { get; set; }
		}

		/// <summary>
		/// Every reward field is int here, including RewardCount, which is long in the
		/// BuildingCodeData and EventCodeData reward rows.
		/// </summary>
		public class HeroGradeCollectReward
		{
			public int Grade { get; set; }
			public int RewardType { get; set; }
			public int RewardCount { get; set; }
			public int RewardTarget { get; set; }
			public int ReplaceTarget { get; set; }
		}

		public class KakaoInvitationReward
		{
			public int InvitationCount { get; set; }
			public int RewardType { get; set; }
			public int RewardCount { get; set; }
			public int RewardTarget { get; set; }
			public int ReplaceTarget { get; set; }
		}

		/// <summary>
		/// Three generic int conditions follow ConditionType.
		/// </summary>
		public class FaceBookBoast
		{
			public int FBBoastID { get; set; }
			public string ImageURL { get; set; }
			public GLEnum.FacebookShareType ConditionType { get; set; }
			public int Condition1 { get; set; }
			public int Condition2 { get; set; }
			public int Condition3 { get; set; }
			public int RewardType { get; set; }
			public int RewardCount { get; set; }
			public int RewardTarget { get; set; }
			public int ReplaceTarget { get; set; }
		}

		/// <summary>
		/// UserSymbolColor rows use the same SymbolType enum, and their ColorValue is a string.
		/// </summary>
		public class UserSymbol
		{
			public int SymbolID { get; set; }
			public GLEnum.UserSymbolType SymbolType { get; set; }
			public string ProfileSpriteName { get; set; }
		}

		public class KingdomActionType
		{
			public GLEnum.KingdomLandType KingdomLandType { get; set; }
			public GLEnum.KingdomLandHoldingType LandHoldingType { get; set; }
			public GLEnum.KingdomActionType ActionType { get; set; }
		}

		public class AttributeTransPayment
		{
			public GLEnum.HeroAttrTransType TransType { get; set; }
			public int DiamondCount { get; set; }
		}

		public class PrimaryTerrEffect
		{
			public GLEnum.BuffEffectType EffectType { get; set; }
			public double EffectValue { get; set; }
		}

		public class ChangeTempleHero
		{
			public int HeroGrade { get; set; }
			public int DiamondCount { get; set; }
		}

		/// <summary>
		/// One float probability per hero level.
		/// </summary>
		public class BigCrackProbInc
		{
			public int HeroLevel { get; set; }
			public float Probability { get; set; }
		}

		public class UserSymbolColor
		{
			public int SymbolColorID { get; set; }
			public GLEnum.UserSymbolType SymbolType { get; set; }
			public string ColorValue { get; set; }
		}

		/// <summary>
		/// Each row carries both a CollectionType and a CollectionStep. CollectPoint is a long.
		/// </summary>
		public class HeroCollectionData
		{
			public int CollectionType { get; set; }
			public int CollectionStep { get; set; }
			public long TitleFmID { get; set; }
			public long CollectPoint { get; set; }
			public int LevelLimit { get; set; }
		}
	}
}
