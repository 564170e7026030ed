using System;
using UnityEngine;

/// <summary>
/// One row of the state tab: shows the building's current bonus, and while it is under construction
/// a progress bar, a countdown and the next bonus.
/// </summary>
[AddComponentMenu("Project/Popup/GuildBuilingPopup/GuildBuildingPassiveItemUI")]
public class GuildBuildingPassiveItemUI : PopupCommonItemUIBase
{
    // 길드 건물 일반
    public System.Action            m_UpdateItemUIStateCallBack;            // 길드 건물 레벨 활성화 시 UI 갱신을 위한 콜백.
    // data
    public GuildData                m_GuildData;                            // Data: GuildData.
    public GuildBuildingData        m_GuildBuildingData;                    // Data: GuildBuildingData.
    // object
    private GameObject              m_BuildingProfileParentObj = null;      // Obj: 길드 건물 프로필 UI 어머니 오브젝트.
    private GameObject              m_BuildingProfileUIObj     = null;      // Obj: 길드 건물 프로필 UI 오브젝트.
    private GameObject              m_TitleUIObj               = null;      // Obj: 길드 건물 타이틀 UI 오브젝트.
    private GameObject              m_TitleLabelObj            = null;      // Obj: 길드 건물 타이틀 라벨 오브젝트.
    private GameObject              m_BuffInfoUIObj            = null;      // Obj: 길드 건물 상세 UI 오브젝트.
    private GameObject              m_BuffNowLabelObj          = null;      // Obj: 길드 건물 현재 라벨 오브젝트.
    private GameObject              m_BuffAfterObj             = null;      // Obj: 길드 건물 다음 레벨 오브젝트.
    private GameObject              m_BuffAfterLabelObj        = null;      // Obj: 길드 건물 다음 레벨 라벨 오브젝트.
    private GameObject              m_TimeUIObj                = null;      // Obj: 길드 건물 긴설 진행 UI 오브젝트.
    private GameObject              m_TimeProgressObj          = null;      // Obj: 길드 건물 긴설 진행 Progress 오브젝트.
    private GameObject              m_TimeLabelObj             = null;      // Obj: 길드 건물 긴설 진행 시간 라벨 오브젝트.
    private GameObject              m_StateUIObj               = null;      // Obj: 길드 건물 건설 완료 오브젝트.
    private GameObject              m_StateLabelObj            = null;      // Obj: 길드 건물 건설 완료 라벨 오브젝트.
    // data
    private UILabel                 m_TitleLabel;                           // Data: 길드 건물 타이틀 라벨.
    private UILabel                 m_BuffNowLabel;                         // Data: 길드 건물 현재 적용중인 버프 라벨.
    private UILabel                 m_BuffAfterLabel;                       // Data: 길드 건물 다음 레벨 버프 라벨.
    private UILabel                 m_TimeLabel;                            // Data: 길도 건물 건설 진행 시간 라벨.
    private UILabel                 m_StateLabel;                           // Data: 길도 건물 건설 완료 라벨.
    private UISlider                m_TimeProgress;                         // Data: 길드 건물 건설 진행률 터치 기능 비활성화된 슬라이더.
    // script
    private PopupCommonGuildBuildingProfileUI m_GuildBuildingProfileUI;     // Script: 팝업 리스트 아이템 프로필 UI.

    // other
    private GuildData.MyGuildData   m_MyGuildData       = null;             // other: My Guild Data.
    private GuildData.BuildingConstructData   m_ConstructData       = null; // other: Constructing Data.
    private GLEnum.GuildBuildingStatus m_CurrBuildingStatus = GLEnum.GuildBuildingStatus.None; // other: Building Status.
    // 길드 건물 건설 시간과 건설 상태 체크를 위한 타이머.
    private SimpleTimer             m_Timer;    // 데이타 개체

    // 길드 건물 레벨 리스트 초기화 함수.
    protected override void Awake()
    {
        // 길드 건설 상태의 길드 건물 데이타 셋팅.
        if (m_MyGuildData == null)
        {
            m_MyGuildData = m_GuildData.MyGuild;
        }
        // The construct data is read once here. Only the timer clears it, and it is never fetched
        // again.
        m_ConstructData = (m_MyGuildData == null) ? null : m_MyGuildData.GetBuildingConstructData(m_GuildBuildingData.BuildingType);
        m_CurrBuildingStatus = GLEnum.GuildBuildingStatus.None;

        base.Awake();

        InitScripts();      // 길드 건물 레벨 UI 초기화 셋팅 함수.
        SetUIData();        // 길드 건물 레벨 UI 관련 셋팅 함수.
    }

