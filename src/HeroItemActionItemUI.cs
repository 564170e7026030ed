/*
 * Awake builds the row once: it puts a mini hero profile on the object that FindGameObject loaded,
 * links the select button, and writes the fixed button texts. After that the recycler view passes
 * each hero it shows through the generic UpdateItemUI, and every redraw reads the inventory count
 * again and compares the contents' SelectHiredID with this hero's HiredID. A click only reports
 * the HiredID to the contents UI, so the row's buttons change only when UpdateItemUI runs again.
 */
using UnityEngine;

/// <summary>
/// One row of the send-item hero list: the hero's profile, how full its inventory is, and a select
/// button that picks it as the receiver in HeroItemActionPopupContentsUI.
/// </summary>
[AddComponentMenu("Project/Popup/HeroItemActionPopup/HeroItemActionItemUI")]
public class HeroItemActionItemUI : PopupCommonItemUIBase, IRecyclerView
{
	public HeroItemActionPopupContentsUI m_HeroItemContentsUI;
	public TerritoryHeroData m_HeroUnitData;

	GameObject m_HeroProfileParentObj;
	GameObject m_HeroProfileUIObj;
	GameObject m_InvenCountLabelObj;
	GameObject m_SelectBtnObj;
	GameObject m_SelectBtnLabelObj;
	GameObject m_SelectedBtnObj;
	GameObject m_SelectedBtnLabelObj;

	UILabel m_InvenCountLabel;
	UILabel m_SelectBtnLabel;
	UILabel m_SelectedBtnLabel;

	PopupCommonMiniHeroProfileUI m_HeroProfileUI;

	public void UpdateItemUI<T>(T heroData)
	{
		// The as cast gives null for any type other than TerritoryHeroData, and UpdateUIData reads
		// this field without checking it.
		m_HeroUnitData = heroData as TerritoryHeroData;
		UpdateItemUI();
	}

	/// <summary>
	/// Redraws the row from the current hero and the contents' current selection.
	/// </summary>
	public void UpdateItemUI()
	{
		// The profile component exists only after InitScripts has run in Awake, so before that
		// only the labels are refreshed.
		if (m_HeroProfileUI != null)
			m_HeroProfileUI.UpdateUI(m_HeroUnitData);

		UpdateUIData();
	}

	protected override void Awake()
	{
		base.Awake();

		// m_HeroItemContentsUI and m_HeroUnitData must be assigned before Awake runs.
		InitScripts();
		// Runs after InitScripts, so the labels are filled only once the button is linked and the
		// profile is set up.
		SetUIData();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		// The profile prefab is loaded under ProfileUI here, and InitScripts then adds its script.
		m_HeroProfileUIObj = GL.Inst.LoadCommonMiniHeroProfileUI(m_HeroProfileParentObj);

		m_InvenCountLabelObj = m_AnchorMOffsetObj.transform.Find("Inven/CountLabel").gameObject;

		m_SelectBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/SelectBtn").gameObject;
		m_SelectBtnLabelObj = m_SelectBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_SelectedBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/SelectedBtn").gameObject;
		m_SelectedBtnLabelObj = m_SelectedBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_InvenCountLabel = m_InvenCountLabelObj.GetComponent<UILabel>();
		m_SelectBtnLabel = m_SelectBtnLabelObj.GetComponent<UILabel>();
		m_SelectedBtnLabel = m_SelectedBtnLabelObj.GetComponent<UILabel>();
	}

	void InitScripts()
	{
		TerritoryData territoryData = m_HeroItemContentsUI.m_TerritoryData;

		// The object stays inactive while the new component's fields are filled, so the
		// component's own start-up runs with them already set.
		m_HeroProfileUIObj.SetActive(false);
		m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonMiniHeroProfileUI>();
		m_HeroProfileUI.m_TerritoryData = territoryData;
		m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
		m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
		m_HeroProfileUI.m_UserNickName = territoryData.UserInfoData.NickName;
		m_HeroProfileUIObj.SetActive(true);

		// The handler is found by its name string, so renaming OnSelectBtnClick would quietly
		// unlink the button.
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
		// For example, 3 items with room for 10 shows "3/10".
		m_InvenCountLabel.text = string.Format("{0}/{1}", m_HeroUnitData.GetInvenItemDataCount(), m_HeroUnitData.GetMaxInventoryCount());

		// Exactly one of the two buttons is active, and the Selected one shows only for the hero
		// whose HiredID the contents hold.
		bool isSelected = (m_HeroItemContentsUI.SelectHiredID == m_HeroUnitData.HiredID);
		m_SelectBtnObj.SetActive(!isSelected);
		m_SelectedBtnObj.SetActive(isSelected);
	}

	void OnSelectBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_HeroItemContentsUI.SelectHeroCallBack(m_HeroUnitData.HiredID);
	}
}
