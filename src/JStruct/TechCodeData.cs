// The Tech code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	public class TechCodeData
	{
		public TechData[] TechDataList { get; set; }

		public class TechData
		{
			/// <summary>
			/// TechType and TechCategory are plain int here, not GLEnum values as in the other
			/// tables. TechLevelData below pairs the same kind of TechType number with a level.
			/// </summary>
			public int TechType { get; set; }
			public int TechCategory { get; set; }
			public long NameFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public long BuffInfoFmID { get; set; }
			public int MaxLevel { get; set; }
			/// <summary>
			/// There are nine resource costs from ReqGold to ReqEarth, each a long; ReqTime is the
			/// one int among them.
			/// </summary>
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
			/// <summary>
			/// ResIncRate and TimeIncRate are float, while Effect.EffectValue is double.
			/// </summary>
			public float ResIncRate { get; set; }
			public float TimeIncRate { get; set; }
			public int TechProsperity { get; set; }
			/// <summary>
			/// The three lists share the TechLevelData shape, each entry a pair of TechType and
			/// TechLevel.
			/// </summary>
			public TechLevelData[] ReqTechList { get; set; }
			public TechLevelData[] ViewTechList { get; set; }
			public TechLevelData[] HideTechList { get; set; }
			public Effect[] EffectList { get; set; }
			/// <summary>
			/// EffectDesc pairs a Level with a DescriptionFmID, so the description can differ from
			/// one level to the next.
			/// </summary>
			public EffectDesc[] EffectDescList { get; set; }
			public int[] EffecteeArmUnitList { get; set; }

			public class EffectDesc
			{
				public int Level { get; set; }
				public long DescriptionFmID { get; set; }
			}

			public class TechLevelData
			{
				public int TechType { get; set; }
				public int TechLevel { get; set; }
			}

			public class Effect
			{
				public GLEnum.BuffEffectType EffectType { get; set; }
				public double EffectValue { get; set; }
			}
		}
	}
}
