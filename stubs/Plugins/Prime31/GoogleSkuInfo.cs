// Stand-in for Prime31's GoogleSkuInfo (Google Play In-App Billing plugin): a product's store
// listing. The project reads none of its members.

using System;

namespace Prime31
{
	[Serializable]
	public class GoogleSkuInfo
	{
	}
}
