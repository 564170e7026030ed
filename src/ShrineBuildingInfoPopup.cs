/*
 * Opens the info popup for a shrine building on a selected land, with one localized tab and the
 * building's name and tip in the frame. SelectedLandData must be set before loading, because
 * SetCommonFrameUIData and the contents component both read its Building.
 */
using System;
using UnityEngine;

public class ShrineBuildingInfoPopup : TabbedFramePopupBase
{
	private GameObject m_ContentsUIObj;

	private ShrineBuildingInfoPopupContentsUI m_ContentsUI;

	private TerritoryData.LandData m_SelectedLandData;

	public ShrineBuildingInfoPopup()
	{
		this.m_SelectedLandData = null;
	}

	public TerritoryData.LandData SelectedLandData
	{
		get
		{
			return this.m_SelectedLandData;
		}
		set
		{
			this.m_SelectedLandData = value;
		}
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

	/// <summary>
	/// Instantiates the prefab under the game UI root and finds the panel and contents objects
	/// before the base class does its own lookups.
	/// </summary>
	protected override void FindGameObjects()
	{
		this.m_PopupRootObj = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/ShrineBuildingInfoPopup")) as GameObject);
		this.m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		this.m_PopupPanelObj = this.m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		this.m_ContentsUIObj = this.m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		base.FindGameObjects();
	}

	/// <summary>
	/// The back-reference is set before the base call; the contents component reads
	/// SelectedLandData through it in its Start.
	/// </summary>
	protected override void InitScripts()
	{
		this.m_ContentsUI = this.m_ContentsUIObj.AddComponent<ShrineBuildingInfoPopupContentsUI>();
		this.m_ContentsUI.m_InfoPopup = this;
		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		this.m_CommonFrameUI.Title = this.m_SelectedLandData.Building.Name;
		this.m_CommonFrameUI.Tip = this.m_SelectedLandData.Building.Tip;
		string[] tabTitles = new string[]
		{
			GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.ShrineBuildingInfoPopup, 0)
		};
		this.m_CommonFrameUI.TabTitles = tabTitles;
		this.m_CommonFrameUI.ActiveTab = 0;
	}
}
