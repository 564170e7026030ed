/*
 * Runs every shop purchase and splits on item type: cash items go through the client's store
 * market and then the game server, while game items spend diamonds or open input popups before a
 * server buy call. A cash purchase goes through these steps in order: query the market inventory
 * for a paid but unconsumed purchase, fetch a payload from the server, start the market purchase,
 * save the receipt and set ConfigData.IsPurchaseData, send the receipt to the server, then consume
 * it on the market when the server answers 0 or 1. While IsPurchaseData stays set, the saved
 * receipt is resent before any new purchase, so a purchase cut off between market and server is
 * finished later through CheckCashItem. The state of one purchase lives in the singleton's fields
 * (shop item, territory, tab callback, payload, last inventory purchase), so RequestBuyItem must
 * set them before the callbacks run, and a second RequestBuyItem overwrites them.
 */
using System.Collections.Generic;
using System.IO;

public class BuyItemManager
{
    /// <summary>
    /// Grace period in minutes added to a saved OneStore receipt's log_time in SendPurchaseData.
    /// Only receipts logged less than this long before the server time are resent; older ones have
    /// IsPurchaseData cleared and the inventory is queried instead.
    /// </summary>
    private const int ONESTORE_RECEIPT_VERIFY_MINUTES = 10;
	
    /// <summary>
    /// Created lazily by Inst, so the constructor, and with it the AppleStore product request, runs
    /// on the first Inst access.
    /// </summary>
    private static BuyItemManager m_Instance = null;

    /// <summary>
    /// Territory passed to the last RequestBuyItem; read by the game-item checks (shrine rule,
    /// unprocessed cash items, line counts, current territory name).
    /// </summary>
    private TerritoryData m_TerritoryData = null;
    /// <summary>
    /// Filled by Init, not by the constructor; the diamond check, quest check and name popups read
    /// these, so Init must run before a game-item purchase.
    /// </summary>
    private UserInfoData m_UserInfoData = null;
    private ManageInfoData m_ManageInfoData = null;

    /// <summary>
    /// At most one of these two is non-null right after RequestBuyItem, chosen by the runtime type
    /// of the item. RequestBuyGameItem later fills the cash field from a game item paid with Cash,
    /// so both can be set during that flow.
    /// </summary>
    private ShopItemCashData m_ShopCashItemData = null;
    private ShopItemData m_ShopGameItemData = null;

    /// <summary>
    /// Store products keyed by productIdentifier. The request callback fills it asynchronously, so
    /// on AppleStore it stays empty until that callback has run, and GetShopItemCashList returns an
    /// empty list until then.
    /// </summary>
    private Dictionary<string, Prime31.StoreKitProduct> m_AppleCashItemDict = null;

    /// <summary>
    /// The unconsumed purchase found by the last inventory query, one field per market. Only the
    /// first entry of a query result is kept, and QueryInventoryAlertCallBack sends the field that
    /// matches the client market.
    /// </summary>
    private Prime31.GooglePurchase m_InventoryPurchaseGoogleData = null;
    private Prime31.StoreKitTransaction m_InventoryPurchaseAppleData = null;
    private IapResponse.Product m_InventoryPurchaseOneData = null;
    private FBIapData.IPurchaseData m_InventoryPurchaseFBData = null;
    private AmazonIapData m_InventoryPurchaseAmazonData = null;

    /// <summary>
    /// Payload from the server's InAppPayload answer. It is passed to the market Purchase call for
    /// every market except Amazon and is also copied into ConfigData.IAPPayload, which the Apple
    /// resends read.
    /// </summary>
    private string m_CurrInAppPayload = string.Empty;
    /// <summary>
    /// Set true once a GooglePlay inventory query succeeds; no assignment in this class sets it
    /// back to false. While it is false, SendPurchaseData queries the inventory instead of
    /// resending the saved Google receipt.
    /// </summary>
    private bool m_IsInventoryLoadGoogle = false;

