// Stand-in for Prime31's StoreKitTransaction (iOS StoreKit plugin): one App Store transaction.
// The billing stand-in never makes one.

using System;

namespace Prime31
{
	[Serializable]
	public class StoreKitTransaction
	{
		public string productIdentifier { get; set; }
		public string transactionIdentifier { get; set; }
		public StoreKitTransactionState transactionState { get; set; }
	}
}
