/*
 * Shows one hero card in the temple hero list and lets the player hire, collect or change that
 * hero. Awake allocates the skill slot arrays and reads the new-hero flag. InitScripts then
 * attaches the profile component and the button handlers, SetInitUIData writes the fixed localized
 * titles, and SetUIData fills the values from m_HeroUnitData, m_TerritoryData and
 * m_ManageInfoData. A recycler later calls UpdateItemUI to rebind the same card to another hero.
 * Button clicks show a loading popup and send HTTP requests through GL.Inst.HttpNetMgr, and the
 * matching callbacks hide it and branch on the server result code, while the nested SkillItemUI
 * draws one skill icon or lock sprite per slot.
 */
using UnityEngine;

//=========================================================================================
// 신전정보 HeroItem UI
//=========================================================================================
[AddComponentMenu("Project/Popup/TempleInfoPopup/TempleHeroItemUI")]
public class TempleHeroItemUI : PopupCommonItemUIBase, IRecyclerView
{
	//---------------------------------------------------------------------------------
	// Base UI

	private const long COUNT_MAX_PROP = 999999;
	/// <summary>
	/// Number of skill slots. It sizes both slot arrays, bounds every slot loop, and must match the
	/// SlotNN child objects and the four OnSkillSlotClickN handlers below.
	/// </summary>
	private const int SKILL_SLOT_COUNT = 4;
	private const float STARMARK_GAP = 1f;

	/// <summary>
	/// Set by the creator before use. It is read only to reload the hero list after a change result
	/// of 3.
	/// </summary>
	public TempleInfoPopupContentsUI m_ContentsUI = null;
	/// <summary>
	/// Must be assigned before Awake: InitScripts reads the user nickname from it, and SetUIData
	/// and the click handlers ask it for hired heroes, hire limits and diamonds.
	/// </summary>
	public TerritoryData m_TerritoryData = null;
	/// <summary>
	/// The hero this card shows. It must be set before Awake, since Awake reads IsNewHero from it,
	/// and UpdateItemUI replaces it when the card is reused.
	/// </summary>
	public HeroUnitData m_HeroUnitData = null;
	/// <summary>
	/// Supplies the diamond cost of changing a hero of a given grade. The cost is shown on the
	/// Change button and checked before the change request, so this must be set before SetUIData
	/// runs.
	/// </summary>
	public ManageInfoData m_ManageInfoData = null;

	// Game Object 변수
	private GameObject m_HeroProfileParentObj = null;
	private GameObject m_HeroProfileUIObj = null;
	private GameObject m_NewHeroUIObj = null;

	// StatusUI
	private GameObject m_StatusUIObj = null;
	private GameObject m_LeadTitleLabelObj = null;
	private GameObject m_LeadCountLabelObj = null;
	private GameObject m_StrTitleLabelObj = null;
	private GameObject m_StrCountLabelObj = null;
	private GameObject m_ChaTitleLabelObj = null;
	private GameObject m_ChaCountLabelObj = null;
	private GameObject m_ConTitleLabelObj = null;
	private GameObject m_ConCountLabelObj = null;
	private GameObject m_PolTitleLabelObj = null;
	private GameObject m_PolCountLabelObj = null;
	private GameObject m_DexTitleLabelObj = null;
	private GameObject m_DexCountLabelObj = null;
	private GameObject m_IntTitleLabelObj = null;
	private GameObject m_IntCountLabelObj = null;
	private GameObject m_LuckTitleLabelObj = null;
	private GameObject m_LuckCountLabelObj = null;

	// PropertiesUI
	private GameObject m_PropertiesUIObj = null;
	// PropertiesUIType
	private GameObject m_PropertiesTypeObj = null;
	private GameObject m_PropertiesArmSectionSpriteObj = null;
	private GameObject m_PropertiesTypeTitleLabelObj = null;
	private GameObject m_PropertiesTypeCountLabelObj = null;
	// PropertiesUIPosition
	private GameObject m_PropertiesPositionObj = null;
	private GameObject m_PropertiesPositionTitleLabelObj = null;
	private GameObject m_PropertiesPositionCountLabelObj = null;

	// SkillUI
	private GameObject m_SkillUIObj = null;
	private GameObject m_SkillTitleLabelObj = null;
	// Contents
	private GameObject m_SkillSlotUIObj = null;
	/// <summary>
	/// Indexed by slot 0 to SKILL_SLOT_COUNT - 1. These are allocated in Awake and filled in
	/// FindGameObject, and each object gets a click handler in InitScripts.
	/// </summary>
	private GameObject[] m_SkillSlotObj = null;

	// ButtonUI
	private GameObject m_HireBtnObj = null;
	private GameObject m_HireBtnLabelObj = null;
	private GameObject m_ChangeBtnObj = null;
	private GameObject m_ChangeBtnLabelObj = null;
	private GameObject m_ChangeBtnCountLabelObj = null;
	private GameObject m_CollectBtnObj = null;
	private GameObject m_CollectBtnLabelObj = null;

