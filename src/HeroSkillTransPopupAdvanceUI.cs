/*
 * Shows a preview of a skill swap between two heroes and lets the user confirm it with gold or
 * diamonds. It lists how the receiving hero's stats, lord output and military bonuses would
 * change, and shows the cost of each payment option. Awake runs three steps in order:
 * FindGameObjects looks up the child objects, InitScripts builds a copy of the target hero with
 * the skill swapped in and hands the original and the copy to two nested panels, and SetUIData
 * fills the labels. The public data fields must be assigned before Awake runs, because all three
 * steps read them. The nested panels compare the old and new hero in their own Awake, which runs
 * when InitScripts activates their objects.
 */
#region Header
	using System;
	using UnityEngine;
#endregion Header

/// <summary>
/// Works as one content view of the object in m_ContentsUI, which supplies the slot IDs and takes
/// back control on cancel and after the action popup closes.
/// </summary>
public class HeroSkillTransPopupAdvanceUI : MonoBehaviour
{
	// Create Variable
	#region Variable

	private const int COUNT_MAX = 9999999;
	/// <summary>
	/// Passed as the first argument of StringUtil.GetCountString for every stat and lord value row,
	/// including rows in the nested lord panel. The cost labels use COUNT_MAX instead.
	/// </summary>
	private const long COUNT_MAX_STAT = 99999L;
	/// <summary>
	/// Owner of this view. It supplies m_TransSlotID and m_TargetSlotID for the skill swap and the
	/// action popup, ClosePopup as the action popup's close callback, and SetContentsType for
	/// cancel.
	/// </summary>
	public  HeroSkillTransPopupContentsUI          m_ContentsUI;
	/// <summary>
	/// Only its depth is read, in FindGameObjects, to stack the description and info panels above
	/// it. It must be assigned before Awake.
	/// </summary>
	public  UIPanel                                m_HeroSkillTransPopupPanel;
	/// <summary>
	/// Supplies the nickname for both profiles, the gold balance, the diamond balance and the corps
	/// membership test used by the gold lock and the gold checks.
	/// </summary>
	public  TerritoryData                          m_TerritoryData;
	/// <summary>
	/// Hero giving up the skill. Its learned skill at the trans slot goes into the preview copy,
	/// and its lock, NPC and unique flags gate the payment buttons.
	/// </summary>
	public  TerritoryHeroData                      m_TransHeroData;
	/// <summary>
	/// Hero receiving the skill. It is the before side of every comparison row and is passed on
	/// unchanged to the action popup.
	/// </summary>
	public  TerritoryHeroData                      m_TargetHeroData;
	/// <summary>
	/// Skill shown in the select slot and the description panel. It may be null, which shows
	/// Skill_None with an empty title and description.
	/// </summary>
	public  HeroSkillData                          m_TransSkillData;
	/// <summary>
	/// May be null, in which case the target slot shows Skill_None.
	/// </summary>
	public  HeroSkillData                          m_TargetSkillData;
	/// <summary>
	/// Gold and diamond prices, read both for the button labels and for the balance checks before
	/// the action popup opens.
	/// </summary>
	public  ManageInfoData.SkillTransPaymentData   m_SelectedPaymentData;
	//
	private GameObject      m_TipLabelObj;
	private GameObject      m_MainUIObj;
	private GameObject      m_MainInfoUIObj;
	private GameObject      m_HeroUIObj;
	private GameObject      m_TransProfileUIParentObj;
	private GameObject      m_TransProfileUIObj;
	private GameObject      m_TransHeroRibbonLabelObj;
	private GameObject      m_TargetProfileUIParentObj;
	private GameObject      m_TargetProfileUIObj;
	private GameObject      m_SelectSkillObj;
	private GameObject      m_TargetSkillObj;
	private GameObject      m_DescriptionUIObj;
	private GameObject      m_DescriptionPanelObj;
	private GameObject      m_DescriptionPanelBGSpriteObj;
	private GameObject      m_DescSelectSkillObj;
	private GameObject      m_DescTitleLabelObj;
	private GameObject      m_DescContentsLabelObj;
	private GameObject      m_DetailUIObj;
	private GameObject      m_InfoPanelObj;
	private GameObject 		m_InfoPanelBGSpriteObj;
	private GameObject      m_InfoUIObj;
	private GameObject      m_InfoUITitleObj;
	private GameObject      m_InfoUIAttackLabelObj;
	private GameObject      m_InfoUIArmorLabelObj;
	private GameObject      m_InfoUIHPLabelObj;
	private GameObject      m_InfoUIConveyLabelObj;
	private GameObject      m_InfoUIMovingLabelObj;
	private GameObject      m_StatusUIObj;
	private GameObject      m_StatusUITitleObj;
	private GameObject      m_StatusUIStrengthLabelObj;
	private GameObject      m_StatusUIDexterityLabelObj;
	private GameObject      m_StatusUICharmLabelObj;
	private GameObject      m_StatusUIIntelligenceLabelObj;
	private GameObject      m_StatusUIConditionLabelObj;
	private GameObject      m_StatusUILuckLabelObj;
	private GameObject      m_StatusUILeaderLabelObj;
	private GameObject      m_StatusUIPoliticsLabelObj;
	private GameObject      m_LordResourceUIObj;
	private GameObject      m_LordMilitaryUIObj;
	private GameObject      m_SkillUISrcObj;
	private GameObject      m_PropertyUISrcObj;
	private GameObject      m_ButtonUIObj;
	private GameObject      m_GoldObj;
	private GameObject      m_GoldCountLabelObj;
	private GameObject      m_GoldBtnLabelObj;
	private GameObject      m_GoldDecoObj;
	private GameObject      m_GoldDecoTitleLabelObj;
	private GameObject      m_GoldDecoCountLabelObj;
	private GameObject      m_GoldLockSpriteObj;
	private GameObject      m_DiaObj;
	private GameObject      m_DiaCountLabelObj;
	private GameObject      m_DiaBtnLabelObj;
	private GameObject      m_DiaDecoObj;
	private GameObject      m_DiaDecoTitleLabelObj;
	private GameObject      m_DiaDecoCountLabelObj;
	private GameObject      m_DiaLockSpriteObj;
	private GameObject      m_CloseObj;
	private GameObject      m_CloseBtnLabelObj;
	//
	private UILabel                  m_TipLabel;
	private UILabel                  m_TransHeroRibbonLabel;
	private UILabel                  m_DescTitleLabel;
	private UILabel                  m_DescContentsLabel;
	private UISprite				 m_SelectSkillSprite;
	private UISprite				 m_TargetSkillSprite;
	private UISprite                 m_DescSelectSkillSprite;
	private PopupCommonHeroProfileUI m_TransProfileUI;
	private PopupCommonHeroProfileUI m_TargetProfileUI;
	private UIPanel 			     m_DescPanel;
	private UISprite 			     m_DescPanelBGSprite;
	private UIPanel 			     m_InfoPanel;
	/// <summary>
	/// Public, but FindGameObjects overwrites it with the sprite found under InfoPanel, so any
	/// value set in the inspector is replaced.
	/// </summary>
	public  UISprite 			     m_InfoPanelBGSprite;
	private	UILabel					 m_InfoUITitle;
	private IconTextUI				 m_InfoUIAttackLabel;
	private IconTextUI				 m_InfoUIArmorLabel;
	private IconTextUI				 m_InfoUIHPLabel;
	private IconTextUI				 m_InfoUIConveyLabel;
	private IconTextUI				 m_InfoUIMovingLabel;
	private UILabel					 m_StatusUITitle;
	private IconTextUI				 m_StatusUIStrengthLabel;
	private IconTextUI				 m_StatusUIDexterityLabel;
	private IconTextUI				 m_StatusUICharmLabel;
	private IconTextUI				 m_StatusUIIntelligenceLabel;
	private IconTextUI        		 m_StatusUIConditionLabel;
	private IconTextUI               m_StatusUILuckLabel;
	private IconTextUI               m_StatusUILeaderLabel;
	private IconTextUI               m_StatusUIPoliticsLabel;
	private UILabel 			     m_GoldCountLabel;
	private UILabel 			     m_GoldBtnLabel;
	private UILabel 			     m_GoldDecoTitleLabel;
	private UILabel 			     m_GoldDecoCountLabel;
	private UILabel 			     m_DiaCountLabel;
	private UILabel 			     m_DiaBtnLabel;
	private UILabel 			     m_DiaDecoTitleLabel;
	private UILabel 			     m_DiaDecoCountLabel;
	private UILabel 			     m_CloseBtnLabel;
	//
	private UIAtlas                        m_SkillIconAtlas;
	/// <summary>
	/// Copy of m_TargetHeroData with the skill swap applied. It is the after side of every
	/// comparison, and both nested panels hold references to it.
	/// </summary>
	private TerritoryHeroData              m_DummyTargetHeroData;
	private SkillTransLordResourceUI       m_LordResourceUI;
	private SkillTransLrdMilitaryUI        m_LordMilitaryUI;

