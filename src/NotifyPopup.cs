/*
 * Shows a notice popup built from the NotifyPopup prefab. A NotifyPopupContentsUI on its
 * ContentsUI node gets this popup and the base class's m_PopupPanel. A caller may set
 * m_CloseCallBack, which runs while the popup is destroyed, before the base class cleans up.
 * OnCloseBtnClick offers a public way to hide the popup.
 */
using UnityEngine;

public class NotifyPopup : ScalablePopupBase
{
	//=======================================================================================
	// 변수
	//=======================================================================================
	public System.Action m_CloseCallBack = null;	// 종료시 호출하는 콜백
	
	//=======================================================================================
	// Game UI
	//=======================================================================================
	// UIRoot
	// ㄴPopupPanel
	//   ㄴContentsUI
		
	private GameObject				m_ContentsUIObj		= null;
	private NotifyPopupContentsUI	m_ContentsUI		= null;
	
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
		// The callback runs at most once. It is cleared after the call, so a second DestroyPopup
		// finds null and skips it.
		if(m_CloseCallBack != null)
		{
			m_CloseCallBack();
		}

		m_CloseCallBack = null;
		
		base.DestroyPopup();
	}
	
	/// <summary>
	/// Public entry to the protected HidePopup.
	/// </summary>
	public void OnCloseBtnClick()
	{
		HidePopup();
	}
	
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
		// Prefab이 생성되기 전에는 m_PopupPanelObj는 물론 m_PopupBGPlaneSprite도 NULL
		m_PopupRootObj		= Instantiate(Resources.Load("Prefabs/Popup/NotifyPopup")) as GameObject;
		m_PopupRootObj.transform.parent			= GL.Inst.GameUIRootObj.transform;
					
		m_PopupPanelObj				= m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		// Here ContentsUI sits directly under PopupPanel, not under an anchor node.
		m_ContentsUIObj				= m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	//---------------------------------------------------------------------------------------
	// 스크립트 초기화
	//---------------------------------------------------------------------------------------
	protected override void InitScripts()
	{
		// ContentsUIObj		
		m_ContentsUI				= m_ContentsUIObj.AddComponent<NotifyPopupContentsUI>();
		m_ContentsUI.m_NotifyPopup	= this;
		// Hands over m_PopupPanel as the base class holds it when InitScripts runs.
		m_ContentsUI.m_NotifyPopupPanel	= m_PopupPanel;
		
		base.InitScripts();
	}
}
