/*
 * Opens the popup for breaking a hero item. The constructor grabs the user and territory data;
 * FindGameObjects instantiates the prefab, attaches HeroItemBreakPopupContentsUI, passes it the
 * item, hero and gained-ID fields the caller set, and caches the title label that InitScripts
 * fills. DestroyPopup invokes the close callback only when m_CloseParent is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroItemBreakPopup : ScalablePopupBase
{

	// ======================================================================
	// 선택된 아이템
	// ======================================================================
	public ITerritoryHeroItemData m_TerritoryHeroItemData;
	public HeroItemData m_HeroItemData;
	public TerritoryHeroData m_TerritoryHeroData;
	public List<long> m_ItemGainedList;

	private GameObject					m_ContentsUIObj;
	private GameObject					m_TitleLabelObj;

	private HeroItemBreakPopupContentsUI m_ContentsUI;
	private UILabel						m_TitleLabel;

	private Action						m_ClosePopupCallBack;

	private UserInfoData m_UserInfoData;
	private TerritoryData m_TerritoryData;
	//--------------------------------------------------------------

	public bool m_CloseParent;

	public HeroItemBreakPopup()
	{
		m_UserInfoData = DM.Inst.UserInfoData;
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
		m_ClosePopupCallBack = null;
		m_CloseParent = false;
	}

	public Action ClosePopupCallBack
	{
		get { return m_ClosePopupCallBack; }
		set { m_ClosePopupCallBack = value; }
	}
	//--------------------------------------------------------------
	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}
	//--------------------------------------------------------------
	public override void DestroyPopup()
	{
		// The callback runs at most once and only when m_CloseParent is set; clearing it prevents
		// a second call if DestroyPopup runs again.
		if ((m_ClosePopupCallBack != null) && (m_CloseParent)) {
			m_ClosePopupCallBack();
			m_ClosePopupCallBack = null;
		}
		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj			= Instantiate(Resources.Load("Prefabs/Popup/HeroItemBreakPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj		= m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj		= m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		m_ContentsUI			= m_ContentsUIObj.AddComponent<HeroItemBreakPopupContentsUI> ();
		m_ContentsUI.m_ItemBreakPopup = this;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;
		// The caller's fields are handed to the contents component at this point, so they must be
		// assigned before the popup loads.
		m_ContentsUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
		m_ContentsUI.m_HeroItemData = m_HeroItemData;
		m_ContentsUI.m_TerritoryHeroData = m_TerritoryHeroData;
		m_ContentsUI.m_ItemGainedList = m_ItemGainedList;
		m_TitleLabelObj = m_ContentsUI.transform.Find ("Anchor_MM/Offset/TitleUI/LabelOffset/TitleLabel").gameObject;
		m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel> ();

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroItemBreakPopup);

		base.InitScripts();
	}
}
