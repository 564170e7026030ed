// The BundleInfo code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	public class BundleInfoCodeData
	{
		public BundleData[] BundleDataList { get; set; }

		public class BundleData
		{
			public GLEnum.BundleType BundleType { get; set; }
			public float BundleFileSize { get; set; }
			public int BundleVersion { get; set; }
			public int MultiLangFlag { get; set; }
		}
	}
}
