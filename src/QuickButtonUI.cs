/*
 * Keeps a row of quick-access buttons along the top and another along the bottom of the main UI,
 * showing only those relevant to the current territory, each with a count badge, and opens the
 * matching popup or task list on click. Start runs four steps in a fixed order: cache child
 * objects and labels by hierarchy path, bind click handlers by method name, write the localized
 * captions, then lay out both rows. Layout reads MainUIManager.Inst.CurrTerritoryData, hides every
 * optional button, and re-shows the qualifying ones from x = 0 leftward in fixed steps.
 * UpdateButtonState is public and rebuilds both rows from scratch, so it can be called again
 * whenever the territory data changes.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Scenes/MainUI/QuickButtonUI")]
public class QuickButtonUI : MonoBehaviour 
{
    /// <summary>
    /// Horizontal distance in local units between two consecutive visible buttons. It is negative,
    /// so each button placed after the first sits further left. The first button goes at 0, the
    /// second at -85 and the third at -170.
    /// </summary>
    private const float BUTTON_XPOS_GAB = -85f;

    // 상단 버튼
    //---------------------------------------------------------------------------------------------
    GameObject       m_TopBtnObj;
    // 세계관 그룹 버튼
    GameObject       m_BtnHeroObj;
    /// <summary>
    /// Each top button has two children: a caption label under LabelOffset/BtnLabel and a number
    /// under CountBadge/LabelOffset/CountLabel. Both are found by those fixed paths in
    /// FindGameObjects.
    /// </summary>
    GameObject       m_BtnHeroLabelObj;
    GameObject       m_BtnHeroCountLabelObj;
    // 생산 그룹 버튼
    GameObject       m_BtnBuildingObj;
    GameObject       m_BtnBuildingLabelObj;
    GameObject       m_BtnBuildingCountLabelObj;
    // 군대 그룹 버튼
    GameObject       m_BtnMilitaryMoveObj;
    GameObject       m_BtnMilitaryMoveLabelObj;
    GameObject       m_BtnMilitaryMoveCountLabelObj;
    /// <summary>
    /// AttackMark and DispatchMark children of the military move button. UpdateTopButtonState turns
    /// one of them on when there are counted enemy actions.
    /// </summary>
    GameObject       m_BtnMilitaryMoveAttackSpriteObj;
    GameObject       m_BtnMilitaryMoveDispatchSpriteObj; 
    GameObject       m_BtnMilitaryDrillObj;
    GameObject       m_BtnMilitaryDrillLabelObj;
    GameObject       m_BtnMilitaryDrillCountLabelObj;
    // 연구소 버튼
    GameObject       m_BtnResearchObj;
    GameObject       m_BtnResearchLabelObj;
    GameObject       m_BtnResearchCountLabelObj;
    // 무역소 버튼
    GameObject       m_BtnTradeObj;
    GameObject       m_BtnTradeLabelObj;
    GameObject       m_BtnTradeCountLabelObj;
    // 오토 무역 버튼
    GameObject       m_BtnAutoTradeObj;
    GameObject       m_BtnAutoTradeLabelObj;
    GameObject       m_BtnAutoTradeCountLabelObj;

    // 하단 버튼
    //---------------------------------------------------------------------------------------------
    GameObject       m_BottomBtnObj;
    /// <summary>
    /// Bottom-row objects. The military coord, report and trade store buttons have only a caption
    /// and no count badge. The trade store button also has a NewMark child.
    /// </summary>
    GameObject       m_BtnInjuredHeroObj;
    GameObject       m_BtnInjuredHeroLabelObj;
    GameObject       m_BtnInjuredHeroCountLabelObj;
    GameObject       m_BtnInjuredUnitObj;
    GameObject       m_BtnInjuredUnitLabelObj;
    GameObject       m_BtnInjuredUnitCountLabelObj;
    GameObject       m_BtnDispatchedHeroObj;
    GameObject       m_BtnDispatchedHeroLabelObj;
    GameObject       m_BtnDispatchedHeroCountLabelObj;
    GameObject       m_BtnDispatchingHeroObj;
    GameObject       m_BtnDispatchingHeroLabelObj;
    GameObject       m_BtnDispatchingHeroCountLabelObj;
    GameObject       m_BtnMilitaryCoordObj;
    GameObject       m_BtnMilitaryCoordLabelObj;
    GameObject       m_BtnReportObj;
    GameObject       m_BtnReportLabelObj;
    GameObject       m_BtnTradeStoreObj;
    GameObject       m_BtnTradeStoreLabelObj;
    GameObject       m_BtnTradeNewMarkObj;

    /// <summary>
    /// Label components cached from the objects above. SetUIData writes the captions once, and the
    /// update methods rewrite the count labels of the buttons they show.
    /// </summary>
    private UILabel     m_BtnHeroLabel;
    private UILabel     m_BtnHeroCountLabel;
    private UILabel     m_BtnBuildingLabel;
    private UILabel     m_BtnBuildingCountLabel;
    private UILabel     m_BtnMilitaryMoveLabel;
    private UILabel     m_BtnMilitaryMoveCountLabel;
    private UILabel     m_BtnMilitaryDrillLabel;
    private UILabel     m_BtnMilitaryDrillCountLabel;
    private UILabel     m_BtnResearchLabel;
    private UILabel     m_BtnResearchCountLabel;
    private UILabel     m_BtnTradeLabel;
    private UILabel     m_BtnTradeCountLabel;
    private UILabel     m_BtnAutoTradeLabel;
    private UILabel     m_BtnAutoTradeCountLabel;
    private UILabel     m_BtnInjuredHeroLabel;
    private UILabel     m_BtnInjuredHeroCountLabel;
    private UILabel     m_BtnInjuredUnitLabel;
    private UILabel     m_BtnInjuredUnitCountLabel;
    private UILabel     m_BtnDispatchedHeroLabel;
    private UILabel     m_BtnDispatchedHeroCountLabel;
    private UILabel     m_BtnDispatchingHeroLabel;
    private UILabel     m_BtnDispatchingHeroCountLabel;
    private UILabel     m_BtnMilitaryCoordLabel;
    private UILabel     m_BtnReportLabel;
    private UILabel     m_BtnTradeStoreLabel;

    /// <summary>
    /// Sprite on the report button's own root object. Its spriteName is swapped on every bottom-row
    /// update.
    /// </summary>
    private UISprite    m_BtnReportSprite;

    /// <summary>
    /// The order matters: every later step dereferences fields that FindGameObjects fills. Binding
    /// and captions are done once, but layout can be redone through UpdateButtonState.
    /// </summary>
    void Start()
    {  
        FindGameObjects();
        InitScripts();
        SetUIData();
        UpdateButtonState();
    }

    void Destroy()
    {
        
    }

    /// <summary>
    /// Rebuilds the top row and then the bottom row. Each half hides its buttons before deciding
    /// which to show, so repeated calls never leave a stale button visible.
    /// </summary>
    public void UpdateButtonState()
    {
        UpdateTopButtonState();
        UpdateBottomButtonState();
    }

    /// <summary>
    /// Every lookup uses a fixed child path. If a path is missing, Transform.Find returns null and
    /// the .gameObject access throws, which aborts Start before handlers, captions or layout are
    /// set up.
    /// </summary>
    void FindGameObjects()
    {
        m_TopBtnObj                         = transform.Find("Top").gameObject;
        m_BtnHeroObj                        = m_TopBtnObj.transform.Find("Btn00_Hero").gameObject;
        m_BtnHeroLabelObj                   = m_BtnHeroObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnHeroCountLabelObj              = m_BtnHeroObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnBuildingObj                    = m_TopBtnObj.transform.Find("Btn01_Building").gameObject;
        m_BtnBuildingLabelObj               = m_BtnBuildingObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnBuildingCountLabelObj          = m_BtnBuildingObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnMilitaryMoveObj                = m_TopBtnObj.transform.Find("Btn02_MilitaryMove").gameObject;
        m_BtnMilitaryMoveLabelObj           = m_BtnMilitaryMoveObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnMilitaryMoveCountLabelObj      = m_BtnMilitaryMoveObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnMilitaryMoveAttackSpriteObj    = m_BtnMilitaryMoveObj.transform.Find("AttackMark").gameObject;
        m_BtnMilitaryMoveDispatchSpriteObj  = m_BtnMilitaryMoveObj.transform.Find("DispatchMark").gameObject;
        m_BtnMilitaryDrillObj               = m_TopBtnObj.transform.Find("Btn03_MilitaryDrill").gameObject;
        m_BtnMilitaryDrillLabelObj          = m_BtnMilitaryDrillObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnMilitaryDrillCountLabelObj     = m_BtnMilitaryDrillObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnResearchObj                    = m_TopBtnObj.transform.Find("Btn04_Research").gameObject;
        m_BtnResearchLabelObj               = m_BtnResearchObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnResearchCountLabelObj          = m_BtnResearchObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnTradeObj                       = m_TopBtnObj.transform.Find("Btn05_Trade").gameObject;
        m_BtnTradeLabelObj                  = m_BtnTradeObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnTradeCountLabelObj             = m_BtnTradeObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnAutoTradeObj                   = m_TopBtnObj.transform.Find("Btn06_AutoTrade").gameObject;
        m_BtnAutoTradeLabelObj              = m_BtnAutoTradeObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnAutoTradeCountLabelObj         = m_BtnAutoTradeObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;

        // The bottom row hangs under a separate "Bottom" root, and its buttons are looked up
        // relative to it in the same way as the top row.
        m_BottomBtnObj                      = transform.Find("Bottom").gameObject;
        m_BtnInjuredHeroObj                 = m_BottomBtnObj.transform.Find("Btn00_InjuredHero").gameObject;
        m_BtnInjuredHeroLabelObj            = m_BtnInjuredHeroObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnInjuredHeroCountLabelObj       = m_BtnInjuredHeroObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnInjuredUnitObj                 = m_BottomBtnObj.transform.Find("Btn01_InjuredUnit").gameObject;
        m_BtnInjuredUnitLabelObj            = m_BtnInjuredUnitObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnInjuredUnitCountLabelObj       = m_BtnInjuredUnitObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnDispatchedHeroObj              = m_BottomBtnObj.transform.Find("Btn02_DispatchedHero").gameObject;
        m_BtnDispatchedHeroLabelObj         = m_BtnDispatchedHeroObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnDispatchedHeroCountLabelObj    = m_BtnDispatchedHeroObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnDispatchingHeroObj             = m_BottomBtnObj.transform.Find("Btn03_DispatchingHero").gameObject;
        m_BtnDispatchingHeroLabelObj        = m_BtnDispatchingHeroObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnDispatchingHeroCountLabelObj   = m_BtnDispatchingHeroObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnMilitaryCoordObj               = m_BottomBtnObj.transform.Find("Btn04_MilitaryCoord").gameObject;
        m_BtnMilitaryCoordLabelObj          = m_BtnMilitaryCoordObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnReportObj                      = m_BottomBtnObj.transform.Find("Btn05_Report").gameObject;
        m_BtnReportLabelObj                 = m_BtnReportObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnTradeStoreObj                  = m_BottomBtnObj.transform.Find("Btn06_Trade").gameObject;
        m_BtnTradeStoreLabelObj             = m_BtnTradeStoreObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnTradeNewMarkObj                = m_BtnTradeStoreObj.transform.Find("NewMark").gameObject;

        // GetComponent returns null when the object has no UILabel. In that case the later text
        // writes in SetUIData or the update methods throw instead of failing here.
        m_BtnHeroLabel                      = m_BtnHeroLabelObj.GetComponent<UILabel>();
        m_BtnHeroCountLabel                 = m_BtnHeroCountLabelObj.GetComponent<UILabel>();
        m_BtnBuildingLabel                  = m_BtnBuildingLabelObj.GetComponent<UILabel>();
        m_BtnBuildingCountLabel             = m_BtnBuildingCountLabelObj.GetComponent<UILabel>();
        m_BtnMilitaryMoveLabel              = m_BtnMilitaryMoveLabelObj.GetComponent<UILabel>();
        m_BtnMilitaryMoveCountLabel         = m_BtnMilitaryMoveCountLabelObj.GetComponent<UILabel>();
        m_BtnMilitaryDrillLabel             = m_BtnMilitaryDrillLabelObj.GetComponent<UILabel>();
        m_BtnMilitaryDrillCountLabel        = m_BtnMilitaryDrillCountLabelObj.GetComponent<UILabel>();
        m_BtnResearchLabel                  = m_BtnResearchLabelObj.GetComponent<UILabel>();
        m_BtnResearchCountLabel             = m_BtnResearchCountLabelObj.GetComponent<UILabel>();
        m_BtnTradeLabel                     = m_BtnTradeLabelObj.GetComponent<UILabel>();
        m_BtnTradeCountLabel                = m_BtnTradeCountLabelObj.GetComponent<UILabel>();
        m_BtnAutoTradeLabel                 = m_BtnAutoTradeLabelObj.GetComponent<UILabel>();
        m_BtnAutoTradeCountLabel            = m_BtnAutoTradeCountLabelObj.GetComponent<UILabel>();
        m_BtnInjuredHeroLabel               = m_BtnInjuredHeroLabelObj.GetComponent<UILabel>();
        m_BtnInjuredHeroCountLabel          = m_BtnInjuredHeroCountLabelObj.GetComponent<UILabel>();
        m_BtnInjuredUnitLabel               = m_BtnInjuredUnitLabelObj.GetComponent<UILabel>();
        m_BtnInjuredUnitCountLabel          = m_BtnInjuredUnitCountLabelObj.GetComponent<UILabel>();
        m_BtnDispatchedHeroLabel            = m_BtnDispatchedHeroLabelObj.GetComponent<UILabel>();
        m_BtnDispatchedHeroCountLabel       = m_BtnDispatchedHeroCountLabelObj.GetComponent<UILabel>();
        m_BtnDispatchingHeroLabel           = m_BtnDispatchingHeroLabelObj.GetComponent<UILabel>();
        m_BtnDispatchingHeroCountLabel      = m_BtnDispatchingHeroCountLabelObj.GetComponent<UILabel>();
        m_BtnMilitaryCoordLabel             = m_BtnMilitaryCoordLabelObj.GetComponent<UILabel>();
        m_BtnReportLabel                    = m_BtnReportLabelObj.GetComponent<UILabel>();
        m_BtnTradeStoreLabel                = m_BtnTradeStoreLabelObj.GetComponent<UILabel>();
        // Unlike the labels, this sprite is read from the report button object itself rather than
        // from a child.
        m_BtnReportSprite                   = m_BtnReportObj.GetComponent<UISprite>();
    }

    /// <summary>
    /// Each button is bound to this object together with the name of a handler method below. The
    /// string names must stay identical to the method names, or the button no longer reaches its
    /// handler.
    /// </summary>
    void InitScripts()
    {        
        GL.Inst.InstallButtonMsg(m_BtnHeroObj, gameObject, "OnBtnHeroClick");    // 세계관 그룹 버튼
        GL.Inst.InstallButtonMsg(m_BtnBuildingObj, gameObject, "OnBtnBuildingClick");   // 생산 그룹 버튼
        GL.Inst.InstallButtonMsg(m_BtnMilitaryMoveObj, gameObject, "OnBtnMilitaryMoveClick");  // 군대 - 출병 - 현황,복귀 그룹 버튼
        GL.Inst.InstallButtonMsg(m_BtnMilitaryDrillObj, gameObject, "OnBtnMilitaryDrillClick");   // 군대 - 출병 - 강화 그룹 버튼
        GL.Inst.InstallButtonMsg(m_BtnResearchObj, gameObject, "OnBtnResearchClick");   // 연구소 버튼
        GL.Inst.InstallButtonMsg(m_BtnTradeObj, gameObject, "OnBtnTradeClick");     // 무역소 버튼
        // The auto trade button is given the same handler as the trade button, so both open the
        // diplomacy popup on its trade list tab.
        GL.Inst.InstallButtonMsg(m_BtnAutoTradeObj, gameObject, "OnBtnTradeClick");     // 무역소 버튼
        GL.Inst.InstallButtonMsg(m_BtnInjuredHeroObj, gameObject, "OnBtnInjuredHeroClick"); // 부상영웅 치료 버튼
        GL.Inst.InstallButtonMsg(m_BtnInjuredUnitObj, gameObject, "OnBtnInjuredUnitClick"); // 부상병사 치료 버튼
        GL.Inst.InstallButtonMsg(m_BtnDispatchedHeroObj, gameObject, "OnBtnDispatchedHeroClick");   // 파견중인 영웅 버튼
        GL.Inst.InstallButtonMsg(m_BtnDispatchingHeroObj, gameObject, "OnBtnDispatchingHeroClick"); // 파견 가능한 영웅 버튼
        GL.Inst.InstallButtonMsg(m_BtnMilitaryCoordObj, gameObject, "OnBtnMilitaryCoordClick");     // 출병좌표 보기 버튼
        GL.Inst.InstallButtonMsg(m_BtnReportObj, gameObject, "OnBtnReportClick"); // 리포트 버튼 
        GL.Inst.InstallButtonMsg(m_BtnTradeStoreObj, gameObject, "OnBtnTradeStoreClick"); // 상점 버튼 

        // These three buttons are exactly the ones whose handlers open QuickBtnTaskUI through
        // ShowTaskUI instead of showing a popup. They are registered with it through
        // AddExceptButton.
        MainUIManager.Inst.QuickBtnTaskUI.AddExceptButton(m_BtnBuildingObj);
        MainUIManager.Inst.QuickBtnTaskUI.AddExceptButton(m_BtnMilitaryDrillObj);
        MainUIManager.Inst.QuickBtnTaskUI.AddExceptButton(m_BtnResearchObj);
    }

    /// <summary>
    /// Sets only the fixed captions, once at start. Count labels stay empty here and are filled by
    /// the update methods when their button is shown.
    /// </summary>
    void SetUIData()
    {
        m_BtnHeroLabel.text              = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_Hero);
        m_BtnBuildingLabel.text          = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_Building);
        m_BtnMilitaryMoveLabel.text      = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_ArmMove);
        m_BtnMilitaryDrillLabel.text     = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_ArmDrill);
        m_BtnResearchLabel.text          = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_Research);
        m_BtnTradeLabel.text             = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_Trade);
        m_BtnAutoTradeLabel.text         = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_AutoTrade);
        m_BtnInjuredHeroLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_InjuredHero);
        m_BtnInjuredUnitLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_InjuredUnit);
        m_BtnDispatchedHeroLabel.text    = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_DispatchedHero);
        m_BtnDispatchingHeroLabel.text   = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_DispatchingHero);
        m_BtnMilitaryCoordLabel.text     = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_MilitaryCoord);
        m_BtnReportLabel.text            = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_Report);
        m_BtnTradeStoreLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainQuick_TradeStore);
    }

    /// <summary>
    /// Shows a top button only when its count is positive. Visible buttons are placed leftward from
    /// x = 0 in the order research, drill, military move, building, hero, then trade or auto trade.
    /// </summary>
    void UpdateTopButtonState()
    {
        // Hiding everything first makes a button disappear once its count drops to zero. Only
        // buttons that pass a check below are switched back on.
        m_BtnHeroObj.SetActive(false);
        m_BtnBuildingObj.SetActive(false);
        m_BtnMilitaryMoveObj.SetActive(false);
        m_BtnMilitaryDrillObj.SetActive(false);
        m_BtnResearchObj.SetActive(false);
        m_BtnTradeObj.SetActive(false);
        m_BtnAutoTradeObj.SetActive(false);

        // With no current territory the method returns here, so the whole top row stays hidden.
        TerritoryData myTerritoryData = MainUIManager.Inst.CurrTerritoryData;

        if (myTerritoryData == null)
            return;


        // Counts movable heroes from a list that excludes the corps master. This is the same set
        // the hero button's popup narrows to through IsOnlyReadyHero.
        int heroReadyCount = Mathf.Max(myTerritoryData.GetMovableHeroDataListWithOutCorpsMaster().Count, 0);    // 출전가능영웅수

        int underConstructionCount              = myTerritoryData.GetUnderConstructionCount();                  // 건설중인건물수
        // The military move badge shows the total action count. The enemy attack and dispatch
        // counts below only choose which mark icon appears.
        int militaryTotalCount                  = myTerritoryData.UserInfoData.KingdomActionData.TotalActionCount;        // 총 군대 명수
        int attackExceptHideActionCount         = myTerritoryData.UserInfoData.KingdomActionData.EnemyAttackCountExceptHideAction;
        int dispatchActionCount                 = myTerritoryData.UserInfoData.KingdomActionData.EnemyDispatchCount;

        // Drilling is summed across these three building types into drillingCount.
        // OnBtnMilitaryDrillClick builds its list from the same three types, so the badge and the
        // list cover the same buildings.
        int underDrillingForBarracksPrimary     = myTerritoryData.GetUnderDrillingCount(GLEnum.BuildingType.BarracksPrimary);
        int underDrillingForBarracksSecondary   = myTerritoryData.GetUnderDrillingCount(GLEnum.BuildingType.BarracksSecondary);
        int underDrillingForAngelHoly           = myTerritoryData.GetUnderDrillingCount(GLEnum.BuildingType.AngelHoly);
        int underResearchingCount               = myTerritoryData.GetUnderResearchingCount();                   // 연구중인연구수
        // Ordinary trade and auto trade are counted separately. AutoTradeFlag decides which of the
        // two counts can produce a button.
        int canTradeCount                       = myTerritoryData.GetNeighborReceivingTradeDataListCount();     // 교역가능인원수
        int canAutoTradeCount                   = myTerritoryData.GetNeighborWaitTradeDataListCount();
        bool b_AutoTrade                        = myTerritoryData.AutoTradeFlag;

        int drillingCount = underDrillingForBarracksPrimary + underDrillingForBarracksSecondary + underDrillingForAngelHoly;

        // xPos acts as a layout cursor: each shown button takes the current value and then moves
        // the cursor left by BUTTON_XPOS_GAB. For example, with research 1, drilling 0, military 2
        // and construction 3, research sits at 0, military move at -85 and building at -170.
        float xPos = 0f;

        // 눈에 띄는 순서대로
        if (underResearchingCount > 0)
        {
            // Research is checked first, so whenever it is present it occupies the rightmost slot
            // at x = 0.
            ActivateButton(m_BtnResearchObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnResearchCountLabel.text = underResearchingCount.ToString();
        }

        if (drillingCount > 0)
        {    
            ActivateButton(m_BtnMilitaryDrillObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnMilitaryDrillCountLabel.text = drillingCount.ToString();
        }
        
        if (militaryTotalCount > 0)
        {
            ActivateButton(m_BtnMilitaryMoveObj, xPos);
            
            xPos += BUTTON_XPOS_GAB;
            
            m_BtnMilitaryMoveCountLabel.text = militaryTotalCount.ToString();

            // Both marks are cleared before the check below turns one on. This reset happens only
            // when the military button is shown.
            m_BtnMilitaryMoveAttackSpriteObj.SetActive(false);
            m_BtnMilitaryMoveDispatchSpriteObj.SetActive(false);
        }

        // When every counted enemy action is a dispatch, the dispatch mark is shown; otherwise the
        // attack mark is. For example, attack 2 with dispatch 2 gives the dispatch mark, while
        // attack 3 with dispatch 1 gives the attack mark. With attack 0, neither mark is switched
        // on here.
        if (attackExceptHideActionCount > 0)
        {
            if (dispatchActionCount == attackExceptHideActionCount)
            {
                m_BtnMilitaryMoveDispatchSpriteObj.SetActive(true);
            }
            else
            {
                m_BtnMilitaryMoveAttackSpriteObj.SetActive(true);
            }
        }

        // Building and hero come after the military button, so they slide right whenever research,
        // drill or military buttons are absent.
        if (underConstructionCount > 0)
        {
            ActivateButton(m_BtnBuildingObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnBuildingCountLabel.text = underConstructionCount.ToString();
        }

        if (heroReadyCount > 0)
        {
            ActivateButton(m_BtnHeroObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnHeroCountLabel.text = heroReadyCount.ToString();
        }

        // Because the two conditions test AutoTradeFlag in opposite ways, at most one of the trade
        // and auto trade buttons is visible at a time, and both are placed at the same next cursor
        // slot.
        if (canTradeCount > 0 && b_AutoTrade == false)
        {
            ActivateButton(m_BtnTradeObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnTradeCountLabel.text = canTradeCount.ToString();
        }

        if (canAutoTradeCount > 0 && b_AutoTrade == true)
        {
            ActivateButton(m_BtnAutoTradeObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnAutoTradeCountLabel.text = canAutoTradeCount.ToString();
        }
    }

    /// <summary>
    /// The report, military coord and trade store buttons are always shown whenever a territory
    /// exists. The four count buttons follow them leftward only when their counts are positive.
    /// </summary>
    void UpdateBottomButtonState()
    {
        m_BtnInjuredHeroObj.SetActive(false);
        m_BtnInjuredUnitObj.SetActive(false);
        m_BtnDispatchedHeroObj.SetActive(false);
        m_BtnDispatchingHeroObj.SetActive(false);
        m_BtnMilitaryCoordObj.SetActive(false);
        m_BtnTradeStoreObj.SetActive(false);
        // NewMark is hidden here as well and is switched on again below only from the config
        // state.
        m_BtnTradeNewMarkObj.SetActive(false);

        TerritoryData myTerritoryData = MainUIManager.Inst.CurrTerritoryData;

        if (myTerritoryData == null)
            return;

        // The injured unit badge counts entries in the injured type list, that is, kinds of unit
        // rather than individual soldiers.
        int injuredHeroCount            = myTerritoryData.GetHealingHeroDataList().Count;             // 부상영웅수
        int injuredUnitTypeCount        = myTerritoryData.GetArmUnitInjuredTypeList().Count;          // 부상병사 종류수
        int dispatchedHeroCount         = myTerritoryData.GetDispatchDataList(false).Count;           // 파견중 영웅수
        // The dispatching hero badge combines two sources: the dispatch list fetched with true,
        // plus the shrine explore hero count. Either one alone is enough to show the button.
        int mistDungeonHeroCount        = myTerritoryData.GetDispatchDataList(true).Count;            // 미스트 던전 수
        mistDungeonHeroCount            += myTerritoryData.GetShirineExploreHeroCount();              // 신전 탐사 시
        float xPos                     = 0f;

        // The report button switches between two sprite names depending on IsCanReport, and it is
        // placed at x = 0 either way.
        m_BtnReportSprite.spriteName = myTerritoryData.IsCanReport() ? "EventBtn_Report_02" : "EventBtn_Report";
        ActivateButton(m_BtnReportObj, xPos);

        // The gap after the report button is -100, wider than the usual -85 step. The coord button
        // therefore lands at -100, the trade store at -185, and the first optional button at -270.
        xPos += -100f;
        
        ActivateButton(m_BtnMilitaryCoordObj, xPos);

        xPos += BUTTON_XPOS_GAB;

        ActivateButton(m_BtnTradeStoreObj, xPos);
        
        xPos += BUTTON_XPOS_GAB;

        // The new-merchant marker depends only on config data, not on the territory, and is
        // checked on every update.
        m_BtnTradeNewMarkObj.SetActive(DM.Inst.ConfigData.IsNewMerchantState());

        // The optional buttons fill the remaining slots in this order: dispatching, dispatched,
        // injured unit, injured hero. For example, with only injured heroes present, the injured
        // hero button takes the -270 slot.
        if (mistDungeonHeroCount > 0)
        {
            ActivateButton(m_BtnDispatchingHeroObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnDispatchingHeroCountLabel.text = mistDungeonHeroCount.ToString();
        }

        if (dispatchedHeroCount > 0)
        {
            ActivateButton(m_BtnDispatchedHeroObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnDispatchedHeroCountLabel.text = dispatchedHeroCount.ToString();
        }

        if (injuredUnitTypeCount > 0)
        {
            ActivateButton(m_BtnInjuredUnitObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnInjuredUnitCountLabel.text = injuredUnitTypeCount.ToString();
        }
        
        if (injuredHeroCount > 0)
        {
            ActivateButton(m_BtnInjuredHeroObj, xPos);

            xPos += BUTTON_XPOS_GAB;

            m_BtnInjuredHeroCountLabel.text = injuredHeroCount.ToString();
        }
    }

    /// <summary>
    /// Shows the button and moves only its local x. The y and z values set in the scene are kept,
    /// which keeps each row on its own line.
    /// </summary>
    void ActivateButton(GameObject btnObj, float xPos)
    {
        btnObj.SetActive(true);
        Vector3 vPos = btnObj.transform.localPosition;
        vPos.x = xPos;
        btnObj.transform.localPosition = vPos;
    }

    /// <summary>
    /// Opens the hero popup on the management tab, limited to ready heroes. This matches the count
    /// shown on the hero button's badge.
    /// </summary>
    void OnBtnHeroClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        HeroActionPopup heroActionPopup = GL.Inst.PopupMgr.ShowPopup<HeroActionPopup>();
        heroActionPopup.ActiveTab = GLEnum.HeroActionType.Management;
        heroActionPopup.IsOnlyReadyHero = true;
    }

    void OnBtnBuildingClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Reads CurrTerritoryData directly, without the null check the update methods use. Because
        // the button is shown only when a territory exists, a click normally comes after that
        // check has passed.
        List<IQuickButtonTaskData> underConstructionList = MainUIManager.Inst.CurrTerritoryData.GetUnderConstructionList();
        MainUIManager.Inst.QuickBtnTaskUI.ShowTaskUI(GLEnum.QuickTaskType.Build, underConstructionList);
    }

    void OnBtnMilitaryMoveClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        MilitaryMovementPopup militaryPopup = GL.Inst.PopupMgr.ShowPopup<MilitaryMovementPopup>();
        // The popup opens on the tab stored in config as the last military movement tab, not on a
        // fixed tab.
        militaryPopup.ActiveTab = DM.Inst.ConfigData.LastMilitaryMovementTab;
    }

    void OnBtnMilitaryDrillClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // The list for the first building type is extended in place with the lists of the other
        // two types. The task UI receives one combined list in the order primary, secondary, angel
        // holy.
        List<IQuickButtonTaskData> underDrillingList = MainUIManager.Inst.CurrTerritoryData.GetUnderDrillingList(GLEnum.BuildingType.BarracksPrimary);
        underDrillingList.AddRange(MainUIManager.Inst.CurrTerritoryData.GetUnderDrillingList(GLEnum.BuildingType.BarracksSecondary));
        underDrillingList.AddRange(MainUIManager.Inst.CurrTerritoryData.GetUnderDrillingList(GLEnum.BuildingType.AngelHoly));
        MainUIManager.Inst.QuickBtnTaskUI.ShowTaskUI(GLEnum.QuickTaskType.ArmUnit, underDrillingList);
    }

    void OnBtnResearchClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Like the building and drill handlers, research shows its in-progress entries in the
        // shared task UI, here with the Tech task type.
        List<IQuickButtonTaskData> underResearchingList = MainUIManager.Inst.CurrTerritoryData.GetUnderResearchingList();
        MainUIManager.Inst.QuickBtnTaskUI.ShowTaskUI(GLEnum.QuickTaskType.Tech, underResearchingList);
    }

    void OnBtnTradeClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Reached from both the trade button and the auto trade button, since both are bound to
        // this handler name.
        DiplomacyPopup diplomacyPopup = GL.Inst.PopupMgr.ShowPopup<DiplomacyPopup>();
        diplomacyPopup.ActiveTab = GLEnum.DiplomacyType.TradeList;
    }

    void OnBtnInjuredHeroClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // The healing popup is given the current territory explicitly before its tab is set. The
        // unit healing popup below is only given its tab.
        HeroHealingPopup heroHealingPopup      = GL.Inst.PopupMgr.ShowPopup<HeroHealingPopup>();
        heroHealingPopup.TerritoryData      = MainUIManager.Inst.CurrTerritoryData;
        heroHealingPopup.ActiveTab          = GLEnum.HeroHealingType.HeroHealing;
    }

    void OnBtnInjuredUnitClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Opens the unit healing popup on its ArmHealing tab and passes no territory data.
        ArmHealingPopup armHealingPopup        = GL.Inst.PopupMgr.ShowPopup<ArmHealingPopup>();
        armHealingPopup.ActiveTab           = GLEnum.ArmHealingType.ArmHealing;
    }

    void OnBtnDispatchedHeroClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Both hero dispatch buttons reuse the same hero action popup. This one opens the
        // Dispatched tab and the next handler opens the Dispatching tab.
        HeroActionPopup heroActionPopup = GL.Inst.PopupMgr.ShowPopup<HeroActionPopup>();
        heroActionPopup.ActiveTab = GLEnum.HeroActionType.Dispatched;
    }

    void OnBtnDispatchingHeroClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // This button's badge combines dispatch entries and shrine explore heroes, but the click
        // always lands on the Dispatching tab.
        HeroActionPopup heroActionPopup = GL.Inst.PopupMgr.ShowPopup<HeroActionPopup>();
        heroActionPopup.ActiveTab = GLEnum.HeroActionType.Dispatching;
    }

    void OnBtnMilitaryCoordClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Opens the quick move popup with no further setup.
        GL.Inst.PopupMgr.ShowPopup<QuickMovePopup>();
    }

    void OnBtnReportClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Opens the report popup whichever sprite the report button is currently showing.
        GL.Inst.PopupMgr.ShowPopup<ReportInfoPopup>();
    }

    void OnBtnTradeStoreClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // 상점 팝업
        SpecialQuestPopup tradePopup = GL.Inst.PopupMgr.ShowPopup<SpecialQuestPopup>(); 
        // The trade store button opens SpecialQuestPopup and selects its Quest tab.
        tradePopup.ActiveTab = GLEnum.SpecialQuestPopupType.Quest;
    }
}
