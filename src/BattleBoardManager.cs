/*
 * Draws a two-sided battle board: a header for each side with commander name, formation, flag and
 * unit count, a list of strategy rows, and a column of tactic icons for each arm section that has
 * units. Start finds the scene children, attaches one UserInfoUI per side and builds the icons
 * from m_BattleRoundData, so m_BattleLogInfoData and m_BattleRoundData must be assigned before
 * then; both are read without a null check. Icons use one of three layouts chosen from the log:
 * broken formation when exactly one side's formation is None, wall while the defence wall has hit
 * points, and open field otherwise. UpdateStrategyUIData turns strategy records into text rows and
 * StrateInfo moves, UpdateArmUnitUIData shows interpolated counts and removes emptied sections,
 * and ResetUIData rebuilds everything from the stored round. In sections with three or more icons,
 * the last icon is a spare that the open-field layout hides or fans out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A MonoBehaviour on the board root. Every lookup in FindObject is relative to this transform, so
/// the child paths there must match the scene hierarchy.
/// </summary>
public class BattleBoardManager : MonoBehaviour
{
    // User Info data
    public BattleLogInfoData m_BattleLogInfoData;
    /// <summary>
    /// Round the icons are built from. Start and ResetUIData read it; UpdateStrategyUIData replaces
    /// it, but icons are not rebuilt from the new round until ResetUIData runs.
    /// </summary>
    public BattleLogInfoData.BattleRoundData m_BattleRoundData;

    // left, right UIObj;
    private GameObject m_LeftUserObj = null;
    /// <summary>
    /// Parent for the left strategy text rows, handed to the left UserInfoUI.
    /// </summary>
    private GameObject m_LeftStrategyObj = null;
    private GameObject m_RightUserObj = null;
    private GameObject m_RightStrategyObj = null;

    // left battle UI
    private GameObject m_LeftSideUIObj = null;
    private GameObject m_LeftItemParentObj = null;
    private GameObject m_LeftItemObj = null;
    /// <summary>
    /// Marker shown in the open-field layout when a left-side move has High target priority.
    /// SetBoardUIData and ResetUIData hide it again.
    /// </summary>
    private GameObject m_LeftStrategyInfantryObj = null;
    /// <summary>
    /// Broken-formation marker. SetBreakPosition shows it when the defence formation is None; the
    /// right marker follows the attack formation instead.
    /// </summary>
    private GameObject m_LeftBreakFormationObj = null;
    /// <summary>
    /// Wall graphic, shown only when the icons use the wall layout and hidden by SetBrokenGate.
    /// </summary>
    private GameObject m_WallSpriteObj = null;

    // right battle UI
    private GameObject m_RightSideUIObj = null;
    private GameObject m_RightItemParentObj = null;
    private GameObject m_RightItemObj = null;
    /// <summary>
    /// Right-side counterpart of m_LeftStrategyInfantryObj, used under this name throughout.
    /// </summary>
    private GameObject m_RightftStrategyInfantryObj = null;
    private GameObject m_RightBreakFormationObj = null;

    // Sub Compenents
    private UserInfoUI m_LeftInfoUI;
    private UserInfoUI m_RightInfoUI;

    // Benefit Items
    private List<StrateInfo> m_StrateInfoList = null;

    /// <summary>
    /// True when the defence wall hit points are zero or below, or after SetBrokenGate. It chooses
    /// between the wall layout and the open-field layout.
    /// </summary>
    private bool m_IsBrokenGate;

    // Arm container
    private Dictionary<GLEnum.ArmSectionType, List<BattleBoardTaticUI>> m_LeftItemDict = null;
    private Dictionary<GLEnum.ArmSectionType, List<BattleBoardTaticUI>> m_RightItemDict = null;

    private void Start()
    {
        // The containers must exist before FindObject and SetUIData, because SetUIData builds
        // icons straight away through CreateArmSectionUI.
        m_StrateInfoList = new List<StrateInfo>();

        m_IsBrokenGate = false;


        // List initizlie
        m_LeftItemDict = new Dictionary<GLEnum.ArmSectionType, List<BattleBoardTaticUI>>();
        m_RightItemDict = new Dictionary<GLEnum.ArmSectionType, List<BattleBoardTaticUI>>();

        FindObject();
        SetUIData();
    }

    // GameObject Initialize
    private void FindObject()
    {
        // Left GameObject initalize
        m_LeftUserObj = this.transform.Find("Anchor_TL/LeftUser").gameObject;
        // Transform.Find returns null for a missing child, so a renamed node fails here with a
        // NullReferenceException at .gameObject.
        m_LeftStrategyObj = this.transform.Find("Anchor_MM/Board/Anchor_TL/LeftStrategy").gameObject;
        m_LeftSideUIObj = this.transform.Find("Anchor_MM/Board/Anchor_TM/LeftSide").gameObject;
        // TacticParent receives the cloned icons. TacticUI is the template they are cloned from,
        // and its local position is the base for every column offset.
        m_LeftItemParentObj = m_LeftSideUIObj.transform.Find("TacticParent").gameObject;
        m_LeftItemObj = m_LeftSideUIObj.transform.Find("TacticUI").gameObject;
        m_LeftStrategyInfantryObj = m_LeftSideUIObj.transform.Find("StrategyUI/Infantry").gameObject;
        m_LeftBreakFormationObj = m_LeftSideUIObj.transform.Find("StrategyUI/BreakFormation").gameObject;

        // Right GameObject initialize
        m_RightUserObj = this.transform.Find("Anchor_TR/RightUser").gameObject;
        m_RightStrategyObj = this.transform.Find("Anchor_MM/Board/Anchor_TR/RightStrategy").gameObject;
        m_RightSideUIObj = this.transform.Find("Anchor_MM/Board/Anchor_TM/RightSide").gameObject;
        m_RightItemParentObj = m_RightSideUIObj.transform.Find("TacticParent").gameObject;
        m_RightItemObj = m_RightSideUIObj.transform.Find("TacticUI").gameObject;
        m_RightftStrategyInfantryObj = m_RightSideUIObj.transform.Find("StrategyUI/Infantry").gameObject;
        m_RightBreakFormationObj = m_RightSideUIObj.transform.Find("StrategyUI/BreakFormation").gameObject;

        m_WallSpriteObj = this.transform.Find("Anchor_MM/Board/Anchor_TM/WallSprite").gameObject;

        // Child UI object set inactive
        m_LeftItemObj.SetActive(false);
        // Hiding the templates also makes every Instantiate clone start inactive.
        // CreateArmSectionItem relies on this to set fields before the clone's Awake runs.
        m_RightItemObj.SetActive(false);
        m_LeftStrategyInfantryObj.SetActive(false);
        m_RightftStrategyInfantryObj.SetActive(false);
        m_LeftBreakFormationObj.SetActive(false);
        m_RightBreakFormationObj.SetActive(false);
        m_WallSpriteObj.SetActive(false);
    }

    // Component setting
    private void SetUIData()
    {
        // Left Component intialize
        m_LeftInfoUI = this.gameObject.AddComponent<UserInfoUI>();
        // AddComponent does not run UserInfoUI.Start yet; Start runs before its first Update and
        // reads these fields, so they must all be set now. Both components sit on this same
        // GameObject.
        m_LeftInfoUI.m_UserInfoObj = m_LeftUserObj;
        m_LeftInfoUI.m_StrategyParentObj = m_LeftStrategyObj;
        m_LeftInfoUI.m_UserSide = Side.Left;
        m_LeftInfoUI.m_BattleLogInfoData = m_BattleLogInfoData;

        // Right Component initialize
        m_RightInfoUI = this.gameObject.AddComponent<UserInfoUI>();
        m_RightInfoUI.m_UserInfoObj = m_RightUserObj;
        m_RightInfoUI.m_StrategyParentObj = m_RightStrategyObj;
        m_RightInfoUI.m_UserSide = Side.Right;
        m_RightInfoUI.m_BattleLogInfoData = m_BattleLogInfoData;

        // Icons are built before either UserInfoUI.Start has run. This works because
        // CreateArmSectionUI only touches board objects, not the headers.
        CreateArmSectionUI(m_BattleRoundData);
    }

	/// <summary>
	/// Stores the round for the next ResetUIData, then rebuilds the strategy rows and moves. The
	/// arm icons are laid out again only when the list is non-empty.
	/// </summary>
	public void UpdateStrategyUIData(BattleLogInfoData.BattleRoundData battleRoundData, List<BattleLogInfoData.BattleRoundData.StrategyData> strategyList)
	{
        m_BattleRoundData = battleRoundData;

        SetBattleInfoData(strategyList);
    }

    /// <summary>
    /// Adds icons for every section with units on each side, then places them. CreateArmSectionItem
    /// skips sections that already have icons, so a second call without ClearBoardUIData creates no
    /// duplicates. The (int)Side casts pass Left as 1 and Right as 0 for the corps index.
    /// </summary>
    public void CreateArmSectionUI(BattleLogInfoData.BattleRoundData battleRoundData)
    {
        Dictionary<GLEnum.ArmSectionType, long> leftArmSectionUnit = battleRoundData.GetCorpsSectionArmUnit((int)Side.Left);
        Dictionary<GLEnum.ArmSectionType, long> rightArmSectionUnit = battleRoundData.GetCorpsSectionArmUnit((int)Side.Right);

        // Sections with zero or negative counts create nothing.
        foreach (var key in leftArmSectionUnit.Keys)
        {
            if (leftArmSectionUnit[key] > 0) 
                CreateArmSectionItem(Side.Left, key);
        }
        foreach (var key in rightArmSectionUnit.Keys)
        {
            if( rightArmSectionUnit[key] > 0 ) 
                CreateArmSectionItem(Side.Right, key);
        }
    

        // The gate state is recomputed from the log, which overrides an earlier SetBrokenGate. In
        // the check below, == binds tighter than ^, so the test holds when exactly one side's
        // formation is None. If it fails and the wall is broken, icons keep the column positions
        // CreateArmSectionItem gave them.
        m_IsBrokenGate = m_BattleLogInfoData.DefenseWallHitPoint <= 0;

        // Side.XXX is None then Broken formation.
        if (m_BattleLogInfoData.AttackFormationID == GLEnum.HeroFormation.None ^ m_BattleLogInfoData.DefenseFormationID == GLEnum.HeroFormation.None)
        {
            SetBreakPosition();
        }
        else if(!m_IsBrokenGate)
        {
            // At build time the wall layout ignores strategies; SetWallStaratgeUI applies them
            // later.
            m_WallSpriteObj.SetActive(true);
            SetWallPosition();
        }
    }

    /// <summary>
    /// Mid-animation update. Each side interpolates from its stored current count toward the new
    /// total without committing it.
    /// </summary>
    public void UpdateArmUnitUIData(float progress, long newLeftTotalArmUnit, long newRightTotalArmUnit)
    {
        m_LeftInfoUI.UpdateArmUnitData(progress, newLeftTotalArmUnit);
        m_RightInfoUI.UpdateArmUnitData(progress, newRightTotalArmUnit);
    }

    /// <summary>
    /// Final update for a step. Progress 1.0 commits the new totals, then sections whose new count
    /// is zero or missing are destroyed. Sections that gained units are not created here.
    /// </summary>
    public void UpdateArmUnitUIData(long newLeftTotalArmUnit, Dictionary<GLEnum.ArmSectionType, long> newLeftArmSectionUnit, long newRightTotalArmUnit, Dictionary<GLEnum.ArmSectionType, long> newRightArmSectionUnit)
    {
        m_LeftInfoUI.UpdateArmUnitData(1.0f, newLeftTotalArmUnit);
        m_RightInfoUI.UpdateArmUnitData(1.0f, newRightTotalArmUnit);

        // Left Side Corps corps data to destroy
        List<GLEnum.ArmSectionType> destroyUnitList = new List<GLEnum.ArmSectionType>();
        // Keys are collected first and removed afterwards. DestroyArmSectionItem removes from the
        // dictionary, and changing a Dictionary while enumerating its Keys throws
        // InvalidOperationException.
        foreach (var type in m_LeftItemDict.Keys)
        {
            long unitCount = 0;
            if (newLeftArmSectionUnit.TryGetValue(type, out unitCount))
            {
                if (unitCount == 0)
                {
                    destroyUnitList.Add(type);
                }
            }
            else
            {
                destroyUnitList.Add(type);
            }
        }

        foreach (var type in destroyUnitList)
        {
            DestroyArmSectionItem(Side.Left, type);
        }
        // The list is reused for the right side, so it must be emptied first.
        destroyUnitList.Clear();
        foreach (var type in m_RightItemDict.Keys)
        {
            long unitCount = 0;
            if (newRightArmSectionUnit.TryGetValue(type, out unitCount))
            {
                if (unitCount == 0)
                {
                    destroyUnitList.Add(type);
                }
            }
            else
            {
                destroyUnitList.Add(type);
            }
        }
        foreach (var type in destroyUnitList)
        {
            DestroyArmSectionItem(Side.Right, type);
        }
    }

    /// <summary>
    /// Hides the wall and switches later SetBoardUIData calls to the open-field layout. Icons
    /// already placed are not moved here.
    /// </summary>
    public void SetBrokenGate()
    {
        m_WallSpriteObj.SetActive(false);
        m_IsBrokenGate = true;
    }

    /// <summary>
    /// Rebuilds from m_BattleRoundData. It hides the markers, reloads both headers' counts,
    /// destroys every icon and creates them again. Strategy rows are cleared, but m_StrateInfoList
    /// is kept until the next non-empty UpdateStrategyUIData.
    /// </summary>
    public void ResetUIData()
    {
        m_LeftStrategyInfantryObj.SetActive(false);
        m_RightftStrategyInfantryObj.SetActive(false);

        m_LeftBreakFormationObj.SetActive(false);
        m_RightBreakFormationObj.SetActive(false);

        m_IsBrokenGate = m_BattleLogInfoData.DefenseWallHitPoint <= 0;

        m_LeftInfoUI.ResetUIData();
        m_RightInfoUI.ResetUIData();

        // ClearBoardUIData must run before CreateArmSectionUI; otherwise CreateArmSectionItem
        // would skip every section that still has a key.
        ClearBoardUIData();

        CreateArmSectionUI(m_BattleRoundData);
    }

    /// <summary>
    /// Rebuilds both sides' strategy rows from the log and the given list. It fills
    /// m_StrateInfoList with moves and ends by laying out the icons through SetBoardUIData.
    /// </summary>
    private void SetBattleInfoData(List<BattleLogInfoData.BattleRoundData.StrategyData> strategyList)
    {
        // Rows are cleared first so that each call starts from empty, including the early return
        // for an empty list.
        m_LeftInfoUI.ClearStrategeUI();
        m_RightInfoUI.ClearStrategeUI();

        // Add list append Round Item
        if (m_BattleLogInfoData.BattleRoundCountUserID != -1)
        {
            // A round-count row is added only when BattleRoundCountUserID is not -1. With
            // BattleRoundCountPlus 2, the sub text is the append-round message formatted with 2;
            // with 0 or less, the no-append message is used.
            string strAppendRound;
            if (m_BattleLogInfoData.BattleRoundCountPlus > 0)
            {
                strAppendRound = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyAppendRound), m_BattleLogInfoData.BattleRoundCountPlus);
            }
            else
            {
                strAppendRound = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyNoAppendRound);
            }

            // The row goes on the left (attacker) header when the attacker owns the round count,
            // otherwise on the right.
            if (m_BattleLogInfoData.AttackUserID == m_BattleLogInfoData.BattleRoundCountUserID)
            {
                m_LeftInfoUI.AddStrategyUIData(GLEnum.BattleStrategyType.DominationRound, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyRound), strAppendRound);
            }
            else
            {
                m_RightInfoUI.AddStrategyUIData(GLEnum.BattleStrategyType.DominationRound, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyRound), strAppendRound);
            }
        }

        // A null or empty list leaves m_StrateInfoList and the icon layout unchanged; the round
        // row added above stays.
        if (strategyList == null || strategyList.Count == 0) return;

        m_StrateInfoList.Clear();

        foreach (var data in strategyList)
        {
            // Entries with ATKArmSection 99 are skipped entirely. Only entries with ATKCondition 1
            // produce rows or moves.
            if (data.ATKArmSection == 99) continue;

            if (data.ATKCondition == 1)
            {
                // Table lookup for the acting section. A missing entry logs a warning and drops
                // only this entry; the loop continues.
                ArmSectionData sectionData = DM.Inst.GetArmSectionData((GLEnum.ArmSectionType) data.ATKArmSection);
                if (sectionData == null)
                {
                    GL.Inst.DebugLogWarning(data.ATKArmSection + " ATKArmSection null");
                    continue;
                }

                GLEnum.MessageStringType msgStringType = GLEnum.MessageStringType.None;
                bool isCheckType = true;

                // Only the five listed condition types get a text row. Any other type sets
                // isCheckType false and adds nothing in either switch.
                switch (sectionData.ATKCondASectionType1)
                {
                    case GLEnum.ArmSectionType.Infantry:
                        msgStringType = GLEnum.MessageStringType.BattleStrategyInfantry;
                        break;

                    case GLEnum.ArmSectionType.Cavalry:
                        msgStringType = GLEnum.MessageStringType.BattleStrategyCavalry;
                        break;

                    case GLEnum.ArmSectionType.Archery:
                        msgStringType = GLEnum.MessageStringType.BattleStrategyArchery;
                        break;

                    case GLEnum.ArmSectionType.SiegeUnit:
                        msgStringType = GLEnum.MessageStringType.BattleStrategySiegeUnit;
                        break;

                    case GLEnum.ArmSectionType.Wizardry:
                        msgStringType = GLEnum.MessageStringType.BattleStrategyWizard;
                        break;

                    default:
                        isCheckType = false;
                        break;
                }

                if (isCheckType)
                {
                    // An AttackFlag equal to (int)Side.Left, which is 1, goes to the left header;
                    // any other value goes to the right. The row's strategy type is cast from the
                    // section type's number, so its meaning depends on both enums using the same
                    // numbers for these types.
                    if (data.AttackFlag == (int)Side.Left)
                    {
                        m_LeftInfoUI.AddStrategyUIData((GLEnum.BattleStrategyType)sectionData.ATKCondASectionType1, GL.Inst.LocalStringMgr.GetMessageString(msgStringType), sectionData.GetATKStrategyEffectName());
                    }
                    else
                    {
                        m_RightInfoUI.AddStrategyUIData((GLEnum.BattleStrategyType)sectionData.ATKCondASectionType1, GL.Inst.LocalStringMgr.GetMessageString(msgStringType), sectionData.GetATKStrategyEffectName());
                    }
                }

                // Each move records the section being moved (sectionData.ArmSection) and its
                // target priority; the condition type only picks the strategy kind. For archery,
                // an acting section of 4 is recorded as Archery and any other as Archery2.
                switch (sectionData.ATKCondASectionType1)
                {
                    case GLEnum.ArmSectionType.Infantry:
                        m_StrateInfoList.Add(new StrateInfo((Side)data.AttackFlag, sectionData.ArmSection, GLEnum.BattleArmStrategyType.Infantry, sectionData.ATKTGPriorityType2));
                        break;

                    case GLEnum.ArmSectionType.Archery:
                        if (data.ATKArmSection == 4)
                        {
                            m_StrateInfoList.Add(new StrateInfo((Side)data.AttackFlag, sectionData.ArmSection, GLEnum.BattleArmStrategyType.Archery, sectionData.ATKTGPriorityType2));
                        }
                        else
                        {
                            m_StrateInfoList.Add(new StrateInfo((Side)data.AttackFlag, sectionData.ArmSection, GLEnum.BattleArmStrategyType.Archery2, sectionData.ATKTGPriorityType2));
                        }
                        break;

                    case GLEnum.ArmSectionType.Cavalry:
                        m_StrateInfoList.Add(new StrateInfo((Side)data.AttackFlag, sectionData.ArmSection, GLEnum.BattleArmStrategyType.Cavalry, sectionData.ATKTGPriorityType2));
                        break;

                    case GLEnum.ArmSectionType.SiegeUnit:
                        m_StrateInfoList.Add(new StrateInfo((Side)data.AttackFlag, sectionData.ArmSection, GLEnum.BattleArmStrategyType.SiegeUnit, sectionData.ATKTGPriorityType2));
                        break;

                    case GLEnum.ArmSectionType.Wizardry:
                        m_StrateInfoList.Add(new StrateInfo((Side)data.AttackFlag, sectionData.ArmSection, GLEnum.BattleArmStrategyType.Wizard, sectionData.ATKTGPriorityType2));
                        break;

                    default:
                        break;
                }
            }
        }

        // Layout runs only after the list is rebuilt, because every mode reads m_StrateInfoList.
        SetBoardUIData();
    }

    /// <summary>
    /// Chooses the layout by the same rules as CreateArmSectionUI: broken formation first, then
    /// wall while the gate stands, then open field with formations.
    /// </summary>
    private void SetBoardUIData()
    {
        if (m_BattleLogInfoData.AttackFormationID == GLEnum.HeroFormation.None ^ m_BattleLogInfoData.DefenseFormationID == GLEnum.HeroFormation.None)
        {
            SetBreakStrategyUI();
            return; 
        }

        if (!m_IsBrokenGate)
        {
            SetWallStaratgeUI();
            return;
        }

        // Open field: every section with three or more icons is first reset to a flat column, so
        // sections without a move do not keep an earlier layout. Moves then overwrite their own
        // sections.
        foreach (var type in m_LeftItemDict.Keys) SetPosition(Side.Left, type, GLEnum.BattleFormation.None);
        foreach (var type in m_RightItemDict.Keys) SetPosition(Side.Right, type, GLEnum.BattleFormation.None);

        // Markers are hidden here and shown again below only for High-priority moves.
        m_LeftStrategyInfantryObj.SetActive(false);
        m_RightftStrategyInfantryObj.SetActive(false);

        List<GLEnum.ArmSectionType> leftRandomList = new List<GLEnum.ArmSectionType>();
        List<GLEnum.ArmSectionType> rightRandomList = new List<GLEnum.ArmSectionType>();

        // Change arm position
        foreach (var strateInfo in m_StrateInfoList)
        {
            // Each move picks a formation. A section number of 0 gives Surround, High priority
            // gives BackAmbush and shows that side's marker, and anything else stays Normal. A
            // move whose priority number is 0 also adds its section to the spare fan. When one
            // section has several moves, the last SetPosition call wins.
            GLEnum.BattleFormation changeFormation = GLEnum.BattleFormation.Normal;

            // Arm Section Type is not correct, surround 
            if ((int) strateInfo.ArmSectionType == 0 )
            {
                changeFormation = GLEnum.BattleFormation.Surround;
            }
            else if (strateInfo.PriorityType == GLEnum.ArmATKTGPriorityType.High)
            {
                changeFormation = GLEnum.BattleFormation.BackAmbush;

                if (strateInfo.Side == Side.Left)
                {
                    m_LeftStrategyInfantryObj.SetActive(true);
                }
                else
                {
                    m_RightftStrategyInfantryObj.SetActive(true);
                }
            }

            if ((int)strateInfo.PriorityType == 0)
            {
                if (strateInfo.Side == Side.Left)
                {
                    leftRandomList.Add(strateInfo.ArmSectionType);
                }
                else
                {
                    rightRandomList.Add(strateInfo.ArmSectionType);
                }
            }

            // SetPosition hides each section's spare. SetRandomPosition runs afterwards and shows
            // the spares it places again.
            SetPosition(strateInfo.Side, strateInfo.ArmSectionType, changeFormation);
        }


        SetRandomPosition(leftRandomList, rightRandomList);
    }

    #region Wall Functions

    /// <summary>
    /// Set wall position
    /// </summary>
    private void SetWallPosition()
    {
        // Puts every icon of a section, spare included, on the same wall spot, so they overlap.
        // Rotation is left as it was.
        foreach (var key in m_LeftItemDict.Keys)
        {
            List<BattleBoardTaticUI> unitList = m_LeftItemDict[key];

            if ( unitList != null)
            {
                foreach (var item in unitList)
                {
                    item.transform.localPosition = GetWallPosition(Side.Left, key);
                }
            }
        }

        foreach (var key in m_RightItemDict.Keys)
        {
            List<BattleBoardTaticUI> unitList = m_RightItemDict[key];

            if (unitList != null)
            {
                foreach (var item in unitList)
                {
                    item.transform.localPosition = GetWallPosition(Side.Right, key);
                }
            }
        }
    }

    /// <summary>
    /// Set wall and all strategy on the map.
    /// </summary>
    private void SetWallStaratgeUI()
    {
        // All sections are first placed flat. Sections named by a move are then placed again, with
        // odd-index icons pushed further out as a second row.
        foreach (var key in m_LeftItemDict.Keys)
        {
            SetWallPosition(Side.Left, key, false);
        }
        foreach (var key in m_RightItemDict.Keys)
        {
            SetWallPosition(Side.Right, key, false);
        }

        foreach (var strateInfo in m_StrateInfoList)
        {
            SetWallPosition(strateInfo.Side, strateInfo.ArmSectionType, true);
        }
    }


    #endregion

    #region Create Tactic UI

    /// <summary>
    /// Clear All UI data
    /// </summary>
    public void ClearBoardUIData()
    {
        // Object.Destroy takes effect at the end of the frame, but the dictionaries are emptied at
        // once, so new icons can be created in the same frame.
        foreach(var list in m_LeftItemDict.Values)
        {
            foreach(var ui in list)
            {
                Destroy(ui.gameObject);
            }
        }

        foreach (var list in m_RightItemDict.Values)
        {
            foreach (var ui in list)
            {
                Destroy(ui.gameObject);
            }
        }

        m_LeftItemDict.Clear();
        m_RightItemDict.Clear();
    }

    /// <summary>
    /// Create Arm Section item for Battle
    /// </summary>
    public void CreateArmSectionItem(Side side, GLEnum.ArmSectionType sectionType)
    {
        // Creates one icon per line for a section and stores the list. Existing keys, None and
        // Transport are ignored, so a section is never doubled.
        GameObject parentObj = (side == Side.Left ? m_LeftItemParentObj : m_RightItemParentObj);
        GameObject sourceObj = side == Side.Left ? m_LeftItemObj : m_RightItemObj;
        Dictionary<GLEnum.ArmSectionType, List<BattleBoardTaticUI>> dict =  side == Side.Left ?  m_LeftItemDict : m_RightItemDict;

        if ( dict.ContainsKey(sectionType) || sectionType == GLEnum.ArmSectionType.None || sectionType == GLEnum.ArmSectionType.Transport )
            return;

        GameObject itemObj = null;
        List<BattleBoardTaticUI> itemList = new List<BattleBoardTaticUI>(); ;
        // Line counts: Cavalry and Archery get 4 icons; Infantry, SiegeUnit, Wizardry and
        // SpecialForces get 3; any other type gets 1, because the default case stops after the
        // first pass. The last icon is the spare used by SetPosition and SetRandomPosition.
        int cavalryLineNum = 4;
        int infantryLineNum = 3;
        bool isLoop = true;
        int i = 0;

        while(isLoop)
        {
            // The template is inactive, so the clone is too, and it stays inactive until its
            // fields are set.
            itemObj = GameObject.Instantiate(sourceObj);
            itemObj.SetActive(false);

            Vector3 temp = sourceObj.transform.localPosition;
            // Every line starts in the section's column at the template's y; the layout methods
            // move it later.
            temp.x = GetXPosition(side, sectionType);

            // Setting transform.parent keeps the world position, so localPosition is written after
            // reparenting.
            itemObj.transform.parent = parentObj.transform;
            itemObj.transform.localPosition = temp;

            // Add UI component
            BattleBoardTaticUI tacticUI = itemObj.AddComponent< BattleBoardTaticUI>();
            // These fields must be written before activation, because BattleBoardTaticUI.Awake
            // runs when the object becomes active and reads the depth level, side and section
            // type. Index i becomes the depth level, so later lines get higher depths: 50, 55, 60,
            // 65.
            tacticUI.m_ArmSectionType = sectionType;
            tacticUI.m_DepthLevel = i;
            tacticUI.m_Side = side;

            itemList.Add(tacticUI);
            itemObj.SetActive(true);

            // Next Line Num
            ++i;

            switch (sectionType)
            {
                case GLEnum.ArmSectionType.Infantry:
                    if (i >= infantryLineNum) isLoop = false;
                    break;
                case GLEnum.ArmSectionType.Cavalry:
                    if (i >= cavalryLineNum) isLoop = false;
                    break;
                case GLEnum.ArmSectionType.SiegeUnit:
                    if (i >= infantryLineNum) isLoop = false;
                    break;
                case GLEnum.ArmSectionType.Wizardry:
                    if (i >= infantryLineNum) isLoop = false;
                    break;
                case GLEnum.ArmSectionType.Archery:
                    if (i >= cavalryLineNum) isLoop = false;
                    break;
                case GLEnum.ArmSectionType.SpecialForces:
                    if (i >= infantryLineNum) isLoop = false;
                    break;
                default:
                    isLoop = false;
                    break;
            }
        }

        // Add cannot throw here because the key was checked at the start.
        dict.Add(sectionType, itemList);
    }

    /// <summary>
    /// Destroy ArmSection data.
    /// </summary>
    public void DestroyArmSectionItem(Side side, GLEnum.ArmSectionType sectionType)
    {
        // Destroys a section's icons and drops its key. Unknown sections and None are ignored.
        Dictionary<GLEnum.ArmSectionType, List<BattleBoardTaticUI>> dict = side == Side.Left ? m_LeftItemDict : m_RightItemDict;

        if (!dict.ContainsKey(sectionType) || sectionType == GLEnum.ArmSectionType.None)
            return;

        foreach (var item in dict[sectionType])
        {
            GameObject.Destroy(item.gameObject);
        }

        dict.Remove(sectionType);
    }

    /// <summary>
    /// Calculation tactic position.
    /// </summary>
    private float GetXPosition(Side side, GLEnum.ArmSectionType sectionType)
    {
        // Columns are 35 apart, moving outward from the template: Infantry 0 gaps, Archery 1,
        // Wizardry 2, Cavalry 3, SiegeUnit 4, SpecialForces 5; other types stay on the template.
        // The sign is -1 on the left. Example: a left template at x 0 with Cavalry gives 0 +
        // (-1)(35)(3) = -105.
        int rightSideValue = side == Side.Left ? -1 : 1;
        GameObject sourceObj = side == Side.Left ? m_LeftItemObj : m_RightItemObj;
        Vector3 sourcePosition = sourceObj.transform.localPosition;
        float gap = 35.0f;

        switch (sectionType)
        {
            case GLEnum.ArmSectionType.Infantry:
                break;

            case GLEnum.ArmSectionType.Archery:
                sourcePosition.x += rightSideValue * gap;
                break;

            case GLEnum.ArmSectionType.Wizardry:
                sourcePosition.x += rightSideValue * gap * 2.0f;
                break;

            case GLEnum.ArmSectionType.Cavalry:
                sourcePosition.x += rightSideValue * gap * 3.0f;
                break;

            case GLEnum.ArmSectionType.SiegeUnit:
                sourcePosition.x += rightSideValue * gap * 4.0f;
                break;

            case GLEnum.ArmSectionType.SpecialForces:
                sourcePosition.x += rightSideValue * gap * 5.0f;
                break;
            default:
                break;
        }

        return sourcePosition.x;
    }

    private void SetPosition(Side side, GLEnum.ArmSectionType sectionType, GLEnum.BattleFormation formation)
    {
        // Lays out a section's icons in one formation. Spacing is 30 between lines, 10 degrees of
        // tilt, a sideways step of 5 per line pair, and 10 extra spread for wide shapes.
        // addLineVec is 0, so it adds nothing.
        Dictionary<GLEnum.ArmSectionType, List<BattleBoardTaticUI>> dict = side == Side.Left ? m_LeftItemDict : m_RightItemDict;

        float ysapceVec = 30.0f;
        float upDownVec = 10.0f;
        float xSpaceVec = 5.0f;
        float addLineVec = 0;
        float xLineSpaceVec = 10.0f;

        // not exist id
        if (!dict.ContainsKey(sectionType))
            return;
        List<BattleBoardTaticUI> tacticList = dict[sectionType];

        if (tacticList != null)
        {
            int count = tacticList.Count - 1;   // Real Total Count, Last UI Disabled Data

            // Only lists of three or more icons are laid out. For shorter lists the method returns
            // before the spare is hidden, so a single-icon section stays visible as created.
            // Cavalry and Archery lay out 3 lines, the other built-in sections 2.
            if (count < 2) return;

            switch (formation)
            {
                case GLEnum.BattleFormation.None:
                    // Flat column at y 0 with no rotation.
                    for (int i = 0; i < count; ++i)
                    {
                        BattleBoardTaticUI tacticUI = tacticList[i];
                        GameObject itemObj = tacticUI.gameObject;
                        itemObj.transform.localEulerAngles = Vector3.zero;
                        tacticUI.SetIconRotation(Vector3.zero, false);

                        Vector3 temp = itemObj.transform.localPosition;
                        temp.y = 0;
                        temp.x = GetXPosition(side, sectionType);
                        itemObj.transform.localPosition = temp;
                    }
                    break;

                case GLEnum.BattleFormation.Normal:
                    {
                        
                        // This is true when the laid-out count is odd. With
                        // an odd count, the lines fan out from y = 0 as 0, -30, +30, -60. With an
                        // even count, they sit at +15 and -15.
                        bool isOddNumber = count % 2 == 1;

                        if (isOddNumber)
                        {
                            for (int i = 0; i < count; ++i)
                            {
                                BattleBoardTaticUI tacticUI = tacticList[i];
                                GameObject itemObj = tacticUI.gameObject;
                                itemObj.transform.localEulerAngles = Vector3.zero;
                                tacticUI.SetIconRotation(Vector3.zero, false);

                                Vector3 temp = itemObj.transform.localPosition;
                                int sideValue = i % 2 == 0 ? 1 : -1;
                                temp.y = ysapceVec * sideValue * ((i / 2) + (i % 2));
                                temp.x = GetXPosition(side, sectionType);
                                itemObj.transform.localPosition = temp;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < count; ++i)
                            {
                                BattleBoardTaticUI tacticUI = tacticList[i];
                                GameObject itemObj = tacticUI.gameObject;
                                itemObj.transform.localEulerAngles = Vector3.zero;
                                tacticUI.SetIconRotation(Vector3.zero, false);

                                Vector3 temp = itemObj.transform.localPosition;
                                int sideValue = i % 2 == 0 ? 1 : -1;
                                temp.y = ((ysapceVec * sideValue) / 2) + (addLineVec * sideValue);
                                temp.x = GetXPosition(side, sectionType);
                                itemObj.transform.localPosition = temp;
                            }
                        }
                    }
                    break;


                case GLEnum.BattleFormation.WideNormal:
                    {
                        // y alternates between +25 and -25 (15 plus the 10 wide spacing), so with
                        // three lines the first and third share a spot.
                        for (int i = 0; i < count; ++i)
                        {
                            BattleBoardTaticUI tacticUI = tacticList[i];
                            GameObject itemObj = tacticUI.gameObject;
                            itemObj.transform.localEulerAngles = Vector3.zero;
                            tacticUI.SetIconRotation(Vector3.zero, false);

                            Vector3 temp = itemObj.transform.localPosition;
                            int cur = i % 2 == 0 ? 1 : -1;
                            temp.y = ((ysapceVec * cur) / 2) + (xLineSpaceVec * cur);
                            temp.x = GetXPosition(side, sectionType);
                            itemObj.transform.localPosition = temp;
                        }
                    }
                    break;

                case GLEnum.BattleFormation.Surround:
                    {
                        // k = i/2 + i%2 is the line's distance from the middle (0, 1, 1, 2). Odd
                        // counts use the Normal y values and step each line back by 5 × k against
                        // the side's outward direction. The first line is untilted; the others
                        // tilt 10 degrees, with the icon turned the opposite way. Example, left
                        // side, i 1: y -30, x +5, tilt 10, icon -10.
                        bool isOddNumber = count % 2 == 1;
                        int rightSideValue = side == Side.Left ? -1 : 1;

                        if (isOddNumber)
                        {

                            for (int i = 0; i < count; ++i)
                            {
                                BattleBoardTaticUI tacticUI = tacticList[i];
                                GameObject itemObj = tacticUI.gameObject;

                                Vector3 temp = itemObj.transform.localPosition;
                                int cur = i % 2 == 0 ? 1 : -1;
                                temp.y = ysapceVec * cur * ((i / 2) + (i % 2));
                                temp.x = GetXPosition(side, sectionType);

                                temp.x -= xSpaceVec * rightSideValue * ((i / 2) + (i % 2));
                                itemObj.transform.localEulerAngles = new Vector3(0, 0, i == 0 ? 0 : upDownVec * cur * rightSideValue);
                                tacticUI.SetIconRotation(new Vector3(0, 0, -1 * upDownVec * cur * rightSideValue), false);
                                itemObj.transform.localPosition = temp;
                            }
                        }
                        else
                        {
                            // Even counts stack outward in pairs: y is +15, -15, +45, -45. Every
                            // line, including the first, is tilted, and no x step is applied.
                            for (int i = 0; i < count; ++i)
                            {
                                BattleBoardTaticUI tacticUI = tacticList[i];
                                GameObject itemObj = tacticUI.gameObject;

                                Vector3 temp = itemObj.transform.localPosition;
                                int cur = i % 2 == 0 ? 1 : -1;
                                temp.y = ((ysapceVec * cur) / 2) + (i / 2) * ysapceVec * cur + (addLineVec * cur);
                                temp.x = GetXPosition(side, sectionType);

                                itemObj.transform.localEulerAngles = new Vector3(0, 0, upDownVec * cur * rightSideValue);
                                tacticUI.SetIconRotation(new Vector3(0, 0, -1 * upDownVec * cur * rightSideValue), false);
                                itemObj.transform.localPosition = temp;
                            }
                        }
                    }
                    break;

                case GLEnum.BattleFormation.Arrow:
                    {
                        // Mirror of Surround: lines step 5 × k outward instead of back, and the
                        // tilts change sign. With an even count the 10 wide spacing is added,
                        // giving y +25, -25, +55, -55.
                        bool isOddNumber = count % 2 == 1;
                        int rightSideValue = side == Side.Left ? -1 : 1;

                        if (isOddNumber)
                        {
                            for (int i = 0; i < count; ++i)
                            {
                                BattleBoardTaticUI tacticUI = tacticList[i];
                                GameObject itemObj = tacticUI.gameObject;

                                Vector3 temp = itemObj.transform.localPosition;
                                int cur = i % 2 == 0 ? 1 : -1;
                                temp.y = ysapceVec * cur * ((i / 2) + (i % 2));
                                temp.x = GetXPosition(side, sectionType);

                                temp.x += xSpaceVec * rightSideValue * ((i / 2) + (i % 2));

                                itemObj.transform.localEulerAngles = new Vector3(0, 0, i == 0 ? 0 : -1 * upDownVec * cur * rightSideValue);
                                tacticUI.SetIconRotation(new Vector3(0, 0, upDownVec * cur * rightSideValue), false);
                                itemObj.transform.localPosition = temp;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < count; ++i)
                            {
                                BattleBoardTaticUI tacticUI = tacticList[i];
                                GameObject itemObj = tacticUI.gameObject;

                                Vector3 temp = itemObj.transform.localPosition;
                                int cur = i % 2 == 0 ? 1 : -1;
                                temp.y = ((ysapceVec * cur) / 2) + (i / 2) * ysapceVec * cur + (xLineSpaceVec * cur);
                                temp.x = GetXPosition(side, sectionType);

                                itemObj.transform.localEulerAngles = new Vector3(0, 0, -1 * upDownVec * cur * rightSideValue);
                                tacticUI.SetIconRotation(new Vector3(0, 0, upDownVec * cur * rightSideValue), false);
                                itemObj.transform.localPosition = temp;
                            }
                        }
                    }
                    break;

                case GLEnum.BattleFormation.DoubleArrow:
                    {
                        // Like WideNormal (y ±25), but every line is tilted by Arrow's even-count
                        // angle.
                        int rightSideValue = side == Side.Left ? -1 : 1;

                        for (int i = 0; i < count; ++i)
                        {
                            BattleBoardTaticUI tacticUI = tacticList[i];
                            GameObject itemObj = tacticUI.gameObject;

                            Vector3 temp = itemObj.transform.localPosition;
                            int cur = i % 2 == 0 ? 1 : -1;
                            temp.y = ((ysapceVec * cur) / 2) + (xLineSpaceVec * cur);
                            temp.x = GetXPosition(side, sectionType);

                            itemObj.transform.localEulerAngles = new Vector3(0, 0, -1 * upDownVec * cur * rightSideValue);
                            tacticUI.SetIconRotation(new Vector3(0, 0, upDownVec * cur * rightSideValue), false);
                            itemObj.transform.localPosition = temp;
                        }
                    }
                    break;

                case GLEnum.BattleFormation.BackAmbush:
                    {
                        // The sign is reversed here: left gives +1 and right -1. Only the last
                        // laid-out line, the one before the spare, moves: to x +250 on the left or
                        // -250 on the right, at y 0, turned half round with its icon reversed. The
                        // other lines keep their previous places.
                        int rightSideValue = side == Side.Left ? 1 : -1;

                        if(count > 0)
                        { 
                            BattleBoardTaticUI tacticUI = tacticList[count-1];
                            GameObject itemObj = tacticUI.gameObject;

                            Vector3 position = itemObj.transform.localPosition;
                            position.y = 0;
                            position.x = rightSideValue * 250.0f;

                            itemObj.transform.localEulerAngles = new Vector3(0, 0, -180 * rightSideValue);
                            tacticUI.SetIconRotation(new Vector3(0, 0, 180 * rightSideValue), true);
                            itemObj.transform.localPosition = position;
                        }
                    }
                    break;

                default:
                    break;
            }

            // Reached for every formation once the list has three or more icons; the last icon is
            // hidden as the spare.
            BattleBoardTaticUI hideUI = tacticList[tacticList.Count - 1];
            hideUI.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The wall layout pairs sections into three columns: Infantry/Cavalry at 1 gap,
    /// Archery/SiegeUnit at 2, Wizardry/SpecialForces at 3. The first of each pair sits at y -15
    /// and the second at +15, and y is set outright, not offset. Example: a right template at x 100
    /// with Archery gives x 170, y -15. Other types return the template position.
    /// </summary>
    private Vector3 GetWallPosition(Side side, GLEnum.ArmSectionType sectionType)
    {
        int rightSideValue = side == Side.Left ? -1 : 1;
        GameObject sourceObj = side == Side.Left ? m_LeftItemObj : m_RightItemObj;
        Vector3 sourcePosition = sourceObj.transform.localPosition;
        float gap = 35.0f;

        float ySapce = 15.0f;

        switch (sectionType)
        {
            case GLEnum.ArmSectionType.Infantry:
                sourcePosition.x += rightSideValue * gap;
                sourcePosition.y = ySapce * WallUpPosition(sectionType);
                break;

            case GLEnum.ArmSectionType.Cavalry:
                sourcePosition.x += rightSideValue * gap;
                sourcePosition.y = ySapce * WallUpPosition(sectionType);
                break;

            case GLEnum.ArmSectionType.Archery:
                sourcePosition.x += rightSideValue * gap * 2.0f; ;
                sourcePosition.y = ySapce * WallUpPosition(sectionType);
                break;

            case GLEnum.ArmSectionType.SiegeUnit:
                sourcePosition.x += rightSideValue * gap * 2.0f;
                sourcePosition.y = ySapce * WallUpPosition(sectionType);
                break;

            case GLEnum.ArmSectionType.Wizardry:
                sourcePosition.x += rightSideValue * gap * 3.0f;
                sourcePosition.y = ySapce * WallUpPosition(sectionType);
                break;

            case GLEnum.ArmSectionType.SpecialForces:
                sourcePosition.x += rightSideValue * gap * 3.0f;
                sourcePosition.y = ySapce * WallUpPosition(sectionType);
                break;
            default:
                break;
        }

        return sourcePosition;
    }

    /// <summary>
    /// Row direction for the wall layout: -1 below, +1 above, and 0 for types without a wall slot.
    /// A 0 also cancels the strategy offset in SetWallPosition.
    /// </summary>
    private int WallUpPosition(GLEnum.ArmSectionType section)
    {
        switch (section)
        {
            case GLEnum.ArmSectionType.Infantry:
            case GLEnum.ArmSectionType.Archery:
            case GLEnum.ArmSectionType.Wizardry:
                return -1;
            case GLEnum.ArmSectionType.Cavalry:
            case GLEnum.ArmSectionType.SiegeUnit:
            case GLEnum.ArmSectionType.SpecialForces:
                return 1;
            default:
                return 0;
        }
    }

    private void SetWallPosition(Side side, GLEnum.ArmSectionType sectionType, bool isStrategy)
    {
        Dictionary<GLEnum.ArmSectionType, List<BattleBoardTaticUI>> dict = side == Side.Left ? m_LeftItemDict : m_RightItemDict;

        float ysapceVec = 30.0f;

        // not exist id
        if (!dict.ContainsKey(sectionType))
            return;
        List<BattleBoardTaticUI> tacticList = dict[sectionType];

        if (tacticList != null)
        {
            // Unlike SetPosition, this count includes the spare, so every icon is placed and none
            // is hidden.
            int count = tacticList.Count;

            if (count == 0) return;

  
            for (int i = 0; i < count; ++i)
            {
                BattleBoardTaticUI tacticUI = tacticList[i];
                GameObject itemObj = tacticUI.gameObject;
                itemObj.transform.localEulerAngles = Vector3.zero;
                tacticUI.SetIconRotation(Vector3.zero, false);

                Vector3 temp = GetWallPosition(side, sectionType);

                if(isStrategy)
                {
                    // With a move, odd-index icons go 30 further in the section's row direction.
                    // Cavalry index 1 lands at 15 + 30 = 45, and Infantry index 1 at -45.
                    temp.y += (i % 2) * ysapceVec * WallUpPosition(sectionType);
                }
                   

                itemObj.transform.localPosition = temp;
            }
        }
    }
    #endregion

    #region Broken Fomation Functions
    private void SetBreakPosition()
    {
        // The right marker follows the attack formation and the left marker follows the defence
        // formation. Every icon is placed with index 0, so all icons of a section share one spot.
        m_RightBreakFormationObj.SetActive(m_BattleLogInfoData.AttackFormationID == GLEnum.HeroFormation.None);
        m_LeftBreakFormationObj.SetActive(m_BattleLogInfoData.DefenseFormationID == GLEnum.HeroFormation.None);

        foreach (var key in m_LeftItemDict.Keys)
        {
            List<BattleBoardTaticUI> unitList = m_LeftItemDict[key];

            if (unitList != null)
            {
                foreach (var item in unitList)
                {
                    GetBreakPosition(item.gameObject, Side.Left, key, m_BattleLogInfoData.AttackFormationID == GLEnum.HeroFormation.None, 0);
                }
            }
        }

        foreach (var key in m_RightItemDict.Keys)
        {
            List<BattleBoardTaticUI> unitList = m_RightItemDict[key];

            if (unitList != null)
            {
                foreach (var item in unitList)
                {
                    GetBreakPosition(item.gameObject, Side.Right, key, m_BattleLogInfoData.DefenseFormationID == GLEnum.HeroFormation.None, 0);
                }
            }
        }
    }

    /// <summary>
    /// Same base placement as SetBreakPosition, without touching the markers. Each move then places
    /// its section again with real indices, so its icons alternate between two spots. A side counts
    /// as broken when its own formation is None; left is the attack side.
    /// </summary>
    private void SetBreakStrategyUI()
    {
        List<BattleBoardTaticUI> unitList = null;

        foreach (var key in m_LeftItemDict.Keys)
        {
            if (m_LeftItemDict.TryGetValue(key, out unitList))
            {
                foreach (var item in unitList)
                {
                    GetBreakPosition(item.gameObject, Side.Left, key, m_BattleLogInfoData.AttackFormationID == GLEnum.HeroFormation.None, 0);
                }
            }
        }

        foreach (var key in m_RightItemDict.Keys)
        {
            if (m_RightItemDict.TryGetValue(key, out unitList))
            {
                foreach (var item in unitList)
                {
                    GetBreakPosition(item.gameObject, Side.Right, key, m_BattleLogInfoData.DefenseFormationID == GLEnum.HeroFormation.None, 0);
                }
            }
        }

        foreach (var strateInfo in m_StrateInfoList)
        {
            GLEnum.HeroFormation changeFormationID = strateInfo.Side == Side.Left ? m_BattleLogInfoData.AttackFormationID : m_BattleLogInfoData.DefenseFormationID;
            // The move's side picks which formation ID decides broken or intact.
            SetBreakStrategy(strateInfo.Side, strateInfo.ArmSectionType, changeFormationID == GLEnum.HeroFormation.None, true);        
        }
    }
    
    /// <summary>
    /// Places one icon for the broken-formation mode; leftSideValue is -1 on the left and +1 on the
    /// right. On a broken side, positions are fixed per section and index parity, and the tilt is
    /// applied. On an intact side, positions are offsets from the template and rotation is not
    /// written, so the icon keeps whatever rotation the caller left.
    /// </summary>
    private void GetBreakPosition(GameObject itemObj, Side side, GLEnum.ArmSectionType sectionType, bool isBreakFormation, int itemIndex)
    {
        int leftSideValue = side == Side.Left ? -1 : 1;
        GameObject sourceObj = side == Side.Left ? m_LeftItemObj : m_RightItemObj;
        Vector3 sourcePosition = sourceObj.transform.localPosition;
        // Only z is overwritten below, so when applied, x and y keep the 1 from Vector3.one.
        Vector3 zRotation = Vector3.one;
        float gap = 35.0f;
        float ysapceVec = 15.0f;

        if (isBreakFormation)
        {
            // Even and odd indexes pick one of two fixed spots. Example, left Infantry, even
            // index: x 50 × -1 = -50, y 45, tilt -20 × -1 = 20.
            bool isEvenNumber = itemIndex % 2 == 0;

            switch (sectionType)
            {
                case GLEnum.ArmSectionType.Infantry:
                    if(isEvenNumber)
                    {
                        sourcePosition.x = 50 * leftSideValue;
                        sourcePosition.y = 45;
                        zRotation.z = -20 * leftSideValue;
                    }
                    else
                    {
                        sourcePosition.x = 50 * leftSideValue;
                        sourcePosition.y = -45;
                        zRotation.z = 20 * leftSideValue;
                    }
                    break;

                case GLEnum.ArmSectionType.Cavalry:
                    if (isEvenNumber)
                    {
                        sourcePosition.x = 90 * leftSideValue;
                        sourcePosition.y = 45;
                        zRotation.z = -100 * leftSideValue;
                    }
                    else
                    {
                        sourcePosition.x = 80 * leftSideValue;
                        sourcePosition.y = -35;
                        zRotation.z = 80 * leftSideValue;
                    }
                    break;

                case GLEnum.ArmSectionType.Archery:
                    if (isEvenNumber)
                    {
                        sourcePosition.x = 110 * leftSideValue;
                        sourcePosition.y = -45;
                        zRotation.z = -25 * leftSideValue;
                    }
                    else
                    {
                        sourcePosition.x = 125 * leftSideValue;
                        sourcePosition.y = 38;
                        zRotation.z = -55 * leftSideValue;
                    }
                    break;

                case GLEnum.ArmSectionType.SiegeUnit:
                    if (isEvenNumber)
                    {
                        sourcePosition.x = 90 * leftSideValue;
                        sourcePosition.y = 13;
                        zRotation.z = -58 * leftSideValue;
                    }
                    else
                    {
                        sourcePosition.x = 130 * leftSideValue;
                        sourcePosition.y = -15;
                        zRotation.z = -130 * leftSideValue;
                    }
                    break;

                case GLEnum.ArmSectionType.Wizardry:
                    if (isEvenNumber)
                    {
                        sourcePosition.x = 155 * leftSideValue;
                        sourcePosition.y = 18;
                        zRotation.z =  -115 * leftSideValue;
                    }
                    else
                    {
                        sourcePosition.x = 145 * leftSideValue;
                        sourcePosition.y = -50;
                        zRotation.z = 70 * leftSideValue;
                    }
                    break;

                case GLEnum.ArmSectionType.SpecialForces:
                    if (isEvenNumber)
                    {
                        sourcePosition.x = 180 * leftSideValue;
                        sourcePosition.y = -25;
                        zRotation.z = 155 * leftSideValue;
                    }
                    else
                    {
                        sourcePosition.x = 173 * leftSideValue;
                        sourcePosition.y = 50;
                        zRotation.z = -155 * leftSideValue;
                    }
                    break;
                default:
                    break;
            }

            itemObj.transform.localEulerAngles = zRotation;
        }
        else
        {

            // Intact side: offsets from the template of 35 sideways and 15 up or down. Example,
            // left Infantry: x +35 on an even index and +70 on an odd one, with y -15. Archery
            // keeps the template x, with y -15 or -45.
            switch (sectionType)
            {
                case GLEnum.ArmSectionType.Infantry:
                    sourcePosition.x += -leftSideValue * gap - ((itemIndex % 2) * leftSideValue * gap);
                    sourcePosition.y -= ysapceVec;
                    break;

                case GLEnum.ArmSectionType.Cavalry:
                    sourcePosition.x += -leftSideValue * gap - ((itemIndex % 2) * leftSideValue * gap);
                    sourcePosition.y += ysapceVec;
                    break;

                case GLEnum.ArmSectionType.Archery:
                    sourcePosition.y -= ysapceVec * ((itemIndex % 2) * 2 + 1);
                    break;

                case GLEnum.ArmSectionType.SiegeUnit:
                    sourcePosition.y += ysapceVec * ((itemIndex % 2) * 2 + 1);
                    break;

                case GLEnum.ArmSectionType.Wizardry:
                    sourcePosition.x += leftSideValue * gap;
                    sourcePosition.y -= ysapceVec * ((itemIndex % 2) * 2 + 1);
                    break;

                case GLEnum.ArmSectionType.SpecialForces:
                    sourcePosition.x += leftSideValue * gap ;
                    sourcePosition.y += ysapceVec * ((itemIndex % 2) * 2 + 1);
                    break;

                default:
                    break;
            }
        }


        

        itemObj.transform.localPosition = sourcePosition;
    }

    /// <summary>
    /// Set break formation strategy on the map.
    /// </summary>
    private void SetBreakStrategy(Side side, GLEnum.ArmSectionType sectionType, bool isBreak, bool isStrategy)
    {
        // Resets rotation before placing, because the intact branch of GetBreakPosition does not
        // write it. With isStrategy false, every icon would be placed at index 0.
        Dictionary<GLEnum.ArmSectionType, List<BattleBoardTaticUI>> dict = side == Side.Left ? m_LeftItemDict : m_RightItemDict;

        // not exist id
        if (!dict.ContainsKey(sectionType))
            return;
        List<BattleBoardTaticUI> tacticList = dict[sectionType];

        if (tacticList != null)
        {
            int count = tacticList.Count;

            if (count == 0) return;

            for (int i = 0; i < count; ++i)
            {
                BattleBoardTaticUI tacticUI = tacticList[i];
                GameObject itemObj = tacticUI.gameObject;
                itemObj.transform.localEulerAngles = Vector3.zero;
                tacticUI.SetIconRotation(Vector3.zero, false);

                if (isStrategy)
                {
                    GetBreakPosition(tacticUI.gameObject, side, sectionType, isBreak, i);
                }
                else
                {
                    GetBreakPosition(tacticUI.gameObject, side, sectionType, isBreak, 0);
                }
            }
        }
    }

    // left Right random position
    private void SetRandomPosition(List<GLEnum.ArmSectionType> leftRandomList, List<GLEnum.ArmSectionType> rightRandomList)
    {
        // Shows the spare (last) icon of each listed section, fanned by its index in the list.
        // Sections without icons are skipped. A section listed twice is placed twice and keeps the
        // last spot.
        List<BattleBoardTaticUI> uiList = new List<BattleBoardTaticUI>();

        // Random for Left Strategy Position
        foreach (var key in leftRandomList)
        {
            List<BattleBoardTaticUI> itemList = null;

            if( m_LeftItemDict.TryGetValue(key, out itemList))
            {
                uiList.Add(itemList[itemList.Count-1]);
            }
        }

        // This is true for an odd number of shown spares. When it is
        // odd, the first spare sits at x = 125 and the rest alternate outward by 30: 125, 95, 155,
        // 65.
        bool isOddNumber = uiList.Count % 2 == 1;

        for (int i = 0; i < uiList.Count; ++i)
        {
            BattleBoardTaticUI uiItem = uiList[i];

            // position, rotation setting
            Vector3 controllerPos = Vector3.zero;
            // The left fan starts at -90 degrees. Odd counts tilt by 10 per step: -90, -80, -100,
            // -70. Even counts give x 110, 140, 80, 170 with angles -85, -95, -75, -105.
            int controllerRot = -90;
            if (isOddNumber)
            {
                controllerPos.x = 125 + ((i + 1) / 2) * 30 * (((i % 2) == 0 ? 1 : -1));
                controllerRot -=  ((i % 2) == 0 ? 1 : -1) * 10 * ((i + 1) / 2);
            }
            else
            {
                controllerPos.x = 125.0f + (15f * (((i % 2) == 0 ? -1 : 1)));
                controllerRot -= (int)(5.0f * (((i % 2) == 0 ? -1 : 1)));
                if (i >= 2)
                {
                    controllerPos.x += ((i % 2) == 0 ? -1 : 1) * 30;
                    controllerRot -= ((i % 2) == 0 ? -1 : 1) * 10;
                }
            }

            // y depends on the cosine of the angle's offset from -90, which Mathf.Cos takes as
            // radians. At -90 the offset is 0, so y is 5 + 40 = 45.
            controllerPos.y = Mathf.Cos((float)Mathf.Abs((int)(controllerRot + 90))) * 5.0f + 40.0f;

            uiItem.transform.localPosition = controllerPos;
            uiItem.transform.localEulerAngles = new Vector3(0, 0, controllerRot);
            uiItem.gameObject.SetActive(true);
        }

        List<BattleBoardTaticUI> rightUIList = new List<BattleBoardTaticUI>();
        // Random for Right Strategy Position
        foreach (var key in rightRandomList)
        {
            List<BattleBoardTaticUI> itemList = null;

            if (m_RightItemDict.TryGetValue(key, out itemList))
            {
                rightUIList.Add(itemList[itemList.Count - 1]);
            }
        }

        isOddNumber = rightUIList.Count % 2 == 1;
        for (int i = 0; i < rightUIList.Count; ++i)
        {
            BattleBoardTaticUI uiItem = rightUIList[i];

            // position, rotation setting
            Vector3 controllerPos = Vector3.zero;
            // The right fan mirrors the left around x 0, starting from +90 degrees. Odd counts
            // give x -125, -95, -155, -65 with angles 90, 80, 100, 70. Even counts give x -110,
            // -140, -80, -170 with angles 85, 95, 75, 105.
            int controllerRot = 90;

            if (isOddNumber)
            {
                controllerPos.x = -125 - ((i + 1) / 2) * 30 * (((i % 2) == 0 ? 1 : -1));
                controllerRot +=  ((i % 2) == 0 ? 1 : -1) * 10 * ((i + 1) / 2);
            }
            else
            {
                controllerPos.x = -125.0f - (15f * (((i % 2) == 0 ? -1 : 1)));
                controllerRot -= (int)(5.0f * (((i % 2) == 0 ? 1 : -1)));
                if (i >= 2)
                {
                    controllerPos.x -= ((i % 2) == 0 ? -1 : 1 ) * 30;
                    controllerRot -= ((i % 2) == 0 ? 1 : -1) * 10;
                }
            }

            // Same curve, measured from +90.
            controllerPos.y = Mathf.Cos((float)Mathf.Abs((int)(controllerRot - 90))) * 5.0f + 40.0f;

            uiItem.transform.localPosition = controllerPos;
            uiItem.transform.localEulerAngles = new Vector3(0, 0, controllerRot);
            uiItem.gameObject.SetActive(true);
        }
    }

    #endregion

    #region Sub Class StrateInfo, User, Strategy ItemUI, Tactic

    /// <summary>
    /// Strate Info Data
    /// </summary>
	public struct StrateInfo
    {
        /// <summary>
        /// Side whose section moves, cast from AttackFlag: 1 is Left and 0 is Right.
        /// </summary>
        public Side Side;
        public GLEnum.BattleArmStrategyType ArmStrategyType;
        /// <summary>
        /// Section to move, looked up in the item dictionaries by this key.
        /// </summary>
        public GLEnum.ArmSectionType ArmSectionType;
        /// <summary>
        /// In the open-field layout, High gives BackAmbush, and a priority number of 0 adds the
        /// section's spare to the fan.
        /// </summary>
        public GLEnum.ArmATKTGPriorityType PriorityType;

        public StrateInfo(Side side, GLEnum.ArmSectionType armSectionType, GLEnum.BattleArmStrategyType strategyType, GLEnum.ArmATKTGPriorityType priorityType)
        {
            Side = side;
            ArmSectionType = armSectionType;
            ArmStrategyType = strategyType;
            PriorityType = priorityType;
        }
    }

    /// <summary>
    /// Left Right Battle Component
    /// </summary>
    public class UserInfoUI : MonoBehaviour
    {
        private const long MAX_TOTAL_ARMCOUNT = 999999999;
        /// <summary>
        /// Vertical step between strategy rows; the third row sits 44 below the template.
        /// </summary>
        private const float STRATEGY_YGAP = 22.0f;

        // Battle Data
        public BattleLogInfoData m_BattleLogInfoData;

        /// <summary>
        /// Set by BattleBoardManager before Start; FindObject searches under it for every header
        /// child.
        /// </summary>
        public GameObject m_UserInfoObj;
        public GameObject m_StrategyParentObj;
        // Left Right Side Check
        public Side m_UserSide;

        // User Info Game Objects
        private GameObject m_UserNameLabelObj;
        private GameObject m_ArmUnitCountLabelObj;
        private GameObject m_ArmUnitProgressBarObj;
        private GameObject m_FormationSpriteObj;
        private GameObject m_FormationNameLabelObj;
        private GameObject m_StrategyItemSrcObj;

        // user falg components
        private GameObject m_FlagUIObj;
        private GameObject m_FlagSpriteObj;
        private GameObject m_MarkSpriteObj;
        
        // Data Container
        private UILabel m_UserNameLabel;
        private UILabel m_ArmUnitCountLabel;
        private UISlider m_ArmUnitProgressBar;
        private UISprite m_FormationSprite;
        private UILabel m_FormationNameLabel;
        private UISprite m_FlagSprite;
        private UISprite m_MarkSprite;

        // round check
        private int m_TurnRound = 0;

        /// <summary>
        /// Count the last committed update ended on, and the start point for interpolation.
        /// </summary>
        private long m_CurArmUnit = 0;
        /// <summary>
        /// Count at the start of the round, fixed by SetArmData; it is the progress bar's
        /// denominator.
        /// </summary>
        private long m_TotalArmUnit = 0;

        // strategy item count
        private int m_StrategyCount = 0;

        #region Public Database Functions

        /// <summary>
        /// Progress below 1 shows an in-between value without storing it. Example: current 1000,
        /// new 600 and progress 0.25 give 1000 - round(400 × 0.25) = 900, and with a total of 1000
        /// the bar reads 0.9. Progress of 1 or more stores the new count. Math.Round rounds halves
        /// to the even neighbour. Start must have run first, because the label and slider are found
        /// there.
        /// </summary>
        public void UpdateArmUnitData(float progress, long newArmUnitCnt)
        {
            long armUnitCount = 0;
            
            // change progress
            if ( progress >= 1)
            {
                m_CurArmUnit = newArmUnitCnt;
                armUnitCount = newArmUnitCnt;
            }
            else
            {
                armUnitCount = m_CurArmUnit - (long)System.Math.Round((m_CurArmUnit - newArmUnitCnt) * progress);
            }

            m_ArmUnitCountLabel.text = StringUtil.GetCountString(MAX_TOTAL_ARMCOUNT, armUnitCount);
            m_ArmUnitProgressBar.value = m_TotalArmUnit == 0 ? 0 : (float)((double)armUnitCount / (double)m_TotalArmUnit);
        }

        #endregion

        #region Strategy ItemUI Functions

        /// <summary>
        /// strategy functions
        /// </summary>
        public void ClearStrategeUI()
        {
            // The row counter resets with the rows, so the next AddStrategyUIData starts at the
            // template's y.
            GL.Inst.DestroyChildren(m_StrategyParentObj.transform);
            m_StrategyCount = 0;
        }

        public void ResetUIData()
        {
            ClearStrategeUI();
            SetArmData();
        }

        /// <summary>
        /// Add strategy UI
        /// </summary>
        public void AddStrategyUIData(GLEnum.BattleStrategyType strategyType, string infoString, string subInfoString)
        {

            // The sub text is wrapped in NGUI colour tags. On the left it follows the main text;
            // on the right it comes first.
            string descString;

            if (m_UserSide == Side.Left)
            {
                descString = "{0} [dd9c00]({1})[-]";
            }
            else
            { 
                descString = "[dd9c00]({1})[-] {0}";
            }

            string formatString = string.Format(descString, infoString, subInfoString);

            // StrategyItemUI.Start runs later and reads the type and text, so both are set before
            // the clone is activated.
            GameObject strategyItemObj = NGUITools.AddChild(m_StrategyParentObj, m_StrategyItemSrcObj);
            Vector3 position = m_StrategyItemSrcObj.transform.localPosition;
            // Rows stack downward by STRATEGY_YGAP for each row already added.
            position.y -= STRATEGY_YGAP * m_StrategyCount;
            strategyItemObj.transform.localPosition = position;

            StrategyItemUI strategeUI = strategyItemObj.AddComponent<StrategyItemUI>();
            strategeUI.m_BattleStrategyType = strategyType;

            strategeUI.m_DescString = formatString;

            strategyItemObj.SetActive(true);

            m_StrategyCount++;
        }

        #endregion

        #region Unity Functions

        // Start is called before the first frame update
        void Start()
        {
            // data initialize;
            m_TurnRound = 0;

            // m_UserInfoObj, m_StrategyParentObj, m_BattleLogInfoData and m_UserSide must be set
            // beforehand. FindObject must come before SetUIData and SetArmData, which write to the
            // components it finds.
            m_TotalArmUnit = 0;

            m_StrategyCount = 0;

            FindObject();

            SetUIData();

            SetArmData();
        }

        // 게임오브젝트 초기화
        private void FindObject()
        {
            // Paths are relative to the header root that was handed in; a missing child throws at
            // .gameObject.
            m_UserNameLabelObj = m_UserInfoObj.transform.Find("NameLabel").gameObject;
            m_ArmUnitCountLabelObj = m_UserInfoObj.transform.Find("InfoUI/AllUI/LabelOffset/CountLabel").gameObject;
            m_ArmUnitProgressBarObj = m_UserInfoObj.transform.Find("InfoUI/AllUI/ProgressBar").gameObject;
            m_FormationSpriteObj = m_UserInfoObj.transform.Find("InfoUI/Formation/FormationSprite").gameObject;
            m_FormationNameLabelObj = m_UserInfoObj.transform.Find("InfoUI/Formation/NameLabel").gameObject;
            m_FlagUIObj = m_UserInfoObj.transform.Find("InfoUI/FlagUI").gameObject;
            m_FlagSpriteObj = m_FlagUIObj.transform.Find("FlagSprite").gameObject;
            m_MarkSpriteObj = m_FlagSpriteObj.transform.Find("MarkSprite").gameObject;

            // The row template lives under the strategy parent and is hidden below;
            // AddStrategyUIData clones it.
            m_StrategyItemSrcObj = m_StrategyParentObj.transform.Find("StrategyItem").gameObject;

            // component initalize
            m_UserNameLabel = m_UserNameLabelObj.GetComponent<UILabel>();
            m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
            m_ArmUnitProgressBar = m_ArmUnitProgressBarObj.GetComponent<UISlider>();
            m_FormationSprite = m_FormationSpriteObj.GetComponent<UISprite>();
            m_FormationNameLabel = m_FormationNameLabelObj.GetComponent<UILabel>();
            m_FlagSprite = m_FlagSpriteObj.GetComponent<UISprite>();
            m_MarkSprite = m_MarkSpriteObj.GetComponent<UISprite>();

            // set atlas
            m_FormationSprite.atlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();
            UIAtlas userAtlas = GL.Inst.LoadResMgrUserSymbolAtlas();
            m_FlagSprite.atlas = userAtlas;
            m_MarkSprite.atlas = userAtlas;

            // start hidden value
            m_StrategyItemSrcObj.SetActive(false);
            // The flag stays hidden unless SetUIData finds all four flag and mark IDs.
            m_FlagUIObj.SetActive(false);
        }

        private void SetUIData()
        {
            // 유저 이름
            int heroID = m_UserSide == Side.Left ? m_BattleLogInfoData.AttackMasterHeroID : m_BattleLogInfoData.DefenseMasterHeroID;
            string userName = m_UserSide == Side.Left ? m_BattleLogInfoData.AttackNickName : m_BattleLogInfoData.DefenseNickName;

            // A hero ID of -1 or lower means no commander and shows the empty-commander message.
            // Otherwise the name is built from the hero data and the side's nickname.
            if (heroID > -1)
            {
                HeroUnitData data = DM.Inst.GetHeroUnitData(heroID);
                m_UserNameLabel.text = DM.Inst.GetHeroUnitName(data, userName);
            }
            else
            {
                m_UserNameLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleCommanderEmpty);
            }

            // 진형
            if (m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None)
            {
                // 이상 형태의 진형
                if (m_BattleLogInfoData.IsExceptionFormation())
                {
                    // With terrain None, IsExceptionFormation decides the label: each side gets
                    // one of two fixed button strings, together with the exception sprite for
                    // false.
                    m_FormationNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_UserSide == Side.Left ? GLEnum.ButtonStringType.FormationTwinDragon : GLEnum.ButtonStringType.FormationWildBeast);
                }
                else
                {
                    m_FormationNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_UserSide == Side.Left ? GLEnum.ButtonStringType.FormationGrandMaster : GLEnum.ButtonStringType.FormationGodOfWar);
                }

                m_FormationSprite.spriteName = SNConst.GetFormationExceptionType(false);
            }
            else
            {
                GLEnum.HeroFormation formationID = m_UserSide == Side.Left ? m_BattleLogInfoData.AttackFormationID : m_BattleLogInfoData.DefenseFormationID;
                // if this value is none then settiong destory UI
                if (formationID == GLEnum.HeroFormation.None)
                {
                    // A None formation on this side shows the destroyed label and sprite; the
                    // board's broken-formation check uses the same None test.
                    m_FormationNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FormationDestroy);
                    m_FormationSprite.spriteName = SNConst.GetFormationExceptionType(true);
                }
                else
                {
                    FormationData data = DM.Inst.GetFormationData(formationID);
                    m_FormationNameLabel.text = data.Title;
                    m_FormationSprite.spriteName = data.ProfileSpriteName;
                }
            }

            // User Flag mark Data
            int flagID = m_UserSide == Side.Left ? m_BattleLogInfoData.AttackFlagID : m_BattleLogInfoData.DefenseFlagID;
            int flagColorID = m_UserSide == Side.Left ? m_BattleLogInfoData.AttackFlagColorID : m_BattleLogInfoData.DefenseFlagColorID;
            int markID = m_UserSide == Side.Left ? m_BattleLogInfoData.AttackMarkID : m_BattleLogInfoData.DefenseMarkID;
            int markColorID = m_UserSide == Side.Left ? m_BattleLogInfoData.AttackMarkColorID : m_BattleLogInfoData.DefenseMarkColorID;


            // Any ID of -1 hides the whole flag; all four IDs are needed to draw both sprites.
            bool isDraw = !(flagID == -1 || flagColorID == -1 || markID == -1 || markColorID == -1);
            if( isDraw )
            {
                m_FlagSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Flag, flagID, markID);
                m_FlagSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Flag, flagColorID, markColorID);

                m_MarkSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Mark, flagID, markID);
                m_MarkSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Mark, flagColorID, markColorID);
            }

            m_FlagUIObj.SetActive(isDraw);
        }

        private void SetArmData()
        {
            // m_TurnRound is only ever set to 0 in this class, so this always reads round index 0.
            // A null round leaves the labels as they were.
            BattleLogInfoData.BattleRoundData roundData = m_BattleLogInfoData.GetBattleRoundData(m_TurnRound);

            // null data is break
            if (roundData == null) return;

            // Corps total data for Count
            m_CurArmUnit = roundData.GetCorpsTotalArmUnit((int)m_UserSide);
            // Current and total start equal, so the bar begins full unless the side has no units.
            m_TotalArmUnit = m_CurArmUnit;

            m_ArmUnitCountLabel.text = StringUtil.GetCountString(MAX_TOTAL_ARMCOUNT, m_TotalArmUnit);
            m_ArmUnitProgressBar.value = m_TotalArmUnit == 0 ? 0 : 1;
        }

        #endregion
    }

    /// <summary>
    /// Battle Strategy Item
    /// </summary>
    private class StrategyItemUI : MonoBehaviour
    {
        /// <summary>
        /// Both are set by AddStrategyUIData before the object is activated; Start copies them to
        /// the label and icon.
        /// </summary>
        public GLEnum.BattleStrategyType m_BattleStrategyType;
        public string m_DescString;

        // GameObject
        private GameObject m_IconSpriteObj;
        private GameObject m_DescLabelObj;

        // component
        private UISprite m_IconSprite;
        private UILabel m_DescLabel;

        // Start is called before the first frame update
        void Start()
        {
            FindGameObjects();

            SetUIData();
        }

        private void FindGameObjects()
        {
            m_IconSpriteObj = this.transform.Find("IconSprite").gameObject;
            m_DescLabelObj = this.transform.Find("LabelOffset/DescLabel").gameObject;

            m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
            m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
        }

        private void SetUIData()
        {
            m_DescLabel.text = m_DescString;
            m_IconSprite.spriteName = SNConst.GetBattleStrategyIconSpriteName(m_BattleStrategyType);
        }
    }

    /// <summary>
    /// Tactic UI
    /// </summary>
    
    private class BattleBoardTaticUI : MonoBehaviour
    {
        private const int DEFAULT_DEPTH = (int)50;
        private const int LEVEL_DEPTH_TERM = (int)5;

        public GLEnum.ArmSectionType m_ArmSectionType;
        public int m_DepthLevel;
        public Side m_Side;

        // GameObject
        private GameObject m_IconSpriteObj;
        private GameObject m_BGSpriteObj;

        // Component
        private UISprite m_IconSprite;
        private UISprite m_BGSprite;

        /// <summary>
        /// Runs when CreateArmSectionItem activates the clone, after it has set the side, section
        /// and depth level.
        /// </summary>
        private void Awake()
        {
            FindGameObject();

            InitScripts();
        }

        public void SetIconRotation(Vector3 rotationVector, bool isReverse)
        {
            // Left icons are mirrored by 180 on y, and isReverse flips that, so BackAmbush gives
            // left icons 0 and right icons 180. The caller's y is replaced.
            rotationVector.y = m_Side == Side.Left ^ isReverse ? 180 : 0;
            m_IconSpriteObj.transform.localEulerAngles = rotationVector;
        }

        private void FindGameObject()
        {
            m_IconSpriteObj = this.transform.Find("IconSprite").gameObject;
            m_BGSpriteObj = this.transform.Find("BGSprite").gameObject;

            m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
            m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();

            int depth = DEFAULT_DEPTH + LEVEL_DEPTH_TERM * m_DepthLevel;
            m_BGSprite.depth = depth;
            m_IconSprite.depth = depth + 1;

            m_IconSpriteObj.transform.localEulerAngles = new Vector3(0, m_Side == Side.Left ? 180 : 0, 0);
        }

        private void InitScripts ()
        {
            m_IconSprite.spriteName = SNConst.GetArmMarkSpriteName(m_ArmSectionType);
        }
    }
    #endregion



    /// <summary>
    /// Right is 0 and Left is 1. These numbers are used as corps indexes and matched against
    /// AttackFlag, so reordering the members changes their meaning.
    /// </summary>
    public enum Side { Right, Left }
}
