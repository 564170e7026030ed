using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 아이템 관리 팝업. Tabbed popup over the territory's item storage, one tab per action (drop,
/// decompose, send to a hero); the contents follow the territory's item changes while it is open.
/// </summary>
public class ItemManagePopup : TabbedFramePopupBase
{
	GameObject m_ContentsUIObj;

	ItemManagePopupContentsUI m_ContentsUI;

	TerritoryData m_TerritoryData;

	GLEnum.ItemManagePopupType m_ActivatedTab = GLEnum.ItemManagePopupType.None;

	Dictionary<GLEnum.ItemManagePopupType, int> m_TabIndexDict = new Dictionary<GLEnum.ItemManagePopupType, int>();

	public ItemManagePopup() : base()
	{
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// Removed in DestroyPopup, so the territory stops calling into the destroyed contents.
		m_TerritoryData.HeroItemDataUpdatedCallBack += m_ContentsUI.UpdateUIData;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		m_TerritoryData.HeroItemDataUpdatedCallBack -= m_ContentsUI.UpdateUIData;

		base.DestroyPopup();
	}

	public GLEnum.ItemManagePopupType ActiveTab
	{
		get { return m_ActivatedTab; }
		set
		{
			m_ActivatedTab = value;

			// Before loading completes only the value is stored; SetCommonFrameUIData applies it.
			if (m_LoadPopupComplete == true)
			{
				int index = 0;
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
				m_CommonFrameUI.ActiveTab = index;
				m_ContentsUI.ActiveTab = m_ActivatedTab;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ItemManagePopup, index);
			}
		}
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ItemManagePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<ItemManagePopupContentsUI>();
		m_ContentsUI.m_ItemManagePopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ItemManagePopup);

		// Tab i maps to ItemManagePopupType i (Drop, Decompose, SendHero).
		int tabCount = (int)GLEnum.ItemManagePopupType.Count;
		string[] tabTitles = new string[tabCount];
		for (int i = 0; i < tabCount; ++i)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.ItemManagePopup, i);
			m_TabIndexDict.Add((GLEnum.ItemManagePopupType)i, i);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		if (m_ActivatedTab != GLEnum.ItemManagePopupType.None)
		{
			ActiveTab = m_ActivatedTab;
		}
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		foreach (GLEnum.ItemManagePopupType tabType in m_TabIndexDict.Keys)
		{
			if (m_TabIndexDict[tabType] == index)
			{
				ActiveTab = tabType;
				break;
			}
		}
	}
}
