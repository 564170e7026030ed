/*
 * Shows a popup about a single hero item. It builds the NextRollbookItemPopup prefab under the
 * game UI root, attaches a NextRollbookItemPopupContentsUI to the ContentsUI node and passes it
 * the item data. The caller must set m_HeroItemData before InitScripts copies it across, and
 * FindGameObjects must have found m_ContentsUIObj first. The other overrides only forward to the
 * base class.
 */
using UnityEngine;

public class NextRollbookItemPopup : ScalablePopupBase
{
	public HeroItemData				m_HeroItemData				= null;
	
	private NextRollbookItemPopupContentsUI		m_ContentsUI			= null;
	
	private GameObject					m_ContentsUIObj			= null;

	//=======================================================================================
	// 초기화
	//=======================================================================================
	
	public override void LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}
	
	//=======================================================================================
	// 정리
	//=======================================================================================
	
	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}
	
	protected override void HidePopup()
	{
		base.HidePopup();
	}
	
	/*********************************************************************************
		각 팝업 특성에 맞게 함수를 정의해야 하는 부분 시작
	*********************************************************************************/
	
	//---------------------------------------------------------------------------------------
	// 변수 초기화
	//---------------------------------------------------------------------------------------
	protected override void InitVariables()
	{
		base.InitVariables();
	}
	
	//---------------------------------------------------------------------------------------
	// GameObject 찾기
	//---------------------------------------------------------------------------------------
	protected override void FindGameObjects()
	{
		m_PopupRootObj		= Instantiate(Resources.Load("Prefabs/Popup/NextRollbookItemPopup")) as GameObject;
		m_PopupRootObj.transform.parent			= GL.Inst.GameUIRootObj.transform;
					
		m_PopupPanelObj			= m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		// Contents
		m_ContentsUIObj				= m_PopupPanelObj.transform.Find("Anchor_MM/Offset/ContentsUI").gameObject;
		
		base.FindGameObjects();
	}

	//---------------------------------------------------------------------------------------
	// 스크립트 초기화
	//---------------------------------------------------------------------------------------
	protected override void InitScripts()
	{
		// Contents
		m_ContentsUI					= m_ContentsUIObj.AddComponent<NextRollbookItemPopupContentsUI>();
		m_ContentsUI.m_NextRollbookItemPopup	= this;
		// Only a reference is passed; the contents read the item's name and sprite from it in
		// their Start.
		m_ContentsUI.m_HeroItemData				= m_HeroItemData;
		
		base.InitScripts();
	}
}
