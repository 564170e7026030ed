/*
 * Drives the contents of the shrine info popup, which switches between a building info tab, a
 * scrollable hero list for lord management, and a lord info panel filled from an HTTP request.
 * Start looks up child objects by path, adds components at runtime and sizes clip regions from the
 * UI camera width. The ActiveTab setter depends on that setup, because it clears the list and
 * hides every section before showing the chosen one. The lord info rows are built only by the
 * first successful request, by cloning hidden icon-text templates and stacking three sections. The
 * hero list goes through the RecyclerView base, with m_IsHeroManageLoad choosing between a fresh
 * build and an update, and ClearListItem resetting that flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 사당 정보 팝업 컨텐츠 UI.
/// </summary>
[AddComponentMenu("Project/Popup/ShrineInfoPopup/ShrineInfoPopupContentsUI")]
public class ShrineInfoPopupContentsUI : RecyclerView
{
	/// <summary>
	/// Vertical pitch between cloned icon-text rows, and also the extra x indent for army unit
	/// rows; each section's content height is its row count times this value, so 4 rows give 120.
	/// </summary>
	private const float ICONTEXT_GAP = 30f;

	/// <summary>
	/// Must be assigned before Start runs, since Start reads SelectedLandData from it and every tab
	/// check later reads its ActiveTab.
	/// </summary>
	public ShrineInfoPopup		m_InfoPopup			= null;					// 사당 정보 팝업 스크립트.
	/// <summary>
	/// Its depth is the base for the list and lord info panels, which are set one level above it in
	/// FindGameObjects.
	/// </summary>
	public UIPanel				m_InfoPopupPanel	= null;					// 사당 정보 팝업 패널.

	GameObject					m_ScrollBarUIObj				= null;		// 스크롤바 UI 오브젝트.

	GameObject					m_ItemPanelUIObj				= null;		// 리스트 PanelUI 오브젝트.
	GameObject					m_ItemPanelObj					= null;		// 리스트 Panel 오브젝트.
	GameObject					m_HeroItemSrcObj				= null;		// 헤로 아이템 원본 오브젝트.
	GameObject					m_HeroItemBGSpriteObj			= null;		// 헤로 아이템 배경 스프라이트 오브젝트.
	GameObject					m_LordItemSrcObj				= null;		// 군주 아이템 원본 오브젝트.
	GameObject					m_LordItemBGSpriteObj			= null;		// 군주 아이템 배경 스프라이트 오브젝트.

	GameObject					m_InfoTabObj					= null;		// 정보 탭 오브젝트.
	GameObject					m_CommonBuildingInfoUIObj		= null;		// 잔류병사,복구비용,업그레이드 정보 UI 오브젝트.

	GameObject					m_LordInfoPanelObj				= null;		// 군주 정보 Panel 오브젝트.
	GameObject					m_LordInfoLordHeroItemUIObj		= null;		// 군주 정보 CastleLordHeroItemUI 오브젝트.
	GameObject					m_LordInfoLordHeroItemBGSpriteObj	= null;		// 군주 정보 CastleLordHeroItemUI 배경스프라이트 오브젝트.
	GameObject					m_LordInfoBGSpriteObj			= null;		// 군주정보 전체 배경스프라이트 오브젝트.

	GameObject					m_LordInfoUIObj					= null;		// 군주 정보 UI 오브젝트.
	GameObject					m_AffairsInfoUIObj				= null;		// 내정 정보 UI 오브젝트.
	GameObject					m_TerritoryInfoUIObj			= null;		// 영지 정보 UI 오브젝트.

	GameObject					m_LordInfoUIBGSpriteObj			= null;		// 군주 정보 UI 배경스프라이트 오브젝트.
	GameObject					m_AffairsInfoUIBGSpriteObj		= null;		// 내정 정보 UI 배경스프라이트 오브젝트.
	GameObject					m_TerritoryInfoUIBGSpriteObj	= null;		// 영지 정보 UI 배경스프라이트 오브젝트.

	GameObject					m_LordInfoTitleLabelObj			= null;		// 군주 정보 UI Title 라벨 오브젝트.
	GameObject					m_AffairsInfoTitleLabelObj		= null;		// 내정 정보 UI Title 라벨 오브젝트.
	GameObject					m_TerritoryInfoTitleLabelObj	= null;		// 영지 정보 UI Title 라벨 오브젝트.

	GameObject					m_LordInfoContentsBGSpriteObj			= null;		// 군주 정보 UI 내용 배경스프라이트 오브젝트.
	GameObject					m_AffairsInfoContentsBGSpriteObj		= null;		// 내정 정보 UI 내용 배경스프라이트 오브젝트.
	GameObject					m_TerritoryInfoContentsBGSpriteObj		= null;		// 영지 정보 UI 내용 배경스프라이트 오브젝트.
	GameObject					m_LordInfoContentsSubBGSpriteObj		= null;		// 군주 정보 UI 내용 서브 배경스프라이트 오브젝트.
	GameObject					m_AffairsInfoContentsSubBGSpriteObj		= null;		// 내정 정보 UI 내용 서브 배경스프라이트 오브젝트.
	GameObject					m_TerritoryInfoContentsSubBGSpriteObj	= null;		// 영지 정보 UI 내용 서브 배경스프라이트 오브젝트.
	GameObject					m_LordInfoContentsIconTextObj			= null;		// 군주 정보 UI 내용 아이콘+텍스트 오브젝트.
	GameObject					m_AffairsInfoContentsIconTextObj		= null;		// 내정 정보 UI 내용 아이콘+텍스트 오브젝트.
	GameObject					m_TerritoryInfoContentsIconTextObj		= null;		// 영지 정보 UI 내용 아이콘+텍스트 오브젝트.

	GameObject					m_LordInfoBtnObj				= null;		// 군주 정보 보기 버튼 오브젝트.
	GameObject					m_LordInfoBtnLabelObj			= null;		// 군주 정보 보기 버튼 라벨 오브젝트.

	GameObject					m_MessageUIObj					= null;		// 메시지 UI 오브젝트.
	GameObject					m_MessageBGSpriteObj			= null;		// 메시지 UI 배경스프라이트 오브젝트.
	GameObject					m_MessageLabelObj				= null;		// 메시지 라벨 오브젝트.

	UIPanel						m_ItemPanel						= null;		// 리스트 Panel UIPanel 컴포넌트.
	UIScrollView				m_ItemDraggablePanel			= null;		// 리스트 Panel UIScrollView 컴포넌트.
	BoxCollider					m_HeroItemBGBoxCollider			= null;		// 헤로 아이템 배경 BoxCollider 컴포넌트.
	BoxCollider					m_LordItemBGBoxCollider			= null;		// 군주 아이템 배경 BoxCollider 컴포넌트.

	UIPanel						m_LordInfoPanel					= null;		// 군주 정보 Panel UIPanel 컴포넌트.
	UIScrollView				m_LordInfoDraggablePanel		= null;		// 군주 정보 Panel UIScrollView 컴포넌트.
	BoxCollider					m_LordInfoLordHeroItemBGBoxCollider	= null;		// 군주 정보 CastleLordHeroItemUI 배경 BoxCollider 컴포넌트.

	UISprite					m_LordInfoBGSprite				= null;		// 군주 정보 전체 배경 UISprite 컴포넌트.
	UISprite					m_LordInfoUIBGSprite			= null;		// 군주 정보 UI 배경 UISprite 컴포넌트.
	UISprite					m_AffairsInfoUIBGSprite			= null;		// 내정 정보 UI 배경 UISprite 컴포넌트.
	UISprite					m_TerritoryInfoUIBGSprite		= null;		// 영지 정보 UI 배경 UISprite 컴포넌트.
	UISprite					m_LordInfoContentsBGSprite		= null;		// 군주 정보 UI 내용 배경 UISprite 컴포넌트.
	UISprite					m_AffairsInfoContentsBGSprite	= null;		// 내정 정보 UI 내용 배경 UISprite 컴포넌트.
	UISprite					m_TerritoryInfoContentsBGSprite	= null;		// 영지 정보 UI 내용 배경 UISprite 컴포넌트.
	UISprite					m_LordInfoContentsSubBGSprite	= null;		// 군주 정보 UI 내용 서브 배경 UISprite 컴포넌트.
	UISprite					m_AffairsInfoContentsSubBGSprite = null;	// 내정 정보 UI 내용 서브 배경 UISprite 컴포넌트.
	UISprite					m_TerritoryInfoContentsSubBGSprite = null;	// 영지 정보 UI 내용 서브 배경 UISprite 컴포넌트.

	CastleLordHeroSimpleItemUI	m_LordHeroItemUI				= null;		// 군주 CastleLordHeroSimpleItemUI 컴포넌트.
	CastleLordHeroItemUI		m_LordInfoLordHeroItemUI		= null;		// 군주 정보 CastleLordHeroItemUI 컴포넌트.

	UILabel						m_LordInfoTitleLabel			= null;		// 군주 정보 UI Title 라벨 UILabel 컴포넌트.
	UILabel						m_AffairsInfoTitleLabel			= null;		// 내정 정보 UI Title 라벨 UILabel 컴포넌트.
	UILabel						m_TerritoryInfoTitleLabel		= null;		// 영지 정보 UI Title 라벨 UILabel 컴포넌트.

	UISprite					m_MessageBGSprite				= null;		// 메시지 UI 배경 UISprite 컴포넌트.
	UILabel						m_MessageLabel					= null;		// 메시지 라벨 UILabel 컴포넌트.

	UILabel						m_LordInfoBtnLabel				= null;		// 군주 정보 보기 버튼 라벨 UILabel 컴포넌트.

	TerritoryData				m_TerritoryData					= null;		// TerritoryData.

	/// <summary>
	/// Set only after a successful lord info response and reset only in Start. Once true, later
	/// visits to the LordInfo tab refresh the hero item but do not rebuild the icon-text rows.
	/// </summary>
	bool						m_IsLordInfo					= false;	// 영지 군주 및 기타 정보를 받았는지 여부.
	/// <summary>
	/// False means the next SetLordHeroListItem builds the recycler view from scratch. True means
	/// it only updates the existing one. ClearListItem sets it back to false.
	/// </summary>
	bool						m_IsHeroManageLoad				= false;	// 헤로 관리 로드 여부.
	/// <summary>
	/// Row count times ICONTEXT_GAP, written by SetUIContentsData and read by DoStretchContents to
	/// size the section backgrounds; the next two fields work the same way.
	/// </summary>
	float						m_lordInfoUIHeight				= 0f;		// LordInfoUI의 세로 사이즈.
	float						m_affairsInfoUIHeight			= 0f;		// AffairsInfoUI의 세로 사이즈.
	float						m_territoryInfoUIHeight			= 0f;		// TerritoryInfoUI의 세로 사이즈.
	/// <summary>
	/// Clip height captured once in DoStretch, so SetShowLordItemUI can restore the list height
	/// after shrinking it for the lord item.
	/// </summary>
	float						m_ItemPanelDefaultHeightSize	= 0f;		// 리스트 Panel의 기본 세로 사이즈.
	/// <summary>
	/// Reset to false on every tab change. SetLordInfoItemUIData does nothing while this is false,
	/// so the lord item component is created lazily on first display.
	/// </summary>
	bool						m_IsShowLordInfo				= false;	// LordItemUI 보기 상태 여부.

	/// <summary>
	/// Start.
	/// </summary>
	void Start()
	{
		// 변수 초기화.
		m_TerritoryData = m_InfoPopup.SelectedLandData.Territory;
		// The resets below matter if Start logic reruns on a reused component. Without them,
		// cached lord info or the hero list load flag would skip the request or the fresh build.
		m_lordInfoUIHeight = 0f;
		m_affairsInfoUIHeight = 0f;
		m_territoryInfoUIHeight = 0f;
		m_IsLordInfo = false;
		m_IsHeroManageLoad = false;
		m_ItemPanelDefaultHeightSize = 0f;
		m_IsShowLordInfo = false;

		// 게임 오브젝트 찾기.
		FindGameObjects();
		// 스크립트 초기화.
		InitScripts();

		// Must follow FindGameObjects, because it writes into the clip regions found there. It
		// also records m_ItemPanelDefaultHeightSize, which SetShowLordItemUI needs later.
		DoStretch();
	}

	/// <summary>
	/// 활성화 탭 설정.
	/// </summary>
	public GLEnum.ShrineInfoType ActiveTab
	{
		// Every tab change starts from the same state: the list is cleared, all three sections are
		// hidden and the lord item is collapsed. Only then does the chosen tab get shown.
		set
		{
			ClearListItem();
			m_InfoTabObj.SetActive(false);
			m_LordInfoPanelObj.SetActive(false);
			m_LordInfoBtnObj.SetActive(false);

			m_IsShowLordInfo = false;
			// Collapsing here also restores the list panel's position and clip height, in case the
			// lord item was open on the previous tab.
			SetShowLordItemUI(m_IsShowLordInfo);

			switch (value) {
				case GLEnum.ShrineInfoType.Info :
					m_InfoTabObj.SetActive(true);
					break;
				case GLEnum.ShrineInfoType.LordManage :
					// ClearListItem above left m_IsHeroManageLoad false, so this always builds a
					// fresh recycler view.
					SetLordHeroListItem();
					break;
				case GLEnum.ShrineInfoType.LordInfo :
					// The first visit shows nothing until LordInfoCallBack activates the panel.
					// Later visits show the cached rows at once and only refresh the lord hero
					// item.
					if (m_IsLordInfo == false) {
						RequestLordInfo();
					} else {
						UpdateLordInfoUIData();
						m_LordInfoPanelObj.SetActive(true);
						m_ScrollBarUIObj.SetActive(true);
					}
					break;
				default :
					break;
			}
		}
	}

	/// <summary>
	/// 군주에게 채용 여부를 갱신.
	/// </summary>
	public void UpdateHireLordHero()
	{
		// Wired as each hero item's hire completion callback in SetViewUIData. The lord item is
		// refreshed first (a no-op while it is hidden), then the list is cleared so it is rebuilt
		// rather than updated.
		if (m_InfoPopup.ActiveTab == GLEnum.ShrineInfoType.LordManage) {
			SetLordInfoItemUIData();
			ClearListItem();
			SetLordHeroListItem();
		}
	}

	/// <summary>
	/// 아이템 UI 상태를 갱신.
	/// </summary>
	public void UpdateItemUIStates()
	{
		if (m_InfoPopup.ActiveTab == GLEnum.ShrineInfoType.LordManage) {
			// Each visible item re-reads its hero from the territory by HiredID. If the lookup
			// returns null, the item keeps null data, is skipped here and stays skipped on later
			// calls.
			foreach (CastleHeroItemUI item in ViewItemUIDataList) {
				if (item.m_HeroUnitData != null) {
					item.m_HeroUnitData = m_TerritoryData.GetHeroData(item.m_HeroUnitData.HiredID);
				}
				if (item.m_HeroUnitData != null) {
					item.UpdateItemUIState();
				}
			}
		} else if (m_InfoPopup.ActiveTab == GLEnum.ShrineInfoType.LordInfo) {
			UpdateLordInfoUIData();
		}
	}

	/// <summary>
	/// 아이템 UI 상태를 갱신.
	/// </summary>
	/// <param name="heroHiredID">Hero hired I.</param>
	public void UpdateItemUIState(long heroHiredID)
	{
		// The list is rebuilt completely whatever the id is, in the same steps as
		// UpdateHireLordHero.
		if (m_InfoPopup.ActiveTab == GLEnum.ShrineInfoType.LordManage) {
            SetLordInfoItemUIData();

            ClearListItem();
			SetLordHeroListItem();
		}
	}

	/// <summary>
	/// HeroItemUI 리스트를 재생성.
	/// </summary>
	public void ResetHeroListItem()
	{
		// Unlike the two methods above, the list is not cleared first, so m_IsHeroManageLoad stays
		// true and SetLordHeroListItem goes down the UpdateRecyclerView path.
		if (m_InfoPopup.ActiveTab == GLEnum.ShrineInfoType.LordManage) {
			SetLordInfoItemUIData();
			SetLordHeroListItem();
		}
	}

	/// <summary>
	/// 아이템 탭 섹션 업데이트.
	/// </summary>
	/// <param name="tabIndex">Tab index.</param>
	void UpdateItemTabSection(int tabIndex)
	{
		// Wired as each item's tab change callback, so a tab picked on one hero item is applied to
		// every visible item that has hero data.
		if (m_InfoPopup.ActiveTab == GLEnum.ShrineInfoType.LordManage) {
			foreach (CastleHeroItemUI item in ViewItemUIDataList) {
				if (item.m_HeroUnitData != null) {
					item.m_TabIndex = tabIndex;
					item.UpdateItemUIState();
				}
			}
		}
	}

	/// <summary>
	/// 게임 오브젝트 찾기.
	/// </summary>
	void FindGameObjects()
	{
		// Each lookup dereferences the result of transform.Find directly, so a renamed or moved
		// child in the prefab throws NullReferenceException here, during Start.
		m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;

		m_ItemPanelUIObj = transform.Find("Anchor_TL/Offset/LordManagerUI/PanelUI").gameObject;
		m_ItemPanelObj = m_ItemPanelUIObj.transform.Find("ItemPanel").gameObject;
		m_HeroItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
		m_HeroItemBGSpriteObj = m_HeroItemSrcObj.transform.Find("BGSprite").gameObject;

		m_LordItemSrcObj = transform.Find("Anchor_TL/Offset/LordManagerUI/LordItemUI").gameObject;
		m_LordItemBGSpriteObj = m_LordItemSrcObj.transform.Find("BGSprite").gameObject;

		m_InfoTabObj = transform.Find("Anchor_TL/Offset/InfoTab").gameObject;
		// The building info UI is produced by a call outside this class, with the info tab as its
		// argument. InitScripts then adds PopupCommonBuildingInfoUI to whatever object comes back.
		m_CommonBuildingInfoUIObj = GL.Inst.LoadCommonBuildingInfoUI(m_InfoTabObj);

		m_LordInfoPanelObj = transform.Find("Anchor_TL/Offset/LordInfoPanel").gameObject;
		m_LordInfoLordHeroItemUIObj = m_LordInfoPanelObj.transform.Find("Anchor_L/LordHeroItemUI").gameObject;
		m_LordInfoLordHeroItemBGSpriteObj = m_LordInfoLordHeroItemUIObj.transform.Find("BGSprite").gameObject;
		m_LordInfoBGSpriteObj = m_LordInfoPanelObj.transform.Find("Anchor_L/BGSprite").gameObject;

		m_LordInfoUIObj = m_LordInfoPanelObj.transform.Find("Anchor_L/LordInfoUI").gameObject;
		m_AffairsInfoUIObj = m_LordInfoPanelObj.transform.Find("Anchor_L/AffairsInfoUI").gameObject;
		m_TerritoryInfoUIObj = m_LordInfoPanelObj.transform.Find("Anchor_L/TerritoryInfoUI").gameObject;

		m_LordInfoUIBGSpriteObj = m_LordInfoUIObj.transform.Find("BGSprite").gameObject;
		m_AffairsInfoUIBGSpriteObj = m_AffairsInfoUIObj.transform.Find("BGSprite").gameObject;
		m_TerritoryInfoUIBGSpriteObj = m_TerritoryInfoUIObj.transform.Find("BGSprite").gameObject;

		m_LordInfoTitleLabelObj = m_LordInfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_AffairsInfoTitleLabelObj = m_AffairsInfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_TerritoryInfoTitleLabelObj = m_TerritoryInfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

		m_LordInfoContentsBGSpriteObj = m_LordInfoUIObj.transform.Find("Contents/BGSprite").gameObject;
		m_AffairsInfoContentsBGSpriteObj = m_AffairsInfoUIObj.transform.Find("Contents/BGSprite").gameObject;
		m_TerritoryInfoContentsBGSpriteObj = m_TerritoryInfoUIObj.transform.Find("Contents/BGSprite").gameObject;

		m_LordInfoContentsSubBGSpriteObj = m_LordInfoUIObj.transform.Find("Contents/SubBGSprite").gameObject;
		m_AffairsInfoContentsSubBGSpriteObj = m_AffairsInfoUIObj.transform.Find("Contents/SubBGSprite").gameObject;
		m_TerritoryInfoContentsSubBGSpriteObj = m_TerritoryInfoUIObj.transform.Find("Contents/SubBGSprite").gameObject;

		m_LordInfoContentsIconTextObj = m_LordInfoUIObj.transform.Find("Contents/LabelOffset/IconText").gameObject;
		m_AffairsInfoContentsIconTextObj = m_AffairsInfoUIObj.transform.Find("Contents/LabelOffset/IconText").gameObject;
		m_TerritoryInfoContentsIconTextObj = m_TerritoryInfoUIObj.transform.Find("Contents/LabelOffset/IconText").gameObject;

		m_LordInfoBtnObj = transform.Find("Anchor_TR/Offset/ButtonUI/LordInfoBtn").gameObject;
		m_LordInfoBtnLabelObj = m_LordInfoBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		// 컴포넌트 찾기.
		m_LordInfoLordHeroItemBGBoxCollider = m_LordInfoLordHeroItemBGSpriteObj.GetComponent<BoxCollider>();

		m_LordInfoBGSprite = m_LordInfoBGSpriteObj.GetComponent<UISprite>();

		m_LordInfoPanel = m_LordInfoPanelObj.GetComponent<UIPanel>();
		// The scroll view is read from the same object as the panel. SetUIContentsData resets this
		// scroll view after rebuilding the rows.
		m_LordInfoDraggablePanel = m_LordInfoPanel.GetComponent<UIScrollView>();

		m_LordInfoUIBGSprite = m_LordInfoUIBGSpriteObj.GetComponent<UISprite>();
		m_AffairsInfoUIBGSprite = m_AffairsInfoUIBGSpriteObj.GetComponent<UISprite>();
		m_TerritoryInfoUIBGSprite = m_TerritoryInfoUIBGSpriteObj.GetComponent<UISprite>();

		m_LordInfoTitleLabel = m_LordInfoTitleLabelObj.GetComponent<UILabel>();
		m_AffairsInfoTitleLabel = m_AffairsInfoTitleLabelObj.GetComponent<UILabel>();
		m_TerritoryInfoTitleLabel = m_TerritoryInfoTitleLabelObj.GetComponent<UILabel>();

		m_LordInfoContentsBGSprite = m_LordInfoContentsBGSpriteObj.GetComponent<UISprite>();
		m_AffairsInfoContentsBGSprite = m_AffairsInfoContentsBGSpriteObj.GetComponent<UISprite>();
		m_TerritoryInfoContentsBGSprite = m_TerritoryInfoContentsBGSpriteObj.GetComponent<UISprite>();

		m_LordInfoContentsSubBGSprite = m_LordInfoContentsSubBGSpriteObj.GetComponent<UISprite>();
		m_AffairsInfoContentsSubBGSprite = m_AffairsInfoContentsSubBGSpriteObj.GetComponent<UISprite>();
		m_TerritoryInfoContentsSubBGSprite = m_TerritoryInfoContentsSubBGSpriteObj.GetComponent<UISprite>();

		m_LordInfoBtnLabel = m_LordInfoBtnLabelObj.GetComponent<UILabel>();

		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		// 패널 찾기.
		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_HeroItemBGBoxCollider = m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();
		// The y sizes of these colliders serve as item heights: the hero collider sets the
		// recycler row height, and the lord collider sets how far the list shifts when the lord
		// item is shown.
		m_LordItemBGBoxCollider = m_LordItemBGSpriteObj.GetComponent<BoxCollider>();

		// 리스트 UI가 정보팝업 패널보다 낮은 뎁스에서 그려지던 문제 해결.
		m_ItemPanel.depth = m_InfoPopupPanel.depth + 1;
		// 군주 정보 UI 리스트 UI도 정보팝업 패널보다 높은 뎁스에서 그려지게 처리.
		m_LordInfoPanel.depth = m_InfoPopupPanel.depth + 1;
		// 리스트 아이템 원본은 감춘다.
		m_HeroItemSrcObj.SetActive(false);
		m_LordItemSrcObj.SetActive(false);
		// These three are the row templates that SetUIContentsData clones. Clones of an inactive
		// template start inactive, so each clone gets its component and settings before it is
		// enabled.
		m_LordInfoContentsIconTextObj.SetActive(false);
		m_AffairsInfoContentsIconTextObj.SetActive(false);
		m_TerritoryInfoContentsIconTextObj.SetActive(false);
	}

	/// <summary>
	/// 스크립트 초기화.
	/// </summary>
	void InitScripts()
	{
		// Must run after FindGameObjects, which fills m_CommonBuildingInfoUIObj. The component is
		// added at runtime, so its fields are set here rather than in the prefab.
		PopupCommonBuildingInfoUI commonBuildingInfoUI = m_CommonBuildingInfoUIObj.AddComponent<PopupCommonBuildingInfoUI>();
		commonBuildingInfoUI.m_BuildingData = m_InfoPopup.SelectedLandData.Building;
		commonBuildingInfoUI.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40f;
		commonBuildingInfoUI.m_ProfileClickCallBack = null;

		// The lord info button stays hidden until ShowEmptyMessageUI or CloseLordItemUICallBack
		// enables it.
		m_LordInfoBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShowLordInfo);

		// 버튼 이벤트.
		GL.Inst.InstallButtonMsg(m_LordInfoBtnObj, gameObject, "OnLordInfoBtnClick");
	}

	//do stretch
	void DoStretch()
	{
		// Example with a UI camera width of 1280: both clip regions get width 1190 and center x
		// 595. NGUI clip regions are center-plus-size, so that places the left edge at the panel
		// origin.
		float panelWdithSize = GL.Inst.UICameraScreenSize.x;

		Vector4 theVector4 = m_ItemPanel.baseClipRegion;
		theVector4.z = panelWdithSize - 90f;
		theVector4.x = theVector4.z / 2;
		m_ItemPanel.baseClipRegion = theVector4;

		// The height in w is left as authored and saved as the list's default height.
		m_ItemPanelDefaultHeightSize = theVector4.w;

		Vector4 theLordInfoClipVector4 = m_LordInfoPanel.baseClipRegion;
		theLordInfoClipVector4.z = panelWdithSize - 90f;
		theLordInfoClipVector4.x = theLordInfoClipVector4.z * 0.5f;
		m_LordInfoPanel.baseClipRegion = theLordInfoClipVector4;

		// The message background gets 60 units of margin and the label 100, so the label stays
		// inside its background.
		GL.Inst.StretchUIWidget(m_MessageBGSprite, panelWdithSize - 60f);
		GL.Inst.StretchUIWidget(m_MessageLabel, panelWdithSize - 100f);
	}

	/// <summary>
	/// 군주 정보 질의.
	/// </summary>
	void RequestLordInfo()
	{
		// The loading popup is hidden either by LordInfoCallBack on success or by
		// ErrorAlertCallBack on failure.
		GL.Inst.ShowLoadingPopup();

		GL.Inst.HttpNetMgr.LordInfo(LordInfoCallBack);
	}
	
	/// <summary>
	/// 군주 정보 콜백.
	/// </summary>
	/// <param name="cbData">Cb data.</param>
	void LordInfoCallBack(CommonCBData cbData)
	{
		// On failure the flag is not set, and ErrorAlertCallBack closes the whole popup. A later
		// popup therefore requests again.
		if (GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == false) {
			return;
		}

		// Set before any UI work, so returning to the LordInfo tab never requests again for the
		// life of this component.
		m_IsLordInfo = true;

		GL.Inst.HideLoadingPopup();

		m_LordInfoPanelObj.SetActive(true);
		m_ScrollBarUIObj.SetActive(true);

		// Order matters: SetUIContentsData computes the three section heights that
		// DoStretchContents reads.
		SetUIContentsData();
		DoStretchContents();
	}

	/// <summary>
	/// 군주 정보 UI 데이터 갱신.
	/// </summary>
	void UpdateLordInfoUIData()
	{
		// LordHeroItemUI.
		if (m_LordInfoLordHeroItemUI == null) {
			// Null until the first successful SetUIContentsData. Before that there is nothing to
			// refresh.
			return;
		}
		m_LordInfoLordHeroItemUI.UpdateItemUI(m_TerritoryData.GetLordHero());
	}

	/// <summary>
	/// UI 컨텐츠 데이터 설정.
	/// </summary>
	void SetUIContentsData()
	{
		// 이전에 설정한 아이템 제거.
		GL.Inst.DestroyChildren(m_LordInfoContentsIconTextObj.transform.parent);
		// Clears the parent of each template. The templates are inactive, so GL.DestroyChildren
		// keeps them for the clones made below.
		GL.Inst.DestroyChildren(m_AffairsInfoContentsIconTextObj.transform.parent);
		// All three sections are cleared before any rows are cloned, so each section's rows start
		// again from the template position.
		GL.Inst.DestroyChildren(m_TerritoryInfoContentsIconTextObj.transform.parent);

		LordInfoData lordInfoData = DM.Inst.UserInfoData.LordInfoData;

		// LordHeroItemUI.
		if (m_LordInfoLordHeroItemUI == null) {
			// The object is deactivated before AddComponent and reactivated after the fields are
			// set. Unity defers Awake and OnEnable on an inactive object, so the new component
			// sees its data when it first runs.
			m_LordInfoLordHeroItemUIObj.SetActive(false);

			m_LordInfoLordHeroItemUI = m_LordInfoLordHeroItemUIObj.AddComponent<CastleLordHeroItemUI>();
			m_LordInfoLordHeroItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			m_LordInfoLordHeroItemUI.m_TerritoryData = m_TerritoryData;
			m_LordInfoLordHeroItemUI.m_HeroUnitData = m_TerritoryData.GetLordHero();
			m_LordInfoLordHeroItemUIObj.SetActive(true);
		} else {
			m_LordInfoLordHeroItemUI.UpdateItemUI(m_TerritoryData.GetLordHero());
		}
		m_LordInfoContentsIconTextObj.SetActive(false);

		List<GLEnum.MessageStringType> lordMsgList = new List<GLEnum.MessageStringType>() {
			GLEnum.MessageStringType.LordInfoLordName,
			GLEnum.MessageStringType.LordInfoGuildName,
			GLEnum.MessageStringType.LordInfoRanking,
			GLEnum.MessageStringType.LordInfoRankingPoint,
			GLEnum.MessageStringType.LordInfoReputation,
			GLEnum.MessageStringType.LordInfoKingdomShrineCurrCount,
		};
		// popupIconType is reset to None at the start of each pass. An entry that leaves it None
		// is skipped before tempMsg is used, so a stale message from the previous row is never
		// shown.
		GLEnum.PopupIconType popupIconType = GLEnum.PopupIconType.None;
		string tempMsg = null;
		int addCount = 0;
		foreach (GLEnum.MessageStringType msg in lordMsgList) {
			popupIconType = GLEnum.PopupIconType.None;
			switch (msg) {
				case GLEnum.MessageStringType.LordInfoLordName :
					popupIconType = GLEnum.PopupIconType.LordName;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.LordName);
					break;
				case GLEnum.MessageStringType.LordInfoGuildName :
					popupIconType = GLEnum.PopupIconType.Guild;
					// An empty or null guild name is replaced with StringUtil's no-info symbol
					// rather than formatted as blank.
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), string.IsNullOrEmpty(lordInfoData.GuildName) ? StringUtil.GetNoInfoSimbol() : lordInfoData.GuildName);
					break;
				case GLEnum.MessageStringType.LordInfoRanking :
					// Ranking and ranking point appear only for a positive RankingID. With
					// RankingID 0, four of the six lord rows remain and the section height is 4 ×
					// 30 = 120.
					if (lordInfoData.RankingID > 0L) {
						popupIconType = GLEnum.PopupIconType.Ranking;
						tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.RankingID);
					}
					break;
				case GLEnum.MessageStringType.LordInfoRankingPoint :
					if (lordInfoData.RankingID > 0L) {
						popupIconType = GLEnum.PopupIconType.Point;
						tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.RankingPoint);
					}
					break;
				case GLEnum.MessageStringType.LordInfoReputation :
					popupIconType = GLEnum.PopupIconType.FamilyReputation;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.ReputationValue);
					break;
				case GLEnum.MessageStringType.LordInfoKingdomShrineCurrCount :
					popupIconType = GLEnum.PopupIconType.TakenShrine;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.KingdomShrineCurrCount);
					break;
				default :
					break;
			}
			if (popupIconType == GLEnum.PopupIconType.None) {
				continue;
			}
			// Each clone goes under the template's parent at the template position, moved down by
			// addCount rows: the first at offset 0, then -30, -60 and so on. Skipped entries leave
			// no gap.
			GameObject newContentObj = UnityEngine.Object.Instantiate(m_LordInfoContentsIconTextObj) as GameObject;
			newContentObj.transform.parent = m_LordInfoContentsIconTextObj.transform.parent.transform;
			newContentObj.transform.localScale = Vector3.one;
			Vector3 pos = m_LordInfoContentsIconTextObj.transform.localPosition;
			pos.y -= ICONTEXT_GAP * addCount;
			newContentObj.transform.localPosition = pos;
			// IconTextUI is added while the clone is still inactive, its icon size is set, and
			// SetData is called only after activation.
			IconTextUI theUI = newContentObj.AddComponent<IconTextUI>();
			theUI.m_IconDefSize = new Vector2(0.92f, 0.92f);
			newContentObj.SetActive(true);
			theUI.SetData(popupIconType, tempMsg);
			addCount++;
		}
		// The height counts only the rows actually created, not the list length.
		m_lordInfoUIHeight = addCount * ICONTEXT_GAP;

		// 잔여치 계산.
		int leftHeroHireCount = DM.Inst.UserInfoData.LordInfoData.HiringHeroMaxCount - DM.Inst.UserInfoData.LordInfoData.HiringHeroCurrCount;
		int leftKingdomResvil = DM.Inst.UserInfoData.LordInfoData.KingdomResvilMaxCount - DM.Inst.UserInfoData.LordInfoData.KingdomResvilCurrCount;
		List<GLEnum.MessageStringType>  affairsMsgList = new List<GLEnum.MessageStringType>() { 
			GLEnum.MessageStringType.LordInfoHiringHeroMaxCount,
			GLEnum.MessageStringType.LordInfoConstructionMaxCount,
			GLEnum.MessageStringType.LordInfoTechResearchMaxCount,
			GLEnum.MessageStringType.LordInfoKingdomResvilMaxCount,
			GLEnum.MessageStringType.LordInfoKingdomSettleMaxCount,
			GLEnum.MessageStringType.LordInfoHiringHeroLeftCount,
			GLEnum.MessageStringType.LordInfoKingdomResvilLeftCount,
		};
		addCount = 0;
		foreach (GLEnum.MessageStringType msg in affairsMsgList) {
			popupIconType = GLEnum.PopupIconType.None;
			switch (msg) {
				case GLEnum.MessageStringType.LordInfoHiringHeroMaxCount :
					popupIconType = GLEnum.PopupIconType.JoinReq;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.HiringHeroMaxCount);
					break;
				case GLEnum.MessageStringType.LordInfoConstructionMaxCount :
					popupIconType = GLEnum.PopupIconType.BuildingManagement;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.ConstructionMaxCount);
					break;
				case GLEnum.MessageStringType.LordInfoTechResearchMaxCount :
					popupIconType = GLEnum.PopupIconType.Research;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.TechResearchMaxCount);
					break;
				case GLEnum.MessageStringType.LordInfoKingdomResvilMaxCount :
					popupIconType = GLEnum.PopupIconType.AbleVil;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.KingdomResvilMaxCount);
					break;
				case GLEnum.MessageStringType.LordInfoKingdomSettleMaxCount :
					popupIconType = GLEnum.PopupIconType.AbleTerr;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.KingdomSettleMaxCount);
					break;
				case GLEnum.MessageStringType.LordInfoHiringHeroLeftCount :
					if (leftHeroHireCount > 0) {
						popupIconType = GLEnum.PopupIconType.Appoint;
						tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), leftHeroHireCount);
					}
					break;
				case GLEnum.MessageStringType.LordInfoKingdomResvilLeftCount :
					if (leftKingdomResvil > 0) {
						// Both remaining-count rows use the same Appoint icon and differ only in
						// their message.
						popupIconType = GLEnum.PopupIconType.Appoint;
						tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), leftKingdomResvil);
					}
					break;
				default :
					break;
			}
			if (popupIconType == GLEnum.PopupIconType.None) {
				continue;
			}
			GameObject newContentObj = UnityEngine.Object.Instantiate(m_AffairsInfoContentsIconTextObj) as GameObject;
			newContentObj.transform.parent = m_AffairsInfoContentsIconTextObj.transform.parent.transform;
			newContentObj.transform.localScale = Vector3.one;
			Vector3 pos = m_AffairsInfoContentsIconTextObj.transform.localPosition;
			pos.y -= ICONTEXT_GAP * addCount;
			newContentObj.transform.localPosition = pos;
			IconTextUI theUI = newContentObj.AddComponent<IconTextUI>();
			theUI.m_IconDefSize = new Vector2(0.92f, 0.92f);
			newContentObj.SetActive(true);
			theUI.SetData(popupIconType, tempMsg);
			addCount++;
		}
		m_affairsInfoUIHeight = addCount * ICONTEXT_GAP;

		List<GLEnum.MessageStringType>  territoryMsgList = new List<GLEnum.MessageStringType>() { 
			GLEnum.MessageStringType.LordInfoTerritoryName,
			GLEnum.MessageStringType.LordInfoKingdomLandAddress,
			GLEnum.MessageStringType.LordInfoTerritoryCurrProsperity,
			GLEnum.MessageStringType.LordInfoTerritoryWallHitPoint,
			GLEnum.MessageStringType.LordInfoTerritoryHeroAllCount,
			GLEnum.MessageStringType.LordInfoTerritoryHeroWaitCount,
			GLEnum.MessageStringType.LordInfoTerritoryArmUnitCount,
			GLEnum.MessageStringType.LordInfoArmUnitInfantry,
			GLEnum.MessageStringType.LordInfoArmUnitArchery,
			GLEnum.MessageStringType.LordInfoArmUnitCavalry,
			GLEnum.MessageStringType.LordInfoArmUnitWizardry,
			GLEnum.MessageStringType.LordInfoArmUnitSiegeUnit,
			GLEnum.MessageStringType.LordInfoArmUnitSpecialForces,
			GLEnum.MessageStringType.LordInfoArmUnitTransport,
		};
		addCount = 0;
		// None of the fourteen territory entries is conditional, so this section always gets 14
		// rows and a height of 420.
		foreach (GLEnum.MessageStringType msg in territoryMsgList) {
			popupIconType = GLEnum.PopupIconType.None;
			switch (msg) {
				case GLEnum.MessageStringType.LordInfoTerritoryName :
					popupIconType = GLEnum.PopupIconType.Terrname;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.TerritoryName);
					break;
				case GLEnum.MessageStringType.LordInfoKingdomLandAddress :
					popupIconType = GLEnum.PopupIconType.KingdomAddr;
					// For a beginner kingdom, the land address is replaced by a separate message
					// string passed as the format argument.
					if (m_TerritoryData.UserInfoData.IsBeginnerKingdom == true) {
						tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidAddrBeginner));
					} else {
						tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.KingdomLandAddress);
					}
					break;
				case GLEnum.MessageStringType.LordInfoTerritoryCurrProsperity :
					popupIconType = GLEnum.PopupIconType.TerrContribution;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.TerritoryCurrProsperity);
					break;
				case GLEnum.MessageStringType.LordInfoTerritoryWallHitPoint :
					popupIconType = GLEnum.PopupIconType.CastleDef;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.TerritoryWallHitPoint);
					break;
				case GLEnum.MessageStringType.LordInfoTerritoryHeroAllCount :
					popupIconType = GLEnum.PopupIconType.JoinReq;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.TerritoryHeroAllCount);
					break;
				case GLEnum.MessageStringType.LordInfoTerritoryHeroWaitCount :
					popupIconType = GLEnum.PopupIconType.TerriReadyHero;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.TerritoryHeroMovableCount);
					break;
				case GLEnum.MessageStringType.LordInfoTerritoryArmUnitCount :
					popupIconType = GLEnum.PopupIconType.TerriReadyArmy;
					// This row is a plain header with no format argument. The seven per-type army
					// rows after it carry the counts.
					tempMsg = GL.Inst.LocalStringMgr.GetMessageString(msg);
					break;
				case GLEnum.MessageStringType.LordInfoArmUnitInfantry :
					popupIconType = GLEnum.PopupIconType.ArmMarkInfantry;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.ArmUnitInfantryCount);
					break;
				case GLEnum.MessageStringType.LordInfoArmUnitArchery :
					popupIconType = GLEnum.PopupIconType.ArmMarkArchery;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.ArmUnitArcheryCount);
					break;
				case GLEnum.MessageStringType.LordInfoArmUnitCavalry :
					popupIconType = GLEnum.PopupIconType.ArmMarkCavalry;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.ArmUnitCavalryCount);
					break;
				case GLEnum.MessageStringType.LordInfoArmUnitWizardry :
					popupIconType = GLEnum.PopupIconType.ArmMarkWizardry;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.ArmUnitWizardryCount);
					break;
				case GLEnum.MessageStringType.LordInfoArmUnitSiegeUnit :
					popupIconType = GLEnum.PopupIconType.ArmMarkSiegeUnit;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.ArmUnitSiegeUnitCount);
					break;
				case GLEnum.MessageStringType.LordInfoArmUnitSpecialForces :
					popupIconType = GLEnum.PopupIconType.ArmMarkSpecialForces;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.ArmUnitSpecialForcesCount);
					break;
				case GLEnum.MessageStringType.LordInfoArmUnitTransport :
					popupIconType = GLEnum.PopupIconType.ArmMarkTransport;
					tempMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), lordInfoData.ArmUnitTransportCount);
					break;
				default :
					break;
			}
			if (popupIconType == GLEnum.PopupIconType.None) {
				continue;
			}
			GameObject newContentObj = UnityEngine.Object.Instantiate(m_TerritoryInfoContentsIconTextObj) as GameObject;
			newContentObj.transform.parent = m_TerritoryInfoContentsIconTextObj.transform.parent.transform;
			newContentObj.transform.localScale = Vector3.one;
			Vector3 pos = m_TerritoryInfoContentsIconTextObj.transform.localPosition;
			pos.y -= ICONTEXT_GAP * addCount;
			// Army unit rows are shifted right by ICONTEXT_GAP (30) so they read as indented under
			// the header row.
			switch (msg) {
				case GLEnum.MessageStringType.LordInfoArmUnitInfantry :
				case GLEnum.MessageStringType.LordInfoArmUnitArchery :
				case GLEnum.MessageStringType.LordInfoArmUnitCavalry :
				case GLEnum.MessageStringType.LordInfoArmUnitWizardry :
				case GLEnum.MessageStringType.LordInfoArmUnitSiegeUnit :
				case GLEnum.MessageStringType.LordInfoArmUnitSpecialForces :
				case GLEnum.MessageStringType.LordInfoArmUnitTransport :
					pos.x += ICONTEXT_GAP;
					break;
				default :
					break;
			}
			newContentObj.transform.localPosition = pos;
			IconTextUI theUI = newContentObj.AddComponent<IconTextUI>();
			theUI.m_IconDefSize = new Vector2(0.92f, 0.92f);
			newContentObj.SetActive(true);
			theUI.SetData(popupIconType, tempMsg);
			addCount++;
		}
		m_territoryInfoUIHeight = addCount * ICONTEXT_GAP;

		// 타이틀 라벨.
		m_LordInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LordInfo);
		m_AffairsInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AffairsInfo);
		m_TerritoryInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TerritoryInfo);

		// Moves the lord info scroll view back to its start after the rows change.
		m_LordInfoDraggablePanel.ResetPosition();
	}

	/// <summary>
	/// UI 컨텐츠 사이즈 연출.
	/// </summary>
	void DoStretchContents()
	{
		Vector3 pos;
		float panelWdithSize = GL.Inst.UICameraScreenSize.x;

		// Example at width 1280 with 4 lord rows (height 120): the section background becomes 1190
		// × 220 and the contents background 1150 × 140. The +100 and +20 are fixed margins around
		// the rows.
		GL.Inst.StretchUIWidget(m_LordInfoUIBGSprite, panelWdithSize - 90f, m_lordInfoUIHeight + 100f);
		GL.Inst.StretchUIWidget(m_AffairsInfoUIBGSprite, panelWdithSize - 90f, m_affairsInfoUIHeight + 100f);
		GL.Inst.StretchUIWidget(m_TerritoryInfoUIBGSprite, panelWdithSize - 90f, m_territoryInfoUIHeight + 100f);
		GL.Inst.StretchUIWidget(m_LordInfoContentsBGSprite, panelWdithSize - 90f - 40f, m_lordInfoUIHeight + 20f);
		GL.Inst.StretchUIWidget(m_AffairsInfoContentsBGSprite, panelWdithSize - 90f - 40f, m_affairsInfoUIHeight + 20f);
		GL.Inst.StretchUIWidget(m_TerritoryInfoContentsBGSprite, panelWdithSize - 90f - 40f, m_territoryInfoUIHeight + 20f);

		// The template's current size is the base for a uniform scale shared by all three sub
		// backgrounds, so they keep the same aspect and size.
		float subOrigWidth = m_LordInfoContentsSubBGSprite.width;
		float subOrigHeight = m_LordInfoContentsSubBGSprite.height;
		float subBgWidth = panelWdithSize - 90f - 40f;
		float subBgHeightL = (m_lordInfoUIHeight + 20f) * 2f / 3f;
		float subBgHeightA = (m_affairsInfoUIHeight + 20f) * 2f / 3f;
		float subBgHeightT = (m_territoryInfoUIHeight + 20f) * 2f / 3f;
		float subSizeL = subBgWidth / subOrigWidth;
		float subSizeH = subBgHeightL / subOrigHeight;
		float subSizeHHA = subBgHeightA / subOrigHeight;
		float subSizeHHT = subBgHeightT / subOrigHeight;
		// Each height limit is two thirds of its contents background. Example with a 200 × 100
		// template, width 1150 and section heights 120, 210 and 420: the factors are 5.75, 0.93,
		// 1.53 and 2.93, so all three become about 187 × 93.
		float subResultSize = Mathf.Min(subSizeL, subSizeH, subSizeHHA, subSizeHHT);
		GL.Inst.StretchUIWidget(m_LordInfoContentsSubBGSprite, subOrigWidth * subResultSize, subOrigHeight * subResultSize);
		GL.Inst.StretchUIWidget(m_AffairsInfoContentsSubBGSprite, subOrigWidth * subResultSize, subOrigHeight * subResultSize);
		GL.Inst.StretchUIWidget(m_TerritoryInfoContentsSubBGSprite, subOrigWidth * subResultSize, subOrigHeight * subResultSize);

		// 군주 정보 UI 사이즈 설정 세팅.
		float lordInfoUIHeight = m_LordInfoLordHeroItemBGBoxCollider.size.y + 10f;
		float affairsInfoUIHeight = NGUIMath.CalculateAbsoluteWidgetBounds(m_LordInfoUIObj.transform).size.y + 10f;
		float territoryInfoUIHeight = NGUIMath.CalculateAbsoluteWidgetBounds(m_AffairsInfoUIObj.transform).size.y + 10f;
		float normalInfoUIHeight = NGUIMath.CalculateAbsoluteWidgetBounds(m_TerritoryInfoUIObj.transform).size.y + 10f;

		// 서브 배경 위치 조정.
		pos = m_LordInfoContentsSubBGSpriteObj.transform.localPosition;
		// With subBgWidth 1150 and sub height about 93, the lord sub background sits at x 575 and
		// y = -(140 - 93) / 2, about -23.
		pos.x = subBgWidth / 2f;
		pos.y = -(m_lordInfoUIHeight + 20f - subOrigHeight * subResultSize) / 2f;
		m_LordInfoContentsSubBGSpriteObj.transform.localPosition = pos;
		pos = m_AffairsInfoContentsSubBGSpriteObj.transform.localPosition;
		pos.x = subBgWidth / 2f;
		pos.y = -(m_affairsInfoUIHeight + 20f - subOrigHeight * subResultSize) / 2f;
		m_AffairsInfoContentsSubBGSpriteObj.transform.localPosition = pos;
		pos = m_TerritoryInfoContentsSubBGSpriteObj.transform.localPosition;
		pos.x = subBgWidth / 2f;
		pos.y = -(m_territoryInfoUIHeight + 20f - subOrigHeight * subResultSize) / 2f;
		m_TerritoryInfoContentsSubBGSpriteObj.transform.localPosition = pos;

		// The trailing 10 gap is dropped from the total. Example: heights 160, 230, 320 and 530
		// give an overall background height of 1230.
		float totalHeight = lordInfoUIHeight + affairsInfoUIHeight + territoryInfoUIHeight + normalInfoUIHeight;
		totalHeight -= 10f;

		GL.Inst.StretchUIWidget(m_LordInfoBGSprite, panelWdithSize - 90f, totalHeight);

		pos = m_LordInfoUIObj.transform.localPosition;
		// Sections stack downward from the hero item. Continuing the example, LordInfoUI goes to y
		// -160, AffairsInfoUI to -390 and TerritoryInfoUI to -710; the last measured height only
		// enlarges the overall background.
		pos.y = -lordInfoUIHeight;
		m_LordInfoUIObj.transform.localPosition = pos;
		pos = m_AffairsInfoUIObj.transform.localPosition;
		pos.y = -(lordInfoUIHeight + affairsInfoUIHeight);
		m_AffairsInfoUIObj.transform.localPosition = pos;
		pos = m_TerritoryInfoUIObj.transform.localPosition;
		pos.y = -(lordInfoUIHeight + affairsInfoUIHeight + territoryInfoUIHeight);
		m_TerritoryInfoUIObj.transform.localPosition = pos;
	}

	/// <summary>
	/// 리스트 아이템 삭제.
	/// </summary>
	void ClearListItem()
	{
		// Resetting the load flag here makes the next SetLordHeroListItem do a full
		// SetRecyclerView build. The scroll bar and message stay hidden until ShowEmptyMessageUI
		// sets them.
		GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
		m_IsHeroManageLoad = false;
		m_ScrollBarUIObj.SetActive(false);
		m_ItemPanelObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
	}

	/// <summary>
	/// 군주 리스트 아이템 설정.
	/// </summary>
	void SetLordHeroListItem()
	{
		// Each call rereads the movable heroes from the territory data, so a rebuild or update
		// reflects current hire state.
		List<TerritoryHeroData> heroDataList = m_TerritoryData.GetMovableHeroDataList(false);

		if (m_IsHeroManageLoad == false) {
			m_IsHeroManageLoad = true;
			// The recycler is given the list clip height as its view height and the hero
			// background collider height as the row height.
			SetRecyclerView<TerritoryHeroData, CastleHeroItemUI>(m_ItemPanelObj, m_HeroItemSrcObj, m_ItemPanel.baseClipRegion.w, m_HeroItemBGBoxCollider.size.y, heroDataList);
		} else {
			UpdateRecyclerView<TerritoryHeroData, CastleHeroItemUI>(heroDataList, false);
		}
	}

	/// <summary>
	/// 뷰 UI 데이터 설정.
	/// </summary>
	/// <param name="itemUIObj">Item user interface object.</param>
	/// <param name="itemDataObj">Item data object.</param>
	/// <typeparam name="T">RecyclerView.ViewItemData.</typeparam>
	/// <typeparam name="U">RecyclerView.ViewItemUI.</typeparam>
	protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		// Only the LordManage tab fills items. Each item gets the list width, the territory, its
		// hero, and the two callbacks that rebuild the list or sync tab indices.
		switch (m_InfoPopup.ActiveTab) {
			case GLEnum.ShrineInfoType.LordManage : {
				CastleHeroItemUI itemUI = itemUIObj as CastleHeroItemUI;
					TerritoryHeroData itemData = itemDataObj as TerritoryHeroData;
				itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
				itemUI.m_TerritoryData = m_TerritoryData;
				itemUI.m_HeroUnitData = itemData;
				itemUI.CompletedHireLordHeroCallback = UpdateHireLordHero;
				itemUI.m_TabChangeCallBack = UpdateItemTabSection;
				break;
			}
			default :
				break;
		}
	}

	/// <summary>
	/// 빈 메시지 UI 노출.
	/// </summary>
	/// <param name="isEmpty">If set to <c>true</c> is empty.</param>
	protected override void ShowEmptyMessageUI(bool isEmpty)
	{
		GLEnum.MessageStringType theMessage = GLEnum.MessageStringType.None;
		switch (m_InfoPopup.ActiveTab) {
			case GLEnum.ShrineInfoType.LordManage :
				theMessage = GLEnum.MessageStringType.NoLordAbleHeroMessage;
				// The lord info button is shown only when the list has heroes.
				m_LordInfoBtnObj.SetActive(isEmpty == false);
				break;
			default :
				break;
		}
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(theMessage);
		m_MessageUIObj.SetActive(isEmpty);
		// The scroll bar and the empty message are always opposite: exactly one is visible.
		m_ScrollBarUIObj.SetActive(!isEmpty);
	}

	/// <summary>
	/// 스크롤 값 갱신 이벤트.
	/// 일정 높이 이하 아이템 로딩 이벤트.
	/// </summary>
	protected override void OnScrollValueChange()
	{
		// Scroll-triggered base handling runs only on the LordManage tab, so scrolling elsewhere
		// does not reach the base class.
		switch (m_InfoPopup.ActiveTab) {
			case GLEnum.ShrineInfoType.LordManage :
				base.OnScrollValueChange();
				break;
			default :
				break;
		}
	}

	/// <summary>
	/// 에러 알림 콜백.
	/// </summary>
	/// <param name="ok">If set to <c>true</c> ok.</param>
	void ErrorAlertCallBack(bool ok)
	{
		// The ok value is ignored. Any error alert hides the loading popup and closes the whole
		// info popup.
		GL.Inst.HideLoadingPopup();
		m_InfoPopup.ClosePopup();
	}

	/// <summary>
	/// 군주 정보 버튼 클릭.
	/// </summary>
	void OnLordInfoBtnClick()
	{
		// The guard means that by the time SetLordInfoUI flips the flag, it always goes from false
		// to true.
		if (m_InfoPopup.ActiveTab != GLEnum.ShrineInfoType.LordManage || m_IsShowLordInfo == true) {
			return;
		}

		SetLordInfoUI();
	}

	/// <summary>
	/// 군주 정보 보기.
	/// </summary>
	void SetLordInfoUI()
	{
		// The flag flips before SetLordInfoItemUIData, which returns early while the flag is
		// false. Reversing the order would leave the lord item without data.
		m_IsShowLordInfo = !m_IsShowLordInfo;
		m_LordInfoBtnObj.SetActive(false);
		SetLordInfoItemUIData();
		SetShowLordItemUI(m_IsShowLordInfo);
	}

	/// <summary>
	/// LordItemUI 닫기 콜백.
	/// </summary>
	void CloseLordItemUICallBack()
	{
		// Passed to the lord item as its close callback. It collapses the item and restores the
		// button hidden by SetLordInfoUI.
		m_IsShowLordInfo = false;
		m_LordInfoBtnObj.SetActive(true);
		SetShowLordItemUI(m_IsShowLordInfo);
	}

	/// <summary>
	/// 군주 아이템 UI 데이터 갱신.
	/// </summary>
	void SetLordInfoItemUIData()
	{
		if (m_IsShowLordInfo == false) {
			return;
		}

		// The component is added once to the lord item template. Its close callback and hero are
		// set while the object is still inactive, and SetShowLordItemUI activates it afterwards.
		if (m_LordHeroItemUI == null) {
			m_LordHeroItemUI = m_LordItemSrcObj.AddComponent<CastleLordHeroSimpleItemUI>();
			m_LordHeroItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			m_LordHeroItemUI.m_TerritoryData = m_TerritoryData;
			m_LordHeroItemUI.m_CloseCallBack = CloseLordItemUICallBack;
			m_LordHeroItemUI.m_HeroUnitData = m_TerritoryData.GetLordHero();
		} else {
			// Later calls only refresh the existing component with the territory's current lord
			// hero.
			m_LordHeroItemUI.UpdateItemUI(m_TerritoryData.GetLordHero());
		}
	}

	/// <summary>
	/// LordItemUI 보이기 세팅처리.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	void SetShowLordItemUI(bool isShow)
	{
		m_LordItemSrcObj.SetActive(isShow);

		// Example with a lord collider height of 120: showing moves the list panel down by (120 +
		// 10) / 2 = 65, and hiding returns it to y 0.
		Vector3 tempLocalPos = m_ItemPanelUIObj.transform.localPosition;
		tempLocalPos.y = isShow == false ? 0f : -1f * (m_LordItemBGBoxCollider.size.y + 10f) * 0.5f;
		m_ItemPanelUIObj.transform.localPosition = tempLocalPos;

		Vector4 tempPanelVector4 = m_ItemPanel.baseClipRegion;
		// With a default height of 600 and a collider height of 120, the shown state gives 600 -
		// 120 + 10 = 490. Hiding restores the height captured in DoStretch.
		tempPanelVector4.w = isShow == false ? m_ItemPanelDefaultHeightSize : m_ItemPanelDefaultHeightSize - m_LordItemBGBoxCollider.size.y + 10f;
		m_ItemPanel.baseClipRegion = tempPanelVector4;

		if (isShow == false) {
			// Only on hide is the scroll view reset, so the list snaps back to its start once the
			// clip region grows again.
			m_ItemDraggablePanel.ResetPosition();
		}
	}

} // ShrineInfoPopupContentsUI
