using System;
using System.Collections.Generic;
using UnityEngine;


/*
	길드 건물 관리 컨텐츠 팝업 ContentsUI
*/

public class GuildBuildingMngPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// This is the display cap passed to StringUtil.GetCountString for the crane counts.
	/// </summary>
	const long COUNT_INFO_MAX	= 999L;
	
	//실제 팝업 객체
	public	GuildBuildingMngPopup		m_GuildBuildingMngPopup;
	public	UIPanel						m_GuildBuildingMngPopupPanel;
	
	//DataManager 참조용 객체들
	public	GuildData.GuildCodeData		m_GuildCodeData;
	public	GuildData.MyGuildData		m_MyGuildData;

	// 게임오브젝트 관련 변수들
	GameObject m_BuildingTabObj			= null;
	GameObject m_ShrineTabObj			= null;
	
	GameObject m_ScrollBarUIObj			= null;

	GameObject m_ItemPanelObj			= null;
	GameObject m_MessageUIObj			= null;
	GameObject m_MessageUIBGSpriteObj	= null;

	GameObject m_BuildingStateUIObj		= null;
	GameObject m_BuildingStateBGSpriteObj	= null;
	GameObject m_BuildingItemUISrcObj	 = null;
	GameObject m_BuildingItemBGSpriteObj = null;
	
	GameObject m_ShrineItemUISrcObj		 = null;
	GameObject m_ShrineItemBGSpriteObj	 = null;

	GameObject m_ShrineItemUIObj	= null;
	GameObject m_BuildingDescUIObj	= null;

	GameObject m_GuildCraneObj			= null;
	GameObject m_GuildCraneIconSpriteObj = null;
	GameObject m_GuildCraneLabelObj		 = null;


	//UI 컨트롤에 필요한 변수들
	private UIPanel					m_ItemPanel;
	private UIScrollView			m_ItemDraggablePanel;
	
	BoxCollider 					m_MessageBGBoxCollider;
	BoxCollider 					m_BuildingStateBGBoxCollider;
	BoxCollider 					m_BuildingItemBGBoxCollider;
	BoxCollider 					m_ShrineItemBGBoxCollider;

	UILabel							m_GuildCraneLabel;
	
	// ctrl
	bool							m_IsGetBuilingList;

	//List
	List<GuildBuildingItemUI>		m_BuildingItemUIList;
	
	//===============================
	// CtorS
	void Start()
	{
		m_BuildingItemUIList = new List<GuildBuildingItemUI>();
		// Every list request waits until the building list has arrived from the server, and this
		// flag records that.
		m_IsGetBuilingList = false;

		FindGameObjects();		
		// DoStretch reads m_ItemPanel, so FindGameObjects has to run first.
		DoStretch();
	}

	//===============================
	// Property
	public GLEnum.GuildBuildingMngType ActiveTab
	{
		set
		{
			// Every tab set rebuilds the crane label and the list, even when the tab is unchanged.
			SetCraneUIData();
			
			// 팝업이 불러져 왔을 때만 update (활성된 Tab 을 클릭했을 때를 반영)
			SetItemList();
		}
		
		get{ return m_GuildBuildingMngPopup.ActiveTab; }
	}
	
	//===============================
	// Method

	public void UpdateItemUIStates()
	{
		// 길드건물 기본 데이터 정보를 갖고 있지 않다면
		if (m_IsGetBuilingList == false)
		{
			// Events that fire before the server list arrives are ignored. The first SetItemList
			// call fetches the list.
			return;
		}

		SetCraneUIData();
		
		// MyGuildBuilding 이 업데이트 되었으므로 현재 Tab 에 맞는 리스트 갱신 
		switch (ActiveTab)
		{
		case GLEnum.GuildBuildingMngType.State	: 
			SetItemList();
			break;

		case GLEnum.GuildBuildingMngType.Passive: 
		case GLEnum.GuildBuildingMngType.Active	:
			// The passive and active tabs refresh their existing item UIs in place instead of
			// recreating them, so the scroll position is kept.
			foreach (GuildBuildingItemUI bItem in m_BuildingItemUIList)
			{
				bItem.UpdateUI();
			}
			break;

		case GLEnum.GuildBuildingMngType.Shrine	: 
			SetItemList();
			break;

		default: break;
		}
	}

	public void RefreshItemListUI()
	{
		// 길드건물 기본 데이터 정보를 갖고 있지 않다면
		if (m_IsGetBuilingList == false)
		{
			return;
		}
		
		SetCraneUIData();
		SetItemList();
	}
	
	void FindGameObjects()
	{
		m_BuildingTabObj 				= base.transform.Find("Anchor_TL/Offset/BuildingTab").gameObject;
		m_ShrineTabObj					= base.transform.Find("Anchor_TL/Offset/ShrineTab").gameObject;
		
		m_ScrollBarUIObj 				= base.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;

		m_ItemPanelObj 					= m_BuildingTabObj.transform.Find("ItemPanel").gameObject;
		m_MessageUIObj					= m_ItemPanelObj.transform.Find("MessageUI").gameObject;
		m_MessageUIBGSpriteObj 			= m_MessageUIObj.transform.Find("BGSprite").gameObject;

		m_BuildingStateUIObj			= m_ItemPanelObj.transform.Find("BuildingStateUI").gameObject;
		m_BuildingStateBGSpriteObj		= m_BuildingStateUIObj.transform.Find("BGSprite").gameObject;

		m_BuildingItemUISrcObj	  		= m_ItemPanelObj.transform.Find("BuildingItemUI").gameObject;
		m_BuildingItemBGSpriteObj      	= m_BuildingItemUISrcObj.transform.Find("BGSprite").gameObject;
		
		m_ShrineItemUISrcObj			= m_ItemPanelObj.transform.Find("ShrineItemUI").gameObject;
		m_ShrineItemBGSpriteObj			= m_ShrineItemUISrcObj.transform.Find("BGSprite").gameObject;

		m_ShrineItemUIObj 				= m_ShrineTabObj.transform.Find("ShrineItemUI").gameObject;
		m_BuildingDescUIObj				= m_ShrineTabObj.transform.Find("BuildingDescUI").gameObject;
	 
		m_ItemPanel						= m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel 			= m_ItemPanelObj.GetComponent<UIScrollView>();
		
		// The item panel is drawn one depth above the popup panel so the list renders on top of
		// it.
		m_ItemPanel.depth = m_GuildBuildingMngPopupPanel.depth + 1;

		m_GuildCraneObj					= base.transform.Find("Anchor_TR/Offset/CraneUI").gameObject;
		m_GuildCraneIconSpriteObj		= m_GuildCraneObj.transform.Find("IconSprite").gameObject;
		m_GuildCraneLabelObj			= m_GuildCraneObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		

		m_MessageBGBoxCollider			= m_MessageUIBGSpriteObj.GetComponent<BoxCollider>();
		m_BuildingStateBGBoxCollider	= m_BuildingStateBGSpriteObj.GetComponent<BoxCollider>();
		m_BuildingItemBGBoxCollider		= m_BuildingItemBGSpriteObj.GetComponent<BoxCollider>();
		m_ShrineItemBGBoxCollider		= m_ShrineItemBGSpriteObj.GetComponent<BoxCollider>();

		m_GuildCraneLabel				= m_GuildCraneLabelObj.GetComponent<UILabel>();

		// visible off
		m_BuildingTabObj.SetActive(false);
		m_ShrineTabObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
		m_BuildingStateUIObj.SetActive(false);
		m_BuildingItemUISrcObj.SetActive(false);
		m_ShrineItemUISrcObj.SetActive(false);
		m_ScrollBarUIObj.SetActive(false);
	}
		
	
	void DoStretch()
	{
		float popupWidth = GL.Inst.UICameraScreenSize.x;
		
		Vector4 newRegion = m_ItemPanel.baseClipRegion;
		// The clip width is the screen width minus 90, and the clip is centred at half that width.
		// For example, a width of 1280 gives z = 1190 and x = 595.
		newRegion.z = popupWidth - 90f;
		newRegion.x = newRegion.z / 2;
		m_ItemPanel.baseClipRegion = newRegion;
	}	
	
	void SetItemList()
	{		
		// 길드건물 기본 데이터 정보를 갖고 있지 않다면
		if (m_IsGetBuilingList == false)
		{
			// Without the server list, this call only sends the request. GuildBuildingListCallBack
			// calls SetItemList again when the list arrives.
			CheckGuildBuildingList();
			return;
		}

		// clear list
		ClearListItem();
		
		// type 에 따라 리스트 생성
		switch (ActiveTab)
		{
		case GLEnum.GuildBuildingMngType.State	: 
			SetStateList();
			break;
			
		case GLEnum.GuildBuildingMngType.Passive: 
			SetPassiveList();
			break;
			
		case GLEnum.GuildBuildingMngType.Active	:
			SetActiveList();
			break;
			
		case GLEnum.GuildBuildingMngType.Shrine	: 
			SetShrineList();
			break;
			
		default: break;
		}
	}
	
	void ClearListItem()
	{
		// 이전에 생성된 UI 가 있다면 삭제
		GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
		
		// Update index clear
		m_BuildingItemUIList.Clear();
		
		m_ScrollBarUIObj.SetActive(false);
		m_ItemPanelObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
	}
	
	void SetStateList()
	{
		float baseHeight = 0f;
		bool nothingContructing = true;
		
		// Draggable-Panel Parent Active
		m_BuildingTabObj.SetActive(true);
		m_ShrineTabObj.SetActive(false);

		// 상태 UI - SheetHeader
		GameObject newObj = null;
		// Row heights are the scaled collider heights. The first row starts below the status
		// header.
		float nextYPosition = (m_BuildingStateBGBoxCollider.transform.localScale.y * m_BuildingStateBGBoxCollider.size.y);
		newObj = UnityEngine.Object.Instantiate(m_BuildingStateUIObj) as GameObject;
		newObj.transform.parent = m_BuildingStateUIObj.transform.parent;
		newObj.SetActive(false);			// visible off, 생성 후 작업이 끝나면 visible on

		Vector3 newPosition = m_BuildingStateUIObj.transform.localPosition;
		newPosition.y = 0;
		newObj.transform.localPosition = newPosition;

		// Script 추가
		GuildBuildingStateUI newHeaderUI = newObj.AddComponent<GuildBuildingStateUI>();
		newHeaderUI.m_MyGuildData       = m_MyGuildData;
		newHeaderUI.m_StretchXWidth     = m_ItemPanel.baseClipRegion.z;
		
		// 생성 후 작업이 끝나면 visible on
		newObj.SetActive(true);
		
		//Offset
		baseHeight = nextYPosition;
		
		//고유 건물 표시
		GuildData.BuildingLevelData shrineData = m_MyGuildData.GetGuildShrineData();
		if(shrineData != null)
		{
			GuildBuildingData guildBd = m_GuildCodeData.GetGuildBuildingData(shrineData.BuildingType);
			float shBGHeight = (m_ShrineItemBGBoxCollider.transform.localScale.y * m_ShrineItemBGBoxCollider.size.y);
			
			Vector3 shrinePosition = m_ShrineItemUISrcObj.transform.localPosition;
			shrinePosition.y = 0;
			// The shrine row is placed directly below the header.
			shrinePosition.y -= baseHeight;
			
			SetShrineItemUI(guildBd, shrinePosition);		
			
			baseHeight += shBGHeight;
			nothingContructing = false;
		}

		
		// 건설 진행중인 건물
		List<GuildBuildingData> constructingBDList = m_GuildCodeData.GetConstructingGuildBuildingDataList();
		if(constructingBDList != null)
		{

			float bBGHeight = (m_BuildingItemBGBoxCollider.transform.localScale.y * m_BuildingItemBGBoxCollider.size.y);
			
			
			
			int cnt = 0;
			foreach ( GuildBuildingData bData in constructingBDList)
			{
				// Position
				Vector3 newPos = m_BuildingItemUISrcObj.transform.localPosition;
				// Each constructing row stacks below the header and the shrine. With a row height
				// of 100 and a base of 150, row 2 sits at y = -350.
				newPos.y = (-(bBGHeight * cnt) - baseHeight);

				// Create ScrollItem
				SetBuildingItemUI(bData, newPos);
				
				cnt++;
			}

			// 건설진행중인 건물이 1개라도 있다면
			if(cnt != 0)
			{
				//길드건물 메세지를 보여주지 않는다.
				nothingContructing = false;
			}
		}
		
		// 한건물도 건설진행중이지 않다면 메세지 표시
		if( nothingContructing== true)
		{
			float msgBGHeight = (m_MessageBGBoxCollider.transform.localScale.y * m_MessageBGBoxCollider.size.y);
			
			newObj = null;
			newObj = UnityEngine.Object.Instantiate(m_MessageUIObj) as GameObject;
			newObj.transform.parent = m_MessageUIObj.transform.parent;
			newObj.SetActive(false);			// visible off, 생성 후 작업이 끝나면 visible on

			newPosition = m_MessageUIObj.transform.localPosition;
			// The message is centred on the current base, lowered by half its own height, with a
			// 5-unit gap.
			newPosition.y = -((baseHeight - (msgBGHeight/2))+5);
			newObj.transform.localPosition = newPosition;

			// Script 추가
			GuildBuildingMngMessageUI newHeaderUI2 = newObj.AddComponent<GuildBuildingMngMessageUI>();
			newHeaderUI2.m_StretchXWidth      = m_ItemPanel.baseClipRegion.z;
		
			// 생성 후 작업이 끝나면 visible on
			newObj.SetActive(true);
			
			// This resets the base height, but nothing reads baseHeight after this point.
			baseHeight = nextYPosition;
		}
		
		// Draggable-Panel Parent Active
		m_ItemPanelObj.SetActive(true);
		
		// ScrollBar On
		m_ScrollBarUIObj.SetActive(true);
		
		m_ItemDraggablePanel.ResetPosition();
	}
	
	void SetPassiveList()
	{
		// Draggable-Panel Parent Active
		m_BuildingTabObj.SetActive(true);
		m_ShrineTabObj.SetActive(false);

		// 건물 data
		List<GuildBuildingData> set = m_GuildCodeData.GetGuildBuildingDataList(GLEnum.GuildBuildingCategory.Passive);
		// Sort uses the default comparer, so GuildBuildingData must be comparable or this throws.
		set.Sort();
		
		// Draggable-Panel<- ScrollItem 생성
		SetBuildListUI(set);
	}
	
	void SetActiveList()
	{
		// Draggable-Panel Parent Active
		m_BuildingTabObj.SetActive(true);
		m_ShrineTabObj.SetActive(false);
		
		// 건물 data
		List<GuildBuildingData> set = m_GuildCodeData.GetGuildBuildingDataList(GLEnum.GuildBuildingCategory.Active);
		set.Sort();
		
		// Draggable-Panel<- ScrollItem 생성
		SetBuildListUI(set);

	}
	
	void SetShrineList()
	{
		GuildData.BuildingLevelData shrineData = m_MyGuildData.GetGuildShrineData();

		// 고유건물이 없다면 건물리스트가 보인다
		if(shrineData == null)
		{
			// Draggable-Panel Parent Active
			m_BuildingTabObj.SetActive(true);
			m_ShrineTabObj.SetActive(false);
		
			// 건물 data
			List<GuildBuildingData> set = m_GuildCodeData.GetGuildBuildingDataList(GLEnum.GuildBuildingCategory.Shrine);
			set.Sort();
		
			// Draggable-Panel<- ScrollItem 생성
			SetShrineListUI(set);
		}
		// 고유건물이 있다면 고유건물 표시
		else
		{
			// Draggable-Panel Parent Deactive
			m_BuildingTabObj.SetActive(false);
			m_ShrineTabObj.SetActive(true);
			m_ItemPanelObj.SetActive(false);
			m_ScrollBarUIObj.SetActive(false);

			GuildBuildingData activeShrineBD = m_GuildCodeData.GetGuildBuildingData(shrineData.BuildingType);

			SetActiveShrineUI(activeShrineBD);
		}
		
		
	}
	
	void SetBuildListUI(List<GuildBuildingData> dataList)
	{
		float bBGHeight = (m_BuildingItemBGBoxCollider.transform.localScale.y * m_BuildingItemBGBoxCollider.size.y);
		int cnt = 0;
		foreach ( GuildBuildingData bData in dataList)
		{
			// Position
			Vector3 newPos = m_BuildingItemUISrcObj.transform.localPosition;
			// Rows stack downward from y = 0 by the scaled template height. For example, a height
			// of 120 puts the third row at y = -240.
			newPos.y = (-bBGHeight * cnt);

			// Create ScrollItem
			SetBuildingItemUI(bData, newPos);
			
			cnt++;
		}
		
		// Draggable-Panel Parent Active
		m_ItemPanelObj.SetActive(true);
		
		// ScrollBar On
		m_ScrollBarUIObj.SetActive(true);
		
		m_ItemDraggablePanel.ResetPosition();
	}
	
	void SetBuildingItemUI(GuildBuildingData buildData, Vector3 position)
	{
		// Instantiate : (복사할원본, 복사한 객체의 부모될 객체)
		GameObject newObj = null;
		newObj = UnityEngine.Object.Instantiate(m_BuildingItemUISrcObj) as GameObject;
		newObj.transform.parent = m_BuildingItemUISrcObj.transform.parent;

		newObj.SetActive(false);			// visible off, 생성 후 작업이 끝나면 visible on

		//좌표 전달
		newObj.transform.localPosition = position;
			
		// Script 추가
		GuildBuildingItemUI newItemUI = newObj.AddComponent<GuildBuildingItemUI>();
		newItemUI.m_StretchXWidth     		= m_ItemPanel.baseClipRegion.z;
		newItemUI.m_GuildBuildingData 		= buildData;
		newItemUI.m_MyGuildData       		= m_MyGuildData;

		//팝업 정보 갱신 함수 등록
		newItemUI.m_UpdateItemUIStateCallBack = UpdateItemUIStates;

		//길드버프 변경으로 인한 특정 건물 업그레이드후 재갱신이 필요할 경우
		newItemUI.m_ImmediateBtnClickCallBack = RefreshItemListUI;

		m_BuildingItemUIList.Add(newItemUI);

		// 생성 후 작업이 끝나면 visible on
		newObj.SetActive(true);
	}
	
	
	void SetShrineListUI(List<GuildBuildingData> dataList)
	{
		float bBGHeight = (m_ShrineItemBGBoxCollider.transform.localScale.y * m_ShrineItemBGBoxCollider.size.y);
		int cnt = 0;
		foreach ( GuildBuildingData bData in dataList)
		{
			// Position
			Vector3 newPos = m_ShrineItemUISrcObj.transform.localPosition;
			newPos.y = (-bBGHeight * cnt);

			// Create ScrollItem
			SetShrineItemUI(bData, newPos);
			
			cnt++;
		}
		
		// Draggable-Panel Parent Active
		m_ItemPanelObj.SetActive(true);
		
		// ScrollBar On
		m_ScrollBarUIObj.SetActive(true);
		
		m_ItemDraggablePanel.ResetPosition();
	}

	void SetShrineItemUI(GuildBuildingData buildData, Vector3 position)
	{
		// Instantiate : (복사할원본, 복사한 객체의 부모될 객체)
		GameObject newObj = null;
		newObj = UnityEngine.Object.Instantiate(m_ShrineItemUISrcObj) as GameObject;
		newObj.transform.parent = m_ShrineItemUISrcObj.transform.parent;

		newObj.SetActive(false);			// visible off, 생성 후 작업이 끝나면 visible on

		//좌표 전달
		newObj.transform.localPosition = position;
			
		// Script 추가
		GuildShrineItemUI newItemUI = newObj.AddComponent<GuildShrineItemUI>();
		newItemUI.m_StretchXWidth     = m_ItemPanel.baseClipRegion.z;
		newItemUI.m_GuildBuildingData = buildData;
		newItemUI.m_MyGuildData       = m_MyGuildData;

		// 생성 후 작업이 끝나면 visible on
		newObj.SetActive(true);		
	}
	
	
	void SetActiveShrineUI(GuildBuildingData buildData)
	{

		// This object is reused across refreshes. The component is added only once and then
		// reconfigured.
		m_ShrineItemUIObj.SetActive(false);
		GuildShrineItemUI shrineUI = m_ShrineItemUIObj.GetComponent<GuildShrineItemUI>();
		
		// 보유건물 표시에 필요한 ScrollUI 스크립트 연결
		if( shrineUI == null)
			shrineUI = m_ShrineItemUIObj.AddComponent<GuildShrineItemUI>();

		// The fixed shrine view uses the screen width minus 40, not the clip width of the list.
		shrineUI.m_StretchXWidth     = GL.Inst.UICameraScreenSize.x - 40;
		shrineUI.m_GuildBuildingData = buildData;
		shrineUI.m_MyGuildData       = m_MyGuildData;

		m_ShrineItemUIObj.SetActive(true);
		
		shrineUI.UpdateUIdata();
		
		
		// 건물 설명
		m_BuildingDescUIObj.SetActive(false);
		GuildShrineDescUI descUI = m_BuildingDescUIObj.GetComponent<GuildShrineDescUI>();
		
		// 보유건물 표시에 필요한 ScrollUI 스크립트 연결
		if( descUI == null)
			descUI = m_BuildingDescUIObj.AddComponent<GuildShrineDescUI>();

		descUI.m_StretchXWidth     = GL.Inst.UICameraScreenSize.x - 40;
		descUI.m_GuildBuildingData = buildData;
		descUI.m_MyGuildData       = m_MyGuildData;
		
		descUI.UpdateUIData();
		
		m_BuildingDescUIObj.SetActive(true);

	}
	
	void SetCraneUIData()
	{
		// 고유건물 탭 이라면 비표시
		if( ActiveTab == GLEnum.GuildBuildingMngType.Shrine)
		{
			m_GuildCraneObj.SetActive(false);
			return;
		}
		
		m_GuildCraneObj.SetActive(true);

		//크레인 정보 획득
		m_GuildCraneLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildCraneState), 
												StringUtil.GetCountString(COUNT_INFO_MAX, m_MyGuildData.GuildBuildingContructingCount),
												StringUtil.GetCountString(COUNT_INFO_MAX, m_MyGuildData.GuildBuildingContructMaxCount));
		
		// Label 크기에 따른 앞에 있는 이미지 위치 변경
		Vector3 craneIconPos = m_GuildCraneLabelObj.transform.localPosition;
		// The icon sits left of the label by the label's printed width times its scale, plus 20
		// units of spacing.
		craneIconPos.x -=  ((m_GuildCraneLabel.printedSize.x * m_GuildCraneLabelObj.transform.localScale.x) + 20f);
		m_GuildCraneIconSpriteObj.transform.localPosition = craneIconPos;
	}
	
	private void CheckGuildBuildingList()
	{
		// The loading popup is hidden only when the callback succeeds. On failure it is left to
		// CheckNTCommonCBData.
		GL.Inst.ShowQLoadingPopup();	//request
		
		GL.Inst.HttpNetMgr.GuildBuildingList(GuildBuildingListCallBack);
	}	
	
	//
	//Call Back
	//
	private void GuildBuildingListCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData) == true)
		{
			// 길드 건물 목록을 받았음
			GL.Inst.HideLoadingPopup();

			// 받은 내용을 UI 에 표기
			m_IsGetBuilingList = true;
			SetItemList();
		}
	}

	//===============================
	// 건물이 없을 때 표시될 객체
	class GuildBuildingMngMessageUI : PopupCommonItemUIBase
	{
		GameObject			m_MessageLabelObj			= null;
		UILabel				m_MessageLabel				= null;

		
		protected override void Awake()
		{
			base.Awake();
			
			SetUIData();
		}
		
		
		protected override void FindGameObject()
		{
			base.FindGameObject();
			
			m_MessageLabelObj 		= m_AnchorMOffsetObj.transform.Find("LabelOffset/MessageLabel").gameObject;
			m_MessageLabel			= m_MessageLabelObj.GetComponent<UILabel>();
		}
		
		protected override void DoStretch()
		{
			base.DoStretch();
			
			GL.Inst.StretchUIWidget(m_MessageLabel, (m_StretchXWidth - 60f)); 	//좌우 여백을 뺀 가로길이.
		}
		
		private void SetUIData()
		{
			// 안내 문구 표시
			m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoGuildBuildingDataMessage);
		}
	}
}