    /// <summary>
    /// Only access point to the single instance; every callback below reads the fields of that one
    /// object.
    /// </summary>
    public static BuyItemManager Inst
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new BuyItemManager();
            }
            return m_Instance;
        }
    }
    /// <summary>
    /// Set by RequestBuyItem. Each use invokes it once, with the tab to switch to (Cash, Special or
    /// Buff), and then nulls it, so later results of the same purchase do not move tabs again.
    /// </summary>
    private System.Action<GLEnum.ShopItemTabType> m_TabMoveCallBack = null;

    /// <summary>
    /// Resets the purchase state and starts the AppleStore product request. The dictionary is
    /// created first because the request's callback adds to it.
    /// </summary>
    public BuyItemManager()
    {
        m_ShopCashItemData = null;
        m_ShopGameItemData = null;
        m_InventoryPurchaseGoogleData = null;
        m_InventoryPurchaseOneData = null;
        m_InventoryPurchaseFBData = null;
        m_CurrInAppPayload = string.Empty;
        m_TabMoveCallBack = null;
        m_AppleCashItemDict = new Dictionary<string, Prime31.StoreKitProduct>();
        InitStoreMarketList();
    }

    public void Init()
    {
        // Caches the user and manage data used by the game-item flow. Without this call,
        // BuyItemConfirmCallBack and the input popups read null fields.
        m_UserInfoData = DM.Inst.UserInfoData;
        m_ManageInfoData = DM.Inst.ManageData;
    }

    // != Request Data Function =================================================
    public List<ShopItemCashData> GetShopItemCashList()
    {
        // On AppleStore, keeps only the items whose MarketItemID came back from the product
        // request and sets each one's m_FormattedPrice to the store's formatted price. For
        // example, three shop items of which the store knows two give a two-item list. Every other
        // market returns DM's list unchanged.
        GLEnum.MarketType tempMarketType = GL.Inst.ClientMarket;
        switch (tempMarketType)
        {
            case GLEnum.MarketType.AppleStore:
                List<ShopItemCashData> tempCashDataList = new List<ShopItemCashData>();
                Prime31.StoreKitProduct tempProductInfo = null;
                foreach (ShopItemCashData tempData in DM.Inst.GetShopItemCashList())
                {
                    // production -> dev 에는 없는 item id는 표시하지 않도록 함.
                    if (m_AppleCashItemDict.TryGetValue(tempData.MarketItemID, out tempProductInfo))
                    {
                        tempData.m_FormattedPrice = tempProductInfo.formattedPrice;
                        tempCashDataList.Add(tempData);
                    }
                }
                return tempCashDataList;

            default:
                return DM.Inst.GetShopItemCashList();
        }
    }

    public ShopItemCashData UpdateLocalPriceData(ShopItemCashData originalData)
    {
        // Returns the same object it receives in every case. On AppleStore with a known product,
        // m_FormattedPrice is overwritten first; otherwise the price is left as it was.
        GLEnum.MarketType tempMarketType = GL.Inst.ClientMarket;
        switch (tempMarketType)
        {
            case GLEnum.MarketType.AppleStore:
                Prime31.StoreKitProduct tempProductInfo = null;
                if (m_AppleCashItemDict.TryGetValue(originalData.MarketItemID, out tempProductInfo))
                {
                    originalData.m_FormattedPrice = tempProductInfo.formattedPrice;
                    return originalData;
                }
                else
                {
                    return originalData;
                }
            default:
                return originalData;
        }
    }

    // != Buy Item Function =====================================================
    public void CheckCashItem()
    {
        // Finishes pending cash purchases without starting a new one. A flagged saved receipt is
        // resent; otherwise the market is queried through CheckInventory. No shop item is set
        // here, so when nothing is found the check callbacks only hide the loading popup.
        if (DM.Inst.ConfigData.IsPurchaseData)
        {
            SendPurchaseData();
        }
        else
        {
            CheckInventory();
        }
    }

    public void RequestBuyItem(IShopItemData shopItemData, TerritoryData territoryData, System.Action<GLEnum.ShopItemTabType> tabMoveCallBack)
    {
        // Stores the purchase context before branching, because the later callbacks read these
        // fields instead of taking parameters. The as-casts pick the path: a ShopItemCashData goes
        // to the market flow, a ShopItemData to the game-item flow, and any other type only logs a
        // warning.
        m_TerritoryData = territoryData;
        m_TabMoveCallBack = tabMoveCallBack;
        m_ShopCashItemData = shopItemData as ShopItemCashData;
        m_ShopGameItemData = shopItemData as ShopItemData;
        if (m_ShopCashItemData != null)
        {
            RequestBuyCashItem();
        }
        else if (m_ShopGameItemData != null)
        {
            RequestBuyGameItemCheck();
        }
        else
        {
            // Both casts gave null, so the type is neither shop item class and nothing is bought.
            GL.Inst.DebugLogWarning("BuyItemManager::RequestBuyItem Undefined shopItemData Type!!!");
        }
    }

    private void InitStoreMarketList()
    {
        // Only AppleStore needs product data up front. The list of market IDs from DM is sent, and
        // the callback stores each returned product under its identifier. A failure goes to
        // RequestAppleProductDataFailedCallBack, which shows the store's message in the fail
        // format.
        GLEnum.MarketType tempMarketType = GL.Inst.ClientMarket;
        switch (tempMarketType)
        {
            case GLEnum.MarketType.AppleStore:
                m_AppleCashItemDict.Clear();
                List<string> tempInappList = DM.Inst.GetShopItemMarketIDList();
                GL.Inst.AppleInAppMgr.RequestProductData(
                    tempInappList,
                    (List<Prime31.StoreKitProduct> produceList) =>
                    {
                        foreach (Prime31.StoreKitProduct tempProduct in produceList)
                        {
                            m_AppleCashItemDict.Add(tempProduct.productIdentifier, tempProduct);
                        }
                    },
                    RequestAppleProductDataFailedCallBack);
                break;

            default:
                break;
        }
    }
    private void SendPurchaseData()
    {
        // Resends the receipt saved by a Purchase*SucceededCallBack. The user first sees an
        // already-bought alert, and the resend runs when it closes whatever isOK is. When the
        // saved data cannot be loaded, the flag is cleared so the next request starts a fresh
        // purchase. A market without a case here also clears the flag.
        GLEnum.MarketType tempMarketType = GL.Inst.ClientMarket;
        switch (tempMarketType)
        {
            case GLEnum.MarketType.GooglePlay:
                // Until a GooglePlay inventory query has succeeded in this session, the inventory
                // is queried instead. An unconsumed purchase found there is resent through
                // QueryInventoryAlertCallBack, and a later call takes the saved-receipt path.
                if (m_IsInventoryLoadGoogle)
                {
                    Prime31.GooglePurchase tempPurchaseData = DM.Inst.ConfigData.LoadPurchaseData<Prime31.GooglePurchase>();
                    if (tempPurchaseData != null)
                    {
                        GL.Inst.ShowAlertPopup(
                            GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                            GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                            (bool isOK) =>
                            {
                                GL.Inst.ShowLoadingPopup();
                                GL.Inst.HttpNetMgr.BuyGoogleInAppItem(tempPurchaseData, BuyGoogleInAppItemCallBack);
                            });
                    }
                    else
                    {
                        DM.Inst.ConfigData.IsPurchaseData = false;
                        GL.Inst.DebugLogWarning("ShopItemListItemUI::SendPurchaseData Data is NULL!!!");
                    }
                }
                else
                {
                    CheckInventory();
                }
                break;

            case GLEnum.MarketType.OneStore:
                IapResponse.Response tempPurchaseData2 = DM.Inst.ConfigData.LoadPurchaseData<IapResponse.Response>();
                IapVerifyReceipt.VerifyReceipt tempVerifyReceiptData = DM.Inst.ConfigData.LoadPurchaseReceiptData<IapVerifyReceipt.VerifyReceipt>();
                // The purchase response and the verify receipt are both required. The receipt's
                // first product supplies the log time for the time limit.
                if (tempPurchaseData2 != null
                    && tempVerifyReceiptData != null
                    && tempVerifyReceiptData.product[0] != null)
                {
                    // For example, a receipt logged at 12:00 gives a deadline of 12:10. With a
                    // server time of 12:05 it is resent; with 12:15 the flag is cleared and the
                    // inventory is queried, so an old receipt is not resent.
                    System.DateTime logTime = GL.Inst.TimeMgr.ParseExactOneStore(tempVerifyReceiptData.product[0].log_time).AddMinutes(ONESTORE_RECEIPT_VERIFY_MINUTES);
                    if (logTime > GL.Inst.TimeMgr.ServerTime)
                    {
                        GL.Inst.ShowAlertPopup(
                            GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                            GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                            (bool isOK) =>
                            {
                                GL.Inst.ShowLoadingPopup();
                                GL.Inst.HttpNetMgr.BuyOneInAppItem(tempPurchaseData2, tempVerifyReceiptData, BuyOneInAppItemCallBack);
                            });
                    }
                    else
                    {
                        DM.Inst.ConfigData.IsPurchaseData = false;
                        CheckInventory();
                    }
                }
                else
                {
                    DM.Inst.ConfigData.IsPurchaseData = false;
                    GL.Inst.DebugLogWarning("ShopItemListItemUI::SendPurchaseData Data is NULL!!!");
                }
                break;

            case GLEnum.MarketType.AppleStore:
                Prime31.StoreKitTransaction tempPurchaseData3 = DM.Inst.ConfigData.LoadPurchaseData<Prime31.StoreKitTransaction>();
                if (tempPurchaseData3 != null)
                {
                    // A saved Apple transaction is resent only when CanMakePayments is true.
                    // Otherwise the RestrictedIAP message is shown and IsPurchaseData stays set,
                    // so a later call tries the resend again.
                    if (GL.Inst.AppleInAppMgr.CanMakePayments())
                    {
                        GL.Inst.ShowAlertPopup(
                            GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                            GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                            (bool isOK) =>
                            {
                                GL.Inst.ShowLoadingPopup();
                                // The device receipt is read when the resend runs. The payload
                                // comes from ConfigData because m_CurrInAppPayload is empty after
                                // the constructor.
                                GL.Inst.HttpNetMgr.BuyAppleInAppItem(tempPurchaseData3, GetAppleRecieptData(), DM.Inst.ConfigData.IAPPayload, BuyAppleInAppItemCallBack);
                            });
                    }
                    else
                    {
                        ShowCashItemInfoFailMessage(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.RestrictedIAP));
                    }
                }
                else
                {
                    DM.Inst.ConfigData.IsPurchaseData = false;
                    GL.Inst.DebugLogWarning("ShopItemListItemUI::SendPurchaseData Data is NULL!!!");
                }
                break;

            case GLEnum.MarketType.Gameroom:
                FBIapData.IPurchaseData tempPurchaseData4 = DM.Inst.ConfigData.LoadPurchaseData<FBIapData.IPurchaseData>();
                if (tempPurchaseData4 != null)
                {
                    GL.Inst.ShowAlertPopup(
                        GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                        GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                        (bool isOK) =>
                        {
                            GL.Inst.ShowLoadingPopup();
                            GL.Inst.HttpNetMgr.BuyFacebookInAppItem(tempPurchaseData4, BuyFacebookInAppItemCallBack);
                        });
                }
                else
                {
                    DM.Inst.ConfigData.IsPurchaseData = false;
                    GL.Inst.DebugLogWarning("ShopItemListItemUI::SendPurchaseData Data is NULL!!!");
                }
                break;

            case GLEnum.MarketType.Amazon:
                AmazonIapData tempPurchaseData5 = DM.Inst.ConfigData.LoadPurchaseData<AmazonIapData>();
                if (tempPurchaseData5 != null)
                {
                    GL.Inst.ShowAlertPopup(
                        GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                        GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                        (bool isOK) =>
                        {
                            GL.Inst.ShowLoadingPopup();
                            GL.Inst.HttpNetMgr.BuyAmazonInAppItem(tempPurchaseData5, BuyAmazonInAppItemCallBack);
                        });
                }
                else
                {
                    DM.Inst.ConfigData.IsPurchaseData = false;
                    GL.Inst.DebugLogWarning("ShopItemListItemUI::SendPurchaseData Data is NULL!!!");
                }
                break;

            default:
                DM.Inst.ConfigData.IsPurchaseData = false;
                break;
        }
    }

    /// <summary>
    /// Hides the loading popup, then shows the localized BuyCashItemInfoFailMessage format for 3
    /// seconds, with the given message passed to it as argument {0}.
    /// </summary>
    private void ShowCashItemInfoFailMessage(string message)
    {
        GL.Inst.HideLoadingPopup();
        string failMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyCashItemInfoFailMessage);
        string showMessage = string.Format(failMessage, message);
        GL.Inst.ShowInstantMessage(showMessage, 3f);
    }

    /// <summary>
    /// Queries the client market for paid but unconsumed purchases using the Check callbacks. When
    /// nothing is found, those callbacks only hide the loading popup instead of starting a
    /// purchase. GooglePlay passes DM's market ID list to its query.
    /// </summary>
    private void CheckInventory()
    {
        List<string> tempInappList = null;
        switch (GL.Inst.ClientMarket)
        {
            case GLEnum.MarketType.GooglePlay:
                tempInappList = DM.Inst.GetShopItemMarketIDList();
                GL.Inst.ShowLoadingPopup();
                GL.Inst.GoogleInAppMgr.QueryInventory(tempInappList, QueryInventoryForCheckGoogleSucceededCallBack, QueryInventoryFailedCallBack);
                break;
            case GLEnum.MarketType.OneStore:
                GL.Inst.ShowLoadingPopup();
                GL.Inst.IOneInAppMgr.QueryInventory(QueryInventoryForCheckOneSucceededCallBack, QueryInventoryOneFailedCallBack);
                break;
            case GLEnum.MarketType.AppleStore:
                // CanMakePayments is checked before the loading popup is shown, so a restricted
                // device gets the message without any query.
                if (GL.Inst.AppleInAppMgr.CanMakePayments())
                {
                    tempInappList = DM.Inst.GetShopItemMarketIDList();
					GL.Inst.ShowLoadingPopup();
                    GL.Inst.AppleInAppMgr.QueryInventory(QueryInventoryForCheckAppleSucceededCallBack);
                }
                else
                {
                    ShowCashItemInfoFailMessage(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.RestrictedIAP));
                }
                break;
            case GLEnum.MarketType.Gameroom:
                GL.Inst.ShowLoadingPopup();
                GL.Inst.FBInAppMgr.QueryInventory(QueryInventoryForCheckFacebookSucceededCallBack);
                break;
            case GLEnum.MarketType.Amazon:
                GL.Inst.ShowLoadingPopup();
                GL.Inst.AmazonInAppMgr.QueryInventory(QueryInventoryForCheckAmazonSucceededCallBack);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A flagged saved receipt takes priority over a new purchase. Otherwise the inventory is
    /// queried with the Buy callbacks: an unconsumed purchase is sent to the server first, and only
    /// an empty inventory leads to InAppPayload and then a new market purchase.
    /// </summary>
    private void RequestBuyCashItem()
    {
        if (DM.Inst.ConfigData.IsPurchaseData)
        {
            SendPurchaseData();
        }
        else
        {
            switch (GL.Inst.ClientMarket)
            {
                case GLEnum.MarketType.GooglePlay:
                    List<string> tempInappList = DM.Inst.GetShopItemMarketIDList();
                    GL.Inst.ShowLoadingPopup();
                    GL.Inst.GoogleInAppMgr.QueryInventory(tempInappList, QueryInventoryForBuyGoogleSucceededCallBack, QueryInventoryFailedCallBack);
                    break;
                case GLEnum.MarketType.OneStore:
                    GL.Inst.ShowLoadingPopup();
                    GL.Inst.IOneInAppMgr.QueryInventory(QueryInventoryForBuyOneSucceededCallBack, QueryInventoryOneFailedCallBack);
                    break;
                case GLEnum.MarketType.AppleStore:
                    GL.Inst.ShowLoadingPopup();
                    GL.Inst.AppleInAppMgr.QueryInventory(QueryInventoryForBuyAppleSucceededCallBack);
                    break;
                case GLEnum.MarketType.Gameroom:
                    GL.Inst.ShowLoadingPopup();
                    GL.Inst.FBInAppMgr.QueryInventory(QueryInventoryForBuyFacebookSucceededCallBack);
                    break;
                case GLEnum.MarketType.Amazon:
                    GL.Inst.ShowLoadingPopup();
                    GL.Inst.AmazonInAppMgr.QueryInventory(QueryInventoryForBuyAmazonSucceededCallBack);
                    break;
                default:
                    break;
            }
        }
    }
    private void RequestMarketPurchase()
    {
        // Last step before the store's purchase UI, and it needs m_ShopCashItemData.
        // IsExternalProcessing is set true here, and each Purchase success or failure callback
        // sets it back to false.
        if (m_ShopCashItemData == null)
        {
            GL.Inst.DebugLogError("ShopItemListPopupContentsUI::RequestMarketPurchase m_ShopItemCashData data is NULL!!!");
            return;
        }
        GL.Inst.IsExternalProcessing = true;

        switch (GL.Inst.ClientMarket)
        {
            case GLEnum.MarketType.GooglePlay:
                GL.Inst.GoogleInAppMgr.Purchase(m_ShopCashItemData.MarketItemID, m_CurrInAppPayload, PurchaseGoogleSucceededCallBack, PurchaseFaildCallBack);
                break;
            case GLEnum.MarketType.OneStore:
                GL.Inst.IOneInAppMgr.Purchase(m_ShopCashItemData.MarketItemID, m_ShopCashItemData.Name, m_CurrInAppPayload, PurchaseOneSucceededCallBack, PurchaseFaildCallBack);
                break;
            case GLEnum.MarketType.AppleStore:
                GL.Inst.AppleInAppMgr.Purchase(m_ShopCashItemData.MarketItemID, m_CurrInAppPayload, PurchaseAppleSucceededCallBack, PurchaseFaildCallBack);
                break;
            case GLEnum.MarketType.Gameroom:
                GL.Inst.FBInAppMgr.Purchase(m_ShopCashItemData.MarketItemID, m_CurrInAppPayload, PurchaseFacebookSucceededCallBack, PurchaseFaildCallBack);
                break;
            case GLEnum.MarketType.Amazon:
                // Amazon's Purchase takes no payload, unlike the other four markets here.
                GL.Inst.AmazonInAppMgr.Purchase(m_ShopCashItemData.MarketItemID, PurchaseAmazonSucceededCallBack, PurchaseFaildCallBack);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Handles the server's answer to a Google receipt. Once the network check passes,
    /// IsPurchaseData is cleared before the code is read; if the check fails, the flag stays set
    /// and the receipt is resent later. Codes 0 and 1 consume the purchase and end in
    /// ConsumeSucceeded. Code 3 and unknown codes hide the loading popup, show an error and leave
    /// the purchase unconsumed.
    /// </summary>
    private void BuyGoogleInAppItemCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, BuyNTErrorCallBack))
        {
            BuyGoogleInAppItemCBData tempCBData = cbData as BuyGoogleInAppItemCBData;
            DM.Inst.ConfigData.IsPurchaseData = false;

            switch (tempCBData.BuyItemResCode)
            {
                case 0:
                case 1:
                    GL.Inst.GoogleInAppMgr.Consume(tempCBData.PurchaseData.productId, ConsumeGoogleSucceededCallBack, ConsumeFaildCallBack);
                    break;
                case 2:
                    // 결제 과정중에 정보가 불일치하여 사용자 정보로 재전송
                    GL.Inst.GoogleInAppMgr.Consume(tempCBData.PurchaseData.productId, ConsumeGoogleInvalidSucceededCallBack, ConsumeFaildCallBack);
                    // Code 2 consumes through the Invalid callback, which only hides the loading
                    // popup, so nothing is granted.
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemInvalidTitle, GLEnum.MessageStringType.BuyCashItemInvalidMessage);
                    break;
                case 3:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemServerErrorTitle, GLEnum.MessageStringType.BuyCashItemServerErrorMessage);
                    break;
                default:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Same result-code handling as the Google callback. The purchase is consumed by the ProductId
    /// the server returns, and consume failures go through ConsumeOneFaildCallBack, which takes the
    /// OneStore error type.
    /// </summary>
    private void BuyOneInAppItemCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, BuyNTErrorCallBack))
        {
            BuyOneInAppItemCBData tempCBData = cbData as BuyOneInAppItemCBData;
            DM.Inst.ConfigData.IsPurchaseData = false;

            switch (tempCBData.BuyItemResCode)
            {
                case 0:
                case 1:
                    // ProductId를 이용해 컨슘
                    GL.Inst.IOneInAppMgr.Consume(tempCBData.ProductId, ConsumeOneSucceededCallBack, ConsumeOneFaildCallBack);
                    break;
                case 2:
                    // 결제 과정중에 정보가 불일치하여 사용자 정보로 재전송
                    GL.Inst.IOneInAppMgr.Consume(tempCBData.ProductId, ConsumeOneInvalidSucceededCallBack, ConsumeOneFaildCallBack);
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemInvalidTitle, GLEnum.MessageStringType.BuyCashItemInvalidMessage);
                    break;
                case 3:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemServerErrorTitle, GLEnum.MessageStringType.BuyCashItemServerErrorMessage);
                    break;
                default:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Same result-code handling. Apple transactions are consumed by transactionIdentifier, and
    /// this Consume call takes no failure callback.
    /// </summary>
    private void BuyAppleInAppItemCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, BuyNTErrorCallBack))
        {
            BuyAppleInAppItemCBData tempCBData = cbData as BuyAppleInAppItemCBData;
            DM.Inst.ConfigData.IsPurchaseData = false;

            switch (tempCBData.BuyItemResCode)
            {
                case 0:
                case 1:
                    GL.Inst.AppleInAppMgr.Consume(tempCBData.TransactionData.transactionIdentifier, ConsumeAppleSucceededCallBack);
                    break;
                case 2:
                    // 결제 과정중에 정보가 불일치하여 사용자 정보로 재전송
                    GL.Inst.AppleInAppMgr.Consume(tempCBData.TransactionData.transactionIdentifier, ConsumeAppleInvalidSucceededCallBack);
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemInvalidTitle, GLEnum.MessageStringType.BuyCashItemInvalidMessage);
                    break;
                case 3:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemServerErrorTitle, GLEnum.MessageStringType.BuyCashItemServerErrorMessage);
                    break;
                default:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Same result-code handling, consuming by the purchase's PurchaseToken, with no failure
    /// callback.
    /// </summary>
    private void BuyFacebookInAppItemCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, BuyNTErrorCallBack))
        {
            BuyFacebookInAppItemCBData tempCBData = cbData as BuyFacebookInAppItemCBData;
            DM.Inst.ConfigData.IsPurchaseData = false;

            switch (tempCBData.BuyItemResCode)
            {
                case 0:
                case 1:
                    GL.Inst.FBInAppMgr.Consume(tempCBData.PurchaseData.PurchaseToken, ConsumeFacebookSucceededCallBack);
                    break;
                case 2:
                    // 결제 과정중에 정보가 불일치하여 사용자 정보로 재전송
                    GL.Inst.FBInAppMgr.Consume(tempCBData.PurchaseData.PurchaseToken, ConsumeFacebookInvalidSucceededCallBack);
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemInvalidTitle, GLEnum.MessageStringType.BuyCashItemInvalidMessage);
                    break;
                case 3:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemServerErrorTitle, GLEnum.MessageStringType.BuyCashItemServerErrorMessage);
                    break;
                default:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Same result-code handling, consuming by the purchase's ReceiptId, with no failure callback.
    /// </summary>
    private void BuyAmazonInAppItemCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, BuyNTErrorCallBack))
        {
            BuyAmazonInAppItemCBData tempCBData = cbData as BuyAmazonInAppItemCBData;
            DM.Inst.ConfigData.IsPurchaseData = false;

            switch (tempCBData.BuyItemResCode)
            {
                case 0:
                case 1:
                    GL.Inst.AmazonInAppMgr.Consume(tempCBData.PurchaseData.ReceiptId, ConsumeAmazonSucceededCallBack);
                    break;
                case 2:
                    // 결제 과정중에 정보가 불일치하여 사용자 정보로 재전송
                    GL.Inst.AmazonInAppMgr.Consume(tempCBData.PurchaseData.ReceiptId, ConsumeAmazonInvalidSucceededCallBack);
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemInvalidTitle, GLEnum.MessageStringType.BuyCashItemInvalidMessage);
                    break;
                case 3:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemServerErrorTitle, GLEnum.MessageStringType.BuyCashItemServerErrorMessage);
                    break;
                default:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Stores the payload in memory and in ConfigData, where the Apple resends read it. A game item
    /// paid with Cash, with IsBuyItem set by the server, is bought straight from the server without
    /// a market purchase.
    /// </summary>
    private void InAppPayloadCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            InAppPayloadCBData tempCBData = cbData as InAppPayloadCBData;
            m_CurrInAppPayload = tempCBData.Payload;

            DM.Inst.ConfigData.IAPPayload = m_CurrInAppPayload;

            if (m_ShopGameItemData != null 
                && m_ShopGameItemData.PayType == GLEnum.ShopItemPayType.Cash
                && tempCBData.IsBuyItem)
            {
                // 캐쉬로 실드 구매
                GL.Inst.HttpNetMgr.BuyShopHeroItem(m_ShopGameItemData.ID, BuyShopHeroItemCallBack);
                return;
            }

            // A BuyDiamondCount of 0 on an item with IsItemShow set first asks for confirmation of
            // the double event; any other count goes straight to the market purchase.
            if (tempCBData.BuyDiamondCount == 0 && m_ShopCashItemData.IsItemShow)
            {
                GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.BuyCashItemDoubleEventTitle, GLEnum.MessageStringType.BuyCashItemDoubleEventMessage, DoubleEventConfirmCallBack);
            }
            else
            {
                RequestMarketPurchase();
            }
        }
    }

    /// <summary>
    /// Declining hides the loading popup shown before the inventory query and ends the purchase;
    /// accepting continues to the market.
    /// </summary>
    private void DoubleEventConfirmCallBack(bool ok)
    {
        if (!ok)
        {
            GL.Inst.HideLoadingPopup();
            
            return;
        }
        
        RequestMarketPurchase();
    }

    //Query Inventory and check ItemData
    private void QueryInventoryForBuyGoogleSucceededCallBack(List<Prime31.GooglePurchase> purchaseList, List<Prime31.GoogleSkuInfo> skuInfoList)
    {
        // Buy variant of the Google query. It marks the inventory as loaded, then either keeps the
        // first unconsumed purchase and resends it after the alert, or, when there is none, asks
        // the server for a payload to start a new purchase. Entries after purchaseList[0] are not
        // handled in this call.
        m_IsInventoryLoadGoogle = true;
        if (purchaseList.Count > 0)
        {
            m_InventoryPurchaseGoogleData = purchaseList[0];
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                QueryInventoryAlertCallBack);
        }
        else
        {
            GL.Inst.HttpNetMgr.InAppPayload(m_ShopCashItemData.ID, InAppPayloadCallBack);
        }
    }
    /// <summary>
    /// Same as the Buy variant except that an empty inventory only hides the loading popup, since
    /// CheckInventory has no item to buy.
    /// </summary>
    private void QueryInventoryForCheckGoogleSucceededCallBack(List<Prime31.GooglePurchase> purchaseList, List<Prime31.GoogleSkuInfo> skuInfoList)
    {
        m_IsInventoryLoadGoogle = true;
        if (purchaseList.Count > 0)
        {
            m_InventoryPurchaseGoogleData = purchaseList[0];
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                QueryInventoryAlertCallBack);
        }
        else
        {
            GL.Inst.HideLoadingPopup();
        }
    }

    /// <summary>
    /// Unlike Google, an empty inventory checks CanMakePayments before the payload request, so a
    /// restricted device stops with a message instead of starting a purchase.
    /// </summary>
    private void QueryInventoryForBuyAppleSucceededCallBack(List<Prime31.StoreKitTransaction> purchaseList)
    {
        if (purchaseList.Count > 0)
        {
            m_InventoryPurchaseAppleData = purchaseList[0];
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                QueryInventoryAlertCallBack);
        }
        else
        {
            if (GL.Inst.AppleInAppMgr.CanMakePayments())
            {
                GL.Inst.HttpNetMgr.InAppPayload(m_ShopCashItemData.ID, InAppPayloadCallBack);
            }
            else
            {
                ShowCashItemInfoFailMessage(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.RestrictedIAP));
            }
        }
    }
    /// <summary>
    /// Check variant for Apple; an empty list only hides the loading popup.
    /// </summary>
    private void QueryInventoryForCheckAppleSucceededCallBack(List<Prime31.StoreKitTransaction> purchaseList)
    {
        if (purchaseList.Count > 0)
        {
            m_InventoryPurchaseAppleData = purchaseList[0];
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                QueryInventoryAlertCallBack);
        }
        else
        {
            GL.Inst.HideLoadingPopup();
        }
    }

    /// <summary>
    /// Picks the first product with a validity greater than 0 and skips products with 0 or less.
    /// For example, validities [0, 2, 5] select the second product. A missing result, a missing or
    /// empty product list, or a list with no valid product all fall through to the payload request.
    /// </summary>
    private void QueryInventoryForBuyOneSucceededCallBack(IapResponse.Response purchase)
    {
        if (purchase.result != null
            && purchase.result.product != null
            && purchase.result.product.Count > 0)
        {
            IapResponse.Product updateProduct = null;
            int productCount = purchase.result.product.Count;
            for (int i = 0; i < productCount; ++i)
            {
                // 유효한 제품
                if (purchase.result.product[i].validity > 0)
                {
                    updateProduct = purchase.result.product[i];
                    break;
                }
            }

            if (updateProduct != null)
            {
                m_InventoryPurchaseOneData = updateProduct;
                GL.Inst.ShowAlertPopup(
                    GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                    GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                    QueryInventoryAlertCallBack);

                return;
            }
        }

        GL.Inst.HttpNetMgr.InAppPayload(m_ShopCashItemData.ID, InAppPayloadCallBack);
    }
    /// <summary>
    /// Same search as the Buy variant, but when no valid product is found it only hides the loading
    /// popup.
    /// </summary>
    private void QueryInventoryForCheckOneSucceededCallBack(IapResponse.Response purchase)
    {
        if (purchase.result != null
            && purchase.result.product != null
            && purchase.result.product.Count > 0)
        {
            IapResponse.Product updateProduct = null;
            int productCount = purchase.result.product.Count;
            for (int i = 0; i < productCount; ++i)
            {
                // 유효한 제품
                if (purchase.result.product[i].validity > 0)
                {
                    updateProduct = purchase.result.product[i];
                    break;
                }
            }

            if (updateProduct != null)
            {
                m_InventoryPurchaseOneData = updateProduct;
                GL.Inst.ShowAlertPopup(
                    GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                    GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                    QueryInventoryAlertCallBack);

                return;
            }
        }

        GL.Inst.HideLoadingPopup();
    }

    /// <summary>
    /// A null or empty data array counts as an empty inventory; otherwise data[0] is kept for the
    /// resend.
    /// </summary>
    private void QueryInventoryForBuyFacebookSucceededCallBack(FBIapData.PurchaseLog purchaseLog)
    {
        if (purchaseLog.data != null && purchaseLog.data.Length > 0)
        {
            m_InventoryPurchaseFBData = purchaseLog.data[0];
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                QueryInventoryAlertCallBack);
        }
        else
        {
            GL.Inst.HttpNetMgr.InAppPayload(m_ShopCashItemData.ID, InAppPayloadCallBack);
        }
    }
    /// <summary>
    /// Check variant for Gameroom; an empty log only hides the loading popup.
    /// </summary>
    private void QueryInventoryForCheckFacebookSucceededCallBack(FBIapData.PurchaseLog purchaseLog)
    {
        if (purchaseLog.data != null && purchaseLog.data.Length > 0)
        {
            m_InventoryPurchaseFBData = purchaseLog.data[0];
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                QueryInventoryAlertCallBack);
        }
        else
        {
            GL.Inst.HideLoadingPopup();
        }
    }

    /// <summary>
    /// The Amazon result is one object with an AlreadyPurchase flag rather than a list, so the
    /// whole object is kept for the resend.
    /// </summary>
    private void QueryInventoryForBuyAmazonSucceededCallBack(AmazonIapData purchaseLog)
    {
        if (purchaseLog.AlreadyPurchase)
        {
            m_InventoryPurchaseAmazonData = purchaseLog;
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                QueryInventoryAlertCallBack);
        }
        else
        {
            GL.Inst.HttpNetMgr.InAppPayload(m_ShopCashItemData.ID, InAppPayloadCallBack);
        }
    }
    /// <summary>
    /// Check variant for Amazon; a false AlreadyPurchase only hides the loading popup.
    /// </summary>
    private void QueryInventoryForCheckAmazonSucceededCallBack(AmazonIapData purchaseLog)
    {
        if (purchaseLog.AlreadyPurchase)
        {
            m_InventoryPurchaseAmazonData = purchaseLog;
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.BuyItemAlreadyBoughtTitle,
                GLEnum.MessageStringType.BuyItemAlreadyBoughtMessage,
                QueryInventoryAlertCallBack);
        }
        else
        {
            GL.Inst.HideLoadingPopup();
        }
    }

    /// <summary>
    /// Failure path shared by the two GooglePlay queries; the store's message is shown inside the
    /// localized fail format.
    /// </summary>
    private void QueryInventoryFailedCallBack(string message)
    {
        ShowCashItemInfoFailMessage(message);
        GL.Inst.HideLoadingPopup();
    }
    /// <summary>
    /// OneStore failures carry an error object, and only its errorMessage is shown.
    /// </summary>
    private void QueryInventoryOneFailedCallBack(IapError.Error error)
    {
        GL.Inst.HideLoadingPopup();
        ShowCashItemInfoFailMessage(error.errorMessage);
    }
    // Query Command End
    private void QueryInventoryAlertCallBack(bool ok)
    {
        // Runs when the already-bought alert closes, whatever isOK is, and sends the stored
        // inventory purchase for the client market to the server; the Buy*InAppItemCallBack
        // methods then consume it. OneStore sends only the product, without a verify receipt.
        // Apple reads the device receipt again and uses the payload saved in ConfigData.
        switch (GL.Inst.ClientMarket)
        {
            case GLEnum.MarketType.GooglePlay:
                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.BuyGoogleInAppItem(m_InventoryPurchaseGoogleData, BuyGoogleInAppItemCallBack);
                break;
            case GLEnum.MarketType.AppleStore:
                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.BuyAppleInAppItem(m_InventoryPurchaseAppleData, GetAppleRecieptData(), DM.Inst.ConfigData.IAPPayload, BuyAppleInAppItemCallBack);
                break;
            case GLEnum.MarketType.OneStore:
                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.BuyOneInAppItem(m_InventoryPurchaseOneData, BuyOneInAppItemCallBack);
                break;
            case GLEnum.MarketType.Gameroom:
                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.BuyFacebookInAppItem(m_InventoryPurchaseFBData, BuyFacebookInAppItemCallBack);
                break;
            case GLEnum.MarketType.Amazon:
                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.BuyAmazonInAppItem(m_InventoryPurchaseAmazonData, BuyAmazonInAppItemCallBack);
                break;
            default:
                break;
        }
    }
    // Purchase Item

    private void PurchaseGoogleSucceededCallBack(Prime31.GooglePurchase purchaseData)
    {
        // Saves the receipt and sets IsPurchaseData before calling the server. If the app stops
        // before BuyGoogleInAppItemCallBack clears the flag, CheckCashItem or the next cash
        // purchase resends the receipt, and the paid purchase is not lost.
        GL.Inst.IsExternalProcessing = false;
        DM.Inst.ConfigData.SavePurchaseData<Prime31.GooglePurchase>(purchaseData);
        DM.Inst.ConfigData.IsPurchaseData = true;

        // 구매 완료 콜백
        // 아이템 구매 후 Consume
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.BuyGoogleInAppItem(purchaseData, BuyGoogleInAppItemCallBack);
    }

    /// <summary>
    /// Saves both the purchase response and the verify receipt, because the OneStore resend in
    /// SendPurchaseData needs both and takes its time limit from the receipt's log_time.
    /// </summary>
    private void PurchaseOneSucceededCallBack(IapResponse.Response purchaseData, IapVerifyReceipt.VerifyReceipt verifyReceiptData)
    {
        GL.Inst.IsExternalProcessing = false;
        DM.Inst.ConfigData.SavePurchaseData<IapResponse.Response>(purchaseData);
        DM.Inst.ConfigData.SavePurchaseReceiptData<IapVerifyReceipt.VerifyReceipt>(verifyReceiptData);
        DM.Inst.ConfigData.IsPurchaseData = true;

        // 아이템 구매 후 Consume
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.BuyOneInAppItem(purchaseData, verifyReceiptData, BuyOneInAppItemCallBack);
    }

    /// <summary>
    /// Same save-then-send order. Unlike Google and OneStore, no loading popup is shown before the
    /// server call.
    /// </summary>
    private void PurchaseAppleSucceededCallBack(Prime31.StoreKitTransaction transactionData)
    {
        GL.Inst.IsExternalProcessing = false;
        DM.Inst.ConfigData.SavePurchaseData<Prime31.StoreKitTransaction>(transactionData);
        DM.Inst.ConfigData.IsPurchaseData = true;
        GL.Inst.HttpNetMgr.BuyAppleInAppItem(transactionData, GetAppleRecieptData(), DM.Inst.ConfigData.IAPPayload, BuyAppleInAppItemCallBack);
    }

    /// <summary>
    /// App Store receipt를 base64로 인코드된 문자열로 받아오기
    /// </summary>
    private string GetAppleRecieptData()
    {
        string receiptPath = Prime31.StoreKitBinding.getAppStoreReceiptLocation().Replace("file://", string.Empty);

        if (!System.IO.File.Exists(receiptPath))
        {
            return string.Empty;
        }

        byte[] data = System.IO.File.ReadAllBytes(receiptPath);
        string receiptString = System.Convert.ToBase64String(data);

        return receiptString;
    }

    /// <summary>
    /// Same save-then-send order as the other markets, with no loading popup shown before the
    /// server call.
    /// </summary>
    private void PurchaseFacebookSucceededCallBack(FBIapData.IPurchaseData purchaseData)
    {
        GL.Inst.IsExternalProcessing = false;
        DM.Inst.ConfigData.SavePurchaseData<FBIapData.IPurchaseData>(purchaseData);
        DM.Inst.ConfigData.IsPurchaseData = true;
        GL.Inst.HttpNetMgr.BuyFacebookInAppItem(purchaseData, BuyFacebookInAppItemCallBack);
    }

    /// <summary>
    /// Same save-then-send order; the Amazon server call takes the purchase data alone, with no
    /// payload.
    /// </summary>
    private void PurchaseAmazonSucceededCallBack(AmazonIapData purchaseData)
    {
        GL.Inst.IsExternalProcessing = false;
        DM.Inst.ConfigData.SavePurchaseData<AmazonIapData>(purchaseData);
        DM.Inst.ConfigData.IsPurchaseData = true;
        GL.Inst.HttpNetMgr.BuyAmazonInAppItem(purchaseData, BuyAmazonInAppItemCallBack);
    }

    /// <summary>
    /// Folds OneStore errors into the string overload as message(code). For example, an
    /// errorMessage of Canceled with errorCode 1 gives Canceled(1).
    /// </summary>
    private void PurchaseFaildCallBack(IapError.Error error)
    {
        PurchaseFaildCallBack(string.Format("{0}({1})", error.errorMessage, error.errorCode));
    }
    /// <summary>
    /// Common end of a failed or cancelled market purchase: clears IsExternalProcessing, shows the
    /// localized cancel format with the message for 2.5 seconds, then hides the loading popup.
    /// IsPurchaseData is not touched, because nothing was saved.
    /// </summary>
    private void PurchaseFaildCallBack(string message)
    {
        GL.Inst.IsExternalProcessing = false;

        string canceledFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyCashItemCanceledMessage);
        string showMessage = string.Format(canceledFormat, message);
        GL.Inst.ShowInstantMessage(showMessage, 2.5f);

        GL.Inst.HideLoadingPopup();
    }
    /// <summary>
    /// Final step after a consumed cash purchase, reached only through codes 0 and 1.
    /// </summary>
    private void ConsumeSucceeded()
    {
        GL.Inst.HideLoadingPopup();

        // A game item paid with Cash is recorded as unprocessed on the territory before the server
        // buy, and BuyShopHeroItemCallBack removes the mark on code 0. If that grant does not go
        // through, RequestBuyGameItem later finds the ID and retries only the server buy. A plain
        // cash purchase instead shows a success message and rechecks the Diamond quest condition.
        if (m_ShopGameItemData != null && m_ShopGameItemData.PayType == GLEnum.ShopItemPayType.Cash)
        {
            // 실드 구매 아이템
            m_TerritoryData.AddUnprocItem(m_ShopGameItemData.ID);
            GL.Inst.HttpNetMgr.BuyShopHeroItem(m_ShopGameItemData.ID, BuyShopHeroItemCallBack);
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BuyItemSucceedMessage);
            m_UserInfoData.CheckQuestEndCondition(GLEnum.QuestEndType.Diamond);
        }
    }
    private void ConsumeGoogleSucceededCallBack(Prime31.GooglePurchase purchaseData)
    {
        ConsumeSucceeded();
    }
    /// <summary>
    /// The code-2 path: the purchase is consumed but nothing is granted, so only the loading popup
    /// is hidden.
    /// </summary>
    private void ConsumeGoogleInvalidSucceededCallBack(Prime31.GooglePurchase purchaseData)
    {
        GL.Inst.HideLoadingPopup();
    }

    private void ConsumeAppleSucceededCallBack(Prime31.StoreKitTransaction purchaseData)
    {
        ConsumeSucceeded();
    }

    private void ConsumeAppleInvalidSucceededCallBack(Prime31.StoreKitTransaction purchaseData)
    {
        GL.Inst.HideLoadingPopup();
    }
    

    private void ConsumeOneSucceededCallBack(IapResponse.Response purchaseData)
    {
        ConsumeSucceeded();
    }

    private void ConsumeOneInvalidSucceededCallBack(IapResponse.Response purchaseData)
    {
        GL.Inst.HideLoadingPopup();		
    }

    private void ConsumeFacebookSucceededCallBack(bool isSuccess)
    {
        ConsumeSucceeded();
    }
    private void ConsumeFacebookInvalidSucceededCallBack(bool isSuccess)
    {
        GL.Inst.HideLoadingPopup();
    }

    private void ConsumeAmazonSucceededCallBack()
    {
        ConsumeSucceeded();
    }
    private void ConsumeAmazonInvalidSucceededCallBack()
    {
        GL.Inst.HideLoadingPopup();
    }

    /// <summary>
    /// A failed consume leaves the purchase on the market. IsPurchaseData was already cleared, so
    /// the purchase is picked up by a later inventory query rather than from the saved receipt.
    /// </summary>
    private void ConsumeFaildCallBack(string message)
    {
        ShowCashItemInfoFailMessage(message);
        GL.Inst.HideLoadingPopup();
    }
    /// <summary>
    /// Adapts the OneStore error type to the string handler; only errorMessage is passed on.
    /// </summary>
    private void ConsumeOneFaildCallBack(IapError.Error error)
    {
        ConsumeFaildCallBack(error.errorMessage);
    }

    /// <summary>
    /// Failure of the product request started from the constructor; the store's message is shown in
    /// the fail format.
    /// </summary>
    private void RequestAppleProductDataFailedCallBack(string message)
    {
        ShowCashItemInfoFailMessage(message);
        GL.Inst.HideLoadingPopup();
    }

    /// <summary>
    /// Network-failure callback for the five market receipt requests. It only shows an alert, and
    /// IsPurchaseData stays set, so the saved receipt is resent later.
    /// </summary>
    private void BuyNTErrorCallBack(bool isOK)
    {
        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyCashItemNTErrorTitle, GLEnum.MessageStringType.BuyCashItemNTErrorMessage);
    }

    // 게임 내 재화로 구매
    private void RequestBuyGameItemCheck()
    {
        // Shrine territories may buy only items with IsShrinePurchase; package items get their own
        // message. PremiumQuest and CoffeePackage first open a popup whose close action continues
        // the purchase, and every other item goes straight to RequestBuyGameItem.
        if (m_TerritoryData.IsShrine
            && !m_ShopGameItemData.IsShrinePurchase)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShrineTitle, m_ShopGameItemData.PackageFlag ? GLEnum.MessageStringType.BuyItemFailShrinePkgMessage : GLEnum.MessageStringType.BuyItemFailShrineMessage);
            return;
        }	
        if (m_ShopGameItemData.ItemType == GLEnum.ShopItemType.PremiumQuest)
        {
            BuyPremuimQuest(m_ShopGameItemData);
        }
        else if (m_ShopGameItemData.ItemType == GLEnum.ShopItemType.CoffeePackage)
        {
            BuyCoffeePackage(m_ShopGameItemData);
        }
        else
        {
            RequestBuyGameItem();
        }
    }

    /// <summary>
    /// The default isOK lets this run when called directly and also as a popup close action, where
    /// false ends the purchase.
    /// </summary>
    private void RequestBuyGameItem(bool isOK = true)
    {
        if (!isOK) { return; }

        switch (m_ShopGameItemData.PayType)
        {
            case GLEnum.ShopItemPayType.Cash:
                // 실드 : 캐쉬로 구매
                m_ShopCashItemData = m_ShopGameItemData.GetShopItemCashData;
                // An ID already marked unprocessed means an earlier market payment was consumed
                // but the server grant did not complete, so only the server buy is retried, with
                // no new market payment.
                if (m_TerritoryData.IsUnprocItem(m_ShopGameItemData.ID))
                {
                    GL.Inst.ShowLoadingPopup();
                    GL.Inst.HttpNetMgr.BuyShopHeroItem(m_ShopGameItemData.ID, BuyShopHeroItemCallBack);
                }
                else if (m_ShopCashItemData != null)
                {
                    RequestBuyCashItem();
                }
                else
                {
                    GL.Inst.DebugLogWarning("ShopItemListItemUI::OnBuyBtnClick GetShopItemCashData Data is NULL");
                }
                break;

            case GLEnum.ShopItemPayType.Diamond:
                string tempTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemConfirmTitle);
                string tempMessage = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemConfirmMessage), m_ShopGameItemData.Name);
                System.Action<bool> tempCallback = BuyItemConfirmCallBack;
                // Only timed items (DurationTime > 0) of the three line-count types can change the
                // confirm. When the matching line check fails, the message shows the current count
                // and the maximum, and OK moves to the Special tab instead of buying.
                if (m_ShopGameItemData.DurationTime > 0)
                {
                    switch (m_ShopGameItemData.ItemType)
                    {
                        case GLEnum.ShopItemType.ConstructionLineCount:
                            if (!m_TerritoryData.CheckConstructionLineCount(true))
                            {
                                tempMessage = string.Format(
                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuySpecialItemConfirmMessage),
                                    m_TerritoryData.GetUnderConstructionCount(),
                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemBuilding1),
                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemBuilding2),
                                    m_TerritoryData.GetMaxConstructionCount(true));
                                tempCallback = BuyItemMoveConfirmCallBack;
                            }
                            break;

                        case GLEnum.ShopItemType.TechResearchLineCount:
                            if (!m_TerritoryData.CheckTechResearchingLineCount(true))
                            {
                                tempMessage = string.Format(
                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuySpecialItemConfirmMessage),
                                    m_TerritoryData.GetUnderResearchingCount(),
                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemResearch1),
                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemResearch2),
                                    m_TerritoryData.GetMaxResearchingCount(true));
                                tempCallback = BuyItemMoveConfirmCallBack;
                            }
                            break;

                        case GLEnum.ShopItemType.ArmUnitDrillLineCount:
                            // The drill message is used only when both barracks fail the check.
                            // The maximum shown is GetArmUnitDrillLineCount(true) times 2; for
                            // example, 3 gives 6.
                            if (!m_TerritoryData.CheckArmUnitDrillLineCount(GLEnum.BuildingType.BarracksPrimary, true) && !m_TerritoryData.CheckArmUnitDrillLineCount(GLEnum.BuildingType.BarracksSecondary, true))
                            {
                                tempMessage = string.Format(
                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuySpecialItemConfirmMessage),
                                    m_TerritoryData.GetUnderDrillingCount(GLEnum.BuildingType.BarracksPrimary) + m_TerritoryData.GetUnderDrillingCount(GLEnum.BuildingType.BarracksSecondary),
                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemArmUnitDrill1),
                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemArmUnitDrill2),
                                    m_TerritoryData.GetArmUnitDrillLineCount(true) * 2);
                                tempCallback = BuyItemMoveConfirmCallBack;
                            }
                            break;
                    }
                }
                GL.Inst.ShowConfirmPopup(tempTitle, tempMessage, tempCallback);
                break;

            // ETC items are not bought here; the user is sent to the Cash tab, once.
            case GLEnum.ShopItemPayType.ETC:
                if (m_TabMoveCallBack != null)
                {
                    m_TabMoveCallBack.Invoke(GLEnum.ShopItemTabType.Cash);
                    m_TabMoveCallBack = null;
                }
                break;

            default:
                GL.Inst.DebugLogError("ShopItemListItemUI::OnBuyBtnClick Undefined PayType : " + m_ShopGameItemData.PayType);
                break;
        }
    }

    /// <summary>
    /// The popup's close action is BuyItemConfirmCallBack, so the diamond check and the server buy
    /// happen when the popup closes with OK.
    /// </summary>
    private void BuyPremuimQuest(ShopItemData shopItemData)
    {
        PremiumQuestConfirmPopup popup = GL.Inst.PopupMgr.ShowPopup<PremiumQuestConfirmPopup>();
        popup.m_ShopItemData = shopItemData;
        popup.m_CloseAction = BuyItemConfirmCallBack;
    }

    /// <summary>
    /// The close action returns to RequestBuyGameItem, which then branches on PayType like any
    /// other item.
    /// </summary>
    private void BuyCoffeePackage(ShopItemData shopItemData)
    {
        ShopItemInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<ShopItemInfoPopup>();
        popup.m_ShopItemData = shopItemData;
        popup.m_CloseAction = RequestBuyGameItem;
    }

    /// <summary>
    /// Buy Item Confirm을 창에서 OK 선택시 실행될 Callback
    /// </summary>
    void BuyItemConfirmCallBack(bool ok = true)
    {
        // Checks run in this order: diamonds, then shield rules, then the buy. DiamondCount is
        // compared with PayCount cast to int; for example, 90 diamonds against a PayCount of 100
        // shows the lack alert, while 100 passes. The server can still answer code 2, which is
        // handled the same way.
        if (!ok) { return; }

        if (m_UserInfoData.DiamondCount < (int)m_ShopGameItemData.PayCount)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemLackDiamondTitle, GLEnum.MessageStringType.BuyItemLackDiamondMessage, LackDiamondCallBack);
            return;
        }

        // A shield cannot be bought while HasAttackScoutingAction is true for the current
        // territory, or while IsRestrictProtect is set. In the second case the remaining
        // restriction seconds are formatted as text into the message.
        if (m_ShopGameItemData.ItemType == GLEnum.ShopItemType.TerritoryProtection)   // shield
        {
            if (m_UserInfoData.KingdomActionData.HasAttackScoutingAction(m_UserInfoData.CurrTerritoryID))
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldMessage);
                return;
            }

            if (m_UserInfoData.CurrTerritoryData.IsRestrictProtect)
            {
                string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemFailShieldRestrict2Message, StringUtil.GetTextTime(GL.Inst.TimeMgr.GetTimeSpan(m_UserInfoData.CurrTerritoryData.RestrictProtectRemainingSeconds)));
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, messageFormat);
                return;
            }
        }

        // Packages use their own server call. Name changes and NewStart open input popups whose
        // callbacks make the server call, so the loading popup is shown only once input is done.
        if (m_ShopGameItemData.PackageFlag == true)
        {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.BuyShopItemPackage(m_ShopGameItemData.ID, BuyShopItemPackageCallBack);
        }
        else
        {
            InputPopup tempInputPopup = null;
            switch (m_ShopGameItemData.ItemType)
            {
                case GLEnum.ShopItemType.ChangeTerrName:
                    tempInputPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
                    tempInputPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptTerritoryName);
                    tempInputPopup.MinCharCount = m_ManageInfoData.MinCharTerrName;
                    tempInputPopup.MaxCharCount = m_ManageInfoData.MaxCharTerrName;
                    tempInputPopup.FilterText = m_ManageInfoData.NameFilterText;
                    tempInputPopup.DefaultValue = m_TerritoryData.Name;
                    tempInputPopup.IsPassword = false;
                    tempInputPopup.InputEndingCallBack = OnTerrNameInput;
                    break;

                case GLEnum.ShopItemType.ChangeNickName:
                    tempInputPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
                    tempInputPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptNickName);
                    tempInputPopup.MinCharCount = m_ManageInfoData.MinCharNickName;
                    tempInputPopup.MaxCharCount = m_ManageInfoData.MaxCharNickName;
                    tempInputPopup.FilterText = m_ManageInfoData.NameFilterText;
                    tempInputPopup.DefaultValue = m_UserInfoData.NickName;
                    tempInputPopup.IsPassword = false;
                    tempInputPopup.InputEndingCallBack = OnNickNameInput;
                    break;

                // NewStart stops without a message when CanGoingWorld is false. It then needs a
                // detail confirm before the nickname input opens with an empty default, and that
                // input then goes through OnNickNameInput like a nickname change.
                case GLEnum.ShopItemType.NewStart:
                    if(DM.Inst.UserInfoData.CanGoingWorld() == false)
                    {
                        return;
                    }
                    GL.Inst.ShowDetailConfirmPopup(GLEnum.MessageStringType.NewStartTitle, GLEnum.MessageStringType.NewStartMessage, GLEnum.MessageStringType.NewStartDetail, GLEnum.ButtonStringType.NewStart, GLEnum.ButtonStringType.None, (bool isOK) =>
                    {
                        if (isOK == false)
                        {
                            return;
                        }
                        tempInputPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
                        tempInputPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptNickName);
                        tempInputPopup.MinCharCount = m_ManageInfoData.MinCharNickName;
                        tempInputPopup.MaxCharCount = m_ManageInfoData.MaxCharNickName;
                        tempInputPopup.FilterText = m_ManageInfoData.NameFilterText;
                        tempInputPopup.DefaultValue = string.Empty;
                        tempInputPopup.IsPassword = false;
                        tempInputPopup.InputEndingCallBack = OnNickNameInput;
                    });
                    break;

                case GLEnum.ShopItemType.ChangeUserSymbol:
                    // The symbol popup calls back with the four chosen IDs, and the buy is sent
                    // from ChangeUserSymbolCallback.
                    FlagCreatePopup tempFlagCreatePopup = GL.Inst.PopupMgr.ShowPopup<FlagCreatePopup>();
                    tempFlagCreatePopup.m_ChangeUserSymbolCallback = ChangeUserSymbolCallback;
                    break;
                default:
                    GL.Inst.ShowLoadingPopup();
                    // Plain items send -1 and an empty string for the unused parameters.
                    GL.Inst.HttpNetMgr.BuyShopItem(m_ShopGameItemData.ID, -1, string.Empty, -1, BuyShopItemCallBack);
                    break;
            }
        }
    }

    /// <summary>
    /// Buy Item Move Confirm을 창에서 OK 선택시 실행될 Callback
    /// </summary>
    void BuyItemMoveConfirmCallBack(bool ok)
    {
        // Used when a line-count item cannot apply. OK moves the user to the Special tab, once,
        // without buying.
        if (!ok) { return; }

        if (m_TabMoveCallBack != null)
        {
            m_TabMoveCallBack.Invoke(GLEnum.ShopItemTabType.Special);
            m_TabMoveCallBack = null;
        }
    }
    
    /// <summary>
    /// Rejects a name equal to the current nickname before any server call. The server can still
    /// reject with codes 4 and 5 (invalid input) or 6 (name already taken).
    /// </summary>
    private void OnNickNameInput(bool inputOK, string inputString)
    {
        // 닉네임 입력 완료 - 결제 하기
        if (!inputOK)
        {
            return;
        }

        if (inputString == m_UserInfoData.NickName)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantSameNickTitle, GLEnum.MessageStringType.CantSameNickMessage);
        }
        else
        {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.BuyShopItem(m_ShopGameItemData.ID, -1, inputString, -1, BuyShopItemCallBack);
        }
    }
    /// <summary>
    /// Rejects a name equal to the current territory name before the server call; other invalid
    /// names come back as server codes 4 and 5.
    /// </summary>
    private void OnTerrNameInput(bool inputOK, string inputString)
    {
        // 나라 이름 입력 완료 - 결제 하기
        if (!inputOK)
        {
            return;
        }

        if (inputString == m_TerritoryData.Name)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantSameTerrTitle, GLEnum.MessageStringType.CantSameTerrMessage);
        }
        else
        {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.BuyShopItem(m_ShopGameItemData.ID, -1, inputString, -1, BuyShopItemCallBack);
        }
    }

    /// <summary>
    /// Packs the four symbol IDs into JSON in the string parameter. BuyShopItemCallBack reads the
    /// same four keys back from the server's StringValue, so the key names must match on both
    /// sides.
    /// </summary>
    private void ChangeUserSymbolCallback(int markID, int markColor, int flagID, int flagColor)
    {
        string param = JsonUtil.JsonSerialize(new Dictionary<string, object>
        {
            { "MarkID", markID },
            { "MarkColorID", markColor },
            { "FlagID", flagID },
            { "FlagColorID", flagColor },
        });

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.BuyShopItem(m_ShopGameItemData.ID, -1, param, -1, BuyShopItemCallBack);
    }

    /// <summary>
    /// On code 0 the local data changes only after the server accepts, and it uses the server's
    /// StringValue (new nickname, territory name or symbol JSON), not the typed text. A Cash item
    /// also loses its unprocessed mark. Every success logs a spend-virtual-currency analytics event
    /// with the item type. Codes 1 to 10 map to specific alerts, with 4 and 5 sharing one; any
    /// other code gets the no-res-code alert.
    /// </summary>
    private void BuyShopItemCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            BuyShopItemCBData tempCBData = cbData as BuyShopItemCBData;

            switch (tempCBData.BuyItemResCode)
            {
                case 0:
                    if (m_ShopGameItemData.PayType == GLEnum.ShopItemPayType.Cash)
                    {
                        // 실드 아이템
                        m_TerritoryData.RemoveUnprocItem(m_ShopGameItemData.ID);
                    }

                    switch (m_ShopGameItemData.ItemType)
                    {
                        case GLEnum.ShopItemType.ChangeNickName:
                            DM.Inst.UserInfoData.ChangeUserNickName(tempCBData.StringValue);
                            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ChangeNickSuccessMessage);
                            break;
                        case GLEnum.ShopItemType.ChangeTerrName:
                            DM.Inst.UserInfoData.ChangeCurrTerritoryName(tempCBData.StringValue);
                            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ChangeTerrSuccessMessage);
                            break;
                        // A NewStart success calls DefaultSessionTimeoutCallBack once the
                        // completion alert closes.
                        case GLEnum.ShopItemType.NewStart:
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NewStartCompleteTitle, GLEnum.MessageStringType.NewStartCompleteMessage, (bool isOK) =>
                            {
                                GL.Inst.DefaultSessionTimeoutCallBack(true);
                            });
                            break;
                        case GLEnum.ShopItemType.ChangeUserSymbol:
                            // Reads back the same four keys that ChangeUserSymbolCallback wrote.
                            Dictionary<string, object> paramDic = JsonUtil.JsonDeserialize(tempCBData.StringValue);
                            int markID = JsonUtil.GetIntValue(paramDic, "MarkID");
                            int markColor = JsonUtil.GetIntValue(paramDic, "MarkColorID");
                            int flagID = JsonUtil.GetIntValue(paramDic, "FlagID");
                            int flagColor = JsonUtil.GetIntValue(paramDic, "FlagColorID");
                            DM.Inst.UserInfoData.ChangeUserSymbolData(markID, markColor, flagID, flagColor);
                            break;
                        case GLEnum.ShopItemType.PremiumQuest:
                            if (tempCBData.userQuestData != null)
                            {
                                BuyPremuimQuestResult(tempCBData.userQuestData);
                            }
                            break;

                        default:
                            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BuyItemSucceedMessage);
                            break;
                    }
                    Firebase.Analytics.FirebaseAnalytics.LogEvent(
                        Firebase.Analytics.FirebaseAnalytics.EventSpendVirtualCurrency,
                        Firebase.Analytics.FirebaseAnalytics.ParameterItemName,
                        m_ShopGameItemData.ItemType.ToString()
                        );
                    break;
                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemLackDiamondTitle, GLEnum.MessageStringType.BuyItemLackDiamondMessage, LackDiamondCallBack);
                    break;
                case 3:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldMessage);
                    break;
                case 4:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
                    break;
                case 5:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
                    break;
                case 6:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AlreadyExistedNickTitle, GLEnum.MessageStringType.AlreadyExistedNickMessage);
                    break;
                case 7:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailCountOverTitle, GLEnum.MessageStringType.BuyItemFailCountOverMessage);
                    break;
                case 8:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailBeginnerTitle, GLEnum.MessageStringType.BuyItemFailBeginnerMessage);
                    break;
                case 9:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailPremiumQuestTitle, GLEnum.MessageStringType.BuyItemFailPremiumQuestMessage);
                    break;
                case 10:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldRestrictMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// On success, an Event-category package moves the shop to the Buff tab, once. Its codes 4 and
    /// 5 mean already bought and the shield restriction, unlike BuyShopItemCallBack.
    /// </summary>
    private void BuyShopItemPackageCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            BuyShopItemPackageCBData tempCBData = cbData as BuyShopItemPackageCBData;

            switch (tempCBData.BuyItemResCode)
            {
                case 0:
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BuyItemSucceedMessage);
                    if (m_ShopGameItemData.Category == GLEnum.ShopItemCategory.Event)
                    {
                        if (m_TabMoveCallBack != null)
                        {
                            m_TabMoveCallBack.Invoke(GLEnum.ShopItemTabType.Buff);
                            m_TabMoveCallBack = null;
                        }
                    }
                    break;
                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemLackDiamondTitle, GLEnum.MessageStringType.BuyItemLackDiamondMessage, LackDiamondCallBack);
                    break;
                case 3:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldMessage);
                    break;
                case 4:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailAlreadyTitle, GLEnum.MessageStringType.BuyItemFailAlreadyMessage);
                    break;
                case 5:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldRestrictMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Final result of the server-side hero purchase, used for game items paid with Cash. On code 0
    /// the unprocessed mark is removed first, so a later tap does not retry the buy.
    /// </summary>
    private void BuyShopHeroItemCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            BuyShopItemHeroCBData tempCBData = cbData as BuyShopItemHeroCBData;

            switch (tempCBData.BuyItemResCode)
            {
                case 0:
                    if (m_ShopGameItemData.PayType == GLEnum.ShopItemPayType.Cash)
                    {
                        // 실드 아이템
                        m_TerritoryData.RemoveUnprocItem(m_ShopGameItemData.ID);
                    }

                    if (m_ShopGameItemData.Category == GLEnum.ShopItemCategory.Event)
                    {
                        if (m_TabMoveCallBack != null)
                        {
                            m_TabMoveCallBack.Invoke(GLEnum.ShopItemTabType.Buff);
                            m_TabMoveCallBack = null;
                        }
                    }

                    // The coffee popup or the success message is chosen by the type of the
                    // server's ShopItemData, not the local item.
                    ShopItemData shopItemData = tempCBData.ShopItemData;
                    if (shopItemData.ItemType == GLEnum.ShopItemType.CoffeePackage)
                    {
                        GL.Inst.PopupMgr.EnqueuePopup<CoffeeCompletePopup>();
                    }
                    else
                    {
                        GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BuyItemSucceedMessage);
                    }
                    
                    // Several popups can be queued from one success: the coffee completion popup,
                    // the premium quest result and a hero info popup when HeroID resolves to hero
                    // data.
                    if(tempCBData.userQuestData != null)
                    {
                        BuyPremuimQuestResult(tempCBData.userQuestData);
                    }

                    HeroUnitData hudData = DM.Inst.GetHeroUnitData(tempCBData.HeroID);
                    if(hudData != null)
                    {
                        NewHeroInfoPopup heroInfoPopup = GL.Inst.PopupMgr.EnqueuePopup<NewHeroInfoPopup>();
                        heroInfoPopup.m_HeroUnitData = hudData;
                    }
                    break;
                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemLackDiamondTitle, GLEnum.MessageStringType.BuyItemLackDiamondMessage, LackDiamondCallBack);
                    break;
                case 3:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldMessage);
                    break;
                case 4:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailAlreadyTitle, GLEnum.MessageStringType.BuyItemFailAlreadyMessage);
                    break;
                case 5:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldRestrictMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// With a tab callback the user goes to the Cash tab, once. Without one, including after the
    /// callback has been used, the separate lack-diamond confirm popup is shown.
    /// </summary>
    private void LackDiamondCallBack(bool ok)
    {
        if (m_TabMoveCallBack != null)
        {
            m_TabMoveCallBack.Invoke(GLEnum.ShopItemTabType.Cash);
            m_TabMoveCallBack = null;
        }
        else
        {
            GL.Inst.ShowLackDiamondConfirmPopup();
        }
    }

    /// <summary>
    /// Ignores a result without quest data. Otherwise it requests a quest count refresh and queues
    /// the quest popup without waiting for that request.
    /// </summary>
    private void BuyPremuimQuestResult(UserQuestData userQuestData)
    {
        if (userQuestData == null || userQuestData.QuestData == null)
        {
            return;
        }
        GL.Inst.HttpNetMgr.QuestCount(QuestCountCallBack);

        PremiumQuestPopup popup = GL.Inst.PopupMgr.EnqueuePopup<PremiumQuestPopup>();
        popup.m_UserQuestData = userQuestData;
    }
    
    /// <summary>
    /// No result code changes anything here, so a failed quest count request does not interrupt the
    /// purchase result popups.
    /// </summary>
    private void QuestCountCallBack(CommonCBData cbData)
    {
        if (cbData.ResCode == 99)
        {
            // 퀘스트 카운트는 무시. 표시되지 않을 뿐.
        }
    }
}
