/*
 * Shows one arm unit as a row of the barracks popup's list: a profile, then either its name and
 * description or, while a drill is running, a progress bar, plus buttons to start, speed up,
 * shorten or cancel the drill. Awake adds the profile component and binds the buttons, then
 * SetUIData picks the layout and records the drill status it drew. Update compares that recorded
 * status with the live drill data every frame and asks the owning contents UI to rebuild or
 * refresh rows when they differ. Button handlers open popups; their callbacks send network
 * requests, and the response callbacks turn result codes into alerts.
 */
using UnityEngine;


[AddComponentMenu("Project/Popup/BarracksInfoPopup/BarracksArmItemUI")]
public class BarracksArmItemUI : PopupCommonItemUIBase {
    /// <summary>
    /// Passed as the first argument of StringUtil.GetCountString for the diamond counts on the
    /// Immediate and Reduce buttons.
    /// </summary>
    private const long COUNT_MAX_DIA = 999999L;
    /// <summary>
    /// Plays the same role as COUNT_MAX_DIA, but for the diamond cost written into the Reduce
    /// confirm message.
    /// </summary>
    private const long MAX_CONFIRM_COUNT = 999999999L;
    /// <summary>
    /// These four fields are set from outside and read during Awake through InitScripts and
    /// SetUIData, so they need values before Awake runs. m_ArmUnitDrillData may be null, which
    /// SetUIData treats as no drill in progress.
    /// </summary>
    public BarracksInfoPopupContentsUI m_ContentsUI;
    public TerritoryData m_TerritoryData;
    public ArmUnitData m_ArmUnitData;
    public TerritoryData.ArmUnitDrillData m_ArmUnitDrillData;
    GameObject
    m_ArmUnitProfileParentObj,
    m_ArmUnitProfileUIObj,
    m_DescUIObj,
    m_DescTitleLabelObj,
    m_DescLabelObj,
    m_UnderConstUIObj,
    m_ProgressBarObj,
    m_ProgressTimeLabelObj,
    m_ProgressInfoLabelObj,
    m_CancelBtnObj,
    m_CancelLabelObj,
    m_LackBtnObj,
    m_LackBtnLabelObj,
    m_DrillBtnObj,
    m_DrillBtnLabelObj,
    m_ImmediateBtnObj,
    m_ImmediateBtnLabelObj,
    m_ImmediateBtnCountLabelObj,
    m_ReduceBtnObj,
    m_ReduceBtnLabelObj,
    m_ReduceBtnCountLabelObj;
    UILabel
    m_DescTitleLabel,
    m_DescLabel;
    UISlider
    m_ProgressBar;
    UILabel
    m_ProgressTimeLabel,
    m_ProgressInfoLabel,
    m_CancelLabel,
    m_LackBtnLabel,
    m_DrillBtnLabel,
    m_ImmediateBtnLabel,
    m_ImmediateBtnCountLabel,
    m_ReduceBtnLabel,
    m_ReduceBtnCountLabel;
    PopupCommonArmUnitProfileUI m_ArmUnitProfileUI;

    /// <summary>
    /// Status this row last drew. Awake sets None, then SetUIData sets Building or Completed, where
    /// Completed stands for every status other than Building, including a null drill record.
    /// </summary>
    GLEnum.BuildingStatus m_CurrDrillingStatus;
    ////////////////////////////////////////////////////////////////////////////////////////
    //	public funcs.
    public void UpdateItemUIState() {
        // Redraws the row through SetUIData, which also brings m_CurrDrillingStatus back in line
        // with the current drill data.
        SetUIData();
    }
    /// <summary>
    /// With inPanel false, the profile, description and progress parts are all hidden. With true,
    /// the description or the progress part is chosen from the live DrillStatus rather than from
    /// m_CurrDrillingStatus.
    /// </summary>
    public void UpdateItemInPanel(
        bool inPanel) {
        m_ArmUnitProfileParentObj.SetActive(
            inPanel
            );
        // A null drill record counts as not drilling.
        bool
        isDrilling = (
            m_ArmUnitDrillData != null &&
            m_ArmUnitDrillData.DrillStatus == GLEnum.BuildingStatus.Building
            );
        m_DescUIObj.SetActive(
            !isDrilling &&
            inPanel
            );
        m_UnderConstUIObj.SetActive(
            isDrilling &&
            inPanel
            );
    }

