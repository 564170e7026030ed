/*
 * Shows details of a dispatched hero in a movable popup. The constructor records the current
 * territory, FindGameObjects builds the prefab and a mini frame, and InitScripts wires both the
 * frame and a contents component. LateLoadPopup then titles the frame by ownership. The close
 * button and a background click both close the popup.
 */
using System;
using UnityEngine;

public class DispatchDetailPopup : MovablePopupBase
{
	public DispatchHeroData m_DispatchHeroData;
	public bool m_IsMine;
	
	private GameObject m_CommonFrameUIObj;
	private PopupCommonMiniFrameUI m_CommonFrameUI;
	
	private GameObject m_ContentsUIObj;
	private DispatchDetailPopupContentsUI m_ContentsUI;
	
	private TerritoryData m_CurrTerritoryData;

	public DispatchDetailPopup()
	{
		// The territory is read once at construction and handed to the contents in InitScripts.
		m_CurrTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}
	
	public override void LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void LateLoadPopup()
	{
		// This uses m_CommonFrameUI, so InitScripts must have run first; m_IsMine chooses the
		// dispatching or the dispatched title.
		if( m_IsMine )
			m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_DispatchingHero);
		else
			m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_DispatchedHero);
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}
	
	protected override void FindGameObjects()
	{
		m_PopupRootObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/DispatchDetailPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		
		m_CommonFrameUIObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/Common/CommonMiniFrameUI")) as GameObject;
		m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
		// The frame is placed at z position 0 within the popup panel.
		SetObjectZPos(m_CommonFrameUIObj, 0);
		
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		
		base.FindGameObjects();
	}
	
	protected override void InitScripts()
	{
		m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMiniFrameUI>();
		m_CommonFrameUI.m_CloseBtnClickCallBack = ClosePopup;
		// The frame is sized to the full UI camera screen, not to fixed dimensions.
		m_CommonFrameUI.m_PopupWidth = GL.Inst.UICameraScreenSize.x;
		m_CommonFrameUI.m_PopupHeight = GL.Inst.UICameraScreenSize.y;
		
		m_ContentsUI = m_ContentsUIObj.AddComponent<DispatchDetailPopupContentsUI>();
		m_ContentsUI.m_MainPopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_CurrTerritoryData;
		m_ContentsUI.m_DispatchHeroData = m_DispatchHeroData;
		
		base.InitScripts();
	}
	
	protected override void OnBGClick()
	{
		ClosePopup();
	}
}
