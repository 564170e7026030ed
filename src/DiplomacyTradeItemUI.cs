/*
 * Renders one neighbouring territory's row in the diplomacy popup and drives the trade exchange
 * with it. It shows the lord, territory, preference and reputation, picks which single trade
 * action button to show, and sends the server requests behind those buttons. Awake caches manage
 * data, wires up the hero profile and button handlers, fills the static texts, lays out text
 * labels after their titles and builds the greeting bubble, all from m_LandData and
 * m_TerritoryData, which must be set beforehand. SetUpdateUIData is the central state switch: it
 * re-reads this land's incoming and outgoing trade and shows exactly one button, while a
 * SimpleTimer added in Start refreshes countdowns or re-runs that switch. Each button goes through
 * an optional confirm popup, then a loading popup and an HttpNetMgr request whose callback updates
 * the preference point, plays a reward effect, or shows an alert whose dismissal asks the owner to
 * refresh the neighbour list.
 */
using UnityEngine;
using System;

/**
 * 영지 관계 설정 팝업의 서브 아이템 - 영지 관계 통상 처리
 */
[AddComponentMenu("Project/Popup/DiplomacyPopup/DiplomacyTradeItemUI")]
public class DiplomacyTradeItemUI : PopupCommonItemUIBase {
    #region Const - Define
    /// <summary>최대 표시 가능 다이아몬드 수</summary>
    private const long COUNT_MAX_DIA = 999999;
    /// <summary>보상 연출 시간</summary>
    private const float REWARD_EFFECT_DURATION = 0.8f;
    /// <summary>교역 요청 아이템 수</summary>
    private const int TRADING_GOODS_COUNT = 1;
    /// <summary> Greeting 말풍선 최소 넓이</summary>
    private const float MIN_NOTICE_WIDTH = 200;
    /// <summary> Greeting 팝업 가/세로 길이 조절 여백</summary>
    private const float GAP_WIDTH_POPUP = 20;
    /// <summary>
    /// Vertical padding added to the greeting label's printed height when sizing the bubble, before
    /// the 150 cap applied in SetGreetingMessageUI.
    /// </summary>
    private const float GAP_HEIGHT_POPUP = 33;
    #endregion // Const - Define

    #region Public - variables
    /// <summary>영지 정보</summary>
    public  TerritoryData       m_TerritoryData;
    /// <summary>부가 정보</summary>
    public  KingdomData.NeighborLandData m_LandData;
    #endregion // Public - variables

    #region Private - variables(UI Objects)
    /// <summary>리스트 갱신 콜백</summary>
    private System.Action       m_RequestNeighborListCallBack;

    /// <summary>대표 영웅 프로필 부모 오브젝트</summary>
    private GameObject          m_HeroProfileParentObj;
    /// <summary>대표 영웅 프로필</summary>
    private GameObject          m_HeroProfileUIObj;
    /// <summary>조작 설명 UI</summary>
    private GameObject          m_DescriptionUIObj;
    /// <summary>디폴트 설명 UI</summary>
    private GameObject          m_DefaultObj;
    /// <summary>전송 대기 설명 UI</summary>
    private GameObject          m_SendingWaitObj;
    /// <summary>다음 회차 대기 설명 UI</summary>
    private GameObject          m_NextTradeWaitObj;
    /// <summary>인사말 UI</summary>
    private GameObject          m_NoticeUIObj;
    /// <summary>영지 대표 아이콘 스프라이트</summary>
    private GameObject          m_TerritoryPrimaryIconSpriteObj;
    /// <summary>영지 멀티 아이콘 스프라이트</summary>
    private GameObject          m_TerritoryMultiIconSpriteObj;
    /// <summary>쪽지 버튼</summary>
    private GameObject          m_MailMarkBtnObj;
    /// <summary>영주 이름 타이틀 라벨</summary>
    private GameObject          m_LordTitleLabelObj;
    /// <summary>영주 이름 텍스트 라벨</summary>
    private GameObject          m_LordTextLabelObj;
    /// <summary>영지 이름 타이틀 라벨</summary>
    private GameObject          m_TerritoryTitleLabelObj;
    /// <summary>영지 이름 텍스트 라벨</summary>
    private GameObject          m_TerritoryTextLabelObj;
    /// <summary>선호도 타이틀 라벨</summary>
    private GameObject          m_PreferTitleLabelObj;
    /// <summary>선호도 텍스트 라벨</summary>
    private GameObject          m_PreferTextLabelObj;
    /// <summary>평판 타이틀 라벨</summary>
    private GameObject          m_ReputeTitleLabelObj;
    /// <summary>평판 텍스트 라벨</summary>
    private GameObject          m_ReputeTextLabelObj;
    /// <summary>다음 회차 대기 설명 텍스트</summary>
    private GameObject          m_NextTradeDescLabelObj;
    /// <summary>다음 회차 대기 진행 바</summary>
    private GameObject          m_NextTradeProgressBarObj;
    /// <summary>다음 회차 대기 진행 시간 텍스트</summary>
    private GameObject          m_NextTradeProgressTimeLabelObj;
    /// <summary>전송 대기 경과 시간 타이틀 라벨</summary>
    private GameObject          m_SendingElapsedTimeTitleLabelObj;
    /// <summary>전송 대기 경과 시간 텍스트 라벨</summary>
    private GameObject          m_SendingElapsedTimeTextLabelObj;
    /// <summary>전송 대기 설명 텍스트</summary>
    private GameObject          m_SendingDescriptionLabelObj;
    /// <summary>VIP 아이콘 이미지</summary>
    private GameObject          m_VIPIconSpriteObj;
    /// <summary>자동 교역 아이콘 이미지</summary>
    private GameObject          m_AutoTradeIconSpriteObj;
    /// <summary>금화 증가 아이콘 이미지</summary>
    private GameObject          m_GoldUpIconSprite;
    /// <summary>교역 요청 버튼</summary>
    private GameObject          m_SendBtnObj;
    /// <summary>교역 요청 버튼 라벨</summary>
    private GameObject          m_SendBtnLabelObj;
    /// <summary>교역 요청 버튼 카운트 라벨</summary>
    private GameObject          m_SendBtnCountLabelObj;
    /// <summary>교역 수령 버튼</summary>
    private GameObject          m_ReceiveBtnObj;
    /// <summary>교역 수령 버튼 라벨</summary>
    private GameObject          m_ReceiveBtnLabelObj;
    /// <summary>교역 진행중 버튼</summary>
    private GameObject          m_SendingBtnObj;
    /// <summary>교역 진행중 버튼 라벨</summary>
    private GameObject          m_SendingBtnLabelObj;
    /// <summary>교역 진행중 버튼 시간 라벨</summary>
    private GameObject          m_SendingBtnTimeLabelObj;
    /// <summary>교역 즉시 완료 버튼</summary>
    private GameObject          m_ImmediateBtnObj;
    /// <summary>교역 즉시 완료 버튼 라벨</summary>
    private GameObject          m_ImmediateBtnLabelObj;
    /// <summary>교역 즉시 완료 버튼 카운트 라벨</summary>
    private GameObject          m_ImmediateBtnCountLabelObj;
    /// <summary>교역 즉시 중지 버튼</summary>
    private GameObject          m_CancelBtnObj;
    /// <summary>교역 즉시 중지 버튼 라벨</summary>
    private GameObject          m_CancelBtnLabelObj;
    /// <summary>교역 긴급 종료 버튼</summary>
    private GameObject          m_QuickSaleBtnObj;
    /// <summary>교역 긴급 종료 버튼 라벨</summary>
    private GameObject          m_QuickSaleBtnLabelObj;
    /// <summary> 인사말 말풍선 이미지</summary>
    private GameObject          m_NoticeSpriteObj;
    /// <summary> 인사말 텍스트 라벨</summary>
    private GameObject          m_NoticeLabelObj;
    #endregion // Private - variables(UI Objects)