	#endregion Variable

	// Unity Methods
	#region MonoBehaviour

	void Awake()
	{
		// Order matters. InitScripts uses the objects found first, and SetUIData reads the preview
		// copy that InitScripts builds.
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	#endregion MonoBehaviour

	// Methods
	#region Private Methods

	void FindGameObjects()
	{
		// Loaded first because the three skill sprites are pointed at this atlas at the end of
		// this method, and SetUIData checks sprite names against it.
		m_SkillIconAtlas     = GL.Inst.LoadResMgrHeroSkillIconAtlas();

		// Every Transform.Find path is tied to the prefab layout. If a child is renamed, Find
		// returns null and the .gameObject access throws, which ends Awake early.
		m_TipLabelObj        = transform.Find("TipUI/LabelOffset/TipLabel").gameObject;
		//
		m_MainUIObj              = transform.Find("MainUI").gameObject;
		// MainUI holds the two hero profiles and skill slots under MainInfoUI, and the skill
		// description panel under DescriptionUI.
		m_MainInfoUIObj          = m_MainUIObj.transform.Find("MainInfoUI").gameObject;
		m_HeroUIObj              = m_MainInfoUIObj.transform.Find("HeroUI").gameObject;
		m_TransProfileUIParentObj= m_HeroUIObj.transform.Find("TransProfileUI").gameObject;
		// Loads the shared profile view under the parent. The ribbon label is then looked up on
		// the parent, not on the loaded object.
		m_TransProfileUIObj      = GL.Inst.LoadCommonHeroProfileUI(m_TransProfileUIParentObj);
		m_TransHeroRibbonLabelObj= m_TransProfileUIParentObj.transform.Find("LabelOffset/RibbonLabel").gameObject;
		m_TargetProfileUIParentObj= m_HeroUIObj.transform.Find("TargetProfileUI").gameObject;
		m_TargetProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_TargetProfileUIParentObj);
		//
		m_SelectSkillObj         = m_MainInfoUIObj.transform.Find("SkillUI/SelectSkill/Slot00").gameObject;
		m_TargetSkillObj         = m_MainInfoUIObj.transform.Find("SkillUI/TargetSkill/Slot00").gameObject;

		m_DescriptionUIObj       = m_MainUIObj.transform.Find("DescriptionUI").gameObject;
		m_DescriptionPanelObj    = m_DescriptionUIObj.transform.Find("DescPanel").gameObject;
		m_DescriptionPanelBGSpriteObj = m_DescriptionPanelObj.transform.Find("BGSprite").gameObject;
		m_DescSelectSkillObj     = m_DescriptionPanelObj.transform.Find("IconSprite").gameObject;
		m_DescTitleLabelObj      = m_DescriptionPanelObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_DescContentsLabelObj   = m_DescriptionPanelObj.transform.Find("LabelOffset/ContentsLabel").gameObject;

		//
		m_DetailUIObj            = transform.Find("DetailUI").gameObject;
		m_InfoPanelObj           = m_DetailUIObj.transform.Find("InfoPanel").gameObject;
		m_InfoPanelBGSpriteObj = m_InfoPanelObj.transform.Find("BGSprite").gameObject;
		m_InfoUIObj              = m_InfoPanelObj.transform.Find("InfoUI").gameObject;
		m_InfoUITitleObj         = m_InfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_InfoUIAttackLabelObj   = m_InfoUIObj.transform.Find("Contents/Attack/LabelOffset/CountLabel").gameObject;
		m_InfoUIArmorLabelObj    = m_InfoUIObj.transform.Find("Contents/Armor/LabelOffset/CountLabel").gameObject;
		m_InfoUIHPLabelObj       = m_InfoUIObj.transform.Find("Contents/HP/LabelOffset/CountLabel").gameObject;
		m_InfoUIConveyLabelObj   = m_InfoUIObj.transform.Find("Contents/Convey/LabelOffset/CountLabel").gameObject;
		m_InfoUIMovingLabelObj   = m_InfoUIObj.transform.Find("Contents/Moving/LabelOffset/CountLabel").gameObject;
		//
		m_StatusUIObj            = m_InfoPanelObj.transform.Find("StatusUI").gameObject;
		m_StatusUITitleObj       = m_StatusUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_StatusUIStrengthLabelObj   = m_StatusUIObj.transform.Find("Contents/Strength/LabelOffset/CountLabel").gameObject;
		m_StatusUIDexterityLabelObj  = m_StatusUIObj.transform.Find("Contents/Dexterity/LabelOffset/CountLabel").gameObject;
		m_StatusUICharmLabelObj      = m_StatusUIObj.transform.Find("Contents/Charm/LabelOffset/CountLabel").gameObject;
		m_StatusUIIntelligenceLabelObj= m_StatusUIObj.transform.Find("Contents/Intelligence/LabelOffset/CountLabel").gameObject;
		m_StatusUIConditionLabelObj  = m_StatusUIObj.transform.Find("Contents/Condition/LabelOffset/CountLabel").gameObject;
		m_StatusUILuckLabelObj       = m_StatusUIObj.transform.Find("Contents/Luck/LabelOffset/CountLabel").gameObject;
		m_StatusUILeaderLabelObj     = m_StatusUIObj.transform.Find("Contents/Leader/LabelOffset/CountLabel").gameObject;
		m_StatusUIPoliticsLabelObj   = m_StatusUIObj.transform.Find("Contents/Politics/LabelOffset/CountLabel").gameObject;

		m_LordResourceUIObj      = m_InfoPanelObj.transform.Find("LordUI").gameObject;
		m_LordMilitaryUIObj      = m_InfoPanelObj.transform.Find("MilitaryUI").gameObject;

		//
		m_ButtonUIObj            = transform.Find("ButtonUI").gameObject;
		m_GoldObj                = m_ButtonUIObj.transform.Find("Gold").gameObject;
		m_GoldCountLabelObj      = m_GoldObj.transform.Find("LabelOffset/CountLabel").gameObject;
		m_GoldBtnLabelObj        = m_GoldObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_GoldDecoObj            = m_ButtonUIObj.transform.Find("GoldDeco").gameObject;
		m_GoldDecoTitleLabelObj  = m_GoldDecoObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_GoldDecoCountLabelObj  = m_GoldDecoObj.transform.Find("LabelOffset/CountLabel").gameObject;
		m_GoldLockSpriteObj      = m_GoldObj.transform.Find("LockSprite").gameObject;
		//
		m_DiaObj                 = m_ButtonUIObj.transform.Find("Dia").gameObject;
		m_DiaCountLabelObj       = m_DiaObj.transform.Find("LabelOffset/CountLabel").gameObject;
		m_DiaBtnLabelObj         = m_DiaObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_DiaDecoObj             = m_ButtonUIObj.transform.Find("DiaDeco").gameObject;
		m_DiaDecoTitleLabelObj   = m_DiaDecoObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_DiaDecoCountLabelObj   = m_DiaDecoObj.transform.Find("LabelOffset/CountLabel").gameObject;
		m_DiaLockSpriteObj       = m_DiaObj.transform.Find("LockSprite").gameObject;
		//
		m_CloseObj               = m_ButtonUIObj.transform.Find("Close").gameObject;
		m_CloseBtnLabelObj       = m_CloseObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		//
		m_TipLabel               = m_TipLabelObj.GetComponent<UILabel>();
		m_TransHeroRibbonLabel   = m_TransHeroRibbonLabelObj.GetComponent<UILabel>();
		m_DescTitleLabel         = m_DescTitleLabelObj.GetComponent<UILabel>();
		m_DescContentsLabel      = m_DescContentsLabelObj.GetComponent<UILabel>();
		m_SelectSkillSprite      = m_SelectSkillObj.GetComponent<UISprite>();
		m_TargetSkillSprite      = m_TargetSkillObj.GetComponent<UISprite>();
		m_DescSelectSkillSprite  = m_DescSelectSkillObj.GetComponent<UISprite>();
		m_DescPanel              = m_DescriptionPanelObj.GetComponent<UIPanel>();
		m_DescPanelBGSprite      = m_DescriptionPanelBGSpriteObj.GetComponent<UISprite>();
		//
		m_InfoUITitle            = m_InfoUITitleObj.GetComponent<UILabel>();
		// Each count label gets a new IconTextUI added at runtime, so the row can later show a
		// value with an optional arrow icon and a colored difference through SetData.
		m_InfoUIAttackLabel      = m_InfoUIAttackLabelObj.AddComponent<IconTextUI>();
		m_InfoUIArmorLabel       = m_InfoUIArmorLabelObj.AddComponent<IconTextUI>();
		m_InfoUIHPLabel          = m_InfoUIHPLabelObj.AddComponent<IconTextUI>();
		m_InfoUIConveyLabel      = m_InfoUIConveyLabelObj.AddComponent<IconTextUI>();
		m_InfoUIMovingLabel      = m_InfoUIMovingLabelObj.AddComponent<IconTextUI>();

		// Every comparison row in this class and in the nested panels uses this same icon scale.
		m_InfoUIAttackLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		m_InfoUIArmorLabel.m_IconDefSize  = new Vector3(0.8f, 0.8f, 0.8f);
		m_InfoUIHPLabel.m_IconDefSize     = new Vector3(0.8f, 0.8f, 0.8f);
		m_InfoUIConveyLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		m_InfoUIMovingLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		//
		m_StatusUITitle          = m_StatusUITitleObj.GetComponent<UILabel>();
		m_StatusUIStrengthLabel  = m_StatusUIStrengthLabelObj.AddComponent<IconTextUI>();
		m_StatusUIDexterityLabel = m_StatusUIDexterityLabelObj.AddComponent<IconTextUI>();
		m_StatusUICharmLabel     = m_StatusUICharmLabelObj.AddComponent<IconTextUI>();
		m_StatusUIIntelligenceLabel= m_StatusUIIntelligenceLabelObj.AddComponent<IconTextUI>();
		m_StatusUIConditionLabel = m_StatusUIConditionLabelObj.AddComponent<IconTextUI>();
		m_StatusUILuckLabel      = m_StatusUILuckLabelObj.AddComponent<IconTextUI>();

		m_StatusUIStrengthLabel.m_IconDefSize    = new Vector3(0.8f, 0.8f, 0.8f);
		m_StatusUIDexterityLabel.m_IconDefSize   = new Vector3(0.8f, 0.8f, 0.8f);
		m_StatusUICharmLabel.m_IconDefSize       = new Vector3(0.8f, 0.8f, 0.8f);
		m_StatusUIIntelligenceLabel.m_IconDefSize= new Vector3(0.8f, 0.8f, 0.8f);
		m_StatusUIConditionLabel.m_IconDefSize   = new Vector3(0.8f, 0.8f, 0.8f);
		m_StatusUILuckLabel.m_IconDefSize        = new Vector3(0.8f, 0.8f, 0.8f);
		// The leader and politics rows are created after the others but get the same IconTextUI
		// setup and icon scale.
		m_StatusUILeaderLabel                    = m_StatusUILeaderLabelObj.AddComponent<IconTextUI>();
		m_StatusUILeaderLabel.m_IconDefSize      = new Vector3(0.8f, 0.8f, 0.8f);
		m_StatusUIPoliticsLabel                  = m_StatusUIPoliticsLabelObj.AddComponent<IconTextUI>();
		m_StatusUIPoliticsLabel.m_IconDefSize    = new Vector3(0.8f, 0.8f, 0.8f);
		//
		m_InfoPanel              = m_InfoPanelObj.GetComponent<UIPanel>();
		m_InfoPanelBGSprite      = m_InfoPanelBGSpriteObj.GetComponent<UISprite>();
		// The description panel sits two above the popup panel and the info panel one above it, so
		// the description draws over the detail panel. Changing the popup depth after Awake does
		// not move them.
		m_DescPanel.depth        = m_HeroSkillTransPopupPanel.depth + 2;
		m_DescPanel.alpha        = 1.0f;
		m_InfoPanel.depth        = m_HeroSkillTransPopupPanel.depth + 1;
		m_InfoPanel.alpha        = 1.0f;
		//
		m_GoldCountLabel         = m_GoldCountLabelObj.GetComponent<UILabel>();
		m_GoldBtnLabel           = m_GoldBtnLabelObj.GetComponent<UILabel>();
		m_GoldDecoTitleLabel     = m_GoldDecoTitleLabelObj.GetComponent<UILabel>();
		m_GoldDecoCountLabel     = m_GoldDecoCountLabelObj.GetComponent<UILabel>();
		m_DiaCountLabel          = m_DiaCountLabelObj.GetComponent<UILabel>();
		m_DiaBtnLabel            = m_DiaBtnLabelObj.GetComponent<UILabel>();
		m_DiaDecoTitleLabel      = m_DiaDecoTitleLabelObj.GetComponent<UILabel>();
		m_DiaDecoCountLabel      = m_DiaDecoCountLabelObj.GetComponent<UILabel>();
		m_CloseBtnLabel          = m_CloseBtnLabelObj.GetComponent<UILabel>();

		// The atlas loaded at the start is shared by all three skill sprites, so the sprite names
		// set in SetUIData resolve against it.
		m_SelectSkillSprite.atlas = m_SkillIconAtlas;
		m_TargetSkillSprite.atlas = m_SkillIconAtlas;
		m_DescSelectSkillSprite.atlas = m_SkillIconAtlas;
		// Both lock sprites start hidden. InitScripts shows the gold one when needed, and nothing
		// in this class shows the diamond one.
		m_GoldLockSpriteObj.SetActive(false);
		m_DiaLockSpriteObj.SetActive(false);
	}

