/*
 * Drives one row of the laboratory list. When idle, it shows a technology's current and next-level
 * effect and the resources and time the next level needs. While that technology is being
 * researched, it shows a progress bar with immediate-complete, reduce and cancel buttons.
 * UpdateItemUI and UpdateItemUIState feed data in, and SetUIData picks between the idle branch
 * (SetCanResearchData, SetResUIData) and the researching branch (UpdateConstructionProgress).
 * Update polls the research status every frame, asks the owning contents UI to refresh when the
 * status changes, and keeps the progress display moving. Button handlers check preconditions
 * locally, show confirm popups, then send a request whose callback reports the server's result
 * code.
 */
using System;
using UnityEngine;

[AddComponentMenu("Project/Popup/LaboratoryInfoPopup/LaboratoryTechItemUI")]
public class LaboratoryTechItemUI : PopupCommonItemUIBase, IRecyclerView
{
	private const long COUNT_MAX = 999999; // 기술연구 재화 수량 최대값
	private const long COUNT_MAX_DIA = 999999; // 기술연구 다이아 수량 최대값
	private const long MAX_CONFIRM_COUNT = 999999999; // 확인창에 넘기는 수량용 Max
	private const int MAX_RES_COUNT = 4;
	/// <summary>
	/// Horizontal spacing between cloned resource entries. SetResItemUI moves the n-th shown entry
	/// n * 120 units right of the template, so the third shown entry sits 240 to the right.
	/// </summary>
	private const float RES_ITEM_GAP = 120f;

	/// <summary>
	/// Owning list UI. Update calls its UpdateItemUIStates whenever this row's drawn status differs
	/// from the live research status.
	/// </summary>
	public LaboratoryInfoPopupContentsUI m_ContentsUI;
	/// <summary>
	/// Must be assigned before Awake, because InitScripts hands it to the profile UI and SetUIData
	/// reads levels, costs and research entries from it.
	/// </summary>
	public TerritoryData m_TerritoryData;
	public TechnologyData m_TechData;
	/// <summary>
	/// Research entry for m_TechData, looked up from the territory by tech type. SetUIData treats
	/// null the same as any status other than Building.
	/// </summary>
	public TerritoryData.TechResearchData m_ResearchData;
	// ProfileUI
	private GameObject m_ProfileParentObj;
	private GameObject m_ProfileUIObj;
	// BuffInfoUI
	private GameObject m_BuffInfoUIObj;
	private GameObject m_BuffInfoNowLabelObj;
	private GameObject m_BuffInfoAfterLabelObj;
	// ResourceUI
	private GameObject m_ResourceUIObj;
	private GameObject m_ResParentObj;
	/// <summary>
	/// Hidden template for one resource entry. SetResItemUI clones it under m_ResParentObj once per
	/// required resource.
	/// </summary>
	private GameObject m_ResSrcObj;
	private GameObject m_TimeCountLabelObj;
	// DescUI
	private GameObject m_DescUIObj;
	private GameObject m_DescLabelObj;
	// UnderConstUI
	private GameObject m_UnderConstUIObj;
	private GameObject m_ProgressBarObj;
	private GameObject m_ProgressTimeLabelObj;
	private GameObject m_ProgressInfoLabelObj;
	// Button
	private GameObject m_LackBtnObj;
	private GameObject m_LackBtnLabelObj;
	private GameObject m_ResearchBtnObj;
	private GameObject m_ResearchLockObj;
	private GameObject m_ResearchBtnLabelObj;
	// ImmediateBtn
	private GameObject m_ImmediateBtnObj;
	private GameObject m_ImmediateBtnIconSpriteObj;
	private GameObject m_ImmediateBtnLabelObj;
	private GameObject m_ImmediateBtnCountLabelObj;
	private GameObject m_ImmediateBtnFreeLabelObj; // 무료 라벨
	// ResearchEndUI
	private GameObject m_ResearchEndUIObj; // 연구 끝 UI
	private GameObject m_ResearchEndLabelObj;
	// ReduceBtn
	private GameObject m_ReduceBtnObj;
	private GameObject m_ReduceBtnLabelObj;
	private GameObject m_ReduceBtnCountLabelObj;
	// CompleteUI - 완료 상태에서 구해지는 버프
	private GameObject m_CompleteUIObj;
	private GameObject m_CompleteBuffTitleLabelObj;		// 완료되었을때 버프 정보 Title Label
	private GameObject m_CompleteBuffDetailLabelObj;	// 완료되었을때 버프 정보 Label
	// CancelUI - 취소가 가능한 상태일때 쓰이는 UI
	private GameObject m_CancelUIObj;
	private GameObject m_CancelBuffInfoTitleLabelObj;	// 취소 버튼이 있을때 취소되면 얻을 버프 Title Label
	private GameObject m_CancelBuffInfoLabelObj;		// 취소 버튼이 있을때 취소되면 얻을 버프 Label
	private GameObject m_CancelButtonObj;
	private GameObject m_CancelButtonLabelObj;

