/*
 * Stands in for IOneInAppManager by failing every request. Purchase, QueryInventory and Consume
 * each log their name and start a coroutine that invokes the failed callback with a new
 * IapError.Error half a second later. Success callbacks are never invoked, so callers always reach
 * their failure path after the request method has returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DummyOneInAppManager : MonoBehaviour, IOneInAppManager
{
    /// <summary>
    /// Seconds waited before the failure callback runs.
    /// </summary>
    const float RESPONSE_DELAY_TIME = 0.5f;

    public DummyOneInAppManager() { }


    public void Init() 
    {
        GL.Inst.DebugLog("DummyOneInAppManager::Init()");
    }

    public void Purchase(string itemID, string itemName, string developerPayload, Action<IapResponse.Response, IapVerifyReceipt.VerifyReceipt> succeededCallBack, Action<IapError.Error> failedCallBack)
    {
        GL.Inst.DebugLog("DummyOneInAppManager::Purchase()");
        StartCoroutine(DoFaildCallBack(failedCallBack, "Purchasing product is not supported in DummyOneInAppManager."));
    }

    public void QueryInventory(Action<IapResponse.Response> succeededCallBack, Action<IapError.Error> failedCallBack)
    {
        GL.Inst.DebugLog("DummyOneInAppManager::QueryInventory()");
        StartCoroutine(DoFaildCallBack(failedCallBack, "Query product is not supported in DummyOneInAppManager."));
    }

    public void Consume(string productId, Action<IapResponse.Response> succeededCallBack, Action<IapError.Error> failedCallBack)
    {
        GL.Inst.DebugLog("DummyOneInAppManager::Consume()");
        StartCoroutine(DoFaildCallBack(failedCallBack, "Consuming product is not supported in DummyOneInAppManager."));
    }

    private IEnumerator DoFaildCallBack(Action<IapError.Error> callBack, string param)
    {
        // A null callBack throws here, when the wait ends, rather than at the request call.
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack.Invoke(new IapError.Error());
    }
}