    #region Private - variables(Components)
    /// <summary>대표 영웅 프로필 UI</summary>
    private PopupCommonHeroProfileUI m_HeroProfileUI;
    /// <summary>영주 이름 타이틀 라벨</summary>
    private UILabel             m_LordTitleLabel;
    /// <summary>영주 이름 텍스트 라벨</summary>
    private UILabel             m_LordTextLabel;
    /// <summary>영지 이름 타이틀 라벨</summary>
    private UILabel             m_TerritoryTitleLabel;
    /// <summary>영지 이름 텍스트 라벨</summary>
    private UILabel             m_TerritoryTextLabel;
    /// <summary>선호도 타이틀 라벨</summary>
    private UILabel             m_PreferTitleLabel;
    /// <summary>선호도 텍스트 라벨</summary>
    private UILabel             m_PreferTextLabel;
    /// <summary>평판 타이틀 라벨</summary>
    private UILabel             m_ReputeTitleLabel;
    /// <summary>평판 텍스트 라벨</summary>
    private UILabel             m_ReputeTextLabel;
    /// <summary>다음 회차 대기 설명 텍스트</summary>
    private UILabel             m_NextTradeDescLabel;
    /// <summary>전송 대기 경과 시간 타이틀 라벨</summary>
    private UILabel             m_SendingElapsedTimeTitleLabel;
    /// <summary>전송 대기 경과 시간 텍스트 라벨</summary>
    private UILabel             m_SendingElapsedTimeTextLabel;
    /// <summary>전송 대기 설명 텍스트</summary>
    private UILabel             m_SendingDescriptionLabel;
    /// <summary>VIP 아이콘 이미지 컴포넌트</summary>
    private UISprite            m_VIPIconSprite;
    /// <summary>다음 회차 대기 진행 바</summary>
    private UISlider            m_NextTradeProgressBar;
    /// <summary>다음 회차 대기 진행 시간 텍스트</summary>
    private UILabel             m_NextTradeProgressTimeLabel;
    /// <summary>교역 요청 버튼 라벨</summary>
    private UILabel             m_SendBtnLabel;
    /// <summary>교역 요청 버튼 카운트 라벨</summary>
    private UILabel             m_SendBtnCountLabel;
    /// <summary>교역 수령 버튼 라벨</summary>
    private UILabel             m_ReceiveBtnLabel;
    /// <summary>교역 진행중 버튼 라벨</summary>
    private UILabel             m_SendingBtnLabel;
    /// <summary>교역 진행중 버튼 시간 라벨</summary>
    private UILabel             m_SendingBtnTimeLabel;
    /// <summary>교역 즉시 완료 버튼 라벨</summary>
    private UILabel             m_ImmediateBtnLabel;
    /// <summary>교역 즉시 완료 버튼 카운트 라벨</summary>
    private UILabel             m_ImmediateBtnCountLabel;
    /// <summary>교역 즉시 중지 버튼 라벨</summary>
    private UILabel             m_CancelBtnLabel;
    /// <summary>교역 긴급 종료 버튼 라벨</summary>
    private UILabel             m_QuickSaleBtnLabel;
    /// <summary> 인사말 말풍선 이미지</summary>
    private UISprite            m_NoticeSprite;
    /// <summary> 인사말 텍스트 라벨</summary>
    private UILabel             m_NoticeLabel;
    #endregion // Private - variables(Components)

    #region Private - variables
    /// <summary>보내는 교역</summary>
    private TerritoryData.TradeData m_SendingTradeData;
    /// <summary>받는 교역</summary>
    private TerritoryData.TradeData m_RecvingTradeData;
    /// <summary> 인사말 팝업 tween 효과</summary>
    private TweenScale  m_tweenScale;
    /// <summary>
    /// Fades the whole bubble in from 0.3 to full alpha, alongside the m_tweenScale pop-in.
    /// </summary>
    private TweenAlpha  m_tweenAlpha;
    /// <summary>
    /// Fades the bubble object out once the greeting's reading delay has passed.
    /// </summary>
    private TweenAlpha  m_tweenAlpha2;
    /// <summary>
    /// Fades the greeting label out after the same delay; its finish event calls
    /// HideGreetingMessage, which rewinds all four tweens.
    /// </summary>
    private TweenAlpha  m_tweenAlpha3;
    /// <summary>
    /// Created once in Start; calls UpdateUI at an interval of 1 so countdown labels keep moving.
    /// </summary>
    private SimpleTimer     m_Timer;
    /// <summary>
    /// Cached from DM in Awake; supplies the quick-sale interval used by the sending branch and the
    /// rate shown in the quick-sale confirm.
    /// </summary>
    private ManageInfoData  m_ManageInfoData;
    #endregion // Private - variables

    #region Public - Method
    /// <summary>
    /// 리스트 갱신 전용 UI 갱신 함수
    /// </summary>
    public void UpdateItemUIState() {
        // Re-reads both trades and re-selects the visible panel and button, without touching the
        // static texts, icon layout or greeting built in Awake.
        SetUpdateUIData();
    }
    #endregion // Public - Method

    #region Get/Set 함수
    /// <summary>리스트 갱신 콜백 설정 함수</summary>
    public System.Action RequestNeighborListCallBack {
        // Invoked by InvalidTargetAlertCallBack after any invalid-target alert is dismissed;
        // leaving it null means no list refresh happens.
        set { m_RequestNeighborListCallBack = value; }
        get { return m_RequestNeighborListCallBack; }
    }
    #endregion // Get/Set 함수

    #region Unity Base method
    /// <summary>
    /// Everything below reads m_LandData, m_TerritoryData and the references resolved by
    /// FindGameObject, so both data fields must already hold values when this component wakes.
    /// </summary>
    protected override void Awake() {
        base.Awake();

        // 데이터 초기화
        m_SendingTradeData = null;
        // Both trade slots start empty; SetUpdateUIData, reached through SetUIData, fetches their
        // real values.
        m_RecvingTradeData = null;
        m_ManageInfoData = DM.Inst.ManageData;

        // 초기화
        InitScripts();
        // SetUIData must come first: SetTitleTextUIData measures the title labels' printed widths,
        // which only exist once those titles carry their localized text.
        SetUIData();
        SetTitleTextUIData();
    }
    protected override void Start() {
        // The timer is added only once; with UpdateUI as its callback, countdown labels tick
        // without the whole row being rebuilt each time.
        if(m_Timer == null) {
            m_Timer = gameObject.AddComponent<SimpleTimer>();
            m_Timer.m_Interval = 1;
            m_Timer.m_IgnoreTimeScale = false;
            m_Timer.m_CallBack = UpdateUI;
        }
    }
    void OnDestroy() {
    }
    // 남은 시간 주기적으로 갱신 함수
    private void UpdateUI() {
        // Countdowns only matter for an outgoing trade; while an incoming trade is waiting, the
        // row shows the receive button and nothing needs ticking.
        if(m_RecvingTradeData == null && m_SendingTradeData != null) {
            // Below 1 only the remaining-time labels change. At 1 or above the row is rebuilt so
            // SetUpdateUIData can switch buttons; that rebuild repeats on each tick until the
            // cancel button ends up active.
            if(m_SendingTradeData.ProgressValue < 1.0f) {
                UpdateProgressUI();
            } else if(!m_CancelBtnObj.activeSelf) {
                SetUpdateUIData();
            }
        }
    }
    #endregion // Unity Base method

