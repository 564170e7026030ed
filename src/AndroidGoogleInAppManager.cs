/*
 * Bridges the game's in-app billing interface to the Prime31 GoogleIAB plugin on Android, turning
 * the plugin's static, event-based results into per-request callbacks. Each request method stores
 * the caller's success and failure delegates in a pair of fields and then calls the plugin. The
 * matching event handler later invokes the stored delegate and clears the pair. A non-null pair
 * marks that kind of request as in progress, so query, purchase and consume each allow one
 * outstanding request at a time, while different kinds can overlap. Handlers are attached in
 * OnEnable and detached in OnDisable, so results that arrive while the component is disabled reach
 * no caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

/// <summary>
/// 구글 인앱 매니저.
/// </summary>
[AddComponentMenu("Project/Global/Managers/GoogleInApp/AndroidGoogleInAppManager")]
public class AndroidGoogleInAppManager : MonoBehaviour, IGoogleInAppManager
{
    /// <summary>
    /// Google Play's reserved static test product ID, which Google Play answers with a successful
    /// purchase; PurchaseTest buys it and ConsumeTest consumes it.
    /// </summary>
    private const string TEST_PRODUCT_ID = "android.test.purchased";
    /// <summary>
    /// Google Play's reserved static test ID for an unavailable product, used by
    /// PurchaseTestUnavailable to drive the failure path without a real product.
    /// </summary>
    private const string TEST_UNAVAILABLE_ID = "android.test.item_unavailable";

    /// <summary>
    /// 구매 성공 콜백.
    /// </summary>
    private Action<GooglePurchase> m_PurchaseSucceededCallBack;

    /// <summary>
    /// 구매 실패 콜백.
    /// </summary>
    private Action<string> m_PurchaseFailedCallBack;

    /// <summary>
    /// 소비 성공 콜백.
    /// </summary>
    private Action<GooglePurchase> m_ConsumeSucceededCallBack;

    /// <summary>
    /// 소비 실패 콜백.
    /// </summary>
    private Action<string> m_ConsumeFailedCallBack;

    /// <summary>
    /// 상점 정보 조회 성공 콜백.
    /// List<GooglePurchase> 구매여부 리스트
    /// List<GoogleSkuInfo>  상점 정보 리스트
    /// </summary>
    private Action<List<GooglePurchase>, List<GoogleSkuInfo>> m_QueryInvSucceededCallBack;

    /// <summary>
    /// 상점 정보 조회 실패 콜백.
    /// </summary>
    private Action<string> m_QueryInvFailedCallBack;




    /// <summary>
    /// The GoogleIABManager events are static, so every handler added here must be removed in
    /// OnDisable; otherwise a disabled or destroyed component would stay referenced by the plugin
    /// and keep receiving results.
    /// </summary>
    private void OnEnable()
    {
        //
        // Event() - 연결 성공
        // Event(string error) - 행동 실패, 
        //

        // Billing Support
        GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;

        // Event : QueryInventory
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;

        // Event : Purchase
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;

        // Event : Consume
        GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
    }

    /// <summary>
    /// Mirrors OnEnable one for one, so any event added there also needs its removal here.
    /// </summary>
    private void OnDisable()
    {
        //
        // Event() - 연결 성공
        // Event(string error) - 행동 실패, 
        //

        // Billing Support
        GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;

        // Event : QueryInventory
        GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;

        // Event : Purchase
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;

        // Event : Consume
        GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
    }

    /// <summary>
    /// Drops every pending callback pair without cancelling anything in the plugin. A result that
    /// arrives afterwards finds null fields, is only logged and reaches no caller, and new requests
    /// of every kind are accepted again.
    /// </summary>
    public void Init()
    {
        m_PurchaseSucceededCallBack = null;
        m_PurchaseFailedCallBack = null;
        m_ConsumeSucceededCallBack = null;
        m_ConsumeFailedCallBack = null;
        m_QueryInvSucceededCallBack = null;
        m_QueryInvFailedCallBack = null;
    }

    /// <summary>
    /// Passes the key straight to GoogleIAB.init and returns nothing; the billing-supported and
    /// billing-not-supported handlers below only log, so callers get no outcome from this class.
    /// </summary>
    public void InitLicenseKey(string licenseKey)
    {
        GoogleIAB.init(licenseKey);
    }

    /// <summary>
    /// Wraps the single ID in a one-element list, e.g. "a" becomes ["a"], and defers to the list
    /// overload, so the same in-progress check applies.
    /// </summary>
    public void QueryInventory(string itemID, Action<List<GooglePurchase>, List<GoogleSkuInfo>> succeededCallBack, Action<string> failedCallBack)
    {
        List<string> list = new List<string>();
        list.Add(itemID);
        QueryInventory(list, succeededCallBack, failedCallBack);
    }

    public void QueryInventory(List<string> itemIDList, Action<List<GooglePurchase>, List<GoogleSkuInfo>> succeededCallBack, Action<string> failedCallBack)
    {
        // If either field is set, an earlier query has not been answered yet; the new request is
        // dropped with a warning and neither of its callbacks is ever called.
        if (m_QueryInvSucceededCallBack != null || m_QueryInvFailedCallBack != null)
        {
            GL.Inst.DebugLogWarning("AndroidGoogleInAppManager::QueryInventory(): Query inventory event is already in progress.");
            return;
        }

        m_QueryInvSucceededCallBack = succeededCallBack;
        m_QueryInvFailedCallBack = failedCallBack;

        // The answer comes later through QueryInventorySucceededEvent or
        // QueryInventoryFailedEvent, not as a return value.
        GoogleIAB.queryInventory(itemIDList.ToArray());
    }

    public void Purchase(string itemID, string devPayload, Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        // Purchase, PurchaseTest and PurchaseTestUnavailable share this one callback pair, so only
        // one purchase of any of the three kinds can be outstanding; a rejected call never invokes
        // its callbacks.
        if (m_PurchaseSucceededCallBack != null || m_PurchaseFailedCallBack != null)
        {
            GL.Inst.DebugLogWarning("AndroidGoogleInAppManager::Purchase(): Purchase event is already in progress.");
            return;
        }

        m_PurchaseSucceededCallBack = succeededCallBack;
        m_PurchaseFailedCallBack = failedCallBack;

        // The plugin completes the request through PurchaseSucceededEvent or PurchaseFailedEvent;
        // the awaiting-verification event that may come first leaves the request pending.
        GoogleIAB.purchaseProduct(itemID, devPayload);
    }

    public void PurchaseTest(string devPayload, Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        if (m_PurchaseSucceededCallBack != null || m_PurchaseFailedCallBack != null)
        {
            GL.Inst.DebugLogWarning("AndroidGoogleInAppManager::PurchaseTest(): Purchase event is already in progress.");
            return;
        }

        // Only the item ID differs from Purchase; the guard, the stored callbacks and the plugin
        // call are the same.
        string itemID = TEST_PRODUCT_ID;

        m_PurchaseSucceededCallBack = succeededCallBack;
        m_PurchaseFailedCallBack = failedCallBack;

        GoogleIAB.purchaseProduct(itemID, devPayload);
    }

    public void PurchaseTestUnavailable(string devPayload, Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        if (m_PurchaseSucceededCallBack != null || m_PurchaseFailedCallBack != null)
        {
            GL.Inst.DebugLogWarning("AndroidGoogleInAppManager::PurchaseTestUnavailable(): Purchase event is already in progress.");
            return;
        }

        string itemID = TEST_UNAVAILABLE_ID;

        m_PurchaseSucceededCallBack = succeededCallBack;
        m_PurchaseFailedCallBack = failedCallBack;

        GoogleIAB.purchaseProduct(itemID, devPayload);
    }

    public void Consume(string itemID, Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        // Consume and ConsumeTest share this pair, which is tracked apart from the purchase pair,
        // so a consume can be requested while a purchase is still pending.
        if (m_ConsumeSucceededCallBack != null || m_ConsumeFailedCallBack != null)
        {
            GL.Inst.DebugLogWarning("AndroidGoogleInAppManager::Consume(): Consume event is already in progress.");
            return;
        }

        m_ConsumeSucceededCallBack = succeededCallBack;
        m_ConsumeFailedCallBack = failedCallBack;

        // Completed later through ConsumePurchaseSucceededEvent or ConsumePurchaseFailedEvent.
        GoogleIAB.consumeProduct(itemID);
    }

    public void ConsumeTest(Action<GooglePurchase> succeededCallBack, Action<string> failedCallBack)
    {
        if (m_ConsumeSucceededCallBack != null || m_ConsumeFailedCallBack != null)
        {
            GL.Inst.DebugLogWarning("AndroidGoogleInAppManager::ConsumeTest(): Consume event is already in progress.");
            return;
        }

        // Consumes the same test product that PurchaseTest buys, so the two can be run in turn to
        // buy it again, since Google Play requires a purchase to be consumed before that product
        // can be bought again.
        string itemID = TEST_PRODUCT_ID;

        m_ConsumeSucceededCallBack = succeededCallBack;
        m_ConsumeFailedCallBack = failedCallBack;

        GoogleIAB.consumeProduct(itemID);
    }

    public void EnableLogging(bool enable)
    {
        // Switches only the plugin's own logging; the GL.Inst log calls in this class run either
        // way.
        GoogleIAB.enableLogging(enable);
    }

    /// <summary>
    /// 결제 지원 이벤트.
    /// </summary>
    private void BillingSupportedEvent()
    {
        GL.Inst.DebugLog("AndroidGoogleInAppManager::BillingSupportedEvent()");
    }

    /// <summary>
    /// 결제 미지원 이벤트.
    /// </summary>
    private void BillingNotSupportedEvent(string error)
    {
        GL.Inst.DebugLogWarning("AndroidGoogleInAppManager::BillingNotSupportedEvent() : " + error);
    }

    /// <summary>
    /// QueryInventory 성공시 이벤트.
    /// </summary>
    private void QueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        // The caller receives the plugin's own list instances as they arrived; only their counts
        // are logged here.
        GL.Inst.DebugLog(string.Format("AndroidGoogleInAppManager::QueryInventorySucceededEvent() :  Purchases[{0}], Skus[{1}]", purchases.Count, skus.Count));

        if (m_QueryInvSucceededCallBack != null)
        {
            // The caller's callback runs before the pair is cleared, so the query still counts as
            // in progress while that callback executes.
            m_QueryInvSucceededCallBack(purchases, skus);
            m_QueryInvSucceededCallBack = null;
            m_QueryInvFailedCallBack = null;
        }
    }

    /// <summary>
    /// QueryInventory 실패시 이벤트.
    /// </summary>
    private void QueryInventoryFailedEvent(string error)
    {
        GL.Inst.DebugLog("AndroidGoogleInAppManager::QueryInventoryFailedEvent() : " + error);

        // A failure with no stored failure callback, such as one arriving after Init, is logged
        // and otherwise ignored.
        if (m_QueryInvFailedCallBack != null)
        {
            m_QueryInvFailedCallBack(error);
            m_QueryInvSucceededCallBack = null;
            m_QueryInvFailedCallBack = null;
        }
    }

    /// <summary>
    /// 현재 구입 진행중.
    /// </summary>
    private void PurchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        // Logs the raw purchase data and signature and leaves the callbacks pending; only the
        // succeeded or failed event that follows completes the request.
        GL.Inst.DebugLog(string.Format("AndroidGoogleInAppManager::PurchaseCompleteAwaitingVerificationEvent() :  Purchase[{0}], Signature[{1}]", purchaseData, signature));
    }

    /// <summary>
    /// 구매 성공시 이벤트.
    /// </summary>
    private void PurchaseSucceededEvent(GooglePurchase purchase)
    {
        // The purchase is logged through its string conversion before the caller sees it.
        GL.Inst.DebugLog("AndroidGoogleInAppManager::PurchaseSucceededEvent() : " + purchase);

        if (m_PurchaseSucceededCallBack != null)
        {
            m_PurchaseSucceededCallBack(purchase);
            m_PurchaseSucceededCallBack = null;
            m_PurchaseFailedCallBack = null;
        }
    }

    /// <summary>
    /// 구매 실패시 이벤트.
    /// </summary>
    private void PurchaseFailedEvent(string error, int response)
    {
        // Only the error text reaches the caller; the numeric response code is neither logged nor
        // passed on.
        GL.Inst.DebugLog("AndroidGoogleInAppManager::PurchaseFailedEvent() : " + error);

        if (m_PurchaseFailedCallBack != null)
        {
            m_PurchaseFailedCallBack(error);
            m_PurchaseSucceededCallBack = null;
            m_PurchaseFailedCallBack = null;
        }
    }

    private void ConsumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        // Logs just the product ID of the consumed purchase, then hands the whole purchase object
        // to the caller.
        GL.Inst.DebugLog("AndroidGoogleInAppManager::ConsumePurchaseSucceededEvent() : " + purchase.productId);

        if (m_ConsumeSucceededCallBack != null)
        {
            m_ConsumeSucceededCallBack(purchase);
            m_ConsumeSucceededCallBack = null;
            m_ConsumeFailedCallBack = null;
        }
    }

    private void ConsumePurchaseFailedEvent(string error)
    {
        GL.Inst.DebugLog("AndroidGoogleInAppManager::ConsumePurchaseFailedEvent() : " + error);

        if (m_ConsumeFailedCallBack != null)
        {
            // Both fields are cleared once the failure callback returns, so a new Consume is
            // accepted from then on.
            m_ConsumeFailedCallBack(error);
            m_ConsumeSucceededCallBack = null;
            m_ConsumeFailedCallBack = null;
        }
    }
}
