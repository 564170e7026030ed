/*
 * Runs the scrolling quest list inside the quest popup. Start finds child objects by fixed paths,
 * wires the replay button and a one-second countdown timer, fits the clip region to the screen
 * width and sets the button text. Assigning ActiveTab clears the list and shows the daily
 * countdown or the replay button. The first Main, Daily or Weekly selection sends a server request
 * under a loading popup; later selections rebuild from the cached UserInfoData. Rows come from the
 * RecyclerView base: SetRecyclerView builds the list after a clear and UpdateRecyclerView updates
 * it afterwards, with m_IsQuestListLoad tracking which of the two applies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/QuestListPopup/QuestListPopupContentsUI")]
public class QuestListPopupContentsUI : RecyclerView
{
    // 퀘스트 팝업
    public QuestListPopup m_QuestPopup = null;
    // 퀘스트 팝업 UIPanel
    public UIPanel m_QuestPopupPanel = null;

    // UserInfoData
    public UserInfoData m_UserInfoData = null;

    // Base UI 
    GameObject m_ScrollBarUIObj = null;
    /// <summary>
    /// Parent of the list rows and holder of the three source templates; ClearListItem destroys its
    /// children and hides it.
    /// </summary>
    GameObject m_ItemPanelObj = null;
    GameObject m_ButtonUIObj = null;
    GameObject m_MessageUIObj = null;

    // Shared UI 
    GameObject m_MessageBGSpriteObj = null;
    GameObject m_MessageLabelObj = null;

    // VisualNovelItemUI
    GameObject m_VNItemSrcObj = null;

    // QuestItemUI
    GameObject m_QuestItemSrcObj = null;
    GameObject m_QuestItemBGSpriteObj = null;

    // ReplayItemUI
    GameObject m_ReplayItemSrcObj = null;
    GameObject m_ReplayBtnObj = null;
    GameObject m_ReplayBtnLabelObj = null;

    // TimeUI
    GameObject m_UpdateTimeUIObj = null;
    GameObject m_UpdateTimeLabelObj = null;

    // Base UI 
    UIPanel m_ItemPanel = null;

    // Shared UI
    UISprite m_MessageBGSprite = null;
    UILabel m_MessageLabel = null;

    // ReplayItemUI
    UILabel m_ReplayBtnLabel = null;

    // TimeUI
    UILabel m_UpdateTimeLabel = null;

    // QuestItemUI
    BoxCollider m_QuestItemBGBoxCollider = null;

    // Timer
    SimpleTimer m_Timer = null;
    /// <summary>
    /// Next daily reset moment, compared against TimeMgr.ServerTime; SetResetTime recomputes it
    /// whenever the countdown goes negative.
    /// </summary>
    DateTime m_ResetTime;

    // Quest Load
    bool m_IsQuestListLoad = false;
    /// <summary>
    /// Set once the server request has been sent; only Start clears it, so later tab switches never
    /// request again. m_IsQuestListLoad, above, is cleared by every ClearListItem.
    /// </summary>
    bool m_IsQuestListLoaded = false;

    /// <summary>
    /// Order matters. FindGameObjects fills the references that InitScripts (timer label),
    /// DoStretch (item panel, message widgets) and SetUIData (button label) use. FindGameObjects
    /// also reads m_QuestPopupPanel.depth, so the owning popup must assign that field before Start.
    /// </summary>
    void Start()
    {
        m_IsQuestListLoaded = false;
        FindGameObjects();
        InitScripts();
        DoStretch();
        SetUIData();
    }

    /// <summary>
    /// Write-only. It runs ClearListItem before anything else, so every tab assignment starts from
    /// an empty, hidden list.
    /// </summary>
    public GLEnum.QuestListType ActiveTab
    {
        set
        {
            // Show Timer
            bool isTimerActive = (value == GLEnum.QuestListType.Daily);
            // The daily reset countdown appears only on the Daily tab, and the replay button takes
            // its place on every other tab.
            m_UpdateTimeUIObj.SetActive(isTimerActive);
            m_ReplayBtnObj.SetActive(!isTimerActive);
            // Clear
            ClearListItem();

            switch (value)
            {
                case GLEnum.QuestListType.Main:
                case GLEnum.QuestListType.Daily:
                case GLEnum.QuestListType.Weekly:
                    {
                        // Only the first quest-tab selection hits the network. QuestListCallBack
                        // then just hides the loading popup and does not fill the list itself.
                        if (!m_IsQuestListLoaded)
                        {
                            m_IsQuestListLoaded = true;

                            // Loading On
                            GL.Inst.ShowLoadingPopup();

                            GL.Inst.HttpNetMgr.QuestList(QuestListCallBack);
                        }
                        else
                        {
                            // ClearListItem has just reset m_IsQuestListLoad, so SetQuestListItem
                            // takes its full SetRecyclerView path here.
                            UpdateRewardMarkUI();
                            SetQuestListItem();
                        }
                    }
                    break;
            }
        }
    }

    // 현재 활성화 되어 있는 퀘스트 Item들의 현재 상태를 갱신
    public void UpdateItemUIStates(long orderedID)
    {
        // Called when one quest changes. If the stored entry has no QuestData, the whole list is
        // cleared and rebuilt for the popup's current tab rather than patched.
        UserQuestData questData = m_UserInfoData.GetUserQuestData(orderedID);
        if (questData.QuestData == null)
        {
            ResetQuestListItem();
            return;
        }

        // Only rows currently held by the recycler are visited. The row whose OrderedID matches
        // gets the new data object, and the others only re-evaluate their state.
        foreach (QuestListItemUI item in ViewItemUIDataList)
        {
            if (item.m_UserQuestData.OrderedID == orderedID)
            {
                // UI 갱신
                UpdateRecyclerViewData(item, questData);
            }
            else
            {
                // 상태만 갱신
                item.UpdateItemUIState();
            }
        }
    }

    // Quest List Item Reset
    public void ResetQuestListItem()
    {
        // Clearing first resets m_IsQuestListLoad, which forces a full SetRecyclerView rebuild
        // instead of an in-place update.
        ClearListItem();
        RefreshQuestListItem();
    }

    // Quest List Item Refresh
    public void RefreshQuestListItem()
    {
        // Uses the popup's ActiveTab rather than this class's setter, so it neither toggles the
        // timer UI nor sends a request.
        switch (m_QuestPopup.ActiveTab)
        {
            case GLEnum.QuestListType.Main:
            case GLEnum.QuestListType.Daily:
            case GLEnum.QuestListType.Weekly:
                {
                    UpdateRewardMarkUI();
                    SetQuestListItem();
                }
                break;
        }
    }

    // Reward New Mark Update
    public void SetNewMarkUpdateRewardMark()
    {
        // Walks Main through Weekly by incrementing the enum, which relies on those three values
        // being contiguous and in that order. Each value cast to int is the popup's new-mark
        // index.
        for (GLEnum.QuestListType tabType = GLEnum.QuestListType.Main; tabType <= GLEnum.QuestListType.Weekly; ++tabType)
        {
            UISprite newMarkSprite = m_QuestPopup.GetActivateNewMarkSprite((int)tabType);
            // A tab whose mark the popup doesn't return is skipped. Unity's object-to-bool
            // conversion is false for null or destroyed objects.
            if (newMarkSprite)
            {
                newMarkSprite.spriteName = SNConst.GetQuestEventBtnNewMarkSpriteName(GLEnum.QuestProgressType.Reward);
            }
        }
    }

    // GameObject 검색 함수
    void FindGameObjects()
    {
        // Base UI
        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        // Each path is fixed. If a child is missing, Transform.Find returns null and the
        // .gameObject access throws, so the prefab hierarchy must match these strings.
        m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        m_ButtonUIObj = transform.Find("Anchor_TR/Offset/ButtonUI").gameObject;
        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;

        // Shared UI
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

        // VisualNovelItemUI
        m_VNItemSrcObj = m_ItemPanelObj.transform.Find("VisualNovelItemUI").gameObject;

        // QuestItemUI
        m_QuestItemSrcObj = m_ItemPanelObj.transform.Find("QuestItemUI").gameObject;
        m_QuestItemBGSpriteObj = m_QuestItemSrcObj.transform.Find("BGSprite").gameObject;

        // ReplayItemUI
        m_ReplayItemSrcObj = m_ItemPanelObj.transform.Find("ReplayItemUI").gameObject;
        m_ReplayBtnObj = m_ButtonUIObj.transform.Find("ReplayBtn").gameObject;
        m_ReplayBtnLabelObj = m_ReplayBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        // TimeUI
        m_UpdateTimeUIObj = transform.Find("Anchor_TR/Offset/UpdateTimeUI").gameObject;
        m_UpdateTimeLabelObj = m_UpdateTimeUIObj.transform.Find("TitleLabel").gameObject;

        // Base UI
        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();

        // Shared UI
        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

        // ReplayItemUI
        m_ReplayBtnLabel = m_ReplayBtnLabelObj.GetComponent<UILabel>();

        // TimeUI
        m_UpdateTimeLabel = m_UpdateTimeLabelObj.GetComponent<UILabel>();

        // QuestItemUI
        m_QuestItemBGBoxCollider = m_QuestItemBGSpriteObj.GetComponent<BoxCollider>();

        // Init View Clipping
        m_ItemPanel.depth = m_QuestPopupPanel.depth + 1;

        // Init View Item
        m_VNItemSrcObj.SetActive(false);
        // The templates stay hidden; only the rows the recycler creates from them are shown.
        m_QuestItemSrcObj.SetActive(false);
        m_ReplayItemSrcObj.SetActive(false);
    }

    // 스크립트 초기화 함수
    void InitScripts()
    {
        // NGUI Event
        GL.Inst.InstallButtonEvent(m_ReplayBtnObj, this, "OnReplayBtnClick");

        // Timer 초기화
        SetResetTime();
        // The guard keeps a second InitScripts call from adding another SimpleTimer and a second
        // tick callback.
        if(m_Timer == null)
        {
            m_Timer = gameObject.AddComponent<SimpleTimer>();
            m_Timer.m_Interval = 1f;
            m_Timer.m_IgnoreTimeScale = false;
            m_Timer.m_CallBack = UpdateRefreshTimeUI;
        }
        // Fills the label at once instead of leaving it empty until the first one-second tick.
        UpdateRefreshTimeUI();
    }

    // 스트레치 함수
    void DoStretch()
    {
        // 배경 스트레치(Clipping 범위부터)
        float screenWidth = GL.Inst.UICameraScreenSize.x;
        Vector4 clipRegion = m_ItemPanel.baseClipRegion;
        // The NGUI clip region is (centre x, centre y, width, height). Setting x to half the width
        // pins the left edge at the panel origin. Example: a screen width of 1280 gives width 1190
        // and centre 595, which spans 0 to 1190.
        clipRegion.z = screenWidth - 90f;
        clipRegion.x = clipRegion.z / 2f;
        m_ItemPanel.baseClipRegion = clipRegion;

        // 메시지 Widget 스트레치
        GL.Inst.StretchUIWidget(m_MessageBGSprite, screenWidth - 60f);
        // The label is kept 40 units narrower than its background, for example 1180 against 1220
        // at width 1280.
        GL.Inst.StretchUIWidget(m_MessageLabel, screenWidth - 100f);
    }

    // UI 세팅 함수
    void SetUIData()
    {
        m_ReplayBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Replay);
    }

    // 보상 받기 NewMark UI Update
    void UpdateRewardMarkUI()
    {
        // Each tab's mark is switched on when UserInfoData reports a claimable reward for any
        // quest type that GetQuestType maps to that tab.
        m_QuestPopup.ActivateNewMark((int)GLEnum.QuestListType.Main, m_UserInfoData.IsUserQuestReward(GetQuestType(GLEnum.QuestListType.Main)));
        m_QuestPopup.ActivateNewMark((int)GLEnum.QuestListType.Daily, m_UserInfoData.IsUserQuestReward(GetQuestType(GLEnum.QuestListType.Daily)));
        m_QuestPopup.ActivateNewMark((int)GLEnum.QuestListType.Weekly, m_UserInfoData.IsUserQuestReward(GetQuestType(GLEnum.QuestListType.Weekly)));
    }

    /* NGUI Call Back */
    // 리플레이 보기 버튼 CallBack
    void OnReplayBtnClick()
    {
        VNReplayListPopup popup = GL.Inst.PopupMgr.ShowPopup<VNReplayListPopup>();
        popup.ActiveTab = GLEnum.VNReplayListType.Replay;
    }

    // 무조건 리스트를 지우고 시작한다.
    void ClearListItem()
    {
        // 자식 오브젝트 지우기(DestroyImmediate)
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        // Resetting this flag makes the next SetQuestListItem rebuild the recycler from scratch,
        // because the old rows were just destroyed.
        m_IsQuestListLoad = false;

        // 참조하는 UI들을 전부 지운다.
        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
    }

    /* Override Function*/
    // 빈 메세지 UI 보여주기
    protected override void ShowEmptyMessageUI(bool isEmpty)
    {
        // Tabs outside the switch leave the message empty.
        string messageStr = string.Empty;
        switch (m_QuestPopup.ActiveTab)
        {
            case GLEnum.QuestListType.Main:
            case GLEnum.QuestListType.Daily:
            case GLEnum.QuestListType.Weekly:
                messageStr = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoQuestListMessage);
                break;
        }
        m_MessageLabel.text = messageStr;
        // The empty message and the scroll bar are mutually exclusive.
        m_MessageUIObj.SetActive(isEmpty);
        m_ScrollBarUIObj.SetActive(!isEmpty);
    }

    // ViewItemUI의 Data 세팅(From RecyclerView<T, U>.CreateViewItem()) 
    protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
    {
        switch (m_QuestPopup.ActiveTab)
        {
            case GLEnum.QuestListType.Main:
            case GLEnum.QuestListType.Daily:
            case GLEnum.QuestListType.Weekly:
                {
                    QuestListItemUI tempQuestUI = itemUIObj as QuestListItemUI;
                    UserQuestData tempQuestData = itemDataObj as UserQuestData;
                    tempQuestUI.m_ContentsUI = this;
                    // Rows stretch to the clip width that DoStretch computed from the screen.
                    tempQuestUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
                    tempQuestUI.m_UserQuestData = tempQuestData;
                }
                break;
        }
    }

    // Quest List Item 을 세팅한다.
    void SetQuestListItem()
    {
        // Only entries that GetUserQuestValidList returns for the tab's quest types are listed.
        List<UserQuestData> questListDatas = m_UserInfoData.GetUserQuestValidList(GetQuestType(m_QuestPopup.ActiveTab));
        // For the first fill after a clear, the viewport height is the clip region's height (w),
        // and the row height is the template background's BoxCollider height.
        if (!m_IsQuestListLoad)
        {
            m_IsQuestListLoad = true;

            // Set RecyclerView
            SetRecyclerView<UserQuestData, QuestListItemUI>(
                m_ItemPanelObj,
                m_QuestItemSrcObj,
                m_ItemPanel.baseClipRegion.w,
                m_QuestItemBGBoxCollider.size.y,
                questListDatas);
        }
        else
        {
            UpdateRecyclerView<UserQuestData, QuestListItemUI>(questListDatas, true);
        }
    }

    // QuestType 을 반환하는 함수
    GLEnum.QuestType[] GetQuestType(GLEnum.QuestListType listType)
    {
        // Main merges four quest types into one list. A list type outside the switch yields an
        // empty array.
        List<GLEnum.QuestType> result = new List<GLEnum.QuestType>();
        switch (listType)
        {
            case GLEnum.QuestListType.Main:
                result.Add(GLEnum.QuestType.Main);
                result.Add(GLEnum.QuestType.CondNormal);
                result.Add(GLEnum.QuestType.CondSocial);
                result.Add(GLEnum.QuestType.CondCheck);
                break;

            case GLEnum.QuestListType.Daily:
                result.Add(GLEnum.QuestType.Daily);
                break;

            case GLEnum.QuestListType.Weekly:
                result.Add(GLEnum.QuestType.Weekly);
                break;
        }

        return result.ToArray();
    }

    // Call Back
    void QuestListCallBack(CommonCBData cbData)
    {
        // ErrorAlertCallBack is passed to the check as its error handler. When the check returns
        // true, this method only hides the loading popup.
        if (GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack))
        {
            // 완료 
            GL.Inst.HideLoadingPopup();
        }
    }

    // ErrorCallBack
    void ErrorAlertCallBack(bool ok)
    {
        // The ok flag is ignored: the loading popup is hidden and the quest popup closed either
        // way.
        GL.Inst.HideLoadingPopup();
        // 팝업 닫기
        m_QuestPopup.ClosePopup();
    }

    // 시간 갱신
    void UpdateRefreshTimeUI()
    {
        // A negative span means the reset moment has passed. The target is recomputed and the
        // label keeps its old text until the next tick.
        TimeSpan result = GL.Inst.TimeMgr.GetRemainTime(m_ResetTime);
        if (result.TotalSeconds < 0d)
        {
            SetResetTime();
            return;
        }

        // Local Time Set
        m_UpdateTimeLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TradeShopRefreshTime, StringUtil.GetBuildTimeString(result));
    }

    // 초기화 시간 세팅
    void SetResetTime()
    {
        // Update Time Set
        DateTime serverTime = GL.Inst.TimeMgr.ServerTime;
        // DailyQuestTime from the managed data is parsed into a DateTime by
        // TimeMgr.ParseExactTime.
        m_ResetTime = GL.Inst.TimeMgr.ParseExactTime(DM.Inst.ManageData.DailyQuestTime);

        // Equal times also advance. Example: the reset parses to 04:00 and the server reads 10:00,
        // so the target becomes 04:00 one day later and the countdown shows 18 hours.
        if (DateTime.Compare(serverTime, m_ResetTime) >= 0)
        {
            // Serve Time이 ResetTime을 지날 시간
            // ResetTime에서 하루 추가
            m_ResetTime = m_ResetTime.AddDays(1f);
        }
    }
}
