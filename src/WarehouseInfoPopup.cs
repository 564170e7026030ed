using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 창고 정보 팝업. Tabbed warehouse popup (state, resources, item storage, protected resources);
/// its contents follow the user's info, the territory's items and resource counts while it is open.
/// </summary>
public class WarehouseInfoPopup : TabbedFramePopupBase
{
	GameObject m_ContentsUIObj;

	WarehouseInfoPopupContentsUI m_ContentsUI;

	UserInfoData m_UserInfoData;

	System.Action<TerritoryData.LandData, PopupBase> m_BuildBtnClickCallBack;
	System.Action<TerritoryData.LandData> m_ImmediateBtnClickCallBack;
	System.Action<TerritoryData.LandData, PopupBase> m_CancelBtnClickCallBack;
	System.Action<TerritoryData.LandData> m_ReduceBtnClickCallBack;
	System.Action<TerritoryData.LandData, PopupBase> m_DestroyBtnClickCallBack;

	TerritoryData.LandData m_SelectedLandData = null;

	GLEnum.WarehouseInfoType m_ActivatedTab = GLEnum.WarehouseInfoType.None;

	Dictionary<GLEnum.WarehouseInfoType, int> m_TabIndexDict = new Dictionary<GLEnum.WarehouseInfoType, int>();

	public WarehouseInfoPopup() : base()
	{
		m_UserInfoData = DM.Inst.UserInfoData;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// SelectedLandData must be set before loading; each handler is removed in DestroyPopup.
		m_UserInfoData.UserInfoDataUpdatedCallBack += m_ContentsUI.UpdateUserInfoData;
		m_SelectedLandData.Territory.HeroItemDataUpdatedCallBack += m_ContentsUI.UpdateHeroItemData;
		m_SelectedLandData.Territory.ResCountUpdatedCallBack += m_ContentsUI.UpdateUserResData;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		m_UserInfoData.UserInfoDataUpdatedCallBack -= m_ContentsUI.UpdateUserInfoData;
		m_SelectedLandData.Territory.HeroItemDataUpdatedCallBack -= m_ContentsUI.UpdateHeroItemData;
		m_SelectedLandData.Territory.ResCountUpdatedCallBack -= m_ContentsUI.UpdateUserResData;

		base.DestroyPopup();
	}

	public System.Action<TerritoryData.LandData, PopupBase> BuildBtnClickCallBack
	{
		get { return m_BuildBtnClickCallBack; }
		set { m_BuildBtnClickCallBack = value; }
	}

	public System.Action<TerritoryData.LandData> ImmediateBtnClickCallBack
	{
		get { return m_ImmediateBtnClickCallBack; }
		set { m_ImmediateBtnClickCallBack = value; }
	}

	public System.Action<TerritoryData.LandData, PopupBase> CancelBtnClickCallBack
	{
		get { return m_CancelBtnClickCallBack; }
		set { m_CancelBtnClickCallBack = value; }
	}

	public System.Action<TerritoryData.LandData> ReduceBtnClickCallBack
	{
		get { return m_ReduceBtnClickCallBack; }
		set { m_ReduceBtnClickCallBack = value; }
	}

	public System.Action<TerritoryData.LandData, PopupBase> DestroyBtnClickCallBack
	{
		get { return m_DestroyBtnClickCallBack; }
		set { m_DestroyBtnClickCallBack = value; }
	}

	public TerritoryData.LandData SelectedLandData
	{
		get { return m_SelectedLandData; }
		set { m_SelectedLandData = value; }
	}

	public GLEnum.WarehouseInfoType ActiveTab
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

				// Only the State tab reserves space for the building tip.
				m_CommonFrameUI.TipSpace = m_ActivatedTab == GLEnum.WarehouseInfoType.State ? 120f : 0f;
			}
		}
	}

	/// <summary>
	/// Each button handler plays the click sound even when no callback is set; the stored
	/// SelectedLandData is passed instead of buildingData.
	/// </summary>
	public void OnBuildBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_BuildBtnClickCallBack != null)
		{
			m_BuildBtnClickCallBack(m_SelectedLandData, this);
		}
	}

	public void OnImmediateBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_ImmediateBtnClickCallBack != null)
		{
			m_ImmediateBtnClickCallBack(m_SelectedLandData);
		}
	}

	public void OnCancelBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_CancelBtnClickCallBack != null)
		{
			m_CancelBtnClickCallBack(m_SelectedLandData, this);
		}
	}

	public void OnReduceBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_ReduceBtnClickCallBack != null)
		{
			m_ReduceBtnClickCallBack(m_SelectedLandData);
		}
	}

	public void OnDestroyBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_DestroyBtnClickCallBack != null)
		{
			m_DestroyBtnClickCallBack(m_SelectedLandData, this);
		}
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/WarehouseInfoPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<WarehouseInfoPopupContentsUI>();
		m_ContentsUI.m_InfoPopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
		m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;

		// Tab i maps to WarehouseInfoType i (State, Resource, Item, Protect).
		int tabCount = (int)GLEnum.WarehouseInfoType.Count;
		string[] tabTitles = new string[tabCount];
		for (int i = 0; i < tabCount; ++i)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.WarehouseInfoPopup, i);
			m_TabIndexDict.Add((GLEnum.WarehouseInfoType)i, i);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		if (m_ActivatedTab != GLEnum.WarehouseInfoType.None)
		{
			ActiveTab = m_ActivatedTab;
		}
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		foreach (GLEnum.WarehouseInfoType tabType in m_TabIndexDict.Keys)
		{
			if (m_TabIndexDict[tabType] == index)
			{
				ActiveTab = tabType;
				break;
			}
		}
	}
}
