/*
 * Tabbed popup for game menu management built on TabbedFramePopupBase. It instantiates its prefab,
 * attaches GameMenuMngPopupContentsUI to the ContentsUI child and hands it the popup, config and
 * panel. It then fills the shared frame with the title, the tip and four tab titles. ActiveTab
 * stores the chosen tab and, once m_LoadPopupComplete is set, pushes it to both the frame and the
 * contents. Tab switches and closing go through the contents' CheckMenuHideCallBack.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMenuMngPopup : TabbedFramePopupBase
{
	GameObject m_ContentsUIObj;

	GameMenuMngPopupContentsUI m_ContentsUI;

	GLEnum.GameMenuMngPopupType m_ActivatedTab;

	Dictionary<GLEnum.GameMenuMngPopupType, int> m_TabIndexDict;

	ConfigData m_ConfigData;

	public GameMenuMngPopup()
	{
		m_ActivatedTab = GLEnum.GameMenuMngPopupType.None;
		m_TabIndexDict = new Dictionary<GLEnum.GameMenuMngPopupType, int>();

		// Config is read at construction and handed to the contents in InitScripts.
		m_ConfigData = DM.Inst.ConfigData;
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

	public GLEnum.GameMenuMngPopupType ActiveTab
	{
		get { return m_ActivatedTab; }

		set
		{
			m_ActivatedTab = value;

			if (m_LoadPopupComplete)
			{
				int tabIndex = 0;
				// If the enum has no entry, TryGetValue leaves tabIndex at 0, so the frame shows
				// the first tab.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);
				m_CommonFrameUI.ActiveTab = tabIndex;
				m_ContentsUI.ActiveTab = m_ActivatedTab;
			}
		}
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GameMenuMngPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		// The root and panel fields are assigned before the base call.
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<GameMenuMngPopupContentsUI>();
		m_ContentsUI.m_MenuMngPopup = this;
		m_ContentsUI.m_ConfigData = m_ConfigData;
		m_ContentsUI.m_MenuMngPopupPanel = m_PopupPanel;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GameMenuMngPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GameMenuMngPopup, 0);

		int tabCount = 4;
		string[] tabTitles = new string[tabCount];

		for (int i = 0; i < tabCount; i++)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.GameMenuMngPopup, i);
			// Enum values 0 to 3 map to the same index, and Add throws if this runs twice on one
			// instance.
			m_TabIndexDict.Add((GLEnum.GameMenuMngPopupType)i, i);
		}

		m_CommonFrameUI.TabTitles = tabTitles;

		if (m_ActivatedTab != GLEnum.GameMenuMngPopupType.None)
		{
			// This applies a tab that was set before loading completed.
			ActiveTab = m_ActivatedTab;
		}
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_ContentsUI.CheckMenuHideCallBack(() =>
		{
			// Looks up the index in reverse to find its enum key, since the frame reports only
			// indices.
			foreach (GLEnum.GameMenuMngPopupType key in m_TabIndexDict.Keys)
			{
				if (m_TabIndexDict[key] == index)
				{
					ActiveTab = key;
					break;
				}
			}
		});
	}

	protected override void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_ContentsUI.CheckMenuHideCallBack(() =>
		{
			HidePopup();
		});
	}
}
