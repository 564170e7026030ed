using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a replayable battle record from one dictionary of parsed values. The data constructor
/// reads both sides' identity fields and turns the hero and corps entries into left (attacking) and
/// right (defending) unit lists. It then replays every log entry onto cloned board snapshots keyed
/// by turn, collects the round entries, and decides which side's master hero ran out of hit points.
/// The raw hero and corps entries are kept, so ResetBattleData can rebuild the unit lists and arm
/// totals later without parsing again.
/// </summary>
public class BattleLogInfoData
{
    /// <summary>
    /// Per-section troop totals for the attacking side, filled from corps entries whose AttackFlag
    /// is not 0. Only the data constructor creates this object.
    /// </summary>
    private BattleArmInfoData m_LeftArmInfoData;

    /// <summary>
    /// Attacking master hero unit plus every attacking corps unit, sorted once built. It stays null
    /// when the parameterless constructor is used.
    /// </summary>
    private List<BattleUnitData> m_LeftUnitDataList;

    /// <summary>
    /// Per-section troop totals for the defending side, filled from corps entries whose AttackFlag
    /// is 0.
    /// </summary>
    private BattleArmInfoData m_RightArmInfoData;

    /// <summary>
    /// Holds a wall building unit when the wall hit points are positive, plus the defending master
    /// hero unit and the defending corps units, sorted once built.
    /// </summary>
    private List<BattleUnitData> m_RightUnitDataList;

    private long m_LogID;

    private long m_AttackUserID;

    private string m_AttackNickNameValue;

    /// <summary>
    /// A value of -1 means no master hero. The constructor and ResetBattleData then build no hero
    /// unit for this side, and this side's hero entries are attached to nothing.
    /// </summary>
    private int m_AttackMasterHeroID;

    private GLEnum.KingdomLandType m_AttackKingdomLandType;

    private GLEnum.HeroFormation m_AttackFormationID;

    private int m_AttackMarkID;

    private int m_AttackMarkColorID;

    private int m_AttackFlagID;

    private int m_AttackFlagColorID;

    /// <summary>
    /// Read with an explicit -1 fallback argument, like its defense counterpart; no other field of
    /// this class is read that way.
    /// </summary>
    private int m_AttackHeroCorpsFlagID;

    private long m_DefenseUserID;

    private string m_DefenseNickNameValue;

    private int m_DefenseMasterHeroID;

    private GLEnum.KingdomLandType m_DefenseKingdomLandType;

    private GLEnum.HeroFormation m_DefenseFormationID;

    private int m_DefenseMarkID;

    private int m_DefenseMarkColorID;

    private int m_DefenseFlagID;

    private int m_DefenseFlagColorID;

    private int m_DefenseHeroCorpsFlagID;

    /// <summary>
    /// Starting wall hit points. A positive value adds a Building unit to the right side, and the
    /// value also seeds WallHitPoint on the opening board.
    /// </summary>
    private int m_DefenseWallHitPoint;

    private GLEnum.BattleTerrainType m_TerrainType;

    private GLEnum.BattleWeatherType m_WeatherType;

    /// <summary>
    /// A value of -1 turns off the round line that SetStrategyUIData puts at the top of every
    /// board's strategy list. Any other value is compared with AttackUserID to pick that line's
    /// side flag.
    /// </summary>
    private long m_BattleRoundCountUserID;

    /// <summary>
    /// Formatted into the round sub text when it is above zero; at zero or below, a fixed message
    /// is used instead.
    /// </summary>
    private int m_BattleRoundCountPlus;

    /// <summary>
    /// Raw hero entries in input order, kept for ResetBattleData.
    /// </summary>
    private List<BattleLogHeroData> m_BattleLogHeroList;

    /// <summary>
    /// Raw corps entries in input order, kept for ResetBattleData.
    /// </summary>
    private List<BattleLogCorpsData> m_BattleLogCorpsList;

    /// <summary>
    /// One parsed entry per log item, in input order; IsTurnDataExist inspects only the first.
    /// </summary>
    private List<BattleLogData> m_BattleLogList;

    private List<BattleLogPositionData> m_BattleLogPositionList;

    /// <summary>
    /// Round entries keyed by their TurnIndex; when two entries share an index, the first one read
    /// is kept.
    /// </summary>
    private Dictionary<int, BattleRoundData> m_BattleRoundDict;

    /// <summary>
    /// Board snapshots. Key 0 holds the opening counts, and each log entry adds key TurnIndex + 1
    /// holding the counts after that entry.
    /// </summary>
    private Dictionary<int, BattleBoardData> m_BattleBoardDataDict;

    /// <summary>
    /// Profile atlases keyed by atlas name. Each atlas is stored once, however many heroes use it.
    /// </summary>
    private Dictionary<string, UIAtlas> m_BattleHeroProfileAtlasDict;

    private GLEnum.BattleResultType m_BattleResult;

    /// <summary>
    /// Never assigned inside this class; it holds the enum's default value until a caller sets it.
    /// </summary>
    private GLEnum.SceneType m_NextSceneType;

    /// <summary>
    /// The data constructor sets this at the end; the parameterless constructor leaves it at the
    /// enum's default value.
    /// </summary>
    private GLEnum.BattleEliminateSide m_EliminateSide;

    /// <summary>
    /// Read by CheckResetBattleData and cleared again as the last step of ResetBattleData.
    /// </summary>
    private bool m_IsReqReset;

    /// <summary>
    /// Creates only the collections. Both arm info objects and both unit lists stay null, so the
    /// side properties return null, and ResetBattleData throws NullReferenceException on an
    /// instance built this way.
    /// </summary>
    public BattleLogInfoData()
    {
        m_BattleLogHeroList = new List<BattleLogHeroData>();

        m_BattleLogCorpsList = new List<BattleLogCorpsData>();

        m_BattleLogList = new List<BattleLogData>();

        m_BattleBoardDataDict = new Dictionary<int, BattleBoardData>();

        m_BattleHeroProfileAtlasDict = new Dictionary<string, UIAtlas>();

        m_BattleLogPositionList = new List<BattleLogPositionData>();

        m_BattleRoundDict = new Dictionary<int, BattleRoundData>();

        m_IsReqReset = false;
    }

    /// <summary>
    /// Order matters here. Master hero units must exist before hero entries are attached to them,
    /// and hero HP is read only after those entries are attached. The opening board must be stored
    /// under key 0 before log entries clone it. The eliminated side is decided only after every log
    /// entry has lowered the HP counters.
    /// </summary>
    public BattleLogInfoData(long logID, GLEnum.BattleResultType result, Dictionary<string, object> dataDict)
    {
        m_BattleResult = result;

        m_LeftArmInfoData = new BattleArmInfoData();
        m_LeftUnitDataList = new List<BattleUnitData>();
        m_RightArmInfoData = new BattleArmInfoData();
        m_RightUnitDataList = new List<BattleUnitData>();

        m_LogID = logID;

        m_BattleLogHeroList = new List<BattleLogHeroData>();
        m_BattleLogCorpsList = new List<BattleLogCorpsData>();
        m_BattleLogList = new List<BattleLogData>();
        m_BattleBoardDataDict = new Dictionary<int, BattleBoardData>();
        m_BattleHeroProfileAtlasDict = new Dictionary<string, UIAtlas>();
        m_BattleLogPositionList = new List<BattleLogPositionData>();
        m_BattleRoundDict = new Dictionary<int, BattleRoundData>();

        m_IsReqReset = false;

        // Each field is read by key; how a missing or mistyped key is handled is left to JsonUtil.
        m_AttackUserID = JsonUtil.GetLongValue(dataDict, "AttackUserID");
        m_AttackNickNameValue = JsonUtil.GetStringValue(dataDict, "AttackNickNameValue");
        m_AttackMasterHeroID = JsonUtil.GetIntValue(dataDict, "AttackMasterHeroID");
        // The enum casts accept any int, including one with no named member.
        m_AttackKingdomLandType = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, "AttackKingdomLandType");
        m_AttackFormationID = (GLEnum.HeroFormation)JsonUtil.GetIntValue(dataDict, "AttackFormationID");
        m_AttackMarkID = JsonUtil.GetIntValue(dataDict, "AttackMarkID");
        m_AttackMarkColorID = JsonUtil.GetIntValue(dataDict, "AttackMarkColorID");
        m_AttackFlagID = JsonUtil.GetIntValue(dataDict, "AttackFlagID");
        m_AttackFlagColorID = JsonUtil.GetIntValue(dataDict, "AttackFlagColorID");
        m_AttackHeroCorpsFlagID = JsonUtil.GetIntValue(dataDict, "AttackHeroCorpsFlagID", -1);

