/*
 * Start looks up the input, the tip label and both buttons, hooks the buttons by handler name,
 * then fills in the texts. OK trims the text, ignores it when empty, and sends it with m_HeroID
 * while a loading popup shows. The server callback keeps the popup open on a nonzero result code
 * and closes it only after a successful write.
 */
using UnityEngine;

/// <summary>
/// Contents of the comment popup: an input for the text (the user's comment when editing) and the
/// write and cancel buttons. A successful write marks the popup changed and closes it. The popup
/// sets the public fields before Start runs.
/// </summary>
[AddComponentMenu("Project/Popup/HeroCommentPopup/HeroCommentPopupContentsUI")]
public class HeroCommentPopupContentsUI : MonoBehaviour
{
	public HeroCommentPopup m_HeroCommentPopup;
	public UIPanel m_HeroCommentPopupPanel;
	public UserInfoData m_UserInfoData;
	public int m_HeroID;
	/// <summary>
	/// Null means a new comment; non-null prefills the input and switches the OK label to the edit
	/// string.
	/// </summary>
	public HeroCommentData.UserComment m_UserComment;

	private GameObject m_OKBtnObj;
	private GameObject m_CancelBtnObj;

	private UIInput m_CommentInput;
	private UILabel m_TipLabel;
	private UILabel m_OKBtnLabel;
	private UILabel m_CancelBtnLabel;

	private void Start()
	{
		// The order matters: InitScripts and SetUIData use the objects and labels that
		// FindGameObjects looks up.
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	private void FindGameObjects()
	{
		Transform offset = transform.Find("Anchor_MM/Offset");
		m_CommentInput = offset.Find("InputUI").GetComponent<UIInput>();
		m_TipLabel = offset.Find("TipLabel").GetComponent<UILabel>();

		m_OKBtnObj = offset.Find("ButtonUI/OK").gameObject;
		m_CancelBtnObj = offset.Find("ButtonUI/Cancel").gameObject;
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// The handlers are named by string, so renaming OnOKBtnClick or OnCancelBtnClick must be
		// mirrored here.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

	/// <summary>
	/// Editing starts from the comment's current text; a new comment starts empty.
	/// </summary>
	private void SetUIData()
	{
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCommentTip);
		m_CommentInput.value = m_UserComment != null ? m_UserComment.Contents : string.Empty;
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_UserComment != null ? GLEnum.ButtonStringType.HeroCommentEdit : GLEnum.ButtonStringType.HeroCommentWrite);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// A null value counts as empty, and trimming turns blank input such as "   " into empty,
		// so nothing is sent and no loading popup appears.
		string contents = m_CommentInput.value == null ? string.Empty : m_CommentInput.value.Trim();
		if (contents.Length == 0)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.HeroComment(m_HeroID, contents, HeroCommentCallBack);
	}

	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_HeroCommentPopup.ClosePopup();
	}

	private void HeroCommentCallBack(CommonCBData cbData)
	{
		if (!GL.Inst.CheckNTCommonCBData(cbData))
			return;
		GL.Inst.HideLoadingPopup();

		// Any nonzero code shows the generic alert and leaves the popup open, so the text can be
		// sent again.
		if ((cbData as HeroCommentCBData).CommentResCode != 0)
		{
			GL.Inst.ShowNoResCodeAlertPopup();
			return;
		}

		GL.Inst.ShowAlertPopup(GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroCommentPopup), GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroMentWriteSuccess));
		// The flag is set before ClosePopup, so it is already in place when the popup closes.
		m_HeroCommentPopup.m_IsDataChange = true;
		m_HeroCommentPopup.ClosePopup();
	}
}
