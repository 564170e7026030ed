// The VisualNovel code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	/// <summary>
	/// Five row lists that no field of the type links together; the rows carry only int IDs such as
	/// CategoryID, NPCID and VisualNovelID.
	/// </summary>
	public class VisualNovelCodeData
	{
		public Category[] CategoryList { get; set; }
		public Character[] CharacterList { get; set; }
		public NPC[] NPCList { get; set; }
		public VisualNovelData[] VisualNovelDataList { get; set; }
		public MapType[] MapTypeList { get; set; }

		public class Category
		{
			public int CategoryID { get; set; }
			public long CategoryTitleFmID { get; set; }
			public long SubTitleFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			/// <summary>
			/// MainQuestFlag is an int, not a bool, and is kept as read.
			/// </summary>
			public int MainQuestFlag { get; set; }
			public int MissionID { get; set; }
		}

		public class Character
		{
			public int ID { get; set; }
			public long CN { get; set; }
			public string AN { get; set; }
			public string HN { get; set; }
			public string BN { get; set; }
			public string EN { get; set; }
			public float HPX { get; set; }
			public float HPY { get; set; }
			public float EPX { get; set; }
			public float EPY { get; set; }
		}

		public class VisualNovelData
		{
			public int VisualNovelID { get; set; }
			public int StartSceneID { get; set; }
			public long DescriptionFmID { get; set; }
			public int Category { get; set; }
			/// <summary>
			/// Order is a plain int; nothing here sorts the rows by it, so the list keeps the
			/// table's order.
			/// </summary>
			public int Order { get; set; }
		}

		public class NPC
		{
			public int NPCID { get; set; }
			public long NPCNameFmID { get; set; }
		}

		public class MapType
		{
			public int Type { get; set; }
			/// <summary>
			/// ColorValue stays a string and is not parsed into a color here.
			/// </summary>
			public string ColorValue { get; set; }
		}
	}
}
