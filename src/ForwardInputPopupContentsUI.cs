/*
 * Takes a nickname, rejects an empty one or the player's own, asks for confirmation, then sends
 * the forward request and reports the server's answer. Start must run FindGameObjects before
 * InitScripts and SetUIData, because both use the labels and buttons it finds. The trimmed
 * nickname is kept in m_TargetNickName from the OK click, through the confirm callback, to the
 * request. The popup closes on cancel or on a successful forward.
 */
using UnityEngine;

/// <summary>
/// Body of ForwardInputPopup: asks for the nickname of the user a message is forwarded to, checks
/// it and sends the forward request; on success the popup closes.
/// </summary>
[AddComponentMenu("Project/Popup/ForwardInputPopup/ForwardInputPopupContentsUI")]
public class ForwardInputPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// These three public fields are read here but never assigned, so they must be set before the
	/// OK button is clicked.
	/// </summary>
	public ForwardInputPopup m_ForwardInputPopup;
	public UserMessageData m_UserMessageData;
	public UserInfoData m_UserInfoData;

	private GameObject m_OKBtnObj;
	private GameObject m_CancelBtnObj;

	private UILabel m_TipLabel;
	private UILabel m_InputTitleLabel;
	private UIInput m_InputComp;
	private UILabel m_OKBtnLabel;
	private UILabel m_CancelBtnLabel;

	/// <summary>
	/// Set on each OK click; the confirm callback sends whatever name the last click stored.
	/// </summary>
	private string m_TargetNickName;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	private void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");

		m_TipLabel = anchorM.Find("TipUI/LabelOffset/TipLabel").GetComponent<UILabel>();
		m_InputTitleLabel = anchorM.Find("InputUI/Input/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_InputComp = anchorM.Find("InputUI/Input/InputBGSprite").GetComponent<UIInput>();
		m_OKBtnObj = anchorM.Find("ButtonUI/OK").gameObject;
		m_CancelBtnObj = anchorM.Find("ButtonUI/Cancel").gameObject;
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// InstallButtonMsg finds these private methods by name through reflection, so renaming
		// OnOKBtnClick or OnCancelBtnClick silently breaks the buttons.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

	private void SetUIData()
	{
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.MessageForwardDescription);
		m_InputTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MessageForward);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);

		m_InputComp.value = string.Empty;
		m_InputComp.defaultText = string.Empty;
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Trimming turns an input of only spaces into an empty name, which the next check rejects.
		m_TargetNickName = m_InputComp.value.Trim();

		if (string.IsNullOrEmpty(m_TargetNickName))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.MessageForwardTitle, GLEnum.MessageStringType.MessageForwardInvalidTarget);
			return;
		}

		// string.Equals is ordinal and case-sensitive, so "Bob" and "bob" both pass this check and
		// are left for the server to judge.
		if (m_TargetNickName.Equals(m_UserInfoData.NickName))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.MessageForwardTitle, GLEnum.MessageStringType.MessageForwardInvalidMyself);
			return;
		}

		// The confirm text's {0} placeholder gets the trimmed nickname.
		string message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.MessageForwardConfirm), m_TargetNickName);
		GL.Inst.ShowConfirmPopup(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.MessageForwardTitle), message, ForwardConfirmCallBack);
	}

	private void ForwardConfirmCallBack(bool ok)
	{
		if (ok == false)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.MessageForwarding((int)GLEnum.MessageTarget.User, m_TargetNickName, m_UserMessageData.MessageID, (int)m_UserMessageData.MessageKeepFlag, MessageForwardingCallBack);
	}

	/// <summary>
	/// ForwardingResCode 0 is success; 1 and 2 name a bad target or message, anything else means
	/// the message cannot be forwarded.
	/// </summary>
	private void MessageForwardingCallBack(CommonCBData cbData)
	{
		// On a failed reply CheckNTCommonCBData has already hidden the loading popup and shown the
		// error alert, so this method only handles ResCode 0.
		if (GL.Inst.CheckNTCommonCBData(cbData) == false)
			return;

		GL.Inst.HideLoadingPopup();

		MessageForwardingCBData forwardingCBData = cbData as MessageForwardingCBData;
		switch (forwardingCBData.ForwardingResCode)
		{
		case 0:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.MessageForwardTitle, GLEnum.MessageStringType.MessageForwardSuccess);
			// The popup closes only on code 0; for every other code it stays open so the player
			// can correct the name.
			m_ForwardInputPopup.ClosePopup();
			break;
		case 1:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.MessageForwardTitle, GLEnum.MessageStringType.MessageForwardInvalidTarget);
			break;
		case 2:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.MessageForwardTitle, GLEnum.MessageStringType.MessageForwardInvalidMessage);
			break;
		default:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.MessageForwardTitle, GLEnum.MessageStringType.MessageForwardUnable);
			break;
		}
	}

	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ForwardInputPopup.ClosePopup();
	}
}