    #region UI Setting
    /// <summary>
    /// UI 오브젝트 찾기 함수
    /// </summary>
    protected override void FindGameObject() {
        // base.FindGameObject runs first, ahead of the anchor offset objects being used here.
        // Every child is looked up by a fixed path, so each path must exist in the prefab:
        // Transform.Find returns null for a missing child and the .gameObject access then throws.
        base.FindGameObject();

        // UI오브젝트 찾기
        m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        // The hero profile is instantiated as a child of ProfileUI rather than found; InitScripts
        // later attaches the profile component to this object.
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);
        m_NoticeUIObj = m_AnchorMOffsetObj.transform.Find("NoticeUI").gameObject;
        m_DescriptionUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
        m_DefaultObj = m_DescriptionUIObj.transform.Find("Default").gameObject;
        m_SendingWaitObj = m_DescriptionUIObj.transform.Find("SendingWait").gameObject;
        m_NextTradeWaitObj = m_DescriptionUIObj.transform.Find("NextTradeWait").gameObject;
        // Only one of the Primary and Multi icons is ever visible; SetUIData chooses between them
        // with PrimaryTerritoryFlag.
        m_TerritoryPrimaryIconSpriteObj = m_DescriptionUIObj.transform.Find("TerritoryIcon/Primary").gameObject;
        m_TerritoryMultiIconSpriteObj = m_DescriptionUIObj.transform.Find("TerritoryIcon/Multi").gameObject;
        m_MailMarkBtnObj = m_DescriptionUIObj.transform.Find("MailMarkBtn").gameObject;
        // 제목 라벨
        m_LordTitleLabelObj = m_DescriptionUIObj.transform.Find("Lord/LabelOffset/TitleLabel").gameObject;
        m_LordTextLabelObj = m_DescriptionUIObj.transform.Find("Lord/LabelOffset/TextLabel").gameObject;
        m_TerritoryTitleLabelObj = m_DescriptionUIObj.transform.Find("Territory/LabelOffset/TitleLabel").gameObject;
        m_TerritoryTextLabelObj = m_DescriptionUIObj.transform.Find("Territory/LabelOffset/TextLabel").gameObject;
        m_PreferTitleLabelObj = m_DefaultObj.transform.Find("PreferPoint/LabelOffset/TitleLabel").gameObject;
        m_PreferTextLabelObj = m_DefaultObj.transform.Find("PreferPoint/LabelOffset/TextLabel").gameObject;
        m_ReputeTitleLabelObj = m_DefaultObj.transform.Find("Reputation/LabelOffset/TitleLabel").gameObject;
        m_ReputeTextLabelObj = m_DefaultObj.transform.Find("Reputation/LabelOffset/TextLabel").gameObject;
        m_SendingElapsedTimeTitleLabelObj = m_SendingWaitObj.transform.Find("ElapsedTime/LabelOffset/TitleLabel").gameObject;
        m_SendingElapsedTimeTextLabelObj = m_SendingWaitObj.transform.Find("ElapsedTime/LabelOffset/TextLabel").gameObject;
        // 설명 라벨
        m_SendingDescriptionLabelObj = m_SendingWaitObj.transform.Find("Description/LabelOffset/DescLabel").gameObject;
        m_NextTradeDescLabelObj = m_NextTradeWaitObj.transform.Find("Description/LabelOffset/DescLabel").gameObject;
        // 진행 바
        m_NextTradeProgressBarObj = m_NextTradeWaitObj.transform.Find("ProgressBar").gameObject;
        m_NextTradeProgressTimeLabelObj = m_NextTradeWaitObj.transform.Find("ProgressBar/LabelOffset/TimeLabel").gameObject;
        // VIP 아이콘 이미지
        m_VIPIconSpriteObj = m_DescriptionUIObj.transform.Find("VIPIconSprite").gameObject;
        m_AutoTradeIconSpriteObj = m_DescriptionUIObj.transform.Find("AutoTradeIconSprite").gameObject;
        m_GoldUpIconSprite = m_DescriptionUIObj.transform.Find("GoldUpIconSprite").gameObject;

        // 버튼
        m_SendBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Send").gameObject;
        m_SendBtnLabelObj = m_SendBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_SendBtnCountLabelObj = m_SendBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;
        m_ReceiveBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Receive").gameObject;
        m_ReceiveBtnLabelObj = m_ReceiveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_SendingBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Sending").gameObject;
        m_SendingBtnLabelObj = m_SendingBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_SendingBtnTimeLabelObj = m_SendingBtnObj.transform.Find("LabelOffset/TimeLabel").gameObject;
        m_ImmediateBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate").gameObject;
        m_ImmediateBtnLabelObj = m_ImmediateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ImmediateBtnCountLabelObj = m_ImmediateBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;
        m_CancelBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Cancel").gameObject;
        m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_QuickSaleBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/QuickSale").gameObject;
        m_QuickSaleBtnLabelObj = m_QuickSaleBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        // 인사말
        m_NoticeSpriteObj = m_NoticeUIObj.transform.Find("NoticeSprite").gameObject;
        m_NoticeLabelObj = m_NoticeUIObj.transform.Find("LabelOffset/NoticeLabel").gameObject;

