/*
 * Apple StoreKit purchase contract built on Prime31 StoreKit types, where results come back
 * through callbacks and failures arrive as strings.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public interface IAppleInAppManager
{
	void Init();
	void QueryInventory( System.Action<List<StoreKitTransaction>> succeededCallBack );
	/// <summary>
	/// Lets callers check whether payments can be made before they request product data or start a
	/// purchase.
	/// </summary>
	bool CanMakePayments();
	void RequestProductData(List<string> productIDList, System.Action<List<StoreKitProduct>> succeededCallBack, System.Action<string> failedCallBack);
	void Purchase(string itemID, string developerPayload, System.Action<StoreKitTransaction> succeededCallBack, System.Action<string> failedCallBack);
	void Consume( string transactionIdentifier, System.Action<StoreKitTransaction> succeededCallBack );
}
