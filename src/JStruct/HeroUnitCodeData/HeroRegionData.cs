// Row of the HeroUnit code table as CodeDataExtractor reads it from the table's JSON (one property a field).
namespace JStruct.HeroUnitCodeData
{
	public class HeroRegionData
	{
		public int RegionType { get; set; }
		public long NameFmID { get; set; }
		public string IconSpriteName { get; set; }
	}
}
