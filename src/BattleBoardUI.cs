
/*
 * Builds the battle board for one battle log: hero portrait icons laid out by formation on a left
 * (attacker) and right (defender) side, plus a column of strategy lines for each side. Awake
 * caches the shared battle log data from DM.Inst, builds the formation position table and hides
 * the template objects that icons and lines are cloned from. SetStrategyUIData turns a turn's log
 * into strategy lines through AddStrategyUIData. ShowBatchedItemUI starts a coroutine that fades
 * in the hero icons one by one through SetHeroItem and then calls m_InitCompleteCallback. The
 * right side reuses each formation's rows with x negated, mirroring the left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleBoardUI : MonoBehaviour
{
	//*** constant
	private const float ICON_XGAP = 40.0f;
	/// <summary>
	/// Formation table values are in these gap units; SetHeroItem multiplies x and y by them, so a
	/// table value of 1.875 becomes a local offset of 75.
	/// </summary>
	private const float ICON_YGAP = 40.0f;

	//*** public var
	public Action m_InitCompleteCallback;

	//*** private var
	private GameObject m_WallSpriteObj;

	private GameObject m_LeftSideUIObj;
	/// <summary>
	/// HeroUI under each side is an inactive template; SetHeroItem clones it into that side's
	/// Formation object for each hero icon.
	/// </summary>
	private GameObject m_LeftHeroUISrcObj;
	private GameObject m_LeftFormationObj;

	private GameObject m_RightSideUIObj;
	private GameObject m_RightHeroUISrcObj;
	private GameObject m_RightFormationObj;

	/// <summary>
	/// Parents of each side's strategy lines; the StrategyItem template and the lines cloned from
	/// it sit beneath them.
	/// </summary>
	private GameObject m_LeftStrategyItemUIObj;
	private GameObject m_LeftStrategyItemSrcObj;
	private GameObject m_RightStrategyItemUIObj;
	private GameObject m_RightStrategyItemSrcObj;

	private BattleLogInfoData m_BattleLogInfoData;
		
	/// <summary>
	/// Lines added so far on each side, in order; AddStrategyUIData uses the count to stack each
	/// new line below the earlier ones.
	/// </summary>
	private List<BattleBoardStrategyItemUI> m_LeftStrategyItemUIList;
	private List<BattleBoardStrategyItemUI> m_RightStrategyItemUIList;

	/// <summary>
	/// Keyed by formation; each value holds ten rows of (x, y) in icon-gap units, where row 0 is
	/// the master hero's slot and rows 1 to 9 are for the other heroes.
	/// </summary>
	Dictionary<GLEnum.HeroFormation, float[,]> m_FomationPos;

	void Awake()
	{
		// Keeps a reference to the shared log data, so later calls read whatever DM.Inst holds by
		// then; the callback is reset here, so a caller must assign it after Awake has run.
		m_BattleLogInfoData = DM.Inst.BattleLogInfoData;
		m_InitCompleteCallback = null;

		// Every formation ShowBoardItemUI can look up, including Siege (forced when TerrainType is
		// None) and None, needs an entry here, because the dictionary indexer throws
		// KeyNotFoundException for a missing key.
		m_FomationPos = new  Dictionary<GLEnum.HeroFormation, float[,]>() { 
			{GLEnum.HeroFormation.NoFormation, new float[,] { { 0.5f, 0.0f }, { 1.875f, 1.0f }, { 1.875f, -1.0f }, { 1.5f, 0.0f }, { 0.0f, 1.0f }, { 0.0f, -1.0f }, { -0.5f, 0.0f }, { -1.5f, 1.0f }, { -1.5f, 0.0f }, { -1.5f, -1.0f } }}, 
			{GLEnum.HeroFormation.Wedge, new float[,] { {0.0f, 0.0f}, {2.0f, 0.0f}, {1.0f, 0.5f}, {1.0f, -0.5f}, {-0.5f, 1.0f}, {-1.0f, 0.0f}, {-0.5f, -1.0f}, {-1.5f, 1.25f}, {-1.5f, 0.0f}, {-1.5f, -1.25f}}}, 
			{GLEnum.HeroFormation.Lure, new float[,] { { 0.25f, 0.0f }, { 2.0f, 1.0f }, { 2.0f, -1.0f }, { 1.0f, 1.0f }, { 1.0f, -1.0f }, { 0.0f, 1.0f }, { 0.0f, -1.0f }, { -1.0f, 0.75f }, { -1.0f, -0.75f }, { -1.5f, 0.0f } }}, 
			{GLEnum.HeroFormation.Cross, new float[,] { { 0.0f, 0.0f }, { 2.0f, 0.0f }, { 1.0f, 0.875f }, { 1.0f, 0.0f }, { 1.0f, -0.875f }, { 0.0f, 1.25f }, { 0.0f, -1.25f }, { -1.0f, 0.0f }, { -2.0f, 0.75f }, { -2.0f, -0.75f } }}, 
			{GLEnum.HeroFormation.Wing, new float[,] { { 1.0f, -0.25f }, { 2.0f, 1.0f }, { 1.25f, 1.0f }, { 1.5f, 0.375f }, { 0.75f, 0.375f }, { 0.25f, -0.25f }, { 0.5f, -0.875f }, { -0.25f, -0.875f }, { 0f, -1.5f }, { -0.75f, -1.5f } }}, 
			{GLEnum.HeroFormation.Mallet, new float[,] { { 0.5f, 0.0f }, { 2.0f, 0.0f }, { 1.375f, 0.625f }, { 1.375f, -0.625f }, { 1.25f, 0.0f }, { 0.75f, 1.25f }, { 0.75f, -1.25f }, { -0.25f, 0.0f }, { -1.0f, 0.0f }, { -1.75f, 0.0f } }}, 
			{GLEnum.HeroFormation.Sniper, new float[,] { { 0.75f, 0.0f }, { 2.0f, 1.0f }, { 2.0f, -1.0f }, { 1.25f, 0.75f }, { 1.25f, -0.75f }, { 0.0f, 0.0f }, { -0.5f, 0.75f }, { -0.5f, -0.75f }, { -1.25f, 1.0f }, { -1.25f, -1.0f } }}, 
			{GLEnum.HeroFormation.Quick, new float[,] { { 1.25f, 0.0f }, { 2.0f, 0.0f }, { 1.5f, 1.0f }, { 1.5f, -1.0f }, { 0.25f, 1.0f }, { 0.5f, 0.0f }, { 0.25f, -1.0f }, { -1.0f, 1.0f }, { -0.75f, 0.0f }, { -1.0f, -1.0f } }}, 
			{GLEnum.HeroFormation.Guard, new float[,] { { 0.5f, 0.0f }, { 2.0f, 0.0f }, { 1.0f, 0.75f }, { 1.0f, -0.75f }, { 0.0f, 1.25f }, { 0.0f, -1.25f }, { -0.5f, 0.0f }, { -1.0f, 0.75f }, { -1.0f, -0.75f }, { -2.0f, 0.0f } }}, 
			{GLEnum.HeroFormation.Delivery, new float[,] { { 0.5f, 0.0f }, { 2.0f, 0.0f }, { 2.0f, 1.0f }, { 2.0f, -1.0f }, { 1.25f, 0.0f }, { -0.25f, 0.0f }, { -1.0f, 0.0f }, { -1.75f, 0.0f }, { -1.75f, 1.0f }, { -1.75f, -1.0f } }}, 
			{GLEnum.HeroFormation.Siege, new float[,] { { 0.0f, 0.375f }, { 2.0f, 1.125f }, { 2.0f, 0.375f }, { 2.0f, -0.375f }, { 2.0f, -1.125f }, { 1.0f, 1.125f }, { 1.0f, 0.375f }, { 1.0f, -0.375f }, { 1.0f, -1.125f }, { 0.0f, -0.375f } }}, 
			{GLEnum.HeroFormation.None, new float[,] { { 0.0f, 0.25f}, { 2.0f, 1.125f}, { 1.375f, 0.625f}, { 1.625f, -1.0f}, { 0.625f, 0.75f}, { 0.625f, -0.375f}, { 0.25f, -1.125f}, { -0.875f, 0.625f}, { -0.75f, -0.125f}, { -1.125f, -1.125f}}}, 
		};

		m_LeftStrategyItemUIList = new List<BattleBoardStrategyItemUI>();
		m_RightStrategyItemUIList = new List<BattleBoardStrategyItemUI>();

		FindGameObject();
	}

	/// <summary>
	/// Child paths are fixed; if one is missing, transform.Find returns null and the .gameObject
	/// access throws. The templates are hidden so only their clones show, and the wall stays hidden
	/// until ShowBatchedItemUI or ShowWall turns it on.
	/// </summary>
	void FindGameObject()
	{
		m_WallSpriteObj = transform.Find("Anchor_TM/WallSprite").gameObject;

		m_LeftSideUIObj = transform.Find("LeftSide").gameObject;
		m_LeftHeroUISrcObj = m_LeftSideUIObj.transform.Find("HeroUI").gameObject;
		m_LeftFormationObj = m_LeftSideUIObj.transform.Find("Formation").gameObject;

		m_RightSideUIObj = transform.Find("RightSide").gameObject;
		m_RightHeroUISrcObj = m_RightSideUIObj.transform.Find("HeroUI").gameObject;
		m_RightFormationObj = m_RightSideUIObj.transform.Find("Formation").gameObject;

		m_LeftStrategyItemUIObj = transform.Find("Anchor_TL/LeftStrategy").gameObject;
		m_LeftStrategyItemSrcObj = m_LeftStrategyItemUIObj.transform.Find("StrategyItem").gameObject;
		m_RightStrategyItemUIObj = transform.Find("Anchor_TR/RightStrategy").gameObject;
		m_RightStrategyItemSrcObj = m_RightStrategyItemUIObj.transform.Find("StrategyItem").gameObject;

		m_LeftHeroUISrcObj.SetActive(false);
		m_RightHeroUISrcObj.SetActive(false);
		m_LeftStrategyItemSrcObj.SetActive(false);
		m_RightStrategyItemSrcObj.SetActive(false);
		m_WallSpriteObj.SetActive(false);
	}

	/// <summary>
	/// Called at the end of ShowBoardItemUI, after the last hero icon has been placed.
	/// </summary>
	void CompleteCallback()
	{
		if ( m_InitCompleteCallback != null )
			m_InitCompleteCallback();
	}

	/// <summary>
	/// Removes only the strategy lines; hero icons created by ShowBoardItemUI stay in place.
	/// </summary>
	public void ClearUIData()
	{
		ClearStrategyUIData();
	}

	public void CreateArmSectionItem(GLEnum.BattleAttackFlag attackFlag, GLEnum.ArmSectionType sectionType)
	{
	}

	public void DestroyArmSectionItem(GLEnum.BattleAttackFlag attackFlag, GLEnum.ArmSectionType sectionType)
	{
	}

	/// <summary>
	/// Rebuilds both strategy columns for one turn's log. It clears them first, then adds an
	/// optional round line, one line for each arm-section condition that is met, and one for each
	/// qualifying commander skill. That order is also the top-to-bottom order on screen.
	/// </summary>
	public void SetStrategyUIData(BattleLogInfoData.BattleLogData logData)
	{
		ClearStrategyUIData();

		// 영지 공격시, 라운드 추가처리 하는 장수가 있는 경우 (Turn 로그에 없는 효과이어서 강제로 상점)
		if ( m_BattleLogInfoData.BattleRoundCountUserID != -1 )
		{
			// A round-count user ID of -1 skips this block. Otherwise a positive
			// BattleRoundCountPlus is formatted into the append-round message, and zero or less
			// uses the no-append message.
			string plusRound;
			if ( m_BattleLogInfoData.BattleRoundCountPlus > 0 )
				plusRound = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyAppendRound), m_BattleLogInfoData.BattleRoundCountPlus);
			else
				plusRound = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyNoAppendRound);
			
			// The line goes to the attacker column when the round-changing user is the attacker,
			// and to the defender column for any other ID.
			if ( m_BattleLogInfoData.AttackUserID == m_BattleLogInfoData.BattleRoundCountUserID )
				AddStrategyUIData(GLEnum.BattleAttackFlag.Attacker, GLEnum.BattleStrategyType.DominationRound, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyRound), plusRound);
			else
				AddStrategyUIData(GLEnum.BattleAttackFlag.Defence, GLEnum.BattleStrategyType.DominationRound, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyRound), plusRound);
		}

		// 병종진영 상성에 따른 효과
		foreach ( BattleLogInfoData.TurnATKStrategyData turnATKStrategyData in logData.TurnATKStrategyDataList )
		{
			// An unknown arm section is logged and skipped, so the remaining entries still show.
			ArmSectionData armSectionData = DM.Inst.GetArmSectionData(turnATKStrategyData.ATKArmSection);
			if ( armSectionData == null )
			{
				GL.Inst.DebugLogWarning(turnATKStrategyData.ATKArmSection + " ATKArmSection null");
				continue;
			}
			
			// Only entries with ATKCondition equal to 1 produce a line; any other value adds
			// nothing.
			if ( turnATKStrategyData.ATKCondition == 1 ) // 진형발생조건 충족
			{
				GLEnum.MessageStringType messageStringType = GLEnum.MessageStringType.None;
				bool isMsgExist = true;
				// Only the five listed arm types have a message; any other type sets isMsgExist to
				// false and adds no line.
				switch ( armSectionData.ATKCondASectionType1 )
				{
					case GLEnum.ArmSectionType.Infantry:
						messageStringType = GLEnum.MessageStringType.BattleStrategyInfantry;
						break;
					case GLEnum.ArmSectionType.Cavalry:
						messageStringType = GLEnum.MessageStringType.BattleStrategyCavalry;
						break;
					case GLEnum.ArmSectionType.Archery:
						messageStringType = GLEnum.MessageStringType.BattleStrategyArchery;
						break;
					case GLEnum.ArmSectionType.SiegeUnit:
						messageStringType = GLEnum.MessageStringType.BattleStrategySiegeUnit;
						break;
					case GLEnum.ArmSectionType.Wizardry:
						messageStringType = GLEnum.MessageStringType.BattleStrategyWizard;
						break;
					default:
						isMsgExist = false;
						break;
				}

				if ( isMsgExist == true )
				{ 
					// The arm-section type is cast straight to BattleStrategyType, so its numeric
					// value selects the line's icon; the arm section's effect name becomes the
					// bracketed sub-text.
					AddStrategyUIData((GLEnum.BattleAttackFlag)turnATKStrategyData.AttackFlag, (GLEnum.BattleStrategyType)armSectionData.ATKCondASectionType1
									, GL.Inst.LocalStringMgr.GetMessageString(messageStringType), armSectionData.GetATKStrategyEffectName());
				}
			}
		}

		// 영웅 스킬 발동
		foreach ( BattleLogInfoData.TurnCommanderSkillData turnCommanderSkillData in logData.TurnCommanderSkillDataList )
		{
			HeroSkillData heroSkillData = DM.Inst.GetHeroSkillData(turnCommanderSkillData.SkillID);

			// Only skills whose Probability is at least 1 get a line, with the skill name as
			// sub-text.
			if ( heroSkillData.Probability >= 1 )
			{
				AddStrategyUIData((GLEnum.BattleAttackFlag)turnCommanderSkillData.AttackFlag, GLEnum.BattleStrategyType.Commander
								  , GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleStrategyCommander), heroSkillData.Name);
			}
		}
	}

	/// <summary>
	/// Destroys the line objects under both parents and empties both lists, so the next
	/// AddStrategyUIData starts again at the top position.
	/// </summary>
	void ClearStrategyUIData()
	{
		GL.Inst.DestroyChildren(m_LeftStrategyItemUIObj.transform);
		GL.Inst.DestroyChildren(m_RightStrategyItemUIObj.transform);

		m_LeftStrategyItemUIList.Clear();
		m_RightStrategyItemUIList.Clear();
	}

	/// <summary>
	/// Uses Unity's object test, so nothing happens while the wall reference is unset or after the
	/// object is destroyed.
	/// </summary>
	public void ShowWall(bool isShow)
	{
		if ( m_WallSpriteObj )
			m_WallSpriteObj.SetActive(isShow);
	}

	/// <summary>
	/// Picks the list, parent and template for the side: Attacker goes left, and any other flag
	/// goes right.
	/// </summary>
	void AddStrategyUIData(GLEnum.BattleAttackFlag attackFlag, GLEnum.BattleStrategyType strategyType, string infoString, string subInfoString)
	{ 
		List<BattleBoardStrategyItemUI> strategyItemUIList = attackFlag == GLEnum.BattleAttackFlag.Attacker ? m_LeftStrategyItemUIList : m_RightStrategyItemUIList;
		GameObject strategyItemUIObj = attackFlag == GLEnum.BattleAttackFlag.Attacker ? m_LeftStrategyItemUIObj : m_RightStrategyItemUIObj;
		GameObject strategyItemSrcObj = attackFlag == GLEnum.BattleAttackFlag.Attacker ? m_LeftStrategyItemSrcObj : m_RightStrategyItemSrcObj;

		GameObject strategyItemObj = GameObject.Instantiate(strategyItemSrcObj);
		strategyItemObj.SetActive(false);
		strategyItemObj.transform.parent = strategyItemUIObj.transform;
		Vector3 itemPos = strategyItemSrcObj.transform.localPosition;
		// Each line sits 22 units below the previous one: with two lines already in the list, the
		// third is placed 44 below the template's position.
		itemPos.y -= 22 * strategyItemUIList.Count;
		strategyItemObj.transform.localPosition = itemPos;

		string descString;
		// The attacker text shows the info first and the colored, bracketed sub-info after it; the
		// defender text puts the colored part first.
		if ( attackFlag == GLEnum.BattleAttackFlag.Attacker )
			descString = string.Format("{0} [dd9c00]({1})[-]", infoString, subInfoString);
		else
			descString = string.Format("[dd9c00]({1})[-] {0}", infoString, subInfoString);

		// The clone is still inactive when the component is added, so Unity defers its Awake until
		// activation. The type and text are set before SetActive(true), and that Awake reads them
		// to fill the label and icon.
		BattleBoardStrategyItemUI strategyItemUI = strategyItemObj.AddComponent<BattleBoardStrategyItemUI>();
		strategyItemUI.m_BattleStrategyType = strategyType;
		strategyItemUI.m_DescString = descString;
		strategyItemObj.SetActive(true);

		strategyItemUIList.Add(strategyItemUI);
	}

	public void ShowBatchedItemUI()
	{
		// The wall shows only when TerrainType is None, the same case that forces the Siege
		// formation, and only while the wall's hit points are above zero.
		m_WallSpriteObj.SetActive(m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None && m_BattleLogInfoData.DefenseWallHitPoint > 0);
		StartCoroutine(ShowBoardItemUI());
	}

	/// <summary>
	/// Places both masters at row 0 at once and waits 0.2 s. It then adds the attacker's other
	/// heroes, then the defender's, one every 0.2 s, and finally calls CompleteCallback.
	/// </summary>
	IEnumerator ShowBoardItemUI() // positionData는 Battle 초기 로그의 순서이기때문에 rowData를 받을시 이미 정렬되어 있음
	{
		GLEnum.HeroFormation atkFormationType = GLEnum.HeroFormation.None;
		GLEnum.HeroFormation defFormationType = GLEnum.HeroFormation.None;

		// TerrainType None forces Siege on both sides; otherwise each side's formation comes from
		// the log.
		if ( m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None )
		{
			atkFormationType = GLEnum.HeroFormation.Siege;
			defFormationType = GLEnum.HeroFormation.Siege;
		}
		else
		{
			atkFormationType = m_BattleLogInfoData.AttackFormationID;
			defFormationType = m_BattleLogInfoData.DefenseFormationID;
		}

		float[,] atkFormationPosList = m_FomationPos[atkFormationType];
		float[,] defFormationPosList = m_FomationPos[defFormationType];

		HeroUnitData heroData = null;

		// 공격측 master
		heroData = DM.Inst.GetHeroUnitData(m_BattleLogInfoData.AttackMasterHeroID);
		SetHeroItem(heroData, new Vector2(atkFormationPosList[0, 0], atkFormationPosList[0, 1]), m_LeftHeroUISrcObj, m_LeftFormationObj);

		// 방어측 master
		heroData = DM.Inst.GetHeroUnitData(m_BattleLogInfoData.DefenseMasterHeroID);
		// The defender's x is negated to mirror the table onto the right side: a row with x 2.0
		// lands at local x 80 on the left and -80 on the right.
		SetHeroItem(heroData, new Vector2(-defFormationPosList[0, 0], defFormationPosList[0, 1]), m_RightHeroUISrcObj, m_RightFormationObj);

		yield return new WaitForSeconds(0.2f);

		// 공격측 Left Board
		if ( atkFormationType == GLEnum.HeroFormation.Siege ||
			 atkFormationType == GLEnum.HeroFormation.None ) // 수성:아무 진형
		{
			// For Siege and None, the side's non-master heroes fill rows 1, 2, 3 and so on, in
			// hero-list order.
			int posIndex = 1;
			foreach ( BattleLogInfoData.BattleLogHeroData heroLogData in m_BattleLogInfoData.BattleLogHeroList )
			{
				if ( heroLogData.AttackFlag == (byte)GLEnum.BattleAttackFlag.Attacker )
				{
					if ( heroLogData.HeroID != m_BattleLogInfoData.AttackMasterHeroID )
					{
						heroData = DM.Inst.GetHeroUnitData(heroLogData.HeroID);
						SetHeroItem(heroData, new Vector2(atkFormationPosList[posIndex, 0], atkFormationPosList[posIndex, 1]), m_LeftHeroUISrcObj, m_LeftFormationObj);
						yield return new WaitForSeconds(0.2f);
						// The index advances even when SetHeroItem skips a hero that has no data,
						// so that slot stays empty.
						posIndex++;
					}
				}

				// Stops once rows 1 to 9 are used; any further heroes on this side are not shown.
				if ( posIndex >= atkFormationPosList.GetLength(0) )
					break;
			}
		}
		else // 그 외 진형
		{
			foreach ( BattleLogInfoData.BattleLogPositionData positionData in m_BattleLogInfoData.BattleLogPositionList )
			{
				if ( positionData.AttackFlag == (byte)GLEnum.BattleAttackFlag.Attacker )
				{
					heroData = DM.Inst.GetHeroUnitData(positionData.HeroID);
					// Row PositionID + 1 is used because row 0 belongs to the master, so
					// PositionID 0 takes row 1. With ten rows, a PositionID of 9 or more is logged
					// and skipped.
					if ( atkFormationPosList.GetLength(0) <= positionData.PositionID + 1 )
					{
						GL.Inst.DebugLogWarning(heroData == null ? positionData.HeroID.ToString() : heroData.Name + " Out of Position : " + positionData.PositionID);
						continue;
					}

					Vector2 pos = new Vector2(atkFormationPosList[positionData.PositionID + 1, 0], atkFormationPosList[positionData.PositionID + 1, 1]);
					SetHeroItem(heroData, pos, m_LeftHeroUISrcObj, m_LeftFormationObj);
					yield return new WaitForSeconds(0.2f);
				}
			}
		}

		// 방어측 Right Board
		if ( defFormationType == GLEnum.HeroFormation.Siege || 
			 defFormationType == GLEnum.HeroFormation.None ) // 수성:아무 진형 => 방어측 위치 모름
		{
			// Same sequential fill as the attacker side, using the defender's master ID and
			// mirrored rows.
			int posIndex = 1;
			foreach ( BattleLogInfoData.BattleLogHeroData heroLogData in m_BattleLogInfoData.BattleLogHeroList )
			{
				if ( heroLogData.AttackFlag == (byte)GLEnum.BattleAttackFlag.Defence )
				{
					if ( heroLogData.HeroID != m_BattleLogInfoData.DefenseMasterHeroID )
					{
						heroData = DM.Inst.GetHeroUnitData(heroLogData.HeroID);
						SetHeroItem(heroData, new Vector2(-defFormationPosList[posIndex, 0], defFormationPosList[posIndex, 1]), m_RightHeroUISrcObj, m_RightFormationObj);
						yield return new WaitForSeconds(0.2f);
						posIndex++;
					}
				}

				if ( posIndex >= defFormationPosList.GetLength(0) )
					break;
			}
		}
		else // 그 외 진형
		{
			foreach ( BattleLogInfoData.BattleLogPositionData positionData in m_BattleLogInfoData.BattleLogPositionList )
			{
				if ( positionData.AttackFlag == (byte)GLEnum.BattleAttackFlag.Defence )
				{
					heroData = DM.Inst.GetHeroUnitData(positionData.HeroID);
					// Same bounds rule as the attacker side: a PositionID of 9 or more is logged
					// and skipped.
					if ( defFormationPosList.GetLength(0) <= positionData.PositionID + 1 )
					{
						GL.Inst.DebugLogWarning(heroData == null ? positionData.HeroID.ToString() : heroData.Name + " Out of Position : " + positionData.PositionID);
						continue;
					}
					
					Vector2 pos = new Vector2(-defFormationPosList[positionData.PositionID + 1, 0], defFormationPosList[positionData.PositionID + 1, 1]);
					SetHeroItem(heroData, pos, m_RightHeroUISrcObj, m_RightFormationObj);
					yield return new WaitForSeconds(0.2f);
				}
			}
		}

		CompleteCallback();
	}

	/// <summary>
	/// Does nothing for null hero data. Otherwise it clones the inactive template under the side's
	/// Formation object and scales the table position by the gaps; z stays 0 from the Vector2
	/// argument. The icon starts fully transparent with a 0.5 s fade to full alpha, and it is
	/// activated last so it appears only once its sprite and tween are set.
	/// </summary>
	void SetHeroItem(HeroUnitData heroData, Vector3 pos, GameObject itemSrc, GameObject itemParent)
	{
		if ( heroData == null )
			return;

		GameObject item = UnityEngine.Object.Instantiate(itemSrc) as GameObject;
		item.transform.parent = itemParent.transform;
		pos.x = pos.x * ICON_XGAP;
		pos.y = pos.y * ICON_YGAP;
		item.transform.localPosition = pos;
		// Assigning transform.parent keeps world scale, so the local scale is reset to one
		// afterwards.
		item.transform.localScale = Vector3.one;

		GameObject heroProfileSpriteObj = item.transform.Find("HeroProfileSprite").gameObject;
		UISprite heroProfileUISprite = heroProfileSpriteObj.GetComponent<UISprite>();

		UIWidget fadeWidget = item.GetComponent<UIWidget>();
		fadeWidget.alpha = 0.0f;
		// The atlas is chosen by the profile sprite name before that same name is set as the
		// sprite.
		heroProfileUISprite.atlas = GL.Inst.LoadResMgrHeroProfileAtlas(heroData.ProfileSpriteName);
		heroProfileUISprite.spriteName = heroData.ProfileSpriteName;

		TweenAlpha tweenAlpha = item.AddComponent<TweenAlpha>();
		tweenAlpha.from = 0.0f;
		tweenAlpha.to = 1.0f;
		tweenAlpha.duration = 0.5f;
		item.SetActive(true);
	}

	// strategy item Script
	private class BattleBoardStrategyItemUI : MonoBehaviour
	{
		/// <summary>
		/// Both fields must be set before the object first becomes active; Awake reads them once,
		/// and later changes are not shown.
		/// </summary>
		public GLEnum.BattleStrategyType m_BattleStrategyType;
		public string m_DescString;
		
		private GameObject m_IconSpriteObj;
		private GameObject m_DescLabelObj;
		
		private UISprite m_IconSprite;
		private UILabel m_DescLabel;

		void Awake()
		{
			FindGameObjects();
			SetUIData();
		}
		
		/// <summary>
		/// Expects the cloned template to have IconSprite and LabelOffset/DescLabel children with
		/// UISprite and UILabel components.
		/// </summary>
		void FindGameObjects()
		{
			m_IconSpriteObj = transform.Find("IconSprite").gameObject;
			m_DescLabelObj = transform.Find("LabelOffset/DescLabel").gameObject;

			// find script>>>>
			m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
			m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
		}

		void SetUIData()
		{
			m_DescLabel.text = m_DescString;
			// The icon name is looked up from the strategy type through SNConst.
			m_IconSprite.spriteName = SNConst.GetBattleStrategyIconSpriteName(m_BattleStrategyType);
		}
	}
}
