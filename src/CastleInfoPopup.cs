/*
 * Shows the tabbed castle popup for one piece of land. InitScripts adds the contents component and
 * passes it the land's territory and the manage data. SetCommonFrameUIData fills the frame title,
 * tip and tab titles and builds the map from tab type to index. LateLoadPopup ties the contents'
 * refresh methods to the territory's change callbacks, and DestroyPopup unties them. The ActiveTab
 * setter keeps the frame, the contents and the tip space in step. The button handlers pass clicks
 * on to callbacks that the owner sets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 성 정보 팝업. Tabbed castle popup (state, deployed heroes, lord info, settings shop); its
/// contents follow the territory's hero, lord, item and unit changes while it is open.
/// </summary>
public class CastleInfoPopup : TabbedFramePopupBase
{
	GameObject m_ContentsUIObj;

	CastleInfoPopupContentsUI m_ContentsUI;

	/// <summary>
	/// Read from DM once, when the popup is built, and passed to the contents in InitScripts.
	/// </summary>
	ManageInfoData m_ManageInfoData;

	System.Action<TerritoryData.LandData, PopupBase> m_BuildBtnClickCallBack;
	System.Action<TerritoryData.LandData> m_ImmediateBtnClickCallBack;
	System.Action<TerritoryData.LandData, PopupBase> m_CancelBtnClickCallBack;
	System.Action<TerritoryData.LandData> m_ReduceBtnClickCallBack;
	System.Action<TerritoryData.LandData, PopupBase> m_DestroyBtnClickCallBack;

	/// <summary>
	/// InitScripts, SetCommonFrameUIData, LateLoadPopup and DestroyPopup read this field without a
	/// null check.
	/// </summary>
	TerritoryData.LandData m_SelectedLandData = null;

	/// <summary>
	/// None means no tab has been asked for, so SetCommonFrameUIData leaves the frame's tab as it
	/// is.
	/// </summary>
	GLEnum.CastleInfoType m_ActivatedTab = GLEnum.CastleInfoType.None;

	/// <summary>
	/// SetCommonFrameUIData fills this with Add, which throws on a duplicate key, so the fill must
	/// run only once for each popup.
	/// </summary>
	Dictionary<GLEnum.CastleInfoType, int> m_TabIndexDict = new Dictionary<GLEnum.CastleInfoType, int>();

	public CastleInfoPopup() : base()
	{
		m_ManageInfoData = DM.Inst.ManageData;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// SelectedLandData must be set before loading; each handler is removed in DestroyPopup.
		TerritoryData territory = m_SelectedLandData.Territory;
		territory.HeroDataUpdatedCallBack += m_ContentsUI.ResetHeroListItem;
		territory.HeroDeployBuildingUpdateCallBack += m_ContentsUI.ResetHeroListItem;
		territory.LordHeroUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
		territory.HeroItemDataUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
		territory.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
		// A stat reset goes to the single-item UpdateItemUIState, while the lord, item and unit
		// changes go to UpdateItemUIStates.
		territory.HeroStatResetCallBack += m_ContentsUI.UpdateItemUIState;
		territory.BuyItemDataCallBack += m_ContentsUI.UpdateShopItemListItem;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		TerritoryData territory = m_SelectedLandData.Territory;
		// The territory is read again from SelectedLandData. If that field changed while the popup
		// was open, these removals would miss the territory the handlers were added to.
		territory.HeroDataUpdatedCallBack -= m_ContentsUI.ResetHeroListItem;
		territory.HeroDeployBuildingUpdateCallBack -= m_ContentsUI.ResetHeroListItem;
		territory.LordHeroUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
		territory.HeroItemDataUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
		territory.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
		territory.HeroStatResetCallBack -= m_ContentsUI.UpdateItemUIState;
		territory.BuyItemDataCallBack -= m_ContentsUI.UpdateShopItemListItem;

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

	public GLEnum.CastleInfoType ActiveTab
	{
		get { return m_ActivatedTab; }
		set
		{
			m_ActivatedTab = value;

			// Before loading completes only the value is stored; SetCommonFrameUIData applies it.
			if (m_LoadPopupComplete == true)
			{
				// TryGetValue leaves index at 0 for a type that has no entry, such as None, so the
				// first tab is chosen.
				int index = 0;
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
				m_CommonFrameUI.ActiveTab = index;
				m_ContentsUI.ActiveTab = m_ActivatedTab;

				// Only the State tab reserves space for the building tip.
				m_CommonFrameUI.TipSpace = m_ActivatedTab == GLEnum.CastleInfoType.State ? 120f : 0f;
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

		// With no callback set, the click only plays its sound.
		if (m_BuildBtnClickCallBack != null)
		{
			// The build, cancel and destroy callbacks also get this popup; the immediate and
			// reduce callbacks get only the land.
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
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/CastleInfoPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		// The base call comes after the root and panel objects are set.
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<CastleInfoPopupContentsUI>();
		m_ContentsUI.m_InfoPopup = this;
		m_ContentsUI.m_InfoPopupPanel = m_PopupPanel;
		// The contents take the territory from the selected land, so SelectedLandData must be set
		// before this point.
		m_ContentsUI.m_TerritoryData = m_SelectedLandData.Territory;
		m_ContentsUI.m_ManageInfoData = m_ManageInfoData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		// This assumes the selected land has a building; a null Building would throw here.
		m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
		m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;

		// Tab i maps to CastleInfoType i (State, BuildingHero, LordInfo, Setting).
		int tabCount = (int)GLEnum.CastleInfoType.Count;
		string[] tabTitles = new string[tabCount];
		// The tab count comes from the Count value, so Count must stay after the last real tab.
		for (int i = 0; i < tabCount; ++i)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.CastleInfoPopup, i);
			m_TabIndexDict.Add((GLEnum.CastleInfoType)i, i);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		if (m_ActivatedTab != GLEnum.CastleInfoType.None)
		{
			// The stored tab goes back through the setter, so the frame index, the contents tab
			// and the tip space are all set by the same code.
			ActiveTab = m_ActivatedTab;
		}
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// This searches the map in reverse, from index to tab type. An index with no entry changes
		// nothing, but the click sound has already played.
		foreach (GLEnum.CastleInfoType tabType in m_TabIndexDict.Keys)
		{
			if (m_TabIndexDict[tabType] == index)
			{
				ActiveTab = tabType;
				break;
			}
		}
	}
}
