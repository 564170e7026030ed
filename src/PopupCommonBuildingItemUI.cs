/*
 * Shows one building's row in a popup as either an upgrade view or an under-construction view. The
 * upgrade view has the current and next-level buff, required resources and build time, and a build
 * or lack button, or a max-level notice. The under-construction view has a progress bar, remaining
 * time, a cancel panel, and an immediate or reduce button. Awake caches the land record, finds
 * child objects, attaches the profile widget and button handlers, fills the fixed labels, then
 * picks a view in SetUIData. Update only invokes m_UpdateItemUIStateCallBack when the land status
 * drifts, so the owner must call UpdateItemUIState to redraw. Clicks go to the owner's callbacks
 * with m_BuildingData.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Popup/Common/PopupCommonBuildingItemUI")]
public class PopupCommonBuildingItemUI : PopupCommonItemUIBase
{
	private const long COUNT_MAX = 999999;
	private const long COUNT_MAX_DIA = 999999;

	/// <summary>
	/// Owner-supplied click handlers, each called with m_BuildingData; a null handler makes that
	/// button do nothing.
	/// </summary>
	public Action<BuildingData> m_BuildBtnClickCallBack;
	public Action<BuildingData> m_ImmediateBtnClickCallBack;
	public Action<BuildingData> m_CancelBtnClickCallBack;
	public Action<BuildingData> m_ReduceBtnClickCallBack;
	/// <summary>
	/// Called from Update on every frame while the land status differs from m_CurrBuildingStatus,
	/// since only SetUIData resyncs that field.
	/// </summary>
	public Action m_UpdateItemUIStateCallBack;

	/// <summary>
	/// Both data fields must be assigned before Awake, because Awake reads them at once. Adding
	/// this component to an inactive object and activating it afterwards gives that order, as
	/// InitScripts does for the profile widget.
	/// </summary>
	public BuildingData m_BuildingData;
	public TerritoryData m_TerritoryData;

	private GameObject m_BuildingProfileParentObj;
	private GameObject m_BuildingProfileUIObj;
	private GameObject m_BuffInfoUIObj;
	private GameObject m_BuffInfoNowLabelObj;
	private GameObject m_BuffInfoAfterLabelObj;
	private GameObject m_ResourceUIObj;
	private GameObject m_ResourceSrcObj;
	private GameObject m_TimeCountLabelObj;
	private GameObject m_DescUIObj;
	private GameObject m_DescLabelObj;
	private GameObject m_UnderConstUIObj;
	private GameObject m_ProgressBarObj;
	private GameObject m_ProgressTimeLabelObj;
	private GameObject m_ProgressInfoLabelObj;
	private GameObject m_CancelUIObj;
	private GameObject m_CancelBuffInfoTitleLabelObj;
	private GameObject m_CancelBuffInfoLabelObj;
	private GameObject m_CancelButtonObj;
	private GameObject m_CancelButtonLabelObj;
	private GameObject m_LackBtnObj;
	private GameObject m_LackBtnLabelObj;
	private GameObject m_BuildBtnObj;
	private GameObject m_BuildBtnLabelObj;
	private GameObject m_ImmediateBtnObj;
	private GameObject m_ImmediateBtnLabelObj;
	private GameObject m_ImmediateBtnCountLabelObj;
	private GameObject m_ReduceBtnObj;
	private GameObject m_ReduceBtnLabelObj;
	private GameObject m_ReduceBtnCountLabelObj;
	private GameObject m_BuildEndUIObj;
	private GameObject m_BuildEndLabelObj;
	private GameObject m_CompleteUIObj;
	private GameObject m_CompleteBuffTitleLabelObj;
	private GameObject m_CompleteBuffDetailLabelObj;

	private UILabel m_BuffInfoNowLabel;
	private UILabel m_BuffInfoAfterLabel;
	private UILabel m_GoldCountLabel;
	private UILabel m_FoodCountLabel;
	private UILabel m_WoodCountLabel;
	private UILabel m_IronCountLabel;
	private UILabel m_TimeCountLabel;
	private UILabel m_DescLabel;
	private UISlider m_ProgressBar;
	private UILabel m_ProgressTimeLabel;
	private UILabel m_ProgressInfoLabel;
	private UILabel m_CancelBuffInfoTitleLabel;
	private UILabel m_CancelBuffInfoLabel;
	private UILabel m_CancelButtonLabel;
	private UILabel m_LackBtnLabel;
	private UILabel m_BuildBtnLabel;
	private UILabel m_ImmediateBtnLabel;
	private UILabel m_ImmediateBtnCountLabel;
	private UILabel m_ReduceBtnLabel;
	private UILabel m_ReduceBtnCountLabel;
	private UILabel m_BuildEndLabel;
	private UILabel m_CompleteBuffTitleLabel;
	private UILabel m_CompleteBuffDetailLabel;

	/// <summary>
	/// Null when the territory has no land record for this building type yet; it is fetched again
	/// after a build click so Update can start tracking it.
	/// </summary>
	private TerritoryData.LandData m_LandData;
	/// <summary>
	/// SetUIData only stores Building or Completed here: every land status other than Building is
	/// collapsed to Completed, and Update compares against that collapsed value.
	/// </summary>
	private GLEnum.BuildingStatus m_CurrBuildingStatus;
	private PopupCommonBuildingProfileUI m_BuildingProfileUI;
	/// <summary>
	/// These two flags are set by SetCanBuildingData and only read by OnLackBtnClick to choose
	/// which popup to open.
	/// </summary>
	private bool m_IsLackCondition;
	private bool m_IsLackElementCondition;
	private Vector3 m_BuildBtnPosition;
	/// <summary>
	/// Next-level build time after BuildingTimeEffectValue, rounded to a whole number, or 0 at max
	/// level. It feeds both the time label and the one-month check in OnBuildBtnClick.
	/// </summary>
	private long m_ReqTimeCount;
	private UserInfoData m_UserInfoData;

	/// <summary>
	/// Entry point for the owner after m_UpdateItemUIStateCallBack fires; it redraws the whole row
	/// and resyncs m_CurrBuildingStatus.
	/// </summary>
	public void UpdateItemUIState()
	{
		SetUIData();
	}

	protected override void Awake()
	{
		// A null result here is allowed; SetUIData then shows the upgrade view for level 0.
		m_LandData = m_TerritoryData.GetLandData(m_BuildingData.BuildingType);
		m_CurrBuildingStatus = GLEnum.BuildingStatus.None;
		m_IsLackCondition = false;
		m_IsLackElementCondition = false;
		m_ReqTimeCount = 0;
		m_UserInfoData = DM.Inst.UserInfoData;

		base.Awake();

		// InitScripts needs m_BuildingProfileUIObj, and SetUIData calls into m_BuildingProfileUI,
		// which InitScripts creates, so this order must hold.
		InitScripts();
		SetInitUIData();
		SetUIData();
	}
	
	protected override void Update()
	{
		if (m_LandData != null)
		{
			// A status change is not redrawn here; it is reported to the owner, who decides when
			// to call UpdateItemUIState.
			if (m_CurrBuildingStatus != m_LandData.BuildingStatus)
			{
				if (m_UpdateItemUIStateCallBack != null)
				{
					m_UpdateItemUIStateCallBack();
				}
			}
			else
			{
				switch (m_CurrBuildingStatus)
				{
					case GLEnum.BuildingStatus.None:
					break;

					case GLEnum.BuildingStatus.Completed:
					break;

					// Only the construction view changes over time, so it alone is refreshed every
					// frame.
					case GLEnum.BuildingStatus.Building:
					UpdateConstructionProgress();
					break;
				}
			}
		}
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();
		m_BuildingProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		// The profile widget is loaded under the ProfileUI child; InitScripts then attaches its
		// script.
		m_BuildingProfileUIObj = GL.Inst.LoadCommonBuildingProfileUI(m_BuildingProfileParentObj);

		m_BuffInfoUIObj = m_AnchorMOffsetObj.transform.Find("BuffInfoUI").gameObject;
		m_BuffInfoNowLabelObj = m_AnchorMOffsetObj.transform.Find("BuffInfoUI/Now/LabelOffset/InfoLabel").gameObject;
		m_BuffInfoAfterLabelObj = m_AnchorMOffsetObj.transform.Find("BuffInfoUI/After/LabelOffset/InfoLabel").gameObject;

		m_ResourceUIObj = m_AnchorMOffsetObj.transform.Find("ResourceUI").gameObject;
		m_ResourceSrcObj = m_ResourceUIObj.transform.Find("Resource/Res").gameObject;
		m_TimeCountLabelObj = m_AnchorMOffsetObj.transform.Find("ResourceUI/Time/LabelOffset/CountLabel").gameObject;
		m_DescUIObj = m_AnchorMOffsetObj.transform.Find("ResourceUI/DescUI").gameObject;
		m_DescLabelObj = m_DescUIObj.transform.Find("LabelOffset/DescLabel").gameObject;

		m_UnderConstUIObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI").gameObject;
		m_ProgressBarObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI/ProgressBar").gameObject;
		m_ProgressTimeLabelObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI/ProgressBar/LabelOffset/TimeLabel").gameObject;
		m_ProgressInfoLabelObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI/ProgressBar/LabelOffset/InfoLabel").gameObject;

		m_CancelUIObj = m_AnchorMOffsetObj.transform.Find("CancelUI").gameObject;
		m_CancelBuffInfoTitleLabelObj = m_CancelUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_CancelBuffInfoLabelObj = m_CancelUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;
		m_CancelButtonObj = m_AnchorMOffsetObj.transform.Find("CancelUI/Cancel").gameObject;
		m_CancelButtonLabelObj = m_CancelButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_CompleteUIObj = m_AnchorMOffsetObj.transform.Find("CompleteUI").gameObject;
		m_CompleteBuffTitleLabelObj = m_CompleteUIObj.transform.Find("BuffDesc/Title/LabelOffset/TitleLabel").gameObject;
		m_CompleteBuffDetailLabelObj = m_CompleteUIObj.transform.Find("BuffDesc/Detail/LabelOffset/InfoLabel").gameObject;


		m_LackBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Lack").gameObject;
		m_LackBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Lack/LabelOffset/BtnLabel").gameObject;

		m_BuildBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Building").gameObject;
		m_BuildBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Building/LabelOffset/BtnLabel").gameObject;

		m_ImmediateBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate").gameObject;
		m_ImmediateBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate/LabelOffset/BtnLabel").gameObject;
		m_ImmediateBtnCountLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate/LabelOffset/CountLabel").gameObject;

		m_ReduceBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Reduce").gameObject;
		m_ReduceBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Reduce/LabelOffset/BtnLabel").gameObject;
		m_ReduceBtnCountLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Reduce/LabelOffset/CountLabel").gameObject;
		
		m_BuildEndUIObj = m_AnchorROffsetObj.transform.Find("BuildEndUI").gameObject;
		m_BuildEndLabelObj = m_BuildEndUIObj.transform.Find("LabelUI/LabelOffset/BuildEndLabel").gameObject;

		m_BuffInfoNowLabel = m_BuffInfoNowLabelObj.GetComponent<UILabel>();
		m_BuffInfoAfterLabel = m_BuffInfoAfterLabelObj.GetComponent<UILabel>();
		m_TimeCountLabel = m_TimeCountLabelObj.GetComponent<UILabel>();
		m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
		m_ProgressBar = m_ProgressBarObj.GetComponent<UISlider>();
		m_ProgressTimeLabel = m_ProgressTimeLabelObj.GetComponent<UILabel>();
		m_ProgressInfoLabel = m_ProgressInfoLabelObj.GetComponent<UILabel>();
		m_CancelBuffInfoTitleLabel = m_CancelBuffInfoTitleLabelObj.GetComponent<UILabel>();
		m_CancelBuffInfoLabel = m_CancelBuffInfoLabelObj.GetComponent<UILabel>();
		m_CancelButtonLabel = m_CancelButtonLabelObj.GetComponent<UILabel>();
		m_LackBtnLabel = m_LackBtnLabelObj.GetComponent<UILabel>();
		m_BuildBtnLabel = m_BuildBtnLabelObj.GetComponent<UILabel>();
		m_ImmediateBtnLabel = m_ImmediateBtnLabelObj.GetComponent<UILabel>();
		m_ImmediateBtnCountLabel = m_ImmediateBtnCountLabelObj.GetComponent<UILabel>();
		m_ReduceBtnLabel = m_ReduceBtnLabelObj.GetComponent<UILabel>();
		m_ReduceBtnCountLabel = m_ReduceBtnCountLabelObj.GetComponent<UILabel>();
		m_BuildEndLabel = m_BuildEndLabelObj.GetComponent<UILabel>();
		m_CompleteBuffTitleLabel = m_CompleteBuffTitleLabelObj.GetComponent<UILabel>();
		m_CompleteBuffDetailLabel = m_CompleteBuffDetailLabelObj.GetComponent<UILabel>();

		// The Res object is only the template that SetReqResourceItem clones for each required
		// resource, so it stays hidden.
		m_ResourceSrcObj.SetActive(false);
	}

	private void InitScripts()
	{
		// The object is deactivated before AddComponent so the widget's Awake waits until the
		// activation below, after its data fields and click callback are set.
		m_BuildingProfileUIObj.SetActive(false);
		m_BuildingProfileUI = m_BuildingProfileUIObj.AddComponent<PopupCommonBuildingProfileUI>();
		m_BuildingProfileUI.m_TerritoryData = m_TerritoryData;
		m_BuildingProfileUI.m_BuildingData = m_BuildingData;
		// The widget's own ShowProfilePopup is bound, so a profile click opens
		// BuildingProfilePopup for this territory and building.
		m_BuildingProfileUI.m_ProfileClickCallBack = m_BuildingProfileUI.ShowProfilePopup;
		m_BuildingProfileUIObj.SetActive(true);

		// The strings match the private handler names further down.
		GL.Inst.InstallButtonEvent(m_BuildBtnObj, this, "OnBuildBtnClick");
		GL.Inst.InstallButtonEvent(m_LackBtnObj, this, "OnLackBtnClick");
		GL.Inst.InstallButtonEvent(m_ImmediateBtnObj, this, "OnImmediateBtnClick");
		GL.Inst.InstallButtonEvent(m_CancelButtonObj, this, "OnCancelBtnClick");
		GL.Inst.InstallButtonEvent(m_ReduceBtnObj, this, "OnReduceBtnClick");
	}

	private void SetInitUIData()
	{
		// These labels never change after Awake; later refreshes only toggle visibility and fill
		// the data-dependent labels.
		m_BuildBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CanBuild);
		m_LackBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LackCondition);
		m_ImmediateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ImmediateBuild);
		m_ReduceBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReducePeriod);
		m_DescLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LackBuildingCondition);
		m_BuildEndLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.MaxLevelBuilding);
		m_CompleteBuffTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingBuff);
		m_CancelButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CancelConstruction);
		m_CancelBuffInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Effect);
	}

	private void SetUIData()
	{
		// The profile level is refreshed first so it matches the view chosen below.
		m_BuildingProfileUI.UpdateUIData();

		// A missing land record counts as not building, so it gets the upgrade view.
		if ((m_LandData == null) || (m_LandData.BuildingStatus != GLEnum.BuildingStatus.Building))
		{
			m_CurrBuildingStatus = GLEnum.BuildingStatus.Completed;
			// Every panel is set to a known state here; SetCanBuildingData then switches between
			// the upgrade panels and the max-level panels.
			m_BuffInfoUIObj.SetActive(true);
			m_ResourceUIObj.SetActive(true);
			m_UnderConstUIObj.SetActive(false);
			m_BuildBtnObj.SetActive(false);
			m_LackBtnObj.SetActive(false);
			m_DescUIObj.SetActive(false);
            m_ImmediateBtnObj.SetActive(false);
			m_ReduceBtnObj.SetActive(false);
			m_CancelUIObj.SetActive(false);
			m_CompleteUIObj.SetActive(false);
			m_BuildEndUIObj.SetActive(false);

			SetCanBuildingData();
		}
		else
		{
			// Construction view: the buff and resource panels are hidden, and the progress and
			// cancel panels are shown.
			m_CurrBuildingStatus = GLEnum.BuildingStatus.Building;
			m_BuffInfoUIObj.SetActive(false);
			m_ResourceUIObj.SetActive(false);
			m_UnderConstUIObj.SetActive(true);
			m_BuildBtnObj.SetActive(false);
			m_LackBtnObj.SetActive(false);
			m_DescUIObj.SetActive(false);
            m_ImmediateBtnObj.SetActive(false);
			m_ReduceBtnObj.SetActive(false);
			m_CancelUIObj.SetActive(true);
			m_CompleteUIObj.SetActive(false);
			m_BuildEndUIObj.SetActive(false);

			m_ProgressInfoLabel.text = m_LandData.GetTaskDescriptionWithTitle();
			int buildingLevel = m_LandData == null ? 0 : m_LandData.BuildingLevel;
			string nullMark = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NullTextMark);
			// The cancel panel shows the buff of the level already reached, not the one under
			// construction; a missing level shows the null-text mark.
			BuildingData.LevelData currLevelData = m_BuildingData.GetLevelData(buildingLevel);
			m_CancelBuffInfoLabel.text = (currLevelData == null)? nullMark : currLevelData.BuffInfo;
			// The progress is filled at once so the first frame does not show stale values before
			// Update runs.
			UpdateConstructionProgress();
		}
	}

	private void SetCanBuildingData()
	{
		// With no land record the level is 0. At level 3, for example, level data 3 gives the
		// current buff and level data 4 the next; if level 4 returns null, the max-level panels
		// are shown.
		int buildingLevel = m_LandData == null ? 0 : m_LandData.BuildingLevel;
		string nullMark = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NullTextMark);
		BuildingData.LevelData currLevelData = m_BuildingData.GetLevelData(buildingLevel);
		BuildingData.LevelData nextLevelData = m_BuildingData.GetLevelData(buildingLevel + 1);

		m_CompleteBuffDetailLabel.text = (currLevelData == null)? nullMark : currLevelData.BuffInfo;
		// With no data for the current level, for example at level 0, the "not started" message
		// replaces the buff text.
		m_BuffInfoNowLabel.text = (currLevelData == null) ? GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NotStartBuilding) : currLevelData.BuffInfo;
		m_BuffInfoAfterLabel.text = (nextLevelData == null)? nullMark : nextLevelData.BuffInfo;
		// Math.Round rounds halves to even, so an adjusted time of 2.5 becomes 2 and 3.5 becomes
		// 4.
		m_ReqTimeCount = (nextLevelData == null) ? 0 : (long)Math.Round(m_TerritoryData.BuildingTimeEffectValue(nextLevelData.ReqTime));
		m_TimeCountLabel.text = StringUtil.GetBuildTimeString( GL.Inst.TimeMgr.GetTimeSpan(m_ReqTimeCount) );

		// Clears the resource items from the previous refresh. The hidden template is inactive, so
		// GL.DestroyChildren keeps it.
		GL.Inst.DestroyChildren(m_ResourceSrcObj.transform.parent);

		// count is the slot index for the next shown resource. Zero requirements are skipped
		// without taking a slot. For example, gold 500, food 0 and wood 200 put gold in slot 0 and
		// wood in slot 1, 120 units to the right.
		int count = 0;

		if (nextLevelData != null)
		{
			long value = nextLevelData.ReqGold;

			if (value > 0)
			{
				SetReqResourceItem(GLEnum.ReqResourceType.Gold, value, count);
				count++;
			}

			value = nextLevelData.ReqFood;

			if (value > 0)
			{
				SetReqResourceItem(GLEnum.ReqResourceType.Food, value, count);
				count++;
			}

			value = nextLevelData.ReqWood;

			if (value > 0)
			{
				SetReqResourceItem(GLEnum.ReqResourceType.Wood, value, count);
				count++;
			}

			value = nextLevelData.ReqIron;

			if (value > 0)
			{
				SetReqResourceItem(GLEnum.ReqResourceType.Iron, value, count);
				count++;
			}

			value = nextLevelData.ReqWater;

			if (value > 0)
			{
				SetReqResourceItem(GLEnum.ReqResourceType.Water, value, count);
				count++;
			}

			value = nextLevelData.ReqFire;

			if (value > 0)
			{
				SetReqResourceItem(GLEnum.ReqResourceType.Fire, value, count);
				count++;
			}

			value = nextLevelData.ReqLight;

			if (value > 0)
			{
				SetReqResourceItem(GLEnum.ReqResourceType.Light, value, count);
				count++;
			}
			
			value = nextLevelData.ReqWind;
			if (value > 0)
			{
				SetReqResourceItem(GLEnum.ReqResourceType.Wind, value, count);
				count++;
			}

			value = nextLevelData.ReqEarth;
			if (value > 0)
			{
				SetReqResourceItem(GLEnum.ReqResourceType.Earth, value, count);
				count++;
			}
		}

		// No next level means max level: the build, lack, buff and resource panels give way to the
		// complete and build-end panels.
		if (nextLevelData == null)
		{
			m_BuildBtnObj.SetActive(false);
			m_LackBtnObj.SetActive(false);
			m_BuffInfoUIObj.SetActive(false);
			m_ResourceUIObj.SetActive(false);
			m_CompleteUIObj.SetActive(true);
			m_BuildEndUIObj.SetActive(true);
		}
		else
		{
			m_BuffInfoUIObj.SetActive(true);
			m_ResourceUIObj.SetActive(true);
			m_CompleteUIObj.SetActive(false);
			m_BuildEndUIObj.SetActive(false);

			bool isCanBuild = false;
			bool isSatisfyResource = false;
			bool isOpenElement = false;
			bool isSatisfyCondition = false;
			// CheckCanBuildNextLevel reports the overall result plus three separate checks; the
			// separate checks decide what the lack button and description show.
			m_TerritoryData.CheckCanBuildNextLevel(m_BuildingData, out isCanBuild, out isSatisfyResource, out isOpenElement, out isSatisfyCondition);

			m_IsLackCondition = !isSatisfyCondition;
			m_IsLackElementCondition = !isOpenElement;
			// Exactly one of the build and lack buttons is visible. The description only appears
			// when the building condition is unmet, not for a lack of resources or elements.
			m_BuildBtnObj.SetActive(isCanBuild);
			m_LackBtnObj.SetActive(!isCanBuild);
			m_DescUIObj.SetActive(!isSatisfyCondition);
		}
	}

	private void UpdateConstructionProgress()
	{
		// Reads the land record every call, so this depends on m_LandData being non-null while
		// building.
		m_ProgressBar.value = m_LandData.ProgressValue;
		m_ProgressTimeLabel.text = m_LandData.GetTaskRemainingTime();

		// needDiaCount is the cost to finish the remaining seconds now. It is compared below with
		// the default cost of a time reduction.
		long needDiaCount = m_UserInfoData.GetRequiredDiaCount(m_LandData.RemainingSeconds);
		long defaultDiaCount = DM.Inst.ManageData.TaskSecondsRedDefaultDiaCount;

		// For example, if finishing costs 120 and the default is 100, the reduce button is shown
		// with TaskSecondsRedDiaCount. If finishing costs 100 or less, the immediate button shows
		// the exact cost.
		if (defaultDiaCount < needDiaCount)
		{
			m_ReduceBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, DM.Inst.ManageData.TaskSecondsRedDiaCount);
			m_ImmediateBtnObj.SetActive(false);
			m_ReduceBtnObj.SetActive(true);
		}
		else
		{
			m_ImmediateBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, needDiaCount);
			m_ImmediateBtnObj.SetActive(true);
			m_ReduceBtnObj.SetActive(false);
		}
	}

	/// <summary>
	/// posCnt is the slot index from SetCanBuildingData; the clone is placed 120 local units per
	/// slot to the right of the template.
	/// </summary>
	private void SetReqResourceItem(GLEnum.ReqResourceType type, long value, int posCnt)
	{
		// The held amount is read at creation time, so the colour in the item reflects resources
		// as of this refresh.
		long count = m_TerritoryData.GetResCount(type);

		Vector2 startPos = m_ResourceSrcObj.transform.localPosition;
		startPos.x += posCnt * 120;

		GameObject obj = GameObject.Instantiate(m_ResourceSrcObj);
		// Assigning transform.parent keeps the world transform, so scale and local position are
		// reset explicitly afterwards.
		obj.transform.parent = m_ResourceSrcObj.transform.parent;
		obj.transform.localScale = Vector2.one;
		obj.transform.localPosition = startPos;
		// The clone stays inactive until its fields are set, so BuildingResItemUI.Awake, which
		// runs on activation, reads the real values.
		obj.SetActive(false);

		BuildingResItemUI buildingResItemUIObj = obj.AddComponent<BuildingResItemUI>();
		buildingResItemUIObj.m_ReqType = type;
		buildingResItemUIObj.m_CurrCount = count;
		buildingResItemUIObj.m_NeedCount = value;

		obj.SetActive(true);
	}

	private void OnLackBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Causes are checked in a fixed order: building condition first, then element, then
		// resources. Only the first unmet one is reported.
		if (m_IsLackCondition)
		{
			BuildingProfilePopup buildingProfilePopup = GL.Inst.PopupMgr.ShowPopup<BuildingProfilePopup>();
			buildingProfilePopup.CurrentTerritoryData = m_TerritoryData;
			buildingProfilePopup.SelectedBuildingData = m_BuildingData;
		}
		else if (m_IsLackElementCondition)
		{
			GL.Inst.ShowLackElementPopup();
		}
		else
		{
			GL.Inst.ShowLackResourceConfirmPopup();
		}
	}

	private void OnBuildBtnClick()
	{
		// Builds longer than a month need confirmation first. The build then proceeds, or does
		// not, in OnBuildOneMonthCallBack.
		if (GL.Inst.TimeMgr.IsTimeOverOneMonth(m_ReqTimeCount))
		{
			GL.Inst.ShowOverOneMonthConfirmPopup(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.OverOneMonthTypeBuild), m_BuildingData.Name), OnBuildOneMonthCallBack);
			return;
		}
		
		if (m_BuildBtnClickCallBack != null)
		{	
			GL.Inst.EffectPosition = m_BuildBtnObj.transform.position;
			m_BuildBtnClickCallBack(m_BuildingData);

			// Update ignores the row while m_LandData is null, so the record is fetched again
			// after the first build to let status changes be detected.
			if (m_LandData == null)
			{
				m_LandData = m_TerritoryData.GetLandData(m_BuildingData.BuildingType);
			}
		}
	}

	private void OnImmediateBtnClick()
	{
		if (m_ImmediateBtnClickCallBack != null)
		{
			m_ImmediateBtnClickCallBack(m_BuildingData);
		}
	}

	private void OnCancelBtnClick()
	{
		if (m_CancelBtnClickCallBack != null)
		{
			m_CancelBtnClickCallBack(m_BuildingData);
		}
	}

	private void OnReduceBtnClick()
	{
		if (m_ReduceBtnClickCallBack != null)
		{
			m_ReduceBtnClickCallBack(m_BuildingData);
		}
	}
	
	/// <summary>
	/// Repeats the build path of OnBuildBtnClick without the one-month check; a declined
	/// confirmation does nothing.
	/// </summary>
	private void OnBuildOneMonthCallBack(bool ok)
	{
		if (!ok)
		{
			return;
		}
		
		if (m_BuildBtnClickCallBack != null)
		{	
			GL.Inst.EffectPosition = m_BuildBtnObj.transform.position;
			m_BuildBtnClickCallBack(m_BuildingData);

			if (m_LandData == null)
			{
				m_LandData = m_TerritoryData.GetLandData(m_BuildingData.BuildingType);
			}
		}
	}

	/// <summary>
	/// Shows one required resource: its icon, the needed amount, and a colour that shows whether
	/// the territory holds enough. Its fields must be set before activation because Awake reads
	/// them.
	/// </summary>
	private class BuildingResItemUI : MonoBehaviour
	{
		private const long COUNT_MAX = 99999;
	
		public GLEnum.ReqResourceType m_ReqType;
		public long m_CurrCount;
		public long m_NeedCount;

		private GameObject m_IconSpriteObj;
		private GameObject m_CountLabelObj;

		private UILabel m_CountLabel;
		private UISprite m_IconSprite;

		/// <summary>
		/// Reapplies the icon and count after its fields have been changed.
		/// </summary>
		public void UpdateUI()
		{
			SetUIData();
		}
		
		private void Awake()
		{
			FindGameObjects();
			SetUIData();
		}

		private void FindGameObjects()
		{
			m_IconSpriteObj = (GameObject)transform.Find("IconSprite").gameObject;
			m_CountLabelObj = (GameObject)transform.Find("LabelOffset/CountLabel").gameObject;

			m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
			m_CountLabel = m_CountLabelObj.GetComponent<UILabel>();
		}

		private void SetUIData()
		{
			m_IconSprite.spriteName = SNConst.GetResourceIconSpriteName(m_ReqType);
			SetResourceUI(m_NeedCount, m_CurrCount);
		}

		private void SetResourceUI(long needCount, long count)
		{
			m_CountLabel.text = StringUtil.GetCountString(COUNT_MAX, needCount);
			m_CountLabel.color = CheckResCountColor(needCount, count);
		}

		private Color CheckResCountColor(long needCount, long haveCount)
		{
			// The lack colour only applies when more is needed than held; equal amounts use the
			// default colour.
			return (needCount > haveCount) ? CLConst.LACK_RESOURCES_COLOR : CLConst.DEFAULT_RESOURCES_COLOR;
		}
	}
}
