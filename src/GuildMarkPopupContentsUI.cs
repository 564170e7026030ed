/*
 * Builds the body of the guild mark popup. It finds the labels, the mark sprite and the OK and
 * Cancel buttons under a fixed hierarchy, fills them for the Buy or Change case, and records the
 * user's answer in m_IsOK. Start runs lookup, button wiring and text setup in that order, since
 * each step uses references the previous one assigned. The owning GuildMarkPopup sets the public
 * fields right after AddComponent, before Start runs, and reads m_IsOK when it is destroyed. Every
 * close goes through the owner's ClosePopup.
 */
using UnityEngine;

public class GuildMarkPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Upper bound passed to StringUtil.GetCountString along with m_ItemCost when building the OK
	/// button's count label.
	/// </summary>
	const long		MAX_ITEM_COST = 999;

	public GuildMarkPopup				m_GuildMarkPopup;
	public GuildMarkPopup.GuildMarkPopupType	m_GuildMarkPopupType;
	public GuildData.GuildCodeData	m_GuildCodeData;
	public int							m_GuildMarkID;
	public int							m_ItemCost;

	GameObject	m_AnchorMObj;
	GameObject	m_TitleLabelObj;

	GameObject	m_PopupUIObj;
	GameObject	m_GuildMarkSpriteObj;
	GameObject	m_PopupMsgLabelObj;
	GameObject	m_OKBtnObj;
	GameObject	m_OKBtnLabelObj;
	GameObject	m_OKBtnCountLabelObj;
	GameObject	m_CancelBtnObj;
	GameObject	m_CancelBtnLabelObj;

	// Script
	UILabel		m_TitleLabel;

	UISprite	m_GuildMarkSprite;
	UILabel		m_PopupMsgLabel;
	UILabel		m_OKBtnLabel;
	UILabel		m_OKBtnCountLabel;
	UILabel		m_CancelBtnLabel;

	// atlas
	UIAtlas		m_GuildMarkAtlas;

	// etc
	public bool	m_IsOK;
	//=============================================================
	// UNITY
	//=============================================================
	void	Start()
	{
		// Reset so that a popup closed without any choice reports false.
		m_IsOK = false;
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	//=============================================================
	// GuildMarkPopupContentsUI
	//=============================================================
	void	FindGameObjects()
	{
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		m_TitleLabelObj = m_AnchorMObj.transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;

		m_PopupUIObj = m_AnchorMObj.transform.Find("PopupUI").gameObject;
		m_GuildMarkSpriteObj = m_PopupUIObj.transform.Find("GuildMarkUI/MarkSprite").gameObject;
		m_PopupMsgLabelObj = m_PopupUIObj.transform.Find("LabelOffset/MsgLabel").gameObject;
		m_OKBtnObj = m_PopupUIObj.transform.Find("ButtonUI/BtnOK").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_OKBtnCountLabelObj = m_OKBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;
		m_CancelBtnObj = m_PopupUIObj.transform.Find("ButtonUI/BtnCancel").gameObject;
		m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();

		m_GuildMarkSprite = m_GuildMarkSpriteObj.GetComponent<UISprite>();
		m_PopupMsgLabel = m_PopupMsgLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
		m_OKBtnCountLabel = m_OKBtnCountLabelObj.GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();

		m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();

		// If the guild mark atlas fails to load, the sprite keeps whatever atlas the prefab set.
		if (m_GuildMarkAtlas != null)
			m_GuildMarkSprite.atlas = m_GuildMarkAtlas;
	}

	void	InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

	void	SetUIData()
	{
		string	title = string.Empty;
		string	msg = string.Empty;
		string	btn = string.Empty;

		// With None, neither case matches and the title, message and button labels stay empty
		// strings.
		switch (m_GuildMarkPopupType)
		{
		case GuildMarkPopup.GuildMarkPopupType.Buy:
			title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBuyMarkConfirmTitle);
			msg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBuyMarkConfirmMessage);
			btn = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildMarkBuyBtn);
			break;
		case GuildMarkPopup.GuildMarkPopupType.Change:
			title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildChangeMarkConfirmTitle);
			msg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildChangeMarkConfirmMessage);
			btn = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildMarkChangeBtn);
			break;
		}

		m_GuildMarkSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_GuildMarkID);

		m_TitleLabel.text = title;
		m_PopupMsgLabel.text = msg;
		m_OKBtnLabel.text = btn;
		// The label reads "X " followed by the formatted cost, so a cost of 50 becomes "X " plus
		// GetCountString's text for 50 under the 999 cap.
		m_OKBtnCountLabel.text = string.Format("X {0}", StringUtil.GetCountString(MAX_ITEM_COST, m_ItemCost));
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
	}

	void	OnOKBtnClick()
	{
		switch (m_GuildMarkPopupType)
		{
		// Buying asks for a second confirmation that shows the cost; its bool result goes to
		// ClosePopup(bool), which stores it in m_IsOK before closing.
		case GuildMarkPopup.GuildMarkPopupType.Buy:
			GL.Inst.ShowConfirmPopup(
				GLEnum.MessageStringType.GuildBuyMarkConfirmTitle,
				string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBuyMarkConfirmMessage2),
							StringUtil.GetCountString(m_ItemCost)),
							ClosePopup);
			break;
		// Changing needs no second step and counts as confirmed at once.
		case GuildMarkPopup.GuildMarkPopupType.Change:
			m_IsOK = true;
			ClosePopup();
			break;
		}
	}

	void	OnCancelBtnClick()
	{
		m_IsOK = false;
		ClosePopup();
	}

	/// <summary>
	/// Callback target for the Buy confirmation; whatever answer that popup gives becomes the
	/// result the owner reports.
	/// </summary>
	void	ClosePopup(bool isOK)
	{
		m_IsOK = isOK;
		ClosePopup();
	}

	void	ClosePopup()
	{
		m_GuildMarkPopup.ClosePopup();
	}
}
