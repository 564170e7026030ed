/*
 * Holds a ruler's profile, the counts tied to hiring, villages, settlements and shrines, the home
 * territory's address and state, and per-section troop totals, plus a nested record for owned shop
 * items. Outside code fills most values through plain setters. Three read-only properties work out
 * their results on each read instead of storing them: HiringHeroMaxCount asks the current
 * territory data for a bought-item count, TerritoryName formats the raw name, and
 * KingdomLandAddress joins the three address parts. Troop totals start at zero and grow or shrink
 * only through AddArmUnitCount, which looks up each unit type's section before adding.
 */
using System;


/// <summary>
/// Plain holder for the ruler profile and the home territory summary. Most fields are set from
/// outside, and the troop totals change only through AddArmUnitCount.
/// </summary>
public class LordInfoData
{
    // 영주 정보
    private string m_LordName;
    private string m_GuildName;
    private long m_RankingID;
    private long m_RankingPoint;
    private int m_ReputationValue;
    
    private int m_ConstructionMaxCount;
    private int m_TechResearchMaxCount;

    private int m_HiringHeroCurrCount;
    /// <summary>
    /// Base hero-hiring limit before bought items; HiringHeroMaxCount adds the item count on top of
    /// it.
    /// </summary>
    private int m_HiringHeroLineCount;
    private int m_KingdomResvilCurrCount;               // Resvil == Village
    private int m_KingdomResvilMaxCount;                // Resvil == Village
    private int m_KingdomSettleCurrCount;               // Settle == 진, 나무말뚝(?)
    private int m_KingdomSettleMaxCount;                // Settle == 진, 나무말뚝(?)
    private int m_KingdomShrineCurrCount;               // 신사

    // 현재 지배하는 본거지 정보
    private string m_TerritoryNameValue;
    /// <summary>
    /// These three address parts together locate the home territory; KingdomLandAddress turns them
    /// into one string.
    /// </summary>
    private int m_WorldAddress;
    private long m_KingdomAddress;
    private int m_KingdomLandID;
    private long m_TerritoryCurrProsperity;
    private int m_TerritoryWallHitPoint;
    private int m_TerritoryHeroAllCount;            // 본거지에 있는 전체 장수 수
    private int m_TerritoryHeroMovableCount;        // 본거지에 있는 주둔가능한 장수 수

    // 본거지 병사 정보
    private long m_ArmUnitInfantryCount;            // 보병 총수
    private long m_ArmUnitCavalryCount;             // 기병 총수
    private long m_ArmUnitArcheryCount;             // 궁병 총수
    private long m_ArmUnitWizardryCount;            // 귀병 총수
    private long m_ArmUnitSiegeUnitCount;           // 정란 총수
    private long m_ArmUnitSpecialForcesCount;       // 특수 총수
    private long m_ArmUnitTransportCount;           // 병량 총수

    /// <summary>
    /// Sets the seven troop totals to zero, which is also the value C# gives long fields by
    /// default. Every other field keeps its default, so string fields stay null and numbers stay
    /// zero until outside code sets them.
    /// </summary>
    public LordInfoData()
    {
        m_ArmUnitInfantryCount = 0;
        m_ArmUnitCavalryCount = 0;
        m_ArmUnitArcheryCount = 0;
        m_ArmUnitWizardryCount = 0;
        m_ArmUnitSiegeUnitCount = 0;
        m_ArmUnitSpecialForcesCount = 0;
        m_ArmUnitTransportCount = 0;
    }

    public string LordName
    {
        get { return m_LordName; }
        set { m_LordName = value; }
    }

    public string GuildName
    {
        get { return m_GuildName; }
        set { m_GuildName = value; }
    }

    public long RankingID
    {
        get { return m_RankingID; }
        set { m_RankingID = value; }
    }

    public long RankingPoint
    {
        get { return m_RankingPoint; }
        set { m_RankingPoint = value; }
    }

    public int ReputationValue
    {
        get { return m_ReputationValue; }
        set { m_ReputationValue = value; }
    }