    // 게임 오브젝트 초기화 함수.
    protected override void FindGameObject()
    {
        base.FindGameObject();

        // init Building Profile UI Object
        m_BuildingProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        m_BuildingProfileUIObj = GL.Inst.LoadCommonGuildBuildingProfileUI(m_BuildingProfileParentObj);
        // init Building Title UI Object
        m_TitleUIObj = m_AnchorMOffsetObj.transform.Find("TitleUI").gameObject;
        m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        // init Building Buff Info UI Object
        m_BuffInfoUIObj = m_AnchorMOffsetObj.transform.Find("BuffInfoUI").gameObject;
        m_BuffNowLabelObj = m_BuffInfoUIObj.transform.Find("Now/LabelOffset/InfoLabel").gameObject;
        m_BuffAfterObj = m_BuffInfoUIObj.transform.Find("After").gameObject;
        m_BuffAfterLabelObj = m_BuffAfterObj.transform.Find("LabelOffset/InfoLabel").gameObject;
        // init Building Time UI Object
        m_TimeUIObj = m_AnchorMOffsetObj.transform.Find("TimeUI").gameObject;
        m_TimeProgressObj = m_TimeUIObj.transform.Find("ProgressBar").gameObject;
        m_TimeLabelObj = m_TimeUIObj.transform.Find("ProgressBar/LabelOffset/TimeLabel").gameObject;
        // init Building State UI Object
        m_StateUIObj = m_AnchorMOffsetObj.transform.Find("StateUI").gameObject;
        m_StateLabelObj = m_StateUIObj.transform.Find("LabelUI/LabelOffset/StateLabel").gameObject;

        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_BuffNowLabel = m_BuffNowLabelObj.GetComponent<UILabel>();
        m_BuffAfterLabel = m_BuffAfterLabelObj.GetComponent<UILabel>();
        m_TimeLabel = m_TimeLabelObj.GetComponent<UILabel>();
        m_StateLabel = m_StateLabelObj.GetComponent<UILabel>();
        m_TimeProgress = m_TimeProgressObj.GetComponent<UISlider>();
        // 다음 레벨 버프 UI 비활성화.
        m_BuffAfterObj.SetActive(false);
    }

    protected override void DoStretch()
    {
        base.DoStretch();
    }

    // 길드 건물 레벨 UI 초기화 셋팅 함수.
    private void InitScripts()
    {
        // Profile UI init.
        m_BuildingProfileUIObj.SetActive(false);
        m_GuildBuildingProfileUI = m_BuildingProfileUIObj.AddComponent<PopupCommonGuildBuildingProfileUI>();
        m_GuildBuildingProfileUI.m_MyGuildData = m_MyGuildData;
        m_GuildBuildingProfileUI.m_GuildBuildingData = m_GuildBuildingData;
        m_GuildBuildingProfileUI.m_ProfileClickCallBack = m_GuildBuildingProfileUI.ShowProfilePopup;
        // 프로필 UI 활성화.
        m_BuildingProfileUIObj.SetActive(true);
    }

    // 길드 건물 레벨 UI 컨텐츠 갱신 함수.
    private void SetUIData()
    {
        // 길드 건물 레벨 정보 셋팅.
        GuildData.BuildingLevelData buildingLevelData = m_MyGuildData.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType);
        int itemLevel = (buildingLevelData == null) ? 0 : buildingLevelData.BuildingLevel;
        // 현재 건물 레벨의 정보 셋팅.
        GuildBuildingData.LevelData currLevelData = m_GuildBuildingData.GetLevelData(itemLevel);
        // 프로필 UI 셋팅 및 재 갱신.
        m_GuildBuildingProfileUI.m_GuildBuildingLevelData = currLevelData;
        m_GuildBuildingProfileUI.UpdateUIData();

