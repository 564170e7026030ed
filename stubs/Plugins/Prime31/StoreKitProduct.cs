// Stand-in for Prime31's StoreKitProduct (iOS StoreKit plugin): a product's App Store listing.

using System;

namespace Prime31
{
	[Serializable]
	public class StoreKitProduct
	{
		public string productIdentifier { get; set; }
		public string formattedPrice { get; set; }
	}
}
