using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//----------------------------------------------------------------------------//
//9.영웅 필요 데이터
//----------------------------------------------------------------------------//
public class HeroUnitData : IComparable<HeroUnitData>, IEqualityComparer<HeroUnitData>
{
	/// <summary>
	/// Cap reported by GetMaxInventoryCount; nothing in this class enforces it when skills or items
	/// are added.
	/// </summary>
	protected const int MAX_INVENTORY = 10;			//스킬, 장비 장착 최대 갯수

	//영웅정보 데이터
	protected int					m_ID;					//고유ID
	protected long					m_NameFmID;				//이름 포멧ID
	protected long					m_ModifierFmID;			//수식어 포멧ID
	protected long					m_FeatureInfoFmID;		//특성정보 포멧ID
	protected long					m_GreetingFmID;			//인사말 포멧ID
	protected long                  m_DescriptionFmID;              //설명 포멧ID
	protected int					m_Importance;			//중요도(도감 소팅 순위)
	protected GLEnum.UnitSexType	m_Sex;					//성별
	protected GLEnum.UnitPersonalityType	m_Personality;	//성격
	protected GLEnum.HeroCardType	m_CardType;				//카드 타입 (실제, 실버, 골드, 빅)
	protected long					m_Collection;			//콜렉션 번호
	protected bool					m_IsCollected;			//수집했는지 여부 (신규 표시용)
	protected string				m_CardSpriteName;		//카드 스프라이트 이름
	protected string				m_ProfileSpriteName;	//프로필 스토라이트 이름
		
	//관계 되어 있는 영9.영웅 필요 데이터
	protected Dictionary<GLEnum.HeroSectionType, GLEnum.HeroSectionType>	m_ComingSectionDict;		//간부 등용 가능 병과 정보 딕셔너리 (Section)
	/// <summary>
	/// Keyed by SkillID, not by level, because AddBasicSkillData inserts with skillData.SkillID as
	/// the key; the same holds for the property dictionary below.
	/// </summary>
	protected Dictionary<int, BasicSkillData>								m_BasicSkillDataDict;		//기본 스킬 데이터 딕셔너리	(key : 레벨)
	protected Dictionary<int, BasicSkillData>								m_BasicPropertyDataDict;	//기본 특성 데이터 딕셔너리	(key : 레벨)
	/// <summary>
	/// Each slot maps to every item type allowed in it, so one slot can accept several types.
	/// </summary>
	protected Dictionary<int, List<GLEnum.ItemType>>						m_ItemDataDict;				//장착가능 아이템 정보 딕셔너리 (key : 슬롯번호)

	//성장 변수 데이터
	protected int					m_Level;				//레벨
	protected int					m_Grade;				//등급
	protected int					m_StrengthBasic;		//힘 수치
	protected int					m_StrengthPlus;			//추가로 늘린 스탯 수치
	protected int					m_IntelligenceBasic;	//지력 수치
	protected int					m_IntelligencePlus;		//추가로 늘린 스탯 수치
	protected int					m_DexterityBasic;		//민첩 수치
	protected int					m_DexterityPlus;		//추가로 늘린 스탯 수치
	protected int					m_ConditionBasic;		//건강 수치
	protected int					m_ConditionPlus;		//추가로 늘린 스탯 수치
	protected int					m_CharmBasic;			//매력 수치
	protected int					m_CharmPlus;			//추가로 늘린 스탯 수치
	protected int                   m_LuckBasic;            //행운 수치
	protected int                   m_LuckPlus;             //추가로 늘린 스탯 수치
	protected int					m_LeadershipBasic;		//통솔력 수치
	protected int					m_LeadershipPlus;		//추가로 늘린 스탯 수치
	protected int					m_StatesmanshipBasic;	//정치력 수치
	protected int					m_StatesmanshipPlus;	//추가로 늘린 스탯 수치
	protected long					m_ExpPoint;				//경험치 포인트
	protected long					m_ExpPointBasic;		//다음레벨까지 경험치 기준 수치(실제 레벨 : 경험치 요구량 = 기준수치 : 요구량)
	protected float					m_ExpIncRate;			//다음레벨 경험치 요구량 증가 비율		
	
	//전투 기본 스탯
	protected GLEnum.HeroLikePosition	m_LikePosition;			//선호 포지션
	protected int						m_Formation;			//진형 value : 진형 번호
    protected GLEnum.RegionType			m_RegionType;			//지역 타입
	protected int						m_ProCourage;			//용기 공성
	protected int						m_ProIntellect;			//지력 방어
	protected GLEnum.ArmSectionType		m_ArmSectionType;		//병과(섹션타입)
	protected GLEnum.ArmAttackType      m_AttackType;			//공격 병력 타입(보병,기병,궁병)
	protected int						m_HitPointBasic;		//체력		
	protected int						m_HitPoint;				//체력 유지되는 값
	protected int						m_AttackPointBasic;		//공격력		
	protected int						m_LightArmorPointBasic;	//경장갑
	protected int						m_HeavyArmorPointBasic;	//중장갑
	protected int						m_MagicArmorPointBasic;	//마법 장갑
	protected int						m_BattleReqFoodBasic;	//식량 소비량
	protected int						m_MovingPointBasic;		//이동수치
	protected int						m_ConvoyPointBasic;		//보급수치
	protected int						m_DeploymentPointBasic;		//배치수치
	
	public HeroUnitData() 
		: this((HeroUnitData)null)
	{
		
	}

	/// <summary>
	/// Builds the hero from table data. Every Plus stat starts at 0 and ExpPoint starts at 0, so a
	/// new hero has no reallocated points and no progress.
	/// </summary>
	public HeroUnitData(JStruct.HeroUnitCodeData.HeroUnitData heroUnitData)
	{
		m_ComingSectionDict			= new	Dictionary<GLEnum.HeroSectionType, GLEnum.HeroSectionType>();
		m_BasicSkillDataDict		= new	Dictionary<int, BasicSkillData>();
		m_BasicPropertyDataDict		= new Dictionary<int, BasicSkillData>();
		m_ItemDataDict				= new	Dictionary<int, List<GLEnum.ItemType>>();

		m_ID						= heroUnitData.HeroID;
		m_NameFmID					= heroUnitData.NameFmID;
		m_ModifierFmID				= heroUnitData.ModifierFmID;
		m_FeatureInfoFmID			= heroUnitData.FeatureInfoFmID;
		m_GreetingFmID				= heroUnitData.GreetingFmID;
		m_DescriptionFmID	        = heroUnitData.DescriptionFmID;
		m_Importance				= heroUnitData.Importance;
		m_Sex						= heroUnitData.Sex;
		m_Personality				= heroUnitData.Personality;
		m_CardType					= heroUnitData.CardType;
		m_Collection				= heroUnitData.Collection;
		m_CardSpriteName			= heroUnitData.CardSpriteName;
		m_ProfileSpriteName			= heroUnitData.ProfileSpriteName;
		m_Level						= heroUnitData.Level;
		m_Grade						= heroUnitData.Grade;
		m_StrengthBasic				= heroUnitData.Strength;
		m_StrengthPlus				= 0;
		m_IntelligenceBasic			= heroUnitData.Intelligence;
		m_IntelligencePlus			= 0;
		m_DexterityBasic			= heroUnitData.Dexterity;
		m_DexterityPlus				= 0;
		m_ConditionBasic			= heroUnitData.Condition;
		m_ConditionPlus				= 0;
		m_CharmBasic				= heroUnitData.Charm;
		m_CharmPlus					= 0;
		m_LuckBasic					= heroUnitData.Luck;
		m_LuckPlus					= 0;
		m_LeadershipBasic			= heroUnitData.Leadership;
		m_LeadershipPlus			= 0;
		m_StatesmanshipBasic		= heroUnitData.Statesmanship;
		m_StatesmanshipPlus			= 0;
		m_ExpPointBasic				= heroUnitData.ExpPoint;
		m_ExpPoint					= 0;
		m_ExpIncRate				= heroUnitData.ExpIncRate;
		m_LikePosition				= heroUnitData.LikePosition;
        m_Formation                 = heroUnitData.Formation;
		m_RegionType				= heroUnitData.RegionType;
		m_ProCourage				= heroUnitData.ProCourage;
		m_ProIntellect				= heroUnitData.ProIntellect;
		m_ArmSectionType			= heroUnitData.ArmSection;
		m_AttackType				= heroUnitData.AttackType;
		m_HitPointBasic				= heroUnitData.HitPoint;
		// This runs after m_HitPointBasic and m_ArmSectionType are set, because HitPointMax reads
		// both. The skill dictionaries are still empty here, so passive buffs add nothing to this
		// starting value.
		m_HitPoint					= HitPointMax;
		m_AttackPointBasic			= heroUnitData.AttackPoint;
		m_LightArmorPointBasic		= heroUnitData.LightArmorPoint;
		m_HeavyArmorPointBasic		= heroUnitData.HeavyArmorPoint;
		m_MagicArmorPointBasic		= heroUnitData.MagicArmorPoint;
		m_MovingPointBasic			= heroUnitData.MovingPoint;
		m_ConvoyPointBasic			= heroUnitData.ConvoyPoint;
        m_BattleReqFoodBasic        = heroUnitData.BattleReqFood;
		m_DeploymentPointBasic		= heroUnitData.DeploymentPoint;

		foreach(GLEnum.HeroSectionType sectionType in heroUnitData.ComingSectionList)
		{
			AddComingSection(sectionType);
		}

		foreach(JStruct.HeroUnitCodeData.HeroUnitData.Skill skill in heroUnitData.SkillList)
		{
			BasicSkillData skillData = new BasicSkillData(skill);

            // Entries in slots 0 to 3 are kept as basic skills. Slot 4 and above are kept as
            // properties, which GetBuffHeroOwnValue never reads.
            if(skillData.SlotID < 4)
            {
                AddBasicSkillData(skillData);
            }
            else
            {
                AddBasicPropertyData(skillData);
            }
		}

		foreach(JStruct.HeroUnitCodeData.HeroUnitData.Item item in heroUnitData.ItemList)
		{
			AddItemData(item.SlotID, item.ItemType);
		}
	}

