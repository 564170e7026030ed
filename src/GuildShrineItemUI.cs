using System;
using UnityEngine;

/// <summary>
/// Row for one guild shrine building: shows its buff, the resources or shrine count it needs, the
/// remaining run time, and the start, lack or stop button that fits the current state.
/// </summary>
public class GuildShrineItemUI : PopupCommonItemUIBase
{
    public GuildBuildingData m_GuildBuildingData;
    public GuildData m_GuildData;
    // 길드 정보
    public GuildData.MyGuildData m_MyGuildData;

    private const long COUNT_MAX = 99999L;
    private const long COUNT_MAX_SHRINE = 999L;

    //! UI 객체
    // 상단 길드건물 프로필 UI 객체
    private GameObject m_BuildingProfileParentObj;
    private GameObject m_BuildingProfileUIObj;
    // 타이틀 UI 객체
    private GameObject m_TitleUIObj;
    private GameObject m_TitleLabelObj;
    // 보유 자원 UI 객체
    private GameObject m_ResourceUIObj;
    private GameObject m_ResourceSrcObj;
    // 설명 UI 객체
    private GameObject m_DescUIObj;
    // 제단버프 UI 객체
    private GameObject m_BuffUIObj;
    private GameObject m_BuffPanelObj;
    private GameObject m_BuffInfoLabelObj;
    // 시간 UI 객체
    private GameObject m_TimeUIObj;
    private GameObject m_TimeProgressObj;
    private GameObject m_TimeLabelObj;
    // 제단개수 UI 객체
    private GameObject m_ShrineUIObj;
    private GameObject m_ShrineLabelObj;
    // 버튼 UI 객체
    private GameObject m_ButtonUIObj;
    //  - 가동시키기 버튼
    private GameObject m_ActiveBtnObj;
    private GameObject m_ActiveLabelObj;
    //  - 조건부족 버튼
    private GameObject m_LackBtnObj;
    private GameObject m_LackLabelObj;
    //  - 중단하기 버튼
    private GameObject m_StopBtnObj;
    private GameObject m_StopLabelObj;

    //! Script 컴포넌트
    // 타이틀 레이블
    private UILabel m_TitleLabel;
    // 자원 빌드타임
    private UILabel m_ResourceTimeLabel;
    // 제단버프 스크롤 뷰 패널
    private UIPanel m_BuffPanel;
    private UIScrollView m_BuffScrollView;
    // 제단버프 레이블
    private UILabel m_BuffInfoLabel;
    // 타이머 레이블
    private UILabel m_TimeLabel;
    // 제단개수 레이블
    private UILabel m_ShrineLabel;
    // 가동시키기 버튼 레이블
    private UILabel m_ActiveLabel;
    // 조건부족 버튼 레이블
    private UILabel m_LackLabel;
    // 중단하기 버튼 레이블
    private UILabel m_StopLabel;
    // 시간 프로그레스바
    private UISlider m_TimeProgress;
    // 길드건물 프로필 UI 스크립트
    private PopupCommonGuildBuildingProfileUI m_GuildBuildingProfileUI;

    // 길드건물 레벨 정보
    private GuildData.BuildingLevelData m_LevelData;
    // 가동 중인 길드건물 정보
    private GuildData.BuildingUsingData m_UsingData;

    // 초기화 확인
    private bool m_IsInitial;

    private bool m_Condition;
    private bool m_LackShrine;
   
    //! 타이머
    private SimpleTimer m_Timer;

    public GuildShrineItemUI() { }

    /// <summary>
    /// Does nothing until Awake has finished, because the profile script and UI references it uses
    /// are created there.
    /// </summary>
    public void UpdateUIdata()
    {
        if (m_IsInitial)
        {
            // The profile script keeps its own reference to the building data, so it is pushed
            // again before the refresh in case the field was replaced.
            m_GuildBuildingProfileUI.m_GuildBuildingData = m_GuildBuildingData;
            SetUIData();
        }
    }

    /// <summary>
    /// The order matters here: scripts must exist before labels are filled, and SetUIData needs
    /// both, so m_IsInitial turns true only at the end.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        m_IsInitial = false;
        m_Condition = false;
        m_LackShrine = false;

        InitScripts();
        InitUIData();
        SetUIData();

