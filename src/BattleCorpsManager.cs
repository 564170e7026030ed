/*
 * Builds and updates one side's corps icons in a battle view. Start fills the formation offset
 * tables and finds the anchor children. SetUIData then picks a slot-to-arm-section map, groups the
 * sections, and clones one icon per formation slot that has units, placing it around CenterPoint
 * and sliding MainPoint in with a tween. Each CorpsUnitUI finds its widgets and fills its sprites,
 * name and flag in its own Start. UpdateArmUnitData later sends round data back through
 * GetArmUnitCount to every icon, and SetBattlePos and ReturnBattlePos move MainPoint after
 * ClearTween removes earlier tweens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class BattleCorpsManager : MonoBehaviour {
	/// <summary>
	/// Horizontal UI distance per formation offset unit, so an offset of 2 puts an icon 160 units
	/// from the center.
	/// </summary>
	private const float ICON_XGAP = 80f;
	private const float ICON_YGAP = 50f;

	/// <summary>
	/// Cast to int (Right 0, Left 1) for the round-data and sprite lookups; Left reads the Attack*
	/// log fields and Right reads the Defense* fields.
	/// </summary>
	public enum Side {
		Right = 0,
		Left
	}

	/// <summary>
	/// One icon added to each cloned profile object. The manager sets the public fields right after
	/// AddComponent, and Start reads them later to build the widgets.
	/// </summary>
	public class CorpsUnitUI : MonoBehaviour {
		public BattleCorpsManager m_BattleCorpsManager;
		public GLEnum.ArmSectionType m_ArmSectionType;
		public HeroUnitData m_HeroUnitData;
		public string m_NickName;
		public BattleCorpsManager.Side m_Side;
		public long m_ArmUnitCount;
		public int m_PositionIndex;
		public int m_GroupIndex;

		//ProfileUI
		private GameObject m_ProfileObj;
		private GameObject m_ProfileSpriteObj;
		private GameObject m_ArmSectionSpriteObj;
		private GameObject m_NameUIObj;
		private GameObject m_NameUINameLabelObj;
		private GameObject m_NameUIProfileSpriteObj;
		private GameObject m_FlagUIObj;
		private GameObject m_FlagSpriteObj;
		private GameObject m_MarkSpriteObj;
		private GameObject m_CorpsSpriteObj;
		private GameObject m_PoleSpriteObj;
		private GameObject m_Pole2SpriteObj;
		private UISprite m_ProfileSprite;
		private UISprite m_ArmSectionSprite;
		private UILabel m_NameUINameLabel;
		private UISprite m_NameUIProfileSprite;
		private UISprite m_FlagSprite;
		private UISprite m_MarkSprite;
		private UISprite m_CorpsSprite;
		//ProfileUI

		public void UpdateArmUnit(long armUnit)
		{
			m_ArmUnitCount = armUnit;
			// A zero count hides the icon. The else branch only changes the sprite and never calls
			// SetActive(true), so a hidden icon stays hidden here.
			if (m_ArmUnitCount == 0)
			{
				gameObject.SetActive(false);
			}
			else
			{
				m_ProfileSprite.spriteName = SNConst.GetBattleCorpsSprite((int)m_Side, m_ArmUnitCount);
			}
		}

		/// <summary>
		/// FindGameObject must run first because SetUIData writes into the sprites and labels it
		/// caches.
		/// </summary>
		private void Start() {
			FindGameObject();
			SetUIData();
		}

		/// <summary>
		/// Each Find path must exist under the prefab, since Unity's Find returns null and the
		/// following .gameObject would then throw.
		/// </summary>
		private void FindGameObject() {
			//ProfileUI
			m_ProfileObj = transform.Find("ProfileUI/Profile").gameObject;
			m_ProfileSpriteObj = m_ProfileObj.transform.Find("ProfileSprite").gameObject;
			m_ArmSectionSpriteObj = m_ProfileObj.transform.Find("ArmSectionSprite").gameObject;
			m_NameUIObj = transform.Find("ProfileUI/NameUI").gameObject;
			m_NameUINameLabelObj = m_NameUIObj.transform.Find("NameLabel").gameObject;
			m_NameUIProfileSpriteObj = m_NameUIObj.transform.Find("ProfileSprite").gameObject;
			m_FlagUIObj = transform.Find("ProfileUI/FlagUI").gameObject;
			m_FlagSpriteObj = m_FlagUIObj.transform.Find("FlagSprite").gameObject;
			m_MarkSpriteObj = m_FlagSpriteObj.transform.Find("MarkSprite").gameObject;
			m_CorpsSpriteObj = m_FlagUIObj.transform.Find("CorpsSprite").gameObject;
			m_PoleSpriteObj = m_FlagUIObj.transform.Find("PoleSprite").gameObject;
			m_Pole2SpriteObj = m_FlagUIObj.transform.Find("Pole2Sprite").gameObject;

			m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
			m_ArmSectionSprite = m_ArmSectionSpriteObj.GetComponent<UISprite>();
			m_NameUINameLabel = m_NameUINameLabelObj.GetComponent<UILabel>();
			m_NameUIProfileSprite = m_NameUIProfileSpriteObj.GetComponent<UISprite>();
			m_FlagSprite = m_FlagSpriteObj.GetComponent<UISprite>();
			m_MarkSprite = m_MarkSpriteObj.GetComponent<UISprite>();
			m_CorpsSprite = m_CorpsSpriteObj.GetComponent<UISprite>();

			// The flag and mark sprites use the user symbol atlas and the corps sprite uses the
			// arm unit profile atlas; SetUIData sets only sprite names and colors on them.
			m_FlagSprite.atlas = GL.Inst.LoadResMgrUserSymbolAtlas();
			m_MarkSprite.atlas = GL.Inst.LoadResMgrUserSymbolAtlas();
			m_CorpsSprite.atlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();

			// The name, arm-section and flag widgets start hidden; SetUIData turns each one on
			// only when it has data for it.
			m_NameUIObj.SetActive(false);
			m_ArmSectionSpriteObj.SetActive(false);
			m_FlagUIObj.SetActive(false);
			//ProfileUI
		}

		private void SetUIData() {
			//ProfileUI
			m_ProfileSprite.spriteName = SNConst.GetBattleCorpsSprite((int)m_Side, m_ArmUnitCount);

			// The name widget is shown only when hero data was assigned, so slots without a hero
			// show just the profile sprite.
			if (m_HeroUnitData != null)
			{
				var profileSpriteName = m_HeroUnitData.ProfileSpriteName;
				m_NameUIProfileSprite.atlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileSpriteName);
				m_NameUIProfileSprite.spriteName = profileSpriteName;

				m_NameUINameLabel.text = DM.Inst.GetHeroUnitName(m_HeroUnitData, m_NickName);
				m_NameUIObj.SetActive(true);
			}

			// Slot 0 is the master hero's slot and gets the flag widgets; every other slot gets an
			// arm-section mark instead.
			if(m_PositionIndex == 0)
			{
				bool hasFlagInfo = true;
				bool hasFlagCropsInfo = true;
				m_FlagUIObj.SetActive(false);
				// All four IDs come from the attack fields when this manager is on the Left side
				// and from the defense fields otherwise.
				var flagID = m_BattleCorpsManager.m_BattleSide == BattleCorpsManager.Side.Left ? m_BattleCorpsManager.m_BattleLogInfoData.AttackFlagID : m_BattleCorpsManager.m_BattleLogInfoData.DefenseFlagID;
				var flagColorID = m_BattleCorpsManager.m_BattleSide == BattleCorpsManager.Side.Left ? m_BattleCorpsManager.m_BattleLogInfoData.AttackFlagColorID : m_BattleCorpsManager.m_BattleLogInfoData.DefenseFlagColorID;
				var markID = m_BattleCorpsManager.m_BattleSide == BattleCorpsManager.Side.Left ? m_BattleCorpsManager.m_BattleLogInfoData.AttackMarkID : m_BattleCorpsManager.m_BattleLogInfoData.DefenseMarkID;
				var markColorID = m_BattleCorpsManager.m_BattleSide == BattleCorpsManager.Side.Left ? m_BattleCorpsManager.m_BattleLogInfoData.AttackMarkColorID : m_BattleCorpsManager.m_BattleLogInfoData.DefenseMarkColorID;

				// Any -1 among the four IDs means no usable flag, and the flag and mark sprites
				// keep their prefab values.
				if(flagID == -1 || flagColorID == -1 || markID == -1 || markColorID == -1)
				{
					hasFlagInfo = false;
				}
				else
				{
					m_FlagSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Flag, flagID, markID);
					m_FlagSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Flag, flagColorID, markColorID);

					m_MarkSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Mark, flagID, markID);
					m_MarkSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Mark, flagColorID, markColorID);
				}

				var flagCorpsID = m_BattleCorpsManager.m_BattleSide == BattleCorpsManager.Side.Left ? m_BattleCorpsManager.m_BattleLogInfoData.AttackHeroCorpsFlagID : m_BattleCorpsManager.m_BattleLogInfoData.DefenseHeroCorpsFlagID;

				// With a corps flag, the corps sprite and first pole show and the second pole is
				// hidden. Without one, the flag moves to x = 0 and the first pole is hidden.
				if(flagCorpsID != -1)
				{
					m_CorpsSprite.spriteName = SNConst.GetBattleFieldFlag(flagCorpsID);
					m_CorpsSpriteObj.SetActive(true);
					m_Pole2SpriteObj.SetActive(false);
				}
				else
				{
					Vector3 flagPos = m_FlagSpriteObj.transform.localPosition;
					flagPos.x = 0f;
					m_FlagSpriteObj.transform.localPosition = flagPos;
					m_PoleSpriteObj.SetActive(false);
					hasFlagCropsInfo = false;
				}

				// FlagUI stays inactive from the earlier SetActive(false) unless either kind of
				// flag info exists, and in that case both poles are hidden as well.
				if(hasFlagInfo || hasFlagCropsInfo)
				{
					m_FlagUIObj.SetActive(true);
				}
				else
				{
					m_PoleSpriteObj.SetActive(false);
					m_Pole2SpriteObj.SetActive(false);
				}
			}
			else
			{
				// A None section means the slot has no mark, so the mark stays hidden.
				if(m_ArmSectionType != GLEnum.ArmSectionType.None)
				{
					m_ArmSectionSprite.spriteName = SNConst.GetArmMarkSpriteName(m_ArmSectionType);
					m_ArmSectionSpriteObj.SetActive(true);
				}
				else
				{
					m_ArmSectionSpriteObj.SetActive(false);
				}
			}
			//ProfileUI
		}
	}

	/// <summary>
	/// Prefab cloned under MainPoint for every icon.
	/// </summary>
	public GameObject m_CorpsProfileObj;
	public Side m_BattleSide;
	public GLEnum.HeroFormation m_FormationType;
	public BattleLogInfoData m_BattleLogInfoData;
	/// <summary>
	/// GetArmUnitCount compares the round's TurnIndex with this value to decide whether a side with
	/// no units left should show as eliminated.
	/// </summary>
	public int m_LastTurnIndex;

	private GameObject m_MainPointObj;
	private GameObject m_CenterPointObj;
	/// <summary>
	/// GetArmUnitCount reads this without a null check, so it must be assigned before Start runs
	/// SetUIData.
	/// </summary>
	public BattleLogInfoData.BattleRoundData m_BattleRoundData;
	private List<CorpsUnitUI> m_CorpsUnitUIList;

	/// <summary>
	/// Formation offsets in gap units, 10 rows of {x, y} per formation. Row 0 is the master slot,
	/// and x is mirrored for the Right side.
	/// </summary>
	private Dictionary<GLEnum.HeroFormation, float[,]> m_FomationPos;
	/// <summary>
	/// Maps slot index minus one to an arm section. SetUIData looks up keys 1 less than each slot,
	/// so it needs keys 0 to 8 for the ten-row tables.
	/// </summary>
	private Dictionary<int, GLEnum.ArmSectionType> m_PosArmSectionDict;
	/// <summary>
	/// Number of slots each arm section fills; GetArmUnitCount divides that section's units by it.
	/// </summary>
	private Dictionary<GLEnum.ArmSectionType, int> m_ArmSectionGroup;
	/// <summary>
	/// Arm sections that fill no slot; their units are added to the master slot's count.
	/// </summary>
	private List<GLEnum.ArmSectionType> m_MasterSectionList;

	/// <summary>
	/// Removes the existing icons and builds them again. m_CorpsUnitUIList is cleared here, so
	/// it holds only the rebuilt entries.
	/// </summary>
	public void ResetUIData() {
		// Old icons are destroyed and the list cleared before rebuilding, so UpdateArmUnitData
		// never reaches destroyed icons.
		GL.Inst.DestroyChildren(m_MainPointObj.transform);
		m_CorpsUnitUIList.Clear();
		SetUIData();
	}

	public void UpdateArmUnitData(BattleLogInfoData.BattleRoundData battleRoundData)
	{
		// A null round is ignored and the previous round data and counts stay as they are.
		if (battleRoundData == null)
		{
			return;
		}

		m_BattleRoundData = battleRoundData;

		foreach (var corpsUnitUI in m_CorpsUnitUIList)
		{
			// Each icon recomputes its count from its own section and group index, using the same
			// split as when it was built.
			corpsUnitUI.UpdateArmUnit(GetArmUnitCount(corpsUnitUI.m_ArmSectionType, corpsUnitUI.m_GroupIndex));
		}
	}

	/// <summary>
	/// Grouped sections share their units across slots. Any section not in m_ArmSectionGroup, such
	/// as the master slot's None, gets the master count.
	/// </summary>
	private long GetArmUnitCount(GLEnum.ArmSectionType armSection, int groupIndex)
	{
		var armUnit = m_BattleRoundData.GetCorpsArmUnit((int)m_BattleSide, armSection);

		int groupCount = 0;
		if(m_ArmSectionGroup.TryGetValue(armSection, out groupCount))
		{
			// floor(a/g + i/g) equals floor((a+i)/g), so the slots always add up to the whole. For
			// example, 10 units over 3 slots gives floor(10/3)=3, floor(11/3)=3 and floor(12/3)=4.
			return (long)Math.Floor((double)armUnit/(double)groupCount + (double)groupIndex/(double)groupCount);
		}
		else
		{
			// The side has no units left and the round is after m_LastTurnIndex, so the master
			// slot shows either 0 or 1.
			if(m_BattleRoundData.GetCorpsTotalArmUnit((int)m_BattleSide) == 0 && m_BattleRoundData.TurnIndex > m_LastTurnIndex)
			{
				// EliminateSide is compared as a number: 2 for the Left side and 1 for the Right
				// side, or Both for either side.
				if(m_BattleLogInfoData.EliminateSide == GLEnum.BattleEliminateSide.Both || (int)m_BattleLogInfoData.EliminateSide == (m_BattleSide == Side.Left ? (int)Side.Left + 1 : (int)Side.Left))
				{
					return 0;
				}

				return 1;
			}

			// Starts at 1 for the master hero itself, or 0 when that side has no master hero (ID
			// -1). It then adds the units of every section that fills no slot.
			long masterUnitCount = 1;

			if(m_BattleSide == Side.Left)
			{
				if(m_BattleLogInfoData.AttackMasterHeroID == -1)
				{
					masterUnitCount = 0;
				}
			}
			else
			{
				if(m_BattleLogInfoData.DefenseMasterHeroID == -1)
				{
					masterUnitCount = 0;
				}
			}

			foreach(var sectionType in m_MasterSectionList)
			{
				masterUnitCount += m_BattleRoundData.GetCorpsArmUnit((int)m_BattleSide, sectionType);
			}

			return masterUnitCount;
		}
	}

	private void Start() {
		// The offset tables and collections are built before FindGameObject and SetUIData because
		// SetUIData and GetArmUnitCount read them.
		m_FomationPos = new Dictionary<GLEnum.HeroFormation, float[,]>
		{
            {
				GLEnum.HeroFormation.NoFormation,
				new float[,]
				{
					{0.3f, 0f},
					{2f, 2f},
					{2f, -2f},
					{1.4f, 0f},
					{0f, 2f},
					{0f, -2f},
					{-0.9f, 0f},
					{-2f, 2f},
					{-2f, 0f},
					{-2f, -2f}
				}
            },
            {
				GLEnum.HeroFormation.Wedge,
				new float[,]
				{
					{0f, 0f},
					{2f, 0f},
					{1f, 0.6f},
					{1f, -0.6f},
					{-0.7f, 1.2f},
					{-1f, 0f},
					{-0.7f, -1.2f},
					{-2f, 2f},
					{-2f, 0f},
					{-2f, -2f}
				}
            },
            {
				GLEnum.HeroFormation.Lure,
				new float[,]
				{
					{0f, 0f},
					{2f, 2f},
					{2f, -2f},
					{0.8f, 2f},
					{0.8f, -2f},
					{-0.4f, 2f},
					{-0.4f, -2f},
					{-1.5f, 1.2f},
					{-1.5f ,-1.2f},
					{-2f, 0f}
				}
            },
			{
				GLEnum.HeroFormation.Cross,
				new float[,]
				{
					{0f, 0f},
					{2f, 0f},
					{1f, 1.2f},
					{1f, 0f},
					{1f, -1.2f},
					{0f, 2f},
					{0f, -2f},
					{-1f, 0f},
					{-2f, 0.6f},
					{-2f, -0.6f}
				}
            },
			{
				GLEnum.HeroFormation.Wing,
				new float[,]
				{
					{0.5f, 0f},
					{2f, 2f},
					{1f, 2f},
					{1.3f, 1f},
					{0.3f, 1f},
					{-0.5f, 0f},
					{-0.3f, -1f},
					{-1.3f, -1f},
					{-1f, -2f},
					{-2f, -2f}
				}
            },
			{
				GLEnum.HeroFormation.Mallet,
				new float[,]
				{
					{0.5f, 0f},
					{2.5f, 0f},
					{1.5f, 1.2f},
					{1.5f, -1.2f},
					{1.5f, 0f},
					{0.5f, 2f},
					{0.5f, -2f},
					{-0.5f, 0f},
					{-1.5f, 0f},
					{-2.5f, 0f}
				}
            },
			{
				GLEnum.HeroFormation.Sniper,
				new float[,]
				{
					{0.5f, 0f},
					{2f, 2f},
					{2f, -2f},
					{1.2f, 1f},
					{1.2f, -1f},
					{-0.5f, 0f},
					{-1.2f, 1f},
					{-1.2f, -1f},
                    {-2f, 2f},
                    {-2f, -2f}
				}
            },
			{
				GLEnum.HeroFormation.Quick,
				new float[,]
				{
					{1f, 0f},
					{2f, 0f},
					{1.5f, 2f},
					{1.5f, -2f},
					{-0.5f, 2f},
					{0f, 0f},
					{-0.5f, -2f},
					{-2.5f, 2f},
					{-2f, 0f},
					{-2.5f, -2f}
				}
            },
			{
				GLEnum.HeroFormation.Guard,
				new float[,]
				{
					{0.5f, 0f},
					{2f, 0f},
					{1f, 1f},
					{1f, -1f},
					{0f, 2f},
					{0f, -2f},
					{-0.5f, 0f},
					{-1f, 1f},
					{-1f, -1f},
					{-2f, 0f}
				}
            },
			{
				GLEnum.HeroFormation.Delivery,
				new float[,]
				{
					{0.5f, 0f},
					{2.5f, 0f},
					{2.5f, 2f},
					{2.5f, -2f},
					{1.5f, 0f},
					{-0.5f, 0f},
					{-1.5f, 0f},
					{-2.5f, 0f},
					{-2.5f, 2f},
					{-2.5f, -2f}
				}
            },
			{
				GLEnum.HeroFormation.Siege,
				new float[,]
				{
					{0f, 0.7f},
					{2f, 2f},
					{2f, 0.7f},
					{2f, -0.7f},
					{2f, -2f},
					{1f, 2f},
					{1f, 0.7f},
					{1f, -0.7f},
					{1f, -2f},
					{0f, -0.7f}
				}
            },
			{
				GLEnum.HeroFormation.None,
				new float[,]
				{
					{0f, 0.3f},
					{2f, 2f},
					{1.5f, 0.7f},
					{2f, -1f},
					{0.7f, 1.5f},
					{1.2f, -0.7f},
					{0.25f, -2f},
					{-1.7f, 1f},
					{-0.75f, -0.125f},
					{-1f, -2f}
				}
			}
		};


		m_CorpsUnitUIList = new List<CorpsUnitUI>();
		m_MasterSectionList = new List<GLEnum.ArmSectionType>();
		m_ArmSectionGroup = new Dictionary<GLEnum.ArmSectionType, int>();

		FindGameObject();
		SetUIData();
	}

	private void FindGameObject() {
		m_MainPointObj = transform.Find("MainPoint").gameObject;
		m_CenterPointObj = transform.Find("CenterPoint").gameObject;
	}

	private void SetUIData() {
		// A previous slide tween is removed so it cannot keep driving MainPoint alongside the new
		// one.
		ClearTween();

		var data = DM.Inst.GetFormationData(m_FormationType);
		// Uses the formation's own slot map when it exists, the fixed Siege map for Siege, and
		// otherwise Lure's map. The slot positions still come from m_FormationType's table.
		if(data != null)
		{
			m_PosArmSectionDict = data.GetPositionArmSectionData();
		}
		else if(m_FormationType == GLEnum.HeroFormation.Siege)
		{
			m_PosArmSectionDict = new Dictionary<int, GLEnum.ArmSectionType>
			{
				{0, GLEnum.ArmSectionType.Archery},
				{1, GLEnum.ArmSectionType.Infantry},
				{2, GLEnum.ArmSectionType.Infantry},
				{3, GLEnum.ArmSectionType.Archery},
				{4, GLEnum.ArmSectionType.Cavalry},
				{5, GLEnum.ArmSectionType.SiegeUnit},
				{6, GLEnum.ArmSectionType.SpecialForces},
				{7, GLEnum.ArmSectionType.Wizardry},
				{8, GLEnum.ArmSectionType.Transport}
			};
		}
		else
		{
			data = DM.Inst.GetFormationData(GLEnum.HeroFormation.Lure);
			m_PosArmSectionDict = data.GetPositionArmSectionData();
		}

		// Must run before the loop because GetArmUnitCount reads m_ArmSectionGroup and
		// m_MasterSectionList.
		SetArmGroup();

		Vector3 mainPointPos = m_MainPointObj.transform.localPosition;
		// Moves MainPoint half a screen width off to its side (left for Left, right for Right) so
		// the tween below can slide it back. With a 1280-wide camera, Left moves x by -640.
		mainPointPos.x -= GL.Inst.UICameraScreenSize.x / 2 * ((m_BattleSide == Side.Right) ? -1 : 1);
		m_MainPointObj.transform.localPosition = mainPointPos;


		// Needs an entry for m_FormationType; all formations in the table have ten rows.
		var posArray = m_FomationPos[m_FormationType];
		GameObject corpsObj = null;
		CorpsUnitUI corpsUnitUI = null;
		Vector3 corpsPos = Vector3.zero;


		int heroID = m_BattleSide == Side.Left ? m_BattleLogInfoData.AttackMasterHeroID : m_BattleLogInfoData.DefenseMasterHeroID;
		string nickName = m_BattleSide == Side.Left ? m_BattleLogInfoData.AttackNickName : m_BattleLogInfoData.DefenseNickName;
		Dictionary<GLEnum.ArmSectionType, int> armSectionGroupCount = new Dictionary<GLEnum.ArmSectionType, int>();

		for (int posIndex = 0; posIndex < posArray.GetLength(0); ++posIndex) {
			// Slot 0 is always None (master). With no slot map, every slot is None and each one
			// shows the master count.
			var armSectionType = (m_PosArmSectionDict == null || posIndex == 0) ? GLEnum.ArmSectionType.None : m_PosArmSectionDict[posIndex-1];

			int groupCount = 0;
			// groupCount becomes this slot's index within its section: 0 for the first slot of a
			// section, 1 for the second, and so on. GetArmUnitCount uses it as groupIndex.
			if(armSectionGroupCount.TryGetValue(armSectionType, out groupCount))
			{
				armSectionGroupCount[armSectionType] = ++groupCount;
			}
			else
			{
				armSectionGroupCount.Add(armSectionType, groupCount);
			}

			long armUnitCount = GetArmUnitCount(armSectionType, groupCount);

			// An empty slot gets no icon, but it has still used up its group index, so the
			// remaining slots keep their share.
			if (armUnitCount == 0)
			{
				continue;
			}

			corpsObj = NGUITools.AddChild(m_MainPointObj, m_CorpsProfileObj);
			corpsPos = m_CenterPointObj.transform.localPosition;
			// Right-side offsets are negated, so an offset of 2 puts the icon 160 units left of
			// center.
			corpsPos.x += ICON_XGAP * posArray[posIndex, 0] * ((m_BattleSide == Side.Right) ? -1 : 1);
			corpsPos.y += ICON_YGAP * posArray[posIndex, 1];
			corpsObj.transform.localPosition = corpsPos;

			corpsUnitUI = corpsObj.AddComponent<CorpsUnitUI>();
			corpsUnitUI.m_BattleCorpsManager = this;
			corpsUnitUI.m_PositionIndex = posIndex;
			corpsUnitUI.m_Side = m_BattleSide;
			corpsUnitUI.m_NickName = nickName;

			if(posIndex == 0)
			{
				corpsUnitUI.m_HeroUnitData = DM.Inst.GetHeroUnitData(heroID);
				corpsUnitUI.m_ArmSectionType = GLEnum.ArmSectionType.None;
			}
			else
			{
				// When the slot has no hero data, m_HeroUnitData stays null and the icon's name
				// widget remains hidden.
				var heroData = m_BattleLogInfoData.GetPositionHeroData((int)m_BattleSide, posIndex - 1);
				if (heroData != null)
				{
					corpsUnitUI.m_HeroUnitData = heroData;
				}
				corpsUnitUI.m_ArmSectionType = armSectionType;
			}

			corpsUnitUI.m_ArmUnitCount = armUnitCount;
			// Stored so UpdateArmUnitData can repeat the same split for this slot.
			corpsUnitUI.m_GroupIndex = groupCount;
			m_CorpsUnitUIList.Add(corpsUnitUI);
			corpsObj.SetActive(true);
		}

		// Slides MainPoint from its shifted position back to zero over 0.5 s. Because
		// ignoreTimeScale is false, the tween follows Time.timeScale.
		TweenPosition tweenPos = m_MainPointObj.AddComponent<TweenPosition>();
		tweenPos.from = m_MainPointObj.transform.localPosition;
		tweenPos.to = Vector3.zero;
		tweenPos.duration = 0.5f;
		tweenPos.ignoreTimeScale = false;
	}

	public void SetBattlePos()
	{
		ClearTween();

		Vector3 pos = Vector3.one;
		// The target is Vector3.one shifted a quarter screen width, positive for Left and negative
		// for Right. With a 1280-wide camera, Left gets x = 321.
		pos.x += GL.Inst.UICameraScreenSize.x / 4 * ((m_BattleSide == Side.Right) ? -1 : 1);

		TweenPosition tweenPos = m_MainPointObj.AddComponent<TweenPosition>();
		// Starts from zero whatever MainPoint's current position is.
		tweenPos.from = Vector3.zero;
		tweenPos.to = pos;
		tweenPos.duration = 0.3f;
		tweenPos.ignoreTimeScale = false;
	}

	public void ReturnBattlePos()
	{
		ClearTween();

		TweenPosition tweenPos = m_MainPointObj.AddComponent<TweenPosition>();
		// Starts from the current position, so it also works after a SetBattlePos tween that was
		// cut short.
		tweenPos.from = m_MainPointObj.transform.localPosition;
		tweenPos.to = Vector3.zero;
		tweenPos.duration = 0.3f;
		tweenPos.ignoreTimeScale = false;
	}

	private void ClearTween()
	{
		// DestroyImmediate removes the tweeners before the caller adds a new one in the same
		// frame, so only one tween drives MainPoint.
		var tweenArr = m_MainPointObj.GetComponents<UITweener>();
		foreach (var tween in tweenArr)
		{
			DestroyImmediate(tween);
		}
	}

	private void SetArmGroup()
	{
		m_MasterSectionList.Clear();
		// The master list starts as every section from Infantry up to enum value 6; the loop below
		// removes the ones that fill a slot.
		for (var type = GLEnum.ArmSectionType.Infantry; (int)type < 7; type++)
		{
			m_MasterSectionList.Add(type);
		}

		m_ArmSectionGroup.Clear();
		if (m_PosArmSectionDict == null)
		{
			return;
		}
		// Counts slots per section. For the fixed Siege map this gives Archery 2 and Infantry 2,
		// and 1 each for Cavalry, SiegeUnit, SpecialForces, Wizardry and Transport.
		foreach(var type in m_PosArmSectionDict.Values)
		{
			int groupCount = 0;
			if(m_ArmSectionGroup.TryGetValue(type, out groupCount))
			{
				m_ArmSectionGroup[type] = ++groupCount;
			}
			else
			{
				m_ArmSectionGroup.Add(type, 1);
			}

			if(m_MasterSectionList.Contains(type))
			{
				m_MasterSectionList.Remove(type);
			}
		}
	}
}
