/*
 * Implements IAmazonInAppManager with methods that do nothing, so no callback passed to it is ever
 * invoked.
 */
using System;
using UnityEngine;

public class DummyAmazonInAppManager : MonoBehaviour, IAmazonInAppManager
{
  public void Init()
  {
  }

  public void QueryInventory(Action<AmazonIapData> queryInventoryCallBack)
  {
  }

  public void Purchase(string sku, Action<AmazonIapData> succeededCallBack, Action<string> failedCallBack)
  {
  }

  public void Consume(string receiptID, Action consumeCallBack)
  {
  }

}
