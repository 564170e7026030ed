using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Contents of the barracks info popup: the building state tab, and the drill tab that lists the
/// troop types this barracks trains (one BarracksArmItemUI a row). The popup sets its public fields
/// before Start runs.
/// </summary>
[AddComponentMenu("Project/Popup/BarracksInfoPopup/BarracksInfoPopupContentsUI")]
public class BarracksInfoPopupContentsUI : MonoBehaviour
{
	public BarracksInfoPopup m_InfoPopup = null;
	public UIPanel m_InfoPopupPanel = null;

	private TerritoryData m_TerritoryData = null;

	private GameObject m_ScrollBarUIObj = null;
	private GameObject m_ItemPanelObj = null;
	private GameObject m_ItemSrcObj = null;
	private GameObject m_ItemBGSpriteObj = null;

	private GameObject m_StateTabObj = null;
	private GameObject m_CommonBuildingStateUIObj = null;

	private GameObject m_MessageUIObj = null;
	private GameObject m_MessageBGSpriteObj = null;
	private GameObject m_MessageLabelObj = null;

	private UIPanel m_ItemPanel = null;
	private UIScrollView m_ItemDraggablePanel = null;
	private BoxCollider m_ItemBGBoxCollider = null;
	private UISprite m_MessageBGSprite = null;
	private UILabel m_MessageLabel = null;

	private List<BarracksArmItemUI> m_ArmItemUIList = null;

	private int m_ItemPanelStartIndexPrev = -1;

	#region Initialization

	void Start()
	{
		m_TerritoryData = m_InfoPopup.SelectedLandData.Territory;
		m_ArmItemUIList = new List<BarracksArmItemUI>();
		m_ItemPanelStartIndexPrev = -1;

		// Order matters: the scripts and stretching use the references found first.
		FindGameObjects();
		InitScripts();
		DoStretch();
	}

	private void FindGameObjects()
	{
		m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
		m_ItemSrcObj = m_ItemPanelObj.transform.Find("ArmItemUI").gameObject;
		m_ItemBGSpriteObj = m_ItemSrcObj.transform.Find("BGSprite").gameObject;

		m_StateTabObj = transform.Find("Anchor_TL/Offset/StateTab").gameObject;
		m_CommonBuildingStateUIObj = GL.Inst.LoadCommonBuildingStateUI(m_StateTabObj);

		m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_ItemBGBoxCollider = m_ItemBGSpriteObj.GetComponent<BoxCollider>();
		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		// One above the popup panel so the rows draw over it; the template row stays hidden.
		m_ItemPanel.depth = m_InfoPopupPanel.depth + 1;
		m_ItemSrcObj.SetActive(false);
	}

	private void InitScripts()
	{
		PopupCommonBuildingStateUI commonBuildingStateUI = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingStateUI>();
		commonBuildingStateUI.m_BuildBtnClickCallBack = m_InfoPopup.OnBuildBtnClick;
		commonBuildingStateUI.m_ImmediateBtnClickCallBack = m_InfoPopup.OnImmediateBtnClick;
		commonBuildingStateUI.m_CancelBtnClickCallBack = m_InfoPopup.OnCancelBtnClick;
		commonBuildingStateUI.m_ReduceBtnClickCallBack = m_InfoPopup.OnReduceBtnClick;
		commonBuildingStateUI.m_DestroyBtnClickCallBack = m_InfoPopup.OnDestroyBtnClick;
		commonBuildingStateUI.m_SelectedLandData = m_InfoPopup.SelectedLandData;

		m_ItemDraggablePanel.verticalScrollBar.onChange.Add(GL.Inst.GetEventDelegate(this, "OnScrollValueChange"));
	}

	private void DoStretch()
	{
		float uiCamWidth = GL.Inst.UICameraScreenSize.x;

		// The clip is 90 narrower than the screen; its centre x is half its width, so the left edge
		// stays at the panel origin.
		Vector4 itemPanelClipRect = m_ItemPanel.baseClipRegion;
		itemPanelClipRect.z = uiCamWidth - 90.0f;
		itemPanelClipRect.x = itemPanelClipRect.z / 2.0f;
		m_ItemPanel.baseClipRegion = itemPanelClipRect;

		GL.Inst.StretchUIWidget(m_MessageBGSprite, uiCamWidth - 60.0f);
		GL.Inst.StretchUIWidget(m_MessageLabel, uiCamWidth - 100.0f);
	}

	#endregion

	#region Properties