        // UI컴포넌트 찾기
        m_LordTitleLabel = m_LordTitleLabelObj.GetComponent<UILabel>();
        m_LordTextLabel = m_LordTextLabelObj.GetComponent<UILabel>();
        m_TerritoryTitleLabel = m_TerritoryTitleLabelObj.GetComponent<UILabel>();
        m_TerritoryTextLabel = m_TerritoryTextLabelObj.GetComponent<UILabel>();
        m_PreferTitleLabel = m_PreferTitleLabelObj.GetComponent<UILabel>();
        m_PreferTextLabel = m_PreferTextLabelObj.GetComponent<UILabel>();
        m_ReputeTitleLabel = m_ReputeTitleLabelObj.GetComponent<UILabel>();
        m_ReputeTextLabel = m_ReputeTextLabelObj.GetComponent<UILabel>();
        m_NextTradeDescLabel = m_NextTradeDescLabelObj.GetComponent<UILabel>();
        m_SendingElapsedTimeTitleLabel = m_SendingElapsedTimeTitleLabelObj.GetComponent<UILabel>();
        m_SendingElapsedTimeTextLabel = m_SendingElapsedTimeTextLabelObj.GetComponent<UILabel>();
        m_SendingDescriptionLabel = m_SendingDescriptionLabelObj.GetComponent<UILabel>();
        m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();
        // The VIP icon's atlas is set here so the sprite name taken from VIP info data in
        // SetUIData resolves in the shop item profile atlas.
        m_VIPIconSprite.atlas = GL.Inst.LoadResMgrShopItemProfileAtlas();
        m_NextTradeProgressBar = m_NextTradeProgressBarObj.GetComponent<UISlider>();
        m_NextTradeProgressTimeLabel = m_NextTradeProgressTimeLabelObj.GetComponent<UILabel>();
        m_SendBtnLabel = m_SendBtnLabelObj.GetComponent<UILabel>();
        m_SendBtnCountLabel = m_SendBtnCountLabelObj.GetComponent<UILabel>();
        m_ReceiveBtnLabel = m_ReceiveBtnLabelObj.GetComponent<UILabel>();
        m_SendingBtnLabel = m_SendingBtnLabelObj.GetComponent<UILabel>();
        m_SendingBtnTimeLabel = m_SendingBtnTimeLabelObj.GetComponent<UILabel>();
        m_ImmediateBtnLabel = m_ImmediateBtnLabelObj.GetComponent<UILabel>();
        m_ImmediateBtnCountLabel = m_ImmediateBtnCountLabelObj.GetComponent<UILabel>();
        m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();
        m_QuickSaleBtnLabel = m_QuickSaleBtnLabelObj.GetComponent<UILabel>();
        m_NoticeSprite = m_NoticeSpriteObj.GetComponent<UISprite>();
        m_NoticeLabel = m_NoticeLabelObj.GetComponent<UILabel>();
    }
    /// <summary>
    /// UI 스크립트 초기화 함수
    /// </summary>
    private void InitScripts() {
        // 대표 영웅 프로필 UI
        m_HeroProfileUIObj.SetActive(false);
        // The profile object is kept inactive while its component is added and filled. Unity
        // defers Awake and OnEnable of a component added to an inactive object until activation,
        // so the component starts with hero, nickname and click callback already set.
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        // No TerritoryData is passed; the click callback ignores its arguments and opens the land
        // info for m_LandData instead.
        m_HeroProfileUI.m_TerritoryData = null;
        m_HeroProfileUI.m_HeroUnitData = m_LandData.LordHeroData;
        m_HeroProfileUI.m_UserNickName = m_LandData.UserNickName;
        m_HeroProfileUI.m_ProfileClickCallBack = OnHeroProfileClick;
        m_HeroProfileUIObj.SetActive(true);

        // 버튼 이벤트 설치
        GL.Inst.InstallButtonEvent(m_MailMarkBtnObj, this, "OnMailBtnClick");
        GL.Inst.InstallButtonEvent(m_SendBtnObj, this, "OnSendBtnClick");
        GL.Inst.InstallButtonEvent(m_ReceiveBtnObj, this, "OnReceiveBtnClick");
        GL.Inst.InstallButtonEvent(m_ImmediateBtnObj, this, "OnImmediateBtnClick");
        GL.Inst.InstallButtonEvent(m_CancelBtnObj, this, "OnCancelBtnClick");
        GL.Inst.InstallButtonEvent(m_QuickSaleBtnObj, this, "OnQuickSaleBtnClick");
    }
    /// <summary>
    /// UI 데이터 설정 함수
    /// </summary>
    private void SetUIData() {
        // 영주 텍스트
        m_LordTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomLordName);
        m_LordTextLabel.text = m_LandData.UserNickName;
        // 영지 이름
        m_TerritoryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTerrName);
        // Shows the land name followed by its address in parentheses, wrapped in an NGUI color tag
        // so the address renders in a fixed color.
        m_TerritoryTextLabel.text = string.Format("{0} [c0c0c0]({1})[-]", m_LandData.LandNameForUI, m_LandData.AddrString);
        // 선호도
        m_PreferTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomPrefer);
        m_PreferTextLabel.text = m_LandData.PreferPoint.ToString();
        // 평판
        string empty = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomEmpty);
        m_ReputeTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomRepute);
        // A null or empty reputation name falls back to the localized KingdomEmpty text.
        m_ReputeTextLabel.text = string.IsNullOrEmpty(m_LandData.ReputationName) ? empty : m_LandData.ReputationName;

        // 교역 대기 시간
        m_SendingElapsedTimeTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomWaitTime);
        // 설명 텍스트
        m_SendingDescriptionLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTradeSendWait);
        m_NextTradeDescLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTradeNextWait);

        // VIP
        var vipData = DM.Inst.GetVIPInfoDataByPoint(m_LandData.VIPPoint);
        // A null result from GetVIPInfoDataByPoint hides the VIP icon; otherwise its sprite name
        // comes from the returned data.
        m_VIPIconSpriteObj.SetActive(vipData != null);
        if(vipData != null) {
            m_VIPIconSprite.spriteName = vipData.IconSprite;
        }
        // 아이콘
        m_AutoTradeIconSpriteObj.SetActive(m_LandData.ShopItemAutoTradeFlag);
        m_GoldUpIconSprite.SetActive(m_LandData.ShopItemIncGoldFlag);
        m_TerritoryPrimaryIconSpriteObj.SetActive(m_LandData.PrimaryTerritoryFlag);
        m_TerritoryMultiIconSpriteObj.SetActive(!m_LandData.PrimaryTerritoryFlag);
        // With auto-trade shown but gold-up hidden, the auto-trade icon moves into the gold-up
        // icon's slot so no gap is left. SetUIData runs only from Awake, so this move happens at
        // most once.
        if(m_LandData.ShopItemAutoTradeFlag && !m_LandData.ShopItemIncGoldFlag) {
            m_AutoTradeIconSpriteObj.transform.localPosition = m_GoldUpIconSprite.transform.localPosition;
        }

        // 버튼 라벨
        m_SendBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SendTrade);
        // Shows the goods cost of one request as a negative number, -1 with TRADING_GOODS_COUNT at
        // 1; ShowRequestTradeEffect uses the same negative amount.
        m_SendBtnCountLabel.text = (-1 * TRADING_GOODS_COUNT).ToString();
        m_ReceiveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReceiveTrade);
        m_SendingBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.IsTrading);
        m_ImmediateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ImmediateTrade);
        // Placeholder; UpdateProgressUI replaces it with the diamond cost whenever the outgoing
        // trade is in the Completed state.
        m_ImmediateBtnCountLabel.text = "0";
        m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CancelTrade);
        m_QuickSaleBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TradeQuickSale);

        // Builds the greeting bubble and its tweens but leaves it hidden; it appears only through
        // ShowGreetingMessage after a successful trade request.
        SetGreetingMessageUI();

        // 수정되는 UI Update
        SetUpdateUIData();
    }
    /// <summary>
    /// 수정되는 UI 데이터 설정 함수
    /// </summary>
    private void SetUpdateUIData() {
        // 데이터 초기화
        m_SendingTradeData = m_TerritoryData.GetNeighborTradeData(m_LandData, true);
        // Both trades are fetched fresh on every call, the bool picking outgoing or incoming, and
        // the timer's UpdateUI relies on these two fields staying current.
        m_RecvingTradeData = m_TerritoryData.GetNeighborTradeData(m_LandData, false);

        // 오브젝트 초기화
        m_DescriptionUIObj.SetActive(true);
        // Every panel and button is hidden first, so each branch below only turns on its own panel
        // and single button.
        m_DefaultObj.SetActive(false);
        m_SendingWaitObj.SetActive(false);
        m_NextTradeWaitObj.SetActive(false);
        m_SendBtnObj.SetActive(false);
        m_ReceiveBtnObj.SetActive(false);
        m_SendingBtnObj.SetActive(false);
        m_ImmediateBtnObj.SetActive(false);
        m_CancelBtnObj.SetActive(false);
        m_QuickSaleBtnObj.SetActive(false);

        // An incoming trade takes precedence over any outgoing one: the row shows only the receive
        // button with the preference and reputation panel.
        if(m_RecvingTradeData != null) {
            m_ReceiveBtnObj.SetActive(true);
            m_DefaultObj.SetActive(true);
        } else if(m_SendingTradeData != null) {
            // In the Completed state the row waits for the next round: the progress bar counts
            // down and the immediate button offers to finish the wait for diamonds.
            if(m_SendingTradeData.TradeStatus == GLEnum.BuildingStatus.Completed) {
                m_NextTradeWaitObj.SetActive(true);
                m_ImmediateBtnObj.SetActive(true);
                // Fills the bar, time and diamond cost straight away instead of waiting for the
                // first timer tick.
                UpdateProgressUI();
            } else {
                // Elapsed time since the trade started; Days is whole days and Hours only the 0-23
                // remainder, so 2 days 5 hours gives 2 and 5.
                TimeSpan progressTime = GL.Inst.TimeMgr.GetProgressTime(m_SendingTradeData.TradeStartTime);
                int progressDay = progressTime.Days;
                int progressHour = progressTime.Hours;

                // 간단리뉴얼 : 신속 취소
                TimeSpan remainTime = GL.Inst.TimeMgr.GetRemainTime(GL.Inst.TimeMgr.GetCompleteTime(m_SendingTradeData.TradeStartTime, m_ManageInfoData.TradeQuickSaleInterval));
                // remainTime is the time left until TradeStartTime plus TradeQuickSaleInterval and
                // turns negative once that point has passed; an interval of 0 or less disables
                // quick sale. The description prefers the seven-day message, then the three-day
                // one; the quick-sale message needs quick sale enabled, the window passed and less
                // than one elapsed day; otherwise the default wait text is shown.
                bool isResolvable = (m_ManageInfoData.TradeQuickSaleInterval > 0);

                // 신속취소 가능 여부
                if(progressDay >= 7) {
                    // 일주일 이상 경과
                    m_SendingDescriptionLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TradeRequestOverOneWeek);
                } else if(progressDay >= 3) {
                    // 3일 이상 경과
                    m_SendingDescriptionLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TradeRequestOverThreeDays);
                } else if(isResolvable && remainTime.TotalSeconds < 0 && progressDay < 1) {
                    // 신속 취소 가능
                    m_SendingDescriptionLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.KingdomTradeCanQuickSale);
                } else {
                    // 3일 이하
                    m_SendingDescriptionLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTradeSendWait);
                }

                // 경과 시간 표시
                if(progressDay > 0) {
                    // Day-and-hour format once at least one whole day has passed, hours alone
                    // before that: 0 days 3 hours passes only 3.
                    m_SendingElapsedTimeTextLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTradeProcDayHour), progressDay, progressHour);
                } else {
                    m_SendingElapsedTimeTextLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTradeProcHour), progressHour);
                }

                // A progress value of 1 or more means the sending period is over. Quick sale
                // replaces cancel only when it is enabled and its window has already passed;
                // otherwise cancel is offered. Both cases show the sending-wait panel.
                if(m_SendingTradeData.ProgressValue >= 1.0f) {
                    // 간단리뉴얼 : 신속취소 가능여부 체크. 제한시간 체크 후 보여줄 버튼 선택
                    if(!isResolvable || remainTime.TotalSeconds >= 0) {
                        m_CancelBtnObj.SetActive(true);
                    } else {
                        m_QuickSaleBtnObj.SetActive(true);
                    }

                    m_SendingWaitObj.SetActive(true);
                } else {
                    // Still in progress: the sending button shows the remaining time.
                    m_SendingBtnObj.SetActive(true);
                    m_SendingWaitObj.SetActive(true);
                    // The trade is not Completed in this branch, so UpdateProgressUI writes only
                    // the sending button's time label; the timer keeps refreshing it.
                    UpdateProgressUI();
                }
            }
        } else {
            // No trade in either direction, so a new trade request can be sent.
            m_SendBtnObj.SetActive(true);
            m_DefaultObj.SetActive(true);
        }
    }
    /// <summary>
    /// 타이틀 텍스트에 따른 UI설정 함수.
    /// </summary>
    private void SetTitleTextUIData() {
        // Places each text label just right of its title at title x + printed width × local
        // x-scale + 10. A title at x -100 with printed width 80 and scale 0.5 moves its text label
        // to -100 + 40 + 10 = -50. Only x changes; y and z are kept.
        float defaultGap = 10.0f;
        float lordTitleWidth = (m_LordTitleLabel.printedSize.x * m_LordTitleLabelObj.transform.localScale.x);
        float territoryTitleWidth = (m_TerritoryTitleLabel.printedSize.x * m_TerritoryTitleLabelObj.transform.localScale.x);
        float preferTitleWidth = (m_PreferTitleLabel.printedSize.x * m_PreferTitleLabelObj.transform.localScale.x);
        float reputeTitleWidth = (m_ReputeTitleLabel.printedSize.x * m_ReputeTitleLabelObj.transform.localScale.x);
        float sendingTitleWidth = (m_SendingElapsedTimeTitleLabel.printedSize.x * m_SendingElapsedTimeTitleLabelObj.transform.localScale.x);
        Vector3 defaultPos;

        defaultPos = m_LordTextLabelObj.transform.localPosition;
        defaultPos.x = m_LordTitleLabelObj.transform.localPosition.x + lordTitleWidth + defaultGap;
        m_LordTextLabelObj.transform.localPosition = defaultPos;

        defaultPos = m_TerritoryTextLabelObj.transform.localPosition;
        defaultPos.x = m_TerritoryTitleLabelObj.transform.localPosition.x + territoryTitleWidth + defaultGap;
        m_TerritoryTextLabelObj.transform.localPosition = defaultPos;

        defaultPos = m_PreferTextLabelObj.transform.localPosition;
        defaultPos.x = m_PreferTitleLabelObj.transform.localPosition.x + preferTitleWidth + defaultGap;
        m_PreferTextLabelObj.transform.localPosition = defaultPos;

        defaultPos = m_ReputeTextLabelObj.transform.localPosition;
        defaultPos.x = m_ReputeTitleLabelObj.transform.localPosition.x + reputeTitleWidth + defaultGap;
        m_ReputeTextLabelObj.transform.localPosition = defaultPos;

        defaultPos = m_SendingElapsedTimeTextLabelObj.transform.localPosition;
        defaultPos.x = m_SendingElapsedTimeTitleLabelObj.transform.localPosition.x + sendingTitleWidth + defaultGap;
        m_SendingElapsedTimeTextLabelObj.transform.localPosition = defaultPos;
    }
    /// <summary>
    /// 남은 시간 진행바 갱신 함수
    /// </summary>
    private void UpdateProgressUI() {
        // Precondition: m_SendingTradeData is not null, which both callers check. Completed trades
        // update the next-round bar, its time label and the diamond cost for the remaining
        // seconds, formatted by StringUtil.GetCountString against COUNT_MAX_DIA; other states
        // update only the sending button's time.
        if(m_SendingTradeData.TradeStatus == GLEnum.BuildingStatus.Completed) {
            m_NextTradeProgressBar.value = m_SendingTradeData.ProgressValue;
            m_NextTradeProgressTimeLabel.text = m_SendingTradeData.GetTaskRemainingTime();
            m_ImmediateBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, m_TerritoryData.UserInfoData.GetETCDiaCount(m_SendingTradeData.RemainingSeconds));
        } else {
            m_SendingBtnTimeLabel.text = m_SendingTradeData.GetTaskRemainingTime();
        }
    }
    /// <summary>
    /// 선호도 갱신 함수.
    /// </summary>
    /// <param name="preferPoint"></param>
    private void SetPreferPoint(int preferPoint) {
        // Stores the server's new value in m_LandData as well as the label, so later reads of
        // PreferPoint see it.
        m_LandData.PreferPoint = preferPoint;
        m_PreferTextLabel.text = m_LandData.PreferPoint.ToString();
    }
    /// <summary>
    /// 교역 보상시 연출.
    ///  - 보낸 교역 상품 만큼 표시
    /// </summary>
    private void ShowRequestTradeEffect() {
        // 표시 보상 아이템 생서
        CommonRewardBase rewardData = new CommonRewardBase();
        // TradeGoods with a negative count shows the goods spent, matching the -1 on the send
        // button label.
        rewardData.RewardType = GLEnum.QuestRewardType.TradeGoods;
        rewardData.RewardCount = -1 * TRADING_GOODS_COUNT;
        ShowTradeEffect(rewardData);
    }
    /// <summary>
    /// 교역 보상시 연출.
    ///  - 받는 금화량 표시
    /// </summary>
    /// <param name="goldCount"></param>
    private void ShowReceiveTradeEffect(double goldCount) {
        // 표시 보상 아이템 생서
        CommonRewardBase rewardData = new CommonRewardBase();
        rewardData.RewardType = GLEnum.QuestRewardType.Gold;
        // The gold amount is floored before the cast to long, so 12.7 gold shows as 12.
        rewardData.RewardCount = (long)Math.Floor(goldCount);
        ShowTradeEffect(rewardData);
    }
    /// <summary>
    /// 교역 보상 시 연출 함수
    /// </summary>
    /// <param name="rewardData"></param>
    private void ShowTradeEffect(CommonRewardBase rewardData) {
        // 위치 구하기
        Vector3 startPosition = m_SendBtnObj.transform.position;
        // The effect always starts at the send button's world position with z flattened to 0,
        // including for receive and quick-sale rewards.
        startPosition.z = 0;
        // The reward floats 120 units straight up from the start point.
        Vector3 endPosition = new Vector3(startPosition.x, startPosition.y + 120, startPosition.z);
        // 크기 구하기
        Vector3 startScale = new Vector3(1, 1, 1);
        // It grows from scale 1 to 1.2 over REWARD_EFFECT_DURATION.
        Vector3 endScale = startScale * 1.2f;
        // The effect manager receives these values in this array order: reward, start and end
        // position, start and end scale, duration.
        object[] param = {
            rewardData,
            startPosition,
            endPosition,
            startScale,
            endScale,
            REWARD_EFFECT_DURATION,
        };
        // No parent object is passed; CommonRewardEffect gets everything it needs from param.
        GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, param);
    }
    #endregion // UI Setting

    #region Event Handling - Normal method
    /// <summary>
    /// 프로필 클릭시 함수
    /// </summary>
    /// <param name="territoryData"></param>
    /// <param name="heroUnitData"></param>
    private void OnHeroProfileClick(TerritoryData territoryData, HeroUnitData heroUnitData) {
        // Both arguments are ignored; the land info popup is built from m_LandData, with
        // HideDiplomacy set to true.
        KingdomLandInfoPopup next = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
        next.SelectedLandData = m_LandData;
        next.HideDiplomacy = true;
    }
    #endregion // Event Handling - Normal method

    #region Event Handling - Button
    /// <summary>
    /// 쪽지 버튼 클릭시 이벤트 처리 함수
    /// </summary>
    private void OnMailBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Opens the message list directly on the Write tab, addressed to this land owner's
        // nickname.
        MessageListPopup next = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
        next.TargetNickname = m_LandData.UserNickName;
        next.ActiveTab = GLEnum.MessageListType.Write;
    }
    /// <summary>
    /// 교역 요청 버튼 클릭 시 이벤트 처리 함수
    /// </summary>
    private void OnSendBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Local check before any server call: with fewer goods than TRADING_GOODS_COUNT an alert
        // is shown and neither the loading popup nor the request starts. The server can still
        // answer NOT_ENOUGH_TRADEGOODS, handled in RequestTradeCallBack.
        if(m_TerritoryData.UIGoodsCount < TRADING_GOODS_COUNT) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackTradeGoodsTitle, GLEnum.MessageStringType.LackTradeGoodsMessage);
            return;
        }

        // 로딩 팝업
        GL.Inst.ShowQLoadingPopup();
        // 서버 통신
        GL.Inst.HttpNetMgr.RequestTrade(m_LandData.TerritoryID, RequestTradeCallBack);
    }
    /// <summary>
    /// 교역 수령 버튼 클릭 시 이벤트 처리 함수
    /// </summary>
    private void OnReceiveBtnClick() {
        // The receive button is only visible when SetUpdateUIData found an incoming trade, so
        // m_RecvingTradeData carries the TradeID sent below.
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // 로딩 팝업
        GL.Inst.ShowQLoadingPopup();
        // 서버 통신
        GL.Inst.HttpNetMgr.ReceiveTrade(m_RecvingTradeData.TradeID, ReceiveTradeCallBack);
    }
    /// <summary>
    /// 교역 즉시 완료 버튼 클릭 시 이벤트 처리 함수
    /// </summary>
    private void OnImmediateBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ImmediateTaskConfirmTitle);
        string desc = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ImmediateTastConfirmMessage);
        // The diamond cost for the remaining seconds is formatted into the confirm text; the
        // actual diamond check happens only after confirmation, in ImmediateConfirmCallBack.
        string message = string.Format(desc, DM.Inst.UserInfoData.GetETCDiaCount(m_SendingTradeData.RemainingSeconds));

        // 확인 팝업
        GL.Inst.ShowConfirmPopup(title, message, ImmediateConfirmCallBack);
    }
    /// <summary>
    /// 교역 즉시 중지 버튼 클릭 시 이벤트 처리 함수
    /// </summary>
    private void OnCancelBtnClick() {
        // Cancel asks for confirmation first; CancelTradeConfirmCallBack sends the request only on
        // OK.
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // 확인 팝업
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.CancelTradeConfirmTitle, GLEnum.MessageStringType.CancelTradeConfirmMessage, CancelTradeConfirmCallBack);
    }
    /// <summary>
    /// 교역 긴급 종료 버튼 클릭 시 이벤트 처리 함수
    /// </summary>
    private void OnQuickSaleBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // 확인 팝업
        string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TradeQuickSaleMessage, StringUtil.GetPercentString(m_ManageInfoData.TradeQuickSaleRedRate, 0, false, false));
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.TradeQuickSaleTitle, message, QuickSaleTradeConfirmCallBack);
    }
    /// <summary>
    /// 즉시 완료 확인 처리 함수
    /// </summary>
    /// <param name="ok">확인 여부</param>
    private void ImmediateConfirmCallBack(bool ok) {
        // 확인시
        if(ok == false) {
            // Declining the confirm popup ends here with no request sent.
            return;
        }
        // 다이아 체크
        if(m_TerritoryData.UserInfoData.CheckETCDiaCount(m_SendingTradeData.RemainingSeconds) == false) {
            // When CheckETCDiaCount reports too few diamonds for the remaining seconds, the
            // lack-diamond popup replaces the request.
            GL.Inst.ShowLackDiamondConfirmPopup();
            return;
        }
        // 로딩 팝업
        GL.Inst.ShowQLoadingPopup();
        // 서버 통신
        GL.Inst.HttpNetMgr.ImmediateTrade(m_SendingTradeData.TradeID, ImmediateTradeCallBack);
    }
    /// <summary>
    /// 교역 취소 확인 처리 함수
    /// </summary>
    /// <param name="ok">확인 여부</param>
    private void CancelTradeConfirmCallBack(bool ok) {
        // 확인시
        if(ok == false) {
            // Declined confirm: the trade keeps running and nothing is sent.
            return;
        }
        // 로딩 팝업
        GL.Inst.ShowQLoadingPopup();
        // 서버 통신
        GL.Inst.HttpNetMgr.CancelTrade(m_SendingTradeData.TradeID, CancelTradeCallBack);
    }
    /// <summary>
    /// 교역 긴급 종료 확인 처리 함수
    /// </summary>
    /// <param name="ok">확인 여부</param>
    private void QuickSaleTradeConfirmCallBack(bool ok) {
        // 확인시
        if(ok == false) {
            // Declined confirm: no quick sale request is sent.
            return;
        }
        // 로딩 팝업
        GL.Inst.ShowQLoadingPopup();
        // 서버 통신
        GL.Inst.HttpNetMgr.QuickSaleTrade(m_SendingTradeData.TradeID, QuickSaleTradeCallBack);
    }
    /// <summary>
    /// 교역 요청 서버통신 콜백
    /// </summary>
    /// <param name="cbData">수신 받은 데이터</param>
    private void RequestTradeCallBack(CommonCBData cbData) {
        // Each server callback follows the same shape: only when CheckNTCommonCBData accepts the
        // data is the loading popup hidden and the result code switched on, after casting cbData
        // to the request's own result type.
        if(GL.Inst.CheckNTCommonCBData(cbData) == true) {
            // 로딩 팝업 닫기
            GL.Inst.HideLoadingPopup();
            // 처리
            RequestTradeCBData convertCBData = cbData as RequestTradeCBData;
            switch((GLEnum.NT_ResultCode)convertCBData.TradeResCode) {
                // Success order: show the greeting bubble, store the new preference point, float
                // the -1 goods effect, then let trade-count quest progress be checked.
                case GLEnum.NT_ResultCode.SUCCESS:
                    // Greeting Message 표시
                    ShowGreetingMessage();
                    // 변경된 선호도 갱신
                    SetPreferPoint(convertCBData.TradePreferPoint);
                    // 연출 제작
                    ShowRequestTradeEffect();
                    // 퀘스트 달성여부 확인
                    m_TerritoryData.UserInfoData.CheckQuestEndCondition(GLEnum.QuestEndType.TradeCount);
                    break;
                // Target no longer valid: confirming the alert runs InvalidTargetAlertCallBack,
                // which asks for the neighbour list to be refreshed.
                case GLEnum.NT_ResultCode.LANDDATA_INVALIDATE_ERROR:
                case GLEnum.NT_ResultCode.NOT_FOUND_RELATION_DATA:
                case GLEnum.NT_ResultCode.RELATION_DATA_INVALIDATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidTargetAlertCallBack);
                    break;
                // Server-side counterpart of the local goods check in OnSendBtnClick; this alert
                // has no callback, so the list is not refreshed.
                case GLEnum.NT_ResultCode.NOT_ENOUGH_TRADEGOODS:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackTradeGoodsTitle, GLEnum.MessageStringType.LackTradeGoodsMessage);
                    break;
                // Any other result code gets the generic alert.
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// 교역 수령 서버통신 콜백
    /// </summary>
    /// <param name="cbData">수신 받은 데이터</param>
    private void ReceiveTradeCallBack(CommonCBData cbData) {
        // Same guard, cast and result switch as RequestTradeCallBack, for the receive request.
        if(GL.Inst.CheckNTCommonCBData(cbData) == true) {
            // 로딩 팝업 닫기
            GL.Inst.HideLoadingPopup();
            // 처리
            ReceiveTradeCBData convertCBData = cbData as ReceiveTradeCBData;
            switch((GLEnum.NT_ResultCode)convertCBData.TradeResCode) {
                // Receiving stores the new preference point and floats the received gold, floored
                // to a whole number.
                case GLEnum.NT_ResultCode.SUCCESS:
                    // 변경된 선호도 갱신
                    SetPreferPoint(convertCBData.TradePreferPoint);
                    // 연출 제작
                    ShowReceiveTradeEffect(convertCBData.TradeGoldCount);
                    break;
                case GLEnum.NT_ResultCode.LANDDATA_INVALIDATE_ERROR:
                case GLEnum.NT_ResultCode.NOT_FOUND_RELATION_DATA:
                case GLEnum.NT_ResultCode.RELATION_DATA_INVALIDATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidTargetAlertCallBack);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// 교역 즉시 완료 서버통신 콜백
    /// </summary>
    /// <param name="cbData">수신 받은 데이터</param>
    private void ImmediateTradeCallBack(CommonCBData cbData) {
        if(GL.Inst.CheckNTCommonCBData(cbData) == true) {
            // 로딩 팝업 닫기
            GL.Inst.HideLoadingPopup();
            // 처리
            ImmediateTradeCBData convertCBData = cbData as ImmediateTradeCBData;
            switch((GLEnum.NT_ResultCode)convertCBData.TradeResCode) {
                // Success makes no local UI change here and does not re-run SetUpdateUIData.
                case GLEnum.NT_ResultCode.SUCCESS:
                    // 대표 영지 이벤트는 User Data에서 Dia갱신 Message를 받고 발생
                    break;
                // The server may still reject for diamonds even though ImmediateConfirmCallBack
                // checked them locally.
                case GLEnum.NT_ResultCode.NOT_ENOUGH_DIAMOND:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
                    break;
                // Only NOT_FOUND_RELATION_DATA leads to the invalid-target alert here; the other
                // invalid-target codes fall through to the generic alert.
                case GLEnum.NT_ResultCode.NOT_FOUND_RELATION_DATA:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidTargetAlertCallBack);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// 교역 취소 서버통신 콜백
    /// </summary>
    /// <param name="cbData">수신 받은 데이터</param>
    private void CancelTradeCallBack(CommonCBData cbData) {
        if(GL.Inst.CheckNTCommonCBData(cbData) == true) {
            // 로딩 팝업 닫기
            GL.Inst.HideLoadingPopup();
            // 처리
            CancelTradeCBData convertCBData = cbData as CancelTradeCBData;
            // Cancel results are read from CancelResCode rather than TradeResCode. Success only
            // refreshes the preference point, with no reward effect.
            switch((GLEnum.NT_ResultCode)convertCBData.CancelResCode) {
                case GLEnum.NT_ResultCode.SUCCESS:
                    // 변경된 선호도 갱신
                    SetPreferPoint(convertCBData.TradePreferPoint);
                    break;
                case GLEnum.NT_ResultCode.LANDDATA_INVALIDATE_ERROR:
                case GLEnum.NT_ResultCode.NOT_FOUND_RELATION_DATA:
                case GLEnum.NT_ResultCode.RELATION_DATA_INVALIDATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidTargetAlertCallBack);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// 교역 긴급 종료 서버통신 콜백
    /// </summary>
    /// <param name="cbData">수신 받은 데이터</param>
    private void QuickSaleTradeCallBack(CommonCBData cbData) {
        if(GL.Inst.CheckNTCommonCBData(cbData) == true) {
            // 로딩 팝업 닫기
            GL.Inst.HideLoadingPopup();
            // 처리
            QuickSaleTradeCBData convertCBData = cbData as QuickSaleTradeCBData;
            switch((GLEnum.NT_ResultCode)convertCBData.TradeResCode) {
                // Quick sale ends the outgoing trade and pays gold, so success mirrors the receive
                // path: new preference point, then the floored gold effect.
                case GLEnum.NT_ResultCode.SUCCESS:
                    // 변경된 선호도 갱신
                    SetPreferPoint(convertCBData.TradePreferPoint);
                    // 연출 제작
                    ShowReceiveTradeEffect(convertCBData.TradeGoldCount);
                    break;
                // QUICKSALE_AVAILIABLE_OVER is grouped with the invalid-target codes, so
                // dismissing its alert also requests a list refresh.
                case GLEnum.NT_ResultCode.QUICKSALE_AVAILIABLE_OVER:
                case GLEnum.NT_ResultCode.LANDDATA_INVALIDATE_ERROR:
                case GLEnum.NT_ResultCode.NOT_FOUND_RELATION_DATA:
                case GLEnum.NT_ResultCode.RELATION_DATA_INVALIDATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidTargetAlertCallBack);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// 대상 정보 오류 팝업 확인 콜백 함수
    /// </summary>
    /// <param name="ok"></param>
    protected virtual void InvalidTargetAlertCallBack(bool ok) {
        // 확인시 리스트 갱신
        if(m_RequestNeighborListCallBack != null) {
            // The refresh runs whatever the ok value is; with no registered callback nothing
            // happens. The method is virtual, so a subclass can handle the refresh differently.
            m_RequestNeighborListCallBack();
        }
    }
    #endregion // Event Handling - Button
    /// <summary>
    /// 영지관계 팝업에서 상대 대표 영웅의 인사말을 가져오는 함수
    /// 수정한 인사말 우선                    
    /// </summary>
    private void SetGreetingMessageUI() {
        // An edited greeting in the land data wins; a null or empty one falls back to the lord
        // hero's own Greeting.
        m_NoticeLabel.text = string.IsNullOrEmpty(m_LandData.LordHeroGreeting) ? m_LandData.LordHeroData.Greeting : m_LandData.LordHeroGreeting;
        // Greeting Tween

        float spriteWidth = MIN_NOTICE_WIDTH;
        float spriteHeight = m_NoticeSprite.width;

        // Short greetings get a bubble MIN_NOTICE_WIDTH wide and a label 20 narrower, that is 200
        // and 180.
        if(m_NoticeLabel.printedSize.x < MIN_NOTICE_WIDTH) {
            GL.Inst.StretchUIWidget(m_NoticeSprite, spriteHeight, spriteWidth);
            GL.Inst.StretchUIWidget(m_NoticeLabel, MIN_NOTICE_WIDTH - 20.0f);
        } else {
            // Longer greetings size the bubble to the text plus padding, with caps: width by the
            // left anchor's distance to its offset, height at 150. The label then wraps at 90% of
            // the bubble width. A 300 × 40 printed label with a 500 cap gives width 320, height 73
            // and label width 288.
            spriteWidth = Math.Min(m_NoticeLabel.printedSize.x + GAP_WIDTH_POPUP, -m_AnchorLObj.transform.localPosition.x + m_AnchorLOffsetObj.transform.localPosition.x);
            spriteHeight = Math.Min(m_NoticeLabel.printedSize.y + GAP_HEIGHT_POPUP, 150.0f);
            GL.Inst.StretchUIWidget(m_NoticeSprite, spriteHeight, spriteWidth);
            GL.Inst.StretchUIWidget(m_NoticeLabel, spriteWidth * 0.9f);
        }

        Vector2 pos = m_NoticeUIObj.transform.localPosition;
        // The bubble's x is the left anchor plus its offset, plus half the bubble sprite's height
        // and a fixed 175; y keeps its value. Because pos is a Vector2, assigning it back sets z
        // to 0.
        pos.x = m_AnchorLObj.transform.localPosition.x + m_AnchorLOffsetObj.transform.localPosition.x
                + m_NoticeSprite.height / 2.0f + 175.0f;
        m_NoticeUIObj.transform.localPosition = pos;

        float fromScale = 0.5f;
        float fromAlpha = 0.3f;
        float toAlpha = 1.0f;
        // The wait before fading out grows with greeting length: 1.5 plus 4.5 scaled by length
        // over MaxCharHeroGreeting. A 40-character greeting with a maximum of 80 waits 1.5 + 0.5 ×
        // 4.5 = 3.75.
        float wateForFadeoutTime = 1.5f + ((float) m_NoticeLabel.text.Length / (float) DM.Inst.ManageData.MaxCharHeroGreeting) * 4.5f;

        // Pop-in runs scale 0.5 to 1 here and alpha 0.3 to 1 just below, both 0.2 long and
        // ignoring time scale.
        m_tweenScale = m_NoticeUIObj.AddComponent<TweenScale>();
        m_tweenScale.from = Vector3.one * fromScale;
        m_tweenScale.to = Vector3.one;
        m_tweenScale.duration = 0.2f;
        m_tweenScale.method = UITweener.Method.Linear;
        m_tweenScale.ignoreTimeScale = true;
        m_tweenAlpha = m_NoticeUIObj.AddComponent<TweenAlpha>();
        m_tweenAlpha.from = fromAlpha;
        m_tweenAlpha.to = toAlpha;
        m_tweenAlpha.duration = 0.2f;
        m_tweenAlpha.method = UITweener.Method.Linear;
        m_tweenAlpha.ignoreTimeScale = true;

        // 시간이 지나면 사라지기 Tween
        m_tweenAlpha2 = m_NoticeUIObj.AddComponent<TweenAlpha>();
        // Fades the bubble object from 1 to 0 over 0.2, starting after the reading delay.
        m_tweenAlpha2.from = 1.0f;
        m_tweenAlpha2.to = 0.0f;
        m_tweenAlpha2.delay = wateForFadeoutTime;
        m_tweenAlpha2.duration = 0.2f;
        m_tweenAlpha2.method = UITweener.Method.Linear;
        m_tweenAlpha2.ignoreTimeScale = true;

        // 시간이 지나면 인사말 숨기기
        m_tweenAlpha3 = m_NoticeLabelObj.AddComponent<TweenAlpha>();
        // A separate fade on the label itself with the same delay; its completion is the signal
        // used to hide and rewind the bubble.
        m_tweenAlpha3.from = 1.0f;
        m_tweenAlpha3.to = 0.0f;
        m_tweenAlpha3.delay = wateForFadeoutTime;
        m_tweenAlpha3.duration = 0.2f;
        m_tweenAlpha3.method = UITweener.Method.Linear;
        m_tweenAlpha3.ignoreTimeScale = true;
        // NGUI calls HideGreetingMessage on this GameObject by name when the label fade finishes,
        // so the method name must stay in sync with this string.
        m_tweenAlpha3.eventReceiver = this.gameObject;
        m_tweenAlpha3.callWhenFinished = "HideGreetingMessage";

        // The bubble starts hidden; it is shown only through ShowGreetingMessage, which rewinds
        // the tweens first.
        m_NoticeUIObj.SetActive(false);
    }

    /// <summary>
    /// Runs from the label fade's finish event and from ShowGreetingMessage. It hides the bubble,
    /// rewinds all four tweens to their start values and re-enables them, so the next activation
    /// replays pop-in, delay and fade. The tweens must already exist, which SetGreetingMessageUI
    /// ensures during Awake.
    /// </summary>
    private void HideGreetingMessage()
    {
        m_NoticeUIObj.SetActive(false);

        m_tweenScale.ResetToBeginning();
        m_tweenAlpha.ResetToBeginning();
        m_tweenAlpha2.ResetToBeginning();
        m_tweenAlpha3.ResetToBeginning();

        m_tweenScale.enabled = true;
        m_tweenAlpha.enabled = true;
        m_tweenAlpha2.enabled = true;
        m_tweenAlpha3.enabled = true;
    }

    private void ShowGreetingMessage()
    {
        // Rewinding first means a greeting requested while an earlier one is still showing
        // restarts from the beginning instead of continuing mid-fade.
        HideGreetingMessage();
        // Activating after the rewind lets the pop-in and the delayed fades play from their start
        // values.
        m_NoticeUIObj.SetActive(true);
    }
}
