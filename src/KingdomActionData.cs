using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class KingdomActionData
{
    /// <summary>
    /// This is the cooldown in seconds between automatic action checks. IsActionChecking reports
    /// true until this much real time has built up after the previous check ended.
    /// </summary>
    private const float ACTION_CHECK_INTERVAL = 2f;     // 액션 체크 간격 (전역 쓰로틀 4초보다는 짧아야 한다!)

    //--------------------------------------------------------------------------
    // 전체 데이터는
    // Dictionary<액션아이디, 액션데이터> 형태로 저장한다.
    //--------------------------------------------------------------------------
    private Dictionary<long, ActionData> m_ActionDataDict = null;       // 왕국 액션 데이터: (Key: ActionID, Value: ActionData)
    private Dictionary<long, ActionData> m_EnemyDataDict = null;        // 왕국 적 데이터: (Key: ActionID, Value: ActionData)
    //--------------------------------------------------------------------------

    private HashSet<ActionData> m_LastRemovedActionDataSet = null;

    private bool m_IsActionCheckFailed = false;                         // 액션 체크 실패 여부
    private bool m_IsActionChecking = false;                            // 액션 체크 중 여부
    private float m_DeltaTimeForActionCheck = 0f;                       // new: 액션 체크 델타 타임
    private RealTimeDeltaCalc m_RealTimeDelta = null;                   // new: 실시간 델타 계산

    private int m_EnemyDispatchCount = 0;

    /// <summary>
    /// 생성자
    /// </summary>
    public KingdomActionData()
    {
        m_ActionDataDict = new Dictionary<long, ActionData>();
        m_EnemyDataDict = new Dictionary<long, ActionData>();
        m_LastRemovedActionDataSet = new HashSet<ActionData>();

        m_IsActionCheckFailed = false;
        m_IsActionChecking = false;
        // Starting at the full interval lets the first finished action trigger a check at once,
        // with no initial wait.
        m_DeltaTimeForActionCheck = ACTION_CHECK_INTERVAL;
        m_RealTimeDelta = new RealTimeDeltaCalc();

        m_EnemyDispatchCount = 0;
    }

    /// <summary>
    /// 갱신
    /// </summary>
    public void Update()
    {
        UpdateActionData();
        UpdateActionCheckingData();
    }

    /// <summary>
    /// 액션 개수 프로퍼티
    /// </summary>
    public int ActionCount
    {
        get { return m_ActionDataDict.Count; }
    }

    /// <summary>
    /// 적 개수 프로퍼티
    /// </summary>
    public int EnemyCount
    {
        get { return m_EnemyDataDict.Count; }
    }

    public int EnemyAttackCountExceptHideAction
    {
        get
        {
            return m_EnemyDataDict.Count;
        }
    }

    public int EnemyDispatchCount
    {
        get { return m_EnemyDispatchCount; }
    }

    /// <summary>
    /// 전체 액션 개수 프로퍼티
    /// </summary>
    public int TotalActionCount
    {
        get { return ActionCount + EnemyCount; }
    }

    /// <summary>
    /// 액션 체크 실패 여부 프로퍼티
    /// </summary>
    public bool IsActionCheckFailed
    {
        get { return m_IsActionCheckFailed; }
        set { m_IsActionCheckFailed = value; }
    }

    /// <summary>
    /// 액션 체크 여부 프로퍼티
    /// </summary>
    public bool IsActionChecking
    {
        get
        {
            // True while a request is pending or while the cooldown is running. With a 2-second
            // interval, a check that ends at t=10 blocks the next automatic check until about
            // t=12.
            return m_IsActionChecking || m_DeltaTimeForActionCheck < ACTION_CHECK_INTERVAL;
        }

        set
        {
            m_IsActionChecking = value;
            if (!m_IsActionChecking)
            {
                // Clearing the flag restarts the cooldown from zero. Setting it to true leaves the
                // accumulated time alone, and that time stops growing while a check is pending.
                m_DeltaTimeForActionCheck = 0f;
                m_RealTimeDelta.Reset();
            }
        }
    }

    /// <summary>
    /// 이번에 제거된 액션 데이터 리스트 프로퍼티
    /// </summary>
    public HashSet<ActionData> LastRemovedActionDataSet
    {
        get { return m_LastRemovedActionDataSet; }
    }

    /// <summary>
    /// 액션 데이터 클리어
    /// </summary>
    public void ClearActionData()
    {
        m_IsActionCheckFailed = false;
    }

    /// <summary>
    /// 서버로부터 받은 액션 아이디 리스트와 에너미 아이디 리스트로
    /// 현재의 액션리스트/에너미리스트 를 업데이트 한다.
    /// </summary>
    /// <param name="actionIDList"></param>
    /// <param name="enemyIDList"></param>
    public void UpdateActionData(List<long> actionIDList, List<long> enemyIDList)
    {
        // The server's ID list is authoritative. Local actions it no longer lists are removed, and
        // entries the server lists but that are not held locally are left for the Add methods.
        HashSet<long> toUpdateSet = new HashSet<long>(actionIDList);
        HashSet<long> totalSet = new HashSet<long>(m_ActionDataDict.Keys);

        // 제외 리스트 추출
        List<long> toRemoveList = totalSet.Except(toUpdateSet).ToList();

        // The set is cleared before every sync, so it holds only the actions dropped by the most
        // recent call. It is empty when nothing was dropped.
        m_LastRemovedActionDataSet.Clear();

        // 이번에 새롭게 제거되는 액션 데이터를 구해서 저장해둔다.
        foreach (long actionID in toRemoveList)
        {
            // The keys in toRemoveList come from the dictionary itself, so this check always
            // passes and RemoveActionData never logs its warning here.
            if (m_ActionDataDict.ContainsKey(actionID))
            {
                m_LastRemovedActionDataSet.Add(m_ActionDataDict[actionID]);
                RemoveActionData(actionID);
            }
        }


        //-----------------------------------------------------------


        toUpdateSet = new HashSet<long>(enemyIDList);
        // Enemy removals go through RemoveEnemyData so that m_EnemyDispatchCount stays correct.
        // They are not recorded in LastRemovedActionDataSet.
        totalSet = new HashSet<long>(m_EnemyDataDict.Keys);

        // 제외 리스트 추출
        toRemoveList = totalSet.Except(toUpdateSet).ToList();

        // 적 데이터 제거
        foreach (long actionID in toRemoveList)
        {
            RemoveEnemyData(actionID);
        }
    }

    /// <summary>
    /// 액션 데이터 추가
    /// </summary>
    /// <param name="data"></param>
    public void AddActionData(ActionData data)
    {
        // The back-reference must be set before the first Update, because ActionData.Update reads
        // the check flags through it. An existing entry with the same ActionID is replaced.
        data.KingdomActionData = this;
        data.IsEnemyData = false;
        // Replacing an entry with the same ID does not touch m_EnemyDispatchCount, because only
        // the enemy methods change that count.
        m_ActionDataDict[data.ActionID] = data;
    }

    /// <summary>
    /// 액션 데이터 얻기
    /// </summary>
    /// <param name="actionID"></param>
    /// <returns></returns>
    public ActionData GetActionData(long actionID)
    {
        ActionData data = null;
        if (!m_ActionDataDict.TryGetValue(actionID, out data))
            GL.Inst.DebugLogWarning("KingdomActionData::GetActionData(" + actionID + "): key has not found!");
        return data;
    }

    /// <summary>
    /// Returns the first of this player's actions that carries the hero, or null when none does.
    /// Enemy actions are not searched.
    /// </summary>
    public ActionData GetActionData(TerritoryHeroData heroData)
    {
        foreach (ActionData action in GetActionDataList())
        {
            if (action.HeroHiredIDList.Contains(heroData.HiredID))
                return action;
        }
        return null;
    }

    /// <summary>
    /// 액션 데이터 제거
    /// </summary>
    /// <param name="actionID"></param>
    public void RemoveActionData(long actionID)
    {
        if (!m_ActionDataDict.Remove(actionID))
            GL.Inst.DebugLogWarning("KingdomActionData::RemoveActionData(" + actionID + "): key has not found!");
    }

    /// <summary>
    /// 액션 데이터 리스트 얻기
    /// </summary>
    /// <returns></returns>
    public List<ActionData> GetActionDataList()
    {
        // A snapshot is returned so callers can add or remove actions while iterating over it.
        return new List<ActionData>(m_ActionDataDict.Values);
    }

    /// <summary>
    /// 현재 왕국에 대한 액션 아이디 리스트 반환
    /// </summary>
    /// <returns></returns>
    public Dictionary<GLEnum.KingdomLandIndex, List<long>> GetCurKingdomActionDataList(long kingdomID)
    {
        // Key: 타겟 랜드 인덱스, Value: 타겟 랜드에 대한 액션 아이디 리스트
        Dictionary<GLEnum.KingdomLandIndex, List<long>> actionIDDict = new Dictionary<GLEnum.KingdomLandIndex, List<long>>();

        foreach (KeyValuePair<long, ActionData> data in m_ActionDataDict)
        {
            long actionID = data.Key;
            ActionData actionData = data.Value;

            // Only outgoing actions are grouped. Within each land index, action IDs keep the
            // dictionary's enumeration order.
            if (actionData.TargetLandData.Kingdom.KingdomID == kingdomID && actionData.ActionFlag == GLEnum.KingdomActionFlag.Outgoing)
            {
                // 받는 사람 액션 아이디 리스트
                List<long> actionIDList = null;

                if (actionIDDict.ContainsKey(actionData.TargetLandData.LandIndex))
                    actionIDList = actionIDDict[actionData.TargetLandData.LandIndex];
                else
                    actionIDList = new List<long>();

                // 받는 사람 액션 아이디는 뒤에 추가됨
                actionIDList.Add(actionID);

                actionIDDict[actionData.TargetLandData.LandIndex] = actionIDList;
            }
        }

        return actionIDDict;
    }

    /// <summary>
    /// 현재 왕국에 대한 적 액션 아이디 리스트 반환
    /// </summary>
    /// <param name="kingdomID"></param>
    /// <returns></returns>
    public Dictionary<GLEnum.KingdomLandIndex, List<long>> GetCurKingdomEnemyDataList(long kingdomID)
    {
        // Key: 타겟 랜드 인덱스, Value: 타겟 랜드에 대한 액션 아이디 리스트
        Dictionary<GLEnum.KingdomLandIndex, List<long>> actionIDDict = new Dictionary<GLEnum.KingdomLandIndex, List<long>>();

        foreach (KeyValuePair<long, ActionData> data in m_EnemyDataDict)
        {
            long actionID = data.Key;
            ActionData actionData = data.Value;

            if (actionData.TargetLandData.Kingdom.KingdomID == kingdomID && actionData.ActionFlag == GLEnum.KingdomActionFlag.Outgoing)
            {
                // 받는 사람 액션 아이디 리스트
                List<long> actionIDList = null;

                if (actionIDDict.ContainsKey(actionData.TargetLandData.LandIndex))
                    actionIDList = actionIDDict[actionData.TargetLandData.LandIndex];
                else
                    actionIDList = new List<long>();

                // 받는 사람 액션 아이디는 뒤에 추가됨
                actionIDList.Add(actionID);

                actionIDDict[actionData.TargetLandData.LandIndex] = actionIDList;
            }
        }

        return actionIDDict;
    }

    /// <summary>
    /// 현재 왕국이 아닌 다른 왕국의 액션 아이디 리스트 반환
    /// </summary>
    /// <returns></returns>
    public Dictionary<GLEnum.KingdomLandIndex, List<long>> GetEtcKingdomActionDataList(long kingdomID)
    {
        // Key: 타겟 랜드 인덱스, Value: 타겟 랜드에 대한 액션 아이디 리스트
        Dictionary<GLEnum.KingdomLandIndex, List<long>> actionIDDict = new Dictionary<GLEnum.KingdomLandIndex, List<long>>();

        foreach (KeyValuePair<long, ActionData> data in m_ActionDataDict)
        {
            long actionID = data.Key;
            ActionData actionData = data.Value;

            // This selects outgoing actions that leave the given kingdom for another kingdom.
            if (actionData.TargetLandData.Kingdom.KingdomID != kingdomID &&
                actionData.StartLandData.Kingdom.KingdomID == kingdomID && // 현재 왕국에서 출발한 액션
                actionData.ActionFlag == GLEnum.KingdomActionFlag.Outgoing)
            {
                // 받는 사람 액션 아이디 리스트
                List<long> actionIDList = null;

                if (actionIDDict.ContainsKey(actionData.TargetLandData.LandIndex))
                    actionIDList = actionIDDict[actionData.TargetLandData.LandIndex];
                else
                    actionIDList = new List<long>();

                // 받는 사람 액션 아이디는 뒤에 추가됨
                actionIDList.Add(actionID);

                actionIDDict[actionData.TargetLandData.LandIndex] = actionIDList;
            }
        }

        return actionIDDict;
    }


    /// <summary>
    /// 적 데이터 추가
    /// </summary>
    /// <param name="data"></param>
    public void AddEnemyData(ActionData data)
    {
        data.KingdomActionData = this;
        data.IsEnemyData = true;
        // The count goes up on every add, even when the ID is already present. Adding the same
        // Dispatch action twice and then removing it once leaves the count one too high, since
        // removal decrements only once.
        if (data.ActionType == GLEnum.KingdomActionType.Dispatch)
            m_EnemyDispatchCount++;

        m_EnemyDataDict[data.ActionID] = data;
    }

    /// <summary>
    /// 액션 데이터 얻기
    /// </summary>
    /// <param name="actionID"></param>
    /// <returns></returns>
    public ActionData GetEnemyData(long actionID)
    {
        ActionData data = null;
        if (!m_EnemyDataDict.TryGetValue(actionID, out data))
            GL.Inst.DebugLogWarning("KingdomActionData::GetEnemyData(" + actionID + "): key has not found!");
        return data;
    }

    /// <summary>
    /// 액션 데이터 제거
    /// </summary>
    /// <param name="actionID"></param>
    public void RemoveEnemyData(long actionID)
    {
        ActionData data = null;
        if (m_EnemyDataDict.TryGetValue(actionID, out data))
        {
            // The decrement uses the type of the stored entry, so it matches the increment only if
            // the type was not changed while the entry was held.
            if (data.ActionType == GLEnum.KingdomActionType.Dispatch)
                m_EnemyDispatchCount--;

            m_EnemyDataDict.Remove(actionID);

            return;
        }

        GL.Inst.DebugLogWarning("KingdomActionData::RemoveEnemyData(" + actionID + "): key has not found!");
    }

    /// <summary>
    /// 액션 데이터 리스트 얻기
    /// </summary>
    /// <returns></returns>
    public List<ActionData> GetEnemyDataList()
    {
        // Returns a snapshot of the enemy actions, as GetActionDataList does for the player's own.
        return new List<ActionData>(m_EnemyDataDict.Values);
    }

    /// <summary>
    /// 이동중인 히어로인가?
    /// </summary>
    /// <param name="heroData"></param>
    /// <returns></returns>
    public bool IsMovingHero(TerritoryHeroData heroData)
    {
        foreach (ActionData actionData in GetActionDataList())
        {
            if (actionData.HeroHiredIDList.Contains(heroData.HiredID))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Only same-type outgoing actions of type 0 or Scouting at the same target land count as
    /// duplicates. Other action types may always be sent again.
    /// </summary>
    public bool HasAlreadyMovingAction(ReqData reqActionData)
    {
        foreach (ActionData existActionData in GetActionDataList())
        {
            if (existActionData.TargetLandData.Kingdom.KingdomID == reqActionData.TargetLandData.Kingdom.KingdomID &&
                existActionData.TargetLandData.LandIndex == reqActionData.TargetLandData.LandIndex)
            {
                // 공격 혹은 정찰 중복체크
                if ((int)existActionData.ActionType == 0 ||
                    existActionData.ActionType == GLEnum.KingdomActionType.Scouting)
                {
                    if (existActionData.ActionType == reqActionData.ActionType &&
                        existActionData.ActionFlag == GLEnum.KingdomActionFlag.Outgoing)
                        return true;
                }
            }
        }

        return false;
    }


    /// <summary>
    /// 해당 출발지에서 타겟에대한 공격/코스모스/실종지역 선포한 타겟리스트가 있는가?
    /// </summary>
    /// <returns></returns>
    public bool HasAttackScoutingAction(long startTerritoryID)
    {
        foreach (ActionData existActionData in GetActionDataList())
        {
            // 공격 혹은 코스모스/실종지역 선포 체크
            if ((int)existActionData.ActionType == 0 ||
                existActionData.ActionType == GLEnum.KingdomActionType.Scouting)
            {
                if (existActionData.StartLandData.TerritoryID == startTerritoryID)
                {
                    if (existActionData.TargetLandData.IsTerritory ||
                        existActionData.TargetLandData.IsShrine ||
                        existActionData.TargetLandData.IsMilitaryGarrison)
                    {
                        if (!existActionData.TargetLandData.IsEmpty)
                            return true;
                    }
                }
            }
        }

        return false;
    }


    /// <summary>
    /// 해당 타겟에 공격중인가?
    /// </summary>
    /// <param name="targetTerritoryID"></param>
    /// <returns></returns>
    public bool HasAttackingAction(long targetTerritoryID)
    {
        foreach (ActionData actionData in GetActionDataList())
        {
            // 공격 체크
            if ((int)actionData.ActionType == 0)
            {
                if (actionData.TargetLandData.TerritoryID == targetTerritoryID &&
                    actionData.ActionFlag == GLEnum.KingdomActionFlag.Outgoing)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 해당 타겟에 구원중인가?
    /// </summary>
    /// <param name="targetTerritoryID"></param>
    /// <returns></returns>
    public bool HasDispatchingAction(long targetTerritoryID)
    {
        foreach (ActionData actionData in GetActionDataList())
        {
            // 구원 체크
            if (actionData.ActionType == GLEnum.KingdomActionType.Dispatch)
            {
                if (actionData.TargetLandData.TerritoryID == targetTerritoryID &&
                    actionData.ActionFlag == GLEnum.KingdomActionFlag.Outgoing)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 액션 데이터 갱신
    /// </summary>
    private void UpdateActionData()
    {
        // 자신의 액션
        foreach (ActionData data in m_ActionDataDict.Values)
        {
            data.Update();
        }

        // 에너미 액션
        foreach (ActionData data in m_EnemyDataDict.Values)
        {
            data.Update();
        }
    }

    /// <summary>
    /// 액션 체크 갱신
    /// </summary>
    private void UpdateActionCheckingData()
    {
        // 액션 체크 간격보다 델타타임이 적은 경우 -> 즉, 아직 체크하면 안되는 타이밍임
        if (!m_IsActionChecking && m_DeltaTimeForActionCheck < ACTION_CHECK_INTERVAL)
        {
            // The elapsed time comes from RealTimeDeltaCalc, not from Time.deltaTime. Reset is
            // called when a check ends so the gap spent waiting on the server is not counted.
            m_DeltaTimeForActionCheck += m_RealTimeDelta.UpdateRealTimeDelta();
        }
    }

    /// <summary>
    /// 특정 히어로를 액션 데이터에서 찾아 업데이트 (액션 체크)
    /// </summary>
    /// <param name="hiredID"></param>
    public void UpdateHeroAction(long hiredID)
    {
        // A snapshot is used because CheckAction's callback can change the dictionary. Only the
        // first action holding the hero is checked.
        foreach (ActionData actionData in GetActionDataList())
        {
            if (actionData.HeroHiredIDList.Contains(hiredID))
            {
                actionData.CheckAction();
                break;
            }
        }
    }

    /// <summary>
    /// 왕국의 군주 갱신
    /// </summary>
    public void UpdateKingdomLordHero(TerritoryHeroData lordHeroData)
    {
        long territoryID = lordHeroData.TerritoryID;

        // The start land takes precedence. When both ends are the lord's territory, only
        // StartLandData is updated.
        foreach (ActionData actionData in m_ActionDataDict.Values)
        {
            if (actionData.StartLandData.TerritoryID == territoryID)
            {
                actionData.StartLandData.LordHeroHiredID = lordHeroData.HiredID;
                actionData.StartLandData.LordHeroData = lordHeroData;
            }
            else if (actionData.TargetLandData.TerritoryID == territoryID)
            {
                actionData.TargetLandData.LordHeroHiredID = lordHeroData.HiredID;
                actionData.TargetLandData.LordHeroData = lordHeroData;
            }
        }

        // Only the target land of enemy actions is updated, because their start land belongs to
        // another player.
        foreach (ActionData enemyData in m_EnemyDataDict.Values)
        {
            if (enemyData.TargetLandData.TerritoryID == territoryID)
            {
                enemyData.TargetLandData.LordHeroHiredID = lordHeroData.HiredID;
                enemyData.TargetLandData.LordHeroData = lordHeroData;
            }
        }
    }

    /// <summary>
    /// 영토 이름 갱신
    /// </summary>
    /// <param name="territoryID"></param>
    /// <param name="changedTerrName"></param>
    public void UpdateTerrName(long territoryID, string changedTerrName)
    {
        foreach (KeyValuePair<long, ActionData> action in m_ActionDataDict)
        {
            long actionID = action.Key;
            ActionData ActionData = action.Value;

            if (ActionData.StartLandData.TerritoryID == territoryID)
                ActionData.StartLandData.TerritoryNameValue = string.Format("\"{0}\"", changedTerrName);

            if (ActionData.TargetLandData.TerritoryID == territoryID)
                ActionData.TargetLandData.TerritoryNameValue = string.Format("\"{0}\"", changedTerrName);
        }

        foreach (KeyValuePair<long, ActionData> enemy in m_EnemyDataDict)
        {
            long enemyID = enemy.Key;
            ActionData ActionData = enemy.Value;

            if (ActionData.StartLandData.TerritoryID == territoryID)
                ActionData.StartLandData.TerritoryNameValue = string.Format("\"{0}\"", changedTerrName);

            if (ActionData.TargetLandData.TerritoryID == territoryID)
                ActionData.TargetLandData.TerritoryNameValue = string.Format("\"{0}\"", changedTerrName);
        }
    }

    /// <summary>
    /// 유저 닉네임 갱신
    /// </summary>
    public void UpdateUserNickName()
    {
        string userNickName = DM.Inst.UserInfoData.NickName;

        foreach (KeyValuePair<long, ActionData> action in m_ActionDataDict)
        {
            long actionID = action.Key;
            ActionData ActionData = action.Value;

            if (ActionData.StartLandData.IsMine)
                ActionData.StartLandData.UserNickName = userNickName;

            if (ActionData.TargetLandData.IsMine)
                ActionData.TargetLandData.UserNickName = userNickName;
        }

        foreach (KeyValuePair<long, ActionData> enemy in m_EnemyDataDict)
        {
            long enemyID = enemy.Key;
            ActionData ActionData = enemy.Value;

            if (ActionData.StartLandData.IsMine)
                ActionData.StartLandData.UserNickName = userNickName;

            if (ActionData.TargetLandData.IsMine)
                ActionData.TargetLandData.UserNickName = userNickName;
        }
    }


    /// <summary>
    /// 액션 요청 데이터
    /// </summary>
    public class ReqData : IArmCorpsData
    {
        GLEnum.KingdomActionType m_ActionType = default(GLEnum.KingdomActionType);
        KingdomData.LandData m_TargetLandData = null;
        TerritoryData m_TerritoryData = null;

        double m_GoldCount = 0;
        double m_FoodCount = 0;
        double m_WoodCount = 0;
        double m_IronCount = 0;

        List<TerritoryHeroData> m_HeroList = null;

        ArmCorpsData m_ArmCorpsData = null;

        ManageInfoData m_ManageInfoData = null;

        string m_Value = null;
        long m_LordHeroHiredID = -1;

        /// <summary>
        /// 생성자
        /// </summary>
        public ReqData()
        {
            m_GoldCount = 0;
            m_FoodCount = 0;
            m_WoodCount = 0;
            m_IronCount = 0;

            m_HeroList = new List<TerritoryHeroData>();
            m_ArmCorpsData = new ArmCorpsData();

            // The settings are read once at construction, so a later change to DM.Inst.ManageData
            // is not seen by this request.
            m_ManageInfoData = DM.Inst.ManageData;

            m_Value = null;
            m_LordHeroHiredID = -1;
        }

        /// <summary>
        /// Heroes are only detached from their commander here. They stay in HeroList and their unit
        /// counts remain registered.
        /// </summary>
        public void ClearHeroCollaboHeroList()
        {
            foreach(TerritoryHeroData data in m_HeroList)
            {
                data.CommanderHiredID = -1;
            }
        }

        /// <summary>
        /// 액션 타입 프로퍼티
        /// </summary>
        public GLEnum.KingdomActionType ActionType
        {
            get { return m_ActionType; }
            set { m_ActionType = value; }
        }

        /// <summary>
        /// 타겟 랜드 데이터 프로퍼티
        /// </summary>
        public KingdomData.LandData TargetLandData
        {
            get { return m_TargetLandData; }
            set { m_TargetLandData = value; }
        }

        /// <summary>
        /// 시작 영토 프로퍼티
        /// </summary>
        public TerritoryData StartTerritory
        {
            get { return m_TerritoryData; }

            set
            {
                // The arm corps data must share the start territory because its unit counts are
                // kept per territory.
                m_TerritoryData = value;

                // 시작 영토 설정시 아미 콥스 데이터도 변경
                m_ArmCorpsData.Territory = m_TerritoryData;
            }
        }

        /// <summary>
        /// 금화 병력 프로퍼티
        /// </summary>
        public double GoldCount
        {
            get { return m_GoldCount; }
            set { m_GoldCount = value; }
        }

        /// <summary>
        /// 식료 병력 프로퍼티
        /// </summary>
        public double FoodCount
        {
            get { return m_FoodCount; }
            set { m_FoodCount = value; }
        }

        /// <summary>
        /// 목재 병력 프로퍼티
        /// </summary>
        public double WoodCount
        {
            get { return m_WoodCount; }
            set { m_WoodCount = value; }
        }

        /// <summary>
        /// 철광 병력 프로퍼티
        /// </summary>
        public double IronCount
        {
            get { return m_IronCount; }
            set { m_IronCount = value; }
        }

        /// <summary>
        /// 전체 소모 자원 프로퍼티
        /// </summary>
        public long TotalResCount
        {
            // The food cost of the trip is added to the carried resources, and the fractional
            // parts of the carried amounts are dropped. For example, 10.5 + 0 + 0 + 0 + 3 gives
            // 13.
            get { return (long)(GoldCount + FoodCount + WoodCount + IronCount + ActionReqFood); }
        }

        /// <summary>
        /// 값
        /// </summary>
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// 군주 히어로 아이디
        /// </summary>
        public long LordHeroHiredID
        {
            get { return m_LordHeroHiredID; }
            set { m_LordHeroHiredID = value; }
        }

        /// <summary>
        /// 군주 히어로 데이터
        /// </summary>
        public TerritoryHeroData LordHeroData
        {
            get
            {
                foreach (TerritoryHeroData heroData in m_HeroList)
                {
                    if (heroData.HiredID == LordHeroHiredID)
                        return heroData;
                }
                return null;
            }
        }

        /// <summary>
        /// 자원 부족 여부
        /// </summary>
        public bool IsLackResources
        {
            get
            {
                // Food must cover both the amount carried and the trip's food cost.
                return m_TerritoryData.FoodCount < (FoodCount + ActionReqFood) ||
                    m_TerritoryData.GoldCount < GoldCount ||
                    m_TerritoryData.WoodCount < WoodCount ||
                    m_TerritoryData.IronCount < IronCount;
            }
        }

        /// <summary>
        /// 히어로 리스트 프로퍼티
        /// </summary>
        public List<TerritoryHeroData> HeroList
        {
            get { return m_HeroList; }
        }

        /// <summary>
        /// 히어로 고유번호 리스트 프로퍼티
        /// </summary>
        public List<long> HeroHiredIDList
        {
            get
            {
                List<long> ret = new List<long>();
                foreach (TerritoryHeroData heroData in m_HeroList)
                {
                    ret.Add(heroData.HiredID);
                }
                return ret;
            }
        }

        public TerritoryHeroData MasterHero
        {
            // The master hero is HeroList[0]. Removing that hero makes the next registered hero
            // the master.
            get { return (m_HeroList.Count > 0) ? m_HeroList[0] : null; }
        }

        /// <summary>
        /// 히어로 수 프로퍼티
        /// </summary>
        public int HeroCount
        {
            get { return m_HeroList.Count; }
        }

        public int HeroAvgLevel
        {
            get
            {
                int totalLevel = 0;
                foreach (TerritoryHeroData heroData in m_HeroList)
                {
                    totalLevel += heroData.Level;
                }
                // Integer division truncates the average. Levels 3 and 4 give 3, and an empty list
                // gives 0.
                return HeroCount == 0 ? 0 : (totalLevel / HeroCount);
            }
        }

        /// <summary>
        /// 액션 이동 거리
        /// </summary>
        public double ActionMovDistance
        {
            get
            {
                double movDistance = 0f;

                // A null target marks an exploration. It uses the fixed ExploreDistance and not a
                // map distance.
                if (m_TargetLandData == null)
                {
                    movDistance = m_ManageInfoData.ExploreDistance * m_TerritoryData.UserInfoData.DistanceScaleRate;
                }
                else
                {
                    // This is the Euclidean distance between land coordinates, computed in float.
                    // For example, the offsets (3,4) give 5.
                    double distance = new Vector2((float)(m_TerritoryData.KingdomLandAddrX - m_TargetLandData.AddrX), (float)(m_TerritoryData.KingdomLandAddrY - m_TargetLandData.AddrY)).magnitude;
                    double kingdomAddr = Mathf.Abs((float)(m_TerritoryData.KingdomAddress - m_TargetLandData.Kingdom.KingdomAddress));
                    // Each step of kingdom-address difference adds KingdomDistance. With 2
                    // kingdoms apart and KingdomDistance 100, 200 is added before scaling.
                    double additionalDistance = m_ManageInfoData.KingdomDistance * kingdomAddr;

                    movDistance = (distance + additionalDistance) * m_TerritoryData.UserInfoData.DistanceScaleRate;
                }

                return movDistance;
            }
        }

        public double ActionDimensionDistance
        {
            get
            {
                double distance = 0f;

                if (m_TargetLandData == null)
                {
                    distance = 0;
                }
                else
                {
                    // This is world distance, used only for dimension time. An exploration adds
                    // none.
                    double worldAddr = Mathf.Abs(m_TerritoryData.WorldAddress - m_TargetLandData.Kingdom.WorldAddress);
                    double additionalDistance = m_ManageInfoData.WorldDistance * worldAddr;

                    distance = additionalDistance * m_TerritoryData.UserInfoData.DistanceScaleRate;
                }

                return distance;
            }
        }
        public long ActionReqSeconds
        {
            get
            {
                // GetCorpsMovingPoint never returns 0 for an empty list, so there is no division
                // by zero. A moving point of 0 from a hero would still divide by zero. For
                // example, a distance of 250 at speed 100 takes 3 seconds.
                long seconds = (long)Math.Ceiling(ActionMovDistance / GetCorpsMovingPoint());

                //차원 이동 시간
                seconds += (long)Math.Ceiling(ActionDimensionDistance / GetCorpsMovingPoint() * StartTerritory.DimensionTimeRateFromEffectValue);

                //정찰 이동 시간
                if (m_TargetLandData == null)
                    seconds = (long)Math.Ceiling(seconds * StartTerritory.ExplorationTimeRateFromEffectValue);

                return seconds;
            }
        }

        /// <summary>
        /// 액션 최종 병량 프로퍼티
        /// </summary>
        public long ActionReqFood
        {
            // The cost is raw food rate × global rate × travel seconds, rounded up. For example,
            // 2.5 × 0.1 × 13 = 3.25, which rounds to 4.
            get { return (long)Math.Ceiling(GetCorpsBattleRawReqFood() * m_ManageInfoData.ActionReqFoodRate * ActionReqSeconds); }
        }

        /// <summary>
        /// 보호막 액션 여부 프로퍼티
        /// </summary>
        public bool IsShieldAction
        {
            // This reports whether sending the order from a territory that is not in normal state
            // would affect its shield. For type 0, a non-empty target counts. A shrine target with
            // an empty-land flag counts only if it carries units.
            get
            {
                if ((int)ActionType == 0)
                {
                    if (StartTerritory != null && !StartTerritory.IsNormalState)
                    {
                        if (TargetLandData != null)
                        {
                            if (TargetLandData.IsTerritory || TargetLandData.IsShrine || TargetLandData.IsMilitaryGarrison)
                            {
                                if (!TargetLandData.IsEmpty)
                                    return true;
                            }
                        }

                        if (TargetLandData != null && TargetLandData.IsShrine)
                        {
                            return GetCorpsUnitCount() > 0;
                        }
                    }
                }
                else if (ActionType == GLEnum.KingdomActionType.Scouting)
                {
                    if (StartTerritory != null && !StartTerritory.IsNormalState &&
                        TargetLandData != null)
                    {
                        if (TargetLandData.IsTerritory || TargetLandData.IsShrine || TargetLandData.IsMilitaryGarrison)
                        {
                            if (!TargetLandData.IsEmpty)
                                return true;
                        }
                    }
                }
                else if (ActionType == GLEnum.KingdomActionType.Moving || ActionType == GLEnum.KingdomActionType.Settlement)
                {
                    if (StartTerritory != null && !StartTerritory.IsNormalState)
                    {
                        return GetCorpsUnitCount() > 0;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 해당 히어로가 병사로 등록되었는가?
        /// </summary>
        /// <param name="heroData"></param>
        /// <returns></returns>
        public bool IsCorpsHero(TerritoryHeroData heroData)
        {
            foreach (TerritoryHeroData data in m_HeroList)
            {
                // Heroes are compared with Equals and not by HiredID, so a separate instance with
                // the same ID does not match.
                if (data.Equals(heroData))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 병사로 등록한다.
        /// </summary>
        /// <param name="heroData">등록/해제할 병사 히어로</param>
        /// <returns></returns>
        public bool RegisterCorpsHero(TerritoryHeroData heroData)
        {
            // 병사 해제
            if (IsCorpsHero(heroData))
            {
                m_HeroList.Remove(heroData);

                // 병사 유닛 데이터 등록/해제
                RegisterCorpsUnitData(heroData, false);

                // 소속 군주로 등록된 경우 군주 히어로 아이디 -1로 변경
                heroData.CommanderHiredID = -1;
            }
            // 병사 등록
            else
            {
                m_HeroList.Add(heroData);

                // 병사 유닛 데이터 등록/해제
                RegisterCorpsUnitData(heroData, true);
            }

            // 마스터 히어로 기준으로 소속 변경
            foreach (TerritoryHeroData data in m_HeroList)
            {
                data.CommanderHiredID = MasterHero == null ? -1 : MasterHero.HiredID;
            }

            return IsCorpsHero(heroData);
        }

        /// <summary>
        /// 전체 병사 해제
        /// </summary>
        public void UnregisterCorpsAllHero()
        {
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                RegisterCorpsUnitData(heroData, false);
                heroData.CommanderHiredID = -1;
            }

            m_LordHeroHiredID = -1;
            m_HeroList.Clear();
        }

        /// <summary>
        /// 주요 히어로를 등록한다.
        /// </summary>
        /// <param name="heroData"></param>
        public bool RegisterLordHero(TerritoryHeroData heroData)
        {
            // 현재 선택된 히어로와의 중복 체크 처리
            if (IsCorpsHero(heroData))
            {
                m_HeroList.Remove(heroData);

                // 병사 유닛 데이터 등록/해제
                RegisterCorpsUnitData(heroData, false);

                // 소속 군주로 등록된 경우 군주 히어로 아이디 -1로 변경
                heroData.CommanderHiredID = -1;

                // 주요 히어로 등록 해제
                m_LordHeroHiredID = -1;
            }
            else
            {
                // 주요 히어로 등록 해제
                TerritoryHeroData prevLordHeroData = LordHeroData;
                if (prevLordHeroData != null)
                {
                    m_HeroList.Remove(prevLordHeroData);

                    // 병사 유닛 데이터 등록/해제
                    RegisterCorpsUnitData(prevLordHeroData, false);

                    // 소속 군주로 등록된 경우 군주 히어로 아이디 -1로 변경
                    prevLordHeroData.CommanderHiredID = -1;
                }

                m_HeroList.Add(heroData);

                // 병사 유닛 데이터 등록/해제
                RegisterCorpsUnitData(heroData, true);

                // 주요 히어로 등록 설정
                m_LordHeroHiredID = heroData.HiredID;
            }

            return IsCorpsHero(heroData);
        }

        /// <summary>
        /// 주요 히어로를 해지한다.
        /// </summary>
        public void UnregisterLordHero()
        {
            // The lord's units are removed from the counts, but the hero stays in HeroList.
            // ReloadArmUnitList would register those units again.
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                if (m_LordHeroHiredID == heroData.HiredID)
                {
                    RegisterCorpsUnitData(heroData, false);
                    m_LordHeroHiredID = -1;
                }
            }
        }

        /// <summary>
        /// 해당 병과의 유닛 개체 수를 설정
        /// </summary>
        /// <param name="unitType"></param>
        /// <param name="count"></param>
        public void SetArmUnitCount(int unitType, long count)
        {
            m_ArmCorpsData.SetArmUnitCount(unitType, count);
        }

        /// <summary>
        /// 해당 병과의 유닛 개체 수를 더하기
        /// </summary>
        /// <param name="unitType"></param>
        /// <param name="count"></param>
        public void AddArmUnitCount(int unitType, long count)
        {
            m_ArmCorpsData.AddArmUnitCount(unitType, count);
        }

        /// <summary>
        /// 해당 병과의 유닛 개체 수 얻기
        /// </summary>
        /// <param name="unitType"></param>
        /// <returns></returns>
        public long GetArmUnitCount(int unitType)
        {
            return m_ArmCorpsData.GetArmUnitCount(unitType);
        }

        /// <summary>
        /// 병과 구성된 유닛 수를 구한다.
        /// </summary>
        /// <returns></returns>
        public long GetCorpsUnitCount()
        {
            long unitTotalCount = 0;
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                unitTotalCount += heroData.GetCorpsUnitCount();
            }
            return unitTotalCount;
        }

        /// <summary>
        /// 병과 구성된 유닛 공격/방어/호송/유닛 개체 수를 구한다.
        /// </summary>
        public void GetCorpsData(out long atkPoint, out long armPoint, out long conPoint, out long unitPoint)
        {
            long attackPoint = 0;
            long armorPoint = 0;
            long convoyPoint = 0;
            long unitCount = 0;
            bool isStationed = (m_ActionType == GLEnum.KingdomActionType.Intercept);

            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                attackPoint += heroData.GetCorpsAttackPoint(isStationed);
                armorPoint += heroData.GetCorpsArmorPoint(isStationed);
                convoyPoint += heroData.GetCorpsConvoyPoint();
                unitCount += heroData.GetCorpsUnitCount();
            }

            atkPoint = attackPoint;
            armPoint = armorPoint;
            conPoint = convoyPoint;
            unitPoint = unitCount;
        }

        /// <summary>
        /// 병과 구성된 유닛들의 공격력을 구한다.
        /// </summary>
        /// <returns></returns>
        public long GetCorpsAttackPoint()
        {
            bool isStationed = (m_ActionType == GLEnum.KingdomActionType.Intercept);
            long point = 0;
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                point += heroData.GetCorpsAttackPoint(isStationed);
            }
            return point;
        }

        /// <summary>
        /// 병과 구성된 유닛들의 방어력을 구한다.
        /// </summary>
        /// <returns></returns>
        public long GetCorpsArmorPoint()
        {
            bool isStationed = (m_ActionType == GLEnum.KingdomActionType.Intercept);
            long point = 0;
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                point += heroData.GetCorpsArmorPoint(isStationed);
            }
            return point;
        }

        /// <summary>
        /// 병과 구성된 유닛들의 명중치을 구한다.
        /// </summary>
        /// <returns></returns>
        public long GetCorpsHitPoint()
        {
            bool isStationed = (m_ActionType == GLEnum.KingdomActionType.Intercept);
            long point = 0;
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                point += heroData.GetCorpsHitPoint(isStationed);
            }
            return point;
        }

        /// <summary>
        /// 병과 구성된 유닛들을 '전투' 해야할 경우 필요한 병량을 구한다.
        /// </summary>
        /// <returns></returns>
        public long GetCorpsBattleReqFood()
        {
            long point = 0;
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                point += heroData.GetCorpsBattleReqFood();
            }
            return point;
        }

        public double GetCorpsBattleRawReqFood()
        {
            double point = 0;
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                point += heroData.GetCorpsBattleRawReqFood();
            }
            return point;
        }

        /// <summary>
        /// 병과 구성된 유닛들의 행군 지수를 구한다.
        /// </summary>
        /// <returns></returns>
        public long GetCorpsMovingPoint()
        {
            // The slowest hero sets the moving point. An empty list returns 1 so that travel time
            // stays finite.
            long point = long.MaxValue;
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                point = Math.Min(point, heroData.GetCorpsMovingPoint());
            }

            point = (point == long.MaxValue) ? 1 : point;
            return point;
        }

        /// <summary>
        /// 병과 구소된 유닛들의 호송 지수를 구한다.
        /// </summary>
        /// <returns></returns>
        public long GetCorpsConvoyPoint()
        {
            long point = 0;
            foreach (TerritoryHeroData heroData in m_HeroList)
            {
                point += heroData.GetCorpsConvoyPoint();
            }
            return point;
        }

        /// <summary>
        /// 돌파 확률을 구한다.
        /// </summary>
        /// <returns></returns>
        public float GetBigCrackProbability()
        {
            // The result scales linearly with hero count and is not capped, so it can grow past 1.
            return m_ManageInfoData.ExpBigCrackProb * (m_ManageInfoData.GetBigCrackProbIncData(HeroAvgLevel) + m_TerritoryData.BigCrackProbability + m_ManageInfoData.CreateBigCrackProb) * HeroCount;
        }

        /// <summary>
        /// 해당 병과의 유닛 개체 수 리스트를 반환한다.
        /// </summary>
        /// <returns></returns>
        public List<int> GetArmUnitTypeList()
        {
            return m_ArmCorpsData.GetArmUnitTypeList();
        }


        /// <summary>
        /// 병사 유닛 리스트 얻기
        /// </summary>
        /// <returns></returns>
        public List<ArmUnitData> GetArmUnitList()
        {
            return m_ArmCorpsData.GetArmUnitList();
        }

        /// <summary>
        /// 병사 유닛 리스트 클리어
        /// </summary>
        public void ClearArmUnitList()
        {
            m_ArmCorpsData.ClearArmUnitList();
        }

        /// <summary>
        /// 등록된 병사 히어로의 유닛 데이터 저장 리스트를 갱신한다.
        /// </summary>
        /// <param name="heroData"></param>
        /// <param name="register"></param>
        private void RegisterCorpsUnitData(TerritoryHeroData heroData, bool register)
        {
            List<int> unitTypeList = heroData.GetArmUnitTypeList();
            foreach (int armType in unitTypeList)
            {
                // Deregistering adds the negated counts, so register and deregister must be called
                // in pairs to keep the totals at zero.
                long unitCount = heroData.GetArmUnitCount(armType) * (register ? +1 : -1);
                AddArmUnitCount(armType, unitCount);
            }
        }

        public void ReloadArmUnitList()
        {
            // This rebuilds the counts from scratch out of every listed hero, including a lord
            // that was deregistered.
            m_ArmCorpsData.ClearArmUnitList();
            foreach(TerritoryHeroData data in m_HeroList)
            {
                RegisterCorpsUnitData(data, true);
            }
        }

    }


    /// <summary>
    /// 왕국 액션 데이터
    /// </summary>
    public class ActionData : IEqualityComparer<ActionData>, IComparable<ActionData>
    {
        KingdomActionData m_KingdomActionData = null;

        long m_ActionID = 0;              // 액션 아이디
        GLEnum.KingdomActionType m_ActionType = default(GLEnum.KingdomActionType);        // 액션 타입
        GLEnum.KingdomActionFlag m_ActionFlag = default(GLEnum.KingdomActionFlag);        // 액션 플래그
        long m_SubActionID = 0;           // 상대(or 나) 액션 아이디
        GLEnum.KingdomInactiveFlag m_InactiveFlag = default(GLEnum.KingdomInactiveFlag);      // 비활성 플래그
        DateTime m_StartTime = default(DateTime);          // 시작 시간
        long m_ReqTime = 0;               // 요구 시간

        // New: 남은 요구 시간 추가 (되돌아 올 때 사용)
        long m_RemainingReqTime = 0;

        double m_GoldCount = 0;           // 금화 병력
        double m_FoodCount = 0;           // 식료 병력
        double m_WoodCount = 0;           // 목재 병력
        double m_IronCount = 0;           // 철광 병력

        List<long> m_HeroHiredIDList = null;
        HeroUnitData m_MasterHeroData = null;

        int m_CorpsFlagID = 0;            // 병단 플래그 0: 정상, 1: 부대ON, 2: 부대OFF

        bool m_IsEnemyData = false;
        KingdomData.LandData m_StartLandData = null;
        KingdomData.LandData m_TargetLandData = null;

        /// <summary>
        /// 생성자
        /// </summary>
        public ActionData()
        {
            m_HeroHiredIDList = new List<long>();
            m_StartLandData = new KingdomData.LandData();
            m_TargetLandData = new KingdomData.LandData();
        }

        /// <summary>
        /// 왕국 액션 데이터 프로퍼티
        /// </summary>
        public KingdomActionData KingdomActionData
        {
            get { return m_KingdomActionData; }
            set { m_KingdomActionData = value; }
        }

        /// <summary>
        /// 액션 아이디 프로퍼티
        /// </summary>
        public long ActionID
        {
            get { return m_ActionID; }
            set { m_ActionID = value; }
        }

        /// <summary>
        /// 액션 타입 프로퍼티
        /// </summary>
        public GLEnum.KingdomActionType ActionType
        {
            get { return m_ActionType; }
            set { m_ActionType = value; }
        }

        /// <summary>
        /// 액션 플래그 프로퍼티
        /// </summary>
        public GLEnum.KingdomActionFlag ActionFlag
        {
            get { return m_ActionFlag; }
            set { m_ActionFlag = value; }
        }

        /// <summary>
        /// 상대(나) 액션 아이디 프로퍼티
        /// </summary>
        public long SubActionID
        {
            get { return m_SubActionID; }
            set { m_SubActionID = value; }
        }

        /// <summary>
        /// 비활성 플래그 프로퍼티
        /// </summary>
        public GLEnum.KingdomInactiveFlag InactiveFlag
        {
            get { return m_InactiveFlag; }
            set { m_InactiveFlag = value; }
        }

        /// <summary>
        /// 시작 시간 프로퍼티
        /// </summary>
        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        /// <summary>
        /// 요구 시간 프로퍼티
        /// </summary>
        public long ReqTime
        {
            get { return m_ReqTime; }
            set { m_ReqTime = value; }
        }

        /// <summary>
        /// 남은 요구 시간 프로퍼티
        /// </summary>
        public long RemainingReqTime
        {
            get { return m_RemainingReqTime; }
            set { m_RemainingReqTime = value; }
        }

        /// <summary>
        /// 금화 병력 프로퍼티
        /// </summary>
        public double GoldCount
        {
            get { return m_GoldCount; }
            set { m_GoldCount = value; }
        }

        /// <summary>
        /// 식료 병력 프로퍼티
        /// </summary>
        public double FoodCount
        {
            get { return m_FoodCount; }
            set { m_FoodCount = value; }
        }

        /// <summary>
        /// 목재 병력 프로퍼티
        /// </summary>
        public double WoodCount
        {
            get { return m_WoodCount; }
            set { m_WoodCount = value; }
        }

        /// <summary>
        /// 철광 병력 프로퍼티
        /// </summary>
        public double IronCount
        {
            get { return m_IronCount; }
            set { m_IronCount = value; }
        }

        /// <summary>
        /// 소속된 히어로 고유번호 리스트 프로퍼티
        /// </summary>
        public List<long> HeroHiredIDList
        {
            get { return m_HeroHiredIDList; }
        }

        /// <summary>
        /// 마스터 히어로 프로퍼티
        /// </summary>
        public HeroUnitData MasterHeroData
        {
            get { return m_MasterHeroData; }
            set { m_MasterHeroData = value; }
        }

        /// <summary>
        /// 병단 플래그 프로퍼티
        /// </summary>
        public int CorpsFlagID
        {
            get { return m_CorpsFlagID; }
            set { m_CorpsFlagID = value; }
        }

        /// <summary>
        /// 적으로부터 온 액션인지
        /// </summary>
        public bool IsEnemyData
        {
            get { return m_IsEnemyData; }
            set { m_IsEnemyData = value; }
        }

        /// <summary>
        /// 시작 랜드데이터
        /// </summary>
        public KingdomData.LandData StartLandData
        {
            get { return m_StartLandData; }
        }

        /// <summary>
        /// 타겟 랜드데이터
        /// </summary>
        public KingdomData.LandData TargetLandData
        {
            get { return m_TargetLandData; }
        }

        /// <summary>
        /// 남은 시간(초)
        /// </summary>
        public long RemainingSeconds
        {
            // This rounds up, so 0.1 seconds left shows as 1. It is 0 or less once progress
            // reaches 1.
            get { return (long)Math.Ceiling((1f - ProgressValue) * m_ReqTime); }
        }

        /// <summary>
        /// 진행한 프로그레스 값
        /// </summary>
        public float ProgressValue
        {
            get
            {
                return GL.Inst.TimeMgr.GetTimeProgressValue(m_StartTime, m_ReqTime);
            }
        }
        private long RealActionReqSeconds
        {
            // This is the total time including the remaining part used for the return trip. It is
            // the denominator in CrashProcess.
            get { return (m_ReqTime + m_RemainingReqTime); }
        }

        //  가로채기 보정
        //false = 가로채기 공격조건에 부합하지 않음, true = 가로채기 공격조건에 부합함
        public bool IsInterceptAttack
        {
            // A SubActionID of -1 means there is no linked action. Any other value, including the
            // default 0, counts as intercepted.
            get { return (m_ActionType == GLEnum.KingdomActionType.Intercept) || (m_SubActionID != -1L); }
        }
       
        // 가로채기 완료
        // false = 기존 부대, true = 가로채기부대
        public bool AlreadyInterceptAttack
        {
            get { return (m_SubActionID != -1L); }
        }

        // 가로채기 추가 임계량
        // 진행도가 1을 넘어가지 않도록 보정해준다
        public float CrashProcess
        {
            // For example, a ReqTime of 60 with 40 remaining gives 0.6. When both are zero the
            // division gives NaN, and Mathf.Min then returns 1.
            get { return Mathf.Min((float)m_ReqTime / RealActionReqSeconds, 1f); }
        }

        /// <summary>
        /// 갱신
        /// </summary>
        public void Update()
        {
            // RemainingSeconds rounds up, so an action counts as finished only once ProgressValue
            // reaches 1. Any action that ends triggers one shared server check, not one check per
            // action.
            bool isTimePassed = (RemainingSeconds <= 0);

            // 체크 조건
            // 1. 시간이 지난 경우
            // 2. 액션 체킹중이 아니며
            // 3. 액션 체크가 실패하지 않았을 때
            if (isTimePassed &&
                !m_KingdomActionData.IsActionChecking && !m_KingdomActionData.IsActionCheckFailed)
            {
                // 액션 체킹 설정
                m_KingdomActionData.IsActionChecking = true;

                // 왕국 액션 데이터 체크
                CheckComplete();
            }
        }

        /// <summary>
        /// This skips the timing and cooldown checks that Update applies and does not set
        /// IsActionChecking. Its callback still clears the flag and restarts the cooldown.
        /// </summary>
        public void CheckAction()
        {
            CheckComplete();
        }

        /// <summary>
        /// 왕국 액션 데이터 체크
        /// </summary>
        private void CheckComplete()
        {
            GL.Inst.HttpNetMgr.KingdomActionCheck(KingdomActionCheckCallBack, true);
        }

        /// <summary>
        /// 왕국 액션 데이터 체크 콜백 함수
        /// </summary>
        /// <param name="cbData"></param>
        private void KingdomActionCheckCallBack(CommonCBData cbData)
        {
            // A response code of 0 means the server settled the actions. LastRemovedActionDataSet
            // is expected to have been refilled by UpdateActionData(actionIDList, enemyIDList)
            // before this callback runs.
            if (cbData.ResCode == 0)
            {
                // 메시지 카운트 체크
                GL.Inst.HttpNetMgr.MessageCount(NothingTodoCallBack);

                // 전송 시에 필요한 랜드 인덱스 리스트
                List<GLEnum.KingdomLandIndex> requestLandIndexes = new List<GLEnum.KingdomLandIndex>();

                // 체크 결과, 삭제된 목록들을 받아와서 저장한다.
                HashSet<ActionData> removeSet = m_KingdomActionData.LastRemovedActionDataSet;

                // 사라진 액션에는 이번에 체크되서 사라진 자신이 포함되지 않아 하드 코딩으로 포함시킨다.
                removeSet.Add(this);

                // 이번에 제거되는 것들중, '탐색'을 제외한 액션의 대상 위치를 구한다.
                long kingdomID = DM.Inst.UserInfoData.CurrKingdomID;
                foreach (ActionData removeData in removeSet)
                {
                    long targetKingdomID = removeData.TargetLandData.Kingdom.KingdomID;

                    // 현재 왕국인 경우는, 변경 내용이 있을 수 있으므로, 값을 얻어와서 적용한다.
                    if (targetKingdomID == kingdomID &&
                        removeData.ActionType != GLEnum.KingdomActionType.Exploration &&
                        removeData.ActionType != GLEnum.KingdomActionType.TotalExploration)
                    {
                        requestLandIndexes.Add(removeData.TargetLandData.LandIndex);
                    }
                }

                // 전송해야 되는 랜드 리스트가 있는 경우에만 요청한다.
                if (requestLandIndexes.Count > 0)
                {
                    GL.Inst.HttpNetMgr.KingdomLandList(kingdomID, requestLandIndexes, NothingTodoCallBack);
                }

                // The cast to int 0 stands for the action type whose enum value is zero. The same
                // value is used in HasAlreadyMovingAction, HasAttackScoutingAction,
                // HasAttackingAction and IsShieldAction.
                if ((int)m_ActionType == 0 || m_ActionType == GLEnum.KingdomActionType.Exploration)
                {
                    DM.Inst.UserInfoData.CheckQuestEndCondition(GLEnum.QuestEndType.CrackCount, GLEnum.QuestEndType.BigCrackCount, GLEnum.QuestEndType.ExplorationCount);
                }

                // When an enemy action of type 0 against the shrine that is the current territory
                // finishes, the current territory is set back to the primary territory.
                if ((int)m_ActionType == 0 &&
                    m_IsEnemyData && m_TargetLandData.IsShrine && m_TargetLandData.IsCurrentTerritory)
                {
                    GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
                }
            }
            else if (cbData.ResCode == 99)
            {
                // 서버 오류인 경우 실패로 설정하지 않는다.
            }
            else
            {
                m_KingdomActionData.IsActionCheckFailed = true;
            }

            // 액션 체킹 비활성화 설정
            m_KingdomActionData.IsActionChecking = false;
        }


        /// <summary>
        /// 별도의 작업이 필요하지 않은 콜백 함수 (서버에서 강제로 업데이트 보냄)
        /// </summary>
        /// <param name="cbData"></param>
        private void NothingTodoCallBack(CommonCBData cbData)
        {

        }

        #region IEqualityComparer<KingdomActionData.ActionData> 멤버

        public int GetHashCode(KingdomActionData.ActionData co)
        {
            if (co == null) return 0;

            // The hash uses only ActionID, which is consistent with Equals because Equals also
            // requires equal IDs.
            return co.ActionID.GetHashCode();
        }

        public bool Equals(KingdomActionData.ActionData x1, KingdomActionData.ActionData x2)
        {
            // 둘은 레퍼런스가 같은가?
            if (object.ReferenceEquals(x1, x2))
            {
                return true;
            }

            // 하나가 null인가? (둘이 다 null이면 레퍼런스가 같으니 맨 위의 if문에 걸림)
            // 레퍼런스가 같으면 == 연산이 true 이기 때문에 object 로캐스팅해서 반드시
            // ReferenceEquals를 써줘야 한다. - 아니면 무한루프
            if (object.ReferenceEquals(x1, null) || object.ReferenceEquals(x2, null))
            {
                return false;
            }

            // 멤버 비교
            return x1.ActionID == x2.ActionID
                && x1.ActionType == x2.ActionType
                && x1.ActionFlag == x2.ActionFlag
                && x1.InactiveFlag == x2.InactiveFlag
                && x1.SubActionID == x2.SubActionID
                && x1.StartTime == x2.StartTime
                && x1.ReqTime == x2.ReqTime
                && x1.RemainingSeconds == x2.RemainingSeconds;
        }

        #endregion
        public int CompareTo(ActionData other)
        {
            // This orders actions by ActionID. A null other throws.
            return m_ActionID.CompareTo(other.m_ActionID);
        }

    }

}
