/*
 * Implements the same in-app billing interface without calling the billing plugin: each method
 * logs its own name, and request methods reply once through a coroutine after a short delay.
 * Inventory queries always succeed with two new empty lists, while every purchase and consume
 * always fails with a fixed message.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Prime31;

[AddComponentMenu("Project/Global/Managers/GoogleInApp/DummyGoogleInAppManager")]
public class DummyGoogleInAppManager : MonoBehaviour, IGoogleInAppManager
{
    /// <summary>
    /// Seconds waited before each reply; WaitForSeconds counts scaled time, so with Time.timeScale
    /// at 0 no reply arrives, and Unity stops the coroutine if this GameObject is deactivated.
    /// </summary>
    private const float RESPONSE_DELAY_TIME = 0.5f;

    public void Init()
    {
        GL.Inst.DebugLog("DummyGoogleInAppManager::Init()");
    }

    public void InitLicenseKey(string licenseKey)
    {
        GL.Inst.DebugLog("DummyGoogleInAppManager::InitLicenseKey()");
    }

    public void QueryInventory(string itemID, Action<List<GooglePurchase>, List<GoogleSkuInfo>> succeededCallBack, Action<string> failedCallBack)
    {
        List<string> list = new List<string>();
        list.Add(itemID);
        QueryInventory(list, succeededCallBack, failedCallBack);
    }

    /// <summary>
    /// No pending state is kept, so overlapping queries each get their own reply; the item IDs are
    /// not read, and only the success callback is called.
    /// </summary>
    public void QueryInventory(List<string> itemIDList, Action<List<GooglePurchase>, List<GoogleSkuInfo>> succeededCallBack, Action<string> failedCallBack)
    {
        GL.Inst.DebugLog("DummyGoogleInAppManager::QueryInventory()");

        StartCoroutine(DoQueryInventoryCallBack(succeededCallBack, new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
    }

    public void Purchase(string itemID, string devPayload, Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        GL.Inst.DebugLog("DummyGoogleInAppManager::Purchase()");

        // Only the failure callback is scheduled; the success callback passed in is not invoked.
        StartCoroutine(DoFaildCallBack(failedCallBack, "Purchasing product is not supported in DummyGoogleInAppManager."));
    }

    public void PurchaseTest(string devPayload, Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        GL.Inst.DebugLog("DummyGoogleInAppManager::PurchaseTest()");

        StartCoroutine(DoFaildCallBack(failedCallBack, "Purchasing product is not supported in DummyGoogleInAppManager."));
    }

    public void PurchaseTestUnavailable(string devPayload, Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        GL.Inst.DebugLog("DummyGoogleInAppManager::PurchaseTestUnavailable()");

        StartCoroutine(DoFaildCallBack(failedCallBack, "Purchasing product is not supported in DummyGoogleInAppManager."));
    }

    public void Consume(string itemID, Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        GL.Inst.DebugLog("DummyGoogleInAppManager::Consume()");

        StartCoroutine(DoFaildCallBack(failedCallBack, "Consuming product is not supported in DummyGoogleInAppManager."));
    }

    public void ConsumeTest(Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        GL.Inst.DebugLog("DummyGoogleInAppManager::ConsumeTest()");

        StartCoroutine(DoFaildCallBack(failedCallBack, "Consuming product is not supported in DummyGoogleInAppManager."));
    }

    public void EnableLogging(bool enable)
    {
        GL.Inst.DebugLog("DummyGoogleInAppManager::EnableLogging()");
    }

    /// <summary>
    /// A null callback throws here when the delay ends, not at the call that scheduled the reply.
    /// </summary>
    private IEnumerator DoQueryInventoryCallBack(Action<List<GooglePurchase>, List<GoogleSkuInfo>> callBack, List<GooglePurchase> purchaseList, List<GoogleSkuInfo> skuInfoList)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(purchaseList, skuInfoList);
    }

    private IEnumerator DoFaildCallBack(Action<string> callBack, string param)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(param);
    }
}
