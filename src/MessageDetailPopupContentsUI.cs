/*
 * Drives the detail view of one message inside a popup. It fills the sender, time, title and body
 * labels, can build a result image with cloned info boxes that list the message's items, pages
 * long bodies 300 lines at a time, and shows the action buttons that fit the message. Start
 * resolves child objects by path, wires button handlers by method name, then renders; UpdateUI
 * renders another message on the same component after destroying the clones kept in
 * m_NeedDestroyList. When the body is not loaded yet, rendering requests it from the server and
 * finishes in MessageDetailInfoCallBack. The button handlers send gift, resell, battle log,
 * family, guild invite, guild diplomacy and shrine exploration requests. Their callbacks read a
 * result code and show alerts, and on success they set RequestValue1 to -1 and repack the bottom
 * buttons with UpdateButtonPos.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using static GLEnum;

[AddComponentMenu("Project/Popup/MessageDetailPopup/MessageDetailPopupContentsUI")]
public class MessageDetailPopupContentsUI : MonoBehaviour
{
  
    /// <summary>
    /// Time in seconds that each reward effect in ShowGiftEffect takes to move. It is also the base
    /// of that method's returned total, which adds 0.5 for each gift after the first.
    /// </summary>
    private const float                     DURATION_GIFT_EFFECT            = 0.8f;
    /// <summary>
    /// Per-gift wait that ShowRewardGetHeroine uses before it checks hero rewards. With three gifts
    /// the coroutine waits 0.5 × 3 = 1.5 seconds.
    /// </summary>
    private const float                     DURATION_GIFT_EFFECT_GAB        = 0.5f;
    private const int                       LINE_PER_PAGE                   = 300;
    /// <summary>
    /// Horizontal distance between button slots in UpdateButtonPos. Slot i is placed at
    /// m_ButtonPos.x + 175 × i, so the fourth slot (i = 3) sits 525 units right of the first.
    /// </summary>
    private const int                       BUTTON_GAP                      = 175;

    // 외부 변수
    public MessageDetailPopup m_MessagePopup;
    /// <summary>
    /// Panel of the owning popup. FindGameObjects sets the scrollable contents panel's depth to
    /// this panel's depth plus one.
    /// </summary>
    public UIPanel m_MessagePopupPanel;
    
    /// <summary>
    /// Player data used for the shrine territory checks, the hero hiring line check before a gift
    /// claim, the primary territory fallback, and finding the previous or next message in
    /// ShowNextMessage.
    /// </summary>
    public UserInfoData m_UserInfoData;
    /// <summary>
    /// The message being shown. It must be assigned before Start runs, because Start renders it at
    /// once. UpdateUI replaces it, and several callbacks write back into it by setting
    /// RequestValue1 to -1 or marking the gift received.
    /// </summary>
    public UserMessageData m_UserMessageData;
    /// <summary>
    /// Fallback for prev/next paging. When m_UserInfoData has no adjacent message, ShowNextMessage
    /// hands the move to this list UI, with m_MessagePopup.UpdateMessageUI as the callback.
    /// </summary>
    public MessageListPopupContentsUI m_MessageListPopupContentsUI;
    // 로컬 변수
    public class ImageUIData
    {
        /// <summary>
        /// ImageUIData holds one info box of the result image: a localized heading and the item
        /// types listed under it. SetMessageImageUIData builds at most three of them, for resource,
        /// arm and booty items, and hands each one to a cloned MessageResultInfoUI.
        /// </summary>
        private string                          m_InfoTitle;
        /// <summary>
        /// Kept in insertion order. ItemTypes copies it into a new array on every read, so callers
        /// get an array and not this list.
        /// </summary>
        private List<MessageItemType>           m_itemTypeList;

        /// <summary>
        /// The list is created here so the SetItemTypeList overloads can append at once; a new
        /// instance starts with no item types.
        /// </summary>
        public ImageUIData()
        {
            m_itemTypeList = new List<MessageItemType>();
        }

        public string InfoTitle
        {
            get
            {
                return m_InfoTitle;
            }
            set
            {
                m_InfoTitle = value;
            }
        }
        /// <summary>
        /// Read once per info box in SetMessageImageUIData and stored in
        /// MessageResultInfoUI.m_MessageItemData.
        /// </summary>
        public MessageItemType[] ItemTypes
        {
            get
            {
                return m_itemTypeList.ToArray();
            }
        }

        /// <summary>
        /// The three overloads convert a category enum back to MessageItemType by name with
        /// Enum.Parse. Each value's name must exist in MessageItemType, or Enum.Parse throws
        /// ArgumentException; values from ItemTypeParse were parsed from MessageItemType names.
        /// Calling an overload twice appends the types again, so entries repeat.
        /// </summary>
        public void SetItemTypeList(List<MessageItemArmType> typeList)
        {
            foreach (MessageItemArmType type in typeList)
            {
                m_itemTypeList.Add((MessageItemType)System.Enum.Parse(typeof(MessageItemType), type.ToString()));
            }
        }

        /// <summary>
        /// Same name-based conversion as the arm overload, here for resource types. The order of
        /// typeList is kept.
        /// </summary>
        public void SetItemTypeList(List<MessageItemResourceType> typeList)
        {
            foreach (MessageItemResourceType type in typeList)
            {
                m_itemTypeList.Add((MessageItemType)System.Enum.Parse(typeof(MessageItemType), type.ToString()));
            }
        }

        /// <summary>
        /// Same conversion for booty types. ItemTypeParse fills the booty list only with types
        /// whose count is nonzero.
        /// </summary>
        public void SetItemTypeList(List<MessageItemBootyType> typeList)
        {
            foreach (MessageItemBootyType type in typeList)
            {
                m_itemTypeList.Add((MessageItemType)System.Enum.Parse(typeof(MessageItemType), type.ToString()));
            }
        }
    }

    /// <summary>
    /// Root found under "Anchor_MM/Offset/Anchor_M". Every other lookup in FindGameObjects starts
    /// from this object or from one of its children.
    /// </summary>
    GameObject m_AnchorMObj;
    GameObject m_ContentsUIObj;
    GameObject m_ButtonUIObj;
    GameObject m_TopButtonUIObj;

    GameObject m_SenderTitleLabelObj;
    GameObject m_SenderLabelObj;

    GameObject m_TimeTitleLabelObj;
    GameObject m_TimeLabelObj;

    GameObject m_TitleTitleLabelObj;
    GameObject m_TitleLabelObj;

    GameObject m_ContentsTitleLabelObj;
    /// <summary>
    /// Scrollable panel that holds the body label, background, paging buttons and result image. Its
    /// UIPanel and UIScrollView are both read from this object.
    /// </summary>
    GameObject m_ContentsPanelObj;
    GameObject m_ContentsLabelObj;
    GameObject m_ContentsBGSpriteObj;
    /// <summary>
    /// Up and Down page the body by LINE_PER_PAGE lines. SetUpdateUIData hides them, and
    /// SetContentsUIData shows them only when there is more than one page.
    /// </summary>
    GameObject m_ContentsUpButtonObj;
    GameObject m_ContentsDownButtonObj;

    /// <summary>
    /// Container of the result image. It starts hidden, and SetMessageImageUIData shows it only on
    /// page 0 and only for an image type that has a case of its own.
    /// </summary>
    GameObject m_ResultUIObj;
    GameObject m_ResultUIBGTextureObj;
    GameObject m_ResultTitleLabelObj;
    /// <summary>
    /// Template for the info boxes. It stays inactive and SetMessageImageUIData clones it once per
    /// ImageUIData, so each clone also starts inactive until its fields are set.
    /// </summary>
    GameObject m_ResultInfoUISrcObj;
    GameObject m_ResultInfoUIBGObj;

    GameObject m_KeepButtonObj;
    GameObject m_KeepButtonLabelObj;

    GameObject m_DeleteButtonObj;
    GameObject m_DeleteButtonLabelObj;

    GameObject m_CloseButtonObj;
    GameObject m_CloseButtonLabelObj;

    GameObject m_GiftButtonObj;
    GameObject m_GiftButtonLabelObj;

    GameObject m_LogButtonObj;
    GameObject m_LogButtonLabelObj;

    /// <summary>
    /// Shown instead of the gift button when the gift can be resold; m_HeroSellCountLabelObj shows
    /// the amount from GetDiaFromSellHeroGift.
    /// </summary>
    GameObject m_HeroSellButtonObj;
    GameObject m_HeroSellButtonLabelObj;
    GameObject m_HeroSellCountLabelObj;

    GameObject m_AcceptButtonObj;
    GameObject m_AcceptButtonLabelObj;

    GameObject m_RefuseButtonObj;
    GameObject m_RefuseButtonLabelObj;

    GameObject m_ForwardButtonObj;
    GameObject m_ForwardButtonLabelObj;

    /// <summary>
    /// Prev and Next move to another message, while Up and Down page within the current body.
    /// </summary>
    GameObject m_PrevButtonObj;
    GameObject m_NextButtonObj;
    GameObject m_ReplyButtonObj;

    UILabel m_SenderTitleLabel;
    UILabel m_SenderLabel;

    UILabel m_TimeTitleLabel;
    UILabel m_TimeLabel;

    UILabel m_TitleTitleLabel;
    UILabel m_TitleLabel;

    UILabel m_ContentsTitleLabel;
    UIPanel m_ContentsPanel;
    UIScrollView m_ContentsDraggablePanel;
    UILabel m_ContentsLabel;
    UISprite m_ContentsBGSprite;

    UITexture m_ResultUIBGTexture;
    UILabel m_ResultTitleLabel;
    UISprite m_ResultInfoUIBG;

    UILabel m_KeepButtonLabel;
    UILabel m_DeleteButtonLabel;
    UILabel m_CloseButtonLabel;
    UILabel m_GiftButtonLabel;
    UILabel m_LogButtonLabel;
    UILabel m_AcceptButtonLabel;
    UILabel m_RefuseButtonLabel;
    UILabel m_HeroSellButtonLabel;
    UILabel m_HeroSellCountLabel;
    UILabel m_ForwardButtonLabel;

    /// <summary>
    /// Number of body pages; -1 means not computed yet. It is set when m_SplitContents is first
    /// filled for a message, and Start and UpdateUI reset it to -1.
    /// </summary>
    int m_PageCount;
    /// <summary>
    /// Page on display, -1 before the first paged render. SetContentsUIData compares the requested
    /// page with it to choose the scroll bar end, so it is updated only after that comparison.
    /// </summary>
    int m_CurrPage;
    

    /// <summary>
    /// Body split on '\n', computed once per message and reused for every page. Null marks that the
    /// split and the page count must be done again.
    /// </summary>
    string[] m_SplitContents;

    /// <summary>
    /// ItemTypeParse refills these three lists on each page-0 render, and SetMessageImageUIData
    /// reads them to build info boxes. An empty list means no box for that category.
    /// </summary>
    List<MessageItemArmType> m_ArmTypeList;
    List<MessageItemResourceType> m_ResourceTypeList;
    List<MessageItemBootyType> m_BootyTypeList;

    /// <summary>
    /// Info box clones created by SetMessageImageUIData. UpdateUI destroys them with
    /// DestroyImmediate before it shows another message.
    /// </summary>
    List<GameObject> m_NeedDestroyList;

    /// <summary>
    /// Value the server returns after a successful gift claim. The share calls in
    /// ShowRewardGetHeroine and ShowNewHeroPopup read it, so it has to be stored before they run.
    /// </summary>
    long m_HiredLogID;

    /// <summary>
    /// URL click handler on the body label. FindGameObjects disables it, and SetUIData enables it
    /// only for Notice messages.
    /// </summary>
    UILabelOpenURLOnClickExtend m_OpenUrlExtend;

    /// <summary>
    /// Local position of the Delete button, captured in FindGameObjects. UpdateButtonPos uses it as
    /// slot 0 and offsets the other slots from it.
    /// </summary>
    Vector3 m_ButtonPos;
    #region LIFE_CYCLE
    /// <summary>
    /// Start needs m_UserMessageData, m_MessagePopupPanel and the other public references assigned
    /// beforehand, because FindGameObjects reads the panel depth and SetUIData reads the message at
    /// once. Objects must be found before handlers are wired and labels are filled. SetUIData hides
    /// the log, accept and paging buttons, and SetContentsUIData then turns back on the ones that
    /// are needed.
    /// </summary>
    void Start()
    {        
        // The -1 page values and the null split mark the body as not yet paged, so the first
        // SetContentsUIData call splits the text and computes the page count.
        m_PageCount             = -1;
        m_CurrPage              = -1;
        m_SplitContents         = null;
        m_ArmTypeList           = new List<MessageItemArmType>();
        m_ResourceTypeList      = new List<MessageItemResourceType>();
        m_BootyTypeList         = new List<MessageItemBootyType>();
        m_NeedDestroyList       = new List<GameObject>();
        m_HiredLogID            = 0;
        m_GuildData             = null;
        m_DiplomacyReqData      = null;
        m_IsAccept              = false;


        FindGameObjects();

        // Script Init
        InitScripts();

        // UI 세팅
        SetUIData();
        // Page 0 is the only page that builds the result image. If the body is not loaded yet,
        // this call starts a server request instead, and the rest happens in
        // MessageDetailInfoCallBack.
        SetContentsUIData(0);


    }

    /// <summary>
    /// Reuses this component for another message without running Start again. The found objects and
    /// wired handlers stay, and the per-message state is reset. m_HiredLogID, m_IsAccept and the
    /// guild fields keep their values.
    /// </summary>
    public void UpdateUI(UserMessageData userMessageData)
    {
        // The clones must be gone before SetContentsUIData(0) builds new ones; otherwise the
        // previous message's boxes would stay under the new image. DestroyImmediate removes them
        // within this call.
        foreach(GameObject obj in m_NeedDestroyList)
        {
            Object.DestroyImmediate(obj);
        }
        m_NeedDestroyList.Clear();

        m_UserMessageData = userMessageData;
        // Keeps the owning popup's UserMessageData in step with the message shown here.
        m_MessagePopup.UserMessageData = userMessageData;

        // Clearing these makes SetContentsUIData split the new body and count its pages again; a
        // leftover m_SplitContents would page the old text.
        m_PageCount = -1;
        m_CurrPage = -1;
        m_SplitContents = null;
        m_ArmTypeList = new List<MessageItemArmType>();
        m_ResourceTypeList = new List<MessageItemResourceType>();
        m_BootyTypeList = new List<MessageItemBootyType>();

        // UI 세팅
        SetUIData();
        SetContentsUIData(0);
    }

    

	#endregion // LIFE_CYCLE

    #region UI_SETTING

    /// <summary>
    /// The lookups use fixed child paths. Transform.Find returns null for a missing path, and the
    /// following .gameObject then throws NullReferenceException, so renaming or moving these
    /// objects in the hierarchy breaks Start.
    /// </summary>
    void FindGameObjects()
    {
        m_AnchorMObj                    = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
        m_ContentsUIObj                 = m_AnchorMObj.transform.Find("ContentsUI").gameObject;
        m_ButtonUIObj                   = m_AnchorMObj.transform.Find("ButtonUI").gameObject;
        m_TopButtonUIObj                = m_AnchorMObj.transform.Find("TopButtonUI").gameObject;
        
        m_SenderTitleLabelObj           = m_ContentsUIObj.transform.Find("Sender/LabelOffset/TitleLabel").gameObject;
        m_SenderLabelObj                = m_ContentsUIObj.transform.Find("Sender/LabelOffset/ContentsLabel").gameObject;
        
        m_TimeTitleLabelObj             = m_ContentsUIObj.transform.Find("Time/LabelOffset/TitleLabel").gameObject;
        m_TimeLabelObj                  = m_ContentsUIObj.transform.Find("Time/LabelOffset/ContentsLabel").gameObject;
            
        m_TitleTitleLabelObj            = m_ContentsUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_TitleLabelObj                 = m_ContentsUIObj.transform.Find("Title/LabelOffset/ContentsLabel").gameObject;

        m_ContentsTitleLabelObj         = m_ContentsUIObj.transform.Find("Contents/LabelOffset/TitleLabel").gameObject;
        m_ContentsPanelObj              = m_ContentsUIObj.transform.Find("Contents/ContentsPanel").gameObject;
        m_ContentsLabelObj              = m_ContentsPanelObj.transform.Find("LabelOffset/ContentsLabel").gameObject;
        m_ContentsBGSpriteObj           = m_ContentsPanelObj.transform.Find("BGSprite").gameObject;
        m_ContentsUpButtonObj           = m_ContentsPanelObj.transform.Find("Up").gameObject;
        m_ContentsDownButtonObj         = m_ContentsPanelObj.transform.Find("Down").gameObject;
        
        m_ResultUIObj                   = m_ContentsPanelObj.transform.Find("ResultUI").gameObject;
        m_ResultUIBGTextureObj          = m_ResultUIObj.transform.Find("BGTexture").gameObject;
        m_ResultTitleLabelObj           = m_ResultUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_ResultInfoUISrcObj            = m_ResultUIObj.transform.Find("ResultInfoUI").gameObject;
        m_ResultInfoUIBGObj             = m_ResultInfoUISrcObj.transform.Find("BGSprite").gameObject;
        
        m_KeepButtonObj                 = m_ButtonUIObj.transform.Find("Keep").gameObject;
        m_KeepButtonLabelObj            = m_KeepButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_DeleteButtonObj               = m_ButtonUIObj.transform.Find("Delete").gameObject;
        m_DeleteButtonLabelObj          = m_DeleteButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_CloseButtonObj                = m_ButtonUIObj.transform.Find("Close").gameObject;
        m_CloseButtonLabelObj           = m_CloseButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
 
        m_GiftButtonObj                 = m_ButtonUIObj.transform.Find("Gift").gameObject;
        m_GiftButtonLabelObj            = m_GiftButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_LogButtonObj                  = m_ButtonUIObj.transform.Find("Log").gameObject;
        m_LogButtonLabelObj             = m_LogButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_HeroSellButtonObj             = m_ButtonUIObj.transform.Find("HeroSell").gameObject;
        m_HeroSellButtonLabelObj        = m_HeroSellButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_HeroSellCountLabelObj         = m_HeroSellButtonObj.transform.Find("LabelOffset/CountLabel").gameObject;

        m_AcceptButtonObj               = m_ButtonUIObj.transform.Find("Accept").gameObject;
        m_AcceptButtonLabelObj          = m_AcceptButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
 
        m_RefuseButtonObj               = m_ButtonUIObj.transform.Find("Refuse").gameObject;
        m_RefuseButtonLabelObj          = m_RefuseButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        
        m_ForwardButtonObj               = m_TopButtonUIObj.transform.Find("Forward").gameObject;
        m_ForwardButtonLabelObj          = m_ForwardButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_PrevButtonObj                 = m_AnchorMObj.transform.Find("PagingButtonUI/Prev").gameObject;
        m_NextButtonObj                 = m_AnchorMObj.transform.Find("PagingButtonUI/Next").gameObject;
        m_ReplyButtonObj                = m_ContentsUIObj.transform.Find("Title/Reply").gameObject;

        m_SenderTitleLabel              = m_SenderTitleLabelObj.GetComponent<UILabel>();
        m_SenderLabel                   = m_SenderLabelObj.GetComponent<UILabel>();

        m_TimeTitleLabel                = m_TimeTitleLabelObj.GetComponent<UILabel>();
        m_TimeLabel                     = m_TimeLabelObj.GetComponent<UILabel>();

        m_TitleTitleLabel               = m_TitleTitleLabelObj.GetComponent<UILabel>();
        m_TitleLabel                    = m_TitleLabelObj.GetComponent<UILabel>();

        m_ContentsTitleLabel            = m_ContentsTitleLabelObj.GetComponent<UILabel>();
        m_ContentsPanel                 = m_ContentsPanelObj.GetComponent<UIPanel>();
        m_ContentsDraggablePanel        = m_ContentsPanelObj.GetComponent<UIScrollView>();
        m_ContentsLabel                 = m_ContentsLabelObj.GetComponent<UILabel>();
        m_ContentsBGSprite              = m_ContentsBGSpriteObj.GetComponent<UISprite>();

        m_ResultUIBGTexture             = m_ResultUIBGTextureObj.GetComponent<UITexture>();
        m_ResultTitleLabel              = m_ResultTitleLabelObj.GetComponent<UILabel>();
        m_ResultInfoUIBG                = m_ResultInfoUIBGObj.GetComponent<UISprite>();
        
        m_KeepButtonLabel               = m_KeepButtonLabelObj.GetComponent<UILabel>();
        m_DeleteButtonLabel             = m_DeleteButtonLabelObj.GetComponent<UILabel>();
        m_CloseButtonLabel              = m_CloseButtonLabelObj.GetComponent<UILabel>();
        m_GiftButtonLabel               = m_GiftButtonLabelObj.GetComponent<UILabel>();
        m_LogButtonLabel                = m_LogButtonLabelObj.GetComponent<UILabel>();
        m_AcceptButtonLabel             = m_AcceptButtonLabelObj.GetComponent<UILabel>();
        m_RefuseButtonLabel             = m_RefuseButtonLabelObj.GetComponent<UILabel>();
        m_HeroSellButtonLabel           = m_HeroSellButtonLabelObj.GetComponent<UILabel>();
        m_HeroSellCountLabel            = m_HeroSellCountLabelObj.GetComponent<UILabel>();
        m_ForwardButtonLabel            = m_ForwardButtonLabelObj.GetComponent<UILabel>();

        // The URL handler is turned off right after lookup, so it stays off until SetUIData finds
        // a Notice message.
        m_OpenUrlExtend                 = m_ContentsLabelObj.GetComponent<UILabelOpenURLOnClickExtend>();
        m_OpenUrlExtend.m_CanOpen       = false;

        // One above the popup panel, so the scrolling body draws over the popup's own widgets.
        m_ContentsPanel.depth           = m_MessagePopupPanel.depth + 1;

        // The template stays inactive. It is only a source for clones, and clones of an inactive
        // object start inactive.
        m_ResultInfoUISrcObj.SetActive(false);
        m_ResultUIObj.SetActive(false);

        // Captured before UpdateButtonPos ever moves the Delete button, so slot 0 keeps the
        // position the button has in the scene.
        m_ButtonPos = m_DeleteButtonObj.transform.localPosition;
    }

    /// <summary>
    /// Each handler is given by its method name as a string, so these strings have to match the
    /// On...BtnClick method names below.
    /// </summary>
    void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_KeepButtonObj, gameObject, "OnKeepBtnClick");
        GL.Inst.InstallButtonMsg(m_DeleteButtonObj, gameObject, "OnDeleteBtnClick");
        GL.Inst.InstallButtonMsg(m_CloseButtonObj, gameObject, "OnCloseBtnClick");
        GL.Inst.InstallButtonMsg(m_GiftButtonObj, gameObject, "OnGiftBtnClick");
        GL.Inst.InstallButtonMsg(m_LogButtonObj, gameObject, "OnLogBtnClick");
        GL.Inst.InstallButtonMsg(m_AcceptButtonObj, gameObject, "OnAcceptBtnClick");
        GL.Inst.InstallButtonMsg(m_RefuseButtonObj, gameObject, "OnRefuseBtnClick");
        GL.Inst.InstallButtonMsg(m_HeroSellButtonObj, gameObject, "OnHeroSellBtnClick");
        GL.Inst.InstallButtonMsg(m_ContentsUpButtonObj, gameObject, "OnUpBtnClick");
        GL.Inst.InstallButtonMsg(m_ContentsDownButtonObj, gameObject, "OnDownBtnClick");
        GL.Inst.InstallButtonMsg(m_ForwardButtonObj, gameObject, "OnForwardBtnClick");
        GL.Inst.InstallButtonMsg(m_ReplyButtonObj, gameObject, "OnReplyBtnClick");
        GL.Inst.InstallButtonMsg(m_PrevButtonObj, gameObject, "OnPrevBtnClick");
        GL.Inst.InstallButtonMsg(m_NextButtonObj, gameObject, "OnNextBtnClick");
    }

    /// <summary>
    /// Fills the fixed texts and header fields for the current message. The button states that can
    /// change later are left to SetUpdateUIData.
    /// </summary>
    void SetUIData()
    {
        // The Reply button is visible for received or sent messages, or when a target nickname
        // exists. OnReplyBtnClick chooses the name with the same three tests, so the two must be
        // changed together.
        m_ReplyButtonObj.SetActive(m_UserMessageData.IsUserRecvMessage || m_UserMessageData.IsUserSendedMessage || !string.IsNullOrEmpty(m_UserMessageData.TargetNickName));
        // Forwarding is hidden for messages the user sent and for RequestSubmit messages.
        m_ForwardButtonObj.SetActive(!m_UserMessageData.IsUserSendedMessage && m_UserMessageData.MessageType!= MessageType.RequestSubmit);
        // For sent messages, SenderNickName is shown under the MsgSendTo heading instead of
        // MsgSender.
        m_SenderTitleLabel.text         = GL.Inst.LocalStringMgr.GetButtonString(m_UserMessageData.IsUserSendedMessage ? ButtonStringType.MsgSendTo : ButtonStringType.MsgSender);
        m_TimeTitleLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTime);
        m_TitleTitleLabel.text          = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTitle);
        m_ContentsTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgContents);
        m_KeepButtonLabel.text          = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgKeep);
        m_DeleteButtonLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgDelete);
        m_CloseButtonLabel.text         = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Close);
        m_GiftButtonLabel.text          = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgGift);
        m_LogButtonLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgLog);
        m_AcceptButtonLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Accept);
        m_RefuseButtonLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Refuse);
        m_HeroSellButtonLabel.text      = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.SellHero);
        m_ForwardButtonLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MessageForward);
        m_SenderLabel.text              = m_UserMessageData.SenderNickName;
        m_TimeLabel.text                = GL.Inst.TimeMgr.DateTimeBaseString(m_UserMessageData.CreatedTime);
        m_TitleLabel.text               = m_UserMessageData.Title;
        m_OpenUrlExtend.m_CanOpen       = m_UserMessageData.MessageType == MessageType.Notice;

        SetUpdateUIData();
    }

    /// <summary>
    /// Sets the buttons that depend on gift and keep status. It runs again after a gift claim and
    /// after a resell, so the buttons follow the changed message. It also turns off the log,
    /// accept, refuse and paging buttons; SetContentsUIData and MessageDetailInfoCallBack turn them
    /// back on when needed.
    /// </summary>
    void SetUpdateUIData()
    {
        bool giveToGift = m_UserMessageData.HasGiftToReceive();
        bool givenSellHero = m_UserMessageData.CanHSellHeroGiftToReceive();
        
        // Delete and the claim buttons exclude each other. While a gift waits to be received,
        // Delete is hidden and exactly one of Gift or HeroSell shows, depending on whether the
        // gift can be resold.
        m_DeleteButtonObj.SetActive(!giveToGift);
        m_GiftButtonObj.SetActive(giveToGift && !givenSellHero);
        m_HeroSellButtonObj.SetActive(giveToGift && givenSellHero);
        // The count label is refreshed even while the HeroSell button is hidden.
        m_HeroSellCountLabel.text = StringUtil.GetCountString(m_UserMessageData.GetDiaFromSellHeroGift());

        // Keep and Close exclude each other: a message that is already kept shows Close instead of
        // Keep.
        m_KeepButtonObj.SetActive(!m_UserMessageData.IsKeepingMessage);
        m_CloseButtonObj.SetActive(m_UserMessageData.IsKeepingMessage);
        m_LogButtonObj.SetActive(false);
        m_AcceptButtonObj.SetActive(false);
        m_RefuseButtonObj.SetActive(false);

        m_ContentsUpButtonObj.SetActive(false);
        m_ContentsDownButtonObj.SetActive(false);
    }

    /// <summary>
    /// Packs the bottom buttons left to right from m_ButtonPos in a fixed order: gift, hero sell or
    /// delete; keep or close; log; then refuse and accept. Example with log and accept visible and
    /// no gift: Delete at x, Keep at x+175, Log at x+350, Refuse at x+525, Accept at x+700. It only
    /// moves buttons and never changes which ones are active, so visibility must be set before it
    /// is called.
    /// </summary>
    void UpdateButtonPos()
    {
        List<GameObject> btnList = new List<GameObject>();
        // The else branches add Delete and Close without checking that they are active, so the
        // first two slots are always filled.
        if (m_GiftButtonObj.activeSelf)
            btnList.Add(m_GiftButtonObj);
        else if (m_HeroSellButtonObj.activeSelf)
            btnList.Add(m_HeroSellButtonObj);
        else
            btnList.Add(m_DeleteButtonObj);

        if (m_KeepButtonObj.activeSelf)
            btnList.Add(m_KeepButtonObj);
        else
            btnList.Add(m_CloseButtonObj);

        if (m_LogButtonObj.activeSelf)
            btnList.Add(m_LogButtonObj);
        // Refuse and Accept are toggled together wherever this class sets them, so only Accept is
        // tested. Refuse goes first and Accept ends up rightmost.
        if (m_AcceptButtonObj.activeSelf)
        {
            btnList.Add(m_RefuseButtonObj);
            btnList.Add(m_AcceptButtonObj);
        }

        for (int i = 0, cnt = btnList.Count; i < cnt; ++i)
        {
            Vector3 pos = m_ButtonPos;
            pos.x += BUTTON_GAP * i;
            btnList[i].transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Sorts the message's item types into the three category lists by enum name; a name that
    /// exists in more than one category is added to each. The arm and resource lists keep every
    /// matching type, zero counts included, but are emptied when none of their types has a nonzero
    /// count. The booty list takes only nonzero entries. Example: two resource types with counts 0
    /// and 50 both stay listed; with counts 0 and 0 the list is cleared and no resource box
    /// appears.
    /// </summary>
    void ItemTypeParse()
    {
        MessageItemType[] itemTypes = m_UserMessageData.GetItemTypes();
        bool isExistArmType = false;
        bool isExistResourceType = false;
        bool isExistBootyType = false;

        // Cleared first, because this runs on every page-0 render of the same message, including a
        // return to page 0 through Up.
        m_ArmTypeList.Clear();
        m_ResourceTypeList.Clear();
        m_BootyTypeList.Clear();

        for (int i = 0; i < itemTypes.Length; ++i)
        {
            string type = itemTypes[i].ToString();
            long count = m_UserMessageData.GetItemData(itemTypes[i]);
            // IsDefined and Parse compare names, not numbers, so a MessageItemType matches a
            // category only when that category enum declares the same member name.
            if (System.Enum.IsDefined(typeof(MessageItemArmType), type))
            {
                if (count != 0)
                    isExistArmType = true;

                m_ArmTypeList.Add((MessageItemArmType)System.Enum.Parse(typeof(MessageItemArmType), type));
            }

            if (System.Enum.IsDefined(typeof(MessageItemResourceType), type))
            {
                if (count != 0)
                    isExistResourceType = true;

                m_ResourceTypeList.Add((MessageItemResourceType)System.Enum.Parse(typeof(MessageItemResourceType), type));
            }

            if (System.Enum.IsDefined(typeof(MessageItemBootyType), type))
            {
                if (count != 0)
                {
                    isExistBootyType = true;
                    m_BootyTypeList.Add((MessageItemBootyType)System.Enum.Parse(typeof(MessageItemBootyType), type));
                }
            }
        }

        //삭제를 해야될 메시지타입도 있을 수 있기 때문에
        if (!isExistArmType && m_ArmTypeList.Count > 0)
            m_ArmTypeList.Clear();
        if (!isExistResourceType && m_ResourceTypeList.Count > 0)
            m_ResourceTypeList.Clear();
        if (!isExistBootyType && m_BootyTypeList.Count > 0)
            m_BootyTypeList.Clear();
    }

    /// <summary>
    /// Builds the result image for page 0 and returns its texture height, which SetContentsUIData
    /// uses to push the body text down. Later pages hide the image and return 0. The switch picks
    /// the heading and the three box titles by image type; a type without a case falls through to
    /// None, hides the image and returns 0 without building boxes.
    /// </summary>
    float SetMessageImageUIData(int page)
    {
        // Only page 0 shows the image, so the text on later pages starts at the top of the panel.
        if (page > 0)
        {
            m_ResultUIObj.SetActive(false);
            return 0;
        }

        ItemTypeParse();

        MessageImageType imageType = m_UserMessageData.MessageImageType;
        List<ImageUIData> imageUIDataList = new List<ImageUIData>();
        string title = string.Empty;
        // Three empty titles by default, indexed 0 resource, 1 arm and 2 booty. This matches the
        // order in which the boxes are added below.
        string[] resultTitle = new string[] { string.Empty, string.Empty, string.Empty };

        switch(imageType)
        {
            // default is stacked on None, so an image type without a case shows no image instead
            // of an image with an empty heading.
            default:
            case MessageImageType.None:
                m_ResultUIObj.SetActive(false);
                return 0;
            // The battle result cases differ only in their heading; they all share the plunder,
            // battle result and booty box titles.
            case MessageImageType.BattleWin:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeBattleWin);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoPlunderResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.BattleDraw:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeBattleDraw);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoPlunderResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.BattleLose:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeBattleLose);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoPlunderResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.BattleGreatWin:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeBattleGreatWin);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoPlunderResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.BattleTacticalWin:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeBattleTacticalWin);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoPlunderResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.BattleTacticalLose:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeBattleTacticalLose);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoPlunderResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.BattleDisgracefulLose:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeBattleDisgracefulLose);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoPlunderResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.Resource:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeResource);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            // ArmTake, Reputation and ArmLost title the first box with the get-resource text. The
            // second title names gained arm units for the first two and lost arm units for
            // ArmLost.
            case MessageImageType.ArmTake:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeArmUnitTake);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetArmUnit), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.Reputation:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeReputation);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetArmUnit), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.ArmLost:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeArmUnitLost);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoLostArmUnit), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.Relaxation:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeRelaxation);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.ExplorerFail:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeExplorerFail);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.Trade:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeTrade);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            // Convoy uses the trade-resource title for its first box; Moving and both settlement
            // results below use the moving-resource and moving-arm-unit titles.
            case MessageImageType.Convoy:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeConvoy);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoTradeResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.Moving:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeMoving);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoMovingResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoMovingArmUnit), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.SettlementSuccess:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeSettleSuccess);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoMovingResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoMovingArmUnit), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.SettlementFail:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeSettleFail);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoMovingResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoMovingArmUnit), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;

            case MessageImageType.CrackDestroyed:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeCrackDestroyed);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;

            case MessageImageType.ScoutingFail:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeScoutingFail);
                    resultTitle = new string[]
                    { 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoArmUnit), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            // The four scouting success grades share one heading and one set of box titles.
            case MessageImageType.ScoutingSuccessMore:
            case MessageImageType.ScoutingSuccessNormal:
            case MessageImageType.ScoutingSuccessGreat:
            case MessageImageType.ScoutingSuccessPerfect:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeScoutingSuccess);
                    resultTitle = new string[]
                    { 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoArmUnit), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;

            case MessageImageType.Dispatch:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeDispatch);

                    resultTitle = new string[]
                    { 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoDispatchArmUnit), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.AllExplore:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeAllExplore);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            case MessageImageType.ShrineExploreResult:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeShrineExploreResult);
                    resultTitle = new string[]{     
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoGetResource), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBattleResult), 
                        GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeInfoBooty)
                    };
                }
                break;
            // TerritoryReport and DailyReward keep the empty default resultTitle entries, so any
            // info boxes for these image types get an empty title.
            case MessageImageType.TerritoryReport:
                {
                    title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeTerritoryReport);
                }
                break;

            case MessageImageType.DailyReward:
                title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.MsgTypeDailyReward);
                break;
        }

        // A box is added only for a non-empty list, in resource, arm, booty order. Each box takes
        // its title by category, not by position: a message with only booty items gets one box
        // titled resultTitle[2].
        if (m_ResourceTypeList.Count > 0)
        {
            ImageUIData data            = new ImageUIData();
            data.InfoTitle              = resultTitle[0];
            data.SetItemTypeList(m_ResourceTypeList);
            imageUIDataList.Add(data);
        }

        if (m_ArmTypeList.Count > 0)
        {
            ImageUIData data            = new ImageUIData();
            data.InfoTitle              = resultTitle[1];
            data.SetItemTypeList(m_ArmTypeList);
            imageUIDataList.Add(data);
        }

        if (m_BootyTypeList.Count > 0)
        {
            ImageUIData data            = new ImageUIData();
            data.InfoTitle              = resultTitle[2];
            data.SetItemTypeList(m_BootyTypeList);
            imageUIDataList.Add(data);
        }

        // The texture is chosen by image type, and FixedSpriteRatioFitWidth is applied before the
        // height is read at the end, so the returned height is the one after that call.
        m_ResultUIBGTexture.mainTexture = GL.Inst.LoadMessageImageTexture(imageType);
        GL.Inst.FixedSpriteRatioFitWidth(m_ResultUIBGTexture);
        m_ResultTitleLabel.text         = title;

        // Boxes are laid out leftward from the template: box i moves (background width + 10) × i
        // to the left. With a 200-wide background the boxes sit at x, x−210 and x−420.
        for (int i = 0, count = imageUIDataList.Count; i < count; ++i)
        {
            GameObject newObj           = Instantiate(m_ResultInfoUISrcObj);
            // Assigning transform.parent keeps the world transform, so the local position and
            // scale are set again from the template's local values.
            newObj.transform.parent     = m_ResultInfoUISrcObj.transform.parent;
            Vector3 newObjPos           = m_ResultInfoUISrcObj.transform.localPosition;
            newObjPos.x                 -= (m_ResultInfoUIBG.width + 10) * i;
            newObj.transform.localPosition = newObjPos;
            newObj.transform.localScale = m_ResultInfoUISrcObj.transform.localScale;

            ImageUIData data            = imageUIDataList[i];
            // MessageResultInfoUI is added while the clone is still inactive, and its fields are
            // filled before SetActive(true). The component therefore has its data when the object
            // first becomes active.
            MessageResultInfoUI ui      = newObj.AddComponent<MessageResultInfoUI>();
            ui.m_UserMessageData        = m_UserMessageData;
            ui.m_Title                  = data.InfoTitle;
            ui.m_MessageItemData        = data.ItemTypes;

            // Recorded for UpdateUI, which destroys the clones before another message is shown.
            m_NeedDestroyList.Add(newObj);
            newObj.SetActive(true);
        }

        m_ResultUIObj.SetActive(true);
        return m_ResultUIBGTexture.height;
    }

    /// <summary>
    /// Renders one body page. When the body is loaded, it builds the result image (page 0 only) and
    /// splits the text on first use. It then fills the label with the whole body or one page, sizes
    /// the background to label height plus image height, and restores the log, accept and refuse
    /// buttons. When the body is not loaded, it clears the label and requests the body, and
    /// MessageDetailInfoCallBack calls this again with page 0.
    /// </summary>
    void SetContentsUIData(int page)
    {
        float heightValue = 0;
        if (m_UserMessageData.IsContentsLoaded)
        {
            heightValue = SetMessageImageUIData(page);
            // The label goes back to the origin on every call before the image offset is applied
            // below, so repeated renders do not keep shifting it down.
            m_ContentsLabelObj.transform.localPosition = Vector3.zero;

            if (m_SplitContents == null)
            {
                m_SplitContents = m_UserMessageData.Contents.Split(new char[]{'\n'});
                // Integer division plus one: 650 lines give 650 / 300 + 1 = 3 pages. A body of 120
                // lines gives 0 + 1 = 1 page and takes the unpaged branch.
                m_PageCount = (m_SplitContents.Length / LINE_PER_PAGE) + 1;
            }

            if (m_PageCount > 1)
            {
                // Compared before m_CurrPage is updated. Moving down, or the first render while
                // m_CurrPage is -1, sets the scroll bar value to 0; moving back up sets it to 1,
                // the opposite end.
                float verticalScrollBarValue = page >= m_CurrPage ? 0 : 1;
                m_ContentsUpButtonObj.SetActive(page > 0);
                m_ContentsDownButtonObj.SetActive(page < (m_PageCount - 1));

                m_CurrPage = page;
                StringBuilder sb = new StringBuilder();
                int startLine = m_CurrPage * LINE_PER_PAGE;
                bool isLast = m_CurrPage == (m_PageCount - 1);
                for (int i = startLine; i < (isLast ? m_SplitContents.Length : (startLine + LINE_PER_PAGE)); ++i)
                {
                    // AppendLine puts back the newline that Split removed after each line.
                    sb.Append(m_SplitContents[i]).AppendLine();
                }
                m_ContentsLabel.text = sb.ToString();
                // The background covers label height plus image height, and the Down button moves
                // to the bottom of that area, so both follow the page length.
                float heightPlusValue = m_ContentsLabel.height + heightValue;
                GL.Inst.StretchUIWidget(m_ContentsBGSprite, m_ContentsBGSprite.width, heightPlusValue); 

                Vector3 pos = m_ContentsDownButtonObj.transform.localPosition;
                pos.y = -heightPlusValue;
                m_ContentsDownButtonObj.transform.localPosition = pos;
                // ResetPosition comes after the label and background are resized and before the
                // scroll bar value is set, so the value applies to the resized content.
                m_ContentsDraggablePanel.ResetPosition();
                m_ContentsDraggablePanel.verticalScrollBar.value = verticalScrollBarValue;
            }
            else
            {
                // A single page shows Contents unsplit, so m_SplitContents is read only when there
                // are two or more pages.
                m_ContentsLabel.text = m_UserMessageData.Contents;
                float heightPlusValue = m_ContentsLabel.height + heightValue;
                GL.Inst.StretchUIWidget(m_ContentsBGSprite, m_ContentsBGSprite.width, heightPlusValue);
                m_ContentsDraggablePanel.ResetPosition();
            }

            // heightValue is nonzero only on page 0 with a result image. The label then moves down
            // by the image height so the text starts below the image.
            if (heightValue > 0)
            {
                Vector3 labelPos = m_ContentsLabelObj.transform.localPosition;
                labelPos.y -= heightValue;
                m_ContentsLabelObj.transform.localPosition = labelPos;
            }


            m_LogButtonObj.SetActive(m_UserMessageData.HaveBattleLog);
            // A request can be answered while its type is not None and RequestValue1 is above -1.
            // The success callbacks set it to -1, so a later render keeps Accept and Refuse
            // hidden.
            bool accpetPossible = m_UserMessageData.RequestType != MessageReqType.None && m_UserMessageData.RequestValue1 > -1;
            m_AcceptButtonObj.SetActive(accpetPossible);
            m_RefuseButtonObj.SetActive(accpetPossible);
            // UpdateButtonPos reads activeSelf, so it has to come after these SetActive calls.
            UpdateButtonPos();


        }
        else
        {
            // The label is cleared so the previous message's text does not stay on screen while
            // the body loads.
            m_ContentsLabel.text = string.Empty;

            GL.Inst.ShowLoadingPopup();
            // The keep flag is sent as an int together with the message ID. On success
            // MessageDetailInfoCallBack renders page 0 again; on failure
            // MessageDetailInfoFailCallBack closes the popup.
            GL.Inst.HttpNetMgr.MessageDetailInfo(m_UserMessageData.MessageID, (int)m_UserMessageData.MessageKeepFlag, MessageDetailInfoCallBack);
        }
    }

    /// <summary>
    /// Launches one reward effect per gift and returns an estimate of the total run time. The
    /// effects start 30 units apart from x = −50, rise 150 units, and each starts 0.5 s after the
    /// previous one. Example with three gifts: starts at x −50, −20 and 10 with delays 0, 0.5 and
    /// 1.0, and the return value is 0.8 + 2 × 0.5 = 1.8 seconds.
    /// </summary>
    float ShowGiftEffect()
    {
        object[] objList;
        Vector3 startPos            = Vector3.zero;
        Vector3 endPos              = Vector3.zero;
        Vector3 startScale          = new Vector3(1.2f, 1.2f, 1.2f);
        Vector3 endScale            = startScale * 1.2f;
        float moveDuration          = DURATION_GIFT_EFFECT;
        float startDelay            = 0.5f;
        float posNextValue          = 30f;
        float posUpValue            = 150f;
        float delay                 = 0.0f;
        float posNextInTheWay       = 0;

        List<MessageGiftData> giftDataList = m_UserMessageData.GetGiftDataList();
        foreach (MessageGiftData data in giftDataList)
        {
            startPos                = new Vector3(-50 + posNextInTheWay, -50, 0);
            endPos                  = new Vector3(startPos.x, startPos.y + posUpValue, startPos.z);
            objList                 = new object[]{data, startPos, endPos, startScale, endScale, moveDuration};
            GL.Inst.EffectMgr.ShowEffect(null, EffectType.CommonRewardEffect, objList, delay);
            delay                   += startDelay;  // EFFECT_REWARD_TARGET == RewardTargetOP.Hero 일때 사운드 때문에 delay 를 둔다.
            posNextInTheWay         += posNextValue;
        }

        return moveDuration + ((giftDataList.Count - 1) * startDelay);
    }

    /// <summary>
    /// The share step is skipped entirely when GL.Inst.IsKakao is true. Otherwise it runs as a
    /// coroutine, which first waits out the gift effects.
    /// </summary>
    void CheckRewardGetHeroine()
    {
        if (GL.Inst.IsKakao)
            return;

        StartCoroutine(ShowRewardGetHeroine());
    }

    /// <summary>
    /// Waits 0.5 s per gift, then offers a share for each hero card reward whose hero has an NPC or
    /// Unique coming section. m_HiredLogID from the gift response is passed along, so this
    /// coroutine starts only after MessageGiftCallBack has stored it.
    /// </summary>
    IEnumerator ShowRewardGetHeroine()
    {
        List<MessageGiftData> giftDataList = m_UserMessageData.GetGiftDataList();

        yield return new WaitForSeconds(DURATION_GIFT_EFFECT_GAB * giftDataList.Count);

        foreach (MessageGiftData data in giftDataList)
        {
            switch (data.RewardType)
            {
                default:
                    break;
                case QuestRewardType.TakeHeroCard:
                case QuestRewardType.ExchangeHeroCard:
                    // Both TakeHeroCard and ExchangeHeroCard rewards carry the hero ID in
                    // RewardTarget.
                    HeroUnitData heroData = DM.Inst.GetHeroUnitData(data.RewardTarget);
                    if (heroData.HasComingSection(HeroSectionType.NPC) || heroData.HasComingSection(HeroSectionType.Unique))
                        DM.Inst.FacebookShare(FacebookShareType.GetHeroine, heroData, m_HiredLogID);
                    break;
            }
        }
    }

    #endregion // UI_SETTING

    #region EVENT_LISTENER
    /// <summary>
    /// Keep, Delete and Close all go through OnMessageBtnClick and are told apart by two flags:
    /// (true, false) for keep, (false, true) for delete and (false, false) for close.
    /// </summary>
    void OnKeepBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        m_MessagePopup.OnMessageBtnClick(true, false);
    }

    void OnDeleteBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        m_MessagePopup.OnMessageBtnClick(false, true);
    }

    void OnCloseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        m_MessagePopup.OnMessageBtnClick(false, false);
    }

    /// <summary>
    /// Claims the message's gift after local checks. On a shrine territory the claim is stopped
    /// when any gift is a TradeGoods, HeroDrillCard or HeroItem reward. A hero gift is also stopped
    /// when CheckHiringHeroLineCountCount fails. Otherwise the claim goes to the server, and
    /// MessageGiftCallBack handles the result.
    /// </summary>
    void OnGiftBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

        //팩션일경우 퀘스트 
        if(m_UserInfoData.CurrTerritoryData.IsShrine)
        {
            bool isContainsShrineServerProhitbitedItem = false;
            List<MessageGiftData> giftDataList = m_UserMessageData.GetGiftDataList();
            foreach(MessageGiftData giftData in giftDataList)
            {
                switch(giftData.RewardType)
                {
                    case QuestRewardType.TradeGoods:
                    case QuestRewardType.HeroDrillCard:
                    case QuestRewardType.HeroItem:
                        isContainsShrineServerProhitbitedItem = true;
                        break;
                }

                // The check sits inside the loop, so the alert appears at the first blocked gift
                // and the remaining gifts are not examined.
                if(isContainsShrineServerProhitbitedItem)
                {
                    GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.CantShrineRecevedPostMessage);
                    return;
                }
            }
        }

        if (m_UserMessageData.HasHeroGift() && !m_UserInfoData.CurrTerritoryData.CheckHiringHeroLineCountCount())
        {
            GL.Inst.ShowAlertPopup(MessageStringType.ItemUseFailTitle, MessageStringType.HireHeroFailInMessage);
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.MessageGift(m_UserMessageData.MessageID, (int)m_UserMessageData.MessageKeepFlag, MessageGiftCallBack);
    }

    /// <summary>
    /// Decides by LogID. -2 and -3 show a local win or lose banner without a request, -1 does
    /// nothing, and any other ID fetches the battle log. For a fetch, each battle image type maps
    /// to the matching BattleResultType, and any other image type sends None.
    /// </summary>
    void OnLogBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

        // These defaults are what the -2 branch shows; the -3 branch replaces them with the lose
        // texts.
        MessageStringType titleType = MessageStringType.BattleWinTitle;
        MessageStringType messageType = MessageStringType.BattleWinMessage;
        BattleResultType resultType = BattleResultType.Win;

        if (m_UserMessageData.LogID == -2)
        {
            GL.Inst.ShowBannerPopup(titleType, messageType, SNConst.GetBattleResultBannerName(resultType));
            return;
        }
        else if (m_UserMessageData.LogID == -3)
        {
            titleType = MessageStringType.BattleLoseTitle;
            messageType = MessageStringType.BattleLoseMessage;
            resultType = BattleResultType.Lose;

            GL.Inst.ShowBannerPopup(titleType, messageType, SNConst.GetBattleResultBannerName(resultType));
            return;
        }
        else if (m_UserMessageData.LogID != -1)
        {
            BattleResultType eResult = BattleResultType.None;

            switch (m_UserMessageData.MessageImageType)
            {
                case MessageImageType.BattleWin: { eResult = BattleResultType.Win; } break;
                case MessageImageType.BattleLose: { eResult = BattleResultType.Lose; } break;
                case MessageImageType.BattleDraw: { eResult = BattleResultType.Draw; } break;
                case MessageImageType.BattleGreatWin: { eResult = BattleResultType.GreatWin; } break;
                case MessageImageType.BattleTacticalWin: { eResult = BattleResultType.TacticalWin; } break;
                case MessageImageType.BattleTacticalLose: { eResult = BattleResultType.TacticalLose; } break;
                case MessageImageType.BattleDisgracefulLose: { eResult = BattleResultType.DisgracefulLose; } break;
            }

            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.MessageBattleLogInfo(m_UserMessageData.LogID, (int)m_UserMessageData.MessageKeepFlag, eResult, MessageBattleLogInfoCallBack);
        }
    }
    #region REQUEST_CALL
    /// <summary>
    /// Remembers which answer was clicked. Only the guild diplomacy path reads it, in
    /// GuildDiplomacyReqListCallBack, because that answer is acted on after a server round trip.
    /// </summary>
    bool m_IsAccept;
    void OnAcceptBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        m_IsAccept = true;
        RequestCall(true);        
    }

    void OnRefuseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        m_IsAccept = false;
        RequestCall(false);                
    }

    /// <summary>
    /// Only a TakeHeroCard gift whose hero data exists opens the resell confirmation. The
    /// confirmation text shows the amount from GetDiaFromSellHeroGift, and confirming goes on to
    /// HeroSellConfirmCallBack.
    /// </summary>
    void OnHeroSellBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

        MessageGiftData giftData = m_UserMessageData.GetGiftData(QuestRewardType.TakeHeroCard);
        if(giftData != null && giftData.RewardType == QuestRewardType.TakeHeroCard)
        {
            HeroUnitData data = DM.Inst.GetHeroUnitData(giftData.RewardTarget);
            if(data != null)
            {
                string titleMsg     = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.HeroResellTitle);
                string bodyMsg      = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.HeroResellMessage, StringUtil.GetCountString(m_UserMessageData.GetDiaFromSellHeroGift()));
                GL.Inst.ShowConfirmWithHeroPopup(titleMsg, bodyMsg, data, HeroSellConfirmCallBack);
            }
        }
    }

    /// <summary>
    /// Cancelling does nothing. Confirming sends the resell request with the message ID and keep
    /// flag, and MessageGiftResellCallBack handles the answer.
    /// </summary>
    void HeroSellConfirmCallBack(bool isOK)
    {
        if (!isOK)
            return;

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.MessageGiftResell(m_UserMessageData.MessageID, (int)m_UserMessageData.MessageKeepFlag, MessageGiftResellCallBack);
    }

    /// <summary>
    /// Routes Accept or Refuse by request type. A request type without a case here is not handled,
    /// so pressing either button does nothing for it.
    /// </summary>
    void RequestCall(bool isAccept)
    {
        switch (m_UserMessageData.RequestType)
        {
            case MessageReqType.ShrineExplore:
                RequestShrineExplore(isAccept);
                break;
            case MessageReqType.ReqFamily:
                RequestFamily(isAccept);
                break;
            case MessageReqType.InviteGuild:
                RequestInviteGuild(isAccept);
                break;
            case MessageReqType.DiplomacyGuild:
                RequestDiplomacyGuild(isAccept);
                break;
        }
    }

    /// <summary>
    /// Accepting asks for confirmation, then opens a hero picker limited to NoArmCorp heroes, and
    /// SelectExplorationMemberCallBack sends the chosen hero's HiredID. Refusing asks for
    /// confirmation and sends the same approve call with hero -1 and the approve flag false. Both
    /// paths report back to ShrineExpInvitationApproveCallBack.
    /// </summary>
    void RequestShrineExplore(bool isAccept)
    {
        if (isAccept)
        {
            GL.Inst.ShowConfirmPopup(MessageStringType.ShrineExplorationAcceptTitle, MessageStringType.ShrineExplorationAcceptMessage, (bool isOK) =>
            {
                if (!isOK)
                    return;

                HeroSelectPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroSelectPopup>();
                popup.SelectHeroCallBack = SelectExplorationMemberCallBack;
                popup.m_HeroSelectionType = HeroSelectionType.NoArmCorp;
            });
        }
        else
        {
            GL.Inst.ShowConfirmPopup(MessageStringType.ShrineExplorationRefuseTitle, MessageStringType.ShrineExplorationRefuseMessage, (bool isOK) =>
            {
                if (!isOK)
                    return;

                GL.Inst.ShowQLoadingPopup();
                GL.Inst.HttpNetMgr.ShrineExpInvitationApprove(m_UserMessageData.RequestValue1, -1, false, false, ShrineExpInvitationApproveCallBack);
            });
        }
    }

    /// <summary>
    /// Accept and refuse each ask for confirmation and then send RequestValue1 to the family
    /// approve or refuse call. Cancelling the confirmation sends nothing.
    /// </summary>
    void RequestFamily(bool isAccept)
    {
        if (isAccept)
        {
            GL.Inst.ShowConfirmPopup(MessageStringType.FamilyReqTitle, MessageStringType.FamilyReqApproveMessage, (bool isOK) =>
            {
                if (!isOK)
                    return;

                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.FamilyApprove(m_UserMessageData.RequestValue1, FamilyApproveCallBack);
            });
        }
        else
        {
            GL.Inst.ShowConfirmPopup(MessageStringType.FamilyReqTitle, MessageStringType.FamilyReqRefuseMessage, (bool isOK) =>
            {
                if (!isOK)
                    return;

                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.FamilyRefuse(m_UserMessageData.RequestValue1, FamilyRefuseCallBack);
            });
        }
    }

    /// <summary>
    /// Same confirm-then-send pattern as RequestFamily, for guild invitations. A successful accept
    /// also triggers a reload of the player's own guild info.
    /// </summary>
    void RequestInviteGuild(bool isAccept)
    {
        if(isAccept)
        {
            GL.Inst.ShowConfirmPopup(MessageStringType.GuildInviteApproveTitle, MessageStringType.GuildInviteApproveMessage, (bool isOK)=>{
                if (!isOK)
                    return;

                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.GuildInviteApprove(m_UserMessageData.RequestValue1, GuildInviteApproveCallBack);
            });
        }
        else
        {
            GL.Inst.ShowConfirmPopup(MessageStringType.GuildInviteRefuseTitle, MessageStringType.GuildInviteRefuseMessage, (bool isOK) =>
            {
                if (!isOK)
                    return;

                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.GuildInviteRefuse(m_UserMessageData.RequestValue1, GuildInviteRefuseCallBack);
            });
        }
    }

    /// <summary>
    /// RequestDiplomacyGuild caches m_GuildData, and the diplomacy callbacks read it later.
    /// m_DiplomacyReqData is looked up by RequestValue1 once the request list has arrived.
    /// </summary>
    GuildData                       m_GuildData;
    GuildData.DiplomacyReqData      m_DiplomacyReqData;
    /// <summary>
    /// Unlike the other request types, diplomacy first needs the current request list. Without an
    /// own guild it shows an alert and stops; otherwise it fetches the list and continues in
    /// GuildDiplomacyReqListCallBack, with m_IsAccept carrying the choice across.
    /// </summary>
    void RequestDiplomacyGuild(bool isAccept)
    {
        m_GuildData                 = DM.Inst.GuildData;
        if(m_GuildData == null || m_GuildData.MyGuild == null)
        {
            GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage);
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildDiplomacyReqList(GuildDiplomacyReqListCallBack);
    }
    
    /// <summary>
    /// Looks up the request matching RequestValue1 in the fresh list; a missing entry ends in an
    /// invalid-target alert. Accept opens GuildActionPopup with the request as sender and the own
    /// guild as receiver, and its close callback ResultCallBack sends the approval. Refuse goes to
    /// OnDiplomacyRefuseBtnClick.
    /// </summary>
    void GuildDiplomacyReqListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            m_DiplomacyReqData          = DM.Inst.GuildData.GetDiplomacyReqDataList(m_UserMessageData.RequestValue1);
            if(m_DiplomacyReqData == null)
            {
                GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage);
                return;
            }
            
            if(m_IsAccept)
            {
                GuildActionPopup popup      = GL.Inst.PopupMgr.ShowPopup<GuildActionPopup>();
                // A cast between enums keeps the number, so each diplomacy status maps to the
                // GuildDiplomacyReqType with the same numeric value.
                popup.m_GuildDiplomacyRequest = (GuildDiplomacyReqType)m_DiplomacyReqData.DiplomacyStatus;
                popup.m_ActionType = GuildActionPopup.ActionType.Recv;
                popup.m_FromGuildData       = m_DiplomacyReqData;
                popup.m_ToGuildData         = m_GuildData.MyGuild;
                popup.m_PopupCloseCallBack  = ResultCallBack;
            }
            else
            {
                OnDiplomacyRefuseBtnClick();
            }
        }
    }

    /// <summary>
    /// Picks the refusal texts by status. Only Alliance, Peace, Dependency and Armistice are
    /// handled; any other status returns without a prompt. The chosen message is formatted with the
    /// other guild's name, and confirming sends the refusal through GuildDiplomacyApprove(false).
    /// </summary>
    void OnDiplomacyRefuseBtnClick()
    {
        MessageStringType titleType;
        MessageStringType MessageType;
        switch(m_DiplomacyReqData.DiplomacyStatus)
        {
            case GuildDiplomacyStatus.Alliance:
                titleType   = MessageStringType.GuildAskAllianceRefuseTitle;
                MessageType = MessageStringType.GuildAskAllianceRefuseMsg;
                break;
            case GuildDiplomacyStatus.Peace:
                titleType   = MessageStringType.GuildDemandPeaceRefuseTitle;
                MessageType = MessageStringType.GuildDemandPeaceRefuseMsg;
                break;
            case GuildDiplomacyStatus.Dependency:
                titleType   = MessageStringType.GuildDependencyRefuseTitle;
                MessageType = MessageStringType.GuildDependencyRefuseMsg;
                break;
            case GuildDiplomacyStatus.Armistice:
                titleType   = MessageStringType.GuildArmisticeRefuseTitle;
                MessageType = MessageStringType.GuildArmisticeRefuseMsg;
                break;
            default:
                return;
        }

        GL.Inst.ShowConfirmPopup(titleType, string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageType), m_DiplomacyReqData.GuildName), (bool isOK)=>
        {
            if (isOK)
            {
                GuildDiplomacyApprove(false);
            }
        });
    }

    /// <summary>
    /// Close callback of GuildActionPopup: only a positive close sends the approval.
    /// </summary>
    void ResultCallBack(bool isOK)
    {
        if (!isOK)
            return;

        GuildDiplomacyApprove(true);
    }
    #region SETTING_CALLBACK
    /// <summary>
    /// Returning on a null hero sends nothing and leaves RequestValue1 unchanged, so Accept and
    /// Refuse stay available.
    /// </summary>
    void SelectExplorationMemberCallBack(TerritoryHeroData heroData)
    {
        if (heroData == null)
            return;

        GL.Inst.ShowQLoadingPopup();
        GL.Inst.HttpNetMgr.ShrineExpInvitationApprove(m_UserMessageData.RequestValue1, heroData.HiredID, true, false, ShrineExpInvitationApproveCallBack);
    }

    /// <summary>
    /// Code 0 ends the request: RequestValue1 becomes -1 and Accept and Refuse are hidden.
    /// UpdateButtonPos runs for every code, so the row is repacked either way. The switch then maps
    /// codes to messages: 0 shows a success text chosen by the approve flag, 1, 2, 4 and 10 show an
    /// invalid-target alert, 3 and 5–9 show specific failure alerts, and other codes show nothing.
    /// </summary>
    void ShrineExpInvitationApproveCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            // The as cast gives null when the response is of another type, so this code expects
            // the approve request to return ShrineExpInvitationApproveCBData.
            ShrineExpInvitationApproveCBData cb = cbData as ShrineExpInvitationApproveCBData;
            if (cb.ApproveResCode == 0)
            {
                m_UserMessageData.RequestValue1 = -1;
                m_AcceptButtonObj.SetActive(false);
                m_RefuseButtonObj.SetActive(false);
            }
            UpdateButtonPos();

            switch (cb.ApproveResCode)
            {
                case 0:
                    {
                        if (cb.IsApproveFlag)
                        {
                            GL.Inst.ShowInstantMessage(MessageStringType.HeroApproveSuccess);
                        }
                        else
                        {
                            GL.Inst.ShowInstantMessage(MessageStringType.HeroApproveRefuseSuccess);
                        }
                        
                    }
                    break;

                case 1:
                case 2:
                case 4:
                case 10:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage);
                        
                    }
                    break;

                case 3:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.HeroApproveTitle, MessageStringType.HeroApproveFailBeginner);
                    }
                    break;

                case 5:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.HeroApproveTitle, MessageStringType.HeroApproveFailExplorationAlreadyStart);
                    }
                    break;

                case 6:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.HeroApproveTitle, MessageStringType.HeroApproveFailExplorationAlreadyJoin);
                    }
                    break;

                case 7:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.HeroApproveTitle, MessageStringType.HeroApproveFailMaxMember);
                    }
                    break;

                case 8:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.HeroApproveTitle, MessageStringType.HeroApproveFailMoveableHero);
                    }
                    break;

                case 9:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.HeroApproveTitle, MessageStringType.HeroApproveFailArmunit);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Code 0 ends the request in the same way as the other callbacks, and code 1 reports missing
    /// family info. Any other code shows no alert.
    /// </summary>
    void FamilyApproveCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            FamilyApproveCBData cb = cbData as FamilyApproveCBData;
            switch (cb.ApproveResCode)
            {
                case 0:
                    {
                        m_UserMessageData.RequestValue1 = -1;
                        m_AcceptButtonObj.SetActive(false);
                        m_RefuseButtonObj.SetActive(false);
                        UpdateButtonPos();
                    }
                    break;

                case 1:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.NoInfoFamilyMessage);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Mirror of FamilyApproveCallBack for refusals; it reads RefuseResCode instead.
    /// </summary>
    void FamilyRefuseCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            FamilyRefuseCBData cb = cbData as FamilyRefuseCBData;
            switch (cb.RefuseResCode)
            {
                case 0:
                    {
                        m_UserMessageData.RequestValue1 = -1;
                        m_AcceptButtonObj.SetActive(false);
                        m_RefuseButtonObj.SetActive(false);
                        UpdateButtonPos();
                    }
                    break;

                case 1:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.NoInfoFamilyMessage);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Code 0 confirms, ends the request and chains a MyGuildInfo request, so m_GuildData is
    /// refreshed in CreateMyGuildInfoCallBack. Codes 1–4 and 99 show specific alerts, and any other
    /// code gets the generic no-result-code alert.
    /// </summary>
    void GuildInviteApproveCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            GuildInviteApproveCBData cb = cbData as GuildInviteApproveCBData;
            switch (cb.ApproveResCode)
            {
                case 0:
                    {
                        GL.Inst.ShowInstantMessage(MessageStringType.GuildInviteApproveSuccess);

                        m_UserMessageData.RequestValue1 = -1;
                        m_AcceptButtonObj.SetActive(false);
                        m_RefuseButtonObj.SetActive(false);
                        UpdateButtonPos();

                        // A new loading popup is shown because the one from the approve request
                        // was hidden above; CreateMyGuildInfoCallBack hides it again.
                        GL.Inst.ShowLoadingPopup();
                        GL.Inst.HttpNetMgr.MyGuildInfo(CreateMyGuildInfoCallBack);
                    }
                    break;

                case 1:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.GuildInviteApproveTitle, MessageStringType.GuildCantInviteApproveInfo);
                    }
                    break;

                case 2:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.GuildInviteApproveTitle, MessageStringType.GuildCantInviteApproveMaxMember);
                    }
                    break;

                case 3:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.GuildInviteApproveTitle, MessageStringType.GuildCantInviteApproveAlreadyReq);
                    }
                    break;

                case 4:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.GuildInviteApproveTitle, MessageStringType.GuildCantInviteApproveAlreadyJoin);
                    }
                    break;
                case 99:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.GuildInviteApproveTitle, MessageStringType.InvalidTargetMessage);
                    }
                    break;

                default:
                    {
                        GL.Inst.ShowNoResCodeAlertPopup();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// After the own guild info arrives, m_GuildData is read again from DM.Inst.GuildData.
    /// </summary>
    void CreateMyGuildInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            m_GuildData = DM.Inst.GuildData;
        }
    }
    /// <summary>
    /// Code 0 confirms and ends the request, code 1 reports an invalid target, and any other code
    /// gets the generic alert.
    /// </summary>
    void GuildInviteRefuseCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            GuildInviteRefuseCBData cb = cbData as GuildInviteRefuseCBData;
            switch (cb.RefuseResCode)
            {
                case 0:
                    {
                        GL.Inst.ShowInstantMessage(MessageStringType.GuildInviteRefuseSuccess);

                        m_UserMessageData.RequestValue1 = -1;
                        m_AcceptButtonObj.SetActive(false);
                        m_RefuseButtonObj.SetActive(false);
                        UpdateButtonPos();
                    }
                    break;

                case 1:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.GuildInviteRefuseTitle, MessageStringType.InvalidTargetMessage);
                    }
                    break;

                default:
                    {
                        GL.Inst.ShowNoResCodeAlertPopup();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the answer for the cached m_DiplomacyReqData, so it runs only after
    /// GuildDiplomacyReqListCallBack has set that field. isOK is true when called from
    /// ResultCallBack and false from the refusal prompt.
    /// </summary>
    void GuildDiplomacyApprove(bool isOK)
    {
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildDiplomacyApprove(m_DiplomacyReqData.DiplomacyStatus, m_DiplomacyReqData.GuildID, isOK, GuildDiplomacyApproveCallBack);
    }

    /// <summary>
    /// On code 0 the success message is chosen by the server's ApproveFlag, formatted with the
    /// other guild's name, and the request is then ended. Codes 1 and 2 show the invalid-diplomacy
    /// and not-authorized alerts.
    /// </summary>
    void GuildDiplomacyApproveCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            GuildDiplomacyApproveCBData cb = cbData as GuildDiplomacyApproveCBData;

            switch(cb.ApproveResCode)
            {
                case 0:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.GuildDiplomacyTitle, string.Format(GL.Inst.LocalStringMgr.GetMessageString(cb.ApproveFlag ? MessageStringType.GuildDiplomacyApproveSuccess : MessageStringType.GuildDiplomacyApproveRefuseSuccess), m_DiplomacyReqData.GuildName));
                        m_UserMessageData.RequestValue1 = -1;
                        m_AcceptButtonObj.SetActive(false);
                        m_RefuseButtonObj.SetActive(false);
                        UpdateButtonPos();
                    }
                    break;

                case 1:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.GuildDiplomacyTitle, MessageStringType.GuildInvalidDiplomacy);
                    } break;

                case 2:
                    {
                        GL.Inst.ShowAlertPopup(MessageStringType.GuildDiplomacyTitle, MessageStringType.GuildDiplomacyFailAuthorized);
                    } break;

                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// The bound check keeps the requested page at 0 or above, because SetContentsUIData does not
    /// check the range itself.
    /// </summary>
    void OnUpBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        if (m_CurrPage > 0)
            SetContentsUIData(m_CurrPage - 1);
    }

    /// <summary>
    /// Bound check against the last page, m_PageCount − 1. Before any paging both fields are -1, so
    /// −1 &lt; −2 fails and nothing happens.
    /// </summary>
    void OnDownBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        if (m_CurrPage < (m_PageCount - 1))
            SetContentsUIData(m_CurrPage + 1);
    }

    /// <summary>
    /// Forwarding is left to ForwardInputPopup; this only opens it with the current message.
    /// </summary>
    void OnForwardBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

        ForwardInputPopup popup = GL.Inst.PopupMgr.ShowPopup<ForwardInputPopup>();
        popup.m_UserMessageData = m_UserMessageData;
    }

    /// <summary>
    /// Received and sent messages reply to SenderNickName; otherwise TargetNickName is used when it
    /// is set. With neither, the reply opens with an empty name.
    /// </summary>
    void OnReplyBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

        string nickName = string.Empty;
        if (m_UserMessageData.IsUserRecvMessage || m_UserMessageData.IsUserSendedMessage)
        {
            nickName = m_UserMessageData.SenderNickName;
        }
        else if (!string.IsNullOrEmpty(m_UserMessageData.TargetNickName))
        {
            nickName = m_UserMessageData.TargetNickName;
        }
        m_MessagePopup.ReplyMessage(nickName);
    }

    void OnPrevBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        ShowNextMessage(false);

    }

    void OnNextBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
        ShowNextMessage(true);
    }

    /// <summary>
    /// Looks for the adjacent message among those with the same keep flag. When m_UserInfoData has
    /// one, this component renders it through UpdateUI. When it has none, the message list UI is
    /// asked to move on and reports back through m_MessagePopup.UpdateMessageUI.
    /// </summary>
    void ShowNextMessage(bool isNext)
    {
        UserMessageData messageData = m_UserInfoData.GetNextUserMessageData(m_UserMessageData.MessageKeepFlag, m_UserMessageData.MessageID, isNext);
        if (messageData == null)
        {
            m_MessageListPopupContentsUI.ShowNextMessage(isNext, m_MessagePopup.UpdateMessageUI);
        }
        else
        {
            UpdateUI(messageData);
        }
    }
    #region SERVER_CALLBACK
    /// <summary>
    /// On success the body is now loaded, so SetContentsUIData(0) takes its loaded branch; the log,
    /// accept and refuse visibility is then set again and the row repacked. On failure
    /// MessageDetailInfoFailCallBack hides the loading popup and closes the whole popup.
    /// </summary>
    void MessageDetailInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, MessageDetailInfoFailCallBack))
        {
            GL.Inst.HideLoadingPopup();
            SetContentsUIData(0);
            m_LogButtonObj.SetActive(m_UserMessageData.HaveBattleLog);
            bool accpetPossible = m_UserMessageData.RequestType != MessageReqType.None && m_UserMessageData.RequestValue1 > -1;
            m_AcceptButtonObj.SetActive(accpetPossible);
            m_RefuseButtonObj.SetActive(accpetPossible);
            UpdateButtonPos();
        }
    }

    /// <summary>
    /// Code 0 stores HiredLogID before the share coroutine can read it, plays reward effects for
    /// non-hero gifts and refreshes the claim buttons. A hero gift then requests the territory hero
    /// list, which leads to TerritoryHeroListCallBack and the new hero popup. Other codes show
    /// alerts: 3 also moves off a shrine territory through InvalidShrineAlertCallBack, and 6 picks
    /// the storage-full or no-storage message by IsExistItemStorage.
    /// </summary>
    void MessageGiftCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            MessageGiftCBData cb = cbData as MessageGiftCBData;
            switch (cb.GiftResCode)
            {
                case 0:
                    {
                        m_HiredLogID = cb.HiredLogID;
                        if(!m_UserMessageData.HasHeroGift())
                        {
                            ShowGiftEffect();
                        }


                        CheckRewardGetHeroine();

                        SetUpdateUIData();
                        if (m_UserMessageData.HasHeroGift())
                            GL.Inst.HttpNetMgr.TerritoryHeroList(TerritoryHeroListCallBack);
                        else
                            GL.Inst.HideLoadingPopup();
                    }
                    break;

                //case 3 : 내가 팩션 수호자가 된 상태에서 퀘스트 보상을 받는 걸 방지하기 위한 케이스.
                case 1:
                case 2:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage);
                    break;
                case 3: GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack); break;
                case 4: GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.DuplicateHeroMessage); break;
                case 5: GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.CantShrineRecevedPostMessage); break;
                case 6:
                    {
                        MessageStringType messageType = DM.Inst.UserInfoData.CurrTerritoryData.IsExistItemStorage() ? MessageStringType.ItemTransFailStorageFull : MessageStringType.ItemTransFailNotExistStorage;
                        GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, messageType);
                    }
                    break;
                case 7: GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.HireHeroFailInMessage); break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    void MessageBattleLogInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            // A log with turn data launches the replay scene and records the current scene as the
            // next scene after it. Without turn data only a banner is shown: lose texts for the
            // three lose image types, win texts otherwise.
            if (DM.Inst.BattleLogInfoData.IsTurnDataExist())
            {
                DM.Inst.BattleLogInfoData.NextSceneType = GL.Inst.SceneMgr.CurrSceneType;
                GL.Inst.SceneMgr.CurrScene.LaunchNextScene(DM.Inst.BattleLogInfoData.GetLaunchSceneType(), true);
            }
            else
            {
                MessageStringType titleType     = MessageStringType.BattleWinTitle;
                MessageStringType messageType   = MessageStringType.BattleWinMessage;
                BattleResultType resultType     = BattleResultType.Win;

                switch(m_UserMessageData.MessageImageType)
                {
                    case MessageImageType.BattleLose: 
                        titleType               = MessageStringType.BattleLoseTitle;
                        messageType             = MessageStringType.BattleLoseMessage;
                        resultType              = BattleResultType.Lose;
                        break;

                    case MessageImageType.BattleTacticalLose:
                        titleType               = MessageStringType.BattleLoseTitle;
                        messageType             = MessageStringType.BattleLoseMessage;
                        resultType              = BattleResultType.TacticalLose;
                        break;

                    case MessageImageType.BattleDisgracefulLose:
                        titleType               = MessageStringType.BattleLoseTitle;
                        messageType             = MessageStringType.BattleLoseMessage;
                        resultType              = BattleResultType.DisgracefulLose;
                        break;
                }

                GL.Inst.ShowBannerPopup(titleType, messageType, SNConst.GetBattleResultBannerName(resultType));        
            }  
        }
    }
    #endregion

    void MessageDetailInfoFailCallBack(bool ok)
    {
        GL.Inst.HideLoadingPopup();
        m_MessagePopup.ClosePopup();
    }
    /// <summary>
    /// Shows the hero from the message's gift once the hero list has been loaded. A hero that is
    /// not yet collected is added to the collection and shown as new; a collected hero is shown
    /// without the new flag. Nothing is shown if the hero data is not found.
    /// </summary>
    void TerritoryHeroListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            int messageHeroID = m_UserMessageData.MessageHeroID();
            HeroUnitData heroData = DM.Inst.GetHeroUnitData(messageHeroID);

            if(heroData != null)
            {
                if(heroData.IsCollected)
                {
                    ShowNewHeroPopup(heroData, false);
                }
                else
                {                    
                    DM.Inst.AddCollectedHero(messageHeroID);
                    ShowNewHeroPopup(heroData, true);
                }
            }
        }
    }
    /// <summary>
    /// Runs when the invalid-target alert for gift code 3 closes. If the player is on a shrine
    /// territory, it requests a switch to the primary territory.
    /// </summary>
    void InvalidShrineAlertCallBack(bool ok)
    {
        if (m_UserInfoData.CurrTerritoryData.IsShrine)
            GL.Inst.RequestSetCurrentTerritory(m_UserInfoData.PrimaryTerritoryID);
    }

    /// <summary>
    /// Code 0 plays a diamond effect at the sell button's world position, then reuses
    /// ResellFailCallBack to mark the gift received and refresh the buttons. Codes 1 and 2 do the
    /// same after their alert. Code 3 reloads the hero list instead and leaves the gift unmarked;
    /// other codes show nothing.
    /// </summary>
    void MessageGiftResellCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            MessageGiftResellCBData cb = cbData as MessageGiftResellCBData;
            switch (cb.ResellResCode)
            {
                case 0:
                    {
                        Vector3 effectPos = m_HeroSellButtonObj.transform.position;
                        GL.Inst.ShowRewardEffect(effectPos, QuestRewardType.Diamond, m_UserMessageData.GetDiaFromSellHeroGift());

                        ResellFailCallBack(true);
                    }
                    break;
                case 1: GL.Inst.ShowAlertPopup(MessageStringType.HeroResellTitle, MessageStringType.HeroResellFailNoTarget, ResellFailCallBack); break;
                case 2: GL.Inst.ShowAlertPopup(MessageStringType.HeroResellTitle, MessageStringType.HeroResellFailAlready, ResellFailCallBack); break;
                case 3: GL.Inst.ShowAlertPopup(MessageStringType.HeroResellTitle, MessageStringType.HeroResellFailUnhireHero, ResellFailAndHeroListRefreshCallBack); break;
            }
        }
    }

    /// <summary>
    /// Marks the gift received, refreshes button visibility from the message and repacks the row.
    /// </summary>
    void ResellFailCallBack(bool ok)
    {
        m_UserMessageData.SetGiftReceived();
        SetUpdateUIData();
        UpdateButtonPos();
    }

    /// <summary>
    /// Runs when the unhired-hero alert closes. The buttons are recomputed in
    /// TerritoryHeroListResellCallBack after the hero list arrives, and the gift is not marked
    /// received.
    /// </summary>
    void ResellFailAndHeroListRefreshCallBack(bool ok)
    {
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.TerritoryHeroList(TerritoryHeroListResellCallBack);
    }

    void TerritoryHeroListResellCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            SetUpdateUIData();
            UpdateButtonPos();
        }
    }
    /// <summary>
    /// For a new hero of grade 5 or higher, when GL.Inst.IsKakao is false, a share is tried first,
    /// and the popup appears only if that call returns false. In every other case the popup opens
    /// directly. Example: a new grade 5 hero tries the share, while a new grade 4 hero or an
    /// already collected grade 6 hero opens TempleNewHeroPopup at once.
    /// </summary>
    void ShowNewHeroPopup(HeroUnitData heroInitData, bool isNew)
    {

        if (!GL.Inst.IsKakao
            && isNew
            && heroInitData.Grade >= 5)
        {
            if (!DM.Inst.FacebookShare(FacebookShareType.HireHero, heroInitData, m_HiredLogID))
            {
                TempleNewHeroPopup heropopup = GL.Inst.PopupMgr.ShowPopup<TempleNewHeroPopup>();
                heropopup.m_HeroUnitData = heroInitData;
                heropopup.m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
            }
        }
        else
        {
            TempleNewHeroPopup heropopup = GL.Inst.PopupMgr.ShowPopup<TempleNewHeroPopup>();
            heropopup.m_HeroUnitData = heroInitData;
            heropopup.m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        }
    }
    #endregion
}
