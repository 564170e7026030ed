/*
 * InitScripts fills the title, message and both skill cards, then links OK and Cancel by their
 * method names. Both buttons only hide the popup, and OK first records the choice in m_IsOK.
 * DestroyPopup passes that choice to m_CloseAction before the base teardown, so the opener learns
 * the answer whichever way the popup goes away.
 */
using System;
using UnityEngine;

/// <summary>
/// Asks the player to confirm moving m_SelectedSkillData onto the slot of m_TargetSkillData. When
/// the popup goes away, m_CloseAction gets whether OK was pressed.
/// </summary>
public class HeroSkillTransConfirmPopup : ScalablePopupBase
{
	public HeroSkillData m_SelectedSkillData;
	public HeroSkillData m_TargetSkillData;
	public Action<bool> m_CloseAction;

	private GameObject m_ContentsUIObj;
	private GameObject m_OKBtnObj;
	private GameObject m_CancelBtnObj;

	/// <summary>
	/// Stays false unless OK is pressed, so Cancel or any other close reports false.
	/// </summary>
	private bool m_IsOK;

	public HeroSkillTransConfirmPopup()
	{
		m_CloseAction = null;
		m_IsOK = false;
	}

	public override void DestroyPopup()
	{
		// Cleared before the call so the callback runs at most once.
		Action<bool> closeAction = m_CloseAction;
		m_CloseAction = null;
		if (closeAction != null)
			closeAction(m_IsOK);

		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroSkillTransConfirmPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		m_OKBtnObj = m_ContentsUIObj.transform.Find("ButtonUI/OK").gameObject;
		m_CancelBtnObj = m_ContentsUIObj.transform.Find("ButtonUI/Cancel").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		Transform contents = m_ContentsUIObj.transform;
		contents.Find("LabelOffset/TitleLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroSkillTransConfirmTitle);
		contents.Find("LabelOffset/MessageLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroSkillTransConfirmMessage);
		// Either card may be null; SetSkillUI then shows Skill_None with an empty name.
		SetSkillUI(contents.Find("SelectedSkill"), m_SelectedSkillData);
		SetSkillUI(contents.Find("TargetSkill"), m_TargetSkillData);
		m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);

		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");

		base.InitScripts();
	}

	/// <summary>
	/// An empty slot (no skill data, or an icon missing from the atlas) shows Skill_None.
	/// </summary>
	private void SetSkillUI(Transform skillUI, HeroSkillData skillData)
	{
		UISprite iconSprite = skillUI.Find("IconSprite").GetComponent<UISprite>();
		UIAtlas skillAtlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();
		// When no atlas loads, the sprite keeps the atlas it had in the prefab.
		if (skillAtlas != null)
			iconSprite.atlas = skillAtlas;
		// A skill whose ProfileSpriteName is not in the atlas shows Skill_None, but its name is
		// still shown on the label.
		iconSprite.spriteName = (skillData != null && GL.Inst.HasAtlasSprite(skillAtlas, skillData.ProfileSpriteName)) ? skillData.ProfileSpriteName : "Skill_None";
		skillUI.Find("LabelOffset/NameLabel").GetComponent<UILabel>().text = skillData != null ? skillData.Name : string.Empty;
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// This is set before HidePopup so the value is already in place when DestroyPopup reports
		// it.
		m_IsOK = true;
		HidePopup();
	}

	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// m_IsOK is left false, so m_CloseAction receives false.
		HidePopup();
	}
}
