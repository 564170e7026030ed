/*
 * Builds the tabbed military popup: it loads the prefab, attaches MilitaryPopupContentsUI, maps
 * tab indices to MilitaryType values and keeps the contents in sync with territory and user data
 * through update callbacks. ActiveTab can be set before loading finishes. The value is then only
 * stored and gets applied when SetCommonFrameUIData runs. Every callback added in LateLoadPopup is
 * removed in DestroyPopup, so the two lists must be changed together.
 */
using System.Collections.Generic;
using UnityEngine;

public class MilitaryPopup : TabbedFramePopupBase
{
	// Member Variables.
	private GameObject					m_ContentsUIObj = null;

	private MilitaryPopupContentsUI		m_ContentsUI = null;

	private GLEnum.MilitaryType			m_ActivatedTab = GLEnum.MilitaryType.None;
	private Dictionary<GLEnum.MilitaryType, int>	m_TabIndexDict = new Dictionary<GLEnum.MilitaryType, int>();

	/// <summary>
	/// Read once when the popup object is created, so the popup stays on the territory that was
	/// current at that time.
	/// </summary>
	private TerritoryData		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

	// Properties.
	public GLEnum.MilitaryType ActiveTab
	{
		get { return m_ActivatedTab; }
		set
		{
			m_ActivatedTab = value;
			// Before loading completes, the frame, contents and tab map may not exist yet, so only
			// the value is kept.
			if (m_LoadPopupComplete == true)
			{
				int index = 0;
				// If the type is missing, for example None, TryGetValue leaves index at 0 and the
				// first tab is selected.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
				m_CommonFrameUI.ActiveTab = index;

				m_ContentsUI.ActiveTab = m_ActivatedTab;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.MilitaryPopup, (int)m_ActivatedTab);
				// The CorpsDetail tab gets 120 of extra tip spacing and all other tabs get none.
				m_CommonFrameUI.TipSpace = (m_ActivatedTab == GLEnum.MilitaryType.CorpsDetail) ? 120 : 0;
			}
		}
	}

	// Methods, Callbacks.
	public override void LoadPopup()
	{
		// Super.
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// Hooks the contents UI to corps, hero, army unit and stat-reset updates, plus user action
		// updates from the global user data.
		m_TerritoryData.UserInfoData.ActionDataUpdatedCallBack += m_ContentsUI.ResetCorpsListItem;
		m_TerritoryData.HeroDataUpdatedCallBack += m_ContentsUI.ResetHeroListItem;
		m_TerritoryData.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
		m_TerritoryData.HeroStatResetCallBack += m_ContentsUI.UpdateItemUIState;
		m_TerritoryData.HeroCorpsDataUpdateCallBack += m_ContentsUI.ResetCorpsInfoListItem;
		DM.Inst.UserInfoData.ActionDataUpdatedCallBack += m_ContentsUI.ResetCorpsListItem;

		// Super.
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		m_TerritoryData.UserInfoData.ActionDataUpdatedCallBack -= m_ContentsUI.ResetCorpsListItem;
		m_TerritoryData.HeroDataUpdatedCallBack -= m_ContentsUI.ResetHeroListItem;
		m_TerritoryData.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
		m_TerritoryData.HeroStatResetCallBack -= m_ContentsUI.UpdateItemUIState;
		m_TerritoryData.HeroCorpsDataUpdateCallBack -= m_ContentsUI.ResetCorpsInfoListItem;
		DM.Inst.UserInfoData.ActionDataUpdatedCallBack -= m_ContentsUI.ResetCorpsListItem;

		// Super.
		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		// Popup Root.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/MilitaryPopup")) as GameObject;
		// Parents the prefab under the game UI root so it is drawn with the rest of the UI.
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		// Contents UI.
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		// Super.
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// Contents UI.
		m_ContentsUI = m_ContentsUIObj.AddComponent<MilitaryPopupContentsUI>();
		// Gives the contents a back-reference to this popup and the shared territory data.
		m_ContentsUI.m_MilitaryPopup = this;
		m_ContentsUI.m_MilitaryPopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;

		// Super.
		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MilitaryPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.MilitaryPopup, (int)0);

		// Tab.
		int tabCount = 4;
		string[] tabTitles = new string[tabCount];
		for (int i = 0; i < tabCount; i++)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.MilitaryPopup, i);
			// Tab i maps to the MilitaryType whose value is i, so the map has four entries from 0
			// to 3.
			m_TabIndexDict.Add((GLEnum.MilitaryType)i, i);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		// 설정해둔 Active 값이 있는 경우 설정.
		if (m_ActivatedTab != GLEnum.MilitaryType.None)
		{
			// Runs the setter again so a tab chosen before loading is applied once loading is
			// marked complete.
			this.ActiveTab = m_ActivatedTab;
		}
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Reverse lookup from a clicked index to its MilitaryType, e.g. index 2 selects the type
		// with value 2.
		foreach (var keyValue in m_TabIndexDict)
		{
			var key = keyValue.Key;

			if (m_TabIndexDict[key] == index)
			{
				this.ActiveTab = key;
				break;
			}
		}
	}
}