    public int ConstructionMaxCount
    {
        get { return m_ConstructionMaxCount; }
        set { m_ConstructionMaxCount = value; }
    }

    public int TechResearchMaxCount
    {
        get { return m_TechResearchMaxCount; }
        set { m_TechResearchMaxCount = value; }
    }

    public int HiringHeroCurrCount
    {
        get { return m_HiringHeroCurrCount; }
        set { m_HiringHeroCurrCount = value; }
    }

    public int HiringHeroLineCount
    {
        get { return m_HiringHeroLineCount; }
        set { m_HiringHeroLineCount = value; }
    }

    /// <summary>
    /// Nothing is cached here. Each read adds the base line count to the current territory's usage
    /// count for the HiringHeroLineCount shop item, so the result follows a change to either one
    /// without any setter being called.
    /// </summary>
    public int HiringHeroMaxCount
    {
        get 
        { 
            int resultCount = m_HiringHeroLineCount;
            // The item count is rounded down before the cast to int. A base of 3 with an item
            // count of 2.7 gives 3 + 2 = 5, and a count of exactly 2.0 gives the same 5.
            resultCount += (int)(System.Math.Floor(DM.Inst.UserInfoData.CurrTerritoryData.GetItemUsingCount(GLEnum.ShopItemType.HiringHeroLineCount, false)));   // 구매한 아이템 수
            return resultCount;
        }
    }

    public int KingdomResvilCurrCount
    {
        get { return m_KingdomResvilCurrCount; }
        set { m_KingdomResvilCurrCount = value; }
    }

    public int KingdomResvilMaxCount
    {
        get { return m_KingdomResvilMaxCount; }
        set { m_KingdomResvilMaxCount = value; }
    }

    public int KingdomSettleCurrCount
    {
        get { return m_KingdomSettleCurrCount; }
        set { m_KingdomSettleCurrCount = value; }
    }

    public int KingdomSettleMaxCount
    {
        get { return m_KingdomSettleMaxCount; }
        set { m_KingdomSettleMaxCount = value; }
    }

    public int KingdomShrineCurrCount
    {
        get { return m_KingdomShrineCurrCount; }
        set { m_KingdomShrineCurrCount = value; }
    }

    public string TerritoryNameValue
    {
        get { return m_TerritoryNameValue; }
        set { m_TerritoryNameValue = value; }
    }

