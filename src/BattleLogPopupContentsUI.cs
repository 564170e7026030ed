/*
 * Builds and pages a battle log popup that shows one round of a recorded battle at a time. Start
 * finds child widgets by hierarchy path, registers the paging and close buttons, and stretches
 * backgrounds to the UI camera width. It then fills the attacker and defender summaries, the board
 * view and a scrolled list of log rows for round m_CurTurnIndex. Each paging handler moves that
 * index and calls ResetLogUI, which refreshes arm counts, clears and rebuilds the rows, and
 * updates the board. The nested components read public fields that the parent sets right after
 * AddComponent, so they do their work in Start, or in Awake on objects kept inactive until those
 * fields are set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The creating code must set m_BattleLogInfoData, m_BattleLogPopup and m_BattleLogPanel before
/// Start runs. FindGameObjects reads the panel's depth, InitScripts and SetUIData read the log
/// data, and the close handler calls the popup.
/// </summary>
public class BattleLogPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// These objects are found once in FindGameObjects from fixed hierarchy paths. If a child is
    /// renamed or moved, transform.Find returns null and the .gameObject access that follows
    /// throws.
    /// </summary>
    private GameObject m_BGSpriteObj                    = null;
    private GameObject m_TopBGSpriteObj                 = null;
    private GameObject m_TitleBGSpriteObj               = null;
    private GameObject m_LogPanelBGSpriteObj            = null;
    private GameObject m_LogPanelSubBGSpriteObj         = null;
    private GameObject m_TitleLabelObj                  = null;
    private GameObject m_LogPanelObj                    = null;
    /// <summary>
    /// These template rows sit under the log panel and stay inactive. SetLogListUI clones them for
    /// section headers, for the first target of a turn, and for each further target.
    /// </summary>
    private GameObject m_SectionItemSrcObj              = null;
    private GameObject m_LogItemSrcObj                  = null;
    private GameObject m_SubLogItemSrcObj               = null;
    private GameObject m_SectionItemSrcBGSpriteObj      = null;
    private GameObject m_LogItemSrcBGSpriteObj          = null;
    private GameObject m_SubLogItemSrcBGSpriteObj       = null;
    private GameObject m_AttackerUIObj                  = null;
    private GameObject m_DefenderUIObj                  = null;
    private GameObject m_PrevEndBtnObj                  = null;
    private GameObject m_PrevBtnObj                     = null;
    private GameObject m_NextBtnObj                     = null;
    private GameObject m_NextEndBtnObj                  = null;
    private GameObject m_ClostBtnObj                    = null;
    private GameObject m_StateObj                       = null;
    private GameObject m_StateFieldSpriteObj            = null;
    private GameObject m_StateWeatherSpriteObj          = null;

    private UISprite m_BGSprite                         = null;
    private UISprite m_TopBGSprite                      = null;
    private UISprite m_TitleBGSprite                    = null;
    private UISprite m_LogPanelBGSprite                 = null;
    private UISprite m_LogPanelSubBGSprite              = null;
    private UISprite m_SectionItemSrcBGSprite           = null;
    private UISprite m_LogItemSrcBGSprite               = null;
    private UISprite m_SubLogItemSrcBGSprite            = null;
    private UILabel m_TitleLabel                        = null;
    private UIPanel m_LogPanel                          = null;

    private UISprite m_StateFieldSprite                 = null;
    private UISprite m_StateWeatherSprite               = null;

    private BattleLogUserUI m_AttackerInfoUI            = null;
    private BattleLogUserUI m_DefenderInfoUI            = null;

    /// <summary>
    /// Index of the shown round. It is used both as an index into BattleLogList and as a key into
    /// BattleBoardDataDict, and the paging handlers keep it within 0..m_LastTurnIndex.
    /// </summary>
    private int m_CurTurnIndex              = 0;
    /// <summary>
    /// Set once in InitScripts to BattleLogList.Count - 1. It is the upper bound checked by the
    /// next and next-end handlers.
    /// </summary>
    private int m_LastTurnIndex             = 0;
    /// <summary>
    /// Last valid index into the shown round's TurnDataList. Every SetLogListUI call recomputes it,
    /// and it is -1 when the round has no turns.
    /// </summary>
    private int m_LastTurnID                = 0;

    private UIScrollView m_LogScrollView    = null;

    public BattleLogInfoData            m_BattleLogInfoData             = null;
    public BattleLogPopup               m_BattleLogPopup                = null;
    public UIPanel                      m_BattleLogPanel                = null;

    /// <summary>
    /// The board view component added to this same GameObject in SetUIData. SetLogBoardUI feeds it
    /// fresh board data each time the round changes.
    /// </summary>
    private BattleLogBoardUI            m_BattleLogBoardUI              = null;
    // Use this for initialization
    void Start () 
    {
        // Paging state is reset before anything is built. The order of the calls below matters:
        // objects are found before the buttons, stretching and data fill use them, and DoStretch
        // sizes the row templates before SetLogListUI clones them.
        m_CurTurnIndex = 0;
        m_LastTurnIndex = 0;
        m_LastTurnID = 0;

        FindGameObjects();
        InitScripts();
        DoStretch();
        SetUIData();
    }

    void FindGameObjects()
    {
        // The first five lookups are the background sprites that DoStretch resizes. Their UISprite
        // components are taken right after.
        m_BGSpriteObj                   = transform.Find("Anchor_TM/Offset/BGSprite").gameObject;
        m_TopBGSpriteObj                = transform.Find("Anchor_TM/Offset/TopBGSprite").gameObject;
        m_TitleBGSpriteObj              = transform.Find("Anchor_TM/Offset/TitleUI/BGSprite").gameObject;
        m_LogPanelBGSpriteObj           = transform.Find("Anchor_TL/Offset/LogUI/BGSprite").gameObject;
        m_LogPanelSubBGSpriteObj        = transform.Find("Anchor_TL/Offset/LogUI/SubBGSprite").gameObject;

        m_BGSprite                      = m_BGSpriteObj.GetComponent<UISprite>();
        m_TopBGSprite                   = m_TopBGSpriteObj.GetComponent<UISprite>();
        m_TitleBGSprite                 = m_TitleBGSpriteObj.GetComponent<UISprite>();
        m_LogPanelBGSprite              = m_LogPanelBGSpriteObj.GetComponent<UISprite>();
        m_LogPanelSubBGSprite           = m_LogPanelSubBGSpriteObj.GetComponent<UISprite>();

        m_TitleLabelObj                 = transform.Find("Anchor_TM/Offset/TitleUI/TitleLabel").gameObject;
        m_LogPanelObj                   = transform.Find("Anchor_TL/Offset/LogUI/LogPanel").gameObject;
        // The three row templates are children of the log panel itself, so they are looked up from
        // m_LogPanelObj rather than from this transform.
        m_SectionItemSrcObj             = m_LogPanelObj.transform.Find("SectionItem").gameObject;
        m_LogItemSrcObj                 = m_LogPanelObj.transform.Find("LogItem").gameObject;
        m_SubLogItemSrcObj              = m_LogPanelObj.transform.Find("SubLogItem").gameObject;
        m_SectionItemSrcBGSpriteObj     = m_SectionItemSrcObj.transform.Find("BGSprite").gameObject;
        m_LogItemSrcBGSpriteObj         = m_LogItemSrcObj.transform.Find("BGSprite").gameObject;
        m_SubLogItemSrcBGSpriteObj      = m_SubLogItemSrcObj.transform.Find("BGSprite").gameObject;
        m_AttackerUIObj                 = transform.Find("Anchor_TL/Offset/InfoUI/Attacker").gameObject;
        m_DefenderUIObj                 = transform.Find("Anchor_TL/Offset/InfoUI/Defender").gameObject;
        m_PrevEndBtnObj                 = transform.Find("Anchor_TM/Offset/PagingButtonUI/PrevEnd").gameObject;
        m_PrevBtnObj                    = transform.Find("Anchor_TM/Offset/PagingButtonUI/Prev").gameObject;
        m_NextBtnObj                    = transform.Find("Anchor_TM/Offset/PagingButtonUI/Next").gameObject;
        m_NextEndBtnObj                 = transform.Find("Anchor_TM/Offset/PagingButtonUI/NextEnd").gameObject;
        m_ClostBtnObj                   = transform.Find("Anchor_TR/Offset/LogCloseBtn").gameObject;
        m_StateObj                      = transform.Find("Anchor_TL/Offset/InfoUI/State").gameObject;
        m_StateFieldSpriteObj           = m_StateObj.transform.Find("FieldSprite").gameObject;
        m_StateWeatherSpriteObj         = m_StateObj.transform.Find("WeatherSprite").gameObject;

        m_SectionItemSrcBGSprite        = m_SectionItemSrcBGSpriteObj.GetComponent<UISprite>();
        m_LogItemSrcBGSprite            = m_LogItemSrcBGSpriteObj.GetComponent<UISprite>();
        m_SubLogItemSrcBGSprite         = m_SubLogItemSrcBGSpriteObj.GetComponent<UISprite>();

        m_TitleLabel                    = m_TitleLabelObj.GetComponent<UILabel>();
        m_LogPanel                      = m_LogPanelObj.GetComponent<UIPanel>();
        // Places the scrolled log panel one depth above the popup's panel, so NGUI draws the rows
        // on top of it. m_BattleLogPanel must already be assigned at this point.
        m_LogPanel.depth                = m_BattleLogPanel.depth + 1;
        // The scroll view on the same object is kept so SetLogListUI can reset the scroll position
        // after rebuilding rows.
        m_LogScrollView                 = m_LogPanelObj.GetComponent<UIScrollView>();

        m_StateFieldSprite              = m_StateFieldSpriteObj.GetComponent<UISprite>();
        m_StateWeatherSprite            = m_StateWeatherSpriteObj.GetComponent<UISprite>();

        // Templates are hidden so that only the clones made by SetLogListUI appear in the list.
        m_SectionItemSrcObj.SetActive(false);
        m_LogItemSrcObj.SetActive(false);
        m_SubLogItemSrcObj.SetActive(false);
    }

    void InitScripts()
    {
        // Each button is tied to this GameObject and a handler name. The strings name the handler
        // methods defined below, so renaming a handler means changing its string here as well.
        GL.Inst.InstallButtonMsg(m_PrevEndBtnObj, gameObject, "OnPagePrevEndBtnClick");
        GL.Inst.InstallButtonMsg(m_PrevBtnObj, gameObject, "OnPagePrevBtnClick");
        GL.Inst.InstallButtonMsg(m_NextBtnObj, gameObject, "OnPageNextBtnClick");
        GL.Inst.InstallButtonMsg(m_NextEndBtnObj, gameObject, "OnPageNextEndBtnClick");
        GL.Inst.InstallButtonMsg(m_ClostBtnObj, gameObject, "OnCloseBtnClick");

        // An empty BattleLogList gives -1 here. SetLogListUI would then read BattleLogList[0] and
        // throw, so the popup needs at least one round.
        m_LastTurnIndex = m_BattleLogInfoData.BattleLogList.Count - 1;
    }

    /// <summary>
    /// Sizes the widgets from the UI camera's screen size. The log clip area and the row templates
    /// take the screen width less 420 units, and the other backgrounds take their own fixed
    /// reductions.
    /// </summary>
    void DoStretch()
    {
        float width = GL.Inst.UICameraScreenSize.x;
        float height = GL.Inst.UICameraScreenSize.y;

        // An NGUI clip region is (centerX, centerY, width, height). The width is set to the screen
        // width minus 420 and the center to half of that, so the clip spans local x from 0 to that
        // width. For a 1280-wide screen, z = 860 and x = 430, so the clip covers 0..860.
        Vector4 vec4 = m_LogPanel.baseClipRegion;
        vec4.z = width - 420.0f;
        vec4.x = vec4.z / 2.0f;

        m_LogPanel.baseClipRegion = vec4;
        
        // The row templates get the same width as the clip so the cloned rows fill the visible
        // area. Clones made later by Instantiate carry this size over from their template.
        GL.Inst.StretchUIWidget(m_SectionItemSrcBGSprite, width - 420.0f);
        GL.Inst.StretchUIWidget(m_LogItemSrcBGSprite, width - 420.0f);
        GL.Inst.StretchUIWidget(m_SubLogItemSrcBGSprite, width - 420.0f);

        // The main background spans the full width and is 162 units shorter than the screen
        // height. The top background takes the full width, the title background the width less 70,
        // and the log background the width less 370.
        GL.Inst.StretchUIWidget(m_BGSprite, width, height - 162.0f);
        GL.Inst.StretchUIWidget(m_TopBGSprite, width);
        GL.Inst.StretchUIWidget(m_TitleBGSprite, width - 70.0f);
        GL.Inst.StretchUIWidget(m_LogPanelBGSprite, width - 370.0f);

        Vector3 newPos = Vector3.zero;
        // After being narrowed, the title background is pinned at x = -15.
        newPos = m_TitleBGSpriteObj.transform.localPosition;
        newPos.x = -15.0f;
        m_TitleBGSpriteObj.transform.localPosition = newPos;

        newPos = m_LogPanelSubBGSpriteObj.transform.localPosition;
        // Centers the sub background within the log background, then shifts it 15 units left,
        // reading both widths after the stretch calls above. Example: with a background 910 wide
        // and a sub background 200 wide, both at scale 1, the result is (910 - 200) * 0.5 - 15 =
        // 340.
        newPos.x = (m_LogPanelBGSprite.width * m_LogPanelBGSpriteObj.transform.localScale.x - m_LogPanelSubBGSprite.width * m_LogPanelSubBGSpriteObj.transform.localScale.x) * 0.5f - 15.0f;
        m_LogPanelSubBGSpriteObj.transform.localPosition = newPos;
    }

    /// <summary>
    /// Builds the parts of the popup that persist across rounds, for the starting round. Later
    /// rounds go through ResetLogUI instead, which reuses the components added here.
    /// </summary>
    void SetUIData()
    {
        // TryGetValue leaves boardData null when the round has no board entry. The user summaries
        // then show zero for every arm.
        BattleLogInfoData.BattleBoardData boardData = null;
        m_BattleLogInfoData.BattleBoardDataDict.TryGetValue(m_CurTurnIndex, out boardData);

        // Both summaries get the same board data. m_AttackFlag decides which side's arm dictionary
        // each one reads.
        m_AttackerInfoUI                        = m_AttackerUIObj.AddComponent<BattleLogUserUI>();
        m_AttackerInfoUI.m_AttackFlag           = (int)GLEnum.BattleAttackFlag.Attacker;
        m_AttackerInfoUI.m_MasterHeroID         = m_BattleLogInfoData.AttackMasterHeroID;
        m_AttackerInfoUI.m_MasterUserNickName   = m_BattleLogInfoData.AttackNickName;
        m_AttackerInfoUI.m_BoardData            = boardData;

        m_DefenderInfoUI                        = m_DefenderUIObj.AddComponent<BattleLogUserUI>();
        m_DefenderInfoUI.m_AttackFlag           = (int)GLEnum.BattleAttackFlag.Defence;
        m_DefenderInfoUI.m_MasterHeroID         = m_BattleLogInfoData.DefenseMasterHeroID;
        m_DefenderInfoUI.m_MasterUserNickName   = m_BattleLogInfoData.DefenseNickName;
        m_DefenderInfoUI.m_BoardData            = boardData;

        // AddMissingComponent runs the board's Awake at once. That Awake finds its widgets and
        // builds the formation table before SetLogBoardUI below uses them.
        m_BattleLogBoardUI = gameObject.AddMissingComponent<BattleLogBoardUI>();

        // Rounds are shown one-based, so index 0 reads as round 1.
        m_TitleLabel.text                       = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogRound, (m_CurTurnIndex + 1).ToString());

        // Weather and field icons come from the battle data, not from the round, so they are set
        // once here and are not touched again on paging.
        m_StateWeatherSprite.spriteName         = SNConst.GetBattleFieldWeatherSpriteName(m_BattleLogInfoData.WeatherType);
        m_StateFieldSprite.spriteName           = SNConst.GetBattleFieldTypeSpriteName(m_BattleLogInfoData);

        // The board is filled first, then the list. SetLogListUI shows and hides the loading popup
        // around row creation.
        SetLogBoardUI();
        SetLogListUI();
    }
        
    /// <summary>
    /// Refreshes both summaries' arm counts for the new round. When the dictionary lacks an entry
    /// for the round, nothing is updated and the summaries keep the previous board data and
    /// numbers.
    /// </summary>
    void SetArmInfoData()
    {
        BattleLogInfoData.BattleBoardData boardData = null;
        if (m_BattleLogInfoData.BattleBoardDataDict.TryGetValue(m_CurTurnIndex, out boardData) == true)
        {
            m_AttackerInfoUI.m_BoardData = boardData;
            m_DefenderInfoUI.m_BoardData = boardData;

            // UpdateArmData uses labels found in each summary's Start, which has already run by
            // the time a paging click arrives.
            m_AttackerInfoUI.UpdateArmData();
            m_DefenderInfoUI.UpdateArmData();
        }
    }
        
    /// <summary>
    /// Builds the scrolled rows for the shown round by walking its turns in order. A section header
    /// is added before the first turn, and again whenever the acting side or arm section differs
    /// from the previous turn. Each turn then adds one LogItem row for its first target and one
    /// SubLogItem row for each further target.
    /// </summary>
    void SetLogListUI()
    {
        // The loading popup is shown for as long as rows are being created and is hidden after the
        // scroll reset at the end.
        GL.Inst.ShowLoadingPopup();

        // Running vertical offset below the section template. Each header adds 40, each row adds
        // 30, and 10 more is added before a new header. Example: turn 0 by the attacker's infantry
        // with two targets, then turn 1 by the defender's cavalry with one target. The header goes
        // at 0, the rows at -40 and -70, the gap brings the offset to 110, the next header goes at
        // -110 and its row at -150.
        float localPostionPoolY = 0.0f;

        // checkTurnIndex stays at the current round for the whole loop; only turnID advances
        // inside it.
        int checkTurnIndex = m_CurTurnIndex;
        int turnID = 0;
        bool checkNeedSection = true;

        BattleLogInfoData.BattleLogData battleLogData = m_BattleLogInfoData.BattleLogList[m_CurTurnIndex];

        // An empty TurnDataList makes this -1, so the loop exits on its first check and only the
        // scroll reset runs.
        m_LastTurnID = battleLogData.TurnDataList.Count - 1;

        GameObject seletItemObj = null;
        Vector3 localPostion = Vector3.zero;

        bool endLoop = true;

        while (endLoop)
        {
            if (checkTurnIndex > m_LastTurnIndex || turnID > m_LastTurnID)
            {
                endLoop = false;
                break;
            }

            // Side and arm section of this turn are kept in locals so the look-ahead at the bottom
            // of the loop can compare them with the next turn.
            BattleLogInfoData.TurnData turnData = battleLogData.TurnDataList[turnID];
            int attackFlag = -1;                
            BattleLogInfoData.TurnAttackData turnAtkData = turnData.TurnAttackData;
            attackFlag = turnAtkData.AttackFlag;
            GLEnum.ArmSectionType armSectionType = turnAtkData.ArmSectionType;

            // This flag is true for the first turn and after the look-ahead finds a change of side
            // or arm section.
            if(checkNeedSection == true)
            {
                // Each clone is created inactive and activated only after its component's fields
                // are set, so the row never starts with empty data.
                seletItemObj = GameObject.Instantiate(m_SectionItemSrcObj) as GameObject;
                seletItemObj.SetActive(false);
                seletItemObj.transform.parent = m_LogPanelObj.transform;
                seletItemObj.transform.localScale = m_SectionItemSrcObj.transform.localScale;

                // Every row, headers included, takes its x and base y from the section template
                // and moves down by the accumulated offset.
                localPostion = m_SectionItemSrcObj.transform.localPosition;
                localPostion.y -= localPostionPoolY;
                seletItemObj.transform.localPosition = localPostion;
                localPostionPoolY += 40.0f;

                BTLogSectionItemUI itemUI                   = seletItemObj.AddComponent<BTLogSectionItemUI>();
                // The header shows the acting side's master hero and nickname: the defender's when
                // AttackFlag is Defence, otherwise the attacker's.
                itemUI.m_MasterHeroID                       = (attackFlag == (int)GLEnum.BattleAttackFlag.Defence) ? m_BattleLogInfoData.DefenseMasterHeroID : m_BattleLogInfoData.AttackMasterHeroID;
                itemUI.m_MasterUserNickName                 = (attackFlag == (int)GLEnum.BattleAttackFlag.Defence) ? m_BattleLogInfoData.DefenseNickName : m_BattleLogInfoData.AttackNickName;
                itemUI.m_ArmSectionType                     = armSectionType;
                seletItemObj.SetActive(true);

                checkNeedSection = false;
            }

            // A turn with no targets adds no rows, only a header if one is due.
            for (int i = 0; i < turnData.TurnAttackTargetList.Count; ++i)
            {
                BattleLogInfoData.TurnAttackTargetData atkTGData = turnData.TurnAttackTargetList[i];

                // The first target gets the full row with the actor's portrait and name. Later
                // targets of the same turn get the shorter sub row.
                if(i == 0)
                {
                    seletItemObj = GameObject.Instantiate(m_LogItemSrcObj) as GameObject;
                    seletItemObj.SetActive(false);
                    seletItemObj.transform.parent = m_LogPanelObj.transform;
                    seletItemObj.transform.localScale = m_LogItemSrcObj.transform.localScale;

                    localPostion = m_SectionItemSrcObj.transform.localPosition;
                    localPostion.y -= localPostionPoolY;
                    seletItemObj.transform.localPosition = localPostion;
                    localPostionPoolY += 30.0f;

                    BTLogItemUI itemUI                          = seletItemObj.AddComponent<BTLogItemUI>();
                    // When AttackFlag is Attacker the row gets the attacker's nickname as actor
                    // and the defender's as target side. When it is Defence, the pair is swapped.
                    itemUI.m_AttackUserNickName                 = (attackFlag == (int)GLEnum.BattleAttackFlag.Defence) ? m_BattleLogInfoData.DefenseNickName : m_BattleLogInfoData.AttackNickName;
                    itemUI.m_DefenceUserNickName                = (attackFlag == (int)GLEnum.BattleAttackFlag.Attacker) ? m_BattleLogInfoData.DefenseNickName : m_BattleLogInfoData.AttackNickName;
                    itemUI.m_TurnAtkData                        = turnAtkData;
                    itemUI.m_AtkTargetData                      = atkTGData;
                    // The turn's active skill list is passed in here. The row reads only its
                    // Count, to choose between skill-attack and normal-attack text for hero
                    // actors.
                    itemUI.m_TurnAttackTargetList               = turnData.TurnActiveSkillList;
                    seletItemObj.SetActive(true);
                }
                else
                {
                    seletItemObj = GameObject.Instantiate(m_SubLogItemSrcObj) as GameObject;
                    seletItemObj.SetActive(false);
                    seletItemObj.transform.parent = m_LogPanelObj.transform;
                    seletItemObj.transform.localScale = m_SubLogItemSrcObj.transform.localScale;

                    localPostion = m_SectionItemSrcObj.transform.localPosition;
                    localPostion.y -= localPostionPoolY;
                    seletItemObj.transform.localPosition = localPostion;
                    localPostionPoolY += 30.0f;

                    BTSubLogItemUI itemUI                       = seletItemObj.AddComponent<BTSubLogItemUI>();
                    itemUI.m_AttackUserNickName                 = (attackFlag == (int)GLEnum.BattleAttackFlag.Defence) ? m_BattleLogInfoData.DefenseNickName : m_BattleLogInfoData.AttackNickName;
                    itemUI.m_DefenceUserNickName                = (attackFlag == (int)GLEnum.BattleAttackFlag.Attacker) ? m_BattleLogInfoData.DefenseNickName : m_BattleLogInfoData.AttackNickName;
                    itemUI.m_TurnAtkData                        = turnAtkData;
                    itemUI.m_AtkTargetData                      = atkTGData;
                    itemUI.m_TurnAttackTargetList               = turnData.TurnActiveSkillList;
                    seletItemObj.SetActive(true);
                }
            }          

            // Looks ahead to the next turn to decide whether it starts a new section. When the
            // current turn is the last one, the loop ends here.
            if(turnID + 1 <= m_LastTurnID)
            {
                turnID++;

                BattleLogInfoData.TurnData nextTurnData = battleLogData.TurnDataList[turnID];
                BattleLogInfoData.TurnAttackData nextTurnAtkData = nextTurnData.TurnAttackData;
                int nextAttackFlag = nextTurnAtkData.AttackFlag;
                GLEnum.ArmSectionType nextAArmSectionType = nextTurnAtkData.ArmSectionType;

                if(attackFlag != nextAttackFlag || armSectionType != nextAArmSectionType)
                {
                    // The extra 10 units put visual space between sections before the next header
                    // is placed.
                    localPostionPoolY += 10.0f;
                    checkNeedSection = true;
                }   
            }
            else
            {
                endLoop = false;
            }            
        }

        // Once the rows exist, the scroll view goes back to its start so a new round opens at the
        // top.
        m_LogScrollView.ResetPosition();
        GL.Inst.HideLoadingPopup();
    }

    /// <summary>
    /// Calls DestroyChildren on the log panel so that the previous round's rows do not remain under
    /// the new ones.
    /// </summary>
    void ClearLogListUI()
    {
        GL.Inst.DestroyChildren(m_LogPanel.transform);
    }

    /// <summary>
    /// Passes the board entry for the current round and the entry at the next key. Both keys must
    /// exist in BattleBoardDataDict because the dictionary indexer throws KeyNotFoundException
    /// otherwise, so the last round also needs an entry at m_LastTurnIndex + 1.
    /// </summary>
    void SetLogBoardUI()
    {
        m_BattleLogBoardUI.m_BattleBoardData            = m_BattleLogInfoData.BattleBoardDataDict[m_CurTurnIndex];
        m_BattleLogBoardUI.m_NextBattleBoardData        = m_BattleLogInfoData.BattleBoardDataDict[m_CurTurnIndex + 1];
        m_BattleLogBoardUI.m_BattleLogInfoData          = m_BattleLogInfoData;

        // Hero corps are built only when the shown turn index is 0. Paging to later turns keeps
        // the corps created on that earlier call; paging back to 0 clears them before building anew.
        if(m_CurTurnIndex == 0)
        {
            m_BattleLogBoardUI.ClearCreateHeroCorps();
            m_BattleLogBoardUI.CreateHeroCorps();
        }

        // UpdateUIData rebuilds the strategy items from the next board entry and toggles the wall
        // sprite.
        m_BattleLogBoardUI.UpdateUIData();
    }

    /// <summary>
    /// Shared refresh for the paging handlers, called after m_CurTurnIndex has changed.
    /// </summary>
    void ResetLogUI()
    {
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogRound, (m_CurTurnIndex + 1).ToString());

        SetArmInfoData();
        // Old rows are cleared before SetLogListUI adds new ones. Reversing these two calls would
        // destroy the freshly built rows.
        ClearLogListUI();
        SetLogBoardUI();
        SetLogListUI();
    }

    /// <summary>
    /// Jumps back to round 0, or shows the no-more-previous message when already there. The click
    /// sound plays before the bounds check, so clicks at the edge still make a sound.
    /// </summary>
    void OnPagePrevEndBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_CurTurnIndex <= 0)
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BattleLogNoMorePrevInfo);
            return;
        }

        m_CurTurnIndex = 0;
        ResetLogUI();
    }

    /// <summary>
    /// Steps back one round, with the same edge message at round 0.
    /// </summary>
    void OnPagePrevBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_CurTurnIndex <= 0)
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BattleLogNoMorePrevInfo);
            return;
        }
            
        m_CurTurnIndex--;
        ResetLogUI();
    }

    /// <summary>
    /// Steps forward one round. At m_LastTurnIndex it shows the no-more-next message and leaves the
    /// view unchanged.
    /// </summary>
    void OnPageNextBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_CurTurnIndex >= m_LastTurnIndex)
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BattleLogNoMoreNextInfo);
            return;
        }

        m_CurTurnIndex++;
        ResetLogUI();
    }

    /// <summary>
    /// Jumps straight to m_LastTurnIndex unless already there.
    /// </summary>
    void OnPageNextEndBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_CurTurnIndex >= m_LastTurnIndex)
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BattleLogNoMoreNextInfo);
            return;
        }

        m_CurTurnIndex = m_LastTurnIndex;
        ResetLogUI();
    }

    void OnCloseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Closing is handed to the owning popup, so m_BattleLogPopup must be set.
        m_BattleLogPopup.ClosePopup();
    }

    /// <summary>
    /// Header row for a run of turns by one side and arm section. It shows the master hero's
    /// portrait and name, followed by an arm icon and a description placed right after the name's
    /// printed width. SetLogListUI sets the fields before activating the row, and Start reads them.
    /// </summary>
    class BTLogSectionItemUI : MonoBehaviour
    {
        public int m_MasterHeroID                   = 0;
        public string m_MasterUserNickName          = string.Empty;
        public GLEnum.ArmSectionType m_ArmSectionType = GLEnum.ArmSectionType.None;

        private GameObject m_ProfileSpriteObj       = null;
        private GameObject m_NameLabelObj           = null;
        private GameObject m_IconSpriteObj          = null;
        private GameObject m_DescLabelObj           = null;

        private UISprite m_ProfileSprite            = null;
        private UILabel m_NameLabel                 = null;
        private UISprite m_IconSprite               = null;
        private UILabel m_DescLabel                 = null;

        private UIAtlas m_HeroProfileAtlas          = null;
        /// <summary>
        /// The depth is read from the prefab so that the atlas-based offset in SetUIData is added
        /// to the prefab value.
        /// </summary>
        private int m_DefaultProfileDepth           = 0;

        // Use this for initialization
        void Start()
        {
            FindGameObjects();
            InitScripts();
            SetUIData();
        }

        void FindGameObjects()
        {
            m_ProfileSpriteObj      = transform.Find("Profile/Sprite").gameObject;
            m_NameLabelObj          = transform.Find("NameLabel").gameObject;
            m_IconSpriteObj         = transform.Find("IconSprite").gameObject;
            m_DescLabelObj          = transform.Find("DescLabel").gameObject;

            m_ProfileSprite         = m_ProfileSpriteObj.GetComponent<UISprite>();
            m_NameLabel             = m_NameLabelObj.GetComponent<UILabel>();
            m_IconSprite            = m_IconSpriteObj.GetComponent<UISprite>();
            m_DescLabel             = m_DescLabelObj.GetComponent<UILabel>();

            m_DefaultProfileDepth   = m_ProfileSprite.depth;
        }

        void InitScripts()
        {
        }

        void SetUIData()
        {
            // A master hero ID of -1 or less means there is no commander. The portrait then stays
            // as in the prefab, and the name shows the empty-commander text inside the section
            // title format.
            if(m_MasterHeroID > -1)
            {
                HeroUnitData heroUnitData       = DM.Inst.GetHeroUnitData(m_MasterHeroID);

                string profileSpriteName        = heroUnitData.ProfileSpriteName;
                m_HeroProfileAtlas              = GL.Inst.LoadResMgrHeroProfileAtlas(heroUnitData.ProfileSpriteName);
                m_ProfileSprite.atlas           = m_HeroProfileAtlas;
                // Falls back to the sprite named TransParent when the loaded atlas lacks the
                // hero's sprite.
                m_ProfileSprite.spriteName      = GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, profileSpriteName) ? profileSpriteName : "TransParent";                    
                // The portrait depth is offset by the number GL.GetAtlasNumber reports for the
                // loaded atlas.
                m_ProfileSprite.depth           = m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(m_HeroProfileAtlas);                
                
                m_NameLabel.text                = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogSectionTitle, DM.Inst.GetHeroUnitName(heroUnitData, m_MasterUserNickName));
            }
            else
            {
                m_NameLabel.text                = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogSectionTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleCommanderEmpty));
            }

            Vector3 pos                         = m_IconSpriteObj.transform.localPosition;
            // The icon follows the name's rendered width, which is known only after the text is
            // set above, with 5 units of space. Example: a name at x 10 with printed width 120 and
            // scale 1 puts the icon at x = 135.
            pos.x                               = m_NameLabelObj.transform.localPosition.x + (m_NameLabel.printedSize.x * m_NameLabelObj.transform.localScale.x) + 5.0f;
            m_IconSpriteObj.transform.localPosition = pos;

            m_IconSprite.spriteName             = SNConst.GetArmMarkSpriteName(m_ArmSectionType);
            // Arm types not listed in the switch keep ButtonStringType.None for the description.
            GLEnum.ButtonStringType buttonStr   = GLEnum.ButtonStringType.None;

            switch(m_ArmSectionType)
            {
                case GLEnum.ArmSectionType.Infantry:        { buttonStr = GLEnum.ButtonStringType.MilitaryInfantry; } break;
                case GLEnum.ArmSectionType.Archery:         { buttonStr = GLEnum.ButtonStringType.MilitaryArchery; } break;
                case GLEnum.ArmSectionType.Cavalry:         { buttonStr = GLEnum.ButtonStringType.MilitaryCavalry; } break;
                case GLEnum.ArmSectionType.Wizardry:        { buttonStr = GLEnum.ButtonStringType.MilitaryWizardry; } break;
                case GLEnum.ArmSectionType.SiegeUnit:       { buttonStr = GLEnum.ButtonStringType.MilitarySiegeUnit; } break;
                case GLEnum.ArmSectionType.SpecialForces:   { buttonStr = GLEnum.ButtonStringType.MilitarySpecialForces; } break;
                case GLEnum.ArmSectionType.Transport:       { buttonStr = GLEnum.ButtonStringType.MilitaryTransport; } break;
            }

            pos                         = m_DescLabelObj.transform.localPosition;
            // The description sits 2 units to the right of the icon. With the icon at 135 and 30
            // units wide, it lands at 167.
            pos.x                       = m_IconSpriteObj.transform.localPosition.x + (m_IconSprite.width * m_IconSpriteObj.transform.localScale.x) + 2.0f;
            m_DescLabelObj.transform.localPosition = pos;

            m_DescLabel.text            = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogSectionMessage, GL.Inst.LocalStringMgr.GetButtonString(buttonStr));
        }
    }

    /// <summary>
    /// Full log row for a turn's first target. It adds the actor's portrait, name and weapon icon
    /// to the attack label and target part handled by BTSubLogItemUI. FindGameObjects, InitScripts
    /// and SetUIData override virtual base methods, so calls to them resolve to the versions here.
    /// </summary>
    class BTLogItemUI : BTSubLogItemUI
    {
        /// <summary>
        /// Cap handed to StringUtil.GetCountString with the target's killed count or hit-point
        /// loss. BattleLogUserUI passes a smaller cap for its arm counts.
        /// </summary>
        private const int COUNT_MAX = 99999999;

        private GameObject m_NameLabelObj               = null;
        private GameObject m_ProfileSpriteObj           = null;
        private GameObject m_WeaponIconSpriteObj        = null;

        private UILabel m_NameLabel                     = null;
        private UISprite m_ProfileSprite                = null;
        private UISprite m_WeaponIconSprite             = null;

        private UIAtlas m_BattleUnitProfileAtlas        = null;
        private int m_DefaultProfileDepth               = 0;

        // Use this for initialization
        void Start()
        {
            FindGameObjects();
            InitScripts();
            SetUIData();
        }

        /// <summary>
        /// Runs the base lookup first. The attack, target-portrait and target-label objects it
        /// resolves are assigned again here, and the prefab depths of both portraits are captured
        /// last.
        /// </summary>
        protected override void FindGameObjects()
        {
            base.FindGameObjects();

            m_NameLabelObj                      = transform.Find("NameLabel").gameObject;
            m_ProfileSpriteObj                  = transform.Find("Profile/Sprite").gameObject;
            m_WeaponIconSpriteObj               = transform.Find("Weapon/IconSprite").gameObject;
            m_AttackLabelObj                    = transform.Find("Attack/NameLabel").gameObject;
            m_TGProfileSpriteObj                = transform.Find("TGProfile/Sprite").gameObject;
            m_TGLabelObj                        = transform.Find("TGLabel").gameObject;

            m_NameLabel                         = m_NameLabelObj.GetComponent<UILabel>();
            m_ProfileSprite                     = m_ProfileSpriteObj.GetComponent<UISprite>();
            m_WeaponIconSprite                  = m_WeaponIconSpriteObj.GetComponent<UISprite>();
            m_AttackLabel                       = m_AttackLabelObj.GetComponent<UILabel>();
            m_TGProfileSprite                   = m_TGProfileSpriteObj.GetComponent<UISprite>();
            m_TGLabel                           = m_TGLabelObj.GetComponent<UILabel>();

            m_DefaultProfileDepth               = m_ProfileSprite.depth;
            m_DefaultTGProfileDepth             = m_TGProfileSprite.depth;
        }

        protected override void InitScripts()
        {
        }

        /// <summary>
        /// Fills the actor side, then the target side. An actor hero ID of -1 means the actor is an
        /// arm unit or the castle gate, chosen by ATKArmUnitType. Any other ID is looked up as a
        /// hero.
        /// </summary>
        protected override void SetUIData()
        {
            string iconSpriteName = null;
            string tgIconSpriteName = null;
            int heroID                                      = m_TurnAtkData.ATKHeroID;
            int unitType                                    = m_TurnAtkData.ATKArmUnitType;

            if (heroID == -1)
            {
                if(unitType != (int)GLEnum.UnitType.CastleGate)
                {
                    ArmUnitData armUnitData                         = DM.Inst.GetArmUnitData(unitType);
                    iconSpriteName                                  = armUnitData.IconSpriteName;
                    m_BattleUnitProfileAtlas                        = GL.Inst.LoadResMgrArmUnitProfileAtlas();

                    m_ProfileSprite.atlas                           = m_BattleUnitProfileAtlas;
                    m_ProfileSprite.spriteName                  = GL.Inst.HasAtlasSprite(m_BattleUnitProfileAtlas, iconSpriteName) ? iconSpriteName : "TransParent";
                    m_ProfileSprite.depth                           = m_DefaultProfileDepth;
                    m_NameLabel.text                                = armUnitData.Name;

                    // Picks the weapon icon. With no weapons the choice stays WeaponType.None, a
                    // single weapon is used as is, and with several one is picked by Random.Range,
                    // whose int upper bound is exclusive. The icon can therefore change each time
                    // this row is rebuilt.
                    List<GLEnum.WeaponType> weaponTypeList          = armUnitData.GetAttackWeaponTypeList();
                    GLEnum.WeaponType seletItem                     = GLEnum.WeaponType.None;

                    if (weaponTypeList != null && weaponTypeList.Count > 0)
                    {
                        if (weaponTypeList.Count == 1)
                        {
                            seletItem = weaponTypeList[0];
                        }
                        else
                        {
                            seletItem = weaponTypeList[UnityEngine.Random.Range(0, weaponTypeList.Count)];
                        }
                    }

                    // The weapon icon is hidden whenever GetWeaponData returns null for the chosen
                    // type.
                    WeaponData weaponData                           = DM.Inst.GetWeaponData(seletItem);

                    if (weaponData != null)
                    {
                        m_WeaponIconSpriteObj.SetActive(true);
                        m_WeaponIconSprite.spriteName               = weaponData.ProfileSpriteName;
                    }
                    else
                    {
                        m_WeaponIconSpriteObj.SetActive(false);
                    }

                    // Units without attack data show the normal-attack text.
                    ArmAttackData armAtkData                        = DM.Inst.GetArmAttackData(armUnitData.AttackType);

                    if (armAtkData != null)
                    {
                        m_AttackLabel.text                          = armAtkData.AttackTypeName;
                    }
                    else
                    {
                        m_AttackLabel.text                          = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogHeroNormalAtk);
                    }
                }
                else
                {
                    // A castle gate actor gets a fixed icon and a localized name. Its weapon icon
                    // and attack label keep their prefab state.
                    m_BattleUnitProfileAtlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();
                    m_ProfileSprite.atlas = m_BattleUnitProfileAtlas;
                    m_ProfileSprite.spriteName = "Icon_CastleGate";
                    m_ProfileSprite.depth = m_DefaultProfileDepth;
                    m_NameLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogCastleGate);
                }
            }
            else
            {
                // For a hero actor, the name is built from the hero data and the acting side's
                // nickname, and the portrait depth is offset by the atlas number.
                HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(heroID);
                iconSpriteName                          = heroUnitData.ProfileSpriteName;
                m_BattleUnitProfileAtlas                = GL.Inst.LoadResMgrHeroProfileAtlas(iconSpriteName);
                m_ProfileSprite.atlas                   = m_BattleUnitProfileAtlas;
                m_ProfileSprite.spriteName              = GL.Inst.HasAtlasSprite(m_BattleUnitProfileAtlas, iconSpriteName) ? iconSpriteName : "TransParent";
                m_ProfileSprite.depth                   = m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(m_BattleUnitProfileAtlas);
                m_NameLabel.text                        = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogHeroName, DM.Inst.GetHeroUnitName(heroUnitData, m_AttackUserNickName));
                // Hero actors get the skill icon. The label reads skill attack when the turn has
                // active skills and normal attack otherwise, so m_TurnAttackTargetList must not be
                // null here.
                m_WeaponIconSprite.spriteName           = "Icon_Skill";

                if(m_TurnAttackTargetList.Count > 0)
                {
                    m_AttackLabel.text                      = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogHeroSkillAtk);
                }
                else
                {
                    m_AttackLabel.text                      = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogHeroNormalAtk);
                }
            }

            // The target side reuses heroID and unitType for the target's IDs and follows the same
            // three cases as the actor.
            heroID                                          = m_AtkTargetData.ATKTGHeroID;
            unitType                                        = m_AtkTargetData.ATKTGUnitType;
            string name                                     = string.Empty;

            // Unit targets report their killed count, while the castle gate and hero targets
            // report reduced hit points.
            if (heroID == -1)
            {
                if(unitType != (int)GLEnum.UnitType.CastleGate)
                {
                    ArmUnitData armUnitData                         = DM.Inst.GetArmUnitData(unitType);
                    tgIconSpriteName                                = armUnitData.IconSpriteName;
                    m_BattleTGUnitProfileAtlas                      = GL.Inst.LoadResMgrArmUnitProfileAtlas();
                    m_TGProfileSprite.atlas                         = m_BattleTGUnitProfileAtlas;
                    m_TGProfileSprite.spriteName                = GL.Inst.HasAtlasSprite(m_BattleTGUnitProfileAtlas, tgIconSpriteName) ? tgIconSpriteName : "TransParent";
                    m_TGProfileSprite.depth                         = m_DefaultTGProfileDepth;
                    name                                            = armUnitData.Name;
                    m_TGLabel.text                                  = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogAttackMessage, name, StringUtil.GetCountString(COUNT_MAX, m_AtkTargetData.ATKTGKilledCount));  
                }
                else
                {
                    m_BattleTGUnitProfileAtlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();
                    m_TGProfileSprite.atlas = m_BattleTGUnitProfileAtlas;
                    m_TGProfileSprite.spriteName = "Icon_CastleGate";
                    m_TGProfileSprite.depth = m_DefaultTGProfileDepth;
                    name = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogCastleGate);
                    m_TGLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogAttackGateMessage, name, StringUtil.GetCountString(COUNT_MAX, m_AtkTargetData.ATKTGReducedHitPoint)); 
                }

              
            }
            else
            {
                HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(heroID);
                tgIconSpriteName = heroUnitData.ProfileSpriteName;
                m_BattleTGUnitProfileAtlas                      = GL.Inst.LoadResMgrHeroProfileAtlas(tgIconSpriteName);
                m_TGProfileSprite.atlas                         = m_BattleTGUnitProfileAtlas;
                m_TGProfileSprite.spriteName                    = GL.Inst.HasAtlasSprite(m_BattleTGUnitProfileAtlas, tgIconSpriteName) ? tgIconSpriteName : "TransParent";
                m_TGProfileSprite.depth                         = m_DefaultTGProfileDepth + GL.Inst.GetAtlasNumber(m_BattleTGUnitProfileAtlas);
                // Hero target names are built with the opposing side's nickname.
                name                                            = DM.Inst.GetHeroUnitName(heroUnitData, m_DefenceUserNickName);
                m_TGLabel.text                                  = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogAttackHeroMessage, name, StringUtil.GetCountString(COUNT_MAX, m_AtkTargetData.ATKTGReducedHitPoint));               
            }
        }
    }

    /// <summary>
    /// Shorter row for the second and later targets of a turn. It shows the attack type text plus
    /// the target's portrait and outcome, but no actor portrait. It is also the base class of
    /// BTLogItemUI, which overrides its virtual steps.
    /// </summary>
    class BTSubLogItemUI : MonoBehaviour
    {
        private const int COUNT_MAX = 99999999;

        /// <summary>
        /// SetLogListUI sets these before activation: the acting and opposing nicknames, the turn's
        /// attack data, this row's target and the turn's active skill list.
        /// </summary>
        public string                                   m_AttackUserNickName                = string.Empty;
        public string                                   m_DefenceUserNickName               = string.Empty;
        public BattleLogInfoData.TurnAttackData         m_TurnAtkData                       = null;
        public BattleLogInfoData.TurnAttackTargetData   m_AtkTargetData                     = null;
        /// <summary>
        /// Only Count is read from this list, and it must not be null when the actor is a hero.
        /// </summary>
        public List<int>                                m_TurnAttackTargetList              = null;

        protected GameObject m_AttackLabelObj            = null;
        protected GameObject m_TGProfileSpriteObj        = null;
        protected GameObject m_TGLabelObj                = null;

        protected UILabel m_AttackLabel                  = null;
        protected UISprite m_TGProfileSprite             = null;
        protected UILabel m_TGLabel                      = null;

        protected UIAtlas m_BattleTGUnitProfileAtlas     = null;
        /// <summary>
        /// Prefab depth of the target portrait, used as the base for the atlas-number offset on
        /// hero targets.
        /// </summary>
        protected int m_DefaultTGProfileDepth            = 0;

        // Use this for initialization
        void Start()
        {
            FindGameObjects();
            InitScripts();
            SetUIData();
        }

        protected virtual void FindGameObjects()
        {        
            m_AttackLabelObj                = transform.Find("Attack/NameLabel").gameObject;
            m_TGProfileSpriteObj            = transform.Find("TGProfile/Sprite").gameObject;
            m_TGLabelObj                    = transform.Find("TGLabel").gameObject;

            m_AttackLabel                   = m_AttackLabelObj.GetComponent<UILabel>();
            m_TGProfileSprite               = m_TGProfileSpriteObj.GetComponent<UISprite>();
            m_TGLabel                       = m_TGLabelObj.GetComponent<UILabel>();

            m_DefaultTGProfileDepth         = m_TGProfileSprite.depth;
        }

        protected virtual void InitScripts()
        {
        }

        /// <summary>
        /// Applies the same actor rules as BTLogItemUI but sets only the attack label, then fills
        /// the target portrait and outcome text.
        /// </summary>
        protected virtual void SetUIData()
        {
            string iconSpriteName = null;
            int heroID                                      = m_TurnAtkData.ATKHeroID;
            int unitType                                    = m_TurnAtkData.ATKArmUnitType;

            if (heroID == -1)
            {
                if(unitType != (int)GLEnum.UnitType.CastleGate)
                {
                    ArmUnitData armUnitData = DM.Inst.GetArmUnitData(unitType);
                    ArmAttackData armAtkData                        = DM.Inst.GetArmAttackData(armUnitData.AttackType);

                    if (armAtkData != null)
                    {
                        m_AttackLabel.text                          = armAtkData.AttackTypeName;
                    }
                    else
                    {
                        m_AttackLabel.text                          = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogHeroNormalAtk);
                    }
                }
                else
                {
                    m_AttackLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogHeroNormalAtk);
                }            
            }
            else
            {
                if(m_TurnAttackTargetList.Count > 0)
                {
                    m_AttackLabel.text                      = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogHeroSkillAtk);
                }
                else
                {
                    m_AttackLabel.text                      = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogHeroNormalAtk);
                }
            }

            heroID                                          = m_AtkTargetData.ATKTGHeroID;
            unitType                                        = m_AtkTargetData.ATKTGUnitType;
            string name                                     = string.Empty;

            if (heroID == -1)
            {
                if(unitType != (int)GLEnum.UnitType.CastleGate)
                {
                    ArmUnitData armUnitData                         = DM.Inst.GetArmUnitData(unitType);
                    iconSpriteName                                  = armUnitData.IconSpriteName;
                    m_BattleTGUnitProfileAtlas                      = GL.Inst.LoadResMgrArmUnitProfileAtlas();
                    m_TGProfileSprite.atlas                         = m_BattleTGUnitProfileAtlas;
                    m_TGProfileSprite.spriteName                = GL.Inst.HasAtlasSprite(m_BattleTGUnitProfileAtlas, iconSpriteName) ? iconSpriteName : "TransParent";
                    m_TGProfileSprite.depth                         = m_DefaultTGProfileDepth;
                    name                                            = armUnitData.Name;
                    // The killed count goes through GetCountString with COUNT_MAX and becomes the
                    // second argument of BattleLogAttackMessage; the unit name is the first.
                    m_TGLabel.text                                  = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogAttackMessage, name, StringUtil.GetCountString(COUNT_MAX, m_AtkTargetData.ATKTGKilledCount));  
                }
                else
                {
                    m_BattleTGUnitProfileAtlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();
                    m_TGProfileSprite.atlas = m_BattleTGUnitProfileAtlas;
                    m_TGProfileSprite.spriteName = "Icon_CastleGate";
                    m_TGProfileSprite.depth = m_DefaultTGProfileDepth;
                    name = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogCastleGate);
                    // For the castle gate, the message uses ATKTGReducedHitPoint rather than a
                    // killed count.
                    m_TGLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogAttackGateMessage, name, StringUtil.GetCountString(COUNT_MAX, m_AtkTargetData.ATKTGReducedHitPoint)); 
                }
            }
            else
            {
                HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(heroID);
                iconSpriteName = heroUnitData.ProfileSpriteName;
                m_BattleTGUnitProfileAtlas                      = GL.Inst.LoadResMgrHeroProfileAtlas(iconSpriteName);
                m_TGProfileSprite.atlas                         = m_BattleTGUnitProfileAtlas;
                m_TGProfileSprite.spriteName                    = GL.Inst.HasAtlasSprite(m_BattleTGUnitProfileAtlas, iconSpriteName) ? iconSpriteName : "TransParent";
                m_TGProfileSprite.depth                         = m_DefaultTGProfileDepth + GL.Inst.GetAtlasNumber(m_BattleTGUnitProfileAtlas);
                name                                            = DM.Inst.GetHeroUnitName(heroUnitData, m_DefenceUserNickName);
                m_TGLabel.text                                  = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleLogAttackHeroMessage, name, StringUtil.GetCountString(COUNT_MAX, m_AtkTargetData.ATKTGReducedHitPoint));               
            }
        }
    }

    /// <summary>
    /// Summary panel for one side. It shows the master hero's portrait and name, a side title, and
    /// seven per-arm counts from the board data. m_AttackFlag selects the side: Defence reads
    /// DefenceArmData, and any other value reads AttackArmData.
    /// </summary>
    class BattleLogUserUI : MonoBehaviour
    {
        /// <summary>
        /// Cap for the arm counts, smaller than the log rows' cap.
        /// </summary>
        private const int COUNT_MAX                 = 999999;

        public long                                 m_UserID                = 0;
        public int                                  m_MasterHeroID          = 0;
        public string                               m_MasterUserNickName    = string.Empty;
        public int                                  m_AttackFlag            = (int)GLEnum.BattleAttackFlag.Defence;
        public BattleLogInfoData.BattleBoardData    m_BoardData             = null;

        private GameObject m_ProfileSpriteObj       = null;
        private GameObject m_NameLabelObj           = null;

        private GameObject m_TitleLabelObj          = null;
        private GameObject m_InfantryTitleLabelObj  = null;
        private GameObject m_InfantryLabelObj       = null;
        private GameObject m_ArcheryTitleLabelObj   = null;
        private GameObject m_ArcheryeLabelObj       = null;
        private GameObject m_CavalryTitleLabelObj   = null;
        private GameObject m_CavalryLabelObj        = null;
        private GameObject m_WizardTitleLabelObj    = null;
        private GameObject m_WizardLabelObj         = null;
        private GameObject m_SiegeUnitTitleLabelObj = null;
        private GameObject m_SiegeUnitLabelObjObj   = null;
        private GameObject m_SpecialForceTitleLabelObj  = null;
        private GameObject m_SpecialForceLabelObj       = null;
        private GameObject m_TransportTitleLabelObj     = null;
        private GameObject m_TransportLabelObj          = null;

        private UISprite m_ProfileSprite            = null;
        private UILabel m_NameLabel                 = null;

        private UILabel m_TitleLabel                = null;
        private UILabel m_InfantryTitleLabel        = null;
        private UILabel m_InfantryLabel             = null;
        private UILabel m_ArcheryTitleLabel         = null;
        private UILabel m_ArcheryeLabel             = null;
        private UILabel m_CavalryTitleLabel         = null;
        private UILabel m_CavalryLabel              = null;
        private UILabel m_WizardTitleLabel          = null;
        private UILabel m_WizardLabel               = null;
        private UILabel m_SiegeUnitTitleLabel       = null;
        private UILabel m_SiegeUnitLabel            = null;
        private UILabel m_SpecialForceTitleLabel    = null;
        private UILabel m_SpecialForceLabel         = null;
        private UILabel m_TransportTitleLabel       = null;
        private UILabel m_TransportLabel            = null;

        private UIAtlas m_HeroProfileAtlas          = null;

        private int m_DefaultProfileDepth           = 0;

        /// <summary>
        /// The constructor sets the IDs to -1, so a summary whose fields are never set shows the
        /// empty-commander text.
        /// </summary>
        public BattleLogUserUI()
        {
            m_UserID                                = -1;
            m_MasterHeroID                          = -1;
            m_MasterUserNickName                    = string.Empty;
            m_AttackFlag                            = (int)GLEnum.BattleAttackFlag.Defence;
        }

        /// <summary>
        /// Public refresh used on paging. It needs FindGameObjects to have run through Start first.
        /// </summary>
        public void UpdateArmData()
        {
            UpdateArmDataUI();
        }

        // Use this for initialization
        void Start()
        {
            FindGameObjects();
            InitScripts();
            SetUIData();
        }

        void FindGameObjects()
        {
            m_ProfileSpriteObj                      = transform.Find("Profile/ProfileSprite").gameObject;
            m_NameLabelObj                          = transform.Find("Profile/NameLabel").gameObject;

            m_TitleLabelObj                         = transform.Find("LabelOffset/TitleLabel").gameObject;
            m_InfantryTitleLabelObj                 = transform.Find("LabelOffset/InfantryTitleLabel").gameObject;
            m_InfantryLabelObj                      = transform.Find("LabelOffset/InfantryLabel").gameObject;
            m_ArcheryTitleLabelObj                  = transform.Find("LabelOffset/ArcheryTitleLabel").gameObject;
            m_ArcheryeLabelObj                      = transform.Find("LabelOffset/ArcheryLabel").gameObject;
            m_CavalryTitleLabelObj                  = transform.Find("LabelOffset/CavalryTitleLabel").gameObject;
            m_CavalryLabelObj                       = transform.Find("LabelOffset/CavalryLabel").gameObject;
            m_WizardTitleLabelObj                   = transform.Find("LabelOffset/WizardTitleLabel").gameObject;
            m_WizardLabelObj                        = transform.Find("LabelOffset/WizardLabel").gameObject;
            m_SiegeUnitTitleLabelObj                = transform.Find("LabelOffset/SiegeUnitTitleLabel").gameObject;
            m_SiegeUnitLabelObjObj                  = transform.Find("LabelOffset/SiegeUnitLabel").gameObject;
            m_SpecialForceTitleLabelObj             = transform.Find("LabelOffset/SpecialForceTitleLabel").gameObject;
            m_SpecialForceLabelObj                  = transform.Find("LabelOffset/SpecialForceLabel").gameObject;
            m_TransportTitleLabelObj                = transform.Find("LabelOffset/TransportTitleLabel").gameObject;
            m_TransportLabelObj                     = transform.Find("LabelOffset/TransportLabel").gameObject;

            m_ProfileSprite                         = m_ProfileSpriteObj.GetComponent<UISprite>();
            m_NameLabel                             = m_NameLabelObj.GetComponent<UILabel>();

            m_TitleLabel                            = m_TitleLabelObj.GetComponent<UILabel>();
            m_InfantryTitleLabel                    = m_InfantryTitleLabelObj.GetComponent<UILabel>();
            m_InfantryLabel                         = m_InfantryLabelObj.GetComponent<UILabel>();
            m_ArcheryTitleLabel                     = m_ArcheryTitleLabelObj.GetComponent<UILabel>();
            m_ArcheryeLabel                         = m_ArcheryeLabelObj.GetComponent<UILabel>();
            m_CavalryTitleLabel                     = m_CavalryTitleLabelObj.GetComponent<UILabel>();
            m_CavalryLabel                          = m_CavalryLabelObj.GetComponent<UILabel>();
            m_WizardTitleLabel                      = m_WizardTitleLabelObj.GetComponent<UILabel>();
            m_WizardLabel                           = m_WizardLabelObj.GetComponent<UILabel>();
            m_SiegeUnitTitleLabel                   = m_SiegeUnitTitleLabelObj.GetComponent<UILabel>();
            m_SiegeUnitLabel                        = m_SiegeUnitLabelObjObj.GetComponent<UILabel>();
            m_SpecialForceTitleLabel                = m_SpecialForceTitleLabelObj.GetComponent<UILabel>();
            m_SpecialForceLabel                     = m_SpecialForceLabelObj.GetComponent<UILabel>();
            m_TransportTitleLabel                   = m_TransportTitleLabelObj.GetComponent<UILabel>();
            m_TransportLabel                        = m_TransportLabelObj.GetComponent<UILabel>();
            // The prefab depth is kept so the hero portrait's atlas offset in SetUIData starts
            // from it.
            m_DefaultProfileDepth                   = m_ProfileSprite.depth;
        }

        void InitScripts()
        {
        }

        /// <summary>
        /// Static labels are set once here. The counts come from UpdateArmDataUI, which paging
        /// calls again through UpdateArmData.
        /// </summary>
        void SetUIData()
        {
            if (m_MasterHeroID > -1)
            {
                HeroUnitData heroUnitData           = DM.Inst.GetHeroUnitData(m_MasterHeroID);

                string profileSpriteName            = heroUnitData.ProfileSpriteName;
                m_HeroProfileAtlas                  = GL.Inst.LoadResMgrHeroProfileAtlas(heroUnitData.ProfileSpriteName);
                m_ProfileSprite.atlas               = m_HeroProfileAtlas;
                m_ProfileSprite.spriteName          = GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, profileSpriteName) ? profileSpriteName : "TransParent";
                m_ProfileSprite.depth               = m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(m_HeroProfileAtlas);
                m_NameLabel.text                    = DM.Inst.GetHeroUnitName(heroUnitData, m_MasterUserNickName);
            }
            else
            {
                m_NameLabel.text                    = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleCommanderEmpty);
            }

            // The title shows the defender-arm text for Defence and the attacker-arm text for any
            // other flag.
            m_TitleLabel.text                       = (m_AttackFlag == (int)GLEnum.BattleAttackFlag.Defence) ? GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleDefenderArm) : GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleAttackerArm);
            m_InfantryTitleLabel.text               = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryInfantry);
            m_ArcheryTitleLabel.text                = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryArchery);
            m_CavalryTitleLabel.text                = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryCavalry);
            m_WizardTitleLabel.text                 = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryWizardry);
            m_SiegeUnitTitleLabel.text              = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitarySiegeUnit);
            m_SpecialForceTitleLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitarySpecialForces);
            m_TransportTitleLabel.text              = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryTransport);

            UpdateArmDataUI();
        }

        void UpdateArmDataUI()
        {
            // With no board data for the round, all seven counts show zero.
            if (m_BoardData == null)
            {
                m_InfantryLabel.text                    = "0";
                m_ArcheryeLabel.text                    = "0";
                m_CavalryLabel.text                     = "0";
                m_WizardLabel.text                      = "0";
                m_SiegeUnitLabel.text                   = "0";
                m_SpecialForceLabel.text                = "0";
                m_TransportLabel.text                   = "0";
            }
            else
            {
                // The indexer needs all seven arm section keys in the chosen dictionary. A missing
                // key throws KeyNotFoundException.
                Dictionary<GLEnum.ArmSectionType, long> armdData    = (m_AttackFlag == (int)GLEnum.BattleAttackFlag.Defence) ? m_BoardData.DefenceArmData : m_BoardData.AttackArmData;
                m_InfantryLabel.text                                = StringUtil.GetCountString(COUNT_MAX, armdData[GLEnum.ArmSectionType.Infantry]);
                m_ArcheryeLabel.text                                = StringUtil.GetCountString(COUNT_MAX, armdData[GLEnum.ArmSectionType.Archery]);
                m_CavalryLabel.text                                 = StringUtil.GetCountString(COUNT_MAX, armdData[GLEnum.ArmSectionType.Cavalry]);
                m_WizardLabel.text                                  = StringUtil.GetCountString(COUNT_MAX, armdData[GLEnum.ArmSectionType.Wizardry]);
                m_SiegeUnitLabel.text                               = StringUtil.GetCountString(COUNT_MAX, armdData[GLEnum.ArmSectionType.SiegeUnit]);
                m_SpecialForceLabel.text                            = StringUtil.GetCountString(COUNT_MAX, armdData[GLEnum.ArmSectionType.SpecialForces]);
                m_TransportLabel.text                               = StringUtil.GetCountString(COUNT_MAX, armdData[GLEnum.ArmSectionType.Transport]);
            }
        }
    }
    
    /// <summary>
    /// Board view that places hero portraits in formation, with the attacker on the left and the
    /// defender on the right. It also lists strategy items per side and shows a wall sprite on
    /// siege boards. Awake builds the formation table and finds the widgets; the parent then sets
    /// the three public fields before calling ClearCreateHeroCorps, CreateHeroCorps and
    /// UpdateUIData.
    /// </summary>
    class BattleLogBoardUI : MonoBehaviour
    {
        public BattleLogInfoData                            m_BattleLogInfoData             = null;
        public BattleLogInfoData.BattleBoardData            m_BattleBoardData               = null;
        /// <summary>
        /// Board entry at the next round key. Its strategy list is what UpdateUIData shows.
        /// </summary>
        public BattleLogInfoData.BattleBoardData            m_NextBattleBoardData           = null;

        /// <summary>
        /// Grid spacing: formation coordinates are multiplied by these to get local positions.
        /// </summary>
        private const float ICON_XGAP = 40.0f;
        private const float ICON_YGAP = 40.0f;

        private GameObject m_WallSpriteObj                                                  = null;
        private GameObject m_BottomBGSpriteObj                                              = null;
        private GameObject m_LeftSideUIObj                                                  = null;
        private GameObject m_LeftHeroUISrcObj                                               = null;
        private GameObject m_LeftFormationObj                                               = null;
        private GameObject m_RightSideUIObj                                                 = null;
        private GameObject m_RightHeroUISrcObj                                              = null;
        private GameObject m_RightFormationObj                                              = null;
        private GameObject m_LeftStrategyItemUIObj                                          = null;
        private GameObject m_LeftStrategyItemSrcObj                                         = null;
        private GameObject m_RightStrategyItemUIObj                                         = null;
        private GameObject m_RightStrategyItemSrcObj                                        = null;
       
        private UISprite m_BottomBGSprite                                                   = null;

        private List<BattleBoardStrategyItemUI> m_LeftStrategyItemUIList                    = null;
        private List<BattleBoardStrategyItemUI> m_RightStrategyItemUIList                   = null;   

        /// <summary>
        /// For each formation, ten (x, y) slots in grid units. Slot 0 holds the master hero and
        /// slots 1 to 9 hold the other heroes; the left side uses x as is and the right side
        /// negates it.
        /// </summary>
        private Dictionary<GLEnum.HeroFormation, float[,]> m_FomationPos                    = null;

        void Awake()
        {
            // Example: Wedge slot 1 is (2.0, 0.0), placed at (80, 0) on the left and (-80, 0) on
            // the right. Every formation value the data can carry needs a key here, since
            // CreateHeroCorps reads this table through the indexer.
            Dictionary<GLEnum.HeroFormation, float[,]> pos = new Dictionary<GLEnum.HeroFormation, float[,]>
            {
                { GLEnum.HeroFormation.NoFormation, new float[10, 2] { { 0.5f, 0.0f },  { 1.875f, 1.0f },  { 1.875f, -1.0f }, { 1.5f,   0.0f },  { 0.0f,  1.0f },  { 0.0f, -1.0f }, { -0.5f,  0.0f }, { -1.5f, 1.0f },  { -1.5f,  0.0f }, { -1.5f, -1.0f } } },  //NoFormation
                { GLEnum.HeroFormation.Wedge,       new float[10, 2] { { 0.0f,  0.0f },  { 2.0f,   0.0f },  { 1.0f,   0.5f },  { 1.0f,  -0.5f }, { -0.5f,  1.0f }, { -1.0f, 0.0f }, { -0.5f, -1.0f }, { -1.5f,   1.25f }, { -1.5f,  0.0f }, { -1.5f,  -1.25f } } },    //Wedge
                { GLEnum.HeroFormation.Lure,        new float[10, 2] { { 0.25f, 0.0f },  { 2.0f,   1.0f },  { 2.0f,  -1.0f }, { 1.0f,   1.0f },  { 1.0f, -1.0f }, { 0.0f, 1.0f }, { 0.0f ,-1.0f }, { -1.0f , 0.75f }, { -1.0f, -0.75f }, { -1.5f,  0.0f } } },     //Lure
                { GLEnum.HeroFormation.Cross,       new float[10, 2] { { 0.0f,  0.0f },  { 2.0f,   0.0f },  { 1.0f,   0.875f},  { 1.0f,   0.0f },  { 1.0f, -0.875f}, { 0.0f, 1.25f}, { 0.0f ,-1.25f}, { -1.0f , 0.0f },  { -2.0f,  0.75f },  { -2.0f,  -0.75f } } },    //Cross
                { GLEnum.HeroFormation.Wing,        new float[10, 2] { { 1.0f, -0.25f }, { 2.0f,   1.0f },  { 1.25f,  1.0f },  { 1.5f,  0.375f},{ 0.75f, 0.375f}, { 0.25f, -0.25f},{ 0.5f,-0.875f},{ -0.25f,-0.875f},{ 0.0f,-1.5f}, { -0.75f,-1.5f} } },    //Wing
                { GLEnum.HeroFormation.Mallet,      new float[10, 2] { { 0.5f,  0.0f },  { 2.0f,   0.0f },  { 1.375f, 0.625f},  { 1.375f, -0.625f},{ 1.25f, 0.0f},   { 0.75f, 1.25f},  { 0.75f, -1.25f},{ -0.25f,  0.0f}, { -1.0f,  0.0f},  { -1.75f,  0.0f} } },   //Mallet
                { GLEnum.HeroFormation.Sniper,      new float[10, 2] { { 0.75f, 0.0f },  { 2.0f,   1.0f },  { 2.0f, -1.0f },   { 1.25f,  0.75f}, { 1.25f , -0.75f},{ 0.0f,  0.0f},  { -0.5f,  0.75f},{ -0.5f,  -0.75f},{ -1.25f,  1.0f}, { -1.25f, -1.0f}} },  //Sniper
                { GLEnum.HeroFormation.Quick,       new float[10, 2] { { 1.25f, 0.0f },  { 2.0f,   0.0f },  { 1.5f,   1.0f },  { 1.5f,  -1.0f } , { 0.25f , 1.0f}, { 0.5f,  0.0f}, { 0.25f ,-1.0f}, { -1.0f , 1.0f }, { -0.75f, 0.0f},  { -1.0f, -1.0f} } },      //Quick
                { GLEnum.HeroFormation.Guard,       new float[10, 2] { { 0.5f,  0.0f },  { 2.0f,   0.0f },  { 1.0f,   0.75f }, { 1.0f,  -0.75f}, { 0.0f,  1.25f }, { 0.0f,-1.25f}, { -0.5f,  0.0f}, { -1.0f,  0.75f}, { -1.0f, -0.75f}, { -2.0f,  0.0f} } },    //Guard
                { GLEnum.HeroFormation.Delivery,    new float[10, 2] { { 0.5f,  0.0f },  { 2.0f,   0.0f },  { 2.0f,   1.0f},   { 2.0f,  -1.0f} , { 1.25f , 0.0f}, {-0.25f , 0.0f}, { -1.0f , 0.0f}, { -1.75f, 0.0f},  { -1.75f, 1.0f},  { -1.75f, -1.0f} } },  //Delivery
                { GLEnum.HeroFormation.Siege,       new float[10, 2] { { 0.0f, 0.375f }, { 2.0f,  1.125f }, { 2.0f ,  0.375f}, { 2.0f, -0.375f}, { 2.0f, -1.125f}, { 1.0f , 1.125f}, { 1.0f , 0.375f}, { 1.0f , -0.375f}, { 1.0f, -1.125f}, {  0.0f, -0.375f} } },//Siege
                { GLEnum.HeroFormation.None,        new float[10, 2] { { 0.0f, 0.25f  }, { 2.0f,  1.125f }, { 1.375f,  0.625f}, { 1.625f, -1.0f},  { 0.625f, 0.75f},  { 0.625f,-0.375f}, { 0.25f, -1.125f}, { -0.875f, 0.625f}, { -0.75f,-0.125f}, { -1.125f, -1.125f} } }    //None
            };

            m_FomationPos = pos;

            // These lists track the strategy items per side. Their counts set the vertical offset
            // of the next item.
            m_LeftStrategyItemUIList = new List<BattleBoardStrategyItemUI>();
            m_RightStrategyItemUIList = new List<BattleBoardStrategyItemUI>();

            // Widgets must be found before DoStretch reads the bottom background sprite.
            FindGameObject();
            DoStretch();
        }

        public void UpdateUIData()
        {
            // Strategy items are cleared first so that the stacking offset in AddStrategyUIData
            // starts again from zero.
            ClearStrategyUIData();
            SetStrategyUIData();

            // The wall shows only when the battle terrain is None and the current board's wall hit
            // points are above zero.
            m_WallSpriteObj.SetActive(m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None && m_BattleBoardData.WallHitPoint > 0);
        }

        void FindGameObject()
        {
            m_WallSpriteObj                     = transform.Find("Anchor_TM/Offset/WallSprite").gameObject;
            m_BottomBGSpriteObj                 = transform.Find("Anchor_TM/Offset/BottomBGSprite").gameObject;

            m_LeftSideUIObj                     = transform.Find("Anchor_TM/Offset/LeftSide").gameObject;
            m_LeftHeroUISrcObj                  = m_LeftSideUIObj.transform.Find("HeroUI").gameObject;
            m_LeftFormationObj                  = m_LeftSideUIObj.transform.Find("Formation").gameObject;

            m_RightSideUIObj                    = transform.Find("Anchor_TM/Offset/RightSide").gameObject;
            m_RightHeroUISrcObj                 = m_RightSideUIObj.transform.Find("HeroUI").gameObject;
            m_RightFormationObj                 = m_RightSideUIObj.transform.Find("Formation").gameObject;


            m_LeftStrategyItemUIObj             = transform.Find("Anchor_TL/Offset/LeftStrategy").gameObject;
            m_LeftStrategyItemSrcObj            = m_LeftStrategyItemUIObj.transform.Find("StrategyItem").gameObject;

            m_RightStrategyItemUIObj            = transform.Find("Anchor_TR/Offset/RightStrategy").gameObject;
            m_RightStrategyItemSrcObj           = m_RightStrategyItemUIObj.transform.Find("StrategyItem").gameObject;
   
            m_BottomBGSprite                    = m_BottomBGSpriteObj.GetComponent<UISprite>();

            // Templates are hidden so that only the clones made by SetHeroItem and
            // AddStrategyUIData are visible.
            m_LeftHeroUISrcObj.SetActive(false);
            m_RightHeroUISrcObj.SetActive(false);
            m_LeftStrategyItemSrcObj.SetActive(false);
            m_RightStrategyItemSrcObj.SetActive(false);
        }

        void DoStretch()
        {
            // Widens the bottom background only when it is narrower than the screen; a wider
            // sprite is left as is.
            if(m_BottomBGSprite.width < GL.Inst.UICameraScreenSize.x)
            {
                GL.Inst.StretchUIWidget(m_BottomBGSprite, GL.Inst.UICameraScreenSize.x);
            }
        }

        void SetStrategyUIData()
        {
            // Reads the next board entry's strategies, so m_NextBattleBoardData must be set before
            // this runs.
            foreach(BattleLogInfoData.BattleStrategy battleStrategy in m_NextBattleBoardData.BattleStrategyList)
            {
                AddStrategyUIData((GLEnum.BattleAttackFlag)battleStrategy.AttackFlag, battleStrategy.StrategyType, battleStrategy.InfoString, battleStrategy.SubInfoString);
            }
        }

        /// <summary>
        /// Places portraits on both sides. Terrain None forces the Siege layout on both sides;
        /// otherwise the battle's formation IDs are used. Master heroes take slot 0, and the other
        /// heroes are placed either in list order or by their recorded position IDs.
        /// </summary>
        public void CreateHeroCorps()
        {
            GLEnum.HeroFormation attackFomation = GLEnum.HeroFormation.None;
            GLEnum.HeroFormation defenceFomation = GLEnum.HeroFormation.None;

            if (m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None)
            {
                attackFomation = GLEnum.HeroFormation.Siege;
                defenceFomation = GLEnum.HeroFormation.Siege;
            }
            else
            {
                attackFomation                      = m_BattleLogInfoData.AttackFormationID;
                defenceFomation                     = m_BattleLogInfoData.DefenseFormationID;
            }


            float[,] positionData                   = m_FomationPos[attackFomation];
            float[,] positionData2                  = m_FomationPos[defenceFomation];

            HeroUnitData heroData                   = null;

            heroData                                = DM.Inst.GetHeroUnitData(m_BattleLogInfoData.AttackMasterHeroID);
            SetHeroItem(heroData, new Vector2(positionData[0, 0], positionData[0, 1]), m_LeftHeroUISrcObj, m_LeftFormationObj);

            heroData                                = DM.Inst.GetHeroUnitData(m_BattleLogInfoData.DefenseMasterHeroID);
            // The defender's master hero uses negated x, so the right side mirrors the left.
            SetHeroItem(heroData, new Vector2(-positionData2[0, 0], positionData2[0, 1]), m_RightHeroUISrcObj, m_RightFormationObj);

            // For Siege or None, the loop walks BattleLogHeroList in order, skips the master hero,
            // and gives each attacker hero the next slot from 1. It stops once slot 9 is used, so
            // at most nine other heroes appear.
            if (attackFomation == GLEnum.HeroFormation.Siege || attackFomation == GLEnum.HeroFormation.None)  //NoFormations
            {

                int pos = 1;

                foreach (BattleLogInfoData.BattleLogHeroData heroDatas in m_BattleLogInfoData.BattleLogHeroList)
                {
                    if (heroDatas.AttackFlag == (int)GLEnum.BattleAttackFlag.Attacker)
                    {
                        if (heroDatas.HeroID != m_BattleLogInfoData.AttackMasterHeroID)
                        {
                            heroData                            = DM.Inst.GetHeroUnitData(heroDatas.HeroID);
                            SetHeroItem(heroData, new Vector2(positionData[pos, 0], positionData[pos, 1]), m_LeftHeroUISrcObj, m_LeftFormationObj);
                            pos++;
                        }
                    }

                    // This check runs after every list entry, whatever its side, so the loop ends
                    // as soon as pos reaches the slot count.
                    if(positionData.GetLength(0) <= pos)
                    {
                        break;
                    }
                }
            }
            else
            {
                // Other formations place each attacker hero at slot PositionID + 1, so PositionID
                // 0 maps to slot 1. Entries whose PositionID is 9 or more are logged as a warning
                // and skipped.
                foreach (BattleLogInfoData.BattleLogPositionData positionListData in m_BattleLogInfoData.BattleLogPositionList)
                {

                    if (positionListData.AttackFlag == (int)GLEnum.BattleAttackFlag.Attacker)
                    {
                        heroData                        = DM.Inst.GetHeroUnitData(positionListData.HeroID);

                        if(positionData.GetLength(0) <= positionListData.PositionID + 1)
                        {
                            GL.Inst.DebugLogWarning((heroData == null ) ? positionListData.HeroID.ToString() : heroData.Name + " Out of Position : "+  positionListData.PositionID);
                            continue;
                        }

                        Vector2 vec2                    = new Vector2(positionData[positionListData.PositionID + 1, 0], positionData[positionListData.PositionID + 1, 1]);
                        SetHeroItem(heroData, vec2, m_LeftHeroUISrcObj, m_LeftFormationObj);
                    }                 
                }
            }

            // The defender side repeats the attacker logic using the defender formation table,
            // with x negated.
            if (defenceFomation == GLEnum.HeroFormation.Siege || defenceFomation == GLEnum.HeroFormation.None) //NoFormations
            {
                int pos = 1;

                foreach (BattleLogInfoData.BattleLogHeroData heroDatas in m_BattleLogInfoData.BattleLogHeroList)
                {
                    if (heroDatas.AttackFlag == (int)GLEnum.BattleAttackFlag.Defence)
                    {
                        if (heroDatas.HeroID != m_BattleLogInfoData.DefenseMasterHeroID)
                        {
                            heroData                            = DM.Inst.GetHeroUnitData(heroDatas.HeroID);                    
                            SetHeroItem(heroData, new Vector2(-positionData2[pos, 0], positionData2[pos, 1]), m_RightHeroUISrcObj, m_RightFormationObj);
                            pos++;
                        }
                    }

                    if(positionData2.GetLength(0) <= pos)
                    {
                        break;
                    }
                }
            }
            else
            {
                foreach (BattleLogInfoData.BattleLogPositionData positionListData in m_BattleLogInfoData.BattleLogPositionList)
                {
                    if (positionListData.AttackFlag == (int)GLEnum.BattleAttackFlag.Defence)
                    {
                        heroData                        = DM.Inst.GetHeroUnitData(positionListData.HeroID);

                        if(positionData2.GetLength(0) <= positionListData.PositionID + 1)
                        {
                            GL.Inst.DebugLogWarning((heroData == null) ? positionListData.HeroID.ToString() : heroData.Name + " Out of Position : " + positionListData.PositionID);
                            continue;
                        }

                        Vector2 vec2                    = new Vector2(-positionData2[positionListData.PositionID + 1, 0], positionData2[positionListData.PositionID + 1, 1]);
                        SetHeroItem(heroData, vec2, m_RightHeroUISrcObj, m_RightFormationObj);
                    }
                }
            }
        }

        /// <summary>
        /// Null hero data adds nothing. Otherwise a clone of the side's template is parented under
        /// the formation object and positioned at the grid coordinates times 40; the Vector2
        /// argument arrives with z = 0.
        /// </summary>
        void SetHeroItem(HeroUnitData heroData, Vector3 pos, GameObject itemSrc, GameObject itemParent)
        {
            if(heroData == null)
            {
                return;
            }

            GameObject itemObj                          = GameObject.Instantiate(itemSrc) as GameObject;
            itemObj.transform.parent                    = itemParent.transform;

            pos.x                                       = pos.x * ICON_XGAP;
            pos.y                                       = pos.y * ICON_YGAP;
            itemObj.transform.localPosition             = pos;
            // The scale is reset to one after reparenting.
            itemObj.transform.localScale                = Vector3.one;

            GameObject spriteObj                        = itemObj.transform.Find("HeroProfileSprite").gameObject;
            UISprite sprite                             = spriteObj.GetComponent<UISprite>();
            sprite.atlas                                = GL.Inst.LoadResMgrHeroProfileAtlas(heroData.ProfileSpriteName);
            sprite.spriteName                           = heroData.ProfileSpriteName;

            itemObj.SetActive(true);
        }

        /// <summary>
        /// Destroys the portrait clones under both formation objects. SetLogBoardUI calls this
        /// right before CreateHeroCorps.
        /// </summary>
        public void ClearCreateHeroCorps()
        {
            GL.Inst.DestroyChildren(m_LeftFormationObj.transform);
            GL.Inst.DestroyChildren(m_RightFormationObj.transform);
        }

        void ClearStrategyUIData()
        {
            GL.Inst.DestroyChildren(m_LeftStrategyItemUIObj.transform);
            GL.Inst.DestroyChildren(m_RightStrategyItemUIObj.transform);
            // The lists are cleared along with the objects so that their counts match the rebuilt
            // items.
            m_LeftStrategyItemUIList.Clear();
            m_RightStrategyItemUIList.Clear();
        }

        /// <summary>
        /// Attacker strategies go to the left column and all other flags to the right. Each new
        /// item sits 22 units below the previous one, counted from the list size. Example: the
        /// third attacker item gets y = template y - 44.
        /// </summary>
        void AddStrategyUIData(GLEnum.BattleAttackFlag attackFlag, GLEnum.BattleStrategyType strategyType, string infoString, string subInfoString)
        {
            List<BattleBoardStrategyItemUI> itemList     = (attackFlag == GLEnum.BattleAttackFlag.Attacker) ? m_LeftStrategyItemUIList : m_RightStrategyItemUIList;
            GameObject itemParent                        = (attackFlag == GLEnum.BattleAttackFlag.Attacker) ? m_LeftStrategyItemUIObj : m_RightStrategyItemUIObj;
            GameObject itemSrc                           = (attackFlag == GLEnum.BattleAttackFlag.Attacker) ? m_LeftStrategyItemSrcObj : m_RightStrategyItemSrcObj;

            GameObject itemObj                           = GameObject.Instantiate(itemSrc) as GameObject;
            // The item stays inactive until the component's fields are set. Its work runs in
            // Awake, which Unity delays on an inactive object until it is activated.
            itemObj.SetActive(false);
            itemObj.transform.parent                     = itemParent.transform;
            itemObj.transform.localScale                 = itemParent.transform.localScale;

            Vector3 pos                                  = itemSrc.transform.localPosition;
            pos.y                                        -= 22 * itemList.Count;
            itemObj.transform.localPosition              = pos;

            string desc;

            // NGUI color markup wraps the sub info in a colored span closed by [-]. Attacker text
            // reads info then sub info, and defender text reads them in reverse.
            if (attackFlag == GLEnum.BattleAttackFlag.Attacker)
            {
                desc                                         = "{0} [dd9c00]({1})[-]";
            }
            else
            {
                desc                                         = "[dd9c00]({1})[-] {0}";
            }

            string descString                            = string.Format(desc, infoString, subInfoString);

            BattleBoardStrategyItemUI itemUI            = itemObj.AddComponent<BattleBoardStrategyItemUI>();
            itemUI.m_BattleStrategyType                 = strategyType;
            itemUI.m_DescString                         = descString;
            itemObj.SetActive(true);
            itemList.Add(itemUI);
        }

        /// <summary>
        /// One strategy entry, made of an icon chosen by strategy type and a description label.
        /// </summary>
        class BattleBoardStrategyItemUI : MonoBehaviour
        {
            public GLEnum.BattleStrategyType        m_BattleStrategyType        = GLEnum.BattleStrategyType.None;
            public string                           m_DescString                = string.Empty;

            private GameObject m_IconSpriteObj      = null;
            private GameObject m_DescLabelObj       = null;

            private UISprite m_IconSprite           = null;
            private UILabel m_DescLabel             = null;     

            /// <summary>
            /// Runs when AddStrategyUIData activates the object, after m_BattleStrategyType and
            /// m_DescString have been set.
            /// </summary>
            void Awake()
            {
                FindGameObjects();
                SetUIData();
            }

            void FindGameObjects()
            {
                m_IconSpriteObj                     = transform.Find("IconSprite").gameObject;
                m_DescLabelObj                      = transform.Find("LabelOffset/DescLabel").gameObject;

                m_IconSprite                        = m_IconSpriteObj.GetComponent<UISprite>();
                m_DescLabel                         = m_DescLabelObj.GetComponent<UILabel>();
            }

            void SetUIData()
            {
                m_DescLabel.text                    = m_DescString;
                m_IconSprite.spriteName             = SNConst.GetBattleStrategyIconSpriteName(m_BattleStrategyType);
            }  
        }
    }

}