	/// <summary>
	/// Copy constructor. Skill entries are added as the same BasicSkillData instances, so the copy
	/// and the source share them. Item lists are rebuilt as new lists.
	/// </summary>
	public HeroUnitData(HeroUnitData twin) 
	{
		m_ComingSectionDict			= new	Dictionary<GLEnum.HeroSectionType, GLEnum.HeroSectionType>();
		m_BasicSkillDataDict		= new	Dictionary<int, BasicSkillData>();
		m_BasicPropertyDataDict		= new Dictionary<int, BasicSkillData>();
		m_ItemDataDict				= new	Dictionary<int, List<GLEnum.ItemType>>();

		// A null source leaves empty dictionaries and every other field at its default.
		if(twin == null)
		{
			return;
		}

		m_ID						= twin.ID;
		m_NameFmID					= twin.NameFmID;
		m_ModifierFmID				= twin.ModifierFmID;
		m_FeatureInfoFmID			= twin.FeatureInfoFmID;		
		m_Importance				= twin.Importance;
		m_GreetingFmID				= twin.GreetingFmID;
		m_DescriptionFmID			= twin.DescriptionFmID;
		m_Sex						= twin.Sex;
		m_Personality				= twin.Personality;
		m_CardType					= twin.CardType;
		m_Collection				= twin.Collection;
		m_CardSpriteName			= twin.CardSpriteName;
		m_ProfileSpriteName			= twin.ProfileSpriteName;
		m_Level						= twin.Level;
		m_Grade						= twin.Grade;
		m_StrengthBasic				= twin.StrengthBasic;
		m_StrengthPlus				= twin.StrengthPlus;
		m_IntelligenceBasic			= twin.IntelligenceBasic;
		m_IntelligencePlus			= twin.IntelligencePlus;
		m_DexterityBasic			= twin.DexterityBasic;
		m_DexterityPlus				= twin.DexterityPlus;
		m_ConditionBasic			= twin.ConditionBasic;
		m_ConditionPlus				= twin.ConditionPlus;
		m_CharmBasic				= twin.CharmBasic;
		m_CharmPlus					= twin.CharmPlus;
		m_LuckBasic					= twin.LuckBasic;
		m_LuckPlus					= twin.LuckPlus;
		m_LeadershipBasic			= twin.LeadershipBasic;
		m_LeadershipPlus			= twin.LeadershipPlus;
		m_StatesmanshipBasic		= twin.StatesmanshipBasic;
		m_StatesmanshipPlus			= twin.StatesmanshipPlus;
		m_ExpPoint					= twin.ExpPoint;
		m_ExpPointBasic				= twin.ExpPointBasic;
		m_ExpIncRate				= twin.ExpIncRate;
		m_LikePosition				= twin.LikePosition;
        m_Formation                 = twin.Formation;
		m_RegionType				= twin.RegionType;
		m_ProCourage				= twin.ProCourage;
		m_ProIntellect				= twin.ProIntellect;
		m_ArmSectionType			= twin.SectionType;
		m_AttackType				= twin.AttackType;
		m_HitPoint					= twin.HitPoint;
		m_HitPointBasic				= twin.HitPointBasic;
		m_AttackPointBasic			= twin.AttackPointBasic;
		m_LightArmorPointBasic		= twin.LightArmorPointBasic;
		m_HeavyArmorPointBasic		= twin.HeavyArmorPointBasic;
		m_MagicArmorPointBasic		= twin.MagicArmorPointBasic;
		m_BattleReqFoodBasic		= twin.BattleReqFoodBasic;
		m_MovingPointBasic			= twin.MovingPointBasic;
		m_ConvoyPointBasic			= twin.ConvoyPointBasic;
		m_DeploymentPointBasic		= twin.DeploymentPointBasic;

		foreach(GLEnum.HeroSectionType sectionType in twin.GetComingSectionList())
		{
			AddComingSection(sectionType);
		}

		// Passing false copies locked skills as well as opened ones.
		foreach(BasicSkillData skill in twin.GetBasicSkillDataList(false))
		{
			AddBasicSkillData(skill);
		}

		foreach(BasicSkillData skill in twin.GetBasicPropertyDataList(false))
		{
			AddBasicPropertyData(skill);
		}

		// Slots and their item types are copied one by one through AddItemData, so the copy never
		// shares a list with the source.
		foreach(int equipSolt in twin.m_ItemDataDict.Keys)
		{
			List<GLEnum.ItemType> itemList = null;

			if(twin.m_ItemDataDict.TryGetValue(equipSolt, out itemList) == true)
			{
				foreach(GLEnum.ItemType itemType in itemList)
				{
					AddItemData(equipSolt, itemType);
				}	
			}
		}
	}

