// Row of the Quest code table as CodeDataExtractor reads it from the table's JSON (one property a field).
namespace JStruct.QuestCodeData
{
	/// <summary>
	/// One quest row. Its missions nest inside it as MissionData, and each mission holds its own
	/// end-condition and reward arrays, so the whole tree of a quest is one object.
	/// </summary>
	public class QuestData
	{
		public int QuestID { get; set; }
		public GLEnum.QuestType QuestType { get; set; }
		public GLEnum.DailyQuestType DailyQuestType { get; set; }
		public GLEnum.QuestTargetType QuestTarget { get; set; }
		public long QuestTitleFmID { get; set; }
		public long DescriptionFmID { get; set; }
		public string ProfileSpriteName { get; set; }
		/// <summary>
		/// Missions stay as an array in the table's order; the type itself sets no order or count
		/// on them.
		/// </summary>
		public MissionData[] MissionDataList { get; set; }

		public class MissionData
		{
			public int MissionID { get; set; }
			public long MissionTitleFmID { get; set; }
			public long MissionMessageFmID { get; set; }
			public int ReqTime { get; set; }
			public int VisualNovelID { get; set; }
			public EndCondition[] EndConditionList { get; set; }
			public MissionReward[] MissionRewardList { get; set; }

			public class EndCondition
			{
				public int ConditionID { get; set; }
				public GLEnum.QuestEndType ConditionType { get; set; }
				/// <summary>
				/// Only Condition1 is a long; Condition2 to Condition5 are int and cannot hold
				/// values beyond the int range.
				/// </summary>
				public long Condition1 { get; set; }
				public int Condition2 { get; set; }
				public int Condition3 { get; set; }
				public int Condition4 { get; set; }
				public int Condition5 { get; set; }
			}

			public class MissionReward
			{
				public GLEnum.QuestRewardType RewardType { get; set; }
				/// <summary>
				/// RewardCount is a long, while RewardTarget and ReplaceTarget are plain int.
				/// </summary>
				public long RewardCount { get; set; }
				public int RewardTarget { get; set; }
				public int ReplaceTarget { get; set; }
			}
		}
	}
}
