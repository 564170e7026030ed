/*
 * Drives one guild building row in a popup: the building profile, current and next-level buff
 * text, required resources and build time, construction progress, and the build, lack and
 * immediate-finish buttons. The owner must assign m_GuildBuildingData, m_MyGuildData and the
 * callbacks before Awake, because Awake and InitScripts read them. Awake finds the children,
 * attaches the profile component, writes fixed labels, lays out the row with SetUIData and starts
 * a one-second SimpleTimer while construction data exists. Each tick either refreshes the progress
 * bar or, when the building status has changed, hands off to m_UpdateItemUIStateCallBack. Button
 * clicks send guild construction requests, and their callbacks reload the construction data and
 * rebuild the row through UpdateUI.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildBuilingMngPopup/GuildBuildingItemUI")]
public class GuildBuildingItemUI : PopupCommonItemUIBase
{
    /// <summary>
    /// Passed to StringUtil.GetCountString with the diamond cost, both in the immediate button
    /// count label and in the immediate-finish confirm message.
    /// </summary>
    private const long COUNT_MAX_DIA            = 999999;
    private const long COUNT_MAX                = 99999;
    
    public System.Action            m_BuildBtnClickCallBack         = null;
    /// <summary>
    /// Invoked only after a successful immediate-finish response, and only after this row has
    /// already refreshed itself through UpdateUI.
    /// </summary>
    public System.Action            m_ImmediateBtnClickCallBack     = null;
    /// <summary>
    /// Invoked when a timer tick finds the construction status differs from the one the row was
    /// laid out for, and after a successful construction start, so the owner can react to the state
    /// change.
    /// </summary>
    public System.Action            m_UpdateItemUIStateCallBack     = null;
    
    /// <summary>
    /// Read in Awake, InitScripts and every refresh, so it must be set before Awake; whenever
    /// m_MyGuildData is non-null this must be non-null too, because its BuildingType is
    /// dereferenced.
    /// </summary>
    public GuildBuildingData        m_GuildBuildingData             = null;
    /// <summary>
    /// When null, construction data stays null, the timer is never created and SetUIData returns
    /// without filling the row.
    /// </summary>
    public GuildData.MyGuildData    m_MyGuildData                   = null;

    // 건물 프로필 자식
    private GameObject              m_BuildingProfileParentObj      = null;
    /// <summary>
    /// Created by GL.Inst.LoadCommonGuildBuildingProfileUI under the ProfileUI child; InitScripts
    /// attaches the profile component to it.
    /// </summary>
    private GameObject              m_BuildingProfileUIObj          = null;

    // 건물 이름 자식
    private GameObject              m_TitleUIObj                    = null;
    private GameObject              m_TitleLabelObj                 = null;

    // 건물 효과 자식
    private GameObject              m_BuffInfoUIObj                 = null;
    private GameObject              m_BuffNowLabelObj               = null;
    private GameObject              m_BuffAfterLabelObj             = null;

    // 건설 자원 자식
    private GameObject              m_ResourceUIObj                 = null;
    /// <summary>
    /// Hidden template for the required-resource slots; SetReqResourceItem clones it once per
    /// required resource type and positions each clone relative to it.
    /// </summary>
    private GameObject              m_ResourceSrcObj                = null;
    private GameObject              m_ResourceTimeObj               = null;
    private GameObject              m_ResourceTimeLabelObj          = null;

    // 건축 시간 자식
    private GameObject              m_TimeUIObj                     = null;
    private GameObject              m_TimeProgressObj               = null;
    private GameObject              m_TimeLabelObj                  = null;

    // 건축 정보 자식
    private GameObject              m_DescUIObj                     = null;
    private GameObject              m_DescLabelObj                  = null;

    // 건축 불가 정보 자식
    private GameObject              m_LackUIObj                     = null;
    private GameObject              m_LackStateLabelObj             = null;

    // 건축 완료 정보 자식
    private GameObject              m_CompleteUIObj                 = null;
    private GameObject              m_CompleteTitleLabelObj         = null;
    private GameObject              m_CompleteInfoLabelObj          = null;
    
    // 건물 조작 버튼 자식
    private GameObject              m_ButtonUIObj                   = null;
    
    // 건설 가능 건물 자식
    private GameObject              m_BuildingBtnObj                = null;
    private GameObject              m_BuildingLabelObj              = null;

    // 건설 불가 건물 자식
    private GameObject              m_LackBtnObj                    = null;
    private GameObject              m_LackLabelObj                  = null;

    // 즉시 완료 건물 자식
    private GameObject              m_ImmediateBtnObj               = null;
    private GameObject              m_ImmediateLabelObj             = null;
    private GameObject              m_ImmediateCountLabelObj        = null;

    // 건축 완료 자식
    private GameObject              m_BuildEndUIObj                 = null;
    private GameObject              m_BuildEndLabelObj              = null;

    // 건물 이름
    private UILabel                 m_TitleLabel                    = null;
    // 건물 효과
    private UILabel                 m_BuffNowLabel                  = null;
    private UILabel                 m_BuffAfterLabel                = null;
    // 건축 정보
    private UILabel                 m_DescLabel                     = null;
    // 건설 자원
    private UILabel                 m_ResourceTimeLabel             = null;
    // 건축 시간
    private UILabel                 m_TimeLabel                     = null;
    // 건축 불가
    private UILabel                 m_LackStateLabel                = null;
    // 건설 가능
    private UILabel                 m_BuildingLabel                 = null;
    // 건설 불가
    private UILabel                 m_LackLabel                     = null;
    // 즉시 건축
    private UILabel                 m_ImmediateLabel                = null;
    private UILabel                 m_ImmediateCountLabel           = null;
    // 건물 효과 완료
    private UILabel                 m_CompleteTitleLabel            = null;
    private UILabel                 m_CompleteInfoLabel             = null;
    // 건축 완료
    private UILabel                 m_BuildEndLabel                 = null;
    // 건축 진행
    private UISlider                m_TimeProgress                  = null;

    // 기사단 건물 프로필
    private PopupCommonGuildBuildingProfileUI       m_GuildBuildingProfileUI    = null;

    // 건물 건설 정보
    private GuildData.BuildingConstructData m_ConstructData             = null;
    // 건물 건설 상태
    private GLEnum.GuildBuildingStatus          m_CurrBuildingStatus    = GLEnum.GuildBuildingStatus.None;
    // 건물 건설 타이머
    private SimpleTimer             m_Timer                         = null;
    // 건물 건설 조건
    private bool                    m_Condition                     = false;
    // 건물 레벨 데이터
    private GuildBuildingData.LevelData m_GuildBuildingLevelData    = null;


    /// <summary>
    /// Full refresh used after server responses: reloads construction data, creates or destroys the
    /// timer to match it, then lays out the row again.
    /// </summary>
    public void UpdateUI()
    {
        m_ConstructData = (m_MyGuildData == null ? null : m_MyGuildData.GetBuildingConstructData(m_GuildBuildingData.BuildingType));

        SetTimer();
        SetUIData();
    }

    /// <summary>
    /// Resets per-row state before base.Awake; InitScripts, InitUIData and SetUIData afterwards
    /// rely on the child references that FindGameObject assigns, so all of them must be found by
    /// then.
    /// </summary>
    protected override void Awake()
    {
        m_ConstructData         = (m_MyGuildData == null ? null : m_MyGuildData.GetBuildingConstructData(m_GuildBuildingData.BuildingType));
        m_CurrBuildingStatus    = GLEnum.GuildBuildingStatus.None;
        m_GuildBuildingLevelData = null;
        m_Condition             = false;

        base.Awake();

        InitScripts();
        InitUIData();
        SetUIData();
        SetTimer();
    }
    
    /// <summary>
    /// Resolves every child by fixed path under the three anchor objects; Transform.Find returns
    /// null for a missing path, so renaming any prefab child makes the following .gameObject access
    /// throw.
    /// </summary>
    protected override void FindGameObject()
    {
        base.FindGameObject();

        m_BuildingProfileParentObj  = m_AnchorLOffsetObj.transform.Find ("ProfileUI").gameObject;
        m_BuildingProfileUIObj      = GL.Inst.LoadCommonGuildBuildingProfileUI(m_BuildingProfileParentObj);

        m_TitleUIObj            = m_AnchorMOffsetObj.transform.Find ("TitleUI").gameObject;
        m_TitleLabelObj         = m_TitleUIObj.transform.Find ("LabelOffset/TitleLabel").gameObject;

        m_BuffInfoUIObj         = m_AnchorMOffsetObj.transform.Find ("BuffInfoUI").gameObject;
        m_BuffNowLabelObj       = m_BuffInfoUIObj.transform.Find ("Now/LabelOffset/InfoLabel").gameObject;
        m_BuffAfterLabelObj       = m_BuffInfoUIObj.transform.Find ("After/LabelOffset/InfoLabel").gameObject;

        m_ResourceUIObj         = m_AnchorMOffsetObj.transform.Find ("ResourceUI").gameObject;
        m_ResourceSrcObj        = m_ResourceUIObj.transform.Find ("Resource/Res").gameObject;
        m_ResourceTimeObj       = m_ResourceUIObj.transform.Find ("Time").gameObject;
        m_ResourceTimeLabelObj  = m_ResourceTimeObj.transform.Find ("LabelOffset/CountLabel").gameObject;
        
        m_TimeUIObj             = m_AnchorMOffsetObj.transform.Find ("TimeUI").gameObject;
        m_TimeProgressObj       = m_TimeUIObj.transform.Find ("ProgressBar").gameObject;
        m_TimeLabelObj          = m_TimeUIObj.transform.Find ("ProgressBar/LabelOffset/TimeLabel").gameObject;

        m_DescUIObj             = m_AnchorMOffsetObj.transform.Find ("DescUI").gameObject;
        m_DescLabelObj          = m_DescUIObj.transform.Find ("LabelOffset/InfoLabel").gameObject;

        m_LackUIObj             = m_AnchorMOffsetObj.transform.Find ("LackUI").gameObject;
        m_LackStateLabelObj     = m_LackUIObj.transform.Find("LabelOffset/DescLabel").gameObject;

        m_CompleteUIObj         = m_AnchorMOffsetObj.transform.Find ("CompleteUI").gameObject;
        m_CompleteTitleLabelObj = m_CompleteUIObj.transform.Find("BuffDesc/Title/LabelOffset/TitleLabel").gameObject;
        m_CompleteInfoLabelObj  = m_CompleteUIObj.transform.Find("BuffDesc/Detail/LabelOffset/InfoLabel").gameObject;

        m_ButtonUIObj           = m_AnchorROffsetObj.transform.Find ("ButtonUI").gameObject;
        m_BuildingBtnObj        = m_ButtonUIObj.transform.Find ("Building").gameObject;
        m_BuildingLabelObj      = m_BuildingBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_LackBtnObj            = m_ButtonUIObj.transform.Find ("Lack").gameObject;
        m_LackLabelObj          = m_LackBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ImmediateBtnObj       = m_ButtonUIObj.transform.Find ("Immediate").gameObject;
        m_ImmediateLabelObj     = m_ImmediateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ImmediateCountLabelObj = m_ImmediateBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;

        m_BuildEndUIObj         = m_AnchorROffsetObj.transform.Find ("BuildEndUI").gameObject;
        m_BuildEndLabelObj      = m_BuildEndUIObj.transform.Find ("LabelUI/LabelOffset/BuildEndLabel").gameObject;

        // Component lookups are cached once here so the per-second refresh does no lookups.
        m_TitleLabel            = m_TitleLabelObj.GetComponent<UILabel>();
        m_DescLabel             = m_DescLabelObj.GetComponent<UILabel>();
        m_TimeLabel             = m_TimeLabelObj.GetComponent<UILabel>();
        m_LackStateLabel        = m_LackStateLabelObj.GetComponent<UILabel>();
        m_BuffNowLabel          = m_BuffNowLabelObj.GetComponent<UILabel>();
        m_BuffAfterLabel        = m_BuffAfterLabelObj.GetComponent<UILabel>();
        m_ResourceTimeLabel     = m_ResourceTimeLabelObj.GetComponent<UILabel>();
        m_BuildingLabel         = m_BuildingLabelObj.GetComponent<UILabel>();
        m_LackLabel             = m_LackLabelObj.GetComponent<UILabel>();
        m_ImmediateLabel        = m_ImmediateLabelObj.GetComponent<UILabel>();
        m_ImmediateCountLabel   = m_ImmediateCountLabelObj.GetComponent<UILabel>();
        m_CompleteTitleLabel    = m_CompleteTitleLabelObj.GetComponent<UILabel>();
        m_CompleteInfoLabel     = m_CompleteInfoLabelObj.GetComponent<UILabel>();
        m_BuildEndLabel         = m_BuildEndLabelObj.GetComponent<UILabel>();
        m_TimeProgress          = m_TimeProgressObj.GetComponent<UISlider>();

        // These parts start hidden; SetUIData and SetCanBuildingData decide later which of them to
        // show for the current state.
        m_CompleteUIObj.SetActive(false);
        m_BuildEndUIObj.SetActive (false);
        m_ResourceSrcObj.SetActive (false);
        m_LackUIObj.SetActive (false);
    }

    protected override void DoStretch()
    {
        base.DoStretch();
    }

    // 건물 건설 타이머 설정
    private void SetTimer()
    {
        // With construction data present, the progress is refreshed at once and a one-second timer
        // calling SetUpdateUIData is ensured; without it, any existing timer component is
        // destroyed so no stale ticks remain.
        if (m_ConstructData != null)
        {
            UpdateConstructionProgress();

            // The null check keeps repeated UpdateUI calls from stacking several timers on the
            // same GameObject.
            if (m_Timer == null)
            {
                m_Timer = this.gameObject.AddComponent<SimpleTimer>();
                m_Timer.m_Interval = 1.0f;
                m_Timer.m_IgnoreTimeScale = false;
                m_Timer.m_CallBack = SetUpdateUIData;
            }
        }
        else
        {
            if (m_Timer != null)
            {
                GameObject.Destroy(m_Timer);
                m_Timer = null;
            }
        }
    }

    // UI 갱신
    private void SetUpdateUIData()
    {
        // Timer tick; without construction data it does nothing.
        if (m_ConstructData != null)
        {
            // On a status change, for example Building becoming Completed, the row does not re-lay
            // itself out here but lets the owner decide through the callback.
            if (m_CurrBuildingStatus != m_ConstructData.BuildingStatus)
            {
                if (m_UpdateItemUIStateCallBack != null)
                    m_UpdateItemUIStateCallBack();
            }
            else
            {
                // Only a building under construction has a moving progress bar and countdown to
                // refresh; other unchanged states need no per-second work.
                if (m_CurrBuildingStatus == GLEnum.GuildBuildingStatus.Building)
                {
                    UpdateConstructionProgress();
                }
            }
        }
    }

    // 스크립트 초기화
    private void InitScripts()
    {
        // Unity defers Awake of a component added to an inactive GameObject until activation, so
        // deactivating first lets the guild data and callback be assigned before the profile
        // component's Awake runs.
        m_BuildingProfileUIObj.SetActive(false);
        
        m_GuildBuildingProfileUI = m_BuildingProfileUIObj.AddComponent<PopupCommonGuildBuildingProfileUI>();
        m_GuildBuildingProfileUI.m_MyGuildData = m_MyGuildData;
        m_GuildBuildingProfileUI.m_GuildBuildingData = m_GuildBuildingData;
        // Clicking the profile opens the profile's own popup.
        m_GuildBuildingProfileUI.m_ProfileClickCallBack = m_GuildBuildingProfileUI.ShowProfilePopup;

        m_BuildingProfileUIObj.SetActive(true);

        // Button clicks are routed by method name string, so renaming OnBuildingBtnClick,
        // OnLackBtnClick or OnImmediateBtnClick would silently break these buttons.
        GL.Inst.InstallButtonMsg (m_BuildingBtnObj, this.gameObject, "OnBuildingBtnClick");
        GL.Inst.InstallButtonMsg (m_LackBtnObj, this.gameObject, "OnLackBtnClick");
        GL.Inst.InstallButtonMsg (m_ImmediateBtnObj, this.gameObject, "OnImmediateBtnClick");
    }

    // UI Data 초기화
    private void InitUIData()
    {
        // These labels never change with building state, so they are set once here rather than on
        // every refresh.
        m_BuildingLabel.text    = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.CanBuild);
        m_LackLabel.text        = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.LackCondition);
        m_ImmediateLabel.text   = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.ImmediateBuild);
        m_TitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.GuildBuildingConstInfo);
        m_LackStateLabel.text   = GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.LackBuildingCondition);
        m_BuildEndLabel.text    = GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.MaxLevelBuilding);
        m_CompleteTitleLabel.text   = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.BuildingBuff);
    }

    // UI Data 설정
    private void SetUIData()
    {
        // Without guild data nothing is laid out; this guard also protects SetCanBuildingData,
        // which dereferences m_MyGuildData without checking.
        if (m_MyGuildData == null)
            return;

        GuildData.BuildingLevelData levelData = m_MyGuildData.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType);
        // A building with no level entry is treated as level 0.
        int buildingLevel = (levelData == null ? 0 : levelData.BuildingLevel);

        m_GuildBuildingLevelData = m_GuildBuildingData.GetLevelData(buildingLevel);
        // The profile UI shares the current level data and is refreshed before the layout branch
        // below.
        m_GuildBuildingProfileUI.m_GuildBuildingLevelData = m_GuildBuildingLevelData;
        m_GuildBuildingProfileUI.UpdateUIData();
        
        // Only an active Building status gets the progress layout; no construction data or any
        // other status falls to the default layout and is recorded as Completed.
        if (m_ConstructData != null && m_ConstructData.BuildingStatus == GLEnum.GuildBuildingStatus.Building)
        {
            m_CurrBuildingStatus = GLEnum.GuildBuildingStatus.Building;

            m_TitleUIObj.SetActive(true);
            m_TimeUIObj.SetActive(true);
            m_DescUIObj.SetActive(true);
            
            m_ResourceUIObj.SetActive(false);
            m_BuffInfoUIObj.SetActive(false);
            m_CompleteUIObj.SetActive(false);
            m_BuildEndUIObj.SetActive (false);

            // Redundant with SetTimer's call but keeps the bar correct when SetUIData runs before
            // SetTimer, as it does in Awake.
            UpdateConstructionProgress();
        }
        else
        {
            m_CurrBuildingStatus = GLEnum.GuildBuildingStatus.Completed;

            m_TitleUIObj.SetActive(false);
            m_TimeUIObj.SetActive(false);
            m_DescUIObj.SetActive(false);

            m_ResourceUIObj.SetActive(true);
            m_BuffInfoUIObj.SetActive(true);
            m_CompleteUIObj.SetActive(false);
            m_BuildEndUIObj.SetActive (false);
        }

        // Runs last because, for a building already at max level, it overrides the visibility set
        // above.
        SetCanBuildingData();
    }

    // 건물 조건 UI 설정
    private void SetCanBuildingData()
    {
        // Recomputes the current level the same way as SetUIData; level n data feeds the current
        // buff, level n+1 data the requirements.
        GuildData.BuildingLevelData levelData = m_MyGuildData.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType);
        int buildingLevel = (levelData == null ? 0 : levelData.BuildingLevel);

        GuildBuildingData.LevelData currLevelData = m_GuildBuildingData.GetLevelData(buildingLevel);

        // Both the current-buff label and the description show the current level's buff, or the
        // no-info symbol when level data is missing.
        m_BuffNowLabel.text = (currLevelData != null ? currLevelData.BuffInfo : StringUtil.GetNoInfoSimbol());
        m_DescLabel.text    = (currLevelData != null ? currLevelData.BuffInfo : StringUtil.GetNoInfoSimbol());
        
        // A null result means no next level exists, meaning the building is at max level.
        GuildBuildingData.LevelData reqLevelData = m_GuildBuildingData.GetLevelData(buildingLevel + 1);
        
        // Max-level layout applies only when not mid-construction: for example at level 5 with no
        // level 6 data and no active construction, only the completed buff and the build-end
        // notice stay visible and the method returns before building resource slots.
        if (m_ConstructData == null || m_ConstructData.BuildingStatus == GLEnum.GuildBuildingStatus.Completed)
        {
            if (reqLevelData == null)
            {
                m_CompleteInfoLabel.text = currLevelData.BuffInfo;

                m_TitleUIObj.SetActive(false);
                m_TimeUIObj.SetActive(false);
                m_DescUIObj.SetActive(false);

                m_ResourceUIObj.SetActive(false);
                m_BuffInfoUIObj.SetActive(false);

                m_ButtonUIObj.SetActive(false);

                m_CompleteUIObj.SetActive(true);
                m_BuildEndUIObj.SetActive (true);
                
                return;
            }
        }

        // Clears the previous resource slots before rebuilding so repeated refreshes do not pile
        // up clones.
        GL.Inst.DestroyChildren(m_ResourceSrcObj.transform.parent);

        // Slot index for the next resource; only positive requirements take a slot, so slots stay
        // contiguous, e.g. Gold 0, Fire 100, Water 50 puts Fire at slot 0 and Water at slot 1.
        int resCount = 0;

        if (reqLevelData != null)
        {
            if (reqLevelData.ReqGold > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Gold, reqLevelData.ReqGold, resCount);
                ++resCount;
            }

            if (reqLevelData.ReqFire > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Fire, reqLevelData.ReqFire, resCount);
                ++resCount;
            }

            if (reqLevelData.ReqLight > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Light, reqLevelData.ReqLight, resCount);
                ++resCount;
            }

            if (reqLevelData.ReqWind > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Wind, reqLevelData.ReqWind, resCount);
                ++resCount;
            }

            if (reqLevelData.ReqEarth > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Earth, reqLevelData.ReqEarth, resCount);
                ++resCount;
            }

            if (reqLevelData.ReqWater > 0)
            {
                SetReqResourceItem(GLEnum.GuildResourceType.Water, reqLevelData.ReqWater, resCount);
                ++resCount;
            }

            // Shown time is the required time scaled by the guild's time-reduction value and
            // rounded up to whole seconds, e.g. 101 seconds at 0.95 gives 95.95, shown as 96.
            m_ResourceTimeLabel.text = StringUtil.GetBuildTimeString (GL.Inst.TimeMgr.GetTimeSpan ((long)System.Math.Ceiling(reqLevelData.ReqTime * DM.Inst.GuildData.GetReducingGuildBuildingTimeEffectValue)));
            m_BuffAfterLabel.text = reqLevelData.BuffInfo;
        }
        else
        {
            // With no next level there is no cost to show, so zero time and the no-info symbol are
            // used.
            m_ResourceTimeLabel.text = StringUtil.GetBuildTimeString (GL.Inst.TimeMgr.GetTimeSpan (0));
            m_BuffAfterLabel.text = StringUtil.GetNoInfoSimbol();
        }

        // While construction runs the only action offered is immediate finish.
        if (m_ConstructData != null && m_ConstructData.BuildingStatus == GLEnum.GuildBuildingStatus.Building)
        {
            m_BuildingBtnObj.SetActive(false);
            m_LackBtnObj.SetActive(false);
            m_ImmediateBtnObj.SetActive(true);
        }
        else
        {
            // Reached without a next level only when construction data holds a status other than
            // Building or Completed; every action button and the lack notice are hidden then.
            if (reqLevelData == null)
            {
                m_BuildingBtnObj.SetActive(false);
                m_LackBtnObj.SetActive(false);
                m_ImmediateBtnObj.SetActive(false);
                m_LackUIObj.SetActive(false);
            }
            else
            {
                bool resource   = false;
                bool time       = false;
                bool condition  = false;

                // The resource flag decides build versus lack button and the condition flag
                // decides the lack notice; the time flag is not used here.
                m_MyGuildData.CheckCanBuildNextLevel(m_GuildBuildingData, out resource, out time, out condition);

                m_Condition = condition;

		        // Exactly one of the build and lack buttons is visible, depending on whether
		        // resources suffice.
		        m_BuildingBtnObj.SetActive(resource);
		        m_LackBtnObj.SetActive(!resource);
		        m_ImmediateBtnObj.SetActive(false);
                m_LackUIObj.SetActive(!condition);
            }
        }
    }

    // 필요 자원 UI 설정
    private void SetReqResourceItem(GLEnum.GuildResourceType type, long value, int posCnt)
    {
        // Owned amount is read per resource type for comparison with the requirement; 0 when there
        // is no guild data.
        long myResCount = (m_MyGuildData == null ? 0 : m_MyGuildData.GetGuildResCount(type));

        Vector2 pos = m_ResourceSrcObj.transform.localPosition;
        // Each slot sits 120 units to the right of the previous one, starting at the template's
        // position.
        pos.x += (posCnt * 120f);

        // The clone stays inactive while its component is added and filled, so the component's
        // Awake sees the type and counts once it is activated.
        GameObject CommonItemUIObj = GameObject.Instantiate(m_ResourceSrcObj);
        CommonItemUIObj.transform.parent = m_ResourceSrcObj.transform.parent;
        CommonItemUIObj.transform.localScale = Vector2.one;
        CommonItemUIObj.transform.localPosition = pos;
        CommonItemUIObj.SetActive(false);

        GuildBuildingResItemUI itemUI = CommonItemUIObj.AddComponent<GuildBuildingResItemUI>();
        itemUI.m_ReqType    = type;
        itemUI.m_CurrCount  = myResCount;
        itemUI.m_NeedCount  = value;
        
        CommonItemUIObj.SetActive(true);
    }

    // 건설 진행 UI 갱신
    private void UpdateConstructionProgress()
    {
        // Callers reach this only with non-null construction data; it sets the bar, the
        // remaining-time text and the diamond cost derived from the remaining seconds.
        m_TimeProgress.value    = m_ConstructData.ProgressValue;
        m_TimeLabel.text        = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan (m_ConstructData.RemainingSeconds));
        m_ImmediateCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, DM.Inst.GuildCodeData.GetRequiredDiaCount(m_ConstructData.RemainingSeconds));
    }

    // 건물 건축 버튼 클릭
    private void OnBuildingBtnClick()
    {
        // Checks the guild's free construction lines locally and shows an alert instead of sending
        // a request when none is free.
        GL.Inst.SoundMgr.PlayGlobalSound (GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (DM.Inst.GuildData.CheckGuildConstructionLineCount() == false)
        {
            GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildExceedConstructionLineTitle, GLEnum.MessageStringType.GuildExceedConstructionLineMessage);
        }
        else
        {
		    // The loading popup is hidden again in GuildStartConstructionCallBack when the
		    // response passes the common check.
		    GL.Inst.ShowLoadingPopup();
		    GL.Inst.HttpNetMgr.GuildStartConstruction (m_GuildBuildingData.BuildingType, 1, GuildStartConstructionCallBack);
        }
    }

    // 건물 건축 불가 버튼 클릭
    private void OnLackBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound (GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // When the conditions are met the shortfall can only be resources, so an alert is shown;
        // otherwise the profile popup opens with the current level data.
        if (m_Condition == true)
        {
            GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingLackTitle, GLEnum.MessageStringType.GuildBuildingLackResourceMessage);
        }
        else
        {
            // 완성된 건물 효과 보기
            GuildBuildingProfilePopup profilePopup = GL.Inst.PopupMgr.ShowPopup<GuildBuildingProfilePopup>();
            profilePopup.GuildBuildingData = m_GuildBuildingData;
            profilePopup.GuildBuildingLevelData = m_GuildBuildingLevelData;
        }
    }

    // 건물 즉시 완료 버튼 클릭
    private void OnImmediateBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound (GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // The cost is recomputed from the remaining seconds at click time, so it can differ
        // slightly from the count label last refreshed by the timer; this button is shown only
        // while construction runs.
        string msg = string.Format(GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.ImmediateTastConfirmMessage), StringUtil.GetCountString(COUNT_MAX_DIA, DM.Inst.GuildCodeData.GetRequiredDiaCount(m_ConstructData.RemainingSeconds)));
	    GL.Inst.ShowConfirmPopup (GLEnum.MessageStringType.ImmediateTaskConfirmTitle, msg, ImmediateConfirmCallBack);
    }

    // 즉시 완료 컨펌 팝업 콜백
    private void ImmediateConfirmCallBack(bool ok)
    {
        // Cancelling the confirm sends nothing.
        if (ok == false)
            return;

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildImmediateConst (m_GuildBuildingData.BuildingType, GuildImmediateConstCallBack);
    }

    // 건물 건축 시작 콜백
    private void GuildStartConstructionCallBack(CommonCBData cbData)
    {
        // The response is handled only when the common response check succeeds.
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            var myData          = cbData as GuildStartConstructionCBData;

            // The server result code is cast to the guild error enum; any code not listed falls to
            // the generic no-result-code alert.
            switch ((GLEnum.GuildErrorType)myData.ConstResCode)
            {
                case GLEnum.GuildErrorType.None:
                {
                    // Reloads this building's construction data, then notifies the owner before
                    // this row refreshes itself through UpdateUI.
                    m_ConstructData = (m_MyGuildData == null ? null : m_MyGuildData.GetBuildingConstructData(m_GuildBuildingData.BuildingType));
                
                    if (m_UpdateItemUIStateCallBack != null)
                        m_UpdateItemUIStateCallBack();

                    UpdateUI();
                    break;
                }
                case GLEnum.GuildErrorType.NoGuild:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoGuild);
                    break;

                case GLEnum.GuildErrorType.NoAuth:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorAuth);
                    break;

                case GLEnum.GuildErrorType.LackResource:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorLackResource);
                    break;

                case GLEnum.GuildErrorType.LackConstCondition:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorLackCondition);
                    break;

                case GLEnum.GuildErrorType.ExceedActiveCount:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExceedConsturction);
                    break;

                case GLEnum.GuildErrorType.ExceedActiveMaxCount:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExceedActive);
                    break;

                case GLEnum.GuildErrorType.ShrineCountExceed:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExceedShrine);
                    break;

                case GLEnum.GuildErrorType.AlreadyStartConstrunction:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorAlearyConstuct);
                    break;

                case GLEnum.GuildErrorType.LackMaxLevel:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorMaxLevel);
                    break;

                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }

        }
    }

    // 기사단 건물 즉시 완료 콜백
    private void GuildImmediateConstCallBack(CommonCBData cbData)
    {
        if(GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            var myData          = cbData as GuildImmediateConstCBData;

            switch ((GLEnum.GuildErrorType)myData.ConstResCode)
            {
                case GLEnum.GuildErrorType.None:
                {
                    // Reloads construction data and refreshes this row first, then notifies the
                    // owner through the immediate-finish callback.
                    m_ConstructData = (m_MyGuildData == null ? null : m_MyGuildData.GetBuildingConstructData(m_GuildBuildingData.BuildingType));
                    UpdateUI();
                
                    if (m_ImmediateBtnClickCallBack != null)
                        m_ImmediateBtnClickCallBack();
                    break;
                }
                case GLEnum.GuildErrorType.NoGuild:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoGuild);
                    break;

                case GLEnum.GuildErrorType.NoAuth:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorAuth);
                    break;

                // Immediate finish spends guild diamonds, so a shortage is reported here rather
                // than a resource shortage.
                case GLEnum.GuildErrorType.LackGuildPoint:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorLackGuildDiamond);
                    break;

                case GLEnum.GuildErrorType.NoTarget:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoTarget);
                    break;

                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
}