	private UILabel m_BuffInfoNowLabel;
	private UILabel m_BuffInfoAfterLabel;
	private UILabel m_TimeCountLabel;
	private UILabel m_DescLabel;
	private UISlider m_ProgressBar;
	private UILabel m_ProgressTimeLabel;
	private UILabel m_ProgressInfoLabel;
	private UILabel m_CancelBuffInfoTitleLabel;	// 취소 버튼이 있을때 취소되면 얻을 버프 Title Label
	private UILabel m_CancelBuffInfoLabel;		// 취소 버튼이 있을때 취소되면 얻을 버프 Label
	private UILabel m_CancelButtonLabel;
	private UILabel m_LackBtnLabel;
	private UILabel m_ResearchBtnLabel;
	private UILabel m_ImmediateBtnLabel;
	private UILabel m_ImmediateBtnCountLabel;
	private UILabel m_ImmediateBtnFreeLabel; // 무료 라벨
	private UILabel m_ResearchEndLabel;
	private UILabel m_ReduceBtnLabel;
	private UILabel m_ReduceBtnCountLabel;
	private UILabel m_CompleteBuffTitleLabel;	// 완료되었을때 버프 정보 Title Label
	private UILabel m_CompleteBuffDetailLabel;	// 완료되었을때 버프 정보 Label

	/// <summary>
	/// Status this row last drew. SetUIData only ever writes Completed or Building here, and Update
	/// compares it with the live status to trigger a refresh.
	/// </summary>
	private GLEnum.BuildingStatus m_CurrResearchStatus;

	// scripts
	private PopupCommonTechProfileUI m_ProfileUI;

	// bool
	private bool m_IsLackCondition;
	/// <summary>
	/// Set together with m_IsLackCondition by SetCanResearchData. OnLackBtnClick consults it only
	/// when m_IsLackCondition, the inverse of the overall validity check, is false.
	/// </summary>
	private bool m_IsLackElementCondition;
	// number
	private long m_ReqTimeCount;
	
