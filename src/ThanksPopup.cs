/*
 * Builds the thanks popup. FindGameObjects instantiates the prefab from Resources under the game
 * UI root and locates the panel and contents node before calling the base. InitScripts attaches
 * the contents component and gives it a back-reference to this popup before calling the base.
 */
using UnityEngine;

public class ThanksPopup : ScalablePopupBase 
{
	GameObject m_ContentsUIObj;
	ThanksPopupContentsUI m_ContentsUI;
	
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
	
	protected override void FindGameObjects ()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ThanksPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("Anchor_MM/Offset").gameObject;
		
		base.FindGameObjects ();
	}
	
	protected override void InitScripts ()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<ThanksPopupContentsUI>();
		m_ContentsUI.m_ThanksPopup = this;
		
		base.InitScripts ();
	}
}