	// StatusUI
	private UILabel m_LeadTitleLabel = null;
	private UILabel m_LeadCountLabel = null;
	private UILabel m_StrTitleLabel = null;
	private UILabel m_StrCountLabel = null;
	private UILabel m_ChaTitleLabel = null;
	private UILabel m_ChaCountLabel = null;
	private UILabel m_ConTitleLabel = null;
	private UILabel m_ConCountLabel = null;
	private UILabel m_PolTitleLabel = null;
	private UILabel m_PolCountLabel = null;
	private UILabel m_DexTitleLabel = null;
	private UILabel m_DexCountLabel = null;
	private UILabel m_IntTitleLabel = null;
	private UILabel m_IntCountLabel = null;
	private UILabel m_LuckTitleLabel = null;
	private UILabel m_LuckCountLabel = null;

	// PropertiesUI
	private UILabel m_PropertiesTypeTitleLabel = null;
	private UILabel m_PropertiesTypeCountLabel = null;
	private UILabel m_PropertiesPositionTitleLabel = null;
	private UILabel m_PropertiesPositionCountLabel = null;
	private UISprite m_PropertiesArmSectionSprite = null;

	// SkillUI
	private UILabel m_SkillTitleLabel = null;
	private UISprite m_SkillBGSprite = null;
	private UIAtlas m_SkillIconAtlas = null;
	/// <summary>
	/// One SkillItemUI per slot, added in FindGameObject. SetSkillUIData and ShowSkillInfoPopInfo
	/// read and write the skill data through these.
	/// </summary>
	private SkillItemUI[] m_SkillSlotItem = null;

	// ButtonUIObject
	private UILabel m_HireBtnLabel = null;
	private UILabel m_ChangeBtnLabel = null;
	private UILabel m_ChangeBtnCountLabel = null;
	private UILabel m_CollectBtnLabel = null;

	// 스크립트 변수
	private PopupCommonHeroProfileUI m_HeroProfileUI = null;

	// 변수
	private bool m_IsNewHero = false;
	/// <summary>
	/// Log ID returned by a successful hire or collect. It is stored before ShowNewHeroPopup runs,
	/// so the Facebook share call can receive it.
	/// </summary>
	private long m_HiredLogID = 0;

	//-----------------------------------------------------------------------------------------
	//! @brief		IRecyclerView Interface
	//-----------------------------------------------------------------------------------------
	public void UpdateItemUI<T>( T heroData )
	{
		// heroData must be a HeroUnitData: the as cast gives null for any other type, and the next
		// line dereferences the result.
		m_HeroUnitData = heroData as HeroUnitData;
		m_IsNewHero = m_HeroUnitData.IsNewHero;

		// Guard for the case where InitScripts has not yet created the profile component.
		if ( m_HeroProfileUI != null )
		{
			// The star spacing follows the new-hero flag and is set before UpdateUI, so the redraw
			// can use the new value.
			m_HeroProfileUI.m_IsStarSpace = m_IsNewHero;
			m_HeroProfileUI.UpdateUI( m_HeroUnitData );
		}

		// Rebuilds every hero-dependent label, button state and skill slot. The fixed titles
		// written by SetInitUIData are left untouched.
		SetUIData();
	}

	//-----------------------------------------------------------------------------------------
	// 초기화 함수 

