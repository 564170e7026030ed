/*
 * Lists kingdom movements in a recycled, scrollable NGUI panel, filtered by tab, by active or
 * inactive state, and by all kingdoms or only the current territory. Start finds the child
 * objects, sets the labels and buttons, and stretches the panel to the screen width. Setting
 * ActiveTab clears the list and rebuilds it. The rebuild reads the enemy and own action lists from
 * DM, sorts them, counts and filters each entry into m_MovementItemDataList, and hands that list
 * to the RecyclerView base. On the first display it asks the server for the action list once, and
 * the reply triggers another rebuild. If the parent popup holds a hired ID to focus, scrolling to
 * that item runs before the request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/MilitaryMovementPopup/MilitaryMovementPopupContentsUI")]
public class MilitaryMovementPopupContentsUI : RecyclerView
{
	/// <summary>
	/// Parent popup. Its m_MoveHiredID, when not -1, selects an item to scroll to on the next
	/// display.
	/// </summary>
	public MilitaryMovementPopup		m_MilitaryPopup;
	/// <summary>
	/// Must be set before Start, because the item panel's depth is derived from it.
	/// </summary>
	public UIPanel						m_MilitaryPopupPanel;
	public TerritoryData				m_TerritoryData = null;

	// UI Components ==============================
	private GameObject					m_ScrollBarUIObj = null;
	private GameObject					m_ItemPanelObj = null;

	private GameObject					m_MessageUIObj = null;
	private GameObject					m_MessageBGSpriteObj = null;
	private GameObject					m_MessageLabelObj = null;

	private GameObject					m_ButtonUIObj = null;
	private GameObject					m_ActiveUIObj = null;
	private GameObject					m_ActiveBtnObj = null;
	private GameObject					m_InactiveBtnObj = null;
	private GameObject					m_AllKingdomBtnObj = null;
	private GameObject					m_KingdomBtnObj = null;
	private GameObject					m_ActiveBtnLabelObj = null;
	private GameObject					m_InactiveBtnLabelObj = null;
	private GameObject					m_AllKingdomBtnLabelObj = null;
	private GameObject					m_KingdomBtnLabelObj = null;

	private GameObject					m_MovementItemSrcObj = null;
	private GameObject					m_MovementItemBGSpriteObj = null;
	// ============================================


	// Script Components
	private UIPanel						m_ItemPanel = null;
	private UIScrollView				m_ItemDraggablePanel = null;
	private UISprite					m_MessageBGSprite = null;
	private UILabel						m_MessageLabel = null;
	private BoxCollider					m_MovementItemBGBoxCollider = null;
	private UILabel						m_ActiveBtnLabel = null;
	private UILabel						m_InactiveBtnLabel = null;
	private UILabel						m_AllKingdomBtnLabel = null;
	private UILabel						m_KingdomBtnLabel = null;

	// Private Property Variables ==================
	// List : MilitaryMovementItemUI.cs
	private List<KingdomActionData.ActionData>	m_MovementItemDataList = null;
	private int							m_MovingUIAddrWorld = 0;
	private long						m_MovingUIAddrKingdom = 0;
	private int							m_MovingUIAddrTerritory = 0;

	// Tab
	private GLEnum.MilitaryMovementType	m_CurrentActiveTab = GLEnum.MilitaryMovementType.None;

	// Playing State
	private GLEnum.KingdomInactiveFlag	m_InactiveFlag = GLEnum.KingdomInactiveFlag.Active;
	/// <summary>
	/// False shows movements from all kingdoms. True keeps only movements whose start or target
	/// land is the current territory.
	/// </summary>
	private bool						m_IsThisKingdom = false;
	/// <summary>
	/// Counts shown on the active and inactive buttons. They are taken before the kingdom filter,
	/// so they can exceed the number of rows shown.
	/// </summary>
	private int							m_ActiveListCount = 0;
	private int							m_InactiveListCount = 0;

	/// <summary>
	/// Total height of all rows. FocusToCurrentItem scrolls only when this exceeds the visible clip
	/// height.
	/// </summary>
	private float						m_MaxPanelHeight = 0f;

	/// <summary>
	/// Set once the server request has been sent. It is never cleared, so each instance sends the
	/// request at most once.
	/// </summary>
	private bool						m_IsMilitaryDataLoad = false;

	/// <summary>
	/// False makes the next display build the recycler with SetRecyclerView; ClearListItem resets
	/// it so a tab change rebuilds from scratch.
	/// </summary>
	private bool						m_IsMilitaryLoad = false;

	void Start()
	{
		this.m_MovementItemDataList				= new List<KingdomActionData.ActionData>();
		this.m_CurrentActiveTab					= GLEnum.MilitaryMovementType.None;
		this.m_InactiveFlag						= GLEnum.KingdomInactiveFlag.Active;
		this.m_IsThisKingdom					= false;
		this.m_IsMilitaryDataLoad				= false;
		this.m_IsMilitaryLoad					= false;
		this.m_ActiveListCount					= 0;
		this.m_InactiveListCount				= 0;

		FindGameObjects();
		InitScripts();
		DoStretch();
	}

	// Public Property
	public GLEnum.MilitaryMovementType ActiveTab
	{
		// Needs Start to have run, since it uses the list and objects created there.
		set
		{
			this.m_CurrentActiveTab = value;
			ClearListItem();

			switch(value)
			{
			case GLEnum.MilitaryMovementType.AllMove:		break;
			case GLEnum.MilitaryMovementType.NormalMove:	break;
			case GLEnum.MilitaryMovementType.SpecialMove:	break;
			case GLEnum.MilitaryMovementType.MilitaryMove:	break;
			}

			// The rebuild runs after ClearListItem, so the first display of a tab goes through
			// SetRecyclerView.
			SetMovementListItemData(value);
		}
	}

	/// <summary>
	/// Rebuilds the current tab without clearing, so an existing recycler is updated in place.
	/// </summary>
	public void UpdateMilitaryMovementList()
	{
		SetMovementListItemData(this.m_CurrentActiveTab);
	}


	// private Function
	#region FindGameObjects()
	private void FindGameObjects()
	{
		this.m_ScrollBarUIObj					= this.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		this.m_ItemPanelObj						= this.transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;

		this.m_MessageUIObj						= this.transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		this.m_MessageBGSpriteObj				= this.m_MessageUIObj.transform.Find("BGSprite").gameObject;
		this.m_MessageLabelObj					= this.m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		this.m_ButtonUIObj						= this.transform.Find("Anchor_TR/Offset/ButtonUI").gameObject;
		this.m_ActiveUIObj						= this.m_ButtonUIObj.transform.Find("ActiveUI").gameObject;
		this.m_ActiveBtnObj						= this.m_ButtonUIObj.transform.Find("ActiveUI/ActiveBtn").gameObject;
		this.m_InactiveBtnObj					= this.m_ButtonUIObj.transform.Find("ActiveUI/InactiveBtn").gameObject;
		this.m_AllKingdomBtnObj					= this.m_ButtonUIObj.transform.Find("AreaUI/AllKingdomBtn").gameObject;
		this.m_KingdomBtnObj					= this.m_ButtonUIObj.transform.Find("AreaUI/KingdomBtn").gameObject;
		this.m_ActiveBtnLabelObj				= this.m_ActiveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_InactiveBtnLabelObj				= this.m_InactiveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_AllKingdomBtnLabelObj			= this.m_AllKingdomBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_KingdomBtnLabelObj				= this.m_KingdomBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_ActiveBtnLabel					= this.m_ActiveBtnLabelObj.GetComponent<UILabel>();
		this.m_InactiveBtnLabel					= this.m_InactiveBtnLabelObj.GetComponent<UILabel>();
		this.m_AllKingdomBtnLabel				= this.m_AllKingdomBtnLabelObj.GetComponent<UILabel>();
		this.m_KingdomBtnLabel					= this.m_KingdomBtnLabelObj.GetComponent<UILabel>();

		this.m_MovementItemSrcObj				= this.m_ItemPanelObj.transform.Find("MovementItemUI").gameObject;
		this.m_MovementItemBGSpriteObj			= this.m_MovementItemSrcObj.transform.Find("BGSprite").gameObject;

		this.m_ItemPanel						= this.m_ItemPanelObj.GetComponent<UIPanel>();
		this.m_ItemDraggablePanel				= this.m_ItemPanelObj.GetComponent<UIScrollView>();
		this.m_MessageBGSprite					= this.m_MessageBGSpriteObj.GetComponent<UISprite>();
		this.m_MessageLabel						= this.m_MessageLabelObj.GetComponent<UILabel>();
		this.m_MovementItemBGBoxCollider		= this.m_MovementItemBGSpriteObj.GetComponent<BoxCollider>();

		// The item panel is one depth above the popup panel so its rows draw on top.
		this.m_ItemPanel.depth					= this.m_MilitaryPopupPanel.depth + 1;
		// The MovementItemUI child serves as the row template for the recycler and stays hidden
		// itself.
		this.m_MovementItemSrcObj.SetActive(false);
		this.m_AllKingdomBtnObj.SetActive(false);
		this.m_KingdomBtnObj.SetActive(false);
		this.m_ActiveBtnObj.SetActive(false);
		this.m_InactiveBtnObj.SetActive(false);
		this.m_ActiveUIObj.SetActive(false);
	}
	#endregion

	#region InitScripts()
	private void InitScripts()
	{
		this.m_AllKingdomBtnLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitatyMovementAllKingdom);
		this.m_KingdomBtnLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitatyMovementCurKingdom);
		this.m_ActiveBtnLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitatyMovementActive);
		this.m_InactiveBtnLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitatyMovementInactive);

		GL.Inst.InstallButtonMsg(this.m_ActiveBtnObj, this.gameObject, "OnActiveBtnClick");
		GL.Inst.InstallButtonMsg(this.m_InactiveBtnObj, this.gameObject, "OnInactiveBtnClick");
		GL.Inst.InstallButtonMsg(this.m_AllKingdomBtnObj, this.gameObject, "OnAllKingdomBtnClick");
		GL.Inst.InstallButtonMsg(this.m_KingdomBtnObj, this.gameObject, "OnKingdomBtnClick");

		SetButtonsUIData();
	}
	#endregion

	#region DoStretch()
	private void DoStretch()
	{
		float			screenXSize			= GL.Inst.UICameraScreenSize.x;
		Vector4			itemPanelClipRegion	= this.m_ItemPanel.baseClipRegion;

		// The clip region is the screen width minus 90, centred at half that width. For a
		// 1280-wide screen this gives z = 1190 and x = 595.
		itemPanelClipRegion.z				= screenXSize - 90f;
		itemPanelClipRegion.x				= itemPanelClipRegion.z / 2f;
		this.m_ItemPanel.baseClipRegion		= itemPanelClipRegion;

		GL.Inst.StretchUIWidget(this.m_MessageBGSprite, screenXSize - 60f);
		GL.Inst.StretchUIWidget(this.m_MessageLabel, screenXSize - 100f);
	}
	#endregion


	#region SetButtonsUIData()
	private void SetButtonsUIData()
	{
		SetKingdomButtonsUIData();
		SetActiveButtonsUIData();
	}
	#endregion

	#region SetKingdomButtonsUIData()
	private void SetKingdomButtonsUIData()
	{
		// Each pair shows only the button that switches to the other mode. When all kingdoms are
		// shown, only KingdomBtn is visible, and its click sets m_IsThisKingdom to true.
		if (this.m_IsThisKingdom == false)
		{
			this.m_AllKingdomBtnObj.SetActive(false);
			this.m_KingdomBtnObj.SetActive(true);
		}
		else
		{
			this.m_AllKingdomBtnObj.SetActive(true);
			this.m_KingdomBtnObj.SetActive(false);
		}
	}
	#endregion

	#region SetActiveButtonsUIData()
	private void SetActiveButtonsUIData()
	{
		if (this.m_InactiveFlag == GLEnum.KingdomInactiveFlag.Active)
		{
			this.m_ActiveBtnObj.SetActive(false);
			this.m_InactiveBtnObj.SetActive(true);
		}
		else
		{
			this.m_ActiveBtnObj.SetActive(true);
			this.m_InactiveBtnObj.SetActive(false);
		}

		// ing/iom Text Update
		this.m_ActiveBtnLabel.text			= string.Format("{0} [ff9c00]{1}[-]", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitatyMovementActive), this.m_ActiveListCount);
		this.m_InactiveBtnLabel.text		= string.Format("{0} [ff9c00]{1}[-]", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitatyMovementInactive), this.m_InactiveListCount);
	}
	#endregion

	#region ClearListItem()
	private void ClearListItem()
	{
		GL.Inst.DestroyChildren(this.m_ItemPanelObj.transform);
		this.m_IsMilitaryLoad		= false;
		this.m_ScrollBarUIObj.SetActive(false);
		this.m_MessageUIObj.SetActive(false);

		// ing/iom Text Update
		this.m_ActiveListCount		= 0;
		this.m_InactiveListCount	= 0;
	}
	#endregion


	#region SetMovementListItemData()
	private void SetMovementListItemData(GLEnum.MilitaryMovementType movementType)
	{
		// Both lists are processed in this order, enemy entries first, so enemy movements come
		// before own movements in the panel.
		this.m_MovementItemDataList.Clear();

		List<KingdomActionData.ActionData>		enemyActionDataList		= DM.Inst.UserInfoData.KingdomActionData.GetEnemyDataList();
		List<KingdomActionData.ActionData>		actionDataList			= DM.Inst.UserInfoData.KingdomActionData.GetActionDataList();

		// ing/iom Text Update
		this.m_ActiveListCount				= 0;
		this.m_InactiveListCount			= 0;

		enemyActionDataList.Sort();
		actionDataList.Sort();

		foreach (KingdomActionData.ActionData actionData in enemyActionDataList)
		{
			SetMovementItemData(actionData, movementType);
		}

		foreach (KingdomActionData.ActionData actionData in actionDataList)
		{
			SetMovementItemData(actionData, movementType);
		}

		SetActiveButtonsUIData();
		SetMovementListItemUI();
	}
	#endregion

	#region SetMovementItemData()
	private void SetMovementItemData(KingdomActionData.ActionData actionData, GLEnum.MilitaryMovementType movementType)
	{
		// Enemy entries appear only on the AllMove and MilitaryMove tabs. There they are counted
		// by their own InactiveFlag and listed only when that flag matches the selected one.
		if (actionData.IsEnemyData == true)
		{
			switch(movementType)
			{
			case GLEnum.MilitaryMovementType.AllMove:
				if (actionData.InactiveFlag == GLEnum.KingdomInactiveFlag.Active)
				{	this.m_ActiveListCount++;	}
				else
				{	this.m_InactiveListCount++;	}

				if (actionData.InactiveFlag == this.m_InactiveFlag)
				{
					SetMovementListItem(actionData);
				}
				break;

			case GLEnum.MilitaryMovementType.MilitaryMove:
				if (actionData.InactiveFlag == GLEnum.KingdomInactiveFlag.Active)
				{	this.m_ActiveListCount++;	}
				else
				{	this.m_InactiveListCount++;	}

				if (actionData.InactiveFlag == this.m_InactiveFlag)
				{
					SetMovementListItem(actionData);
				}
				break;

			case GLEnum.MilitaryMovementType.NormalMove:
			case GLEnum.MilitaryMovementType.SpecialMove:
				break;
			}
		}
		else
		{
			// Own entries always count as active, and they are listed only while the Active filter
			// is selected. NormalMove takes exploration, total exploration and attacks on Crack or
			// BigCrack land. SpecialMove takes every other action type, and MilitaryMove shows no
			// own entries.
			switch(movementType)
			{
			case GLEnum.MilitaryMovementType.AllMove:
				this.m_ActiveListCount++;	// Normal Moving은 항상 Active

				if (this.m_InactiveFlag == GLEnum.KingdomInactiveFlag.Active)
				{
					SetMovementListItem(actionData);
				}
				break;

			case GLEnum.MilitaryMovementType.NormalMove:
				if (actionData.ActionType == GLEnum.KingdomActionType.Exploration || actionData.ActionType == GLEnum.KingdomActionType.TotalExploration ||
					(actionData.ActionType == GLEnum.KingdomActionType.Attack &&
					(actionData.TargetLandData.LandType == GLEnum.KingdomLandType.Crack || actionData.TargetLandData.LandType == GLEnum.KingdomLandType.BigCrack)
					))
				{
					this.m_ActiveListCount++;	// Normal Moving은 항상 Active

					if (this.m_InactiveFlag == GLEnum.KingdomInactiveFlag.Active)
					{
						SetMovementListItem(actionData);
					}
				}
				break;

			case GLEnum.MilitaryMovementType.SpecialMove:
				if (actionData.ActionType != GLEnum.KingdomActionType.Exploration && actionData.ActionType != GLEnum.KingdomActionType.TotalExploration &&
					!(actionData.ActionType == GLEnum.KingdomActionType.Attack &&
					(actionData.TargetLandData.LandType == GLEnum.KingdomLandType.Crack || actionData.TargetLandData.LandType == GLEnum.KingdomLandType.BigCrack)
					))
				{
					this.m_ActiveListCount++;	// Normal Moving은 항상 Active

					if (this.m_InactiveFlag == GLEnum.KingdomInactiveFlag.Active)
					{
						SetMovementListItem(actionData);
					}
				}
				break;

			case GLEnum.MilitaryMovementType.MilitaryMove:
				break;
			}
		}
	}
	#endregion

	#region SetMovementListItem()
	private void SetMovementListItem(KingdomActionData.ActionData actionData)
	{
		// This is the last filter. It applies after counting, and it decides whether an entry
		// actually becomes a row.
		if (this.m_IsThisKingdom == true)
		{
			if (actionData.StartLandData.IsCurrentTerritory == true || actionData.TargetLandData.IsCurrentTerritory == true)
			{
				this.m_MovementItemDataList.Add(actionData);
			}
		}
		else
		{
			this.m_MovementItemDataList.Add(actionData);
		}
	}
	#endregion

	#region SetMovementListItemUI()
	private void SetMovementListItemUI()
	{
		if (this.m_IsMilitaryLoad == false)
		{
			this.m_IsMilitaryLoad = true;
			this.SetRecyclerView<KingdomActionData.ActionData, MilitaryMovementItemUI>(
				this.m_ItemPanelObj, this.m_MovementItemSrcObj,
				this.m_ItemPanel.baseClipRegion.w, this.m_MovementItemBGBoxCollider.size.y,
				this.m_MovementItemDataList
			);
		}
		else
		{
			this.UpdateRecyclerView<KingdomActionData.ActionData, MilitaryMovementItemUI>(
				this.m_MovementItemDataList
			);
		}

		// Scroll-to-item case. The index of the last entry whose first hired ID matches is used,
		// and it stays 0 when nothing matches.
		if (m_MilitaryPopup.m_MoveHiredID != -1)
		{
			int			moveHiredListIdx		= 0;
			int			i						= 0;
			foreach (KingdomActionData.ActionData actData in this.m_MovementItemDataList)
			{
				if (actData.HeroHiredIDList != null && actData.HeroHiredIDList.Count > 0)
				{
					moveHiredListIdx	= actData.HeroHiredIDList[0] == m_MilitaryPopup.m_MoveHiredID ? i : moveHiredListIdx;
				}
				++i;
			}

			// Total row height, used by FocusToCurrentItem to tell whether the list overflows the
			// panel.
			this.m_MaxPanelHeight		= this.m_MovementItemBGBoxCollider.size.y * this.m_MovementItemDataList.Count;
			StartCoroutine(FocusToCurrentItem(this.m_MovementItemBGBoxCollider.size.y, moveHiredListIdx));
		}
		else
		{
			// Without a focus request, the server request starts right away on the first display.
			if (this.m_IsMilitaryDataLoad == false)
			{
				this.m_IsMilitaryDataLoad	= true;
				RequestKingdomActionListCategory();
			}
		}
	}
	#endregion

	#region SetViewUIData()
	/// <summary>
	/// Called by the base recycler for each row. It gives the row the panel's clip width for
	/// stretching, a back reference to this view, and its action entry.
	/// </summary>
	protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		MilitaryMovementItemUI	movementItemUI			= itemUIObj as MilitaryMovementItemUI;
		KingdomActionData.ActionData	movementItemData	= itemDataObj as KingdomActionData.ActionData;

		movementItemUI.m_StretchXWidth = this.m_ItemPanel.baseClipRegion.z;
		movementItemUI.m_ContentsUI = this;
		movementItemUI.m_ActionData = movementItemData;
	}
	#endregion

	#region ShowEmptyMessageUI()
	protected override void ShowEmptyMessageUI(bool isEmpty)
	{
		// An empty list shows the no-moving-corps message and hides the scroll bar; a filled list
		// does the reverse.
		this.m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoMovingCorpsMessage);

		this.m_MessageUIObj.SetActive(isEmpty);
		this.m_ScrollBarUIObj.SetActive(!isEmpty);
	}
	#endregion

	#region IEnumerator : FocusToCurrentItem()
	private IEnumerator FocusToCurrentItem(float itemHeight, int itemIndex)
	{
		// Waits one frame so the rows laid out by the recycler are included in the widget bounds
		// measured below.
		yield return null;

		Vector4				panelClipRange		= this.m_ItemPanel.baseClipRegion;
		Vector3				panelBoundsSize		= NGUIMath.CalculateAbsoluteWidgetBounds(this.m_ItemPanelObj.transform).size;

		// The offset centres the row in the visible area, and the clamp keeps it within the
		// scrollable range. With rows 100 high, index 5, clip height 400 and bounds 1000: 500 +
		// (100 - 400) / 2 = 350, clamped to 0..600, which stays 350.
		float				itemPosition		= itemHeight * itemIndex;

		float				centerOffset		= (itemHeight - panelClipRange.w) / 2;

		itemPosition		+= centerOffset;
		itemPosition		= Mathf.Clamp(itemPosition, 0, panelBoundsSize.y - panelClipRange.w);

		if (panelClipRange.w < this.m_MaxPanelHeight)
		{
			this.m_ItemDraggablePanel.MoveRelative(new Vector3(0, itemPosition, 0));
		}

		// Clears the focus request so later rebuilds do not scroll again. The server request then
		// goes out after the scroll.
		this.m_MilitaryPopup.m_MoveHiredID = -1;

		if (this.m_IsMilitaryDataLoad == false)
		{
			this.m_IsMilitaryDataLoad	= true;
			RequestKingdomActionListCategory();
		}
	}
	#endregion

	#region RequestKingdomActionListCategory()
	private void RequestKingdomActionListCategory()
	{
		GL.Inst.ShowQLoadingPopup();
		GL.Inst.HttpNetMgr.KingdomActionList(KingdomActionListCallBack);
	}

	/// <summary>
	/// Only a response that passes CheckNTCommonCBData hides the loading popup and rebuilds the
	/// list with the fresh data.
	/// </summary>
	private void KingdomActionListCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			UpdateMilitaryMovementList();
		}
	}
	#endregion

	/////////
	// Button CallBacks
	private void OnAllKingdomBtnClick()
	{
		// Each button handler sets its filter, swaps the visible button and rebuilds the current
		// tab in place.
		this.m_IsThisKingdom = false;
		SetKingdomButtonsUIData();
		UpdateMilitaryMovementList();
	}

	private void OnKingdomBtnClick()
	{
		this.m_IsThisKingdom = true;
		SetKingdomButtonsUIData();
		UpdateMilitaryMovementList();
	}

	private void OnActiveBtnClick()
	{
		this.m_InactiveFlag = GLEnum.KingdomInactiveFlag.Active;
		SetActiveButtonsUIData();
		UpdateMilitaryMovementList();
	}

	private void OnInactiveBtnClick()
	{
		this.m_InactiveFlag = GLEnum.KingdomInactiveFlag.InActive;
		SetActiveButtonsUIData();
		UpdateMilitaryMovementList();
	}
}
