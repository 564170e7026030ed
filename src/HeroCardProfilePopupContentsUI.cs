/*
 * Builds and refreshes the contents panel of the hero card profile popup with NGUI. It finds child
 * widgets by path and fills them from the hero's unit data, adding territory state when the unit
 * is a hired TerritoryHeroData. Visible sections are stacked top to bottom by measuring their
 * widget bounds. The popup drives it through SetUIContents, UpdateUIData and the ActiveTab setter,
 * each of which reads the popup's RightActiveTab and rebuilds the Info, Skill or Detail sections.
 * Buttons start server requests for lock, stat reset, item transfer and unhire, and their
 * callbacks refresh the UI or show alerts; comments load lazily once their panel first becomes
 * visible.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

#region Boss Class
/// <summary>
/// Registers the component under this path in the Unity editor's Add Component menu.
/// </summary>
[AddComponentMenu("Project/Popup/HeroCardProfilePopup/HeroCardProfilePopupContentsUI")]
public class HeroCardProfilePopupContentsUI : MonoBehaviour 
{
	#region Declare & Variable & Init
	/// <summary>
	/// Cap passed to StringUtil.GetCountString for large totals: army unit count, experience, hit
	/// points and the lord resource production lines.
	/// </summary>
	private const long COUNT_MAX_INFO		= 999999999L;
	/// <summary>
	/// Cap for battle food, convoy points and moving points.
	/// </summary>
	private const long COUNT_MAX_INFO_OTHER	= 99999L;
	/// <summary>
	/// Cap for attack and armor values.
	/// </summary>
	private const long COUNT_MAX_LONG_STAT	= 999999L;
	/// <summary>
	/// Cap for the eight base stats: strength, intelligence, dexterity, condition, charm, luck,
	/// leadership and politics.
	/// </summary>
	private const long COUNT_MAX_STAT		= 9999L;
	
	// For HeroCardProfilePopup
	public	HeroCardProfilePopup			m_HeroCardProfilePopup			= null;
	/// <summary>
	/// FindGameObjects sets the scroll panel's depth to this panel's depth plus one, so the
	/// scrolled contents draw above it; it must be set before Start.
	/// </summary>
	public	UIPanel							m_HeroCardProfilePopupPanel		= null;
	/// <summary>
	/// Queried throughout for deployment, patrol, training, corps, lord, diamond and item transfer
	/// state. FindGameObjects and DeleteHeroConfirmCallBack allow null here; the other uses call
	/// into it directly.
	/// </summary>
	public	TerritoryData					m_TerritoryData					= null;	// External Set
	/// <summary>
	/// The unit being shown. Start casts it to TerritoryHeroData, and UpdateProtectUI,
	/// OnUnhireBtnClick and DeleteHeroConfirmCallBack repeat that cast before acting.
	/// </summary>
	public	HeroUnitData					m_UnitData						= null;
	public	float							m_PopupWidth					= 0;	// External Set
	public	float							m_PopupHeight					= 0;	// External Set
	public	bool							m_EnableAppendAction			= false;// External Set

	private	GameObject						m_TipLabelObj					= null; 
	
	private	GameObject						m_ItemPanelObj					= null;
	private GameObject						m_ItemPanelBGSpriteObj			= null;
	
	// For ActionUI
	private GameObject						m_ActionUIObj					= null;
	private GameObject						m_ActionUITitleLabelObj			= null;
	private	GameObject						m_ActionContentsUIObj			= null;
	private GameObject						m_LocationTitleLabelObj			= null;
	private GameObject						m_LocationCountLabelObj			= null;
	private GameObject						m_TotalArmyTitleLabelObj		= null;
	private GameObject						m_TotalArmyCountLabelObj		= null;
	private GameObject						m_StateTitleLabelObj			= null;
	private GameObject						m_StateCountLabelObj			= null;
	private GameObject						m_MilitaryBtnObj				= null;
	private GameObject						m_MilitaryBtnLabelObj			= null;
	private GameObject						m_CorpsProfileParentObj			= null;
	private GameObject						m_CorpsProfileObj				= null;
	
	// For InfoUI
	private GameObject						m_InfoUIObj						= null;
	private GameObject						m_InfoUITitleLabelObj			= null;
	private	GameObject						m_InfoContentsUIObj				= null;
	private GameObject						m_ExpTitleLabelObj				= null;
	private GameObject						m_ExpCountLabelObj				= null;
	private GameObject						m_ExpSliderObj					= null;
	private GameObject						m_HitTitleLabelObj				= null;
	private GameObject						m_HitCountLabelObj				= null;
	private GameObject						m_HitSliderObj					= null;
	private GameObject						m_FoodCountLabelObj				= null;
	private GameObject						m_ConvoyCountLabelObj			= null;
	private GameObject						m_MovingCountLabelObj			= null;
	private	GameObject						m_ProtectObj					= null;
	private	GameObject						m_ProtectBGSpriteObj			= null;
	private	GameObject						m_ProtectCheckFGSpriteObj		= null;
	private	GameObject						m_ProtectTitleLabelObj			= null;
	private GameObject						m_UnhireBtnObj					= null;
	private GameObject						m_UnhireBtnLabelObj				= null;
	private GameObject						m_UnhireBtnLockSpriteObj		= null;
	private	GameObject						m_StatUIObj						= null;
	private GameObject						m_StatUITitleLabelObj			= null;
	private	GameObject						m_StatResetBtnObj				= null;
	private	GameObject						m_StatResetBtnLabelObj			= null;
	private	GameObject						m_StatResetCountLabelObj		= null;	
	private GameObject						m_StatContentsUIObj				= null;
	private GameObject						m_AtkCountLabelObj				= null;
	private GameObject						m_DefCountLabelObj				= null;
	private GameObject						m_LeadCountLabelObj				= null;
	private GameObject						m_PolCountLabelObj				= null;
	private GameObject						m_StrCountLabelObj				= null;
	private GameObject						m_IntCountLabelObj				= null;
	private GameObject						m_DexCountLabelObj				= null;
	private GameObject						m_ConCountLabelObj				= null;
	private GameObject						m_ChaCountLabelObj				= null;
	private GameObject						m_LuckCountLabelObj				= null;
	
	// For SkillUI
	private GameObject						m_SkillUIObj					= null;
	private GameObject						m_SkillUIBGSpriteObj			= null;
	private GameObject						m_SkillUITitleLabelObj			= null;
	private	GameObject						m_SkillSlotContentsObj			= null;
	private	GameObject						m_SkillSlotSrcObj				= null;

	// For Resource
	private GameObject						m_LordResourceUIObj				= null;
	private GameObject						m_LordMilitaryUIObj				= null;
	
	// For StoryUI
	private GameObject						m_StoryUIObj					= null;
	private GameObject						m_StoryUIBGSpriteObj			= null;
	private GameObject						m_StoryUITitleLabelObj			= null;
	private	GameObject						m_StoryContentsUIObj			= null;
	private	GameObject						m_StoryContentsBGSpriteObj		= null;
	private GameObject						m_StoryLabelObj					= null;
	
	// For CommentUI
	private GameObject						m_CommentUIObj					= null;
	private GameObject						m_CommentUIBGSpriteObj			= null;
	private GameObject						m_CommentUITitleLabelObj		= null;
	private	GameObject						m_CommentContentsUIObj			= null;
	private	GameObject						m_CommentContentsBGSpriteObj	= null;
	private GameObject						m_CommentEmptyLabelObj			= null;
	private	GameObject						m_CommentBoardBtnObj			= null;
	private	GameObject						m_CommentBoardBtnLabelObj		= null;
	private	GameObject						m_CommentItemSrcObj				= null;
	private	GameObject						m_CommentItemBGSpriteObj		= null;
	private GameObject						m_CommentItemSeperate1Obj		= null;
	private GameObject						m_CommentItemSeperate2Obj		= null;

	// For MessageUI
	private GameObject						m_MessageUIObj					= null;
	private GameObject						m_MessageLabelObj				= null;
	
	// For HeroCardProfilePopup
	private UILabel							m_TipLabel						= null;
	
	// For ItemUI
	private UIPanel							m_ItemPanel						= null;
	/// <summary>
	/// The scroll view on the item panel; ResetPosition runs after Start and after every tab
	/// rebuild, so the content returns to its start position.
	/// </summary>
	private UIScrollView					m_ItemDraggablePanel			= null;
	private	UISprite						m_ItemPanelBGSprite				= null;

	// For ActionUI
	private	UILabel							m_ActionUITitleLabel			= null;
	private UILabel							m_LocationTitleLabel			= null;
	private UILabel							m_LocationCountLabel			= null;
	private UILabel							m_TotalArmyTitleLabel			= null;
	private UILabel							m_TotalArmyCountLabel			= null;
	private UILabel							m_StateTitleLabel				= null;
	private UILabel							m_StateCountLabel				= null;
	private UILabel							m_MilitaryBtnLabel				= null;
	private UILabel							m_InfoUITitleLabel				= null;
	// For InfoUI	
	private	UILabel							m_ExpTitleLabel					= null;
	private UILabel							m_ExpCountLabel					= null;
	private	UISlider						m_ExpSlider						= null;
	private	UILabel							m_HitTitleLabel					= null;
	private UILabel							m_HitCountLabel					= null;
	private	UISlider						m_HitSlider						= null;
	private	UILabel							m_FoodCountLabel				= null;
	private	UILabel							m_ConvoyCountLabel				= null;
	private	UILabel							m_MovingCountLabel				= null;
	private UILabel							m_ProtectTitleLabel				= null;
	private UILabel							m_UnhireBtnLabel				= null;
	private UILabel							m_StatUITitleLabel				= null;
	private	UILabel							m_StatResetBtnLabel				= null;
	private	UILabel							m_StatResetCountLabel			= null;
	private UILabel							m_AtkCountLabel					= null;
	private UILabel							m_DefCountLabel					= null;
	private UILabel							m_LeadCountLabel				= null;
	private UILabel							m_PolCountLabel					= null;
	private UILabel							m_StrCountLabel					= null;
	private UILabel							m_IntCountLabel					= null;
	private UILabel							m_DexCountLabel					= null;
	private UILabel							m_ConCountLabel					= null;
	private UILabel							m_ChaCountLabel					= null;
	private UILabel							m_LuckCountLabel				= null;
	
	// For SkillUI
	private	UISprite						m_SkillUIBGSprite				= null;
	private UILabel							m_SkillUITitleLabel				= null;
	/// <summary>
	/// Loaded once in FindGameObjects. When it is null, AddSkillUIData hides each slot's icon
	/// instead of assigning a sprite.
	/// </summary>
	private UIAtlas							m_SkillIconAtlas				= null;

	// For StoryUI
	private	UISprite						m_StoryUIBGSprite				= null;
	private UILabel							m_StoryUITitleLabel				= null;
	private	UISprite						m_StoryContentsBGSprite			= null;
	private	UILabel							m_StoryUIStoryLabel				= null;
	
	// For CommentUI
	private	UISprite						m_CommentUIBGSprite				= null;
	private UILabel							m_CommentUITitleLabel			= null;
	private	UISprite						m_CommentContentsBGSprite		= null;
	private	UISprite						m_CommentItemBGSprite			= null;
	private UILabel							m_CommentItemEmptyLabel			= null;
	private	UILabel							m_CommentBoardBtnLabel			= null;

	// For MessageUI
	private UILabel							m_MessageLabel					= null;
	
	// For Itemtrans UI
	private	UISprite						m_PropertyTranBGSprite			= null;
	private	UISprite						m_PropertyTranIconSprite		= null;

	// For Common info
	private TerritoryHeroData				m_TerritoryHeroData				= null;
	/// <summary>
	/// Supplies the stat reset diamond price. That price is shown on the button, formatted into the
	/// confirmation, compared with the user's diamonds and passed to the consume effect.
	/// </summary>
	private	ManageInfoData					m_ManageInfoData				= null;

	// For Resource
	private	HeroCardProfileResourceInfoUI	m_LordResourceUI				= null;
	/// <summary>
	/// Both lord sub-components are added on the first Detail build and reused afterwards, with
	/// their hero reassigned on every build.
	/// </summary>
	private	HeroCardProfileMilitaryInfoUI	m_LordMilitaryUI				= null;

	/// <summary>
	/// Added on the first Info build; later builds only swap its corps data and call UpdateUIData.
	/// </summary>
	private	PopupCommonCorpsProfileUI		m_CorpsProfileUI				= null;
	
	// For Skill
	private	List<GameObject>				m_SkillItemUIDataList			= null;
	/// <summary>
	/// Comment rows cloned by HeroCommentListCallBack; ClearHeroCommentList destroys them and
	/// empties the list before each rebuild.
	/// </summary>
	private	List<GameObject>				m_TopUserCommentList			= null;
	/// <summary>
	/// Guards SetHeroCommentList so repeated visibility events send only one request. The reload
	/// callbacks clear it to force a new one.
	/// </summary>
	private	bool							m_IsLoadCommentUI				= false;

	/// <summary>
	/// Hit point ratio saved while no item transfer is pending. While one is pending,
	/// SetStatPointUIData shows this ratio times the current max instead of the live value. It
	/// starts at 1, meaning full.
	/// </summary>
	private float							m_CurHitPointPercent			= 1f;
	#endregion
	
	#region Mono Function
	/// <summary>
	/// Widgets must be found before the button hookup, the title text and ActivateUIContents use
	/// them. Contents start hidden until the popup calls SetUIContents, and the initial hit point
	/// ratio is captured here.
	/// </summary>
	void Start()
	{
		// `as` yields null for a plain HeroUnitData, which puts every section in non-territory
		// mode.
		m_TerritoryHeroData				= m_UnitData as TerritoryHeroData;
		m_ManageInfoData				= DM.Inst.ManageData;
		m_SkillItemUIDataList			= new List<GameObject>();
		m_TopUserCommentList			= new List<GameObject>();
		m_IsLoadCommentUI				= false;
		m_CurHitPointPercent			= 1f;

		FindGameObjects();
		InitScripts();

		SetUITitleData();
		ActivateUIContents(false);
		m_ItemDraggablePanel.ResetPosition();

		SaveCurrectHitPointInfo();

		// InitComplete
		StartCoroutine(SlowStart());
	}

	/// <summary>
	/// Waits one frame, then attaches the HeroCommentActive watcher to the comment background. Its
	/// visibility callback is what first requests the comment list.
	/// </summary>
	IEnumerator SlowStart()
	{
		// One Frame Wait
		yield return null;

		// Get Component
		HeroCommentActive			heroCommentActive = m_CommentUIBGSpriteObj.AddComponent<HeroCommentActive>();
		heroCommentActive.m_HeroCardProfilePopupContentsUI = this;
	}	
	#endregion
	
	#region Custom Function
	/// <summary>
	/// Entry point after Start: shows the content roots that Start hid, then fills the sections for
	/// the popup's current tab.
	/// </summary>
	public	void SetUIContents()
	{
		// UI Activate
		ActivateUIContents(true);
		// UI Update
		SetUIContentsData();
	}

	/// <summary>
	/// Shows or hides every section's content root together, then decides the military button and
	/// the protect row. Both stay hidden whenever active is false, because isExistInTerritory
	/// requires it.
	/// </summary>
	public	void ActivateUIContents(bool active)
	{
		m_ActionContentsUIObj.SetActive(active);
		m_InfoContentsUIObj.SetActive(active);
		m_StatResetBtnObj.SetActive(active);
		m_StatContentsUIObj.SetActive(active);
		m_SkillSlotContentsObj.SetActive(active);
		m_StoryContentsUIObj.SetActive(active);
		m_CommentContentsUIObj.SetActive(active);

		// False for plain units, and false for territory heroes that IsExistInTerritory rejects.
		bool                       isExistInTerritory = active && m_TerritoryHeroData != null && m_TerritoryHeroData.IsExistInTerritory();
		// A hero counts as deployed when it is placed in a building, patrolling or training in
		// this territory.
		bool                       isDeployHero = m_TerritoryHeroData != null &&
												  (m_TerritoryData.IsHeroDeployedBuilding(m_TerritoryHeroData.HiredID) ||
			                                       m_TerritoryData.IsPatrolHero(m_TerritoryHeroData.HiredID) ||
			                                       m_TerritoryData.IsTrainingHero(m_TerritoryHeroData.HiredID));
		
		// The button shows for a hero present in the territory who is the lord, or who is free
		// (not deployed and not in a corps), or who is a corps master. Example: a patrolling hero
		// with no corps is hidden, but the same hero as corps master is shown. HiredID is read
		// here only after isExistInTerritory has proved the hero is non-null.
		m_MilitaryBtnObj.SetActive(isExistInTerritory && 
								   (m_TerritoryData.IsLordHero(m_TerritoryHeroData) ||
									(!isDeployHero &&
								     !m_TerritoryData.IsHeroCorpsData(m_TerritoryHeroData.HiredID)) ||
									m_TerritoryData.IsHeroCorpsMaster(m_TerritoryHeroData.HiredID)));
		// The protect row, which holds the lock check and the unhire button, appears only for a
		// hero present in the territory.
		m_ProtectObj.SetActive(isExistInTerritory);
	}

	/// <summary>
	/// Refresh after data changes: the stat block always updates, and the Detail tab is fully
	/// rebuilt only when it is the visible tab.
	/// </summary>
	public	void UpdateUIData()
	{
		SetStatPointUIData();

		// While an item transfer is pending the ratio is not re-saved, so the ratio from before
		// the transfer keeps driving the displayed hit points.
		if (!m_TerritoryData.IsExistHeroItemTransData())
		{
			SaveCurrectHitPointInfo();
		}

		if (ActiveTab == GLEnum.HeroCardPopupType.Detail)
			SetDetailTabUIData();
	}

	/// <summary>
	/// The getter reads the popup's RightActiveTab. The setter uses its value only to decide
	/// whether to rebuild, so the popup's own tab must already be switched; values other than Info,
	/// Skill and Detail leave the UI untouched.
	/// </summary>
	public	GLEnum.HeroCardPopupType ActiveTab
	{
		get
		{
			return	m_HeroCardProfilePopup.RightActiveTab;
		}
		set
		{
			switch(value)
			{
			case GLEnum.HeroCardPopupType.Info:
			case GLEnum.HeroCardPopupType.Skill:
			case GLEnum.HeroCardPopupType.Detail:
				SetUIContentsData();
				break;
			}
		}
	}
	#endregion

	#region Init Function
	/// <summary>
	/// Resolves every widget by fixed hierarchy path. transform.Find returns null for a missing
	/// path, so renaming a child in the prefab makes the .gameObject access throw here. Every
	/// section hangs under InfoPanel/Anchor_L; only the tip label lives under TipUI.
	/// </summary>
	void FindGameObjects()
	{
		// For HeroCardProfilePopup
		m_TipLabelObj					= transform.Find("Anchor_MM/Offset/TipUI/LabelOffset/TipLabel").gameObject;
		
		m_ItemPanelObj					= transform.Find("Anchor_MM/Offset/InfoPanel").gameObject;
		m_ItemPanelBGSpriteObj			= m_ItemPanelObj.transform.Find("Anchor_L/BGSprite").gameObject;
		
		// For ActionUI
		// Deploy UI
		m_ActionUIObj					= m_ItemPanelObj.transform.Find("Anchor_L/ActionUI").gameObject;
		m_ActionUITitleLabelObj			= m_ActionUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_ActionContentsUIObj			= m_ActionUIObj.transform.Find("Contents").gameObject;
		m_LocationTitleLabelObj			= m_ActionContentsUIObj.transform.Find("Location/LabelOffset/TitleLabel").gameObject;
		m_LocationCountLabelObj			= m_ActionContentsUIObj.transform.Find("Location/LabelOffset/CountLabel").gameObject;
		m_TotalArmyTitleLabelObj		= m_ActionContentsUIObj.transform.Find("ArmUnit/LabelOffset/TitleLabel").gameObject;
		m_TotalArmyCountLabelObj		= m_ActionContentsUIObj.transform.Find("ArmUnit/LabelOffset/CountLabel").gameObject;
		m_StateTitleLabelObj			= m_ActionContentsUIObj.transform.Find("State/LabelOffset/TitleLabel").gameObject;
		m_StateCountLabelObj			= m_ActionContentsUIObj.transform.Find("State/LabelOffset/CountLabel").gameObject;
		m_CorpsProfileParentObj			= m_ActionContentsUIObj.transform.Find("CorpsProfile").gameObject;
		// The corps profile widget comes from a shared loader parented under CorpsProfile; the
		// flag is the territory's IsShrine, and false when the territory is null.
		m_CorpsProfileObj				= GL.Inst.LoadCommonCorpsProfileUI(m_CorpsProfileParentObj, m_TerritoryData == null ? false : m_TerritoryData.IsShrine);
		m_MilitaryBtnObj				= m_ActionUIObj.transform.Find("ArmUnitBtn").gameObject;
		m_MilitaryBtnLabelObj			= m_MilitaryBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		// InfoUI
		m_InfoUIObj						= m_ItemPanelObj.transform.Find("Anchor_L/InfoUI").gameObject;
		m_InfoUITitleLabelObj			= m_InfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_InfoContentsUIObj				= m_InfoUIObj.transform.Find("Contents").gameObject;
		m_ExpTitleLabelObj				= m_InfoUIObj.transform.Find("Contents/ExpPoint/LabelOffset/TitleLabel").gameObject;
		m_ExpCountLabelObj				= m_InfoUIObj.transform.Find("Contents/ExpPoint/LabelOffset/CountLabel").gameObject;
		m_ExpSliderObj					= m_InfoUIObj.transform.Find("Contents/ExpPoint/ProgressBar").gameObject;
		m_HitTitleLabelObj				= m_InfoUIObj.transform.Find("Contents/HitPoint/LabelOffset/TitleLabel").gameObject;
		m_HitCountLabelObj				= m_InfoUIObj.transform.Find("Contents/HitPoint/LabelOffset/CountLabel").gameObject;
		m_HitSliderObj					= m_InfoUIObj.transform.Find("Contents/HitPoint/ProgressBar").gameObject;
		m_FoodCountLabelObj				= m_InfoUIObj.transform.Find("Contents/ReqFood/LabelOffset/CountLabel").gameObject;
		m_ConvoyCountLabelObj			= m_InfoUIObj.transform.Find("Contents/Convoy/LabelOffset/CountLabel").gameObject;
		m_MovingCountLabelObj			= m_InfoUIObj.transform.Find("Contents/Moving/LabelOffset/CountLabel").gameObject;

		// StatUI	
		m_StatUIObj						= m_ItemPanelObj.transform.Find("Anchor_L/StatusUI").gameObject;
		m_StatUITitleLabelObj			= m_StatUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_StatResetBtnObj				= m_StatUIObj.transform.Find("ResetBtn").gameObject;
		m_StatResetBtnLabelObj			= m_StatUIObj.transform.Find("ResetBtn/LabelOffset/BtnLabel").gameObject;
		m_StatResetCountLabelObj		= m_StatUIObj.transform.Find("ResetBtn/LabelOffset/CountLabel").gameObject;
		m_StatContentsUIObj				= m_StatUIObj.transform.Find("Contents").gameObject;
		m_AtkCountLabelObj				= m_StatUIObj.transform.Find("Contents/Atk/LabelOffset/CountLabel").gameObject;
		m_DefCountLabelObj				= m_StatUIObj.transform.Find("Contents/Def/LabelOffset/CountLabel").gameObject;
		m_StrCountLabelObj				= m_StatUIObj.transform.Find("Contents/Str/LabelOffset/CountLabel").gameObject;
		m_LeadCountLabelObj				= m_StatUIObj.transform.Find("Contents/Lead/LabelOffset/CountLabel").gameObject;
		m_PolCountLabelObj				= m_StatUIObj.transform.Find("Contents/Pol/LabelOffset/CountLabel").gameObject;
		m_IntCountLabelObj				= m_StatUIObj.transform.Find("Contents/Int/LabelOffset/CountLabel").gameObject;
		m_DexCountLabelObj				= m_StatUIObj.transform.Find("Contents/Dex/LabelOffset/CountLabel").gameObject;
		m_ConCountLabelObj				= m_StatUIObj.transform.Find("Contents/Con/LabelOffset/CountLabel").gameObject;
		m_ChaCountLabelObj				= m_StatUIObj.transform.Find("Contents/Cha/LabelOffset/CountLabel").gameObject;
		m_LuckCountLabelObj				= m_StatUIObj.transform.Find("Contents/Luck/LabelOffset/CountLabel").gameObject;
		
		// SkillUI
		m_SkillUIObj					= m_ItemPanelObj.transform.Find("Anchor_L/SkillUI").gameObject;
		m_SkillUIBGSpriteObj			= m_SkillUIObj.transform.Find("BGSprite").gameObject;
		m_SkillUITitleLabelObj			= m_SkillUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_SkillSlotContentsObj			= m_SkillUIObj.transform.Find("SlotContents").gameObject;
		// Hidden template that AddSkillUIData clones once per skill.
		m_SkillSlotSrcObj				= m_SkillUIObj.transform.Find("SlotSrc").gameObject;

		// Lord Resource
		m_LordResourceUIObj				= m_ItemPanelObj.transform.Find("Anchor_L/LordUI").gameObject;
		m_LordMilitaryUIObj				= m_ItemPanelObj.transform.Find("Anchor_L/MilitaryUI").gameObject;
		
		// StoryUI
		m_StoryUIObj					= m_ItemPanelObj.transform.Find("Anchor_L/StoryUI").gameObject;
		m_StoryUIBGSpriteObj			= m_StoryUIObj.transform.Find("BGSprite").gameObject;
		m_StoryUITitleLabelObj			= m_StoryUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_StoryContentsUIObj			= m_StoryUIObj.transform.Find("Contents").gameObject;
		m_StoryContentsBGSpriteObj		= m_StoryUIObj.transform.Find("Contents/BGSprite").gameObject;
		m_StoryLabelObj					= m_StoryUIObj.transform.Find("Contents/LabelOffset/StoryLabel").gameObject;

		// The protect row sits under the story section, so it moves with the story UI whenever the
		// Info tab repositions it.
		m_ProtectObj					= m_StoryUIObj.transform.Find("Protect").gameObject;
		m_ProtectBGSpriteObj			= m_ProtectObj.transform.Find("BGSprite").gameObject;
		m_ProtectCheckFGSpriteObj		= m_ProtectObj.transform.Find("Check/FGSprite").gameObject;
		m_ProtectTitleLabelObj			= m_ProtectObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		// The unhire button and its lock sprite live inside the protect row and share its
		// visibility.
		m_UnhireBtnObj					= m_ProtectObj.transform.Find("UnhireBtn").gameObject;
		m_UnhireBtnLabelObj				= m_UnhireBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_UnhireBtnLockSpriteObj		= m_UnhireBtnObj.transform.Find("LockSprite").gameObject;
		
		// CommentUI
		m_CommentUIObj					= m_ItemPanelObj.transform.Find("Anchor_L/CommentUI").gameObject;
		m_CommentUIBGSpriteObj			= m_CommentUIObj.transform.Find("BGSprite").gameObject;
		m_CommentUITitleLabelObj		= m_CommentUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_CommentContentsUIObj			= m_CommentUIObj.transform.Find("Contents").gameObject;
		m_CommentContentsBGSpriteObj	= m_CommentContentsUIObj.transform.Find("BGSprite").gameObject;
		m_CommentEmptyLabelObj			= m_CommentContentsUIObj.transform.Find("LabelOffset/EmptyLabel").gameObject;
		// Hidden template cloned per comment; the height of its BGSprite sets the row spacing in
		// HeroCommentListCallBack.
		m_CommentItemSrcObj				= m_CommentContentsUIObj.transform.Find("ItemSrc").gameObject;
		m_CommentItemBGSpriteObj		= m_CommentItemSrcObj.transform.Find("BGSprite").gameObject;
		m_CommentItemSeperate1Obj		= m_CommentContentsUIObj.transform.Find("ItemSeperateSprite1").gameObject;
		m_CommentItemSeperate2Obj		= m_CommentContentsUIObj.transform.Find("ItemSeperateSprite2").gameObject;

		m_CommentBoardBtnObj			= m_CommentUIObj.transform.Find("BoardBtn").gameObject;
		m_CommentBoardBtnLabelObj		= m_CommentBoardBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		// MessageUI
		m_MessageUIObj					= m_ItemPanelObj.transform.Find("Anchor_L/MessageUI").gameObject;
		m_MessageLabelObj				= m_MessageUIObj.transform.Find("MessageLabel").gameObject;

		// For HeroCardProfilePopup
		m_TipLabel						= m_TipLabelObj.GetComponent<UILabel>();

		m_ItemPanel						= m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel			= m_ItemPanelObj.GetComponent<UIScrollView>();
		m_ItemPanelBGSprite				= m_ItemPanelBGSpriteObj.GetComponent<UISprite>();
		
		// For ActionUI
		m_ActionUITitleLabel			= m_ActionUITitleLabelObj.GetComponent<UILabel>();
		m_LocationTitleLabel			= m_LocationTitleLabelObj.GetComponent<UILabel>();
		m_LocationCountLabel			= m_LocationCountLabelObj.GetComponent<UILabel>();
		m_TotalArmyTitleLabel			= m_TotalArmyTitleLabelObj.GetComponent<UILabel>();
		m_TotalArmyCountLabel			= m_TotalArmyCountLabelObj.GetComponent<UILabel>();
		m_StateTitleLabel				= m_StateTitleLabelObj.GetComponent<UILabel>();
		m_StateCountLabel				= m_StateCountLabelObj.GetComponent<UILabel>();
		m_MilitaryBtnLabel				= m_MilitaryBtnLabelObj.GetComponent<UILabel>();
		
		// For InfoUI
		m_InfoUITitleLabel				= m_InfoUITitleLabelObj.GetComponent<UILabel>();
		m_ExpTitleLabel					= m_ExpTitleLabelObj.GetComponent<UILabel>();
		m_ExpCountLabel					= m_ExpCountLabelObj.GetComponent<UILabel>();
		m_ExpSlider						= m_ExpSliderObj.GetComponent<UISlider>();
		m_HitTitleLabel					= m_HitTitleLabelObj.GetComponent<UILabel>();
		m_HitCountLabel					= m_HitCountLabelObj.GetComponent<UILabel>();
		m_HitSlider						= m_HitSliderObj.GetComponent<UISlider>();
		m_FoodCountLabel				= m_FoodCountLabelObj.GetComponent<UILabel>();
		m_ConvoyCountLabel				= m_ConvoyCountLabelObj.GetComponent<UILabel>();
		m_MovingCountLabel				= m_MovingCountLabelObj.GetComponent<UILabel>();
		m_ProtectTitleLabel				= m_ProtectTitleLabelObj.GetComponent<UILabel>();
		m_UnhireBtnLabel				= m_UnhireBtnLabelObj.GetComponent<UILabel>();
		m_StatUITitleLabel				= m_StatUITitleLabelObj.GetComponent<UILabel>();
		m_StatResetBtnLabel				= m_StatResetBtnLabelObj.GetComponent<UILabel>();
		m_StatResetCountLabel			= m_StatResetCountLabelObj.GetComponent<UILabel>();
		m_AtkCountLabel					= m_AtkCountLabelObj.GetComponent<UILabel>();
		m_DefCountLabel					= m_DefCountLabelObj.GetComponent<UILabel>();
		m_LeadCountLabel				= m_LeadCountLabelObj.GetComponent<UILabel>();
		m_PolCountLabel					= m_PolCountLabelObj.GetComponent<UILabel>();
		m_StrCountLabel					= m_StrCountLabelObj.GetComponent<UILabel>();
		m_IntCountLabel					= m_IntCountLabelObj.GetComponent<UILabel>();
		m_DexCountLabel					= m_DexCountLabelObj.GetComponent<UILabel>();
		m_ConCountLabel					= m_ConCountLabelObj.GetComponent<UILabel>();
		m_ChaCountLabel					= m_ChaCountLabelObj.GetComponent<UILabel>();
		m_LuckCountLabel				= m_LuckCountLabelObj.GetComponent<UILabel>();
		
		// For SkillUI
		m_SkillUIBGSprite				= m_SkillUIBGSpriteObj.GetComponent<UISprite>();
		m_SkillUITitleLabel				= m_SkillUITitleLabelObj.GetComponent<UILabel>();
		// The skill icon atlas comes from the resource manager rather than from the prefab.
		m_SkillIconAtlas				= GL.Inst.LoadResMgrHeroSkillIconAtlas();

		// For SotryUI
		m_StoryUIBGSprite				= m_StoryUIBGSpriteObj.GetComponent<UISprite>();
		m_StoryUITitleLabel				= m_StoryUITitleLabelObj.GetComponent<UILabel>();
		m_StoryContentsBGSprite			= m_StoryContentsBGSpriteObj.GetComponent<UISprite>();
		m_StoryUIStoryLabel				= m_StoryLabelObj.GetComponent<UILabel>();

		// For CommentUI
		m_CommentUIBGSprite				= m_CommentUIBGSpriteObj.GetComponent<UISprite>();
		m_CommentUITitleLabel			= m_CommentUITitleLabelObj.GetComponent<UILabel>();
		m_CommentContentsBGSprite		= m_CommentContentsBGSpriteObj.GetComponent<UISprite>();
		m_CommentItemBGSprite			= m_CommentItemBGSpriteObj.GetComponent<UISprite>();
		m_CommentItemEmptyLabel			= m_CommentEmptyLabelObj.GetComponent<UILabel>();
		m_CommentBoardBtnLabel			= m_CommentBoardBtnLabelObj.GetComponent<UILabel>();
		
		// For MessageUI
		m_MessageLabel					= m_MessageLabelObj.GetComponent<UILabel>();
		
		// For ItemUI
		m_ItemPanel.depth				= m_HeroCardProfilePopupPanel.depth + 1;

		// Disable
		m_SkillSlotSrcObj.SetActive(false);
		// The comment template and both separators start hidden; HeroCommentListCallBack turns the
		// separators on according to the row count.
		m_CommentItemSrcObj.SetActive(false);
		m_CommentItemSeperate1Obj.SetActive(false);
		m_CommentItemSeperate2Obj.SetActive(false);
		// The message section stays hidden until the Skill tab finds no skills.
		m_MessageUIObj.SetActive(false);

		// Hidden until ActivateUIContents(true) finds the hero present in the territory.
		m_ProtectObj.SetActive(false);
	}
	
	/// <summary>
	/// Routes each button's click to a handler on this GameObject by method name, so these strings
	/// must match the private handler names further down.
	/// </summary>
	void InitScripts()
	{
		// For Stat
		GL.Inst.InstallButtonMsg(m_StatResetBtnObj, gameObject, "OnResetBtnClick");

		// For Protect
		GL.Inst.InstallButtonMsg(m_ProtectBGSpriteObj, gameObject, "OnProtectBGClick");

		// For Comment
		GL.Inst.InstallButtonMsg(m_CommentBoardBtnObj, gameObject, "OnCommentBoardBtnClick");

		// Unhire Button Message Listener
		GL.Inst.InstallButtonMsg(m_UnhireBtnObj, gameObject, "OnUnhireBtnClick");

		// Army Unit Button Message Listener
		GL.Inst.InstallButtonMsg(m_MilitaryBtnObj, gameObject, "OnArmUnitBtnClick");
	}
	#endregion
	
	#region UI Function
	/// <summary>
	/// Fills the static localized titles once at Start; text that depends on the tab is set by the
	/// per-tab builders.
	/// </summary>
	void SetUITitleData()
	{
		m_ActionUITitleLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ActionInfo);
		m_LocationTitleLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCurTerritory);
		m_TotalArmyTitleLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroSetArmUnit);
		m_StateTitleLabel.text					= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCurState);
		m_MilitaryBtnLabel.text					= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryCorps);
		
		m_InfoUITitleLabel.text					= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroInfo);
		m_StatUITitleLabel.text					= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatTitle);
		m_SkillUITitleLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroSkillTitle);
		m_StoryUITitleLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStoryTitle);
		m_CommentUITitleLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroComment);
		m_CommentBoardBtnLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCommentBoard);
		m_CommentItemEmptyLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCommentEmpty);
		m_ProtectTitleLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroProtect);
		m_UnhireBtnLabel.text					= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.UnHiring);
	}
	
	/// <summary>
	/// Full rebuild for the current tab. The tip text is chosen by the tab's integer value, then
	/// the tab builder runs. Afterwards the scroll position resets and the protect state is
	/// refreshed, which also re-derives m_TerritoryHeroData.
	/// </summary>
	void SetUIContentsData()
	{
		// Tip Message
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HeroCardProfilePopup, (int)m_HeroCardProfilePopup.RightActiveTab);
		
		// Every section root is hidden first, so only the sections the tab builder reactivates
		// stay visible.
		m_ActionUIObj.SetActive(false);
		m_InfoUIObj.SetActive(false);
		m_StatUIObj.SetActive(false);
		m_StoryUIObj.SetActive(false);
		m_CommentUIObj.SetActive(false);
		m_SkillUIObj.SetActive(false);
		m_LordResourceUIObj.SetActive(false);
		m_LordMilitaryUIObj.SetActive(false);
		m_MessageUIObj.SetActive(false);

        switch (ActiveTab)
		{
		case GLEnum.HeroCardPopupType.Info:
			SetInfoTabUIData();
			break;
		case GLEnum.HeroCardPopupType.Skill:
			SetSkillTabUIData();
			break;
		case GLEnum.HeroCardPopupType.Detail:
			SetDetailTabUIData();
			break;
		}
		
		// Item Drag Position Reset
		m_ItemDraggablePanel.ResetPosition();

		// Re-reads the delete lock, so the check mark and the unhire lock sprite match the current
		// data after any rebuild.
		UpdateProtectUI();
	}

	/// <summary>
	/// Stores HitPoint / HitPointMax as a float; for example 37 of 120 gives about 0.308. Because
	/// the division is floating point, a zero max gives infinity or NaN rather than throwing. For
	/// plain units nothing changes, so the previous ratio stays.
	/// </summary>
	void SaveCurrectHitPointInfo()
	{
		if (m_TerritoryHeroData != null)
		{
			m_CurHitPointPercent = (float) m_TerritoryHeroData.HitPoint / (float) m_TerritoryHeroData.HitPointMax;
		}
	}

	/// <summary>
	/// Stacks the action, story and comment sections top to bottom. yOffset grows by each shown
	/// section's measured height plus a 10 unit gap, and the next section is placed at -yOffset.
	/// Example: an action section 200 high gives 210; a 150 high story then sits at -210 and pushes
	/// the comment section to -370. The panel background is finally stretched to yOffset plus the
	/// comment background height.
	/// </summary>
	void SetInfoTabUIData()
	{
		float yOffset = 0f;
		// Positions are copied through a Vector2, so writing them back to localPosition sets z to
		// 0.
		Vector2 tempVector2 = Vector3.zero;

		// The action section exists only for territory heroes, so plain units start the stack with
		// the story.
		if (m_TerritoryHeroData != null)
		{
			// Area mode
			m_LocationCountLabel.text				= m_TerritoryHeroData.GetCurTerritoryName();
			m_TotalArmyCountLabel.text				= StringUtil.GetCountString(COUNT_MAX_INFO, m_TerritoryHeroData.GetAllArmUnitCount());
			m_StateCountLabel.text					= m_TerritoryHeroData.GetStateInfo();

			// Looked up by HiredID on every build, so corps changes reach the profile widget.
			HeroCorpsData heroCorpsData = m_TerritoryData.GetHeroCorpsData(m_TerritoryHeroData.HiredID);
			
			if (m_CorpsProfileUI == null)
			{
				// The object is deactivated before AddComponent, so Unity defers the new
				// component's Awake and OnEnable until reactivation. By then its hero, corps data
				// and click callback are assigned.
				m_CorpsProfileObj.SetActive(false);

				m_CorpsProfileUI					= m_CorpsProfileObj.AddComponent<PopupCommonCorpsProfileUI>();
				m_CorpsProfileUI.m_HeroData			= m_TerritoryHeroData;
				m_CorpsProfileUI.HeroCorpsData		= heroCorpsData;
				// The profile's click callback is wired to the profile component's own
				// OnProfileClick handler.
				m_CorpsProfileUI.m_ProfileClickCallBack	= m_CorpsProfileUI.OnProfileClick;

				m_CorpsProfileObj.SetActive(true);
			}
			else
			{
				m_CorpsProfileUI.HeroCorpsData	= heroCorpsData;
				m_CorpsProfileUI.UpdateUIData();
			}
			
			m_ActionUIObj.SetActive(true);
			// Relative widget bounds measure the section's full rendered height, including text
			// that has wrapped.
			yOffset				+= NGUIMath.CalculateRelativeWidgetBounds(m_ActionUIObj.transform).size.y + 10f;
		}
		
		//////////////////////////////////////////////////////////////////////////////////////////
		// Set "Story UI"
		bool isExistStory = !string.IsNullOrEmpty(m_UnitData.Description);
		
		// If Desc Exist
		if (isExistStory)
		{
			// Set Position
			tempVector2								= m_StoryUIObj.transform.localPosition;
			// The story section takes its y from the current stack; its x is kept from its
			// existing position.
			tempVector2.y							= -yOffset;
			m_StoryUIObj.transform.localPosition	= tempVector2;
			
			// Set Data
			m_StoryUIStoryLabel.text				= m_UnitData.Description;
			m_StoryUIObj.SetActive(true);
			
			// Background Stretch
			float descLabelHeight					= m_StoryUIStoryLabel.height;
			// Backgrounds grow with the wrapped description: the inner one is 30 units taller than
			// the label and the outer one 96 taller. A 120 high label gives 150 and 216.
			GL.Inst.StretchUIWidget(m_StoryContentsBGSprite, m_StoryContentsBGSprite.width, descLabelHeight + 30f);
			GL.Inst.StretchUIWidget(m_StoryUIBGSprite, m_StoryUIBGSprite.width, descLabelHeight + 96f);
			
			// Calculate Position
			yOffset				+= NGUIMath.CalculateRelativeWidgetBounds(m_StoryUIObj.transform).size.y + 10f;
		}
		
		//////////////////////////////////////////////////////////////////////////////////////////
		// Set Comment UI
		tempVector2								= m_CommentUIObj.transform.localPosition;
		// The comment section is always shown, below whatever came before it, or at 0 when there
		// is neither an action section nor a story.
		tempVector2.y							= -yOffset;
		m_CommentUIObj.transform.localPosition	= tempVector2;
		m_CommentUIObj.SetActive(true);

		// Background Stretch
		GL.Inst.StretchUIWidget(m_ItemPanelBGSprite, m_ItemPanelBGSprite.width, yOffset + m_CommentUIBGSprite.height);
	}

	/// <summary>
	/// Rebuilds the skill slot list from scratch on every call. With at least one skill, the
	/// section background is stretched to the slot column height plus 66 and yOffset becomes the
	/// section height plus 10. With none, the section is hidden, a localized no-skill message is
	/// shown, and the panel background is stretched to 0.
	/// </summary>
	void SetSkillTabUIData()
	{
		float yOffset							= 0;
		
		// Skill UI Activate
		m_SkillUIObj.SetActive(true);
		
		// Remove Slot List
		bool isExistSkill						= true;
		
		foreach(GameObject skillItemUIData in m_SkillItemUIDataList)
		{
			// DestroyImmediate removes the old slots from the hierarchy at once. AddSkillUIData
			// measures the container's childCount and bounds within this same call, and Destroy
			// would defer removal to the end of the frame, leaving the old slots counted.
			DestroyImmediate(skillItemUIData);
		}
		
		m_SkillItemUIDataList.Clear();
		// Set Slot List
		int skillCount							= SetSkillUIData();
		
		if (skillCount > 0)
		{
			// Background Stretch
			float skillUISlotContentUISize		= NGUIMath.CalculateRelativeWidgetBounds(m_SkillSlotContentsObj.transform).size.y;
			// Slots spanning 300 units, for example, give a 366 high section background.
			GL.Inst.StretchUIWidget(m_SkillUIBGSprite, m_SkillUIBGSprite.width, skillUISlotContentUISize + 66f);
			
			// Calculate position
			float skillUISize					= NGUIMath.CalculateRelativeWidgetBounds(m_SkillUIObj.transform).size.y;
			yOffset								+= (skillUISize + 10f);
		}
		else
		{
			m_SkillUIObj.SetActive(false);
			isExistSkill						= false;
		}
		
		if (!isExistSkill)
		{
			// Message
			m_MessageLabel.text					= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroNoSkillNoProp);
			m_MessageUIObj.SetActive(true);
		}
		
		
		// Background Stretch
		GL.Inst.StretchUIWidget(m_ItemPanelBGSprite, m_ItemPanelBGSprite.width, yOffset);
	}
	
	/// <summary>
	/// Shows the info, stat, lord resource and lord military sections and stacks them with the same
	/// measured-height-plus-10 rule as the Info tab. The info section keeps its own position and
	/// the rest go below it. The lord panels also work for plain units, through a temporary
	/// TerritoryHeroData.
	/// </summary>
	void SetDetailTabUIData()
	{
		string delimiterSimbol					= StringUtil.GetDelimiterSimbol();
		
		m_InfoUIObj.SetActive(true);
		m_StatUIObj.SetActive(true);
		m_LordResourceUIObj.SetActive(true);
		m_LordMilitaryUIObj.SetActive(true);
		
		// SetUp Text
		float yOffset							= 0f;

		// Titles get the localized delimiter symbol appended, so the count label can follow on the
		// same line.
		m_ExpTitleLabel.text					= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroExpPoint) + delimiterSimbol;
		m_HitTitleLabel.text					= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroHitPoint) + delimiterSimbol;
		m_ExpCountLabel.text					= string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_INFO, m_UnitData.ExpPoint), StringUtil.GetCountString(COUNT_MAX_INFO, m_UnitData.ExpPointMax));
		// Divides as double, then narrows to float for the slider; 250 of 1000 sets the bar to
		// 0.25.
		m_ExpSlider.value						= (float) ((double) m_UnitData.ExpPoint / (double) m_UnitData.ExpPointMax);
		m_FoodCountLabel.text					= StringUtil.GetCountString(COUNT_MAX_INFO_OTHER, m_UnitData.BattleReqFood);
		m_ConvoyCountLabel.text					= StringUtil.GetCountString(COUNT_MAX_INFO_OTHER, m_UnitData.ConvoyPoint);

		m_StatResetBtnLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatReset);
		// The reset button shows the diamond price from the manage data.
		m_StatResetCountLabel.text				= m_ManageInfoData.HeroStatResetDiaCount.ToString();
		
		// StatUI Setting
		// Set HitPoint
		SetStatPointUIData();
		
		// Calculate Position
		yOffset									+= NGUIMath.CalculateRelativeWidgetBounds(m_InfoUIObj.transform).size.y + 10f;
		
		// Lord Info UI Setting
		Vector3 tempVec3						= Vector3.zero;
		// The stat section starts from a zero vector, so its x and z are set to 0 and its y to
		// -yOffset.
		tempVec3.y								-= yOffset;
		m_StatUIObj.transform.localPosition		= tempVec3;
		
		// Text Reset
		m_StatResetBtnLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatReset);
		m_StatResetCountLabel.text				= m_ManageInfoData.HeroStatResetDiaCount.ToString();
		
		// StatUI Stretch
		yOffset                                 += NGUIMath.CalculateRelativeWidgetBounds(m_StatUIObj.transform).size.y + 10f;

		// Plain units get a TerritoryHeroData built from the unit and the territory, so both lord
		// panels can read the same properties.
		TerritoryHeroData heroData				= m_TerritoryHeroData ?? new TerritoryHeroData(m_UnitData, m_TerritoryData);

		// Lord Resource UI
		tempVec3								= m_LordResourceUIObj.transform.localPosition;
		tempVec3.y								= 0;
		tempVec3.y								-= yOffset;
		m_LordResourceUIObj.transform.localPosition = tempVec3;
		// On the first build, deactivating before AddComponent delays the component's Awake, which
		// finds its labels, until SetActive(true). That happens after the hero is assigned, so
		// SetUIUpdate then fills labels that already exist.
		m_LordResourceUIObj.SetActive(false);

		if (m_LordResourceUI == null)
		{
			m_LordResourceUI					= m_LordResourceUIObj.AddComponent<HeroCardProfileResourceInfoUI>();
		}

		m_LordResourceUI.m_TerritoryHeroData	= heroData;
		m_LordResourceUIObj.SetActive(true);
		m_LordResourceUI.SetUIUpdate();

		// StatUI Stretch
		yOffset                                 += NGUIMath.CalculateRelativeWidgetBounds(m_LordResourceUIObj.transform).size.y + 10f;

		// Lord Military UI
		tempVec3								= m_LordMilitaryUIObj.transform.localPosition;
		tempVec3.y								= 0;
		tempVec3.y								-= yOffset;
		m_LordMilitaryUIObj.transform.localPosition = tempVec3;
		// Same order as the resource panel: position, deactivate, add the component if missing,
		// assign the hero, activate, then fill.
		m_LordMilitaryUIObj.SetActive(false);

		if (m_LordMilitaryUI == null)
		{
			m_LordMilitaryUI					= m_LordMilitaryUIObj.AddComponent<HeroCardProfileMilitaryInfoUI>();
		}

		m_LordMilitaryUI.m_TerritoryHeroData	= heroData;
		m_LordMilitaryUIObj.SetActive(true);
		m_LordMilitaryUI.SetUIUpdate();

		// Background Stretch
		GL.Inst.StretchUIWidget(m_ItemPanelBGSprite, m_ItemPanelBGSprite.width, yOffset + NGUIMath.CalculateRelativeWidgetBounds(m_LordMilitaryUIObj.transform).size.y);
	}

	/// <summary>
	/// Fills hit points, moving points, attack, armor and the eight base stats, and decides whether
	/// the stat reset button shows. Plain units always display full hit points and never get the
	/// reset button.
	/// </summary>
	private void SetStatPointUIData()
	{
		// Plain units are wrapped in a temporary TerritoryHeroData, so the stats below read from
		// one type.
		TerritoryHeroData heroData				= m_TerritoryHeroData ?? new TerritoryHeroData(m_UnitData, m_TerritoryData);

		int	hitPoint							= heroData.HitPoint;

		if (m_TerritoryHeroData != null &&
		    m_TerritoryData.IsExistHeroItemTransData())
		{
			// While an item transfer is pending, the shown hit points are the saved ratio times
			// the current max, floored: a 0.5 ratio with max 151 shows 75.
			hitPoint						= Mathf.FloorToInt(m_CurHitPointPercent * m_TerritoryHeroData.HitPointMax);

			// If the floor gives 0 while the hero still has hit points, 1 is shown instead; for
			// example a ratio of 0.004 at max 100.
			if (heroData.HitPoint != 0 &&
		        hitPoint == 0)
			{
				hitPoint					= 1;
			}
		}
		
		int hitPointMax									= heroData.HitPointMax;
		
		if (m_TerritoryHeroData == null)
		{
			m_StatResetBtnObj.SetActive(false);

			// Without a territory hero the bar and the count always read full, for example
			// 500/500.
			hitPoint = hitPointMax;
		}
		else
		{
			// Enable condition
			bool enableStat = m_UnitData.HasAdditionalStat();

			// Reset is offered only to units with additional stats that are neither moving in
			// kingdom actions nor dispatched; StatResetConfirmCallBack checks the same conditions
			// again.
			enableStat = enableStat && !m_TerritoryData.UserInfoData.KingdomActionData.IsMovingHero(m_TerritoryHeroData);
			enableStat = enableStat && !m_TerritoryData.IsDispatchingHero(m_TerritoryHeroData);

			// Apply
			m_StatResetBtnObj.SetActive(enableStat);
		}
		
		// Float division; a zero max gives a non-finite slider value rather than throwing.
		m_HitSlider.value				= (float) hitPoint / (float) hitPointMax;
		m_HitCountLabel.text			= string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_INFO, hitPoint),
		                                					StringUtil.GetCountString(COUNT_MAX_INFO, hitPointMax));
		m_MovingCountLabel.text			= StringUtil.GetCountString(COUNT_MAX_INFO_OTHER, heroData.MovingPoint);
		m_AtkCountLabel.text			= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroAtk, StringUtil.GetCountString(COUNT_MAX_LONG_STAT, heroData.AttackPoint));
		m_DefCountLabel.text			= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroArmor, StringUtil.GetCountString(COUNT_MAX_LONG_STAT, heroData.ArmorPoint));
		
		if (m_UnitData.HasAdditionalStat())
		{
			// With additional stats, each line fills the localized append format with the stat
			// name, the capped base value and the plus amount from m_UnitData, using the
			// one-argument GetCountString overload.
			m_StrCountLabel.text		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatAppendFormat), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStrength), StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Strength), StringUtil.GetCountString(m_UnitData.StrengthPlus));
			m_IntCountLabel.text		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatAppendFormat), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroIntelligence), StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Intelligence), StringUtil.GetCountString(m_UnitData.IntelligencePlus));
			m_DexCountLabel.text		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatAppendFormat), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroDexterity), StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Dexterity), StringUtil.GetCountString(m_UnitData.DexterityPlus));
			m_ConCountLabel.text		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatAppendFormat), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCondition), StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Condition), StringUtil.GetCountString(m_UnitData.ConditionPlus));
			m_ChaCountLabel.text		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatAppendFormat), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCharm), StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Charm), StringUtil.GetCountString(m_UnitData.CharmPlus));
			m_LuckCountLabel.text		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatAppendFormat), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroLuck), StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Luck), StringUtil.GetCountString(m_UnitData.LuckPlus));
			m_LeadCountLabel.text		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatAppendFormat), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroLead), StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Leadership), StringUtil.GetCountString(m_UnitData.LeadershipPlus));
			m_PolCountLabel.text		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatAppendFormat), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroPolitics), StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Statesmanship), StringUtil.GetCountString(m_UnitData.StatesmanshipPlus));
		}
		else
		{
			// Without additional stats, each line is a plain localized title and value pair.
			m_StrCountLabel.text		= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroStrength, StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Strength));
			m_IntCountLabel.text		= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroIntelligence, StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Intelligence));
			m_DexCountLabel.text		= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroDexterity, StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Dexterity));
			m_ConCountLabel.text		= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroCondition, StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Condition));
			m_ChaCountLabel.text		= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroCharm, StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Charm));
			m_LuckCountLabel.text		= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroLuck, StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Luck));
			m_LeadCountLabel.text		= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroLead, StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Leadership));
			m_PolCountLabel.text		= GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.HeroPolitics, StringUtil.GetCountString(COUNT_MAX_STAT, heroData.Statesmanship));
		}
	}

	/// <summary>
	/// Creates one slot per skill and returns how many were added. Territory heroes list their
	/// learned skills; other units list their basic skills. Entries that are null, or whose
	/// HeroSkillData is null, are skipped and not counted, so 4 slots with one empty return 3.
	/// </summary>
	int SetSkillUIData()
	{
		int skillCount			= 0;

		if (m_TerritoryHeroData == null)
		{
			HeroUnitData.BasicSkillData	basicSkillData	= null;
			HeroSkillData				heroSkillData	= null;

			// The count and the per-slot lookup both pass true, so the loop walks the same slot
			// set it counted.
			for (int i = 0, count = m_UnitData.GetBasicSkillDataCount(true); i < count; ++i)
			{
				basicSkillData	= m_UnitData.GetBasicSkillDataBySlot(i, true);
				heroSkillData	= basicSkillData == null ?
                                  null : basicSkillData.HeroSkillData;

				if (heroSkillData == null)
				{
					continue;
				}

				// Add Skill UI Data
				AddSkillUIData(heroSkillData);
				++skillCount;
			}
		}
		else
		{
			TerritoryHeroData.LearnedSkillData	learnedSkillData	= null;
			HeroSkillData						heroSkillData		= null;
			
			for (int i = 0, count = m_TerritoryHeroData.GetLearnedSkillDataCount(true); i < count; ++i)
			{
				learnedSkillData	= m_TerritoryHeroData.GetLearnedSkillDataBySlot(i, true);
				heroSkillData		= learnedSkillData == null ?
                                      null : learnedSkillData.HeroSkillData;
				
				if (heroSkillData == null)
				{
					continue;
				}
				
				// Add Skill UI Data
				AddSkillUIData(heroSkillData);
				++skillCount;
			}
		}

		return skillCount;
	}
	
	/// <summary>
	/// Clones the hidden slot template, records the clone for removal on the next rebuild, and
	/// stacks it under the existing slots inside the slot container.
	/// </summary>
	void AddSkillUIData(HeroSkillData skillData)
	{
		// Set Skill List
		GameObject skillSlot			= Instantiate(m_SkillSlotSrcObj) as GameObject;
		m_SkillItemUIDataList.Add(skillSlot);
		
		// Set Position
		Vector3 tempVector3				= Vector3.zero;
		
		// childCount is read before the new slot is parented, so the first slot sits at 0. Each
		// later slot sits at minus the current bounds height minus 5: with 80 high slots the
		// second goes to -85 and the third to -170.
		if (m_SkillSlotContentsObj.transform.childCount > 0)
		{
			tempVector3.y				= -(NGUIMath.CalculateRelativeWidgetBounds(m_SkillSlotContentsObj.transform).size.y + 5f);
		}
		
		skillSlot.transform.parent		= m_SkillSlotContentsObj.transform;
		skillSlot.transform.localPosition = tempVector3;
		skillSlot.SetActive(true);
		
		UISprite bgSprite				= skillSlot.transform.Find("BGSprite").GetComponent<UISprite>();
		UISprite iconSprite				= skillSlot.transform.Find("IconSprite").GetComponent<UISprite>();
		UILabel titleLabel				= skillSlot.transform.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
		UILabel contentsLabel			= skillSlot.transform.Find("LabelOffset/ContentsLabel").GetComponent<UILabel>();

		if (m_SkillIconAtlas == null)
		{
			iconSprite.gameObject.SetActive(false);
		}
		else
		{
			iconSprite.atlas			= m_SkillIconAtlas;
			// Falls back to the Skill_None sprite when the atlas has no sprite named after the
			// skill's profile.
			iconSprite.spriteName		= GL.Inst.HasAtlasSprite(m_SkillIconAtlas, skillData.ProfileSpriteName) ?
                                          skillData.ProfileSpriteName : "Skill_None";
		}

		titleLabel.text					= skillData.Name;
		contentsLabel.text				= skillData.Description;
		
		float contentsHeight			= contentsLabel.height;
		// The background is at least 83 units tall, otherwise the description height plus 45: a 20
		// high description gives 83, a 60 high one 105.
		GL.Inst.StretchUIWidget(bgSprite, bgSprite.width, Math.Max(83, contentsHeight + 45f));
	}
	
	/// <summary>
	/// Requests the hero's top comments; results arrive in HeroCommentListCallBack.
	/// </summary>
	void SetHeroCommentList()
	{
		// The guard blocks repeat requests from later visibility events until a reload callback
		// clears it.
		if (m_IsLoadCommentUI) return;
		m_IsLoadCommentUI					= true;
		
		GL.Inst.HttpNetMgr.HeroCommentList(m_UnitData.ID, -1L, HeroCommentListCallBack);
	}
	
	/// <summary>
	/// Hides the separators and destroys the previous rows, returning early if either separator
	/// reference is unset. Destroy is deferred to the end of the frame, which still works here
	/// because new rows are positioned by index rather than by measured bounds.
	/// </summary>
	void ClearHeroCommentList()
	{
		if (m_CommentItemSeperate1Obj == null || m_CommentItemSeperate2Obj == null) return;
		
		m_CommentItemSeperate1Obj.SetActive(false);
		m_CommentItemSeperate2Obj.SetActive(false);
		
		foreach (GameObject commentItemObj in m_TopUserCommentList)
			Destroy(commentItemObj);
		m_TopUserCommentList.Clear();
	}

	/// <summary>
	/// Ignores cbData and builds rows from the list stored in DM.Inst.HeroCommentData. An empty
	/// list shows the empty label and returns before the backgrounds are stretched.
	/// </summary>
	void HeroCommentListCallBack(CommonCBData cbData)
	{
		List<HeroCommentData.TopUserComment> topUserCommentList = DM.Inst.HeroCommentData.GetTopUserCommentList;

		ClearHeroCommentList();

		if (topUserCommentList.Count == 0)
		{
			m_CommentEmptyLabelObj.SetActive(true);
			return;
		}

		m_CommentEmptyLabelObj.SetActive(false);

		int commentCount					= 0;
		int itemHeight						= m_CommentItemBGSprite.height;

		foreach (HeroCommentData.TopUserComment userComment in topUserCommentList)
		{
			// Each row is a clone placed under the template's parent. Its y is the template's y
			// minus itemHeight per earlier row, so with 50 high rows they sit at 0, -50 and -100
			// relative to the template.
			GameObject commentItemObj		= Instantiate(m_CommentItemSrcObj) as GameObject;
			commentItemObj.transform.parent	= m_CommentItemSrcObj.transform.parent;
			commentItemObj.transform.localScale = Vector2.one;
			// The clone is deactivated before AddComponent, so CommentItemUI's Awake and OnEnable
			// run only after the hero id, comment and reload callback are set.
			commentItemObj.SetActive(false);

			// Set Position
			Vector3 tempVec3				= m_CommentItemSrcObj.transform.localPosition;
			tempVec3.y						-= itemHeight * commentCount;
			commentItemObj.transform.localPosition = tempVec3;

			CommentItemUI commentItemUI		= commentItemObj.AddComponent<CommentItemUI>();
			commentItemUI.m_HeroID			= m_UnitData.ID;
			commentItemUI.m_UserComment		= userComment;
			// Clears the guard and requests again, so a single row can trigger a refresh of the
			// whole list.
			commentItemUI.m_ReloadCallBack	= () =>
				{
					m_IsLoadCommentUI = false;
					SetHeroCommentList();
				};

			commentItemObj.SetActive(true);
			m_TopUserCommentList.Add(commentItemObj);
			++commentCount;
		}

		// Separators need at least 2 and 3 rows respectively; a single row shows neither.
		m_CommentItemSeperate1Obj.SetActive(commentCount >= 2);
		m_CommentItemSeperate2Obj.SetActive(commentCount >= 3);

		// Background Stretch
		GL.Inst.StretchUIWidget(m_CommentUIBGSprite, m_CommentUIBGSprite.width, itemHeight * commentCount + 76f);
		// The outer background gets rows times height plus 76 and the inner one plus 10, so three
		// 50 high rows give 226 and 160.
		GL.Inst.StretchUIWidget(m_CommentContentsBGSprite, m_CommentContentsBGSprite.width, itemHeight * commentCount + 10f);
	}
	#endregion
	
	#region Normal Protect Function
	/// <summary>
	/// Sends a hero lock request for a territory hero behind a loading popup; the result arrives in
	/// HeroLockCallBack. Clicks for plain units do nothing.
	/// </summary>
	private void OnProtectBGClick()
	{
		if (m_TerritoryHeroData != null)
		{
			// Set Sound
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

			// Loading On
			GL.Inst.ShowLoadingPopup();
			
			// Network Message
			GL.Inst.HttpNetMgr.HeroLock(m_TerritoryHeroData.HiredID, GLEnum.HeroLockType.Hero, HeroLockCallBack);
		}
	}

	/// <summary>
	/// Re-derives m_TerritoryHeroData from m_UnitData. It then shows the check mark when the hero
	/// is delete-locked, and the unhire lock sprite when the hero is locked or IsNPCorUniqueHero
	/// holds.
	/// </summary>
	private void UpdateProtectUI()
	{
		m_TerritoryHeroData				= m_UnitData is TerritoryHeroData ?
                                          m_UnitData as TerritoryHeroData : null;

		if (m_TerritoryHeroData != null)
		{
			m_ProtectCheckFGSpriteObj.SetActive(m_TerritoryHeroData.IsDeleteLock);
			m_UnhireBtnLockSpriteObj.SetActive(m_TerritoryHeroData.IsDeleteLock ||
			                                   m_TerritoryHeroData.IsNPCorUniqueHero);
		}
	}
	#endregion
	
	#region Callback Function
	/// <summary>
	/// Acts only when CheckNTCommonCBData accepts the response. Code 0 reads the lock back into the
	/// UI, code 1 shows an invalid target alert, and other codes only hide the loading popup.
	/// </summary>
	private void HeroLockCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			// Loading Off
			GL.Inst.HideLoadingPopup();
			
			HeroLockCBData heroLockCBData			= cbData as HeroLockCBData;
			
			switch(heroLockCBData.LockResCode)
			{
			case 0:
				UpdateProtectUI();
				break;
			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
			}
		}
	}
	
	/// <summary>
	/// Asks for confirmation with the diamond price formatted into the message; the actual checks
	/// happen in StatResetConfirmCallBack.
	/// </summary>
	private void OnResetBtnClick()
	{
		// Set Sound
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// initialize popup
		string title							= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroStatResetTitle);
		string message							= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroStatResetMessage);
		string messageTmp						= string.Format(message, m_ManageInfoData.HeroStatResetDiaCount);
		
		GL.Inst.ShowConfirmPopup(title, messageTmp, StatResetConfirmCallBack);
	}
	
	/// <summary>
	/// Opens the comment board popup for this unit and gives it a reload callback that clears the
	/// load guard and requests the top comments again.
	/// </summary>
	private void OnCommentBoardBtnClick()
	{
		// Set Sound
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		HeroCommentListPopup heroCommentListPopup = GL.Inst.PopupMgr.ShowPopup<HeroCommentListPopup>();
		heroCommentListPopup.m_UnitData	= m_UnitData;
        heroCommentListPopup.m_ReloadCallBack = () =>
            {
                m_IsLoadCommentUI = false;
                SetHeroCommentList();
            };
	}
	
	/// <summary>
	/// Runs the unhire checks in order; the first that fails shows its alert and stops. A missing
	/// or delete-locked hero returns before any sound. Heroes that pass every check get a
	/// confirmation, preceded by an item warning when they hold items.
	/// </summary>
	private void OnUnhireBtnClick()
	{
		m_TerritoryHeroData = m_UnitData is TerritoryHeroData ? m_UnitData as TerritoryHeroData : null;

		if (m_TerritoryHeroData == null ||
            m_TerritoryHeroData.IsDeleteLock)
		{
			return;
		}

		// Set Sound
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The lord, a hero from another territory, and a hero in a building, on patrol or in
		// training all share one unhire alert.
		if (m_TerritoryHeroData.HiredID == m_TerritoryData.LordHeroHiredID ||
		    m_TerritoryHeroData.TerritoryID != m_TerritoryData.TerritoryID ||
		    m_TerritoryData.IsHeroDeployedBuilding(m_TerritoryHeroData.HiredID) ||
		    m_TerritoryData.IsPatrolHero(m_TerritoryHeroData.HiredID) ||
		    m_TerritoryData.IsTrainingHero(m_TerritoryHeroData.HiredID))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroUnhireTitle, GLEnum.MessageStringType.HeroUnhireMessage);
			return;
		}

		if (m_TerritoryHeroData.IsNPCHero)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireDefaultHeroTitle, GLEnum.MessageStringType.CantUnhireDefaultHeroMessage);
			return;
		}

		if (m_TerritoryHeroData.IsUniqueHero)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireUniqueHeroTitle, GLEnum.MessageStringType.CantUnhireUniqueHeroMessage);
			return;
		}

		if (m_TerritoryHeroData.IsDeleteLock)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantLockHeroTitle, GLEnum.MessageStringType.CantLockHeroMessage);
			return;
		}

		// Corps members cannot be unhired from here and get their own message.
		if (m_TerritoryData.IsHeroCorpsData(m_TerritoryHeroData.HiredID))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroUnhireTitle, GLEnum.MessageStringType.CantunhireHeroInCorps);
			return;
		}

		string title							= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnhireHeroConfirmTitle);
		string messageTmp						= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnhireHeroConfirmMessage);
		// The hero's display name comes from GetHeroUnitName with the user's nickname and is
		// formatted into the confirmation text.
		string message							= string.Format(messageTmp, DM.Inst.GetHeroUnitName(m_TerritoryHeroData, m_TerritoryData.UserInfoData.NickName));
		
		// Have item
		if (m_TerritoryHeroData.HaveCurrentItem)
		{
			// warning
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroUnhireTitle, GLEnum.MessageStringType.ItemWarningHeroItem,
			                         (isOK) =>
			                         {
			// Only OK on the item warning leads on to the unhire confirmation; cancelling ends the
			// flow.
			if (isOK)
			{
				GL.Inst.ShowConfirmWithHeroPopup(title, message, m_TerritoryHeroData, DeleteHeroConfirmCallBack);
			}
			                         }
			                         );
			
			return;
		}

		GL.Inst.ShowConfirmWithHeroPopup(title, message, m_TerritoryHeroData, DeleteHeroConfirmCallBack);
	}

	/// <summary>
	/// Opens the military corps popup for this territory, preselecting the hero.
	/// </summary>
	private void OnArmUnitBtnClick()
	{
		if (m_TerritoryHeroData == null)
		{
			return;
		}

		// Set Sound
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Show Popup
		MilitaryCorpsPopup militaryCorpsPopup	= GL.Inst.PopupMgr.ShowPopup<MilitaryCorpsPopup>();
		militaryCorpsPopup.CurrentTerritoryData	= m_TerritoryData;
		militaryCorpsPopup.SelectedHeroData		= m_TerritoryHeroData;
	}

	/// <summary>
	/// After OK, re-checks in order: enough diamonds, otherwise the shortage popup (a price of 50
	/// with 49 diamonds fails); additional stats on a territory hero; not moving; not dispatched.
	/// Moving and dispatched share one alert. Only then is HeroStatReset sent behind a loading
	/// popup.
	/// </summary>
	private void StatResetConfirmCallBack(bool ok)
	{
		if (!ok)
		{
			return;
		}
		
		// Diamond Shortage
		if (m_TerritoryData.UserInfoData.DiamondCount	< m_ManageInfoData.HeroStatResetDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		if (!m_UnitData.HasAdditionalStat() ||
		    m_TerritoryHeroData == null)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
			return;
		}

		if (m_TerritoryData.UserInfoData.KingdomActionData.IsMovingHero(m_TerritoryHeroData))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.MovingHeroStatResetTitle, GLEnum.MessageStringType.MovingHeroStatResetMessage);
			return;
		}
		
		if (m_TerritoryData.IsDispatchingHero(m_TerritoryHeroData))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.MovingHeroStatResetTitle, GLEnum.MessageStringType.MovingHeroStatResetMessage);
			return;
		}
		
		// Loading On
		GL.Inst.ShowLoadingPopup();

		GL.Inst.HttpNetMgr.HeroStatReset(m_TerritoryHeroData.HiredID, HeroStatResetCallBack);
	}
	
	/// <summary>
	/// Code 0 has the popup rebuild its contents, shows a success message and plays the diamond
	/// consume effect at the reset button with the price. Code 1 means invalid target, 2 a diamond
	/// shortage, and others get the generic alert.
	/// </summary>
	private void HeroStatResetCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			// Loading Off
			GL.Inst.HideLoadingPopup();
			
			HeroStatResetCBData statResetCBData		= cbData as HeroStatResetCBData;
			
			switch(statResetCBData.StatResetResCode)
			{
			case 0:
				// Update UI
				m_HeroCardProfilePopup.UpdateContentsUI();
				// Instance Message
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.HeroStatResetSuccessMessage);
				// Play Effect
				GL.Inst.ShowDiaConsumeEffect(m_StatResetBtnObj.transform.position, m_ManageInfoData.HeroStatResetDiaCount);
				break;
			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
			case 2:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
			}
		}
	}
	
	/// <summary>
	/// Re-derives the hero after OK. If the territory has pending item transfer data, it first
	/// sends the hero's storage, equipped and inventory item lists, and deletion follows only after
	/// the transfer succeeds. Otherwise it deletes directly.
	/// </summary>
	private	void DeleteHeroConfirmCallBack(bool ok)
	{
		if (!ok)
		{
			return;
		}

		m_TerritoryHeroData = m_UnitData is TerritoryHeroData ? m_UnitData as TerritoryHeroData : null;

		if (m_TerritoryData == null ||
            m_TerritoryHeroData == null)
		{
			return;
		}

		if (m_TerritoryData.IsExistHeroItemTransData())
		{
			// Loading On
			List<HeroTransItemInfoData>	heroTransItemInfoDataStorageList		= m_TerritoryData.GetStorageItemInfoList(m_TerritoryHeroData);
			List<HeroTransItemInfoData>	heroTransItemInfoDataEquipList			= m_TerritoryData.GetEquipItemInfoList(m_TerritoryHeroData);
			List<HeroTransItemInfoData>	heroTransItemInfoDataInventoryList		= m_TerritoryData.GetInvenItemInfoList(m_TerritoryHeroData);

			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.HeroItemTransfer(m_TerritoryHeroData.HiredID,
			                                    heroTransItemInfoDataStorageList, heroTransItemInfoDataEquipList, heroTransItemInfoDataInventoryList,
			                                    HeroItemTransferCallBack);
		}
		else
		{
			// Loading On
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.DeleteTerritoryHero(m_TerritoryHeroData.HiredID, DeleteTerritoryHeroCallBack);
		}
	}

	/// <summary>
	/// A successful transfer (code 0) chains into DeleteTerritoryHero under a new loading popup.
	/// Codes 1 to 6 map to specific transfer failure alerts and the hero stays hired; other codes
	/// show nothing.
	/// </summary>
	void HeroItemTransferCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			// Loading Off
			GL.Inst.HideLoadingPopup();

			HeroItemTransferCBData heroItemTransferCBData = cbData as HeroItemTransferCBData;
			
			switch(heroItemTransferCBData.TransResCode)
			{
			case 0:
				// Loading On
				GL.Inst.ShowLoadingPopup();
				// Uses m_TerritoryHeroData as it stands when the response arrives.
				GL.Inst.HttpNetMgr.DeleteTerritoryHero(m_TerritoryHeroData.HiredID, DeleteTerritoryHeroCallBack);
				break;
			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLord);
				break;
			case 2:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvalidHero);
				break;
			case 3:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvalidSlot);
				break;
			case 4:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLackSpace);
				break;
			case 5:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvaidCount);
				break;
			case 6:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailSamePosition);
				break;
			}
		}
	}

	/// <summary>
	/// Code 0 shows a success message with the unit's name and closes the whole profile popup.
	/// Codes 1 to 4 map to specific alerts, and others get the generic alert.
	/// </summary>
	private	void DeleteTerritoryHeroCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			// Loading Off
			GL.Inst.HideLoadingPopup();
			
			DeleteTerritoryHeroCBData deleteTerritoryHeroCBData	= cbData as DeleteTerritoryHeroCBData;
			
			switch(deleteTerritoryHeroCBData.DeleteResCode)
			{
			case 0:
				// Instance Message
				string messageTmp	= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnhireHeroSuccessMessage);
				string message		= string.Format(messageTmp, DM.Inst.GetHeroUnitName(m_UnitData, m_TerritoryData.UserInfoData.NickName));
				GL.Inst.ShowInstantMessage(message);

				// Close Popup
				m_HeroCardProfilePopup.ClosePopup();
				break;
			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireLordHeroTitle, GLEnum.MessageStringType.CantunhireHeroInCorps);
				break;
			case 2:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireDefaultHeroTitle, GLEnum.MessageStringType.CantUnhireDefaultHeroMessage);
				break;
			case 3:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
			case 4:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantLockHeroTitle, GLEnum.MessageStringType.CantLockHeroMessage);
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
			}
		}
	}
	#endregion
	
	#region Class
	/// <summary>
	/// Lord affairs panel. It finds its labels in Awake and fills them on SetUIUpdate from
	/// m_TerritoryHeroData, which must be set first. Production lines show floored per-hour or
	/// per-day counts; time lines show 1 minus the hero's rate.
	/// </summary>
	private class HeroCardProfileResourceInfoUI : MonoBehaviour
	{
		public TerritoryHeroData m_TerritoryHeroData					= null;

		GameObject						m_TitleLabelObj					= null;
		GameObject						m_GoldLabelObj					= null;
		GameObject						m_FoodLabelObj					= null;
		GameObject						m_WoodLabelObj					= null;
		GameObject						m_IronLabelObj					= null;
		GameObject						m_GoodsLabelObj					= null;
		GameObject						m_BuildTimeLabelObj				= null;
		GameObject						m_ResearchTimeLabelObj			= null;
		GameObject						m_ArmDrillTimeLabelObj			= null;
		GameObject						m_TradeTimeLabelObj				= null;

		UILabel							m_TitleLabel					= null;
		UILabel							m_GoldLabel						= null;
		UILabel							m_FoodLabel						= null;
		UILabel							m_WoodLabel						= null;
		UILabel							m_IronLabel						= null;
		UILabel							m_GoodsLabel					= null;
		UILabel							m_BuildTimeLabel				= null;
		UILabel							m_ResearchTimeLabel				= null;
		UILabel							m_ArmDrillTimeLabel				= null;
		UILabel							m_TradeTimeLabel				= null;

		// Set UI Update
		public	void SetUIUpdate()
		{
			SetUIData();
		}

		/// <summary>
		/// Runs when the object first becomes active, which SetDetailTabUIData delays until the
		/// hero is assigned.
		/// </summary>
		private void Awake()
		{
			// GameObject	
			FindGameObjects();
		}

		private void FindGameObjects()
		{
			m_TitleLabelObj			= transform.Find("Title/LabelOffset/TitleLabel").gameObject;
			m_GoldLabelObj			= transform.Find("Contents/Gold/LabelOffset/CountLabel").gameObject;
			m_FoodLabelObj			= transform.Find("Contents/Food/LabelOffset/CountLabel").gameObject;
			m_WoodLabelObj			= transform.Find("Contents/Wood/LabelOffset/CountLabel").gameObject;
			m_IronLabelObj			= transform.Find("Contents/Iron/LabelOffset/CountLabel").gameObject;
			m_GoodsLabelObj			= transform.Find("Contents/Goods/LabelOffset/CountLabel").gameObject;
			m_BuildTimeLabelObj		= transform.Find("Contents/BuildTime/LabelOffset/CountLabel").gameObject;
			m_ResearchTimeLabelObj	= transform.Find("Contents/ResearchTime/LabelOffset/CountLabel").gameObject;
			m_ArmDrillTimeLabelObj	= transform.Find("Contents/ArmDrillTime/LabelOffset/CountLabel").gameObject;
			m_TradeTimeLabelObj		= transform.Find("Contents/TradeTime/LabelOffset/CountLabel").gameObject;

			m_TitleLabel			= m_TitleLabelObj.GetComponent<UILabel>();
			m_GoldLabel				= m_GoldLabelObj.GetComponent<UILabel>();
			m_FoodLabel				= m_FoodLabelObj.GetComponent<UILabel>();
			m_WoodLabel				= m_WoodLabelObj.GetComponent<UILabel>();
			m_IronLabel				= m_IronLabelObj.GetComponent<UILabel>();
			m_GoodsLabel			= m_GoodsLabelObj.GetComponent<UILabel>();
			m_BuildTimeLabel		= m_BuildTimeLabelObj.GetComponent<UILabel>();
			m_ResearchTimeLabel		= m_ResearchTimeLabelObj.GetComponent<UILabel>();
			m_ArmDrillTimeLabel		= m_ArmDrillTimeLabelObj.GetComponent<UILabel>();
			m_TradeTimeLabel		= m_TradeTimeLabelObj.GetComponent<UILabel>();
		}

		/// <summary>
		/// The title plus five production lines and four time-reduction lines, all read from the
		/// assigned hero.
		/// </summary>
		void SetUIData()
		{
			m_TitleLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LordAffairsInfo);
			m_GoldLabel.text		= GetTitleValueString(GLEnum.ButtonStringType.LordGoldPerHour, m_TerritoryHeroData.LordGoldCountPerHour);
			m_FoodLabel.text		= GetTitleValueString(GLEnum.ButtonStringType.LordFoodPerHour, m_TerritoryHeroData.LordFoodCountPerHour);
			m_WoodLabel.text		= GetTitleValueString(GLEnum.ButtonStringType.LordWoodPerHour, m_TerritoryHeroData.LordWoodCountPerHour);
			m_IronLabel.text		= GetTitleValueString(GLEnum.ButtonStringType.LordIronPerHour, m_TerritoryHeroData.LordIronCountPerHour);
			m_GoodsLabel.text		= GetTitleValueString(GLEnum.ButtonStringType.LordTradeGoodsPerDay, m_TerritoryHeroData.LordGoodsCountPerDay);
			m_BuildTimeLabel.text	= GetTitleReduceValueString(GLEnum.ButtonStringType.LordReduceBuildTime, m_TerritoryHeroData.LordBuildingTimeRate);
			m_ResearchTimeLabel.text = GetTitleReduceValueString(GLEnum.ButtonStringType.LordReduceResearchTime, m_TerritoryHeroData.LordResearchTimeRate);
			m_ArmDrillTimeLabel.text = GetTitleReduceValueString(GLEnum.ButtonStringType.LordReduceArmDrillTime, m_TerritoryHeroData.LordArmUnitDrillTimeRate);
			m_TradeTimeLabel.text	= GetTitleReduceValueString(GLEnum.ButtonStringType.LordReduceTradeTime, m_TerritoryHeroData.LordTradingTimeRate);
		}

        private string GetTitleValueString(GLEnum.ButtonStringType buttonType, double curValue)
        {
            // Floors before casting to long, so 12.7 shows 12 and -0.5 shows -1; COUNT_MAX_INFO is
            // passed as the cap.
            return GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, StringUtil.GetCountString(COUNT_MAX_INFO, (long)Math.Floor(curValue)));
        }

        private string GetTitleReduceValueString(GLEnum.ButtonStringType buttonType, double reduceValue)
        {
            // Shows the complement of the rate: a rate of 0.85 passes 0.15 to GetPercentString.
            return GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, StringUtil.GetPercentString(1 - reduceValue, 3, false, false));
        }
	}

	/// <summary>
	/// Lord military panel: one line per arm section, each formatting
	/// GetArmSectionAtkArmorTotalPointWithBaseUnit for that section as a percent string.
	/// m_TerritoryHeroData must be set before SetUIUpdate.
	/// </summary>
	private class HeroCardProfileMilitaryInfoUI : MonoBehaviour
	{
		public TerritoryHeroData m_TerritoryHeroData				= null;
		
		GameObject						m_TitleLabelObj				= null;
		GameObject						m_InfantryLabelObj			= null;
		GameObject						m_CavalryLabelObj			= null;
		GameObject						m_WizardryLabelObj			= null;
		GameObject						m_ArcheryLabelObj			= null;
		GameObject						m_SiegeUnitLabelObj			= null;
		GameObject						m_SpecialForcesLabelObj		= null;
		
		UILabel							m_TitleLabel				= null;
		UILabel							m_InfantryLabel				= null;
		UILabel							m_CavalryLabel				= null;
		UILabel							m_WizardryLabel				= null;
		UILabel							m_ArcheryLabel				= null;
		UILabel							m_SiegeUnitLabel			= null;
		UILabel							m_SpecialForcesLabel		= null;
		
		// Set UI Update
		public	void SetUIUpdate()
		{
			SetUIData();
		}
		
		private void Awake()
		{
			FindGameObjects();
		}
		
		void FindGameObjects()
		{
			m_TitleLabelObj				= transform.Find("Title/LabelOffset/TitleLabel").gameObject;
			m_InfantryLabelObj			= transform.Find("Contents/Infantry/LabelOffset/CountLabel").gameObject;
			m_CavalryLabelObj			= transform.Find("Contents/Cavalry/LabelOffset/CountLabel").gameObject;
			m_WizardryLabelObj          = transform.Find("Contents/Wizardry/LabelOffset/CountLabel").gameObject;
			m_ArcheryLabelObj			= transform.Find("Contents/Archery/LabelOffset/CountLabel").gameObject;
			m_SiegeUnitLabelObj			= transform.Find("Contents/SiegeUnit/LabelOffset/CountLabel").gameObject;
			m_SpecialForcesLabelObj		= transform.Find("Contents/SpecialForces/LabelOffset/CountLabel").gameObject;
			
			m_TitleLabel				= m_TitleLabelObj.GetComponent<UILabel>();
			m_InfantryLabel				= m_InfantryLabelObj.GetComponent<UILabel>();
			m_CavalryLabel				= m_CavalryLabelObj.GetComponent<UILabel>();
			m_WizardryLabel				= m_WizardryLabelObj.GetComponent<UILabel>();
			m_ArcheryLabel				= m_ArcheryLabelObj.GetComponent<UILabel>();
			m_SiegeUnitLabel			= m_SiegeUnitLabelObj.GetComponent<UILabel>();
			m_SpecialForcesLabel		= m_SpecialForcesLabelObj.GetComponent<UILabel>();
		}
		
		void SetUIData()
		{
			m_TitleLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CastleMilTitle);
			m_InfantryLabel.text		= GetTitleValueString(GLEnum.ButtonStringType.CastleMilInfantry, m_TerritoryHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Infantry));
			m_CavalryLabel.text			= GetTitleValueString(GLEnum.ButtonStringType.CastleMilCavalry, m_TerritoryHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Cavalry));
			m_WizardryLabel.text		= GetTitleValueString(GLEnum.ButtonStringType.CastleMilWizardry, m_TerritoryHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Wizardry));
			m_ArcheryLabel.text			= GetTitleValueString(GLEnum.ButtonStringType.CastleMilArchery, m_TerritoryHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Archery));
			m_SiegeUnitLabel.text		= GetTitleValueString(GLEnum.ButtonStringType.CastleMilSiegeUnit, m_TerritoryHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SiegeUnit));
			m_SpecialForcesLabel.text	= GetTitleValueString(GLEnum.ButtonStringType.CastleMilSpecialForces, m_TerritoryHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SpecialForces));
		}

        private string GetTitleValueString(GLEnum.ButtonStringType buttonType, double curValue)
		{
            // Single-value form used by SetUIData for each arm section.
            return GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, StringUtil.GetPercentString(curValue, 2, false, false));
		}

        private string GetTitleValueString(GLEnum.ButtonStringType buttonType, double atkPoint, double armorPoint)
        {
            // Two-value form that joins the attack and armor percents as "a / b".
            return GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, string.Format("{0} / {1}", StringUtil.GetPercentString(atkPoint, 2, false, false), StringUtil.GetPercentString(armorPoint, 2, false, false)));
        }
	}

	/// <summary>
	/// Watches the comment background. Unity sends OnBecameVisible only to objects with a renderer,
	/// so Start adds a MeshRenderer. Each time the object becomes visible it calls
	/// SetHeroCommentList, whose guard limits repeat requests.
	/// </summary>
	private class HeroCommentActive : MonoBehaviour
	{
		public HeroCardProfilePopupContentsUI	m_HeroCardProfilePopupContentsUI		= null;
		
		private void Start()
		{
			MeshRenderer						meshRenderer							= gameObject.AddComponent<MeshRenderer>();
		}
		
		private void OnBecameVisible()
		{
			// The owning contents UI is assigned by SlowStart right after this component is added.
			m_HeroCardProfilePopupContentsUI.SetHeroCommentList();
		}
	}
	#endregion
}
#endregion
