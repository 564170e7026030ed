/*
 * The row is reused as the list scrolls: UpdateItemUI binds it to another hero and redraws the
 * profile, the troop count and the select state. Awake builds the mini profile from the first
 * bound hero and installs the select button. It then draws the labels. The chosen state is read
 * from the contents' m_CurSelectedHeroData on every redraw, so the row keeps no selection of its
 * own.
 */
using UnityEngine;

/// <summary>
/// One row of the corps commander list of the hero select popup: the hero's profile, its troop
/// count, and a select button that picks it as the commander in HeroSelectPopupContentsUI.
/// </summary>
[AddComponentMenu("Project/Popup/HeroSelectPopup/HeroCorpsSelectItemUI")]
public class HeroCorpsSelectItemUI : PopupCommonItemUIBase, IRecyclerView
{
	/// <summary>
	/// This is the upper bound passed to StringUtil.GetCountString with the troop count.
	/// </summary>
	private const long COUNT_MAX_PROP = 9999999L;

	public HeroSelectPopupContentsUI m_ContentsUI;
	public TerritoryData m_TerritoryData;
	public TerritorySimpleData m_TerritorySimpleData;
	public TerritoryHeroData m_HeroUnitData;

	GameObject m_HeroProfileParentObj;
	GameObject m_HeroProfileUIObj;
	GameObject m_ArmUnitCountLabelObj;
	GameObject m_SelectBtnObj;
	GameObject m_SelectBtnLabelObj;
	GameObject m_SelectedBtnObj;
	GameObject m_SelectedBtnLabelObj;

	UILabel m_ArmUnitCountLabel;
	UILabel m_SelectBtnLabel;
	UILabel m_SelectedBtnLabel;

	PopupCommonMiniHeroProfileUI m_HeroProfileUI;

	/// <summary>
	/// The recycler view calls this when the row is rebound; the item must be a TerritoryHeroData,
	/// because the cast uses "as".
	/// </summary>
	public void UpdateItemUI<T>(T heroData)
	{
		m_HeroUnitData = heroData as TerritoryHeroData;
		UpdateItemUIState();
	}

	/// <summary>
	/// Redraws the row from the current hero and the popup's current choice.
	/// </summary>
	public void UpdateItemUIState()
	{
		// This guard covers a redraw before InitScripts has created the profile component.
		if (m_HeroProfileUI != null)
			m_HeroProfileUI.UpdateUI(m_HeroUnitData);

		UpdateUIData();
	}

	protected override void Awake()
	{
		base.Awake();

		// m_ContentsUI, m_TerritoryData and m_HeroUnitData must be assigned before Awake runs.
		InitScripts();
		// InitScripts uses the profile parent and button objects that FindGameObject looks up, and
		// SetUIData uses its labels.
		SetUIData();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_HeroProfileUIObj = GL.Inst.LoadCommonMiniHeroProfileUI(m_HeroProfileParentObj);

		m_ArmUnitCountLabelObj = m_AnchorMOffsetObj.transform.Find("ArmUnit/CountLabel").gameObject;

		m_SelectBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/SelectBtn").gameObject;
		m_SelectBtnLabelObj = m_SelectBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_SelectedBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/SelectedBtn").gameObject;
		m_SelectedBtnLabelObj = m_SelectedBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
		m_SelectBtnLabel = m_SelectBtnLabelObj.GetComponent<UILabel>();
		m_SelectedBtnLabel = m_SelectedBtnLabelObj.GetComponent<UILabel>();
	}

	void InitScripts()
	{
		// The profile gets its hero, level and nickname while inactive, so they are in place when
		// it is activated.
		m_HeroProfileUIObj.SetActive(false);
		m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonMiniHeroProfileUI>();
		m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
		m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
		m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
		m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		m_HeroProfileUIObj.SetActive(true);

		// Only the select button gets a handler; the selected button just marks the current
		// choice.
		GL.Inst.InstallButtonEvent(m_SelectBtnObj, this, "OnSelectBtnClick");
	}

	void SetUIData()
	{
		m_SelectBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectHero);
		m_SelectedBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectedHero);

		UpdateUIData();
	}

	void UpdateUIData()
	{
		m_ArmUnitCountLabel.text = StringUtil.GetCountString(COUNT_MAX_PROP, m_HeroUnitData.GetCorpsUnitCount());

		// The choice is matched by HiredID rather than by reference, so a hero whose data object
		// was replaced still shows as selected; with no choice, every row shows the select button.
		bool isSelected = (m_ContentsUI.m_CurSelectedHeroData != null) && (m_ContentsUI.m_CurSelectedHeroData.HiredID == m_HeroUnitData.HiredID);
		m_SelectBtnObj.SetActive(!isSelected);
		m_SelectedBtnObj.SetActive(isSelected);
	}

	void OnSelectBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The buttons are not switched here; the row shows the new choice only on its next
		// UpdateItemUIState or UpdateItemUI.
		m_ContentsUI.SelectHeroCallBack(m_HeroUnitData);
	}
}