        m_DefenseUserID = JsonUtil.GetLongValue(dataDict, "DefenseUserID");
        m_DefenseNickNameValue = JsonUtil.GetStringValue(dataDict, "DefenseNickNameValue");
        m_DefenseMasterHeroID = JsonUtil.GetIntValue(dataDict, "DefenseMasterHeroID");
        m_DefenseKingdomLandType = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, "DefenseKingdomLandType");
        m_DefenseFormationID = (GLEnum.HeroFormation)JsonUtil.GetIntValue(dataDict, "DefenseFormationID");
        m_DefenseMarkID = JsonUtil.GetIntValue(dataDict, "DefenseMarkID");
        m_DefenseMarkColorID = JsonUtil.GetIntValue(dataDict, "DefenseMarkColorID");
        m_DefenseFlagID = JsonUtil.GetIntValue(dataDict, "DefenseFlagID");
        m_DefenseFlagColorID = JsonUtil.GetIntValue(dataDict, "DefenseFlagColorID");
        m_DefenseHeroCorpsFlagID = JsonUtil.GetIntValue(dataDict, "DefenseHeroCorpsFlagID", -1);
        m_DefenseWallHitPoint = JsonUtil.GetIntValue(dataDict, "DefenseWallHitPoint");

        m_TerrainType = (GLEnum.BattleTerrainType)JsonUtil.GetIntValue(dataDict, "TerrainType");
        m_WeatherType = (GLEnum.BattleWeatherType)JsonUtil.GetIntValue(dataDict, "WeatherType");

        m_BattleRoundCountUserID = JsonUtil.GetLongValue(dataDict, "BattleRoundCountUserID");
        m_BattleRoundCountPlus = JsonUtil.GetIntValue(dataDict, "BattleRoundCountPlus");

        // This value is overwritten at the end of the constructor on every path; it is set here so
        // the field is never read before assignment.
        m_EliminateSide = GLEnum.BattleEliminateSide.None;

        // The wall unit is added first, and the later Sort decides its final place. Zero or
        // negative wall hit points add no building at all.
        if (m_DefenseWallHitPoint > 0)
        {
            BattleUnitData wallUnitData = new BattleUnitData(GLEnum.BattleUnitType.Building, (long)m_DefenseWallHitPoint);
            m_RightUnitDataList.Add(wallUnitData);
        }

        // These counters start at 0 and only take a hero's HP when that side has a master hero.
        // Damage is subtracted later even when no hero exists. For example, with no attacking hero
        // and 120 damage dealt to attack-side heroes, attackHeroHP ends at -120.
        long attackHeroHP = 0;
        long defenseHeroHP = 0;

        BattleUnitData attackHeroUnitData = null;
        if (m_AttackMasterHeroID != -1)
        {
            HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(m_AttackMasterHeroID);
            attackHeroUnitData = new BattleUnitData(GLEnum.BattleUnitType.Hero, heroUnitData.ID);
            attackHeroUnitData.Name = heroUnitData.Name;
            attackHeroUnitData.ArmSectionType = heroUnitData.SectionType;
        }

        BattleUnitData defenseHeroUnitData = null;
        if (m_DefenseMasterHeroID != -1)
        {
            HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(m_DefenseMasterHeroID);
            defenseHeroUnitData = new BattleUnitData(GLEnum.BattleUnitType.Hero, heroUnitData.ID);
            defenseHeroUnitData.Name = heroUnitData.Name;
            defenseHeroUnitData.ArmSectionType = heroUnitData.SectionType;
        }

        // Each hero entry is stored, its profile atlas is loaded, and it is attached to its side's
        // master hero unit. AttackFlag 0 means the defending side; any other value counts as
        // attacking. Entries whose side has no master hero are still kept in m_BattleLogHeroList
        // and still load their atlas.
        List<object> heroList = JsonUtil.GetListValue(dataDict, "BattleLogHeroList");
        // The typed foreach casts each element; an element that is not a Dictionary<string,
        // object> throws InvalidCastException.
        foreach (Dictionary<string, object> data in heroList)
        {
            BattleLogHeroData heroData = new BattleLogHeroData(data);
            m_BattleLogHeroList.Add(heroData);

            HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(heroData.HeroID);
            string spriteName = heroUnitData.ProfileSpriteName;
            UIAtlas atlas = GL.Inst.LoadResMgrHeroProfileAtlas(spriteName);
            // This stays empty unless this hero's atlas is newly added. Only the first hero using
            // an atlas passes its name; later heroes sharing that atlas, and heroes with no atlas,
            // pass an empty string.
            string atlasName = string.Empty;

            // The ContainsKey test is needed because Dictionary.Add throws ArgumentException on a
            // repeated key.
            if (atlas != null && m_BattleHeroProfileAtlasDict.ContainsKey(atlas.name) == false)
            {
                m_BattleHeroProfileAtlasDict.Add(atlas.name, atlas);
                atlasName = atlas.name;
            }

            if (heroData.AttackFlag == 0)
            {
                if (defenseHeroUnitData != null)
                {
                    defenseHeroUnitData.AddBattleHeroData(heroData);
                    defenseHeroUnitData.AddHeroProfileInfo(heroData.HeroID, atlasName, spriteName);
                }
            }
            else if (attackHeroUnitData != null)
            {
                attackHeroUnitData.AddBattleHeroData(heroData);
                attackHeroUnitData.AddHeroProfileInfo(heroData.HeroID, atlasName, spriteName);
            }
        }

        // Position entries are only stored here; GetPositionHeroData searches them later.
        List<object> positionList = JsonUtil.GetListValue(dataDict, "BattleLogPositionList");
        foreach (Dictionary<string, object> data in positionList)
        {
            BattleLogPositionData positionData = new BattleLogPositionData(data);
            m_BattleLogPositionList.Add(positionData);
        }

        // The hero unit is added after all hero entries are attached, so the HP read here reflects
        // the unit after those additions.
        if (attackHeroUnitData != null)
        {
            m_LeftUnitDataList.Add(attackHeroUnitData);
            attackHeroHP = attackHeroUnitData.HP;
        }

        if (defenseHeroUnitData != null)
        {
            m_RightUnitDataList.Add(defenseHeroUnitData);
            defenseHeroHP = defenseHeroUnitData.HP;
        }

        // This single board holds the opening counts, and each corps entry adds its count to its
        // side's section. turnIndex 0 becomes its key.
        BattleBoardData boardData = new BattleBoardData();
        int turnIndex = 0;

        List<object> corpsList = JsonUtil.GetListValue(dataDict, "BattleLogCorpsList");
        foreach (Dictionary<string, object> data in corpsList)
        {
            BattleLogCorpsData corpsData = new BattleLogCorpsData(data);
            m_BattleLogCorpsList.Add(corpsData);

            ArmUnitData armUnitData = DM.Inst.GetArmUnitData(corpsData.ArmUnitType);
            // The unit type comes from the arm data, and the count and priority come from the
            // corps entry.
            BattleUnitData unitData = new BattleUnitData(GLEnum.BattleUnitType.Unit, armUnitData.UnitType, corpsData.ArmUnitCount, corpsData.Priority);
            unitData.Name = armUnitData.Name;
            unitData.ArmSectionType = armUnitData.SectionType;
            unitData.ArmAttackType = armUnitData.AttackType;
            // MaxHP comes from AttackGroupUnitCount, not from ArmUnitCount.
            unitData.MaxHP = corpsData.AttackGroupUnitCount;

            // AddArmData sends flag 1 to the attack table and any other flag to the defence table.
            // A section outside the board's seven preset keys only logs a warning.
            boardData.AddArmData(corpsData.AttackFlag, armUnitData.SectionType, corpsData.ArmUnitCount);
            // This is assigned inside the loop, so the opening board carries the wall value only
            // when the corps list has at least one entry; otherwise it keeps 0.
            boardData.WallHitPoint = m_DefenseWallHitPoint;

            if (corpsData.AttackFlag == 0)
            {
                m_RightUnitDataList.Add(unitData);
                m_RightArmInfoData.InitAddArmUnit(armUnitData.SectionType, corpsData.ArmUnitCount);
            }
            else
            {
                m_LeftUnitDataList.Add(unitData);
                m_LeftArmInfoData.InitAddArmUnit(armUnitData.SectionType, corpsData.ArmUnitCount);
            }
        }

        // Key 0 is the opening board. Dictionary.Add throws ArgumentException if a later log entry
        // produces the same key, which a TurnIndex of -1 would do.
        m_BattleBoardDataDict.Add(turnIndex, boardData);

        // Uses BattleUnitData's default comparer; List.Sort throws InvalidOperationException if
        // that type supplies no comparison. The sort is not stable, so equal units may change
        // order.
        m_LeftUnitDataList.Sort();
        m_RightUnitDataList.Sort();

        // Each log entry is replayed onto a copy of the previous board, so stored snapshots stay
        // independent and losses accumulate. For example, opening defence infantry is 500. An
        // entry with TurnIndex 0 that kills 40 stores 460 at key 1, and a next entry with
        // TurnIndex 1 that kills 60 stores 400 at key 2.
        List<object> logList = JsonUtil.GetListValue(dataDict, "BattleLogList");
        foreach (Dictionary<string, object> data in logList)
        {
            BattleLogData logData = new BattleLogData(data);

            // Clone copies the arm counts and wall hit points only. The strategy list and section
            // flags start fresh and are filled by SetStrategyUIData below.
            boardData = (BattleBoardData)boardData.Clone();
            // The key is offset by one because 0 already holds the opening board. Log entries need
            // distinct TurnIndex values, or the Add below throws.
            turnIndex = logData.TurnIndex + 1;

            foreach (TurnData turnData in logData.TurnDataList)
            {
                // This throws NullReferenceException for a turn that had no attack entries,
                // because TurnData leaves TurnAttackData null in that case.
                int attackFlag = turnData.TurnAttackData.AttackFlag;

                foreach (TurnAttackTargetData targetData in turnData.TurnAttackTargetList)
                {
                    // An ATKTGHeroID of -1 marks a troop or building target. Any other value is a
                    // hero target, whose damage goes to the HP counters instead of the board.
                    if (targetData.ATKTGHeroID == -1)
                    {
                        // The target is on the opposite side. An attacker with flag 1 hits the
                        // defence table (0), and any other attacker hits the attack table (1). For
                        // example, flag 1 killing 30 infantry calls AddArmData(0, Infantry, -30).
                        int targetFlag = (attackFlag == 1) ? 0 : 1;
                        boardData.AddArmData(targetFlag, targetData.ATKTGSectionType, -targetData.ATKTGKilledCount);

                        // A target unit type of 99 also lowers the board's wall hit points by the
                        // reduced amount. TurnAttackTargetData leaves such a target's section at
                        // None, which is not one of the board's preset keys, so the arm update
                        // just above only logs a warning.
                        if (targetData.ATKTGUnitType == 99)
                            boardData.WallHitPoint = boardData.WallHitPoint - targetData.ATKTGReducedHitPoint;
                    }
                    else if (attackFlag == 1)
                    {
                        // An attacker with flag 1 damages the defending hero counter; any other
                        // attacker damages the attacking hero counter.
                        defenseHeroHP -= targetData.ATKTGReducedHitPoint;
                    }
                    else
                    {
                        attackHeroHP -= targetData.ATKTGReducedHitPoint;
                    }
                }
            }

            // Strategies and flags must be set before the board is stored, because each board is a
            // separate object.
            SetStrategyUIData(logData, boardData);

            m_BattleBoardDataDict.Add(turnIndex, boardData);
            m_BattleLogList.Add(logData);
        }

        // Round entries are kept apart from the board snapshots and keyed only by their own
        // TurnIndex.
        List<object> roundList = JsonUtil.GetListValue(dataDict, "BattleRoundList");
        foreach (Dictionary<string, object> data in roundList)
        {
            BattleRoundData roundData = new BattleRoundData(data);
            if (m_BattleRoundDict.ContainsKey(roundData.TurnIndex) == false)
                m_BattleRoundDict.Add(roundData.TurnIndex, roundData);
        }

        // Only an exact zero counts. For example, an attacking hero with 800 HP takes 500 and then
        // 300 and ends at 0, while the defender, at 1000 - 200 = 800, is nonzero, so the result is
        // Attack. Whenever the attack counter is nonzero, the result is Defense, even if neither
        // counter reached zero or a counter went negative.
        if (attackHeroHP == 0 && defenseHeroHP == 0)
            m_EliminateSide = GLEnum.BattleEliminateSide.Both;
        else if (attackHeroHP == 0)
            m_EliminateSide = GLEnum.BattleEliminateSide.Attack;
        else
            m_EliminateSide = GLEnum.BattleEliminateSide.Defense;
    }

    public BattleArmInfoData LeftArmInfoData
    {
        get { return m_LeftArmInfoData; }
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller's changes affect this instance and are undone
    /// only by ResetBattleData.
    /// </summary>
    public List<BattleUnitData> LeftUnitDataList
    {
        get { return m_LeftUnitDataList; }
    }

    public BattleArmInfoData RightArmInfoData
    {
        get { return m_RightArmInfoData; }
    }

    public List<BattleUnitData> RightUnitDataList
    {
        get { return m_RightUnitDataList; }
    }

    public long LogID
    {
        get { return m_LogID; }
    }

    public long AttackUserID
    {
        get { return m_AttackUserID; }
    }

    /// <summary>
    /// Formatted through the local string manager on every read; the raw stored value is never
    /// returned directly.
    /// </summary>
    public string AttackNickName
    {
        get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_AttackNickNameValue); }
    }

    public int AttackMasterHeroID
    {
        get { return m_AttackMasterHeroID; }
    }

    public GLEnum.KingdomLandType AttackKingdomLandType
    {
        get { return m_AttackKingdomLandType; }
    }

    public GLEnum.HeroFormation AttackFormationID
    {
        get { return m_AttackFormationID; }
    }

    public int AttackMarkID
    {
        get { return m_AttackMarkID; }
    }

    public int AttackMarkColorID
    {
        get { return m_AttackMarkColorID; }
    }

    public int AttackFlagID
    {
        get { return m_AttackFlagID; }
    }

    public int AttackFlagColorID
    {
        get { return m_AttackFlagColorID; }
    }

    public int AttackHeroCorpsFlagID
    {
        get { return m_AttackHeroCorpsFlagID; }
    }

    public long DefenseUserID
    {
        get { return m_DefenseUserID; }
    }

    public string DefenseNickName
    {
        get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DefenseNickNameValue); }
    }

    public int DefenseMasterHeroID
    {
        get { return m_DefenseMasterHeroID; }
    }

    public GLEnum.KingdomLandType DefenseKingdomLandType
    {
        get { return m_DefenseKingdomLandType; }
    }

    public GLEnum.HeroFormation DefenseFormationID
    {
        get { return m_DefenseFormationID; }
    }

    public int DefenseMarkID
    {
        get { return m_DefenseMarkID; }
    }

    public int DefenseMarkColorID
    {
        get { return m_DefenseMarkColorID; }
    }

    public int DefenseFlagID
    {
        get { return m_DefenseFlagID; }
    }

    public int DefenseFlagColorID
    {
        get { return m_DefenseFlagColorID; }
    }

    public int DefenseHeroCorpsFlagID
    {
        get { return m_DefenseHeroCorpsFlagID; }
    }

    /// <summary>
    /// The starting wall value only; per-turn wall values live on the board snapshots in
    /// BattleBoardDataDict.
    /// </summary>
    public int DefenseWallHitPoint
    {
        get { return m_DefenseWallHitPoint; }
    }

    public GLEnum.BattleTerrainType TerrainType
    {
        get { return m_TerrainType; }
    }

    public GLEnum.BattleWeatherType WeatherType
    {
        get { return m_WeatherType; }
    }

    public long BattleRoundCountUserID
    {
        get { return m_BattleRoundCountUserID; }
    }

    public int BattleRoundCountPlus
    {
        get { return m_BattleRoundCountPlus; }
    }

    public List<BattleLogHeroData> BattleLogHeroList
    {
        get { return m_BattleLogHeroList; }
    }

    public List<BattleLogPositionData> BattleLogPositionList
    {
        get { return m_BattleLogPositionList; }
    }

    public List<BattleLogCorpsData> BattleLogCorpsList
    {
        get { return m_BattleLogCorpsList; }
    }

    public List<BattleLogData> BattleLogList
    {
        get { return m_BattleLogList; }
    }

    /// <summary>
    /// Owned by this instance and filled only by the data constructor; ResetBattleData reloads
    /// atlases but does not add to it.
    /// </summary>
    public Dictionary<string, UIAtlas> BattleHeroProfileAtlasDict
    {
        get { return m_BattleHeroProfileAtlasDict; }
    }

    public GLEnum.BattleResultType BattleResult
    {
        get { return m_BattleResult; }
    }

    /// <summary>
    /// Keyed as described for m_BattleBoardDataDict: 0 for the opening board, then TurnIndex + 1
    /// for each log entry.
    /// </summary>
    public Dictionary<int, BattleBoardData> BattleBoardDataDict
    {
        get { return m_BattleBoardDataDict; }
    }

    public GLEnum.SceneType NextSceneType
    {
        get { return m_NextSceneType; }
        set { m_NextSceneType = value; }
    }

    public GLEnum.BattleEliminateSide EliminateSide
    {
        get { return m_EliminateSide; }
    }

    public Dictionary<int, BattleRoundData> BattleRoundDict
    {
        get { return m_BattleRoundDict; }
    }

    /// <summary>
    /// Setting this to true only marks the request; CheckResetBattleData performs the rebuild and
    /// clears it.
    /// </summary>
    public bool IsReqReset
    {
        get { return m_IsReqReset; }
        set { m_IsReqReset = value; }
    }

    /// <summary>
    /// Looks only at the first log entry, so turn lists in later entries do not count. An empty log
    /// list returns false.
    /// </summary>
    public bool IsTurnDataExist()
    {
        if (m_BattleLogList.Count > 0)
        {
            BattleLogData logData = m_BattleLogList[0];
            if (logData.TurnDataList != null && logData.TurnDataList.Count > 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// The seven listed land types always give BattleScene, whatever the rounds. Otherwise
    /// BattleFieldScene is chosen only with more than one round entry. For example, three rounds
    /// against MilitaryGarrison give BattleFieldScene, because that type is absent here even though
    /// IsExceptionFormation includes it.
    /// </summary>
    public GLEnum.SceneType GetLaunchSceneType()
    {
        if (m_DefenseKingdomLandType == GLEnum.KingdomLandType.Crack ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.MarketVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.MineVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.LoggingVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.TradingVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.FarmVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.BigCrack)
        {
            return GLEnum.SceneType.BattleScene;
        }

        if (m_BattleRoundDict.Count > 1)
            return GLEnum.SceneType.BattleFieldScene;

        return GLEnum.SceneType.BattleScene;
    }

    /// <summary>
    /// Uses the same seven land types as GetLaunchSceneType plus MilitaryGarrison.
    /// </summary>
    public bool IsExceptionFormation()
    {
        if (m_DefenseKingdomLandType == GLEnum.KingdomLandType.Crack ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.MarketVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.MineVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.LoggingVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.TradingVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.FarmVil ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.BigCrack ||
            m_DefenseKingdomLandType == GLEnum.KingdomLandType.MilitaryGarrison)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A linear search in which the first entry matching both side flag and position wins. It
    /// returns null when no entry matches, and also when the matched hero has no data, in which
    /// case it logs a warning first.
    /// </summary>
    public HeroUnitData GetPositionHeroData(int attackFlag, int positionID)
    {
        foreach (BattleLogPositionData positionData in m_BattleLogPositionList)
        {
            if (positionData.AttackFlag == attackFlag && positionData.PositionID == positionID)
            {
                HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(positionData.HeroID);
                if (heroUnitData == null)
                {
                    GL.Inst.DebugLogWarning("BattleLogInfoData::GetPositionHeroData is null");
                    return null;
                }

                return heroUnitData;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds one board's strategy list in a fixed order: the round line, then attack strategy
    /// lines in log order, then commander skill lines. It also computes ten section flags.
    /// Everything is written onto boardData, replacing the empty list Clone created.
    /// </summary>
    private void SetStrategyUIData(BattleLogData logData, BattleBoardData boardData)
    {
        List<BattleStrategy> strategyList = new List<BattleStrategy>();
        BattleStrategy strategy;

        // The round line depends only on instance fields, not on the log entry, so every board
        // gets the same line.
        if (BattleRoundCountUserID != -1)
        {
            string roundSubString;
            // For example, a BattleRoundCountPlus of 2 is formatted into the placeholder of the
            // append-round message.
            if (BattleRoundCountPlus > 0)
                roundSubString = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyAppendRound), BattleRoundCountPlus);
            else
                roundSubString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyNoAppendRound);

            // The side flag is 1 when the attacker owns the round count and 0 otherwise, so a user
            // ID matching neither side also lands on 0.
            if (AttackUserID == BattleRoundCountUserID)
            {
                strategy = new BattleStrategy(1, GLEnum.BattleStrategyType.DominationRound, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyRound), roundSubString);
                strategyList.Add(strategy);
            }
            else
            {
                strategy = new BattleStrategy(0, GLEnum.BattleStrategyType.DominationRound, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyRound), roundSubString);
                strategyList.Add(strategy);
            }
        }

        bool isAtkInfantry = false;
        bool isAtkArchery = false;
        bool isAtkArchery2 = false;
        bool isAtkCavalry = false;
        bool isAtkSiege = false;
        bool isDefInfantry = false;
        bool isDefArchery = false;
        bool isDefArchery2 = false;
        bool isDefCavalry = false;
        bool isDefSiege = false;

        // Only entries with an ATKCondition of 1 produce a line or a flag; the others are looked
        // up and then ignored.
        foreach (TurnATKStrategyData atkStrategyData in logData.TurnATKStrategyDataList)
        {
            ArmSectionData armSectionData = DM.Inst.GetArmSectionData(atkStrategyData.ATKArmSection);

            if (atkStrategyData.ATKCondition == 1)
            {
                GLEnum.MessageStringType messageType = GLEnum.MessageStringType.None;
                bool isShow = true;

                // The message is chosen by the arm section's ATKCondASectionType1, not by the
                // entry's own ATKArmSection.
                switch (armSectionData.ATKCondASectionType1)
                {
                    case GLEnum.ArmSectionType.Infantry:
                        messageType = GLEnum.MessageStringType.BattleStrategyInfantry;
                        break;
                    case GLEnum.ArmSectionType.Cavalry:
                        messageType = GLEnum.MessageStringType.BattleStrategyCavalry;
                        break;
                    case GLEnum.ArmSectionType.Archery:
                        messageType = GLEnum.MessageStringType.BattleStrategyArchery;
                        break;
                    case GLEnum.ArmSectionType.SiegeUnit:
                        messageType = GLEnum.MessageStringType.BattleStrategySiegeUnit;
                        break;
                    case GLEnum.ArmSectionType.Wizardry:
                        messageType = GLEnum.MessageStringType.BattleStrategyWizard;
                        break;
                    // Any other section shows no line but still reaches the flag switch below,
                    // which ignores it too.
                    default:
                        isShow = false;
                        break;
                }

                if (isShow == true)
                {
                    // The strategy type is the section value cast numerically to
                    // BattleStrategyType, so the shown sections need matching values in both
                    // enums.
                    strategy = new BattleStrategy(atkStrategyData.AttackFlag, (GLEnum.BattleStrategyType)armSectionData.ATKCondASectionType1, GL.Inst.LocalStringMgr.GetMessageString(messageType), armSectionData.GetATKStrategyEffectName());
                    strategyList.Add(strategy);
                }

                // Only four sections set flags. Wizardry shows a line above but sets no flag here.
                switch (armSectionData.ATKCondASectionType1)
                {
                    case GLEnum.ArmSectionType.Infantry:
                        // AttackFlag 1 sets the attacker flag; any other value sets the defender
                        // flag. The same rule applies in every case below.
                        if (atkStrategyData.AttackFlag == 1)
                            isAtkInfantry = true;
                        else
                            isDefInfantry = true;
                        break;
                    case GLEnum.ArmSectionType.Archery:
                        // Archery is split by which section acts. A SiegeUnit entry sets
                        // IsAtkArchery or IsDefArchery, and any other acting section sets the
                        // Archery2 flags.
                        if (atkStrategyData.ATKArmSection == GLEnum.ArmSectionType.SiegeUnit)
                        {
                            if (atkStrategyData.AttackFlag == 1)
                                isAtkArchery = true;
                            else
                                isDefArchery = true;
                        }
                        else if (atkStrategyData.AttackFlag == 1)
                        {
                            isAtkArchery2 = true;
                        }
                        else
                        {
                            isDefArchery2 = true;
                        }
                        break;
                    case GLEnum.ArmSectionType.Cavalry:
                        if (atkStrategyData.AttackFlag == 1)
                            isAtkCavalry = true;
                        else
                            isDefCavalry = true;
                        break;
                    case GLEnum.ArmSectionType.SiegeUnit:
                        if (atkStrategyData.AttackFlag == 1)
                            isAtkSiege = true;
                        else
                            isDefSiege = true;
                        break;
                }
            }
        }

        // A commander skill line is added only for skills whose Probability is 1.0 or more; the
        // line shows the skill data's name.
        foreach (TurnCommanderSkillData skillData in logData.TurnCommanderSkillDataList)
        {
            HeroSkillData heroSkillData = DM.Inst.GetHeroSkillData(skillData.SkillID);
            if (heroSkillData.Probability >= 1.0)
            {
                strategy = new BattleStrategy(skillData.AttackFlag, GLEnum.BattleStrategyType.Commander, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyCommander), heroSkillData.Name);
                strategyList.Add(strategy);
            }
        }

        // Assigned last, so the flags describe this log entry only. They are not carried between
        // boards, because Clone leaves them false.
        boardData.BattleStrategyList = strategyList;
        boardData.IsAtkInfantry = isAtkInfantry;
        boardData.IsAtkArchery = isAtkArchery;
        boardData.IsAtkArchery2 = isAtkArchery2;
        boardData.IsAtkCavalry = isAtkCavalry;
        boardData.IsAtkSiege = isAtkSiege;
        boardData.IsDefInfantry = isDefInfantry;
        boardData.IsDefArchery = isDefArchery;
        boardData.IsDefArchery2 = isDefArchery2;
        boardData.IsDefCavalry = isDefCavalry;
        boardData.IsDefSiege = isDefSiege;
    }

    /// <summary>
    /// Runs the rebuild only when IsReqReset is true; otherwise it does nothing.
    /// </summary>
    public void CheckResetBattleData()
    {
        if (m_IsReqReset == true)
            ResetBattleData();
    }

    /// <summary>
    /// Rebuilds the side unit lists and arm totals from the stored hero and corps entries,
    /// repeating the constructor's unit building without replaying the log. Board snapshots,
    /// rounds, EliminateSide and the atlas dictionary are left unchanged. It needs an instance from
    /// the data constructor, since the parameterless one leaves these fields null.
    /// </summary>
    public void ResetBattleData()
    {
        m_LeftUnitDataList.Clear();
        m_RightUnitDataList.Clear();

        // Both totals and maxima must be cleared first. Otherwise InitAddArmUnit would add the
        // counts onto the old ones, so each reset would double every section.
        m_LeftArmInfoData.ClearArmUnitData();
        m_RightArmInfoData.ClearArmUnitData();

        if (m_DefenseWallHitPoint > 0)
        {
            BattleUnitData wallUnitData = new BattleUnitData(GLEnum.BattleUnitType.Building, (long)m_DefenseWallHitPoint);
            m_RightUnitDataList.Add(wallUnitData);
        }

        // Fresh hero units are needed because the old ones were removed from the lists above and
        // already hold their earlier hero entries.
        BattleUnitData attackHeroUnitData = null;
        if (m_AttackMasterHeroID != -1)
        {
            HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(m_AttackMasterHeroID);
            attackHeroUnitData = new BattleUnitData(GLEnum.BattleUnitType.Hero, heroUnitData.ID);
            attackHeroUnitData.Name = heroUnitData.Name;
            attackHeroUnitData.ArmSectionType = heroUnitData.SectionType;
        }

        BattleUnitData defenseHeroUnitData = null;
        if (m_DefenseMasterHeroID != -1)
        {
            HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(m_DefenseMasterHeroID);
            defenseHeroUnitData = new BattleUnitData(GLEnum.BattleUnitType.Hero, heroUnitData.ID);
            defenseHeroUnitData.Name = heroUnitData.Name;
            defenseHeroUnitData.ArmSectionType = heroUnitData.SectionType;
        }

        // The same side routing as the constructor: flag 0 goes to the defending hero, and any
        // other flag goes to the attacking one if it exists.
        foreach (BattleLogHeroData heroData in m_BattleLogHeroList)
        {
            HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(heroData.HeroID);
            string spriteName = heroUnitData.ProfileSpriteName;
            UIAtlas atlas = GL.Inst.LoadResMgrHeroProfileAtlas(spriteName);
            // Unlike the constructor, this passes the atlas name for every hero, even when the
            // name is repeated; a hero without an atlas gets an empty name, as there.
            string atlasName = (atlas != null) ? atlas.name : string.Empty;

            if (heroData.AttackFlag == 0)
            {
                if (defenseHeroUnitData != null)
                {
                    defenseHeroUnitData.AddBattleHeroData(heroData);
                    defenseHeroUnitData.AddHeroProfileInfo(heroData.HeroID, atlasName, spriteName);
                }
            }
            else if (attackHeroUnitData != null)
            {
                attackHeroUnitData.AddBattleHeroData(heroData);
                attackHeroUnitData.AddHeroProfileInfo(heroData.HeroID, atlasName, spriteName);
            }
        }

        // Hero units are added after their entries attach, as in the constructor; no HP counters
        // are kept here, because elimination is not recomputed.
        if (attackHeroUnitData != null)
            m_LeftUnitDataList.Add(attackHeroUnitData);

        if (defenseHeroUnitData != null)
            m_RightUnitDataList.Add(defenseHeroUnitData);

        // The same corps-to-unit mapping as the constructor, but no board is touched, so the
        // snapshots keep their replayed counts.
        foreach (BattleLogCorpsData corpsData in m_BattleLogCorpsList)
        {
            ArmUnitData armUnitData = DM.Inst.GetArmUnitData(corpsData.ArmUnitType);
            BattleUnitData unitData = new BattleUnitData(GLEnum.BattleUnitType.Unit, armUnitData.UnitType, corpsData.ArmUnitCount, corpsData.Priority);
            unitData.Name = armUnitData.Name;
            unitData.ArmSectionType = armUnitData.SectionType;
            unitData.ArmAttackType = armUnitData.AttackType;
            unitData.MaxHP = corpsData.AttackGroupUnitCount;

            if (corpsData.AttackFlag == 0)
            {
                m_RightUnitDataList.Add(unitData);
                m_RightArmInfoData.InitAddArmUnit(armUnitData.SectionType, corpsData.ArmUnitCount);
            }
            else
            {
                m_LeftUnitDataList.Add(unitData);
                m_LeftArmInfoData.InitAddArmUnit(armUnitData.SectionType, corpsData.ArmUnitCount);
            }
        }

        // Sorted again because insertion order is again wall, hero, then corps.
        m_LeftUnitDataList.Sort();
        m_RightUnitDataList.Sort();

        // Cleared only after the rebuild finishes; an exception earlier leaves the request set.
        m_IsReqReset = false;
    }

    /// <summary>
    /// Returns null when no round entry has this index, since TryGetValue sets the out value to
    /// default on a miss.
    /// </summary>
    public BattleRoundData GetBattleRoundData(int roundIndex)
    {
        BattleRoundData roundData = null;
        m_BattleRoundDict.TryGetValue(roundIndex, out roundData);
        return roundData;
    }

    /// <summary>
    /// Copies the keys into a new list and sorts it ascending, because Dictionary key order is not
    /// guaranteed.
    /// </summary>
    public List<int> GetBattleRoundIndexList()
    {
        List<int> indexList = new List<int>(m_BattleRoundDict.Keys);
        indexList.Sort();
        return indexList;
    }

    /// <summary>
    /// One hero entry from the log. The constructor treats AttackFlag 0 as the defending side and
    /// any other value as attacking.
    /// </summary>
    public class BattleLogHeroData
    {
        private int m_AttackFlag;

        private int m_HeroID;

        private int m_HitPoint;

        private int m_Priority;

        private int m_AttackPoint;

        public int AttackFlag
        {
            get
            {
                return m_AttackFlag;
            }
            set
            {
                m_AttackFlag = value;
            }
        }

        public int HeroID
        {
            get
            {
                return m_HeroID;
            }
            set
            {
                m_HeroID = value;
            }
        }

        public int HitPoint
        {
            get
            {
                return m_HitPoint;
            }
            set
            {
                m_HitPoint = value;
            }
        }

        public int Priority
        {
            get
            {
                return m_Priority;
            }
            set
            {
                m_Priority = value;
            }
        }

        public int AttackPoint
        {
            get
            {
                return m_AttackPoint;
            }
            set
            {
                m_AttackPoint = value;
            }
        }

        public BattleLogHeroData(Dictionary<string, object> dataDict)
        {
            m_AttackFlag = JsonUtil.GetIntValue(dataDict, "AttackFlag");

            m_HeroID = JsonUtil.GetIntValue(dataDict, "HeroID");

            m_HitPoint = JsonUtil.GetIntValue(dataDict, "HitPoint");

            m_Priority = JsonUtil.GetIntValue(dataDict, "Priority");

            m_AttackPoint = JsonUtil.GetIntValue(dataDict, "AttackPoint");
        }
    }

    /// <summary>
    /// One corps entry. ArmUnitType selects the arm data, and ArmUnitCount feeds both the unit and
    /// the side and board totals.
    /// </summary>
    public class BattleLogCorpsData
    {
        private int m_AttackFlag;

        private int m_ArmUnitType;

        private long m_ArmUnitCount;

        private int m_Priority;

        private int m_AttackUnitPoint;

        private int m_AttackGroupUnitCount;

        public int AttackFlag
        {
            get
            {
                return m_AttackFlag;
            }
            set
            {
                m_AttackFlag = value;
            }
        }

        public int ArmUnitType
        {
            get
            {
                return m_ArmUnitType;
            }
            set
            {
                m_ArmUnitType = value;
            }
        }

        public long ArmUnitCount
        {
            get
            {
                return m_ArmUnitCount;
            }
            set
            {
                m_ArmUnitCount = value;
            }
        }

        public int Priority
        {
            get
            {
                return m_Priority;
            }
            set
            {
                m_Priority = value;
            }
        }

        public int AttackUnitPoint
        {
            get
            {
                return m_AttackUnitPoint;
            }
            set
            {
                m_AttackUnitPoint = value;
            }
        }

        public int AttackGroupUnitCount
        {
            get
            {
                return m_AttackGroupUnitCount;
            }
            set
            {
                m_AttackGroupUnitCount = value;
            }
        }

        public BattleLogCorpsData(Dictionary<string, object> dataDict)
        {
            m_AttackFlag = JsonUtil.GetIntValue(dataDict, "AttackFlag");

            m_ArmUnitType = JsonUtil.GetIntValue(dataDict, "ArmUnitType");

            // Read as an int and widened to long, so counts outside the int range cannot come in
            // through this path.
            m_ArmUnitCount = JsonUtil.GetIntValue(dataDict, "ArmUnitCount");

            m_Priority = JsonUtil.GetIntValue(dataDict, "Priority");

            m_AttackUnitPoint = JsonUtil.GetIntValue(dataDict, "AttackUnitPoint");

            m_AttackGroupUnitCount = JsonUtil.GetIntValue(dataDict, "AttackGroupUnitCount");
        }
    }

    /// <summary>
    /// One log item: its turn index plus strategy, commander skill and turn lists, which the outer
    /// constructor replays onto a board.
    /// </summary>
    public class BattleLogData
    {
        private int m_TurnIndex;

        private List<TurnATKStrategyData> m_TurnATKStrategyDataList;

        private List<TurnCommanderSkillData> m_TurnCommanderSkillDataList;

        private List<TurnData> m_TurnDataList;

        public int TurnIndex
        {
            get { return m_TurnIndex; }
        }

        public List<TurnATKStrategyData> TurnATKStrategyDataList
        {
            get { return m_TurnATKStrategyDataList; }
        }

        public List<TurnCommanderSkillData> TurnCommanderSkillDataList
        {
            get { return m_TurnCommanderSkillDataList; }
        }

        public List<TurnData> TurnDataList
        {
            get { return m_TurnDataList; }
        }

        /// <summary>
        /// Leaves TurnIndex at -1 with empty lists; such an entry is not produced by the outer
        /// constructor, which uses the data overload.
        /// </summary>
        public BattleLogData()
        {
            m_TurnIndex = -1;

            m_TurnATKStrategyDataList = new List<TurnATKStrategyData>();

            m_TurnCommanderSkillDataList = new List<TurnCommanderSkillData>();

            m_TurnDataList = new List<TurnData>();
        }

        /// <summary>
        /// The lists are created first so each parse loop can add to them; the three sub-lists are
        /// read by separate keys.
        /// </summary>
        public BattleLogData(Dictionary<string, object> dataDict)
        {
            m_TurnATKStrategyDataList = new List<TurnATKStrategyData>();

            m_TurnCommanderSkillDataList = new List<TurnCommanderSkillData>();

            m_TurnDataList = new List<TurnData>();

            m_TurnIndex = JsonUtil.GetIntValue(dataDict, "TurnIndex");

            List<object> turnATKStrategyList = JsonUtil.GetListValue(dataDict, "TurnATKStrategyList");
            foreach (Dictionary<string, object> data in turnATKStrategyList)
            {
                m_TurnATKStrategyDataList.Add(new TurnATKStrategyData(data));
            }

            List<object> turnCommanderSkillDataList = JsonUtil.GetListValue(dataDict, "TurnCommanderSkillList");
            foreach (Dictionary<string, object> data in turnCommanderSkillDataList)
            {
                m_TurnCommanderSkillDataList.Add(new TurnCommanderSkillData(data));
            }

            List<object> turnDataList = JsonUtil.GetListValue(dataDict, "TurnList");
            foreach (Dictionary<string, object> data in turnDataList)
            {
                m_TurnDataList.Add(new TurnData(data));
            }
        }
    }

    /// <summary>
    /// One attack strategy event. SetStrategyUIData uses ATKArmSection to look up the section data
    /// and ATKCondition to decide whether it counts.
    /// </summary>
    public class TurnATKStrategyData
    {
        private long m_BattleTurnID;

        private int m_AttackFlag;

        private GLEnum.ArmSectionType m_ATKArmSection;

        private int m_ATKCondition;

        public long BattleTurnID
        {
            get { return m_BattleTurnID; }
        }

        public int AttackFlag
        {
            get { return m_AttackFlag; }
        }

        public GLEnum.ArmSectionType ATKArmSection
        {
            get { return m_ATKArmSection; }
        }

        public int ATKCondition
        {
            get { return m_ATKCondition; }
        }

        public TurnATKStrategyData(Dictionary<string, object> dataDict)
        {
            m_BattleTurnID = JsonUtil.GetLongValue(dataDict, "BattleTurnID");

            m_AttackFlag = JsonUtil.GetIntValue(dataDict, "AttackFlag");

            m_ATKArmSection = (GLEnum.ArmSectionType)JsonUtil.GetIntValue(dataDict, "ATKArmSection");

            m_ATKCondition = JsonUtil.GetIntValue(dataDict, "ATKCondition");
        }
    }

    /// <summary>
    /// One commander skill use. Only AttackFlag and SkillID are read by SetStrategyUIData; the
    /// effectee fields are just stored.
    /// </summary>
    public class TurnCommanderSkillData
    {
        private int m_AttackFlag;

        private int m_SkillID;

        private int m_EffecteeAttackFlag;

        private int m_EffecteeArmUnit;

        private long m_EffecteeArmUnitCount;

        public int AttackFlag
        {
            get { return m_AttackFlag; }
        }

        public int SkillID
        {
            get { return m_SkillID; }
        }

        public int EffecteeAttackFlag
        {
            get { return m_EffecteeAttackFlag; }
        }

        public int EffecteeArmUnit
        {
            get { return m_EffecteeArmUnit; }
        }

        public long EffecteeArmUnitCount
        {
            get { return m_EffecteeArmUnitCount; }
        }

        public TurnCommanderSkillData(Dictionary<string, object> dataDict)
        {
            m_AttackFlag = JsonUtil.GetIntValue(dataDict, "AttackFlag");

            m_SkillID = JsonUtil.GetIntValue(dataDict, "SkillID");

            m_EffecteeAttackFlag = JsonUtil.GetIntValue(dataDict, "EffecteeAttackFlag");

            m_EffecteeArmUnit = JsonUtil.GetIntValue(dataDict, "EffecteeArmUnit");

            m_EffecteeArmUnitCount = JsonUtil.GetLongValue(dataDict, "EffecteeArmUnitCount");
        }
    }

    /// <summary>
    /// One action within a log entry: a single attack record, its active skill IDs, and the targets
    /// it hit.
    /// </summary>
    public class TurnData
    {
        private long m_BattleTurnID;

        private TurnAttackData m_TurnAttackData;

        private List<int> m_TurnActiveSkillList;

        private List<TurnAttackTargetData> m_TurnAttackTargetList;

        public long BattleTurnID
        {
            get { return m_BattleTurnID; }
        }

        public TurnAttackData TurnAttackData
        {
            get { return m_TurnAttackData; }
        }

        public List<int> TurnActiveSkillList
        {
            get { return m_TurnActiveSkillList; }
        }

        public List<TurnAttackTargetData> TurnAttackTargetList
        {
            get { return m_TurnAttackTargetList; }
        }

        /// <summary>
        /// Leaves TurnAttackData null, so passing such a turn to the outer constructor's replay
        /// would throw.
        /// </summary>
        public TurnData()
        {
            m_TurnActiveSkillList = new List<int>();

            m_TurnAttackTargetList = new List<TurnAttackTargetData>();
        }

        public TurnData(Dictionary<string, object> dataDict)
        {
            m_TurnActiveSkillList = new List<int>();

            m_TurnAttackTargetList = new List<TurnAttackTargetData>();

            m_BattleTurnID = JsonUtil.GetLongValue(dataDict, "BattleTurnID");

            List<object> turnAttackDataList = JsonUtil.GetListValue(dataDict, "TurnAttackList");
            // Each entry overwrites the previous one, so only the last attack entry is kept. With
            // no entries, TurnAttackData stays null.
            foreach (Dictionary<string, object> data in turnAttackDataList)
            {
                m_TurnAttackData = new TurnAttackData(data);
            }

            List<object> turnActiveSkillList = JsonUtil.GetListValue(dataDict, "TurnActiveSkillList");
            // The long loop variable unboxes each element, so an element boxed as another numeric
            // type, such as int, throws InvalidCastException. The (int) cast below runs unchecked
            // by default and truncates out-of-range values.
            foreach (long skillID in turnActiveSkillList)
            {
                m_TurnActiveSkillList.Add((int)skillID);
            }

            List<object> turnAttackTargetDataList = JsonUtil.GetListValue(dataDict, "TurnAttackTargetList");
            foreach (Dictionary<string, object> data in turnAttackTargetDataList)
            {
                m_TurnAttackTargetList.Add(new TurnAttackTargetData(data));
            }
        }
    }

    /// <summary>
    /// The attacking side of one turn. Its section is resolved from the hero data when a hero
    /// attacks, otherwise from the arm data.
    /// </summary>
    public class TurnAttackData
    {
        private int m_AttackFlag;

        private int m_ATKArmUnitType;

        private long m_ATKArmUnitCount;

        private int m_ATKHeroID;

        private GLEnum.ArmSectionType m_SectionType;

        public int AttackFlag
        {
            get { return m_AttackFlag; }
        }

        public int ATKArmUnitType
        {
            get { return m_ATKArmUnitType; }
        }

        public long ATKArmUnitCount
        {
            get { return m_ATKArmUnitCount; }
        }

        public int ATKHeroID
        {
            get { return m_ATKHeroID; }
        }

        public GLEnum.ArmSectionType ArmSectionType
        {
            get { return m_SectionType; }
        }

        public TurnAttackData(Dictionary<string, object> dataDict)
        {
            m_AttackFlag = JsonUtil.GetIntValue(dataDict, "AttackFlag");

            m_ATKArmUnitType = JsonUtil.GetIntValue(dataDict, "ATKArmUnitType");

            m_ATKArmUnitCount = JsonUtil.GetLongValue(dataDict, "ATKArmUnitCount");

            m_ATKHeroID = JsonUtil.GetIntValue(dataDict, "ATKHeroID");

            // The default None remains when the lookup finds no data, and also for an arm unit
            // type of 99, which skips the lookup.
            m_SectionType = GLEnum.ArmSectionType.None;

            // An ATKHeroID of -1 means a troop attacked, so the section comes from the arm unit;
            // otherwise it comes from the hero.
            if (m_ATKHeroID == -1)
            {
                if (m_ATKArmUnitType != 99)
                {
                    ArmUnitData armUnitData = DM.Inst.GetArmUnitData(m_ATKArmUnitType);
                    if (armUnitData != null) m_SectionType = armUnitData.SectionType;
                }
            }
            else
            {
                HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(m_ATKHeroID);
                if (heroUnitData != null) m_SectionType = heroUnitData.SectionType;
            }
        }
    }

    /// <summary>
    /// One target hit in a turn. The replay reads KilledCount for troop targets and ReducedHitPoint
    /// for hero and building targets.
    /// </summary>
    public class TurnAttackTargetData
    {
        private int m_ATKOrder;

        private int m_ATKTGUnitType;

        private int m_ATKTGHeroID;

        private long m_ATKTGUnitCount;

        private long m_ATKTGKilledCount;

        private int m_ATKTGHeroHitPoint;

        private int m_ATKTGReducedHitPoint;

        private GLEnum.ArmSectionType m_ATKTGSectionType;

        public int ATKOrder
        {
            get { return m_ATKOrder; }
        }

        public int ATKTGUnitType
        {
            get { return m_ATKTGUnitType; }
        }

        public int ATKTGHeroID
        {
            get { return m_ATKTGHeroID; }
        }

        public long ATKTGUnitCount
        {
            get { return m_ATKTGUnitCount; }
        }

        public long ATKTGKilledCount
        {
            get { return m_ATKTGKilledCount; }
        }

        public int ATKTGHeroHitPoint
        {
            get { return m_ATKTGHeroHitPoint; }
        }

        public int ATKTGReducedHitPoint
        {
            get { return m_ATKTGReducedHitPoint; }
        }

        public GLEnum.ArmSectionType ATKTGSectionType
        {
            get { return m_ATKTGSectionType; }
        }

        public TurnAttackTargetData(Dictionary<string, object> dataDict)
        {
            m_ATKOrder = JsonUtil.GetIntValue(dataDict, "ATKOrder");

            m_ATKTGUnitType = JsonUtil.GetIntValue(dataDict, "ATKTGUnitType");

            m_ATKTGHeroID = JsonUtil.GetIntValue(dataDict, "ATKTGHeroID");

            m_ATKTGUnitCount = JsonUtil.GetLongValue(dataDict, "ATKTGUnitCount");

            m_ATKTGKilledCount = JsonUtil.GetLongValue(dataDict, "ATKTGKilledCount");

            m_ATKTGHeroHitPoint = JsonUtil.GetIntValue(dataDict, "ATKTGHeroHitPoint");

            m_ATKTGReducedHitPoint = JsonUtil.GetIntValue(dataDict, "ATKTGReducedHitPoint");

            // Resolved the same way as TurnAttackData: None stays when data is missing or the unit
            // type is 99, and the outer replay relies on that for building targets.
            m_ATKTGSectionType = GLEnum.ArmSectionType.None;

            if (m_ATKTGHeroID == -1)
            {
                if (m_ATKTGUnitType != 99)
                {
                    ArmUnitData armUnitData = DM.Inst.GetArmUnitData(m_ATKTGUnitType);
                    if (armUnitData != null) m_ATKTGSectionType = armUnitData.SectionType;
                }
            }
            else
            {
                HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(m_ATKTGHeroID);
                if (heroUnitData != null) m_ATKTGSectionType = heroUnitData.SectionType;
            }
        }
    }

    /// <summary>
    /// Per-section troop totals for one side, kept as current counts plus maxima, so
    /// GetTotalArmUnitProgress can report the share left.
    /// </summary>
    public class BattleArmInfoData
    {
        private Dictionary<GLEnum.ArmSectionType, long> m_ArmUnitTotalDict;

        private Dictionary<GLEnum.ArmSectionType, long> m_ArmUnitTotalMaxDict;

        public BattleArmInfoData()
        {
            m_ArmUnitTotalDict = new Dictionary<GLEnum.ArmSectionType, long>();

            m_ArmUnitTotalMaxDict = new Dictionary<GLEnum.ArmSectionType, long>();
        }

        public void ClearArmUnitData()
        {
            m_ArmUnitTotalDict.Clear();

            m_ArmUnitTotalMaxDict.Clear();
        }

        /// <summary>
        /// Both tables get the same running sum. For example, adding Infantry 100 and then Infantry
        /// 50 leaves current 150 and max 150. Because the max is overwritten with current plus the
        /// count, this should run before any AddArmUnit lowers a section.
        /// </summary>
        public void InitAddArmUnit(GLEnum.ArmSectionType section, long unitCount)
        {
            if (m_ArmUnitTotalDict.ContainsKey(section) == true)
            {
                long newValue = m_ArmUnitTotalDict[section] + unitCount;
                m_ArmUnitTotalDict[section] = newValue;
                m_ArmUnitTotalMaxDict[section] = newValue;
            }
            else
            {
                m_ArmUnitTotalDict.Add(section, unitCount);
                m_ArmUnitTotalMaxDict.Add(section, unitCount);
            }
        }

        /// <summary>
        /// Changes only the current count, never the max. Sections that were never initialized are
        /// ignored, and a negative value lowers the count with no floor at zero.
        /// </summary>
        public void AddArmUnit(GLEnum.ArmSectionType section, long value)
        {
            if (m_ArmUnitTotalDict.ContainsKey(section) == true)
                m_ArmUnitTotalDict[section] += value;
        }

        /// <summary>
        /// Returns 0 for a section never added, since TryGetValue leaves the out value at default
        /// on a miss.
        /// </summary>
        public long GetArmUnitCount(GLEnum.ArmSectionType section)
        {
            long armUnitCount = 0;
            m_ArmUnitTotalDict.TryGetValue(section, out armUnitCount);
            return armUnitCount;
        }

        public long GetTotalArmUnitCount()
        {
            long totalCount = 0;

            foreach (long value in m_ArmUnitTotalDict.Values)
            {
                totalCount += value;
            }

            return totalCount;
        }

        /// <summary>
        /// The ratio of summed current to summed max, in double precision. For example, infantry
        /// 60/100 and cavalry 30/50 give 90/150 = 0.6. With no sections, the result is 0/0 = NaN; a
        /// positive total over a zero max gives infinity.
        /// </summary>
        public float GetTotalArmUnitProgress()
        {
            long totalCount = 0;
            long totalMaxCount = 0;

            foreach (long value in m_ArmUnitTotalDict.Values)
            {
                totalCount += value;
            }

            foreach (long value in m_ArmUnitTotalMaxDict.Values)
            {
                totalMaxCount += value;
            }

            return (float)((double)totalCount / totalMaxCount);
        }
    }

    /// <summary>
    /// A snapshot of both sides' per-section counts, wall hit points, strategy lines and section
    /// flags at one point in the replay.
    /// </summary>
    public class BattleBoardData : ICloneable
    {
        private Dictionary<GLEnum.ArmSectionType, long> m_AttackArmData;

        private Dictionary<GLEnum.ArmSectionType, long> m_DefenceArmData;

        private List<BattleStrategy> m_BattleStrategyList;

        private bool m_IsAtkInfantry;

        private bool m_IsAtkArchery;

        private bool m_IsAtkArchery2;

        private bool m_IsAtkCavalry;

        private bool m_IsAtkSiege;

        private bool m_IsDefInfantry;

        private bool m_IsDefArchery;

        private bool m_IsDefArchery2;

        private bool m_IsDefCavalry;

        private bool m_IsDefSiege;

        private int m_WallHitPoint;

        /// <summary>
        /// The seven sections preset to 0 in both tables, so AddArmData finds their keys; Clone
        /// copies exactly these keys.
        /// </summary>
        private List<GLEnum.ArmSectionType> m_ArmSections = new List<GLEnum.ArmSectionType>()
        {
            GLEnum.ArmSectionType.Infantry,
            GLEnum.ArmSectionType.Archery,
            GLEnum.ArmSectionType.Wizardry,
            GLEnum.ArmSectionType.Cavalry,
            GLEnum.ArmSectionType.SiegeUnit,
            GLEnum.ArmSectionType.SpecialForces,
            GLEnum.ArmSectionType.Transport
        };

        public Dictionary<GLEnum.ArmSectionType, long> AttackArmData
        {
            get { return m_AttackArmData; }
        }

        public Dictionary<GLEnum.ArmSectionType, long> DefenceArmData
        {
            get { return m_DefenceArmData; }
        }

        public List<BattleStrategy> BattleStrategyList
        {
            get { return m_BattleStrategyList; }
            set { m_BattleStrategyList = value; }
        }

        public bool IsAtkInfantry
        {
            get { return m_IsAtkInfantry; }
            set { m_IsAtkInfantry = value; }
        }

        public bool IsAtkArchery
        {
            get { return m_IsAtkArchery; }
            set { m_IsAtkArchery = value; }
        }

        public bool IsAtkArchery2
        {
            get { return m_IsAtkArchery2; }
            set { m_IsAtkArchery2 = value; }
        }

        public bool IsAtkCavalry
        {
            get { return m_IsAtkCavalry; }
            set { m_IsAtkCavalry = value; }
        }

        public bool IsAtkSiege
        {
            get { return m_IsAtkSiege; }
            set { m_IsAtkSiege = value; }
        }

        public bool IsDefInfantry
        {
            get { return m_IsDefInfantry; }
            set { m_IsDefInfantry = value; }
        }

        public bool IsDefArchery
        {
            get { return m_IsDefArchery; }
            set { m_IsDefArchery = value; }
        }

        public bool IsDefArchery2
        {
            get { return m_IsDefArchery2; }
            set { m_IsDefArchery2 = value; }
        }

        public bool IsDefCavalry
        {
            get { return m_IsDefCavalry; }
            set { m_IsDefCavalry = value; }
        }

        public bool IsDefSiege
        {
            get { return m_IsDefSiege; }
            set { m_IsDefSiege = value; }
        }

        public int WallHitPoint
        {
            get { return m_WallHitPoint; }
            set { m_WallHitPoint = value; }
        }

        /// <summary>
        /// Every section starts at 0 on both sides; the outer constructor then adds the opening
        /// corps counts.
        /// </summary>
        public BattleBoardData()
        {
            m_AttackArmData = new Dictionary<GLEnum.ArmSectionType, long>();
            m_DefenceArmData = new Dictionary<GLEnum.ArmSectionType, long>();
            m_BattleStrategyList = new List<BattleStrategy>();

            m_WallHitPoint = 0;

            for (int i = 0; i < m_ArmSections.Count; i++)
            {
                GLEnum.ArmSectionType key = m_ArmSections[i];
                m_AttackArmData.Add(key, 0);
                m_DefenceArmData.Add(key, 0);
            }
        }

        /// <summary>
        /// Returns a new board with the same counts and wall hit points. The strategy list is a new
        /// empty list and the flags start false, so each board needs its own strategy data.
        /// </summary>
        public object Clone()
        {
            BattleBoardData cloneObj = new BattleBoardData();

            for (int i = 0; i < m_ArmSections.Count; i++)
            {
                GLEnum.ArmSectionType key = m_ArmSections[i];

                cloneObj.AttackArmData[key] = m_AttackArmData[key];
                cloneObj.DefenceArmData[key] = m_DefenceArmData[key];
            }

            cloneObj.WallHitPoint = m_WallHitPoint;

            return cloneObj;
        }

        /// <summary>
        /// Flag 1 selects the attack table and any other value selects the defence table. A
        /// negative armCount lowers the count with no floor at zero. For example, 500 plus -40
        /// gives 460. An unknown section only logs a warning and changes nothing.
        /// </summary>
        public void AddArmData(int atkFlag, GLEnum.ArmSectionType armType, long armCount)
        {
            Dictionary<GLEnum.ArmSectionType, long> armDict = (atkFlag == 1) ? m_AttackArmData : m_DefenceArmData;
            long count = 0;
            if (armDict.TryGetValue(armType, out count))
            {
                armDict[armType] = count + armCount;
            }
            else
            {
                GL.Inst.DebugLogWarning("BattleBoardData:AddArmData::" + armType + " key is not found");
            }
        }
    }

    /// <summary>
    /// One display line for a board: the side flag, the strategy type, and the main and sub text
    /// already resolved to strings.
    /// </summary>
    public class BattleStrategy
    {
        private int m_AttackFlag;

        private GLEnum.BattleStrategyType m_StrategyType;

        private string m_InfoString;

        private string m_SubInfoString;

        public int AttackFlag
        {
            get { return m_AttackFlag; }
            set { m_AttackFlag = value; }
        }
        public GLEnum.BattleStrategyType StrategyType
        {
            get { return m_StrategyType; }
            set { m_StrategyType = value; }
        }

        public string InfoString
        {
            get { return m_InfoString; }
            set { m_InfoString = value; }
        }

        public string SubInfoString
        {
            get { return m_SubInfoString; }
            set { m_SubInfoString = value; }
        }

        public BattleStrategy(int atkFlag, GLEnum.BattleStrategyType strategyType, string infoStr, string subStr)
        {
            m_AttackFlag = atkFlag;
            m_StrategyType = strategyType;
            m_InfoString = infoStr;
            m_SubInfoString = subStr;
        }
    }

    /// <summary>
    /// Links a hero to a numbered position on one side; GetPositionHeroData searches these entries
    /// by both side flag and position.
    /// </summary>
    public class BattleLogPositionData
    {
        private int m_AttackFlag;
        private int m_PositionID;
        private int m_HeroID;

        public int AttackFlag
        {
            get { return m_AttackFlag; }
            set { m_AttackFlag = value; }
        }
        public int HeroID
        {
            get { return m_HeroID; }
            set { m_HeroID = value; }
        }
        public int PositionID
        {
            get { return m_PositionID; }
            set { m_PositionID = value; }
        }

        public BattleLogPositionData(Dictionary<string, object> dataDict)
        {
            m_AttackFlag = JsonUtil.GetIntValue(dataDict, "AttackFlag");

            m_HeroID = JsonUtil.GetIntValue(dataDict, "HeroID");

            m_PositionID = JsonUtil.GetIntValue(dataDict, "PositionID");
        }
    }

    /// <summary>
    /// One round entry: its corps counts per side plus the added and removed attack strategies,
    /// with helpers that total the counts by side and section.
    /// </summary>
    public class BattleRoundData
    {
        private int m_TurnIndex;

        private List<CorpsData> m_CorpsList;
        private List<StrategyData> m_ATKStrategyList;
        private List<StrategyData> m_DeleteATKStrategyList;

        public int TurnIndex
        {
            get { return m_TurnIndex; }
        }

        public List<CorpsData> CorpsList
        {
            get { return m_CorpsList; }
        }

        public List<StrategyData> ATKStrategyList
        {
            get { return m_ATKStrategyList; }
        }
        public List<StrategyData> DeleteATKStrategyList
        {
            get { return m_DeleteATKStrategyList; }
        }

        public class CorpsData
        {
            private int m_AttackFlag;
            private GLEnum.ArmSectionType m_ArmSection;
            private long m_ArmUnitCount;

            public int AttackFlag
            {
                get { return m_AttackFlag; }
                set { m_AttackFlag = value; }
            }
            public GLEnum.ArmSectionType ArmSection
            {
                get { return m_ArmSection; }
                set { m_ArmSection = value; }
            }
            public long ArmUnitCount
            {
                get { return m_ArmUnitCount; }
                set { m_ArmUnitCount = value; }
            }

            public CorpsData(Dictionary<string, object> dataDict)
            {
                m_AttackFlag = JsonUtil.GetIntValue(dataDict, "AttackFlag");
                m_ArmSection = (GLEnum.ArmSectionType)JsonUtil.GetIntValue(dataDict, "ArmSection");
                // Read as an int and widened, so counts here are limited to the int range.
                m_ArmUnitCount = JsonUtil.GetIntValue(dataDict, "ArmUnitCount");
            }
        }

        public class StrategyData : IComparable<StrategyData>
        {
            private int m_AttackFlag;
            private int m_ATKArmSection;
            private int m_ATKCondition;

            private int m_Order;

            public int AttackFlag
            {
                get { return m_AttackFlag; }
                set { m_AttackFlag = value; }
            }
            public int ATKArmSection
            {
                get { return m_ATKArmSection; }
                set { m_ATKArmSection = value; }
            }
            public int ATKCondition
            {
                get { return m_ATKCondition; }
                set { m_ATKCondition = value; }
            }

            public int Order
            {
                get { return m_Order; }
                set { m_Order = value; }
            }

            /// <summary>
            /// Order is assigned only when isOrder is false, where it becomes 99; with true it
            /// keeps the int default of 0.
            /// </summary>
            public StrategyData(Dictionary<string, object> dataDict, bool isOrder)
            {
                m_AttackFlag = JsonUtil.GetIntValue(dataDict, "AttackFlag");
                m_ATKArmSection = JsonUtil.GetIntValue(dataDict, "ATKArmSection");
                m_ATKCondition = JsonUtil.GetIntValue(dataDict, "ATKCondition");

                if (isOrder == false)
                {
                    m_Order = 99;
                }
            }

            public StrategyData(Dictionary<string, object> dataDict)
            {
                m_AttackFlag = JsonUtil.GetIntValue(dataDict, "AttackFlag");
                m_ATKArmSection = JsonUtil.GetIntValue(dataDict, "ATKArmSection");
                m_ATKCondition = JsonUtil.GetIntValue(dataDict, "ATKCondition");
            }

            /// <summary>
            /// Orders by Order ascending; a null other throws NullReferenceException.
            /// </summary>
            public int CompareTo(StrategyData other)
            {
                return m_Order.CompareTo(other.Order);
            }
        }

        public BattleRoundData(Dictionary<string, object> dataDict)
        {
            m_CorpsList = new List<CorpsData>();
            m_ATKStrategyList = new List<StrategyData>();
            m_DeleteATKStrategyList = new List<StrategyData>();

            m_TurnIndex = JsonUtil.GetIntValue(dataDict, "TurnIndex");

            List<object> corpsList = JsonUtil.GetListValue(dataDict, "CorpsList");
            foreach (Dictionary<string, object> data in corpsList)
            {
                m_CorpsList.Add(new CorpsData(data));
            }

            List<object> atkStrategyList = JsonUtil.GetListValue(dataDict, "ATKStrategyList");
            foreach (Dictionary<string, object> data in atkStrategyList)
            {
                m_ATKStrategyList.Add(new StrategyData(data, true));
            }

            // Sorted by Order through CompareTo. List.Sort is not stable, so entries with equal
            // Order have no guaranteed relative order.
            m_ATKStrategyList.Sort();

            List<object> deleteATKStrategyList = JsonUtil.GetListValue(dataDict, "DeleteATKStrategyList");
            foreach (Dictionary<string, object> data in deleteATKStrategyList)
            {
                m_DeleteATKStrategyList.Add(new StrategyData(data));
            }
        }

        /// <summary>
        /// Counts entries that are neither section 99 nor condition 0. For example, entries with
        /// (section 99, condition 1), (section 1, condition 0) and (section 2, condition 1) give 1.
        /// </summary>
        public int GetShowStrategyCount()
        {
            int count = 0;

            foreach (StrategyData data in m_ATKStrategyList)
            {
                if (data.ATKArmSection == 99)
                    continue;
                else if (data.ATKCondition == 0)
                    continue;

                count++;
            }

            return count;
        }

        /// <summary>
        /// True when any attack strategy entry has section 99, whatever its condition; the delete
        /// list is not checked.
        /// </summary>
        public bool IsBrokenGate()
        {
            foreach (StrategyData data in m_ATKStrategyList)
            {
                if (data.ATKArmSection == 99)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Sums the corps counts for one side flag; it returns 0 when no corps entry matches.
        /// </summary>
        public long GetCorpsTotalArmUnit(int atkFlag)
        {
            long totalCount = 0;

            foreach (CorpsData corps in m_CorpsList)
            {
                if (corps.AttackFlag == atkFlag)
                    totalCount += corps.ArmUnitCount;
            }

            return totalCount;
        }

        /// <summary>
        /// Builds per-section sums for one side; sections with no matching corps entry are absent,
        /// not 0.
        /// </summary>
        public Dictionary<GLEnum.ArmSectionType, long> GetCorpsSectionArmUnit(int atkFlag)
        {
            Dictionary<GLEnum.ArmSectionType, long> secionArmData = new Dictionary<GLEnum.ArmSectionType, long>();

            foreach (CorpsData corps in m_CorpsList)
            {
                if (corps.AttackFlag == atkFlag)
                {
                    long prevCount = 0;
                    if (secionArmData.TryGetValue(corps.ArmSection, out prevCount) == true)
                    {
                        secionArmData[corps.ArmSection] = prevCount + corps.ArmUnitCount;
                    }
                    else
                    {
                        secionArmData.Add(corps.ArmSection, corps.ArmUnitCount);
                    }
                }
            }

            return secionArmData;
        }

        /// <summary>
        /// The sum for one side and one section; 0 when nothing matches.
        /// </summary>
        public long GetCorpsArmUnit(int atkFlag, GLEnum.ArmSectionType armsection)
        {
            long totalCount = 0;

            foreach (CorpsData corps in m_CorpsList)
            {
                if (corps.AttackFlag == atkFlag && corps.ArmSection == armsection)
                    totalCount += corps.ArmUnitCount;
            }

            return totalCount;
        }

        /// <summary>
        /// Produces the same per-section sums as GetCorpsSectionArmUnit, building a new dictionary
        /// on each call.
        /// </summary>
        public Dictionary<GLEnum.ArmSectionType, long> GetCorpsArmUnitDict(int atkFlag)
        {
            Dictionary<GLEnum.ArmSectionType, long> armUnitDict = new Dictionary<GLEnum.ArmSectionType, long>();

            foreach (CorpsData corps in m_CorpsList)
            {
                if (corps.AttackFlag == atkFlag)
                {
                    long prevArmUnit = 0;

                    if (armUnitDict.TryGetValue(corps.ArmSection, out prevArmUnit) == true)
                    {
                        prevArmUnit += corps.ArmUnitCount;

                        armUnitDict[corps.ArmSection] = prevArmUnit;
                    }
                    else
                    {
                        armUnitDict.Add(corps.ArmSection, corps.ArmUnitCount);
                    }
                }
            }

            return armUnitDict;
        }
    }
}
