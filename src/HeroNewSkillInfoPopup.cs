using System;
using UnityEngine;

/// <summary>
/// Shows the skills and properties a hero newly unlocked (one page a hero). With more pages to
/// come, confirming goes on to the next page (ClickNextCheckCallBack) and "close all" hands the
/// popup to ClickAllCloseCallBack, which closes it; the last page (m_ShowOnlyOK) has only OK.
/// </summary>
public class HeroNewSkillInfoPopup : ScalablePopupBase
{
	public TerritoryData.HeroNewSkillData	m_HeroNewSkillData;
	public bool								m_ShowOnlyOK = false;

	private TerritoryData					m_CurrTerritoryData;
	private Action<PopupBase>				m_ClickAllCloseCallBack;
	private Action							m_ClickNextCheckCallBack;

	private GameObject						m_ContentsUIObj;
	private HeroNewSkillInfoPopupContentsUI	m_ContentsUI;

	public TerritoryData CurrTerritoryData
	{
		get { return m_CurrTerritoryData; }
		set { m_CurrTerritoryData = value; }
	}

	public Action<PopupBase> ClickAllCloseCallBack
	{
		get { return m_ClickAllCloseCallBack; }
		set { m_ClickAllCloseCallBack = value; }
	}

	public Action ClickNextCheckCallBack
	{
		get { return m_ClickNextCheckCallBack; }
		set { m_ClickNextCheckCallBack = value; }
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

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroNewSkillInfoPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI/Anchor_MM/Offset").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<HeroNewSkillInfoPopupContentsUI>();
		m_ContentsUI.m_HeroNewSkillInfoPopup = this;
		m_ContentsUI.m_TerritoryData = m_CurrTerritoryData;
		m_ContentsUI.m_HeroNewSkillData = m_HeroNewSkillData;

		base.InitScripts();
	}
}
