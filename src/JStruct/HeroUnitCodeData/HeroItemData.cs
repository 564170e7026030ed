// Row of the HeroUnit code table as CodeDataExtractor reads it from the table's JSON (one property a field).
namespace JStruct.HeroUnitCodeData
{
	/// <summary>
	/// ItemID is the int key. EffectList and RewardList stay null unless assigned.
	/// </summary>
	public class HeroItemData
	{
		public int ItemID { get; set; }
		public GLEnum.ItemCategory ItemCategory { get; set; }
		public GLEnum.ItemType ItemType { get; set; }
		public GLEnum.ItemGrade Grade { get; set; }
		public GLEnum.ItemAttribute Attribute { get; set; }
		public int Value { get; set; }
		public long NameFmID { get; set; }
		public long DescriptionFmID { get; set; }
		public string ProfileSpriteName { get; set; }
		public Effect[] EffectList { get; set; }
		public Reward[] RewardList { get; set; }

		public class Reward
		{
			/// <summary>
			/// Four generic value slots; only the second one is long.
			/// </summary>
			public int RewardVal1 { get; set; }
			public long RewardVal2 { get; set; }
			public int RewardVal3 { get; set; }
			public int RewardVal4 { get; set; }
		}

		public class Effect
		{
			/// <summary>
			/// EquipEffectType is an int, the same type as ItemEquipEffectData.EquipEffectType.
			/// CollaboHeroID is an int like HeroUnitData.HeroID, and CollaboEffectValue is a double
			/// beside EffectValue.
			/// </summary>
			public int EquipEffectType { get; set; }
			public GLEnum.BuffEffectType EffectType { get; set; }
			public GLEnum.HeroItemEffectCategory EffectCategory { get; set; }
			public double EffectValue { get; set; }
			public int CollaboHeroID { get; set; }
			public double CollaboEffectValue { get; set; }
			public long DescriptionFmID { get; set; }
			public float Correction { get; set; }
			public int PercentFlag { get; set; }
			public int[] EffectArmUnitList { get; set; }
		}
	}
}