    protected override void Awake() {
        m_CurrDrillingStatus = GLEnum.BuildingStatus.None;
        base.Awake();

        // InitScripts must run before SetUIData, because SetUIData calls
        // m_ArmUnitProfileUI.UpdateUIData and InitScripts is where that component is added.
        InitScripts();
        SetUIData();
    }

    protected override void Update() {
        // Polling only acts on a non-null drill record, so after a drill starts the row reacts
        // only once StartArmUnitDrillCallBack has fetched m_ArmUnitDrillData. The recorded status
        // itself changes only when SetUIData runs again.
        if (m_ArmUnitDrillData != null) {
            if (m_CurrDrillingStatus != m_ArmUnitDrillData.DrillStatus) {
                // If the unit can no longer be viewed for drilling, the whole list is reset
                // instead of only refreshing item states.
                if (m_TerritoryData.CheckCanViewDrillArmUnit(m_ArmUnitData) == false) {
                    m_ContentsUI.ResetListItem();
                    // 아이템 재생성?...
                }
                else {
                    // 현재건설상태 갱신...
                    m_ContentsUI.UpdateItemUIStates();
                }
            }
            // Progress is redrawn every frame while the recorded status is Building, so the bar,
            // the time label and the choice between Immediate and Reduce follow the remaining
            // time.
            if (m_CurrDrillingStatus == GLEnum.BuildingStatus.Building) {
                UpdateConstructionProgress();
            }
        }
    }
    ////////////////////////////////////////////////////////////////////////////////////////
    //	private funcs.
    protected override void FindGameObject() {
        // Children are looked up by fixed paths under the three anchor offset objects of the base
        // class. Transform.Find returns null for a missing path, so a renamed prefab child makes
        // the following .gameObject throw.
        base.FindGameObject();

        m_ArmUnitProfileParentObj =
            m_AnchorLOffsetObj.transform.Find(
                "ProfileUI"
            ).gameObject;
        // The profile object is not part of the row prefab: it is loaded under the ProfileUI
        // parent, and InitScripts adds its component.
        m_ArmUnitProfileUIObj =
            GL.Inst.LoadCommonArmUnitProfileUI(
                m_ArmUnitProfileParentObj
            );

        m_DescUIObj =
            m_AnchorMOffsetObj.transform.Find(
                "DescriptionUI"
            ).gameObject;
        m_DescTitleLabelObj =
            m_AnchorMOffsetObj.transform.Find(
                "DescriptionUI/Title/LabelOffset/TitleLabel"
            ).gameObject;
        m_DescLabelObj =
            m_AnchorMOffsetObj.transform.Find(
                "DescriptionUI/Desc/LabelOffset/DescLabel"
            ).gameObject;
        m_UnderConstUIObj =
            m_AnchorMOffsetObj.transform.Find(
                "UnderConstUI"
            ).gameObject;
        m_ProgressBarObj =
            m_AnchorMOffsetObj.transform.Find(
                "UnderConstUI/ProgressBar"
            ).gameObject;
        m_ProgressTimeLabelObj =
            m_AnchorMOffsetObj.transform.Find(
                "UnderConstUI/ProgressBar/LabelOffset/TimeLabel"
            ).gameObject;
        m_ProgressInfoLabelObj =
            m_AnchorMOffsetObj.transform.Find(
                "UnderConstUI/ProgressBar/LabelOffset/InfoLabel"
            ).gameObject;
        m_CancelBtnObj =
            m_AnchorMOffsetObj.transform.Find(
                "UnderConstUI/Cancel"
            ).gameObject;
        m_CancelLabelObj =
            m_AnchorMOffsetObj.transform.Find(
                "UnderConstUI/Cancel/LabelOffset/BtnLabel"
            ).gameObject;
        m_LackBtnObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Lack"
            ).gameObject;
        m_LackBtnLabelObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Lack/LabelOffset/BtnLabel"
            ).gameObject;
        m_DrillBtnObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Drill"
            ).gameObject;
        m_DrillBtnLabelObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Drill/LabelOffset/BtnLabel"
            ).gameObject;
        m_ImmediateBtnObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Immediate"
            ).gameObject;
        m_ImmediateBtnLabelObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Immediate/LabelOffset/BtnLabel"
            ).gameObject;
        m_ImmediateBtnCountLabelObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Immediate/LabelOffset/CountLabel"
            ).gameObject;
        m_ReduceBtnObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Reduce"
            ).gameObject;
        m_ReduceBtnLabelObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Reduce/LabelOffset/BtnLabel"
            ).gameObject;
        m_ReduceBtnCountLabelObj =
            m_AnchorROffsetObj.transform.Find(
                "ButtonUI/Reduce/LabelOffset/CountLabel"
            ).gameObject;

        // Components are fetched only after every lookup above. Each label object needs a UILabel
        // and the progress bar needs a UISlider, or the field stays null.
        m_DescTitleLabel = m_DescTitleLabelObj.GetComponent<UILabel>();
        m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
        m_ProgressBar = m_ProgressBarObj.GetComponent<UISlider>();
        m_ProgressTimeLabel = m_ProgressTimeLabelObj.GetComponent<UILabel>();
        m_ProgressInfoLabel = m_ProgressInfoLabelObj.GetComponent<UILabel>();
        m_CancelLabel = m_CancelLabelObj.GetComponent<UILabel>();
        m_LackBtnLabel = m_LackBtnLabelObj.GetComponent<UILabel>();
        m_DrillBtnLabel = m_DrillBtnLabelObj.GetComponent<UILabel>();
        m_ImmediateBtnLabel = m_ImmediateBtnLabelObj.GetComponent<UILabel>();
        m_ImmediateBtnCountLabel = m_ImmediateBtnCountLabelObj.GetComponent<UILabel>();
        m_ReduceBtnLabel = m_ReduceBtnLabelObj.GetComponent<UILabel>();
        m_ReduceBtnCountLabel = m_ReduceBtnCountLabelObj.GetComponent<UILabel>();
    }

    void InitScripts() {
        // The profile object is deactivated while its component is added and filled in, because
        // Unity delays Awake of a component added to an inactive object until activation.
        // SetActive(true) then starts it with these fields already set.
        m_ArmUnitProfileUIObj.SetActive(false);
        m_ArmUnitProfileUI =
            m_ArmUnitProfileUIObj.AddComponent<PopupCommonArmUnitProfileUI>();
        m_ArmUnitProfileUI.m_TerritoryData = m_TerritoryData;
        m_ArmUnitProfileUI.m_ArmUnitData = m_ArmUnitData;
        // The same territory data serves as both territory and corps data, with no extra count;
        // OnLackBtnClick passes the same values to ShowProfilePopup.
        m_ArmUnitProfileUI.m_ArmCorpsData = m_TerritoryData;
        m_ArmUnitProfileUI.m_AdditionalCount = 0L;
        m_ArmUnitProfileUI.m_ProfileClickCallBack =
            m_ArmUnitProfileUI.ShowProfilePopup;
        m_ArmUnitProfileUIObj.SetActive(true);

        // Handlers are bound by method name as a string, so renaming any of the five click methods
        // means changing these strings too.
        GL.Inst.InstallButtonEvent(
            m_DrillBtnObj,
            this,
            "OnDrillBtnClick"
            );
        GL.Inst.InstallButtonEvent(
            m_LackBtnObj,
            this,
            "OnLackBtnClick"
            );
        GL.Inst.InstallButtonEvent(
            m_ImmediateBtnObj,
            this,
            "OnDrillImmediateBtnClick"
            );
        GL.Inst.InstallButtonEvent(
            m_ReduceBtnObj,
            this,
            "OnReduceBtnClick"
            );
        GL.Inst.InstallButtonEvent(
            m_CancelBtnObj,
            this,
            "OnDrillCancelBtnClick"
            );
    }

    void SetUIData() {
        // Button texts are set on every call, then the layout is chosen. With no running drill,
        // the description shows with Drill or Lack depending on CheckCanDrillArmUnit. While
        // drilling, all four action buttons are hidden first, and UpdateConstructionProgress then
        // turns on exactly one of Immediate or Reduce.
        m_ArmUnitProfileUI.UpdateUIData();
        m_DrillBtnLabel.text =
            GL.Inst.LocalStringMgr.GetButtonString(
                GLEnum.ButtonStringType.CanDrill
            );
        m_LackBtnLabel.text =
            GL.Inst.LocalStringMgr.GetButtonString(
                GLEnum.ButtonStringType.LackCondition
            );
        m_ImmediateBtnLabel.text =
            GL.Inst.LocalStringMgr.GetButtonString(
                GLEnum.ButtonStringType.ImmediateDrill
            );
        m_CancelLabel.text =
            GL.Inst.LocalStringMgr.GetButtonString(
                GLEnum.ButtonStringType.CancelArmUnitDrill
            );
        m_ReduceBtnLabel.text =
            GL.Inst.LocalStringMgr.GetButtonString(
                GLEnum.ButtonStringType.ReducePeriod
            );
        if (m_ArmUnitDrillData == null ||
            m_ArmUnitDrillData.DrillStatus != GLEnum.BuildingStatus.Building) {
            m_CurrDrillingStatus = GLEnum.BuildingStatus.Completed;

            m_DescUIObj.SetActive(true);
            m_UnderConstUIObj.SetActive(false);
            bool
            canDrill = m_TerritoryData.CheckCanDrillArmUnit(
                m_ArmUnitData
                );
            m_DrillBtnObj.SetActive(canDrill);
            m_LackBtnObj.SetActive(!canDrill);
            m_ImmediateBtnObj.SetActive(false);
            m_ReduceBtnObj.SetActive(false);
            // Name and description are only set in this branch, since the description part is
            // hidden while drilling.
            m_DescTitleLabel.text = m_ArmUnitData.Name;
            m_DescLabel.text = m_ArmUnitData.Description;
        }
        else {
            m_CurrDrillingStatus = GLEnum.BuildingStatus.Building;

            m_DescUIObj.SetActive(false);
            m_UnderConstUIObj.SetActive(true);
            m_DrillBtnObj.SetActive(false);
            m_LackBtnObj.SetActive(false);
            m_ImmediateBtnObj.SetActive(false);
            m_ReduceBtnObj.SetActive(false);

            // The task description is set once per SetUIData, while bar, time and buttons are
            // refreshed each frame from Update.
            m_ProgressInfoLabel.text =
                m_ArmUnitDrillData.GetTaskDescription();
            UpdateConstructionProgress();
        }
    }

    void UpdateConstructionProgress() {
        // Chooses between the two speed-up buttons by cost. The diamonds needed to finish now come
        // from RemainingSeconds; if that exceeds TaskSecondsRedDefaultDiaCount, Reduce is shown
        // with its fixed cost TaskSecondsRedDiaCount, otherwise Immediate is shown with the full
        // cost. With a threshold of 100, a cost of 150 gives Reduce, while 100 or 80 gives
        // Immediate, since the comparison is strict.
        m_ProgressBar.value = m_ArmUnitDrillData.ProgressValue;
        m_ProgressTimeLabel.text =
            m_ArmUnitDrillData.GetTaskRemainingTime();
        long
        reqDiaCount = m_TerritoryData.UserInfoData.GetRequiredDiaCount(
            m_ArmUnitDrillData.RemainingSeconds
            );
        if (DM.Inst.ManageData.TaskSecondsRedDefaultDiaCount <
            reqDiaCount) {
            m_ReduceBtnCountLabel.text =
                StringUtil.GetCountString(
                    COUNT_MAX_DIA,
                    DM.Inst.ManageData.TaskSecondsRedDiaCount
               );
            m_ImmediateBtnObj.SetActive(false);
            m_ReduceBtnObj.SetActive(true);
        }
        else {
            m_ImmediateBtnCountLabel.text =
                StringUtil.GetCountString(
                    COUNT_MAX_DIA,
                    reqDiaCount
                );
            m_ImmediateBtnObj.SetActive(true);
            m_ReduceBtnObj.SetActive(false);
        }
    }

    void OnLackBtnClick() {
        // Lack replaces Drill when CheckCanDrillArmUnit fails; clicking it opens the unit's
        // profile popup instead of starting anything.
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
            );
        m_ArmUnitProfileUI.ShowProfilePopup(
            m_TerritoryData,
            m_ArmUnitData,
            m_TerritoryData,
            0
            );
    }

    void OnDrillBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
            );

        // When the drill-line check fails, a confirm popup about exceeded lines is shown and the
        // drill popup never opens.
        if (m_TerritoryData.CheckArmUnitDrillLineCount(
            m_ArmUnitData.DrillBuildingType, false) == false) {
            GL.Inst.ShowExceedLineCountConfirmPopup(
                GLEnum.MessageStringType.ExceedArmUnitDrillLineConfirmTitle,
                GLEnum.MessageStringType.ExceedArmUnitDrillLineConfirmMessage
                );
            return;
        }

        // The popup is filled in after ShowPopup returns. Its choice comes back through
        // ArmUnitDrillCallBack, with this territory as both current and corps territory.
        var drillPopup =
            GL.Inst.PopupMgr.ShowPopup<ArmUnitDrillPopup>();

        drillPopup.ArmUnitDrillCallBack = ArmUnitDrillCallBack;
        drillPopup.CurrTerritoryData = m_TerritoryData;
        drillPopup.CorpsTerritoryData = m_TerritoryData;
        drillPopup.ArmUnitData = m_ArmUnitData;
        drillPopup.IsMercenary = false;
    }


    void OnDrillImmediateBtnClick() {
        // Only the confirm popup is opened here; the answer reaches ImmediateDrillConfirmCallBack,
        // which decides whether a request is sent.
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
            );
        GL.Inst.ShowImmediateTaskConfirmPopup(
            m_ArmUnitDrillData.RemainingSeconds,
            ImmediateDrillConfirmCallBack
            );
    }

    void OnDrillCancelBtnClick() {
        // The answer reaches CancelDrillConfirmCallBack, which sends the cancel request.
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
            );
        GL.Inst.ShowConfirmPopup(
           GLEnum.MessageStringType.CancelArmUnitDrillTitle,
           GLEnum.MessageStringType.CancelArmUnitDrillMessage,
           CancelDrillConfirmCallBack
        );
    }

    void ArmUnitDrillCallBack(
        bool isDrill,
        long count
        ) {
        // A closed popup or a zero count ends here without a request.
        if (isDrill == false || count == 0) {
            return;
        }

        // The line count is checked again when the answer arrives, and this time a failure shows
        // an alert rather than a confirm popup.
        if (m_TerritoryData.CheckArmUnitDrillLineCount(
            m_ArmUnitData.DrillBuildingType, false) == false) {
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.ExceedArmUnitDrillLineTitle,
                GLEnum.MessageStringType.ExceedArmUnitDrillLineMessage
                );
            return;
        }

        // The loading popup shown here is hidden by StartArmUnitDrillCallBack once
        // GL.Inst.CheckNTCommonCBData accepts the response; every request in this class pairs the
        // two the same way.
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.StartArmUnitDrill(
            m_ArmUnitData.UnitType,
            count,
            StartArmUnitDrillCallBack
            );
    }

    void ImmediateDrillConfirmCallBack(bool ok) {
        if (ok == false) {
            return;
        }
        // The diamond check uses the remaining seconds of the drill record the row already holds;
        // a shortfall opens the lack-diamond popup and no request is sent.
        if (m_TerritoryData.UserInfoData.CheckRequiredDiaCount(
            m_ArmUnitDrillData.RemainingSeconds) == false) {
            GL.Inst.ShowLackDiamondConfirmPopup();
            return;
        }
        // The record is fetched again from the territory by unit type, so the start and required
        // times sent come from the territory's current data.
        m_ArmUnitDrillData =
            m_TerritoryData.GetArmUnitDrillData(
                m_ArmUnitData.UnitType
            );

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.ImmediateDrill(
            m_ArmUnitData.UnitType,
            m_ArmUnitDrillData.DrillStartTime,
            m_ArmUnitDrillData.DrillReqTime,
            ImmediateDrillCallBack
            );
    }

    void CancelDrillConfirmCallBack(bool ok) {
        if (ok == false) {
            return;
        }
        // As in ImmediateDrillConfirmCallBack, the record is fetched anew before its start and
        // required times are sent.
        m_ArmUnitDrillData =
            m_TerritoryData.GetArmUnitDrillData(
                m_ArmUnitData.UnitType
            );

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.CancelArmUnitDrill(
            m_ArmUnitData.UnitType,
            m_ArmUnitDrillData.DrillStartTime,
            m_ArmUnitDrillData.DrillReqTime,
            CancelArmUnitDrillCallBack
            );
    }

    void OnReduceBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
            );

        // Reduce has a fixed diamond cost from the manage data, independent of the remaining time.
        // It is compared directly with the user's diamond count, and a shortfall opens the
        // lack-diamond popup.
        long reqDiaCount =
            DM.Inst.ManageData.TaskSecondsRedDiaCount;
        if (m_TerritoryData.UserInfoData.DiamondCount < reqDiaCount) {
            GL.Inst.ShowLackDiamondConfirmPopup();
            return;
        }
        // The localised message gets the cost as {0} and the reduction rate as a percent as {1}.
        var message =
            string.Format(
            GL.Inst.LocalStringMgr.GetMessageString(
                GLEnum.MessageStringType.ReduceDrillMessage
                ),
            StringUtil.GetCountString(
                MAX_CONFIRM_COUNT,
                reqDiaCount
            ),
            StringUtil.GetPercentString(
                DM.Inst.ManageData.TaskSecondsRedRate,
                0,
                false,
                false
            )
        );
        GL.Inst.ShowConfirmPopup(
            GLEnum.MessageStringType.ReduceTitle,
            message,
            ReduceDrillConfirmCallBack
            );
    }

    void ReduceDrillConfirmCallBack(bool ok) {
        if (ok == false) {
            return;
        }

        GL.Inst.ShowLoadingPopup();
        // Unlike the immediate and cancel paths, this request uses m_ArmUnitDrillData as the row
        // holds it, without fetching it again.
        GL.Inst.HttpNetMgr.ReduceDrill(
            m_ArmUnitData.UnitType,
            m_ArmUnitDrillData.DrillStartTime,
            m_ArmUnitDrillData.DrillReqTime,
            ReduceArmUnitDrillCallBack
            );
    }

    void StartArmUnitDrillCallBack(CommonCBData cbData) {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false) {
            return;
        }
        GL.Inst.HideLoadingPopup();
        var cmdData = cbData as StartArmUnitDrillCBData;
        // Code 0 fetches the new drill record and plays the drill sound. Codes 1, 2 and 3 show
        // alerts for lacking resources, unmet conditions and no free drill line. Code 5 is an
        // existing drill, and 6 an invalid target. Any other code, 4 included, gets the generic
        // no-result-code alert.
        switch (cmdData.DrillResCode) {
        case 0:
            // Fetching the record is what lets Update start watching this row: it only acts on a
            // non-null m_ArmUnitDrillData, and refreshes the contents UI once the new status
            // differs from the recorded one.
            m_ArmUnitDrillData =
                m_TerritoryData.GetArmUnitDrillData(
                    m_ArmUnitData.UnitType
                );

            if (m_TerritoryData.IsShrine) {
                GL.Inst.SoundMgr.PlaySceneSound(
                    GLEnum.SoundPlayType.OneShot,
                    GLEnum.ShrineSceneSound.EFM_Drill_SH
                    );
            }
            else {
                GL.Inst.SoundMgr.PlaySceneSound(
                    GLEnum.SoundPlayType.OneShot,
                    GLEnum.TerritorySceneSound.EFM_Drill
                    );
            }
            break;
        case 1:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.LackResourcesTitle,
                GLEnum.MessageStringType.LackResourcesMessage
            );
            break;
        case 2:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.LackConditionsTitle,
                GLEnum.MessageStringType.LackConditionsMessage
            );
            break;
        case 3:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.ExceedArmUnitDrillLineTitle,
                GLEnum.MessageStringType.ExceedArmUnitDrillLineMessage
            );
            break;
        case 5:
            // Code 5 also fetches the record, so the row can pick up the drill that already
            // exists.
            m_ArmUnitDrillData =
                m_TerritoryData.GetArmUnitDrillData(
                    m_ArmUnitData.UnitType
                );
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.AlreadyExistedTitle,
                GLEnum.MessageStringType.AlreadyExistedMessage
            );
            break;
        // Only this code passes InvalidShrineAlertCallBack, which sends the user from a shrine
        // back to the primary territory after the alert.
        case 6:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.InvalidTargetTitle,
                GLEnum.MessageStringType.InvalidTargetMessage,
                InvalidShrineAlertCallBack
            );
            break;
        default:
            GL.Inst.ShowNoResCodeAlertPopup();
            break;
        }
    }

    void ImmediateDrillCallBack(CommonCBData cbData) {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false) {
            return;
        }
        GL.Inst.HideLoadingPopup();
        var cmdData = cbData as ImmediateDrillCBData;
        // Success needs no handling here, because the row changes only when Update sees the drill
        // status differ from the recorded one. Codes 2 and 3 show the same alert, but only 3 leads
        // back out of a shrine.
        switch (cmdData.DrillResCode) {
        case 0:
            // 처리안함.
            break;
        case 1:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.LackDiamondTitle,
                GLEnum.MessageStringType.LackDiamondMessage
            );
            break;
        case 2:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.InvalidTargetTitle,
                GLEnum.MessageStringType.InvalidTargetMessage
            );
            break;
        case 3:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.InvalidTargetTitle,
                GLEnum.MessageStringType.InvalidTargetMessage,
                InvalidShrineAlertCallBack
            );
            break;
        default:
            GL.Inst.ShowNoResCodeAlertPopup();
            break;
        }
    }

    void CancelArmUnitDrillCallBack(CommonCBData cbData) {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false) {
            return;
        }
        GL.Inst.HideLoadingPopup();
        var cmdData = cbData as CancelArmUnitDrillCBData;
        // Same pattern as ImmediateDrillCallBack: 0 leaves the row to Update, 1 and 2 show the
        // invalid-target alert, and only 2 adds the return from a shrine.
        switch (cmdData.CancelResCode) {
        case 0:
            // 처리안함.
            break;
        case 1:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.InvalidTargetTitle,
                GLEnum.MessageStringType.InvalidTargetMessage
            );
            break;
        case 2:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.InvalidTargetTitle,
                GLEnum.MessageStringType.InvalidTargetMessage,
                InvalidShrineAlertCallBack
            );
            break;
        default:
            GL.Inst.ShowNoResCodeAlertPopup();
            break;
        }
    }

    void ReduceArmUnitDrillCallBack(CommonCBData cbData) {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false) {
            return;
        }
        GL.Inst.HideLoadingPopup();
        var cmdData = cbData as ReduceDrillCBData;
        // Codes match CancelArmUnitDrillCallBack: 1 and 2 both show the invalid-target alert, with
        // only 2 returning from a shrine.
        switch (cmdData.ReduceResCode) {
        case 0:
            // 처리안함.
            break;
        case 1:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.InvalidTargetTitle,
                GLEnum.MessageStringType.InvalidTargetMessage
            );
            break;
        case 2:
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.InvalidTargetTitle,
                GLEnum.MessageStringType.InvalidTargetMessage,
                InvalidShrineAlertCallBack
            );
            break;
        default:
            GL.Inst.ShowNoResCodeAlertPopup();
            break;
        }
    }

    void InvalidShrineAlertCallBack(bool ok) {
        // Runs the same whatever the ok argument is. Outside a shrine nothing further happens; in
        // a shrine, the current territory is set to the user's primary territory.
        if (m_TerritoryData.IsShrine) {
            GL.Inst.RequestSetCurrentTerritory(
                m_TerritoryData.UserInfoData.PrimaryTerritoryID
                );
        }
    }
}
