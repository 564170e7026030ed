/*
 * Builds the trade post popup in steps that each fill their own part before calling base.
 * FindGameObjects loads the prefab and finds the contents object, InitScripts adds
 * TradePostInfoPopupContentsUI and hands it the territory, SetCommonFrameUIData fills the title,
 * tip, tab titles and the tab table, and LateLoadPopup ties three territory update events to the
 * contents UI. DestroyPopup undoes those three ties. Every step reads m_SelectedLandData, so it
 * has to be set before InitScripts. Button handlers play the click sound and hand the selected
 * land to whichever callbacks the caller supplied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trade post building popup: building state, trade management, trade list and trade history. The
/// caller sets SelectedLandData (and the button callbacks, TargetTerritoryID) right after
/// ShowPopup; ActiveTab is applied once the frame has loaded.
/// </summary>
public class TradePostInfoPopup : TabbedFramePopupBase
{
	/// <summary>
	/// Found in FindGameObjects; the component on it is created in InitScripts.
	/// </summary>
	private GameObject						m_ContentsUIObj = null;
	private TradePostInfoPopupContentsUI	m_ContentsUI = null;

	/// <summary>
	/// Any callback left null makes its button play only the click sound. The ones taking PopupBase
	/// receive this popup as well.
	/// </summary>
	private Action<TerritoryData.LandData, PopupBase>	m_BuildBtnClickCallBack = null;
	private Action<TerritoryData.LandData>				m_ImmediateBtnClickCallBack = null;
	private Action<TerritoryData.LandData, PopupBase>	m_CancelBtnClickCallBack = null;
	private Action<TerritoryData.LandData>				m_ReduceBtnClickCallBack = null;
	private Action<TerritoryData.LandData, PopupBase>	m_DestroyBtnClickCallBack = null;

	private TerritoryData.LandData			m_SelectedLandData = null;
	/// <summary>
	/// Stays None until a caller sets ActiveTab; SetCommonFrameUIData reapplies only a value other
	/// than None.
	/// </summary>
	private GLEnum.TradePostInfoType		m_ActivatedTab = GLEnum.TradePostInfoType.None;
	/// <summary>
	/// Maps each tab enum value to the frame's tab index; SetCommonFrameUIData fills it so that
	/// value i maps to index i.
	/// </summary>
	private Dictionary<GLEnum.TradePostInfoType, int> m_TabIndexDict = new Dictionary<GLEnum.TradePostInfoType, int>();
	// Territory whose trade row is looked for in the trade list; -1 for none.
	private long							m_TargetTerritoryID = -1;

	/// <summary>
	/// m_ContentsUI has to exist here, so InitScripts must already have run.
	/// </summary>
	public override void LateLoadPopup()
	{
		// Removed again in DestroyPopup so the territory does not call a destroyed UI.
		m_SelectedLandData.Territory.NeighborDataUpdatedCallBack += m_ContentsUI.ResetTradeListItem;
		m_SelectedLandData.Territory.NeighborTradeDataUpdatedCallBack += m_ContentsUI.UpdateTradeListItem;
		m_SelectedLandData.Territory.GoodsCountUpdatedCallBack += m_ContentsUI.GoodsCountUpdated;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		// Each -= names the same instance and method as the matching +=, so delegate equality
		// removes exactly the handlers added in LateLoadPopup.
		m_SelectedLandData.Territory.NeighborDataUpdatedCallBack -= m_ContentsUI.ResetTradeListItem;
		m_SelectedLandData.Territory.NeighborTradeDataUpdatedCallBack -= m_ContentsUI.UpdateTradeListItem;
		m_SelectedLandData.Territory.GoodsCountUpdatedCallBack -= m_ContentsUI.GoodsCountUpdated;

		base.DestroyPopup();
	}

	#region Properties
	public Action<TerritoryData.LandData, PopupBase> BuildBtnClickCallBack
	{
		get { return m_BuildBtnClickCallBack; }
		set { m_BuildBtnClickCallBack = value; }
	}

	public Action<TerritoryData.LandData> ImmediateBtnClickCallBack
	{
		get { return m_ImmediateBtnClickCallBack; }
		set { m_ImmediateBtnClickCallBack = value; }
	}

	public Action<TerritoryData.LandData, PopupBase> CancelBtnClickCallBack
	{
		get { return m_CancelBtnClickCallBack; }
		set { m_CancelBtnClickCallBack = value; }
	}

	public Action<TerritoryData.LandData> ReduceBtnClickCallBack
	{
		get { return m_ReduceBtnClickCallBack; }
		set { m_ReduceBtnClickCallBack = value; }
	}

	public Action<TerritoryData.LandData, PopupBase> DestroyBtnClickCallBack
	{
		get { return m_DestroyBtnClickCallBack; }
		set { m_DestroyBtnClickCallBack = value; }
	}

	public long TargetTerritoryID
	{
		get { return m_TargetTerritoryID; }
		set { m_TargetTerritoryID = value; }
	}

	/// <summary>
	/// Must be set before InitScripts, which reads its Territory.
	/// </summary>
	public TerritoryData.LandData SelectedLandData
	{
		set { m_SelectedLandData = value; }
		get { return m_SelectedLandData; }
	}

	public GLEnum.TradePostInfoType ActiveTab
	{
		get { return m_ActivatedTab; }
		set
		{
			m_ActivatedTab = value;
			// Before loading is done only the value is stored; SetCommonFrameUIData applies it.
			if (m_LoadPopupComplete)
			{
				int tabIndex = 0;
				// For a key not in the table, TryGetValue leaves tabIndex at 0, so the first tab
				// is selected.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);
				m_CommonFrameUI.ActiveTab = tabIndex;
				// The frame gets the tab index, while the contents UI gets the enum value itself.
				m_ContentsUI.ActiveTab = m_ActivatedTab;
			}
		}
	}
	#endregion

	#region UI Event Callback
	/// <summary>
	/// The buildingData argument is not used; every button handler passes the popup's selected land
	/// instead.
	/// </summary>
	public void OnBuildBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		if (m_BuildBtnClickCallBack != null)
			m_BuildBtnClickCallBack(m_SelectedLandData, this);
	}

	public void OnImmediateBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		if (m_ImmediateBtnClickCallBack != null)
			m_ImmediateBtnClickCallBack(m_SelectedLandData);
	}

	public void OnCancelBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		if (m_CancelBtnClickCallBack != null)
			m_CancelBtnClickCallBack(m_SelectedLandData, this);
	}

	public void OnReduceBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		if (m_ReduceBtnClickCallBack != null)
			m_ReduceBtnClickCallBack(m_SelectedLandData);
	}

	public void OnDestroyBtnClick(BuildingData buildingData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		if (m_DestroyBtnClickCallBack != null)
			m_DestroyBtnClickCallBack(m_SelectedLandData, this);
	}
	#endregion

	#region Override Methods
	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/TradePostInfoPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// Unity runs Awake on a newly added component while it is being added, so the fields below
		// are set after that call and are not yet there in Awake.
		m_ContentsUI = m_ContentsUIObj.AddComponent<TradePostInfoPopupContentsUI>();
		m_ContentsUI.m_InfoPopup = this;
		m_ContentsUI.m_InfoPopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_SelectedLandData.Territory;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
		m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;

		// With a Count of 3, tab titles 0 to 2 are looked up and the table maps values 0, 1 and 2
		// to indices 0, 1 and 2.
		int tabCount = (int)GLEnum.TradePostInfoType.Count;
		string[] tabTitles = new string[tabCount];
		for (int i = 0; i < tabCount; i++)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.TradePostInfoPopup, i);
			m_TabIndexDict.Add((GLEnum.TradePostInfoType)i, i);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		// Passes the stored value back through the setter, so a tab chosen before loading reaches
		// the frame; None leaves the frame's tab as it is.
		if (m_ActivatedTab != GLEnum.TradePostInfoType.None)
			ActiveTab = m_ActivatedTab;
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Searches the table for the key whose index matches; if no index matches, ActiveTab is
		// left unchanged.
		foreach (GLEnum.TradePostInfoType key in m_TabIndexDict.Keys)
		{
			if (m_TabIndexDict[key] == index)
			{
				ActiveTab = key;
				break;
			}
		}
	}
	#endregion
}
