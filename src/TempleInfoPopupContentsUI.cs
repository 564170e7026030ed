/*
 * Shows the contents of a temple info popup as a recycled scroll list, with a building state tab
 * and a hero hire tab, plus hire counters and a list-refresh button. Start finds child objects by
 * path, wires components and button events, stretches widgets to the screen width, and adds a
 * one-second timer that refreshes the hire countdown. FindGameObjects must run before InitScripts,
 * DoStretch and SetUIData, which all use the references it fills. Setting ActiveTab clears the
 * list and shows the chosen tab's section. Button handlers open confirm popups whose callbacks
 * send server requests, and the response callbacks hide the loading popup and turn result codes
 * into alerts or consume effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/TempleInfoPopup/TempleInfoPopupContentsUI")]
public class TempleInfoPopupContentsUI : RecyclerView
{
	#region DEFINE
	private const GLEnum.CollectType COLLECTION_TYPE = GLEnum.CollectType.HeroGradeCollect;
	private const long MAX_COUNT = 9999;
	/// <summary>
	/// Passed as the first argument to StringUtil.GetCountString when the refresh button label is
	/// built, next to either the free-refresh count or the diamond count.
	/// </summary>
	private const long MAX_UPDATE_FREE_COUNT = 9999;
	#endregion DEFINE

	#region INPUT_DATA
	/// <summary>
	/// Must be set before Start runs, because FindGameObjects and InitScripts read
	/// m_InfoPopup.SelectedLandData, and ActiveTab reads and writes state on m_InfoPopup.
	/// </summary>
	public TempleInfoPopup m_InfoPopup;
	/// <summary>
	/// Its depth plus one becomes the item panel's depth in FindGameObjects, so the list draws
	/// above the popup panel.
	/// </summary>
	public UIPanel m_InfoPopupPanel;
	public TerritoryData m_TerritoryData;
	public ManageInfoData m_ManageInfoData;
	#endregion INPUT_DATA

	#region GAMEOBJECT
	private GameObject m_ScrollBarUIObj;
	private GameObject m_ItemPanelObj;
	private GameObject m_StateTabObj;
	private GameObject m_CommonBuildingStateUIObj;
	private GameObject m_MessageUIObj;
	private GameObject m_MessageBGSpriteObj;
	private GameObject m_MessageLabelObj;
	private GameObject m_HeroItemSrcObj;
	private GameObject m_HeroItemBGSpriteObj;
	private GameObject m_HealingItemSrcObj;
	private GameObject m_HealingItemBGSpriteObj;
	private GameObject m_HeroCollectionParentObj;
	private GameObject m_HeroCollectionUIObj;
	private GameObject m_AllHealBtnObj;
	private GameObject m_AllHealBtnLabelObj;
	private GameObject m_HireInfoUIObj;
	private GameObject m_HIBGSpriteObj;
	private GameObject m_HIAnchorLObj;
	private GameObject m_HIAnchorRObj;
	private GameObject m_HICountUIObj;
	private GameObject m_HICountLabelObj;
	private GameObject m_HICountPlusBtnObj;
	private GameObject m_HICountPlusBtnLabelObj;
	private GameObject m_HICountPlusBtnIconSpriteObj;
	private GameObject m_HIUpdateUIObj;
	private GameObject m_HITitleLabelObj;
	private GameObject m_HITimeLabelObj;
	private GameObject m_HIUpdateBtnObj;
	private GameObject m_HIUpdateBtnCostLabelObj;
	private GameObject m_HIUpdateBtnLabelObj;
	private GameObject m_HIUpdateBtnIconSpriteObj;
	#endregion GAMEOBJECT

	#region SCRIPT
	private UIPanel m_ItemPanel;
	private UIScrollView m_ItemDraggablePanel;
	private UISprite m_MessageBGSprite;
	private UILabel m_MessageLabel;
	private BoxCollider m_HeroItemBGBoxCollider;
	private BoxCollider m_HealingItemBGBoxCollider;
	private UISprite m_HIBGSprite;
	private UILabel m_HICountLabel;
	private UILabel m_HICountPlusBtnLabel;
	private UILabel m_HITitleLabel;
	private UILabel m_HITimeLabel;
	private UISprite m_HIUpdateBtnIconSprite;
	private UILabel m_HIUpdateBtnLabel;
	private UILabel m_HIUpdateBtnCostLabel;
	private UILabel m_AllHealBtnLabel;
	#endregion SCRIPT

	#region Private variable
	/// <summary>
	/// Created in Start and emptied by ClearListItem each time the tab changes.
	/// </summary>
	private List<TempleHeroItemUI> m_HeroItemUIList = null;

	/// <summary>
	/// Diamond cost of a refresh, recomputed on every timer tick for the cost label. Its value can
	/// change from one second to the next.
	/// </summary>
	private long m_HIUpdateDiaCount = 0;
	/// <summary>
	/// Price read when the user confirms the slot purchase, kept so the diamond effect after a
	/// successful purchase shows the amount that was charged.
	/// </summary>
	private int m_HICountPlusDiaCount = 0;

	/// <summary>
	/// Copy of TempleFreeUpdateCount taken in SetHireInfoUIData. It is compared with the total
	/// temple count to choose between a free refresh and a diamond refresh.
	/// </summary>
	private int m_HIFreeUpdateCount = 0;
	/// <summary>
	/// While true, a free refresh first asks for confirmation and shows the temple count.
	/// UseFreeUpdate clears it once the user accepts.
	/// </summary>
	private bool m_IsFirstFreeUpdate = true;

	/// <summary>
	/// Set by SetHireListItem when any listed hero has grade 6 or more. A free refresh then asks
	/// for confirmation before the list is discarded.
	/// </summary>
	private bool m_IsHighGradeHeroAppear = false;
	/// <summary>
	/// Diamond cost captured when the refresh button is clicked, separate from m_HIUpdateDiaCount,
	/// which the timer overwrites. The success effect therefore shows the price that was quoted.
	/// </summary>
	private long m_SavedHIUpdateDiaCount = 0;
	private PopupCommonHeroCollectionUI m_HeroCollectionUI = null;
	#endregion Private variable

	#region Temple Info Updater
	private SimpleTimer m_Timer = null;
	#endregion

	#region Temple Hire / Healing List Add Flag
	/// <summary>
	/// Tell whether SetRecyclerView has already run for the current list, so later fills call
	/// UpdateRecyclerView. ClearListItem resets both.
	/// </summary>
	private bool m_IsHireHeroLoad = false;
	private bool m_IsHeroHealingLoad = false;
	#endregion
	
	#region UNITY_CALLBACK
	void Start()
	{
		m_HeroItemUIList = new List<TempleHeroItemUI>();

		m_IsHireHeroLoad = false;
		m_IsHeroHealingLoad = false;

		m_HIUpdateDiaCount = 0;
		m_HICountPlusDiaCount = 0;

		m_HIFreeUpdateCount = 0;

		m_SavedHIUpdateDiaCount = 0;
		m_IsFirstFreeUpdate = true;
		
		m_IsHighGradeHeroAppear = false;
		// The calls that follow all depend on the references found here, so this must run first.
		FindGameObjects();
		InitScripts();
		DoStretch();
		SetUIData();

		// The timer is added only once. Every m_Interval of one second it calls UpdateHireInfoUI,
		// with m_IgnoreTimeScale turned off.
		if(m_Timer == null)
		{
			m_Timer = this.gameObject.AddComponent<SimpleTimer>();
			m_Timer.m_Interval = 1f;
			m_Timer.m_IgnoreTimeScale = false;
			m_Timer.m_CallBack = UpdateHireInfoUI;
		}
	}
	#endregion UNITY_CALLBACK
	
	#region UI_CALLBACK
	/// <summary>
	/// Timer callback. The countdown and cost are refreshed only on the Employ tab, because the
	/// hire info UI is hidden on the other tabs.
	/// </summary>
	public void UpdateHireInfoUI()
	{
		if(this.ActiveTab == GLEnum.TempleInfoType.Employ)
		{
			UpdateHireInfoUIData();
		}
	}
	#endregion UI_CALLBACK
	
	#region PUBLIC_INTERFACE
	/// <summary>
	/// The getter reads m_InfoPopup.ActiveTab, and the setter never stores value.
	/// SetHireInfoUIData, SetViewUIData and ShowEmptyMessageUI check the getter, so they act on the
	/// Employ tab only if the popup's own ActiveTab already equals value.
	/// </summary>
	public GLEnum.TempleInfoType ActiveTab
	{
		get { return m_InfoPopup.ActiveTab; }
		set
		{
			// Every section is hidden and the list emptied first, so each case only has to switch
			// on its own section. The hero collection UI and the all-heal button stay hidden for
			// every tab here.
			ClearListItem();
			m_StateTabObj.SetActive(false);
			m_HireInfoUIObj.SetActive(false);
			m_HeroCollectionUIObj.SetActive(false);
			m_AllHealBtnObj.SetActive(false);

			m_InfoPopup.ActiveTip = false;

			switch(value)
			{
				case GLEnum.TempleInfoType.State:
					{
						m_StateTabObj.SetActive(true);
						m_InfoPopup.ActiveTip = true;
					}
				break;
				// The cached TempleHeroList is used when present. Otherwise it is requested, and
				// TempleHeroListCallBack hides the loading popup.
				case GLEnum.TempleInfoType.Employ:
					{
						m_HireInfoUIObj.SetActive(true);
						SetHireInfoUIData();
						if(m_TerritoryData.TempleHeroList != null)
						{
							SetHireListItem();
						}
						else
						{
							GL.Inst.ShowLoadingPopup();
							GL.Inst.HttpNetMgr.TempleHeroList(TempleHeroListCallBack);
						}
					}
				break;
				default:
					{
						m_InfoPopup.ActiveTip = true;
					}
				break;
			}
		}
	}

	/// <summary>
	/// Chains two requests: the temple hero list is asked for only after the territory hero list
	/// response passes CheckNTCommonCBData. The loading popup stays up until TempleHeroListCallBack
	/// hides it.
	/// </summary>
	public void ReloadTempleHeroList()
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.TerritoryHeroList(TerritoryHeroListCallBack);
	}

	private void TerritoryHeroListCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HttpNetMgr.TempleHeroList(TempleHeroListCallBack);
		}
	}
	
	/// <summary>
	/// Rebuilds on the Employ tab only. ClearListItem resets m_IsHireHeroLoad, so SetHireListItem
	/// builds a new recycler view instead of updating the old one.
	/// </summary>
	public void ResetTempleHeroListItem()
	{
		if(this.ActiveTab == GLEnum.TempleInfoType.Employ)
		{
			ClearListItem();
			SetHireListItem();
			SetHireInfoUIData();
		}
	}

	public void ResetHealingListItem()
	{
	}

	public void UpdateItemUIStates()
	{
	}

	public void UpdateItemUIState(long heroHiredID)
	{
	}
	#endregion PUBLIC_INTERFACE

	#region PRIVATE_METHOD
	/// <summary>
	/// The paths must match the prefab hierarchy. Unity's Transform.Find returns null for a missing
	/// path, so the .gameObject access that follows would throw.
	/// </summary>
	private void FindGameObjects()
	{
		m_ScrollBarUIObj = this.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		m_ItemPanelObj = this.transform.Find("Anchor_TL/Offset/HeroItemPanel").gameObject;
		m_StateTabObj = this.transform.Find("Anchor_TL/Offset/StateTab").gameObject;

		// Shrine territories get the building info UI, and others get the building state UI.
		// InitScripts checks the same flag to add the matching component.
		if(m_InfoPopup.SelectedLandData.Territory.IsShrine == true)
		{
			m_CommonBuildingStateUIObj = GL.Inst.LoadCommonBuildingInfoUI(m_StateTabObj);
		}
		else
		{
			m_CommonBuildingStateUIObj = GL.Inst.LoadCommonBuildingStateUI(m_StateTabObj);
		}
	
		m_MessageUIObj = this.transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_HeroItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
		m_HeroItemBGSpriteObj = m_HeroItemSrcObj.transform.Find("BGSprite").gameObject;

		m_HealingItemSrcObj = m_ItemPanelObj.transform.Find("HealingItemUI").gameObject;
		m_HealingItemBGSpriteObj = m_HealingItemSrcObj.transform.Find("BGSprite").gameObject;

		m_HireInfoUIObj = this.transform.Find("Anchor_TL/Offset/HireInfoUI").gameObject;
		m_HIBGSpriteObj = m_HireInfoUIObj.transform.Find("BGSprite").gameObject;
		
		m_HIAnchorLObj = m_HireInfoUIObj.transform.Find("Anchor_L").gameObject;
		m_HIAnchorRObj = m_HireInfoUIObj.transform.Find("Anchor_R").gameObject;
		
		m_HICountUIObj = m_HIAnchorLObj.transform.Find("Offset/HireCountUI").gameObject;
		m_HICountLabelObj = m_HICountUIObj.transform.Find("LabelOffset/CountLabel").gameObject;
		
		m_HICountPlusBtnObj = m_HICountUIObj.transform.Find("CountPlusBtn").gameObject;
		m_HICountPlusBtnLabelObj = m_HICountPlusBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_HICountPlusBtnIconSpriteObj = m_HICountPlusBtnObj.transform.Find("IconSprite").gameObject;
		
		m_HIUpdateUIObj = m_HireInfoUIObj.transform.Find("Anchor_R/Offset/ListUpdateUI").gameObject;
		m_HITitleLabelObj = m_HIUpdateUIObj.transform.Find("UpdateTimeUI/LabelOffset/TitleLabel").gameObject;
		m_HITimeLabelObj = m_HIUpdateUIObj.transform.Find("UpdateTimeUI/LabelOffset/TimeLabel").gameObject;
		
		m_HIUpdateBtnObj = m_HIUpdateUIObj.transform.Find("UpdateBtn").gameObject;
		m_HIUpdateBtnCostLabelObj = m_HIUpdateBtnObj.transform.Find("LabelOffset/CostLabel").gameObject;
		m_HIUpdateBtnLabelObj = m_HIUpdateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_HIUpdateBtnIconSpriteObj = m_HIUpdateBtnObj.transform.Find("IconSprite").gameObject;

		m_HeroCollectionParentObj = this.transform.Find("Anchor_TL/Offset/HeroCollectionUI").gameObject;
		m_HeroCollectionUIObj = GL.Inst.LoadCommonHeroCollectionUI(m_HeroCollectionParentObj);

		m_AllHealBtnObj = this.transform.Find("Anchor_TR/Offset/AllHealBtn").gameObject;
		m_AllHealBtnLabelObj = m_AllHealBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
		
		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
		
		m_HeroItemBGBoxCollider = m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();
		m_HealingItemBGBoxCollider = m_HealingItemBGSpriteObj.GetComponent<BoxCollider>();
		
		m_HIBGSprite = m_HIBGSpriteObj.GetComponent<UISprite>();
		m_HICountLabel = m_HICountLabelObj.GetComponent<UILabel>();
		m_HICountPlusBtnLabel = m_HICountPlusBtnLabelObj.GetComponent<UILabel>();
		m_HITitleLabel = m_HITitleLabelObj.GetComponent<UILabel>();
		m_HITimeLabel = m_HITimeLabelObj.GetComponent<UILabel>();
		m_HIUpdateBtnCostLabel = m_HIUpdateBtnCostLabelObj.GetComponent<UILabel>();
		m_HIUpdateBtnLabel = m_HIUpdateBtnLabelObj.GetComponent<UILabel>();
		m_HIUpdateBtnIconSprite = m_HIUpdateBtnIconSpriteObj.GetComponent<UISprite>();
		m_AllHealBtnLabel = m_AllHealBtnLabelObj.GetComponent<UILabel>();

		// Puts the scrolling list one depth above the popup panel so it draws on top of it.
		m_ItemPanel.depth = m_InfoPopupPanel.depth + 1;
	
		// The item templates are hidden. They are passed to SetRecyclerView as the source objects
		// for list rows.
		m_HeroItemSrcObj.SetActive(false);
		m_HealingItemSrcObj.SetActive(false);
	}
	
	private void InitScripts()
	{
		// Shrines only show building info, at screen width minus 40, with no profile click. Other
		// buildings route their build, immediate, cancel, reduce and destroy buttons to the popup.
		if(m_InfoPopup.SelectedLandData.Territory.IsShrine == true)
		{
			PopupCommonBuildingInfoUI commonShrineInfo = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingInfoUI>();
			commonShrineInfo.m_BuildingData = m_InfoPopup.SelectedLandData.Building;
			commonShrineInfo.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40f;
			commonShrineInfo.m_ProfileClickCallBack = null;
		}
		else
		{
			PopupCommonBuildingStateUI ui = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingStateUI>();

			ui.m_BuildBtnClickCallBack = m_InfoPopup.OnBuildBtnClick;
			ui.m_ImmediateBtnClickCallBack = m_InfoPopup.OnImmediateBtnClick;
			ui.m_CancelBtnClickCallBack = m_InfoPopup.OnCancelBtnClick;
			ui.m_ReduceBtnClickCallBack = m_InfoPopup.OnReduceBtnClick;
			ui.m_DestroyBtnClickCallBack = m_InfoPopup.OnDestroyBtnClick;
			ui.m_SelectedLandData = m_InfoPopup.SelectedLandData;
		}

		// Handlers are bound by method name, so renaming OnUpdateListBtnClick, OnCountPlusBtnClick
		// or OnAllHealBtnClick also means updating these strings.
		GL.Inst.InstallButtonEvent(m_HIUpdateBtnObj, this, "OnUpdateListBtnClick");
		GL.Inst.InstallButtonEvent(m_HICountPlusBtnObj, this, "OnCountPlusBtnClick");

		GL.Inst.InstallButtonEvent(m_AllHealBtnObj, this, "OnAllHealBtnClick");

		// Also bound by name, so the string must stay in step with the method it names.
		m_ItemDraggablePanel.verticalScrollBar.onChange.Add(GL.Inst.GetEventDelegate(this, "OnScrollValueChange"));

		TerritoryBuildingStatusChanged();
	}
	
	private void DoStretch()
	{
		float screenWdith = GL.Inst.UICameraScreenSize.x;

		// item list clip panel
		Vector4 clipRegion = m_ItemPanel.baseClipRegion;
		// The clip width is the screen width minus 90, and the centre sits at half that width, so
		// the region starts at x = 0. For example, a 1280 wide screen gives z = 1190 and x = 595,
		// spanning 0 to 1190.
		clipRegion.z = (screenWdith - 90);
		clipRegion.x = clipRegion.z / 2;
		m_ItemPanel.baseClipRegion = clipRegion;
		
		// message ui
		GL.Inst.StretchUIWidget(m_MessageBGSprite, (screenWdith - 60));
		GL.Inst.StretchUIWidget(m_MessageLabel, (screenWdith - 100));

		// hire info ui
		Vector3 pos = m_HireInfoUIObj.transform.localPosition;
		// The container is centred at half the screen width, and its left and right anchors sit at
		// minus and plus half the width. With 1280 this places the anchors at the screen's two
		// edges, at 0 and 1280 in the parent's space.
		pos.x = screenWdith / 2;
		m_HireInfoUIObj.transform.localPosition = pos;

		GL.Inst.StretchUIWidget(m_HIBGSprite, (screenWdith - 40));

		pos = m_HIAnchorLObj.transform.localPosition;
		pos.x = -screenWdith / 2;
		m_HIAnchorLObj.transform.localPosition = pos;

		pos = m_HIAnchorRObj.transform.localPosition;
		pos.x = screenWdith / 2;
		m_HIAnchorRObj.transform.localPosition = pos;
	}
	
	private void SetUIData()
	{
		m_HICountPlusBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCountPlus);
		m_HITitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroVisit);
		m_AllHealBtnLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AllHeroHealTitle);
	}

	/// <summary>
	/// Removes the rows under the item panel and resets both load flags so the next fill builds
	/// from scratch. It hides the list, scrollbar and empty message, and ShowEmptyMessageUI turns
	/// either the message or the scrollbar back on.
	/// </summary>
	private void ClearListItem()
	{
		GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
		m_IsHeroHealingLoad = false;
		m_IsHireHeroLoad = false;
		m_HeroItemUIList.Clear();
		m_ScrollBarUIObj.SetActive(false);
		m_ItemPanelObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
	}

	private void SetHireListItem()
	{
		List<HeroUnitData> srcList = m_TerritoryData.TempleHeroList;

		m_IsHighGradeHeroAppear = false;

		if(srcList != null && srcList.Count > 0)
		{
			// List.Sort sorts the shared TempleHeroList in place, so the cached order changes for
			// every reader.
			srcList.Sort();

			// Stops at the first hero of grade 6 or above. For grades [3, 6, 2] the flag is set on
			// the second hero. A null or empty list leaves it false and is still passed on to the
			// recycler.
			foreach(HeroUnitData heroUnitData in srcList)
			{
				if(heroUnitData.Grade >= 6)
				{
					m_IsHighGradeHeroAppear = true;
					break;
				}
			}
		}

		// The first fill after a clear builds the recycler view from the clip height and the row
		// collider height. Later fills only swap in the data.
		if(m_IsHireHeroLoad == false)
		{
			m_IsHireHeroLoad = true;
			SetRecyclerView<HeroUnitData, TempleHeroItemUI>(
				m_ItemPanelObj,
				m_HeroItemSrcObj,
				m_ItemPanel.baseClipRegion.w,
				m_HeroItemBGBoxCollider.size.y,
				srcList);
		}
		else
		{
			UpdateRecyclerView<HeroUnitData, TempleHeroItemUI>(srcList, false);
		}
		DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
	}

	private void SetHealingListItem()
	{
		List<TempleHealingItemUI.HeroHealingData> srcList = TempleHealingItemUI.HeroHealingData.GetHealingList(m_TerritoryData);

		if(m_IsHeroHealingLoad == false)
		{
			m_IsHeroHealingLoad = true;

			SetRecyclerView<TempleHealingItemUI.HeroHealingData, TempleHealingItemUI>(
				m_ItemPanelObj,
				m_HealingItemSrcObj,
				m_ItemPanel.baseClipRegion.w,
				m_HealingItemBGBoxCollider.size.y,
				srcList);
		}
		else
		{
			UpdateRecyclerView<TempleHealingItemUI.HeroHealingData, TempleHealingItemUI>(srcList, false);
		}
	}

	/// <summary>
	/// Fills each row with its data. Only the Employ tab is handled, and the rows are cast to
	/// TempleHeroItemUI and HeroUnitData. The row width is the clip width set in DoStretch.
	/// </summary>
	protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		GLEnum.TempleInfoType type = this.ActiveTab;
		switch(type)
		{
			case GLEnum.TempleInfoType.Employ:
				{
					TempleHeroItemUI heroItem = itemUIObj as TempleHeroItemUI;
					HeroUnitData heroData = itemDataObj as HeroUnitData;
					heroItem.m_ContentsUI = this;
					heroItem.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
					heroItem.m_TerritoryData = m_TerritoryData;
					heroItem.m_HeroUnitData = heroData;
					heroItem.m_ManageInfoData = m_ManageInfoData;
				}
			break;
			default:
			break;
		}
	}
	
	/// <summary>
	/// On tabs other than Employ the lookup uses MessageStringType.None. Either the empty message
	/// or the scrollbar is shown, never both.
	/// </summary>
	protected override void ShowEmptyMessageUI(bool isEmpty)
	{
		GLEnum.MessageStringType type = GLEnum.MessageStringType.None;

		GLEnum.TempleInfoType templeType = this.ActiveTab;
		switch(templeType)
		{
			case GLEnum.TempleInfoType.Employ:
				{
					type = GLEnum.MessageStringType.NoInfoTempleHeroMessage;
				}
			break;
			default:
			break;
		}

		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(type);

		m_MessageUIObj.SetActive(isEmpty);
		m_ScrollBarUIObj.SetActive(!isEmpty);
	}

	private void SetHeroCollectionUI()
	{
		m_HeroCollectionUI = m_HeroCollectionUIObj.GetComponent<PopupCommonHeroCollectionUI>();
		if(m_HeroCollectionUI == null)
		{
			m_HeroCollectionUI = m_HeroCollectionUIObj.AddComponent<PopupCommonHeroCollectionUI>();
			m_HeroCollectionUI.m_CollectionType = GLEnum.CollectType.HeroGradeCollect;
			m_HeroCollectionUI.m_ParentPanel = m_InfoPopupPanel;
		}
		else
		{
			m_HeroCollectionUI.UpdateUIData();
		}
	}
	
	/// <summary>
	/// A free refresh needs one free count per temple. For example, with 3 temples a free count of
	/// 2 falls back to diamonds. The count label switches text once HiredHeroCount reaches
	/// HiringHeroMaxCount.
	/// </summary>
	private void SetHireInfoUIData()
	{
		if(this.ActiveTab == GLEnum.TempleInfoType.Employ)
		{
			m_HIFreeUpdateCount = m_TerritoryData.TempleFreeUpdateCount;
			bool hasFreeUpdate = m_HIFreeUpdateCount >= m_TerritoryData.GetTotalLandTempleCount();

			m_HICountUIObj.SetActive(true);
			m_HICountPlusBtnObj.SetActive(true);

			m_HIUpdateUIObj.SetActive(true);
			if(m_TerritoryData.HiredHeroCount >= m_TerritoryData.HiringHeroMaxCount)
			{
				m_HICountLabel.text =
					string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HiringOver),
					m_TerritoryData.HiredHeroCount, m_TerritoryData.HiringHeroMaxCount);
			}
			else
			{
				m_HICountLabel.text =
					string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Hiring),
					m_TerritoryData.HiredHeroCount, m_TerritoryData.HiringHeroMaxCount);
			}

			// The free case shows the free-refresh count with its icon. The diamond case shows the
			// user's diamond count with the diamond icon.
			if(hasFreeUpdate)
			{
				m_HIUpdateBtnLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.UpdateList), StringUtil.GetCountString(MAX_UPDATE_FREE_COUNT, m_HIFreeUpdateCount));
				m_HIUpdateBtnIconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(GLEnum.QuestRewardType.TempleFreeUpdate);
			}
			else
			{
				m_HIUpdateBtnLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.UpdateList), StringUtil.GetCountString(MAX_UPDATE_FREE_COUNT, m_TerritoryData.UserInfoData.DiamondCount));
				m_HIUpdateBtnIconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(GLEnum.QuestRewardType.Diamond);
			}
			UpdateHireInfoUIData();
		}
	}
	private void UpdateHireInfoUIData()
	{
		long millSecond = m_TerritoryData.TempleHeroRemainingSeconds;

		TimeSpan tSpan = GL.Inst.TimeMgr.GetTimeSpan(millSecond);
		m_HITimeLabel.text = StringUtil.GetBuildTimeString(tSpan);
		
		// The diamond cost is the per-temple price times the temple count, so a price of 5 with 3
		// temples shows 15. In the free case the label shows the temple count, which is the number
		// of free refreshes used.
		if(m_HIFreeUpdateCount < m_TerritoryData.GetTotalLandTempleCount())
		{
			m_HIUpdateDiaCount = m_TerritoryData.UserInfoData.GetTempleDiaCount(millSecond) * m_TerritoryData.GetTotalLandTempleCount();
			m_HIUpdateBtnCostLabel.text = m_HIUpdateDiaCount.ToString();
		}
		else
		{
			m_HIUpdateBtnCostLabel.text = m_TerritoryData.GetTotalLandTempleCount().ToString();
		}
		
		// When the countdown runs out, the cache is dropped before the request is sent. Later
		// ticks then find it null and do not send the request again.
		if(millSecond <= 0)
		{
			if(m_TerritoryData.TempleHeroList != null)
			{
				m_TerritoryData.TempleHeroList = null;

				GL.Inst.ShowLoadingPopup();
				GL.Inst.HttpNetMgr.TempleHeroList(TempleHeroListCallBack);
			}
		}
	}
	
	/// <summary>
	/// Confirm callback. A cancel does nothing. The first-free flag is cleared before the request,
	/// so later free refreshes skip the intro confirmation.
	/// </summary>
	private void UseFreeUpdate(bool isOk)
	{
		if(isOk == false)
		{
			return;
		}

		m_IsFirstFreeUpdate = false;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.UpdateTempleHeroList(GLEnum.TempleUpdateType.FreeUpdate, UpdateTempleHeroListCallBack);
	}

	private void OnUpdateListBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Free refreshes check the first-use confirmation before the high-grade warning. Without
		// either, the refresh runs at once.
		if(m_HIFreeUpdateCount >= m_TerritoryData.GetTotalLandTempleCount())
		{
			if(m_IsFirstFreeUpdate)
			{
				string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TempleFreeUpdateMessage,
					new object[] {m_TerritoryData.GetTotalLandTempleCount().ToString()});
				GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.TempleFreeUpdateTitle,
					message,
					UseFreeUpdate);
			}
			else if(m_IsHighGradeHeroAppear)
			{
				GL.Inst.ShowConfirmPopup(
					GLEnum.MessageStringType.TempleHighGradeHeroTitle,
					GLEnum.MessageStringType.TempleHighGradeHeroMessage,
					UseFreeUpdate);
			}
			else
			{
				UseFreeUpdate(true);
			}
		}
		else
		{
			// Captured here so UpdateTempleHeroListCallBack can show the quoted price, even though
			// the timer keeps recomputing m_HIUpdateDiaCount.
			m_SavedHIUpdateDiaCount = DM.Inst.UserInfoData.GetTempleDiaCount(m_TerritoryData.TempleHeroRemainingSeconds) * m_TerritoryData.GetTotalLandTempleCount();

			string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroListUpdateTitle);
			string str = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroListUpdateMessage);

			string message = string.Format(str, m_SavedHIUpdateDiaCount);
			GL.Inst.ShowConfirmPopup(title, message, UpdateListConfirmCallBack);
		}
	}

	/// <summary>
	/// Only shows the price. The diamond check is made in CountPlusConfirmCallBack after the user
	/// confirms.
	/// </summary>
	private void OnCountPlusBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCountPlusConfirmTitle);
		string str = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCountPlusConfirmMessage);

		string message = string.Format(str, StringUtil.GetCountString(m_TerritoryData.CurrHeroMaxPlusDiaCount));

		GL.Inst.ShowConfirmPopup(title, message, CountPlusConfirmCallBack);
	}

	/// <summary>
	/// The checks run in order: no heroes needing healing gives an alert, a cost above the diamond
	/// count gives the lack-diamond popup, and otherwise a confirm appears. A cost equal to the
	/// balance is allowed.
	/// </summary>
	private void OnAllHealBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		List<TerritoryHeroData> healingList = m_TerritoryData.GetHealingHeroDataList();

		if(healingList.Count == 0)
		{
			GL.Inst.ShowAlertPopup(
				GLEnum.MessageStringType.InjuredHeroCantHealTitle,
				GLEnum.MessageStringType.NoNeedHealHeros);
			return;
		}

		if(DM.Inst.ManageData.AllHeroHealingDiaCount > DM.Inst.UserInfoData.DiamondCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		string message = GL.Inst.LocalStringMgr.GetMessageString(
			GLEnum.MessageStringType.AllHeroHealConfirm,
			new object[] {StringUtil.GetCountString(DM.Inst.ManageData.AllHeroHealingDiaCount)});

		GL.Inst.ShowConfirmPopup(
			GLEnum.MessageStringType.AllHeroHealTitle,
			message,
			AllHealConfirmCallBack);
	}
	
	private void UpdateListConfirmCallBack(bool ok)
	{
		if(ok == false)
		{
			return;
		}

		// Diamonds are checked again after confirmation, against the remaining time at that
		// moment.
		if(m_TerritoryData.UserInfoData.CheckTempleDiaCount(m_TerritoryData.TempleHeroRemainingSeconds) == false)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.UpdateTempleHeroList(GLEnum.TempleUpdateType.Diamond, UpdateTempleHeroListCallBack);
	}

	private void CountPlusConfirmCallBack(bool ok)
	{
		if(ok == false)
		{
			return;
		}

		// The price is read again at confirm time and stored for the consume effect shown after a
		// successful purchase.
		m_HICountPlusDiaCount = m_TerritoryData.CurrHeroMaxPlusDiaCount;

		if(m_TerritoryData.UserInfoData.DiamondCount < m_HICountPlusDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}
		
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.BuyShopItem(
			DM.Inst.GetShopItemData(GLEnum.ShopItemType.HiringHeroLineCount).ID,
			-1,
			string.Empty,
			-1,
			BuyShopIncreaseHeroItemCallBack);
	}

	private void AllHealConfirmCallBack(bool ok)
	{
		if(ok == false)
		{
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.StartHeroHealing(
			-1,
			1,
			StartHeroHealingCallBack);
	}

	private void StartHeroHealingCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			StartHeroHealingCBData healData = cbData as StartHeroHealingCBData;

			// Result 0 needs nothing beyond hiding the loading popup. Codes 1 to 3 map to specific
			// alerts, and any other code gets the generic alert.
			switch(healData.HealingResCode)
			{
				case 0:
					{
					}
					break;
				case 1:
					{
						GL.Inst.ShowAlertPopup(
							GLEnum.MessageStringType.ExceedHealingLineTitle,
							GLEnum.MessageStringType.ExceedHealingLineMessage);
					}
					break;
				case 2:
					{
						GL.Inst.ShowAlertPopup(
							GLEnum.MessageStringType.LackDiamondTitle,
							GLEnum.MessageStringType.LackDiamondMessage);
					}
					break;
				case 3:
					{
						GL.Inst.ShowAlertPopup(
							GLEnum.MessageStringType.InvalidTargetTitle,
							GLEnum.MessageStringType.InvalidTargetMessage);
					}
					break;
				default:
					{
						GL.Inst.ShowNoResCodeAlertPopup();
					}
					break;
			}
		}
	}

	private void TempleHeroListCallBack(CommonCBData cbData)
	{
		// On success this only hides the loading popup. On error, ErrorAlertCallBack goes with the
		// check, and it hides the loading popup and closes the whole info popup.
		if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack))
		{
			GL.Inst.HideLoadingPopup();
		}
	}

	private void UpdateTempleHeroListCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			UpdateTempleHeroListCBData updateData = cbData as UpdateTempleHeroListCBData;

			// On success the effect matches the refresh type, with the diamond amount taken from
			// the cost saved at click time and cast to int. Code 2 also runs
			// InvalidShrineAlertCallBack.
			switch(updateData.UpdateListResCode)
			{
				case 0:
					{
						switch(updateData.UpdateType)
						{
							case GLEnum.TempleUpdateType.FreeUpdate:
								{
									GL.Inst.ShowFreeCardConsumeEffect(m_HIUpdateBtnLabelObj.transform.position);
								}
							break;
							case GLEnum.TempleUpdateType.Diamond:
								{
									GL.Inst.ShowDiaConsumeEffect(m_HIUpdateBtnLabelObj.transform.position, (int)m_SavedHIUpdateDiaCount);
								}
							break;
						}
					}
				break;
			case 1:
				{
					GL.Inst.ShowAlertPopup(
						GLEnum.MessageStringType.LackDiamondTitle,
						GLEnum.MessageStringType.LackDiamondMessage);
				}
				break;
			case 2:
				{
					GL.Inst.ShowAlertPopup(
						GLEnum.MessageStringType.InvalidTargetTitle,
						GLEnum.MessageStringType.InvalidTargetMessage,
						InvalidShrineAlertCallBack);
				}
				break;
			case 3:
				{
					GL.Inst.ShowAlertPopup(
						GLEnum.MessageStringType.LackTempleFreeUpdateTitle,
						GLEnum.MessageStringType.LackTempleFreeUpdateMessage);
				}
				break;
			default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}
				break;
			}
		}
	}
	
	private void BuyShopIncreaseHeroItemCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			BuyShopItemCBData buyData = cbData as BuyShopItemCBData;

			switch(buyData.BuyItemResCode)
			{
				// On success the consume effect uses the price saved at confirm, the social
				// manager receives the new maximum, and the hire info labels are rebuilt.
				case 0:
					{
						GL.Inst.ShowDiaConsumeEffect(m_HICountPlusBtnIconSpriteObj.transform.position, m_HICountPlusDiaCount);
						GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.HeroCountPlusSuccessMessage);
						GL.Inst.AccountMgr.SocialMgr.IncreaseHero(m_TerritoryData.HiringHeroMaxCount);
						SetHireInfoUIData();
					}
				break;
				case 1:
					{
						GL.Inst.ShowAlertPopup(
							GLEnum.MessageStringType.InvalidTargetTitle,
							GLEnum.MessageStringType.InvalidTargetMessage);
					}
				break;
				case 2:
					{
						GL.Inst.ShowAlertPopup(
							GLEnum.MessageStringType.BuyItemLackDiamondTitle,
							GLEnum.MessageStringType.BuyItemLackDiamondMessage);
					}
				break;
				case 3:
					{
						GL.Inst.ShowAlertPopup(
							GLEnum.MessageStringType.BuyItemFailShieldTitle,
							GLEnum.MessageStringType.BuyItemFailShieldMessage);
					}
				break;
				case 7:
					{
						GL.Inst.ShowAlertPopup(
							GLEnum.MessageStringType.BuyItemFailCountOverTitle,
							GLEnum.MessageStringType.BuyItemFailCountOverMessage);
					}
				break;
				default:
					{
						GL.Inst.ShowNoResCodeAlertPopup();
					}
				break;
			}
		}
	}

	/// <summary>
	/// Runs whatever the alert returns. A shrine territory sends the user back to their primary
	/// territory.
	/// </summary>
	private void InvalidShrineAlertCallBack(bool ok)
	{
		if(m_TerritoryData.IsShrine == true)
		{
			GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
		}
	}

	private void TerritoryBuildingStatusChanged()
	{
		// Both the territory data and its callback may be null, and in that case nothing is
		// invoked.
		if(m_TerritoryData != null && m_TerritoryData.TerritoryBuildingStatusChangedCallBack != null)
		{
			m_TerritoryData.TerritoryBuildingStatusChangedCallBack.Invoke();
		}
	}

	/// <summary>
	/// Ignores ok and always closes the info popup.
	/// </summary>
	private void ErrorAlertCallBack(bool ok)
	{
		GL.Inst.HideLoadingPopup();
		m_InfoPopup.ClosePopup();
	}
	#endregion PRIVATE_METHOD
}
