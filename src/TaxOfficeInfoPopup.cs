/*
 * Builds the tax office popup from its prefab and adds a TaxOfficeInfoPopupContentsUI to the
 * contents. The contents component gets a reference back to this popup and to its panel. The frame
 * shows the selected land's building name and tip, and one tab per TaxOfficeInfoType value.
 * m_TabIndexDict maps those values to frame tab indices in both directions. While the popup is
 * open, the selected land's territory pushes resource-count and neighbour-tax updates straight to
 * the contents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tax office building popup: tax rate, tax collection, and buying / selling resources. The caller
/// sets SelectedLandData (and the button callbacks) right after ShowPopup; ActiveTab is applied
/// once the frame has loaded.
/// </summary>
public class TaxOfficeInfoPopup : TabbedFramePopupBase
{
	private GameObject						m_ContentsUIObj = null;
	private TaxOfficeInfoPopupContentsUI	m_ContentsUI = null;

	/// <summary>
	/// The five button callbacks are only stored and exposed through properties. Nothing in this
	/// class invokes them.
	/// </summary>
	private Action<TerritoryData.LandData, PopupBase>	m_BuildBtnClickCallBack = null;
	private Action<TerritoryData.LandData>				m_ImmediateBtnClickCallBack = null;
	private Action<TerritoryData.LandData, PopupBase>	m_CancelBtnClickCallBack = null;
	private Action<TerritoryData.LandData>				m_ReduceBtnClickCallBack = null;
	private Action<TerritoryData.LandData, PopupBase>	m_DestroyBtnClickCallBack = null;

	/// <summary>
	/// This must be set before loading. LateLoadPopup reads its Territory, SetCommonFrameUIData
	/// reads its Building, and DestroyPopup needs the same Territory to unsubscribe.
	/// </summary>
	private TerritoryData.LandData			m_SelectedLandData = null;
	private GLEnum.TaxOfficeInfoType		m_ActivatedTab = GLEnum.TaxOfficeInfoType.None;
	/// <summary>
	/// This is filled in SetCommonFrameUIData with enum value i mapped to tab index i, and it is
	/// empty until then.
	/// </summary>
	private Dictionary<GLEnum.TaxOfficeInfoType, int> m_TabIndexDict = new Dictionary<GLEnum.TaxOfficeInfoType, int>();

	/// <summary>
	/// This needs m_ContentsUI from InitScripts and a non-null SelectedLandData. It subscribes
	/// before base.LateLoadPopup, which fills the frame.
	/// </summary>
	public override void LateLoadPopup()
	{
		// Removed again in DestroyPopup so the territory does not call a destroyed UI.
		m_SelectedLandData.Territory.ResCountUpdatedCallBack += m_ContentsUI.UpdateMarketItem;
		m_SelectedLandData.Territory.NeighborTaxDataUpdatedCallBack += m_ContentsUI.ResetTaxListItem;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		// Unsubscribing needs the same territory and the same m_ContentsUI delegates that were
		// added in LateLoadPopup.
		m_SelectedLandData.Territory.ResCountUpdatedCallBack -= m_ContentsUI.UpdateMarketItem;
		m_SelectedLandData.Territory.NeighborTaxDataUpdatedCallBack -= m_ContentsUI.ResetTaxListItem;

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

	public TerritoryData.LandData SelectedLandData
	{
		set { m_SelectedLandData = value; }
		get { return m_SelectedLandData; }
	}

	public GLEnum.TaxOfficeInfoType ActiveTab
	{
		get { return m_ActivatedTab; }
		set
		{
			m_ActivatedTab = value;
			// Before loading is done only the value is stored; SetCommonFrameUIData applies it.
			if (m_LoadPopupComplete)
			{
				int tabIndex = 0;
				// When the key is missing, TryGetValue sets tabIndex to 0, so the frame falls back
				// to its first tab.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);
				m_CommonFrameUI.ActiveTab = tabIndex;
				// The contents get the enum value itself and not the frame index.
				m_ContentsUI.ActiveTab = m_ActivatedTab;
			}
		}
	}
	#endregion

	#region Override Methods
	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/TaxOfficeInfoPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		// The base uses m_PopupPanelObj, which is set above, to attach the common frame.
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<TaxOfficeInfoPopupContentsUI>();
		// This gives the contents a reference back to the popup, for example to read the stored
		// callbacks or SelectedLandData.
		m_ContentsUI.m_InfoPopup = this;
		m_ContentsUI.m_InfoPopupPanel = m_PopupPanel;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
		m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;

		// Every enum value from 0 to Count - 1 becomes a tab. With Count = 3, the tabs are 0, 1
		// and 2.
		int tabCount = (int)GLEnum.TaxOfficeInfoType.Count;
		string[] tabTitles = new string[tabCount];
		for (int i = 0; i < tabCount; i++)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.TaxOfficeInfoPopup, i);
			// Dictionary.Add throws on a duplicate key, so this fill must run only once per popup.
			m_TabIndexDict.Add((GLEnum.TaxOfficeInfoType)i, i);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		// A tab stored before loading is applied again through the setter, now that the frame and
		// contents exist.
		if (m_ActivatedTab != GLEnum.TaxOfficeInfoType.None)
			ActiveTab = m_ActivatedTab;
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// This reverse lookup takes the first key whose index matches. An index with no entry
		// leaves the active tab unchanged.
		foreach (GLEnum.TaxOfficeInfoType key in m_TabIndexDict.Keys)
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
