/*
 * Drives one row of a shop item list: it shows the item's price, how many the player holds, any
 * active subscription or timed buff with its progress, and which of the Buy, Extend, Use or
 * ListView buttons apply. Awake resolves child objects and components through FindGameObject, then
 * InitScripts attaches the profile widget and button handlers. SetUIData fills the static texts
 * and hands off to SetUpdateUIData, which rebuilds every state-dependent part from the territory's
 * current usage record for the item. UpdateItemItemUIState reruns that rebuild on demand, and
 * Update keeps the progress bar moving while a usage record exists.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/ShopItemListPopup/ShopItemListItemUI")]
public class ShopItemListItemUI : PopupCommonItemUIBase
{
    /// <summary>
    /// Passed with the count to StringUtil.GetCountString when the buy button's price or held
    /// amount is formatted.
    /// </summary>
    private const long COUNT_MAX_PAY = 999999;

    /// <summary>
    /// Optional owner list; when null, the buy and use handlers call BuyItemManager directly and
    /// the extension popup gets no shop popup.
    /// </summary>
    public ShopItemListPopupContentsUI m_ContentsUI = null;
    /// <summary>
    /// Must be set before Awake, because SetUpdateUIData reads usage, shrine and hidden-item state
    /// from it there.
    /// </summary>
    public TerritoryData m_TerritoryData = null;
    public UserInfoData m_UserInfoData = null;
    /// <summary>
    /// Either a ShopItemData or a ShopItemCashData; most branches test which one it is. It must be
    /// non-null before Awake.
    /// </summary>
    public IShopItemData m_ShopItemData = null;
    public ManageInfoData m_ManageInfoData = null;


    // Gameobject ~~~~~~~~~~~~~~~~~~~~
    // Profile UI
    private GameObject m_ProfileParentObj = null;
    private GameObject m_ProfileUIObj = null;
    private GameObject m_DescriptionUIObj = null;
    private GameObject m_DescTitleLabelObj = null;
    private GameObject m_DescHaveObj = null;
    private GameObject m_DescHaveIconSpriteObj = null;
    private GameObject m_DescHaveTitleLabelObj = null;
    private GameObject m_DescHaveCountLabelObj = null;
    private GameObject m_DescLabelObj = null;
    private GameObject m_DescInfoTitleLabelObj = null;
    private GameObject m_DescInfoSubLabelObj = null;
    private GameObject m_DescBonusObj = null;
    private GameObject m_DescVIPPointObj = null;
    // UnderConstUI
    private GameObject m_UnderConstUIObj = null;
    private GameObject m_ProgressBarObj = null;
    private GameObject m_ProgressTimeLabelObj = null;
    // Button UI
    private GameObject m_BuyBtnObj = null;
    private GameObject m_BuyBtnIconSpriteObj = null;
    private GameObject m_BuyBtnLabelObj = null;
    private GameObject m_BuyBtnCashLabelObj = null;
    private GameObject m_BuyBtnCountLabelObj = null;
    private GameObject m_BuyBtnFreeLabelObj = null;
    private GameObject m_BuyBtnExtendLabelObj = null;
    private GameObject m_BuyBtnLockSpriteObj = null;
    private GameObject m_ExtendBtnObj = null;
    private GameObject m_ExtendBtnLabelObj = null;
    private GameObject m_UseBtnObj = null;
    private GameObject m_UseBtnLabelObj = null;
    private GameObject m_ListViewBtnObj = null;
    private GameObject m_ListViewBtnLabelObj = null;


    // Script ~~~~~~~~~~~~~~~~~~~~
    private UILabel m_DescTitleLabel = null;
    private UISprite m_DescHaveIconSprite = null;
    private UILabel m_DescHaveTitleLabel = null;
    private UILabel m_DescHaveCountLabel = null;
    private UILabel m_DescLabel = null;
    private UILabel m_DescInfoTitleLabel = null;
    private UILabel m_DescInfoSubLabel = null;
    private UISlider m_ProgressBar = null;
    private UILabel m_ProgressTimeLabel = null;
    private UILabel m_BuyBtnLabel = null;
    private UILabel m_ExtendBtnLabel = null;
    private UILabel m_UseBtnLabel = null;
    private UILabel m_ListViewBtnLabel = null;
    private UISprite m_BuyBtnIconSprite = null;
    private UILabel m_BuyBtnCashLabel = null;
    private UILabel m_BuyBtnCountLabel = null;
    private UILabel m_BuyBtnFreeLabel = null;
    private UILabel m_BuyBtnExtendLabel = null;
    private PopupCommonShopItemProfileUI m_ProfileUI = null;
    /// <summary>
    /// Usage record from the territory for this item's ID, or null when the item is not in use;
    /// SetUpdateUIData reloads it on every refresh.
    /// </summary>
    private TerritoryData.ItemUsingData m_ItemUsingData = null;

    /// <summary>
    /// Rebuilds only the state-dependent parts; the static labels from SetUIData are left as they
    /// are.
    /// </summary>
    public void UpdateItemUIState()
    {
        SetUpdateUIData();
    }

    protected override void Awake()
    {
        base.Awake();
        // Cleared first so that Update draws no progress before SetUpdateUIData has loaded the
        // record.
        m_ItemUsingData = null;
        // InitScripts and SetUIData use the objects looked up in FindGameObject, so those lookups
        // must already have happened when they run.
        InitScripts();
        SetUIData();
    }

    protected override void Update()
    {
        // 상품 Progress 업데이트([Buy][Buff])
        if (m_ItemUsingData != null && m_ShopItemData is ShopItemData)
        {
            // Cash-only ShopItemCashData rows are skipped, so they never get per-frame progress
            // even if a record exists.
            UpdateProgressUI();
        }
    }


    protected override void FindGameObject()
    {
        // ItemDescriptionUI
        base.FindGameObject();
        // ProfileUI
        m_ProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        // The profile widget is instantiated under ProfileUI rather than found, so m_ProfileUIObj
        // is the loaded instance.
        m_ProfileUIObj = GL.Inst.LoadCommonShopItemProfileUI(m_ProfileParentObj);
        // DescriptionUI
        m_DescriptionUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
        m_DescTitleLabelObj = m_DescriptionUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_DescHaveObj = m_DescriptionUIObj.transform.Find("Have").gameObject;
        m_DescHaveIconSpriteObj = m_DescHaveObj.transform.Find("IconSprite").gameObject;
        m_DescHaveTitleLabelObj = m_DescHaveObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_DescHaveCountLabelObj = m_DescHaveObj.transform.Find("LabelOffset/CountLabel").gameObject;
        m_DescLabelObj = m_DescriptionUIObj.transform.Find("Desc/LabelOffset/DescLabel").gameObject;
        m_DescInfoTitleLabelObj = m_DescriptionUIObj.transform.Find("Desc/LabelOffset/DescTitleLabel").gameObject;
        m_DescInfoSubLabelObj = m_DescriptionUIObj.transform.Find("Desc/LabelOffset/DescSubLabel").gameObject;
        m_DescBonusObj = m_DescriptionUIObj.transform.Find("Desc/Bonus").gameObject;
        m_DescVIPPointObj = m_DescriptionUIObj.transform.Find("Desc/VIPPoint").gameObject;
        // UnderConstUI
        m_UnderConstUIObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI").gameObject;
        m_ProgressBarObj = m_UnderConstUIObj.transform.Find("ProgressBar").gameObject;
        m_ProgressTimeLabelObj = m_UnderConstUIObj.transform.Find("ProgressBar/LabelOffset/TimeLabel").gameObject;
        // ButtonUI
        m_BuyBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Buy").gameObject;
        m_BuyBtnIconSpriteObj = m_BuyBtnObj.transform.Find("IconSprite").gameObject;
        m_BuyBtnLabelObj = m_BuyBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BuyBtnCashLabelObj = m_BuyBtnObj.transform.Find("LabelOffset/CashLabel").gameObject;
        m_BuyBtnCountLabelObj = m_BuyBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;
        m_BuyBtnFreeLabelObj = m_BuyBtnObj.transform.Find("LabelOffset/FreeLabel").gameObject;
        m_BuyBtnExtendLabelObj = m_BuyBtnObj.transform.Find("LabelOffset/ExtendLabel").gameObject;
        m_BuyBtnLockSpriteObj = m_BuyBtnObj.transform.Find("LockSprite").gameObject;
        m_ExtendBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Extend").gameObject;
        m_ExtendBtnLabelObj = m_ExtendBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_UseBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Use").gameObject;
        m_UseBtnLabelObj = m_UseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ListViewBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/ListView").gameObject;
        m_ListViewBtnLabelObj = m_ListViewBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        // ItemDescriptionUI
        m_DescTitleLabel = m_DescTitleLabelObj.GetComponent<UILabel>();
        m_DescHaveIconSprite = m_DescHaveIconSpriteObj.GetComponent<UISprite>();
        m_DescHaveTitleLabel = m_DescHaveTitleLabelObj.GetComponent<UILabel>();
        m_DescHaveCountLabel = m_DescHaveCountLabelObj.GetComponent<UILabel>();
        m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
        m_DescInfoTitleLabel = m_DescInfoTitleLabelObj.GetComponent<UILabel>();
        m_DescInfoSubLabel = m_DescInfoSubLabelObj.GetComponent<UILabel>();
        // UnderConstUI
        m_ProgressBar = m_ProgressBarObj.GetComponent<UISlider>();
        m_ProgressTimeLabel = m_ProgressTimeLabelObj.GetComponent<UILabel>();
        // ButtonUI
        m_BuyBtnLabel = m_BuyBtnLabelObj.GetComponent<UILabel>();
        m_ExtendBtnLabel = m_ExtendBtnLabelObj.GetComponent<UILabel>();
        m_UseBtnLabel = m_UseBtnLabelObj.GetComponent<UILabel>();
        m_ListViewBtnLabel = m_ListViewBtnLabelObj.GetComponent<UILabel>();
        m_BuyBtnIconSprite = m_BuyBtnIconSpriteObj.GetComponent<UISprite>();
        m_BuyBtnCashLabel = m_BuyBtnCashLabelObj.GetComponent<UILabel>();
        m_BuyBtnCountLabel = m_BuyBtnCountLabelObj.GetComponent<UILabel>();
        m_BuyBtnFreeLabel = m_BuyBtnFreeLabelObj.GetComponent<UILabel>();
        m_BuyBtnExtendLabel = m_BuyBtnExtendLabelObj.GetComponent<UILabel>();
        // 초기비활성
        m_DescInfoTitleLabelObj.SetActive(false);
        m_DescInfoSubLabelObj.SetActive(false);
        m_BuyBtnFreeLabelObj.SetActive(false);
        m_BuyBtnLockSpriteObj.SetActive(false);
    }

    private void InitScripts()
    {
        // ProfileUI
        m_ProfileUIObj.SetActive(false);
        m_ProfileUI = m_ProfileUIObj.AddComponent<PopupCommonShopItemProfileUI>();
        m_ProfileUI.m_ShopItemData = m_ShopItemData;
        m_ProfileUI.m_TitleLabelLocalScale = 0.9f;
        m_ProfileUI.m_ProfileClickCallBack = null;
        m_ProfileUIObj.SetActive(true);
        // 버튼 핸들러 설정
        GL.Inst.InstallButtonMsg(m_BuyBtnObj, gameObject, "OnBuyBtnClick");
        GL.Inst.InstallButtonMsg(m_ExtendBtnObj, gameObject, "OnExtendBtnClick");
        GL.Inst.InstallButtonMsg(m_UseBtnObj, gameObject, "OnUseBtnClick");
        // The ListView button reuses the buy handler, so both send the same purchase request.
        GL.Inst.InstallButtonMsg(m_ListViewBtnObj, gameObject, "OnBuyBtnClick");
    }

    private void SetUIData()
    {
        // 공통
        ShopItemData item = m_ShopItemData as ShopItemData;
        ShopItemCashData cashItem = m_ShopItemData as ShopItemCashData;
        // 캐쉬구매 분류
        if (item != null && item.PayType == GLEnum.ShopItemPayType.Cash)
            cashItem = item.GetShopItemCashData;
        // 설명
        m_DescLabel.text = m_ShopItemData.Description;
        // 보유중라벨
        m_DescHaveTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemCurrentCount);
        // 버튼
        m_BuyBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Buy);
        m_ExtendBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Extend);
        m_BuyBtnExtendLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Extend);
        m_UseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Use);
        m_ListViewBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ListView);
        m_BuyBtnFreeLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Free);
        // 버튼 활성화/비활성화
        m_BuyBtnIconSpriteObj.SetActive(item != null && item.PayType == GLEnum.ShopItemPayType.Diamond && item.PayCount > 0);
        m_BuyBtnCashLabelObj.SetActive(cashItem != null);
        m_BuyBtnCountLabelObj.SetActive(cashItem == null);
        // 버튼
        if (item != null)
            m_BuyBtnIconSprite.spriteName = SNConst.GetShopPriceIconSpriteName(item.PayType);
        if (cashItem != null)
            m_BuyBtnCashLabel.text = cashItem.ItemBtnName;
        // UI 갱신
        SetUpdateUIData();
    }

    /// <summary>
    /// Every toggled object is first set back to a baseline, so a repeated call never keeps a state
    /// left from an earlier one; the branches below then switch on only what the current pay type,
    /// category and usage record need.
    /// </summary>
    private void SetUpdateUIData()
    {
        // 공통
        ShopItemData item = m_ShopItemData as ShopItemData;
        // The description title defaults to item info and is replaced only for an active
        // subscription or buff.
        GLEnum.ButtonStringType proType = GLEnum.ButtonStringType.ItemInfo;
        // 사용중인 상품데이터
        m_ItemUsingData = m_TerritoryData.GetItemUsingData(m_ShopItemData.ID);
        // UI
        m_DescHaveObj.SetActive(false);
        m_UnderConstUIObj.SetActive(false);
        m_BuyBtnObj.SetActive(false);
        m_ExtendBtnObj.SetActive(false);
        m_UseBtnObj.SetActive(false);
        m_ListViewBtnObj.SetActive(false);
        m_DescLabelObj.SetActive(true);
        m_BuyBtnLabelObj.SetActive(true);
        m_DescInfoTitleLabelObj.SetActive(false);
        m_DescInfoSubLabelObj.SetActive(false);
        m_BuyBtnExtendLabelObj.SetActive(false);
        // 버튼에 쓰일 상품 수량
        long itemCount = 0;
        // Items that are not ShopItemData, such as cash data, are treated as cash, which hides the
        // free label, icon and count label below.
        GLEnum.ShopItemPayType payType = (item != null) ? item.PayType : GLEnum.ShopItemPayType.Cash;
        if (m_ItemUsingData == null)
        {
            // With no usage record the price is the shop price; an ETC pay type shows the ListView
            // button instead of Buy, and the lock sprite shows when the territory is a shrine and
            // the item has no shrine purchase flag.
            itemCount = (long)m_ShopItemData.PayCount;
            m_BuyBtnObj.SetActive(payType != GLEnum.ShopItemPayType.ETC);
            m_ListViewBtnObj.SetActive(payType == GLEnum.ShopItemPayType.ETC);
            m_BuyBtnLockSpriteObj.SetActive(payType != GLEnum.ShopItemPayType.ETC && m_TerritoryData.IsShrine && item != null && !item.IsShrinePurchase);
        }
        else
            itemCount = m_ItemUsingData.ItemPayCount;
        // 버튼 보유 갯수
        bool isCash = (payType == GLEnum.ShopItemPayType.Cash);
        // A non-cash item with count 0 shows the free label; for example, a diamond item priced
        // 500 instead shows the icon and 500.
        bool isItemCountZero = (itemCount == 0);
        // Only ShopItemData can be unprocessed; cash data always counts as processed.
        bool isUnprocItem = (item != null ? m_TerritoryData.IsUnprocItem(item.ID) : false);
        m_BuyBtnFreeLabelObj.SetActive(!isCash && isItemCountZero);
        m_BuyBtnIconSpriteObj.SetActive(!isCash && !isItemCountZero);
        m_BuyBtnCountLabelObj.SetActive(!isCash && !isItemCountZero);
        m_BuyBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_PAY, itemCount);
        if (item != null)
        {
            // Cash items always end with exactly one of Buy or Use visible, chosen by
            // isUnprocItem, whatever the subscription state.
            if (item.PayType == GLEnum.ShopItemPayType.Cash)
            {
                // 구독
                if (item.DurationTime > 0 && m_ItemUsingData != null)
                {
                    // A subscription whose record has zero seconds left is drawn like a fresh
                    // purchase.
                    if (m_ItemUsingData.RemainingSeconds > 0)
                    {
                        m_UnderConstUIObj.SetActive(true);
                        UpdateProgressUI();
                        // Desc 구독라벨로 변경
                        proType = GLEnum.ButtonStringType.UsingSubscription;
                        m_DescLabelObj.SetActive(false);
                        // While subscribed, the buy button shows the extend text in place of the
                        // buy text.
                        m_BuyBtnLabelObj.SetActive(false);
                        m_DescInfoTitleLabelObj.SetActive(true);
                        m_DescInfoSubLabelObj.SetActive(true);
                        m_BuyBtnExtendLabelObj.SetActive(true);
                        m_DescInfoTitleLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.UseSubscriptionTitle), m_ShopItemData.Name);
                        m_DescInfoSubLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.UseSubscriptionMsg);
                    }
                }
                m_BuyBtnObj.SetActive(!isUnprocItem);
                m_UseBtnObj.SetActive(isUnprocItem);
            }
            else if (item.Category == GLEnum.ShopItemCategory.Period)
            {
                // 기간
                if (item.DurationTime > 0)
                {
                    // A period item with a record but no time left shows neither Buy nor Extend.
                    if (m_ItemUsingData != null && m_ItemUsingData.RemainingSeconds > 0)
                    {
                        m_UnderConstUIObj.SetActive(true);
                        m_ExtendBtnObj.SetActive(true);
                        UpdateProgressUI();
                        // Desc 버프라벨로 변경
                        proType = GLEnum.ButtonStringType.UsingBuff;
                        m_DescLabelObj.SetActive(false);
                        m_DescInfoTitleLabelObj.SetActive(true);
                        m_DescInfoSubLabelObj.SetActive(true);
                        m_DescInfoTitleLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.UseBuffTitle), m_ShopItemData.Name);
                        m_DescInfoSubLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.UseBuffSub);
                    }
                }
                // 개수
                else
                {
                    m_BuyBtnObj.SetActive(true);
                    m_DescHaveObj.SetActive(true);
                    // Without a usage record the held count shows 0.
                    m_DescHaveCountLabel.text = (m_ItemUsingData != null) ? m_ItemUsingData.ItemCount.ToString() : "0";
                    m_DescHaveIconSprite.spriteName = item.IconSprite;
                    // Applied after the sprite change so the icon keeps that sprite's proportions.
                    GL.Inst.FixedSpriteRatio(m_DescHaveIconSprite);
                }
            }
        }
        ShopItemCashData cashData = m_ShopItemData as ShopItemCashData;
        if (cashData != null)
        {
            // The double-diamond offer counts as available only when it is neither in use nor
            // hidden in the territory; its ribbon text is cleared otherwise.
            bool isDiaDouble = !(m_TerritoryData.IsItemUsing(GLEnum.ShopItemType.DiaDouble) || m_TerritoryData.IsHideItem(GLEnum.ShopItemType.DiaDouble));
            m_ProfileUI.UpdateRibbonUI(isDiaDouble ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DiaDouble) : string.Empty);
            IconTextUI dbonustextUI = m_DescBonusObj.GetComponent<IconTextUI>();
            IconTextUI vpointtextUI = m_DescVIPPointObj.GetComponent<IconTextUI>();
            // Both rows are cleared first, so a row with no new data ends up empty rather than
            // keeping old text.
            if(null != dbonustextUI )
                dbonustextUI.SetData(string.Empty);
            if(null != vpointtextUI )
                vpointtextUI.SetData(string.Empty);
            // 다이아더블
            if (isDiaDouble)
            {
                // The shown multiplier is the bonus rate minus one, never below 1. For example,
                // rate 3.0 gives 2.0 and 1200 diamonds show 2400; rate 1.5 gives 1.0 and shows
                // 1200. The cast to long truncates any fraction.
                float diaD = Mathf.Max(1.0f, DM.Inst.ManageData.BuyDiaBonusRate - 1.0f);
                if (dbonustextUI == null)
                {
                    // The IconTextUI is added once on first need and reused on later refreshes.
                    dbonustextUI = m_DescBonusObj.AddComponent<IconTextUI>();
                    dbonustextUI.m_DefSpace = 5f;
                }
                dbonustextUI.SetData(GLEnum.PopupIconType.Dia, GLEnum.ButtonStringType.Bonus,
                    GLEnum.PopupIconType.CashDia, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemCount), cashData.BonusItemCount),
                    GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DiaDoubleDescWithBonus, StringUtil.GetCountString((long)(cashData.ItemCount * diaD))));

            }
            // 보너스
            else if (cashData.BonusItemCount > 0)
            {
                if (dbonustextUI == null)
                {
                    dbonustextUI = m_DescBonusObj.AddComponent<IconTextUI>();
                    dbonustextUI.m_DefSpace = 5f;
                }
                dbonustextUI.SetData(GLEnum.PopupIconType.Dia, GLEnum.ButtonStringType.Bonus, GLEnum.PopupIconType.CashDia, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemCount), cashData.BonusItemCount));
            }
            // Vip보너스
            if (vpointtextUI == null)
            {
                vpointtextUI = m_DescVIPPointObj.AddComponent<IconTextUI>();
                vpointtextUI.m_DefSpace = 5f;
            }
            vpointtextUI.SetData(GLEnum.PopupIconType.VIP, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.VIPPoint), StringUtil.GetCountString((long)m_ShopItemData.VIPPoint)));
        }
        // 타이틀
        m_DescTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(proType);
    }

    /// <summary>
    /// Callers must make sure m_ItemUsingData is not null; both Update and SetUpdateUIData check
    /// this first.
    /// </summary>
    private void UpdateProgressUI()
    {
        m_ProgressBar.value = m_ItemUsingData.ProgressValue;
        m_ProgressTimeLabel.text = m_ItemUsingData.GetTaskRemainingTime();
    }

    // 연장하기
    private void OnExtendBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // The popup's fields are assigned after ShowPopup returns, so it has to take them after it
        // is shown.
        ShopItemExtensionPopup popup = GL.Inst.PopupMgr.ShowPopup<ShopItemExtensionPopup>();
        // Without m_ContentsUI the popup gets no owning shop popup, as in the buy path's null fallback.
        popup.m_ShopItemPopup = (m_ContentsUI != null) ? m_ContentsUI.m_ShopItemPopup : null;
        // The cast gives null for cash data, so the extension popup then gets no item.
        popup.m_ShopItemData = m_ShopItemData as ShopItemData;
        popup.m_UserInfoData = m_UserInfoData;
    }

    // 구매하기
    private void OnBuyBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // 구매 요청
        if (m_ContentsUI != null)
            m_ContentsUI.RequestBuyItem(m_ShopItemData);
        else
            BuyItemManager.Inst.RequestBuyItem(m_ShopItemData, m_TerritoryData, null);
    }

    // 사용하기
    private void OnUseBtnClick()
    {
        // The Use button sends the same purchase request as Buy; it appears only for cash items
        // that are unprocessed in the territory.
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // 구매 요청
        if (m_ContentsUI != null)
            m_ContentsUI.RequestBuyItem(m_ShopItemData);
        else
            BuyItemManager.Inst.RequestBuyItem(m_ShopItemData, m_TerritoryData, null);
    }
}
