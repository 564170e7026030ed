/*
 * Shows a tabbed list of buildings that can be built, one tab per territory land type. With
 * SelectedLandType left at None it shows five tabs; otherwise it shows one tab for that type.
 * m_TabIndexDict maps each land type to its tab index, and OnTabBtnClick uses it to map a clicked
 * index back to a type. The ActiveTab setter pushes the type to the frame and the contents list
 * only after loading completes, and SetCommonFrameUIData reapplies a preselected tab. Territory
 * events are subscribed in LateLoadPopup and removed in DestroyPopup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class BuildingPopup : TabbedFramePopupBase
{
	private GameObject										m_ContentsUIObj = null;
	private BuildingPopupContentsUI							m_ContentsUI = null;
	
	private Action<GameObject, BuildingData, PopupBase>		m_BuildBtnClickCallBack = null;
	private Action<BuildingData>							m_ImmediateBtnClickCallBack = null;
	private Action<BuildingData, PopupBase>					m_CancelBtnClickCallBack = null;
	private Action<BuildingData>							m_ReduceBtnClickCallBack = null;

	private GameObject										m_SelectedLandObj = null;
	private GLEnum.TerritoryLandType						m_SelectedLandType = GLEnum.TerritoryLandType.None;
	private GLEnum.TerritoryLandType						m_ActivatedTab = GLEnum.TerritoryLandType.None;

	private Dictionary<GLEnum.TerritoryLandType, int>		m_TabIndexDict = new Dictionary<GLEnum.TerritoryLandType, int>();
	
	/// <summary>
	/// Read once when the popup object is constructed; a later change to CurrTerritoryData is not
	/// followed.
	/// </summary>
	private TerritoryData									m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	
	public override void
	LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void
	LateLoadPopup()
	{
		// m_ContentsUI must already be created by InitScripts here. A completed building refreshes
		// the existing rows' states, while a bought item rebuilds the list.
		m_TerritoryData.BuildingCompleteCallBack	+= m_ContentsUI.UpdateItemUIStates;
		m_TerritoryData.BuyItemDataCallBack			+= m_ContentsUI.ResetItemUIData;
		
		base.LateLoadPopup();
	}

	public override void
	DestroyPopup()
	{
		// Removes the same two handlers, so the territory data stops calling into the destroyed
		// contents UI.
		m_TerritoryData.BuildingCompleteCallBack	-= m_ContentsUI.UpdateItemUIStates;
		m_TerritoryData.BuyItemDataCallBack			-= m_ContentsUI.ResetItemUIData;
		
		base.DestroyPopup();
	}
	
	public Action<GameObject, BuildingData, PopupBase> BuildBtnClickCallBack	{ get{ return m_BuildBtnClickCallBack; } set{ m_BuildBtnClickCallBack = value; } }
	public Action<BuildingData> ImmediateBtnClickCallBack						{ get{ return m_ImmediateBtnClickCallBack; } set{ m_ImmediateBtnClickCallBack = value; } }
	public Action<BuildingData, PopupBase> CancelBtnClickCallBack				{ get{ return m_CancelBtnClickCallBack; } set{ m_CancelBtnClickCallBack = value; } }
	public Action<BuildingData> ReduceBtnClickCallBack							{ get{ return m_ReduceBtnClickCallBack; } set{ m_ReduceBtnClickCallBack = value; } }

	public GameObject SelectedLandObject										{ get{ return m_SelectedLandObj; } set{ m_SelectedLandObj = value; } }
	public GLEnum.TerritoryLandType SelectedLandType							{ get{ return m_SelectedLandType; } set{ m_SelectedLandType = value; } }

	public GLEnum.TerritoryLandType ActiveTab
	{
		get { return m_ActivatedTab; }
		set
		{
			m_ActivatedTab = value;
			
			// Before loading completes only the field is stored; the frame and list are updated
			// later when SetCommonFrameUIData reassigns it.
			if(m_LoadPopupComplete)
			{
				// TryGetValue leaves 0 on a miss, so a type with no tab selects the first tab.
				int tabIndex = 0;
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);
				
				m_CommonFrameUI.ActiveTab = tabIndex;
				m_ContentsUI.ActiveTab = m_ActivatedTab;
			}
		}
	}
	
	/// <summary>
	/// m_SelectedLandObj may be null when the popup was not opened from an empty land; it is
	/// forwarded as is.
	/// </summary>
	public void
	OnBuildBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(m_BuildBtnClickCallBack != null)
			m_BuildBtnClickCallBack(m_SelectedLandObj, buildingData, this);
	}

	public void
	OnImmediateBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(m_ImmediateBtnClickCallBack != null)
			m_ImmediateBtnClickCallBack(buildingData);
	}

	public void
	OnCancelBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(m_CancelBtnClickCallBack != null)
			m_CancelBtnClickCallBack(buildingData, this);
	}

	public void
	OnReduceBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(m_ReduceBtnClickCallBack != null)
			m_ReduceBtnClickCallBack(buildingData);
	}
	

	// ProtectedMethod ------------------------------------------
	protected override void
	FindGameObjects()
	{
		m_PopupRootObj			= Instantiate(Resources.Load("Prefabs/Popup/" + "BuildingPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		
		m_PopupPanelObj			= m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_ContentsUIObj			= m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();	
	}
	
	protected override void
	InitScripts()
	{
		m_ContentsUI							= m_ContentsUIObj.AddComponent<BuildingPopupContentsUI>();
		m_ContentsUI.m_BuildingPopup			= this;
		m_ContentsUI.m_BuildingPopupPanel		= m_PopupPanel;
		m_ContentsUI.m_TerritoryData			= m_TerritoryData;

		base.InitScripts();
	}

	protected override void
	SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.BuildingPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetRandomTipString();

		if(m_SelectedLandType == GLEnum.TerritoryLandType.None)
		{
			// Tab i maps to the land type whose value is i, so tab 2 corresponds to
			// (TerritoryLandType)2.
			int tabCount = 5;
			
			string[] tabTitles = new string[tabCount];
			for(int i = 0; i < tabCount; ++i)
			{
				tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.BuildingPopup, i);
				m_TabIndexDict.Add((GLEnum.TerritoryLandType)i, i);
			}
			m_CommonFrameUI.TabTitles = tabTitles;
		}
		else
		{
			// The title is looked up by the land type's value, while the dictionary maps that type
			// to index 0. For example, a type of value 3 uses title 3 but sits in tab 0.
			string tabTitle = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.BuildingPopup, (int)m_SelectedLandType);
			string[] tabTitles = {tabTitle};
			m_CommonFrameUI.TabTitles = tabTitles;
			m_TabIndexDict.Add(m_SelectedLandType, 0);
		}
		
		// Runs the setter again with the preselected tab; it only reaches the frame and list if
		// m_LoadPopupComplete is already true.
		if(m_ActivatedTab != GLEnum.TerritoryLandType.None)
			this.ActiveTab = m_ActivatedTab;
	}
	
	protected override void
	OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// A linear reverse lookup from tab index to land type; if no entry matches, the active tab
		// stays unchanged.
		foreach(GLEnum.TerritoryLandType type in m_TabIndexDict.Keys)
		{
			if(m_TabIndexDict[type] == index)
			{
				this.ActiveTab = type;
				break;
			}
		}
	}
}
