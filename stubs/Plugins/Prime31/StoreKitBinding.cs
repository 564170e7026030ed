// Stand-in for Prime31's StoreKitBinding (iOS StoreKit plugin): there is no App Store receipt here.

namespace Prime31
{
	public static class StoreKitBinding
	{
		/// <summary>
		/// The receipt file's URL; empty, as no receipt exists.
		/// </summary>
		public static string getAppStoreReceiptLocation()
		{
			return string.Empty;
		}
	}
}
