using System;
using System.Collections.Generic;
using UnityEngine;

/*
 길드 건물 관리 컨텐츠 팝업
*/

public class GuildBuildingMngPopup : TabbedFramePopupBase
{	
	//DataManager 참조용 객체들
	private GuildData.GuildCodeData  m_GuildCodeData;
	private GuildData				   	 	 m_GuildData;
	private GuildData.MyGuildData 	 m_MyGuildData;

	// UI 게임오브젝트 객체들
	private GameObject m_ContentsUIObj   = null;
	
	// UI 컨트롤에 필요한 변수들
	private GuildBuildingMngPopupContentsUI m_ContentsUI = null;
	private GLEnum.GuildBuildingMngType 		m_ActivatedTab;		// Active Tab
	private Dictionary<GLEnum.GuildBuildingMngType, int>  m_TabIndexDict;	// TabIndex Dictionary

  /// <summary>
  /// The constructor caches the guild data references and leaves the tab at None, so
  /// SetCommonFrameUIData can tell whether a caller chose a tab before loading.
  /// </summary>
  public GuildBuildingMngPopup()
	{
		m_GuildCodeData = DM.Inst.GuildCodeData;
		m_GuildData		  = DM.Inst.GuildData;
		m_MyGuildData	  = DM.Inst.GuildData.MyGuild;

		m_ActivatedTab = GLEnum.GuildBuildingMngType.None;	// Tab UI 를 초기화 하기 위한 세팅
		m_TabIndexDict = new Dictionary<GLEnum.GuildBuildingMngType, int>();
	}

	/// <summary>
	/// Callbacks are registered here rather than in the constructor because m_ContentsUI exists
	/// only after InitScripts has run.
	/// </summary>
	public override void LateLoadPopup()	// 분할로딩시의 로딩 함수
	{
		// event callback 등록
		m_GuildData.MyGuildBuildingCompleteCallBack	+= m_ContentsUI.UpdateItemUIStates;
		m_GuildData.MyGuildBuildingUpdateCallBack	  += m_ContentsUI.UpdateItemUIStates;
		
		base.LateLoadPopup();
	}

	/// <summary>
	/// This removes exactly the two handlers added in LateLoadPopup, so the shared GuildData events
	/// keep no reference to a destroyed contents UI.
	/// </summary>
	public override void DestroyPopup()
	{
		// event callback 해제
		m_GuildData.MyGuildBuildingCompleteCallBack	  -= m_ContentsUI.UpdateItemUIStates;
		m_GuildData.MyGuildBuildingUpdateCallBack	    -= m_ContentsUI.UpdateItemUIStates;
		
		base.DestroyPopup();
	}

	// Active Tab
	public GLEnum.GuildBuildingMngType ActiveTab
	{
		// Before loading completes, the setter only records the tab, and SetCommonFrameUIData
		// applies it later.
		set
		{
			m_ActivatedTab = value;
			
			// 팝업이 불러져 왔을 때만 update
			if (m_LoadPopupComplete == true)
			{
				int idx = 0;
				// If the tab is not in the dictionary, TryGetValue leaves idx at 0, so the frame
				// falls back to the first tab.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out idx);
				
				m_CommonFrameUI.ActiveTab = idx;
				m_ContentsUI.ActiveTab = m_ActivatedTab;

				// The shrine tab gets no tip spacing (0), and every other tab reserves 160 units.
				m_CommonFrameUI.TipSpace = (m_ActivatedTab == GLEnum.GuildBuildingMngType.Shrine) ? 0f : 160f;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildBuildingMngPopup, (int)m_ActivatedTab);
			}		
		}
		
		get{ return m_ActivatedTab; }
	}
	
	protected override void FindGameObjects()
	{
		// Instantiate : (프리팹, 부모 Transform 컴포넌트)
		m_PopupRootObj  = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/GuildBuildingMngPopup")) as GameObject;

		// Root 객체를 생성하자마자 GL.Inst.GameUIRootObj 의 자식으로 이동
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		//실제 Root 객체는 CommonPopupBase 클래스에서만 사용 아래 부터는 실제 팝업 객체 바로 아래를 Root 로 사용
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;		

		base.FindGameObjects();

	}
	
	protected override void InitScripts()
	{
		// 각 UI 에 붙이는 스크립트 처리	 
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildBuildingMngPopupContentsUI>();
		m_ContentsUI.m_GuildBuildingMngPopup         = this;
		m_ContentsUI.m_GuildBuildingMngPopupPanel    = m_PopupPanel;
		m_ContentsUI.m_GuildCodeData                 = m_GuildCodeData;
		m_ContentsUI.m_MyGuildData                   = m_MyGuildData;

		base.InitScripts();
	}

	// Common UI
	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildBuildingMngPopup);
		
		// Tab
		int tabCnt = 4;
		// Tab index i maps to GuildBuildingMngType value i, so the first four enum values must
		// match the tab order. The map is filled once per popup, and Add throws if this runs a
		// second time.
		string[] tabTitleArray = new string[tabCnt];
		for (int i = 0; i < tabCnt; ++i)
		{
			tabTitleArray[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.GuildBuildingMngPopup, i);
			m_TabIndexDict.Add((GLEnum.GuildBuildingMngType)i, i);
		}

		m_CommonFrameUI.TabTitles = tabTitleArray;

		// 지정된 Tab 이 있다면 활성화
		if (m_ActivatedTab != GLEnum.GuildBuildingMngType.None)
		{
			// This reapplies the tab chosen before loading, now that the tab indices exist.
			ActiveTab = m_ActivatedTab;
		}
	}
		
	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// 최초로 찾는것도 포함 시킴
		foreach (var type in m_TabIndexDict.Keys)
		{
			// This is a reverse lookup from a tab index to its type. Clicking the tab that is
			// already active still goes through the setter, so the list gets rebuilt.
			if (m_TabIndexDict[type] == index)
			{
				// 탭 변경
				ActiveTab = type;
				break;
			}
		}
	}
}