        if (m_ConstructData == null)
        {
            // none construct Out Ui.
            m_CurrBuildingStatus = GLEnum.GuildBuildingStatus.Completed;
            m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildingState);
            m_TimeUIObj.SetActive(false);
            m_BuffAfterObj.SetActive(false);
            m_StateUIObj.SetActive(true);
        }
        else
        {
            // constructing Out Ui.
            m_CurrBuildingStatus = GLEnum.GuildBuildingStatus.Building;
            m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildingConstInfo);
            m_TimeUIObj.SetActive(true);
            m_BuffAfterObj.SetActive(true);
            m_StateUIObj.SetActive(false);
        }
        // 버프 UI 라벨 정보 셋팅.
        int currLevel = (buildingLevelData == null) ? 0 : buildingLevelData.BuildingLevel;
        // While under construction the stored level already counts the level being built, so the
        // bonus in effect is one level lower. Example: level 4 under construction shows level 3
        // now and level 4 as next.
        int nextLevel = currLevel - ((m_ConstructData == null) ? 0 : 1);
        GuildBuildingData.LevelData checkLevelData = m_GuildBuildingData.GetLevelData(nextLevel);    // null이면 '-'
        m_BuffNowLabel.text = (checkLevelData != null) ? checkLevelData.BuffInfo : StringUtil.GetNoInfoSimbol();
        GuildBuildingData.LevelData afterlevelData = m_GuildBuildingData.GetLevelData(nextLevel + 1);
        // The text shows which of the two max messages applies, based on whether a level exists
        // above the current one.
        m_StateLabel.text = GL.Inst.LocalStringMgr.GetMessageString((afterlevelData != null) ? GLEnum.MessageStringType.GuildBuildingActiveMaxOn : GLEnum.MessageStringType.GuildBuildingActiveMaxOff);
        m_BuffAfterLabel.text = (afterlevelData != null) ? afterlevelData.BuffInfo : StringUtil.GetNoInfoSimbol();

        // 길드 건설 상태인 길드 건물인 경우 시간 체크 타이머 셋팅 함수.
        SetTimer();
    }

    // 길드 건물 건설 시간과 건설 상태 체크를 위한 타이머 설정 함수.
    private void SetTimer()
    {
        if (m_ConstructData != null)
        {
            // The bar is filled right away so the first second does not show empty values before
            // the timer's first tick.
            UpdateConstructionProgress();
            if (m_Timer == null)
            {
                m_Timer = gameObject.AddComponent<SimpleTimer>();
                m_Timer.m_Interval = 1.0f;           // 1초 간격의 Tick.
                m_Timer.m_IgnoreTimeScale = false;
                // The timer ticks on scaled time, so it pauses when the time scale is 0.
                m_Timer.m_CallBack = SetUpdateUIData;
            }
        }
        else if (m_Timer != null)
        {
            GameObject.Destroy(m_Timer);
            m_Timer = null;
        }
    }

    // 길드 건물 건설 관리 타이머 콜백 함수.
    private void SetUpdateUIData()
    {
        // 건설 중 상태의 경우인 경우 체크.
        if (m_ConstructData != null)
        {
            // GuildBuildingStatus 변수로부터 이미 길드 건물 상태 변경된 경우.
            if (m_CurrBuildingStatus != m_ConstructData.BuildingStatus)
            {
                // 값 전파를 위한 변경 필요. 이벤트 핸들러 호출.
                if (m_UpdateItemUIStateCallBack != null)
                {
                    m_UpdateItemUIStateCallBack();
                }
            }
            // 건설 중인 경우 건설 ui 갱신.
            else if (m_CurrBuildingStatus == GLEnum.GuildBuildingStatus.Building)
            {
                // 길드 건물 건설 공지에 대한 남아있는 시간이 있는 경우
                if (m_ConstructData.RemainingSeconds > 0)
                {
                    UpdateConstructionProgress();   // 길드 건물 건설 중인 상태에 대한 진행 정보 갱신 함수.
                }
                // 길드 건물 건설 공지에 대한 남아있는 시간이 없는 경우.
                else
                {
                    // 완료된 상태나 말짱 길드 건물 버프 활성화된 상태로 변경을 위한 갱신.
                    m_ConstructData = null;
                    m_CurrBuildingStatus = GLEnum.GuildBuildingStatus.Completed;
                    SetUIData();
                }
            }
        }
    }

    // 길드 건물 건설 중인 상태에 대한 진행 정보 갱신 함수.
    private void UpdateConstructionProgress()
    {
        m_TimeProgress.value = m_ConstructData.ProgressValue;
        m_TimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ConstructData.RemainingSeconds));
    }
}
