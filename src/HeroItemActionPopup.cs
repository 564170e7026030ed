using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup that sends the chosen storage items (m_SelectGaindIDSet) to a hero picked from the
/// territory's list. When the send succeeds the contents set m_CloseParent, and on destroy the
/// opener's m_CloseParentPopupCallBack closes the popup it came from.
/// </summary>
public class HeroItemActionPopup : MainFramePopupBase
{
	public HashSet<long> m_SelectGaindIDSet;
	public Action m_CloseParentPopupCallBack;
	public bool m_CloseParent;

	GameObject m_ContentsUIObj;

	HeroItemActionPopupContentsUI m_ContentsUI;

	TerritoryData m_TerritoryData;

	public HeroItemActionPopup() : base()
	{
		m_SelectGaindIDSet = null;
		m_CloseParentPopupCallBack = null;
		m_CloseParent = false;
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// Removed in DestroyPopup, so the territory stops calling into the destroyed list.
		m_TerritoryData.HeroDataUpdatedCallBack += m_ContentsUI.UpdateHeroListUI;
		m_TerritoryData.HeroItemDataUpdatedCallBack += m_ContentsUI.UpdateUIData;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		m_TerritoryData.HeroDataUpdatedCallBack -= m_ContentsUI.UpdateHeroListUI;
		m_TerritoryData.HeroItemDataUpdatedCallBack -= m_ContentsUI.UpdateUIData;

		// The parent is closed only after a successful send, and at most once.
		if (m_CloseParent && m_CloseParentPopupCallBack != null)
		{
			m_CloseParentPopupCallBack();
			m_CloseParentPopupCallBack = null;
		}

		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroItemActionPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<HeroItemActionPopupContentsUI>();
		m_ContentsUI.m_HeroItemActionPopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;
		// Must be set by the opener before loading; an unset set means nothing is selected.
		m_ContentsUI.m_SelectGaindIDSet = (m_SelectGaindIDSet != null) ? m_SelectGaindIDSet : new HashSet<long>();

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroItemActionPopup);
	}
}
