// The Event code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	/// <summary>
	/// Four independent row arrays, each null until assigned.
	/// </summary>
	public class EventCodeData
	{
		public EventData[] EventDataList { get; set; }
		public WeeklyData[] WeeklyDataList { get; set; }
		public WeeklyEventData[] WeeklyEventDataList { get; set; }
		public LoginTotalRewardData[] LoginTotalRewardDataList { get; set; }

		public class EventData
		{
			public int MarketType { get; set; }
			/// <summary>
			/// StartTime is kept as a string while DurationTime is a long, so any time arithmetic
			/// needs StartTime turned into a time value first.
			/// </summary>
			public string StartTime { get; set; }
			public long DurationTime { get; set; }
			public int HideShopItemType { get; set; }
			public int EventID { get; set; }
			public int EventType { get; set; }
			public long TitleFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public string IconSpriteName { get; set; }
			public string URLScheme { get; set; }
		}

		/// <summary>
		/// WeeklyEventIDList holds ints, the same type as WeeklyEventData.WeeklyEventID. The row
		/// carries both the bool IsProgress and the int ProgressFlag.
		/// </summary>
		public class WeeklyData
		{
			public bool IsProgress { get; set; }
			public int WeeklyID { get; set; }
			public string IconSpriteName { get; set; }
			public GLEnum.EventSeasonType SeasonType { get; set; }
			public long TitleFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public int ProgressFlag { get; set; }
			public int[] WeeklyEventIDList { get; set; }
		}

		public class WeeklyEventData
		{
			public int WeeklyEventID { get; set; }
			public long TitleFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
		}

		public class LoginTotalRewardData
		{
			public int TotalLoginCount { get; set; }
			/// <summary>
			/// RewardType is a plain int here, unlike the enum-typed RewardType in
			/// BuildingCodeData's reward rows.
			/// </summary>
			public int RewardType { get; set; }
			public long RewardCount { get; set; }
			public int RewardTarget { get; set; }
			public int ReplaceTarget { get; set; }
		}
	}
}
