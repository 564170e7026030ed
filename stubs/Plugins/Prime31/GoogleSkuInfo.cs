// Stand-in for Prime31's GoogleSkuInfo (Google Play In-App Billing plugin): a product's store
// listing, its id and price.

using System;

namespace Prime31
{
	[Serializable]
	public class GoogleSkuInfo
	{
		public string productId { get; set; }
		public string price { get; set; }
	}
}
