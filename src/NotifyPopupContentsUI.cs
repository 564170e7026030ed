/*
 * Fills the notice popup's contents once, in Start: it looks up the labels and buttons, writes the
 * button texts and a loading message, and only then sends NewNoticeInfo, whose reply fills the
 * title and text. The detail button appears only when the reply carries a URL. The "view next
 * time" and OK buttons both record the close with SetCloseNoticeDate, passing true or false, and
 * then let m_NotifyPopup do the closing.
 */
using UnityEngine;

/// <summary>
/// Contents of the server notice popup: asks the server for the newest notice (NewNoticeInfo) and
/// shows its title and text. "View next time" stores the notice as closed (shown again after a
/// week), "detail" opens the notice URL, close hides it for this session.
/// </summary>
[AddComponentMenu("Project/Popup/NotifyPopup/NotifyPopupContentsUI")]
public class NotifyPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Both fields must be set before Start: FindGameObjects reads the panel's depth, and both
	/// closing handlers call the popup.
	/// </summary>
	public NotifyPopup	m_NotifyPopup;
	public UIPanel		m_NotifyPopupPanel;

	private GameObject	m_ContentsPanelObj;
	private GameObject	m_ViewNextAgainBtnObj;
	private GameObject	m_ViewDetailBtnObj;
	private GameObject	m_CloseBtnObj;

	private UILabel		m_TitleLabel;
	private UILabel		m_ContentsLabel;
	private UIPanel		m_ContentsPanel;
	private UIScrollView	m_ContentsScrollView;
	private UILabel		m_ViewNextAgainBtnLabel;
	private UILabel		m_ViewDetailBtnLabel;
	private UILabel		m_CloseBtnLabel;

	private string		m_NoticeURL;

	private void Start()
	{
		// Stays empty until a successful reply sets it.
		m_NoticeURL = string.Empty;

		FindGameObjects();
		InitScripts();
		SetUIData();

		// Sent last, after every label it writes to has been found and filled.
		GL.Inst.HttpNetMgr.NewNoticeInfo(NewNoticeInfoCallBack);
	}

	private void FindGameObjects()
	{
		Transform anchorTrans	= transform.Find("Anchor_MM/Offset/Anchor_M");

		m_ContentsPanelObj		= anchorTrans.Find("Contents/ContentsPanel").gameObject;
		m_ViewNextAgainBtnObj	= anchorTrans.Find("ButtonUI/ViewNextAgain").gameObject;
		m_ViewDetailBtnObj		= anchorTrans.Find("ButtonUI/ViewDetail").gameObject;
		m_CloseBtnObj			= anchorTrans.Find("ButtonUI/Close").gameObject;

		m_TitleLabel			= anchorTrans.Find("Title/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_ContentsLabel			= m_ContentsPanelObj.transform.Find("LabelOffset/ContentsLabel").GetComponent<UILabel>();
		m_ContentsPanel			= m_ContentsPanelObj.GetComponent<UIPanel>();
		m_ContentsScrollView	= m_ContentsPanelObj.GetComponent<UIScrollView>();
		m_ViewNextAgainBtnLabel	= m_ViewNextAgainBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_ViewDetailBtnLabel	= m_ViewDetailBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_CloseBtnLabel			= m_CloseBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		// The scrolled text draws above the popup's own panel.
		m_ContentsPanel.depth	= m_NotifyPopupPanel.depth + 1;
	}

	private void InitScripts()
	{
		// The handlers are named by string, so the private methods below must keep these names.
		GL.Inst.InstallButtonMsg(m_ViewNextAgainBtnObj, gameObject, "OnViewNextAgainBtnClick");
		GL.Inst.InstallButtonMsg(m_ViewDetailBtnObj, gameObject, "OnViewDetailBtnClick");
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
	}

	private void SetUIData()
	{
		m_TitleLabel.text				= string.Empty;
		m_ContentsLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Notice_Loading);
		m_ViewNextAgainBtnLabel.text	= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Notice_ViewNextAgain);
		m_ViewDetailBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Notice_ViewDetail);
		m_CloseBtnLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);

		// The detail button waits for a notice that carries a URL.
		m_ViewDetailBtnObj.SetActive(false);
	}

	private void NewNoticeInfoCallBack(CommonCBData cbData)
	{
		// The popup may be gone before the reply arrives.
		if (this == null || m_ContentsLabel == null)
			return;

		NewNoticeInfoCBData noticeCBData = cbData as NewNoticeInfoCBData;
		// A failed request, a reply of another type or a nonzero notice code all clear the loading
		// text. The title then stays empty and the detail button stays hidden.
		if (cbData.ResCode != 0 || noticeCBData == null || noticeCBData.NoticeResCode != 0)
		{
			m_ContentsLabel.text = string.Empty;
			return;
		}

		m_TitleLabel.text = noticeCBData.Title;
		m_ContentsLabel.text = noticeCBData.Contents;
		m_NoticeURL = noticeCBData.NoticeURL;

		// A null or empty URL keeps the button hidden. Any other URL shows it.
		m_ViewDetailBtnObj.SetActive(string.IsNullOrEmpty(m_NoticeURL) == false);
		// The new text can differ in length from the loading message, so the scroll position is
		// reset.
		m_ContentsScrollView.ResetPosition();
	}

	private void OnViewNextAgainBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// This passes true where the OK button passes false, and both then close through the
		// popup.
		DM.Inst.ConfigData.SetCloseNoticeDate(true);
		m_NotifyPopup.OnCloseBtnClick();
	}

	private void OnViewDetailBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The URL is not empty here, because the button is only shown after a reply that carried
		// one.
		GL.Inst.GoURL(m_NoticeURL);
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		DM.Inst.ConfigData.SetCloseNoticeDate(false);
		m_NotifyPopup.OnCloseBtnClick();
	}
}
