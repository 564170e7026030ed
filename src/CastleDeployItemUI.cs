/*
 * Shows one building's hero-deployment entry in a recyclable list, with a profile for the
 * building, a profile for the assigned hero and one of three middle sections picked by building
 * type. Castle and shrine buildings show the lord's resource or military figures, patrol buildings
 * show a row of patrol heroes, and other buildings show the assigned hero's buff and skill text.
 * Awake wires up child objects and components once. After that, UpdateItemUI or Awake calls
 * SetUIData to rebuild the visible parts and restart a one-second timer that toggles "ready"
 * overlays. Buttons open picker popups or confirm a release, which sends an HTTP request whose
 * callback maps the result code to an alert.
 */
using static GLEnum;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// m_TerritoryData and m_DeployBuildingData must be assigned before the object is activated,
/// because Awake reads both through InitScripts, SetInitUIData and SetUIData.
/// </summary>
public class CastleDeployItemUI : PopupCommonItemUIBase, IRecyclerView
{
	private const long COUNT_MAX_INFO = 99999L;
	/// <summary>
	/// Territory shown by the building profile and used for the lord labels and the patrol and
	/// deploy times; the hero profile uses the current user's territory instead.
	/// </summary>
	public TerritoryData m_TerritoryData;
	public DeployBuildingData m_DeployBuildingData;
	/// <summary>
	/// Panel that owns this item; the patrol and buff scroll-view panels are ordered relative to
	/// its depth, and patrol heroes drag the scroll view found on it.
	/// </summary>
	public UIPanel m_ItemPanel;
	private GameObject m_BuildingProfileParentObj;
	private GameObject m_BuildingProfileObj;
	private GameObject m_DeployHeroProfileParentObj;
	private GameObject m_DeployHeroProfileObj;
	private GameObject m_DeployHeroReadyUIObj;
	private GameObject m_DeployHeroReadyLabelObj;
	private GameObject m_MessageLabelObj;
	private GameObject m_PatrolUIObj;
	private GameObject m_PatrolTitleLabelObj;
	private GameObject m_PatrolScrollViewObj;
	private GameObject m_PatrolItemSrcObj;
	private GameObject m_PatrolChangeBtnObj;
	private GameObject m_PatrolChangeBtnLabelObj;
	private GameObject m_PatrolReleaseBtnObj;
	private GameObject m_PatrolReleaseBtnLabelObj;
	private GameObject m_DeployUIObj;
	private GameObject m_DeployTitleLabelObj;
	private GameObject m_DeployReleaseBtnObj;
	private GameObject m_DeployReleaseBtnLabelObj;
	private GameObject m_DeployChangeBtnObj;
	private GameObject m_DeployChangeBtnLabelObj;
	private GameObject m_DeployBuffUIObj;
	private GameObject m_DeployBuffInfoSrcObj;
	private GameObject m_LordUIObj;
	private GameObject m_LordTitleLabelObj;
	private GameObject m_LordUIBGSpriteObj;
	private GameObject m_LordUITabBtnObj;
	private GameObject m_LordResourceUIObj;
	private GameObject m_TabResGoldLabelObj;
	private GameObject m_TabResIronLabelObj;
	private GameObject m_TabResTradeLabelObj;
	private GameObject m_TabResFoodLabelObj;
	private GameObject m_TabResWoodLabelObj;
	private GameObject m_TabResEtcLabelObj;
	private GameObject m_LordMilitaryUIObj;
	private GameObject m_TabMilInfantryLabelObj;
	private GameObject m_TabMilCavalryLabelObj;
	private GameObject m_TabMilWizardryLabelObj;
	private GameObject m_TabMilArcheryLabelObj;
	private GameObject m_TabMilSiegeUnitLabelObj;
	private GameObject m_TabMilSpecialForcesLabelObj;
	private GameObject m_TabMilTransportLabelObj;
	private GameObject m_TabMilEtcLabelObj;
	private GameObject m_LordChangeBtnObj;
	private GameObject m_LordChangeBtnLabelObj;
	private UIScrollView m_PatrolScrollView;
	private UILabel m_DeployBuffInfoSrcLabel;
	private UIScrollView m_DeployBuffScrollView;
	private UILabel m_MessageLabel;
	private UILabel m_DeployHeroReadyLabel;
	private UILabel m_PatrolTitleLabel;
	private UILabel m_DeployTitleLabel;
	private UILabel m_PatrolChangeBtnLabel;
	private UILabel m_PatrolReleaseBtnLabel;
	private UILabel m_DeployReleaseBtnLabel;
	private UILabel m_DeployChangeBtnLabel;
	private UILabel m_LordTitleLabel;
	private IconTextUI m_TabResGoldLabel;
	private IconTextUI m_TabResIronLabel;
	private IconTextUI m_TabResTradeLabel;
	private IconTextUI m_TabResFoodLabel;
	private IconTextUI m_TabResWoodLabel;
	private IconTextUI m_TabResEtcLabel;
	private IconTextUI m_TabMilInfantryLabel;
	private IconTextUI m_TabMilCavalryLabel;
	private IconTextUI m_TabMilWizardryLabel;
	private IconTextUI m_TabMilArcheryLabel;
	private IconTextUI m_TabMilSiegeUnitLabel;
	private IconTextUI m_TabMilSpecialForcesLabel;
	private IconTextUI m_TabMilTransportLabel;
	private IconTextUI m_TabMilEtcLabel;
	private UILabel m_LordChangeBtnLabel;
	private PopupCommonBuildingProfileUI m_BuildingProfile;
	private PopupCommonBuildingHeroProfileUI m_BuildingHeroProfile;
	private const float BUFF_ITEM_GAP = 5f;
	private const float PATROL_PROFILE_SIZE = 160f;
	private const float PATROL_PROFILE_SCALE = 0.7f;
	/// <summary>
	/// Lord tab selection: 0 shows resource figures and 1 shows military figures; OnTabBtnClick
	/// cycles it and SetUIData keeps it, so the chosen tab survives data refreshes.
	/// </summary>
	private int m_TabIndex = 0;
	/// <summary>
	/// Ticking component added to this GameObject by SetTimer only while some deploy time is still
	/// ahead of the report time; it is destroyed and re-created on each SetTimer call.
	/// </summary>
	private SimpleTimer m_Timer = null;
	/// <summary>
	/// Deploy time of the building's hero (or of the patrol master); the ready overlay shows while
	/// it is later than the territory's ReportUpdateTime.
	/// </summary>
	private DateTime m_DeployTime = DateTime.MinValue;
	/// <summary>
	/// Patrol hero entries built by SetPatrolHeroUIData; UpdateTimerUI walks this list each tick,
	/// so SetUIData clears it before rebuilding.
	/// </summary>
	private List<CastleDeployItemUI.DeployHeroItemUI> m_ItemUIList = new List<CastleDeployItemUI.DeployHeroItemUI>();
	/// <summary>
	/// buildData must be a DeployBuildingData: the `as` cast gives null for any other type, and
	/// SetUIData then reads BuildingData from it without a null check.
	/// </summary>
	public void UpdateItemUI<T>(T buildData)
	{
		m_DeployBuildingData = (buildData as DeployBuildingData);
		this.SetUIData();
	}
	/// <summary>
	/// Order matters: InitScripts uses the objects located by FindGameObject and adds the profile
	/// components, SetInitUIData fills the fixed labels, and SetUIData needs both the profiles and
	/// the labels in place.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.InitScripts();
		this.SetInitUIData();
		this.SetUIData();
	}
	/// <summary>
	/// Every Find path must exist in the prefab, since each result is dereferenced with .gameObject
	/// immediately. IconTextUI is added here rather than read from the prefab, so each lord label
	/// gets a new component at this point.
	/// </summary>
	protected override void FindGameObject()
	{
		base.FindGameObject();
		this.m_BuildingProfileParentObj = this.m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		this.m_BuildingProfileObj = GL.Inst.LoadCommonBuildingProfileUI(this.m_BuildingProfileParentObj);
		this.m_DeployHeroProfileParentObj = this.m_AnchorROffsetObj.transform.Find("ProfileUI").gameObject;
		this.m_DeployHeroProfileObj = GL.Inst.LoadCommonBuildingHeroProfileUI(this.m_DeployHeroProfileParentObj);
		this.m_DeployHeroReadyUIObj = this.m_AnchorROffsetObj.transform.Find("ProfileUI/ReadyUI").gameObject;
		this.m_DeployHeroReadyLabelObj = this.m_DeployHeroReadyUIObj.transform.Find("TitleLabel").gameObject;
		this.m_MessageLabelObj = this.m_AnchorMOffsetObj.transform.Find("MessageLabel").gameObject;
		this.m_PatrolUIObj = this.m_AnchorMOffsetObj.transform.Find("PatrolUI").gameObject;
		this.m_PatrolTitleLabelObj = this.m_PatrolUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		this.m_PatrolScrollViewObj = this.m_PatrolUIObj.transform.Find("ScrollView").gameObject;
		this.m_PatrolItemSrcObj = this.m_PatrolScrollViewObj.transform.Find("HeroItemUI").gameObject;
		this.m_PatrolChangeBtnObj = this.m_PatrolUIObj.transform.Find("ButtonUI/ChangeBtn").gameObject;
		this.m_PatrolChangeBtnLabelObj = this.m_PatrolChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_PatrolReleaseBtnObj = this.m_PatrolUIObj.transform.Find("ButtonUI/ReleaseBtn").gameObject;
		this.m_PatrolReleaseBtnLabelObj = this.m_PatrolReleaseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_DeployUIObj = this.m_AnchorMOffsetObj.transform.Find("DeployUI").gameObject;
		this.m_DeployTitleLabelObj = this.m_DeployUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		this.m_DeployReleaseBtnObj = this.m_DeployUIObj.transform.Find("ButtonUI/ReleaseBtn").gameObject;
		this.m_DeployReleaseBtnLabelObj = this.m_DeployReleaseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_DeployChangeBtnObj = this.m_DeployUIObj.transform.Find("ButtonUI/ChangeBtn").gameObject;
		this.m_DeployChangeBtnLabelObj = this.m_DeployChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_DeployBuffUIObj = this.m_DeployUIObj.transform.Find("BuffUI").gameObject;
		this.m_DeployBuffInfoSrcObj = this.m_DeployBuffUIObj.transform.Find("InfoLabel").gameObject;
		this.m_LordUIObj = this.m_AnchorMOffsetObj.transform.Find("LordUI").gameObject;
		this.m_LordTitleLabelObj = this.m_LordUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		this.m_LordUIBGSpriteObj = this.m_LordUIObj.transform.Find("BGSprite").gameObject;
		this.m_LordUITabBtnObj = this.m_LordUIObj.transform.Find("TabBtn").gameObject;
		this.m_LordResourceUIObj = this.m_LordUIObj.transform.Find("ResourceUI").gameObject;
		this.m_TabResGoldLabelObj = this.m_LordResourceUIObj.transform.Find("LabelOffset/GoldLabel").gameObject;
		this.m_TabResIronLabelObj = this.m_LordResourceUIObj.transform.Find("LabelOffset/IronLabel").gameObject;
		this.m_TabResTradeLabelObj = this.m_LordResourceUIObj.transform.Find("LabelOffset/TradeLabel").gameObject;
		this.m_TabResFoodLabelObj = this.m_LordResourceUIObj.transform.Find("LabelOffset/FoodLabel").gameObject;
		this.m_TabResWoodLabelObj = this.m_LordResourceUIObj.transform.Find("LabelOffset/WoodLabel").gameObject;
		this.m_TabResEtcLabelObj = this.m_LordResourceUIObj.transform.Find("LabelOffset/EtcLabel").gameObject;
		this.m_LordChangeBtnObj = this.m_LordUIObj.transform.Find("ButtonUI/ChangeBtn").gameObject;
		this.m_LordChangeBtnLabelObj = this.m_LordChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_LordMilitaryUIObj = this.m_LordUIObj.transform.Find("MilitaryUI").gameObject;
		this.m_TabMilInfantryLabelObj = this.m_LordMilitaryUIObj.transform.Find("LabelOffset/InfantryLabel").gameObject;
		this.m_TabMilCavalryLabelObj = this.m_LordMilitaryUIObj.transform.Find("LabelOffset/CavalryLabel").gameObject;
		this.m_TabMilWizardryLabelObj = this.m_LordMilitaryUIObj.transform.Find("LabelOffset/WizardryLabel").gameObject;
		this.m_TabMilArcheryLabelObj = this.m_LordMilitaryUIObj.transform.Find("LabelOffset/ArcheryLabel").gameObject;
		this.m_TabMilSiegeUnitLabelObj = this.m_LordMilitaryUIObj.transform.Find("LabelOffset/SiegeUnitLabel").gameObject;
		this.m_TabMilSpecialForcesLabelObj = this.m_LordMilitaryUIObj.transform.Find("LabelOffset/SpecialForcesLabel").gameObject;
		this.m_TabMilTransportLabelObj = this.m_LordMilitaryUIObj.transform.Find("LabelOffset/TransportLabel").gameObject;
		this.m_TabMilEtcLabelObj = this.m_LordMilitaryUIObj.transform.Find("LabelOffset/EtcLabel").gameObject;
		this.m_MessageLabel = this.m_MessageLabelObj.GetComponent<UILabel>();
		this.m_DeployHeroReadyLabel = this.m_DeployHeroReadyLabelObj.GetComponent<UILabel>();
		this.m_PatrolScrollView = this.m_PatrolScrollViewObj.GetComponent<UIScrollView>();
		this.m_PatrolTitleLabel = this.m_PatrolTitleLabelObj.GetComponent<UILabel>();
		this.m_PatrolChangeBtnLabel = this.m_PatrolChangeBtnLabelObj.GetComponent<UILabel>();
		this.m_PatrolReleaseBtnLabel = this.m_PatrolReleaseBtnLabelObj.GetComponent<UILabel>();
		this.m_DeployTitleLabel = this.m_DeployTitleLabelObj.GetComponent<UILabel>();
		this.m_DeployReleaseBtnLabel = this.m_DeployReleaseBtnLabelObj.GetComponent<UILabel>();
		this.m_DeployChangeBtnLabel = this.m_DeployChangeBtnLabelObj.GetComponent<UILabel>();
		this.m_DeployBuffInfoSrcLabel = this.m_DeployBuffInfoSrcObj.GetComponent<UILabel>();
		this.m_DeployBuffScrollView = this.m_DeployBuffUIObj.GetComponent<UIScrollView>();
		this.m_LordTitleLabel = this.m_LordTitleLabelObj.GetComponent<UILabel>();
		this.m_TabResGoldLabel = this.m_TabResGoldLabelObj.AddComponent<IconTextUI>();
		this.m_TabResIronLabel = this.m_TabResIronLabelObj.AddComponent<IconTextUI>();
		this.m_TabResTradeLabel = this.m_TabResTradeLabelObj.AddComponent<IconTextUI>();
		this.m_TabResFoodLabel = this.m_TabResFoodLabelObj.AddComponent<IconTextUI>();
		this.m_TabResWoodLabel = this.m_TabResWoodLabelObj.AddComponent<IconTextUI>();
		this.m_TabResEtcLabel = this.m_TabResEtcLabelObj.AddComponent<IconTextUI>();
		this.m_TabMilInfantryLabel = this.m_TabMilInfantryLabelObj.AddComponent<IconTextUI>();
		this.m_TabMilCavalryLabel = this.m_TabMilCavalryLabelObj.AddComponent<IconTextUI>();
		this.m_TabMilWizardryLabel = this.m_TabMilWizardryLabelObj.AddComponent<IconTextUI>();
		this.m_TabMilArcheryLabel = this.m_TabMilArcheryLabelObj.AddComponent<IconTextUI>();
		this.m_TabMilSiegeUnitLabel = this.m_TabMilSiegeUnitLabelObj.AddComponent<IconTextUI>();
		this.m_TabMilEtcLabel = this.m_TabMilEtcLabelObj.AddComponent<IconTextUI>();
		this.m_TabMilSpecialForcesLabel = this.m_TabMilSpecialForcesLabelObj.AddComponent<IconTextUI>();
		this.m_TabMilTransportLabel = this.m_TabMilTransportLabelObj.AddComponent<IconTextUI>();
		this.m_LordChangeBtnLabel = this.m_LordChangeBtnLabelObj.GetComponent<UILabel>();
		// Every lord-tab icon is drawn at 0.8 of its default scale.
		this.m_TabResGoldLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabResIronLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabResTradeLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabResFoodLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabResWoodLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabResEtcLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabMilInfantryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabMilCavalryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabMilWizardryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabMilArcheryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabMilSiegeUnitLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabMilEtcLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabMilSpecialForcesLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		this.m_TabMilTransportLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		// NGUI draws higher-depth panels on top, so the patrol list (+1) and the buff list (+2)
		// render above this item's panel.
		this.m_PatrolScrollView.panel.depth = this.m_ItemPanel.depth + 1;
		this.m_DeployBuffScrollView.panel.depth = this.m_ItemPanel.depth + 2;
		// These are templates or sections that SetUIData turns on as needed, so they start hidden.
		this.m_PatrolItemSrcObj.SetActive(false);
		this.m_DeployUIObj.SetActive(false);
		this.m_DeployBuffInfoSrcObj.SetActive(false);
		this.m_MessageLabelObj.SetActive(false);
	}
	/// <summary>
	/// Each profile GameObject is deactivated before AddComponent. Unity defers Awake on an
	/// inactive object until it is activated, so the fields assigned below are already set when the
	/// profile component first runs.
	/// </summary>
	private void InitScripts()
	{
		this.m_BuildingProfileObj.SetActive(false);
		this.m_BuildingProfile = this.m_BuildingProfileObj.AddComponent<PopupCommonBuildingProfileUI>();
		this.m_BuildingProfile.m_TerritoryData = this.m_TerritoryData;
		this.m_BuildingProfile.m_BuildingData = this.m_DeployBuildingData.BuildingData;
		this.m_BuildingProfile.m_ProfileClickCallBack = null;
		this.m_BuildingProfileObj.SetActive(true);
		this.m_DeployHeroProfileObj.SetActive(false);
		this.m_BuildingHeroProfile = this.m_DeployHeroProfileObj.AddComponent<PopupCommonBuildingHeroProfileUI>();
		this.m_BuildingHeroProfile.m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
		this.m_BuildingHeroProfile.m_BuildingData = this.m_DeployBuildingData.BuildingData;
		this.m_BuildingHeroProfile.m_UserNickName = DM.Inst.UserInfoData.NickName;
		this.m_BuildingHeroProfile.m_ProfileClickCallBack = new Action<TerritoryData, HeroUnitData>(this.m_BuildingHeroProfile.ShowProfilePopup);
		this.m_DeployHeroProfileObj.SetActive(true);
		// Handlers are bound by method name as strings, so these strings must match the handler
		// method names below.
		GL.Inst.InstallButtonEvent(this.m_PatrolChangeBtnObj, this, "OnPatrolChangeBtnClick");
		GL.Inst.InstallButtonEvent(this.m_PatrolReleaseBtnObj, this, "OnPatrolReleaseBtnClick");
		GL.Inst.InstallButtonEvent(this.m_DeployReleaseBtnObj, this, "OnDeployReleaseBtnClick");
		GL.Inst.InstallButtonEvent(this.m_DeployChangeBtnObj, this, "OnDeployChangeBtnClick");
		GL.Inst.InstallButtonEvent(this.m_LordChangeBtnObj, this, "OnLordChangeBtnClick");
		// The tab button and the lord background sprite both toggle the resource or military tab.
		GL.Inst.InstallButtonEvent(this.m_LordUITabBtnObj, this, "OnTabBtnClick");
		GL.Inst.InstallButtonEvent(this.m_LordUIBGSpriteObj, this, "OnTabBtnClick");
	}
	private void SetInitUIData()
	{
		this.m_PatrolTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.DeployedHero);
		this.m_PatrolChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.ChangePatrolHero);
		this.m_PatrolReleaseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.ReleaseAll);
		this.m_DeployTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.DeployEffect);
		this.m_DeployReleaseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Deselect);
		this.m_DeployChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.ChangeHero);
		// Only the lord change-button label depends on the data, choosing the castle or shrine
		// wording from m_TerritoryData.IsShrine.
		this.m_LordChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString((!this.m_TerritoryData.IsShrine) ? ButtonStringType.CastleChange : ButtonStringType.ShirneChange);
	}
	/// <summary>
	/// Rebuilds everything that depends on m_DeployBuildingData: the hint message, both profiles,
	/// exactly one of the lord, patrol or deploy sections, and finally the timer.
	/// </summary>
	private void SetUIData()
	{
		// A patrol building gets the patrol hint; any other building, or a missing BuildingData,
		// gets the deploy hint.
		this.m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(((this.m_DeployBuildingData.BuildingData == null || this.m_DeployBuildingData.BuildingData.BuildingType != GLEnum.BuildingType.Patrol) ? GLEnum.MessageStringType.HeroDeployBuildingMessage : GLEnum.MessageStringType.HeroPatrolMessage));
		this.m_ItemUIList.Clear();
		this.m_BuildingProfile.m_BuildingData = this.m_DeployBuildingData.BuildingData;
		this.m_BuildingProfile.UpdateUIData();
		this.m_BuildingHeroProfile.m_BuildingData = this.m_DeployBuildingData.BuildingData;
		// The hero is refreshed from the new building data before UpdateUIData and the IsHero
		// checks below, so they reflect the current assignment.
		this.m_BuildingHeroProfile.UpdateHeroData();
		this.m_BuildingHeroProfile.UpdateUIData();
		// The hint message shows only while no hero is assigned.
		this.m_MessageLabelObj.SetActive(!this.m_BuildingHeroProfile.IsHero());
		// Earlier patrol entries are removed and the scroll view is reset before new ones are
		// created.
		GL.Inst.DestroyChildren(this.m_PatrolScrollViewObj.transform);
		this.m_PatrolScrollView.ResetPosition();
		// All three sections are hidden first, so exactly one is re-enabled by the building-type
		// branch below.
		this.m_LordUIObj.SetActive(false);
		this.m_PatrolUIObj.SetActive(false);
		this.m_DeployUIObj.SetActive(false);
		if (this.m_DeployBuildingData.BuildingData.BuildingType == GLEnum.BuildingType.Castle || this.m_DeployBuildingData.BuildingData.BuildingType == GLEnum.BuildingType.Shrine)
		{
			this.m_LordUIObj.SetActive(true);
			this.SetLordHeroUIData();
		}
		else if (this.m_DeployBuildingData.BuildingData.BuildingType == GLEnum.BuildingType.Patrol)
		{
			this.m_PatrolUIObj.SetActive(true);
			// Release shows only when a hero is assigned, since there is nothing to release
			// otherwise; change opens the hero picker, which also places the first hero.
			this.m_PatrolReleaseBtnObj.SetActive(this.m_BuildingHeroProfile.IsHero());
			this.m_PatrolChangeBtnObj.SetActive(true);
			this.SetPatrolHeroUIData();
		}
		else
		{
			this.m_DeployUIObj.SetActive(true);
			// Release shows only while a hero occupies the building; change is always offered.
			this.m_DeployReleaseBtnObj.SetActive(this.m_BuildingHeroProfile.IsHero());
			this.m_DeployChangeBtnObj.SetActive(true);
			this.SetDeployUIData();
		}
		// SetTimer runs last because its tick walks the m_ItemUIList that SetPatrolHeroUIData has
		// just filled.
		this.SetTimer();
	}
	/// <summary>
	/// For patrol, the timer compares both the master deploy time and GetPatrolMaxDepolyTime. For
	/// other buildings, d stays MinValue and only the land's deploy time counts. Example: with
	/// ReportUpdateTime 10:00 and deploy time 10:05, a timer is started; with deploy time 09:55,
	/// none is started and the ready overlay stays hidden.
	/// </summary>
	private void SetTimer()
	{
		this.m_DeployHeroReadyUIObj.SetActive(false);
		this.m_DeployTime = DateTime.MinValue;
		DateTime d = DateTime.MinValue;
		if (this.m_DeployBuildingData.BuildingData.BuildingType == GLEnum.BuildingType.Patrol)
		{
			this.m_DeployHeroReadyLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.ReadyPatrol);
			this.m_DeployTime = this.m_TerritoryData.PatrolMasterDeployTime;
			d = this.m_TerritoryData.GetPatrolMaxDepolyTime();
		}
		else
		{
			this.m_DeployHeroReadyLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.ReadyDeploy);
			this.m_DeployTime = ((this.m_DeployBuildingData.BuildingData == null) ? DateTime.MinValue : this.m_TerritoryData.GetDeployLandDeployTime(this.m_DeployBuildingData.BuildingData.BuildingType));
		}
		if (this.m_Timer != null)
		{
			// After DestroyImmediate, Unity's overloaded == treats the destroyed component as
			// null, so the null check below passes and a fresh timer is created.
			UnityEngine.Object.DestroyImmediate(this.m_Timer);
		}
		if (DateTime.Compare(this.m_DeployTime, this.m_TerritoryData.ReportUpdateTime) > 0 || DateTime.Compare(d, this.m_TerritoryData.ReportUpdateTime) > 0)
		{
			if (null == this.m_Timer)
			{
				this.m_Timer = base.gameObject.AddComponent<SimpleTimer>();
				this.m_Timer.m_Interval = 1f;
				this.m_Timer.m_IgnoreTimeScale = false;
				this.m_Timer.m_CallBack = new Action(this.UpdateTimerUI);
				// Called once right away so the overlay is correct before the first one-second
				// tick.
				this.UpdateTimerUI();
			}
		}
	}
	/// <summary>
	/// Called every second by m_Timer. It shows the building-level ready overlay while m_DeployTime
	/// is later than ReportUpdateTime, and for patrol buildings it lets each hero entry refresh its
	/// own overlay in the same tick.
	/// </summary>
	private void UpdateTimerUI()
	{
		if (DateTime.Compare(this.m_DeployTime, this.m_TerritoryData.ReportUpdateTime) > 0)
		{
			this.m_DeployHeroReadyUIObj.SetActive(true);
		}
		else
		{
			this.m_DeployHeroReadyUIObj.SetActive(false);
		}
		if (this.m_DeployBuildingData.BuildingData.BuildingType == GLEnum.BuildingType.Patrol)
		{
			foreach (CastleDeployItemUI.DeployHeroItemUI current in this.m_ItemUIList)
			{
				current.UpdatePatrol();
			}
		}
	}
	/// <summary>
	/// Does nothing without an assigned hero, so the lord section keeps its previous text. The tab
	/// index picks which sub-panel is visible and which set of figures is written.
	/// </summary>
	private void SetLordHeroUIData()
	{
		if (this.m_BuildingHeroProfile == null || !this.m_BuildingHeroProfile.IsHero())
		{
			return;
		}
		TerritoryHeroData heroUnitData = this.m_BuildingHeroProfile.HeroUnitData;
		bool flag = this.m_TabIndex == 0;
		// flag2 selects absolute per-hour values through SetTabText instead of signed differences
		// through SetTabGapText; it is fixed at true here.
		bool flag2 = true;
		this.m_LordResourceUIObj.SetActive(flag);
		this.m_LordMilitaryUIObj.SetActive(!flag);
		this.m_LordTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString((!flag) ? ButtonStringType.CastleMilitary : ButtonStringType.CastleResearch);
		if (flag)
		{
			if (flag2)
			{
				this.SetTabText(this.m_TabResGoldLabel, ButtonStringType.CastleResGold, heroUnitData.LordGoldCountPerHour);
				this.SetTabText(this.m_TabResFoodLabel, ButtonStringType.CastleResFood, heroUnitData.LordFoodCountPerHour);
				this.SetTabText(this.m_TabResWoodLabel, ButtonStringType.CastleResWood, heroUnitData.LordWoodCountPerHour);
				this.SetTabText(this.m_TabResIronLabel, ButtonStringType.CastleResIron, heroUnitData.LordIronCountPerHour);
				this.SetTabText(this.m_TabResTradeLabel, ButtonStringType.CastleResTrade, heroUnitData.LordGoodsCountPerDay);
				// The trade row uses a per-day value while the others are per hour, and the last
				// row shows a skill count rather than a yield.
				this.SetTabText(this.m_TabResEtcLabel, ButtonStringType.CastleResEtc, (double)heroUnitData.LordResourceSkillCount);
			}
			else
			{
				this.SetTabGapText(this.m_TabResGoldLabel, ButtonStringType.CastleResGold, heroUnitData.GapLordGoldCountPerHour);
				this.SetTabGapText(this.m_TabResFoodLabel, ButtonStringType.CastleResFood, heroUnitData.GapLordFoodCountPerHour);
				this.SetTabGapText(this.m_TabResWoodLabel, ButtonStringType.CastleResWood, heroUnitData.GapLordWoodCountPerHour);
				this.SetTabGapText(this.m_TabResIronLabel, ButtonStringType.CastleResIron, heroUnitData.GapLordIronCountPerHour);
				this.SetTabGapText(this.m_TabResTradeLabel, ButtonStringType.CastleResTrade, heroUnitData.GapLordGoodsCountPerDay);
				this.SetTabText(this.m_TabResEtcLabel, ButtonStringType.CastleResEtc, (double)heroUnitData.LordResourceSkillCount);
			}
		}
		else if (flag2)
		{
			this.SetTabText(this.m_TabMilInfantryLabel, ButtonStringType.CastleMilInfantry, (double)heroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Infantry));
			this.SetTabText(this.m_TabMilCavalryLabel, ButtonStringType.CastleMilCavalry, (double)heroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Cavalry));
			this.SetTabText(this.m_TabMilWizardryLabel, ButtonStringType.CastleMilWizardry, (double)heroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Wizardry));
			this.SetTabText(this.m_TabMilArcheryLabel, ButtonStringType.CastleMilArchery, (double)heroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Archery));
			this.SetTabText(this.m_TabMilSiegeUnitLabel, ButtonStringType.CastleMilSiegeUnit, (double)heroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.SiegeUnit));
			this.SetTabText(this.m_TabMilSpecialForcesLabel, ButtonStringType.CastleMilSpecialForces, (double)heroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.SpecialForces));
			this.SetTabText(this.m_TabMilTransportLabel, ButtonStringType.CastleMilTransport, (double)heroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Transport));
			this.SetTabText(this.m_TabMilEtcLabel, ButtonStringType.CastleMilEtc, (double)heroUnitData.LordMilitarySkillCount);
		}
		else
		{
			this.SetTabGapText(this.m_TabMilInfantryLabel, ButtonStringType.CastleMilInfantry, heroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Infantry));
			this.SetTabGapText(this.m_TabMilCavalryLabel, ButtonStringType.CastleMilCavalry, heroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Cavalry));
			this.SetTabGapText(this.m_TabMilWizardryLabel, ButtonStringType.CastleMilWizardry, heroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Wizardry));
			this.SetTabGapText(this.m_TabMilArcheryLabel, ButtonStringType.CastleMilArchery, heroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Archery));
			this.SetTabGapText(this.m_TabMilSiegeUnitLabel, ButtonStringType.CastleMilSiegeUnit, heroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SiegeUnit));
			this.SetTabGapText(this.m_TabMilSpecialForcesLabel, ButtonStringType.CastleMilSpecialForces, heroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SpecialForces));
			this.SetTabGapText(this.m_TabMilTransportLabel, ButtonStringType.CastleMilTransport, heroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Transport));
			this.SetTabText(this.m_TabMilEtcLabel, ButtonStringType.CastleMilEtc, (double)heroUnitData.LordMilitarySkillCount);
		}
	}
	/// <summary>
	/// Floors the value to a whole number and formats it through StringUtil.GetCountString with
	/// 99999 as the cap argument. The number is wrapped in NGUI colour markup [ff9c00]…[-] after
	/// three spaces. Example: 1234.9 becomes "1234" in that colour.
	/// </summary>
	private void SetTabText(IconTextUI textUI, GLEnum.ButtonStringType titleType, double doubleValue)
	{
		textUI.SetData(new object[]
		{
			string.Format("{0}   [ff9c00]{1}[-]", GL.Inst.LocalStringMgr.GetButtonString(titleType), StringUtil.GetCountString(99999L, (long)Math.Floor(doubleValue)))
		});
	}
	/// <summary>
	/// Sign decides the icon. Zero gives Stay with no number, a positive value gives Up with a red
	/// percentage, and a negative value gives Down with a blue percentage. The value is a fraction:
	/// 0.1234 shows as 12.34 and -0.05 shows as 5.00. NaN matches none of the three branches, so
	/// the label keeps its earlier content.
	/// </summary>
	private void SetTabGapText(IconTextUI textUI, GLEnum.ButtonStringType titleType, double doubleValue)
	{
		if (doubleValue == 0.0)
		{
			textUI.SetData(new object[]
			{
				GL.Inst.LocalStringMgr.GetButtonString(titleType),
				GLEnum.PopupIconType.Stay
			});
		}
		else if (doubleValue > 0.0)
		{
			string text = string.Format("{0}{1}{2}{3}", new object[]
			{
				StringUtil.NGUIColorStartSimbol(CLConst.TEXT_RED_COLOR),
				(Math.Abs(doubleValue) * 100.0).ToString("0.00"),
				StringUtil.GetPercentSimbol(),
				StringUtil.NGUIColorEndSimbol()
			});
			textUI.SetData(new object[]
			{
				GL.Inst.LocalStringMgr.GetButtonString(titleType),
				GLEnum.PopupIconType.Up,
				text
			});
		}
		else if (doubleValue < 0.0)
		{
			string text2 = string.Format("{0}{1}{2}{3}", new object[]
			{
				StringUtil.NGUIColorStartSimbol(CLConst.TEXT_BLUE_COLOR),
				(Math.Abs(doubleValue) * 100.0).ToString("0.00"),
				StringUtil.GetPercentSimbol(),
				StringUtil.NGUIColorEndSimbol()
			});
			textUI.SetData(new object[]
			{
				GL.Inst.LocalStringMgr.GetButtonString(titleType),
				GLEnum.PopupIconType.Down,
				text2
			});
		}
	}
	/// <summary>
	/// Clones the hidden template once per patrol hero into the same parent. Each clone is spaced
	/// along x by 160 × 0.7 = 112 units, so the third hero (num 2) sits 224 units right of the
	/// template.
	/// </summary>
	private void SetPatrolHeroUIData()
	{
		List<TerritoryHeroData> heroPatrolAllHeroDataList = this.m_TerritoryData.GetHeroPatrolAllHeroDataList();
		GameObject gameObject = null;
		CastleDeployItemUI.DeployHeroItemUI deployHeroItemUI = null;
		int num = 0;
		Vector3 localPosition = Vector3.zero;
		float num2 = PATROL_PROFILE_SIZE * PATROL_PROFILE_SCALE;
		foreach (TerritoryHeroData current in heroPatrolAllHeroDataList)
		{
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_PatrolItemSrcObj);
			// Setting transform.parent keeps the world transform, so the local scale is reset to
			// one afterwards.
			gameObject.transform.parent = this.m_PatrolItemSrcObj.transform.parent;
			localPosition = this.m_PatrolItemSrcObj.transform.localPosition;
			localPosition.x += num2 * (float)num;
			gameObject.transform.localPosition = localPosition;
			gameObject.transform.localScale = Vector3.one;
			deployHeroItemUI = gameObject.AddComponent<CastleDeployItemUI.DeployHeroItemUI>();
			deployHeroItemUI.m_TerritoryData = this.m_TerritoryData;
			deployHeroItemUI.m_HeroUnitData = current;
			// Each entry keeps its own deploy time, looked up by HiredID, for its ready overlay.
			deployHeroItemUI.m_DeployTime = this.m_TerritoryData.GetPatrolDepolyTime(current.HiredID);
			deployHeroItemUI.m_ParentScrollView = this.m_ItemPanel.GetComponent<UIScrollView>();
			gameObject.SetActive(true);
			// Registered so the shared timer can call UpdatePatrol on it; the entry's Start runs
			// later, and UpdatePatrol is a no-op until then.
			this.m_ItemUIList.Add(deployHeroItemUI);
			num++;
		}
	}
	/// <summary>
	/// Stacks one label per line of text downward from the template position, with num holding the
	/// running y offset. The template's text is set before each clone, so the clone copies that
	/// text and the template's height measures that line. Example: with heights 20 and 30, items
	/// sit at y, y-25 and y-60. If no hero is assigned, the buff area stays empty.
	/// </summary>
	private void SetDeployUIData()
	{
		// Earlier buff labels are removed first; the hidden template InfoLabel is inactive, so
		// GL.DestroyChildren keeps it for later calls.
		GL.Inst.DestroyChildren(this.m_DeployBuffUIObj.transform);
		GameObject gameObject = null;
		Vector3 localPosition = Vector3.zero;
		float num = 0f;
		int num2 = 0;
		if (this.m_BuildingHeroProfile.IsHero())
		{
			string text = this.m_DeployBuildingData.BuildingData.BuildBuff(this.m_BuildingHeroProfile.HeroUnitData);
			// The building buff line goes first at the template position, with num still 0.
			if (!string.IsNullOrEmpty(text))
			{
				this.m_DeployBuffInfoSrcLabel.text = text;
				gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_DeployBuffInfoSrcObj);
				gameObject.transform.parent = this.m_DeployBuffUIObj.transform;
				localPosition = this.m_DeployBuffInfoSrcObj.transform.localPosition;
				num += this.m_DeployBuffInfoSrcLabel.height + BUFF_ITEM_GAP;
				gameObject.transform.localPosition = localPosition;
				gameObject.SetActive(true);
				num2++;
			}
			List<string> list = this.m_DeployBuildingData.BuildingData.BuildHeroSkillDescList(this.m_BuildingHeroProfile.HeroUnitData);
			foreach (string current in list)
			{
				this.m_DeployBuffInfoSrcLabel.text = current;
				gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_DeployBuffInfoSrcObj);
				gameObject.transform.parent = this.m_DeployBuffUIObj.transform;
				localPosition = this.m_DeployBuffInfoSrcObj.transform.localPosition;
				localPosition.y -= num;
				num += this.m_DeployBuffInfoSrcLabel.height + BUFF_ITEM_GAP;
				gameObject.transform.localPosition = localPosition;
				gameObject.SetActive(true);
				num2++;
			}
			// When neither a buff line nor a skill line was produced, a single "no effect" message
			// is shown instead.
			if (num2 == 0)
			{
				this.m_DeployBuffInfoSrcLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoEffectDeployHeroMsg);
				gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_DeployBuffInfoSrcObj);
				gameObject.transform.parent = this.m_DeployBuffUIObj.transform;
				localPosition = this.m_DeployBuffInfoSrcObj.transform.localPosition;
				gameObject.transform.localPosition = localPosition;
				gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Cycles 0 → 1 → 0 and redraws only the lord section.
	/// </summary>
	private void OnTabBtnClick()
	{
		this.m_TabIndex++;
		if (this.m_TabIndex > 1)
		{
			this.m_TabIndex = 0;
		}
		this.SetLordHeroUIData();
	}
	private void OnLordChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.PopupMgr.ShowPopup<LordSelectPopup>();
	}
	private void OnPatrolChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.PopupMgr.ShowPopup<HeroPatrolPopup>();
	}
	private void OnPatrolReleaseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.PatrolDeployCancelTitle, GLEnum.MessageStringType.PatrolDeployCancelMessage, new Action<bool>(this.PatrolReleaseCallBack));
	}
	private void OnDeployReleaseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The request is sent only when the user confirms and the land for this building type is
		// found in the current user's territory; otherwise no loading popup is shown.
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroReleaseBuildingTitle, GLEnum.MessageStringType.HeroReleaseBuildingMessage, delegate(bool isOK)
		{
			if (!isOK)
			{
				return;
			}
			TerritoryData.LandData landData = DM.Inst.UserInfoData.CurrTerritoryData.GetLandData(this.m_DeployBuildingData.BuildingData.BuildingType);
			if (landData == null)
			{
				return;
			}
			GL.Inst.ShowLoadingPopup();
			// The release request passes -1 in the hero argument, with the land index found above.
			GL.Inst.HttpNetMgr.HeroBuildingDeploy(landData.LandIndex, -1L, new Action<CommonCBData>(this.HeroBuildingDeployCallBack));
		});
	}
	private void OnDeployChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		HeroDeployBuildingPopup heroDeployBuildingPopup = GL.Inst.PopupMgr.ShowPopup<HeroDeployBuildingPopup>();
		// The popup receives the building only after ShowPopup has returned it.
		heroDeployBuildingPopup.m_BuildingData = this.m_DeployBuildingData.BuildingData;
	}
	private void PatrolReleaseCallBack(bool isOK)
	{
		if (!isOK)
		{
			return;
		}
		GL.Inst.ShowLoadingPopup();
		// Confirming sends a patrol deploy request with false and no hero list, behind a loading
		// popup that the callback hides.
		GL.Inst.HttpNetMgr.HeroPatrolDeploy(false, null, new Action<CommonCBData>(this.HeroPatrolDeployCallBack));
	}
	/// <summary>
	/// Returns early when GL.CheckNTCommonCBData rejects the response, so HideLoadingPopup runs
	/// only for accepted responses. Code 0 needs no alert. Codes 1–4 map to specific alerts, with
	/// code 4 filling in DM.ManageData.PatrolHeroMaxCount. Any other code gets the generic alert.
	/// </summary>
	private void HeroPatrolDeployCallBack(CommonCBData cbData)
	{
		if (!GL.Inst.CheckNTCommonCBData(cbData))
		{
			return;
		}
		GL.Inst.HideLoadingPopup();
		HeroPatrolDeployCBData heroPatrolDeployCBData = cbData as HeroPatrolDeployCBData;
		switch (heroPatrolDeployCBData.DeployResCode)
		{
		case 0:
			break;
		case 1:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.HeroCorpsErrorInvalidHero);
			break;
		case 2:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CantLordOrDeployedHeroMessage);
			break;
		case 3:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CorpsHeroUnableMessage);
			break;
		case 4:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroPatrolMax, new object[]
			{
				DM.Inst.ManageData.PatrolHeroMaxCount
			}));
			break;
		default:
			GL.Inst.ShowNoResCodeAlertPopup();
			break;
		}
	}
	/// <summary>
	/// Same pattern as the patrol callback, but the codes are shifted: here 1 is an invalid target,
	/// and the messages that are codes 1–3 there are codes 2–4 here, so the two switches must not
	/// be merged.
	/// </summary>
	private void HeroBuildingDeployCallBack(CommonCBData cbData)
	{
		if (!GL.Inst.CheckNTCommonCBData(cbData))
		{
			return;
		}
		GL.Inst.HideLoadingPopup();
		HeroBuildingDeployCBData heroBuildingDeployCBData = cbData as HeroBuildingDeployCBData;
		switch (heroBuildingDeployCBData.DeployResCode)
		{
		case 0:
			break;
		case 1:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
			break;
		case 2:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.HeroCorpsErrorInvalidHero);
			break;
		case 3:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CantLordOrDeployedHeroMessage);
			break;
		case 4:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CorpsHeroUnableMessage);
			break;
		default:
			GL.Inst.ShowNoResCodeAlertPopup();
			break;
		}
	}

	/// <summary>
	/// One patrol hero entry: a hero profile, a drag link to the parent scroll view and a ready
	/// overlay. Its fields are assigned by SetPatrolHeroUIData before activation and read in Start.
	/// </summary>
	private class DeployHeroItemUI : MonoBehaviour
	{
		public TerritoryData m_TerritoryData;
		public TerritoryHeroData m_HeroUnitData;
		public UIScrollView m_ParentScrollView;
		public DateTime m_DeployTime;
		private GameObject m_ProfileParentObj;
		private GameObject m_ProfileObj;
		private GameObject m_CommonProfileSpriteObj;
		private GameObject m_ReadyUIObj;
		private GameObject m_ReadyLabelObj;
		private UILabel m_ReadyLabel;
		private PopupCommonHeroProfileUI2 m_HeroProfileUI;
		/// <summary>
		/// Set once FindGameObject has located the ready overlay, so UpdatePatrol calls that arrive
		/// before Start are ignored.
		/// </summary>
		private bool m_InitComp;
		private void Start()
		{
			this.m_InitComp = false;
			this.FindGameObject();
			this.SetUIData();
		}
		public void UpdatePatrol()
		{
			if (this.m_InitComp)
			{
				// The overlay shows while this hero's deploy time is later than the territory's
				// ReportUpdateTime.
				this.m_ReadyUIObj.SetActive(DateTime.Compare(this.m_DeployTime, this.m_TerritoryData.ReportUpdateTime) > 0);
			}
		}
		private void FindGameObject()
		{
			this.m_ProfileParentObj = base.transform.Find("ProfileParent").gameObject;
			this.m_ProfileObj = GL.Inst.LoadCommonHeroProfileUI(this.m_ProfileParentObj);
			this.m_ReadyUIObj = base.transform.Find("ReadyUI").gameObject;
			this.m_ReadyLabelObj = this.m_ReadyUIObj.transform.Find("TitleLabel").gameObject;
			this.m_CommonProfileSpriteObj = this.m_ProfileObj.transform.Find("ProfileSprite").gameObject;
			this.m_ReadyLabel = this.m_ReadyLabelObj.GetComponent<UILabel>();
			this.m_InitComp = true;
		}
		/// <summary>
		/// The profile is deactivated before AddComponent so the component's Awake sees the fields
		/// set below. The overlay state is computed once here, and UpdatePatrol refreshes it later.
		/// </summary>
		private void SetUIData()
		{
			this.m_ProfileObj.SetActive(false);
			this.m_HeroProfileUI = this.m_ProfileObj.AddComponent<PopupCommonHeroProfileUI2>();
			this.m_HeroProfileUI.m_TerritoryData = this.m_TerritoryData;
			this.m_HeroProfileUI.m_HeroUnitData = this.m_HeroUnitData;
			this.m_HeroProfileUI.m_UserNickName = this.m_TerritoryData.UserInfoData.NickName;
			this.m_HeroProfileUI.m_ProfileClickCallBack = new Action<TerritoryData, HeroUnitData>(this.m_HeroProfileUI.ShowProfilePopup);
			this.m_HeroProfileUI.m_IsStarSpace = true;
			this.m_HeroProfileUI.m_HeroLevel = this.m_HeroUnitData.Level;
			this.m_HeroProfileUI.m_IsShowNewItem = false;
			this.m_ProfileObj.SetActive(true);
			this.m_ReadyLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.ReadyPatrol);
			// Dragging the hero picture scrolls the list that holds this item instead of being
			// swallowed by the profile.
			UIDragScrollView uIDragScrollView = this.m_CommonProfileSpriteObj.AddComponent<UIDragScrollView>();
			uIDragScrollView.scrollView = this.m_ParentScrollView;
			this.m_ReadyUIObj.SetActive(DateTime.Compare(this.m_DeployTime, this.m_TerritoryData.ReportUpdateTime) > 0);
		}
	}
}
