/*
 * Builds the app access permission popup. FindGameObjects instantiates the prefab under the game
 * UI root and finds its panel and contents node. InitScripts then attaches the contents component
 * and gives it this popup and the popup panel before the base setup continues.
 */
using UnityEngine;

/// <summary>
/// 앱 접근 권한 팝업.
/// </summary>
public class AccessConfirmPopup : ScalablePopupBase
{	
	private GameObject						m_ContentsUIObj	= null;
	private AccessConfirmPopupContentsUI	m_ContentsUI	= null;	

	public AccessConfirmPopup() : base()
	{
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	protected override void InitVariables()
	{
		base.InitVariables();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = GameObject.Instantiate(Resources.Load("Prefabs/Popup/AccessConfirmPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// The contents component reads both references in its Start. It uses the panel to place
		// its item list above it, and the popup to close it.
		m_ContentsUI = m_ContentsUIObj.AddComponent<AccessConfirmPopupContentsUI>();
		m_ContentsUI.m_AccessConfirmPopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;

		base.InitScripts();
	}
}