	/// <summary>
	/// Binds this row to a new technology: casts the argument with as, refreshes the research entry
	/// by tech type, pushes the data into the profile UI, then redraws through SetUIData.
	/// </summary>
	public void UpdateItemUI<T>(T techData) // called on manipulation target changed.
	{
		m_TechData = techData as TechnologyData;
		m_ResearchData = m_TerritoryData.GetResearchData(m_TechData.TechType);

		if (null != m_TechData && null != m_ProfileUI)
		{
			m_ProfileUI.m_TechData = m_TechData;
			m_ProfileUI.UpdateUIData();
		}
		SetUIData();
	}
	/// <summary>
	/// Redraws the current binding only. m_ResearchData is not looked up again here, so the row
	/// reflects whichever entry was last stored.
	/// </summary>
	public void UpdateItemUIState() // called on turn trigger changed.
	{
		SetUIData();
	}
	/// <summary>
	/// Resets the cached state, then, after base.Awake, wires the profile UI and buttons, writes
	/// the fixed localized labels and draws the first state. InitScripts and SetInitUIData use
	/// references that FindGameObject fills in, so those references must be set by the time these
	/// calls run.
	/// </summary>
	protected override void Awake()
	{
		m_CurrResearchStatus = GLEnum.BuildingStatus.None;
		m_IsLackCondition = false;
		m_IsLackElementCondition = false;
		m_ReqTimeCount = 0;

		base.Awake();

		InitScripts();
		SetInitUIData();
		SetUIData();
	}
	/// <summary>
	/// Runs every frame. When the live status differs from the one last drawn, the refresh goes
	/// through m_ContentsUI rather than redrawing locally. While building, the progress, remaining
	/// time and dia cost are recomputed each frame.
	/// </summary>
	protected override void Update()
	{
		if (null != m_ResearchData)
		{
			if (m_CurrResearchStatus != m_ResearchData.ResearchStatus)
				m_ContentsUI.UpdateItemUIStates();

			if (m_CurrResearchStatus == GLEnum.BuildingStatus.Building)
				UpdateConstructionProgress();
		}
	}
	/// <summary>
	/// Resolves every child by hierarchy path under the anchor objects from the base class. Each
	/// Find result is dereferenced with .gameObject, so a renamed or moved child throws here. The
	/// resource template starts hidden because it only serves as a source for clones, and the lock
	/// sprite starts hidden until SetCanResearchData decides on it.
	/// </summary>
	protected override void FindGameObject()
	{
		base.FindGameObject();
		// ProfileUI
		m_ProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		// The profile widget is created under ProfileUI by the shared loader rather than found,
		// and its script is added later in InitScripts.
		m_ProfileUIObj = GL.Inst.LoadCommonTechProfileUI(m_ProfileParentObj);
		// BuffInfoUI
		m_BuffInfoUIObj = m_AnchorMOffsetObj.transform.Find("BuffInfoUI").gameObject;
		m_BuffInfoNowLabelObj = m_AnchorMOffsetObj.transform.Find("BuffInfoUI/Now/LabelOffset/InfoLabel").gameObject;
		m_BuffInfoAfterLabelObj = m_AnchorMOffsetObj.transform.Find("BuffInfoUI/After/LabelOffset/InfoLabel").gameObject;
		// ResourceUI
		m_ResourceUIObj = m_AnchorMOffsetObj.transform.Find("ResourceUI").gameObject;
		m_ResParentObj = m_ResourceUIObj.transform.Find("ResParent").gameObject;
		m_ResSrcObj = m_ResourceUIObj.transform.Find("Res").gameObject;
		m_TimeCountLabelObj = m_AnchorMOffsetObj.transform.Find("ResourceUI/Time/LabelOffset/CountLabel").gameObject;
		// DescUI
		m_DescUIObj = m_AnchorMOffsetObj.transform.Find("ResourceUI/DescUI").gameObject;
		m_DescLabelObj = m_DescUIObj.transform.Find("LabelOffset/DescLabel").gameObject;
		// UnderConstUI
		m_UnderConstUIObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI").gameObject;
		m_ProgressBarObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI/ProgressBar").gameObject;
		m_ProgressTimeLabelObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI/ProgressBar/LabelOffset/TimeLabel").gameObject;
		m_ProgressInfoLabelObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI/ProgressBar/LabelOffset/InfoLabel").gameObject;
		// CancelUI
		m_CancelUIObj = m_AnchorMOffsetObj.transform.Find("CancelUI").gameObject;
		m_CancelBuffInfoTitleLabelObj = m_CancelUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_CancelBuffInfoLabelObj = m_CancelUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;
		m_CancelButtonObj = m_AnchorMOffsetObj.transform.Find("CancelUI/Cancel").gameObject;
		m_CancelButtonLabelObj = m_CancelButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		// CompleteUI
		m_CompleteUIObj = m_AnchorMOffsetObj.transform.Find("CompleteUI").gameObject;
		m_CompleteBuffTitleLabelObj = m_CompleteUIObj.transform.Find("BuffDesc/Title/LabelOffset/TitleLabel").gameObject;
		m_CompleteBuffDetailLabelObj = m_CompleteUIObj.transform.Find("BuffDesc/Detail/LabelOffset/InfoLabel").gameObject;
		// Button
		m_LackBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Lack").gameObject;
		m_LackBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Lack/LabelOffset/BtnLabel").gameObject;
		m_ResearchBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Research").gameObject;
		m_ResearchLockObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Research/LockSprite").gameObject;
		m_ResearchBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Research/LabelOffset/BtnLabel").gameObject;
		// ImmediateBtn
		m_ImmediateBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate").gameObject;
		m_ImmediateBtnIconSpriteObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate/IconSprite").gameObject;
		m_ImmediateBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate/LabelOffset/BtnLabel").gameObject;
		m_ImmediateBtnCountLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate/LabelOffset/CountLabel").gameObject;
		m_ImmediateBtnFreeLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate/LabelOffset/FreeLabel").gameObject;
		// ReduceBtn
		m_ReduceBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Reduce").gameObject;
		m_ReduceBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Reduce/LabelOffset/BtnLabel").gameObject;
		m_ReduceBtnCountLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Reduce/LabelOffset/CountLabel").gameObject;
		// ResearchEndUI
		m_ResearchEndUIObj = m_AnchorROffsetObj.transform.Find("ResearchEndUI").gameObject;
		m_ResearchEndLabelObj = m_ResearchEndUIObj.transform.Find("LabelUI/LabelOffset/ResearchEndLabel").gameObject;

		m_BuffInfoNowLabel = m_BuffInfoNowLabelObj.GetComponent<UILabel>();
		m_BuffInfoAfterLabel = m_BuffInfoAfterLabelObj.GetComponent<UILabel>();
		m_TimeCountLabel = m_TimeCountLabelObj.GetComponent<UILabel>();
		m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
		m_ProgressBar = m_ProgressBarObj.GetComponent<UISlider>();
		m_ProgressTimeLabel = m_ProgressTimeLabelObj.GetComponent<UILabel>();
		m_ProgressInfoLabel = m_ProgressInfoLabelObj.GetComponent<UILabel>();
		m_LackBtnLabel = m_LackBtnLabelObj.GetComponent<UILabel>();
		m_ResearchBtnLabel = m_ResearchBtnLabelObj.GetComponent<UILabel>();
		m_ImmediateBtnLabel = m_ImmediateBtnLabelObj.GetComponent<UILabel>();
		m_ImmediateBtnCountLabel = m_ImmediateBtnCountLabelObj.GetComponent<UILabel>();
		m_ImmediateBtnFreeLabel = m_ImmediateBtnFreeLabelObj.GetComponent<UILabel>();
		m_ReduceBtnLabel = m_ReduceBtnLabelObj.GetComponent<UILabel>();
		m_ReduceBtnCountLabel = m_ReduceBtnCountLabelObj.GetComponent<UILabel>();
		m_ResearchEndLabel = m_ResearchEndLabelObj.GetComponent<UILabel>();
		m_CancelBuffInfoTitleLabel = m_CancelBuffInfoTitleLabelObj.GetComponent<UILabel>();
		m_CancelBuffInfoLabel = m_CancelBuffInfoLabelObj.GetComponent<UILabel>();
		m_CancelButtonLabel = m_CancelButtonLabelObj.GetComponent<UILabel>();
		m_CompleteBuffTitleLabel = m_CompleteBuffTitleLabelObj.GetComponent<UILabel>();
		m_CompleteBuffDetailLabel = m_CompleteBuffDetailLabelObj.GetComponent<UILabel>();

		// 초기화
		m_ResearchLockObj.SetActive(false);
		m_ResSrcObj.SetActive(false);
	}
	/// <summary>
	/// The profile object is deactivated before AddComponent so that the new component's Awake is
	/// deferred until SetActive(true), after its territory, tech data and click callback are
	/// assigned. Buttons are bound to handlers by method name, so these strings must match the
	/// private method names below.
	/// </summary>
	private void InitScripts()
	{
		m_ProfileUIObj.SetActive(false);

		m_ProfileUI = m_ProfileUIObj.AddComponent<PopupCommonTechProfileUI>();
		m_ProfileUI.m_TerritoryData = m_TerritoryData;
		m_ProfileUI.m_TechData = m_TechData;
		m_ProfileUI.m_ProfileClickCallBack = m_ProfileUI.ShowProfilePopup;

		m_ProfileUIObj.SetActive(true);

		// Button Event
		GL.Inst.InstallButtonEvent(m_ResearchBtnObj, this, "OnResearchBtnClick");
		GL.Inst.InstallButtonEvent(m_LackBtnObj, this, "OnLackBtnClick");
		GL.Inst.InstallButtonEvent(m_ImmediateBtnObj, this, "OnImmediateBtnClick");
		GL.Inst.InstallButtonEvent(m_ReduceBtnObj, this, "OnReduceBtnClick");
		GL.Inst.InstallButtonEvent(m_CancelButtonObj, this, "OnCancelBtnClick");
	}
	/// <summary>
	/// Writes the localized texts that stay the same for every row and state. The dynamic labels
	/// are filled by SetUIData and its helpers.
	/// </summary>
	private void SetInitUIData()
	{
		m_ResearchBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CanResearch);
		m_LackBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LackCondition);
		m_ImmediateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ImmediateResearch);
		m_ReduceBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReducePeriod);
		m_DescLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LackResearchCondition);
        m_ResearchEndLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.MaxLevelResearch);
        m_CompleteBuffTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TechnologyBuff);
		m_CancelButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CancelTechResearch);
		m_CancelBuffInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Effect);
		m_ImmediateBtnFreeLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Free);
	}
	/// <summary>
	/// Chooses between two layouts. A missing research entry or any status other than Building
	/// shows the idle layout and defers to SetCanResearchData, which may switch further to the
	/// max-level layout. Building hides costs and effect info and shows progress plus the cancel
	/// section. Every action button is hidden first in both branches, so only the ones enabled
	/// later end up visible.
	/// </summary>
	private void SetUIData()
	{
		m_ProfileUI.UpdateUIData();

		if (null == m_ResearchData || m_ResearchData.ResearchStatus != GLEnum.BuildingStatus.Building)
		{
			// 건설 전
			m_CurrResearchStatus = GLEnum.BuildingStatus.Completed;

			m_BuffInfoUIObj.SetActive(true);
			m_ResourceUIObj.SetActive(true);
			m_UnderConstUIObj.SetActive(false);

			m_ResearchBtnObj.SetActive(false);
			m_LackBtnObj.SetActive(false);
			m_ImmediateBtnObj.SetActive(false);
			m_ReduceBtnObj.SetActive(false);

			m_CompleteUIObj.SetActive(false);
			m_ResearchEndUIObj.SetActive(false);
			m_CancelUIObj.SetActive(false);
			SetCanResearchData();
		}
		else
		{
			// 건설 중

            m_CurrResearchStatus = GLEnum.BuildingStatus.Building;
			m_BuffInfoUIObj.SetActive(false);
			m_ResourceUIObj.SetActive(false);
			m_UnderConstUIObj.SetActive(true);

			m_ResearchBtnObj.SetActive(false);
			m_LackBtnObj.SetActive(false);
			m_ImmediateBtnObj.SetActive(false);
			m_ReduceBtnObj.SetActive(false);
			m_CompleteUIObj.SetActive(false);
			m_ResearchEndUIObj.SetActive(false);

			m_ProgressInfoLabel.text = m_ResearchData.GetTaskDescriptionWithTitle();

			string nullStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NullTextMark);
			// The cancel section shows the effect description at the current level. Unlike the
			// idle branch, an empty string also falls back to the null-text mark here.
			int lv = m_TerritoryData.GetTechnologyLevel(m_TechData.TechType);
			string buffInfo = m_TechData.GetEffectDescData(lv);

			m_CancelBuffInfoLabel.text = string.IsNullOrEmpty(buffInfo) ? nullStr : buffInfo;
			m_CancelUIObj.SetActive(true);

			// Drawn once here so that the progress bar and buttons are correct immediately, before
			// the next Update.
			UpdateConstructionProgress();
		}
	}
	/// <summary>
	/// Fills the idle layout for the next level. Example: at level 3 of a max-5 tech, the target is
	/// level 4, effects for 3 and 4 are shown, and level 4 costs are listed. At level 5, isFinish
	/// is true, the required time becomes 0, and the completed and max-level sections replace the
	/// buff and resource info.
	/// </summary>
	private void SetCanResearchData()
	{
		string nullStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NullTextMark);
		int lv = m_TerritoryData.GetTechnologyLevel(m_TechData.TechType);
		int targetLv = lv + 1;    //연구할 레벨
		bool isFinish = (lv >= m_TechData.MaxLevel);
		string nowApplyBuffInfo = m_TechData.GetEffectDescData(lv);
		// Level 0 means research has not started, so the current-effect label shows a not-started
		// message instead of a level-0 description. Null descriptions fall back to the null-text
		// mark.
		string afterApplyBuffInfo = m_TechData.GetEffectDescData(lv + 1);

		// TextUI
		m_BuffInfoNowLabel.text = lv == 0 ?
			GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NotStartResearch) : (nowApplyBuffInfo == null ? nullStr : nowApplyBuffInfo);
		m_BuffInfoAfterLabel.text = (afterApplyBuffInfo == null ? nullStr : afterApplyBuffInfo);
		m_CompleteBuffDetailLabel.text = nowApplyBuffInfo == null ? nullStr : nowApplyBuffInfo;
		// The time is the territory's research-time effect applied to the base requirement for the
		// target level, rounded up, so 90.2 becomes 91. It is stored because OnResearchBtnClick
		// uses it for the one-month warning.
		m_ReqTimeCount = isFinish ? 0 : (long)Math.Ceiling(m_TerritoryData.ResearchTimeEffectValue(m_TechData.GetReqTime(targetLv)));
		m_TimeCountLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ReqTimeCount));

		// Cost entries are built only when there is a next level to research.
		if (!isFinish)
			SetResUIData(targetLv);

		if (isFinish)
		{
			m_ResearchBtnObj.SetActive(false);
			m_LackBtnObj.SetActive(false);
			m_DescUIObj.SetActive(false);
			m_BuffInfoUIObj.SetActive(false);
			m_ResourceUIObj.SetActive(false);
			m_CompleteUIObj.SetActive(true);
			m_ResearchEndUIObj.SetActive(true);
		}
		else
		{
			m_BuffInfoUIObj.SetActive(true);
			m_ResourceUIObj.SetActive(true);
			m_CompleteUIObj.SetActive(false);
			m_ResearchEndUIObj.SetActive(false);

			bool isValidResource = false;
			bool isValidCondition = false;
			bool isValidElement = false;
			bool isValid = false;
			// The territory reports four separate checks. Resources alone decide between the
			// Research and Lack buttons, and overall validity decides whether the description
			// label shows. The two stored flags later steer OnLackBtnClick to the right popup.
			m_TerritoryData.CheckCanResearchNextLevel(m_TechData, out isValidResource, out isValidCondition, out isValidElement, out isValid);
			m_IsLackCondition = !isValid;
			m_IsLackElementCondition = !isValidElement;
			if (isValidResource) {
				// The lock sprite overlays a visible Research button when the tech is flagged
				// inactive. OnResearchBtnClick checks the same flag and stops the request.
				bool isInactive = DM.Inst.GetTechnologyInactvie(m_TechData.TechType);
				m_ResearchBtnObj.SetActive(isValidResource);
				m_ResearchLockObj.SetActive(isInactive);
			} else {
				m_ResearchBtnObj.SetActive(isValidResource);
			}

			m_LackBtnObj.SetActive(!isValidResource);
			m_DescUIObj.SetActive(!isValid);
		}
	}
	/// <summary>
	/// Computes the net dia cost of finishing now: the cost for the remaining seconds minus the
	/// discount. Above the default threshold, only the Reduce button shows, priced at the fixed
	/// reduce cost. Otherwise Immediate shows, and a cost of 0 or less swaps the count and icon for
	/// the free label. Example: threshold 100, cost 150, discount 20 gives 130, so Reduce shows;
	/// cost 30 with discount 40 gives -10, so Immediate shows as free.
	/// </summary>
	private void UpdateConstructionProgress()
	{
		// Progress, Time Remain Label
		m_ProgressBar.value = m_ResearchData.ProgressValue;
		m_ProgressTimeLabel.text = m_ResearchData.GetTaskRemainingTime();

		// 즉시 완료 여부 체크
		long realReqDia = m_TerritoryData.UserInfoData.GetRequiredDiaCount(m_ResearchData.RemainingSeconds) - DM.Inst.ManageData.DiscountReqDiaCount;
		if (DM.Inst.ManageData.TaskSecondsRedDefaultDiaCount < realReqDia)
		{
			m_ReduceBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX, DM.Inst.ManageData.TaskSecondsRedDiaCount);
			m_ImmediateBtnObj.SetActive(false);
			m_ReduceBtnObj.SetActive(true);
		}
		else
		{
			bool isIconFree = realReqDia <= 0;
			m_ImmediateBtnFreeLabelObj.SetActive(isIconFree);
			m_ImmediateBtnCountLabelObj.SetActive(!isIconFree);
			m_ImmediateBtnIconSpriteObj.SetActive(!isIconFree);
			m_ImmediateBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX, realReqDia);
			m_ImmediateBtnObj.SetActive(true);
			m_ReduceBtnObj.SetActive(false);
		}
	}
	/// <summary>
	/// Clears the previous clones, then adds one entry per resource with a positive requirement, in
	/// a fixed order: gold, food, wood, iron, water, fire, light, wind, earth. posCnt advances only
	/// for shown entries, so zero-cost resources leave no gaps. For example, if gold is 0 and food
	/// is 50, food takes slot 0.
	/// </summary>
	private void SetResUIData(int techTargetLevel)
	{
		GL.Inst.DestroyChildren(m_ResParentObj.transform);

		int posCnt = 0;

		long reqCount = 0;
		reqCount = m_TechData.GetReqGold(techTargetLevel);
		if (reqCount > 0)
		{
			SetResItemUI(GLEnum.ReqResourceType.Gold, reqCount, posCnt);
			++posCnt;
		}

		reqCount = m_TechData.GetReqFood(techTargetLevel);
		if (reqCount > 0)
		{
			SetResItemUI(GLEnum.ReqResourceType.Food, reqCount, posCnt);
			++posCnt;
		}

		reqCount = m_TechData.GetReqWood(techTargetLevel);
		if (reqCount > 0)
		{
			SetResItemUI(GLEnum.ReqResourceType.Wood, reqCount, posCnt);
			++posCnt;
		}

		reqCount = m_TechData.GetReqIron(techTargetLevel);
		if (reqCount > 0)
		{
			SetResItemUI(GLEnum.ReqResourceType.Iron, reqCount, posCnt);
			++posCnt;
		}

		reqCount = m_TechData.GetReqWater(techTargetLevel);
		if (reqCount > 0)
		{
			SetResItemUI(GLEnum.ReqResourceType.Water, reqCount, posCnt);
			++posCnt;
		}

		reqCount = m_TechData.GetReqFire(techTargetLevel);
		if (reqCount > 0)
		{
			SetResItemUI(GLEnum.ReqResourceType.Fire, reqCount, posCnt);
			++posCnt;
		}

		reqCount = m_TechData.GetReqLight(techTargetLevel);
		if (reqCount > 0)
		{
			SetResItemUI(GLEnum.ReqResourceType.Light, reqCount, posCnt);
			++posCnt;
		}

		reqCount = m_TechData.GetReqWind(techTargetLevel);
		if (reqCount > 0)
		{
			SetResItemUI(GLEnum.ReqResourceType.Wind, reqCount, posCnt);
			++posCnt;
		}

		reqCount = m_TechData.GetReqEarth(techTargetLevel);
		if (reqCount > 0)
		{
			SetResItemUI(GLEnum.ReqResourceType.Earth, reqCount, posCnt);
			++posCnt;
		}
	}
	/// <summary>
	/// Clones the template at the slot offset and attaches the entry script. The clone is
	/// deactivated before AddComponent so that TechResItemUI.Awake, which draws the icon and count,
	/// runs at SetActive(true) after the type, held and required counts are assigned.
	/// </summary>
	private void SetResItemUI(GLEnum.ReqResourceType resType, long reqCount, int posCnt)
	{
		long haveCount = m_TerritoryData.GetResCount(resType);
		Vector2 resPos = m_ResSrcObj.transform.localPosition;
		resPos.x += posCnt * RES_ITEM_GAP;

		GameObject obj = UnityEngine.Object.Instantiate(m_ResSrcObj) as GameObject;
		obj.transform.parent = m_ResParentObj.transform;
		obj.transform.localScale = Vector2.one;
		obj.transform.localPosition = resPos;
		obj.SetActive(false);

		TechResItemUI techResItemUI = obj.AddComponent<TechResItemUI>();
		techResItemUI.m_ReqType = resType;
		techResItemUI.m_CurrCount = haveCount;
		techResItemUI.m_ReqCount = reqCount;

		obj.SetActive(true);
	}

	/* 버튼 관련 이벤트 */
	// 미충족 조건 체크
	private void OnLackBtnClick()
	{
		// The order of these checks matters. An unmet overall condition opens the technology
		// profile popup; otherwise a missing element opens the element popup; otherwise only
		// resources are short. Both flags come from the last SetCanResearchData run.
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_IsLackCondition)
		{
			var popup = GL.Inst.PopupMgr.ShowPopup<TechProfilePopup>();
		 
			popup.CurrentTerritoryData = m_TerritoryData;
			popup.SelectedTechnologyData = m_TechData;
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

	// 연구
	private void OnResearchBtnClick()
	{
		// 비활성 이펙트
		bool isInactive = DM.Inst.GetTechnologyInactvie(m_TechData.TechType);
		// The checks run in this order, and each failure stops the request: inactive tech,
		// research line limit, resource shortfall, then a confirmation when the time exceeds one
		// month.
		if (isInactive)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ResearchInactiveTitle, GLEnum.MessageStringType.ResearchInactiveMesssage);
			return;
		}

		// 다음 레벨
		int nextLevel = 0;
		nextLevel = m_TerritoryData.GetTechnologyLevel(m_TechData.TechType) + 1;

		// 연구 라인 제한
		if (!m_TerritoryData.CheckTechResearchingLineCount(false))
		{
			// A failed line-count check shows a confirm popup and sends no request.
			GL.Inst.ShowExceedLineCountConfirmPopup(GLEnum.MessageStringType.ExceedResearchLineConfirmTitle, GLEnum.MessageStringType.ExceedResearchLineConfirmMessage);
			return;
		}

		// 재화 체크
		if (m_TerritoryData.GoldCount < m_TechData.GetReqGold(nextLevel) ||
			m_TerritoryData.FoodCount < m_TechData.GetReqFood(nextLevel) ||
			m_TerritoryData.WoodCount < m_TechData.GetReqWood(nextLevel) ||
			m_TerritoryData.IronCount < m_TechData.GetReqIron(nextLevel))
		{
			// This local check compares only gold, food, wood and iron. The elemental resources
			// listed by SetResUIData are not part of it.
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackResourcesTitle, GLEnum.MessageStringType.LackResourcesMessage);
			return;
		}
		// 1달 이상 건축시 알림팝업
		if (GL.Inst.TimeMgr.IsTimeOverOneMonth(m_ReqTimeCount))
		{
			// m_ReqTimeCount is the value computed by SetCanResearchData. Past one month, the
			// request is sent from OnResearchOneMonthCallBack, and only if the player accepts.
			GL.Inst.ShowOverOneMonthConfirmPopup(m_TechData.Name, OnResearchOneMonthCallBack);
			return;
		}
		// 연구 시작
		GL.Inst.ShowLoadingPopup();
		// The loading popup stays up until StartTechResearchCallBack hides it after a passing
		// common check.
		GL.Inst.HttpNetMgr.StartTechResearch(m_TechData.TechType, StartTechResearchCallBack);
	}

	/// <summary>
	/// Same request path as the end of OnResearchBtnClick, reached only after the one-month warning
	/// is accepted.
	/// </summary>
	private void OnResearchOneMonthCallBack(bool ok) {
		if (!ok) return;
        
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.StartTechResearch(m_TechData.TechType, StartTechResearchCallBack);
	}
	// 즉시 완료
	private void OnImmediateBtnClick()
	{
		// The cost expression matches the one in UpdateConstructionProgress. A positive cost asks
		// for confirmation with the remaining seconds and discount. A free finish skips the popup
		// and calls the confirm callback directly with true.
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_TerritoryData.UserInfoData.GetRequiredDiaCount(m_ResearchData.RemainingSeconds) - DM.Inst.ManageData.DiscountReqDiaCount > 0)
			GL.Inst.ShowImmediateTaskConfirmPopup(m_ResearchData.RemainingSeconds, DM.Inst.ManageData.DiscountReqDiaCount, ImmediateResearchConfirmCallBack);
		else
			ImmediateResearchConfirmCallBack(true);
	}
	/// <summary>
	/// Re-checks held diamonds against the same net cost before sending, so a shortfall opens the
	/// lack-diamond popup instead of sending a request. The research's start time and required time
	/// are sent along with the tech type.
	/// </summary>
	private void ImmediateResearchConfirmCallBack(bool ok)
	{
		if (!ok) return;

		// 다이아 부족 알림창
		if (m_TerritoryData.UserInfoData.DiamondCount < m_TerritoryData.UserInfoData.GetRequiredDiaCount(m_ResearchData.RemainingSeconds) - DM.Inst.ManageData.DiscountReqDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ImmediateResearch(m_TechData.TechType, m_ResearchData.ResearchStartTime, m_ResearchData.ResearchReqTime, ImmediateResearchCallBack);
	}
	// 연구 취소
	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Cancelling always asks for confirmation first. The request itself goes out from
		// CancelResearchConfirmCallBack.
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.CancelTechResearchTitle, GLEnum.MessageStringType.CancelTechResearchMessage, CancelResearchConfirmCallBack);
	}
	private void CancelResearchConfirmCallBack(bool ok)
	{
		if (!ok) return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.CancelTechResearch(m_TechData.TechType, m_ResearchData.ResearchStartTime, m_ResearchData.ResearchReqTime, CancelResearchCallBack);
	}
	// 단축하기
	private void OnReduceBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Reduce uses a fixed dia price from the manage data. Unlike the immediate cost, it does
		// not depend on the remaining time.
		long reqDia = DM.Inst.ManageData.TaskSecondsRedDiaCount;

		// 보유 다이아 부족 알림창
		if (m_TerritoryData.UserInfoData.DiamondCount < reqDia)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}
		// 단축 됩니다 팝업
		string confirmStr = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ReduceResearchMessage), StringUtil.GetCountString(MAX_CONFIRM_COUNT, reqDia), StringUtil.GetPercentString(DM.Inst.ManageData.TaskSecondsRedRate, 0, false, false));
		// The message is filled with the price and the reduce rate as a percent. MAX_CONFIRM_COUNT
		// is the bound passed for the count text here.
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ReduceTitle, confirmStr, ReduceResearchConfirmCallBack);
	}
	private void ReduceResearchConfirmCallBack(bool ok)
	{
		if (!ok) return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ReduceResearch(m_TechData.TechType, m_ResearchData.ResearchStartTime, m_ResearchData.ResearchReqTime, ReduceResearchCallBack);
	}

	/* 서버 콜백 */
	// 연구 시작
	private void StartTechResearchCallBack(CommonCBData cbData)
	{
		// The loading popup is hidden only when the common check passes. Codes 0 and 5 both
		// re-fetch the research entry from the territory, so Update can see the new status; code 5
		// also reports that a research already exists. Any code without a case, 4 included, gets
		// the generic no-code alert.
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			StartTechResearchCBData startCBData = cbData as StartTechResearchCBData;
			switch (startCBData.ResearchResCode)
			{
				case 0:
					GL.Inst.EffectMgr.ShowCommonEffect(GLEnum.CommmonPopupEffectType.Research, m_ResearchBtnObj);
                    m_ResearchData = m_TerritoryData.GetResearchData(m_TechData.TechType);
					GL.Inst.AccountMgr.SocialMgr.IncreaseMulti(startCBData.KingdomSettleMaxCount);
					GL.Inst.SoundMgr.PlaySceneSound (GLEnum.SoundPlayType.OneShot, GLEnum.TerritorySceneSound.EFM_Research);
					break;

				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackResourcesTitle, GLEnum.MessageStringType.LackResourcesMessage);
					break;

				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackConditionsTitle, GLEnum.MessageStringType.LackConditionsMessage);
					break;

				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ExceedResearchLineTitle, GLEnum.MessageStringType.ExceedResearchLineMessage);
					break;

				case 5:
					m_ResearchData = m_TerritoryData.GetResearchData(m_TechData.TechType);
					GL.Inst.AccountMgr.SocialMgr.IncreaseMulti(startCBData.KingdomSettleMaxCount);
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AlreadyExistedTitle, GLEnum.MessageStringType.AlreadyExistedMessage);
					break;

				case 6:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ExceedMaxLevelTitle, GLEnum.MessageStringType.ExceedMaxLevelMessage);
					break;

				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}
	// 즉시 완료
	private void ImmediateResearchCallBack(CommonCBData cbData)
	{
		// Code 0 takes no action here, and no research entry is re-fetched, unlike the start
		// callback.
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			ImmediateResearchCBData immediateCBData = cbData as ImmediateResearchCBData;
			switch (immediateCBData.ResearchResCode)
			{
				case 0:
					break;

				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
					break;

				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
					break;

				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}
	// 연구 취소
	private void CancelResearchCallBack(CommonCBData cbData)
	{
		// Only code 1 has a specific alert. Code 0 takes no action, and unknown codes get the
		// generic alert.
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			CancelTechResearchCBData cancelCBData = cbData as CancelTechResearchCBData;
			switch (cancelCBData.CancelResCode)
			{
				case 0:
					break;

				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
					break;

				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}
	// 단축
	private void ReduceResearchCallBack(CommonCBData cbData)
	{
		// The result codes follow ImmediateResearchCallBack: 1 means diamonds are lacking and 2
		// means an invalid target.
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			ReduceResearchCBData reduceCBData = cbData as ReduceResearchCBData;
			switch (reduceCBData.ReduceResCode)
			{
				case 0:
					break;

				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
					break;

				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
					break;

				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	// script
	// TechResItemUI
	private class TechResItemUI : MonoBehaviour
	{
		/// <summary>
		/// Shows one required resource: an icon by type and the required count, colored by whether
		/// the held amount covers it. The fields must be set before Awake, which draws immediately;
		/// UpdateUI redraws after they change.
		/// </summary>
		private const long COUNT_MAX = 999999;

		public GLEnum.ReqResourceType m_ReqType;
		public long m_CurrCount;
		public long m_ReqCount;
		// Object
		private GameObject m_IconSpriteObj;
		private GameObject m_CountLabelObj;
		// Component
		private UILabel m_CountLabel;
		private UISprite m_IconSprite;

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
			// These paths must match the template's children, since every clone keeps the template
			// hierarchy.
			m_IconSpriteObj = transform.Find("IconSprite").gameObject;
			m_CountLabelObj = transform.Find("LabelOffset/CountLabel").gameObject;

			m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
			m_CountLabel = m_CountLabelObj.GetComponent<UILabel>();
		}
		private void SetUIData()
		{
			m_IconSprite.spriteName = SNConst.GetResourceIconSpriteName(m_ReqType); // sprite	
			SetResourceUI(m_ReqCount, m_CurrCount);
		}
		private void SetResourceUI(long needCount, long count)
		{
			m_CountLabel.text = StringUtil.GetCountString(COUNT_MAX, needCount);
			m_CountLabel.color = CheckResCountColor(needCount, count);
		}
		// 자원 수량에 따라서 색상 체크
		private Color CheckResCountColor(long needCount, long haveCount)
		{
			// Uses the lack color only when strictly more is needed than is held: needing 500 with
			// 300 held is lacking, while 500 with 500 held is not.
			return needCount > haveCount ? CLConst.LACK_RESOURCES_COLOR : CLConst.DEFAULT_RESOURCES_COLOR;
		}
	}
}
