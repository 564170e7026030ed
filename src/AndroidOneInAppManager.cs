/*
 * Adapts the IOneInAppManager interface to the OneStoreIapManager singleton. Each call is
 * forwarded with its arguments and callbacks unchanged, so results arrive only through those
 * callbacks. Init must run before Purchase, QueryInventory or Consume because it initializes the
 * singleton.
 */
using UnityEngine;
using System;

public class AndroidOneInAppManager : MonoBehaviour, IOneInAppManager
{

    public AndroidOneInAppManager() { }


    public void Init()
    {
        OneStoreIapManager.Instance.Initialize("ONESTORE_APP_ID", false);
    }

    public void Purchase(string itemID, string itemName, string developerPayload, Action<IapResponse.Response, IapVerifyReceipt.VerifyReceipt> succeededCallBack, Action<IapError.Error> failedCallBack)
    {
        OneStoreIapManager.Instance.RequestPaymenet(itemID, itemName, developerPayload, succeededCallBack, failedCallBack);
    }

    public void QueryInventory(Action<IapResponse.Response> succeededCallBack, Action<IapError.Error> failedCallBack)
    {
        OneStoreIapManager.Instance.RequestPurchaseHistory(succeededCallBack, failedCallBack);
    }

    public void Consume(string productId, Action<IapResponse.Response> succeededCallBack, Action<IapError.Error> failedCallBack)
    {
        // Consuming a product maps to RequestSubtractPoints on the singleton.
        OneStoreIapManager.Instance.RequestSubtractPoints(productId, succeededCallBack, failedCallBack);
    }
}
