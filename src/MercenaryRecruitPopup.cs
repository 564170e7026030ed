/*
 * Tabbed popup for recruiting mercenaries. It instantiates its prefab, attaches a contents
 * component that receives the land and territory data, and maps tab buttons to recruit types. The
 * caller sets KingdomLandData, CorpsTerritoryData and CurrTerritoryData before InitScripts runs,
 * because they are copied into the contents component there. ActiveTab may be set early; the value
 * is stored and applied once loading is complete.
 */
using UnityEngine;
using System.Collections.Generic;

public class MercenaryRecruitPopup : TabbedFramePopupBase 
{
	private GameObject m_ContentsUIObj = null;

	private MercenaryRecruitPopupContentsUI m_ContentsUI = null;

	private GLEnum.MercenaryRecruitType m_ActivatedTab = GLEnum.MercenaryRecruitType.None;
	/// <summary>
	/// Maps each recruit type to its tab button index; filled in SetCommonFrameUIData.
	/// </summary>
	private Dictionary<GLEnum.MercenaryRecruitType, int> m_TabIndexDict = new Dictionary<GLEnum.MercenaryRecruitType, int>();

	private KingdomData.LandData m_KingdomLandData = null;

	private TerritoryData m_CorpsTerritoryData = null;
	private TerritoryData m_CurrTerritoryData = null;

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

	#region Property

	public KingdomData.LandData KingdomLandData
	{
		get {return m_KingdomLandData;} 
		set {m_KingdomLandData = value;}
	}
	
	public TerritoryData CorpsTerritoryData
	{
		get {return m_CorpsTerritoryData;} 
		set {m_CorpsTerritoryData = value;}
	}
	
	public TerritoryData CurrTerritoryData
	{
		get {return m_CurrTerritoryData;} 
		set {m_CurrTerritoryData = value;}
	}

	#endregion

	public GLEnum.MercenaryRecruitType ActiveTab
	{
		get {return m_ActivatedTab;} 
		set
		{
			m_ActivatedTab = value;
			
			// Before loading finishes only the value is stored, and SetCommonFrameUIData applies
			// it later. A type with no entry leaves tabIndex at 0 after TryGetValue.
			if (m_LoadPopupComplete)
			{
				int tabIndex = 0;
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);
				
				m_CommonFrameUI.ActiveTab = tabIndex;
				m_ContentsUI.ActiveTab = m_ActivatedTab;
				
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.MercenaryRecruitPopup, (int)m_ActivatedTab);
			}
		}
	}

	#region Find GameObjects

	/// <summary>
	/// The root object and the panel are created before base.FindGameObjects runs, so those fields
	/// already exist when it does.
	/// </summary>
	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/MercenaryRecruitPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	#endregion

	#region Init

	protected override void InitScripts()
	{

		// Data references are copied into the contents component here, so setting the properties
		// afterwards does not reach it.
		m_ContentsUI = m_ContentsUIObj.AddComponent<MercenaryRecruitPopupContentsUI>();
		m_ContentsUI.m_RecruitPopup = this;
		m_ContentsUI.m_RecruitPopupPanel = m_PopupPanel;
		m_ContentsUI.m_KingdomLandData = m_KingdomLandData;
		m_ContentsUI.m_CorpsTerritoryData = m_CorpsTerritoryData;
		m_ContentsUI.m_CurrTerritoryData = m_CurrTerritoryData;
		
		base.InitScripts();
	}

	#endregion
	
	#region Show


	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MercenaryRecruitPopup);
		m_CommonFrameUI.Tip = string.Empty;
		
		// With one tab, only the recruit type whose value is 0 gets an entry, mapped to index 0.
		int tabCount = 1;
		string[] tabTitleArray = new string[tabCount];
		for (int i = 0; i < tabCount; i++)
		{
			tabTitleArray[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.MercenaryRecruitPopup, i);
		
			m_TabIndexDict.Add((GLEnum.MercenaryRecruitType)i, i);
		}
		
		m_CommonFrameUI.TabTitles = tabTitleArray;
		
		if (m_ActivatedTab != GLEnum.MercenaryRecruitType.None)
			ActiveTab = m_ActivatedTab;
	}

	#endregion

	#region CallBack

	/// <summary>
	/// Reverse lookup from button index to recruit type; an index with no entry changes nothing.
	/// </summary>
	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		foreach(GLEnum.MercenaryRecruitType tabType in m_TabIndexDict.Keys)
		{
			if (m_TabIndexDict[tabType] == index)
			{
				ActiveTab = tabType;
				break;
			}
		}
	}

	#endregion
}
