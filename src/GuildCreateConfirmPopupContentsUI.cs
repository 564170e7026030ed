/*
 * Start finds the title, message, mark sprite and buttons under Anchor_M, wires OK and Cancel, and
 * then fills the localized texts and the guild mark. The popup's InitScripts sets the public
 * fields, and they must be in place before Start reads them. Both buttons play the click sound and
 * pass their answer to GuildCreateConfirmPopup.OnButtonClick, which hides the popup.
 */
using UnityEngine;

/// <summary>
/// Body of GuildCreateConfirmPopup: title, confirmation message with the guild name, the mark,
/// and OK / Cancel.
/// </summary>
public class GuildCreateConfirmPopupContentsUI : MonoBehaviour
{
	public GuildCreateConfirmPopup	m_GuildCreateConfirmPopup;
	public GuildData.GuildCodeData	m_GuildCodeData;
	public string					m_GuildName;
	public int						m_GuildMarkID;

	private GameObject	m_OKBtnObj;
	private GameObject	m_CancelBtnObj;

	private UILabel		m_TitleLabel;
	private UILabel		m_MsgLabel;
	private UISprite	m_GuildMarkSprite;
	private UILabel		m_OKBtnLabel;
	private UILabel		m_CancelBtnLabel;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");
		m_TitleLabel = anchorM.Find("TitleUI/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_MsgLabel = anchorM.Find("PopupUI/LabelOffset/MsgLabel").GetComponent<UILabel>();
		m_GuildMarkSprite = anchorM.Find("PopupUI/GuildMarkSprite").GetComponent<UISprite>();
		m_OKBtnObj = anchorM.Find("PopupUI/ButtonUI/BtnOK").gameObject;
		m_CancelBtnObj = anchorM.Find("PopupUI/ButtonUI/BtnCancel").gameObject;
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

	void SetUIData()
	{
		m_TitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildCreateConfirmTitle);
		// The chosen guild name is passed as an argument into the localized confirmation message.
		m_MsgLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildCreateConfirmMessage, m_GuildName);

		// The atlas is swapped before spriteName is set, so the name is looked up in the mark
		// atlas. When the load returns null, the prefab's atlas is kept.
		UIAtlas guildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
		if (guildMarkAtlas != null)
			m_GuildMarkSprite.atlas = guildMarkAtlas;
		m_GuildMarkSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_GuildMarkID);

		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
	}

	void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// OK passes true, which GuildCreateConfirmPopup later hands to its close action.
		m_GuildCreateConfirmPopup.OnButtonClick(true);
	}

	void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Cancel takes the same path with false, so the close action hears false.
		m_GuildCreateConfirmPopup.OnButtonClick(false);
	}
}
