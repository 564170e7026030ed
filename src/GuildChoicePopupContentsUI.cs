/*
 * Start finds the labels, mark sprites and buttons under Anchor_M, wires the close, attack and
 * defense buttons, and then fills the texts and marks from m_AllianceInfo. The attack and defense
 * buttons share ShowActionPopup, which opens a GuildActionPopup for the chosen side. Only an OK
 * from that popup sets m_IsOK on GuildChoicePopup and closes it. The close button closes without
 * touching the flag. The public fields are read in Start, so they must be set before it runs.
 */
using UnityEngine;

/// <summary>
/// Body of GuildChoicePopup: the attacking (S) and defending (D) guilds of a war, with a button to
/// join each side. A side is confirmed in GuildActionPopup (Attack / Defense), which sends the
/// choice; once it is confirmed the choice popup closes with m_IsOK set.
/// </summary>
public class GuildChoicePopupContentsUI : MonoBehaviour
{
	public GuildChoicePopup				m_GuildChoicePopup;
	public GuildData.GuildCodeData		m_GuildCodeData;
	public GuildData.GuildAllianceInfo	m_AllianceInfo;

	private GameObject	m_CloseBtnObj;
	private GameObject	m_AttackBtnObj;
	private GameObject	m_DefenseBtnObj;

	private UILabel		m_TitleLabel;
	private UILabel		m_MsgLabel;
	private UISprite	m_AttackGuildMarkSprite;
	private UILabel		m_AttackGuildNameLabel;
	private UISprite	m_DefenseGuildMarkSprite;
	private UILabel		m_DefenseGuildNameLabel;
	private UILabel		m_AttackBtnLabel;
	private UILabel		m_DefenseBtnLabel;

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
		m_CloseBtnObj = anchorM.Find("TitleUI/CloseBtn").gameObject;

		Transform popupUI = anchorM.Find("PopupUI");
		m_MsgLabel = popupUI.Find("LabelOffset/MsgLabel").GetComponent<UILabel>();
		m_AttackGuildMarkSprite = popupUI.Find("AttackUI/GuildMarkSprite").GetComponent<UISprite>();
		m_AttackGuildNameLabel = popupUI.Find("AttackUI/LabelOffset/GuildNameLabel").GetComponent<UILabel>();
		m_AttackBtnObj = popupUI.Find("AttackUI/ChoiceBtn").gameObject;
		m_AttackBtnLabel = m_AttackBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_DefenseGuildMarkSprite = popupUI.Find("DefenseUI/GuildMarkSprite").GetComponent<UISprite>();
		m_DefenseGuildNameLabel = popupUI.Find("DefenseUI/LabelOffset/GuildNameLabel").GetComponent<UILabel>();
		m_DefenseBtnObj = popupUI.Find("DefenseUI/ChoiceBtn").gameObject;
		m_DefenseBtnLabel = m_DefenseBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		// One atlas load serves both mark sprites. When the load returns null, the sprites keep
		// the prefab's atlas.
		UIAtlas guildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
		if (guildMarkAtlas != null)
		{
			m_AttackGuildMarkSprite.atlas = guildMarkAtlas;
			m_DefenseGuildMarkSprite.atlas = guildMarkAtlas;
		}
	}

	void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
		GL.Inst.InstallButtonMsg(m_AttackBtnObj, gameObject, "OnAttackBtnClick");
		GL.Inst.InstallButtonMsg(m_DefenseBtnObj, gameObject, "OnDefenseBtnClick");
	}

	void SetUIData()
	{
		m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildChoiceAlliance);
		m_MsgLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildChoiceAllianceMsg);

		// SGuildData fills the attack side and DGuildData fills the defense side. The mark sprites
		// are then looked up by name in whatever atlas was set in FindGameObjects.
		m_AttackGuildMarkSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_AllianceInfo.SGuildData.GuildMarkID);
		m_AttackGuildNameLabel.text = m_AllianceInfo.SGuildData.GuildName;
		m_DefenseGuildMarkSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_AllianceInfo.DGuildData.GuildMarkID);
		m_DefenseGuildNameLabel.text = m_AllianceInfo.DGuildData.GuildName;

		// Both buttons carry the same confirm text. Which side was picked is known only from which
		// button was clicked.
		string choiceText = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildChoiceAllianceConfirm);
		m_AttackBtnLabel.text = choiceText;
		m_DefenseBtnLabel.text = choiceText;
	}

	void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Closing this way leaves m_IsOK as it is, false unless a side was confirmed earlier.
		m_GuildChoicePopup.ClosePopup();
	}

	void OnAttackBtnClick()
	{
		ShowActionPopup(GuildActionPopup.ActionType.Attack);
	}

	void OnDefenseBtnClick()
	{
		ShowActionPopup(GuildActionPopup.ActionType.Defense);
	}

	void ShowActionPopup(GuildActionPopup.ActionType actionType)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Only the side and the alliance info are filled in. m_FromGuildData, m_ToGuildData and
		// m_GuildDiplomacyRequest keep their default values for these action types.
		GuildActionPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildActionPopup>();
		popup.m_ActionType = actionType;
		popup.m_AllianceInfo = m_AllianceInfo;
		popup.m_PopupCloseCallBack = (bool isOK) =>
		{
			// A cancelled confirmation leaves the choice popup open, so the player can pick again
			// or close it.
			if (isOK == false)
				return;

			// The flag is set before ClosePopup, so it already holds true when the choice popup
			// closes.
			m_GuildChoicePopup.m_IsOK = true;
			m_GuildChoicePopup.ClosePopup();
		};
	}
}
