/*
 * Builds one row of the chat list from a ChattingMessageData. Awake looks up the child widgets,
 * sizes them to m_StretchXWidth and then fills them, so m_MessageData, m_UserInfoData and
 * m_StretchXWidth must already hold values when Awake runs. A TimeSplit message shows only a date
 * strip. Any other message shows an icon or country flag plus the message text, and its background
 * is resized to the label height. Tapping a normal row either requests a user profile and opens a
 * user management popup, or opens the link under the tap on a world map message.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/ChattingPopup/ChattingMessageItemUI")]
public class ChattingMessageItemUI : MonoBehaviour 
{
    private GameObject m_BGSpriteObj = null;
    private GameObject m_IconSpriteObj = null;
    private GameObject m_CountrySpriteObj = null;
    private GameObject m_MessageLabelObj = null;
    private GameObject m_DateLabelObj = null;
    private GameObject m_DateBGSpriteObj = null;

    private UISprite m_BGSprite = null;
    private UISprite m_IconSprite = null;
    private UISprite m_CountrySprite = null;
    private UILabel m_MessageLabel = null;
    private UILabel m_DateLabel = null;
    private UISprite m_DateBGSprite = null;

    public ChattingPopupContentsUI m_ContentsUI = null;
    public UserInfoData m_UserInfoData = null;
    public ChattingMessageData m_MessageData = null;
    public float m_StretchXWidth = 0f;

    /// <summary>
    /// Padding added both above and below the date background of a TimeSplit row, so that row is 6
    /// units taller than the background.
    /// </summary>
    const float DATE_HEIGT_TERM = 3f;

    void Awake()
    {
        FindGameObjects();
        DoStretch();
        SetUIData();
    }

    /// <summary>
    /// Row height used to lay out the list: label height plus 10 for a message row, so a 40-high
    /// label gives 50, or date background height plus 6 for a TimeSplit row. It is read after
    /// SetUIData assigns the label text.
    /// </summary>
    public float PrintedHeight
    {
        get
        {
            if(m_MessageData.MessageType == GLEnum.ChattingMessageType.TimeSplit) {
                return m_DateBGSprite.height + DATE_HEIGT_TERM*2;
            }else {
                return m_MessageLabel.height + 10f;
            }
        }
    }

    /// <summary>
    /// Text copied to the clipboard in debug mode: the shown date for a TimeSplit row, otherwise
    /// the raw message text rather than the formatted label text.
    /// </summary>
    public string MessageString
    {
        get
        {
            if(m_MessageData.MessageType == GLEnum.ChattingMessageType.TimeSplit) {
                return m_DateLabel == null ? string.Empty : m_DateLabel.text;
            }else {
                return m_MessageData.GetMessageRawText();
            }
        }
    }

    /// <summary>
    /// Child paths are fixed, and the message label sits under LabelOffset; a missing child makes
    /// the .gameObject access throw before any other setup.
    /// </summary>
    void FindGameObjects()
    {
        m_BGSpriteObj = transform.Find("BGSprite").gameObject;
        m_IconSpriteObj = transform.Find("IconSprite").gameObject;
        m_CountrySpriteObj = transform.Find("CountrySprite").gameObject;
        m_MessageLabelObj = transform.Find("LabelOffset/MessageLabel").gameObject;
        m_DateLabelObj = transform.Find("DateLabel").gameObject;
        m_DateBGSpriteObj = transform.Find("DateBGSprite").gameObject;

        m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
        m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
        m_CountrySprite = m_CountrySpriteObj.GetComponent<UISprite>();
        m_MessageLabel= m_MessageLabelObj.GetComponent<UILabel>();
        m_DateLabel = m_DateLabelObj.GetComponent<UILabel>();
        m_DateBGSprite = m_DateBGSpriteObj.GetComponent<UISprite>();
    }

    void DoStretch()
    {
        // BG의 Width 설정.
        GL.Inst.StretchUIWidget(m_BGSprite, m_StretchXWidth);
        // The text and date widgets are stretched 50 narrower than the background, leaving a
        // margin inside the row.
        GL.Inst.StretchUIWidget(m_MessageLabel, m_StretchXWidth - 50f);
        GL.Inst.StretchUIWidget(m_DateLabel, m_StretchXWidth - 50f);
        GL.Inst.StretchUIWidget(m_DateBGSprite, m_StretchXWidth - 50f);

        // DateLabel 과 DateBGSprite Position 계산.
        Vector3 vecResultPos = m_DateLabelObj.transform.localPosition;
        // Half the label width plus half the spare background width: a background of 400 and a
        // label of 350 give 175 + 25 = 200.
        vecResultPos.x = (m_DateLabel.width * 0.5f) + ((m_BGSprite.width - m_DateLabel.width)*0.5f);
        vecResultPos.y = -8f;
        m_DateLabelObj.transform.localPosition = vecResultPos;

        vecResultPos = m_DateBGSpriteObj.transform.localPosition;
        // Offset by half the spare width, so a background of 400 and a date background of 350 give
        // 25; the y offsets of -8 and -3 place the label a little below its backing sprite's top.
        vecResultPos.x = (m_BGSprite.width - m_DateBGSprite.width) * 0.5f;
        vecResultPos.y = -3f;
        m_DateBGSpriteObj.transform.localPosition = vecResultPos;
    }

    void InitScript()
    {

    }

    void SetUIData()
    {
        // TimeSplit rows hide the icon, flag and text and size the background the same way
        // PrintedHeight does; no click handler is installed for them.
        if(m_MessageData.MessageType == GLEnum.ChattingMessageType.TimeSplit) {
            // GameObject On Off
            m_IconSpriteObj.SetActive(false);
            m_CountrySpriteObj.SetActive(false);
            m_MessageLabelObj.SetActive(false);

            // 날짜계산 및 표시.
            m_DateLabel.text = GL.Inst.TimeMgr.DateString(m_MessageData.CreatedTime);

            // BG사이즈 조절
            GL.Inst.StretchUIWidget(m_BGSprite, m_BGSprite.width, (m_DateBGSprite.height + DATE_HEIGT_TERM*2) );
        }else {
            // GameObject On Off
            m_DateLabelObj.SetActive(false);
            m_DateBGSpriteObj.SetActive(false);

            // Icon choice: a private message (TargetUserID above 0) gets the private icon; a user
            // message with a country code gets a flag if the atlas has a sprite named by the
            // uppercased code; anything else falls back to the class icon.
            if(m_MessageData.TargetUserID > 0) {
                m_IconSpriteObj.SetActive(true);
                m_CountrySpriteObj.SetActive(false);

                m_IconSprite.spriteName = SNConst.GetChatPrivateIconName();
            }else if(!string.IsNullOrEmpty(m_MessageData.Country) && m_MessageData.MessageClass == GLEnum.ChattingMessageClass.User) {
                // 얻어온 Country 데이터로 표시할 대상이 있는지 확인.
                UISpriteData spriteData = m_CountrySprite.atlas.GetSprite(m_MessageData.Country.ToUpper());
                if(spriteData == null) {
                    m_IconSpriteObj.SetActive(true);
                    m_CountrySpriteObj.SetActive(false);

                    m_IconSprite.spriteName = SNConst.GetChatIconName(m_MessageData.MessageClass);
                }else {
                    m_IconSpriteObj.SetActive(false);
                    m_CountrySpriteObj.SetActive(true);

                    m_CountrySprite.spriteName = m_MessageData.Country.ToUpper();
                    m_CountrySprite.MakePixelPerfect();
                    // The native size from MakePixelPerfect is kept so the flag's aspect ratio can
                    // be preserved.
                    int nWidth = m_CountrySprite.width;
                    int nHeight = m_CountrySprite.height;

                    m_CountrySprite.height = 15;
                    // Fits the flag to height 15, but caps the width at 26 and shrinks the height
                    // instead. Example: native 40x20 gives 40*15/20 = 30, which is over 26, so the
                    // width becomes 26 and the height 26*20/40 = 13. Integer division truncates.
                    int nCalculateWidth = (nWidth*15) / nHeight;
                    if(nCalculateWidth > 26) {
                        nCalculateWidth = 26;
                        m_CountrySprite.height = (nCalculateWidth * nHeight)/nWidth;
                    }
                    m_CountrySprite.width = nCalculateWidth;
                }
            }else {
                m_IconSpriteObj.SetActive(true);
                m_CountrySpriteObj.SetActive(false);

                m_IconSprite.spriteName = SNConst.GetChatIconName(m_MessageData.MessageClass);
            }

            // The boolean tells the formatter whether the local user sent the message; private
            // messages use their own formatter.
            if(m_MessageData.TargetUserID > 0) {
                m_MessageLabel.text = m_MessageData.GetPrivateMessageContentsForUI(m_MessageData.UserID == m_UserInfoData.UserID, m_MessageData.MessageType);
            }else {
                m_MessageLabel.text = m_MessageData.GetMessageContentsForUI(m_MessageData.UserID == m_UserInfoData.UserID, m_MessageData.MessageType);
            }

            // Read after the label text is assigned, so the height reflects the new text.
            float fHeight = PrintedHeight;
            // BG 사이즈 조절
            GL.Inst.StretchUIWidget(m_BGSprite, m_BGSprite.width, fHeight);

            // 현재 Target에 대해.
            GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnMessageClick");
        }
    }

    /// <summary>
    /// Debug mode copies the text first. User messages then look up a profile, and world map
    /// messages open the URL under the last touch point; other classes do nothing more.
    /// </summary>
    void OnMessageClick()
    {
        if(GL.Inst.IsDebugMode && !string.IsNullOrEmpty(MessageString)) {
            GUIUtility.systemCopyBuffer = MessageString;
        }

        if(m_MessageData.MessageClass == GLEnum.ChattingMessageClass.User) {
            GL.Inst.ShowLoadingPopup();
            // For a private message that the local user sent, the recipient's profile is requested
            // instead of the sender's own.
            if(m_MessageData.TargetUserID > 0 && m_MessageData.UserID == m_UserInfoData.UserID) {
                GL.Inst.HttpNetMgr.ChatUserInfo(m_MessageData.TargetNickName, ChatUserInfoCallBack);
            }else {
                GL.Inst.HttpNetMgr.ChatUserInfo(m_MessageData.UserNickName, ChatUserInfoCallBack);
            }
        }else if(m_MessageData.MessageClass == GLEnum.ChattingMessageClass.WorldMap) {
            string urlString = m_MessageLabel.GetUrlAtPosition(UICamera.mainCamera.ScreenPointToRay(UICamera.lastEventPosition).origin);
            if(!string.IsNullOrEmpty(urlString)) {
                GL.Inst.OpenCustomURL(urlString);
            }
        }
    }

    // 채팅 User 정보를 요청했을 경우 CallBack
    void ChatUserInfoCallBack(CommonCBData cbData)
    {
        // If the common check rejects the response, the method returns before hiding the loading
        // popup or showing anything.
        if(!GL.Inst.CheckNTCommonCBData(cbData)) {
            return;
        }

        GL.Inst.HideLoadingPopup();

        // Result code 0 opens the user management popup with the returned data; code 1 and any
        // other value show the user-not-found alert.
        ChatUserInfoCBData userInfoCBData = cbData as ChatUserInfoCBData;
        switch(userInfoCBData.InfoResCode) {
            case 0: {
                ChattingUserData chatUserData = userInfoCBData.chattingUserData;

                ChattingUserMngPopup popup = GL.Inst.PopupMgr.ShowPopup<ChattingUserMngPopup>();
                popup.m_chattingUserData = chatUserData;
                break;
            }
            case 1:
            default: {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ChattingUserNotExistTitle, GLEnum.MessageStringType.ChattingUserNotExistMessage);
                break;
            }
        }
    }
}
