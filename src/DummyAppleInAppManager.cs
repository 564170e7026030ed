/*
 * Implements IAppleInAppManager without any store. Each call logs its name and CanMakePayments
 * returns false. RequestProductData and Purchase report failure through failedCallBack after a
 * short coroutine delay. QueryInventory and Consume never call back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

[AddComponentMenu("Project/Global/Managers/AppleInApp/DummyAppleInAppManager")]
public class DummyAppleInAppManager : MonoBehaviour, IAppleInAppManager
{
  /// <summary>
  /// Seconds to wait before the failure callback, so the failure arrives on a later frame and never
  /// during the call itself.
  /// </summary>
  private const float RESPONSE_DELAY_TIME = 0.5f;

  public void Init()
  {
    GL.Inst.DebugLog("DummyAppleInAppManager::Init()");
  }

  public void QueryInventory(Action<List<StoreKitTransaction>> succeededCallBack)
  {
    GL.Inst.DebugLog("DummyAppleInAppManager::QueryInventory()");
  }

  public bool CanMakePayments()
  {
    GL.Inst.DebugLog("DummyAppleInAppManager::CanMakePayments()");
    return false;
  }

  public void RequestProductData(List<string> productIDList, Action<List<StoreKitProduct>> succeededCallBack, Action<string> failedCallBack)
  {
    GL.Inst.DebugLog("DummyAppleInAppManager::RequestProductData()");
    StartCoroutine(DoFaildCallBack(failedCallBack, "It's not supported in DummyAppleInAppManager to request product data."));
  }

  public void Purchase(string itemID, string developerPayload, Action<StoreKitTransaction> succeededCallBack, Action<string> failedCallBack)
  {
    GL.Inst.DebugLog("DummyAppleInAppManager::Purchase()");
    StartCoroutine(DoFaildCallBack(failedCallBack, "Purchasing product is not supported in DummyAppleInAppManager."));
  }

  public void Consume(string transactionIdentifier, Action<StoreKitTransaction> succeededCallBack)
  {
    GL.Inst.DebugLog("DummyAppleInAppManager::Consume()");
  }

  /// <summary>
  /// Runs as a coroutine, so this component must be active, and callBack must be non-null when the
  /// delay ends.
  /// </summary>
  private IEnumerator DoFaildCallBack(Action<string> callBack, string param)
  {
    yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
    callBack(param);
  }
}
