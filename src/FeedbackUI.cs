/*
 * Shows a dimmed, click-to-close popup in one of two styles: a short feedback message (building
 * deployment, patrol, kingdom attack or dispatch) or a report summary with building, patrol and
 * gift counts. Init instantiates the prefab, caches its children and subscribes to popup and scene
 * callbacks. Each show path sets m_IsCreate and m_IsShow, adds NGUI tweens that fade and bounce
 * the panel in after a delay, and starts an auto-hide coroutine once the fade-in finishes. A
 * background click or the timer reverses the background fade and slides the panel up; the hide end
 * callback deactivates everything and clears m_IsCreate. Closing a feedback message re-runs
 * CheckReport so stored counts appear next; closing a report zeroes the counts and, when gifts
 * were stored, flies an item copy toward the mail button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FeedbackUI : MonoBehaviour
{
    #region Define
    // 리소스 로드할 경로
    const string SCENE_RES_PATH = "Prefabs/UI/";

    // 이펙트창 이름
    const string EFFECT_PANEL_NAME = "FeedbackUI";

    // 보고소 최대보관 개수
    const long MAX_REPORT_COUNT = 9999;

    /// <summary>
    /// Seconds the feedback tweens wait before starting, and the delay before the effect sound, so
    /// the panel is active but fully transparent for its first 0.5 s.
    /// </summary>
    const float EFFECT_DELAY    = 0.5f;
    // 메시지 팝업이 나타나는 시간
    const float EFFECT_TIME     = 0.3f;

    // Scale 크기
    const float EFFECT_START_SCALE = 0.8f;

    // BG 알파값
    const float BG_ALPHA = 0.5f;

    // 보고서 이펙트 딜레이
    const float REPORT_TIME = 0.5f;

    // 보고서 획득이펙트 시간
    const float GIFT_EFFECT_TIME    = 1f;
    // 자동으로 닫히는 시간
    const float AUTO_HIDE_DELAY     = 2f;

    /// <summary>
    /// Seconds the report stays fully visible after its fade-in before AutoHideReportCoroutine
    /// closes it.
    /// </summary>
    const float AUTO_HIDE_REPORT    = 2f;

    // 나타나는 방향
    const int HIDE_Y_OFFSET = 10;
    #endregion

    #region Fields
    // 부모 게임오브젝트
    private GameObject m_FeedbackPanelObj;

    // BG
    private GameObject m_BGSpriteObj;

    // 피드백 스프라이트
    private GameObject m_FeedbackSpriteObj;
    // 피드백 라벨
    private GameObject m_FeedbackLabelObj;
    // 피드백 FG
    private GameObject m_FeedbackFGSpriteObj;

    // 이펙트 부모 노드
    private GameObject m_EffectParentObj;
    // 보상 이펙트 아이템 원본
    private GameObject m_EffectItemSrcObj;
    
    // 보고서 스프라이트
    private GameObject m_ReportSpriteObj;
    /// <summary>
    /// Report panel children, found by path under ReportSprite in FindGameObjects.
    /// </summary>
    private GameObject m_ReportFGSpriteObj;
    private GameObject m_ReportLabelObj;
    private GameObject m_BuildReportInfoLabelObj;
    private GameObject m_BuildReportCountLabelObj;
    private GameObject m_PatrolReportInfoLabelObj;
    private GameObject m_PatrolReportCountLabelObj;

    /// <summary>
    /// Gift row root; CheckReport activates it only when the stored gift count is above zero.
    /// </summary>
    private GameObject m_GiftReportObj;
    private GameObject m_GiftReportInfoLabelObj;
    private GameObject m_GiftdReportCountLabelObj;


    // BG
    private UISprite m_BGSprite;
    /// <summary>
    /// Collider on the background, sized to the screen in DoStretch so a click anywhere reaches
    /// OnBGClick.
    /// </summary>
    private BoxCollider m_BGBoxCollider;

    // 피드백 스프라이트
    private UISprite m_FeedbackSprite;
    // 피드백 FG
    private UISprite m_FeedbackFGSprite;
    // 피드백 라벨
    private UILabel m_FeedbackLabel;

    // 보고서 스프라이트
    private UISprite m_ReportSprite;
    private UISprite m_ReportFGSprite;
    private UILabel m_ReportLabel;
    private UILabel m_BuildReportInfoLabel;
    private UILabel m_BuildReportCountLabel;
    private UILabel m_PatrolReportInfoLabel;
    private UILabel m_PatrolReportCountLabel;
    private UILabel m_GiftReportInfoLabel;
    private UILabel m_GiftdReportCountLabel;



    /// <summary>
    /// 생성 상태
    /// </summary>
    private bool                m_IsCreate;
    /// <summary>
    /// 보여지는 상태
    /// </summary>
    private bool                m_IsShow;
    /// <summary>
    /// 전투중이거나 전투 준비중일때 닫기 버튼 체크
    /// </summary>
    private bool                m_IsStopAction;

    // PlayReverse를 별도로 생성하여 저장
    private List<UITweener>     m_TweenList;

    // 시간 후에 닫히도록 코루틴으로 설정 중지 시키는 데 사용
    private Coroutine           m_AutoHideCoroutine;

    // 메시지가 계속 변경되서 초기 메시지 따로 보관
    private Vector3             m_FeedDefaultPos;

    // 메시지 보관 변수
    private string              m_Messsage;
    // 유닛 보고서 보관 변수
    private int                 m_StoredReport;
    // 유닛 보고서 보관 변수
    private int                 m_StoredPatrol;
    // 보상보고서 보관 변수
    private int                 m_StoredGift;

    /// <summary>
    /// Report panel position captured right after the prefab loads; ShowReport moves the panel back
    /// to it and SetHideReport slides up from it.
    /// </summary>
    private Vector3             m_ReportDefaultPos;

    // 이펙트 아이템 추가 오브젝트
    private Queue<GameObject>   m_EffectItemObjList;
    // 삭제 아이템 오브젝트
    private Queue<GameObject>   m_DestroyItemObjList;

    // 아틀라스 정보
    private UIAtlas             m_FeedbackAtlas;

    // 보상 이미지 파일명 보관
    private string              m_ReportItemProfileSpriteName;

    // 유저 정보
    private UserInfoData        m_UserInfoData;
    #endregion

    /// <summary>
    /// Which panel is currently up; OnBGClick uses it to choose between HideFeedback and
    /// HideReport.
    /// </summary>
    private UIStyle             m_UIStyle;
    private enum UIStyle        { Feedback, Report }

    #region Init
    /// <summary>
    /// Must run once before any Show or Update method, since those use the cached objects, tween
    /// list and queues created here.
    /// </summary>
    public void Init()
    {
        this.m_IsCreate = false;
        this.m_IsShow = false;
        this.m_IsStopAction = false;

        this.m_TweenList = new List<UITweener>();
        this.m_AutoHideCoroutine = null;

        this.m_FeedDefaultPos = Vector3.zero;
        this.m_Messsage = string.Empty;
        this.m_UIStyle = UIStyle.Feedback;

        this.m_ReportDefaultPos = Vector3.zero;

        this.m_EffectItemObjList = new Queue<GameObject>();
        this.m_DestroyItemObjList = new Queue<GameObject>();

        this.m_ReportItemProfileSpriteName = null;

        // FindGameObjects has to run first because InitScripts and DoStretch use the background
        // object, sprite and collider it caches.
        FindGameObjects();
        InitScripts();

        DoStretch();

        // Closing a popup schedules a delayed report check, and any scene change hides the panel
        // at once.
        GL.Inst.PopupMgr.PopupChangeCallBack += PopupChangeCallBack;
        GL.Inst.SceneMgr.SceceUpdateCallback += SceceUpdateCallback;
    }

    public void UpdateReportData(int deployCnt, int patrolCnt, int giftCnt)
    {
        // 데이터를 있어도 보여주지 않는 상태에서 보고 없애버리는 경우를 대비해서
        this.m_StoredPatrol = patrolCnt;
        this.m_StoredReport = deployCnt;
        this.m_StoredGift = giftCnt;

        // Each call starts its own one-second coroutine, so several calls within a second lead to
        // several CheckReport calls; once one of them opens the report, the rest return on the
        // m_IsShow or m_IsCreate guard.
        base.StartCoroutine(DelayCheckReport());
    }

    private IEnumerator DelayCheckReport()
    {
        yield return new WaitForSeconds(1f);

        CheckReport();
    }

    /// <summary>
    /// True only in the territory, kingdom and world scenes and only after MainUIManager has
    /// initialised; any other scene type leaves can_show false.
    /// </summary>
    private bool CanShowFeed()
    {
        bool can_show = false;

        switch (GL.Inst.SceneMgr.CurrSceneType)
        {
        case GLEnum.SceneType.TerritoryScene:
        case GLEnum.SceneType.KingdomScene:
        case GLEnum.SceneType.WorldScene:
            
            can_show = true;
            break;
        }

        return MainUIManager.IsInit && can_show;
    }
    #endregion

    #region Check
    /// <summary>
    /// Runs after UpdateReportData, after a popup closes and after a feedback message finishes
    /// hiding; each guard returns early, so a report appears only when every condition holds at
    /// that moment.
    /// </summary>
    private void CheckReport()
    {
        // 피드백창 보여주지는 씬인지 체크
        if (CanShowFeed() == false) return;

        // 보고서 데이터가 있을 때
        if (this.m_StoredPatrol == 0 && this.m_StoredReport == 0 && this.m_StoredGift == 0) return;
            
        // 팝업이 있으면 안보여주게
        if (GL.Inst.PopupMgr.HasPopup()) return;

        // 이미 나타나는 중이거나 나타있으면 보여주지 말자
        if (this.m_IsShow || this.m_IsCreate) return;

        // Labels are refilled on every show from the local string manager.
        this.m_BuildReportInfoLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FeedReportBuilding);
        this.m_PatrolReportInfoLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FeedReportPatrol);
        this.m_GiftReportInfoLabel.text         = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FeedReportGift);

        // Each count is passed to StringUtil.GetCountString together with the 9999 cap; the gift
        // count uses a second format string.
        this.m_BuildReportCountLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FeedReportCntFormat, StringUtil.GetCountString(MAX_REPORT_COUNT, this.m_StoredReport));
        this.m_PatrolReportCountLabel.text      = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FeedReportCntFormat, StringUtil.GetCountString(MAX_REPORT_COUNT, this.m_StoredPatrol));
        this.m_GiftdReportCountLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FeedReportCntFormat2, StringUtil.GetCountString(MAX_REPORT_COUNT, this.m_StoredGift));

        // For counts of build 3, patrol 0 and gift 0, the two upper rows show 3 and 0 and the gift
        // row is hidden.
        this.m_GiftReportObj.SetActive(this.m_StoredGift > 0);

        // 보고서 이펙트를 보여준다
        ShowReportUI();
    }

    /// <summary>
    /// 피드백 메시지 표시
    /// </summary>
    /// <param name="buildingData">건물 데이타</param>
    /// <param name="heroData">장수 데이타</param>
    /// <param name="deployTime">배치 시간</param>
    public void ShowFeedbackBuildingUI(BuildingData buildingData, TerritoryHeroData heroData, DateTime deployTime)
    {
        // User info is re-read on every call, so the nickname used for the hero unit name is the
        // current one.
        this.m_UserInfoData = DM.Inst.UserInfoData;

        string heroUnitName = DM.Inst.GetHeroUnitName(heroData, this.m_UserInfoData.NickName);
        this.m_Messsage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FeedbackBuildingDeploy, heroUnitName, buildingData.Name);

        // Icon is picked from the feedback type: Deploy here, Patrol and Action in the methods
        // below.
        this.m_FeedbackSprite.spriteName = SNConst.GetFeedbackSpriteName(GLEnum.FeedbackType.Deploy);

        // If a panel is already created, ShowFeedbackUI returns, so this message is stored in
        // m_Messsage but never shown; messages are not queued.
        ShowFeedbackUI();
    }

    public void ShowFeedbackPatrolUI()
    {
        this.m_Messsage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FeedbackPatrol);

        this.m_FeedbackSprite.spriteName = SNConst.GetFeedbackSpriteName(GLEnum.FeedbackType.Patrol);

        ShowFeedbackUI();
    }

    /// <summary>
    /// Only Attack and Dispatch actions produce feedback; any other action type returns without
    /// changes.
    /// </summary>
    public void ShowFeedbackAction(KingdomActionData.ReqData actionReqData)
    {
        if (actionReqData.ActionType == GLEnum.KingdomActionType.Attack ||
            actionReqData.ActionType == GLEnum.KingdomActionType.Dispatch)
        {
            // An attack on one of the listed land types returns without a message; a dispatch, or
            // an attack with no target land data, always goes on to show feedback.
            if (actionReqData.ActionType == GLEnum.KingdomActionType.Attack &&
                actionReqData.TargetLandData != null)
            {
                switch(actionReqData.TargetLandData.LandType)
                {
                case GLEnum.KingdomLandType.Crack:
                case GLEnum.KingdomLandType.MarketVil:
                case GLEnum.KingdomLandType.MineVil:
                case GLEnum.KingdomLandType.LoggingVil:
                case GLEnum.KingdomLandType.TradingVil:
                case GLEnum.KingdomLandType.FarmVil:
                case GLEnum.KingdomLandType.BigCrack:
                case GLEnum.KingdomLandType.TradingVil2:
                    // 균열은 출진을 받더라도. 펜딩되지 않는다
                    return;
                }
            }

            this.m_UserInfoData = DM.Inst.UserInfoData;

            string heroUnitName = DM.Inst.GetHeroUnitName(actionReqData.MasterHero, this.m_UserInfoData.NickName);
            this.m_Messsage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FeedbackAttack, heroUnitName);

            this.m_FeedbackSprite.spriteName = SNConst.GetFeedbackSpriteName(GLEnum.FeedbackType.Action);

            ShowFeedbackUI();
        }
    }
    #endregion
    
    #region Show
    /// <summary>
    /// Report counterpart of ShowFeedbackUI: loads the atlas on first use, sets the title, marks
    /// the panel created and shown, closes the building menu and starts the fade-in.
    /// </summary>
    private void ShowReportUI()
    {
        // 이미 생성되었다면 건너띈다
        if (this.m_IsCreate) return;

        // 스프라이트 정보 변경
        if (this.m_FeedbackAtlas == null) SetSpriteAtlas();

        this.m_ReportLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FeedbackReport);

        // Setting the style before showing makes a background click route to HideReport.
        this.m_UIStyle = UIStyle.Report;

        // 생성된 상태 체크 보여주게 
        this.m_IsCreate = this.m_IsShow = true;
        // 거의 전투라면 체크
        this.m_IsStopAction = false;

        // Closes the building detail menu when it allows it, before the panel animates in.
        HideBuildingMenu();

        ShowReport();
    }

    /// <summary>
    /// Same gate as ShowReportUI; the first show of either style loads the atlas, so both panels
    /// share it afterwards.
    /// </summary>
    private void ShowFeedbackUI()
    {
        // 이미 생성되었다면 건너띈다
        if (this.m_IsCreate) return;

        // 스프라이트 정보 변경
        if (this.m_FeedbackAtlas == null) SetSpriteAtlas();

        this.m_UIStyle = UIStyle.Feedback;

        // 생성된 상태 체크 보여주게 
        this.m_IsCreate = this.m_IsShow = true;
        // 거의 전투라면 체크
        this.m_IsStopAction = false;

        HideBuildingMenu();
        // SetInfoData has to come before ShowFeedback, because the scale tween there starts from
        // the 0.8 scale that SetInfoData writes.
        SetInfoData();
        ShowFeedback();
    }
    #endregion

    #region CallBack
    /// <summary>
    /// 팝업 상태에 변경이 있을 때 호출 되는 함수
    /// </summary>
    /// <param name="isPopup">변경 상태</param>
    private void PopupChangeCallBack(bool isPopup)
    {
        // Only the closing of a popup matters; while a popup is open CheckReport would refuse
        // anyway.
        if (isPopup == false)
        {
            // Waits one second, then retries the report so counts held back by the popup appear
            // afterwards.
            base.StartCoroutine(DelayPopupCallBack());
        }
    }

    /// <summary>
    /// 씬 업데이트가 완료 되었을 때 실행되는 콜백 함수
    /// </summary>
    private void SceceUpdateCallback(GLEnum.SceneType beforeScene, GLEnum.SceneType afterScene)
    {
        // Both scene arguments are ignored; every completed scene update hides the panel without
        // animation.
        HideImmediate();
    }

    private IEnumerator DelayPopupCallBack()
    {
        yield return new WaitForSeconds(1f);

        CheckReport();
    }
    #endregion

    #region FindGameObjects
    private void FindGameObjects()
    {
        // Loads Prefabs/UI/FeedbackUI, clones it and hangs it under the game UI root; each Find
        // below depends on this prefab's child names, and a missing child throws at .gameObject.
        this.m_FeedbackPanelObj = Instantiate(Resources.Load(SCENE_RES_PATH + EFFECT_PANEL_NAME)) as GameObject;
        this.m_FeedbackPanelObj.name = EFFECT_PANEL_NAME;
        this.m_FeedbackPanelObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        this.m_BGSpriteObj              = this.m_FeedbackPanelObj.transform.Find("BGSprite").gameObject;
        this.m_FeedbackSpriteObj        = this.m_FeedbackPanelObj.transform.Find("FeedbackSprite").gameObject;
        this.m_FeedbackLabelObj         = this.m_FeedbackPanelObj.transform.Find("FeedbackSprite/FeedbackLabel").gameObject;
        this.m_FeedbackFGSpriteObj      = this.m_FeedbackPanelObj.transform.Find("FeedbackSprite/FGSprite").gameObject;

        this.m_EffectParentObj          = this.m_FeedbackPanelObj.transform.Find("EffectParent").gameObject;
        this.m_EffectItemSrcObj         = this.m_EffectParentObj.transform.Find("EffectItem").gameObject;

        
        this.m_ReportSpriteObj          = this.m_FeedbackPanelObj.transform.Find("ReportSprite").gameObject;
        this.m_ReportLabelObj           = this.m_FeedbackPanelObj.transform.Find("ReportSprite/ReportLabel").gameObject;
        this.m_ReportFGSpriteObj        = this.m_FeedbackPanelObj.transform.Find("ReportSprite/FGSprite").gameObject;

        this.m_BuildReportInfoLabelObj  = this.m_ReportSpriteObj.transform.Find("BuildReport/InfoLabel").gameObject;
        this.m_BuildReportCountLabelObj = this.m_ReportSpriteObj.transform.Find("BuildReport/CountLabel").gameObject;
        this.m_PatrolReportInfoLabelObj = this.m_ReportSpriteObj.transform.Find("PatrolReport/InfoLabel").gameObject;
        this.m_PatrolReportCountLabelObj= this.m_ReportSpriteObj.transform.Find("PatrolReport/CountLabel").gameObject;

        this.m_GiftReportObj            = this.m_ReportSpriteObj.transform.Find("Gift").gameObject;
        this.m_GiftReportInfoLabelObj   = this.m_GiftReportObj.transform.Find("InfoLabel").gameObject;
        this.m_GiftdReportCountLabelObj = this.m_GiftReportObj.transform.Find("CountLabel").gameObject;


        this.m_BGSprite                 = this.m_BGSpriteObj.GetComponent<UISprite>();
        this.m_BGBoxCollider            = this.m_BGSpriteObj.GetComponent<BoxCollider>();

        this.m_FeedbackSprite           = this.m_FeedbackSpriteObj.GetComponent<UISprite>();
        this.m_FeedbackFGSprite         = this.m_FeedbackFGSpriteObj.GetComponent<UISprite>();
        this.m_FeedbackLabel            = this.m_FeedbackLabelObj.GetComponent<UILabel>();

        this.m_ReportSprite             = this.m_ReportSpriteObj.GetComponent<UISprite>();
        this.m_ReportFGSprite           = this.m_ReportFGSpriteObj.GetComponent<UISprite>();
        this.m_ReportLabel              = this.m_ReportLabelObj.GetComponent<UILabel>();


        this.m_BuildReportInfoLabel     = this.m_BuildReportInfoLabelObj.GetComponent<UILabel>();
        this.m_BuildReportCountLabel    = this.m_BuildReportCountLabelObj.GetComponent<UILabel>();
        this.m_PatrolReportInfoLabel    = this.m_PatrolReportInfoLabelObj.GetComponent<UILabel>();
        this.m_PatrolReportCountLabel   = this.m_PatrolReportCountLabelObj.GetComponent<UILabel>();

        this.m_GiftReportInfoLabel      = this.m_GiftReportInfoLabelObj.GetComponent<UILabel>();
        this.m_GiftdReportCountLabel    = this.m_GiftdReportCountLabelObj.GetComponent<UILabel>();


        // 보이지 않게 설정
        this.m_BGSpriteObj.SetActive(false);
        // Both panels and the background start inactive until a show method enables them.
        this.m_FeedbackSpriteObj.SetActive(false);
        this.m_ReportSpriteObj.SetActive(false);

        // 이펙트용 이미지도 보이지 않게
        this.m_EffectItemSrcObj.SetActive(false);

        // Positions are read straight after instantiation, before any tween moves the panels, so
        // hides always slide from the prefab layout.
        this.m_FeedDefaultPos = this.m_FeedbackSpriteObj.transform.localPosition;
        this.m_ReportDefaultPos = this.m_ReportSpriteObj.transform.localPosition;

    }
    #endregion

    #region Init Event Delegate
    private void InitScripts()
    {
        // The handler is passed by name, so the string has to match the OnBGClick method.
        GL.Inst.InstallButtonEvent(this.m_BGSpriteObj, this, "OnBGClick");
    }
    #endregion

    #region sprite Atlas
    /// <summary>
    /// Runs lazily on the first show: loads the feedback atlas, assigns it to all four sprites,
    /// sets the fixed frame and report sprite names, and caches the report reward item's profile
    /// sprite name for the gift effect.
    /// </summary>
    private void SetSpriteAtlas()
    {
        // 로딩 이미지 아틀라스 로딩
        this.m_FeedbackAtlas = GL.Inst.LoadResMgrFeedbackProfileAtlas();

        // 메시지 창
        this.m_FeedbackSprite.atlas    = m_FeedbackAtlas;
        // 보고서 창
        this.m_ReportSprite.atlas      = m_FeedbackAtlas;

        this.m_FeedbackFGSprite.atlas  = m_FeedbackAtlas;
        this.m_ReportFGSprite.atlas     = m_FeedbackAtlas;

        this.m_FeedbackFGSprite.spriteName = "BigFrame";
        this.m_ReportFGSprite.spriteName = "BigFrame";

        // 보고서 스프라이트 이름 설정
        this.m_ReportSprite.spriteName = "Report";


        // 보고서 이펙트 이미지명 설정
        var reportItemData = DM.Inst.GetHeroItemData(DM.Inst.ManageData.ReportRewardItemID);

        // If no item data is found, the cached name stays null and ShowReportEffect falls back to
        // a fixed sprite name.
        if (reportItemData != null)
        {
            this.m_ReportItemProfileSpriteName = reportItemData.ProfileSpriteName;
        }
    }
    #endregion

    #region Do Stretch
    /// <summary>
    /// For a 1280 by 720 UI camera the background widget becomes 1330 by 770, overhanging each
    /// edge, while the collider matches the screen at 1280 by 720.
    /// </summary>
    private void DoStretch()
    {
        Vector2 stretch = GL.Inst.UICameraScreenSize;

        GL.Inst.StretchUIWidget(this.m_BGSprite, stretch.x + 50f, stretch.y + 50f);
        this.m_BGBoxCollider.size = stretch;
    }
    #endregion

    #region Event Handler
    private void OnBGClick()
    {
        // Any style other than Feedback is handled as a report.
        if (this.m_UIStyle == UIStyle.Feedback)
        {
            HideFeedback();
        }
        else
        {
            HideReport();
        }
        
    }
    #endregion


    #region Set Info Data
    private void SetInfoData()
    {
        // Starting at alpha 0 and scale 0.8 lets the tweens in ShowFeedback fade in and grow the
        // panel to full size.
        this.m_FeedbackSprite.alpha = 0f;
        this.m_FeedbackSpriteObj.transform.localScale = new Vector3(EFFECT_START_SCALE, EFFECT_START_SCALE, EFFECT_START_SCALE);
        this.m_FeedbackSpriteObj.transform.localPosition = this.m_FeedDefaultPos;
        // A null message is shown as empty text.
        this.m_FeedbackLabel.text = this.m_Messsage == null ? string.Empty : this.m_Messsage;
        

        // 자동으로 닫히는 코루틴이 있다면 취소를 한다
        if (this.m_AutoHideCoroutine != null)
        {
            // Stops any auto-hide left over from an earlier message so it cannot close this one
            // early.
            StopCoroutine(this.m_AutoHideCoroutine);
            this.m_AutoHideCoroutine = null;
        }
    }

    #endregion

    #region 메시지 On/Off
    /// <summary>
    /// Sound and tweens share the 0.5 s delay. Only the background tween goes into m_TweenList, so
    /// the hide path can reverse it; the panel's own tweens are destroyed and replaced on hide.
    /// </summary>
    private void ShowFeedback()
    {
        // 소리 루틴
        base.StartCoroutine(DelayEffectSound());

        // 보이게 한다.
        this.m_BGSpriteObj.SetActive(true);
        this.m_FeedbackSpriteObj.SetActive(true);

        TweenAlpha bg_alpha = this.m_BGSpriteObj.AddComponent<TweenAlpha>();
        bg_alpha.delay          = EFFECT_DELAY;
        bg_alpha.duration       = EFFECT_TIME;
        bg_alpha.from           = 0f;
        bg_alpha.to             = BG_ALPHA;
        this.m_TweenList.Add(bg_alpha);

        TweenAlpha tweenAlpha   = this.m_FeedbackSpriteObj.AddComponent<TweenAlpha>();
        tweenAlpha.delay        = EFFECT_DELAY;
        tweenAlpha.duration     = EFFECT_TIME;
        tweenAlpha.from         = 0f;
        tweenAlpha.to           = 1f;
        // Only the alpha tween's finish starts the auto-hide, about 0.8 s after showing (0.5 s
        // delay plus 0.3 s fade).
        tweenAlpha.AddOnFinished(OnAnimationEndCallBack);

        TweenScale tweenScale   = this.m_FeedbackSpriteObj.AddComponent<TweenScale>();
        tweenScale.delay        = EFFECT_DELAY;
        tweenScale.duration     = EFFECT_TIME;
        // Reads the 0.8 scale that SetInfoData just set, so the bounce runs from 0.8 to 1.
        tweenScale.from         = this.m_FeedbackSpriteObj.transform.localScale;
        tweenScale.to           = Vector3.one;
        tweenScale.method       = UITweener.Method.BounceIn;
    }

    /// <summary>
    /// 닫기 버튼 클릭의 경우
    /// </summary>
    private void HideFeedback()
    {
        // Guards against a click and the timer both running the hide.
        if (this.m_IsShow == false) return;

        // 자동으로 닫히는 코루틴이 있다면 취소를 한다
        if (this.m_AutoHideCoroutine != null)
        {
            StopCoroutine(this.m_AutoHideCoroutine);
            this.m_AutoHideCoroutine = null;
        }

        this.m_IsShow = false;
        SetHideFeedback();
    }

    /// <summary>
    /// Reverses the background tweens with no delay so the dim fades back to 0, then swaps the
    /// panel's tweens for a fade-out and a slide up of HIDE_Y_OFFSET (10) units, both 0.3 s long.
    /// </summary>
    private void SetHideFeedback()
    {
        // 원상 복구시키고
        foreach (var item in this.m_TweenList)
        {
            item.delay = 0f;
            item.PlayReverse();
        }

        // 기존에 설정되어 있던 것 삭제
        UITweener[] components = this.m_FeedbackSpriteObj.GetComponents<UITweener>();
        foreach (var tween in components)
        {
            Destroy(tween);
        }

        // 효과 추가
        TweenAlpha tween_alpha  = this.m_FeedbackSpriteObj.AddComponent<TweenAlpha>();
        tween_alpha.duration    = EFFECT_TIME;
        // Starts from the current alpha, so closing halfway through the fade-in fades out from
        // that level instead of jumping to 1.
        tween_alpha.from        = this.m_FeedbackSprite.alpha;
        tween_alpha.to          = 0f;

        TweenPosition tween_position    = this.m_FeedbackSpriteObj.AddComponent<TweenPosition>();
        tween_position.duration = EFFECT_TIME;
        tween_position.from     = this.m_FeedDefaultPos;
        Vector3 position        = this.m_FeedDefaultPos;
        position.y              += HIDE_Y_OFFSET;
        tween_position.to       = position;
        // When the 0.3 s slide ends, HideFeedbackAnimation deactivates the panel.
        tween_position.AddOnFinished(OnHideAnimationEndCallBack);
    }
    #endregion

    #region Animation 후에 호출 될 함수
    /// <summary>
    /// If the panel was closed before the fade-in ended, m_IsShow is already false and no timer
    /// starts.
    /// </summary>
    private void OnAnimationEndCallBack()
    {
        if (this.m_IsShow)
        {
            // 일정 시간 후에 자동으로 닫히게 설정
            SetAutoHideCoroutine();
        }
    }

    private void OnHideAnimationEndCallBack()
    {
        HideFeedbackAnimation();
    }

    // 자동 클래어 코루틴 설정
    private void SetAutoHideCoroutine()
    {
        // The handle is kept so HideFeedback, SetInfoData and HideImmediate can stop the timer.
        this.m_AutoHideCoroutine = StartCoroutine(AutoHideCoroutine());
    }

    private IEnumerator AutoHideCoroutine()
    {
        // With the 0.8 s fade-in, an untouched message begins to hide about 2.8 s after it was
        // shown.
        yield return new WaitForSeconds(AUTO_HIDE_DELAY);

        HideFeedback();
    }

    // 숨기기
    private void HideFeedbackAnimation()
    {
        // 보이지 않게 설정
        this.m_BGSpriteObj.SetActive(false);
        this.m_FeedbackSpriteObj.SetActive(false);

        // Destroys the background tweens and empties the list so the next show adds a fresh pair.
        foreach (var item in this.m_TweenList)
        {
            Destroy(item);
        }

        this.m_TweenList.Clear();

        // 효과 검색
        UITweener[] components = this.m_FeedbackSpriteObj.GetComponents<UITweener>();
        foreach (var tween in components)
        {
            Destroy(tween);
        }


        // m_IsCreate is cleared only here, after the hide animation, so no new panel can start
        // mid-hide; the CheckReport call that follows then lets stored counts show straight after
        // the message.
        this.m_IsCreate = false;

        // 보고서도 다시 체크 해준다
        CheckReport();
    }
    #endregion


    #region 보고서 On/Off
    /// <summary>
    /// Mirrors ShowFeedback with the REPORT_TIME delay and no sound; alpha and position are reset
    /// here, and the scale tween starts from whatever local scale the report sprite has.
    /// </summary>
    private void ShowReport()
    {
        this.m_ReportSpriteObj.transform.localPosition = this.m_ReportDefaultPos;
        this.m_ReportSprite.alpha = 0f;

        // 보이게 한다.
        this.m_BGSpriteObj.SetActive(true);
        this.m_ReportSpriteObj.SetActive(true);
        

        TweenAlpha bg_alpha = this.m_BGSpriteObj.AddComponent<TweenAlpha>();
        bg_alpha.delay      = REPORT_TIME;
        bg_alpha.duration   = EFFECT_TIME;
        bg_alpha.from       = 0f;
        bg_alpha.to         = BG_ALPHA;
        this.m_TweenList.Add(bg_alpha);

        TweenAlpha tweenAlpha   = this.m_ReportSpriteObj.AddComponent<TweenAlpha>();
        tweenAlpha.delay        = REPORT_TIME;
        tweenAlpha.duration     = EFFECT_TIME;
        tweenAlpha.from         = 0f;
        tweenAlpha.to           = 1f;

        // The fade-in end starts the two-second report auto-hide.
        tweenAlpha.AddOnFinished(OnReportAnimationEndCallBack);

        TweenScale tweenScale   = this.m_ReportSpriteObj.AddComponent<TweenScale>();
        tweenScale.delay        = REPORT_TIME;
        tweenScale.duration     = EFFECT_TIME;
        tweenScale.from         = this.m_ReportSpriteObj.transform.localScale;
        tweenScale.to           = Vector3.one;
        tweenScale.method       = UITweener.Method.BounceIn;
    }

    /// <summary>
    /// 닫기 버튼 클릭의 경우
    /// </summary>
    private void HideReport()
    {
        // Same double-hide guard as HideFeedback.
        if (this.m_IsShow == false) return;

        // 자동으로 닫히는 코루틴이 있다면 취소를 한다
        if (this.m_AutoHideCoroutine != null)
        {
            StopCoroutine(this.m_AutoHideCoroutine);
            this.m_AutoHideCoroutine = null;
        }

        this.m_IsShow = false;
        SetHideReport();
    }

    /// <summary>
    /// Same sequence as SetHideFeedback, applied to the report sprite.
    /// </summary>
    private void SetHideReport()
    {
        // 원상 복구시키고
        foreach (var item in this.m_TweenList)
        {
            item.delay = 0f;
            item.PlayReverse();
        }

        // 기존에 설정되어 있던 것 삭제
        UITweener[] components = this.m_ReportSpriteObj.GetComponents<UITweener>();
        foreach (var tween in components)
        {
            Destroy(tween);
        }

        // 효과 추가
        TweenAlpha tween_alpha = this.m_ReportSpriteObj.AddComponent<TweenAlpha>();
        tween_alpha.duration    = EFFECT_TIME;
        tween_alpha.from        = this.m_ReportSprite.alpha;
        tween_alpha.to          = 0f;

        TweenPosition tween_position    = this.m_ReportSpriteObj.AddComponent<TweenPosition>();
        tween_position.duration = EFFECT_TIME;
        tween_position.from     = this.m_ReportDefaultPos;
        Vector3 position        = this.m_ReportDefaultPos;
        position.y              += HIDE_Y_OFFSET;
        tween_position.to       = position;
        // When the slide ends, HideReportAnimation clears the panel and the counts.
        tween_position.AddOnFinished(OnReportHideAnimationEndCallBack);
    }
    #endregion

    #region Report Animation 후에 호출 될 함수
    /// <summary>
    /// Starts the timer only if the report has not already been closed.
    /// </summary>
    private void OnReportAnimationEndCallBack()
    {
        if (this.m_IsShow)
        {
            // 일정 시간 후에 자동으로 닫히게 설정
            SetAutoHideReportCoroutine();
        }
    }

    private void OnReportHideAnimationEndCallBack()
    {
        HideReportAnimation();
    }

    // 자동 클래어 코루틴 설정
    private void SetAutoHideReportCoroutine()
    {
        // Shares m_AutoHideCoroutine with the feedback timer; only one panel is created at a time,
        // so one handle is enough.
        this.m_AutoHideCoroutine = StartCoroutine(AutoHideReportCoroutine());
    }

    private IEnumerator AutoHideReportCoroutine()
    {
        yield return new WaitForSeconds(AUTO_HIDE_REPORT);

        HideReport();
    }

    // 숨기기
    private void HideReportAnimation()
    {
        // 보이지 않게 설정
        this.m_BGSpriteObj.SetActive(false);
        this.m_ReportSpriteObj.SetActive(false);

        foreach (var item in this.m_TweenList)
        {
            Destroy(item);
        }

        this.m_TweenList.Clear();

        // 효과 검색
        UITweener[] components = this.m_ReportSpriteObj.GetComponents<UITweener>();
        foreach (var tween in components)
        {
            Destroy(tween);
        }

        // Build and patrol counts are zeroed after the report closes, so later checks do not show
        // the same report again.
        this.m_IsCreate = false;


        // 보고서 데이터 갱신
        this.m_StoredReport = 0;
        this.m_StoredPatrol = 0;

        // 보상은 보여준 후에 값을 초기화 해주자
        if (this.m_StoredGift > 0)
        {
            // The gift effect is triggered before the gift count is zeroed; this path does not
            // call CheckReport again.
            ShowReportEffect();
        }
        this.m_StoredGift = 0;
    }
    #endregion

    #region Show Effect
    /// <summary>
    /// Flies a copy of the hidden template item from its position to the mail button; nothing
    /// happens if MainUIManager is not ready or the button is missing.
    /// </summary>
    private void ShowReportEffect()
    {
        GameObject target_obj = null;

        if (MainUIManager.IsInit)
        {
            target_obj = MainUIManager.Inst.EventBtnUI.BtnMail;
        }

        if (target_obj == null) return;

        // 로컬 위치
        Vector3 localPos = this.m_EffectItemSrcObj.transform.localPosition;

        // The mail button's world position is taken into the effect parent's local space, where
        // the flying copies are placed, with z forced to 0 so the flying item stays on the UI plane.
        Vector3 destWorldPos = this.m_EffectParentObj.transform.InverseTransformPoint(target_obj.transform.position);
        destWorldPos.z = 0f;


        UISprite sprite = this.m_EffectItemSrcObj.GetComponent<UISprite>();
        UIAtlas atlas = sprite.atlas;

        // The profile atlas and sprite are assigned only while the template has no atlas, so later
        // effects reuse the first assignment.
        if (atlas == null)
        {
            sprite.atlas = GL.Inst.LoadResMgrItemProfileAtlas();
            // Falls back to a fixed sprite name when no report reward sprite name was cached.
            sprite.spriteName = this.m_ReportItemProfileSpriteName ?? "Item_Use_0325";
        }

        // The copy is inactive like the template and is only activated after its tweens are set
        // up.
        GameObject effItem = Instantiate(this.m_EffectItemSrcObj);
        TweenPosition tweenPos = effItem.AddComponent<TweenPosition>();
        // Re-parenting under the effect parent puts the copy in the same space as destWorldPos, so
        // the tween's from and to values agree.
        tweenPos.transform.parent = this.m_EffectParentObj.transform;
        tweenPos.transform.localPosition = localPos;

        tweenPos.from = this.m_EffectItemSrcObj.transform.localPosition;
        tweenPos.duration = GIFT_EFFECT_TIME;
        // Eased path: at 0.2 s of the 1 s flight the item has covered 40% of the distance, then it
        // slows for the rest.
        tweenPos.animationCurve = new AnimationCurve(
            new Keyframe(0f, 0f),
            new Keyframe(0.2f, 0.4f),
            new Keyframe(1f, 1f)
        );
        tweenPos.animationCurve.SmoothTangents(1, 0.0f);
        // The finish handler dequeues the oldest copy; this matches the finishing copy because all
        // flights last the same 1 s and finish in start order.
        tweenPos.AddOnFinished(HideReportItemEffect);
        tweenPos.to = destWorldPos;


        TweenScale tweenScale = effItem.AddComponent<TweenScale>();
        tweenScale.from = Vector3.zero;
        tweenScale.to = Vector3.one;
        // Curve values act as the from-to factor, so with from 0 and to 1 the copy starts at full
        // size, swells to 1.5 at 0.2 s and settles back to 1.
        tweenScale.animationCurve = new AnimationCurve(
            new Keyframe(0f, 1f),
            new Keyframe(0.2f, 1.5f),
            new Keyframe(1f, 1f)
        );
        tweenScale.animationCurve.SmoothTangents(1, 0.0f);
        tweenScale.duration = GIFT_EFFECT_TIME;

        // Queued so HideReportItemEffect can find the copy when its flight ends.
        this.m_EffectItemObjList.Enqueue(effItem);
        effItem.SetActive(true);
    }

    private void HideReportItemEffect()
    {
        // Skips the step if the queue is empty.
        if (this.m_EffectItemObjList.Count > 0)
        {
            GameObject effItem = this.m_EffectItemObjList.Dequeue();
            // Moved to the destroy queue so DestroyReportItemEffect can delete it once the shrink
            // ends.
            this.m_DestroyItemObjList.Enqueue(effItem);


            // Over 0.2 s the copy fades out and shrinks from full size to 0.3 scale.
            TweenAlpha tweenAlpha   = effItem.AddComponent<TweenAlpha>();
            tweenAlpha.from         = 1f;
            tweenAlpha.to           = 0f;
            tweenAlpha.duration     = 0.2f;

            TweenScale tweenScale   = effItem.AddComponent<TweenScale>();
            tweenScale.from         = Vector3.one;
            tweenScale.to           = new Vector3(EFFECT_TIME, EFFECT_TIME, EFFECT_TIME);
            tweenScale.method       = UITweener.Method.BounceIn;
            tweenScale.duration     = 0.2f;

            // The shrink's finish removes the copy.
            tweenScale.AddOnFinished(DestroyReportItemEffect);
        }
    }

    /// <summary>
    /// Destroys the oldest copy that finished fading; an empty queue does nothing.
    /// </summary>
    private void DestroyReportItemEffect()
    {
        if (this.m_DestroyItemObjList.Count > 0)
        {
            GameObject willDeleteObj = this.m_DestroyItemObjList.Dequeue();

            Destroy(willDeleteObj);
        }
    }
    #endregion

    #region Hide Immediate
    /// <summary>
    /// 아무 변경주지 않고 숨기는 경우
    /// </summary>
    private void HideImmediate()
    {
        // 보이지 않게 설정
        this.m_BGSpriteObj.SetActive(false);
        this.m_FeedbackSpriteObj.SetActive(false);
        this.m_ReportSpriteObj.SetActive(false);

        // Alphas are zeroed so the next show starts from transparent.
        this.m_BGSprite.alpha = 0f;
        this.m_FeedbackSprite.alpha = 0f;
        this.m_ReportSprite.alpha = 0f;

        this.m_TweenList.Clear();

        // 자동으로 닫히는 코루틴이 있다면 취소를 한다
        if (this.m_AutoHideCoroutine != null)
        {
            StopCoroutine(this.m_AutoHideCoroutine);
            this.m_AutoHideCoroutine = null;
        }

        // 기존에 설정되어 있던 것 삭제
        UITweener[] components = this.m_FeedbackSpriteObj.GetComponents<UITweener>();
        foreach (var tween in components)
        {
            Destroy(tween);
        }

        components = this.m_ReportSpriteObj.GetComponents<UITweener>();
        foreach (var tween in components)
        {
            Destroy(tween);
        }

        // Both effect queues are emptied and GL.Inst.DestroyChildren runs on the effect parent.
        this.m_EffectItemObjList.Clear();
        this.m_DestroyItemObjList.Clear();

        GL.Inst.DestroyChildren(this.m_EffectParentObj.transform);

        // Resets the flags so CheckReport and the show methods accept a new panel right away.
        this.m_IsCreate = false;
        this.m_IsShow = false;
        this.m_IsStopAction = false;
    }
    #endregion

    #region Building Menu
    /// <summary>
    /// 건물 상세 메뉴 닫기
    /// </summary>
    private void HideBuildingMenu()
    {
        // Closes the building menu only when MainUIManager is ready and the menu reports it can be
        // hidden.
        if (MainUIManager.IsInit && MainUIManager.Inst.BuildingMenuUI.CanHideMenu())
        {
            MainUIManager.Inst.BuildingMenuUI.CloseMenu();
        }
    }
    #endregion



    #region Delay Routin
    /// <summary>
    /// Used only by the feedback path; waits EFFECT_DELAY so the one-shot sound plays as the
    /// fade-in begins.
    /// </summary>
    private IEnumerator DelayEffectSound()
    {
        yield return new WaitForSeconds(EFFECT_DELAY);

        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_Action_Attack);
    }
    #endregion


    
}
