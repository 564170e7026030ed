/*
 * Satisfies IFacebookInAppManager with empty methods: purchase, inventory query and consume do
 * nothing and never invoke any passed callback.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Global/Managers/FacebookInApp/DummyFacebookInAppManager")]
public class DummyFacebookInAppManager : MonoBehaviour, IFacebookInAppManager
{
	public void Purchase(string itemID, string devPayload, Action<FBIapData.IPurchaseData> succeededCallBack, Action<string> failedCallBack)
	{
	}

	public void QueryInventory(Action<FBIapData.PurchaseLog> succeededCallBack)
	{
	}

	public void Consume(string purchaseToken, Action<bool> succeededCallBack)
	{
	}
}
