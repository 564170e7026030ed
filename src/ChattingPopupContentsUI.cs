/*
 * Runs the content area of the chat popup: one scrolling message panel per chat channel, the text
 * input with its send cooldown, an optional private-message target per tab, and the
 * rewarded-advertisement buttons. Start must run first, because it finds the child objects by
 * path, wires the handlers, stretches widths to the screen, sets up the advertisement timer and
 * builds the panels. Switching tabs goes through ActiveTab, which hides every panel, restores that
 * tab's private mode and sets the current message type, fetching guild info first when needed. A
 * message goes from the input, by return key or send button, through several checks to
 * RequestSendMessage, and the callback starts the cooldown coroutine. The nested
 * ChattingMessageItemData appends new messages to its panel with date separators, trims the oldest
 * ones and keeps the items stacked top to bottom.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using static GLEnum;

[AddComponentMenu("Project/Popup/ChattingPopup/ChattingPopupContentsUI")]
public class ChattingPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Passed as the first argument to StringUtil.GetCountString together with the advertisement
    /// reward count when the reward text is built.
    /// </summary>
    private const long COUNT_MAX_AD_REWARD = 99999;

    public ChattingPopup m_ChattingPopup;
    public UIPanel m_ChattingPopupPanel;
    public UserInfoData m_UserInfoData;
    public GuildData m_GuildData;
    public ConfigData m_ConfigData;

    // FindGameObjects
    private GameObject m_ItemPanelBGSpriteObj;
    private GameObject m_ItemPanelSrcObj;
    private GameObject m_ButtonUIObj;
    private GameObject m_RecvBtnObj;
    private GameObject m_WaitBtnObj;
    private GameObject m_RecvBtnLabelObj;
    private GameObject m_WaitBtnLabelObj;
    private GameObject m_WaitBtnTimeLabelObj;
    private GameObject m_ScrollBarUIObj;
    private GameObject m_ScrollBarBGSpriteObj;
    private GameObject m_ScrollBarFGSpriteObj;
    private GameObject m_InputUIObj;
    private GameObject m_InputBGSpriteObj;
    private GameObject m_InputPrivateLabelObj;
    private GameObject m_InputLabelUIObj;
    private GameObject m_InputContentsInputObj;
    private GameObject m_InputContentsLabelObj;
    private GameObject m_InputSendBtnObj;
    private GameObject m_InputSendBtnCountLabelObj;
    private GameObject m_AllBtnObj;
    private GameObject m_PrivateBtnObj;
    private GameObject m_MessageUIObj;
    private GameObject m_MessageBGSpriteObj;
    private GameObject m_MessageContentsLabelObj;

    private UIPanel m_ItemPanel;
    private BoxCollider m_InputCollider;

    private UISprite m_ItemPanelBGSprite;
    private UILabel m_RecvBtnLabel;
    private UILabel m_WaitBtnLabel;
    private UISprite m_InputSendBtnSprite;
    private BoxCollider m_InputSendCollider;
    private UILabel m_WaitBtnTimeLabel;
    private UISprite m_ScrollBarBGSprite;
    private UISprite m_ScrollBarFGSprite;
    private UISprite m_InputBGSprite;
    private UILabel m_InputPrivateLabel;
    private UILabel m_InputContentsLabel;
    private UIInput m_InputContentsInput;
    private UILabel m_InputSendBtnCountLabel;
    private UISprite m_MessageBGSprite;
    private UILabel m_MessageContentsLabel;

    /// <summary>
    /// One entry per ChattingMessageType value from 0 to 5, built by MakeChatMessageItemDict at the
    /// end of Start. It stays null until then, so UpdateChatMessageList, UpdateBlackListUser and
    /// ActiveTab need Start to have run.
    /// </summary>
    private Dictionary<ChattingMessageType, ChattingMessageItemData> m_ChatMessageItemDict = null;
    /// <summary>
    /// Private-message target per channel, keyed by the active tab cast to ChattingMessageType.
    /// SetPrivateUserNickName adds or removes the entry.
    /// </summary>
    private Dictionary<ChattingMessageType, string> m_ChatPrivateNicknameDict = null;
    /// <summary>
    /// Whether each channel is in private mode. GetChatPrivateModeDict reads a missing key as
    /// false.
    /// </summary>
    private Dictionary<ChattingMessageType, bool> m_ChatPrivateModeDict = null;
    /// <summary>
    /// Set before the guild request is sent, so switching to the Guild tab again while MyGuild is
    /// still null shows the guild UI instead of sending the request again.
    /// </summary>
    private bool m_IsMyGuildInfoLoaded = false;

    // Variables
    private bool m_IsADWait = false;
    /// <summary>
    /// True after the user declines the advertisement confirmation. While it is set, the wait
    /// button behaves like the receive button.
    /// </summary>
    private bool m_IsADWaitNext = false;
    /// <summary>
    /// Timer added in Start with a 1.0 interval and UpdateADTimeUIData as its callback. The null
    /// check keeps Start from adding a second timer.
    /// </summary>
    private SimpleTimer m_Timer = null;

    // Start is called before the first frame update
    void Start()
    {
        // Setup order matters: FindGameObjects fills the references that InitScripts, DoStretch
        // and SetUIData use. UpdateADTimeUIData runs once right away so the wait label is filled
        // without waiting for the first timer tick. The panels are built last, from the ItemPanel
        // template that FindGameObjects has already hidden.
        m_ChatPrivateNicknameDict = new Dictionary<ChattingMessageType, string>();
        m_ChatPrivateModeDict = new Dictionary<ChattingMessageType, bool>();
        m_IsMyGuildInfoLoaded = false;
        m_IsADWait = false;
        m_IsADWaitNext = false;

        FindGameObjects();
        InitScripts();

        DoStretch();

        SetUIData();

        if (null == m_Timer)
        {
            m_Timer = gameObject.AddComponent<SimpleTimer>();
            m_Timer.m_Interval = 1.0f;
            m_Timer.m_IgnoreTimeScale = false;
            m_Timer.m_CallBack = UpdateADTimeUIData;
        }

        UpdateADTimeUIData();
        MakeChatMessageItemDict();
    }

    #region 채팅 팝업 UI / 데이터 처리

    /// <summary>
    /// Turns on or off the BoxCollider of the ContentsInput object, which decides whether the input
    /// field can be clicked.
    /// </summary>
    public void EnableInput(bool isEnable)
    {
        m_InputCollider.enabled = isEnable;
    }

    /// <summary>
    /// Shows the input row when CanChatting is true. Otherwise it shows the message row with the
    /// BlockSendChatting text, formatted with ChattingEndTime.
    /// </summary>
    public void UpdateChatUI()
    {
        if (m_UserInfoData.CanChatting())
        {
            m_InputUIObj.SetActive(true);
            m_MessageUIObj.SetActive(false);
        }
        else
        {
            m_MessageContentsLabel.text = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.BlockSendChatting, GL.Inst.TimeMgr.DateTimeBaseString(DM.Inst.UserInfoData.ChattingEndTime));
            m_InputUIObj.SetActive(false);
            m_MessageUIObj.SetActive(true);
        }
    }

    /// <summary>
    /// The setter does not use the assigned value: the message type comes from
    /// m_ChattingPopup.TabToMessageType(). ResetChattingUI hides all panels before the tab's stored
    /// private mode is reapplied. This switch has no case for None or for any other type.
    /// </summary>
    public ChattingType ActiveTab
    {
        set
        {
            ResetChattingUI();
            SetPrivateMessageUI(GetChatPrivateModeDict());

            switch (m_ChattingPopup.TabToMessageType())
            {
                case ChattingMessageType.Common:
                    GL.Inst.ChattingMgr.SetCurrentMessageType(ChattingMessageType.Common);
                    break;
                case ChattingMessageType.Kingdom:
                    GL.Inst.ChattingMgr.SetCurrentMessageType(ChattingMessageType.Kingdom);
                    break;
                case ChattingMessageType.Guild:
                    // The guild info is requested only when no guild is cached and no request has
                    // been made yet. The loading popup stays up until MyGuildInfoCallBack or
                    // GuildBuildingListCallBack hides it.
                    if (null == m_GuildData.MyGuild && false == m_IsMyGuildInfoLoaded)
                    {
                        m_IsMyGuildInfoLoaded = true;

                        GL.Inst.ShowLoadingPopup();
                        GL.Inst.HttpNetMgr.MyGuildInfo(MyGuildInfoCallBack);
                    }
                    else
                    {
                        SetGuildChattingUI();
                    }
                    break;
                case ChattingMessageType.Country:
                    GL.Inst.ChattingMgr.SetCurrentMessageType(ChattingMessageType.Country);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Every path is fixed by the prefab layout. Transform.Find returns null for a missing node, so
    /// renaming any child makes the .gameObject access throw.
    /// </summary>
    private void FindGameObjects()
    {
        m_ItemPanelBGSpriteObj = transform.Find("Anchor_TL/Offset/BGSprite").gameObject;
        m_ItemPanelSrcObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        m_ButtonUIObj = transform.Find("Anchor_TR/Offset/ButtonUI").gameObject;
        m_RecvBtnObj = m_ButtonUIObj.transform.Find("RecvBtn").gameObject;
        m_WaitBtnObj = m_ButtonUIObj.transform.Find("WaitBtn").gameObject;
        m_RecvBtnLabelObj = m_RecvBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_WaitBtnLabelObj = m_WaitBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_WaitBtnTimeLabelObj = m_WaitBtnObj.transform.Find("LabelOffset/TimeLabel").gameObject;
        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_ScrollBarBGSpriteObj = m_ScrollBarUIObj.transform.Find("BGSprite").gameObject;
        m_ScrollBarFGSpriteObj = m_ScrollBarUIObj.transform.Find("FGSprite").gameObject;

        m_InputUIObj = transform.Find("Anchor_TL/Offset/InputUI").gameObject;
        m_InputBGSpriteObj = m_InputUIObj.transform.Find("BGSprite").gameObject;
        m_InputPrivateLabelObj = m_InputUIObj.transform.Find("LabelOffset/PrivateLabel").gameObject;
        m_InputLabelUIObj = m_InputUIObj.transform.Find("InputLabelUI").gameObject;
        m_InputContentsInputObj = m_InputLabelUIObj.transform.Find("ContentsInput").gameObject;
        m_InputContentsLabelObj = m_InputLabelUIObj.transform.Find("LabelOffset/ContentsLabel").gameObject;
        m_InputSendBtnObj = m_InputUIObj.transform.Find("SendBtn").gameObject;
        m_InputSendBtnCountLabelObj = m_InputSendBtnObj.transform.Find("CountLabel").gameObject;
        m_AllBtnObj = m_InputUIObj.transform.Find("ButtonUI/AllBtn").gameObject;
        m_PrivateBtnObj = m_InputUIObj.transform.Find("ButtonUI/PrivateBtn").gameObject;

        m_MessageUIObj = transform.Find("Anchor_TL/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageContentsLabelObj = m_MessageUIObj.transform.Find("LabelOffset/ContentsLabel").gameObject;

        m_ItemPanel = m_ItemPanelSrcObj.GetComponent<UIPanel>();
        m_ItemPanelBGSprite = m_ItemPanelBGSpriteObj.GetComponent<UISprite>();
        m_RecvBtnLabel = m_RecvBtnLabelObj.GetComponent<UILabel>();
        m_WaitBtnLabel = m_WaitBtnLabelObj.GetComponent<UILabel>();
        m_WaitBtnTimeLabel = m_WaitBtnTimeLabelObj.GetComponent<UILabel>();
        m_ScrollBarBGSprite = m_ScrollBarBGSpriteObj.GetComponent<UISprite>();
        m_ScrollBarFGSprite = m_ScrollBarFGSpriteObj.GetComponent<UISprite>();

        m_InputBGSprite = m_InputBGSpriteObj.GetComponent<UISprite>();
        m_InputCollider = m_InputContentsInputObj.GetComponent<BoxCollider>();
        m_InputPrivateLabel = m_InputPrivateLabelObj.GetComponent<UILabel>();
        m_InputContentsLabel = m_InputContentsLabelObj.GetComponent<UILabel>();
        m_InputContentsInput = m_InputContentsInputObj.GetComponent<UIInput>();
        m_InputSendBtnCountLabel = m_InputSendBtnCountLabelObj.GetComponent<UILabel>();
        m_InputSendBtnSprite = m_InputSendBtnObj.GetComponent<UISprite>();
        m_InputSendCollider = m_InputSendBtnObj.GetComponent<BoxCollider>();

        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageContentsLabel = m_MessageContentsLabelObj.GetComponent<UILabel>();

        // Puts the item panel one depth above the popup panel. It then hides the template panel so
        // the clones made by MakeChatMessageItemDict start hidden, and hides the private label,
        // private button and cooldown count until they are needed.
        m_ItemPanel.depth = m_ChattingPopupPanel.depth + 1;
        m_ItemPanelSrcObj.SetActive(false);
        m_InputPrivateLabelObj.SetActive(false);
        m_PrivateBtnObj.SetActive(false);
        m_InputSendBtnCountLabelObj.SetActive(false);
    }

    /// <summary>
    /// InstallButtonMsg is given method names as strings, so OnSendBtnClick, OnRecvBtnClick and
    /// OnWaitBtnClick must keep those exact names. The return key submits the input, which calls
    /// InputSubmit.
    /// </summary>
    private void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_InputSendBtnObj, gameObject, "OnSendBtnClick");
        GL.Inst.InstallButtonMsg(m_RecvBtnObj, gameObject, "OnRecvBtnClick");
        GL.Inst.InstallButtonMsg(m_WaitBtnObj, gameObject, "OnWaitBtnClick");

        m_InputContentsInput.onChange = GL.Inst.GetEventDelegateList(this, "OnInputContentsInput");
        m_InputContentsInput.onReturnKey = UIInput.OnReturnKey.Submit;
        m_InputContentsInput.onSubmit.Add(new EventDelegate(this, "InputSubmit"));
    }

    /// <summary>
    /// Resizes the widgets to the camera width screenXmax and makes the list 100 units taller. The
    /// input and message rows move down by the same 100 so they stay under the list.
    /// </summary>
    private void DoStretch()
    {
        float screenXmax = GL.Inst.UICameraScreenSize.x;

        float yDiff = 100;

        Vector4 clipRegion = m_ItemPanel.baseClipRegion;
        // Example with screenXmax 1280 and a clip height of 500: z becomes 1190 and x becomes 595,
        // then w becomes 600 and y becomes -300. The clip region's left and top edges stay at the
        // local origin, and it grows right and down.
        clipRegion.z = screenXmax - 90;
        clipRegion.x = clipRegion.z / 2;
        clipRegion.w += yDiff;
        clipRegion.y = -(clipRegion.w / 2);
        m_ItemPanel.baseClipRegion = clipRegion;

        GL.Inst.StretchUIWidget(m_ScrollBarFGSprite, m_ScrollBarFGSprite.width, m_ScrollBarFGSprite.height + yDiff);
        GL.Inst.StretchUIWidget(m_ScrollBarBGSprite, m_ScrollBarBGSprite.width, m_ScrollBarBGSprite.height + yDiff);
        GL.Inst.StretchUIWidget(m_ItemPanelBGSprite, screenXmax - 90, m_ItemPanelBGSprite.height + yDiff);
        GL.Inst.StretchUIWidget(m_InputBGSprite, screenXmax - 115);

        // The collider is 140 narrower than the screen, 1140 at width 1280. Its centre is set to
        // half the width, 570, so its left edge stays at 0.
        Vector3 colSize = m_InputCollider.size;        
        colSize.x = screenXmax - 140;
        m_InputCollider.size = colSize;

        Vector3 colCenter = m_InputCollider.center;
        colCenter.x = colSize.x / 2;
        m_InputCollider.center = colCenter;
        
        GL.Inst.StretchUIWidget(m_InputContentsLabel, screenXmax - 160);
        GL.Inst.StretchUIWidget(m_MessageBGSprite, screenXmax - 115);
        GL.Inst.StretchUIWidget(m_MessageContentsLabel, screenXmax - 160);

        // Puts the send button 85 from the screen width, at 1195 for width 1280, to the right of
        // the input background, which is 115 narrower than the screen.
        Vector3 vector3 = m_InputSendBtnObj.transform.localPosition;
        vector3.x = screenXmax - 85;
        m_InputSendBtnObj.transform.localPosition = vector3;

        vector3 = m_InputUIObj.transform.localPosition;
        vector3.y -= yDiff;
        m_InputUIObj.transform.localPosition = vector3;

        vector3 = m_MessageUIObj.transform.localPosition;
        vector3.y -= yDiff;
        m_MessageUIObj.transform.localPosition = vector3;
    }

    /// <summary>
    /// Clears the input and picks the receive or wait advertisement button from the remaining
    /// seconds.
    /// </summary>
    private void SetUIData()
    {
        ResetInputUIData();
        UpdateADUIData();
    }

    /// <summary>
    /// Overwrites the private-mode flag for the active tab by removing the old entry before adding
    /// the new one, because Add throws on a duplicate key.
    /// </summary>
    private void SetChatPrivateModeDict(bool isPrivate)
    {
        if (m_ChatPrivateModeDict.ContainsKey(GetChattingMessageType(m_ChattingPopup.ActiveTab)))
        {
            m_ChatPrivateModeDict.Remove(GetChattingMessageType(m_ChattingPopup.ActiveTab));
        }

        m_ChatPrivateModeDict.Add(GetChattingMessageType(m_ChattingPopup.ActiveTab), isPrivate);
    }

    /// <summary>
    /// Returns the active tab's private-mode flag, or false if the tab has never been set.
    /// </summary>
    private bool GetChatPrivateModeDict()
    {
        if (m_ChatPrivateModeDict.ContainsKey(GetChattingMessageType(m_ChattingPopup.ActiveTab)))
        {
            return m_ChatPrivateModeDict[GetChattingMessageType(m_ChattingPopup.ActiveTab)];
        }

        return false;
    }

    /// <summary>
    /// Appends the new messages of the active tab to its panel and shows that panel.
    /// </summary>
    public void UpdateChatMessageList()
    {
        m_ChatMessageItemDict[GetChattingMessageType(m_ChattingPopup.ActiveTab)].SetMessageListItem();
    }

    /// <summary>
    /// The index goes up only for channels that the config enables. With Common off and Kingdom and
    /// Guild on, Kingdom uses mark 0 and Guild uses mark 1.
    /// </summary>
    public void ResetChatMessageNewMark()
    {
        int index = 0;

        if (m_ConfigData.ChatCommonOn)
        {
            m_ChattingPopup.ActivateNewMark(index++, GL.Inst.ChattingMgr.IsNewMessage(ChattingMessageType.Common));
        }

        if (m_ConfigData.ChatKingdomOn)
        {
            m_ChattingPopup.ActivateNewMark(index++, GL.Inst.ChattingMgr.IsNewMessage(ChattingMessageType.Kingdom));
        }

        if (m_ConfigData.ChatGuildOn)
        {
            m_ChattingPopup.ActivateNewMark(index++, GL.Inst.ChattingMgr.IsNewMessage(ChattingMessageType.Guild));
        }

        if (m_ConfigData.ChatCountryOn)
        {
            m_ChattingPopup.ActivateNewMark(index++, GL.Inst.ChattingMgr.IsNewMessage(ChattingMessageType.Country));
        }
    }

    /// <summary>
    /// Rebuilds every channel's list from empty. Each panel that is visible fills again at once;
    /// hidden panels fill on their next SetMessageListItem.
    /// </summary>
    public void UpdateBlackListUser()
    {
        foreach (ChattingMessageType messageType in m_ChatMessageItemDict.Keys)
        {
            m_ChatMessageItemDict[messageType].ResetMessageListItem();
        }
    }

    /// <summary>
    /// An empty or null nickname removes the active tab's target and goes back to public mode. Any
    /// other nickname replaces the stored one and turns private mode on.
    /// </summary>
    public void SetPrivateUserNickName(string nickname)
    {
        if (string.IsNullOrEmpty(nickname))
        {
            m_ChatPrivateNicknameDict.Remove(GetChattingMessageType(m_ChattingPopup.ActiveTab));
            SetPrivateMessageUI(false);
        }
        else
        {
            if (m_ChatPrivateNicknameDict.ContainsKey(GetChattingMessageType(m_ChattingPopup.ActiveTab)))
            {
                m_ChatPrivateNicknameDict.Remove(GetChattingMessageType(m_ChattingPopup.ActiveTab));
            }

            m_ChatPrivateNicknameDict.Add(GetChattingMessageType(m_ChattingPopup.ActiveTab), nickname);
            SetPrivateMessageUI(true);
        }
    }

    /// <summary>
    /// In private mode the input narrows by the printed width of the "[label nickname]" text, and
    /// the input row moves right past it. Public mode keeps the stored nickname but hides the label
    /// and restores the full width.
    /// </summary>
    private void SetPrivateMessageUI(bool isPrivate)
    {
        float addSpriteSize = 0;

        if (isPrivate)
        {
            // The indexer needs an entry for the active tab. SetPrivateUserNickName adds one
            // before it passes true.
            string privateNickname = m_ChatPrivateNicknameDict[GetChattingMessageType(m_ChattingPopup.ActiveTab)];

            if (false == string.IsNullOrEmpty(privateNickname))
            {
                m_AllBtnObj.SetActive(false);
                m_PrivateBtnObj.SetActive(true);
                m_InputPrivateLabelObj.SetActive(true);

                string privateText = string.Format("[{0} {1}]", GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.ChattingPrivateTo), privateNickname);
                m_InputPrivateLabel.text = privateText;
                SetChatPrivateModeDict(true);
            }
            else
            {
                m_AllBtnObj.SetActive(true);
                m_PrivateBtnObj.SetActive(false);
                m_InputPrivateLabelObj.SetActive(false);
                m_InputPrivateLabel.text = string.Empty;
                SetChatPrivateModeDict(false);
            }

            // Read after the label text is set, so the width matches the text now shown.
            addSpriteSize = m_InputPrivateLabel.printedSize.x;
        }
        else
        {
            m_AllBtnObj.SetActive(true);
            m_PrivateBtnObj.SetActive(false);
            m_InputPrivateLabelObj.SetActive(false);
            SetChatPrivateModeDict(false);
        }

        // Example with width 1280 and a private label 120 wide: the content label becomes 1000
        // wide, the collider 1020 wide with its centre at 510.
        float screenXmax = GL.Inst.UICameraScreenSize.x;
        GL.Inst.StretchUIWidget(m_InputContentsLabel, screenXmax - 160 - addSpriteSize);

        Vector3 colSize = m_InputCollider.size;
        colSize.x = screenXmax - 140 - addSpriteSize;
        m_InputCollider.size = colSize;

        Vector3 colCenter = m_InputCollider.center;
        colCenter.x = colSize.x / 2;
        m_InputCollider.center = colCenter;

        // The input row is placed relative to the message row's content label: with a 120 wide
        // label at scale 1 it moves 125 to the right. Converting through Vector2 sets the z
        // position to 0.
        if (addSpriteSize > 0)
        {
            Vector2 vector2 = m_MessageContentsLabelObj.transform.localPosition;
            vector2.x += addSpriteSize * m_InputPrivateLabelObj.transform.localScale.x + 5;
            m_InputLabelUIObj.transform.localPosition = vector2;
        }
        else
        {
            Vector2 vector2 = m_MessageContentsLabelObj.transform.localPosition;
            m_InputLabelUIObj.transform.localPosition = vector2;
        }
    }

    /// <summary>
    /// Empties the input and sets its character limit to ChattingMgr.MaxMessageCharCount. It runs
    /// after each send, after each debug command, and when chatting is reset.
    /// </summary>
    private void ResetInputUIData()
    {
        m_InputContentsInput.value = string.Empty;
        m_InputContentsInput.defaultText = string.Empty;
        m_InputContentsInput.characterLimit = GL.Inst.ChattingMgr.MaxMessageCharCount;
    }

    /// <summary>
    /// Makes six panels, casting 0 to 5 to ChattingMessageType. Each panel is a clone of the hidden
    /// template with the same parent and position, so all of them overlap and only the active one
    /// is shown.
    /// </summary>
    private void MakeChatMessageItemDict()
    {
        m_ChatMessageItemDict = new Dictionary<ChattingMessageType, ChattingMessageItemData>();

        for (int i = 0; i < 6; ++i)
        {
            GameObject itemPanelObj = Instantiate(m_ItemPanelSrcObj);
            itemPanelObj.transform.parent = m_ItemPanelSrcObj.transform.parent;
            itemPanelObj.transform.localPosition = m_ItemPanelSrcObj.transform.localPosition;
            ChattingMessageType messageType = (ChattingMessageType)i;
            ChattingMessageItemData messageItemData = new ChattingMessageItemData(messageType, itemPanelObj, this);
            m_ChatMessageItemDict.Add(messageType, messageItemData);
        }
    }

    /// <summary>
    /// Returns true and shows the send button while chatting is allowed. Otherwise it swaps to the
    /// blocked message row and returns false; OnSendBtnClick uses it only when it is false.
    /// </summary>
    private bool UpdateChattingState()
    {
        if (m_UserInfoData.CanChatting())
        {
            m_InputSendBtnObj.SetActive(true);
            return true;
        }
        else
        {
            m_MessageContentsLabel.text = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.BlockSendChatting, GL.Inst.TimeMgr.DateTimeBaseString(DM.Inst.UserInfoData.ChattingEndTime));
            m_InputSendBtnObj.SetActive(false);
            m_InputUIObj.SetActive(false);
            m_MessageUIObj.SetActive(true);
            return false;
        }
    }

    #endregion

    #region 채팅 팝업 버튼 클릭 처리

    /// <summary>
    /// Hides every channel panel; the active panel is shown again when SetMessageListItem runs for
    /// it. It then shows the input or blocked row and refreshes the tab new-marks.
    /// </summary>
    private void ResetChattingUI()
    {
        foreach (ChattingMessageItemData itemData in m_ChatMessageItemDict.Values)
        {
            itemData.ItemPanelObj.SetActive(false);
        }
        

        if (m_UserInfoData.CanChatting())
        {
            m_InputUIObj.SetActive(true);
            m_MessageUIObj.SetActive(false);
        }
        else
        {
            m_MessageContentsLabel.text = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.BlockSendChatting, GL.Inst.TimeMgr.DateTimeBaseString(DM.Inst.UserInfoData.ChattingEndTime));
            m_InputUIObj.SetActive(false);
            m_MessageUIObj.SetActive(true);
        }

        ResetChatMessageNewMark();
    }

    /// <summary>
    /// Guild chat is used only when the player has joined a guild. Otherwise the current type
    /// becomes None and the message row shows NoInfoMyGuildDataMessage.
    /// </summary>
    private void SetGuildChattingUI()
    {
        if (m_GuildData.HasJoinedGuild)
        {
            GL.Inst.ChattingMgr.SetCurrentMessageType(ChattingMessageType.Guild);
        }
        else
        {
            GL.Inst.ChattingMgr.SetCurrentMessageType(ChattingMessageType.None);
            m_InputUIObj.SetActive(false);
            m_MessageUIObj.SetActive(true);
            m_MessageContentsLabel.text = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.NoInfoMyGuildDataMessage);
        }
    }

    /// <summary>
    /// The send collider's enabled state is the cooldown flag that InputSubmit checks. When
    /// inactive, the button is tinted dark grey and the countdown label is shown, starting at the
    /// whole-second send interval.
    /// </summary>
    private void SetSendButton(bool isActive)
    {
        m_InputSendBtnCountLabel.text = StringUtil.GetCountString((long)GL.Inst.ChattingMgr.ChatSendMessageInterval);
        m_InputSendBtnSprite.color = isActive ? Color.white : new Color(0.2745098f, 0.2745098f, 0.2745098f);
        m_InputSendCollider.enabled = isActive;
        m_InputSendBtnCountLabelObj.SetActive(!isActive);
    }

    /// <summary>
    /// Counts down in one-second steps of scaled time. With an interval of 3 the label shows 3, 2,
    /// 1, 0 and the button is enabled after 3 seconds. With 2.5 it shows 2, 1, 0, 0 because the
    /// cast to long truncates, and it is enabled after 3 seconds.
    /// </summary>
    IEnumerator ActivateSendBtn()
    {
        double time = 0;
        double maxTime = GL.Inst.ChattingMgr.ChatSendMessageInterval;

        m_InputSendBtnCountLabel.text = StringUtil.GetCountString((long)maxTime);
        WaitForSeconds wait = new WaitForSeconds(1.0f);
        while (time < maxTime)
        {
            yield return wait;
            ++time;
            m_InputSendBtnCountLabel.text = StringUtil.GetCountString((long)(maxTime - time));
        }

        SetSendButton(true);
    }

    /// <summary>
    /// Casts by numeric value, so ChattingType and ChattingMessageType must keep matching values
    /// for every tab.
    /// </summary>
    private ChattingMessageType GetChattingMessageType(ChattingType chattingType)
    {
        return (ChattingMessageType)chattingType;
    }

    /// <summary>
    /// Writes CheckChatMessage's result back into the input field while the user types.
    /// </summary>
    private void OnMessageInput(string text)
    {
        m_InputContentsInput.value = GL.Inst.ChattingMgr.CheckChatMessage(text);

        if (GL.Inst.IsDebugMode)
        {
            string message = m_InputContentsInput.value;
            int messageLength = message.Length;

            // In debug mode a command runs while the user types once it has more than 5
            // characters. "/c krx" changes the channel to "KR", but "/c kr" waits for Send, which
            // accepts exactly 5 characters. Any command clears the input.
            if (messageLength > 5 && message[0] == '/')
            {
                string cmd = message.Substring(1, 1);
                if (string.Equals(cmd, "c"))
                {
                    string channel = message.Substring(3, 2);
                    if (GL.Inst.ChattingMgr.ChangeCountryChannel(channel.ToUpper()))
                    {
                        m_ChatMessageItemDict[ChattingMessageType.Country].ResetMessageListItem();
                    }
                }
                ResetInputUIData();
                return;
            }
        }
    }

    /// <summary>
    /// Runs on the return key. It removes brackets first and then sends only if the send collider
    /// is enabled, so pressing Enter during the cooldown does nothing.
    /// </summary>
    private void InputSubmit()
    {
        OnInputContentsInput();

        if (m_InputSendCollider.enabled)
        {
            OnSendBtnClick();
        }
    }

    private void OnSendBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

        // Debug commands start with '/' and are never sent as chat. In "/c jp" the second
        // character picks the command and the characters at positions 3 and 4 give the channel
        // "JP". A country list that changes channel is rebuilt.
        if (GL.Inst.IsDebugMode)
        {
            string message = m_InputContentsInput.value;
            int messageLength = message.Length;

            if (messageLength > 0 && message[0] == '/')
            {
                if (messageLength >= 5)
                {
                    string cmd = message.Substring(1, 1);
                    if (string.Equals(cmd, "c"))
                    {
                        string channel = message.Substring(3, 2);
                        if (GL.Inst.ChattingMgr.ChangeCountryChannel(channel.ToUpper()))
                        {
                            m_ChatMessageItemDict[ChattingMessageType.Country].ResetMessageListItem();
                        }
                    }
                }
                    
                ResetInputUIData();
                return;
            }
            else
            {
                // In debug mode, a plain message is dropped when IsUserCountryCurrect is false:
                // the input and the country list are cleared and the user country is reset instead
                // of sending.
                if (false == GL.Inst.ChattingMgr.IsUserCountryCurrect())
                {
                    ResetInputUIData();
                    m_ChatMessageItemDict[ChattingMessageType.Country].ClearMessageListItem();
                    GL.Inst.ChattingMgr.ResetUserCountry();
                    return;
                }
            }
        }

        // A player blocked from chatting gets the blocked message row instead of a send.
        if (false == m_UserInfoData.CanChatting())
        {
            UpdateChattingState();
            return;
        }

        // The same check runs again on the submitted text. A result that is empty or null after
        // the check is not sent.
        string chatMessage = m_InputContentsInput.value;
        chatMessage = GL.Inst.ChattingMgr.CheckChatMessage(chatMessage);

        if (string.IsNullOrEmpty(chatMessage))
        {
            return;
        }

        if (false == GL.Inst.ChattingMgr.CheckChatMessageFilter(chatMessage))
        {
            GL.Inst.ShowAlertPopup(MessageStringType.InvalidInputFilterTitle, MessageStringType.InvalidInputFilterMessage);
            return;
        }

        // The input is cleared and the button locked before the request, so a second click cannot
        // send the same text again while the request is pending.
        ResetInputUIData();
        SetSendButton(false);
        GL.Inst.ChattingMgr.RequestSendMessage(chatMessage, RequestSendMessageCallBack);
    }

    /// <summary>
    /// The cooldown starts after every callback, whether the check passes or fails, so the send
    /// button always comes back after the interval.
    /// </summary>
    private void RequestSendMessageCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            ChatSendMessageCBData chatCbData = cbData as ChatSendMessageCBData;
            // Result code 1 shows a private-message error for the current tab and drops the
            // private target. The Country tab has no case and keeps the Common text. Result code 2
            // shows the filter alert.
            if (chatCbData.SendResCode == 1)
            {
                MessageStringType messageType = MessageStringType.ChattingPrivateErrorCommonMessage;

                switch (m_ChattingPopup.TabToMessageType())
                {
                    case ChattingMessageType.Common:
                        messageType = MessageStringType.ChattingPrivateErrorCommonMessage;
                        break;
                    case ChattingMessageType.Kingdom:
                        messageType = MessageStringType.ChattingPrivateErrorKingdomMessage;
                        break;
                    case ChattingMessageType.Guild:
                        messageType = MessageStringType.ChattingPrivateErrorGuildMessage;
                        break;
                }

                GL.Inst.ShowAlertPopup(MessageStringType.ChattingPrivateErrorTitle, messageType);
                SetPrivateUserNickName(string.Empty);
            }
            else if (chatCbData.SendResCode == 2)
            {
                GL.Inst.ShowAlertPopup(MessageStringType.InvalidInputFilterTitle, MessageStringType.InvalidInputFilterMessage);
            }
        }

        StartCoroutine(ActivateSendBtn());
    }

    /// <summary>
    /// On error, the alert callback hides the loading popup and closes the chat popup. A joined
    /// guild also needs the building list before the guild UI is set, so the loading popup stays up
    /// until that callback.
    /// </summary>
    private void MyGuildInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, MyGuildInfoErrorAlertCallBack))
        {
            if (DM.Inst.GuildData.HasJoinedGuild)
            {
                GL.Inst.HttpNetMgr.GuildBuildingList(GuildBuildingListCallBack);
            }
            else
            {
                GL.Inst.HideLoadingPopup();
                SetGuildChattingUI();
            }
        }
    }

    /// <summary>
    /// Hides the loading popup and sets the guild UI whatever cbData holds.
    /// </summary>
    private void GuildBuildingListCallBack(CommonCBData cbData)
    {
        GL.Inst.HideLoadingPopup();
        SetGuildChattingUI();
    }

    private void MyGuildInfoErrorAlertCallBack(bool ok)
    {
        GL.Inst.HideLoadingPopup();
        m_ChattingPopup.ClosePopup();
    }

    /// <summary>
    /// After the advertisement confirmation was declined, this button opens the reward flow again.
    /// Otherwise it shows the remaining wait time in an alert.
    /// </summary>
    private void OnWaitBtnClick()
    {
        if (m_IsADWaitNext)
        {
            OnRecvBtnClick();
            return;
        }

        // In debug mode, clicking copies the current tab's message list to the clipboard through
        // GetTotalMessage.
        if (GL.Inst.IsDebugMode)
        {
            m_ChatMessageItemDict[m_ChattingPopup.TabToMessageType()].GetTotalMessage();
        }

        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        long remainingSeconds = m_UserInfoData.ADTimeRemainingSeconds;
        System.TimeSpan span = GL.Inst.TimeMgr.GetTimeSpan(remainingSeconds);
        string waitADMessage = string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.WaitRewardADMessage), StringUtil.GetBuildTimeString(span));
        GL.Inst.ShowAlertPopup(MessageStringType.WaitRewardADTitle, waitADMessage);
    }

    /// <summary>
    /// Opens the loading popup and asks for the advertisement reward info.
    /// AdvertisementRewardInfoCallBack continues the flow.
    /// </summary>
    private void OnRecvBtnClick()
    {
        if (GL.Inst.IsDebugMode)
        {
            m_ChatMessageItemDict[m_ChattingPopup.TabToMessageType()].GetTotalMessage();
        }

        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.AdvertisementRewardInfo(AdvertisementRewardInfoCallBack);
    }

    private void OnAllBtnClick()
    {
    }

    /// <summary>
    /// A cancelled nickname prompt changes nothing, and the player's own nickname is rejected with
    /// an alert.
    /// </summary>
    private void OnPrivateNickNameInputClickCallBack(bool isOK, string nickName)
    {
        if (false == isOK)
        {
            return;
        }

        if (nickName == m_UserInfoData.NickName)
        {
            GL.Inst.ShowAlertPopup(MessageStringType.InvalidNickNameTitle, MessageStringType.ChattingPrivateMyselfMessage);
            return;
        }

        SetPrivateUserNickName(nickName);
    }

    /// <summary>
    /// Goes back to public mode. The stored nickname stays in the dictionary.
    /// </summary>
    private void OnPrivateBtnClick()
    {
        SetPrivateMessageUI(false);
    }

    #endregion

    #region 광고 보기 처리

    /// <summary>
    /// The loading popup is hidden only when CheckNTCommonCBData passes. Code 0 refreshes the wait
    /// label and offers the video through a tip popup that shows the reward icon and amount. Code 1
    /// clears the declined state and reports a failure. Any other code shows the generic alert.
    /// </summary>
    private void AdvertisementRewardInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            m_ConfigData.ShowADReward = true;
            AdvertisementRewardInfoCBData advertisementRewardInfoCBData = cbData as AdvertisementRewardInfoCBData;
            switch (advertisementRewardInfoCBData.RewardResCode)
            {
                case 0:
                    {
                        UpdateADTimeUIData();
                        CommonRewardBase rewardData = m_UserInfoData.ADRewardData;
                        string rewardText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.ShowADVideoMessage), StringUtil.GetRewardTypeString(rewardData.RewardType), StringUtil.GetCountString(COUNT_MAX_AD_REWARD, rewardData.RewardCount));
                        SpriteMessageData[] spriteMessageDataArr = new SpriteMessageData[]
                        {
                            new SpriteMessageData(SNConst.GetQuestRewardIconSpriteName(rewardData.RewardType), SNConst.GetQuestRewardIconSpriteScale(rewardData.RewardType), rewardText),
                        };

                        GL.Inst.ShowTipConfirmPopup(MessageStringType.ShowADVideoTitle, MessageStringType.ShowADVideoTip, spriteMessageDataArr, ADStartCallBack);
                        break;
                    }
                case 1:
                    m_IsADWaitNext = false;
                    GL.Inst.ShowAlertPopup(MessageStringType.FailShowADVideoTitle, MessageStringType.FailShowADVideoMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Declining marks the wait button to reopen this flow. Accepting clears that mark and starts
    /// the video coroutine.
    /// </summary>
    private void ADStartCallBack(bool isOK)
    {
        if (false == isOK)
        {
            m_IsADWaitNext = true;
            return;
        }

        m_IsADWaitNext = false;
        StartCoroutine(PlayADMovie());
    }

    /// <summary>
    /// Code 0 needs no action here. Code 1 reports that the reward was already received, and any
    /// other code shows the generic alert.
    /// </summary>
    private void AdvertisementRewardReceiveCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            AdvertisementRewardReceiveCBData advertisementRewardReceiveCBData = cbData as AdvertisementRewardReceiveCBData;
            switch (advertisementRewardReceiveCBData.ReceiveResCode)
            {
                case 0:
                    break;
                case 1:
                    GL.Inst.ShowAlertPopup(MessageStringType.AlreadyRewardADTitle, MessageStringType.AlreadyRewardADMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Waits one frame before ShowRewardVideoAd. The callback passed to it shows the loading popup
    /// and requests the reward, and AdvertisementRewardReceiveCallBack handles the reply.
    /// </summary>
    IEnumerator PlayADMovie()
    {
        yield return null;
        GL.Inst.GoogleADMgr.ShowRewardVideoAd(() =>
        {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.AdvertisementRewardReceive(AdvertisementRewardReceiveCallBack);
        });
    }

    /// <summary>
    /// Remaining seconds above 0 show the wait button, otherwise the receive button. The time label
    /// is cleared here and filled by UpdateADTimeUIData.
    /// </summary>
    public void UpdateADUIData()
    {
        m_IsADWait = (m_UserInfoData.ADTimeRemainingSeconds > 0);
        m_RecvBtnObj.SetActive(!m_IsADWait);
        m_WaitBtnObj.SetActive(m_IsADWait);

        m_RecvBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.ADRewardRecv);
        m_WaitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.ADRewardWait);

        m_WaitBtnTimeLabel.text = string.Empty;
    }

    /// <summary>
    /// Called on each timer tick. With remaining seconds 2, 1, 0, the label shows 2 and 1. At 0,
    /// m_IsADWait is still true, so UpdateADUIData swaps to the receive button and sets m_IsADWait
    /// to false, and later ticks at 0 do nothing.
    /// </summary>
    public void UpdateADTimeUIData()
    {
        long remainingSeconds = m_UserInfoData.ADTimeRemainingSeconds;
        if (remainingSeconds > 0)
        {
            System.TimeSpan span = GL.Inst.TimeMgr.GetTimeSpan(remainingSeconds);
            m_WaitBtnTimeLabel.text = StringUtil.GetBuildTimeString(span);
        }
        else if (m_IsADWait)
        {
            UpdateADUIData();
        }
    }

    #endregion

    #region OnInput Func

    /// <summary>
    /// Removes every square bracket, so "a[b]c" becomes "abc", before OnMessageInput checks the
    /// text and writes it back.
    /// </summary>
    private void OnInputContentsInput()
    {
        string input = m_InputContentsInput.value;

        input = input.Replace("[", string.Empty);
        input = input.Replace("]", string.Empty);

        OnMessageInput(input);
    }

    #endregion


    /// <summary>
    /// Holds the state of one channel's panel. It keeps the item UIs in top-to-bottom order, the
    /// number of date-separator items among them, the time of the last appended message and the
    /// highest message ID already shown.
    /// </summary>
    private class ChattingMessageItemData
    {
        private ChattingMessageType m_MessageType = ChattingMessageType.None;
        private GameObject m_PanelObj = null;
        private List<ChattingMessageItemUI> m_ItemUIList = null;
        private ChattingPopupContentsUI m_ContentsUI = null;

        private GameObject m_ItemSrcObj = null;
        private UIPanel m_ItemPanel = null;
        private UIScrollView m_ItemDraggablePanel = null;

        /// <summary>
        /// Number of TimeSplit items in m_ItemUIList. The trimming in SetMessageListItem leaves
        /// them out of the item limit.
        /// </summary>
        private int m_DateSpliteCount = 0;
        /// <summary>
        /// The default DateTime means no message has been appended yet, which makes the next
        /// message start with a date separator.
        /// </summary>
        private System.DateTime m_BeforeDateTime = new System.DateTime();
        /// <summary>
        /// -1 means nothing shown yet. SetMessageListItem skips any message whose ID is at or below
        /// this value.
        /// </summary>
        private long m_LastMsgID = -1;

        public long LastMsgID
        {
            get
            {
                return m_LastMsgID;
            }
        }

        public ChattingMessageType MessageType
        {
            get
            {
                return m_MessageType;
            }
        }

        public GameObject ItemPanelObj
        {
            get
            {
                return m_PanelObj;
            }
        }

        public List<ChattingMessageItemUI> ItemUIList
        {
            get
            {
                return m_ItemUIList;
            }
        }

        public ChattingMessageItemData(ChattingMessageType messageType, GameObject panelObj, ChattingPopupContentsUI contentsUI)
        {
            m_MessageType = messageType;
            m_PanelObj = panelObj;
            m_ItemUIList = new List<ChattingMessageItemUI>();
            m_ContentsUI = contentsUI;
            m_DateSpliteCount = 0;
            m_BeforeDateTime = new System.DateTime();
            // The item template inside the cloned panel, hidden by SetMessageListItem and cloned
            // for every row.
            m_ItemSrcObj = m_PanelObj.transform.Find("ChattingItemUI").gameObject;
            m_ItemPanel = m_PanelObj.GetComponent<UIPanel>();
            m_ItemDraggablePanel = m_PanelObj.GetComponent<UIScrollView>();
            m_LastMsgID = -1;
        }

        /// <summary>
        /// Destroys all rows and clears the last ID and date state, so the whole message list is
        /// appended again from the start.
        /// </summary>
        public void ResetMessageListItem()
        {
            foreach (ChattingMessageItemUI itemUI in m_ItemUIList)
            {
                Object.Destroy(itemUI.gameObject);
            }
            m_ItemUIList.Clear();
            m_LastMsgID = -1;
            m_DateSpliteCount = 0;
            m_BeforeDateTime = new System.DateTime();

            // The list is rebuilt at once only for the visible panel. A hidden panel is filled
            // from its first message the next time SetMessageListItem runs.
            if (m_PanelObj.activeSelf)
            {
                SetMessageListItem();
            }
        }

        /// <summary>
        /// Destroys the rows but keeps m_LastMsgID and m_BeforeDateTime. The next
        /// SetMessageListItem therefore adds only messages newer than the last ID, and adds no date
        /// separator unless the day changes.
        /// </summary>
        public void ClearMessageListItem()
        {
            foreach (ChattingMessageItemUI itemUI in m_ItemUIList)
            {
                Object.Destroy(itemUI.gameObject);
            }
            m_ItemUIList.Clear();
        }

        /// <summary>
        /// Appends only messages whose ID is above m_LastMsgID, with a date separator before the
        /// first message and wherever DateDayDiff reports a new day. It then trims the oldest rows
        /// and scrolls, and records the newest ID for the next call.
        /// </summary>
        public void SetMessageListItem()
        {
            List<ChattingMessageData> messageList = GL.Inst.ChattingMgr.GetMessageDataList(m_MessageType);

            // Read before the panel is activated, so it tells whether the panel was already on
            // screen. That decides the scrolling below.
            bool alreadyActive = m_PanelObj.activeSelf;
            m_PanelObj.SetActive(true);
            m_ItemSrcObj.SetActive(false);
            foreach (ChattingMessageData messageData in messageList)
            {
                if (messageData.MessageID <= m_LastMsgID)
                {
                    continue;
                }

                if (m_BeforeDateTime == new System.DateTime() || GL.Inst.TimeMgr.DateDayDiff(m_BeforeDateTime, messageData.CreatedTime))
                {
                    AppendMessageListDummyItem(messageData.CreatedTime);
                }

                m_BeforeDateTime = messageData.CreatedTime;
                AppendMessageListItem(messageData);
            }

            // Counts only real messages against MaxListItemCount. Example with a limit of 50 and
            // rows [separator, m1 … m51]: 51 > 50, so the separator is removed with the count
            // dropping to 0, which still leaves 51. Then m1 is removed, which leaves 50.
            while ((m_ItemUIList.Count - m_DateSpliteCount) > GL.Inst.ChattingMgr.MaxListItemCount)
            {
                ChattingMessageItemUI itemUI = m_ItemUIList[0];
                if (itemUI.m_MessageData.MessageType == ChattingMessageType.TimeSplit)
                {
                    --m_DateSpliteCount;
                }
                DestroyChattingListItem(m_ItemUIList[0]);
                m_ItemUIList.RemoveAt(0);
            }

            // An already visible panel with no messages only refreshes its scrollbars. A visible
            // panel jumps to the bottom only if the user was near the bottom (scroll value above
            // 0.95). A newly shown panel always jumps to the bottom.
            if (alreadyActive && messageList.Count <= 0)
            {
                m_ItemDraggablePanel.UpdateScrollbars(true);
            }
            else
            {
                if (alreadyActive)
                {
                    if (m_ItemDraggablePanel.verticalScrollBar.value > 0.95f)
                    {
                        m_ItemDraggablePanel.ResetPosition();

                        // A bar size below 1 means the content is taller than the view. Only then
                        // is the drag amount set to the bottom, first without and then with a
                        // scrollbar update.
                        if (((UIScrollBar)m_ItemDraggablePanel.verticalScrollBar).barSize < 1.0f)
                        {
                            m_ItemDraggablePanel.SetDragAmount(0f, 1f, false);
                            m_ItemDraggablePanel.SetDragAmount(0f, 1f, true);
                        }
                    }
                }
                else
                {
                    m_ItemDraggablePanel.ResetPosition();

                    if (((UIScrollBar)m_ItemDraggablePanel.verticalScrollBar).barSize < 1.0f)
                    {
                        m_ItemDraggablePanel.SetDragAmount(0f, 1f, false);
                        m_ItemDraggablePanel.SetDragAmount(0f, 1f, true);
                    }
                }
            }
            // Taken from ChattingMgr after appending, so the next call skips everything already in
            // the list.
            m_LastMsgID = GL.Inst.ChattingMgr.GetLastMsgID(m_MessageType);
        }

        /// <summary>
        /// Copies one line per row, date separators included, to the system clipboard through
        /// GUIUtility.systemCopyBuffer.
        /// </summary>
        public void GetTotalMessage()
        {
            StringBuilder sb = new StringBuilder();
            foreach (ChattingMessageItemUI itemUI in m_ItemUIList)
            {
                sb.AppendFormat("{0}\n", itemUI.MessageString);
            }

            GUIUtility.systemCopyBuffer = sb.ToString();
        }

        private void AppendMessageListItem(ChattingMessageData messageData)
        {
            ChattingMessageItemUI lastUI = GetLastMessageItemUI();

            GameObject itemObj = Object.Instantiate(m_ItemSrcObj);
            itemObj.transform.parent = m_ItemSrcObj.transform.parent;

            Vector3 vector3 = m_ItemSrcObj.transform.localPosition;
            // Each row goes right below the previous one: with the last row at y -40 and a printed
            // height of 60, the new row is at -100. The first row uses the template's position.
            vector3.y = (lastUI == null) ? vector3.y : lastUI.transform.localPosition.y - lastUI.PrintedHeight;
            itemObj.transform.localPosition = vector3;
            // The component's fields are set while the object is inactive, so they are in place
            // before the row is enabled.
            itemObj.SetActive(false);

            ChattingMessageItemUI itemUI = itemObj.AddComponent<ChattingMessageItemUI>();
            itemUI.m_ContentsUI = m_ContentsUI;
            itemUI.m_UserInfoData = m_ContentsUI.m_UserInfoData;
            itemUI.m_MessageData = messageData;
            itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
            
            m_ItemUIList.Add(itemUI);
            itemObj.SetActive(true);
        }

        /// <summary>
        /// Same placement as AppendMessageListItem, but the row carries a TimeSplit entry with only
        /// the date set, and it raises m_DateSpliteCount so trimming can leave it out.
        /// </summary>
        private void AppendMessageListDummyItem(System.DateTime dummyTime)
        {
            ChattingMessageData dummyData = new ChattingMessageData();
            dummyData.MessageType = ChattingMessageType.TimeSplit;
            dummyData.CreatedTime = dummyTime;

            ChattingMessageItemUI lastUI = GetLastMessageItemUI();

            GameObject itemObj = Object.Instantiate(m_ItemSrcObj);
            itemObj.transform.parent = m_ItemSrcObj.transform.parent;

            Vector3 vector3 = m_ItemSrcObj.transform.localPosition;
            vector3.y = (lastUI == null) ? vector3.y : lastUI.transform.localPosition.y - lastUI.PrintedHeight;
            itemObj.transform.localPosition = vector3;
            itemObj.SetActive(false);

            ChattingMessageItemUI itemUI = itemObj.AddComponent<ChattingMessageItemUI>();
            itemUI.m_ContentsUI = m_ContentsUI;
            itemUI.m_UserInfoData = m_ContentsUI.m_UserInfoData;
            itemUI.m_MessageData = dummyData;
            itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;

            m_ItemUIList.Add(itemUI);
            ++m_DateSpliteCount;
            itemObj.SetActive(true);
        }

        /// <summary>
        /// Returns the bottom row, or null when the list is empty.
        /// </summary>
        private ChattingMessageItemUI GetLastMessageItemUI()
        {
            return m_ItemUIList.Count > 0 ? m_ItemUIList[m_ItemUIList.Count - 1] : null;
        }

        /// <summary>
        /// Moves every sibling below the removed row up by that row's height: with the removed row
        /// at y 0 and a height of 60, a row at -60 moves to 0. The caller removes the item from
        /// m_ItemUIList.
        /// </summary>
        private void DestroyChattingListItem(ChattingMessageItemUI itemUI)
        {
            GameObject deleteObj = itemUI.gameObject;
            float deleteHeight = itemUI.PrintedHeight;
            float delatePosition = deleteObj.transform.localPosition.y;

            Vector3 vector3 = Vector3.zero;
            // Iterates over every child of the list parent, not only the rows in m_ItemUIList.
            foreach (Transform obj in deleteObj.transform.parent)
            {
                if (obj.localPosition.y < delatePosition)
                {
                    vector3 = obj.localPosition;
                    vector3.y += deleteHeight;
                    obj.localPosition = vector3;
                }
            }

            // Object.Destroy takes effect at the end of the frame. The positions above are already
            // shifted, so the layout does not wait for it.
            Object.Destroy(deleteObj);
        }
    }
}
