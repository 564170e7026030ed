// The VIPInfo code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	public class VIPInfoCodeData
	{
		public VIPData[] VIPDataList { get; set; }

		public class VIPData
		{
			public int VIPID { get; set; }
			public int VIPLevel { get; set; }
			public GLEnum.VIPClassType VIPClass { get; set; }
			public int VIPPoint { get; set; }
			public long DescriptionFmID { get; set; }
			public string IconSpriteName { get; set; }
			public Effect[] EffectList { get; set; }

			public class Effect
			{
				public GLEnum.VIPBuffEffectType EffectType { get; set; }
				public double EffectValue { get; set; }
				public long EffectNameFmID { get; set; }
			}
		}
	}
}
