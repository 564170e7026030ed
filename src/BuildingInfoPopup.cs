/*
 * Shows the info popup for a building already placed on a selected land. It loads the popup
 * prefab, adds the contents component, and fills the shared frame with that building's name, tip
 * and a single tab. Each of the five button handlers plays the normal button sound, then forwards
 * the stored land data to a callback the caller assigned. Build, cancel and destroy also pass this
 * popup along. A handler whose callback is unset only plays the sound. SelectedLandData must be
 * set before the frame data is filled, because SetCommonFrameUIData and
 * SetTipSpaceForDestoryButton read its Building.
 */
using UnityEngine;
using System;


public class BuildingInfoPopup : TabbedFramePopupBase
{
	private GameObject m_ContentsUIObj = null;
	private BuildingInfoPopupContentsUI m_ContentsUI = null;
	
	private Action<TerritoryData.LandData, PopupBase> m_BuildBtnClickCallBack = null;
	private Action<TerritoryData.LandData> m_ImmediateBtnClickCallBack = null;
	private Action<TerritoryData.LandData, PopupBase> m_CancelBtnClickCallBack = null;
	private Action<TerritoryData.LandData> m_ReduceBtnClickCallBack = null;
	private Action<TerritoryData.LandData, PopupBase> m_DestroyBtnClickCallBack = null;

	/// <summary>
	/// The land whose building is shown; every handler forwards this, not the BuildingData it
	/// receives.
	/// </summary>
	private TerritoryData.LandData m_SelectedLandData = null;
	
	public override void
	LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void
	LateLoadPopup()
	{
		base.LateLoadPopup();
	}

	public override void 
	DestroyPopup()
	{
		base.DestroyPopup();
	}
	
	public Action<TerritoryData.LandData, PopupBase> BuildBtnClickCallBack	{ get{ return m_BuildBtnClickCallBack; } set{ m_BuildBtnClickCallBack = value; } }
	public Action<TerritoryData.LandData> ImmediateBtnClickCallBack			{ get{ return m_ImmediateBtnClickCallBack; } set{ m_ImmediateBtnClickCallBack = value; } }
	public Action<TerritoryData.LandData, PopupBase> CancelBtnClickCallBack	{ get{ return m_CancelBtnClickCallBack; } set{ m_CancelBtnClickCallBack = value; } }
	public Action<TerritoryData.LandData> ReduceBtnClickCallBack			{ get{ return m_ReduceBtnClickCallBack; } set{ m_ReduceBtnClickCallBack = value; } }
	public Action<TerritoryData.LandData, PopupBase> DestroyBtnClickCallBack{ get{ return m_DestroyBtnClickCallBack; } set{ m_DestroyBtnClickCallBack = value; } }

	public TerritoryData.LandData SelectedLandData{ get{ return m_SelectedLandData; } set{ m_SelectedLandData = value; } }
	
	
	/// <summary>
	/// Takes BuildingData only to match the state UI's button callbacks wired in
	/// BuildingInfoPopupContentsUI; the argument is ignored and the stored land plus this popup are
	/// handed on.
	/// </summary>
	public void
	OnBuildBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(m_BuildBtnClickCallBack != null)
			m_BuildBtnClickCallBack(m_SelectedLandData, this);
	}
	
	public void
	OnImmediateBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(m_ImmediateBtnClickCallBack != null)
			m_ImmediateBtnClickCallBack(m_SelectedLandData);
	}

	public void
	OnCancelBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(m_CancelBtnClickCallBack != null)
			m_CancelBtnClickCallBack(m_SelectedLandData, this);
	}

	public void
	OnReduceBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(m_ReduceBtnClickCallBack != null)
			m_ReduceBtnClickCallBack(m_SelectedLandData);
	}

	public void
	OnDestroyBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(m_DestroyBtnClickCallBack != null)
			m_DestroyBtnClickCallBack(m_SelectedLandData, this);
	}


	// ProtectedMethod ------------------------------------------
	protected override void
	FindGameObjects()
	{
		// transform.Find returns null for a missing child, so a prefab without PopupPanel or
		// ContentsUI throws NullReferenceException on .gameObject here.
		m_PopupRootObj		= Instantiate(Resources.Load("Prefabs/Popup/" + "BuildingInfoPopup")) as GameObject;
		m_PopupRootObj.transform.parent= GL.Inst.GameUIRootObj.transform;
		
		m_PopupPanelObj		= m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_ContentsUIObj		= m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();	
	}
	
	protected override void
	InitScripts()
	{
		m_ContentsUI						= m_ContentsUIObj.AddComponent<BuildingInfoPopupContentsUI>();
		// The contents component reads SelectedLandData and the On...BtnClick handlers through
		// this reference in its Start, so it has to be assigned before that Start runs.
		m_ContentsUI.m_InfoPopup			= this;

		base.InitScripts();
	}

	protected override void
	SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
		m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;


	// This popup always has exactly one tab, whose title is looked up at index 0.
	string[] tabTitles = new string[]
	{
		GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.BuildingInfoPopup, 0),
	};
	m_CommonFrameUI.TabTitles = tabTitles;
	m_CommonFrameUI.ActiveTab = 0;
	
	this.SetTipSpaceForDestoryButton();
	}

	private void
	SetTipSpaceForDestoryButton()
	{
		// Warehouse and TradingPost get 120 units of tip space; every other building type gets 0.
		switch(m_SelectedLandData.Building.BuildingType)
		{
			case GLEnum.BuildingType.Warehouse:
			case GLEnum.BuildingType.TradingPost:
			{
				m_CommonFrameUI.TipSpace = 120f;
			}
			break;
			
			default:
			{
				m_CommonFrameUI.TipSpace = 0f;
			}
			break;
		}
	}
}
