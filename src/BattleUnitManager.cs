/*
 * Plays back a recorded battle log as an animated fight between two rows of unit profiles,
 * attackers on the left and defenders on the right. At Start, FindGameObjects, InitScripts and
 * SetUIData run in that order: they bind scene children, take the unit lists from the shared log
 * data and spawn one profile UI per unit. Once the battle board reports ready, StartBattleTurn
 * begins a loop. In it, SetNextTurn starts SetTurnPhase for the current round, AttackEffectData
 * animates each recorded step, and the end of a round passes through CheckDestoryUnit and
 * UnitRepositionProgress before SetNextTurn runs again. Profile UIs report losses back through the
 * Reduce and Destroy callbacks, which update arm counts, board items and the queue of profiles to
 * remove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GLEnum;

public class BattleUnitManager : MonoBehaviour
{
    // 약점에 걸렸을 확률 : 0.2 = 20%, 0.5 = 50%, 1 = 100%
    private const float SHOW_STRATEGY_RATE = 0.2f;

    // 유닛 공격 연출 대기 시간(초)
    private const float ATTACK_UNIT_TERM = 0.5f;

    // 절약 밎 배치기준 병사 최대 수
    private const long MAX_COUNT = 9999999;

    /// <summary>
    /// Unit data for the attacking (left) and defending (right) rows. InitScripts and
    /// ReStartBattleTurn assign both from the log data, replacing anything set on the component
    /// beforehand.
    /// </summary>
    public List<BattleUnitData> m_LeftSideList;
    public List<BattleUnitData> m_RightSideList;
    public GameObject m_UnitProfileBaseObj;
    public BattleUserInfoManager m_BattleUserInfoMng;
    public BattleBoardUI m_BattleBoardUI;
    public GameObject m_GarbageUIObj;
    public UILabel m_RoundLabel;
    public GameObject m_LeftUserObj;
    public GameObject m_RightUserObj;

    /// <summary>
    /// Optional listeners. The raisers below check each one for null, so an unset callback is
    /// simply skipped.
    /// </summary>
    private Action m_BattleInitCompleteCallback;
    private Action m_BattleTurnStartCallback;
    private Action m_BattleTurnChangedCallback;
    private Action m_BattleFinishCallback;

    /// <summary>
    /// Scene children found by path in FindGameObjects. The Main, Start, Last and Center point
    /// objects are handed to every profile of that side as its layout anchors.
    /// </summary>
    private GameObject m_LeftSideObj;
    private GameObject m_LeftLandProfileObj;
    private GameObject m_LeftUserNameObj;
    private GameObject m_LeftUserNameLabelObj;
    private GameObject m_LeftUserSymbolObj;
    private GameObject m_LeftUserMarkSpriteObj;
    private GameObject m_LeftUserFlagSpriteObj;
    private GameObject m_LeftMainPointObj;
    private GameObject m_LeftStartPointObj;
    private GameObject m_LeftLastPointObj;
    private GameObject m_LeftCenterPointObj;


    private GameObject m_RightSideObj;
    private GameObject m_RightLandProfileObj;
    private GameObject m_RightUserNameObj;
    private GameObject m_RightUserNameLabelObj;
    private GameObject m_RightUserSymbolObj;
    private GameObject m_RightUserMarkSpriteObj;
    private GameObject m_RightUserFlagSpriteObj;
    private GameObject m_RightMainPointObj;
    private GameObject m_RightStartPointObj;
    private GameObject m_RightLastPointObj;
    private GameObject m_RightCenterPointObj;

    private UISprite m_LeftLandProfile;
    private UISprite m_RightLandProfile;
    private UILabel m_LeftUserNameLabel;
    private UISprite m_LeftUserMarkSprite;
    private UISprite m_LeftUserFlagSprite;
    private UILabel m_RightUserNameLabel;
    private UISprite m_RightUserMarkSprite;
    private UISprite m_RightUserFlagSprite;

    private BattleLogInfoData m_BattleLogInfoData;
    /// <summary>
    /// Profiles still on the board for each side, kept in row order. UnitRepositionProgress relies
    /// on that order when it shifts positions.
    /// </summary>
    private List<BattleUnitProfileUI> m_LeftUnitUIList;
    private List<BattleUnitProfileUI> m_RightUnitUIList;
    /// <summary>
    /// Profiles reported destroyed during the current round. They stay in the live lists until
    /// UnitRepositionProgress removes them and clears these lists.
    /// </summary>
    private List<BattleUnitProfileUI> m_DestroyLeftUnitUIList;
    private List<BattleUnitProfileUI> m_DestroyRightUnitUIList;
    /// <summary>
    /// Every profile created by SetUnitBatchUI, kept so that ReSetUnitBatchUI can reuse them by
    /// index instead of instantiating new ones.
    /// </summary>
    private List<BattleUnitProfileUI> m_LeftUnitUIBackupList;
    private List<BattleUnitProfileUI> m_RightUnitUIBackupList;

    private int m_CurTurnIndex; // 턴
    private int m_CurTurnID; // 턴 공격 순서
    private int m_LastTurnIndex; // 마지막 턴 인덱스
    private int m_LastTurnID; // 마지막 턴 공격 순서
    /// <summary>
    /// False until SetNextTurn has loaded the strategy UI for the current round. SetTurnPhase
    /// clears it when a round ends, so each round loads once.
    /// </summary>
    private bool m_IsLoadTurnIndex;

    /// <summary>
    /// Set only by BattleBoardInitCompleteCallback. StartBattleTurn does nothing while it is false.
    /// </summary>
    private bool m_InitComplete;

    void Start()
    {
        // Cleared before setup; the battle board sets it later through its init callback.
        m_InitComplete = false;

        // InitScripts must run before SetUIData, which reads m_BattleLogInfoData and the side
        // lists. FindGameObjects must too, because SetUIData writes into the sprites and labels it
        // caches.
        FindGameObjects();
        InitScripts();
        SetUIData();
    }

    #region 콜렉션

    /// <summary>
    /// Plain accessors over the private callback fields. Each is invoked by the matching raiser in
    /// the next region.
    /// </summary>
    public Action BattleInitCompleteCallback
    {
        get
        {
            return m_BattleInitCompleteCallback;
        }
        set
        {
            m_BattleInitCompleteCallback = value;
        }
    }

    public Action BattleTurnStartCallback
    {
        get
        {
            return m_BattleTurnStartCallback;
        }
        set
        {
            m_BattleTurnStartCallback = value;
        }
    }

    public Action BattleTurnChangedCallback
    {
        get
        {
            return m_BattleTurnChangedCallback;
        }
        set
        {
            m_BattleTurnChangedCallback = value;
        }
    }

    public Action BattleFinishCallback
    {
        get
        {
            return m_BattleFinishCallback;
        }
        set
        {
            m_BattleFinishCallback = value;
        }
    }

    #endregion

    #region 이벤트 호출

    /// <summary>
    /// Each raiser checks for null first, so nothing happens when no listener has been assigned.
    /// </summary>
    public void BattleInitComplete()
    {
        if (m_BattleInitCompleteCallback != null)
        {
            m_BattleInitCompleteCallback();
        }
    }

    public void BattleTurnStart()
    {
        if (m_BattleTurnStartCallback != null)
        {
            m_BattleTurnStartCallback();
        }
    }

    public void BattleTurnChanged()
    {
        if (m_BattleTurnChangedCallback != null)
        {
            m_BattleTurnChangedCallback();
        }
    }

    public void BattleFinish()
    {
        if (m_BattleFinishCallback != null)
        {
            m_BattleFinishCallback();
        }
    }

    #endregion

    // 스크립트 초기화
    private void InitScripts()
    {
        // The board's ready signal is hooked here. It is the only path that sets m_InitComplete
        // and unlocks StartBattleTurn.
        m_BattleBoardUI.m_InitCompleteCallback = BattleBoardInitCompleteCallback;

        m_CurTurnIndex = 0;
        m_CurTurnID = 0;
        m_LastTurnID = 0;
        m_IsLoadTurnIndex = false;

        m_BattleLogInfoData = DM.Inst.BattleLogInfoData;
        // Highest valid round index. With an empty log it is -1, so the first SetNextTurn goes
        // straight to BattleFinish.
        m_LastTurnIndex = m_BattleLogInfoData.BattleLogList.Count - 1;

        // Both sides come from the shared log data held by DM.Inst.
        m_LeftSideList = m_BattleLogInfoData.LeftUnitDataList;
        m_RightSideList = m_BattleLogInfoData.RightUnitDataList;

        // The lists are created only here. ReStartBattleTurn does not recreate them, so the backup
        // lists survive a restart.
        m_LeftUnitUIList = new List<BattleUnitProfileUI>();
        m_RightUnitUIList = new List<BattleUnitProfileUI>();
        m_DestroyLeftUnitUIList = new List<BattleUnitProfileUI>();
        m_DestroyRightUnitUIList = new List<BattleUnitProfileUI>();
        m_LeftUnitUIBackupList = new List<BattleUnitProfileUI>();
        m_RightUnitUIBackupList = new List<BattleUnitProfileUI>();
    }

    // 게임 오브젝트 검색
    private void FindGameObjects()
    {
        // Every lookup assumes the child exists. Transform.Find returns null for a missing path,
        // and reading .gameObject on that null throws, so renaming a child in the prefab breaks
        // startup.
        m_LeftSideObj = transform.Find("LeftSide").gameObject;
        m_LeftLandProfileObj = m_LeftSideObj.transform.Find("LandUI/LandSprite").gameObject;
        m_LeftUserNameObj = m_LeftSideObj.transform.Find("LandUI/NameUI/").gameObject;
        m_LeftUserNameLabelObj = m_LeftUserNameObj.transform.Find("NameLabel").gameObject;
        m_LeftUserSymbolObj = m_LeftSideObj.transform.Find("LandUI/NameUI/Symbol").gameObject;
        m_LeftUserMarkSpriteObj = m_LeftUserSymbolObj.transform.Find("MarkSprite").gameObject;
        m_LeftUserFlagSpriteObj = m_LeftUserSymbolObj.transform.Find("FlagSprite").gameObject;
        m_LeftMainPointObj = m_LeftSideObj.transform.Find("MainPoint").gameObject;
        m_LeftStartPointObj = m_LeftSideObj.transform.Find("StartPoint").gameObject;
        m_LeftLastPointObj = m_LeftSideObj.transform.Find("LastPoint").gameObject;
        m_LeftCenterPointObj = m_LeftSideObj.transform.Find("CenterPoint").gameObject;


        m_RightSideObj = transform.Find("RightSide").gameObject;
        m_RightLandProfileObj = m_RightSideObj.transform.Find("LandUI/LandSprite").gameObject;
        m_RightUserNameObj = m_RightSideObj.transform.Find("LandUI/NameUI").gameObject;
        m_RightUserNameLabelObj = m_RightUserNameObj.transform.Find("NameLabel").gameObject;
        m_RightUserSymbolObj = m_RightSideObj.transform.Find("LandUI/NameUI/Symbol").gameObject;
        m_RightUserMarkSpriteObj = m_RightUserSymbolObj.transform.Find("MarkSprite").gameObject;
        m_RightUserFlagSpriteObj = m_RightUserSymbolObj.transform.Find("FlagSprite").gameObject;
        m_RightMainPointObj = m_RightSideObj.transform.Find("MainPoint").gameObject;
        m_RightStartPointObj = m_RightSideObj.transform.Find("StartPoint").gameObject;
        m_RightLastPointObj = m_RightSideObj.transform.Find("LastPoint").gameObject;
        m_RightCenterPointObj = m_RightSideObj.transform.Find("CenterPoint").gameObject;

        m_LeftLandProfile = m_LeftLandProfileObj.GetComponent<UISprite>();
        m_RightLandProfile = m_RightLandProfileObj.GetComponent<UISprite>();

        m_LeftUserNameLabel = m_LeftUserNameLabelObj.GetComponent<UILabel>();
        m_LeftUserMarkSprite = m_LeftUserMarkSpriteObj.GetComponent<UISprite>();
        m_LeftUserFlagSprite = m_LeftUserFlagSpriteObj.GetComponent<UISprite>();

        m_RightUserNameLabel = m_RightUserNameLabelObj.GetComponent<UILabel>();
        m_RightUserMarkSprite = m_RightUserMarkSpriteObj.GetComponent<UISprite>();
        m_RightUserFlagSprite = m_RightUserFlagSpriteObj.GetComponent<UISprite>();

        // Flag 아틀라스 셋팅
        UIAtlas userFlagAtlas = GL.Inst.LoadResMgrUserSymbolAtlas();
        // One atlas serves the mark and flag sprites on both sides, so the sprite names chosen in
        // SetUIData must exist in it.
        m_LeftUserMarkSprite.atlas = userFlagAtlas;
        m_LeftUserFlagSprite.atlas = userFlagAtlas;
        m_RightUserMarkSprite.atlas = userFlagAtlas;
        m_RightUserFlagSprite.atlas = userFlagAtlas;
    }

    // 화면에 보여질 UI 데이터 셋팅
    public void SetUIData()
    {
        // The round label starts at 1. SetTurnPhase later rewrites it as a round number or as
        // round-step text.
        m_RoundLabel.text = "1";
        m_LeftLandProfile.spriteName = SNConst.GetBattleLandProfileSpriteName(m_BattleLogInfoData.AttackKingdomLandType, BattleAttackFlag.Attacker);
        // With no terrain, the defender's land picture is drawn using the Attacker flag. Only when
        // a terrain type is set does it use Defence.
        m_RightLandProfile.spriteName = SNConst.GetBattleLandProfileSpriteName(m_BattleLogInfoData.DefenseKingdomLandType, (m_BattleLogInfoData.TerrainType == BattleTerrainType.None) ? BattleAttackFlag.Attacker : BattleAttackFlag.Defence);

        // Resize both land sprites to fit the sprite names just assigned.
        m_LeftLandProfile.MakePixelPerfect();
        m_RightLandProfile.MakePixelPerfect();

        // Scale is adjusted only when there is no terrain. Territory, Crack and BigCrack defenders
        // are drawn at half size and any other land type at full size. When a terrain is set, the
        // existing scale is left as it is.
        if (m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None) {
            switch(m_BattleLogInfoData.DefenseKingdomLandType) {
                case GLEnum.KingdomLandType.Territory:
                case GLEnum.KingdomLandType.Crack:
                case GLEnum.KingdomLandType.BigCrack:
                    m_RightLandProfileObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    break;
                default:
                    m_RightLandProfileObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    break;
            }
        }

        m_LeftUserNameLabel.text = m_BattleLogInfoData.AttackNickName;
        m_RightUserNameLabel.text = m_BattleLogInfoData.DefenseNickName;

        // The attacker symbol is hidden when any of its four IDs is -1. The sprite names and
        // colors below are still assigned from those same IDs.
        m_LeftUserSymbolObj.SetActive(!(m_BattleLogInfoData.AttackFlagID == -1 || m_BattleLogInfoData.AttackMarkID == -1 || m_BattleLogInfoData.AttackFlagColorID == -1 || m_BattleLogInfoData.AttackMarkColorID == -1));
        m_LeftUserFlagSprite.spriteName = SNConst.GetFlagSpriteName(UserSymbolType.Flag, m_BattleLogInfoData.AttackFlagID, m_BattleLogInfoData.AttackMarkID);
        m_LeftUserFlagSprite.color = SNConst.GetFlagColor(UserSymbolType.Flag, m_BattleLogInfoData.AttackFlagColorID, m_BattleLogInfoData.AttackMarkColorID);
        m_LeftUserMarkSprite.spriteName = SNConst.GetFlagSpriteName(UserSymbolType.Mark, m_BattleLogInfoData.AttackFlagID, m_BattleLogInfoData.AttackMarkID);
        m_LeftUserMarkSprite.color = SNConst.GetFlagColor(UserSymbolType.Mark, m_BattleLogInfoData.AttackFlagColorID, m_BattleLogInfoData.AttackMarkColorID);

        // The defender follows the same rule: a -1 in any of the flag, mark or color IDs hides its
        // symbol.
        m_RightUserSymbolObj.SetActive(!(m_BattleLogInfoData.DefenseFlagID == - 1 || m_BattleLogInfoData.DefenseMarkID == -1 || m_BattleLogInfoData.DefenseFlagColorID == -1 || m_BattleLogInfoData.DefenseMarkColorID == -1));
        m_RightUserFlagSprite.spriteName = SNConst.GetFlagSpriteName(UserSymbolType.Flag, m_BattleLogInfoData.DefenseFlagID, m_BattleLogInfoData.DefenseMarkID);
        m_RightUserFlagSprite.color = SNConst.GetFlagColor(UserSymbolType.Flag, m_BattleLogInfoData.DefenseFlagColorID, m_BattleLogInfoData.DefenseMarkColorID);
        m_RightUserMarkSprite.spriteName = SNConst.GetFlagSpriteName(UserSymbolType.Mark, m_BattleLogInfoData.DefenseFlagID, m_BattleLogInfoData.DefenseMarkID);
        m_RightUserMarkSprite.color = SNConst.GetFlagColor(UserSymbolType.Mark, m_BattleLogInfoData.DefenseFlagColorID, m_BattleLogInfoData.DefenseMarkColorID);

        // SetUnitBatchUI runs as a coroutine, so SetUIData returns before all unit profiles exist.
        SetCommanderUI();
        StartCoroutine(SetUnitBatchUI());
    }

    /// <summary>
    /// Clears and redraws the board and the commander UI for a replay. It reuses the backup
    /// profiles through ReSetUnitBatchUI instead of creating new ones.
    /// </summary>
    public void ReSetUIData()
    {
        m_BattleBoardUI.ClearUIData();
        m_RoundLabel.text = "1";
        m_BattleUserInfoMng.ResetUI();

        StartCoroutine(ReSetUnitBatchUI());
    }

    // 전투 시퀀스 시작
    public void StartBattleTurn()
    {
        // Calls made before the board reports ready are dropped, not queued. The caller has to
        // call again after BattleInitCompleteCallback fires.
        if (m_InitComplete == false)
        {
            return;
        }

        BattleTurnStart();
        SetNextTurn();
    }

    public void ReStartBattleTurn()
    {
        // Rewinds to round 0, step 0. m_LastTurnIndex keeps its value from InitScripts and
        // m_InitComplete stays true. Playback does not start here; a later StartBattleTurn call
        // starts it.
        m_CurTurnIndex = 0;
        m_CurTurnID = 0;
        m_LastTurnID = 0;
        m_IsLoadTurnIndex = false;

        m_BattleLogInfoData.ResetBattleData();

        // Both sides are read again after ResetBattleData, so the profiles rebind to the lists the
        // log data now holds.
        m_LeftSideList = m_BattleLogInfoData.LeftUnitDataList;
        m_RightSideList = m_BattleLogInfoData.RightUnitDataList;

        ReSetUIData();
    }

    // 다음 턴 진행
    public void SetNextTurn()
    {
        // IsReqReset is set on every call, including the call that ends the battle.
        m_BattleLogInfoData.IsReqReset = true;

        // Past the last round the battle ends. This is also the path taken for an empty log.
        if (m_CurTurnIndex > m_LastTurnIndex)
        {
            BattleFinish();
            return;
        }

        BattleLogInfoData.BattleLogData logData = m_BattleLogInfoData.BattleLogList[m_CurTurnIndex];
        // Highest step index in this round. Each round's TurnDataList must hold at least one
        // entry, because SetTurnPhase reads index m_CurTurnID before any bounds comparison.
        m_LastTurnID = logData.TurnDataList.Count - 1;

        // Strategy UI and log entries are loaded once per round. Later SetNextTurn calls in the
        // same round, made when the acting side or section changes, skip this block.
        if (m_IsLoadTurnIndex == false)
        {
            m_BattleUserInfoMng.SetStrategyUIData(m_CurTurnIndex, m_CurTurnID);
            m_IsLoadTurnIndex = true;
            m_BattleBoardUI.SetStrategyUIData(logData);

            AddLogDataRound(m_CurTurnIndex);
            AddLogDataStrategy(logData);
        }

        // Resumes from m_CurTurnID, which SetTurnPhase has already advanced past the steps it
        // played.
        StartCoroutine(SetTurnPhase(m_CurTurnIndex, m_CurTurnID));
    }

    #region 콜백 메서드

    /// <summary>
    /// Assigned to the board in InitScripts. It unlocks StartBattleTurn and then notifies the
    /// outside listener.
    /// </summary>
    private void BattleBoardInitCompleteCallback()
    {
        m_InitComplete = true;
        BattleInitComplete();
    }

    #endregion

    #region 연출 프로그래스

    // 전투 턴 쿼에 따라 처리 전략별로 나눔
    private IEnumerator SetTurnPhase(int turnIndex, int turnID)
    {
        // curTurnID mirrors m_CurTurnID. Both start equal and are incremented together, so the
        // local index and the field stay in step while this coroutine runs.
        int curTurnID = turnID;
        while(true) {
            // 끝내는 곳
            if (turnIndex > m_LastTurnIndex)
            {
                yield break;
            }

            // 로그 정보
            BattleLogInfoData.BattleLogData logData = m_BattleLogInfoData.BattleLogList[turnIndex];

            // 전투 진행 정보
            BattleLogInfoData.TurnData curTurnData = logData.TurnDataList[curTurnID];
            int curAtkFlag = -1;

            // The current step is animated before deciding what follows, so the final step of a
            // group still plays.
            AttackEffectData(curTurnData, logData);

            BattleLogInfoData.TurnAttackData turnAtkData = curTurnData.TurnAttackData;
            curAtkFlag = turnAtkData.AttackFlag;
            ArmSectionType curArmSection = turnAtkData.ArmSectionType;

            // On the last step of the round, move to the next round and wait one second for hits
            // to land. CheckDestoryUnit then either closes up the rows or continues directly.
            if (curTurnID + 1 > m_LastTurnID)
            {
                // 다음 턴으로
                m_CurTurnIndex++;
                m_CurTurnID = 0;
                m_IsLoadTurnIndex = false;

                if (m_CurTurnIndex <= m_LastTurnIndex)
                {
                    // The label is not advanced past the final round, so it keeps showing the last
                    // round number when the battle finishes.
                    m_RoundLabel.text = (m_CurTurnIndex + 1).ToString();
                }

                yield return new WaitForSeconds(1f);
                CheckDestoryUnit();

                yield break;
            }
            else
            {
                curTurnID++;
                m_CurTurnID++;
                // Step label showing round and step. For example, round index 1 with step 3 gives
                // "2-3".
                m_RoundLabel.text = string.Format("{0}-{1}", m_CurTurnIndex + 1, m_CurTurnID);

                BattleLogInfoData.TurnData nextTurnData = logData.TurnDataList[curTurnID];
                BattleLogInfoData.TurnAttackData nextTurnAtkData = nextTurnData.TurnAttackData;
                int nextAtkFlag = nextTurnAtkData.AttackFlag;
                ArmSectionType nextArmSection = nextTurnAtkData.ArmSectionType;

                // A change of acting side or arm section ends this group. After one second,
                // SetNextTurn starts a fresh coroutine at the next step and this one stops.
                // Example: for steps flagged A, A, D, the two A steps play here and the D step
                // runs in the new coroutine.
                if (curAtkFlag != nextAtkFlag || curArmSection != nextArmSection)
                {
                    yield return new WaitForSeconds(1f);
                    SetNextTurn();
                    yield break;
                }
            }

            // Steps with the same side and section continue in this loop after a short pause.
            yield return new WaitForSeconds(ATTACK_UNIT_TERM);
        }
    }

    private void CheckDestoryUnit()
    {
        // Repositioning runs only when some profile was reported destroyed this round. Both
        // branches end in SetNextTurn.
        if (m_DestroyLeftUnitUIList.Count > 0 || m_DestroyRightUnitUIList.Count > 0)
        {
            StartCoroutine(UnitRepositionProgress());
        }
        else
        {
            SetNextTurn();
        }
    }

    // 유닛 파괴 후 포지션 조절 연출 진행
    private IEnumerator UnitRepositionProgress()
    {
        // Pause before the rows close up.
        yield return new WaitForSeconds(1.5f);

        // The right side goes first. Each profile moves forward by the number of destroyed
        // profiles at or before it in row order, and every last index drops by the total
        // destroyed. Example: with four profiles and positions 1 and 2 destroyed, the new
        // positions are 0, 0, 0, 1 and the last index is 1, so the two survivors end at 0 and 1.
        int unitCount = m_RightUnitUIList.Count;
        int destoryUnitCnt = 0;
        int destroyUnitMax = m_DestroyRightUnitUIList.Count;

        for (int i = 0; i < unitCount; i++)
        {
            BattleUnitProfileUI unitProfileUI = m_RightUnitUIList[i];

            if (m_DestroyRightUnitUIList.Contains(unitProfileUI))
            {
                destoryUnitCnt++;
            }
            unitProfileUI.m_PositionIndex = unitProfileUI.m_PositionIndex - destoryUnitCnt;
            unitProfileUI.m_LastPositionIndex = unitProfileUI.m_LastPositionIndex - destroyUnitMax;
            unitProfileUI.UpdatePosition();
        }


        // Removal happens after the loop so the indices walked above stay valid.
        foreach (BattleUnitProfileUI item in m_DestroyRightUnitUIList)
        {
            m_RightUnitUIList.Remove(item);
        }
        m_DestroyRightUnitUIList.Clear();

        // The left side repeats the same shift with its own counters.
        unitCount = m_LeftUnitUIList.Count;
        destoryUnitCnt = 0;
        destroyUnitMax = m_DestroyLeftUnitUIList.Count;
        for (int i = 0; i < unitCount; i++)
        {
            BattleUnitProfileUI unitProfileUI = m_LeftUnitUIList[i];

            if (m_DestroyLeftUnitUIList.Contains(unitProfileUI))
            {
                destoryUnitCnt++;
            }
            unitProfileUI.m_PositionIndex = unitProfileUI.m_PositionIndex - destoryUnitCnt;
            unitProfileUI.m_LastPositionIndex = unitProfileUI.m_LastPositionIndex - destroyUnitMax;
            unitProfileUI.UpdatePosition();
        }

        foreach (BattleUnitProfileUI item in m_DestroyLeftUnitUIList)
        {
            m_LeftUnitUIList.Remove(item);
        }
        m_DestroyLeftUnitUIList.Clear();

        // A second pause lets the move animations play before the next round begins.
        yield return new WaitForSeconds(1.5f);

        SetNextTurn();

        yield break;
    }

    #endregion

    #region 유닛 연출 셋팅

    // 유닛 들의 공격 연출 설정
    private void AttackEffectData(BattleLogInfoData.TurnData curTurnData, BattleLogInfoData.BattleLogData logData)
    {
        BattleLogInfoData.TurnAttackData turnAtkData = curTurnData.TurnAttackData;
        List<BattleUnitProfileUI> profileUIList = null;
        List<BattleUnitProfileUI> destroyList = null;

        // When the attacker side acts, its units are the left-hand list and the targets are the
        // right-hand list. Any other flag makes the right side act and the left side take hits.
        if (turnAtkData.AttackFlag == (int)BattleAttackFlag.Attacker)
        {
            profileUIList = m_LeftUnitUIList;
            destroyList = m_RightUnitUIList;
        }
        else
        {
            profileUIList = m_RightUnitUIList;
            destroyList = m_LeftUnitUIList;
        }

        // The strategy name comes from the first TurnATKStrategyDataList entry that matches this
        // step's side and arm section. If nothing matches, it stays empty.
        string curStrategyName = string.Empty;
        foreach (BattleLogInfoData.TurnATKStrategyData targetData in logData.TurnATKStrategyDataList)
        {
            if (turnAtkData.AttackFlag == targetData.AttackFlag && turnAtkData.ArmSectionType == targetData.ATKArmSection)
            {
                ArmSectionData armSectionData = DM.Inst.GetArmSectionData(targetData.ATKArmSection);
                curStrategyName = armSectionData.GetATKStrategyName(targetData.ATKCondition);
                break;
            }
        }

        // 유닛 공격 목표 설정
        WeaponType weaponType = WeaponType.None;
        ArmAttackType armAtkType = ArmAttackType.Normal;
        foreach (BattleUnitProfileUI profileUI in profileUIList)
        {
            // With no hero, every acting profile whose ArmUnitType matches plays the attack.
            // weaponType and armAtkType end up holding the values of the last such profile.
            if (turnAtkData.ATKHeroID == -1)
            {
                if (profileUI.m_BattleUnitData.ArmUnitType == turnAtkData.ATKArmUnitType)
                {
                    weaponType = profileUI.GetWeaponType();
                    armAtkType = profileUI.GetArmAttackType();
                    profileUI.UpdateDataUI();
                    profileUI.AttackEffect(weaponType);

                    // Random.Range(0, 100) returns 0 to 99 here. It is compared with
                    // SHOW_STRATEGY_RATE * 100 to decide whether this unit shouts the strategy
                    // name.
                    if (UnityEngine.Random.Range(0, 100) <= SHOW_STRATEGY_RATE * 100)
                    {
                        profileUI.ShoutEffect(curStrategyName);
                    }
                }
            }
            else
            {
                // For a hero attack, only the profile holding that hero acts. armAtkType is not
                // changed in this branch, so it stays Normal unless an earlier profile set it.
                if (profileUI.m_BattleUnitData.IsExistHero(turnAtkData.ATKHeroID))
                {
                    profileUI.SetHeroProfile(turnAtkData.ATKHeroID);

                    if (curTurnData.TurnActiveSkillList.Count > 0)
                    {
                        // One active skill of this step is picked at random. Its name is shown
                        // only when its Probability is below 1.
                        int randomIndex = UnityEngine.Random.Range(0, curTurnData.TurnActiveSkillList.Count);
                        int haveHeroSkillID = curTurnData.TurnActiveSkillList[randomIndex];

                        HeroSkillData haveHeroSkilldata= DM.Inst.GetHeroSkillData(haveHeroSkillID);
                        if (haveHeroSkilldata.Probability < 1f)
                        {
                            // 말풍선 노출
                            profileUI.ShoutEffect(haveHeroSkilldata.Name);
                        }
                    }

                    profileUI.HeroAttackEffect(weaponType);
                }
            }
        }

        // 피격 타겟 수 만큼 처리
        foreach (BattleLogInfoData.TurnAttackTargetData defenseData in curTurnData.TurnAttackTargetList)
        {
            // Each target record is checked against every defending profile: by unit type when
            // ATKTGHeroID is -1, otherwise by hero. One record can therefore apply damage to
            // several profiles.
            foreach (BattleUnitProfileUI destroyUI in destroyList)
            {
                if (defenseData.ATKTGHeroID == -1)
                {
                    if (destroyUI.m_BattleUnitData.ArmUnitType == defenseData.ATKTGUnitType)
                    {
                        destroyUI.SetDamageData(armAtkType, defenseData);
                    }
                }
                else
                {
                    if (destroyUI.m_BattleUnitData.IsExistHero(defenseData.ATKTGHeroID))
                    {
                        destroyUI.SetDamageData(armAtkType, defenseData);
                    }
                }
            }
        }
    }

    #endregion

    #region 커멘더 UI 설정

    // 커멘더 UI셋팅
    private void SetCommanderUI()
    {
        // Commander panels are built once here and refreshed through UpdateCommanderUI whenever an
        // arm count changes.
        m_BattleUserInfoMng.InitUI();
    }

    // 커멘더 UI갱신
    private void UpdateCommanderUI()
    {
        m_BattleUserInfoMng.UpdateUI();
    }

    #endregion

    #region 유닛 UI 설정

    // 유닛 생성후 연출 후
    private IEnumerator SetUnitBatchUI()
    {
        // Creates one profile per unit, alternating left and right every 0.05 s. With 3 left and 5
        // right units there are five iterations, and the last two add right-side profiles only.
        m_LeftUnitUIList.Clear();
        m_RightUnitUIList.Clear();

        m_BattleBoardUI.ShowBatchedItemUI();

        float delayInterval = 0.05f;

        int leftCnt = m_LeftSideList.Count;
        int rightCnt = m_RightSideList.Count;

        GameObject unitItemObj = null;

        for (int i = 0; i < Math.Max(leftCnt, rightCnt); i++)
        {

            if (i < leftCnt)
            {
                // The copy stays inactive while its profile fields are filled in and is switched
                // on only after setup.
                unitItemObj = GameObject.Instantiate(m_UnitProfileBaseObj) as GameObject;
                unitItemObj.SetActive(false);
                unitItemObj.transform.parent = m_LeftSideObj.transform;

                BattleUnitProfileUI profileUI = unitItemObj.AddComponent<BattleUnitProfileUI>();
                profileUI.m_BattleUnitData = m_LeftSideList[i];
                profileUI.m_BattleHeroProfileAtlasDict = m_BattleLogInfoData.BattleHeroProfileAtlasDict;
                profileUI.m_AttackFlag = BattleAttackFlag.Attacker;
                // Position and depth start at the row index, and the last index is the side's
                // count minus one. UnitRepositionProgress later shifts the position values.
                profileUI.m_PositionIndex = i;
                profileUI.m_LastPositionIndex = leftCnt - 1;
                profileUI.m_CreateDepth = i;
                profileUI.m_MainPointObj = m_LeftMainPointObj;
                profileUI.m_StartPointObj = m_LeftStartPointObj;
                profileUI.m_LastPointObj = m_LeftLastPointObj;
                profileUI.m_CenterPointObj = m_LeftCenterPointObj;
                profileUI.m_ReduceUnitDataCallBack = ReduceLeftUnitDataCallBack;
                profileUI.m_DestroyUnitCallBack = DestroyLeftSideUnitCallBack;
                profileUI.m_EffectParentObj = m_GarbageUIObj;
                m_LeftUnitUIList.Add(profileUI);
                // Also kept in the backup list so a replay reuses this object.
                m_LeftUnitUIBackupList.Add(profileUI);

                BattleUnitData unitData = m_LeftSideList[i];
                // Board items are created only for units with an arm section and no hero. Hero
                // units and units with no section add none.
                if (unitData.ArmSectionType != ArmSectionType.None && unitData.HeroID == -1)
                {
                    m_BattleBoardUI.CreateArmSectionItem(BattleAttackFlag.Attacker, unitData.ArmSectionType);
                }

                unitItemObj.SetActive(true);
            }

            if (i < rightCnt)
            {
                unitItemObj = GameObject.Instantiate(m_UnitProfileBaseObj) as GameObject;
                unitItemObj.SetActive(false);
                unitItemObj.transform.parent = m_RightSideObj.transform;

                BattleUnitProfileUI profileUI = unitItemObj.AddComponent<BattleUnitProfileUI>();
                profileUI.m_BattleUnitData = m_RightSideList[i];
                profileUI.m_BattleHeroProfileAtlasDict = m_BattleLogInfoData.BattleHeroProfileAtlasDict;
                profileUI.m_AttackFlag = BattleAttackFlag.Defence;
                profileUI.m_PositionIndex = i;
                profileUI.m_LastPositionIndex = rightCnt - 1;
                profileUI.m_CreateDepth = i;
                profileUI.m_MainPointObj = m_RightMainPointObj;
                profileUI.m_StartPointObj = m_RightStartPointObj;
                profileUI.m_LastPointObj = m_RightLastPointObj;
                profileUI.m_CenterPointObj = m_RightCenterPointObj;
                profileUI.m_ReduceUnitDataCallBack = ReduceRightUnitDataCallBack;
                profileUI.m_DestroyUnitCallBack = DestroyRightSideUnitCallBack;
                profileUI.m_EffectParentObj = m_GarbageUIObj;
                m_RightUnitUIList.Add(profileUI);
                m_RightUnitUIBackupList.Add(profileUI);

                BattleUnitData unitData = m_RightSideList[i];
                if (unitData.ArmSectionType != ArmSectionType.None && unitData.HeroID == -1)
                {
                    m_BattleBoardUI.CreateArmSectionItem(BattleAttackFlag.Defence, unitData.ArmSectionType);
                }

                unitItemObj.SetActive(true);
            }

            yield return new WaitForSeconds(delayInterval);
        }
    }

    /// <summary>
    /// Replay version of SetUnitBatchUI. It rebinds the saved profiles by index to the reset unit
    /// data and shows them again, with the same 0.05 s stagger. The backup lists must hold at least
    /// as many profiles as each side now has units.
    /// </summary>
    private IEnumerator ReSetUnitBatchUI()
    {
        m_LeftUnitUIList.Clear();
        m_RightUnitUIList.Clear();

        m_BattleBoardUI.ShowBatchedItemUI();

        float delayInterval = 0.05f;

        int leftCnt = m_LeftSideList.Count;
        int rightCnt = m_RightSideList.Count;

        for (int i = 0; i < Math.Max(leftCnt, rightCnt); i++)
        {

            if (i < leftCnt)
            {
                BattleUnitProfileUI profileUI = m_LeftUnitUIBackupList[i];
                profileUI.m_BattleUnitData = m_LeftSideList[i];
                profileUI.m_PositionIndex = i;
                profileUI.m_LastPositionIndex = leftCnt - 1;
                m_LeftUnitUIList.Add(profileUI);

                BattleUnitData unitData = m_LeftSideList[i];
                if (unitData.ArmSectionType != ArmSectionType.None && unitData.HeroID == -1)
                {
                    m_BattleBoardUI.CreateArmSectionItem(BattleAttackFlag.Attacker, unitData.ArmSectionType);
                }

                profileUI.ResetShow();
            }

            if (i < rightCnt)
            {
                BattleUnitProfileUI profileUI = m_RightUnitUIBackupList[i];
                profileUI.m_BattleUnitData = m_RightSideList[i];
                profileUI.m_PositionIndex = i;
                profileUI.m_LastPositionIndex = rightCnt - 1;
                m_RightUnitUIList.Add(profileUI);

                BattleUnitData unitData = m_RightSideList[i];
                if (unitData.ArmSectionType != ArmSectionType.None && unitData.HeroID == -1)
                {
                    m_BattleBoardUI.CreateArmSectionItem(BattleAttackFlag.Defence, unitData.ArmSectionType);
                }
                profileUI.ResetShow();
            }

            yield return new WaitForSeconds(delayInterval);
        }
    }

    #endregion

    #region 유닛 파괴 처리

    /// <summary>
    /// Lowers the attacker's count for that section by the reported amount. At zero or below, that
    /// section's board item is removed. The commander UI refreshes in every case.
    /// </summary>
    private void ReduceLeftUnitDataCallBack(ArmSectionType armSectionType, long reductUnitCnt)
    {
        m_BattleLogInfoData.LeftArmInfoData.AddArmUnit(armSectionType, -reductUnitCnt);

        // 병종 씬에서 지워줌
        if (m_BattleLogInfoData.LeftArmInfoData.GetArmUnitCount(armSectionType) <= 0)
        {
            m_BattleBoardUI.DestroyArmSectionItem(BattleAttackFlag.Attacker, armSectionType);
        }

        UpdateCommanderUI();
    }

    /// <summary>
    /// Defender counterpart of ReduceLeftUnitDataCallBack; it removes the Defence board item when
    /// the count runs out.
    /// </summary>
    private void ReduceRightUnitDataCallBack(ArmSectionType armSectionType, long reductUnitCnt)
    {
        m_BattleLogInfoData.RightArmInfoData.AddArmUnit(armSectionType, -reductUnitCnt);

        // 병종 씬에서 지워줌
        if (m_BattleLogInfoData.RightArmInfoData.GetArmUnitCount(armSectionType) <= 0)
        {
            m_BattleBoardUI.DestroyArmSectionItem(BattleAttackFlag.Defence, armSectionType);
        }

        UpdateCommanderUI();
    }

    private void DestroyLeftSideUnitCallBack(BattleUnitProfileUI profileUI)
    {
        // Only queues the profile. Removal and closing up the row wait for UnitRepositionProgress
        // at the end of the round.
        m_DestroyLeftUnitUIList.Add(profileUI);
    }

    private void DestroyRightSideUnitCallBack(BattleUnitProfileUI profileUI)
    {
        // 제일 앞에 있던 유닛이 파괴될때 외성을 파괴한다
        if (profileUI.m_BattleUnitData.BattleUnitType == BattleUnitType.Building)
        {
            m_BattleBoardUI.ShowWall(false);
        }

        // Queued the same way as on the left. For a Building unit, the wall is hidden before the
        // profile is queued.
        m_DestroyRightUnitUIList.Add(profileUI);
    }

    #endregion

    #region 로그 데이터

    /// <summary>
    /// SetNextTurn calls this and AddLogDataStrategy once per round, right after loading that
    /// round's strategy UI.
    /// </summary>
    private void AddLogDataRound(int turnIndex)
    {
    }

    private void AddLogDataStrategy(BattleLogInfoData.BattleLogData logData)
    {
    }

    private void AddLogDataAttack(BattleLogInfoData.TurnAttackData turnAtkData, HeroSkillData skillData,
                                  List<BattleLogInfoData.TurnAttackTargetData> targetDataList)
    {
    }

    #endregion

}
