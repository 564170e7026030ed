/*
 * Opens the tabbed info popup for a shrine on a selected land, with three tabs whose titles come
 * from localized strings. Between LateLoadPopup and DestroyPopup, the contents component listens
 * to the territory's hero, lord hero, hero item, army unit count and hero stat reset callbacks, so
 * its rows refresh when that data changes. ActiveTab maps a ShrineInfoType to a frame tab index
 * through m_TabIndexDict and forwards it to the contents component. Tab clicks are mapped back the
 * same way. SelectedLandData must be set before the popup loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShrineInfoPopup : TabbedFramePopupBase
{
	private GameObject m_ContentsUIObj;

	private ShrineInfoPopupContentsUI m_ContentsUI;

	private TerritoryData.LandData m_SelectedLandData;

	private GLEnum.ShrineInfoType m_ActivatedTab;

	/// <summary>
	/// Maps ShrineInfoType to frame tab index. SetCommonFrameUIData fills it with type i on index i
	/// for the three tabs, and it is read in both directions.
	/// </summary>
	private Dictionary<GLEnum.ShrineInfoType, int> m_TabIndexDict;

	public ShrineInfoPopup()
	{
		this.m_SelectedLandData = null;
		this.m_ActivatedTab = GLEnum.ShrineInfoType.None;
		this.m_TabIndexDict = new Dictionary<GLEnum.ShrineInfoType, int>();
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	/// <summary>
	/// Subscribes before the base call. DestroyPopup removes each handler with a new delegate for
	/// the same method, which Delegate.Remove matches by target and method, so the two lists must
	/// be kept in step.
	/// </summary>
	public override void LateLoadPopup()
	{
		TerritoryData territory = this.m_SelectedLandData.Territory;
		territory.HeroDataUpdatedCallBack = (Action)Delegate.Combine(territory.HeroDataUpdatedCallBack, new Action(this.m_ContentsUI.ResetHeroListItem));
		TerritoryData territory2 = this.m_SelectedLandData.Territory;
		territory2.LordHeroUpdatedCallBack = (Action)Delegate.Combine(territory2.LordHeroUpdatedCallBack, new Action(this.m_ContentsUI.UpdateItemUIStates));
		TerritoryData territory3 = this.m_SelectedLandData.Territory;
		territory3.HeroItemDataUpdatedCallBack = (Action)Delegate.Combine(territory3.HeroItemDataUpdatedCallBack, new Action(this.m_ContentsUI.UpdateItemUIStates));
		TerritoryData territory4 = this.m_SelectedLandData.Territory;
		territory4.ArmUnitCountUpdatedCallBack = (Action)Delegate.Combine(territory4.ArmUnitCountUpdatedCallBack, new Action(this.m_ContentsUI.UpdateItemUIStates));
		this.m_SelectedLandData.Territory.HeroStatResetCallBack += new Action<long>(this.m_ContentsUI.UpdateItemUIState);
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		TerritoryData territory = this.m_SelectedLandData.Territory;
		territory.HeroDataUpdatedCallBack = (Action)Delegate.Remove(territory.HeroDataUpdatedCallBack, new Action(this.m_ContentsUI.ResetHeroListItem));
		TerritoryData territory2 = this.m_SelectedLandData.Territory;
		territory2.LordHeroUpdatedCallBack = (Action)Delegate.Remove(territory2.LordHeroUpdatedCallBack, new Action(this.m_ContentsUI.UpdateItemUIStates));
		TerritoryData territory3 = this.m_SelectedLandData.Territory;
		territory3.HeroItemDataUpdatedCallBack = (Action)Delegate.Remove(territory3.HeroItemDataUpdatedCallBack, new Action(this.m_ContentsUI.UpdateItemUIStates));
		TerritoryData territory4 = this.m_SelectedLandData.Territory;
		territory4.ArmUnitCountUpdatedCallBack = (Action)Delegate.Remove(territory4.ArmUnitCountUpdatedCallBack, new Action(this.m_ContentsUI.UpdateItemUIStates));
		this.m_SelectedLandData.Territory.HeroStatResetCallBack -= new Action<long>(this.m_ContentsUI.UpdateItemUIState);
		base.DestroyPopup();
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

	public GLEnum.ShrineInfoType ActiveTab
	{
		get
		{
			return this.m_ActivatedTab;
		}
		// Always stores the value, but only updates the frame and contents once
		// m_LoadPopupComplete is set. An unmapped type makes TryGetValue leave the index at 0.
		// None shows the building's own tip, other types use the localized tip for their numeric
		// value, and LordManage also reserves 130 of tip space.
		set
		{
			this.m_ActivatedTab = value;
			if (this.m_LoadPopupComplete)
			{
				int num;
				this.m_TabIndexDict.TryGetValue(this.m_ActivatedTab, out num);
				this.m_CommonFrameUI.ActiveTab = num;
				this.m_ContentsUI.ActiveTab = this.m_ActivatedTab;
				if (this.m_ActivatedTab == GLEnum.ShrineInfoType.None)
				{
					this.m_CommonFrameUI.Tip = this.m_SelectedLandData.Building.Tip;
				}
				else
				{
					this.m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ShrineInfoPopup, (int)this.m_ActivatedTab);
				}
				this.m_CommonFrameUI.TipSpace = ((this.m_ActivatedTab != GLEnum.ShrineInfoType.LordManage) ? 0f : 130f);
			}
		}
	}

	protected override void FindGameObjects()
	{
		this.m_PopupRootObj = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/ShrineInfoPopup")) as GameObject);
		this.m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		this.m_PopupPanelObj = this.m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		this.m_ContentsUIObj = this.m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		this.m_ContentsUI = this.m_ContentsUIObj.AddComponent<ShrineInfoPopupContentsUI>();
		this.m_ContentsUI.m_InfoPopup = this;
		this.m_ContentsUI.m_InfoPopupPanel = this.m_PopupPanel;
		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		this.m_CommonFrameUI.Title = this.m_SelectedLandData.Building.Name;
		this.m_CommonFrameUI.Tip = this.m_SelectedLandData.Building.Tip;
		int num = 3;
		string[] array = new string[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.ShrineInfoPopup, i);
			this.m_TabIndexDict.Add((GLEnum.ShrineInfoType)i, i);
		}
		this.m_CommonFrameUI.TabTitles = array;
		// Re-applies a tab chosen before loading through the setter, which only takes effect if
		// m_LoadPopupComplete is already true here.
		if (this.m_ActivatedTab != GLEnum.ShrineInfoType.None)
		{
			this.ActiveTab = this.m_ActivatedTab;
		}
	}

	/// <summary>
	/// Plays the click sound, then looks up the type mapped to the clicked index; an index with no
	/// mapping changes nothing.
	/// </summary>
	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		foreach (GLEnum.ShrineInfoType shrineInfoType in this.m_TabIndexDict.Keys)
		{
			if (this.m_TabIndexDict[shrineInfoType] == index)
			{
				this.ActiveTab = shrineInfoType;
				return;
			}
		}
	}
}