	/// <summary>
	/// Every tab change clears the list and hides the state tab first.
	/// </summary>
	public GLEnum.BarracksInfoType ActiveTab
	{
		set
		{
			ClearListItem();
			m_StateTabObj.SetActive(false);

			switch (value)
			{
			case GLEnum.BarracksInfoType.State:
				m_StateTabObj.SetActive(true);
				break;
			case GLEnum.BarracksInfoType.Drill:
				SetArmListItem();
				break;
			}
		}
	}

	#endregion

	#region UI Select Connecting Method

	public void UpdateItemUIStates()
	{
		foreach (BarracksArmItemUI itemUpd in m_ArmItemUIList)
		{
			itemUpd.UpdateItemUIState();
		}
	}

	/// <summary>
	/// Rebuilds the drill list, as the set of troop types shown may have changed.
	/// </summary>
	public void ResetListItem()
	{
		ClearListItem();
		SetArmListItem();
	}

	private void ClearListItem()
	{
		foreach (BarracksArmItemUI itemUI in m_ArmItemUIList)
		{
			GL.Inst.DestroyListItemObject(itemUI.gameObject);
		}
		m_ArmItemUIList.Clear();

		m_ScrollBarUIObj.SetActive(false);
		m_ItemPanelObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
		m_ItemPanelStartIndexPrev = -1;
	}

	/// <summary>
	/// Lists the territory's troop types drilled in this building that the territory may see.
	/// </summary>
	private void SetArmListItem()
	{
		GLEnum.BuildingType buildingType = m_InfoPopup.SelectedLandData.Building.BuildingType;
		List<ArmUnitData> armUnitList = new List<ArmUnitData>();
		foreach (ArmUnitData armUnitData in DM.Inst.GetArmUnitList(GLEnum.ArmCategoryType.Territory))
		{
			if (armUnitData.DrillBuildingType == buildingType && m_TerritoryData.CheckCanViewDrillArmUnit(armUnitData))
			{
				armUnitList.Add(armUnitData);
			}
		}

		if (armUnitList.Count <= 0)
		{
			m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoArmUnitMessage);
			m_MessageUIObj.SetActive(true);
			return;
		}

		m_ScrollBarUIObj.SetActive(true);
		m_ItemPanelObj.SetActive(true);

		// Rows stack downward from the template's position, one scaled collider height apart.
		float itemOffsetY = m_ItemBGSpriteObj.transform.localScale.y * m_ItemBGBoxCollider.size.y;
		for (int i = 0, iend = armUnitList.Count; i < iend; ++i)
		{
			GameObject itemObj = (GameObject)GameObject.Instantiate(m_ItemSrcObj);
			itemObj.transform.parent = m_ItemSrcObj.transform.parent;
			// Kept inactive until its fields are set, since the row reads them in Awake.
			itemObj.SetActive(false);

			Vector3 itemPos = m_ItemSrcObj.transform.localPosition;
			itemPos.y -= itemOffsetY * i;
			itemObj.transform.localPosition = itemPos;

			BarracksArmItemUI itemUI = itemObj.AddComponent<BarracksArmItemUI>();
			itemUI.m_ContentsUI = this;
			itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			itemUI.m_TerritoryData = m_TerritoryData;
			itemUI.m_ArmUnitData = armUnitList[i];
			itemUI.m_ArmUnitDrillData = m_TerritoryData.GetArmUnitDrillData(armUnitList[i].UnitType);

			m_ArmItemUIList.Add(itemUI);

			itemObj.SetActive(true);
		}

		m_ItemDraggablePanel.ResetPosition();
		OnScrollValueChangeInternal(true);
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
		float itemScrollAmount = (itemPanelBounds.y - itemPanelClipRect.w) * m_ItemDraggablePanel.verticalScrollBar.value;
		float itemVisibleSize = m_ItemBGBoxCollider.size.y;
		int itemVisibleCountWork = Mathf.CeilToInt(itemPanelClipRect.w / itemVisibleSize);
		int itemPanelStartIndexWork = Mathf.FloorToInt(itemScrollAmount / itemVisibleSize);

		if (!ignorePrevIndex && (m_ItemPanelStartIndexPrev == itemPanelStartIndexWork))
			return;
		m_ItemPanelStartIndexPrev = itemPanelStartIndexWork;

		int itemCountCur = 0;
		foreach (BarracksArmItemUI itemUpd in m_ArmItemUIList)
		{
			itemUpd.UpdateItemInPanel((itemCountCur >= itemPanelStartIndexWork) && (itemCountCur < itemPanelStartIndexWork + itemVisibleCountWork));
			++itemCountCur;
		}
	}

	#endregion
}
