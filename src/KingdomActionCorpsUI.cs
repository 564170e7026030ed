/*
 * Shows the heroes of the start territory that can join a kingdom action, as a recycled scrolling
 * list, next to a summary of the commander portrait and the corps totals. Awake caches child
 * objects by fixed paths, binds the buttons, stretches widgets to the UI camera width, then fills
 * the list and labels, in that order. m_ActionReqData is handed to every item UI, so item clicks
 * and outside calls only need to refresh item states and totals. The sort button opens a select
 * box whose callback saves the order and rebuilds the list from scratch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//===============================================
[AddComponentMenu("Project/Popup/KingdomActionPopup/KingdomActionCorpsUI")]
public class KingdomActionCorpsUI : RecyclerView
{
	/// <summary>
	/// Cap passed to StringUtil.GetCountString for every count label that SetUIData fills.
	/// </summary>
	private const long		COUNT_MAX = 999999999L;
	private const float		CAL_TIME = 1.0f;

	/// <summary>
	/// These three public references are read during Awake (panel depth, the action data and the
	/// totals), so they must be assigned before the component wakes.
	/// </summary>
	public KingdomActionPopupContentsUI m_ContentsUI = null;
	public UIPanel			m_PopupPanel = null;
	public KingdomActionData.ReqData m_ActionReqData = null;
    
    private GameObject		m_ItemPanelObj = null;
    private GameObject		m_HeroItemSrcObj = null;
    private GameObject      m_HeroItemBGSpriteObj = null;
    private GameObject      m_TipBGSpriteObj = null;
    private GameObject      m_TipLabelObj = null;
    private GameObject		m_InfoUIObj = null;
	private GameObject		m_InfoBGSpriteObj = null;
	private GameObject		m_InfoMasterProfileSpriteObj = null;
	private GameObject		m_InfoMasterProfileLabelObj = null;
	private GameObject		m_PropertiesBGSpriteObj = null;
	private GameObject		m_PropertiesUIObj = null;
	private GameObject		m_AttackCountLabelObj = null;
    private GameObject      m_ArmorCountLabelObj = null;
    private GameObject      m_ConvoyCountLabelObj = null;
    private GameObject      m_FoodCountLabelObj = null;
    private GameObject      m_ArmUnitCountLabelObj = null;
    private GameObject		m_MovingCountLabelObj = null;
	private GameObject		m_ButtonUIObj = null;
    private GameObject		m_OKBtnObj = null;
    private GameObject		m_OKBtnLabelObj = null;
	private GameObject      m_SortBtnObj = null;
	private GameObject      m_SortBtnLabelObj = null;
    private GameObject		m_ScrollBarUIObj = null;

    private UIPanel			m_ItemPanel = null;
    private UIScrollView	m_ItemDraggablePanel = null;
    private BoxCollider     m_HeroItemBGBoxCollider = null;
    private UILabel         m_TipLabel = null;
    private UISprite        m_TipBGSprite = null;
    private UISprite		m_InfoBGSprite = null;
	private UISprite		m_InfoMasterProfileSprite = null;
	private UIAtlas			m_HeroProfileAtlas = null;        
	private UILabel			m_InfoMasterProfileLabel = null;
	private UISprite		m_PropertiesBGSprite = null;
	private UILabel			m_AttackCountLabel = null;
    private UILabel         m_ArmorCountLabel = null;
    private UILabel         m_ConvoyCountLabel = null;
    private UILabel         m_FoodCountLabel = null;
    private UILabel         m_ArmUnitCountLabel = null;
    private UILabel			m_MovingCountLabel = null;        
	private UILabel			m_OKBtnLabel = null;
	private UILabel         m_SortBtnLabel = null;        
    
    /// <summary>
    /// Current list data; replaced on each SetHeroListItem call and patched entry by entry in
    /// RefreshHeroListDataUI.
    /// </summary>
    private List<TerritoryHeroData> m_HeroList = null;
    /// <summary>
    /// Chooses between building the recycler (false) and only updating its data (true);
    /// ClearListItem sets it back to false.
    /// </summary>
    private bool			m_IsHeroListLoad = false;
    /// <summary>
    /// Total list height, computed in OnMasterHeroClick and compared with the visible height in
    /// FocusToCurrentItem.
    /// </summary>
    private float			m_MaxPanelHeight = 0.0f;
	
	//===============================================
	void Awake()
    {
		m_HeroList = null;
        m_IsHeroListLoad = false;

        // FindGameObjects must come first because every later step uses its cached references.
        // DoStretch must precede SetHeroListItem, because SetViewUIData copies the stretched clip
        // width into each item.
        FindGameObjects();
        InitScripts();
        DoStretch();

        SetHeroListItem();        
		SetInitUIData();
        SetUIData();
    }
    //===============================================
    public void OnHeroItemClick(TerritoryHeroData heroData)
	{
		// The clicked hero is not used; every visible item re-reads its state from the shared
		// action data, then the totals are redrawn.
		UpdateHeroListItem();
    }
    //===============================================
    public void UpdateUIState(long heroHiredID)
    {
        UpdateHeroListItem();
    }
    //===============================================
    public void UpdateUI()
    {
		UpdateHeroListItem();
    }
    //===============================================
    public void RefreshHeroListDataUI()
	{
		// Totals are redrawn first, then the recycler is updated with a freshly fetched list,
		// since the load flag is already set.
		SetUIData();
		SetHeroListItem();
		
		// Entries are matched by HiredID; heroes missing from the dictionary keep their current
		// data object.
		Dictionary<long, TerritoryHeroData> heroDataDict = m_ActionReqData.StartTerritory.GetTerritoryHeroDataDict(false);
		TerritoryHeroData territoryHeroData = null;
		
		for(int i = 0, count = m_HeroList.Count; i < count; ++i)
		{
			if(heroDataDict.TryGetValue(m_HeroList[i].HiredID, out territoryHeroData) == true)
			{
				m_HeroList[i] = territoryHeroData;
			}
		}
		
		// Only the item UIs currently in view receive the new data object; others pick it up when
		// the recycler binds them.
		foreach(KingdomActionHeroItemUI itemUI in this.ViewItemUIDataList)
		{
			if(heroDataDict.TryGetValue(itemUI.m_HeroUnitData.HiredID, out territoryHeroData) == true)
			{
				itemUI.UpdateItemUI<TerritoryHeroData>(territoryHeroData);
			}
		}
	}
	//===============================================
	private void FindGameObjects()
	{
		// The paths are fixed, so a renamed or missing child makes Find return null and the
		// following .gameObject throws.
		m_ItemPanelObj			= this.transform.Find("HeroItemPanel").gameObject;
		m_HeroItemSrcObj		= m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
		m_HeroItemBGSpriteObj	= (GameObject)m_HeroItemSrcObj.transform.Find("BGSprite").gameObject;

		m_TipBGSpriteObj		= (GameObject)this.transform.transform.Find("TipUI/BGSprite").gameObject;
		m_TipLabelObj			= (GameObject)this.transform.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;

		m_InfoUIObj					= this.transform.Find("InfoUI").gameObject;
		m_InfoBGSpriteObj			= (GameObject)m_InfoUIObj.transform.Find("BGSprite").gameObject;		
		m_InfoMasterProfileSpriteObj= (GameObject)m_InfoUIObj.transform.Find("MasterUI/ProfileSprite").gameObject;		
		m_InfoMasterProfileLabelObj	= (GameObject)m_InfoUIObj.transform.Find("MasterUI/CommanderLabel").gameObject;		
		m_PropertiesBGSpriteObj		= (GameObject)m_InfoUIObj.transform.Find("PropertiesBGSprite").gameObject;
		m_PropertiesUIObj			= (GameObject)m_InfoUIObj.transform.Find("PropertiesUI").gameObject;
		m_AttackCountLabelObj		= (GameObject)m_PropertiesUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
        m_ArmorCountLabelObj        = (GameObject)m_PropertiesUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
        m_ConvoyCountLabelObj       = (GameObject)m_PropertiesUIObj.transform.Find("Convoy/LabelOffset/CountLabel").gameObject;
        m_FoodCountLabelObj         = (GameObject)m_PropertiesUIObj.transform.Find("Food/LabelOffset/CountLabel").gameObject;
        m_ArmUnitCountLabelObj      = (GameObject)m_PropertiesUIObj.transform.Find("ArmUnit/LabelOffset/CountLabel").gameObject;
        m_MovingCountLabelObj		= (GameObject)m_PropertiesUIObj.transform.Find("Moving/LabelOffset/CountLabel").gameObject;

		m_ButtonUIObj		= this.transform.Find("ButtonUI").gameObject;
		m_OKBtnObj			= (GameObject)m_ButtonUIObj.transform.Find("OkBtn").gameObject;
		m_OKBtnLabelObj		= (GameObject)m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_SortBtnObj		= (GameObject)m_ButtonUIObj.transform.Find("SortButton").gameObject;
		m_SortBtnLabelObj	= (GameObject)m_SortBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ScrollBarUIObj	= this.transform.Find("ScrollBarUI").gameObject;

		m_ItemPanel			= m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel= m_ItemPanelObj.GetComponent<UIScrollView>();
		m_HeroItemBGBoxCollider	= m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();

		m_TipBGSprite		= m_TipBGSpriteObj.GetComponent<UISprite>();
		m_TipLabel			= m_TipLabelObj.GetComponent<UILabel>();		
		m_InfoBGSprite		= m_InfoBGSpriteObj.GetComponent<UISprite>();
		m_InfoMasterProfileSprite	= m_InfoMasterProfileSpriteObj.GetComponent<UISprite>();
		m_InfoMasterProfileLabel	= m_InfoMasterProfileLabelObj.GetComponent<UILabel>();
		m_PropertiesBGSprite		= m_PropertiesBGSpriteObj.GetComponent<UISprite>();
		m_AttackCountLabel			= m_AttackCountLabelObj.GetComponent<UILabel>();
        m_ArmorCountLabel           = m_ArmorCountLabelObj.GetComponent<UILabel>();
        m_ConvoyCountLabel          = m_ConvoyCountLabelObj.GetComponent<UILabel>();
        m_FoodCountLabel            = m_FoodCountLabelObj.GetComponent<UILabel>();
        m_ArmUnitCountLabel         = m_ArmUnitCountLabelObj.GetComponent<UILabel>();		
        m_MovingCountLabel			= m_MovingCountLabelObj.GetComponent<UILabel>();		
		m_OKBtnLabel				= m_OKBtnLabelObj.GetComponent<UILabel>();
		m_SortBtnLabel				= m_SortBtnLabelObj.GetComponent<UILabel>();		
        
        // Keeps the list panel one depth above the popup panel so its items draw over the popup.
        m_ItemPanel.depth = m_PopupPanel.depth + 1;
        // The source item is only a template for the recycler to clone, so it is hidden.
        m_HeroItemSrcObj.SetActive(false);
	}
    // 스크립트 셋팅 -------------------------------
    private void InitScripts()
    {
        // The handlers are named as strings, so renaming OnOkBtnClick, OnSortBtnClick or
        // OnMasterHeroClick also requires changing these strings.
        GL.Inst.InstallButtonMsg(m_OKBtnObj, this.gameObject, "OnOkBtnClick");
        GL.Inst.InstallButtonMsg(m_SortBtnObj, this.gameObject, "OnSortBtnClick");
		GL.Inst.InstallButtonMsg(m_InfoMasterProfileSpriteObj, this.gameObject, "OnMasterHeroClick");
    }
    // 화면 늘리기 ---------------------------------
    private void DoStretch()
    {
        float		uiCameraWidth = GL.Inst.UICameraScreenSize.x;

		Vector4		panelClipRange = m_ItemPanel.baseClipRegion;

		// The NGUI clip region is (center x, center y, width, height). With a camera width of
		// 1280, the width becomes 1190 and the center becomes 595, so the left edge stays at the
		// panel origin.
		panelClipRange.z = uiCameraWidth - 90;
		panelClipRange.x = panelClipRange.z / 2.0f;

		m_ItemPanel.baseClipRegion = panelClipRange;
		
		Vector3		buttonPos = m_ButtonUIObj.transform.localPosition;
		
        // The button group sits 15 units in from the right edge and the scroll bar 60 units in.
        buttonPos.x = uiCameraWidth - 15.0f;        
		m_ButtonUIObj.transform.localPosition = buttonPos;

		buttonPos = m_ScrollBarUIObj.transform.localPosition;
		
		buttonPos.x = uiCameraWidth - 60.0f;		
		m_ScrollBarUIObj.transform.localPosition = buttonPos;

        // Fixed margins; at 1280 the info background becomes 1250, the properties background 895,
        // the tip background 910 and the tip label 645.
        GL.Inst.StretchUIWidget((UIWidget)m_InfoBGSprite, uiCameraWidth - 30.0f);
        GL.Inst.StretchUIWidget((UIWidget)m_PropertiesBGSprite, uiCameraWidth - 385.0f);
        GL.Inst.StretchUIWidget((UIWidget)m_TipBGSprite, uiCameraWidth - 370.0f);
        GL.Inst.StretchUIWidget((UIWidget)m_TipLabel, uiCameraWidth - 635.0f);        
	}
	//===============================================
    private void SetHeroListItem()
    {
		m_HeroList = m_ActionReqData.StartTerritory.GetActionHeroDataList(true);

        // The first call builds the recycler from the visible height (clip w) and the row height
        // (the template collider's y size); later calls only swap the data list.
        if(m_IsHeroListLoad == false)
        {
            m_IsHeroListLoad = true;

			SetRecyclerView<TerritoryHeroData, KingdomActionHeroItemUI>(m_ItemPanelObj, m_HeroItemSrcObj
                                                                      , m_ItemPanel.baseClipRegion.w, m_HeroItemBGBoxCollider.size.y, m_HeroList);
        }
        else
        {
			UpdateRecyclerView<TerritoryHeroData, KingdomActionHeroItemUI>(m_HeroList, false);
        }
    }
    //===============================================
    private void UpdateHeroListItem()
    {
		// Only the items in view are refreshed; the totals follow because registration changes
		// them.
		foreach(KingdomActionHeroItemUI itemUI in this.ViewItemUIDataList)
        {
            itemUI.UpdateItemUIState();
        }

        SetUIData();
    }
    //===============================================
    protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		// The recycler here is only built with TerritoryHeroData and KingdomActionHeroItemUI, so
		// these as-casts match.
		KingdomActionHeroItemUI itemUI = itemUIObj as KingdomActionHeroItemUI;
		TerritoryHeroData heroData = itemDataObj as TerritoryHeroData;
		
		// Each item is given the stretched clip width together with back references to this view
		// and the shared action data.
		itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
		itemUI.m_ActionCorpsUI = this;
		itemUI.m_ActionReqData = m_ActionReqData;
		itemUI.m_HeroUnitData = heroData;
    }
    //===============================================
    protected override void ShowEmptyMessageUI(bool isEmpty)
    {
		// An empty list hides the scroll bar and shows the no-movable-hero message in the contents
		// UI.
		m_ScrollBarUIObj.SetActive(!isEmpty);
		m_ContentsUI.ShowMessage(isEmpty, GLEnum.MessageStringType.NoInfoMovableHeroMessage);
    }
    //===============================================
    void ClearListItem()
    {
        // Clearing the flag makes the next SetHeroListItem rebuild the recycler with
        // SetRecyclerView instead of updating it.
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        m_IsHeroListLoad = false;
    }
    //===============================================
	private void SetInitUIData()
	{
        m_OKBtnLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_SortBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SortHero);
		m_InfoMasterProfileLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Commander);
		m_TipLabel.text			= GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.KingdomActionPopup, 0);
	}
	//===============================================
	private void SetUIData()
	{
		// The portrait is hidden by default and shown only when a commander exists. If the loaded
		// atlas lacks the profile sprite, the sprite name falls back to "TransParent".
		m_InfoMasterProfileSpriteObj.SetActive(false);

		if(m_ActionReqData.MasterHero != null)
		{
			m_InfoMasterProfileSpriteObj.SetActive(true);

			string	profileName = m_ActionReqData.MasterHero.ProfileSpriteName;

			m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileName);			
			m_InfoMasterProfileSprite.atlas = m_HeroProfileAtlas;
			profileName = GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, profileName) ? profileName : "TransParent";
			m_InfoMasterProfileSprite.spriteName = profileName;
		}		
        
        long    attackPoint = 0L;
        long    armorPoint = 0L;
        long    convoyPoint = 0L;
        long    unitCount = 0L;

        // The four corps totals come back through out parameters; food and moving points are read
        // separately. Every value is formatted against COUNT_MAX.
        m_ActionReqData.GetCorpsData(out attackPoint, out armorPoint, out convoyPoint, out unitCount);

        m_AttackCountLabel.text = StringUtil.GetCountString(COUNT_MAX, attackPoint);
        m_ArmorCountLabel.text  = StringUtil.GetCountString(COUNT_MAX, armorPoint);
        m_ConvoyCountLabel.text = StringUtil.GetCountString(COUNT_MAX, convoyPoint);
        m_ArmUnitCountLabel.text = StringUtil.GetCountString(COUNT_MAX, unitCount);        
        m_FoodCountLabel.text   = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.ActionReqFood);
        m_MovingCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsMovingPoint());
    }
    //===============================================
    private void OnMasterHeroClick()
	{
		// With no commander there is nothing to focus on.
		if(m_ActionReqData.MasterHero == null)
		{
			return;
		}

		// If the commander is not found in the list, the index stays 0 and the view scrolls to the
		// top.
		int		heroIndex = 0;

		for(int i = 0; i < m_HeroList.Count; ++i)
		{
			TerritoryHeroData heroData = m_HeroList[i];

			if(m_ActionReqData.MasterHero.HiredID == heroData.HiredID)
			{
				heroIndex = i;
				break;
			}
		}

		// Max Panel Height 꺼내기		
		m_MaxPanelHeight = m_HeroItemBGBoxCollider.size.y * m_HeroList.Count;
		
		StartCoroutine(FocusToCurrentItem(m_HeroItemBGBoxCollider.size.y, heroIndex));
	}
	//===============================================
	private IEnumerator FocusToCurrentItem(float itemHeight, int itemIndex)
	{
		// Waits one frame so the bounds are measured after this frame's updates.
		yield return null;

		
		// Resets to the start first, so the following relative move is measured from the top of
		// the list.
		m_ItemDraggablePanel.ResetPosition();


		Vector4		panelClipRange = m_ItemPanel.baseClipRegion;

		// Item Panel Height 꺼내기
		Vector3		panelBoundsSize = NGUIMath.CalculateAbsoluteWidgetBounds(m_ItemPanelObj.transform).size;


		// Example: row 100, index 5, visible height 400 gives 500 + (100 - 400) / 2 = 350, which
		// centers the row. With bounds of 1200, the clamp range is 0 to 800, so 350 stays. Index 0
		// gives -150, which is clamped to 0.
		float	itemPosition = itemHeight * itemIndex;

		// 화면의 Offset 계산
		float	centerOffset = (itemHeight - panelClipRange.w) / 2.0f;

		// 센터로 Offset주기
		itemPosition += centerOffset;

		// 최소치, 최대치 짜르기
		itemPosition = Mathf.Clamp(itemPosition, 0.0f, panelBoundsSize.y - panelClipRange.w);

		// Scrolls only when the rows are taller than the visible area.
		if(panelClipRange.w < m_MaxPanelHeight)
		{
			m_ItemDraggablePanel.MoveRelative(new Vector3(0.0f, itemPosition, 0.0f));
		}
	}
    //===============================================
    private void OnOkBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // With no heroes registered, an alert is shown and the page does not change; otherwise the
        // contents switch to the resource page.
        if(m_ActionReqData.HeroCount <= 0)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionNoHeroTitle, GLEnum.MessageStringType.CantActionNoHeroMessage);
			
			return;
		}

        m_ContentsUI.SetContentsType(GLEnum.KingdomActionPopupType.Resource);
    }

	private void OnSelectAllHero()
	{		
		if(m_ActionReqData.MasterHero == null)
		{
			return;
		}

		// Scouting rejects selecting several heroes with an alert.
		if(m_ActionReqData.ActionType == GLEnum.KingdomActionType.Scouting)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionMultipleHeroTitle, GLEnum.MessageStringType.CantActionMultipleHeroMessage);
			
			return;
		}
		
		// The list is treated as fully registered when HeroCount equals the list size minus one.
		// For example, 6 heroes and a HeroCount of 5 take the first branch, which calls
		// RegisterCorpsHero on heroes already in the corps. Otherwise it is called on heroes not
		// yet in the corps. Lord heroes and the commander are skipped in both branches.
		bool	isAllHeroRegistered = (m_ActionReqData.HeroCount == (m_HeroList.Count - 1));

		for(int i = 0, count = m_HeroList.Count; i < count; ++i)
		{
			TerritoryHeroData		heroData = m_HeroList[i];			

			if(isAllHeroRegistered == true)
			{
				if(m_ActionReqData.StartTerritory.IsLordHero(heroData) == false &&
					m_ActionReqData.IsCorpsHero(heroData) == true &&
					m_ActionReqData.MasterHero.HiredID != heroData.HiredID)
				{
					m_ActionReqData.RegisterCorpsHero(heroData);
				}
			}
			else
			{
				if(m_ActionReqData.StartTerritory.IsLordHero(heroData) == false &&
					m_ActionReqData.IsCorpsHero(heroData) == false &&
					m_ActionReqData.MasterHero.HiredID != heroData.HiredID)
				{
					m_ActionReqData.RegisterCorpsHero(heroData);
				}
			}			
		}
		
		// 영웅등록 UI 셋팅
		UpdateHeroListItem();
	}
    //===============================================    
	private void OnSortBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		List<SelectBoxPopup.CheckBoxItem> checkBoxItemList = new List<SelectBoxPopup.CheckBoxItem>();

		SelectBoxPopup.CheckBoxItem item1 = new SelectBoxPopup.CheckBoxItem("Icon_HeroRank", GLEnum.ButtonStringType.SortHeroRank);
		SelectBoxPopup.CheckBoxItem item2 = new SelectBoxPopup.CheckBoxItem("Icon_HeroLv", GLEnum.ButtonStringType.SortHeroLevel);
		SelectBoxPopup.CheckBoxItem item3 = new SelectBoxPopup.CheckBoxItem("Icon_UnitType", GLEnum.ButtonStringType.SortHeroType);
		SelectBoxPopup.CheckBoxItem item4 = new SelectBoxPopup.CheckBoxItem("Icon_HeroAction", GLEnum.ButtonStringType.SortHeroAction);		

		// The saved order decides which option starts checked; None falls through to hero rank.
		switch((GLEnum.SortOrderTerritoryHero)DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.TerritoryHero))
		{
		case GLEnum.SortOrderTerritoryHero.None:
		case GLEnum.SortOrderTerritoryHero.HeroRank: item1.IsCheck = true; break;
		case GLEnum.SortOrderTerritoryHero.HeroLevel: item2.IsCheck = true; break;
		case GLEnum.SortOrderTerritoryHero.HeroType: item3.IsCheck = true; break;
		case GLEnum.SortOrderTerritoryHero.HeroActionSeq: item4.IsCheck = true; break;			
		}
    
		checkBoxItemList.Add(item1);
		checkBoxItemList.Add(item2);
		checkBoxItemList.Add(item3);
		checkBoxItemList.Add(item4);
    
		// The popup is shown first and then given its tip, options and callback.
		SelectBoxPopup popup = GL.Inst.PopupMgr.ShowPopup<SelectBoxPopup>();
    
		popup.m_TipString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SortHeroActionTipMessage);
		popup.m_CheckBoxItemList = checkBoxItemList;
		popup.m_SelectBoxCallback = this.SelectBoxPopupCallback;
	}
	//===============================================
	private void SelectBoxPopupCallback(List<int> selectList)
	{		
		// A null list leaves everything as is. A non-empty list saves its first index as the new
		// order. An empty list keeps the order but still rebuilds.
		if(selectList != null)
		{
			if(selectList.Count > 0)
			{
				DM.Inst.ConfigData.SetSortOrder(GLEnum.SortOrderType.TerritoryHero, selectList[0]);
			}

			// The list is cleared and rebuilt through SetRecyclerView so it is refetched in the
			// newly saved order.
			ClearListItem();
			SetHeroListItem();
		}
	}	    
	//===============================================
}
