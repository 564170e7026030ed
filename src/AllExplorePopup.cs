/*
 * Full-screen popup listing explore contents for the player's current territory, built on
 * MovablePopupBase. FindGameObjects instantiates the popup prefab under the game UI root and a
 * shared mini frame under its panel. InitScripts then attaches and wires the frame and contents
 * components, and LateLoadPopup sets the localized title. The popup closes from the frame's close
 * button or a background click.
 */
using System;
using UnityEngine;


public class AllExplorePopup : MovablePopupBase {

    private     GameObject                  m_CommonFrameUIObj;
    private     PopupCommonMiniFrameUI      m_CommonFrameUI;

    private     GameObject                  m_ContentsUIObj;
    private		AllExplorePopupContentsUI   m_ContentsUI;


    private		TerritoryData				m_CurrTerritoryData;


    /// <summary>
    /// The territory is captured once, at construction, so the contents show whichever territory
    /// was current when the popup was created.
    /// </summary>
    public AllExplorePopup () {

        m_CurrTerritoryData =	DM.Inst.UserInfoData.CurrTerritoryData;
    }

    public override void LoadPopup () {
	
		base.LoadPopup();
	}

	public override void LateLoadPopup () {
	
        // Relies on m_CommonFrameUI, which exists only after InitScripts has run.
        m_CommonFrameUI.Title		=	GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.AllExplorePopup);
		base.LateLoadPopup();
	}

	public override void DestroyPopup () {

		base.DestroyPopup();
	}


	protected override void FindGameObjects () {

		m_PopupRootObj		=	UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/AllExplorePopup")) as GameObject;
		m_PopupRootObj.transform.parent	=	GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj		=	m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_CommonFrameUIObj	=	UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/Common/CommonMiniFrameUI")) as GameObject;
        m_CommonFrameUIObj.transform.parent =   m_PopupPanelObj.transform;
		SetObjectZPos(m_CommonFrameUIObj, 0f);

		m_ContentsUIObj		=	m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts () {

		m_CommonFrameUI		=	m_CommonFrameUIObj.AddComponent<PopupCommonMiniFrameUI>();
		m_CommonFrameUI.m_CloseBtnClickCallBack     =   new Action(ClosePopup);
        // The frame is sized to the whole UI camera screen.
        m_CommonFrameUI.m_PopupWidth				=   GL.Inst.UICameraScreenSize.x;
        m_CommonFrameUI.m_PopupHeight				=   GL.Inst.UICameraScreenSize.y;

        m_ContentsUI					=	m_ContentsUIObj.AddComponent<AllExplorePopupContentsUI>();
        m_ContentsUI.m_ActionPopup		=	this;
        m_ContentsUI.m_ActionPopupPanel	=	m_PopupPanel;
        m_ContentsUI.m_TerritoryData	=	m_CurrTerritoryData;

		base.InitScripts();
	}

	protected override void OnBGClick ()
	{
		ClosePopup();	
	}

    public void SetTitile(string titleText) {
        m_CommonFrameUI.Title   =   titleText;
    }
}
