/*
 * Wraps the Amazon IAP v2 service. Init registers response listeners on the service singleton.
 * QueryInventory and Purchase store their callbacks and send an asynchronous request, and the
 * matching listener invokes and clears them when the response arrives. While a request of a kind
 * is pending, a second call is logged and dropped. Consume reports fulfillment and calls back at
 * once.
 */
using System;
using UnityEngine;

public class AndroidAmazonInAppManager : MonoBehaviour, IAmazonInAppManager
{
  // 구매 응답 결과
  private enum STATUS
  {
    /// <summary>
    /// Member names must match the response Status strings, because PurchaseEvent maps them by
    /// name.
    /// </summary>
    SUCCESSFUL = 0,
    FAILED,
    NOT_SUPPORTED
  }

  private com.amazon.device.iap.cpt.IAmazonIapV2 m_IapService;

  // Callback action
  private Action<AmazonIapData> m_PurchaseSucceededCallBack = null;
  private Action<string> m_PurchaseFailedCallBack = null;

  /// <summary>
  /// Non-null while a purchase-updates request is in flight.
  /// </summary>
  private Action<AmazonIapData> m_QueryInventoryCallBack = null;

  public void Init()
  {
    m_PurchaseSucceededCallBack = null;
    m_PurchaseFailedCallBack = null;
    m_QueryInventoryCallBack = null;

    // Listeners are registered once here, so Init must run before any query or purchase.
    m_IapService = com.amazon.device.iap.cpt.AmazonIapV2Impl.Instance;
    // Register to all events
    m_IapService.AddGetUserDataResponseListener(GetUserDataEvent);
    m_IapService.AddPurchaseResponseListener(PurchaseEvent);
    m_IapService.AddGetProductDataResponseListener(GetProductDataEvent);
    m_IapService.AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesEvent);
  }

  public void QueryInventory(Action<AmazonIapData> queryInventoryCallBack)
  {
    if (m_QueryInventoryCallBack != null)
    {
      GL.Inst.DebugLogWarning("AndroidAmazonInAppManager::QueryInventory(): Query inventory event is already in progress.");
      return;
    }
    m_QueryInventoryCallBack = queryInventoryCallBack;

    var resetInput = new com.amazon.device.iap.cpt.ResetInput();
    resetInput.Reset = false;
    m_IapService.GetPurchaseUpdates(resetInput);
  }
  public void Purchase(string sku, Action<AmazonIapData> succeededCallBack, Action<string> failedCallBack)
  {
    if (m_PurchaseSucceededCallBack != null)
    {
      GL.Inst.DebugLogWarning("AndroidAmazonInAppManager::Purchase(): Purchase event is already in progress.");
      return;
    }

    m_PurchaseSucceededCallBack = succeededCallBack;
    m_PurchaseFailedCallBack = failedCallBack;
    
    var skuInput = new com.amazon.device.iap.cpt.SkuInput();
    skuInput.Sku = sku;
    m_IapService.Purchase(skuInput);
  }

  public void Consume(string receiptID, Action consumeCallBack)
  {
    // Fulfillment uses the singleton directly, and no listener waits for its response.
    var iapService = com.amazon.device.iap.cpt.AmazonIapV2Impl.Instance;
    var input = new com.amazon.device.iap.cpt.NotifyFulfillmentInput();
    input.ReceiptId = receiptID;
    input.FulfillmentResult = "FULFILLED";
    iapService.NotifyFulfillment(input);

    // Runs right after the request is sent, not when Amazon confirms it.
    if (consumeCallBack != null)
      consumeCallBack();
  }

  private void GetUserDataEvent(com.amazon.device.iap.cpt.GetUserDataResponse args)
  {
  }

  private void PurchaseEvent(com.amazon.device.iap.cpt.PurchaseResponse args)
  {
    // The status arrives as a string and is converted to STATUS by its name.
    STATUS status = (STATUS)Enum.Parse(typeof(STATUS), args.Status);
    switch(status)
    {
        case STATUS.SUCCESSFUL:
            {
                if (m_PurchaseSucceededCallBack != null)
                    m_PurchaseSucceededCallBack(new AmazonIapData(args));
            }
            break;
        case STATUS.FAILED:
        case STATUS.NOT_SUPPORTED:
            {
                if (m_PurchaseFailedCallBack != null)
                    m_PurchaseFailedCallBack(string.Empty);
            }
            break;
        default:
            {
                GL.Inst.DebugLogWarning("AndroidAmazonInAppManager::PurchaseEvent Undefined status : " + status);
            }
            break;
    }

    // Cleared after every response, which lets the next Purchase call start.
    m_PurchaseSucceededCallBack = null;
    m_PurchaseFailedCallBack = null;
  }

  private void GetProductDataEvent(com.amazon.device.iap.cpt.GetProductDataResponse args)
  {
  }

  private void GetPurchaseUpdatesEvent(com.amazon.device.iap.cpt.GetPurchaseUpdatesResponse args)
  {
    // A response with no pending query is ignored. Otherwise the callback runs once and is
    // cleared.
    if (m_QueryInventoryCallBack != null)
    {
      m_QueryInventoryCallBack(new AmazonIapData(args));
      m_QueryInventoryCallBack = null;
    }
  }
}
