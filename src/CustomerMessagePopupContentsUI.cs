/*
 * Drives the customer-inquiry form inside a popup, whose owner must assign m_CustomerPopup,
 * m_CustomerPopupPanel and the optional text fields before Start runs. Start caches the child
 * objects by fixed hierarchy paths, wires the click, input and submit handlers, then fills the
 * labels and input fields. The nickname and email come from m_UserInfoData, with the account
 * manager filling an empty email asynchronously. On Send, the input is checked according to the
 * popup type and then posted through the HTTP manager. CustomerMessageCallBack shows a message for
 * each result code and closes the popup on success.
 */
using UnityEngine;
using System.Text.RegularExpressions;

[AddComponentMenu("Project/Popup/CustomerMessagePopup/CustomerMessagePopupContentsUI")]
public class CustomerMessagePopupContentsUI : MonoBehaviour
{
	public CustomerMessagePopup m_CustomerPopup = null;
	// UI
	public UIPanel m_CustomerPopupPanel = null;
    public UserInfoData m_UserInfoData = null;
    public string m_Tip = null;
	public string m_HideContents = null;
	public string m_TipContents = null;
	public string m_Contents = null;
    /////////////////////////////////////////////////////////
	private const int CONTENTS_GAP = 5;
    // 1. 게임오브젝트 캐싱 (Anchor_M 기준)
    // MM Obj
    private GameObject m_AnchorMObj = null;
	// 1. TipUI
	private GameObject m_TipUIObj = null;
	// 2. ContentsUI
	private GameObject m_ContentsUIObj = null;
	// 3. ButtonUI
	private GameObject m_ButtonUIObj = null;
	// Sub Obj
	// 1. Tip ( enable )
	private GameObject m_TipLabelObj = null;
	// 2. Contents( Sender / Email / Contents / Sender / Contents )
	// 1. Sender
	private GameObject m_SenderTitleLabelObj = null;
	private GameObject m_SenderBGSpriteObj = null;
	// 2. Email
	private GameObject m_EmailTitleLabelObj = null;
	private GameObject m_EmailBGSpriteObj = null;
	// 3. Title
	private GameObject m_TitleTitleLabelObj = null;
	private GameObject m_TitleBGSpriteObj = null;
	// 4. Contents
	private GameObject m_ContentsBGSpriteObj = null;
	private GameObject m_ContentsTitleLabelObj = null;
	private GameObject m_ContentsPanelObj = null;
	private GameObject m_ContentsPanelBGSpriteObj = null;
	private GameObject m_ContentsLabelObj = null;
	private GameObject m_TipContentsLabelObj = null;
	// 3. Button
	private GameObject m_SendButtonObj = null;
	private GameObject m_SendButtonLabelObj = null;
	private GameObject m_CloseButtonObj = null;
	private GameObject m_CloseButtonLabelObj = null;
    // caching Comp
    private UILabel m_TipLabel = null;
	private BoxCollider m_SenderBoxCollider = null;
	private UILabel m_SenderTitleLabel = null;
	private UIInput m_SenderInput = null;
	private UILabel m_EmailTitleLabel = null;
	private UIInput m_EmailInput = null;
	private UILabel m_TitleTitleLabel = null;
	private UIInput m_TitleInput = null;
	private UIInput m_ContentsInput = null;
	private UILabel m_ContentsTitleLabel = null;
	private UIPanel m_ContentsPanel = null;
	private UIScrollView m_ContentsDraggablePanel = null;
	private UISprite m_ContentsPanelBGSprite = null;
	private UILabel m_ContentsLabel = null;
	private UILabel m_TipContentsLabel = null;
	private UILabel m_SendButtonLabel = null;
	private UILabel m_CloseButtonLabel = null;

	/// <summary>
	/// Hash of the trimmed starting contents, used by OnSendBtnClick to skip sending when the
	/// contents end up equal to what the form started with.
	/// </summary>
	private int m_InitContentsHashCode = 0;
    /////////////////////////////////////////////////////////

