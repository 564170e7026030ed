/*
 * Shows a scrollable list of injured arm unit rows inside the healing popup, or a message when no
 * rows can be built. Start finds the child objects by fixed paths, hooks the vertical scroll bar's
 * change event and sizes the clip region and message widgets to the UI camera width. The row list
 * is created in Start, so ActiveTab and UpdateItemUIStates need Start to have run first. Setting
 * ActiveTab clears the rows and rebuilds them by cloning a hidden template row. UpdateItemUIStates
 * drops rows whose units are all healed. Every scroll change marks only the rows inside the
 * visible window as in the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/ArmHealingPopup/ArmHealingPopupContentsUI")]
public class ArmHealingPopupContentsUI : MonoBehaviour 
{
	// 외부 인스펙터 파라미터 (초기화 데이터 셋팅)

	// 치료소 팝업
	public ArmHealingPopup m_HealingPopup;
	public UIPanel m_HealingPopupPanel;
	// 우리들 플레이 데이터
	public TerritoryData m_TerritoryData;

	private GameObject m_ScrollBarUIObj;
	private GameObject m_ItemPanelObj;
	private GameObject m_MessageUIObj;
	private GameObject m_MessageBGSpriteObj;
	private GameObject m_MessageLabelObj;
	private GameObject m_ArmHealingItemSrcObj;
	private GameObject m_ArmHealingItemBGSpriteObj;

	private UIPanel m_ItemPanel;
	private UIScrollView m_ItemDraggablePanel;
	private UISprite m_MessageBGSprite;
	private UILabel m_MessageLabel;

	private BoxCollider m_ArmHealingItemBGBoxCollider;

	private List<ArmHealingItemUI> m_ArmHealingItemUIList;

	/// <summary>
	/// Start index of the visible window from the last scroll pass. A value of -1 means nothing has
	/// been computed yet, so it matches no real index.
	/// </summary>
	private int m_ItemPanelStartIndexPrev;

	#region Initialization

	void Start()
	{
		m_ArmHealingItemUIList = new List<ArmHealingItemUI>();
		m_ItemPanelStartIndexPrev = -1;

		// 연결 오브젝트 찾기.
		FindGameObjects();
		// 초기화.
		InitScripts();
		// 사이즈 늘리기.
		DoStretch();
	}

	private void FindGameObjects()
	{
		m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
		m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
		m_ArmHealingItemSrcObj = m_ItemPanelObj.transform.Find("ArmHealingItemUI").gameObject;
		m_ArmHealingItemBGSpriteObj = m_ArmHealingItemSrcObj.transform.Find("BGSprite").gameObject;

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		m_ArmHealingItemBGBoxCollider = m_ArmHealingItemBGSpriteObj.GetComponent<BoxCollider>();

		// One depth above the popup panel, so the rows draw over it.
		m_ItemPanel.depth = m_HealingPopupPanel.depth + 1;
		// The template row is only cloned, never shown itself.
		m_ArmHealingItemSrcObj.SetActive(false);
	}

	private void InitScripts()
	{
		// The callback is given by its name string, so renaming OnScrollValueChange would silently
		// break the hook.
		m_ItemDraggablePanel.verticalScrollBar.onChange.Add(GL.Inst.GetEventDelegate(this, "OnScrollValueChange"));
	}

	private void DoStretch()
	{
		float uiCamWidth = GL.Inst.UICameraScreenSize.x;

		// 위치 및 크기를 조정한다.

		// 1. 아이템 패널.
		Vector4 itemPanelClipRect = m_ItemPanel.baseClipRegion;
		itemPanelClipRect.z = uiCamWidth - 90.0f;
		// The clip centre is moved to half the width, so the region spans from the panel origin to
		// the width. For example, a camera width of 1280 gives z 1190 and x 595, covering 0 to
		// 1190.
		itemPanelClipRect.x = itemPanelClipRect.z / 2.0f;
		m_ItemPanel.baseClipRegion = itemPanelClipRect;

		// 2. 메시지 뜨는 패널.
		GL.Inst.StretchUIWidget(m_MessageBGSprite, uiCamWidth - 60.0f);
		// The label is kept 40 units narrower than its background.
		GL.Inst.StretchUIWidget(m_MessageLabel, uiCamWidth - 100.0f);
	}

	#endregion

	#region Properties

	/// <summary>
	/// Setting the tab always clears the list first; only the ArmHealing tab fills it again.
	/// </summary>
	public GLEnum.ArmHealingType ActiveTab
	{
		// The property has a setter only; the current tab is read from m_HealingPopup.ActiveTab.
		set
		{
			ClearListItem();

			switch (value)
			{
			case GLEnum.ArmHealingType.ArmHealing:
				SetArmHealingListItem();
				break;
			}
		}
	}

	#endregion

	#region UI Select Connecting Method

	public void UpdateItemUIStates()
	{
		switch (m_HealingPopup.ActiveTab)
		{
		case GLEnum.ArmHealingType.ArmHealing:
			// 치료되어 사라진 아이템 체크.
			List<ArmHealingItemUI> lostedArmHealingItemList = new List<ArmHealingItemUI>();
			foreach (ArmHealingItemUI itemUpd in m_ArmHealingItemUIList)
			{
				// Healed rows are collected and removed after the loop, because removing from a
				// List while a foreach walks it throws.
				if (m_TerritoryData.GetArmUnitInjuredCount(itemUpd.m_ArmUnitData.UnitType) <= 0)
				{
					lostedArmHealingItemList.Add(itemUpd);
					continue;
				}

				itemUpd.UpdateItemUIState();
			}

			// 치료된 아이템 제거.
			foreach (ArmHealingItemUI itemLosted in lostedArmHealingItemList)
			{
				GL.Inst.DestroyListItemObject(itemLosted.gameObject);
				m_ArmHealingItemUIList.Remove(itemLosted);
			}

			// 스크롤바와 스크롤뷰를 갱신한다.
			m_ItemDraggablePanel.UpdateScrollbars(true);
			// Passing true forces a full visibility pass, since the row set changed even if the
			// start index did not.
			OnScrollValueChangeInternal(true);

			// 아이템이 하나도 없을 경우.
			if (m_ArmHealingItemUIList.Count <= 0)
			{
				// When the last row is gone, the list is rebuilt from territory data. If the
				// injured type list is empty, this shows the message instead.
				ClearListItem();
				SetArmHealingListItem();
			}
			break;
		}
	}

	private void ClearListItem()
	{
		// Destroys the rows; the hidden template row is inactive, so GL.DestroyChildren keeps it.
		GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
		m_ArmHealingItemUIList.Clear();

		m_ScrollBarUIObj.SetActive(false);
		m_ItemPanelObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
		// The reset makes the next scroll pass run even if its index equals the old one.
		m_ItemPanelStartIndexPrev = -1;
	}

	private void SetArmHealingListItem()
	{
		List<int> armUnitTypeList = m_TerritoryData.GetArmUnitInjuredTypeList();
		// Injured형 리스트 체크.
		if (armUnitTypeList.Count <= 0)
		{
			ShowMessageUI();
			return;
		}

		m_ScrollBarUIObj.SetActive(true);
		m_ItemPanelObj.SetActive(true);

		GameObject itemObj = null;
		Vector3 itemPos = Vector3.zero;
		ArmHealingItemUI itemUI = null;
		// Row spacing is the background's y scale times its collider height. With scale 1 and
		// height 100, row 2 sits 200 below the template.
		float itemOffsetY = m_ArmHealingItemBGSpriteObj.transform.localScale.y * m_ArmHealingItemBGBoxCollider.size.y;
		for (int i = 0, iend = armUnitTypeList.Count; i < iend; ++i)
		{
			// 아이템 생성.
			itemObj = (GameObject)GameObject.Instantiate(m_ArmHealingItemSrcObj);
			itemObj.transform.parent = m_ArmHealingItemSrcObj.transform.parent;
			// The clone stays inactive while its component is added and filled in, so Unity's
			// start-up callbacks on ArmHealingItemUI run only when it is activated below.
			itemObj.SetActive(false);

			itemPos = m_ArmHealingItemSrcObj.transform.localPosition;
			itemPos.y -= itemOffsetY * i;
			itemObj.transform.localPosition = itemPos;

			// 아이템 정보 셋팅
			itemUI = itemObj.AddComponent<ArmHealingItemUI>();
			itemUI.m_ContentsUI = this;
			// Rows stretch to the clip width set in DoStretch.
			itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			itemUI.m_TerritoryData = m_TerritoryData;
			itemUI.m_ArmUnitData = DM.Inst.GetArmUnitData(armUnitTypeList[i]);

			m_ArmHealingItemUIList.Add(itemUI);

			itemObj.SetActive(true);
		}

		// Scrolls back to the start, then forces a visibility pass for the new rows.
		m_ItemDraggablePanel.ResetPosition();
		OnScrollValueChangeInternal(true);
	}

	private void ShowMessageUI()
	{
		// None stays if the tab is not ArmHealing.
		GLEnum.MessageStringType msgType = GLEnum.MessageStringType.None;
		switch (m_HealingPopup.ActiveTab)
		{
		case GLEnum.ArmHealingType.ArmHealing:
			msgType = GLEnum.MessageStringType.NoInfoArmHealingMessage;
			break;
		}

		// 셋팅
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(msgType);
		m_MessageUIObj.SetActive(true);
	}

	#endregion

	#region Callback Method

	private void OnScrollValueChange()
	{
		OnScrollValueChangeInternal(false);
	}

	private void OnScrollValueChangeInternal(bool ignorePrevIndex)
	{
		Vector4 itemPanelClipRect = m_ItemPanel.baseClipRegion;
		Vector3 itemPanelBounds = NGUIMath.CalculateRelativeWidgetBounds(m_ItemPanelObj.transform).size;
		float itemValue = m_ItemDraggablePanel.verticalScrollBar.value;
		// The scrolled distance is the content height above the clip height, times the bar value.
		// For example, content 1000, clip 400 and value 0.5 give 300. With a row height of 100,
		// the start index is 3 and ceil(400/100) gives 4 visible rows, so rows 3 to 6 count as in
		// the panel.
		float itemScrollAmount = (itemPanelBounds.y - itemPanelClipRect.w) * itemValue;
		float itemVisibleSize = m_ArmHealingItemBGBoxCollider.size.y;
		int itemVisibleCountWork = Mathf.CeilToInt(itemPanelClipRect.w / itemVisibleSize);
		int itemPanelStartIndexWork = Mathf.FloorToInt(itemScrollAmount / itemVisibleSize);

		// Scroll events that keep the same start index do nothing unless forced.
		if (!ignorePrevIndex && (m_ItemPanelStartIndexPrev == itemPanelStartIndexWork))
			return;
		m_ItemPanelStartIndexPrev = itemPanelStartIndexWork;

		int itemCountCur = 0;
		foreach (ArmHealingItemUI itemUpd in m_ArmHealingItemUIList)
		{
			itemUpd.UpdateItemInPanel((itemCountCur >= itemPanelStartIndexWork) && (itemCountCur < itemPanelStartIndexWork + itemVisibleCountWork));
			++itemCountCur;
		}
	}

	#endregion
}