        m_IsInitial = true;
    }

    protected override void FindGameObject()
    {
        base.FindGameObject();

        //! 부모 객체
        m_BuildingProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        m_BuildingProfileUIObj = GL.Inst.LoadCommonGuildBuildingProfileUI(m_BuildingProfileParentObj);

        m_TitleUIObj = m_AnchorMOffsetObj.transform.Find("TitleUI").gameObject;
        m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;        

        m_ResourceUIObj = m_AnchorMOffsetObj.transform.Find("ResourceUI").gameObject;
        m_ResourceSrcObj = m_ResourceUIObj.transform.Find("Resource/Res").gameObject;

        m_DescUIObj = m_AnchorMOffsetObj.transform.Find("DescUI").gameObject;

        m_BuffUIObj = m_AnchorMOffsetObj.transform.Find("BuffUI").gameObject;
        m_BuffPanelObj = m_BuffUIObj.transform.Find("BuffPanel").gameObject;
        m_BuffInfoLabelObj = m_BuffPanelObj.transform.Find("InfoLabel").gameObject;
        
        m_TimeUIObj = m_AnchorMOffsetObj.transform.Find("TimeUI").gameObject;
        m_TimeProgressObj = m_TimeUIObj.transform.Find("ProgressBar").gameObject;
        m_TimeLabelObj = m_TimeUIObj.transform.Find("ProgressBar/LabelOffset/TimeLabel").gameObject;

        m_ShrineUIObj = m_AnchorROffsetObj.transform.Find("ShrineUI").gameObject;
        m_ShrineLabelObj = m_ShrineUIObj.transform.Find("LabelOffset/CountLabel").gameObject;

        m_ButtonUIObj = m_AnchorROffsetObj.transform.Find("ButtonUI").gameObject;
        // 활성화 버튼
        m_ActiveBtnObj = m_ButtonUIObj.transform.Find("Active").gameObject;
        m_ActiveLabelObj = m_ActiveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        // 조건부족 버튼
        m_LackBtnObj = m_ButtonUIObj.transform.Find("Lack").gameObject;
        m_LackLabelObj = m_LackBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        // 중단하기 버튼
        m_StopBtnObj = m_ButtonUIObj.transform.Find("Stop").gameObject;
        m_StopLabelObj = m_StopBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        //! Script 컴포넌트
        // 타이틀 레이블
        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        
        m_BuffPanel = m_BuffPanelObj.GetComponent<UIPanel>();
        // Puts the buff clip panel one depth above the enclosing panel so the clipped buff text
        // draws on top of this row.
        UIPanel tempPanel = this.gameObject.GetComponentInParent<UIPanel>();
        if(tempPanel != null)
        {
            m_BuffPanel.depth = tempPanel.depth + 1;
        }

        m_BuffScrollView = m_BuffPanelObj.GetComponent<UIScrollView>();

        m_BuffInfoLabel = m_BuffInfoLabelObj.GetComponent<UILabel>();

        // 시간 레이블
        m_TimeLabel = m_TimeLabelObj.GetComponent<UILabel>();
        // 제단개수 레이블
        m_ShrineLabel = m_ShrineLabelObj.GetComponent<UILabel>();
        // 가동시키기 버튼 레이블
        m_ActiveLabel = m_ActiveLabelObj.GetComponent<UILabel>();
        // 조건부족 버튼 레이블
        m_LackLabel = m_LackLabelObj.GetComponent<UILabel>();
        // 중단하기 버튼 레이블
        m_StopLabel = m_StopLabelObj.GetComponent<UILabel>();

        // 시간 프로그레스바
        m_TimeProgress = m_TimeProgressObj.GetComponent<UISlider>();

        // The resource template stays hidden; SetReqResourceItem clones it once for each required
        // resource and turns the clones on.
        m_ResourceSrcObj.SetActive(false);
    }

    // 프로필 업데이트
    private void SetUpdateUIData()
    {
        // Called by the timer once a second. When RemainingSeconds reaches zero or below, the
        // local using data is dropped and the whole row is rebuilt into its idle state.
        if (m_LevelData != null && m_UsingData != null)
        {
            if (m_UsingData.RemainingSeconds > 0L)
            {
                UpdateUsingProgress();
            }
            else
            {
                // 리메인 시간이 모두 소진 되었을 때
                m_UsingData = null;
                // SetUIData reloads m_UsingData from m_MyGuildData, so if that data has not
                // changed yet the row can stay in its running state on this tick.
                SetUIData();                
            }
        }
    }    

    /// <summary>
    /// 각종 스크립트 초기화
    /// </summary>
    private void InitScripts()
    {
        // 원하는 곳에 붙이기 위해서 일단 프로필 객체를 끈 후 스크립트 붙이고
        // 지정한 곳에 넣은 다음 다시 활성화
        m_BuildingProfileUIObj.SetActive(false);
        // The profile object is inactive while the script is added and its fields are set, so its
        // Awake and OnEnable run with these values already in place.
        m_GuildBuildingProfileUI = m_BuildingProfileUIObj.AddComponent<PopupCommonGuildBuildingProfileUI>();
        m_GuildBuildingProfileUI.m_MyGuildData = m_MyGuildData;
        m_GuildBuildingProfileUI.m_GuildBuildingData = m_GuildBuildingData;
        // 프로필 클릭 콜벡
        m_GuildBuildingProfileUI.m_ProfileClickCallBack = m_GuildBuildingProfileUI.ShowProfilePopup;
        m_BuildingProfileUIObj.SetActive(true);

        // 버튼 메세지 연결
        GL.Inst.InstallButtonMsg(m_ActiveBtnObj, gameObject, "OnActiveBtnClick");
        GL.Inst.InstallButtonMsg(m_LackBtnObj, gameObject, "OnLackBtnClick");
        GL.Inst.InstallButtonMsg(m_StopBtnObj, gameObject, "OnStopBtnClick");
    }

    /// <summary>
    /// UI 초기화 데이터 설정
    /// </summary>
    private void InitUIData()
    {
        // 타이틀 레이블 
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineActivity);
        // 가동시키기 버튼 레이블
        m_ActiveLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineActive);
        // 조건부족 버튼 레이블
        m_LackLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LackCondition);
        // 중단하기 버튼 레이블
        m_StopLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Stop);      
    }

    /// <summary>
    /// UI 데이터 설정
    /// </summary>
    private void SetUIData()
    {
        // 길드건물 레벨값
        GuildBuildingData.LevelData maxLvData = m_GuildBuildingData.GetLevelData(1);

        // 상단 길드건물 프로필 UI
        m_GuildBuildingProfileUI.m_GuildBuildingLevelData = maxLvData;
        m_GuildBuildingProfileUI.UpdateUIData();
        // 길드건물 정보 세팅
        SetGuildBuildingInfoData();

        // using_act means the shrine is running; setlv_act means level data exists for this
        // building, which the code treats as already built.
        bool using_act = (m_UsingData != null);
        bool setlv_act = (m_LevelData != null);

        // 사용중일 때
        m_TitleUIObj.SetActive(using_act);
        m_TimeUIObj.SetActive(using_act);
        m_DescUIObj.SetActive(using_act);
        // 제단 개수 설정에 레벨 값이 있으면 활성화
        m_ShrineUIObj.SetActive(setlv_act);

        // 사용중이면 자원 UI 비활성화
        m_ResourceUIObj.SetActive(!using_act);

        // 버튼 UI 위치 변경
        Vector3 btnPos = m_ButtonUIObj.transform.localPosition;
        // 사용하지 않음 상태에서 제단 개수 UI 가 3줄 UI이다보니 2줄 UI의 Lack, Active 버튼 위치가
        // 겹치지 않도록 조정
        btnPos.y = setlv_act ? -20 : 0;
        // Example: with level data present, the buttons sit at y = -20 so they clear the
        // three-line shrine count UI; without it they stay at y = 0.
        m_ButtonUIObj.transform.localPosition = btnPos;

        // 가동상태인지 아닌지 확인
        if (m_LevelData == null)
        {
            // 비가동상태의 버튼 글씨
            m_ActiveLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineActive);
        }
        else
        {
            // 가동상태의 버튼 글씨
            m_ActiveLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineSetPeriod);

            // The shrine label shows required count against owned count, each passed through
            // GetCountString with a cap of 999.
            int reqCnt = m_LevelData.BuildingCount;
            int myCnt = m_MyGuildData.ShrineCount;

            // 필요 제단 보다 보유제단이 적으면 붉은색으로 글씨 출력
            if (reqCnt > myCnt)
            {
                m_ShrineLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
                    GLEnum.ButtonStringType.GuildShrineCountOver,
                    StringUtil.GetCountString(COUNT_MAX_SHRINE, reqCnt),
                    StringUtil.GetCountString(COUNT_MAX_SHRINE, myCnt));
            }
            else
            {
                m_ShrineLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
                    GLEnum.ButtonStringType.GuildShrineCount,
                    StringUtil.GetCountString(COUNT_MAX_SHRINE, reqCnt),
                    StringUtil.GetCountString(COUNT_MAX_SHRINE, myCnt));
            }
        }

        // 비활성화 상태일 때
        if (!using_act)
        {
            SetReqResourceUIData();
        }
        else
        {
            SetBuffInfoData();
        }

        SetButtonUIData();
        // Starts or removes the timer depending on m_UsingData, so the timer only exists while the
        // shrine is running.
        SetTimer();
    }   

    /// <summary>
    /// 제단버프 정보 출력
    /// </summary>
    private void SetBuffInfoData()
    {
        m_BuffInfoLabel.text = StringUtil.GetShrineBuffInfoString(
            DM.Inst.GuildData,
            m_GuildBuildingData,
            m_MyGuildData.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType));

        // 길드 버프 텍스트가 스크롤 패널보다 크면 
        if (m_BuffInfoLabel.printedSize.y >= m_BuffPanel.finalClipRegion.w)
        {
            m_BuffScrollView.ResetPosition();
        }
        else
        {
            // 패널 이동 값 초기화
            m_BuffPanel.clipOffset = Vector3.zero;
            // 패널 Y위치 초기화
            Vector3 pos = m_BuffPanelObj.transform.localPosition;
            pos.y = 0f;
            m_BuffPanelObj.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// 타이머 초기화
    /// </summary>
    private void SetTimer()
    {
        if (m_UsingData != null)
        {
            // 현재 시간과 서버 시간을 체크해서 프로그레스바, 프로필 UI 값 설정
            UpdateUsingProgress();

            if (m_Timer == null)
            {
                // 타이머 설정
                m_Timer = gameObject.AddComponent<SimpleTimer>();
                // Ticks once a second. Timer setup is skipped when m_Timer already exists, so
                // repeated SetUIData calls never add a second timer.
                m_Timer.m_Interval = 1;
                m_Timer.m_IgnoreTimeScale = false;
                m_Timer.m_CallBack = SetUpdateUIData;
            }
        }
        else
        {
            // 타이머 초기화
            if (m_Timer != null)
            {
                // Destroy removes only the SimpleTimer component; the row itself stays.
                Destroy(m_Timer);
                m_Timer = null;
            }
        }
    }

    /// <summary>
    /// 길드 건물 데이터 세팅
    /// </summary>
    private void SetGuildBuildingInfoData()
    {
        // 길드건물 레벨 정보
        m_LevelData = m_MyGuildData.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType);
        // 가동 중인 길드건물 정보
        m_UsingData = m_MyGuildData.GetGuildBuildingUsingtData(m_GuildBuildingData.BuildingType);
    }    

    /// <summary>
    /// 필요자원 데이터 세팅
    /// </summary>
    private void SetReqResourceUIData()
    {
        // 필요재화 설정
        GuildBuildingData.IReqResource reqData;
        // 건물 갯수
        int beNum = 1;

        // 길드건물 레벨별 데이터
        GuildBuildingData.LevelData maxLvData = m_GuildBuildingData.GetLevelData(1);

        if (maxLvData != null)
        {
            SetBuffInfoData();
        }
        else
        {
            m_BuffInfoLabel.text = StringUtil.GetNoInfoSimbol();

            // 패널 이동 값 초기화
            m_BuffPanel.clipOffset = Vector3.zero;
            // 패널 Y위치 초기화
            Vector3 pos = m_BuffPanelObj.transform.localPosition;
            pos.y = 0f;
            m_BuffPanelObj.transform.localPosition = pos;
        }

        // 건설되어있지 않다면
        if (m_LevelData == null)
        {
            reqData = maxLvData;
        }
        // 건설되어있다면
        else
        {
            // Once built, the cost is the running cost UsingDataInfo multiplied by the building
            // count. Example: ReqFire 50 with 3 buildings shows 150.
            reqData = m_GuildBuildingData.UsingDataInfo;
            beNum = m_LevelData.BuildingCount;
        }            

        // Removes the clones made by earlier calls. The template sits under the same parent, so
        // this relies on DestroyChildren leaving it in place.
        GL.Inst.DestroyChildren(m_ResourceSrcObj.transform.parent);

        int reqCnt = 0;

        // 우선순위대로 나열해야 하므로
        if(reqData != null)
        {
            // Order is fixed as Fire, Light, Wind, Earth, Water, Gold. Only non-zero costs get a
            // slot, so the slots stay packed with no gaps.
            if (reqData.ReqFire > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Fire, reqData.ReqFire * beNum, reqCnt);
                reqCnt++;
            }
            if (reqData.ReqLight > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Light, reqData.ReqLight * beNum, reqCnt);
                reqCnt++;
            }
            if (reqData.ReqWind > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Wind, reqData.ReqWind * beNum, reqCnt);
                reqCnt++;
            }
            if (reqData.ReqEarth > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Earth, reqData.ReqEarth * beNum, reqCnt);
                reqCnt++;
            }
            if (reqData.ReqWater > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Water, reqData.ReqWater * beNum, reqCnt);
                reqCnt++;
            }
            if (reqData.ReqGold > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Gold, reqData.ReqGold * beNum, reqCnt);
            }
        }
    }

    /// <summary>
    /// 필요 자원 단일 데이터 설정
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <param name="posCnt"></param>
    private void SetReqResourceItem(
        GLEnum.GuildResourceType type,
        long value,
        int posCnt)
    {
        // When there is no guild data, the owned amount counts as 0.
        long setCurValue = m_MyGuildData == null ? 0 : m_MyGuildData.GetGuildResCount(type);

        Vector2 posV2 = m_ResourceSrcObj.transform.localPosition;
        // Each slot sits 100 units right of the previous one. Example: the third shown resource
        // has posCnt 2 and is offset by 200.
        posV2.x += (posCnt * 100);

        GameObject obj = UnityEngine.Object.Instantiate(m_ResourceSrcObj) as GameObject;
        obj.transform.parent = m_ResourceSrcObj.transform.parent;
        obj.transform.localScale = Vector2.one;
        obj.transform.localPosition = posV2;
        // The clone stays inactive while the item script and its values are set, then is turned on
        // so the script's setup sees the values.
        obj.SetActive(false);

        GuildBuildingResItemUI resScript = obj.AddComponent<GuildBuildingResItemUI>();

        resScript.m_ReqType = type;
        resScript.m_CurrCount = setCurValue;
        resScript.m_NeedCount = value;
        obj.SetActive(true);
    }

    /// <summary>
    /// 버튼 UI 데이터 설정
    /// </summary>
    private void SetButtonUIData()
    {
        bool resComboCond = false;
        bool shrineCond = false;
        bool reqBuildCond = false;

        GuildBuildingData.LevelData maxLvData = m_GuildBuildingData.GetLevelData(1);

        // maxLvData can be null here, as in SetReqResourceUIData.
        shrineCond = maxLvData != null && m_MyGuildData.CheckRequiredShrineCountCondition(maxLvData);
        reqBuildCond = maxLvData != null && m_MyGuildData.CheckRequiredBuildingCondition(maxLvData.ReqBuildingDict);

        // 필요자원 설정
        GuildBuildingData.IReqResource reqData;

        // 건물 갯수
        int beNum = 1;

        // 건설되어있지 않다면
        if (m_LevelData == null)
        {
            reqData = maxLvData;
        }
        // 건설되어있다면
        else
        {
            reqData = m_GuildBuildingData.UsingDataInfo;
            beNum = m_LevelData.BuildingCount;
        }

        // 필요자원 관련
        resComboCond = reqData != null && m_MyGuildData.CheckRequiredResourceCondition(reqData, beNum);

        bool passCond = resComboCond && shrineCond && reqBuildCond;

        // These values are stored for OnLackBtnClick: m_Condition is true when the required
        // buildings exist, and m_LackShrine is true when there are too few shrines.
        m_Condition = reqBuildCond;
        m_LackShrine = !shrineCond;

        if (m_LevelData == null)
        {
            // 활성화 버튼
            m_ActiveBtnObj.SetActive(passCond);
            // 조건부족 버튼
            m_LackBtnObj.SetActive(!passCond);
            // 정지 버튼
            m_StopBtnObj.SetActive(false);
        }
        else
        {
            // 가동 중이 아닐 때
            if (m_UsingData == null)
            {
                // 활성화 버튼
                m_ActiveBtnObj.SetActive(passCond);
                // 조건부족 버튼
                m_LackBtnObj.SetActive(!passCond);
                // 정지 버튼
                m_StopBtnObj.SetActive(false);
            }
            else
            {
                long remainTime = m_UsingData.RemainingSeconds;

                // 정지상태일 때
                if (remainTime <= 0)
                {
                    // 활성화 버튼
                    m_ActiveBtnObj.SetActive(passCond);
                    // 조건부족 버튼
                    m_LackBtnObj.SetActive(!passCond);
                    // 정지 버튼
                    m_StopBtnObj.SetActive(false);
                }
                else
                {
                    // 활성화 버튼
                    m_ActiveBtnObj.SetActive(false);
                    // 조건부족 버튼
                    m_LackBtnObj.SetActive(false);
                    // 정지 버튼
                    m_StopBtnObj.SetActive(true);
                }                
            }
        }
    }

    /// <summary>
    /// 사용중인 시간 강제 초기화
    /// </summary>
    private void UpdateUsingProgress()
    {
        // 남은 시간
        m_TimeProgress.value = m_UsingData.ProgressValue;

        string banObj = StringUtil.GetBuildTimeString(
            GL.Inst.TimeMgr.GetTimeSpan(m_UsingData.RemainingSeconds));
        
        m_TimeLabel.text = banObj;
    }

    #region Touch CallBack
    /// <summary>
    /// 사용하기 버튼 클릭
    /// </summary>
    private void OnActiveBtnClick()
    {
        // 버튼 사운드 출력
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GuildShrineActivePopup popup = GL.Inst.PopupMgr.ShowPopup<GuildShrineActivePopup>();
        popup.m_GuildBuildingData = m_GuildBuildingData;
        popup.m_MyGuildData = m_MyGuildData;
        // Active is sent when no level data exists, meaning a first start; SetPeriod is sent once level
        // data exists, meaning a change to the period.
        popup.m_ActiveType = 
            m_LevelData == null ? 
            GLEnum.GuildBuildingActiveType.Active : 
            GLEnum.GuildBuildingActiveType.SetPeriod;
    }

    /// <summary>
    /// 조건 확인 버튼 클릭
    /// </summary>
    private void OnLackBtnClick()
    {
        // 버튼 사운드 출력
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // When the required buildings exist, the alert names either the shrine count or, failing
        // that, resources. When they are missing, the profile popup opens instead so its
        // requirements can be seen.
        if(m_Condition == true)
        {
            if(m_LackShrine == true)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingLackTitle,
                    GLEnum.MessageStringType.GuildBuildingLackShrineMessage);
            }
            else
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingLackTitle,
                    GLEnum.MessageStringType.GuildBuildingLackResourceMessage);
            }
            
        }
        else
        {
            GuildShrineProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<GuildShrineProfilePopup>();
            popup.GuildBuildingData = m_GuildBuildingData;
        }
    }

    /// <summary>
    /// 중단하기 버튼 클릭
    /// </summary>
    private void OnStopBtnClick()
    {
        // 버튼 사운드 출력
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        string messageString = string.Format(
            GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineStopConfirmMessage),
            m_GuildBuildingData.Name);

        GL.Inst.ShowConfirmPopup(
            GLEnum.MessageStringType.GuildShrineStopConfirmTitle,
            messageString,
            StopConfirmCallBack);
    }

    private void StopConfirmCallBack(bool ok)
    {
        if (ok == false)
        {
            return;
        }

        GL.Inst.ShowLoadingPopup();
        // While the request is pending, the loading popup blocks further input. It is hidden only
        // after the callback passes the common check.
        GL.Inst.HttpNetMgr.GuildShrineBuildingReset(1, GuildShrineBuildingResetCallBack);
    }
    #endregion

    #region CallBack
    private void GuildShrineBuildingResetCallBack(CommonCBData cbData)
    {
        // 첫번째는 언제나 CBData 체크!(길드 클래스의 SendCBData() 함수와 쌍을 맞출 것)
        // 길드 리커버리까지 진행되므로 오류나 경고가 DC 조건이 되지 않고,
        // 반드시 결과를 받아야만 DC 조건이 된다고 생각
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            GuildShrineBuildingResetCBData resetCBData = cbData as GuildShrineBuildingResetCBData;
            
            // 0 means success, 1 means no permission, 2 means there is no running building, and
            // any other code shows the generic alert.
            switch (resetCBData.ResetResCode)
            {
                // ! 정상처리
                case 0:
                    // On success this row does not refresh itself; it relies on the guild building
                    // update callback, if one is registered.
                    if (DM.Inst.GuildData.MyGuildBuildingUpdateCallBack != null)
                    {
                        DM.Inst.GuildData.MyGuildBuildingUpdateCallBack();
                    }

                    break;
                // ! 권한이 없음
                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle,
                        GLEnum.MessageStringType.GuildBuildingErrorAuth);
                    break;
                // ! 가동시킨 건물이 없음
                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle,
                        GLEnum.MessageStringType.GuildBuildingErrorNoTarget);
                    break;
                // ! 알 수 없는 에러
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    #endregion
}
