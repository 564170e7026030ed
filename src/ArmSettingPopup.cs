/*
 * Creates the arm setting popup from its prefab under the game UI root and attaches the contents
 * component to its ContentsUI child. InitScripts copies the popup's public data into that
 * component once: territory, selected hero, temporary corps and preset. Fields assigned after that
 * call do not reach the contents.
 */
using System;
using UnityEngine;

public class ArmSettingPopup : ScalablePopupBase 
{
	// 게임 오브젝트
	private GameObject m_ContentsUIObj;

	// 게임 오브젝트 스탑트립트
	private ArmSettingPopupContentsUI m_ContentsUI;

	// 콜백 함수.
	public System.Action m_OnPresetSelectCallBack;

	// 우리들 플레이 데이터.
	public TerritoryData m_TerritoryData;

	// 팝업을 띄울 히어로.
	public TerritoryHeroData m_SelectedHeroData;

	// 임시 데이터. 편성 변경시 A 편성, B 편성 이런식으로 컨텐츠가 UI가 대응한다.
	public ArmCorpsTempData m_TempArmCorpsData;

	// 함대 세팅.
	public ArmPresetData m_ArmPresetData;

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
		// The prefab is loaded from Resources on each call, and the root object is set before the
		// base call below.
		m_PopupRootObj = GameObject.Instantiate(Resources.Load("Prefabs/Popup/ArmSettingPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		// The base call comes last, after the root, panel and contents objects are assigned.
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<ArmSettingPopupContentsUI>();
		m_ContentsUI.m_ArmSettingPopup = this;
		// m_PopupPanel is inherited and is not assigned in this class.
		m_ContentsUI.m_ArmSettingPopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;
		m_ContentsUI.m_SelectedHeroData = m_SelectedHeroData;
		m_ContentsUI.m_TempArmCorpsData = m_TempArmCorpsData;
		m_ContentsUI.m_ArmPresetData = m_ArmPresetData;

		base.InitScripts();
	}
}
