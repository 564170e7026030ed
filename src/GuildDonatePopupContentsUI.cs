/*
 * Drives a guild donation popup in which the player picks one resource and an amount and sends it
 * as a guild donation. Start finds the scene nodes, wires the buttons and fills the fixed labels.
 * It then clones one inactive row template per donatable resource and attaches a nested
 * DonateItemInputUI to each clone. Every row change comes back through CountChangedCallBack, which
 * refreshes the shared limit, diamond, contribution and button labels. A positive amount in one
 * row zeroes all the other rows. The donate button runs one or two confirm popups and then a
 * network request; on success the rows are destroyed and rebuilt from the template.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildDonatePopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Cap passed to StringUtil.GetCountString when the donate button shows the chosen item count.
    /// </summary>
    private const long MAX_BUTTON_COUNT = 99999;
    /// <summary>
    /// Cap passed when the daily-limit and diamond-limit labels are formatted.
    /// </summary>
    private const long MAX_DAILYDONATION_COUNT = 9999999;
    /// <summary>
    /// Cap passed when amounts are formatted into the confirm-popup messages.
    /// </summary>
    private const long MAX_CONFIRM_COUNT = 999999999;

    public GuildDonatePopup m_GuildDonatePopup = null;
    public UIPanel m_GuildDonatePopupPanel = null;

    public UserInfoData m_UserInfoData = null;
    public TerritoryData m_TerritoryData = null;
    public GuildData m_GuildData = null;
    public GuildData.GuildCodeData m_GuildCodeData = null;
    public GuildData.MyGuildData m_MyGuildData = null;

    private GameObject m_AnchorMObj = null;

    private GameObject m_TitleUIObj = null;
    private GameObject m_TitleLabelObj = null;

    private GameObject m_PopupUIObj = null;
    private GameObject m_CloseBtnObj = null;

    private GameObject m_TipUIObj = null;
    private GameObject m_TipLabelObj = null;

    private GameObject m_ContentsUIObj = null;

    private GameObject m_DonateLimitUIObj = null;
    private GameObject m_DonateLimitTitleLabelObj = null;
    private GameObject m_DonateLimitCountLabelObj = null;
    private GameObject m_DonateDiaLimitTitleLabelObj = null;
    private GameObject m_DonateDiaLimitCountLabelObj = null;
    private GameObject m_DonateConTitleLabelObj = null;
    private GameObject m_DonateConCountLabelObj = null;
    
    private GameObject m_DonateBtnObj = null;
    private GameObject m_DonateBtnIconSpriteObj = null;
    private GameObject m_DonateBtnCountLabelObj = null;
    private GameObject m_DonateBtnLabelObj = null;

    private GameObject m_PropertiesUIObj = null;

    private GameObject m_PropTitleResLabelObj = null;
    private GameObject m_PropTitleInputLabelObj = null;
    private GameObject m_PropTitleDonateLabelObj = null;

    private GameObject m_PropertiesPanelObj = null;
    private GameObject m_DonateItemUISrcObj = null;
    private GameObject m_DonateItemBGSpriteObj = null;

    private UILabel m_TitleLabel = null;
    private UILabel m_TipLabel = null;

    private UILabel m_DonateLimitTitleLabel = null;
    private UILabel m_DonateLimitCountLabel = null;
    private UILabel m_DonateDiaLimitTitleLabel = null;
    private UILabel m_DonateDiaLimitCountLabel = null;
    private UILabel m_DonateConTitleLabel = null;
    private UILabel m_DonateConCountLabel = null;
    
    private UISprite m_DonateBtnIconSprite = null;
    private UILabel m_DonateBtnCountLabel = null;
    private UILabel m_DonateBtnLabel = null;

    private UIPanel m_PropertiesPanel = null;
    private UIScrollView m_PropertiesDraggablePanel = null;
    private BoxCollider m_DonateItemBGBoxCollider = null;

    /// <summary>
    /// Resources sent with the request. It is filled in DonationConfirmCallBack and kept as a field
    /// so the second, diamond-only confirm can send the same list.
    /// </summary>
    private List<GuildData.GuildResourceData> m_DonateResourceList = null;
    private List<DonateItemInputUI> m_DonateItemInputUIList = null;
    private List<GuildData.GuildCodeData.GuildDonationRes> m_GuildDonationResList = null;
    /// <summary>
    /// Row count fixed in Start. SetDonateItemList builds exactly this many rows, and the init
    /// counter in CountChangedCallBack is compared against it.
    /// </summary>
    private int m_GuildDonationResListCount = 0;

    /// <summary>
    /// Daily donation units still left when SetUIData ran. After the first init it is used once as
    /// the default gold amount.
    /// </summary>
    private long m_MaxDonatableGold = 0;

    /// <summary>
    /// Becomes true after the default gold amount has been applied. ResetUI does not clear it, so a
    /// rebuild after a donation leaves every row at zero.
    /// </summary>
    private bool m_InitFirstValue = false;
    /// <summary>
    /// Counts callbacks from rows while m_InitFirstValue is false. The default gold amount waits
    /// until this equals the row count.
    /// </summary>
    private int m_DonateInitCompleteCount = 0;

    /// <summary>
    /// The fields must be assigned before Start runs, because the donation list is read from
    /// m_GuildCodeData first and the other data objects are used by the later steps. The calls are
    /// ordered because SetUIData and SetDonateItemList use the components that FindGameObjects
    /// caches.
    /// </summary>
    private void Start ( )
    {
        m_DonateResourceList = new List<GuildData.GuildResourceData>();
        m_DonateItemInputUIList = new List<DonateItemInputUI>();

        m_GuildDonationResList = m_GuildCodeData.GetGuildDonationResList();
        m_GuildDonationResListCount = m_GuildDonationResList.Count;

        m_InitFirstValue = false;
        m_DonateInitCompleteCount = 0;

        FindGameObjects();
        InitScripts();
        SetUIData();
        SetDonateItemList();
    }

    /// <summary>
    /// Caches the popup's nodes by fixed hierarchy paths. If any path is missing, .gameObject is
    /// read on null and Start stops at that point.
    /// </summary>
    private void FindGameObjects ( )
    {
        m_AnchorMObj = this.transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
        m_TitleUIObj = m_AnchorMObj.transform.Find("TitleUI").gameObject;
        m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

        m_PopupUIObj = m_AnchorMObj.transform.Find("PopupUI").gameObject;
        m_CloseBtnObj = m_PopupUIObj.transform.Find("CloseBtn").gameObject;

        m_TipLabelObj = m_PopupUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;

        m_ContentsUIObj = m_PopupUIObj.transform.Find("ContentsUI").gameObject;

        m_DonateLimitUIObj = m_ContentsUIObj.transform.Find("DonateLimitUI").gameObject;
        m_DonateLimitTitleLabelObj = m_DonateLimitUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_DonateLimitCountLabelObj = m_DonateLimitUIObj.transform.Find("LabelOffset/CountLabel").gameObject;
        m_DonateDiaLimitTitleLabelObj = m_DonateLimitUIObj.transform.Find("LabelOffset/DiaTitleLabel").gameObject;
        m_DonateDiaLimitCountLabelObj = m_DonateLimitUIObj.transform.Find("LabelOffset/DiaCountLabel").gameObject;
        m_DonateConTitleLabelObj = m_DonateLimitUIObj.transform.Find("LabelOffset/ConTitleLabel").gameObject;
        m_DonateConCountLabelObj = m_DonateLimitUIObj.transform.Find("LabelOffset/ConCountLabel").gameObject;

        m_DonateBtnObj = m_ContentsUIObj.transform.Find("DonateBtn").gameObject;
        m_DonateBtnIconSpriteObj = m_DonateBtnObj.transform.Find("IconSprite").gameObject;
        m_DonateBtnCountLabelObj = m_DonateBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;
        m_DonateBtnLabelObj = m_DonateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_PropertiesUIObj = m_ContentsUIObj.transform.Find("PropertiesUI").gameObject;

        m_PropTitleResLabelObj = m_PropertiesUIObj.transform.Find("TitleUI/Offset/ResLabel").gameObject;
        m_PropTitleInputLabelObj = m_PropertiesUIObj.transform.Find("TitleUI/Offset/InputLabel").gameObject;
        m_PropTitleDonateLabelObj = m_PropertiesUIObj.transform.Find("TitleUI/Offset/DonateLabel").gameObject;

        m_PropertiesPanelObj = m_ContentsUIObj.transform.Find("PropertiesUI/PropertiesPanel").gameObject;
        m_DonateItemUISrcObj = m_PropertiesPanelObj.transform.Find("Anchor_L/Offset/DonateItemUI").gameObject;
        m_DonateItemBGSpriteObj = m_DonateItemUISrcObj.transform.Find("BGSprite").gameObject;

        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();

        m_DonateLimitTitleLabel = m_DonateLimitTitleLabelObj.GetComponent<UILabel>();
        m_DonateLimitCountLabel = m_DonateLimitCountLabelObj.GetComponent<UILabel>();
        m_DonateDiaLimitTitleLabel = m_DonateDiaLimitTitleLabelObj.GetComponent<UILabel>();
        m_DonateDiaLimitCountLabel = m_DonateDiaLimitCountLabelObj.GetComponent<UILabel>();
        m_DonateConTitleLabel = m_DonateConTitleLabelObj.GetComponent<UILabel>();
        m_DonateConCountLabel = m_DonateConCountLabelObj.GetComponent<UILabel>();
        
        m_DonateBtnIconSprite = m_DonateBtnIconSpriteObj.GetComponent<UISprite>();
        m_DonateBtnCountLabel = m_DonateBtnCountLabelObj.GetComponent<UILabel>();
        m_DonateBtnLabel = m_DonateBtnLabelObj.GetComponent<UILabel>();
        
        m_PropertiesPanel = m_PropertiesPanelObj.GetComponent<UIPanel>();
        m_PropertiesDraggablePanel = m_PropertiesPanelObj.GetComponent<UIScrollView>();
        m_DonateItemBGBoxCollider = m_DonateItemBGSpriteObj.GetComponent<BoxCollider>();

        // Draws the scrollable list one depth above the popup panel so the rows render on top of
        // it.
        m_PropertiesPanel.depth = m_GuildDonatePopupPanel.depth + 1;

        // Hides the row template. Only its clones are shown, and the inactive template is what
        // ResetUI keeps.
        m_DonateItemUISrcObj.SetActive(false);
    }

    private void InitScripts ( )
    {
        GL.Inst.InstallButtonMsg(m_CloseBtnObj, this.gameObject, "OnCloseClick");
        GL.Inst.InstallButtonMsg(m_DonateBtnObj, this.gameObject, "OnDonationBtnClick");
    }

    private void SetUIData ( )
    {
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildDonatePopup);
        m_TipLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildDonatePopup, 0);

        m_DonateLimitTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDonateDailyLimit);
        m_DonateDiaLimitTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDonateDiaLimit);
        m_DonateConTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDonateGetCon);
        m_DonateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDonateButton);

        // Each column header gets a shared icon-plus-text widget. SetIconTextUI reuses that widget
        // when SetUIData runs again.
        SetIconTextUI(m_PropTitleResLabelObj, GLEnum.PopupIconType.TradeGold, GLEnum.ButtonStringType.GuildDonateCurResource);
        SetIconTextUI(m_PropTitleInputLabelObj, GLEnum.PopupIconType.FamilyAction, GLEnum.ButtonStringType.GuildDonateInput);
        SetIconTextUI(m_PropTitleDonateLabelObj, GLEnum.PopupIconType.Donate, GLEnum.ButtonStringType.GuildDonateResource);

        // Example: a daily maximum of 1000 with 200 already donated leaves 800.
        m_MaxDonatableGold = m_MyGuildData.DailyDonationMaxCount - m_MyGuildData.DailyDonationCount;
        
        UpdateDonateResourceUI(m_MyGuildData.DailyDonationCount);
        // Before any row is chosen, the diamond label shows the full AvailableDonateDia and the
        // contribution label is computed for the None type with a count of 0.
        UpdateLimitDiaResourceUI(0);
        UpdateContribution(GLEnum.GuildResourceType.None, 0);
    }

    /// <summary>
    /// Applies the first gold row found. Setting the count and calling ApplyReducingCount clamps it
    /// to the row's m_CountMax and fires the row callback, which zeroes the other rows. Example:
    /// 800 units remain and the gold rate is 2, so m_CountMax is 400 and the default of 800 becomes
    /// 400. If there is no gold row, nothing changes.
    /// </summary>
    private void SetDonateDefaultUIData ( )
    {
        foreach ( var inputUI in m_DonateItemInputUIList ) {
            if ( inputUI.m_DonateItemType == GLEnum.GuildResourceType.Gold ) {
                inputUI.m_Count = m_MaxDonatableGold;

                inputUI.ApplyReducingCount();
                inputUI.UpdateUIData();
                UpdateDonateResourceButtonUI(inputUI);
                break;
            }
        }
    }

    /// <summary>
    /// Resets every row to zero. Each ApplyReducingCount fires that row's callback, so the shared
    /// labels end up in their zero-count state.
    /// </summary>
    public void UpdateUIData ( )
    {
        foreach ( var inputUI in m_DonateItemInputUIList ) {
            inputUI.m_Count = 0;

            inputUI.ApplyReducingCount();
            inputUI.UpdateUIData();
        }
    }

    /// <summary>
    /// totalCount is in donation units, that is the row count times its rate. Example: maximum
    /// 1000, done 200, total 300 gives 500.
    /// </summary>
    private void UpdateDonateResourceUI ( long totalCount )
    {
        var remainCount = m_MyGuildData.DailyDonationMaxCount - m_MyGuildData.DailyDonationCount - totalCount;
        m_DonateLimitCountLabel.text = StringUtil.GetCountString(MAX_DAILYDONATION_COUNT, remainCount);
    }

    private void UpdateLimitDiaResourceUI ( long donateDia )
    {
        // Only diamond rows pass a non-zero amount. Other resources show the full
        // AvailableDonateDia.
        m_DonateDiaLimitCountLabel.text = StringUtil.GetCountString(MAX_DAILYDONATION_COUNT, (m_UserInfoData.AvailableDonateDia - donateDia));
    }

    private void UpdateDonateResourceButtonUI ( DonateItemInputUI resInputUI )
    {
        UpdateDonateButtonUI(resInputUI.m_DonateItemType, resInputUI.m_Count);
        UpdateContribution(resInputUI.m_DonateItemType, resInputUI.m_Count);
    }

    private void UpdateDonateButtonUI(GLEnum.GuildResourceType resType, long count)
    {
        // With a count of zero the button shows the None icon instead of the resource icon.
        m_DonateBtnIconSprite.spriteName = SNConst.GetGuildResourceIconSpriteName(count == 0 ? GLEnum.GuildResourceType.None : resType);
        GL.Inst.FixedSpriteRatio(m_DonateBtnIconSprite);
        m_DonateBtnCountLabel.text = StringUtil.GetCountString(MAX_BUTTON_COUNT, count);
    }

    private void UpdateContribution ( GLEnum.GuildResourceType resType, long count )
    {
        // Multiplying by 10 and flooring in the next line keeps only one decimal place without
        // rounding up.
        double baseContribution = DM.Inst.GuildCodeData.GetGuildDonateContribution(resType, count)*10f; //10배수
        // Example: 12.37 becomes 123.7, floors to 123, and scales back to 12.3.
        double floorContribution = System.Math.Floor(baseContribution)*0.1f;
        // The format adds group separators and shows at most one decimal, so 1234.5 becomes
        // "1,234.5" and 12.0 becomes "12".
        m_DonateConCountLabel.text = string.Format("{0:#,0.#}", floorContribution);
    }

    private void OnDonationBtnClick ( )
    {
        long needDia = 0;
        SpriteMessageData spMsgData = null;
        GLEnum.GuildResourceType resName = GLEnum.GuildResourceType.None;

        // Adds up the item counts of all rows. The icon and type come from the last row with a
        // positive count; since a positive row zeroes the others, this is normally the only
        // positive row.
        foreach ( var inputUI in m_DonateItemInputUIList ) {
            needDia += inputUI.m_Count;
            if ( inputUI.m_Count > 0 ) {
                spMsgData = new SpriteMessageData(SNConst.GetGuildResourceIconSpriteName(inputUI.m_DonateItemType), 0.5f, string.Empty);
                resName = inputUI.m_DonateItemType;
            }
        }

        // Nothing is chosen, so an alert is shown and no confirm popup opens.
        if ( needDia == 0 ) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDonateTitle, GLEnum.MessageStringType.GuildDonateInputResource);
            return;
        }

        if ( spMsgData != null ) {
            var str = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildDonateWithResConfirm), StringUtil.GuildResourceGetCountString(resName, MAX_CONFIRM_COUNT, needDia));
            GL.Inst.ShowResourceReqConfirmPopup(GLEnum.MessageStringType.GuildDonateTitle, str, spMsgData, new System.Action<bool>(DonationConfirmCallBack));
        } else {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildDonateTitle, GLEnum.MessageStringType.GuildDonateConfirm, new System.Action<bool>(DonationConfirmCallBack));
        }
    }

    /// <summary>
    /// First confirmation. It rebuilds the request list from the rows with a positive count.
    /// </summary>
    private void DonationConfirmCallBack ( bool isOK )
    {
        if ( isOK == false ) {
            return;
        }

        m_DonateResourceList.Clear();

        bool isDia = false;
        long diaCount = 0;

        foreach ( var val in m_DonateItemInputUIList ) {
            if ( val.m_Count > 0 ) {
                if ( val.m_DonateItemType == GLEnum.GuildResourceType.Diamond ) {
                    isDia = true;
                    diaCount = val.m_Count;
                }
                m_DonateResourceList.Add(new GuildData.GuildResourceData(val.m_DonateItemType, val.m_Count));
            }
        }

        // Diamond donations need a second confirmation that states the diamond amount. Other
        // resources are sent at once, with a loading popup shown first.
        if ( isDia ) {
            SpriteMessageData spMsgData = new SpriteMessageData(SNConst.GetGuildResourceIconSpriteName(GLEnum.GuildResourceType.Diamond), 0.5f, string.Empty);
            string str = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildDonateWithDiaConfirm), StringUtil.GuildResourceGetCountString(GLEnum.GuildResourceType.Diamond, MAX_CONFIRM_COUNT, diaCount));
            GL.Inst.ShowResourceReqConfirmPopup(GLEnum.MessageStringType.GuildDonateTitle, str, spMsgData, new System.Action<bool>(DonationWithDiaConfirmCallBack));
        } else {
            GL.Inst.ShowLoadingPopup();

            GL.Inst.HttpNetMgr.GuildResourceDonation(m_DonateResourceList, new System.Action<CommonCBData>(GuildResourceDonationCallBack));
        }
    }

    /// <summary>
    /// Second confirmation for diamond donations. It sends the list built by
    /// DonationConfirmCallBack unchanged.
    /// </summary>
    private void DonationWithDiaConfirmCallBack ( bool isOK )
    {
        if ( isOK == false ) {
            return;
        }

        GL.Inst.ShowLoadingPopup();

        GL.Inst.HttpNetMgr.GuildResourceDonation(m_DonateResourceList, new System.Action<CommonCBData>(GuildResourceDonationCallBack));
    }

    private void GuildResourceDonationCallBack ( CommonCBData cbData )
    {
        // If the common check rejects the response, this method returns before HideLoadingPopup
        // and does not read any result code.
        if ( GL.Inst.CheckNTCommonCBData(cbData) == false ) {
            return;
        }
        GL.Inst.HideLoadingPopup();

        // The result code is read straight from the cast. A response of another type would make
        // result null, and reading DonationResCode would throw.
        var result = cbData as GuildResourceDonationCBData;

        // Code 0 rebuilds the popup once the alert is closed. Codes 1 to 3 close the whole popup
        // after their alert. Any other code shows the generic alert and leaves the popup as it is.
        switch ( result.DonationResCode ) {
            case 0:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDonateTitle, GLEnum.MessageStringType.GuildDonateSuccess, new System.Action<bool>(ResetUI));
                break;
            case 1:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDonateTitle, GLEnum.MessageStringType.InvalidTargetMessage, new System.Action<bool>(ClosePopup));
                break;
            case 2:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDonateTitle, GLEnum.MessageStringType.GuildCantDonateDayOver, new System.Action<bool>(ClosePopup));
                break;
            case 3:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDonateTitle, GLEnum.MessageStringType.GuildCantDonateResource, new System.Action<bool>(ClosePopup));
                break;
            default:
                GL.Inst.ShowNoResCodeAlertPopup();
                break;
        }
    }

    /// <summary>
    /// Runs when the success alert is dismissed. SetUIData rereads m_MyGuildData for the limit
    /// labels and m_MaxDonatableGold, and then the rows are rebuilt so each one rereads owned
    /// amounts and caps.
    /// </summary>
    private void ResetUI(bool isOK)
    {
        m_DonateResourceList.Clear();
        SetUIData();

        m_DonateItemInputUIList.Clear();
        // This destroys the rows under the template's parent. The template is inactive, so
        // GL.DestroyChildren keeps it; it is instantiated again just below.
        GL.Inst.DestroyChildren(m_DonateItemUISrcObj.transform.parent.transform);

        // The counter is reset to zero, but m_InitFirstValue stays true, so the rebuilt rows start
        // at zero with no default gold amount.
        m_DonateInitCompleteCount = 0;
        SetDonateItemList();
    }

    /// <summary>
    /// Creates one row per donation entry. Each clone is kept inactive while it is configured, so
    /// its fields are set before its Start runs when it is activated.
    /// </summary>
    private void SetDonateItemList()
    {
        GameObject obj = null;
        Vector3 vPos = Vector3.zero;
        DonateItemInputUI inputUI = null;

        // One row's height, taken from the template's background scale times its collider height.
        float scaleY = m_DonateItemBGSpriteObj.transform.localScale.y * m_DonateItemBGBoxCollider.size.y;
        // Remaining daily allowance in donation units. Integer division by each entry's
        // DonationCount turns it into an item count.
        int dailyRemain = m_MyGuildData.DailyDonationMaxCount - m_MyGuildData.DailyDonationCount;
        for (int i = 0; i < m_GuildDonationResListCount; i++)
        {
            obj = GameObject.Instantiate(m_DonateItemUISrcObj);
            obj.transform.parent = m_DonateItemUISrcObj.transform.parent;
            obj.transform.localScale = Vector2.one;
            obj.SetActive(false);

            vPos = m_DonateItemUISrcObj.transform.localPosition;
            // Example: with a row height of 80, row i = 2 is placed 160 below the template.
            vPos.y -= scaleY * i;
            obj.transform.localPosition = vPos;

            inputUI = obj.AddComponent<DonateItemInputUI>();
            inputUI.m_UserInfoData = m_UserInfoData;
            inputUI.m_GuildData = m_GuildData;
            inputUI.m_DonateItemType = m_GuildDonationResList[i].ResourceType;
            inputUI.m_ResourceCount = GetResourctTypeCount(m_GuildDonationResList[i].ResourceType);
            if (m_GuildDonationResList[i].ResourceType == GLEnum.GuildResourceType.Diamond)
            {
                // Example: 800 units remain at a rate of 3, so 800 / 3 = 266, and the player owns
                // 500. The line below then lowers this further to AvailableDonateDia if that is
                // smaller.
                long diaCountMax = System.Math.Min(dailyRemain / m_GuildDonationResList[i].DonationCount, GetResourctTypeCount(m_GuildDonationResList[i].ResourceType));
                //다이아는 기부 한도가 추가금액만큼있음
                inputUI.m_CountMax = System.Math.Min(m_UserInfoData.AvailableDonateDia, diaCountMax);
            }
            else
            {
                // Non-diamond cap: the smaller of the remaining allowance in items and the owned
                // amount. A cap of 0 makes the row show its lack button.
                inputUI.m_CountMax = System.Math.Min(dailyRemain / m_GuildDonationResList[i].DonationCount, GetResourctTypeCount(m_GuildDonationResList[i].ResourceType));
            }
            inputUI.m_Rate = m_GuildDonationResList[i].DonationCount;
            inputUI.m_CountChangedCallBack = new System.Action<DonateItemInputUI>(CountChangedCallBack);

            m_DonateItemInputUIList.Add(inputUI);

            obj.SetActive(true);
        }

        // Resets the scroll view after all rows are added, so it starts at the top of the new
        // content.
        m_PropertiesDraggablePanel.ResetPosition();
    }

    /// <summary>
    /// Handles a count change from any row. Its first steps refresh the shared labels, and while
    /// m_InitFirstValue is false it also counts callbacks toward the one-time default.
    /// </summary>
    private void CountChangedCallBack ( DonateItemInputUI resInputUI )
    {
        // Example: 40 items at a rate of 3 use 120 units of the daily allowance.
        long totalDonationCount = resInputUI.m_Count*resInputUI.m_Rate;
        UpdateDonateResourceUI(totalDonationCount);
        UpdateDonateResourceButtonUI(resInputUI);
        UpdateLimitDiaResourceUI(resInputUI.m_DonateItemType == GLEnum.GuildResourceType.Diamond ? resInputUI.m_Count : 0);

        if ( m_InitFirstValue == false ) {
            m_DonateInitCompleteCount++;
            // Applying the default fires this callback again before m_InitFirstValue is set. The
            // counter then goes past the row count, so this branch cannot run a second time.
            if ( m_DonateInitCompleteCount == m_GuildDonationResListCount ) {
                SetDonateDefaultUIData();
                m_InitFirstValue = true;
            }
        }

        // A zero amount leaves the other rows untouched, so zeroing one row does not clear the
        // others.
        if ( totalDonationCount <= 0 ) {
            return;
        }

        // Only one resource is donated at a time, so every other row is collected here and reset
        // to zero.
        List<DonateItemInputUI> inputUIList = new List<DonateItemInputUI>();
        foreach ( var inputUI in m_DonateItemInputUIList ) {
            if (inputUI != resInputUI) {
                inputUIList.Add(inputUI);
            }
        }

        // Each zeroed row fires this callback with a total of 0. That writes zero-state values
        // into the shared labels, which is why the three updates below are repeated for the row
        // that changed.
        foreach ( var inputUI in inputUIList ) {
            inputUI.m_Count = 0;
            inputUI.ApplyReducingCount();
            inputUI.UpdateUIData();
        }

        UpdateDonateResourceUI(totalDonationCount);
        UpdateDonateResourceButtonUI(resInputUI);
        UpdateLimitDiaResourceUI(resInputUI.m_DonateItemType == GLEnum.GuildResourceType.Diamond ? resInputUI.m_Count : 0);
    }

    /// <summary>
    /// Owned amount of a resource type. Gold comes from the territory data and the other resources
    /// from the user info. Any other type returns 0, which gives that row a cap of 0.
    /// </summary>
    private long GetResourctTypeCount(GLEnum.GuildResourceType resType)
    {
        switch (resType) {
            case GLEnum.GuildResourceType.Gold:
                return (long)m_TerritoryData.GoldCount; //Alliance 아님!!
            case GLEnum.GuildResourceType.Diamond:
                return m_UserInfoData.DiamondCount;
            case GLEnum.GuildResourceType.Water:
                return m_UserInfoData.WaterCount;
            case GLEnum.GuildResourceType.Fire:
                return m_UserInfoData.FireCount;
            case GLEnum.GuildResourceType.Light:
                return m_UserInfoData.LightCount;
            case GLEnum.GuildResourceType.Wind:
                return m_UserInfoData.WindCount;
            case GLEnum.GuildResourceType.Earth:
                return m_UserInfoData.EarthCount;
        }

        return 0;
    }

    private void OnCloseClick ( )
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        ClosePopup();
    }

    /// <summary>
    /// Adapter with the bool parameter that alert callbacks need. The flag is ignored.
    /// </summary>
    private void ClosePopup ( bool isOK )
    {
        ClosePopup();
    }

    private void ClosePopup ( )
    {
        m_GuildDonatePopup.ClosePopup();
    }

    /// <summary>
    /// Finds the child named CommonIconTextUI under the header, or loads one and gives it that name
    /// so later calls reuse it.
    /// </summary>
    private void SetIconTextUI ( GameObject parentObj, GLEnum.PopupIconType iconType, GLEnum.ButtonStringType textStringType )
    {
        GameObject iconTextObj = null;
        Transform iconTextTrans = parentObj.transform.Find("CommonIconTextUI");
        if ( iconTextTrans == null ) {
            iconTextObj = GL.Inst.LoadCommonIconTextUI(parentObj);
            iconTextObj.name = "CommonIconTextUI";
        } else {
            iconTextObj = iconTextTrans.gameObject;
        }

        // The widget is inactive while its fields are written and is reactivated at the end. A new
        // component gets its fields before activation; an existing one is refreshed through
        // UpdateUIData.
        iconTextObj.SetActive(false);

        PopupCommonIconTextUI iconTextUI = iconTextObj.GetComponent<PopupCommonIconTextUI>();
        if ( iconTextUI == null ) {
            iconTextUI = iconTextObj.AddComponent<PopupCommonIconTextUI>();
            iconTextUI.m_Align = PopupCommonIconTextUI.Align.Center;
            iconTextUI.m_IconName = SNConst.GetPopupIconSpriteName(iconType);
            iconTextUI.m_Text = GL.Inst.LocalStringMgr.GetButtonString(textStringType);
            iconTextUI.m_TextScale = 1.2f;
        } else {
            iconTextUI.m_IconName = SNConst.GetPopupIconSpriteName(iconType);
            iconTextUI.m_Text = GL.Inst.LocalStringMgr.GetButtonString(textStringType);
            iconTextUI.UpdateUIData();
        }

        iconTextObj.SetActive(true);
    }

    /// <summary>
    /// One row of the list. It keeps a chosen item count within 0 and m_CountMax using a slider and
    /// a numeric input. It shows the owned amount minus the chosen count and reports changes
    /// through m_CountChangedCallBack.
    /// </summary>
    private class DonateItemInputUI : MonoBehaviour
    {
        private const long COUNT_MAX_DIA = 9999;
        private const long COUNT_MAX_RES = 99999999;
        private const int COUNT_MIN = 0;

        public UserInfoData m_UserInfoData = null;
        public GuildData m_GuildData = null;

        public GLEnum.GuildResourceType m_DonateItemType = GLEnum.GuildResourceType.None;

        /// <summary>
        /// Donation units per item. The owner multiplies m_Count by it to check against the daily
        /// limit.
        /// </summary>
        public int m_Rate = 0;
        public long m_ResourceCount = 0;
        /// <summary>
        /// Upper bound for m_Count, set by the owner before the row is activated. A value of 0 or
        /// less turns the row into its lack state.
        /// </summary>
        public long m_CountMax = 0;
        public long m_Count = 0;

        public System.Action<DonateItemInputUI> m_CountChangedCallBack = null;

        private GameObject m_IconSpriteObj = null;

        private GameObject m_IconTextUIObj = null;
        private GameObject m_CountSliderObj = null;
        private GameObject m_CountSliderThumbObj = null;
        private GameObject m_CountInputObj = null;

        private GameObject m_LackBtnObj = null;
        private GameObject m_LackBtnLabelObj = null;

        private IconTextUI m_IconTextUI = null;

        private UISlider m_CountSlider = null;
        private UIInput m_CountInput = null;
        private UILabel m_LackBtnLabel = null;

        private UISprite m_IconSprite = null;
        private BoxCollider m_CountSliderBoxCollider = null;
        private BoxCollider m_CountSliderThumbBoxCollider = null;

        private void Start ( )
        {
            FindGameObjects();
            InitScripts();
            SetUIData();
        }

        private void FindGameObjects ( )
        {
            m_IconSpriteObj = transform.Find("IconSprite").gameObject;

            m_IconTextUIObj = transform.Find("IconTextUI").gameObject;
            m_CountSliderObj = transform.Find("CountSlider").gameObject;
            m_CountSliderThumbObj = m_CountSliderObj.transform.Find("Thumb").gameObject;
            m_CountInputObj = transform.Find("CountInput").gameObject;

            m_IconTextUI = m_IconTextUIObj.AddComponent<IconTextUI>();
            m_IconTextUI.m_DefSize = new Vector2(1.2f, 1.2f);
            m_IconTextUI.m_IconDefSize = new Vector2(1f, 1f);

            m_LackBtnObj = transform.Find("LackButton").gameObject;
            m_LackBtnLabelObj = m_LackBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

            m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
            m_CountSlider = m_CountSliderObj.GetComponent<UISlider>();
            m_CountInput = m_CountInputObj.GetComponent<UIInput>();
            m_LackBtnLabel = m_LackBtnLabelObj.GetComponent<UILabel>();
            m_CountSliderBoxCollider = m_CountSliderObj.GetComponent<BoxCollider>();
            m_CountSliderThumbBoxCollider = m_CountSliderThumbObj.GetComponent<BoxCollider>();

            m_LackBtnObj.SetActive(false);
        }

        /// <summary>
        /// The input's onChange and onSubmit both go to OnInputSubmit, which clamps the value but
        /// does not notify the owner. Only OnCountInput and OnSliderValueChange call
        /// m_CountChangedCallBack.
        /// </summary>
        private void InitScripts ( )
        {
            m_LackBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDonateLackButton);

            GL.Inst.InstallInputMsg(m_CountInputObj, this.gameObject, "OnCountInput");
            m_CountSlider.onChange = GL.Inst.GetEventDelegateList(this, "OnSliderValueChange");
            m_CountInput.onSubmit = GL.Inst.GetEventDelegateList(this, "OnInputSubmit");
            m_CountInput.onChange = GL.Inst.GetEventDelegateList(this, "OnInputSubmit");
        }

        private void SetUIData ( )
        {
            // The slider holds the fraction count/max, for example 50/200 = 0.25. A cap of zero or
            // less is shown as 0 instead of being divided.
            m_CountSlider.value = m_CountMax <= 0 ? 0 : (float)((double)m_Count / (double)m_CountMax);
            m_CountInput.keyboardType = UIInput.KeyboardType.NumberPad;
            m_CountInput.value = m_Count.ToString();
            m_CountInput.defaultText = string.Empty;

            m_IconSprite.spriteName = SNConst.GetGuildResourceIconSpriteName(m_DonateItemType);
            GL.Inst.FixedSpriteRatio(m_IconSprite);

            SetIconTextUI();

            UpdateUIData();
        }

        /// <summary>
        /// A row with a positive cap is interactive. Otherwise its slider colliders are disabled,
        /// the input is hidden and the lack button is shown.
        /// </summary>
        public void UpdateUIData ( )
        {
            bool isCountLimitOver = m_CountMax > 0;

            m_CountSliderBoxCollider.enabled = isCountLimitOver;
            m_CountSliderThumbBoxCollider.enabled = isCountLimitOver;

            m_CountInputObj.SetActive(isCountLimitOver == true);
            m_LackBtnObj.SetActive(isCountLimitOver == false);
        }

        /// <summary>
        /// Sends m_Count through the text path so it is clamped, the slider and input are synced,
        /// and the owner callback runs. A negative count is first raised to 0.
        /// </summary>
        public void ApplyReducingCount ( )
        {
            OnCountInput(System.Math.Max(COUNT_MIN, m_Count).ToString());
        }

        public void SetSliderValueMax ( )
        {
            m_CountSlider.value = 1.0f;
        }

        private void SetIconTextUI ( )
        {
            // Shows what would be left after the donation, for example 500 owned minus 120 chosen
            // shows 380.
            long curCount = m_ResourceCount - m_Count;

            string strCount = string.Empty;

            strCount = StringUtil.GetCountString(COUNT_MAX_RES, curCount);

            m_IconTextUI.SetData(new object[] { strCount });
        }
        
        /// <summary>
        /// Text that does not parse becomes clampMin, and the result is then clamped. Examples:
        /// "abc" gives 0, and "5000" with a max of 400 gives 400 with the slider at 1.
        /// </summary>
        private void SetResCount(string countValue, long clampMin, long clampMax)
        {
            long count = 0;
            if (!long.TryParse(countValue, out count))
            {
                count = clampMin;
            }
            count = System.Math.Max(clampMin, count);
            count = System.Math.Min(clampMax, count);

            m_CountSlider.value = clampMax <= 0 ? 0 : (float)count / (float)clampMax;
            m_Count = count;
            m_CountInput.value = m_Count.ToString();
            m_CountInput.defaultText = string.Empty;

            // Empty text still stores clampMin in m_Count, but the field is left blank and
            // clampMin is shown as the placeholder.
            if (string.IsNullOrEmpty(countValue))
            {
                m_CountInput.value = string.Empty;
                m_CountInput.defaultText = clampMin.ToString();
            }

            SetIconTextUI();
        }

        /// <summary>
        /// Plays the button sound and opens the guild manager popup at its donate-info action.
        /// </summary>
        private void OnEmptyBtnClick ( )
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

            GuildManagerPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildManagerPopup>();
            popup.m_GuildActionType = GLEnum.GuildActionType.DonateInfo;
        }

        private void OnSliderValueChange ( )
        {
            float value = m_CountSlider.value;
            // Rounds the slider fraction back to a count, for example 0.333 × 400 = 133.2 gives
            // 133. Math.Round rounds exact halves to the even number.
            m_Count = System.Math.Max(COUNT_MIN, (long)System.Math.Round((double)value * (double)m_CountMax));
            m_CountInput.value = m_Count.ToString();
            m_CountInput.defaultText = string.Empty;

            SetIconTextUI();

            if ( m_CountChangedCallBack != null ) {
                m_CountChangedCallBack.Invoke(this);
            }
        }

        /// <summary>
        /// Text entry path that also notifies the owner. The owner callback can in turn reset other
        /// rows through ApplyReducingCount.
        /// </summary>
        private void OnCountInput ( string text )
        {
            SetResCount(text, 0, m_CountMax);

            if ( m_CountChangedCallBack != null ) {
                m_CountChangedCallBack.Invoke(this);
            }
        }

        private void OnInputSubmit ( )
        {
            SetResCount(m_CountInput.value, 0, m_CountMax);
        }
    }
}