	/// <summary>
	/// Builds the preview copy first, then attaches each view with the same steps: deactivate,
	/// AddComponent, assign fields, activate. Unity delays Awake for a component added to an
	/// inactive object until the object is activated, so each view's Awake sees the fields already
	/// set.
	/// </summary>
	void InitScripts()
	{
		// 대상 영웅 임시 정보 생성
		SetDummyHeroData();

		// 3. 변경 전 영웅 편성창.
		m_TransProfileUIObj.SetActive(false);
		// Added while its object is inactive, so the profile component cannot start before the
		// hero, territory and nickname are assigned.
		m_TransProfileUI             = m_TransProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		m_TransProfileUI.m_TerritoryData      = m_TerritoryData;
		m_TransProfileUI.m_HeroUnitData       = m_TransHeroData;
		m_TransProfileUI.m_UserNickName       = m_TerritoryData.UserInfoData.NickName;
		// The click callback is the new component's own ShowProfilePopup, bound to this instance.
		m_TransProfileUI.m_ProfileClickCallBack = m_TransProfileUI.ShowProfilePopup; // Action 함수.

		// 4. 변경된 영웅 수정.
		m_TransProfileUI.m_IsStarSpace        = true;
		// Reactivating the object runs the profile component's Awake with the fields above already
		// set.
		m_TransProfileUIObj.SetActive(true);

		// 6. 변경 전 영웅 편성창.
		m_TargetProfileUIObj.SetActive(false);
		// Same steps for the receiving hero's profile. It gets the original m_TargetHeroData, not
		// the preview copy, and the star spacing flag is not set.
		m_TargetProfileUI            = m_TargetProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		m_TargetProfileUI.m_TerritoryData     = m_TerritoryData;
		m_TargetProfileUI.m_HeroUnitData      = m_TargetHeroData;
		m_TargetProfileUI.m_UserNickName      = m_TerritoryData.UserInfoData.NickName;
		m_TargetProfileUI.m_ProfileClickCallBack= m_TargetProfileUI.ShowProfilePopup; // Action 함수.
		m_TargetProfileUIObj.SetActive(true);

		//
		m_LordResourceUIObj.SetActive(false);
		// Old is the receiving hero as it is, and new is the preview copy. The nested panel fills
		// its rows in its own Awake when the next line activates it.
		m_LordResourceUI             = m_LordResourceUIObj.AddComponent<SkillTransLordResourceUI>();
		m_LordResourceUI.m_OldHeroData = m_TargetHeroData;
		m_LordResourceUI.m_NewHeroData = m_DummyTargetHeroData;
		m_LordResourceUIObj.SetActive(true);
		//
		m_LordMilitaryUIObj.SetActive(false);
		// Same deactivate, assign and activate steps as the lord panel, with the same old and new
		// heroes.
		m_LordMilitaryUI             = m_LordMilitaryUIObj.AddComponent<SkillTransLrdMilitaryUI>();
		m_LordMilitaryUI.m_OldHeroData = m_TargetHeroData;
		m_LordMilitaryUI.m_NewHeroData = m_DummyTargetHeroData;
		m_LordMilitaryUIObj.SetActive(true);
		// Gold Lock
		m_GoldLockSpriteObj.SetActive(m_TransHeroData.IsNPCorUniqueHero || m_TerritoryData.IsHeroCorpsData(m_TransHeroData.HiredID));

		//
		GL.Inst.InstallButtonMsg(m_GoldObj, gameObject, "OnGoldClick");
		GL.Inst.InstallButtonMsg(m_DiaObj, gameObject, "OnDiaClick");
		GL.Inst.InstallButtonMsg(m_CloseObj, gameObject, "OnCloseClick");
	}