    /// <summary>
    /// Has no field of its own. Each read passes the stored raw TerritoryNameValue through the
    /// local-string format lookup, so changing TerritoryNameValue also changes this result.
    /// </summary>
    public string TerritoryName
    {
        get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TerritoryNameValue); }
    }

    public int WorldAddress
    {
        get { return m_WorldAddress; }
        set { m_WorldAddress = value; }
    }

    public long KingdomAddress
    {
        get { return m_KingdomAddress; }
        set { m_KingdomAddress = value; }
    }

    public int KingdomLandID
    {
        get { return m_KingdomLandID; }
        set { m_KingdomLandID = value; }
    }

    /// <summary>
    /// Built on each read from WorldAddress, KingdomAddress and KingdomLandID. All three should be
    /// set before the string is read, because otherwise their zero defaults go into it.
    /// </summary>
    public string KingdomLandAddress
    {
        get { return StringUtil.GetKingdomLandAddressString(m_WorldAddress, m_KingdomAddress, m_KingdomLandID); }
    }
    
    public long TerritoryCurrProsperity
    {
        get { return m_TerritoryCurrProsperity; }
        set { m_TerritoryCurrProsperity = value; }
    }

    public int TerritoryWallHitPoint
    {
        get { return m_TerritoryWallHitPoint; }
        set { m_TerritoryWallHitPoint = value; }
    }

    public int TerritoryHeroAllCount
    {
        get { return m_TerritoryHeroAllCount; }
        set { m_TerritoryHeroAllCount = value; }
    }

    public int TerritoryHeroMovableCount
    {
        get { return m_TerritoryHeroMovableCount; }
        set { m_TerritoryHeroMovableCount = value; }
    }

    /// <summary>
    /// The troop totals have no setters, so AddArmUnitCount is the only way to change them.
    /// </summary>
    public long ArmUnitInfantryCount
    {
        get { return m_ArmUnitInfantryCount; }
    }

    public long ArmUnitCavalryCount
    {
        get { return m_ArmUnitCavalryCount; }
    }

    public long ArmUnitArcheryCount
    {
        get { return m_ArmUnitArcheryCount; }
    }

    public long ArmUnitWizardryCount
    {
        get { return m_ArmUnitWizardryCount; }
    }

    public long ArmUnitSiegeUnitCount
    {
        get { return m_ArmUnitSiegeUnitCount; }
    }

    public long ArmUnitSpecialForcesCount
    {
        get { return m_ArmUnitSpecialForcesCount; }
    }

    public long ArmUnitTransportCount
    {
        get { return m_ArmUnitTransportCount; }
    }

    /// <summary>
    /// This adds unitCount to the stored total for the unit's section and does
    /// not replace it. Calling it twice with the same data doubles the count, so totals must be
    /// reset or rebuilt before a full reload. A negative unitCount lowers the total.
    /// </summary>
    public void AddArmUnitCount(int unitType, long unitCount)                   // unitCount를 붙이는 방식(기존 보유수에 추가)
    {
        // The total to change is chosen by the section in the unit's data, not by unitType itself,
        // so different unit types in one section add to the same total. A section with no case
        // here leaves every total unchanged. For example, adding 100 and then -30 for an infantry
        // type leaves ArmUnitInfantryCount at 70.
        switch (DM.Inst.GetArmUnitData(unitType).SectionType)
        {
            case GLEnum.ArmSectionType.Infantry: m_ArmUnitInfantryCount += unitCount; break;
            case GLEnum.ArmSectionType.Cavalry : m_ArmUnitCavalryCount += unitCount; break;
            case GLEnum.ArmSectionType.Archery : m_ArmUnitArcheryCount += unitCount; break;
            case GLEnum.ArmSectionType.Wizardry : m_ArmUnitWizardryCount += unitCount; break;
            case GLEnum.ArmSectionType.SiegeUnit : m_ArmUnitSiegeUnitCount += unitCount; break;
            case GLEnum.ArmSectionType.SpecialForces : m_ArmUnitSpecialForcesCount += unitCount; break;
            case GLEnum.ArmSectionType.Transport : m_ArmUnitTransportCount += unitCount; break;
        }
    }

    // 보유중인 아이템 데이터
    public class ItemUsingData
    {
        /// <summary>
        /// Describes one owned shop item: its usage record ID, the shop item it refers to, how many
        /// are held, and when and for how long it is active. The class only stores these values;
        /// nothing here checks expiry or compares the start time with the duration.
        /// </summary>
        private long m_ItemUsingID;
        private int m_ShopItemID;
        /// <summary>
        /// Kept as a double, so fractional counts can be stored. Callers that need a whole number
        /// must round it themselves.
        /// </summary>
        private double m_ItemCount;
        private string m_UsingStartTime;            // 아이템 사용시점(구매한 순간)
        private long m_DurationTime;                // 아이템 유효기간(영구 or 기간)

        public ItemUsingData() { }

        public long ItemUsingID
        {
            get { return m_ItemUsingID; }
            set { m_ItemUsingID = value; }
        }
        
        public int ShopItemID
        {
            get { return m_ShopItemID; }
            set { m_ShopItemID = value; }
        }

        public double ItemCount
        {
            get { return m_ItemCount; }
            set { m_ItemCount = value; }
        }

        /// <summary>
        /// Stored as plain text and never parsed here, so its format is whatever outside code
        /// assigns.
        /// </summary>
        public string UsingStartTime
        {
            get { return m_UsingStartTime; }
            set { m_UsingStartTime = value; }
        }

        public long DurationTime
        {
            get { return m_DurationTime; }
            set { m_DurationTime = value; }
        }
    }
}