    //Initialize 함수
    #region Init
    void Start()
    {
		m_InitContentsHashCode = 0;
        // The order matters: InitScripts and SetUIData use the references cached by
        // FindGameObjects.
        FindGameObjects();
        InitScripts();
        SetUIData();
    }
    void FindGameObjects()
    {
		// Each Find path must exist in the prefab, because .gameObject on a missing child throws
		// before any later field is cached.
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;

		m_TipUIObj = m_AnchorMObj.transform.Find("TipUI").gameObject;
		m_ContentsUIObj = m_AnchorMObj.transform.Find("ContentsUI").gameObject;
		m_ButtonUIObj = m_AnchorMObj.transform.Find("ButtonUI").gameObject;

		m_TipLabelObj = m_TipUIObj.transform.Find("LabelOffset/TipLabel").gameObject;

		m_SenderTitleLabelObj = m_ContentsUIObj.transform.Find("Sender/LabelOffset/TitleLabel").gameObject;
		m_SenderBGSpriteObj = m_ContentsUIObj.transform.Find("Sender/BGSprite").gameObject;

		m_EmailTitleLabelObj = m_ContentsUIObj.transform.Find("Email/LabelOffset/TitleLabel").gameObject;
		m_EmailBGSpriteObj = m_ContentsUIObj.transform.Find("Email/BGSprite").gameObject;

		m_TitleTitleLabelObj = m_ContentsUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_TitleBGSpriteObj = m_ContentsUIObj.transform.Find("Title/BGSprite").gameObject;

		m_ContentsBGSpriteObj = m_ContentsUIObj.transform.Find("Contents/BGSprite").gameObject;
		m_ContentsTitleLabelObj = m_ContentsUIObj.transform.Find("Contents/LabelOffset/TitleLabel").gameObject;
		m_ContentsPanelObj = m_ContentsUIObj.transform.Find("Contents/ContentsPanel").gameObject;
		m_ContentsPanelBGSpriteObj = m_ContentsPanelObj.transform.Find("BGSprite").gameObject;
		m_ContentsLabelObj = m_ContentsPanelObj.transform.Find("LabelOffset/ContentsLabel").gameObject;
		m_TipContentsLabelObj = m_ContentsPanelObj.transform.Find("LabelOffset/TipContentsLabel").gameObject;

		m_SendButtonObj = m_ButtonUIObj.transform.Find("Send").gameObject;
		m_SendButtonLabelObj = m_SendButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_CloseButtonObj = m_ButtonUIObj.transform.Find("Close").gameObject;
		m_CloseButtonLabelObj = m_CloseButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();
		m_SenderBoxCollider = m_SenderBGSpriteObj.GetComponent<BoxCollider>();
		m_SenderTitleLabel = m_SenderTitleLabelObj.GetComponent<UILabel>();
		m_SenderInput = m_SenderBGSpriteObj.GetComponent<UIInput>();

		m_EmailTitleLabel = m_EmailTitleLabelObj.GetComponent<UILabel>();
		m_EmailInput = m_EmailBGSpriteObj.GetComponent<UIInput>();

		m_TitleTitleLabel = m_TitleTitleLabelObj.GetComponent<UILabel>();
		m_TitleInput = m_TitleBGSpriteObj.GetComponent<UIInput>();
		m_ContentsInput = m_ContentsBGSpriteObj.GetComponent<UIInput>();
		m_ContentsTitleLabel = m_ContentsTitleLabelObj.GetComponent<UILabel>();
		m_ContentsPanel = m_ContentsPanelObj.GetComponent<UIPanel>();
		m_ContentsDraggablePanel = m_ContentsPanelObj.GetComponent<UIScrollView>();
		m_ContentsPanelBGSprite = m_ContentsPanelBGSpriteObj.GetComponent<UISprite>();
		m_ContentsLabel = m_ContentsLabelObj.GetComponent<UILabel>();
		m_TipContentsLabel = m_TipContentsLabelObj.GetComponent<UILabel>();

		m_SendButtonLabel = m_SendButtonLabelObj.GetComponent<UILabel>();
		m_CloseButtonLabel = m_CloseButtonLabelObj.GetComponent<UILabel>();

		// Puts the scrollable contents panel one depth above the popup panel, so the clipped text
		// is drawn over the popup.
		m_ContentsPanel.depth = m_CustomerPopupPanel.depth + 1;
		m_TipContentsLabelObj.SetActive(false);
		// The sender field's collider is turned on only for Guest popups, so other popup types
		// cannot click into the nickname input.
		m_SenderBoxCollider.enabled = ( m_CustomerPopup.m_PopupType == GLEnum.CustomerMessagePopupType.Guest );
    }
    void InitScripts()
    {
		GL.Inst.InstallButtonMsg(m_ContentsPanelBGSpriteObj, gameObject, "OnContentsPanelBGClick");
        GL.Inst.InstallButtonMsg(m_SendButtonObj, gameObject, "OnSendBtnClick");
        GL.Inst.InstallButtonMsg(m_CloseButtonObj, gameObject, "OnCloseBtnClick");
		GL.Inst.InstallButtonMsg(m_ContentsBGSpriteObj, gameObject, "OnContentFocusClick");
		GL.Inst.InstallInputMsg(m_ContentsBGSpriteObj, gameObject, "OnContentsInput");
		// Submitting the contents input also runs OnContentsInput, so the background resizes when
		// text is committed as well as while it is typed.
		m_ContentsInput.onSubmit = GL.Inst.GetEventDelegateList(this, "OnContentsInput");
    }
    void SetUIData()
    {
        // Falls back to the localized tip message when the owner gave no tip.
        m_TipLabel.text = string.IsNullOrEmpty(m_Tip) ? GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CustomerTipMessage) : m_Tip;
        m_SenderTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptNickName);
        m_EmailTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptEmail);
        m_TitleTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgTitle);
        m_ContentsTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgContents);
        m_SendButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgInquire);
        m_CloseButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Close);

		// Both a missing m_UserInfoData and an empty nickname give an empty field rather than
		// null.
		m_SenderInput.value = (m_UserInfoData == null) ? string.Empty :
			(string.IsNullOrEmpty(m_UserInfoData.NickName)) ? (string.Empty) : (m_UserInfoData.NickName);
		m_SenderInput.defaultText = string.Empty;	// 에디터 상에서 넣을수는 있어도 초기화 시 비워준다

		string emailAddr = (m_UserInfoData == null) ? string.Empty :
				( string.IsNullOrEmpty(m_UserInfoData.EmailAddr) ) ? ( string.Empty ) : ( m_UserInfoData.EmailAddr );
		m_EmailInput.value = emailAddr;
		m_EmailInput.defaultText = string.Empty;    // 에디터 상에서 넣을수는 있어도 초기화 시 비워준다

		ResetWriteUIData();

		// An empty local address triggers an asynchronous lookup, and SetEmailAddress fills the
		// field when the lookup answers.
		if (string.IsNullOrEmpty(emailAddr)) {
			GL.Inst.AccountMgr.GetEmailAddress(SetEmailAddress);
		}
    }
    #endregion

	/// <summary>
	/// Callback for the account email lookup; it overwrites the field with whatever arrives.
	/// </summary>
	private void SetEmailAddress(string email)
	{
		m_EmailInput.value = email;
		m_EmailInput.defaultText = string.Empty;
	}

	/// <summary>
	/// Resets the title and contents fields and records the starting-contents hash. It places the
	/// optional contents tip and refits the contents background.
	/// </summary>
	private void ResetWriteUIData()
	{
		// data 넣기 초기화..
		m_TitleInput.value = string.Empty;
		m_TitleInput.defaultText = string.Empty;	// 에디터 상에서 넣을수는 있어도 초기화 시 비워준다
		m_ContentsInput.value = (string.IsNullOrEmpty(m_Contents)) ? (string.Empty) : (m_Contents);
		m_ContentsInput.defaultText = string.Empty;	// 에디터 상에서 넣을수는 있어도 초기화 시 비워준다
		// Recorded after m_Contents is loaded, so prefilled text that is sent unchanged counts as
		// unchanged.
		m_InitContentsHashCode = m_ContentsInput.value.Trim().GetHashCode();

		// Contents Tip
		Vector3 tipContentsPos = Vector3.zero;
		if (!string.IsNullOrEmpty(m_TipContents))
		{
			// Places the tip just under the contents label, for example at y = -(40 + 5) = -45
			// when the label is 40 units tall.
			tipContentsPos.y -= (m_ContentsLabel.height + CONTENTS_GAP);
			m_TipContentsLabelObj.transform.localPosition = tipContentsPos;
			m_TipContentsLabel.text = m_TipContents;
			m_TipContentsLabelObj.SetActive(true);
		}
		else
		{
			m_TipContentsLabelObj.SetActive(false);
		}

		// Contents Panel 리포지션 처리.
		m_ContentsDraggablePanel.ResetPosition();
		// Sizes the background to the text that is now loaded.
		OnContentsInput();
	}

	/// <summary>
	/// Stretches the contents background to the printed text height multiplied by the label's
	/// vertical scale while keeping its width. For example, a printed height of 120 at scale 1
	/// gives a height of 120.
	/// </summary>
	private void OnContentsInput()
	{
		float lastSizeY = m_ContentsLabel.printedSize.y * m_ContentsLabel.transform.localScale.y;	// baseClipRegion관련한 처리.
		GL.Inst.StretchUIWidget(m_ContentsPanelBGSprite, m_ContentsPanelBGSprite.width, lastSizeY);
    }
    void OnContentsPanelBGClick()
    {
        // Clicking the panel background focuses the contents input, so the whole area works as a
        // text field.
        m_ContentsInput.isSelected = true;
    }
    void OnSendBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal);

        string nickName = m_SenderInput.value.Trim();
        string email = m_EmailInput.value.Trim();
        string title = string.Empty;
        // In VNovel popups the title is m_HideContents rather than user input, so an empty
        // m_HideContents fails the check below.
        if (m_CustomerPopup.m_PopupType == GLEnum.CustomerMessagePopupType.VNovel)
        {
            title = m_HideContents;
        }
        else {
            title = m_TitleInput.value.Trim();
        }
        string contents = m_ContentsInput.value.Trim();
        string regionCode = GL.Inst.DeviceUniqueID;

        //입력값 검사.
        bool validNickName = (m_CustomerPopup.m_PopupType == GLEnum.CustomerMessagePopupType.Guest) || !string.IsNullOrEmpty(nickName);
        if (!validNickName || string.IsNullOrEmpty(title) || string.IsNullOrEmpty(contents))
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.InvalidInputMessage);
            return;
        }
        else
        {
            // 이메일 주소 형식 검사
            if (m_CustomerPopup.m_PopupType != GLEnum.CustomerMessagePopupType.VNovel)
            {
                // With hidden contents present, they are put ahead of the message with a blank
                // line between and the email check is skipped. Otherwise the email must be
                // non-empty and match the mail pattern.
                if (!string.IsNullOrEmpty(m_HideContents))
                {
                    contents = string.Format("{0}\n\n{1}", m_HideContents, contents);
                }
                else
                {
                    Regex regExp = new Regex(StringUtil.GetMailCheckRegexPattern());
                    if (string.IsNullOrEmpty(email) || !regExp.IsMatch(email))
                    {
                        GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.CreateIDInfoEmailMessage);
                        return;
                    }      
                }
            }

			// If the final contents hash equals the starting hash, Send returns with no message.
			// Prefixing hidden contents changes the text, so that path always differs from an
			// unprefixed start.
			int contentsHashCode = contents.GetHashCode();
			if (m_InitContentsHashCode == contentsHashCode) {
				return;
			}
        }

        //콜백함수 실행.
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.CustomerMessage(m_CustomerPopup.m_PopupType, nickName, email, title, contents,
                                    regionCode, CustomerMessageCallBack);
    }
    void OnCloseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal);

        m_CustomerPopup.ClosePopup();
    }
	void OnContentFocusClick()
	{
		m_TipContentsLabelObj.SetActive(false);
	}
    #region HttpHandleFunc

    /// <summary>
    /// 문의 메시지 전송 결과 처리
    /// </summary>
    private void CustomerMessageCallBack(CommonCBData cbData)
    {
        // 에러 처리는 CheckNTCommonCBData에서 일괄처리
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            //로딩팝업 닫기.
            GL.Inst.HideLoadingPopup();

            //메시지 전송 결과 처리.
            CustomerMessageCBData tempData = cbData as CustomerMessageCBData;
            // 0 means success, which shows a message and closes the popup. 1 means a bad nickname
            // format and 2 means missing input, and both leave the form open. Any other code shows
            // the generic alert.
            switch (tempData.SendResCode)
            {
                case 0://성공.
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.MessageSendSucceededMessage);
                    m_CustomerPopup.ClosePopup();
                    break;
                case 1://닉네임양식 불량.
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidNickNameTitle,
                                            GLEnum.MessageStringType.InvalidNickNameMessage);
                    break;
                case 2://미입력.
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle,
                                            GLEnum.MessageStringType.InvalidInputMessage);
                    break;
                default://에러.
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }        
    }

    #endregion
}