	//-----------------------------------------------------------------------------------------
	//! @brief		Awake 이벤트
	//-----------------------------------------------------------------------------------------
	protected override void Awake()
	{
		// FindGameObject fills these arrays and InitScripts wires them, so they must be allocated
		// before either one runs.
		m_SkillSlotObj = new GameObject[ SKILL_SLOT_COUNT ];
		m_SkillSlotItem = new SkillItemUI[ SKILL_SLOT_COUNT ];

		// Read before anything else, so m_HeroUnitData must already be assigned when the component
		// wakes. InitScripts copies this flag into the profile.
		m_IsNewHero = m_HeroUnitData.IsNewHero;

		base.Awake();

		// Order matters here: InitScripts needs the objects found by FindGameObject, SetInitUIData
		// needs the label components, and SetUIData needs the profile and the slots wired.
		InitScripts();
		SetInitUIData();
		SetUIData();
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		GameObject 찾기
	//-----------------------------------------------------------------------------------------
	protected override void FindGameObject()
	{
		base.FindGameObject();

		// # HeroProfileUI
		m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find( "ProfileUI" ).gameObject;
		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI( m_HeroProfileParentObj );
		m_NewHeroUIObj = m_HeroProfileParentObj.transform.Find( "NewHeroUI" ).gameObject;

		// # StatusUI
		m_StatusUIObj = m_AnchorMOffsetObj.transform.Find( "StatusUI" ).gameObject;
		// Each stat row has a TitleLabel for the localized name and a CountLabel for the value,
		// found by relative path. A missing child makes Find return null, and the .gameObject
		// access then throws.
		m_LeadTitleLabelObj = m_StatusUIObj.transform.Find( "Contents/Lead/TitleLabel" ).gameObject;
		m_LeadCountLabelObj = m_StatusUIObj.transform.Find( "Contents/Lead/CountLabel" ).gameObject;
		m_StrTitleLabelObj = m_StatusUIObj.transform.Find( "Contents/Str/TitleLabel" ).gameObject;
		m_StrCountLabelObj = m_StatusUIObj.transform.Find( "Contents/Str/CountLabel" ).gameObject;
		m_ChaTitleLabelObj = m_StatusUIObj.transform.Find( "Contents/Cha/TitleLabel" ).gameObject;
		m_ChaCountLabelObj = m_StatusUIObj.transform.Find( "Contents/Cha/CountLabel" ).gameObject;
		m_ConTitleLabelObj = m_StatusUIObj.transform.Find( "Contents/Con/TitleLabel" ).gameObject;
		m_ConCountLabelObj = m_StatusUIObj.transform.Find( "Contents/Con/CountLabel" ).gameObject;
		m_PolTitleLabelObj = m_StatusUIObj.transform.Find( "Contents/Pol/TitleLabel" ).gameObject;
		m_PolCountLabelObj = m_StatusUIObj.transform.Find( "Contents/Pol/CountLabel" ).gameObject;
		m_DexTitleLabelObj = m_StatusUIObj.transform.Find( "Contents/Dex/TitleLabel" ).gameObject;
		m_DexCountLabelObj = m_StatusUIObj.transform.Find( "Contents/Dex/CountLabel" ).gameObject;
		m_IntTitleLabelObj = m_StatusUIObj.transform.Find( "Contents/Int/TitleLabel" ).gameObject;
		m_IntCountLabelObj = m_StatusUIObj.transform.Find( "Contents/Int/CountLabel" ).gameObject;
		m_LuckTitleLabelObj = m_StatusUIObj.transform.Find( "Contents/Luck/TitleLabel" ).gameObject;
		m_LuckCountLabelObj = m_StatusUIObj.transform.Find( "Contents/Luck/CountLabel" ).gameObject;

		// PropertiesUI
		m_PropertiesUIObj = m_AnchorMOffsetObj.transform.Find( "PropertiesUI" ).gameObject;
		m_PropertiesTypeObj = m_PropertiesUIObj.transform.Find( "Type" ).gameObject;
		m_PropertiesArmSectionSpriteObj = m_PropertiesTypeObj.transform.Find( "ArmSectionSprite" ).gameObject;
		m_PropertiesTypeTitleLabelObj = m_PropertiesTypeObj.transform.Find( "TitleLabel" ).gameObject;
		m_PropertiesTypeCountLabelObj = m_PropertiesTypeObj.transform.Find( "CountLabel" ).gameObject;
		m_PropertiesPositionObj = m_PropertiesUIObj.transform.Find( "Position" ).gameObject;
		m_PropertiesPositionTitleLabelObj = m_PropertiesPositionObj.transform.Find( "TitleLabel" ).gameObject;
		m_PropertiesPositionCountLabelObj = m_PropertiesPositionObj.transform.Find( "CountLabel" ).gameObject;

		// # SkillUI
		m_SkillUIObj = m_AnchorMOffsetObj.transform.Find( "SkillUI" ).gameObject;
		m_SkillTitleLabelObj = m_SkillUIObj.transform.Find( "Title/LabelOffset/TitleLabel" ).gameObject;
		m_SkillSlotUIObj = m_SkillUIObj.transform.Find( "Contents/SkillSlotUI" ).gameObject;

		// # Skill Atlas 로딩 처리
		m_SkillIconAtlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();

		for ( int i = 0; i < SKILL_SLOT_COUNT; ++i )
		{
			// Slot names use two digits, so i = 3 finds Slot03.
			m_SkillSlotObj[ i ] = m_SkillSlotUIObj.transform.Find( string.Format( "Slot{0:00}", i ) ).gameObject;
			// If the slot object is active, AddComponent runs SkillItemUI.Awake at once, and the
			// ProfileAtlas setter below pushes the atlas straight to the sprite. Otherwise the
			// stored atlas is applied when the slot wakes.
			m_SkillSlotItem[ i ] = m_SkillSlotObj[ i ].AddComponent<SkillItemUI>();

			// Skill 정보 넘겨주기
			if ( m_SkillIconAtlas != null )
				m_SkillSlotItem[ i ].ProfileAtlas = m_SkillIconAtlas;
		}

		// # ButtonUI
		m_HireBtnObj = m_AnchorROffsetObj.transform.Find( "ButtonUI/Hire" ).gameObject;
		m_HireBtnLabelObj = m_HireBtnObj.transform.Find( "LabelOffset/BtnLabel" ).gameObject;
		m_ChangeBtnObj = m_AnchorROffsetObj.transform.Find( "ButtonUI/Change" ).gameObject;
		m_ChangeBtnLabelObj = m_ChangeBtnObj.transform.Find( "LabelOffset/BtnLabel" ).gameObject;
		m_ChangeBtnCountLabelObj = m_ChangeBtnObj.transform.Find( "LabelOffset/CountLabel" ).gameObject;
		m_CollectBtnObj = m_AnchorROffsetObj.transform.Find( "ButtonUI/Collect" ).gameObject;
		m_CollectBtnLabelObj = m_CollectBtnObj.transform.Find( "LabelOffset/BtnLabel" ).gameObject;

		// # Component
		// # StatusUI
		m_LeadTitleLabel = m_LeadTitleLabelObj.GetComponent< UILabel >();
		m_LeadCountLabel = m_LeadCountLabelObj.GetComponent< UILabel >();
		m_StrTitleLabel = m_StrTitleLabelObj.GetComponent< UILabel >();
		m_StrCountLabel = m_StrCountLabelObj.GetComponent< UILabel >();
		m_ChaTitleLabel = m_ChaTitleLabelObj.GetComponent< UILabel >();
		m_ChaCountLabel = m_ChaCountLabelObj.GetComponent< UILabel >();
		m_ConTitleLabel = m_ConTitleLabelObj.GetComponent< UILabel >();
		m_ConCountLabel = m_ConCountLabelObj.GetComponent< UILabel >();
		m_PolTitleLabel = m_PolTitleLabelObj.GetComponent< UILabel >();
		m_PolCountLabel = m_PolCountLabelObj.GetComponent< UILabel >();
		m_DexTitleLabel = m_DexTitleLabelObj.GetComponent< UILabel >();
		m_DexCountLabel = m_DexCountLabelObj.GetComponent< UILabel >();
		m_IntTitleLabel = m_IntTitleLabelObj.GetComponent< UILabel >();
		m_IntCountLabel = m_IntCountLabelObj.GetComponent< UILabel >();
		m_LuckTitleLabel = m_LuckTitleLabelObj.GetComponent< UILabel >();
		m_LuckCountLabel = m_LuckCountLabelObj.GetComponent< UILabel >();

		// PropertiesUI
		m_PropertiesTypeTitleLabel = m_PropertiesTypeTitleLabelObj.GetComponent< UILabel >();
		m_PropertiesTypeCountLabel = m_PropertiesTypeCountLabelObj.GetComponent< UILabel >();
		m_PropertiesPositionTitleLabel = m_PropertiesPositionTitleLabelObj.GetComponent< UILabel >();
		m_PropertiesPositionCountLabel = m_PropertiesPositionCountLabelObj.GetComponent< UILabel >();
		m_PropertiesArmSectionSprite = m_PropertiesArmSectionSpriteObj.GetComponent< UISprite >();

		// # SkillUI
		m_SkillTitleLabel = m_SkillTitleLabelObj.GetComponent<UILabel>();

		// # ButtonUI
		m_HireBtnLabel = m_HireBtnLabelObj.GetComponent< UILabel >();
		m_ChangeBtnLabel = m_ChangeBtnLabelObj.GetComponent< UILabel >();
		m_ChangeBtnCountLabel = m_ChangeBtnCountLabelObj.GetComponent< UILabel >();
		m_CollectBtnLabel = m_CollectBtnLabelObj.GetComponent< UILabel >();

		// Both start hidden. SetUIData shows the arm mark only for a hero with a section type, and
		// the Collect button only for a collectable hero.
		m_PropertiesArmSectionSpriteObj.SetActive( false );
		m_CollectBtnObj.SetActive( false );
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		Script 초기화
	//-----------------------------------------------------------------------------------------
	private void InitScripts()
	{
		// 프로필 초기화
		m_HeroProfileUIObj.SetActive( false );
		// The object was deactivated just above, so adding the component does not run its Awake
		// before the territory, hero, nickname, callback and star flag are assigned. Reactivating
		// it afterwards lets it wake with every field set.
		m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
		m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
		m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		// Clicking the portrait opens the profile component's own profile popup.
		m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;
		m_HeroProfileUI.m_IsStarSpace = m_IsNewHero;
		m_HeroProfileUIObj.SetActive( true );

		// 버튼
		GL.Inst.InstallButtonEvent( m_HireBtnObj, this, "OnHireBtnClick" );
		// Handlers are bound by method name string, so renaming OnHireBtnClick, OnChangeBtnClick
		// or OnCollectBtnClick silently breaks the binding without a compile error.
		GL.Inst.InstallButtonEvent( m_ChangeBtnObj, this, "OnChangeBtnClick" );
		GL.Inst.InstallButtonEvent( m_CollectBtnObj, this, "OnCollectBtnClick" );

		// 버튼
		for ( int i = 0; i < SKILL_SLOT_COUNT; i++ )
		{
			// The handler name is built from the index, so slot 2 calls OnSkillSlotClick2. The
			// named handlers below cover indexes 0 to 3.
			GL.Inst.InstallButtonEvent( m_SkillSlotObj[ i ], this, string.Format( "OnSkillSlotClick{0}", i ) );
		}
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		초기 UI 데이터 세팅
	//-----------------------------------------------------------------------------------------
	private void SetInitUIData()
	{
		// # StatusUI
		m_LeadTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroLead );
		// These titles depend only on the language, not on the hero, so they are written once here
		// and never again in UpdateItemUI.
		m_StrTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroStrength );
		m_ChaTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroCharm );
		m_ConTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroCondition );
		m_PolTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroPolitics );
		m_DexTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroDexterity );
		m_IntTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroIntelligence );
		m_LuckTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroLuck );

		// # PropertiesUI
		m_PropertiesTypeTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.ArmUnitType );
		m_PropertiesPositionTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.PreferredPosition );

		// # ButtonUI
		m_HireBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.CanHire );
		m_ChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroChange );
		m_CollectBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.JustCollect );
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		UI 데이터 세팅
	//-----------------------------------------------------------------------------------------
	private void SetUIData()
	{
		// Stats at or above this value are drawn bold: 120 is bold, 119 is normal. The colour
		// comes separately from CLConst.GetHeroStatColor.
		int MAX_STAT = 120;

		// # ButtonUI
		m_ChangeBtnCountLabel.text = StringUtil.GetCountString( COUNT_MAX_PROP, m_ManageInfoData.GetChangeTempleHeroData( m_HeroUnitData.Grade ) );

		// # StatusUI
		m_LeadCountLabel.text = StringUtil.GetCountString( COUNT_MAX_PROP, m_HeroUnitData.LeadershipBasic );
		m_LeadCountLabel.color = CLConst.GetHeroStatColor( m_HeroUnitData.LeadershipBasic );
		m_LeadCountLabel.fontStyle = ( m_HeroUnitData.LeadershipBasic >= MAX_STAT ) ? FontStyle.Bold : FontStyle.Normal;

		m_StrCountLabel.text = StringUtil.GetCountString( COUNT_MAX_PROP, m_HeroUnitData.StrengthBasic );
		m_StrCountLabel.color = CLConst.GetHeroStatColor( m_HeroUnitData.StrengthBasic );
		m_StrCountLabel.fontStyle = ( m_HeroUnitData.StrengthBasic >= MAX_STAT ) ? FontStyle.Bold : FontStyle.Normal;

		m_ChaCountLabel.text = StringUtil.GetCountString( COUNT_MAX_PROP, m_HeroUnitData.CharmBasic );
		m_ChaCountLabel.color = CLConst.GetHeroStatColor( m_HeroUnitData.CharmBasic );
		m_ChaCountLabel.fontStyle = ( m_HeroUnitData.CharmBasic >= MAX_STAT ) ? FontStyle.Bold : FontStyle.Normal;

		m_ConCountLabel.text = StringUtil.GetCountString( COUNT_MAX_PROP, m_HeroUnitData.ConditionBasic );
		m_ConCountLabel.color = CLConst.GetHeroStatColor( m_HeroUnitData.ConditionBasic );
		m_ConCountLabel.fontStyle = ( m_HeroUnitData.ConditionBasic >= MAX_STAT ) ? FontStyle.Bold : FontStyle.Normal;

		m_PolCountLabel.text = StringUtil.GetCountString( COUNT_MAX_PROP, m_HeroUnitData.StatesmanshipBasic );
		m_PolCountLabel.color = CLConst.GetHeroStatColor( m_HeroUnitData.StatesmanshipBasic );
		m_PolCountLabel.fontStyle = ( m_HeroUnitData.StatesmanshipBasic >= MAX_STAT ) ? FontStyle.Bold : FontStyle.Normal;

		m_DexCountLabel.text = StringUtil.GetCountString( COUNT_MAX_PROP, m_HeroUnitData.DexterityBasic );
		m_DexCountLabel.color = CLConst.GetHeroStatColor( m_HeroUnitData.DexterityBasic );
		m_DexCountLabel.fontStyle = ( m_HeroUnitData.DexterityBasic >= MAX_STAT ) ? FontStyle.Bold : FontStyle.Normal;

		m_IntCountLabel.text = StringUtil.GetCountString( COUNT_MAX_PROP, m_HeroUnitData.IntelligenceBasic );
		m_IntCountLabel.color = CLConst.GetHeroStatColor( m_HeroUnitData.IntelligenceBasic );
		m_IntCountLabel.fontStyle = ( m_HeroUnitData.IntelligenceBasic >= MAX_STAT ) ? FontStyle.Bold : FontStyle.Normal;

		m_LuckCountLabel.text = StringUtil.GetCountString( COUNT_MAX_PROP, m_HeroUnitData.LuckBasic );
		m_LuckCountLabel.color = CLConst.GetHeroStatColor( m_HeroUnitData.LuckBasic );
		m_LuckCountLabel.fontStyle = ( m_HeroUnitData.LuckBasic >= MAX_STAT ) ? FontStyle.Bold : FontStyle.Normal;

		// # PropertiesUI
		m_PropertiesTypeCountLabel.text = StringUtil.GetArmSectionName( m_HeroUnitData.SectionType );
		m_PropertiesPositionCountLabel.text = StringUtil.GetPositionName( m_HeroUnitData.LikePosition );

		// A hero counts as hired when the territory already holds hero data under this hero's ID.
		bool isHiredHero = ( m_TerritoryData.GetHeroData( m_HeroUnitData.ID ) == null ) ? false : true;

		// Change is offered only for a hired hero.
		m_ChangeBtnObj.SetActive( isHiredHero );
		m_HireBtnObj.SetActive( !isHiredHero );

		// Because == binds tighter than &&, this reads as "new hero and no free hire slot". For
		// example, a new hero with a maximum of 10 and 10 hired is collectable; with 9 hired it is
		// not.
		bool isCollectableHero = ( ( m_IsNewHero == true ) && ( m_TerritoryData.HiringHeroMaxCount > m_TerritoryData.HiredHeroCount ) == false ) ? true : false;

		// For an unhired hero, exactly one of Hire or Collect is shown: Hire when not collectable,
		// Collect when collectable. A hired hero shows neither, only Change.
		m_HireBtnObj.SetActive( ( isHiredHero == false && isCollectableHero == false ) ? true : false);
		m_CollectBtnObj.SetActive( ( isHiredHero == false && isCollectableHero == true ) ? true : false);

		// 징표 세팅
		if ( m_HeroUnitData.SectionType == GLEnum.ArmSectionType.None )
		{
			m_PropertiesArmSectionSpriteObj.SetActive( false );
		}
		else
		{
			// Any section type other than None gets its mark sprite; None hides the sprite
			// instead.
			string spriteName = SNConst.GetArmMarkSpriteName( m_HeroUnitData.SectionType );
			m_PropertiesArmSectionSprite.spriteName = spriteName;

			m_PropertiesArmSectionSpriteObj.SetActive( true );
		}

		// # Skill
		m_SkillTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroSkillTitle );

		// # Skill Atlas 로딩 처리
		if ( m_SkillIconAtlas != null )
		{
			SetSkillUIData();
		}
		else
		{
			// Without the icon atlas no slot can draw, so the whole slot area is hidden rather
			// than filled.
			m_SkillSlotUIObj.SetActive( false );
		}

		// # NewHero UI
		m_NewHeroUIObj.SetActive( m_IsNewHero );
	}

	/// <summary>
	/// Gives each slot's SkillItemUI the HeroSkillData for that slot index. The value is null when
	/// the hero has no basic skill in that slot, which makes the slot show its lock sprite.
	/// </summary>
	private void SetSkillUIData()
	{
		HeroUnitData.BasicSkillData heroSkillData = null;
		HeroSkillData skillData = null;

		// 기본 스킬 4종
		for ( int i = 0; i < SKILL_SLOT_COUNT; ++i )
		{
			heroSkillData = m_HeroUnitData.GetBasicSkillDataBySlot( i, true );
			skillData = ( heroSkillData == null ) ? null : heroSkillData.HeroSkillData;
			m_SkillSlotItem[ i ].HeroSkillData = skillData;
		}
	}

	//-----------------------------------------------------------------------------------------
	// 이벤트 함수 
	//-----------------------------------------------------------------------------------------
	private void OnSkillSlotClick0()
	{
		ShowSkillInfoPopInfo( 0 );
	}
	private void OnSkillSlotClick1()
	{
		ShowSkillInfoPopInfo( 1 );
	}
	private void OnSkillSlotClick2()
	{
		ShowSkillInfoPopInfo( 2 );
	}
	private void OnSkillSlotClick3()
	{
		ShowSkillInfoPopInfo( 3 );
	}
	/// <summary>
	/// Opens a skill info overlay anchored at the clicked slot. Empty slots and skills of type None
	/// are ignored. Otherwise the slot's world position goes into GL.Inst.EffectPosition, and a
	/// CommonSkillSlotUI is added to a newly loaded object under the screen effect info parent.
	/// </summary>
	private void ShowSkillInfoPopInfo( int slotID )
	{
		HeroSkillData heroSkillData = m_SkillSlotItem[ slotID ].HeroSkillData;

		if ( heroSkillData == null || heroSkillData.SkillType == GLEnum.HeroSkillType.None )
			return;

		GL.Inst.EffectPosition = m_SkillSlotObj[ slotID ].transform.position;

		GameObject parentObject = GL.Inst.LoadCommonSkillSlotUI( GL.Inst.ScreenEffectMgr.InfoParent );
		// Kept inactive while the component is added and its skill and position are assigned, so
		// it wakes with both values set when reactivated.
		parentObject.SetActive( false );

		CommonSkillSlotUI skillSlotUI = parentObject.AddComponent<CommonSkillSlotUI>();

		// 정보 넘겨주기
		skillSlotUI.m_HeroSkillData = heroSkillData;
		skillSlotUI.m_Position = GL.Inst.EffectPosition;

		parentObject.SetActive( true );
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		Hire 버튼 클릭 이벤트
	//-----------------------------------------------------------------------------------------
	private void OnHireBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );

		// The hire limit is checked locally first. At or above the limit, for example 10 of 10, an
		// alert is shown and no request is sent; the server can still reject a hire later with
		// result code 2.
		if ( m_TerritoryData.HiringHeroMaxCount <= m_TerritoryData.HiredHeroCount )
		{
			GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.ExceedHiringHeroCountTitle, GLEnum.MessageStringType.ExceedHiringHeroCountMessage );
			return;
		}

		GL.Inst.ShowLoadingPopup();
		// The second argument is 0 here and 1 in OnCollectBtnClick. Both use HireTempleHero but
		// answer into different callbacks, which hide the loading popup opened above.
		GL.Inst.HttpNetMgr.HireTempleHero( m_HeroUnitData.ID, 0, HireTempleHeroCallBack );
	}

	//-----------------------------------------------------------------------------------------
	/// <summary>
	/// @brief		Change 버튼 클릭 이벤트
	/// </summary>
	//-----------------------------------------------------------------------------------------
	private void OnChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );

		// The cost in the confirm message comes from the same grade lookup used for the Change
		// button label and for the diamond check after confirmation.
		int diamond = m_ManageInfoData.GetChangeTempleHeroData( m_HeroUnitData.Grade );
		string title = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.HeroChangeConfirmTitle );
		string msg = string.Format( GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.HeroChangeConfirmMessage ), StringUtil.GetCountString( diamond ) );

		GL.Inst.ShowConfirmPopup( title, msg, ChangeHeroConfirmCallBack );
	}

	//-----------------------------------------------------------------------------------------
	/// <summary>
	/// @brief		Collect 버튼 클릭 이벤트
	/// </summary>
	//-----------------------------------------------------------------------------------------
	private void OnCollectBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );

		GL.Inst.ShowLoadingPopup();
		// No local limit check is made here: the Collect button is shown only when the hire limit
		// is already reached, and the server result decides the outcome.
		GL.Inst.HttpNetMgr.HireTempleHero( m_HeroUnitData.ID, 1, CollectTempleHeroCallBack );
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		영웅 교체 confirm popup callback 함수
	//-----------------------------------------------------------------------------------------
	private void ChangeHeroConfirmCallBack( bool ok )
	{
		// Cancelling ends the flow without sending a request.
		if ( ok == false )
			return;

		// Diamonds are checked again after confirmation. Too few opens the lack-diamond popup
		// instead of sending the request.
		if ( m_TerritoryData.UserInfoData.DiamondCount < m_ManageInfoData.GetChangeTempleHeroData( m_HeroUnitData.Grade ) )
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		TerritoryHeroData territoryHeroData = m_TerritoryData.GetHeroData( m_HeroUnitData.ID );
		// Only a hero still held by the territory can be changed; if it is gone, nothing happens
		// and no loading popup is shown.
		if ( territoryHeroData == null )
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ChangeTempleHero( m_HeroUnitData.ID, ChangeTempleHeroCallBack );
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		영웅 고용요청 callback 함수
	//-----------------------------------------------------------------------------------------
	private void HireTempleHeroCallBack( CommonCBData cbData )
	{
		// On a failed common check, the method returns before HideLoadingPopup runs and before the
		// result code is read.
		if ( GL.Inst.CheckNTCommonCBData( cbData ) == false )
			return;

		GL.Inst.HideLoadingPopup();

		// The response is treated as the HireTempleHeroCBData that the hire request answers with.
		HireTempleHeroCBData heroCBData = cbData as HireTempleHeroCBData;
		switch ( heroCBData.HireResCode )
		{
			// 성공
			case 0:
				{
					// 영웅 고용 이벤트 체크
					m_TerritoryData.UserInfoData.CheckQuestEndCondition( GLEnum.QuestEndType.HeroCount );

					// 영웅 로그 ID를 저장
					m_HiredLogID = heroCBData.HiredLogID;

					// On success, the hero-count quest check runs first and the log ID is stored
					// before ShowNewHeroPopup, which passes that ID on to the share call.
					ShowNewHeroPopup( true );

					// The hire is reported to Firebase Analytics as a level-up event carrying the
					// hero ID, a custom HeroGrade parameter and level 1.
					Firebase.Analytics.FirebaseAnalytics.LogEvent( Firebase.Analytics.FirebaseAnalytics.EventLevelUp
						, new Firebase.Analytics.Parameter( Firebase.Analytics.FirebaseAnalytics.ParameterCharacter, (long)m_HeroUnitData.ID )
						, new Firebase.Analytics.Parameter( "HeroGrade", (long)m_HeroUnitData.Grade )
						, new Firebase.Analytics.Parameter( Firebase.Analytics.FirebaseAnalytics.ParameterLevel, 1L ) );
				}
				break;
			case 1:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage );
				break;
			// 영웅 보유 제한이 넘었을 경우
			case 2:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.ExceedHiringHeroCountTitle, GLEnum.MessageStringType.ExceedHiringHeroCountMessage );
				break;
			// 고용 중인 영웅일 경우
			case 3:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.AlreadyHiredHeroTitle, GLEnum.MessageStringType.AlreadyHiredHeroMessage );
				break;
			case 4:
				// Code 4 is the only hire result whose alert has a follow-up,
				// InvalidShrineAlertCallBack.
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack );
				break;
			default:
				// Any code not listed above falls through to a generic alert.
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
		}
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		영웅 고용요청 callback 함수
	//-----------------------------------------------------------------------------------------
	private void CollectTempleHeroCallBack( CommonCBData cbData )
	{
		if ( GL.Inst.CheckNTCommonCBData( cbData ) == false )
			return;

		GL.Inst.HideLoadingPopup();

		// Uses the same result codes and alerts as HireTempleHeroCallBack. On success, however, it
		// skips the quest check and the analytics event, and opens the popup in Collect mode.
		HireTempleHeroCBData heroCBData = cbData as HireTempleHeroCBData;
		switch ( heroCBData.HireResCode )
		{
			// 성공
			case 0:
				{
					// 영웅 로그 ID를 저장
					m_HiredLogID = heroCBData.HiredLogID;

					ShowNewHeroPopup( false );
				}
				break;
			case 1:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage );
				break;
			// 영웅 보유 제한이 넘었을 경우
			case 2:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.ExceedHiringHeroCountTitle, GLEnum.MessageStringType.ExceedHiringHeroCountMessage );
				break;
			// 고용 중인 영웅일 경우
			case 3:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.AlreadyHiredHeroTitle, GLEnum.MessageStringType.AlreadyHiredHeroMessage );
				break;
			case 4:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack );
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
		}
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		영웅 교체 call back 함수
	//-----------------------------------------------------------------------------------------
	private void ChangeTempleHeroCallBack( CommonCBData cbData )
	{
		// Same common check and loading popup handling as the hire callbacks.
		if ( GL.Inst.CheckNTCommonCBData( cbData ) == false )
			return;

		GL.Inst.HideLoadingPopup();

		ChangeTempleHeroCBData heroCBData = cbData as ChangeTempleHeroCBData;
		// Change result codes differ from the hire codes: 0 does nothing further on this card, 1
		// means too few diamonds, 2 adds the shrine follow-up, and 3 reloads the list after the
		// alert.
		switch ( heroCBData.ChangeResCode )
		{
			case 0:
				break;
			case 3:
				// Code 3 reloads the temple hero list through m_ContentsUI once the alert closes.
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, ReflashShrineList );
				break;
			case 1:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage );
				break;
			case 2:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack );
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
		}
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		영웅 리스트 갱신 함수
	//-----------------------------------------------------------------------------------------
	private void ReflashShrineList( bool ok )
	{
		// 리스트 다시 재요청
		m_ContentsUI.ReloadTempleHeroList();
	}

	//-----------------------------------------------------------------------------------------
	//! @brief		유효하지 않는 신전 정보를 예외처리 할 함수
	//-----------------------------------------------------------------------------------------
	private void InvalidShrineAlertCallBack( bool ok )
	{
		// The ok flag is ignored. When the current territory is a shrine, the client asks to
		// switch to the user's primary territory.
		if ( m_TerritoryData.IsShrine == true )
			GL.Inst.RequestSetCurrentTerritory( m_TerritoryData.UserInfoData.PrimaryTerritoryID );
	}

	/// <summary>
	/// Opens the new hero popup in Hire or Collect mode. A new hero of grade 5 or more goes through
	/// the Facebook share first, and the popup opens only when that call returns false. A lower
	/// grade, or a hero that is not new, gets the popup directly.
	/// </summary>
	private void ShowNewHeroPopup( bool isHire )
	{
		if ( m_IsNewHero == true && m_HeroUnitData.Grade >= 5 )
		{
			// 페이스북에 영웅을 고용했을 경우 퍼블리쉬
			if ( DM.Inst.FacebookShare( GLEnum.FacebookShareType.HireHero, m_HeroUnitData, m_HiredLogID ) == false )
			{
				TempleNewHeroPopup popup = GL.Inst.PopupMgr.ShowPopup<TempleNewHeroPopup>();
				popup.m_HeroUnitData = m_HeroUnitData;
				popup.m_TerritoryData = m_TerritoryData;
				popup.m_NewHeroType = isHire ? TempleNewHeroPopup.NewHeroType.Hire : TempleNewHeroPopup.NewHeroType.Collect;
			}
		}
		else
		{
			TempleNewHeroPopup popup = GL.Inst.PopupMgr.ShowPopup<TempleNewHeroPopup>();
			popup.m_HeroUnitData = m_HeroUnitData;
			popup.m_TerritoryData = m_TerritoryData;
			popup.m_NewHeroType = isHire ? TempleNewHeroPopup.NewHeroType.Hire : TempleNewHeroPopup.NewHeroType.Collect;
		}
	}

	//=========================================================================================
	// 스킬 정보 UI
	//=========================================================================================
	public class SkillItemUI : MonoBehaviour
	{
		/// <summary>
		/// Icon atlas for this slot. It may be set before or after Awake; the setter pushes it to
		/// the sprite once the sprite has been found.
		/// </summary>
		private UIAtlas m_ProfileAtlas = null;
		private HeroSkillData m_HeroSkillData = null;

		// GameObject 변수
		private GameObject m_ProfileSpriteObj = null;
		private GameObject m_LockSpriteObj = null;

		// Component
		private UISprite m_ProfileSprite = null;

		// 변수
		private bool m_InitComplete = false;

		//-----------------------------------------------------------------------------------------
		//! @brief		Getter/Setter
		//-----------------------------------------------------------------------------------------
		public UIAtlas ProfileAtlas
		{
			get { return m_ProfileAtlas; }
			set
			{
				m_ProfileAtlas = value;

				if ( m_ProfileSprite != null )
					m_ProfileSprite.atlas = m_ProfileAtlas;
			}
		}
		//-----------------------------------------------------------------------------------------
		//! @brief		Getter/Setter
		//-----------------------------------------------------------------------------------------
		public HeroSkillData HeroSkillData
		{
			get { return m_HeroSkillData; }
			set 
			{
				m_HeroSkillData = value;

				// Until Awake finishes, the sprite objects are not yet found, so the value is only
				// stored and Awake's own SetUIData draws it.
				if ( m_InitComplete == true )
					SetUIData();
			}
		}

		//-----------------------------------------------------------------------------------------
		//! @brief		Awake 이벤트
		//-----------------------------------------------------------------------------------------
		private void Awake()
		{	
			// FindGameObject must run first, because it finds the sprites and applies any atlas
			// that was set before Awake.
			FindGameObject();
			SetUIData();

			// Set last, so that HeroSkillData assignments from now on redraw the slot immediately.
			m_InitComplete = true;
		}

		//-----------------------------------------------------------------------------------------
		//! @brief		GameObject 찾기
		//-----------------------------------------------------------------------------------------
		private void FindGameObject()
		{
			m_ProfileSpriteObj = transform.Find( "ProfileSprite" ).gameObject;
			m_LockSpriteObj = transform.Find( "LockSprite" ).gameObject;

			// Component
			m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();

			// Applies an atlas that was assigned before Awake. A null atlas leaves the sprite
			// without one until the setter supplies it.
			m_ProfileSprite.atlas = m_ProfileAtlas;
		}

		//-----------------------------------------------------------------------------------------
		//! @brief		UI 데이터 세팅
		//-----------------------------------------------------------------------------------------
		private void SetUIData()
		{
			// A slot with skill data shows its icon and hides the lock. A null slot shows the
			// lock, hides the icon, and keeps the icon's previous sprite name.
			bool isValid = ( m_HeroSkillData == null ) ? false : true;

			m_ProfileSpriteObj.SetActive( isValid );
			m_LockSpriteObj.SetActive( !isValid );

			if ( isValid == true )
			{
				m_ProfileSprite.spriteName = m_HeroSkillData.ProfileSpriteName;
			}
		}
	}
}
