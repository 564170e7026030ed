/*
 * Sets up the hero training popup on top of MiniFramePopupBase by overriding its hooks. These
 * hooks set the size, load the prefab under the game UI root, attach HeroTrainingPopupContentsUI
 * and fill it with data, and set the title. The hero data setter also passes the value to the
 * contents UI once that component exists. LateLoadPopup adds the contents' ResetHeroUnitData to
 * the territory's HeroDataUpdatedCallBack, and DestroyPopup removes it. For the removal to work,
 * m_TerritoryData must be the same object at both points.
 */
using UnityEngine;
using System;

//-------------------------------------------------------------------
// 
//
// 영웅 전석 교육 팝업
//
//-------------------------------------------------------------------
public class HeroTrainingPopup : MiniFramePopupBase
{
	//------------------------------------------------------------------------------------------------------
	// 팝업 크기 
	//------------------------------------------------------------------------------------------------------
	private const float POPUP_WIDTH = 700;
	/// <summary>
	/// These sizes take effect through InitVariables.
	/// </summary>
	private const float POPUP_HEIGHT = 620;

	//------------------------------------------------------------------------------------------------
	// UI 기본 컴포넌트 
	//	- Contents UI Object 
	//	- Contents Script
	//------------------------------------------------------------------------------------------------
	private GameObject			m_ContentsUIObj;
	private	HeroTrainingPopupContentsUI		m_ContentsUI;
	
	//------------------------------------------------------------------------------------------------
	// 인접한 건물의 정보 
	//	- TerritoryData		: 
	//	- HeroUnitData 		: 전석 교육 중인 Hero 정보 
	//	- UserInfoData 		: 연관 Complex Type
	//	- ManageInfoData 	: 
	//------------------------------------------------------------------------------------------------
	public TerritoryData				m_TerritoryData;
	private TerritoryHeroData			m_HeroUnitData;

	private ManageInfoData				m_ManageInfoData;	
	public UserInfoData					m_UserInfoData;	

	//------------------------------------------------------------------------------------------------
	// Getter, Setter 
	//------------------------------------------------------------------------------------------------
	public TerritoryHeroData		HeroTrainingUnitData
	{
		// If the value is set before InitScripts, it is only stored here, and InitScripts then
		// copies it into the new contents UI.
		get { return m_HeroUnitData; }
		set 
		{ 
			m_HeroUnitData = value;
			if( m_ContentsUI != null ) m_ContentsUI.m_HeroUnitData = m_HeroUnitData;
		}
	}

	//------------------------------------------------------------------------------------------------
	// Contructor
	//------------------------------------------------------------------------------------------------
	public HeroTrainingPopup() : base() 
	{ 
		// The manage data is captured at construction and passed to the contents UI in
		// InitScripts.
		m_ManageInfoData = DM.Inst.ManageData;
	}
	
	public override void LateLoadPopup()
	{
		// This needs m_TerritoryData to be set and InitScripts to have created m_ContentsUI, or
		// the subscription throws.
		m_TerritoryData.HeroDataUpdatedCallBack += m_ContentsUI.ResetHeroUnitData;
		base.LateLoadPopup();
	}

	public override void DestroyPopup() 
	{ 
		// This removes the same delegate that was added in LateLoadPopup, so a destroyed popup's
		// contents UI is no longer called when hero data changes.
		m_TerritoryData.HeroDataUpdatedCallBack -= m_ContentsUI.ResetHeroUnitData;
		base.DestroyPopup();
	}

	protected override void InitVariables()
	{
		// The base runs first so the constants below override whatever size it sets.
		base.InitVariables();
		
		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}
	
	protected override void FindGameObjects()
	{
		// Create Popup Object
		m_PopupRootObj = Instantiate( Resources.Load("Prefabs/Popup/HeroTrainingPopup") ) as GameObject;
		// Assigning transform.parent keeps the world transform.
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		
		//	Find Game Objects
		// Popup UI 
		// - Root
		// - Frame 
		// - Contents 

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		
		// The base call comes only after the root and panel objects are assigned.
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		// Super Find Game Objects 
		base.FindGameObjects();
	}

	//------------------------------------------------------------------------------------------------
	// Resource 모두 로드 되고, 초기화 된 이후 오브젝트에 스크립트 연결 
	// - 스크립트 참조 셋팅( 컨텐츠 갯수 만큼 )
	// ===============================================================================================
	protected override void InitScripts() 
	{
		// 기본 UI 
		// - Data UI 
		// - Pay UI 
		// - Button UI 
		m_ContentsUI = m_ContentsUIObj.AddComponent< HeroTrainingPopupContentsUI >();
		
		// m_PopupPanel is read from the base class at this point and passed on as the panel for
		// the contents.
		m_ContentsUI.m_HeroTrainingPopup = this;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;
		m_ContentsUI.m_HeroUnitData = m_HeroUnitData;
		
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_HeroTrainingPopupPanel = m_PopupPanel;
		
		m_ContentsUI.m_ManageInfoData = m_ManageInfoData;
		
		// The base InitScripts runs after the contents UI is fully set up.
		base.InitScripts();
	}
	
	protected override void SetCommonFrameUIData() 
	{ 
		m_CommonFrameUI.Title= GL.Inst.LocalStringMgr.GetPopupTitle( GLEnum.PopupType.HeroTrainingPopup );	
	}

	//------------------------------------------------------------------------------------------
	// 팝업 창 닫기 
	//------------------------------------------------------------------------------------------
	public void Close()
	{
		// This only hides the popup. The callback is removed in DestroyPopup, not here.
		HidePopup();
	}	
}
