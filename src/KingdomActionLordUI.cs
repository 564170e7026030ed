/*
 * Lists the start territory's lord heroes in a scrolling RecyclerView and lets the player pick one
 * as the action's lord. Awake runs a fixed order: find the child objects, set the labels, size the
 * clip region and the buttons to the screen width, then filter the heroes and hand them to the
 * base. Each row's click registers the lord on the shared request data and calls back into
 * UpdateUI. m_PopupPanel and m_ActionReqData must be set before Awake, which reads both.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lord panel of the kingdom action popup, built on a copy of the corps panel: lists the
/// territory's lord heroes, a click makes one the action's lord, and OK goes back to the resource
/// panel.
/// </summary>
[AddComponentMenu("Project/Popup/KingdomActionPopup/KingdomActionLordUI")]
public class KingdomActionLordUI : RecyclerView
{
	public KingdomActionPopupContentsUI	m_ContentsUI = null;
	public UIPanel						m_PopupPanel = null;
	/// <summary>
	/// This one instance is handed to every row and is read in Awake through its StartTerritory.
	/// </summary>
	public KingdomActionData.ReqData	m_ActionReqData = null;

	private GameObject		m_ItemPanelObj = null;
	private GameObject		m_HeroItemSrcObj = null;
	private GameObject		m_InfoUIObj = null;
	private GameObject		m_ButtonUIObj = null;
	private GameObject		m_OKBtnObj = null;
	private GameObject		m_SortBtnObj = null;
	private GameObject		m_ScrollBarUIObj = null;

	private UIPanel			m_ItemPanel = null;
	private BoxCollider		m_HeroItemBGBoxCollider = null;
	private UILabel			m_OKBtnLabel = null;
	private UILabel			m_TipLabel = null;

	/// <summary>
	/// Holds only the heroes that pass the lord filter, rebuilt on each SetHeroListItem call.
	/// </summary>
	private List<TerritoryHeroData> m_HeroList = null;

	void Awake()
	{
		FindGameObjects();
		InitScripts();
		// DoStretch must run before SetHeroListItem, since the rows built there take the clip
		// width it sets.
		DoStretch();
		SetHeroListItem();
	}

	public void UpdateUI()
	{
		// Every visible row re-reads the shared request data, so a single click updates the marks
		// on all rows, not only the clicked one.
		foreach (KingdomActionHeroItemUI itemUI in this.ViewItemUIDataList)
			itemUI.UpdateItemUIState();
	}

	private void FindGameObjects()
	{
		m_ItemPanelObj = this.transform.Find("HeroItemPanel").gameObject;
		m_HeroItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
		m_InfoUIObj = this.transform.Find("InfoUI").gameObject;
		m_ButtonUIObj = this.transform.Find("ButtonUI").gameObject;
		m_OKBtnObj = m_ButtonUIObj.transform.Find("OkBtn").gameObject;
		m_SortBtnObj = m_ButtonUIObj.transform.Find("SortButton").gameObject;
		m_ScrollBarUIObj = this.transform.Find("ScrollBarUI").gameObject;

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_HeroItemBGBoxCollider = m_HeroItemSrcObj.transform.Find("BGSprite").GetComponent<BoxCollider>();
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_TipLabel = this.transform.Find("TipUI/LabelOffset/TipLabel").GetComponent<UILabel>();

		// Sits one depth above the popup panel, so the clipped list draws above it.
		m_ItemPanel.depth = m_PopupPanel.depth + 1;
		// The source row is only the template passed to SetRecyclerView, so it stays hidden.
		m_HeroItemSrcObj.SetActive(false);
		// The corps totals and the sort button belong to the corps panel only.
		m_InfoUIObj.SetActive(false);
		m_SortBtnObj.SetActive(false);
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_OKBtnObj, this.gameObject, "OnOkBtnClick");

		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectActionLord);
	}

	private void DoStretch()
	{
		float uiCameraWidth = GL.Inst.UICameraScreenSize.x;

		Vector4 panelClipRange = m_ItemPanel.baseClipRegion;
		// On a 1280-wide screen the clip width is 1190 and the center x is 595. The region then
		// spans x 0 to 1190 and leaves 90 units on the right.
		panelClipRange.z = uiCameraWidth - 90;
		panelClipRange.x = panelClipRange.z / 2.0f;
		m_ItemPanel.baseClipRegion = panelClipRange;

		Vector3 pos = m_ButtonUIObj.transform.localPosition;
		// The buttons and the scroll bar are placed from the right edge. At 1280 wide they sit at
		// x 1265 and 1220, both inside the 90-unit margin.
		pos.x = uiCameraWidth - 15.0f;
		m_ButtonUIObj.transform.localPosition = pos;

		pos = m_ScrollBarUIObj.transform.localPosition;
		pos.x = uiCameraWidth - 60.0f;
		m_ScrollBarUIObj.transform.localPosition = pos;
	}

	private void SetHeroListItem()
	{
		m_HeroList = new List<TerritoryHeroData>();
		// GetActionHeroDataList(true) is narrowed to the heroes IsLordHero accepts, in the order
		// the territory returns them.
		foreach (TerritoryHeroData heroData in m_ActionReqData.StartTerritory.GetActionHeroDataList(true))
		{
			if (m_ActionReqData.StartTerritory.IsLordHero(heroData))
				m_HeroList.Add(heroData);
		}

		SetRecyclerView<TerritoryHeroData, KingdomActionHeroItemUI>(m_ItemPanelObj, m_HeroItemSrcObj,
			m_ItemPanel.baseClipRegion.w, m_HeroItemBGBoxCollider.size.y, m_HeroList);
	}

	protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		KingdomActionHeroItemUI itemUI = itemUIObj as KingdomActionHeroItemUI;

		// Each row stretches to the clip width set by DoStretch.
		itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
		// A non-null m_ActionLordUI makes the row act as a lord choice: its click registers the
		// lord hero, and the commander label is never shown.
		itemUI.m_ActionLordUI = this;
		itemUI.m_ActionReqData = m_ActionReqData;
		itemUI.m_HeroUnitData = itemDataObj as TerritoryHeroData;
	}

	protected override void ShowEmptyMessageUI(bool isEmpty)
	{
		// With no lord heroes, the scroll bar is hidden and the contents show the empty message
		// instead.
		m_ScrollBarUIObj.SetActive(!isEmpty);
		m_ContentsUI.ShowMessage(isEmpty, GLEnum.MessageStringType.NoInfoMovableHeroMessage);
	}

	private void OnOkBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The lord was already registered on click, so OK only switches back to the resource
		// panel.
		m_ContentsUI.SetContentsType(GLEnum.KingdomActionPopupType.Resource);
	}
}
