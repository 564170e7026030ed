/*
 * Shows a small framed popup with one building's profile. The caller sets CurrentTerritoryData and
 * SelectedBuildingData, and InitScripts copies them, together with the frame's width and height,
 * into the contents component. The contents' UpdateUIData is subscribed to the territory's
 * BuildingCompleteCallBack in LateLoadPopup and removed in DestroyPopup, so the profile refreshes
 * when a building finishes. The title comes from the localized popup title.
 */
using UnityEngine;


public class BuildingProfilePopup : MiniFramePopupBase
{
	private GameObject							m_ContentsUIObj = null;
	private BuildingProfilePopupContentsUI		m_ContentsUI = null;
	
	private TerritoryData						m_CurrentTerritoryData = null;
	private BuildingData						m_SelectedBuildingData = null;	
	
	public override void
	LateLoadPopup()
	{
		// Needs CurrentTerritoryData set by the caller and m_ContentsUI created by InitScripts; it
		// dereferences both.
		m_CurrentTerritoryData.BuildingCompleteCallBack	+= m_ContentsUI.UpdateUIData;
		
		base.LateLoadPopup();
	}

	public override void
	DestroyPopup()
	{
		m_CurrentTerritoryData.BuildingCompleteCallBack	-= m_ContentsUI.UpdateUIData;
		
		base.DestroyPopup();
	}
		
	public TerritoryData CurrentTerritoryData	{ get{ return m_CurrentTerritoryData; } set{ m_CurrentTerritoryData = value; } }
	public BuildingData SelectedBuildingData	{ get{ return m_SelectedBuildingData; } set{ m_SelectedBuildingData = value; } }
	
	// ProtectedMethod ------------------------------------------
	protected override void
	FindGameObjects()
	{
		m_PopupRootObj		= Instantiate(Resources.Load("Prefabs/Popup/" + "BuildingProfilePopup")) as GameObject;
		m_PopupRootObj.transform.parent= GL.Inst.GameUIRootObj.transform;
		
		m_PopupPanelObj		= m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_ContentsUIObj		= m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();	
	}
	
	protected override void
	InitScripts()
	{
		m_ContentsUI						= m_ContentsUIObj.AddComponent<BuildingProfilePopupContentsUI>();
		// These are copied once, so setting the properties after InitScripts does not reach the
		// contents component.
		m_ContentsUI.m_TerritoryData		= m_CurrentTerritoryData;
		m_ContentsUI.m_BuildingData			= m_SelectedBuildingData;
		// The frame size from the base class is passed along so the contents component has the
		// popup's dimensions.
		m_ContentsUI.m_PopupWidth		= m_PopupWidth;
		m_ContentsUI.m_PopupHeight		= m_PopupHeight;
		
		
		base.InitScripts();
	}

	protected override void
	SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.BuildingProfilePopup);
	}
}
