/*
 * Google Play billing contract using Prime31 types; inventory queries return both purchases and
 * SKU details, and purchase and consume report success with a GooglePurchase or failure with a
 * string.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public interface IGoogleInAppManager
{
	void Init();
	void InitLicenseKey( string licenseKey );
	/// <summary>
	/// QueryInventory takes either one item ID or a list, and both overloads share the same
	/// callback shapes.
	/// </summary>
	void QueryInventory(string itemID, System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> succeededCallBack, System.Action<string> failedCallBack);
	void QueryInventory(List<string> itemIDList, System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> succeededCallBack, System.Action<string> failedCallBack);
	void Purchase(string itemID, string devPayload, System.Action<GooglePurchase> succeededCallBack, System.Action<string> failedCallBack);
	/// <summary>
	/// PurchaseTest, PurchaseTestUnavailable and ConsumeTest take no item ID, unlike their regular
	/// counterparts.
	/// </summary>
	void PurchaseTest(string devPayload, System.Action<GooglePurchase> succeededCallBack, System.Action<string> failedCallBack);
	void PurchaseTestUnavailable(string devPayload, System.Action<GooglePurchase> succeededCallBack, System.Action<string> failedCallBack);	
	void Consume(string itemID, System.Action<GooglePurchase> succeededCallBack, System.Action<string> failedCallBack);
	void ConsumeTest(System.Action<GooglePurchase> succeededCallBack, System.Action<string> failedCallBack);
	void EnableLogging( bool enable );
}
