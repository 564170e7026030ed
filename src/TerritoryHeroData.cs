/*
 * Models one hero hired into a territory. It extends HeroUnitData with hire identifiers, learned
 * skills and properties, equipped and inventory items, and an ArmCorpsData that holds troop
 * counts. Most stat, combat and lord-bonus getters pass the hero's own base value to the attached
 * TerritoryData, so CurrTerritory must be set before any of them is read. Corps methods add the
 * hero's own stats to the troop totals. The status methods ask territory and kingdom action data
 * which label or stand-by flag applies, and CompareTo and Equals order and match heroes by config
 * sort order and corps membership.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 영토 데이터 - 현재 영토

public class TerritoryHeroData : HeroUnitData, IArmCorpsData, System.IComparable<TerritoryHeroData>, System.Collections.Generic.IEqualityComparer<TerritoryHeroData>
{
	#region Data

	/// <summary>
	/// Hire record identifier. It is -1 for heroes built from a TerritoryData. GetStateInfo,
	/// IsStandBy, Equals and the action-order sort all look heroes up by this value.
	/// </summary>
	private long							m_HiredID;

	private long							m_UserID;

	private long							m_TerritoryID;

	private TerritoryData					m_TerritoryData;

	/// <summary>
	/// Set to -1 by both parameterized constructors. The CommanderHiredID setter mirrors it into
	/// m_ArmCorpsData so the two stay equal.
	/// </summary>
	private long							m_CommanderHiredID;

	private GLEnum.HeroSectionType			m_HeroSection;

	/// <summary>
	/// Stored and copied here, but no logic in this class reads it.
	/// </summary>
	private bool							m_IsExpLock;

	private bool							m_IsDeleteLock;

	private System.DateTime					m_HiredTime;

	/// <summary>
	/// Troop counts for this hero's corps. The CurrTerritory and CommanderHiredID setters keep its
	/// Territory and CommanderHiredID in step with this object's own fields.
	/// </summary>
	private ArmCorpsData					m_ArmCorpsData;

	/// <summary>
	/// A skill or property learned by the hero. BasicSkillData provides SkillID, SlotID and
	/// HeroLevel, and this class adds its own learned identifier and time. Through the "opened"
	/// filters, HeroLevel acts as the hero level at which the entry becomes visible.
	/// </summary>
	public class LearnedSkillData : BasicSkillData, System.ICloneable
	{
		#region Data

		protected long						m_LearnedSkillID;

		protected System.DateTime			m_LearnedTime;


		#endregion Data


		#region Life-Cycle (Unity)

		public LearnedSkillData() { }

		#endregion Life-Cycle (Unity)


		#region Property

		public long LearnedSkillID
		{
			get { return m_LearnedSkillID; }
			set { m_LearnedSkillID = value; }
		}

		public System.DateTime LearnedTime
		{
			get { return m_LearnedTime; }
			set { m_LearnedTime = value; }
		}

		#endregion Property


		#region Methods

		/// <summary>
		/// Builds a fresh instance field by field, copying both this class's fields and the three
		/// inherited ones. Dictionaries can then hold independent copies, as the copy constructor
		/// and SwapLearnedSkillData need.
		/// </summary>
		public object Clone()
		{
			LearnedSkillData learnedSkillData = new LearnedSkillData();
			learnedSkillData.m_LearnedSkillID = m_LearnedSkillID;
			learnedSkillData.m_LearnedTime = m_LearnedTime;

			learnedSkillData.m_SkillID = m_SkillID;
			learnedSkillData.m_SlotID = m_SlotID;
			learnedSkillData.m_HeroLevel = m_HeroLevel;

			return learnedSkillData;
		}

		#endregion Methods

	}   // public class LearnedSkillData : BasicSkillData, System.ICloneable



	/// <summary>
	/// Learned skills keyed by SkillID, not by slot. Two slots that hold the same skill therefore
	/// cannot both be stored.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, LearnedSkillData> m_LearnedSkillDataDict;

	/// <summary>
	/// Learned properties keyed by SkillID. The TerritoryData constructor fills them from slot 4
	/// upward.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, LearnedSkillData> m_LearnedPropertyDataDict;

	/// <summary>
	/// An equipped item. It reports its home store type as Equiped while CurItemStoreType and
	/// CurSlotID can move independently, which allows an item's current place to differ from where
	/// it belongs.
	/// </summary>
	public class ItemData : ITerritoryHeroItemData, System.ICloneable
	{
		#region Data

		private GLEnum.ItemStoreType		m_CurItemStoreType;

		private long						m_HeroItemID;

		private long						m_ItemGainedID;

		private int							m_SlotID;

		private int							m_CurSlotID;

		private TerritoryData.ItemGainedData	m_ItemGainedData;

		#endregion Data


		#region Life-Cycle (Unity)

		public ItemData()
			: base()
		{
			// The current store type starts equal to the fixed ItemStoreType and changes only
			// through its setter.
			m_CurItemStoreType = GLEnum.ItemStoreType.Equiped;
		}

		#endregion Life-Cycle (Unity)


		#region Property

		public GLEnum.ItemStoreType ItemStoreType
		{
			get { return GLEnum.ItemStoreType.Equiped; }
		}

		public GLEnum.ItemStoreType CurItemStoreType
		{
			get { return m_CurItemStoreType; }
			set { m_CurItemStoreType = value; }
		}

		/// <summary>
		/// An equipped slot always holds exactly one item, so the getter returns 1 and the setter
		/// discards its value.
		/// </summary>
		public int ItemCount
		{
			get { return 1; }
			set { }
		}

		public long ID
		{
			get { return m_HeroItemID; }
			set { m_HeroItemID = value; }
		}

		public long ItemGainedID
		{
			get { return m_ItemGainedID; }
			set { m_ItemGainedID = value; }
		}

		public int SlotID
		{
			get { return m_SlotID; }
			// Setting SlotID also resets CurSlotID to the same slot. Any different current slot
			// must be assigned afterwards.
			set
			{
				m_CurSlotID = value;
				m_SlotID = value;
			}
		}

		public int CurSlotID
		{
			get { return m_CurSlotID; }
			set { m_CurSlotID = value; }
		}

		public TerritoryData.ItemGainedData ItemGainedData
		{
			get { return m_ItemGainedData; }
			set { m_ItemGainedData = value; }
		}

		#endregion Property


		#region Methods

		/// <summary>
		/// SlotID is copied before CurSlotID because the SlotID setter overwrites CurSlotID.
		/// ItemGainedData must be non-null here, since Clone is called on it.
		/// </summary>
		public object Clone()
		{
			ItemData itemData = new ItemData();
			itemData.ID = ID;
			itemData.ItemGainedID = ItemGainedID;
			itemData.SlotID = SlotID;

			itemData.CurSlotID = CurSlotID;
			itemData.CurItemStoreType = CurItemStoreType;

			itemData.ItemGainedData = (TerritoryData.ItemGainedData)ItemGainedData.Clone();

			return itemData;
		}

		#endregion Methods
	}

	/// <summary>
	/// Equipped items keyed by SlotID, so each slot holds at most one item.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, ItemData> m_EquipedItemDataDict;


	/// <summary>
	/// An inventory item. It mirrors ItemData but has a real ItemCount, and its fixed home store
	/// type is Inventory.
	/// </summary>
	public class InvenData : ITerritoryHeroItemData, System.ICloneable
	{
		#region Data

		private GLEnum.ItemStoreType		m_CurItemStoreType;

		private long						m_HeroInvenID;

		private long						m_ItemGainedID;

		private int							m_ItemCount;

		private int							m_SlotID;

		private int							m_CurSlotID;

		private TerritoryData.ItemGainedData	m_ItemGainedData;

		#endregion Data


		#region Life-Cycle (Unity)

		public InvenData():
		base()
		{
			m_CurItemStoreType = GLEnum.ItemStoreType.Inventory;
		}

		#endregion Life-Cycle (Unity)


		#region Property

		public GLEnum.ItemStoreType ItemStoreType
		{
			get { return GLEnum.ItemStoreType.Inventory; }
		}

		public GLEnum.ItemStoreType CurItemStoreType
		{
			get { return m_CurItemStoreType; }
			set { m_CurItemStoreType = value; }
		}

		public long ID
		{
			get { return m_HeroInvenID; }
			set { m_HeroInvenID = value; }
		}

		public long ItemGainedID
		{
			get { return m_ItemGainedID; }
			set { m_ItemGainedID = value; }
		}

		/// <summary>
		/// Like ItemData, setting SlotID also moves CurSlotID back to that slot.
		/// </summary>
		public int SlotID
		{
			get { return m_SlotID; }
			set
			{
				m_CurSlotID = value;
				m_SlotID = value;
			}
		}

		public int CurSlotID
		{
			get { return m_CurSlotID; }
			set { m_CurSlotID = value; }
		}

		public int ItemCount
		{
			get { return m_ItemCount; }
			set { m_ItemCount = value; }
		}

		public TerritoryData.ItemGainedData ItemGainedData
		{
			get { return m_ItemGainedData; }
			set { m_ItemGainedData = value; }
		}

		#endregion Property


		#region Methods

		/// <summary>
		/// CurSlotID is restored after SlotID, which had reset it. ItemGainedData is deep-cloned
		/// and must not be null.
		/// </summary>
		public object Clone()
		{
			InvenData invenData = new InvenData();
			invenData.ID = ID;
			invenData.ItemGainedID = ItemGainedID;
			invenData.ItemCount = ItemCount;
			invenData.SlotID = SlotID;

			invenData.CurSlotID = CurSlotID;
			invenData.CurItemStoreType = CurItemStoreType;

			invenData.ItemGainedData = (TerritoryData.ItemGainedData)ItemGainedData.Clone();

			return invenData;
		}

		#endregion Methods
	}

	/// <summary>
	/// Inventory entries in insertion order. AddInvenItemData caps the list at 10 entries.
	/// </summary>
	private System.Collections.Generic.List<InvenData> m_InvenDataList;

	#endregion Data
	#region Life-Cycle (Unity)

	/// <summary>
	/// Leaves every field of this class at its default. Collections and m_ArmCorpsData stay null
	/// until assigned elsewhere.
	/// </summary>
	public TerritoryHeroData()
		: base()
	{
	}

	// Twin, 그리고 부모(HeroUnitData)를 카피 생성자로 선언 했다.
	public TerritoryHeroData(TerritoryHeroData twin) : base(twin)
	{
		// On the null path only the four collections are created. m_ArmCorpsData is not assigned,
		// and the remaining fields keep their defaults.
		if (twin == null)
		{
			// ...초기화 삽입

			m_LearnedSkillDataDict = new Dictionary<int, LearnedSkillData>();
			m_LearnedPropertyDataDict = new Dictionary<int, LearnedSkillData>();

			m_EquipedItemDataDict = new Dictionary<int, ItemData>();

			m_InvenDataList = new List<InvenData>();

			return;
		}

		// ...카피 삽입

		// 여기서 Twin 이미 HeroUnitData에 대한 처리는 base()에서 수행.

		// 여기서 Twin까지 대입
		m_HiredID			= twin.m_HiredID;
		m_UserID			= twin.m_UserID;
		m_TerritoryID		= twin.m_TerritoryID;
		m_CommanderHiredID	= twin.m_CommanderHiredID;
		// The TerritoryData reference is shared with the twin rather than cloned, because it is
		// the territory that both copies belong to.
		m_TerritoryData		= twin.m_TerritoryData;
		m_HeroSection		= twin.m_HeroSection;
		m_HiredTime			= twin.m_HiredTime;
		m_IsExpLock			= twin.m_IsExpLock;
		m_IsDeleteLock		= twin.m_IsDeleteLock;

		m_LearnedSkillDataDict = new Dictionary<int, LearnedSkillData>();
		m_LearnedPropertyDataDict = new Dictionary<int, LearnedSkillData>();
		m_EquipedItemDataDict = new Dictionary<int, ItemData>();
		m_InvenDataList = new List<InvenData>();

		// The corps is rebuilt instead of shared, so troop changes on the copy do not reach the
		// twin. Counts are read through twin.GetArmUnitCount, which delegates to the twin's own
		// ArmCorpsData.
		m_ArmCorpsData = new ArmCorpsData();
		m_ArmCorpsData.Territory = twin.m_ArmCorpsData.Territory;
		m_ArmCorpsData.CommanderHiredID = twin.m_ArmCorpsData.CommanderHiredID;
		foreach(int unitType in twin.m_ArmCorpsData.GetArmUnitTypeList())
		{
			m_ArmCorpsData.SetArmUnitCount(unitType, twin.GetArmUnitCount(unitType));
		}

		// Every learned entry is cloned before it is added. Editing a skill or property on one
		// copy therefore leaves the other copy unchanged.
		foreach(System.Collections.Generic.KeyValuePair<int, LearnedSkillData> p in twin.m_LearnedSkillDataDict)
			m_LearnedSkillDataDict.Add(p.Key, (LearnedSkillData)p.Value.Clone());

		foreach(System.Collections.Generic.KeyValuePair<int, LearnedSkillData> p in twin.m_LearnedPropertyDataDict)
			m_LearnedPropertyDataDict.Add(p.Key, (LearnedSkillData)p.Value.Clone());


		// Equipped and inventory items are cloned through their own Clone methods, which also
		// deep-clone ItemGainedData.
		foreach (System.Collections.Generic.KeyValuePair<int, ItemData> p in twin.m_EquipedItemDataDict)
			m_EquipedItemDataDict.Add(p.Key, (ItemData)p.Value.Clone());

		foreach(InvenData p in twin.m_InvenDataList)
			m_InvenDataList.Add((InvenData)p.Clone());
	}

	/// <summary>
	/// Builds a hero from stored hire values. No territory is attached here, so the buff getters
	/// and the status methods need CurrTerritory to be set before use.
	/// </summary>
	public TerritoryHeroData(long hiredID, long userID, HeroUnitData heroUnitData, long territoryID, GLEnum.HeroSectionType heroSection, System.DateTime hiredTime, bool isExpLock, bool isDeleteLock)
		: base(heroUnitData)
	{
		m_HiredID				= hiredID;
		m_UserID				= userID;
		m_TerritoryID			= territoryID;

		m_CommanderHiredID		= -1;

		m_TerritoryData = null;
		m_HeroSection			= heroSection;
		m_HiredTime				= hiredTime;
		m_ArmCorpsData = new ArmCorpsData();
		m_IsExpLock = isExpLock;
		m_IsDeleteLock = isDeleteLock;

		m_LearnedSkillDataDict = new Dictionary<int, LearnedSkillData>();
		m_LearnedPropertyDataDict = new Dictionary<int, LearnedSkillData>();
		m_EquipedItemDataDict = new Dictionary<int, ItemData>();
		m_InvenDataList = new List<InvenData>();
	}

	/// <summary>
	/// Builds an unhired hero, with HiredID -1, for the given territory. It copies the hero's basic
	/// skills and properties into learned entries stamped with the current level and server time.
	/// </summary>
	public TerritoryHeroData(HeroUnitData heroUnitData, TerritoryData territoryData)
		: base(heroUnitData)
	{
		m_HiredID				= -1;
		m_UserID				= DM.Inst.UserInfoData.UserID;
		m_TerritoryID			= territoryData.TerritoryID;

		m_CommanderHiredID		= -1;

		// The field is assigned directly rather than through CurrTerritory. Because of that, this
		// constructor does not set the new ArmCorpsData's Territory.
		m_TerritoryData			= territoryData;
		m_HeroSection			= GLEnum.HeroSectionType.None;
		m_HiredTime				= GL.Inst.TimeMgr.ServerTime;
		m_ArmCorpsData = new ArmCorpsData();
		m_IsExpLock = false;
		m_IsDeleteLock = false;

		// ..개인스킬, 영지스킬 초기화
		m_LearnedSkillDataDict = new Dictionary<int, LearnedSkillData>();
		m_LearnedPropertyDataDict = new Dictionary<int, LearnedSkillData>();

		BasicSkillData			basicSkillData		= null;
		HeroSkillData			heroSkillData		= null;
		LearnedSkillData		learnedSkillData	= null;

		// Skills occupy slots 0 through count-1. The slot index doubles as LearnedSkillID, and
		// empty slots or slots without HeroSkillData are skipped.
		int maxCount = heroUnitData.GetBasicSkillDataCount(true);
		for(int i = 0; i < maxCount; ++i)
		{
			basicSkillData = heroUnitData.GetBasicSkillDataBySlot(i, true);

			heroSkillData = (basicSkillData == null ? null : basicSkillData.HeroSkillData);
			if(heroSkillData == null)
				continue;

			learnedSkillData = new LearnedSkillData();
			learnedSkillData.LearnedSkillID	= i;
			learnedSkillData.SkillID	= heroSkillData.ID;
			learnedSkillData.SlotID		= i;
			learnedSkillData.HeroLevel	= heroUnitData.Level;
			learnedSkillData.LearnedTime = GL.Inst.TimeMgr.ServerTime;

			AddLearnedSkillData(learnedSkillData);
		}

		BasicSkillData			basicPropertyData		= null;
		HeroSkillData			heroPropertyData		= null;
		LearnedSkillData		learnedPropertyData	= null;

		// Properties start at slot 4. For example, a property count of 3 scans slots 4, 5 and 6,
		// and each learned entry takes its slot index as LearnedSkillID.
		maxCount = heroUnitData.GetBasicPropertyDataCount(true) + 4;
		for (int i = 4; i < maxCount; ++i)
		{
			basicPropertyData = heroUnitData.GetBasicPropertyDataBySlot(i, true);

			heroPropertyData = (basicPropertyData == null ? null : basicPropertyData.HeroSkillData);
			if (heroPropertyData == null)
				continue;

			learnedPropertyData = new LearnedSkillData();
			learnedPropertyData.LearnedSkillID = i;
			learnedPropertyData.SkillID = heroPropertyData.ID;
			learnedPropertyData.SlotID = i;
			learnedPropertyData.HeroLevel = heroUnitData.Level;
			learnedPropertyData.LearnedTime = GL.Inst.TimeMgr.ServerTime;

			AddLearnedPropertyData(learnedPropertyData);
		}

		// ...장비 아이템 초기화
		m_EquipedItemDataDict = new Dictionary<int, ItemData>();
	
		//...인벤토리 아이템 초기화
		m_InvenDataList			= new List<InvenData>();
	}

	#endregion Life-Cycle (Unity)


	#region Property

	public long HiredID { get { return m_HiredID; } set { m_HiredID = value; } }

	public long UserID { get { return m_UserID; } set { m_UserID = value; } }

	public long TerritoryID { get { return m_TerritoryID; } set { m_TerritoryID = value; } }

	/// <summary>
	/// Assigning a territory also points the corps at it. Both sides must keep the same
	/// TerritoryData, because corps totals use the territory too.
	/// </summary>
	public TerritoryData CurrTerritory { get { return m_TerritoryData; } set { m_TerritoryData = value; m_ArmCorpsData.Territory = m_TerritoryData; } }

	/// <summary>
	/// The value is mirrored into m_ArmCorpsData so that corps calculations see the same commander.
	/// </summary>
	public long CommanderHiredID { get { return m_CommanderHiredID; } set { m_CommanderHiredID = value; m_ArmCorpsData.CommanderHiredID = m_CommanderHiredID; } }

	public GLEnum.HeroSectionType HeroSection { get { return m_HeroSection; } set { m_HeroSection = value; } }

	public bool IsExpLock { get { return m_IsExpLock; } set { m_IsExpLock = value; } }

	public bool IsDeleteLock { get { return m_IsDeleteLock; } set { m_IsDeleteLock = value; } }

	public System.DateTime HiredTime { get { return m_HiredTime; } set { m_HiredTime = value; } }
	#endregion Property
	#region Property(Logical)

	public bool IsNPCorUniqueHero
	{
		get { return (m_HeroSection == GLEnum.HeroSectionType.NPC || m_HeroSection == GLEnum.HeroSectionType.Unique); }
	}

	public bool IsNPCHero
	{
		get { return (m_HeroSection == GLEnum.HeroSectionType.NPC); }
	}

	public bool IsUniqueHero
	{
		get { return (m_HeroSection == GLEnum.HeroSectionType.Unique); }
	}

	/// <summary>
	/// Adds the cost of every level already completed to the current progress. The cost of level
	/// step i is floor(m_ExpPointBasic * (1 + m_ExpIncRate)^i). For example, with basic 100, rate
	/// 0.1 and level 3, the loop adds 100 and 110, so the result is 210 plus m_ExpPoint. At level 1
	/// the loop does not run, and only m_ExpPoint is returned.
	/// </summary>
	public long TotalExpPoint
	{
		get
		{
			long totalExpPoint = 0;

			for(int i = 0; i < m_Level - 1; ++i)
			{
				double val = m_ExpPointBasic * System.Math.Pow(1.0d + m_ExpIncRate, i);	
				// Each step is floored on its own before it is added. The total can therefore be
				// below the floor of the unrounded sum.
				totalExpPoint += (long)(System.Math.Floor(val));
			}

			totalExpPoint += m_ExpPoint;

			return totalExpPoint;
		}
	}


	#region Buff Stat

	/// <summary>
	/// Each stat getter passes basic plus bonus points to the territory, which applies the buffs. A
	/// null CurrTerritory makes these getters throw.
	/// </summary>
	public override int Strength
	{
		get { return m_TerritoryData.GetHeroBuffStrength(this, StrengthBasic + StrengthPlus); }
	}

	public override int Intelligence
	{
		get { return m_TerritoryData.GetHeroBuffIntelligence(this, IntelligenceBasic + IntelligencePlus); }
	}

	public override int Dexterity
	{
		get { return m_TerritoryData.GetHeroBuffDexterity(this, DexterityBasic + DexterityPlus); }
	}

	public override int Condition
	{
		get { return m_TerritoryData.GetHeroBuffCondition(this, ConditionBasic + ConditionPlus); }
	}

	public override int Charm
	{
		get { return m_TerritoryData.GetHeroBuffCharm(this, CharmBasic + CharmPlus); }
	}

	public override int Luck
	{
		get { return m_TerritoryData.GetHeroBuffLuck(this, LuckBasic + LuckPlus); }
	}

	public override int Leadership
	{
		get { return m_TerritoryData.GetHeroBuffLeadership(this, LeadershipBasic + LeadershipPlus); }
	}

	public override int Statesmanship
	{
		get { return m_TerritoryData.GetHeroBuffStatesmanship(this, StatesmanshipBasic + StatesmanshipPlus); }
	}

	public override int ConvoyPoint
	{
		// Only the basic convoy value is buffed, because there is no bonus term for this stat.
		get { return m_TerritoryData.GetHeroBuffConvoyPoint(this, m_ConvoyPointBasic); }
	}

	#endregion	// Buff


	#region Buff Combat

	/// <summary>
	/// Current hit points are not buffed by the territory, unlike HitPointMax below.
	/// </summary>
	public override int HitPoint
	{
		get
		{
			return base.HitPoint;
		}
	}

	public override int HitPointMax
	{
		get { return m_TerritoryData.GetHeroBuffHitPointMax(this, HitPointMaxByStat); }
	}

	public override int AttackPoint
	{
		get { return m_TerritoryData.GetHeroBuffAttackPoint(this, AttackPointByStat); }
	}

	public override int LightArmorPoint
	{
		get { return m_TerritoryData.GetHeroBuffLightArmorPoint(this, LightArmorPointByStat); }
	}

	public override int HeavyArmorPoint
	{
		get { return m_TerritoryData.GetHeroBuffHeavyArmorPoint(this, HeavyArmorPointByStat); }
	}

	public override int MagicArmorPoint
	{
		get { return m_TerritoryData.GetHeroBuffMagicArmorPoint(this, MagicArmorPointByStat); }
	}

	public override int BattleReqFood
	{
		get
		{
			return m_TerritoryData.GetHeroBuffBattleReqFood(this, m_BattleReqFoodBasic);
		}
	}

	/// <summary>
	/// Same input as BattleReqFood, but it returns the territory's unrounded double result.
	/// </summary>
	public double BattleRawReqFood
	{
		get
		{
			return m_TerritoryData.GetHeroBuffBattleRawReqFood(this, m_BattleReqFoodBasic);
		}
	}

	public override int MovingPoint
	{
		get
		{
			int movingPoint = m_TerritoryData.GetHeroBuffMovingPoint(this, MovingPointByStat);

			// The buffed moving point is clamped to at least 1, even when buffs push it to zero or
			// below.
			if (movingPoint <= 1)
				movingPoint = 1;

			return movingPoint;
		}
	}


	#endregion	// Combat


	#region Buff Lord

	/// <summary>
	/// The Lord* getters return the territory's output or time rates as if this hero held the lord
	/// role, so heroes can be compared for that role.
	/// </summary>
	public double LordGoldCountPerHour
	{
		get { return m_TerritoryData.GoldCountPerHourFromEffectValueWithHeroData(this); }
	}

	public double LordFoodCountPerHour
	{
		get { return m_TerritoryData.FoodCountPerHourFromEffectValueWithHeroData(this); }
	}

	public double LordWoodCountPerHour
	{
		get { return m_TerritoryData.WoodCountPerHourFromEffectValueWithHeroData(this); }
	}

	public double LordIronCountPerHour
	{
		get { return m_TerritoryData.IronCountPerHourFromEffectValueWithHeroData(this); }
	}

	public double LordGoodsCountPerDay
	{
		get { return m_TerritoryData.GoodsCountPerDayFromEffectValueWithHeroData(this); }
	}

	/// <summary>
	/// Relative change in the territory's hourly gold if this hero were applied. For example, a
	/// base of 200 and 250 with the hero give 0.25. When the base is 0, the divisor becomes 1 and
	/// the result is the absolute difference.
	/// </summary>
	public double GapLordGoldCountPerHour
	{
		get
		{
			double divisor = (m_TerritoryData.GoldCountPerHourFromEffectValue == 0 ? 1.0d : m_TerritoryData.GoldCountPerHourFromEffectValue);
			return (m_TerritoryData.GoldCountPerHourFromEffectValueWithHeroData(this) - m_TerritoryData.GoldCountPerHourFromEffectValue) / divisor;
		}
	}

	public double GapLordFoodCountPerHour
	{
		get
		{
			double divisor = (m_TerritoryData.FoodCountPerHourFromEffectValue == 0 ? 1.0d : m_TerritoryData.FoodCountPerHourFromEffectValue);
			return (m_TerritoryData.FoodCountPerHourFromEffectValueWithHeroData(this) - m_TerritoryData.FoodCountPerHourFromEffectValue) / divisor;
		}
	}

	public double GapLordWoodCountPerHour
	{
		get
		{
			double divisor = (m_TerritoryData.WoodCountPerHourFromEffectValue == 0 ? 1.0d : m_TerritoryData.WoodCountPerHourFromEffectValue);
			return (m_TerritoryData.WoodCountPerHourFromEffectValueWithHeroData(this) - m_TerritoryData.WoodCountPerHourFromEffectValue) / divisor;
		}
	}

	public double GapLordIronCountPerHour
	{
		get
		{
			double divisor = (m_TerritoryData.IronCountPerHourFromEffectValue == 0 ? 1.0d : m_TerritoryData.IronCountPerHourFromEffectValue);
			return (m_TerritoryData.IronCountPerHourFromEffectValueWithHeroData(this) - m_TerritoryData.IronCountPerHourFromEffectValue) / divisor;
		}
	}

	public double GapLordGoodsCountPerDay
	{
		get
		{
			double divisor = (m_TerritoryData.GoodsCountPerDayFromEffectValue == 0 ? 1.0d : m_TerritoryData.GoodsCountPerDayFromEffectValue);
			return (m_TerritoryData.GoodsCountPerDayFromEffectValueWithHeroData(this) - m_TerritoryData.GoodsCountPerDayFromEffectValue) / divisor;
		}
	}

	/// <summary>
	/// Counts opened skills and properties in the Resource category for which
	/// IsOnlyIncludeBuffEffectType with this list returns false. The list is rebuilt on each read,
	/// and the integer count is returned as a double.
	/// </summary>
	public double LordResourceSkillCount
	{
		get
		{
			int skillCount = 0;
			System.Collections.Generic.List<GLEnum.BuffEffectType> onlyIncludeList = new System.Collections.Generic.List<GLEnum.BuffEffectType>()
				{
					GLEnum.BuffEffectType.MakeResGoldPerHour,
					GLEnum.BuffEffectType.MakeResFoodPerHour,
					GLEnum.BuffEffectType.MakeResWoodPerHour,
					GLEnum.BuffEffectType.MakeResIronPerHour,
					GLEnum.BuffEffectType.MakeResAllPerHour,
					GLEnum.BuffEffectType.IncreasingResGold,
					GLEnum.BuffEffectType.IncreasingResFood,
					GLEnum.BuffEffectType.IncreasingResWood,
					GLEnum.BuffEffectType.IncreasingResIron,
					GLEnum.BuffEffectType.IncreasingResAll,
					GLEnum.BuffEffectType.MakeTradeGoodsPerDay
				};

			foreach (LearnedSkillData p in GetLearnedSkillDataList(true))
			{
				if (p.HeroSkillData != null
					&& p.HeroSkillData.SkillCategory == GLEnum.HeroSkillCategory.Resource
					&& p.HeroSkillData.IsOnlyIncludeBuffEffectType(onlyIncludeList) == false)
				{
					++skillCount;
				}
			}

			foreach(LearnedSkillData p in GetLearnedPropertyDataList(true))
			{
				if (p.HeroSkillData != null
					&& p.HeroSkillData.SkillCategory == GLEnum.HeroSkillCategory.Resource
					&& p.HeroSkillData.IsOnlyIncludeBuffEffectType(onlyIncludeList) == false)
				{
					++skillCount;
				}
			}

			return skillCount;
		}
	}

	/// <summary>
	/// Same counting rule as LordResourceSkillCount, applied to the Milittary category and to
	/// attack and armor effect types.
	/// </summary>
	public double LordMilitarySkillCount
	{
		get
		{
			int skillCount = 0;
			System.Collections.Generic.List<GLEnum.BuffEffectType> onlyIncludeList = new System.Collections.Generic.List<GLEnum.BuffEffectType>()
				{
					GLEnum.BuffEffectType.IncreasingATKPoint,
					GLEnum.BuffEffectType.PlusATKPoint,
					GLEnum.BuffEffectType.IncreasingArmorPoint,
					GLEnum.BuffEffectType.PlusArmorPoint,
					GLEnum.BuffEffectType.IncreasingLArmorPoint,
					GLEnum.BuffEffectType.PlusLArmorPoint,
					GLEnum.BuffEffectType.IncreasingHArmorPoint,
					GLEnum.BuffEffectType.PlusHArmorPoint,
					GLEnum.BuffEffectType.IncreasingMArmorPoint,
					GLEnum.BuffEffectType.PlusMArmorPoint
				};


			foreach (LearnedSkillData p in GetLearnedSkillDataList(true))
			{
				if (p.HeroSkillData != null
					&& p.HeroSkillData.SkillCategory == GLEnum.HeroSkillCategory.Milittary
					&& p.HeroSkillData.IsOnlyIncludeBuffEffectType(onlyIncludeList) == false)
				{
					++skillCount;
				}
			}

			foreach (LearnedSkillData p in GetLearnedPropertyDataList(true))
			{
				if (p.HeroSkillData != null
					&& p.HeroSkillData.SkillCategory == GLEnum.HeroSkillCategory.Milittary
					&& p.HeroSkillData.IsOnlyIncludeBuffEffectType(onlyIncludeList) == false)
				{
					++skillCount;
				}
			}

			return skillCount;
		}
	}

	public double LordBuildingTimeRate
	{
		get { return m_TerritoryData.BuildingTimeRateFromTotalEffectValue(this); }
	}

	public double LordResearchTimeRate
	{
		get { return m_TerritoryData.ResearchTimeRateFromTotalEffectValue(this); }
	}

	public double LordArmUnitDrillTimeRate
	{
		get { return m_TerritoryData.ArmUnitDrillTimeRateFromTotalEffectValue(this); }
	}

	public double LordTradingTimeRate
	{
		get { return m_TerritoryData.TradingTimeRateFromTotalEffectValue(this); }
	}


	#endregion	// Lord Buff


	#endregion	// Property(Logical)


	#region Methods

	/// <summary>
	/// Keys the entry by SkillID. On a duplicate, the existing entry is kept, the new one is
	/// dropped, and a warning is logged.
	/// </summary>
	public void AddLearnedSkillData(LearnedSkillData skillData)
	{
		if (m_LearnedSkillDataDict.ContainsKey(skillData.SkillID))
		{
			GL.Inst.DebugLogWarning("TerritoryHeroData::AddLearnedSkillData(" + skillData.SkillID + ") key has already existed!");
		}
		else
			m_LearnedSkillDataDict.Add(skillData.SkillID, skillData);
	}

	/// <summary>
	/// Searches the filtered list rather than using a dictionary lookup, so the opened filter
	/// applies. It returns null when nothing matches.
	/// </summary>
	public LearnedSkillData GetLearnedSkillDataByID(int skillID, bool opened)
	{
		LearnedSkillData learnedSkillData = null;

		System.Collections.Generic.List<LearnedSkillData> learnedSkillDataList = GetLearnedSkillDataList(opened);
		foreach(LearnedSkillData p in learnedSkillDataList)
		{
			if(p.SkillID == skillID)
			{
				learnedSkillData = p;
				break;
			}
		}

		return learnedSkillData;
	}

	/// <summary>
	/// Returns the first opened-filtered entry in the given slot, or null if none is found.
	/// Dictionary order decides which entry wins if two share a slot.
	/// </summary>
	public LearnedSkillData GetLearnedSkillDataBySlot(int slotID, bool opened)
	{
		LearnedSkillData getSkillData = null;

		var learnedSkillDataList = GetLearnedSkillDataList(opened);
		foreach(var p in learnedSkillDataList)
		{
			if(p.SlotID == slotID)
			{
				getSkillData = p;
				break;
			}
		}

		return getSkillData;
	}

	/// <summary>
	/// Moves the entry from the old key to the new one without modifying the stored object. Nothing
	/// happens, apart from a warning, if the old key is missing or the new key is taken.
	/// </summary>
	public void ChangeLearnedSkillData(int befSkillID, int aftSkillID)
	{
		if(m_LearnedSkillDataDict.ContainsKey(befSkillID))
		{
			if(m_LearnedSkillDataDict.ContainsKey(aftSkillID) == false)
			{
				// ..변경(유일 Key라 기존 것 삭제)
				m_LearnedSkillDataDict.Add(aftSkillID, m_LearnedSkillDataDict[befSkillID]);
				m_LearnedSkillDataDict.Remove(befSkillID);
			}
			else
				GL.Inst.DebugLogWarning("TerritoryHeroData::ChangeLearnedSkillData " + aftSkillID + " is already SkillID.");
		}
		else
			GL.Inst.DebugLogWarning("TerritoryHeroData::ChangeLearnedSkillData " + befSkillID + " is not Contains.");
	}

	/// <summary>
	/// Removes the old skill first, so swapping to the same SkillID still succeeds. The new entry
	/// is a clone that inherits the removed entry's HeroLevel and SlotID. If the old skill is
	/// missing, the clone gets HeroLevel 0 and slot 0, which makes it visible at every level.
	/// </summary>
	public void SwapLearnedSkillData(LearnedSkillData removeSkillData, LearnedSkillData newSkillData)
	{
		int index = 0;
		int slotID = 0;

		if(m_LearnedSkillDataDict.ContainsKey(removeSkillData.SkillID))
		{
			index = removeSkillData.HeroLevel;
			slotID = removeSkillData.SlotID;

			m_LearnedSkillDataDict.Remove(removeSkillData.SkillID);
		}
		else
			GL.Inst.DebugLogWarning("TerritoryHeroData::SwapLearnedSkillData " + removeSkillData.SkillID + " is not Contains.");

		
		// If the new SkillID already exists, the warning fires after the old entry has already
		// been removed. In that case the swap only deletes.
		if(m_LearnedSkillDataDict.ContainsKey(newSkillData.SkillID) == false)
		{
			LearnedSkillData learnedSkillData = (LearnedSkillData)newSkillData.Clone();
			learnedSkillData.HeroLevel = index;
			learnedSkillData.SlotID = slotID;

			m_LearnedSkillDataDict.Add(newSkillData.SkillID, learnedSkillData);
		}
		else
			GL.Inst.DebugLogWarning("TerritoryHeroData::SwapLearnedSkillData " + newSkillData.SkillID + " is already SkillID.");
	}

	/// <summary>
	/// With opened set to true, entries whose HeroLevel is above the hero's level are hidden. For
	/// example, at level 5 an entry with HeroLevel 7 is left out. The result is a new list, so
	/// callers may change it freely.
	/// </summary>
	public System.Collections.Generic.List<TerritoryHeroData.LearnedSkillData> GetLearnedSkillDataList(bool opened)
	{
		var getList = new System.Collections.Generic.List<TerritoryHeroData.LearnedSkillData>();

		// ..반환값벡터에 삽입
		foreach(var p in m_LearnedSkillDataDict.Values)
			if(opened == false || p.HeroLevel <= m_Level)
				getList.Add(p);

		return getList;
	}

	/// <summary>
	/// Counts with the same rule as GetLearnedSkillDataList without building a list.
	/// </summary>
	public int GetLearnedSkillDataCount(bool opened)
	{
		int count = 0;

		var list = m_LearnedSkillDataDict.Values;
		foreach(var elem in list)
		{
			if(opened && !(elem.HeroLevel <= m_Level))
				continue;

			++count;
		}

		return count;
	}

	/// <summary>
	/// 이미 선택한 기술과 타입이 겹치는 경우에 대한 처리
	/// </summary>
	/// <param name="skillTransType"></param>
	/// <param name="excludeSlotID"></param>
	/// <param name="opened"></param>
	/// <returns></returns>
	public bool HasLearnedSkillData(int skillTransType, int excludeSlotID, bool opened)
	{
		var getSKillList = GetLearnedSkillDataList(opened);
		bool hasSkillType = false;

		foreach(var elem in getSKillList)
		{
			if(elem.HeroSkillData.SkillType == GLEnum.HeroSkillType.None)
				continue;

			if(elem.HeroSkillData.SkillTransType == skillTransType && elem.SlotID != excludeSlotID)
			{
				hasSkillType = true;
				break;
			}
		}

		return hasSkillType;
	}

	/// <summary>
	/// Same duplicate rule as AddLearnedSkillData, applied to the property dictionary.
	/// </summary>
	public void AddLearnedPropertyData(LearnedSkillData propertyData)
	{
		if (m_LearnedPropertyDataDict.ContainsKey(propertyData.SkillID))
		{
			GL.Inst.DebugLogWarning("TerritoryHeroData::AddLearnedPropertyData(" + propertyData.SkillID + ") key has already existed!");
		}
		else
			m_LearnedPropertyDataDict.Add(propertyData.SkillID, propertyData);
	}

	public LearnedSkillData GetLearnedPropertyDataBySlot(int slotID, bool opened)
	{
		LearnedSkillData getData = null;

		var getList = GetLearnedPropertyDataList(opened);
		foreach (var p in getList)
		{
			if (p.SlotID == slotID)
			{
				getData = p;
				break;
			}
		}

		return getData;
	}

	public List<LearnedSkillData> GetLearnedPropertyDataList(bool opened)
	{
		var getList = new List<LearnedSkillData>();

		// ..반환값벡터에 삽입
		foreach (var p in m_LearnedPropertyDataDict.Values)
			if (opened == false || p.HeroLevel <= m_Level)
				getList.Add(p);

		return getList;
	}

	public int GetLearnedPropertyDataCount(bool opened)
	{
		int count = 0;

		var values = m_LearnedPropertyDataDict.Values;
		foreach (var p in values)
		{
			if (opened && p.HeroLevel > m_Level)
				continue;

			++count;
		}

		return count;
	}

	/// <summary>
	/// Unlike HasLearnedSkillData, this method does not skip entries whose SkillType is None.
	/// </summary>
	public bool HasLearnedPropertyData(int skillTransType, int excludeSlotID, bool opened)
	{
		var getSKillList = GetLearnedPropertyDataList(opened);
		bool hasSkillType = false;

		foreach (var p in getSKillList)
		{
			if (p.HeroSkillData.SkillTransType == skillTransType && p.SlotID != excludeSlotID)
			{
				hasSkillType = true;
				break;
			}
		}

		return hasSkillType;
	}

	/// <summary>
	/// Returns the visible skills first and the properties after them, both filtered by the same
	/// opened rule.
	/// </summary>
	public List<LearnedSkillData> GetLearnedSkillPropertyDataList(bool opened)
	{
		var getList = new List<LearnedSkillData>();

		// ..반환값벡터에 삽입
		foreach (var p in m_LearnedSkillDataDict.Values)
			if (opened == false || p.HeroLevel <= m_Level)
				getList.Add(p);

		foreach (var p in m_LearnedPropertyDataDict.Values)
			if (opened == false || p.HeroLevel <= m_Level)
				getList.Add(p);

		return getList;
	}


	public void ClearEquipItemData()
	{
		m_EquipedItemDataDict.Clear();
	}

	public void AddEquipItemData(ItemData itemData)
	{
		if (m_EquipedItemDataDict.ContainsKey(itemData.SlotID))
		{
			GL.Inst.DebugLogWarning("TerritoryHeroData::AddEquipItemData(" + itemData.SlotID + ") key has already existed!");
		}
		else
			m_EquipedItemDataDict.Add(itemData.SlotID, itemData);
	}

	/// <summary>
	/// Returns the live dictionary, so callers change this hero's equipment directly.
	/// GetEquipItemDataList returns a copy instead.
	/// </summary>
	public System.Collections.Generic.Dictionary<int, ItemData> GetEquipItemDataDict()
	{
		return m_EquipedItemDataDict;
	}

	public System.Collections.Generic.List<ItemData> GetEquipItemDataList()
	{
		return new System.Collections.Generic.List<ItemData>(m_EquipedItemDataDict.Values);
	}

	/// <summary>
	/// Sums one buff type over the items the territory reports as equipped on this hero, not over
	/// m_EquipedItemDataDict. Each matching effect is rounded to three decimals before it is added.
	/// </summary>
	public double GetEquipEffectValue(GLEnum.BuffEffectType buffEffectType, bool isLordEffect)
	{
		double retValue = 0.0d;
		int roundNum = 3;

		var itemInfoDict = m_TerritoryData.GetHeroEquipItemDataDict(this);

		HeroItemData heroItemData = null;
		System.Collections.Generic.List<HeroItemData.EffectData> itemEffectDataList = null;
		HeroItemData.EquipEffectData itemEquipEffectData = null;
		double effectValue = 0.0d;

		foreach (var itemInfo in itemInfoDict.Values)
		{
			heroItemData = itemInfo.ItemGainedData.HeroItemData;
			if (heroItemData.ItemCategory != GLEnum.ItemCategory.Equipment)
				continue;

			itemEffectDataList = heroItemData.EffectList;

			foreach (var p in itemEffectDataList)
			{
				// Because && binds tighter than ||, Passive effects always count and Common
				// effects count only when isLordEffect is true.
				if (p.HeroItemEffectCategory == GLEnum.HeroItemEffectCategory.Passive
					|| isLordEffect && p.HeroItemEffectCategory == GLEnum.HeroItemEffectCategory.Common)
				{
					if (p.BuffEffectType == buffEffectType)
					{
						// Enchanting scales the base plus collaboration value by 1 +
						// EnchantIncRate * EnchantValue. For example, a value of 5 with rate 0.1
						// and enchant 3 gives 5 * 1.3 = 6.5. Without enchant, or without equip
						// effect data, the rate stays 1.
						effectValue = p.EffectValue + p.CollaboHeroEffectValue(ID);
						
						double enchantIncRate = 1;
						itemEquipEffectData = DM.Inst.GetHeroItemEquipEffectData(p.EquipEffectType);
						if (itemEquipEffectData != null && itemInfo.ItemGainedData.EnchantValue > 0)
							enchantIncRate = enchantIncRate + itemEquipEffectData.EnchantIncRate * itemInfo.ItemGainedData.EnchantValue;

						// Math.Round with a digit count uses banker's rounding, so a midpoint
						// value goes to the even last digit.
						retValue = retValue + (System.Math.Round(effectValue * enchantIncRate, roundNum));
					}
				}
			}
		}

		return retValue;
	}
	/// <summary>
	/// Same summation as GetEquipEffectValue, but it takes Passive or Milittary effects that also
	/// target the given unit type.
	/// </summary>
	public double GetEquipUnitEffectValue(GLEnum.BuffEffectType buffEffectType, int unitType)
	{
		double retValue = 0.0d;
		int roundNum = 3;

		var itemInfoDict = m_TerritoryData.GetHeroEquipItemDataDict(this);

		HeroItemData heroItemData = null;
		System.Collections.Generic.List<HeroItemData.EffectData> itemEffectDataList = null;
		HeroItemData.EquipEffectData itemEquipEffectData = null;
		double effectValue = 0.0d;

		foreach (var itemInfo in itemInfoDict.Values)
		{
			heroItemData = itemInfo.ItemGainedData.HeroItemData;
			if (heroItemData.ItemCategory != GLEnum.ItemCategory.Equipment)
				continue;

			itemEffectDataList = heroItemData.EffectList;

			foreach (var p in itemEffectDataList)
			{
				if (p.HeroItemEffectCategory == GLEnum.HeroItemEffectCategory.Passive
				 || p.HeroItemEffectCategory == GLEnum.HeroItemEffectCategory.Milittary)
				{
					if (p.BuffEffectType == buffEffectType
						&& p.HasEffecteeData(unitType))
					{
						effectValue = p.EffectValue + p.CollaboHeroEffectValue(ID);

						double enchantIncRate = 1;
						itemEquipEffectData = DM.Inst.GetHeroItemEquipEffectData(p.EquipEffectType);
						if (itemEquipEffectData != null && itemInfo.ItemGainedData.EnchantValue > 0)
							enchantIncRate = enchantIncRate + itemEquipEffectData.EnchantIncRate * itemInfo.ItemGainedData.EnchantValue;

						retValue = retValue + (System.Math.Round(effectValue * enchantIncRate, roundNum));
					}
				}
			}
		}

		return retValue;
	}

	/// <summary>
	/// Returns the first equipped item with this gained ID, or null if none has it.
	/// </summary>
	public ItemData GetEquipItemData(long gainedID)
	{
		foreach (ItemData itemData in m_EquipedItemDataDict.Values)
		{
			if (itemData.ItemGainedID == gainedID)
				return itemData; 
		}
		return null;
	}

	/// <summary>
	/// Finds the slot first and removes it after the loop, because changing a Dictionary while it
	/// is being enumerated throws. The last matching slot wins, and -1 marks the case where nothing
	/// was found.
	/// </summary>
	public void RemoveEquipItemData(long gainedID)
	{
		ItemData itemData = null;
		int removeKeySlotID = -1;

		foreach (int key in m_EquipedItemDataDict.Keys)
		{
			itemData = m_EquipedItemDataDict[key];
			if (itemData.ItemGainedID == gainedID)
				removeKeySlotID =  key;
		}

		if(removeKeySlotID >= 0)
			m_EquipedItemDataDict.Remove(removeKeySlotID);
	}

	public void ClearInvenItemData()
	{
		m_InvenDataList.Clear();
	}

	/// <summary>
	/// A hard limit of 10 entries applies, even though IsInventoryFull uses GetMaxInventoryCount.
	/// Items over the limit are dropped with only a warning.
	/// </summary>
	public void AddInvenItemData(InvenData invenData)
	{
		if (m_InvenDataList.Count >= 10)
		{
			GL.Inst.DebugLogWarning("TerritoryHeroData::AddInvenItemData:: Inventory is Max (" + 10 + ")");
			return;
		}

		m_InvenDataList.Add(invenData);
	}

	public List<InvenData> GetInvenItemDataList()
	{
		return new System.Collections.Generic.List<InvenData>(m_InvenDataList);
	}

	public int GetInvenItemDataCount()
	{
		return m_InvenDataList.Count;
	}

	/// <summary>
	/// Returns the first inventory entry with this gained ID, or null if none matches.
	/// </summary>
	public InvenData GetInvenItemData(long gainedID)
	{
		foreach (InvenData invenData in m_InvenDataList)
		{
			if (invenData.ItemGainedID == gainedID)
				return invenData;
		}
		return null;
	}

	/// <summary>
	/// The loop keeps the last match, and the entry is removed afterwards, because a List cannot be
	/// changed during foreach.
	/// </summary>
	public void RemoveInvenItemData(long gainedID)
	{
		InvenData removeInvenData = null;
		foreach (InvenData invenData in m_InvenDataList)
		{
			if (invenData.ItemGainedID == gainedID)
				removeInvenData = invenData;
		}

		if (removeInvenData != null)
			m_InvenDataList.Remove(removeInvenData);
	}

	/// <summary>
	/// Counts the territory's view of this hero's inventory, not m_InvenDataList.
	/// </summary>
	public bool CanItemMoveToInven()
	{
		return (m_TerritoryData.GetHeroInventoryItemDataList(this).Count < GetMaxInventoryCount());
	}

	/// <summary>
	/// Reads the locally held items, whereas HaveCurrentItem asks the territory's item lists.
	/// </summary>
	public bool HaveItem
	{
		get { return m_InvenDataList.Count > 0 || m_EquipedItemDataDict.Count > 0; }
	}

	public bool HaveCurrentItem
	{
		get { return m_TerritoryData.GetInvenItemInfoList(this).Count > 0 || m_TerritoryData.GetEquipItemInfoList(this).Count > 0;  }
	}

	public bool IsInventoryFull
	{
		get { return m_InvenDataList.Count >= GetMaxInventoryCount(); }
	}

	/// <summary>
	/// 부대 관련 데이터 처리 - 병종별 데이터의 개수 설정
	/// </summary>
	/// <param name="unitType"></param>
	/// <param name="count"></param>
	public void SetArmUnitCount(int unitType, long count)
	{
		m_ArmCorpsData.SetArmUnitCount(unitType, count);
	}

	public void AddArmUnitCount(int unitType, long count)
	{
		m_ArmCorpsData.AddArmUnitCount(unitType, count);
	}

	/// <summary>
	/// 주어진 일반 병종의 숫자
	/// </summary>
	/// <param name="unitType"></param>
	/// <returns></returns>
	public long GetArmUnitCount(int unitType)
	{
		return m_ArmCorpsData.GetArmUnitCount(unitType);
	}

	/// <summary>
	/// 일반 병종의 총 합계 숫자
	/// </summary>
	/// <returns></returns>
	public long GetAllArmUnitCount()
	{
		return m_ArmCorpsData.GetAllArmUnitCount();
	}

	/// <summary>
	/// 디테일 병종까지 포함된 부대의 총 수량
	/// </summary>
	/// <returns></returns>
	public long GetCorpsUnitCount()
	{
		return m_ArmCorpsData.GetCorpsUnitCount();
	}

	/// <summary>
	/// Each corps total adds the hero's own buffed stat to the troop total computed by
	/// ArmCorpsData.
	/// </summary>
	public long GetCorpsAttackPoint(bool isCorpsEffect)
	{
		return m_ArmCorpsData.GetCorpsAttackPoint(isCorpsEffect) + AttackPoint;
	}

	public long GetCorpsAttackPoint()
	{
		return m_ArmCorpsData.GetCorpsAttackPoint() + AttackPoint;
	}

	public long GetCorpsArmorPoint(bool isCorpsEffect)
	{
		return m_ArmCorpsData.GetCorpsArmorPoint(isCorpsEffect) + ArmorPoint;
	}


	public long GetCorpsArmorPoint()
	{
		return m_ArmCorpsData.GetCorpsArmorPoint() + ArmorPoint;
	}

	public long GetCorpsHitPoint(bool isCorpsEffect)
	{
		return m_ArmCorpsData.GetCorpsHitPoint(isCorpsEffect) + HitPoint;
	}

	public long GetCorpsHitPoint()
	{
		return m_ArmCorpsData.GetCorpsHitPoint() + HitPoint;
	}

	public long GetCorpsBattleReqFood()
	{
		return m_ArmCorpsData.GetCorpsBattleReqFood() + BattleReqFood;
	}

	public double GetCorpsBattleRawReqFood()
	{
		return m_ArmCorpsData.GetCorpsBattleRawReqFood() + BattleRawReqFood;
	}

	/// <summary>
	/// The corps moves at the slower of hero and troops. For example, a hero with 8 and troops with
	/// 5 give 5. A troop value of 0 means the hero's value is used alone, and the result is never
	/// below 1.
	/// </summary>
	public long GetCorpsMovingPoint()
	{
		long movingPoint = MovingPoint;

		long corpsMovingPoint = m_ArmCorpsData.GetCorpsMovingPoint();
		// ..이동 속도만큼 이동 포인트 조절
		long setMovingPoint = (corpsMovingPoint == 0 ? movingPoint : System.Math.Min(corpsMovingPoint, movingPoint));

		if (setMovingPoint <= 1)
			setMovingPoint = 1;

		return setMovingPoint;
	}

	public long GetCorpsConvoyPoint()
	{
		return m_ArmCorpsData.GetCorpsConvoyPoint() + ConvoyPoint;
	}

	/// <summary>
	/// Uses this hero as commander for one section of the current corps. The false argument is
	/// passed to both attack and armor.
	/// </summary>
	public long GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType armSectionType)
	{
		return m_ArmCorpsData.GetCommanderCorpsAttackPoint(this, armSectionType, false) + m_ArmCorpsData.GetCommanderCorpsArmorPoint(this, armSectionType, false);
	}

	/// <summary>
	/// Builds a temporary corps with 10 of every territory unit in the section and divides the
	/// commander-adjusted attack plus armor by the raw total. For example, units with attack/armor
	/// 3/2 and 4/1 give a raw total of 100, so an adjusted total of 120 returns 1.2. If no unit
	/// matches, both sums are 0, and the double division gives NaN or infinity instead of throwing.
	/// </summary>
	public double GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType armSectionType)
	{
		ArmCorpsData armCorpsData = new ArmCorpsData();
		armCorpsData.Territory = m_TerritoryData;
		long baseCount = 10;

		long defCountPoint = 0;
		long atkCountPoint = 0;

		var list = DM.Inst.GetArmUnitList(GLEnum.ArmCategoryType.Territory);
		foreach (ArmUnitData unitData in list)
		{
			if (unitData.SectionType != armSectionType)
				continue;

			armCorpsData.AddArmUnitCount(unitData.UnitType, baseCount);
			atkCountPoint += unitData.AttackPoint * baseCount;
			defCountPoint += unitData.ArmorPoint * baseCount;
		}

		return (double)(armCorpsData.GetCommanderCorpsAttackPoint(this, armSectionType, false) + armCorpsData.GetCommanderCorpsArmorPoint(this, armSectionType, false)) / (atkCountPoint + defCountPoint);
	}

	/// <summary>
	/// Same base corps as the overload above, but attack and armor ratios are returned separately,
	/// each divided by its own raw sum.
	/// </summary>
	public void GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType armSectionType, out double atkPoint, out double defPoint)
	{
		ArmCorpsData armCorpsData = new ArmCorpsData();
		armCorpsData.Territory = m_TerritoryData;
		long baseCount = 10;

		long defCountPoint = 0;
		long atkCountPoint = 0;

		var list = DM.Inst.GetArmUnitList(GLEnum.ArmCategoryType.Territory);
		foreach (ArmUnitData unitData in list)
		{
			if (unitData.SectionType != armSectionType)
				continue;

			armCorpsData.AddArmUnitCount(unitData.UnitType, baseCount);
			atkCountPoint += unitData.AttackPoint * baseCount;
			defCountPoint += unitData.ArmorPoint * baseCount;
		}

		atkPoint = (double)armCorpsData.GetCommanderCorpsAttackPoint(this, armSectionType, false) / atkCountPoint;
		defPoint = (double)armCorpsData.GetCommanderCorpsArmorPoint(this, armSectionType, false) / defCountPoint;
	}

	/// <summary>
	/// Compares this hero against the territory's lord hero as commander of the same 10-per-unit
	/// corps. It returns the relative difference, using a divisor of 1 when the lord's total is 0.
	/// </summary>
	public double GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType armSectionType)
	{
		ArmCorpsData armCorpsData = new ArmCorpsData();
		armCorpsData.Territory = m_TerritoryData;
		long baseCount = 10;

		var list = DM.Inst.GetArmUnitList(GLEnum.ArmCategoryType.Territory);
		foreach (ArmUnitData unitData in list)
		{
			if (unitData.SectionType != armSectionType)
				continue;

			armCorpsData.AddArmUnitCount(unitData.UnitType, baseCount);
		}

		long value = armCorpsData.GetCommanderCorpsAttackPoint(this, armSectionType, false) + armCorpsData.GetCommanderCorpsArmorPoint(this, armSectionType, false);
		long lordValue = armCorpsData.GetCommanderCorpsAttackPoint(m_TerritoryData.GetLordHero(), armSectionType, false) + armCorpsData.GetCommanderCorpsArmorPoint(m_TerritoryData.GetLordHero(), armSectionType, false);
		return ((double)(value - lordValue) / (lordValue == 0 ? 1 : lordValue));
	}

	/// <summary>
	/// 병종 리스트를 반환
	/// </summary>
	/// <returns></returns>
	public System.Collections.Generic.List<int> GetArmUnitTypeList()
	{
		return m_ArmCorpsData.GetArmUnitTypeList();
	}

	/// <summary>
	/// 병종 리스트를 반환
	/// </summary>
	/// <returns></returns>
	public System.Collections.Generic.List<ArmUnitData> GetArmUnitList()
	{
		return m_ArmCorpsData.GetArmUnitList();
	}

	public void ClearArmUnitList()
	{
		m_ArmCorpsData.ClearArmUnitList();
	}

	/// <summary>
	/// 현재 영지(TerritoryID) 안에 존재할 수 있는지 체크
	/// </summary>
	public bool IsExistInTerritory()
	{
		if(CurrTerritory == null)
			return false;

		bool isShirineExploreHero = CurrTerritory.IsShirineExploreHero(this);
		bool isDispatchingHero = CurrTerritory.IsDispatchingHero(this);
		bool isMovingHero = CurrTerritory.UserInfoData.KingdomActionData.IsMovingHero(this);

		// 이 외의 상황은 영토 내에 존재해야만 한다
		return (isShirineExploreHero == false && isDispatchingHero == false && isMovingHero == false);
	}

	/// <summary>
	/// Looks the land up by m_TerritoryID and returns an empty string, with a warning, when no land
	/// data exists.
	/// </summary>
	public string GetCurTerritoryName()
	{
		var landData = DM.Inst.UserInfoData.GetUserTerrKLandData(m_TerritoryID);
		if (landData == null)
		{
			GL.Inst.DebugLogWarning("TerritoryHeroData::GetCurTerritoryName() - Don't have UserTerrKLandaData");
			return string.Empty;
		}

		return landData.LandNameForUI;
	}

	/// <summary>
	/// Checks states in priority order and returns the first match: dispatched, lord, deployed to a
	/// building or on patrol, training, shrine exploration, kingdom action, and otherwise stand-by.
	/// The building or patrol case returns the same Lord label as the lord case.
	/// </summary>
	public string GetStateInfo()
	{
		GLEnum.ButtonStringType buttonStringType = GLEnum.ButtonStringType.None;

		// ..파견중
		if (m_TerritoryData.IsDispatchingHero(this))
		{
			return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateDispatch);
		}

		// ..영주 영지용 영웅 상태 확인
		if (m_TerritoryData.LordHeroHiredID == m_HiredID)
		{
			return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateLord);
		}

		// ..건물 배치
		bool isHeroDeployedBuilding = m_TerritoryData.IsHeroDeployedBuilding(m_HiredID) || m_TerritoryData.IsPatrolHero(m_HiredID);

		if (isHeroDeployedBuilding)
		{
			return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateLord);
		}

		// ..훈련소 배치
		if (m_TerritoryData.IsTrainingHero(m_HiredID))
		{
			return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateTraining);
		}

		// ..사원 탐색 배치
		HeroShrineExpData heroShrineExpData = m_TerritoryData.GetShirineExploreHero(this);
		if (heroShrineExpData != null)
		{
			// An exploration still Ready, or one whose EndTime is DateTime.MinValue, counts as not
			// yet started and gets the ready label.
			if (heroShrineExpData.ExplorationStatus == GLEnum.ExplorationStatus.Ready ||
				heroShrineExpData.EndTime.CompareTo(System.DateTime.MinValue) == 0)
			{
				return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateShrineExploreReady);
			}
			else
			{
				return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateShrineExplore);
			}
		}

		// ..이동 부대 검색
		KingdomActionData.ActionData actionData = DM.Inst.UserInfoData.KingdomActionData.GetActionData(this);
		if (actionData == null)
		{
			// 대기 상태
			return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateStandBy);
		}

		// Action types not listed here leave buttonStringType at None, whose string is then
		// returned.
		switch (actionData.ActionType)
		{
			case GLEnum.KingdomActionType.Attack:       buttonStringType = GLEnum.ButtonStringType.HeroStateAttack; break;
			case GLEnum.KingdomActionType.Scouting:     buttonStringType = GLEnum.ButtonStringType.HeroStateScouting; break;
			case GLEnum.KingdomActionType.Convoy:       buttonStringType = GLEnum.ButtonStringType.HeroStateConvey; break;
			case GLEnum.KingdomActionType.Moving:       buttonStringType = GLEnum.ButtonStringType.HeroStateMove; break;
			case GLEnum.KingdomActionType.Settlement:   buttonStringType = GLEnum.ButtonStringType.HeroStateSettlement; break;
			case GLEnum.KingdomActionType.Dispatch:		buttonStringType = GLEnum.ButtonStringType.HeroStateDispatch; break;
			case GLEnum.KingdomActionType.Exploration:
			case GLEnum.KingdomActionType.TotalExploration:
					buttonStringType = GLEnum.ButtonStringType.HeroStateExploration; break;
			case GLEnum.KingdomActionType.DispatchBack: buttonStringType = GLEnum.ButtonStringType.Move; break;
			case GLEnum.KingdomActionType.Capture:		buttonStringType = GLEnum.ButtonStringType.HeroStateCapture; break;
			case GLEnum.KingdomActionType.LostBase:		buttonStringType = GLEnum.ButtonStringType.HeroStateLostBase; break;
				
		}

		return GL.Inst.LocalStringMgr.GetButtonString(buttonStringType);
	}

	/// <summary>
	/// Uses the same checks and order as GetStateInfo. Both final branches return true, so a hero
	/// on a kingdom action still counts as stand-by.
	/// </summary>
	public bool IsStandBy()
	{
		if (m_TerritoryData.IsDispatchingHero(this))
		{
			return false;
		}

		// ..영주 영지용 영웅 상태 확인
		if (m_TerritoryData.LordHeroHiredID == m_HiredID)
		{
			return false;
		}

		// ..건물 배치
		bool isHeroDeployedBuilding = m_TerritoryData.IsHeroDeployedBuilding(m_HiredID) || m_TerritoryData.IsPatrolHero(m_HiredID);
		if (isHeroDeployedBuilding)
		{
			return false;
		}

		// ..훈련소 배치
		if (m_TerritoryData.IsTrainingHero(m_HiredID))
		{
			return false;
		}

		// ..사원 탐색 배치
		var shirineHeroData = m_TerritoryData.GetShirineExploreHero(this);
		if (shirineHeroData != null)
			return false;

		// ..이동 부대 검색
		var actionData = DM.Inst.UserInfoData.KingdomActionData.GetActionData(this);
		if (actionData == null)
			return true;

		// ..그외에는 전부다 Standby
		return true;
	}
	#endregion Methods

	#region Interface - System.IComparable
	/// <summary>
	/// Reads the sort mode from config on every comparison. Unlisted modes fall through to the base
	/// comparison.
	/// </summary>
	public int CompareTo(TerritoryHeroData other)
	{
		int sortOrderHeroType = DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.TerritoryHero);

		switch ((GLEnum.SortOrderTerritoryHero)sortOrderHeroType)
		{
			case GLEnum.SortOrderTerritoryHero.HeroLevel:
				// 1. 영웅 레벨 순
				if (this.m_Level!=other.m_Level)
				{
					// Arguments are reversed so that higher levels, and then higher grades, sort
					// first.
					return other.m_Level.CompareTo(this.m_Level);
				}
				if(this.m_Grade != other.m_Grade)
				{
					return other.m_Grade.CompareTo(this.m_Grade);
				}
				return base.CompareTo(other);

			case GLEnum.SortOrderTerritoryHero.HeroType:
				// 3. 타입 순 (공병 - 보병 - 궁병 - 기병 - 마병 - 전차 - 투석 - 비행 - 함선)
				if (this.m_ArmSectionType != other.m_ArmSectionType)
				{
					// Negating the reversed comparison gives ascending section order, with ties
					// going to higher level first.
					return -other.m_ArmSectionType.CompareTo(this.m_ArmSectionType);
				}
				if (this.m_Level != other.m_Level)
				{
					return other.m_Level.CompareTo(this.m_Level);
				}
				return base.CompareTo(other);

			case GLEnum.SortOrderTerritoryHero.HeroActionSeq:
				// 4. 명령 순서
				var actionDatas = DM.Inst.UserInfoData.KingdomActionData.GetActionDataList();
				// Maps the first hero of each kingdom action to the action's start time. Heroes
				// that both lead an action sort by earliest start, and otherwise the base order
				// applies.
				System.Collections.Generic.Dictionary<long,System.DateTime> actions = new System.Collections.Generic.Dictionary<long, System.DateTime>();
				foreach (var act in actionDatas)
				{
					actions.Add(act.HeroHiredIDList[0],act.StartTime);
				}
				if (actions.ContainsKey(this.m_HiredID) && actions.ContainsKey(other.m_HiredID))
				{
					var thisexcutedTime = actions[this.m_HiredID];
					var otherexcutedTime = actions[other.m_HiredID];

					return thisexcutedTime.CompareTo(otherexcutedTime);
				}
				return base.CompareTo(other);
			case GLEnum.SortOrderTerritoryHero.None:
			case GLEnum.SortOrderTerritoryHero.HeroRank:
				return base.CompareTo(other);
		}

		return base.CompareTo(other);
	}
	#endregion

	#region  Interface - System.Collections.Generic.IEqualityComparer

	/// <summary>
	/// Hashes only co.ID, and a null argument hashes to 0.
	/// </summary>
	public int GetHashCode(TerritoryHeroData co)
	{
		if (co == null)
		{
			return 0;
		}
		return co.ID.GetHashCode();
	}

	/// <summary>
	/// Two distinct heroes are equal only when both have corps data in their CurrTerritory with the
	/// same CorpsID and the base comparison also agrees. Both CurrTerritory values must be non-null
	/// to reach that lookup.
	/// </summary>
	public bool Equals(TerritoryHeroData x1, TerritoryHeroData x2)
	{
		if (object.ReferenceEquals(x1, x2))
		{
			return true;
		}

		if (object.ReferenceEquals(x1, null) || object.ReferenceEquals(x2, null))
		{
			return false;
		}

		HeroCorpsData cData1 = x1.CurrTerritory.GetHeroCorpsData(x1.HiredID);
		HeroCorpsData cData2 = x2.CurrTerritory.GetHeroCorpsData(x2.HiredID);

		if (object.ReferenceEquals(cData1, null) || object.ReferenceEquals(cData2, null))
		{
			return false;
		}

		if (cData1.CorpsID != cData2.CorpsID)
		{
			return false;
		}

		return base.Equals(x1,x2);
	}

	#endregion
}