	//
	//<Properties>
	//	
	public int			ID					{ get { return m_ID; } }
	//-------------------------------------------- <기본 프로퍼티> ---------------------------------------------
	//영웅명칭
	public long			NameFmID			{ get { return m_NameFmID; } }
	/// <summary>
	/// Looked up from the localized format table on every read, so the text follows the current
	/// language.
	/// </summary>
	public string		Name				{ get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID); } }
	//수식어('잠꾸러기', '먹보')
	public long			ModifierFmID		{ get { return m_ModifierFmID; } }
	public string		Modifier			{ get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ModifierFmID); } }
	//특성('불가능이란 없다', '나는 틀리지 않는다')
	public long			FeatureInfoFmID		{ get { return m_FeatureInfoFmID; } }
	public string		FeatureInfo			{ get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_FeatureInfoFmID); } }
	//영웅 중요도(도감 소팅용)
	public int			Importance			{ get { return m_Importance; } }
	//인사말('각하! 반갑습니다', '무~으흐흐!...난 졸립다')
	public long			GreetingFmID		{ get { return m_GreetingFmID; } }
	public string		Greeting			{ get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_GreetingFmID); } }
	//설명
	public long			DescriptionFmID		{ get { return m_DescriptionFmID; } }
	public string		Description			{ get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); } }
	//성별
	public GLEnum.UnitSexType			               Sex					{ get { return m_Sex; } }
	//성격
	public GLEnum.UnitPersonalityType	               Personality			{ get { return m_Personality; } }
	//카드 그레이드 (실제, 실버, 골드, 빅))
	public GLEnum.HeroCardType			               CardType				{ get { return m_CardType; } }
	//콜렉션 번호
	public long			Collection			{ get { return m_Collection; } }	
	//수집했는지(신규 여부)
	public bool			IsCollected			{ get { return m_IsCollected; } set { m_IsCollected = value; } }	
	//신규 영웅 여부
	public bool			IsNewHero	{ get { return m_Collection > 0 && !m_IsCollected; } }
	//카드 스프라이트 이름
	public string		CardSpriteName		{ get { return m_CardSpriteName; } }	
	//프로필 스프라이트 이름
	public string		ProfileSpriteName	{ get { return m_ProfileSpriteName; } }	
	//-------------------------------------------- <성장 변수> ---------------------------------------------
	//레벨
	public int Level
	{
		get 
		{ 
			return m_Level; 
		}

		set
		{
			m_Level = value;	
		}
	}
	/**
	@brief		// 영웅 승급 단계
	*/
	public int Grade
	{
		get 
		{ 
			return m_Grade; 
		}
	}

	//기본 기본스탯 수치(훈련방법에 의해 변경 불가)
	public int StrengthBasic			{ get { return m_StrengthBasic; } }
	//훈련으로 올린 기본스탯 수치
	public int StrengthPlus
	{
        get
        {
            return m_StrengthPlus;
        }

        set
        {
            m_StrengthPlus = value;
        }
    }
	
    //기본 기본스탯 수치(훈련방법에 의해 변경 불가)
    public int IntelligenceBasic		{ get { return m_IntelligenceBasic; } }
    //훈련으로 올린 기본스탯 수치
    public int IntelligencePlus
    {
        get
        {
            return m_IntelligencePlus;
        }

        set
        {
            m_IntelligencePlus = value;
        }
    }
    
    //기본 기본스탯 수치(훈련방법에 의해 변경 불가)
    public int DexterityBasic		{ get { return m_DexterityBasic; } }
    //훈련으로 올린 기본스탯 수치
    public int DexterityPlus
    {
        get
        {
            return m_DexterityPlus;
        }

        set
        {
            m_DexterityPlus = value;
        }
    }
    
    //기본 기본스탯 수치(훈련방법에 의해 변경 불가)
    public int ConditionBasic		{ get { return m_ConditionBasic; } }
    //훈련으로 올린 기본스탯 수치
    public int ConditionPlus
    {
        get
        {
            return m_ConditionPlus;
        }

        set
        {
            m_ConditionPlus = value;
        }
    }
    
    //기본 기본스탯 수치(훈련방법에 의해 변경 불가)
    public int CharmBasic			{ get { return m_CharmBasic; } }
    //훈련으로 올린 기본스탯 수치
    public int CharmPlus
    {
        get
        {
            return m_CharmPlus;
        }

        set
        {
            m_CharmPlus = value;
        }
    }

    //기본 기본스탯 수치(훈련방법에 의해 변경 불가)
    public int LuckBasic
    {
        get { return m_LuckBasic; }
        set { m_LuckBasic = value; }
    }
    //훈련으로 올린 기본스탯 수치
    public int LuckPlus
    {
        get { return m_LuckPlus; }
        set { m_LuckPlus = value; }
    }

    //기본 기본스탯 수치(훈련방법에 의해 변경 불가)
    public int LeadershipBasic
    {
        get { return m_LeadershipBasic; }
        set { m_LeadershipBasic = value; }
    }
    //훈련으로 올린 기본스탯 수치
    public int LeadershipPlus
    {
        get { return m_LeadershipPlus; }
        set { m_LeadershipPlus = value; }
    }
    
    //기본 기본스탯 수치(훈련방법에 의해 변경 불가)
    public int StatesmanshipBasic	{ 
		get 
		{ 
			return m_StatesmanshipBasic; 
		}
		set
		{
			m_StatesmanshipBasic = value;
		}
	
	}
    //훈련으로 올린 기본스탯 수치
    public int StatesmanshipPlus
    {
        get
        {
            return m_StatesmanshipPlus;
        }

        set
        {
            m_StatesmanshipPlus = value;
        }
    }

    //기본 능력치 추가합
    public int AdditionalStatPoint
    {
        get
        {
            // Total of all eight Plus values. HasAdditionalStat and ResetAdditionalStat both
            // depend on this sum.
            return StrengthPlus + IntelligencePlus + DexterityPlus + ConditionPlus + CharmPlus + LuckPlus + LeadershipPlus + StatesmanshipPlus;
        }
    }

	//실제 기본스탯 수치(기본스탯 + 중용훈련 추가치)
	public virtual int		Strength	
	{ 
		get 
		{ 
			int	value = StrengthBasic + StrengthPlus;

			// Flat buffs are floored, then the rate buffs are applied and the result is floored
			// again. Example: 10 basic + 3 plus + 2 flat = 15, and with a 0.1 rate floor(15 * 1.1)
			// = 16.
			int plusStrength = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusStrength));
			double increasingStrength = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingStrength);
			// A summed rate of -1 or lower gives 0 or a negative stat, because this line does not
			// clamp.
			return (int)System.Math.Floor((value + plusStrength) * (1+increasingStrength)); 

		} 
	}
	//실제 기본스탯 수치(기본스탯 + 중용훈련 추가치)
	public virtual int		Intelligence	
	{ 
		get 
		{ 
			int	value = IntelligenceBasic + IntelligencePlus;

			int plusIntelligence = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusIntelligence));
			double increasingIntelligence = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingIntelligence);
			return (int)System.Math.Floor((value + plusIntelligence) * (1+increasingIntelligence)); 
		} 
	}
    //실제 기본스탯 수치(기본스탯 + 중용훈련 추가치)
    public virtual int		Dexterity
	{ 
		get 
		{ 
			int	value = DexterityBasic + DexterityPlus;

			int plusDexterity = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusDexterity));
			double increasingDexterity = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingDexterity);
			return (int)System.Math.Floor((value + plusDexterity) * (1+increasingDexterity)); 
		} 
	}
	//실제 기본스탯 수치(기본스탯 + 중용훈련 추가치)
	public virtual int		Condition		
	{ 
		get 
		{ 
			int	value = ConditionBasic + ConditionPlus;

			int plusCondition = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusCondition));
			double increasingCondition = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingCondition);
			return (int)System.Math.Floor((value + plusCondition) * (1+increasingCondition)); 
		} 
	}
    //실제 기본스탯 수치(기본스탯 + 중용훈련 추가치)
    public virtual int		Charm			
	{ 
		get 
		{ 
			int	value = CharmBasic + CharmPlus;

			int plusCharm = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusCharm));
			double increasingCharm = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingCharm);
			return (int)System.Math.Floor((value + plusCharm) * (1+increasingCharm)); 
		} 
	}
    //실제 기본스탯 수치(기본스탯 + 중용훈련 추가치)
    public virtual int Luck
    {
        get
        {
			int	value = LuckBasic + LuckPlus;

			int plusLuck = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusLuck));
			double increasingLuck = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingLuck);
			return (int)System.Math.Floor((value + plusLuck) * (1+increasingLuck)); 
        }
    }
    //실제 기본스탯 수치(기본스탯 + 중용훈련 추가치)
    public virtual int Leadership
    {
        get
        {
			int	value = LeadershipBasic + LeadershipPlus;

			int plusLeadership = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusLeadership));
			double increasingLeadership = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingLeadership);
			return (int)System.Math.Floor((value + plusLeadership) * (1+increasingLeadership)); 
        }
    }
    //실제 기본스탯 수치(기본스탯 + 중용훈련 추가치)
    public virtual int		Statesmanship	
	{ 
		get 
		{ 
			int	value = StatesmanshipBasic + StatesmanshipPlus;

			int plusStatesmanship = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusStatesmanship));
			double increasingStatesmanship = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingStatesmanship);
			return (int)System.Math.Floor((value + plusStatesmanship) * (1+increasingStatesmanship)); 
		} 
	}
    //기본 경험치 수치(다음레벨까지 경험치 기준 수치(실제 레벨 : 경험치 요구량 = 기준수치 : 요구량))
    public long ExpPointBasic
	{ 
		get 
		{ 
			return m_ExpPointBasic; 
		} 
	}
	//요구량 증가비율(기준수치 = 기준수치 * ( 1 + option.herolevel.val 실수 (퍼센트)))
	public float ExpIncRate
	{ 
		get 
		{ 
			return m_ExpIncRate; 
		} 
	}		       
	
	//-------------------------------------------- <전투기본스탯> ---------------------------------------------
	//	병과(영웅 특기 및 선호 보병/궁병/기병)
	public GLEnum.ArmSectionType	SectionType				{ get { return m_ArmSectionType; } }
	//	공격 병력 타입(보병/궁병/기병)
	public GLEnum.ArmAttackType	    AttackType				{ get { return m_AttackType; } }
	//	슬롯의 체력 수치		
	public int			            HitPointBasic			{ get { return m_HitPointBasic; } }
	//	슬롯의 공격력 수치
	public int			            AttackPointBasic		{ get { return m_AttackPointBasic; } }
	//	경장갑 수치			
	public int			            LightArmorPointBasic	{ get { return m_LightArmorPointBasic; } }
	//	중장갑 수치			
	public int			            HeavyArmorPointBasic	{ get { return m_HeavyArmorPointBasic; } }
	//	마법장갑 수치		
	public int			            MagicArmorPointBasic	{ get { return m_MagicArmorPointBasic; } }
    //	식량 소비량		
    public int                      BattleReqFoodBasic      { get { return m_BattleReqFoodBasic; } }
	//	이동 수치
	public int						MovingPointBasic		{ get { return m_MovingPointBasic; } }
	//	보급 수치
	public int						ConvoyPointBasic		{ get { return m_ConvoyPointBasic; } }
	//	배치 수치
	public int						DeploymentPointBasic	{ get { return m_DeploymentPointBasic; } }

    public GLEnum.HeroLikePosition	LikePosition
	{
        get
        {
            return m_LikePosition;
        }
    }		//영웅 선호 포지션
    public GLEnum.RegionType		RegionType
	{
        get
        {
            return m_RegionType;
        }
    }		//영웅 선호지역
    public int						ProCourage
	{
        get
        {
            return m_ProCourage;
        }
    }			//용기
    public int						ProIntellect
	{
        get
        {
            return m_ProIntellect;
        }
    }		//지력
    public int						Formation
	{
        get
        {
            return m_Formation;
        }
    }			//진형
    /// <summary>
    /// A new list is built on every read, so callers may change it freely.
    /// </summary>
    public List<GLEnum.HeroFormation>	    FormationOrder { 
            get { 
			return new List<GLEnum.HeroFormation>(){
				GLEnum.HeroFormation.Wedge		
				, GLEnum.HeroFormation.Lure 		
				, GLEnum.HeroFormation.Cross 		
				, GLEnum.HeroFormation.Wing 		
				, GLEnum.HeroFormation.Mallet 		
				, GLEnum.HeroFormation.Sniper 		
				, GLEnum.HeroFormation.Quick 		
				, GLEnum.HeroFormation.Guard 		
				, GLEnum.HeroFormation.Delivery
			,GLEnum.HeroFormation.NoFormation
			}; 
		} 
	}	
    public Dictionary<GLEnum.HeroFormation, bool>	FormationDict { 
				get {
			Dictionary< GLEnum.HeroFormation, bool >	PorFormationDict = new Dictionary<GLEnum.HeroFormation, bool>();
			// Each formation maps to bit (int)formation of m_Formation. Example: m_Formation = 5
			// sets the formations whose enum values are 0 and 2. The loop covers every value from
			// NoFormation through Delivery.
			for( GLEnum.HeroFormation lFormation = GLEnum.HeroFormation.NoFormation; lFormation  < GLEnum.HeroFormation.Delivery+1 ; lFormation ++ )
				PorFormationDict.Add( lFormation , ( m_Formation >> (int)lFormation & 1 ) == 1 );

			return PorFormationDict; 
		} 
	}	

	//-------------------------------------------- <계산식에 의한 스킬 적용 필요한 스탯> ---------------------------------------------
	//영웅 경험치
	public long ExpPoint 
	{ 
		get 
		{ 
			return m_ExpPoint; 
		} 
		set
		{
			m_ExpPoint = value;
		} 
	}
	
	//영웅 다음레벨 경험치 최대값 수치(기준수치 = 기준수치 * ( 1 + option.herolevel.val 실수 (퍼센트)))
	public long		ExpPointMax		
	{ 
		get 
		{ 
			// Requirement for the current level is floor(basic * (1 + rate)^(level - 1)). Example:
			// basic 100, rate 0.1, level 3 gives floor(121) = 121.
			return (long)(System.Math.Floor(m_ExpPointBasic * System.Math.Pow(1f + m_ExpIncRate, m_Level-1)));
		} 
	}
    /// <summary>
    /// 총 경험치 요구량 구하기
    /// </summary>
    public long TotalExpPointMax
    {
        get
        {
            return ExpPointTotalMax(m_Level);
        }
    }
    /// <summary>
    /// 지정 레벨 경험치 최대값 수치
    /// </summary>
    public long ExpPointMaxWithLevel(long level)
    {
        // Same formula for any level. Level 1 always returns floor(basic).
        return (long)(System.Math.Floor(m_ExpPointBasic * System.Math.Pow(1f + m_ExpIncRate, level-1)));
    }

    /// <summary>
    /// 레벨까지 경험치 총량
    /// </summary>
    /// <returns></returns>
    public long ExpPointTotalMax(long level)
    {
        long total = 0;
        // Sums the requirements of levels 1 through level inclusive. Example: basic 100, rate 0.1,
        // level 2 gives 100 + 110 = 210.
        for (int i = 1; i <= level; i++)
        {
            total += (long)(System.Math.Floor(m_ExpPointBasic * System.Math.Pow(1f + m_ExpIncRate, i - 1)));
        }

        return total;
    }

    /// <summary>
    /// 경험치 증가량에 의한 결과
    /// </summary>
    /// <param name="beforeLevel"> 현재 레벨</param>
    /// <param name="beforExp"> 현재 경험치</param>
    /// <param name="appendExp"> 증가될 경험치</param>
    /// <param name="nextLevel"> 증가 결과 레벨</param>
    /// <param name="nextSlideValue"> 증가 결과 곗산 퍼센트</param>
    /// <param name="nextExpPoint"> 증가 결과 경험치</param>
    /// <param name="nextExpMaxPoint"> 증가 결과 최대 경험치</param>
    public void NextInfoAppendExp(int beforeLevel, long beforExp, long appendExp, 
        out int nextLevel, out float nextSlideValue, out long nextExpPoint, out long nextExpMaxPoint)
    {
        // Experience carries over. Each level's requirement is subtracted as the level rises, and
        // the remainder stays in lExpPoint.
        long lExpPoint = beforExp + appendExp;

        int lLevel = beforeLevel;
        int lMaxLevel = DM.Inst.ManageData.HeroMaxLevel;

        while(true)
        {
            long lMaxExp = ExpPointMaxWithLevel(lLevel);
            // Stops at the table's maximum level even if experience is still above that level's
            // requirement, so nextExpPoint can exceed nextExpMaxPoint and nextSlideValue can be
            // above 1.
            if (lLevel >= lMaxLevel || lExpPoint < lMaxExp)
            {
                nextExpMaxPoint = lMaxExp;
                nextExpPoint = lExpPoint;
                nextLevel = lLevel;
                // Fill ratio for a progress bar. Example: 55 of 110 gives 0.5.
                nextSlideValue = (float)lExpPoint / (float)lMaxExp;
                break;
            }

            lExpPoint -= lMaxExp;
            ++lLevel;
        }
    }

	/// <summary>
	/// 경험치 추가후에 레벨
	/// </summary>
	public int NextLevelAppendExp(int baseLevel, long baseExp, long appendExp)
    {
		// Unlike NextInfoAppendExp, this keeps leveling past the maximum inside the loop and
		// clamps only afterwards.
		long lExpPoint = baseExp + appendExp;

		int lLevel = baseLevel;
		while(true)
        {
			long lExpMax	= ExpPointMaxWithLevel( lLevel );
			if (lExpPoint < lExpMax)
				break;

			lExpPoint -= lExpMax;
			++lLevel;
		}

		//영웅은 최대 레벨까지만 상승
		lLevel = System.Math.Min( lLevel, DM.Inst.ManageData.HeroMaxLevel );

		return lLevel;
	}

	/// <summary>
	/// 줄여야 하는 경험치 계산
	/// </summary>
	public long DecreaseExp(int nextLevel, long nextExp)
    {
		long lPreviousExp = 0;
		if( m_Level == nextLevel )
        {
			lPreviousExp = m_ExpPoint - nextExp;
		}
		else
        {
			int lBeforeLv = m_Level;
			// The current level gives up only the experience it holds. Each lower level it passes
			// gives up its full requirement.
			bool lFirst		 = true;	//첫레벨은 별도의 계산식 필요(처음 레벨에는 현재 경험치만큼이 넘어갈것이고, 그렇지 않은 경우에는 총 경험치를 더하면 됨.)
			for(;lBeforeLv!=nextLevel;--lBeforeLv)
            {
				if (lFirst)//첫레벨
				{
					lPreviousExp += m_ExpPoint;
					lFirst = false;
				}
                else
                {
					lPreviousExp += ExpPointMaxWithLevel( lBeforeLv );
				}
			}
			// At the target level, everything above nextExp is removed. Example: basic 100, rate
			// 0.1, level 3 holding 50, target level 1 with 20 gives 50 + 110 + (100 - 20) = 240.
			lPreviousExp += ExpPointMaxWithLevel( lBeforeLv ) - nextExp;
		}

		return lPreviousExp;
	}

	//체력 스탯에 지정된 최대값 (체력 유지되는 값이 아님)
	public int HitPointMaxByStat		
	{ 
		get 
		{ 
			// The coefficient comes from the section table for this hero's branch and is computed
			// from this hero's own stats, so any change to Strength and the other stats changes
			// this value.
			HeroSectionData heroSectionData = DM.Inst.GetHeroSectionData(m_ArmSectionType, GLEnum.HeroStatCoefType.HitPointCoef);
			return m_HitPointBasic + (int)System.Math.Floor(heroSectionData.GetStatValue(this));
		} 
	}					
	//공격력
	public int AttackPointByStat		
	{ 
		get 
		{ 
			HeroSectionData heroSectionData = DM.Inst.GetHeroSectionData(m_ArmSectionType, GLEnum.HeroStatCoefType.AttackPointCoef);
			return m_AttackPointBasic + (int)System.Math.Floor(heroSectionData.GetStatValue(this));
		} 
	}					

	//경장갑
	public int LightArmorPointByStat	
	{ 
		get 
		{ 
			HeroSectionData heroSectionData = DM.Inst.GetHeroSectionData(m_ArmSectionType, GLEnum.HeroStatCoefType.LightArmorPointCoef);
			return m_LightArmorPointBasic + (int)System.Math.Floor(heroSectionData.GetStatValue(this));
		} 
	}				
	//중장갑
	public int HeavyArmorPointByStat	
	{ 
		get 
		{ 
			HeroSectionData heroSectionData = DM.Inst.GetHeroSectionData(m_ArmSectionType, GLEnum.HeroStatCoefType.HeavyArmorPointCoef);
			return m_HeavyArmorPointBasic + (int)System.Math.Floor(heroSectionData.GetStatValue(this));
		} 
	}				
	//	마법장갑
	public int MagicArmorPointByStat	
	{ 
		get 
		{ 
			HeroSectionData heroSectionData = DM.Inst.GetHeroSectionData(m_ArmSectionType, GLEnum.HeroStatCoefType.MagicArmorPointCoef);
			return m_MagicArmorPointBasic + (int)System.Math.Floor(heroSectionData.GetStatValue(this));
		} 
	}			
	//	장갑 총합
	public int ArmorPointByStat			{ get { return LightArmorPointByStat + HeavyArmorPointByStat + MagicArmorPointByStat; } }
	//점령시 소비 이동포인트
	public int MovingPointByStat		
	{ 
		get 
		{ 
			HeroSectionData heroSectionData = DM.Inst.GetHeroSectionData(m_ArmSectionType, GLEnum.HeroStatCoefType.MovingPointCoef);
			return m_MovingPointBasic + (int)System.Math.Floor(heroSectionData.GetStatValue(this));
		} 
	}

	//보급수치
	public virtual int ConvoyPoint		
	{
		get
		{
			HeroSectionData heroSectionData = DM.Inst.GetHeroSectionData(m_ArmSectionType, GLEnum.HeroStatCoefType.ConveyPassiveCoef);
			// Uses the convoy passive coefficient, then applies the hero convoy buffs in the same
			// flat-then-rate order as the primary stats.
			int passiveConvoyPoint = m_ConvoyPointBasic + (int)System.Math.Floor(heroSectionData.GetStatValue(this));

			int plusHeroConvoyPoint = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroConvoyPoint));
			double increasingHeroConvoyPoint = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroConvoyPoint);	
			return (int)System.Math.Floor((passiveConvoyPoint + plusHeroConvoyPoint) * (1+increasingHeroConvoyPoint)); 
		}
	}

	//-------------------------------------------- <전투타입 스킬 적용 필요한 스탯> ---------------------------------------------
	//체력 유지 값
	public virtual int HitPoint			
	{ 
		get 
		{ 
			return m_HitPoint; 
		} 
		set
		{
			m_HitPoint	= value;
		}
	}
	//최대 체력
	public virtual int HitPointMax			
	{ 
		get 
		{ 
			int hitPointMaxByStat = HitPointMaxByStat;

			int plusHitPoint = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroHitPoint));
			double increasingHitPoint = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroHitPoint);	
			return (int)System.Math.Floor((hitPointMaxByStat + plusHitPoint) * (1+increasingHitPoint)); 
		} 
	}
	//공격력
	public virtual int AttackPoint		
	{ 
		get 
		{ 
			int attackPointByStat = AttackPointByStat;

			int plusHitPoint = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroATKPoint));
			double increasingHitPoint = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroATKPoint);	
			return (int)System.Math.Floor((attackPointByStat + plusHitPoint) * (1+increasingHitPoint)); 
		} 
	}					
	//경장갑
	public virtual int LightArmorPoint	
	{ 
		get 
		{ 
			int lightArmorPointByStat = LightArmorPointByStat;

			int plusHitPoint = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroLArmorPoint));
			double increasingHitPoint = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroLArmorPoint);	
			return (int)System.Math.Floor((lightArmorPointByStat + plusHitPoint) * (1+increasingHitPoint)); 
		}				
	}				
	//	중장갑
	public virtual int HeavyArmorPoint	
	{ 
		get 
		{ 
			int heavyArmorPointByStat = HeavyArmorPointByStat;

			int plusHitPoint = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroHArmorPoint));
			double increasingHitPoint = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroHArmorPoint);	
			return (int)System.Math.Floor((heavyArmorPointByStat + plusHitPoint) * (1+increasingHitPoint)); 
		} 
	}				
	//	마법장갑
	public virtual int MagicArmorPoint	
	{ 
		get 
		{ 
			int magicArmorPointByStat = MagicArmorPointByStat;

			int plusHitPoint = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroMArmorPoint));
			double increasingHitPoint = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroMArmorPoint);	
			return (int)System.Math.Floor((magicArmorPointByStat + plusHitPoint) * (1+increasingHitPoint)); 
		} 
	}
	//	장갑 총합
    public virtual int ArmorPoint			{ get { return LightArmorPoint + HeavyArmorPoint + MagicArmorPoint; } }
    // 식량 소비량
    public virtual int BattleReqFood
    {
        get
        {
            int battleReqFood = m_BattleReqFoodBasic;

            double reducingBattleReqFood = GetBuffHeroOwnValue(GLEnum.BuffEffectType.ReducingBattleReqFood);	
            // The reduction is clamped so the multiplier never goes below 0. A reduction of 1 or
            // more gives 0 food, never a negative amount.
            return (int)System.Math.Floor(battleReqFood * System.Math.Max(0f, 1d - reducingBattleReqFood));
        }                        
    }			

	//	점령시 소비 이동포인트
	public virtual int MovingPoint		
	{ 
		get 
		{ 
			int movingPointByQuip = MovingPointByStat;

			int plusHitPoint = (int)System.Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroMovingPoint));
			double increasingHitPoint = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroMovingPoint);	
			return (int)System.Math.Floor((movingPointByQuip + plusHitPoint) * (1+increasingHitPoint)); 
		} 
	}			
	
	//최대 기본 스탯 슬롯갯수 가져오기
	public int GetMaxInventoryCount()
	{
		return MAX_INVENTORY;
	}

	//내정 수치 증감률 가져오기
	public float	DomesticIncRate
	{
		get
		{
			HeroSectionData heroSectionData = DM.Inst.GetHeroSectionData(m_ArmSectionType, GLEnum.HeroStatCoefType.DomesticPointCoef);
			// Returns the coefficient result as is, with no flooring, because it is a rate rather
			// than a point value.
			return heroSectionData.GetStatValue(this);
		}
	}

	/// <summary>
	/// 등용가능 간부병과 정보 추가하기
	/// </summary>
	/// <param name="type"> 병과 타입</param>
	public void	AddComingSection(GLEnum.HeroSectionType type)
	{
		// A duplicate section is logged and ignored, so the first entry is kept.
		if(m_ComingSectionDict.ContainsKey(type) == true)
		{
			GL.Inst.DebugLogWarning("HeroUnitData::AddComingSection(" + type + ") key has already existed!");
			return;
		}

		m_ComingSectionDict.Add(type, type);
	}

	/// <summary>
	/// 등용가능 간부병과 정보 체크
	/// </summary>
	/// <param name="type"> 병과 타입</param>
	public bool HasComingSection(GLEnum.HeroSectionType type)
	{
		return m_ComingSectionDict.ContainsKey(type);
	}
	
	/// <summary>
	/// 등용가능 간부병과 정보 리스트 가져오기
	/// </summary>
	/// <returns>병과 타입 리스트</returns>
	public List<GLEnum.HeroSectionType> GetComingSectionList()
	{
		// Returns a copy, so changing the list does not change this hero.
		return new List<GLEnum.HeroSectionType>(m_ComingSectionDict.Values);
	}

	/// <summary>
	/// 기본 스킬데이터 추가하기
	/// </summary>
	/// <param name="skillData">기본 스킬데이터</param>
	public void	AddBasicSkillData(BasicSkillData skillData)
	{
		// Duplicates are checked by SkillID. A second entry with the same ID is dropped even if
		// its slot or level differs.
		if(m_BasicSkillDataDict.ContainsKey(skillData.SkillID) == true)
		{
			GL.Inst.DebugLogWarning("HeroUnitData::AddBasicSkillData(" + skillData.SkillID + ") key has already existed!");
			return;
		}
		
		m_BasicSkillDataDict.Add(skillData.SkillID, skillData);
	}

	/// <summary>
	/// 기본 스킬데이터 가져오기
	/// </summary>	
	/// <param name="skillID"> 스킬ID </param>
	/// <param name="opend"> 오픈한 단계인지 여부(레벨에 의한 기본스킬 개방여부) </param>
	/// <returns>기본 스킬데이터</returns>
	public BasicSkillData GetBasicSkillDataByID(int skillID, bool opened)
	{
		BasicSkillData basicSkillData = null;

		foreach(BasicSkillData skill in GetBasicSkillDataList(opened))
		{
			if(skill.SkillID == skillID)
			{
				basicSkillData = skill;
				break;
			}
		}

		return basicSkillData;
	}

	/// <summary>
	/// 기본 스킬데이터 가져오기
	/// </summary>
	/// <param name="soltID">슬롯 번호</param>
	/// <param name="opend"> 오픈한 단계인지 여부(레벨에 의한 기본스킬 개방여부) </param>
	/// <returns>기본 스킬데이터</returns>
	public BasicSkillData GetBasicSkillDataBySlot(int slotID, bool opened)
	{
		BasicSkillData basicSkillData = null;
		
		foreach(BasicSkillData skill in GetBasicSkillDataList(opened))
		{
			if(skill.SlotID == slotID)
			{
				basicSkillData = skill;
				break;
			}
		}

		return basicSkillData;
	}

	/// <summary>
	/// 기본 스킬데이터 리스트 가져오기
	/// </summary>
	/// <param name="opend"> 오픈한 단계인지 여부(레벨에 의한 기본스킬 개방여부) </param>
	/// <returns>기본 스킬데이터 리스트</returns>
	public List<BasicSkillData> GetBasicSkillDataList(bool opened)
	{
		List<BasicSkillData> skillDataList = new List<BasicSkillData>();

		foreach(BasicSkillData skill in m_BasicSkillDataDict.Values)
		{
			// With opened true, only skills whose unlock level is at or below the current level
			// are kept.
			if(opened == false || skill.HeroLevel <= m_Level)
			{
				skillDataList.Add(skill);
			}
		}
	
		// Sorted by BasicSkillData.CompareTo, which orders by slot, then unlock level, then
		// SkillID.
		skillDataList.Sort();
		return skillDataList;
	}

	/// <summary>
	/// 기본 스킬갯수 가져오기
	/// </summary>
	/// <param name="opend"> 오픈한 단계인지 여부(레벨에 의한 기본스킬 개방여부) </param>
	/// <returns>기본 스킬 갯수</returns>
	public int	GetBasicSkillDataCount(bool opened)
	{
		int skillDataCount = 0;

		foreach(BasicSkillData skill in m_BasicSkillDataDict.Values)
		{
			if(opened == false || skill.HeroLevel <= m_Level)
			{
				++skillDataCount;
			}
		}
		
		return skillDataCount;
	}

	/// <summary>
	/// 일치하는 레벨의 기본스킬 정보 가져오기
	/// </summary>
	/// <param name="level"> 영웅 "레벨" </param>
	/// <returns>기본 스킬데이터</returns>
	public BasicSkillData GetBasicSkillDataByLevel(int level)
	{
		foreach(BasicSkillData skillData in m_BasicSkillDataDict.Values)
		{
			if(skillData.HeroLevel == level)
			{
				// Returns the first match in dictionary order if several skills unlock at the same
				// level.
				return skillData;
			}
		}

		return null;
	}

	/// <summary>
	/// 일치하는 레벨의 기본스킬 정보 리스트 가져오기 (startLevel < 스킬레벨 <= endLevel)
	/// </summary>
	/// <param name="startLevel"> 영웅 "시작레벨" </param>
	/// /// <param name="endLevel"> 영웅 "종료레벨" </param>
	/// <returns>기본 스킬데이터</returns>
	public List<BasicSkillData> GetBasicSkillDataByLevelList(int startLevel, int endLevel)
	{
		List<BasicSkillData> basicSkillDataList = new List<BasicSkillData>();

		foreach(BasicSkillData skillData in m_BasicSkillDataDict.Values)
		{
			// The start level is excluded and the end level included, so calling it with the old
			// and new levels returns exactly the skills unlocked by that level-up.
			if(skillData.HeroLevel > startLevel && skillData.HeroLevel <= endLevel)
			{
				basicSkillDataList.Add(skillData);
			}
		}

		basicSkillDataList.Sort();
		return basicSkillDataList;
	}

	/// <summary>
	/// 기본 특성 데이터 추가하기
	/// </summary>
	/// <param name="skillData">기본 스킬데이터</param>
	public void	AddBasicPropertyData(BasicSkillData propertyData)
	{
		if(m_BasicPropertyDataDict.ContainsKey(propertyData.SkillID) == true)
		{
			GL.Inst.DebugLogWarning("HeroUnitData::AddBasicPropertyData(" + propertyData.SkillID + ") key has already existed!");
			return;
		}
		
		m_BasicPropertyDataDict.Add(propertyData.SkillID, propertyData);
	}


	/// <summary>
	/// 기본 특성데이터 가져오기
	/// </summary>
	/// <param name="soltID">슬롯 번호</param>
	/// <param name="opend"> 오픈한 단계인지 여부(레벨에 의한 기본스킬 개방여부) </param>
	/// <returns>기본 스킬데이터</returns>
	public BasicSkillData GetBasicPropertyDataBySlot(int slotID, bool opened)
	{
		BasicSkillData basicSkillData = null;
		
		foreach(BasicSkillData skill in GetBasicPropertyDataList(opened))
		{
			if(skill.SlotID == slotID)
			{
				basicSkillData = skill;
				break;
			}
		}

		return basicSkillData;
	}

	/// <summary>
	/// 기본 스킬데이터 리스트 가져오기
	/// </summary>
	/// <param name="opend"> 오픈한 단계인지 여부(레벨에 의한 기본스킬 개방여부) </param>
	/// <returns>기본 스킬데이터 리스트</returns>
	public List<BasicSkillData> GetBasicPropertyDataList(bool opened)
	{
		List<BasicSkillData> skillDataList = new List<BasicSkillData>();

		foreach(BasicSkillData skill in m_BasicPropertyDataDict.Values)
		{
			if(opened == false || skill.HeroLevel <= m_Level)
			{
				skillDataList.Add(skill);
			}
		}
	
		skillDataList.Sort();
		return skillDataList;
	}

	public List<BasicSkillData> GetLockedBasicPropertyDataList()
	{
		List<BasicSkillData> skillDataList = new List<BasicSkillData>();

		foreach(BasicSkillData skill in m_BasicPropertyDataDict.Values)
		{
			// The opposite of the opened filter: only properties whose unlock level is above the
			// current level.
			if(skill.HeroLevel > m_Level)
			{
				skillDataList.Add(skill);
			}
		}
		
		skillDataList.Sort();
		return skillDataList;
	}
	/// <summary>
	/// 일치하는 레벨의 기본특성 정보 가져오기
	/// </summary>
	/// <param name="level"> 영웅 "레벨" </param>
	/// <returns>기본 특성데이터</returns>
	public BasicSkillData GetBasicPropertyDataByLevel(int level)
	{
		foreach(BasicSkillData skillData in m_BasicPropertyDataDict.Values)
		{
			if(skillData.HeroLevel == level)
			{
				return skillData;
			}
		}

		return null;
	}

	/// <summary>
	/// 일치하는 레벨의 기본특성 정보 리스트 가져오기 (startLevel < 스킬레벨 <= endLevel)
	/// </summary>
	/// <param name="startLevel"> 영웅 "시작레벨" </param>
	/// /// <param name="endLevel"> 영웅 "종료레벨" </param>
	/// <returns>기본 스킬데이터</returns>
	public List<BasicSkillData> GetBasicPropertyDataByLevelList(int startLevel, int endLevel)
	{
		List<BasicSkillData> basicSkillDataList = new List<BasicSkillData>();

		foreach(BasicSkillData skillData in m_BasicPropertyDataDict.Values)
		{
			if(skillData.HeroLevel > startLevel && skillData.HeroLevel <= endLevel)
			{
				basicSkillDataList.Add(skillData);
			}
		}

		basicSkillDataList.Sort();
		return basicSkillDataList;
	}



	/// <summary>
	/// 기본 특성갯수 가져오기
	/// </summary>
	/// <param name="opend"> 오픈한 단계인지 여부(레벨에 의한 기본특성 개방여부) </param>
	/// <returns>기본 특성 갯수</returns>
	public int	GetBasicPropertyDataCount(bool opened)
	{
		int skillDataCount = 0;

		foreach(BasicSkillData skill in m_BasicPropertyDataDict.Values)
		{
			if(opened == false || skill.HeroLevel <= m_Level)
			{
				++skillDataCount;
			}
		}
		
		return skillDataCount;
	}

	/// <summary>
	/// 기본 능력치 다시 할당했는지 여부
	/// </summary>
	/// <returns></returns>
	public bool	HasAdditionalStat()
    {
        return (AdditionalStatPoint > 0);
    }

	/// <summary>
	/// 장착가능 아이템정보 추가하기
	/// </summary>
	/// <param name="soltID"> 슬롯 번호</param>
	public void AddItemData(int soltID, GLEnum.ItemType itemType)
	{
		List<GLEnum.ItemType> itemList = null;
		if(m_ItemDataDict.TryGetValue(soltID, out itemList) == true)
		{
			itemList.Add(itemType);

			m_ItemDataDict[soltID] = itemList;
		}
		else
		{
			itemList = new List<GLEnum.ItemType>();
			itemList.Add(itemType);
			
			m_ItemDataDict.Add(soltID, itemList);
		}
	}

	/// <summary>
	/// 장착가능 아이템정보 전부 삭제하기
	/// </summary>
	public void ClearItemData()
	{
		m_ItemDataDict.Clear();
	}

	/// <summary>
	/// 장착가능 아이템정보에 입력된 슬롯 리스트 가져오기
	/// </summary>
	public List<int> EquipSlotList()
	{
		return new List<int>(m_ItemDataDict.Keys);
	}

	/// <summary>
	/// 장착가능 아이템정보 가져오기
	/// </summary>
	/// <param name="soltID"> 슬롯 번호</param>
	/// <returns>장착가능 아이템정보</returns>
	public List<GLEnum.ItemType> GetEquipItemTypeList(int soltID)
	{
		List<GLEnum.ItemType> itemList = null;

		// Returns null, not an empty list, when the slot has no entry.
		m_ItemDataDict.TryGetValue(soltID, out itemList);
		return itemList;
	}

	/// <summary>
	/// 아이템 장착가능 여부 체크
	/// </summary>
	public bool CanEquipItem(int soltID, GLEnum.ItemType itemType)
	{
		List<GLEnum.ItemType> itemList = null;

		if(m_ItemDataDict.TryGetValue(soltID, out itemList) == true)
		{
			// False for a slot with no entry, so unknown slots never accept an item.
			return itemList.Contains(itemType);
		}

		return false;
	}

	/// <summary>
	/// 기본 스탯 능력치 추가 할당
	/// </summary>
	/// <returns></returns>
	public void ResetAdditionalStat()
    {
        // Redistributes the current total of the six rewritten Plus points at random.
        int lAbilityPoint = AdditionalStatPoint - LeadershipPlus - StatesmanshipPlus;
        int[] lNewAbility = new int[6];
        int buff = 0;

		//무조건 모든스탯 하나이상증가 (Rampage! -> All Stats increased)
		bool lRampage = UnityEngine.Random.Range(0, 100) < 25; //	Rampage! 발동확률
		float lMaxValue = lRampage ? UnityEngine.Random.Range(1, lNewAbility.Length / 2.0f) : lNewAbility.Length;
		while (lAbilityPoint > 0)
        {
            for (int i = 0; i < lNewAbility.Length; ++i)
            {
                //add 수치는 소수점 없이 올림.
                buff = Mathf.CeilToInt((lAbilityPoint / lMaxValue) * UnityEngine.Random.Range(1, 100) / 100f);
                lNewAbility[i] += buff;
                lAbilityPoint -= buff;
            }
        }

        // Builds a random order of the indices 0 to 5 by retrying duplicates. The shares are then
        // dealt to the stats in that order.
        List<int> lRand = new List<int>();
        int num = 0;
        for (int i = 0; i < lNewAbility.Length; ++i)
        {
            //중복체크
            do
            {
                num = UnityEngine.Random.Range(0, lNewAbility.Length);
            } while (lRand.Contains(num));

            lRand.Add(num);
        }

        // Only these six Plus fields are written. LeadershipPlus and StatesmanshipPlus keep their
        // current values.
        m_StrengthPlus = lNewAbility[lRand[0]];
        m_IntelligencePlus = lNewAbility[lRand[1]];
        m_DexterityPlus = lNewAbility[lRand[2]];
        m_ConditionPlus = lNewAbility[lRand[3]];
        m_CharmPlus = lNewAbility[lRand[4]];
        m_LuckPlus = lNewAbility[lRand[5]];
    }

    public long	CaptureProbabilityBuff
    {
        get
        {
            // The cast to long truncates the buff sum toward zero.
            return (long)GetBuffHeroOwnValue(GLEnum.BuffEffectType.HeroCaptureProbability);
        }
    }

    public long CaptureEvasionProbabilityBuff
    {
        get
        {
            return (long)GetBuffHeroOwnValue(GLEnum.BuffEffectType.HeroCaptureEvasionProbability);
        }
    }

    public long CapturePeriodBuff
    {
        get
        {
            return (long)GetBuffHeroOwnValue(GLEnum.BuffEffectType.HeroCapturePeriod);
        }
    }

    public long CaptureEvasionPeriodBuff
    {
        get
        {
            return (long)GetBuffHeroOwnValue(GLEnum.BuffEffectType.HeroCaptureEvasionPeriod);
        }
    }
    #region interface
    /// <summary>
    /// Orders by higher grade first, then new heroes before others, then ascending ID, then higher
    /// level first.
    /// </summary>
    public int CompareTo(HeroUnitData other)
    {
        if (Grade != other.Grade)
            return other.Grade.CompareTo(Grade);

        if (IsNewHero != other.IsNewHero)
            return other.IsNewHero.CompareTo(IsNewHero);

        if (ID != other.ID)
            return ID.CompareTo(other.ID);

        return other.Level.CompareTo(Level);
    }

    /// <summary>
    /// Hashes by ID alone. This stays consistent with Equals, because equal heroes always share an
    /// ID.
    /// </summary>
    public int GetHashCode(HeroUnitData co)
    {
       if (co == null)
           return 0;

       return co.ID.GetHashCode();
    }

    public bool Equals(HeroUnitData x1, HeroUnitData x2)
    {
        if (ReferenceEquals(x1, x2))
            return true;

        if (ReferenceEquals(x1, null) || ReferenceEquals(x2, null))
            return false;

        // Two heroes are equal only if ID, level, experience and current hit points all match.
        // Stats and Plus values are not compared.
        return x1.m_ID == x2.m_ID && x1.m_Level == x2.m_Level && x1.m_ExpPoint == x2.m_ExpPoint && x1.m_HitPoint == x2.m_HitPoint;
    }

    public override int GetHashCode()
    {
        // Hash depends only on m_ID, so a hero can be kept in a hash set while its level or
        // experience changes.
        return m_ID;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        // Requires the exact same runtime type, so a subclass instance never equals a base
        // instance with the same values.
        if (GetType() != obj.GetType()) return false;
        return Equals(this, (HeroUnitData)obj);
    }
	#endregion interface
	//영웅 유닛에 해당하는 버프들(Hero type)의 합산치
	private double GetBuffHeroOwnValue(GLEnum.BuffEffectType effectType)
    {
        double resultValue = 0f;

		// Each buff value is rounded to 3 decimals before it is added, so tiny fractions do not
		// pile up. Example: 0.12345 adds 0.123.
		int round = 3;

		HeroSkillData lHeroSkillData = null;
        //캐릭터 보유
        for (int i = 0; i < GetBasicSkillDataList(true).Count; ++i)
        {
            lHeroSkillData = GetBasicSkillDataList(true)[i].HeroSkillData;

			HeroSkillData.BuffEffectData lBuffEffectData = null;

            //스킬
            if (lHeroSkillData != null)
            {
                if (lHeroSkillData.SkillType == GLEnum.HeroSkillType.HeroOwnPassive)
                {
					lBuffEffectData = lHeroSkillData.GetBuffEffectData(effectType);
					if(lBuffEffectData != null)
					{
						resultValue += System.Math.Round(lBuffEffectData.BuffEffectValue, round);
					}
                }
            }
        }

        return resultValue;
    }
	
	public class BasicSkillData : IComparable<BasicSkillData>
	{
		protected int				m_SkillID;			//스킬 ID
		/// <summary>
		/// Several skills can share one slot with different unlock levels. GetBasicSkillDataBySlot
		/// returns the first in sort order, which is the lowest unlock level.
		/// </summary>
		protected int				m_SlotID;			//슬롯 ID(무슨 무슨 스킬 or 무슨 무슨 스킬 같이 있을수 있어서...)
		protected int				m_HeroLevel;		//무슨 레벨에 개방되는지, 취득되는지

		public BasicSkillData() {}
		public BasicSkillData(JStruct.HeroUnitCodeData.HeroUnitData.Skill skill) 
		{ 
			m_SkillID		= skill.SkillID;
			m_SlotID		= skill.SlotID;
			m_HeroLevel		= skill.HeroLevel;
		}

		//
		//<Properties>
		//	
		public int			SkillID				{ get { return m_SkillID; } set { m_SkillID = value; } }
		public int			SlotID				{ get { return m_SlotID; } set { m_SlotID = value; } }
		public int			HeroLevel			{ get { return m_HeroLevel; } set { m_HeroLevel = value; } }
		/// <summary>
		/// Looked up from the manager on every read and may be null. GetBuffHeroOwnValue skips null
		/// entries.
		/// </summary>
		public HeroSkillData	HeroSkillData	{ get { return DM.Inst.GetHeroSkillData(m_SkillID); } }
		
       /// <summary>
       /// Sort order is slot, then unlock level, then SkillID.
       /// </summary>
       public int CompareTo(BasicSkillData other)
        {
            if (SlotID != other.SlotID)
                return SlotID.CompareTo(other.SlotID);

            if (HeroLevel != other.HeroLevel)
                return HeroLevel.CompareTo(other.HeroLevel);

            return SkillID.CompareTo(other.SkillID);
        }

	}

	/// <summary>
	/// 전투 종료시 받은 보고 전투후 갱신되어지는 데이터(경험치, 레벨, 스탯 포인트)
	/// </summary>
	public class UpdateStat
	{
		private int				m_Level;
		private int             m_StrengthPlus;			//추가로 늘린 스탯 수치
		private int             m_IntelligencePlus;		//추가로 늘린 스탯 수치
		private int             m_DexterityPlus;		//추가로 늘린 스탯 수치
		private int             m_ConditionPlus;		//추가로 늘린 스탯 수치
		private int             m_CharmPlus;			//추가로 늘린 스탯 수치
		private int				m_LuckPlus;				//추가로 늘린 스탯 수치
		private int				m_LeadershipPlus;		//추가로 늘린 스탯 수치
		private int				m_StatesmanshipPlus;	//추가로 늘린 스탯 수치
		private long			m_ExpPoint;				//경험치 포인트
		private int				m_HitPoint;//체력

		/// <summary>
		/// Reads the battle result dictionary by fixed key names. These must match the sender's
		/// field names.
		/// </summary>
		public UpdateStat(Dictionary<string, object> dataDict)
		{
			m_Level					= JsonUtil.GetIntValue(dataDict, "Level"); ;
			m_StrengthPlus			= JsonUtil.GetIntValue(dataDict, "StrengthPlus");
			m_IntelligencePlus		= JsonUtil.GetIntValue(dataDict, "IntelligencePlus");
			m_DexterityPlus			= JsonUtil.GetIntValue(dataDict, "DexterityPlus");
			m_ConditionPlus			= JsonUtil.GetIntValue(dataDict, "ConditionPlus");
			m_CharmPlus				= JsonUtil.GetIntValue(dataDict, "CharmPlus");
			m_LuckPlus				= JsonUtil.GetIntValue(dataDict, "LuckPlus");
			m_LeadershipPlus		= JsonUtil.GetIntValue(dataDict, "LeadershipPlus");
			m_StatesmanshipPlus		= JsonUtil.GetIntValue(dataDict, "StatesmanshipPlus");
			m_ExpPoint				= JsonUtil.GetLongValue(dataDict, "ExpPoint");
			m_HitPoint				= JsonUtil.GetIntValue(dataDict, "HitPoint");
		}

		//
		//<Properties>
		//	
		public int				Level				{ get { return m_Level; } }
	    public int				StrengthPlus		{ get { return m_StrengthPlus; } }			//추가로 늘린 스탯 수치
	    public int				IntelligencePlus	{ get { return m_IntelligencePlus; } }		//추가로 늘린 스탯 수치
	    public int				DexterityPlus		{ get { return m_DexterityPlus; } }		//추가로 늘린 스탯 수치
	    public int				ConditionPlus		{ get { return m_ConditionPlus; } }		//추가로 늘린 스탯 수치
	    public int				CharmPlus			{ get { return m_CharmPlus; } }			//추가로 늘린 스탯 수치
	    public int				LuckPlus			{ get { return m_LuckPlus; } }				//추가로 늘린 스탯 수치
	    /// <summary>
	    /// Exposed as long although stored as int. Writing them back to an int setter would need a
	    /// conversion.
	    /// </summary>
	    public long				LeadershipPlus		{ get { return m_LeadershipPlus; } }		//추가로 늘린 스탯 수치
	    public long				StatesmanshipPlus	{ get { return m_StatesmanshipPlus; } }	//추가로 늘린 스탯 수치
	    public long				ExpPoint			{ get { return m_ExpPoint; } }	//경험치 포인트
	    public int				HitPoint			{ get { return m_HitPoint; } }	//체력

		//< 전투 종료시 혹은 특수전투 종료시 영웅 갱신 데이터 >
		public void	UpdateStatData(TerritoryHeroData heroData)
		{
			// Every field is overwritten with the battle result, including Level and HitPoint. The
			// received values replace local ones and are not added to them.
			heroData.Level				= m_Level;
			heroData.StrengthPlus		= m_StrengthPlus;
			heroData.IntelligencePlus	= m_IntelligencePlus;
			heroData.DexterityPlus		= m_DexterityPlus;
			heroData.ConditionPlus		= m_ConditionPlus;
			heroData.CharmPlus			= m_CharmPlus;
			heroData.LuckPlus			= m_LuckPlus;
			heroData.LeadershipPlus		= m_LeadershipPlus;
			heroData.StatesmanshipPlus	= m_StatesmanshipPlus;
			heroData.ExpPoint			= m_ExpPoint;
			heroData.HitPoint			= m_HitPoint;

			//유저 영지 점령으로 인한 스탯 갱신 콜백 호출
			TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
			// Both callbacks are optional, so each is checked before it is called. The update
			// callback runs before the reset callback, which receives the hero's HiredID.
			if(territoryData.HeroDataUpdatedCallBack != null)
			{
				territoryData.HeroDataUpdatedCallBack();
			}
			if(territoryData.HeroStatResetCallBack != null)
			{
				territoryData.HeroStatResetCallBack(heroData.HiredID);
			}
		}
	}
}
