/*
 * Start runs FindGameObjects, InitScripts and SetUIData in that order, and each step uses objects
 * found by the step before it. SetUIData reads m_ShowOnlyOK from the owning popup to choose the
 * buttons, and it builds the rows by cloning a hidden template. The OK and close-all handlers only
 * close the page or pass the popup on to the callbacks that the popup holds.
 */
using UnityEngine;

/// <summary>
/// One page of the new skill popup: the hero's profile and a row for each newly unlocked skill and
/// property. OK (or "next" while more pages follow) closes the page and hands on to
/// ClickNextCheckCallBack; "close all" hands the popup to ClickAllCloseCallBack.
/// </summary>
[AddComponentMenu("Project/Popup/HeroNewSkillInfoPopup/HeroNewSkillInfoPopupContentsUI")]
public class HeroNewSkillInfoPopupContentsUI : MonoBehaviour
{
	public HeroNewSkillInfoPopup m_HeroNewSkillInfoPopup;
	public TerritoryData m_TerritoryData;
	public TerritoryData.HeroNewSkillData m_HeroNewSkillData;

	private GameObject m_HeroProfileUIObj;
	private GameObject m_SkillItemSrcObj;
	private GameObject m_OKBtnObj;
	private GameObject m_AllCloseBtnObj;

	private UILabel m_TitleLabel;
	private UILabel m_MessageLabel;
	private UILabel m_OKBtnLabel;
	private UILabel m_AllCloseBtnLabel;

	/// <summary>
	/// Rows are placed this far below one another; for example, the row at index 2 sits 120 below
	/// the template.
	/// </summary>
	private const float SKILL_ITEM_GAP = 60f;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	void FindGameObjects()
	{
		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(transform.Find("ProfileUI").gameObject);
		m_SkillItemSrcObj = transform.Find("SkillUI/SkillItemUI").gameObject;
		m_OKBtnObj = transform.Find("ButtonUI/OKBtn").gameObject;
		m_AllCloseBtnObj = transform.Find("ButtonUI/AllCloseBtn").gameObject;

		m_TitleLabel = transform.Find("TitleUI/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_MessageLabel = transform.Find("SkillUI/MsgLabel").GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_AllCloseBtnLabel = m_AllCloseBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		// The template stays hidden so it never appears as a row itself; AddSkillItem activates
		// each clone.
		m_SkillItemSrcObj.SetActive(false);
	}

	void InitScripts()
	{
		// Both handlers are linked by their method names, so renaming them unlinks the buttons.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_AllCloseBtnObj, gameObject, "OnAllCloseBtnClick");
	}

	void SetUIData()
	{
		HeroUnitData heroUnitData = m_HeroNewSkillData.HeroUnitData;

		m_TitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroNewSkillTitle);
		// The skill message is used when there is at least one new skill; otherwise the property
		// message is used. Both are filled with the hero's name from GetHeroUnitName.
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(m_HeroNewSkillData.NewSkillCount > 0 ? GLEnum.MessageStringType.HeroNewSkillMessage : GLEnum.MessageStringType.HeroNewPropertyMessage,
			DM.Inst.GetHeroUnitName(heroUnitData, m_TerritoryData.UserInfoData.NickName));

		// The last page has OK only; while more pages follow, OK reads "next" and "close all" shows.
		m_AllCloseBtnObj.SetActive(!m_HeroNewSkillInfoPopup.m_ShowOnlyOK);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_HeroNewSkillInfoPopup.m_ShowOnlyOK ? GLEnum.ButtonStringType.OK : GLEnum.ButtonStringType.HeroNewSkillNexCheck);
		m_AllCloseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroNewSkillAllClose);

		// The object is kept inactive while the profile fields are set and activated afterwards,
		// so the card starts with the hero already assigned.
		m_HeroProfileUIObj.SetActive(false);
		PopupCommonHeroProfileUI heroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		heroProfileUI.m_TerritoryData = m_TerritoryData;
		heroProfileUI.m_HeroUnitData = heroUnitData;
		heroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		m_HeroProfileUIObj.SetActive(true);

		// Skills first, then properties, one row each down from the template.
		int index = 0;
		// The index is shared across both lists; for example, 2 skills and 1 property get rows 0,
		// 1 and 2.
		foreach (HeroUnitData.BasicSkillData skillData in m_HeroNewSkillData.SkillList)
			AddSkillItem(skillData.HeroSkillData, index++);
		foreach (HeroUnitData.BasicSkillData propertyData in m_HeroNewSkillData.PropertyList)
			AddSkillItem(propertyData.HeroSkillData, index++);
	}

	void AddSkillItem(HeroSkillData skillData, int index)
	{
		// The caller has already advanced the index, so a skipped entry still takes up its row
		// position.
		if (skillData == null)
			return;

		GameObject itemObj = Instantiate(m_SkillItemSrcObj) as GameObject;
		// The clone shares the template's parent, and its scale is set back to one after parenting
		// so every row matches.
		itemObj.transform.parent = m_SkillItemSrcObj.transform.parent;
		itemObj.transform.localScale = Vector3.one;
		Vector3 pos = m_SkillItemSrcObj.transform.localPosition;
		pos.y -= SKILL_ITEM_GAP * index;
		itemObj.transform.localPosition = pos;

		UISprite iconSprite = itemObj.transform.Find("IconSprite").GetComponent<UISprite>();
		iconSprite.atlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();
		iconSprite.spriteName = skillData.ProfileSpriteName;
		itemObj.transform.Find("NameLabel").GetComponent<UILabel>().text = skillData.Name;
		itemObj.SetActive(true);
	}

	void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The page is asked to close before ClickNextCheckCallBack runs, so the next page follows
		// this one.
		m_HeroNewSkillInfoPopup.ClosePopup();
		if (m_HeroNewSkillInfoPopup.ClickNextCheckCallBack != null)
			m_HeroNewSkillInfoPopup.ClickNextCheckCallBack();
	}

	void OnAllCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// This button does not close the popup itself; it hands the popup to the callback, and
		// with no callback set nothing happens.
		if (m_HeroNewSkillInfoPopup.ClickAllCloseCallBack != null)
			m_HeroNewSkillInfoPopup.ClickAllCloseCallBack(m_HeroNewSkillInfoPopup);
	}
}
