// Stand-in for Prime31's StoreKitTransactionState (iOS StoreKit plugin).

namespace Prime31
{
	public enum StoreKitTransactionState
	{
		Purchasing,
		Purchased,
		Failed,
		Restored
	}
}
