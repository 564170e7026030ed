using UnityEngine;
using System;


/// <summary>
/// Popup listing the current territory's basic and special resources. Size comes from the constants
/// below, the body from ResourceInfoPopupContentsUI.
/// </summary>
public class ResourceInfoPopup : MiniFramePopupBase 
{
	//======================================================
	// 상수 선언부, Enum
	//======================================================
	private const float POPUP_WIDTH = 780F;						// 팝업 창 가로 사이즈
	private const float POPUP_HEIGHT = 575F;					// 팝업 창 세로 사이즈
	//======================================================
	// 클래스 선언부
	//======================================================



	//======================================================
	// 프로퍼티, 맴버변수 선언부
	//======================================================
	private GameObject m_ContentsUIObj;							// 컨텐츠 UI부 오브젝트
	private ResourceInfoPopupContentsUI m_ContentsUI;			// 컨텐츠 UI부 스크립트

	/// <summary>
	/// Read once in the constructor, so the popup keeps showing the territory that was current when
	/// it was created.
	/// </summary>
	private TerritoryData m_TerritoryData;                      // 영지 정보



	//======================================================
	// 생성자, 소멸자 선언부
	//======================================================
	public ResourceInfoPopup()
	{
		// 보유하고 있는 자원 데이터
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}



	// 초기화 작업을 한 번 더 해줄 필요가 있는 경우 여기서 처리(게임 오브젝트 복사 한 직후 호출 됨)
	public override void LateLoadPopup()
	{
		base.LateLoadPopup();

	}



	// 팝업창 파괴
	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}
		


	//======================================================
	// private 함수
	//======================================================
	// 변수 초기화
	protected override void InitVariables()
	{
		base.InitVariables();

		// Must be set before InitScripts, which copies these sizes into the contents script.
		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}
	
	
	// 팝업창 안의 게임 오브젝트 참조
	protected override void FindGameObjects()
	{
		// Resource path must match the prefab location, or Instantiate gets null and the next line
		// throws.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ResourceInfoPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;


		// The prefab must have PopupPanel/ContentsUI; Find returns null otherwise and .gameObject
		// throws.
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;


		// Called last so the base class sees the root and panel objects already assigned.
		base.FindGameObjects();
	}
	

	// 각종 스크립트 init
	protected override void InitScripts()
	{
		// The contents script's fields are filled here, before its Start runs on a later frame, so
		// it never reads them unset.
		m_ContentsUI = m_ContentsUIObj.AddComponent<ResourceInfoPopupContentsUI>();
		m_ContentsUI.m_ResourceInfoPopup = this;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;
		m_ContentsUI.m_PopupWidth = m_PopupWidth;
		m_ContentsUI.m_PopupHeight = m_PopupHeight;

		// Base runs after the contents script exists and is wired.
		base.InitScripts();
	}
	
	
	// 프레임 데이터 셋팅
	protected override void SetCommonFrameUIData()
	{
		// 타이틀
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ResourceInfoPopup);
	}
}
