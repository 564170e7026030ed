/*
 * MilitaryPopup sets m_MilitaryPopup, m_MilitaryPopupPanel and m_TerritoryData, and ActiveTab
 * chooses which data fills the list. Start finds the objects, fits the widths to the screen and
 * builds the first list. After that every tab change or matching Reset call rebuilds it: the old
 * clones are destroyed, both item lists are cleared and each data entry gets a fresh clone. An
 * empty result shows the tab's message and hides the scroll bar. UpdateItemUIState(s) refresh the
 * arm unit and hero items already built without rebuilding them; corps items are not tracked for
 * this.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body of MilitaryPopup. One item list serves every tab: the territory's arm units
/// (ArmUnitInfo), its heroes for corps forming (CorpsForm), its heroes out on a kingdom action
/// (CorpsDetail) and its corps (CorpsInfo). Items are cloned from hidden templates.
/// </summary>
[AddComponentMenu("Project/Popup/MilitaryPopup/MilitaryPopupContentsUI")]
public class MilitaryPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Extra space added under each row's collider height to get the row pitch.
	/// </summary>
	private const float ITEM_GAP = 5.0f;

	public MilitaryPopup m_MilitaryPopup;
	public UIPanel m_MilitaryPopupPanel;
	public TerritoryData m_TerritoryData;

	private GameObject m_ScrollBarUIObj;
	private GameObject m_ItemPanelObj;
	private GameObject m_MessageUIObj;
	private GameObject m_ArmUnitItemSrcObj;
	private GameObject m_HeroItemSrcObj;
	private GameObject m_CorpsItemSrcObj;

	private UIPanel m_ItemPanel;
	private UIScrollView m_ItemScrollView;
	private UISprite m_MessageBGSprite;
	private UILabel m_MessageLabel;

	private List<GameObject> m_ItemObjList = new List<GameObject>();
	private List<MilitaryArmUnitItemUI> m_ArmUnitItemList = new List<MilitaryArmUnitItemUI>();
	private List<MilitaryHeroItemUI> m_HeroItemList = new List<MilitaryHeroItemUI>();

	/// <summary>
	/// None until a tab is set; a None tab builds nothing and shows the hero empty message.
	/// </summary>
	private GLEnum.MilitaryType m_ActiveTab = GLEnum.MilitaryType.None;
	private bool m_IsStarted = false;

	/// <summary>
	/// Stored before Start and applied there; afterwards the list is rebuilt at once.
	/// </summary>
	public GLEnum.MilitaryType ActiveTab
	{
		get { return m_ActiveTab; }
		set
		{
			m_ActiveTab = value;
			if (m_IsStarted)
				SetListItem();
		}
	}

	void Start()
	{
		FindGameObjects();
		DoStretch();

		m_IsStarted = true;
		SetListItem();
	}

	/// <summary>
	/// Only the CorpsDetail tab depends on heroes being out on actions, so other tabs are left as
	/// they are.
	/// </summary>
	public void ResetCorpsListItem()
	{
		if (m_ActiveTab == GLEnum.MilitaryType.CorpsDetail)
			ResetListItem();
	}

	public void ResetCorpsInfoListItem()
	{
		if (m_ActiveTab == GLEnum.MilitaryType.CorpsInfo)
			ResetListItem();
	}

	public void ResetHeroListItem()
	{
		// A hero change can alter both hero tabs, so either one is rebuilt.
		if (m_ActiveTab == GLEnum.MilitaryType.CorpsForm || m_ActiveTab == GLEnum.MilitaryType.CorpsDetail)
			ResetListItem();
	}

	/// <summary>
	/// Every hero item with a matching HiredID is refreshed; no match does nothing.
	/// </summary>
	public void UpdateItemUIState(long hiredID)
	{
		foreach (MilitaryHeroItemUI itemUI in m_HeroItemList)
		{
			if (itemUI.m_HeroUnitData != null && itemUI.m_HeroUnitData.HiredID == hiredID)
				itemUI.UpdateItemUIState();
		}
	}

	public void UpdateItemUIStates()
	{
		foreach (MilitaryArmUnitItemUI itemUI in m_ArmUnitItemList)
			itemUI.UpdateItemUIState();

		foreach (MilitaryHeroItemUI itemUI in m_HeroItemList)
			itemUI.UpdateItemUIState();
	}

	private void ResetListItem()
	{
		// Before Start nothing is built, since Start builds the list anyway.
		if (m_IsStarted)
			SetListItem();
	}

	private void FindGameObjects()
	{
		m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
		m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_ArmUnitItemSrcObj = m_ItemPanelObj.transform.Find("ArmUnitItemUI").gameObject;
		m_HeroItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
		m_CorpsItemSrcObj = m_ItemPanelObj.transform.Find("CorpsItemUI").gameObject;

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemScrollView = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_MessageBGSprite = m_MessageUIObj.transform.Find("BGSprite").GetComponent<UISprite>();
		m_MessageLabel = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").GetComponent<UILabel>();

		// The list draws one depth above the popup panel.
		m_ItemPanel.depth = m_MilitaryPopupPanel.depth + 1;

		// Templates stay hidden and only their clones show; the message appears only once
		// SetListItem finds no items.
		m_ArmUnitItemSrcObj.SetActive(false);
		m_HeroItemSrcObj.SetActive(false);
		m_CorpsItemSrcObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
	}

	private void DoStretch()
	{
		float screenWidth = GL.Inst.UICameraScreenSize.x;

		// The clip starts at the panel origin: a width of 1280 gives z = 1190 and x = 595.
		Vector4 clipRegion = m_ItemPanel.baseClipRegion;
		clipRegion.z = screenWidth - 90.0f;
		clipRegion.x = clipRegion.z / 2.0f;
		m_ItemPanel.baseClipRegion = clipRegion;

		// The background is 60 narrower than the screen and the label 120 narrower, so the text
		// stays inside its background.
		GL.Inst.StretchUIWidget(m_MessageBGSprite, screenWidth - 60.0f);
		GL.Inst.StretchUIWidget(m_MessageLabel, screenWidth - 120.0f);
	}

	private void ClearListItem()
	{
		// Unity destroys these at the end of the frame, so the old rows may still exist for the
		// rest of this one.
		foreach (GameObject itemObj in m_ItemObjList)
			Destroy(itemObj);

		m_ItemObjList.Clear();
		m_ArmUnitItemList.Clear();
		m_HeroItemList.Clear();
	}

	private void SetListItem()
	{
		ClearListItem();

		int count = 0;
		// Only ArmUnitInfo has its own empty message; the hero and corps tabs both use the hero
		// message.
		GLEnum.MessageStringType emptyMessage = GLEnum.MessageStringType.NoInfoHeroMessage;

		switch (m_ActiveTab)
		{
		case GLEnum.MilitaryType.ArmUnitInfo:
			emptyMessage = GLEnum.MessageStringType.NoInfoArmUnitMessage;
			foreach (ArmUnitData armUnitData in m_TerritoryData.GetArmUnitList())
			{
				GameObject itemObj = AddItemObj(m_ArmUnitItemSrcObj, count++);
				MilitaryArmUnitItemUI itemUI = itemObj.AddComponent<MilitaryArmUnitItemUI>();
				itemUI.m_TerritoryData = m_TerritoryData;
				itemUI.m_ArmUnitData = armUnitData;
				// The territory is passed as the corps data as well.
				itemUI.m_ArmCorpsData = m_TerritoryData;
				m_ArmUnitItemList.Add(itemUI);
				itemObj.SetActive(true);
			}
			break;

		case GLEnum.MilitaryType.CorpsForm:
		case GLEnum.MilitaryType.CorpsDetail:
			// true selects the heroes out on actions and false the heroes staying home; see
			// GetHeroList.
			foreach (TerritoryHeroData heroData in GetHeroList(m_ActiveTab == GLEnum.MilitaryType.CorpsDetail))
			{
				GameObject itemObj = AddItemObj(m_HeroItemSrcObj, count++);
				MilitaryHeroItemUI itemUI = itemObj.AddComponent<MilitaryHeroItemUI>();
				itemUI.m_TerritoryData = m_TerritoryData;
				itemUI.m_HeroUnitData = heroData;
				m_HeroItemList.Add(itemUI);
				itemObj.SetActive(true);
			}
			break;

		case GLEnum.MilitaryType.CorpsInfo:
			foreach (HeroCorpsData corpsData in m_TerritoryData.GetHeroCorpsList())
			{
				GameObject itemObj = AddItemObj(m_CorpsItemSrcObj, count++);
				// GetHeroData can give null, which leaves the name label empty below.
				TerritoryHeroData masterHero = m_TerritoryData.GetHeroData(corpsData.MasterHiredID);

				GameObject profileObj = GL.Inst.LoadCommonCorpsProfileUI(itemObj.transform.Find("ProfileUI").gameObject, false);
				// The profile is made inactive while its component is added and filled, so the
				// component's Awake and Start run only once its data is in place.
				profileObj.SetActive(false);
				PopupCommonCorpsProfileUI profileUI = profileObj.AddComponent<PopupCommonCorpsProfileUI>();
				profileUI.HeroCorpsData = corpsData;
				profileUI.m_HeroData = masterHero;
				profileUI.m_ProfileClickCallBack = profileUI.OnProfileClick;
				profileObj.SetActive(true);

				itemObj.transform.Find("LabelOffset/NameLabel").GetComponent<UILabel>().text = (masterHero == null) ? string.Empty : masterHero.Name;
				itemObj.SetActive(true);
			}
			break;
		}

		// The text is set on every build but shown only when the count is zero.
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(emptyMessage);
		m_MessageUIObj.SetActive(count == 0);
		m_ScrollBarUIObj.SetActive(count > 0);

		m_ItemScrollView.ResetPosition();
	}

	/// <summary>
	/// With onAction the heroes of this territory that are out on a kingdom action, otherwise the
	/// heroes staying in the territory.
	/// </summary>
	private List<TerritoryHeroData> GetHeroList(bool onAction)
	{
		if (onAction == false)
			return m_TerritoryData.GetTerritoryHeroDataList(false);

		List<TerritoryHeroData> heroList = new List<TerritoryHeroData>();
		// Enemy actions are skipped; the Contains check lists a hero who is in several actions
		// only once.
		foreach (KingdomActionData.ActionData actionData in m_TerritoryData.UserInfoData.KingdomActionData.GetActionDataList())
		{
			if (actionData.IsEnemyData)
				continue;

			foreach (TerritoryHeroData heroData in m_TerritoryData.GetHeroData(actionData.HeroHiredIDList))
			{
				if (heroData != null && heroList.Contains(heroData) == false)
					heroList.Add(heroData);
			}
		}
		return heroList;
	}

	/// <summary>
	/// Clones a template under the list panel, one row per item, and leaves it inactive so the
	/// caller can set the item's fields first.
	/// </summary>
	private GameObject AddItemObj(GameObject srcObj, int index)
	{
		BoxCollider bgCollider = srcObj.transform.Find("BGSprite").GetComponent<BoxCollider>();
		// A collider height of 100 gives a pitch of 105, so index 3 sits 315 below the template.
		float itemHeight = bgCollider.size.y + ITEM_GAP;

		GameObject itemObj = Instantiate(srcObj);
		// Returned inactive so the caller can attach and fill components before activating it.
		itemObj.SetActive(false);
		itemObj.transform.parent = srcObj.transform.parent;
		// Scale is copied after reparenting so clones match the template's scale.
		itemObj.transform.localScale = srcObj.transform.localScale;

		Vector3 pos = srcObj.transform.localPosition;
		pos.y -= itemHeight * index;
		itemObj.transform.localPosition = pos;

		m_ItemObjList.Add(itemObj);
		return itemObj;
	}
}
