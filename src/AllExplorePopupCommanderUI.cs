/*
 * Runs a scrollable list from which the player picks one hero as commander for an exploration
 * action, beside a summary panel of the resulting corps stats. On Awake it binds child widgets,
 * sizes them to the screen, builds the hero list with the current commander first, and hands that
 * list to the RecyclerView base. Choosing a row goes through UpdateUIState, which writes the new
 * commander index into the shared m_ContentsUI, rebuilds m_ActionReqData and refreshes every
 * visible row and the summary. Back restores the index saved at Awake, OK saves the choice to
 * config, and both return to the SelectHero contents.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/KingdomActionPopup/AllExplorePopupCommanderUI")]
public class AllExplorePopupCommanderUI : RecyclerView
{
	//-------------------------------------------------------------------------------------------------------
	// Fields (Public Inspector Settable)
	public AllExplorePopupContentsUI m_ContentsUI = null;
	public UIPanel m_PopupPanel = null;
	public List<TerritoryHeroData> m_TerritoryHeroList = null;
	/// <summary>
	/// Maps a hero's HiredID to that hero's index in m_TerritoryHeroList; every shown row is looked
	/// up here by HiredID, so a hero missing from this map throws on lookup.
	/// </summary>
	public Dictionary<long, int> m_ExploreHeroHiredIDDict = null;
	/// <summary>
	/// Snapshot of the commander index taken at the end of Awake; OnBackBtnClick writes it back to
	/// m_ContentsUI to cancel choices made in this popup.
	/// </summary>
	public int m_ExploreHeroCommanderIndex = 0;
	/// <summary>
	/// Replaced by a freshly regenerated object on each selection, so rows hold whatever reference
	/// was last pushed to them.
	/// </summary>
	public KingdomActionData.ReqData m_ActionReqData = null;

	//-------------------------------------------------------------------------------------------------------
	// Fields (Private Inspector Settable)
	private GameObject m_ItemPanelObj = null;		// HeroItemUI Parent Container

	private GameObject m_HeroItemSrcObj = null;		// 원본 리스트 아이템.. - Hide
	private GameObject m_HeroItemBGSpriteObj = null;

	private GameObject m_InfoUIObj = null;
	private GameObject m_InfoBGSpriteObj = null;
	private GameObject m_InfoTitleLabelObj = null;

	private GameObject m_InfoTipBGSpriteObj = null;
	private GameObject m_InfoTipLabelObj = null;

	private GameObject m_PropertiesBGSpriteObj = null;

	private GameObject m_InfoMasterUIObj = null;
	private GameObject m_InfoProfileSpriteObj = null;		
	private GameObject m_InfoMasterLabelObj = null;

	private GameObject m_PropertiesUIObj = null;
	private GameObject m_AttackCountLabelObj = null;
	private GameObject m_ArmorCountLabelObj = null;
	private GameObject m_ConvoyCountLabelObj = null;
	private GameObject m_FoodCountLabelObj = null;
	private GameObject m_ArmUnitCountLabelObj = null;
	private GameObject m_MovingCountLabelObj = null;

	private GameObject m_ButtonUIObj = null;

	private GameObject m_BackBtnObj = null;
	private GameObject m_OKBtnObj = null;
	private GameObject m_OKBtnLabelObj = null;

	private GameObject m_ScrollBarUIObj = null;
		
	private UIPanel m_ItemPanel = null;
	private UIScrollView m_ItemDraggablePanel = null;
	private BoxCollider m_HeroItemBGBoxCollider = null;

	private UISprite m_InfoBGSprite = null;
	private UILabel m_InfoTitleLabel = null;
	private UISprite m_InfoTipBGSprite = null;
	private UILabel m_InfoTipLabel = null;
	private UISprite m_InfoProfileSprite = null;
	private UILabel m_InfoMasterLabel = null;
	private UIAtlas m_HeroProfileAtlas = null;
			
	private UISprite m_PropertiesBGSprite = null;
	private UILabel m_AttackCountLabel = null;
	private UILabel m_ArmorCountLabel = null;
	private UILabel m_ConvoyCountLabel = null;
	private UILabel m_FoodCountLabel = null;
	private UILabel m_ArmUnitCountLabel = null;
	private UILabel m_MovingCountLabel = null;
	private UILabel m_OKBtnLabel = null;


	//-------------------------------------------------------------------------------------------------------
	// Fields (Private - etc)
	private const long	COUNT_MAX = 999999999;

	/// <summary>
	/// Heroes shown in the list: the current commander at position 0, then every other hero whose
	/// index appears in m_ExploreHeroHiredIDDict.
	/// </summary>
	private List<TerritoryHeroData>		m_CommanderHeroDataList = null;

	/// <summary>
	/// False until the RecyclerView has been created once; SetHeroListItem uses it to choose
	/// between creating the view and updating it.
	/// </summary>
	private bool  m_LoadTerrHeroData = false;
	/// <summary>
	/// Total list height (row height times row count), computed on each profile click and used by
	/// FocusToCurrentItem to decide whether scrolling is possible.
	/// </summary>
	private float m_MaxPanelHeight = 0f;

	

	//=======================================================================================================
	// MonoBehaviour Events
	private void Awake()
	{
		m_LoadTerrHeroData = false;
		m_MaxPanelHeight = 0f;

		// Order matters: widgets must be found before stretching and text setup, and the commander
		// list must be built before SetHeroListItem hands it to the view.
		FindGameObjects();
		InitScripts();
		DoStretch();

		SetUIData();

		SetInfoUIData();

		SetCommanderUIData();

		SetHeroListItem();
	
		// Taken last, after the list is built, so it records the index as it stood when the popup
		// opened.
		m_ExploreHeroCommanderIndex = m_ContentsUI.m_ExploreHeroCommanderIndex;
	}

	//=======================================================================================================
	// Functions  
	public void UpdateUIState(long heroHiredID)
	{
		// The selected hero's list index becomes the shared commander index, so the contents UI
		// and the regenerated request see the same commander.
		m_ContentsUI.m_ExploreHeroCommanderIndex = m_ExploreHeroHiredIDDict[heroHiredID];

		// The request is rebuilt from the new index so the summary totals and each row's data
		// reflect the new commander.
		m_ActionReqData = m_ContentsUI.RegenerateActionReqData(false);

		foreach (CommanderHeroItemUI itemUI in ViewItemUIDataList)
		{
			// Only the visible rows are touched; the flag is true for exactly the row whose mapped
			// index equals the new commander index.
			itemUI.m_IsCommander = (m_ExploreHeroHiredIDDict[itemUI.m_HeroUnitData.HiredID] == m_ContentsUI.m_ExploreHeroCommanderIndex);
			itemUI.m_ActionReqData = m_ActionReqData;
			itemUI.UpdateItemUIState();
		}

		// Refreshed after the rows so the summary panel shows the new master hero and corps
		// totals.
		SetInfoUIData();
	}

	protected override void ShowEmptyMessageUI(bool isEmpty)
	{
		// The scroll bar is hidden whenever the list has no rows.
		m_ScrollBarUIObj.SetActive(!isEmpty);
	}

	//-------------------------------------------------------------------------------------------------------
	private void FindGameObjects()
	{
		// ItemPanel
		m_ItemPanelObj = transform.Find("HeroItemPanel").gameObject;
		// This row is only a template for the RecyclerView; it is deactivated below so the
		// template itself never shows.
		m_HeroItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
		m_HeroItemBGSpriteObj = m_HeroItemSrcObj.transform.Find("BGSprite").gameObject;

		// InfoUI
		m_InfoUIObj = transform.Find("InfoUI").gameObject;
		m_InfoBGSpriteObj = m_InfoUIObj.transform.Find("BGSprite").gameObject;
		m_InfoTitleLabelObj = m_InfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

		m_InfoTipBGSpriteObj = m_InfoUIObj.transform.Find("TipUI/BGSprite").gameObject;
		m_InfoTipLabelObj = m_InfoUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;

		m_PropertiesBGSpriteObj = m_InfoUIObj.transform.Find("PropertiesBGSprite").gameObject;

		m_InfoMasterUIObj = m_InfoUIObj.transform.Find("MasterUI").gameObject;
		m_InfoProfileSpriteObj = m_InfoMasterUIObj.transform.Find("ProfileSprite").gameObject;		
		m_InfoMasterLabelObj = m_InfoMasterUIObj.transform.Find("CommanderLabel").gameObject;

		m_PropertiesUIObj = m_InfoUIObj.transform.Find("PropertiesUI").gameObject;
		m_AttackCountLabelObj = m_PropertiesUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
		m_ArmorCountLabelObj = m_PropertiesUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
		m_ConvoyCountLabelObj = m_PropertiesUIObj.transform.Find("Convoy/LabelOffset/CountLabel").gameObject;
		m_FoodCountLabelObj = m_PropertiesUIObj.transform.Find("Food/LabelOffset/CountLabel").gameObject;
		m_ArmUnitCountLabelObj = m_PropertiesUIObj.transform.Find("ArmUnit/LabelOffset/CountLabel").gameObject;
		m_MovingCountLabelObj = m_PropertiesUIObj.transform.Find("Moving/LabelOffset/CountLabel").gameObject;

		// ButtonUI
		m_ButtonUIObj = transform.Find("ButtonUI").gameObject;
		m_BackBtnObj = m_ButtonUIObj.transform.Find("BackBtn").gameObject;
		m_OKBtnObj = m_ButtonUIObj.transform.Find("OkBtn").gameObject;
		m_OKBtnLabelObj = m_ButtonUIObj.transform.Find("OkBtn/LabelOffset/BtnLabel").gameObject;			

		// ScrollBarUI
		m_ScrollBarUIObj = transform.Find("ScrollBarUI").gameObject;

		// Script
		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_HeroItemBGBoxCollider = m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();

		m_InfoBGSprite = m_InfoBGSpriteObj.GetComponent<UISprite>();
		m_InfoTitleLabel = m_InfoTitleLabelObj.GetComponent<UILabel>();
		m_InfoTipBGSprite = m_InfoTipBGSpriteObj.GetComponent<UISprite>();
		m_InfoTipLabel = m_InfoTipLabelObj.GetComponent<UILabel>();

		m_PropertiesBGSprite = m_PropertiesBGSpriteObj.GetComponent<UISprite>();
		m_InfoProfileSprite = m_InfoProfileSpriteObj.GetComponent<UISprite>();
		m_InfoMasterLabel = m_InfoMasterLabelObj.GetComponent<UILabel>();

		m_AttackCountLabel = m_AttackCountLabelObj.GetComponent<UILabel>();
		m_ArmorCountLabel = m_ArmorCountLabelObj.GetComponent<UILabel>();
		m_ConvoyCountLabel = m_ConvoyCountLabelObj.GetComponent<UILabel>();
		m_FoodCountLabel = m_FoodCountLabelObj.GetComponent<UILabel>();
		m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
		m_MovingCountLabel = m_MovingCountLabelObj.GetComponent<UILabel>();

		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();

		// ItemPanel Depth 팝업 Depth + 1로 올림..
		m_ItemPanel.depth = m_PopupPanel.depth + 1;


		// The profile sprite stays hidden until SetInfoUIData finds a master hero to show.
		m_HeroItemSrcObj.SetActive(false);
		m_InfoProfileSpriteObj.SetActive(false);
	}

	private void InitScripts()
	{				
		m_CommanderHeroDataList = new List<TerritoryHeroData>();
	
		// Button callbacks are dispatched by method name on this GameObject, so renaming a handler
		// breaks its button.
		GL.Inst.InstallButtonMsg(m_BackBtnObj, this.gameObject, "OnBackBtnClick");
		GL.Inst.InstallButtonMsg(m_OKBtnObj, this.gameObject, "OnOkBtnClick");
		GL.Inst.InstallButtonMsg(m_InfoProfileSpriteObj, this.gameObject, "OnMasterHeroClick");
	}

	private void DoStretch()
	{
		float stretchXWidth = GL.Inst.UICameraScreenSize.x;

		// 캐릭터 프로포션화면 UIStretch() : 기본 프로보션 85 - 5 = 80 * 1.125 = 90
		Vector4 anchorLPanelContainerClipRegion = m_ItemPanel.baseClipRegion;
		// The clip width is the screen width less a fixed 90-unit margin, e.g. a 1280-wide screen
		// gives a 1190 clip width.
		anchorLPanelContainerClipRegion.z = stretchXWidth - 90.0f;
		// Centring the clip at half its width puts its left edge at the panel origin; for 1190 the
		// centre x becomes 595.
		anchorLPanelContainerClipRegion.x = anchorLPanelContainerClipRegion.z / 2.0f;
		m_ItemPanel.baseClipRegion = anchorLPanelContainerClipRegion;


		// BottomUI
		Vector3 bottomPos = m_ButtonUIObj.transform.localPosition;
		// The button group is anchored at the right edge of the screen width.
		bottomPos.x = stretchXWidth;
		m_ButtonUIObj.transform.localPosition = bottomPos;


		// ScrollbarUI
		Vector3 scrollbarPos = m_ScrollBarUIObj.transform.localPosition;
		// The scroll bar sits 45 units in from the right edge, inside the area left by the clip
		// width.
		scrollbarPos.x = stretchXWidth - 45.0f;
		m_ScrollBarUIObj.transform.localPosition = scrollbarPos;


		// [InfoUI]
		GL.Inst.StretchUIWidget(m_InfoBGSprite, stretchXWidth - 30.0f);
		// The info widgets shrink by increasing margins so nested backgrounds and labels stay
		// inside one another.
		GL.Inst.StretchUIWidget(m_InfoTipBGSprite, stretchXWidth - 200.0f);
		GL.Inst.StretchUIWidget(m_InfoTipLabel, stretchXWidth - 280.0f);
		GL.Inst.StretchUIWidget(m_PropertiesBGSprite, stretchXWidth - 385.0f);
	}

	//-------------------------------------------------------------------------------------------------------
	private void SetUIData()
	{
		// [Text]
		m_InfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionInfoCorps);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);

		// InfoUI
		m_InfoTipLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AllHeroExploreCommanderTip);
		m_InfoMasterLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Commander);		
	}

	private void SetInfoUIData()
	{							
		// MasterUI
		m_InfoProfileSpriteObj.SetActive(false);
		// With no master hero the portrait stays hidden and only the counts below are refreshed.
		if (m_ActionReqData.MasterHero != null)
		{			
			string atlasKeyName = m_ActionReqData.MasterHero.ProfileSpriteName;

			m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(atlasKeyName);
			m_InfoProfileSprite.atlas = m_HeroProfileAtlas;
			// If the loaded atlas lacks the profile sprite, the "TransParent" sprite is shown
			// instead so no broken sprite name is assigned.
			atlasKeyName = (GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, atlasKeyName)) ? atlasKeyName : "TransParent";
			m_InfoProfileSprite.spriteName = atlasKeyName;

			m_InfoProfileSpriteObj.SetActive(true);
		}

		// Each corps figure is formatted through StringUtil.GetCountString with COUNT_MAX as its
		// limit; food comes straight from ActionReqFood rather than a corps getter.
		m_AttackCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsAttackPoint());
		m_ArmorCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsArmorPoint());
		m_ConvoyCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsConvoyPoint());
		m_FoodCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.ActionReqFood);
		m_ArmUnitCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsUnitCount());		
		m_MovingCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsMovingPoint());				
	}

	private void SetCommanderUIData()
	{
		m_CommanderHeroDataList.Clear();
		// The current commander goes first, so it is always row 0.
		m_CommanderHeroDataList.Add(m_TerritoryHeroList[m_ContentsUI.m_ExploreHeroCommanderIndex]);

		// Key : HeroUnit Hired ID, Value : m_TerritoryHeroList index number
		foreach (int index in m_ExploreHeroHiredIDDict.Values)
		{
			// Skipping the commander index keeps it from appearing twice; e.g. with commander
			// index 2 and values {0, 2, 3}, the list is hero 2, then heroes 0 and 3 in the
			// dictionary's enumeration order.
			if (index != m_ContentsUI.m_ExploreHeroCommanderIndex)
				m_CommanderHeroDataList.Add(m_TerritoryHeroList[index]);
		}
	}


	//---------------------------------------------------------------------------------
	private void SetHeroListItem()
	{									
		if (m_LoadTerrHeroData == false)
		{
			m_LoadTerrHeroData = true;			
			// The first call creates the view, passing the clip height as the visible height and
			// the template background collider height as the row height.
			SetRecyclerView<TerritoryHeroData, CommanderHeroItemUI>(m_ItemPanelObj, m_HeroItemSrcObj, m_ItemPanel.baseClipRegion.w, m_HeroItemBGBoxCollider.size.y, m_CommanderHeroDataList);
		}
		else
		{
			// Later calls only rebind the existing rows to the rebuilt list.
			UpdateRecyclerView<TerritoryHeroData, CommanderHeroItemUI>(m_CommanderHeroDataList, false);
		}		
	}
	protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		// Called by the RecyclerView base for each row it creates; the row's InitScripts reads
		// m_ActionReqData and m_HeroUnitData, so they must be set before its Awake runs.
		CommanderHeroItemUI item = itemUIObj as CommanderHeroItemUI;
		TerritoryHeroData territoryUnitdata = itemDataObj as TerritoryHeroData;

		item.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
		item.m_CommanderUI = this;

		item.m_ActionReqData = m_ActionReqData;
		item.m_HeroUnitData = territoryUnitdata;
		// The commander flag is recomputed per row the same way UpdateUIState does, comparing the
		// hero's mapped index with the shared commander index.
		item.m_IsCommander = (m_ExploreHeroHiredIDDict[item.m_HeroUnitData.HiredID] == m_ContentsUI.m_ExploreHeroCommanderIndex);
	}


	//-------------------------------------------------------------------------------------------------------
	private void OnBackBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// BackBtn일 경우에는 편성 리스트 초기화(해당 팝업에서 OK버튼으로 변경한 것은 취소됨)
		m_ContentsUI.m_ExploreHeroCommanderIndex = m_ExploreHeroCommanderIndex;
		// The request is rebuilt from the restored index so it matches the commander in place
		// before the popup opened.
		m_ActionReqData = m_ContentsUI.RegenerateActionReqData(false);
		m_ContentsUI.SetContentsType(GLEnum.AllExplorePopupType.SelectHero);
	}

	private void OnOkBtnClick()
	{
		// The commander was already written into m_ContentsUI by UpdateUIState, so OK only
		// persists the start territory ID and master hero HiredID before returning.
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// config에 해당 시작점지역 아이디와 헤로 HiredID 저장
		DM.Inst.ConfigData.SaveAllExplorerCommander(m_ActionReqData.StartTerritory.TerritoryID, m_ActionReqData.MasterHero.HiredID);

		// 이전 화면으로 되돌아간다
		m_ContentsUI.SetContentsType(GLEnum.AllExplorePopupType.SelectHero);
	}

	private void OnMasterHeroClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// 총사령관 리스트 현재 위치를 찾아서 해당 포지션으로 이동			
		int currentIndex = 0;
		// Finds the row holding the current commander; if none matches, currentIndex stays 0 and
		// the list focuses on the top row.
		for (int i = 0; i < m_CommanderHeroDataList.Count; i++)
		{
			TerritoryHeroData heroData = m_CommanderHeroDataList[i];
			if (m_ExploreHeroHiredIDDict[heroData.HiredID] == m_ContentsUI.m_ExploreHeroCommanderIndex)
			{
				currentIndex = i;
				break;
			}
		}

		// Stored for FocusToCurrentItem; e.g. 6 rows of height 100 give 600.
		m_MaxPanelHeight = m_HeroItemBGBoxCollider.size.y * m_CommanderHeroDataList.Count;
		// Scrolling is deferred to a coroutine rather than done during the click.
		StartCoroutine(FocusToCurrentItem(m_HeroItemBGBoxCollider.size.y, currentIndex));
	}

	IEnumerator FocusToCurrentItem(float itemHeight, int itemIndex)
	{
		// Waits one frame before measuring the panel and resetting its scroll position.
		yield return null;

		// Resetting first makes the relative move below start from the top of the list rather than
		// from the current scroll position.
		m_ItemDraggablePanel.ResetPosition();

		Vector4 panelClipRange = m_ItemPanel.baseClipRegion;
		Vector3 panelBoundsSize = NGUIMath.CalculateAbsoluteWidgetBounds(m_ItemPanelObj.transform).size;

		// Offset of the row's top from the list top, e.g. row 5 at height 100 is 500.
		float itemPosition = itemHeight * itemIndex;

		// Shifting by half of (row height minus clip height) centres the row; with a 400 clip that
		// is -150, so 500 becomes 350.
		float centerOffset = (itemHeight - panelClipRange.w) / 2.0f;
		itemPosition += centerOffset;

		// Clamping keeps the move between the top and the last full page; with 1000 of content and
		// a 400 clip the limit is 600.
		itemPosition = Mathf.Clamp(itemPosition, 0.0f, panelBoundsSize.y - panelClipRange.w);

		// When all rows already fit inside the clip height, no move is made.
		if (panelClipRange.w < m_MaxPanelHeight)
		{
			m_ItemDraggablePanel.MoveRelative(new Vector3(0.0f, itemPosition, 0.0f));
		}
	}


	//=======================================================================================================
	// Sub Class. Popup을 하나의 파일로 작성하기 위해 class를 포함했음..
	private class CommanderHeroItemUI : PopupCommonItemUIBase, IRecyclerView
	{
		//-------------------------------------------------------------------------------------------------------
		// Fields (Public)
		public AllExplorePopupCommanderUI m_CommanderUI = null;
		/// <summary>
		/// Set by the parent in SetViewUIData and again in UpdateUIState, so every row shares the
		/// parent's current request object.
		/// </summary>
		public KingdomActionData.ReqData m_ActionReqData = null;
		public TerritoryHeroData m_HeroUnitData = null;
		public bool m_IsCommander = false;

		//-------------------------------------------------------------------------------------------------------
		// Fields (Private)
		private GameObject m_HeroProfileParentObj = null;
		private GameObject m_HeroProfileUIObj = null;

		private GameObject m_PropertiesUIObj = null;
		private GameObject m_AttackCountLabelObj = null;
		private GameObject m_ArmorCountLabelObj = null;
		private GameObject m_ArmUnitCountLabelObj = null;
		private GameObject m_ExpCountLabelObj = null;
		private GameObject m_ExpProgressObj = null;

		private GameObject m_CheckObj = null;			/// Commander 표기.
		private GameObject m_CheckFGSpriteObj = null;	/// Commander 표기
		
		private GameObject m_SelectBtnObj = null;
		private GameObject m_SelectBtnLabelObj = null;

		private UILabel m_AttackCountLabel = null;
		private UILabel m_ArmorCountLabel = null;
		private UILabel m_ArmUnitCountLabel = null;
		private UILabel m_ExpCountLabel = null;
		private UISlider m_ExpProgress = null;
		private UILabel m_SelectBtnLabel = null;

		//-------------------------------------------------------------------------------------------------------
		// Property (Etc)
		private PopupCommonMiniHeroProfileUI m_HeroProfileUI = null;	// 프로필 팝업 + 능력치 팝업

		//-------------------------------------------------------------------------------------------------------
		// Fields (Private - Etc)
		private const long	COUNT_MAX = 999999999;
		/// <summary>
		/// Limit passed when formatting the experience figures, smaller than COUNT_MAX used for the
		/// stats.
		/// </summary>
		private const long	COUNT_MAX_HP = 99999;

		//=======================================================================================================
		// MonoBehaviour Events
		protected override void Awake()
		{
			// Base setup runs first; InitScripts below relies on the widget references found in
			// FindGameObject.
			base.Awake();

			// Reads m_ActionReqData.StartTerritory and m_HeroUnitData.Level, so both must be
			// assigned before this Awake runs.
			InitScripts();

			SetUIData();
		}
			
		//=======================================================================================================
		// Functions (Event Inherit)
		public void UpdateItemUI<T>(T heroData)
		{
			// Called when the recycler rebinds this row to other data, so the commander flag is
			// recomputed from the parent's map and the shared index instead of being kept from the
			// earlier hero.
			m_HeroUnitData = heroData as TerritoryHeroData;

			// ProfileUI Data Update
			if (m_HeroProfileUI != null)
			{
				m_HeroProfileUI.UpdateUI(m_HeroUnitData);
			}

			// update Commander Info
			m_IsCommander = (m_CommanderUI.m_ExploreHeroHiredIDDict[m_HeroUnitData.HiredID] == m_CommanderUI.m_ContentsUI.m_ExploreHeroCommanderIndex);
			UpdateUIData();
		}

		/// <summary>
		/// Used when the data stays the same but the parent has already set m_IsCommander and
		/// m_ActionReqData.
		/// </summary>
		public void UpdateItemUIState()
		{			
			// ProfileUI Data Update
			if (m_HeroProfileUI != null)
			{
				m_HeroProfileUI.UpdateUI(m_HeroUnitData);
			}

			UpdateUIData();
		}

		//-------------------------------------------------------------------------------------------------------
		protected override void FindGameObject()
		{
			// Root
			base.FindGameObject();


			// Properties.. (m_BGSprite Hierarchy 외)
			m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
			// The mini profile UI is loaded under the ProfileUI holder on the left anchor; the
			// stat and button widgets come from the right anchor.
			m_HeroProfileUIObj = GL.Inst.LoadCommonMiniHeroProfileUI(m_HeroProfileParentObj);

			m_PropertiesUIObj = m_AnchorROffsetObj.transform.Find("PropertiesUI").gameObject;
			m_AttackCountLabelObj = m_PropertiesUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
			m_ArmorCountLabelObj = m_PropertiesUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
			m_ArmUnitCountLabelObj = m_PropertiesUIObj.transform.Find("ArmUnit/LabelOffset/CountLabel").gameObject;
			m_ExpCountLabelObj = m_PropertiesUIObj.transform.Find("Exp/LabelOffset/CountLabel").gameObject;
			m_ExpProgressObj = m_PropertiesUIObj.transform.Find("Exp/ProgressBar").gameObject;

			m_CheckObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Check").gameObject;
			m_CheckFGSpriteObj = m_CheckObj.transform.Find("FGSprite").gameObject;
			m_SelectBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Select").gameObject;
			m_SelectBtnLabelObj = m_SelectBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

			m_AttackCountLabel = m_AttackCountLabelObj.GetComponent<UILabel>();
			m_ArmorCountLabel = m_ArmorCountLabelObj.GetComponent<UILabel>();
			m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
			m_ExpCountLabel = m_ExpCountLabelObj.GetComponent<UILabel>();
			m_ExpProgress = m_ExpProgressObj.GetComponent<UISlider>();
			m_SelectBtnLabel = m_SelectBtnLabelObj.GetComponent<UILabel>();
		}

		private void InitScripts()
		{			
			// Unity defers Awake on a component added to an inactive object until it is activated,
			// so the profile component's fields below are filled before its own setup runs.
			m_HeroProfileUIObj.SetActive(false);			
			// The profile click shows the profile popup through the component's own
			// ShowProfilePopup.
			m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonMiniHeroProfileUI>();
			m_HeroProfileUI.m_TerritoryData =  m_ActionReqData.StartTerritory;
			m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
			m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
			m_HeroProfileUI.m_UserNickName = m_ActionReqData.StartTerritory.UserInfoData.NickName;
			m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;
			m_HeroProfileUIObj.SetActive(true);

			// ButtonUI
			GL.Inst.InstallButtonMsg(m_BGSpriteObj, this.gameObject, "OnBGClick");
			// Tapping the row background and tapping Select both route to OnBGClick, so they
			// behave identically.
			GL.Inst.InstallButtonMsg(m_SelectBtnObj, this.gameObject, "OnBGClick");
		}

		//-------------------------------------------------------------------------------------------------------
		private void SetUIData()
		{
			// [Text]
			m_SelectBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Select);

			// [Other]
			UpdateUIData();
		}

		private void UpdateUIData()
		{
			// Rows without bound data keep their previous widget contents.
			if (m_HeroUnitData != null)
			{										
				// [Text & Slider]
				m_AttackCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_HeroUnitData.GetCorpsAttackPoint());
				m_ArmorCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_HeroUnitData.GetCorpsArmorPoint());								
				m_ArmUnitCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_HeroUnitData.GetCorpsUnitCount());

				long expPoint = m_HeroUnitData.ExpPoint;
				long expPointMax = m_HeroUnitData.ExpPointMax;
				m_ExpCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_HP, expPoint),
					StringUtil.GetCountString(COUNT_MAX_HP, expPointMax));
				// Both operands are widened to double so the ratio is not integer division; e.g.
				// 250 of 1000 fills the bar to 0.25.
				m_ExpProgress.value = (float)((double)expPoint / (double)expPointMax);
				
				m_CheckObj.SetActive(true);
				// The check frame is always shown for a bound row; only its foreground sprite
				// marks the commander.
				m_CheckFGSpriteObj.SetActive(m_IsCommander);
			}
		}

		//-------------------------------------------------------------------------------------------------------
		private void OnBGClick()
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

			// Selection is delegated to the parent, which updates the shared commander index and
			// refreshes this and every other visible row.
			m_CommanderUI.UpdateUIState(m_HeroUnitData.HiredID);
		}		
	}
}