	/// <summary>
	/// Builds m_DummyTargetHeroData with the TerritoryHeroData constructor that takes the target
	/// hero. It then looks up the trans hero's learned skill at m_TransSlotID and the copy's at
	/// m_TargetSlotID, and swaps them on the copy. If either lookup returns null, no swap happens
	/// and the preview compares the target against the constructor's result as it stands.
	/// </summary>
	void SetDummyHeroData()
	{
		m_DummyTargetHeroData    = new TerritoryHeroData(m_TargetHeroData);

		TerritoryHeroData.LearnedSkillData transLearned  = m_TransHeroData.GetLearnedSkillDataBySlot(m_ContentsUI.m_TransSlotID, true);
		TerritoryHeroData.LearnedSkillData targetLearned = m_DummyTargetHeroData.GetLearnedSkillDataBySlot(m_ContentsUI.m_TargetSlotID, true);
		if( transLearned != null && targetLearned != null)
		{
			// Stats read from the copy afterwards, in SetDetailUIData and in both nested panels,
			// are the after values of the comparison.
			m_DummyTargetHeroData.SwapLearnedSkillData(targetLearned, transLearned);
		}
	}

	/// <summary>
	/// Fills the fixed labels, the skill icons and description, sizes the description background,
	/// fills the comparison rows through SetDetailUIData, and then fills the cost buttons.
	/// </summary>
	void SetUIData()
	{
		// 3.1 알림
		m_TipLabel.text                  = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroUnionTipMessage);
		//
		m_TransHeroRibbonLabel.text      = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroSkillTransSelectHero);
		//
		if(m_TransSkillData == null)
		{
			// Skill_None is the fallback sprite both when no skill is given and when the atlas
			// lacks the skill's sprite.
			m_SelectSkillSprite.spriteName   = "Skill_None";
			m_DescSelectSkillSprite.spriteName = "Skill_None";
		}
		else
		{
			// HasAtlasSprite guards against missing names. For example, a ProfileSpriteName that
			// is not in the atlas shows Skill_None instead.
			m_SelectSkillSprite.spriteName   = GL.Inst.HasAtlasSprite(m_SkillIconAtlas, m_TransSkillData.ProfileSpriteName) ? m_TransSkillData.ProfileSpriteName : "Skill_None";
			m_DescSelectSkillSprite.spriteName = GL.Inst.HasAtlasSprite(m_SkillIconAtlas, m_TransSkillData.ProfileSpriteName) ? m_TransSkillData.ProfileSpriteName : "Skill_None";		
		}
		//
		m_DescTitleLabel.text            = m_TransSkillData != null ? m_TransSkillData.Name : string.Empty;
		m_DescContentsLabel.text         = m_TransSkillData != null ? m_TransSkillData.Description : string.Empty;
		// Background height is the label's offset below its parent, negated to a positive
		// distance, plus the label height. For example, a label at y -40 with height 120 gives
		// 160. It is measured after both description labels are filled.
		float heightSize                 = -m_DescContentsLabelObj.transform.localPosition.y + m_DescContentsLabel.height;
		// Only the height changes; the current width is passed back unchanged.
		GL.Inst.StretchUIWidget(m_DescPanelBGSprite, m_DescPanelBGSprite.width, heightSize);
		//
		if(m_TargetSkillData == null)
		{
			m_TargetSkillSprite.spriteName   = "Skill_None";
		}
		else
		{
			m_TargetSkillSprite.spriteName   = GL.Inst.HasAtlasSprite(m_SkillIconAtlas, m_TargetSkillData.ProfileSpriteName) ? m_TargetSkillData.ProfileSpriteName : "Skill_None";
		}

		// 대상 영웅의 정보 가리기 창....
		SetDetailUIData();

		//
		m_GoldCountLabel.text            = StringUtil.GetCountString(COUNT_MAX, m_SelectedPaymentData.GoldCount);
		// The gold and diamond buttons share the same localized action and success-rate titles and
		// differ only in price and rate.
		m_GoldBtnLabel.text              = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SkillTrans);
		m_GoldDecoTitleLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroSkillTransSuccessProb);
		// The success rate is scaled to percent and floored. A rate of 0.755 becomes 75.5, which
		// is shown as 75 followed by the percent symbol.
		m_GoldDecoCountLabel.text        = string.Format("{0}{1}", Mathf.Floor(DM.Inst.ManageData.SkillTransSuccessProb * 100).ToString(), StringUtil.GetPercentSimbol());
		m_DiaCountLabel.text             = StringUtil.GetCountString(COUNT_MAX, m_SelectedPaymentData.DiamondCount);
		m_DiaBtnLabel.text               = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SkillTrans);
		m_DiaDecoTitleLabel.text         = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroSkillTransSuccessProb);
		// The diamond option always shows a fixed 100 percent, unlike the gold rate read from the
		// manage data.
		m_DiaDecoCountLabel.text         = string.Format("100{0}", StringUtil.GetPercentSimbol());
		m_CloseBtnLabel.text             = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
	}

	/// <summary>
	/// Each row pairs the receiving hero's current value with the preview copy's value for the same
	/// stat. Rows with no change show only the value.
	/// </summary>
	void SetDetailUIData()
	{
		// 4.1
		m_InfoUITitle.text               = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroInfo);
		SetTitleValueString(m_InfoUIAttackLabel,   GLEnum.ButtonStringType.HeroAtk,      m_TargetHeroData.AttackPoint,              m_DummyTargetHeroData.AttackPoint);
		SetTitleValueString(m_InfoUIArmorLabel,    GLEnum.ButtonStringType.HeroArmor,    m_TargetHeroData.ArmorPoint,               m_DummyTargetHeroData.ArmorPoint);
		SetTitleValueString(m_InfoUIHPLabel,       GLEnum.ButtonStringType.HeroHitPoint, m_TargetHeroData.HitPointMax,              m_DummyTargetHeroData.HitPointMax);
		SetTitleValueString(m_InfoUIConveyLabel,   GLEnum.ButtonStringType.HeroConvey,   m_TargetHeroData.ConvoyPoint,              m_DummyTargetHeroData.ConvoyPoint);
		SetTitleValueString(m_InfoUIMovingLabel,   GLEnum.ButtonStringType.HeroMoving,   m_TargetHeroData.MovingPoint,              m_DummyTargetHeroData.MovingPoint);
		//
		m_StatusUITitle.text             = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStatTitle);
		SetTitleValueString(m_StatusUIStrengthLabel,      GLEnum.ButtonStringType.HeroStrength,      m_TargetHeroData.Strength,        m_DummyTargetHeroData.Strength);
		SetTitleValueString(m_StatusUIDexterityLabel,     GLEnum.ButtonStringType.HeroDexterity,     m_TargetHeroData.Dexterity,       m_DummyTargetHeroData.Dexterity);
		SetTitleValueString(m_StatusUICharmLabel,         GLEnum.ButtonStringType.HeroCharm,         m_TargetHeroData.Charm,           m_DummyTargetHeroData.Charm);
		SetTitleValueString(m_StatusUIIntelligenceLabel,  GLEnum.ButtonStringType.HeroIntelligence,  m_TargetHeroData.Intelligence,    m_DummyTargetHeroData.Intelligence);
		SetTitleValueString(m_StatusUIConditionLabel,     GLEnum.ButtonStringType.HeroCondition,     m_TargetHeroData.Condition,       m_DummyTargetHeroData.Condition);
		SetTitleValueString(m_StatusUILuckLabel,          GLEnum.ButtonStringType.HeroLuck,          m_TargetHeroData.Luck,            m_DummyTargetHeroData.Luck);
		SetTitleValueString(m_StatusUILeaderLabel,        GLEnum.ButtonStringType.HeroLead,          m_TargetHeroData.Leadership,      m_DummyTargetHeroData.Leadership);
		SetTitleValueString(m_StatusUIPoliticsLabel,      GLEnum.ButtonStringType.HeroPolitics,      m_TargetHeroData.Statesmanship,   m_DummyTargetHeroData.Statesmanship);
	}

	/// <summary>
	/// Writes a row as a localized title plus the after value. When the values differ, it adds an
	/// up or down arrow and the signed difference wrapped in NGUI color tags: red for a rise, blue
	/// for a drop. For example, before 120 and after 150 gives an up arrow and a red 30. Before 150
	/// and after 120 gives a down arrow and a blue -30.
	/// </summary>
	void SetTitleValueString(IconTextUI iconTextUI, GLEnum.ButtonStringType buttonType, long beforeValue, long afterValue)
	{
		// Exact comparison of longs, so a change of even one point shows the arrow and the
		// difference.
		if(beforeValue == afterValue)
		{
			iconTextUI.SetData(GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, StringUtil.GetCountString(COUNT_MAX_STAT, afterValue)));
		}
		else
		{
			bool isRaise = beforeValue < afterValue;

			iconTextUI.SetData(GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, StringUtil.GetCountString(COUNT_MAX_STAT, afterValue)),
				isRaise ? GLEnum.PopupIconType.MiniArrow_Up : GLEnum.PopupIconType.MiniArrow_Down,
				string.Format("{0}{1}{2}",
				isRaise ? StringUtil.NGUIColorStartSimbol(CLConst.TEXT_RED_COLOR) : StringUtil.NGUIColorStartSimbol(CLConst.TEXT_BLUE_COLOR),
				StringUtil.GetCountString(COUNT_MAX_STAT, afterValue - beforeValue, true), // 증감의 표시의 경우 플러스 마이너스 표시.
				StringUtil.NGUIColorEndSimbol())
			);
		}
	}

	/// <summary>
	/// Plays the click sound, then runs the gold checks in ShowHeroSkillActionPopup.
	/// </summary>
	void OnGoldClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		ShowHeroSkillActionPopup(GLEnum.SkillTransPayType.Gold);
	}

	/// <summary>
	/// The diamond path skips the NPC, unique and corps checks and only tests the diamond balance.
	/// </summary>
	void OnDiaClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		ShowHeroSkillActionPopup(GLEnum.SkillTransPayType.Diamond);
	}

	/// <summary>
	/// Runs the checks for the chosen payment. On the first failure it shows an alert and returns;
	/// otherwise it opens HeroSkillTransActionPopup with all the selection data. The delete lock
	/// check comes first and applies to both payments. Gold then checks, in order, NPC hero, unique
	/// hero, gold balance and corps membership, so a unique hero short on gold sees the unique
	/// message.
	/// </summary>
	void ShowHeroSkillActionPopup(GLEnum.SkillTransPayType payType)
	{
		// 잠금, 골드 결제시 상태 체크 
		if(m_TransHeroData.IsDeleteLock)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantLockHeroTitle, GLEnum.MessageStringType.CantLockHeroMessage);
			return;
		}

		if(payType == GLEnum.SkillTransPayType.Gold)
		{
			if(m_TransHeroData.IsNPCHero) //  NPC 영웅의 경우 기술 교체 불가능
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireDefaultHeroTitle, GLEnum.MessageStringType.CantUnhireDefaultHeroMessage);
				return;
			}
			else if(m_TransHeroData.IsUniqueHero) // 유니크 영웅 
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireUniqueHeroTitle, GLEnum.MessageStringType.TradeSkillOnlyDiaUniqueHeroMessage);
				return;
			}
			else if(m_TerritoryData.GoldCount < m_SelectedPaymentData.GoldCount)
			{
				// The shortfall test is strict: a balance exactly equal to the price passes.
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackResourcesTitle, GLEnum.MessageStringType.LackResourcesMessage);
				return;
			}
			// 코어 영웅이라면......
			else if(m_TerritoryData.IsHeroCorpsData(m_TransHeroData.HiredID))
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CorpsHeroTitle, GLEnum.MessageStringType.CorpsHeroSkillTransErrorMessage);
				return;
			}
		}
		else
		{
			// 다이아 부족 체크
			if(m_TerritoryData.UserInfoData.DiamondCount < m_SelectedPaymentData.DiamondCount)
			{
				// An equal balance passes here too. A diamond shortfall shows the lack-of-diamond
				// confirm popup instead of the plain alert used elsewhere.
				GL.Inst.ShowLackDiamondConfirmPopup();
				return;
			}
		}

		// The popup's fields are assigned after ShowPopup returns it. The original heroes are
		// passed, not the preview copy.
		HeroSkillTransActionPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroSkillTransActionPopup>();
		popup.m_TerritoryData       = m_TerritoryData;
		popup.m_TransHeroData       = m_TransHeroData;
		popup.m_TargetHeroData      = m_TargetHeroData;
		popup.m_TransSkillData      = m_TransSkillData;
		popup.m_TargetSkillData     = m_TargetSkillData;
		popup.m_TransSlotID         = m_ContentsUI.m_TransSlotID;
		popup.m_TargetSlotID        = m_ContentsUI.m_TargetSlotID;
		popup.m_SelectedPaymentData = m_SelectedPaymentData;
		popup.m_SelectedPaymentType = payType;
		// Closing after the action is handed to m_ContentsUI.ClosePopup rather than handled in
		// this view.
		popup.m_CloseAction         = m_ContentsUI.ClosePopup;
	}

	/// <summary>
	/// Cancel closes nothing here; it switches the contents UI back to the Base type.
	/// </summary>
	void OnCloseClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_ContentsUI.SetContentsType(GLEnum.HeroSkillTransPopupType.Base);
	}

	#endregion Private Methods

	// inner class, method
	#region SkillTransLordResourceUI
	class SkillTransLordResourceUI: MonoBehaviour
	{
		/// <summary>
		/// Both heroes must be set before this component's Awake, which InitScripts ensures by
		/// adding it to an inactive object and activating it afterwards.
		/// </summary>
		public TerritoryHeroData m_OldHeroData;
		public TerritoryHeroData m_NewHeroData;
		private GameObject m_TitleLabelObj;
		private GameObject m_GoldLabelObj;
		private GameObject m_FoodLabelObj;
		private GameObject m_WoodLabelObj;
		private GameObject m_IronLabelObj;
		private GameObject m_GoodsLabelObj;
		private GameObject m_BuildTimeLabelObj;
		private GameObject m_ResearchTimeLabelObj;
		private GameObject m_ArmDrillTimeLabelObj;
		private GameObject m_TradeTimeLabelObj;
		private UILabel           m_TitleLabel;
		private IconTextUI        m_GoldLabel;
		private IconTextUI        m_FoodLabel;
		private IconTextUI        m_WoodLabel;
		private IconTextUI        m_IronLabel;
		private IconTextUI        m_GoodsLabel;
		private IconTextUI        m_BuildTimeLabel;
		private IconTextUI        m_ResearchTimeLabel;
		private IconTextUI        m_ArmDrillTimeLabel;
		private IconTextUI        m_TradeTimeLabel;
	
		/// <summary>
		/// Runs once, when the object is activated. The rows are not refreshed if the hero data
		/// changes later.
		/// </summary>
		void Awake()
		{
			FindGameObjects();
			// Order matters: SetUIData writes into the IconTextUI rows that FindGameObjects has
			// just created.
			SetUIData();
		}

		void FindGameObjects()
		{
			m_TitleLabelObj             = transform.Find("Title/LabelOffset/TitleLabel").gameObject;
			m_GoldLabelObj              = transform.Find("Contents/Gold/LabelOffset/CountLabel").gameObject;
			m_FoodLabelObj              = transform.Find("Contents/Food/LabelOffset/CountLabel").gameObject;
			m_WoodLabelObj              = transform.Find("Contents/Wood/LabelOffset/CountLabel").gameObject;
			m_IronLabelObj              = transform.Find("Contents/Iron/LabelOffset/CountLabel").gameObject;
			m_GoodsLabelObj             = transform.Find("Contents/Goods/LabelOffset/CountLabel").gameObject;
			m_BuildTimeLabelObj         = transform.Find("Contents/BuildTime/LabelOffset/CountLabel").gameObject;
			m_ResearchTimeLabelObj      = transform.Find("Contents/ResearchTime/LabelOffset/CountLabel").gameObject;
			m_ArmDrillTimeLabelObj      = transform.Find("Contents/ArmDrillTime/LabelOffset/CountLabel").gameObject;
			m_TradeTimeLabelObj         = transform.Find("Contents/TradeTime/LabelOffset/CountLabel").gameObject;
			//
			m_TitleLabel                = m_TitleLabelObj.GetComponent<UILabel>();
			m_GoldLabel                 = m_GoldLabelObj.AddComponent<IconTextUI>();
			m_FoodLabel                 = m_FoodLabelObj.AddComponent<IconTextUI>();
			m_WoodLabel                 = m_WoodLabelObj.AddComponent<IconTextUI>();
			m_IronLabel                 = m_IronLabelObj.AddComponent<IconTextUI>();
			m_GoodsLabel                = m_GoodsLabelObj.AddComponent<IconTextUI>();
			m_BuildTimeLabel            = m_BuildTimeLabelObj.AddComponent<IconTextUI>();
			m_ResearchTimeLabel         = m_ResearchTimeLabelObj.AddComponent<IconTextUI>();
			m_ArmDrillTimeLabel         = m_ArmDrillTimeLabelObj.AddComponent<IconTextUI>();
			m_TradeTimeLabel            = m_TradeTimeLabelObj.AddComponent<IconTextUI>();
	
			m_GoldLabel.m_IconDefSize   = new Vector3(0.8f, 0.8f, 0.8f);
			m_FoodLabel.m_IconDefSize   = new Vector3(0.8f, 0.8f, 0.8f);
			m_WoodLabel.m_IconDefSize   = new Vector3(0.8f, 0.8f, 0.8f);
			m_IronLabel.m_IconDefSize   = new Vector3(0.8f, 0.8f, 0.8f);
			m_GoodsLabel.m_IconDefSize  = new Vector3(0.8f, 0.8f, 0.8f);
			m_BuildTimeLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
			m_ResearchTimeLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
			m_ArmDrillTimeLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
			m_TradeTimeLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		}
	
		/// <summary>
		/// The income rows use the relative-change formatter. The four time rows use the reduce
		/// formatter, which shows each rate inverted.
		/// </summary>
		void SetUIData()
		{
			m_TitleLabel.text                = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LordAffairsInfo);
			SetTitleValueString(m_GoldLabel,    GLEnum.ButtonStringType.LordGoldPerHour, m_OldHeroData.LordGoldCountPerHour,   m_NewHeroData.LordGoldCountPerHour);
			SetTitleValueString(m_FoodLabel,    GLEnum.ButtonStringType.LordFoodPerHour, m_OldHeroData.LordFoodCountPerHour,   m_NewHeroData.LordFoodCountPerHour);
			SetTitleValueString(m_WoodLabel,    GLEnum.ButtonStringType.LordWoodPerHour, m_OldHeroData.LordWoodCountPerHour,   m_NewHeroData.LordWoodCountPerHour);
			SetTitleValueString(m_IronLabel,    GLEnum.ButtonStringType.LordIronPerHour, m_OldHeroData.LordIronCountPerHour,   m_NewHeroData.LordIronCountPerHour);
			SetTitleValueString(m_GoodsLabel,   GLEnum.ButtonStringType.LordTradeGoodsPerDay,m_OldHeroData.LordGoodsCountPerDay, m_NewHeroData.LordGoodsCountPerDay);
			SetTitleReduceValueString(m_BuildTimeLabel,        GLEnum.ButtonStringType.LordReduceBuildTime,    m_OldHeroData.LordBuildingTimeRate, m_NewHeroData.LordBuildingTimeRate);
			SetTitleReduceValueString(m_ResearchTimeLabel,     GLEnum.ButtonStringType.LordReduceResearchTime, m_OldHeroData.LordResearchTimeRate, m_NewHeroData.LordResearchTimeRate);
			SetTitleReduceValueString(m_ArmDrillTimeLabel,     GLEnum.ButtonStringType.LordReduceArmDrillTime, m_OldHeroData.LordArmUnitDrillTimeRate, m_NewHeroData.LordArmUnitDrillTimeRate);
			SetTitleReduceValueString(m_TradeTimeLabel,        GLEnum.ButtonStringType.LordReduceTradeTime, m_OldHeroData.LordTradingTimeRate, m_NewHeroData.LordTradingTimeRate);
		}
	
		/// <summary>
		/// Same shape as the outer row formatter, but it takes doubles, floors them before display,
		/// and shows the difference as a ratio of the old value. For example, before 200 and after
		/// 250 passes 50 / 200 = 0.25 to GetPercentString, and a drop from 250 to 200 passes -0.2.
		/// </summary>
		void SetTitleValueString(IconTextUI iconTextUI, GLEnum.ButtonStringType buttonType, double beforeValue, double afterValue)
		{
			if(beforeValue == afterValue)
			{
				// Math.Floor drops the fraction before the count string is built, so 12.9 is shown
				// as 12.
				iconTextUI.SetData(GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, 
				                   StringUtil.GetCountString(HeroSkillTransPopupAdvanceUI.COUNT_MAX_STAT, (long)Math.Floor(afterValue))));
			}
			else
			{
				bool isRaise = beforeValue < afterValue;
	
				iconTextUI.SetData(GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, StringUtil.GetCountString(HeroSkillTransPopupAdvanceUI.COUNT_MAX_STAT, (long)Math.Floor(afterValue))),
				                   isRaise ? GLEnum.PopupIconType.MiniArrow_Up : GLEnum.PopupIconType.MiniArrow_Down,
				                   string.Format("{0}{1}{2}",
				                                 isRaise ? StringUtil.NGUIColorStartSimbol(CLConst.TEXT_RED_COLOR) : StringUtil.NGUIColorStartSimbol(CLConst.TEXT_BLUE_COLOR),
				                                 StringUtil.GetPercentString((afterValue - beforeValue)/beforeValue, 1, false, true), // 증감의 표시의 경우 플러스 마이너스 표시.
				                                 StringUtil.NGUIColorEndSimbol())
				                  );
			}
		}

		/// <summary>
		/// Shows 1 minus each rate, so a rate of 0.9 is passed as 0.1 to GetPercentString. A lower
		/// rate therefore shows as a rise. For example, before 0.95 and after 0.9 gives isReduce
		/// true, an up arrow in red, and a difference of about 0.05.
		/// </summary>
		void SetTitleReduceValueString(IconTextUI iconTextUI, GLEnum.ButtonStringType buttonType, double beforeReduceValue, double afterReduceValue)
		{
			// 스트링을 다루기 쉽게 변경하여, 감소를 표현하기 위해 뿌려줄 값은.....
			if(beforeReduceValue == afterReduceValue)
			{
				iconTextUI.SetData(GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, StringUtil.GetPercentString(1.0 - afterReduceValue, 3, false, false)));
			}
			else
			{
				// A lower after rate means a larger displayed value, which is why isReduce picks
				// the up arrow and the red color.
				bool isReduce = beforeReduceValue > afterReduceValue;

				iconTextUI.SetData(GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, StringUtil.GetPercentString(1.0 - afterReduceValue, 3, false, false)),
				                   isReduce ? GLEnum.PopupIconType.MiniArrow_Up : GLEnum.PopupIconType.MiniArrow_Down,
				                   string.Format("{0}{1}{2}",
				                                 isReduce ? StringUtil.NGUIColorStartSimbol(CLConst.TEXT_RED_COLOR) : StringUtil.NGUIColorStartSimbol(CLConst.TEXT_BLUE_COLOR),
				                                 StringUtil.GetPercentString(beforeReduceValue - afterReduceValue, 1, false, true), // 증감의 표시의 경우 플러스 마이너스 표시.
				                                 StringUtil.NGUIColorEndSimbol()));
			}
		}
	}
	#endregion SkillTransLordResourceUI

	#region SkillTransLrdMilitaryUI
	class SkillTransLrdMilitaryUI: MonoBehaviour
	{
		/// <summary>
		/// Old is the receiving hero and new is the preview copy. Like the lord panel, both must be
		/// set before Awake runs.
		/// </summary>
		public TerritoryHeroData m_OldHeroData;
		public TerritoryHeroData m_NewHeroData;
		private GameObject m_TitleLabelObj;
		private GameObject        m_InfantryLabelObj;
		private GameObject        m_CavalryLabelObj;
		private GameObject        m_WizardryLabelObj;
		private GameObject        m_ArcheryLabelObj;
		private GameObject        m_SiegeUnitLabelObj;
		private GameObject        m_SpecialForcesLabelObj;
		private UILabel              m_TitleLabel;
		private IconTextUI           m_InfantryLabel;
		private IconTextUI           m_CavalryLabel;
		private IconTextUI           m_WizardryLabel;
		private IconTextUI           m_ArcheryLabel;
		private IconTextUI           m_SiegeUnitLabel;
		private IconTextUI           m_SpecialForcesLabel;
	
		void Awake()
		{
			FindGameObjects();
			// Order matters: SetUIData writes into the IconTextUI rows that FindGameObjects has
			// just created.
			SetUIData();
		}
	
		void FindGameObjects()
		{
			m_TitleLabelObj             = transform.Find("Title/LabelOffset/TitleLabel").gameObject;
			m_InfantryLabelObj          = transform.Find("Contents/Infantry/LabelOffset/CountLabel").gameObject;
			m_CavalryLabelObj           = transform.Find("Contents/Cavalry/LabelOffset/CountLabel").gameObject;
			m_WizardryLabelObj          = transform.Find("Contents/Wizardry/LabelOffset/CountLabel").gameObject;
			m_ArcheryLabelObj           = transform.Find("Contents/Archery/LabelOffset/CountLabel").gameObject;
			m_SiegeUnitLabelObj         = transform.Find("Contents/SiegeUnit/LabelOffset/CountLabel").gameObject;
			m_SpecialForcesLabelObj     = transform.Find("Contents/SpecialForces/LabelOffset/CountLabel").gameObject;
			//
			m_TitleLabel                = m_TitleLabelObj.GetComponent<UILabel>();
			m_InfantryLabel             = m_InfantryLabelObj.AddComponent<IconTextUI>();
			m_CavalryLabel              = m_CavalryLabelObj.AddComponent<IconTextUI>();
			m_WizardryLabel             = m_WizardryLabelObj.AddComponent<IconTextUI>();
			m_ArcheryLabel              = m_ArcheryLabelObj.AddComponent<IconTextUI>();
			m_SiegeUnitLabel            = m_SiegeUnitLabelObj.AddComponent<IconTextUI>();
			m_SpecialForcesLabel        = m_SpecialForcesLabelObj.AddComponent<IconTextUI>();
	
			m_InfantryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
			m_CavalryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
			m_WizardryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
			m_ArcheryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
			m_SiegeUnitLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
			m_SpecialForcesLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
		}
	
		/// <summary>
		/// One row per arm section, each comparing GetArmSectionAtkArmorTotalPointWithBaseUnit on
		/// the old and the new hero.
		/// </summary>
		void SetUIData()
		{
			m_TitleLabel.text                = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CastleMilTitle); // 군부대 정보.

			SetTitleValueString(m_InfantryLabel,        GLEnum.ButtonStringType.CastleMilInfantry,        m_OldHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Infantry),       m_NewHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Infantry));
			SetTitleValueString(m_CavalryLabel,         GLEnum.ButtonStringType.CastleMilCavalry,         m_OldHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Cavalry),        m_NewHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Cavalry));
			SetTitleValueString(m_WizardryLabel,        GLEnum.ButtonStringType.CastleMilWizardry,        m_OldHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Wizardry),       m_NewHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Wizardry));
			SetTitleValueString(m_ArcheryLabel,         GLEnum.ButtonStringType.CastleMilArchery,         m_OldHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Archery),        m_NewHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Archery));
			SetTitleValueString(m_SiegeUnitLabel,       GLEnum.ButtonStringType.CastleMilSiegeUnit,       m_OldHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SiegeUnit),      m_NewHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SiegeUnit));
			SetTitleValueString(m_SpecialForcesLabel,   GLEnum.ButtonStringType.CastleMilSpecialForces,   m_OldHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SpecialForces),  m_NewHeroData.GetArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SpecialForces));
		}
	
		/// <summary>
		/// Unlike the lord panel, values are shown directly as percentages and the difference is
		/// absolute, not relative. For example, before 0.10 and after 0.15 passes 0.15 as the value
		/// and about 0.05 as the change.
		/// </summary>
		void SetTitleValueString(IconTextUI iconTextUI, GLEnum.ButtonStringType buttonType, double beforeValue, double afterValue)
		{
			// Compared with exact double equality, so only identical values take the plain path
			// without an arrow.
			if(beforeValue == afterValue)
			{
				iconTextUI.SetData(GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, 
				                   StringUtil.GetPercentString(afterValue, 2, false, false)));
			}
			else
			{
				bool isRaise = beforeValue < afterValue;
	
				iconTextUI.SetData(GL.Inst.LocalStringMgr.GetTitleValueString(buttonType, StringUtil.GetPercentString(afterValue, 2, false, false)),
				                   isRaise ? GLEnum.PopupIconType.MiniArrow_Up : GLEnum.PopupIconType.MiniArrow_Down,
				                   string.Format("{0}{1}{2}",
				                                 isRaise ? StringUtil.NGUIColorStartSimbol(CLConst.TEXT_RED_COLOR) : StringUtil.NGUIColorStartSimbol(CLConst.TEXT_BLUE_COLOR),
				                                 StringUtil.GetPercentString(afterValue - beforeValue, 1, false, true), // 증감의 표시의 경우 플러스 마이너스 표시.
				                                 StringUtil.NGUIColorEndSimbol())
				                  );
			}
		}
	}
	#endregion SkillTransLrdMilitaryUI
}
