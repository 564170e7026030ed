/*
 * Runs the hero item enchant popup. It fills the item card, the effect list with current and
 * next-level values, the player's resource counts and the two enchant buttons, then sends the
 * enchant request and plays its result animation. Start resolves the UI objects, installs the
 * button messages and calls SetUIData, whose first step, SetEnchantData, loads the gained-item
 * record and the next-level enchant row that the other setters read. A click records the enchant
 * type, and EnchantConfirm checks the cost and asks for confirmation. The confirm callback then
 * sends the request, and the success or fail result drives coroutines that end by rerunning the
 * same setters. m_CanAction blocks clicks from confirmation until SetButtonUIData reopens them.
 */
using UnityEngine;
using System;
using System.Collections; 
using System.Collections.Generic;

/// <summary>
/// The public data fields and m_PopupPanel must be assigned before Start runs, because Start reads
/// them straight away. m_TerritoryHeroData may stay null, in which case the request sends -1 as the
/// hired ID.
/// </summary>
public class HeroItemEnchantPopupContentsUI : MonoBehaviour 
{
	//-- Const
	private const long				MAX_RES_COUNT		= 999999999L;
	private const long				MAX_DIA_COUNT		= 999L;
	/// <summary>
	/// Minimum height of each effect row in the description list, and also the vertical offset and
	/// half of the rise used by the floating resource-use effect.
	/// </summary>
	private const float				BUFF_DESC_YGAP		= 25f;
	
	//-- Private Member
	private GameObject				m_TipLabelObj;
	
	private GameObject 				m_MainUIObj;
	
	private GameObject				m_MainInfoUIObj;
	private GameObject				m_ItemUIParentObj;
	private GameObject				m_ItemProfileObj;
	private GameObject				m_SuccessSpriteObj;
	private GameObject				m_FailSpriteObj;
	
	/// <summary>
	/// Parent of the resource token template. Tokens are cloned under it, and ResetUIData clears
	/// its children before each new enchant.
	/// </summary>
	private GameObject				m_EffectUIObj;
	private GameObject				m_ItemUISrcObj;
	private GameObject				m_EffectFXObj;
	private GameObject				m_ElectricityBallEffectSrcObj;
	private GameObject				m_FireworkEffectSrcObj;
	private GameObject				m_FailEffectSrcObj;
	
	private GameObject				m_DescriptionUIObj;
	private GameObject				m_DescriptionPanelObj;
	private GameObject				m_DescriptionPanelBGSpriteObj;
	private GameObject				m_DescItemProfileParentObj;
	private GameObject				m_DescItemProfileObj;
	private GameObject				m_DescItemNameLabelObj;
	private GameObject				m_DescItemInfoTitleLabelObj;
	private GameObject				m_DescItemInfoDetailObj;
	private GameObject				m_DescItemInfoDetailItemSrcObj;
	
	private GameObject				m_ResourceUIObj;
	private GameObject				m_ResTitleLabelObj;
	private GameObject				m_ResFireLabelObj;
	private GameObject				m_ResLightLabelObj;
	private GameObject				m_ResWaterLabelObj;
	private GameObject				m_ResWindLabelObj;
	private GameObject				m_ResEarthLabelObj;
	private GameObject				m_ResDiaLabelObj;
	
	private GameObject				m_ButtonUIObj;
	private GameObject				m_NormalBtnObj;
	private GameObject				m_NormalBtnLabelObj;
	private GameObject				m_NormalBtnDecoLabelObj;
	private GameObject				m_NormalBtnDecoCountLabelObj;
	private GameObject				m_NormalBtnLockSpriteObj;
	private GameObject				m_NormalBtnCostUIObj;
	private GameObject				m_SpecialBtnObj;
	private GameObject				m_SpecialBtnLabelObj;
	private GameObject				m_SpecialBtnDecoLabelObj;
	private GameObject				m_SpecialBtnDecoCountLabelObj;
	private GameObject				m_SpecialBtnLockSpriteObj;
	private GameObject				m_SpecialBtnCostUIObj;
	
	private UILabel					m_TipLabel;
	
	private UIPanel					m_DescriptionPanel;
	private UIScrollView			m_DescriptionScrollView;
	private UISprite				m_DescriptionPanelBGSprite;
	private UILabel					m_DescItemNameLabel;
	private UILabel					m_DescItemInfoTitleLabel;
	
	private UILabel					m_ResTitleLabel;
	private UILabel					m_ResFireLabel;
	private UILabel					m_ResLightLabel;
	private UILabel					m_ResWaterLabel;
	private UILabel					m_ResWindLabel;
	private UILabel					m_ResEarthLabel;
	private UILabel					m_ResDiaLabel;
	
	private UILabel					m_NormalBtnLabel;
	private UILabel					m_NormalBtnDecoLabel;
	private UILabel					m_NormalBtnDecoCountLabel;
	private IconTextUI				m_NormalBtnCostLabel;
	private UILabel					m_SpecialBtnLabel;
	private UILabel					m_SpecialBtnDecoLabel;
	private UILabel					m_SpecialBtnDecoCountLabel;
	private IconTextUI				m_SpecialBtnCostLabel;
	
	//-- Value
	private HeroItemData.EnchantData m_ItemEnchantData;
	
	//-- Data
	private TerritoryData.ItemGainedData	m_ItemGainedData;

	/// <summary>
	/// Component for the main item card. It is added on the first SetItemData call and only updated
	/// in place after that.
	/// </summary>
	private PopupCommonItemProfileUI	m_ItemProfileUI;
	
	/// <summary>
	/// Same kind of component for the card inside the description panel, kept in step with the main
	/// card by SetItemData.
	/// </summary>
	private PopupCommonItemProfileUI	m_DescItemProfileUI;
	
	//-- Flag
	private bool					m_CanAction;
	
	//-- Private
	private enum EnchantType
	{
		Normal	= 0,
		Special	= 1,
	}
	
	/// <summary>
	/// Set by the button handlers and cast to int as the enchant type in the request, so
	/// renumbering Normal or Special changes what is sent.
	/// </summary>
	private EnchantType				m_EnchantType;
	
	/// <summary>
	/// Result of the last request, as read from the reply code. ShowEffectPhaseOne uses it to pick
	/// the success or fail animation.
	/// </summary>
	private	bool					m_SuccessEnchant;
	
	//-- Resource
	private int						m_NormalReqRes;
	/// <summary>
	/// Paired with m_NormalReqRes. For diamond-costed items both hold diamond totals. Otherwise
	/// m_NormalReqRes is the item's own resource cost and this field is the extra diamond cost of a
	/// special enchant. Both are 0 when no next level exists.
	/// </summary>
	private int						m_SpecialReqRes;
	
	/// <summary>
	/// Tweeners added to the main item card and the result sprites during the animation.
	/// DestoryTweenScript destroys them and empties the list, so repeated enchants do not pile
	/// components onto the same objects.
	/// </summary>
	private List<UITweener>			m_tweenerList;
	
	//-- External Objects.
	public HeroItemEnchantPopup     m_HeroItemEnchantPopup;
	/// <summary>
	/// Only its depth is read, to place the description panel above it.
	/// </summary>
	public UIPanel                  m_PopupPanel;	
	public UserInfoData			   m_UserInfoData;
	public TerritoryData           m_TerritoryData; 
	public ITerritoryHeroItemData  m_TerritoryHeroItemData;
	public HeroItemData			   m_HeroItemData;
	public TerritoryHeroData       m_TerritoryHeroData;

	/// <summary>
	/// Floating token showing one resource icon and count during the result animation. Awake reads
	/// m_ResType and m_ReqCount, so callers add it to an inactive clone, set both fields, and only
	/// then activate the object. Unity defers Awake on an inactive object until activation, so the
	/// fields are in place by then.
	/// </summary>
	private class ResourceItemUI : MonoBehaviour
	{
		public GLEnum.ItemEnchantResourceType	m_ResType;
		public int								m_ReqCount;
		
		private GameObject						m_ProfileSpriteObj;
		private GameObject						m_CountLabelObj;
		
		private UISprite						m_ProfileSprite;
		private UILabel							m_CountLabel;
		
		void Awake()
		{
			FindGameObjects();
			SetUIData();
		}
		
		private void FindGameObjects()
		{
			m_ProfileSpriteObj	        = transform.Find("ProfileSprite").gameObject;
			m_CountLabelObj		        = transform.Find("CountLabel").gameObject;

            m_ProfileSprite				= m_ProfileSpriteObj.GetComponent<UISprite>();
            m_CountLabel				= m_CountLabelObj.GetComponent<UILabel>();
		}
		
		/// <summary>
		/// Runs once from Awake, so later changes to the two public fields are not redrawn.
		/// </summary>
		private void SetUIData()
		{
			m_ProfileSprite.spriteName	= SNConst.GetItemEnchantIconSpriteName(m_ResType);
			m_CountLabel.text			= StringUtil.GetCountString(MAX_RES_COUNT, m_ReqCount);
		}
	}
	
    //--------------------------------------------------
    // Mono
    //--------------------------------------------------
    void Start() 
    {
		// State is reset here rather than in field initialisers. m_CanAction starts true and is
		// set again by SetButtonUIData according to whether a next level exists.
		m_tweenerList				= new List<UITweener>();
		
		m_NormalReqRes				= 0;
		m_SpecialReqRes				= 0;
		
		m_CanAction					= true;
		m_EnchantType				= EnchantType.Normal;
		
		m_SuccessEnchant			= false;

        // Order matters, because InitScripts and SetUIData use the references that FindGameObjects
        // resolves.
        FindGameObjects();
        InitScripts();
        SetUIData();
    }
	
    //--------------------------------------------------
    // Structure
    //--------------------------------------------------
    private void FindGameObjects()
    {
        // Each lookup reads .gameObject on the result of Transform.Find, so a renamed or moved
        // child in the prefab throws a NullReferenceException here.
        m_TipLabelObj					= transform.Find("Anchor_MM/Offset/Anchor_M/TipUI/LabelOffset/TipLabel").gameObject;
		
        m_MainUIObj						= transform.Find("Anchor_MM/Offset/Anchor_M/MainUI").gameObject;
		
		m_MainInfoUIObj					= m_MainUIObj.transform.Find("MainInfoUI").gameObject;
        m_ItemUIParentObj	            = m_MainInfoUIObj.transform.Find("ItemUI").gameObject;
		// The returned object is used as the item card that SetItemData later adds
		// PopupCommonItemProfileUI to. The description card is handled the same way below.
		m_ItemProfileObj				= GL.Inst.LoadCommonItemUI(m_ItemUIParentObj);
		m_SuccessSpriteObj				= m_MainInfoUIObj.transform.Find("SuccessSprite").gameObject;
		m_FailSpriteObj					= m_MainInfoUIObj.transform.Find("FailSprite").gameObject;
		
		m_EffectUIObj					= m_MainInfoUIObj.transform.Find("EffectUI").gameObject;
		m_ItemUISrcObj					= m_EffectUIObj.transform.Find("ItemUI").gameObject;
		m_EffectFXObj					= m_MainInfoUIObj.transform.Find("EffectFX").gameObject;
		m_ElectricityBallEffectSrcObj	= m_EffectFXObj.transform.Find("ElectricityBallEffect").gameObject;
		m_FireworkEffectSrcObj			= m_EffectFXObj.transform.Find("FireworkEffect").gameObject;
		m_FailEffectSrcObj				= m_EffectFXObj.transform.Find("FailEffect").gameObject;
		
		m_DescriptionUIObj				= m_MainUIObj.transform.Find("DescriptionUI").gameObject;
        m_DescriptionPanelObj			= m_DescriptionUIObj.transform.Find("DescPanel").gameObject;
		m_DescriptionPanelBGSpriteObj	= m_DescriptionPanelObj.transform.Find("BGSprite").gameObject;
        m_DescItemProfileParentObj		= m_DescriptionPanelObj.transform.Find("ProfileUI").gameObject;
		m_DescItemProfileObj			= GL.Inst.LoadCommonItemUI(m_DescItemProfileParentObj);
        m_DescItemNameLabelObj			= m_DescriptionPanelObj.transform.Find("ItemNameLabel").gameObject;
        m_DescItemInfoTitleLabelObj		= m_DescriptionPanelObj.transform.Find("Info/TitleLabel").gameObject;
        m_DescItemInfoDetailObj			= m_DescriptionPanelObj.transform.Find("Info/Detail").gameObject;
		m_DescItemInfoDetailItemSrcObj	= m_DescItemInfoDetailObj.transform.Find("Item").gameObject;
		
        m_ResourceUIObj					= m_MainUIObj.transform.Find("ResourceUI").gameObject;
        m_ResTitleLabelObj				= m_ResourceUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_ResFireLabelObj				= m_ResourceUIObj.transform.Find("LabelOffset/FireLabel").gameObject;
        m_ResLightLabelObj				= m_ResourceUIObj.transform.Find("LabelOffset/LightLabel").gameObject;
        m_ResWaterLabelObj				= m_ResourceUIObj.transform.Find("LabelOffset/WaterLabel").gameObject;
        m_ResWindLabelObj				= m_ResourceUIObj.transform.Find("LabelOffset/WindLabel").gameObject;
        m_ResEarthLabelObj				= m_ResourceUIObj.transform.Find("LabelOffset/EarthLabel").gameObject;
        m_ResDiaLabelObj				= m_ResourceUIObj.transform.Find("LabelOffset/DiaLabel").gameObject;
		
        m_ButtonUIObj					= transform.Find("Anchor_MM/Offset/Anchor_M/ButtonUI").gameObject;
        m_NormalBtnObj					= m_ButtonUIObj.transform.Find("NormalBtn").gameObject;
        m_NormalBtnLabelObj				= m_NormalBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_NormalBtnDecoLabelObj			= m_NormalBtnObj.transform.Find("Deco/LabelOffset/TitleLabel").gameObject;
        m_NormalBtnDecoCountLabelObj	= m_NormalBtnObj.transform.Find("Deco/LabelOffset/CountLabel").gameObject;
		m_NormalBtnLockSpriteObj		= m_NormalBtnObj.transform.Find("LockSprite").gameObject;
		m_NormalBtnCostUIObj			= m_NormalBtnObj.transform.Find("CostUI").gameObject;
        m_SpecialBtnObj					= m_ButtonUIObj.transform.Find("SpecialBtn").gameObject;
        m_SpecialBtnLabelObj			= m_SpecialBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_SpecialBtnDecoLabelObj		= m_SpecialBtnObj.transform.Find("Deco/LabelOffset/TitleLabel").gameObject;
        m_SpecialBtnDecoCountLabelObj	= m_SpecialBtnObj.transform.Find("Deco/LabelOffset/CountLabel").gameObject;
		m_SpecialBtnLockSpriteObj		= m_SpecialBtnObj.transform.Find("LockSprite").gameObject;
		m_SpecialBtnCostUIObj			= m_SpecialBtnObj.transform.Find("CostUI").gameObject;
		
		m_TipLabel						= m_TipLabelObj.GetComponent<UILabel>();
		
		m_DescriptionPanelBGSprite		= m_DescriptionPanelBGSpriteObj.GetComponent<UISprite>();
		m_DescriptionPanel				= m_DescriptionPanelObj.GetComponent<UIPanel>();
		// One depth above the popup panel so that NGUI draws the scrolled description over it.
		// This needs m_PopupPanel set before Start.
		m_DescriptionPanel.depth		= m_PopupPanel.depth+1;
        m_DescriptionScrollView			= m_DescriptionPanelObj.GetComponent<UIScrollView>();
        m_DescItemNameLabel				= m_DescItemNameLabelObj.GetComponent<UILabel>();
        m_DescItemInfoTitleLabel		= m_DescItemInfoTitleLabelObj.GetComponent<UILabel>();
		
        m_ResTitleLabel					= m_ResTitleLabelObj.GetComponent<UILabel>();
        m_ResFireLabel					= m_ResFireLabelObj.GetComponent<UILabel>();
        m_ResLightLabel					= m_ResLightLabelObj.GetComponent<UILabel>();
        m_ResWaterLabel					= m_ResWaterLabelObj.GetComponent<UILabel>();
        m_ResWindLabel					= m_ResWindLabelObj.GetComponent<UILabel>();
        m_ResEarthLabel					= m_ResEarthLabelObj.GetComponent<UILabel>();
        m_ResDiaLabel					= m_ResDiaLabelObj.GetComponent<UILabel>();
		
        m_NormalBtnLabel				= m_NormalBtnLabelObj.GetComponent<UILabel>();
        m_NormalBtnDecoLabel			= m_NormalBtnDecoLabelObj.GetComponent<UILabel>();
        m_NormalBtnDecoCountLabel		= m_NormalBtnDecoCountLabelObj.GetComponent<UILabel>();
		// IconTextUI is added at runtime rather than found, and both buttons get identical
		// styling. SetButtonUIData later fills in the icons and text.
		m_NormalBtnCostLabel			= m_NormalBtnCostUIObj.AddComponent<IconTextUI>();
		m_NormalBtnCostLabel.m_Align	= IconTextUI.Align.Center;
		m_NormalBtnCostLabel.m_IconDefSize = new Vector2(0.8f, 0.8f);
		m_NormalBtnCostLabel.m_FontSize	= 19;
		m_NormalBtnCostLabel.m_FontEffectColor = new Color32(91, 41, 0, 255);
		m_NormalBtnCostLabel.m_FontEffect = UILabel.Effect.Outline;
		
        m_SpecialBtnLabel				= m_SpecialBtnLabelObj.GetComponent<UILabel>();
        m_SpecialBtnDecoLabel			= m_SpecialBtnDecoLabelObj.GetComponent<UILabel>();
        m_SpecialBtnDecoCountLabel		= m_SpecialBtnDecoCountLabelObj.GetComponent<UILabel>();
		m_SpecialBtnCostLabel			= m_SpecialBtnCostUIObj.AddComponent<IconTextUI>();
		m_SpecialBtnCostLabel.m_Align	= IconTextUI.Align.Center;
		m_SpecialBtnCostLabel.m_IconDefSize = new Vector2(0.8f, 0.8f);
		m_SpecialBtnCostLabel.m_FontSize= 19;
		m_SpecialBtnCostLabel.m_FontEffectColor = new Color32(91, 41, 0, 255);
		m_SpecialBtnCostLabel.m_FontEffect = UILabel.Effect.Outline;
		
		// Templates and result sprites start hidden. Clones made from an inactive template are
		// also inactive, and the code relies on this when it adds components before calling
		// SetActive(true).
		m_SuccessSpriteObj.SetActive(false);
		m_FailSpriteObj.SetActive(false);
		m_ItemUISrcObj.SetActive(false);
		
		m_DescItemInfoDetailItemSrcObj.SetActive(false);
		
		m_ElectricityBallEffectSrcObj.SetActive(false);
		m_FireworkEffectSrcObj.SetActive(false);
		m_FailEffectSrcObj.SetActive(false);
		
		m_NormalBtnLockSpriteObj.SetActive(false);
		m_SpecialBtnLockSpriteObj.SetActive(false);
    }

    private void InitScripts()
    {
        // Presses are routed by method name to OnNormalBtnClick and OnSpecialBtnClick on this
        // object, so those names must stay as they are.
        GL.Inst.InstallButtonMsg(m_NormalBtnObj,	this.gameObject,	"OnNormalBtnClick");
        GL.Inst.InstallButtonMsg(m_SpecialBtnObj,	this.gameObject,	"OnSpecialBtnClick");
    }
	
    //--------------------------------------------------
    // function
    //--------------------------------------------------
    private void SetUIData()
    {
        m_TipLabel.text					= GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HeroItemEnchantPopup, 0);
		
        m_ResTitleLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemEnchantResource);
        m_NormalBtnLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemEnchantNormal);
        m_NormalBtnDecoLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemEnchantRate);
        m_SpecialBtnLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemEnchantSpecial);
        m_SpecialBtnDecoLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemEnchantRate);

        m_DescItemInfoTitleLabel.text	= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemEffect);
		
		// SetEnchantData must run first. SetItemData reads m_ItemGainedData and m_ItemEnchantData,
		// and SetButtonUIData reads the costs it computes.
		SetEnchantData();
        SetItemData();
		SetResouceUIData();
		SetButtonUIData();
    }
	
	/// <summary>
	/// Fills both item cards and the description panel. It names the item with its enchant level,
	/// then rebuilds one row per item effect: the current value, plus the next-level value after an
	/// arrow when there is one. Row heights add up in gap, which then sizes the background sprite.
	/// </summary>
	private void SetItemData()
	{
		if(m_ItemProfileUI == null)
		{
			// Deactivating before AddComponent delays the new component's Awake and OnEnable until
			// both data fields are assigned and the object is active again.
			m_ItemProfileObj.SetActive(false);
			m_ItemProfileUI		= m_ItemProfileObj.AddComponent<PopupCommonItemProfileUI>();
			
			m_ItemProfileUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
			m_ItemProfileUI.m_HeroItemData	= m_HeroItemData;
			
			m_ItemProfileObj.SetActive(true);
		}
		else
		{
			// Later calls only replace the territory item data and ask the card to redraw, so
			// m_HeroItemData keeps its first value.
			m_ItemProfileUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
			m_ItemProfileUI.UpdateUI();
		}
		
		if(m_DescItemProfileUI == null)
		{
			m_DescItemProfileObj.SetActive(false);
			m_DescItemProfileUI		= m_DescItemProfileObj.AddComponent<PopupCommonItemProfileUI>();
			
			m_DescItemProfileUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
			m_DescItemProfileUI.m_HeroItemData	= m_HeroItemData;
			
			m_DescItemProfileObj.SetActive(true);
		}
		else
		{
			m_DescItemProfileUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
			m_DescItemProfileUI.UpdateUI();
		}
		
		// At enchant level 3 the name comes from the ItemEnchantFormat message with "3" and the
		// item name. At level 0 the plain item name is shown.
		if (m_ItemGainedData.EnchantValue > 0)
		{
        	m_DescItemNameLabel.text	= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemEnchantFormat, m_ItemGainedData.EnchantValue.ToString(), m_HeroItemData.Name);
		}
		else
		{
			m_DescItemNameLabel.text	= m_HeroItemData.Name;
		}

        //-- Effect List
		GL.Inst.DestroyChildren(m_DescItemInfoDetailObj.transform);
		
		// One row per effect in the list. An empty list leaves gap at 0, so the background ends up
		// at height 85.
		int effectCount					= m_HeroItemData.EffectList.Count;
		Vector3 pos						= Vector3.zero;

        GameObject effectItem			= null;

        GameObject effectLabel			= null;
        GameObject effectNextLabel		= null;
        GameObject effectArrow			= null;
        
        UISprite uiIcon					= null;
        UISprite uiArrow				= null;
        UILabel uiLabel					= null;
        UILabel uiNextLabel				= null;
		
		HeroItemData.EffectData efd		= null;
        HeroItemData.EquipEffectData qed = null;
		
		// Running vertical offset for the next row. It also becomes the height that is added to
		// the background.
		float gap = 0f;
		
		// Enchant level used in the descriptions: the current value is described at slotEnchant
		// and the next one at slotEnchant + 1.
		int slotEnchant					= m_ItemGainedData == null ? 0 : m_ItemGainedData.EnchantValue;
		
		int effectLabelWidth			= 0;
		int effectLabelHeight			= 0;
		int arrowHeight					= 0;
		int arrowWidth					= 0;
		// Pixel spacing used around the icon and between the label, the arrow and the next-value
		// label.
		int gap2						= 3;
		
		for(int i = 0; i < effectCount; i++)
		{
			efd							= m_HeroItemData.EffectList[i];
			
			// Each row is cloned from the hidden template, parented next to it, and kept inactive
			// while it is laid out.
			effectItem					= (GameObject)Instantiate(m_DescItemInfoDetailItemSrcObj);
			effectItem.transform.parent	= m_DescItemInfoDetailItemSrcObj.transform.parent;
			effectItem.transform.localScale = Vector3.one;
			effectItem.SetActive(false);
			uiIcon						= effectItem.transform.Find("IconSprite").GetComponent<UISprite>();
			effectLabel					= effectItem.transform.Find("InfoLabel").gameObject;
			effectNextLabel				= effectItem.transform.Find("AfterLabel").gameObject;
            uiLabel                     = effectLabel.GetComponent<UILabel>(); 
            uiNextLabel                 = effectNextLabel.GetComponent<UILabel>();   
            effectArrow                 = effectItem.transform.Find("ArrowSprite").gameObject;
			uiArrow						= effectArrow.GetComponent<UISprite>();
			effectLabelWidth			= uiLabel.width;
			effectLabelHeight			= uiLabel.height;
			// Arrow size after its local scale, rounded up. A width of 17 at scale 1.5 gives 25.5,
			// which becomes 26.
			arrowHeight					= (int)System.Math.Ceiling(uiArrow.height * effectArrow.transform.localScale.y);
			arrowWidth					= (int)System.Math.Ceiling(uiArrow.width * effectArrow.transform.localScale.x);
			
			// An effect type with no equip-effect data hides its icon instead of getting a sprite.
			qed							= DM.Inst.GetHeroItemEquipEffectData(efd.EquipEffectType);
			
			if(qed == null)
			{
				uiIcon.gameObject.SetActive(false);
			}
			else
			{
				uiIcon.spriteName		= qed.ProfileSpriteName;	
			}

            // When a next level exists, an effect with value 0 counts as unchanging. Its text uses
            // the not-change format, and no arrow or next value is shown.
            bool everlasting =  m_ItemEnchantData != null && efd.EffectValue == 0;

            if(everlasting)
			{
                uiLabel.text				= GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ItemBreakNextNotChangeFormat, efd.EnchantDescription(slotEnchant));
			}
			else
			{
				uiLabel.text				= efd.EnchantDescription(slotEnchant);
			}

			// At the highest level m_ItemEnchantData is null, so every row shows only its current
			// value with the arrow hidden.
			if(m_ItemEnchantData != null && !everlasting)
			{
                uiNextLabel.text            = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakNextInfoFormat, efd.EnchantDescription(slotEnchant + 1));
				effectArrow.SetActive(true);
			}
			else
			{
				uiNextLabel.text			= string.Empty;
				effectArrow.SetActive(false);
			}

			// A row counts as wrapped when the printed text is wider than half the label width
			// minus the icon width and two gaps, or when the label has grown taller than the
			// template. For a 400-wide label and a 30-wide icon the limit is 400 / 2 - 30 - 6 =
			// 164 pixels.
			bool wrapped					= uiLabel.printedSize.x > ((effectLabelWidth / 2) - uiIcon.width - gap2*2) || uiLabel.height > effectLabelHeight;
            
			// A wrapped changing effect puts the arrow and the following label under the text,
			// indented 20, and narrows that label by 20 to fit. In every other case the arrow and
			// next value follow the text on the same line.
			if(wrapped && m_ItemEnchantData != null && !everlasting)   //if wrapped
			{
				pos							= effectArrow.transform.localPosition;
				pos.x						= 20;
				pos.y						= -(uiLabel.printedSize.y+8f);
				effectArrow.transform.localPosition = pos;
				
			    pos							= effectNextLabel.transform.localPosition;
				pos.x						= effectLabel.transform.localPosition.x + 20f;
				pos.y						= effectArrow.transform.localPosition.y + (arrowWidth / 2) - 3f;//fine tune for infelicitous sprite-font

				GL.Inst.StretchUIWidget(uiNextLabel, uiNextLabel.width - 20);
				effectNextLabel.transform.localPosition = pos;
			}
			else
			{
				pos							= effectArrow.transform.localPosition;
				// Same-line layout. With the label at x 40, 120 pixels of printed text and an
				// arrow height of 20, the arrow goes to 40 + 10 + 120 + 3 = 173 and the next label
				// to 173 + 10 + 3 = 186.
				pos.x						= effectLabel.transform.localPosition.x + (arrowHeight / 2) + uiLabel.printedSize.x + gap2;
				effectArrow.transform.localPosition = pos;
				
				pos							= effectNextLabel.transform.localPosition;
				pos.x						= effectArrow.transform.localPosition.x + (arrowHeight / 2) + gap2;		
				effectNextLabel.transform.localPosition = pos;
			}
			
            // Rows stack downward from the template position by the height gathered so far, so the
            // first row sits exactly where the template is.
            pos							= m_DescItemInfoDetailItemSrcObj.transform.localPosition;
            pos.y                       -= gap;
            effectItem.transform.localPosition = pos;

			effectItem.SetActive(true);

			// Each text block takes its printed height plus 5, and never less than BUFF_DESC_YGAP.
			// A single 20-pixel line adds max(25, 25) = 25. A wrapped row with a 44-pixel label
			// and a 20-pixel next label adds 49 + 25 + 5 = 79.
			if(m_ItemEnchantData!=null && wrapped) // Gap w/ next
			{
				gap						+= Mathf.Max(uiLabel.printedSize.y + 5.0f, BUFF_DESC_YGAP);
				gap 					+= Mathf.Max(uiNextLabel.printedSize.y + 5.0f, BUFF_DESC_YGAP);
				gap						+= 5.0f;
			}
			else
			{
				gap						+= Mathf.Max(uiLabel.printedSize.y + 5.0f, BUFF_DESC_YGAP);
			}
		}

		
		// Background height is a fixed 85 plus the row total. The scroll view position is then
		// reset because the content size has changed.
		GL.Inst.StretchUIWidget( m_DescriptionPanelBGSprite, m_DescriptionPanelBGSprite.width, 85 + gap);
		m_DescriptionScrollView.ResetPosition();
	}
	
	/// <summary>
	/// Loads the player's gained-item record and the enchant row for the next level, keyed by
	/// current level + 1 and item grade, then derives both costs. A null row means there is no next
	/// level: the costs drop to 0 and SetButtonUIData locks both buttons.
	/// </summary>
	void SetEnchantData()
	{
		m_ItemGainedData			= m_TerritoryData.GetItemGainedData(m_TerritoryHeroItemData.ItemGainedID);
		m_ItemEnchantData			= DM.Inst.GetItemEnchantData(m_ItemGainedData.EnchantValue+1, m_HeroItemData.ItemGrade);

		if(m_ItemEnchantData == null)
		{
			m_NormalReqRes			= 0;
			m_SpecialReqRes			= 0;
		}
		else
		{
			if(m_HeroItemData.ItemEnchantResourceType == GLEnum.ItemEnchantResourceType.Diamond)
			{
				// Diamond items convert the essence cost with the manage-data rate, rounded down.
				// 100 essence at rate 0.5 gives 50 diamonds for a normal enchant, and with
				// PlusReqDiamond 20 a special enchant costs 70.
				m_NormalReqRes		= Mathf.FloorToInt(m_ItemEnchantData.ReqEssence *DM.Inst.ManageData.ItemEnchantReqDiaRate);
				m_SpecialReqRes		= m_NormalReqRes+ m_ItemEnchantData.PlusReqDiamond;
			}
			else
			{
				// Other items pay ReqEssence of their own resource for either enchant type. A
				// special enchant adds PlusReqDiamond diamonds on top, which are checked and shown
				// separately.
				m_NormalReqRes		= m_ItemEnchantData.ReqEssence;
				m_SpecialReqRes		= m_ItemEnchantData.PlusReqDiamond;
			}
		}
	}
	
	/// <summary>
	/// Called at setup, partway through the result animation and again after it, so the labels show
	/// the counts user info holds at each point.
	/// </summary>
	private void SetResouceUIData()
	{
		m_ResFireLabel.text				= StringUtil.GetCountString(MAX_RES_COUNT, m_UserInfoData.FireCount);
		m_ResLightLabel.text			= StringUtil.GetCountString(MAX_RES_COUNT, m_UserInfoData.LightCount);
		m_ResWaterLabel.text			= StringUtil.GetCountString(MAX_RES_COUNT, m_UserInfoData.WaterCount);
		m_ResWindLabel.text				= StringUtil.GetCountString(MAX_RES_COUNT, m_UserInfoData.WindCount);
		m_ResEarthLabel.text			= StringUtil.GetCountString(MAX_RES_COUNT, m_UserInfoData.EarthCount);
		m_ResDiaLabel.text				= StringUtil.GetCountString(MAX_RES_COUNT, m_UserInfoData.DiamondCount);
	}
	
	private void SetButtonUIData()
	{
		// Sets the button locks, success rates and cost labels, and reopens clicks when a next
		// level exists.
		bool hasNext					= (m_ItemEnchantData != null);
		
		// No next level: both buttons show the lock and 0%, and m_CanAction becomes false so
		// EnchantConfirm ignores clicks.
		if( hasNext == false)
		{
			m_NormalBtnLockSpriteObj.SetActive(true);
			m_SpecialBtnLockSpriteObj.SetActive(true);
			m_NormalBtnDecoCountLabel.text	= StringUtil.GetPercentString(0, 0, false, false);
			m_SpecialBtnDecoCountLabel.text	= StringUtil.GetPercentString(0, 0, false, false);
			
			m_CanAction					= false;
		}
		else
		{
			// Base probability plus the territory bonus, and the special rate adds PlusProbability
			// on top of that sum. For example 0.6 + 0.1 gives 0.7 normal, and 0.7 + 0.2 gives 0.9
			// special. Both are then clamped to 1.
			float rate					= (float)(m_ItemEnchantData.Probability + m_TerritoryData.GetHeroItemEnchantIncRate());
		    float plusRate				= rate + m_ItemEnchantData.PlusProbability;

            if (rate > 1.0f)
                rate = 1.0f;

            if (plusRate > 1.0f)
                plusRate = 1.0f;

			// After clamping, rate equals 1 for any sum of 1 or more. The special button is then
			// locked, and EnchantConfirm applies the same limit to the unclamped sum.
			if(rate == 1.0f)
			{
				m_SpecialBtnLockSpriteObj.SetActive(true);
			}
			else // (rate < 1.0f)
			{
				m_NormalBtnLockSpriteObj.SetActive(false);
				m_SpecialBtnLockSpriteObj.SetActive(false);
			}

			m_CanAction					= true;
            
			m_NormalBtnDecoCountLabel.text	= StringUtil.GetPercentString(rate, 0, false, false);
			m_SpecialBtnDecoCountLabel.text	= StringUtil.GetPercentString(plusRate, 0, false, false);
			
			// Diamond items show one diamond cost per button. Other items show their resource cost
			// on both buttons, and the special button adds its diamond cost as a second icon.
			if(m_HeroItemData.ItemEnchantResourceType == GLEnum.ItemEnchantResourceType.Diamond)
			{
				m_NormalBtnCostLabel.SetData( GLEnum.PopupIconType.CashDia, StringUtil.GetCountString( MAX_RES_COUNT, (long)m_NormalReqRes ));
				m_SpecialBtnCostLabel.SetData( GLEnum.PopupIconType.CashDia, StringUtil.GetCountString( MAX_RES_COUNT, m_SpecialReqRes ));
			}
			else
			{
				// Enum.Parse maps the resource type to the icon type by member name. PopupIconType
				// therefore needs a member named exactly like each non-diamond resource type, or
				// Parse throws ArgumentException.
				GLEnum.PopupIconType resourceType = (GLEnum.PopupIconType)Enum.Parse(typeof(GLEnum.PopupIconType), m_HeroItemData.ItemEnchantResourceType.ToString());
				
				m_NormalBtnCostLabel.SetData( resourceType, StringUtil.GetCountString(MAX_RES_COUNT, m_NormalReqRes ));
				m_SpecialBtnCostLabel.SetData( resourceType, StringUtil.GetCountString(MAX_RES_COUNT, m_NormalReqRes ), GLEnum.PopupIconType.CashDia, StringUtil.GetCountString(MAX_RES_COUNT, m_SpecialReqRes));
			}
		}
	}
	
	//--------------------------------------------------
	// Events
	//--------------------------------------------------
	private void OnNormalBtnClick()
	{
		m_EnchantType				= EnchantType.Normal;
		
		EnchantConfirm();
	}
	
	private void OnSpecialBtnClick()
	{
		m_EnchantType				= EnchantType.Special;
		
		EnchantConfirm();
	}
	
	/// <summary>
	/// Checks that clicks are open, that a special enchant can still raise the chance, and that the
	/// player holds enough of each required resource. It then only asks for confirmation; the
	/// request itself is sent from EnchantConfirmCallBack.
	/// </summary>
	private void EnchantConfirm()
	{
		if(!m_CanAction)
			return;
		
		// A special enchant is refused once the base rate plus the territory bonus reaches 1,
		// matching the locked special button.
		if(m_EnchantType == EnchantType.Special)
		{
			float rate				= (float)(m_ItemEnchantData.Probability + m_TerritoryData.GetHeroItemEnchantIncRate());
			
			if(rate >= 1.0f)
				return;
		}
		
		
		bool enoughRes				= false;
		
		if(m_HeroItemData.ItemEnchantResourceType == GLEnum.ItemEnchantResourceType.Diamond)
		{
			enoughRes				= IsEnoughRes(GLEnum.ItemEnchantResourceType.Diamond, ((m_EnchantType == EnchantType.Normal) ? m_NormalReqRes : m_SpecialReqRes) );
		}
		else
		{
			if(m_EnchantType == EnchantType.Normal)
			{
				enoughRes			= IsEnoughRes(m_HeroItemData.ItemEnchantResourceType, m_NormalReqRes);
			}
			else
			{
				// A non-diamond special enchant needs both the item's own resource for the normal
				// cost and diamonds for the extra cost. With 50 diamonds against a special cost of
				// 70 the check fails and the lack-of-resources alert is shown.
				enoughRes			= IsEnoughRes(m_HeroItemData.ItemEnchantResourceType, m_NormalReqRes) && IsEnoughRes(GLEnum.ItemEnchantResourceType.Diamond, m_SpecialReqRes);
			}
		}
		
		if(!enoughRes)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemEnchantTitle, GLEnum.MessageStringType.ItemEnchantFailLackRes);
			return;
		}
		
		string itemName				= string.Empty;
		
		if(m_ItemGainedData.EnchantValue > 0)
		{
        	itemName	= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemEnchantFormat, m_ItemGainedData.EnchantValue.ToString(), m_HeroItemData.Name);
		}
		else
		{
			itemName	= m_HeroItemData.Name;
		}
			
		string messageContent		= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemEnchantConfirmMessage, itemName);
		
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemEnchantTitle, messageContent, EnchantConfirmCallBack);
	}
	
	/// <summary>
	/// Runs after the confirm popup. Cancel leaves everything unchanged. OK clears the previous
	/// result visuals, blocks clicks and shows loading before sending the request.
	/// </summary>
	private void EnchantConfirmCallBack(bool isOK)
	{
		if(!isOK)
			return;
		
		ResetUIData();
		
		// Stays false until SetButtonUIData runs at the end of the animation. After an error reply
		// it is never reopened, because the popup closes.
		m_CanAction					= false;
		
		GL.Inst.ShowQLoadingPopup();
		
		// Sends the hero's hired ID (or -1 when no hero data is set), the enchant type as an int,
		// and the item's gained ID.
		GL.Inst.HttpNetMgr.HeroItemEnchant( (m_TerritoryHeroData == null) ? ((long)-1) : m_TerritoryHeroData.HiredID , (int) m_EnchantType, m_TerritoryHeroItemData.ItemGainedID, HeroItemEnchantCallBack);
	}
	
	/// <summary>
	/// Acts on the reply only when the common check passes. Codes 0 and 1 start the success or fail
	/// animation, and codes 2 to 6 each show their own alert whose callback closes the popup. Any
	/// other code has no branch here.
	/// </summary>
	void HeroItemEnchantCallBack(CommonCBData cbData)
    {
        if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			
			HeroItemEnchantCBData hieCBData		= cbData as HeroItemEnchantCBData;
			
			switch(hieCBData.EnchantResCode)
			{
			case 0:
				m_SuccessEnchant		= true;
				ShowEffect();
				break;
				
			case 1:
				m_SuccessEnchant		= false;
				ShowEffect();
				break;
			case 2:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemEnchantTitle, GLEnum.MessageStringType.ItemEnchantFailLord, EnchantErrorCallBack);
				break;
			case 3:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemEnchantTitle, GLEnum.MessageStringType.ItemEnchantFailInvalidHero, EnchantErrorCallBack);
				break;
			case 4:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemEnchantTitle, GLEnum.MessageStringType.ItemEnchantFailInvalidItem, EnchantErrorCallBack);
				break;
			case 5:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemEnchantTitle, GLEnum.MessageStringType.ItemEnchantFailNotEquipItem, EnchantErrorCallBack);
				break;
			case 6:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemEnchantTitle, GLEnum.MessageStringType.ItemEnchantFailLackRes, EnchantErrorCallBack);
				break;
			}
		}
	}
	
	/// <summary>
	/// Closes the whole popup after any error alert. The isOK flag is ignored.
	/// </summary>
	private void EnchantErrorCallBack(bool isOK)
	{
		m_HeroItemEnchantPopup.ClosePopup();
	}
	
	/// <summary>
	/// Compares the player's count of one resource with a requirement, and equal counts pass: 120
	/// fire against 100 returns true. A type missing from the switch counts as 0, so it passes only
	/// when the requirement is 0 or less.
	/// </summary>
	private bool IsEnoughRes(GLEnum.ItemEnchantResourceType	resType, int reqRes)
	{
		int	userResCount		= 0;
		
		switch(resType)
		{
		case GLEnum.ItemEnchantResourceType.Diamond:
			userResCount		= m_UserInfoData.DiamondCount;
			break;
		case GLEnum.ItemEnchantResourceType.Light:
			userResCount		= m_UserInfoData.LightCount;
			break;
		case GLEnum.ItemEnchantResourceType.Fire:
			userResCount		= m_UserInfoData.FireCount;
			break;
		case GLEnum.ItemEnchantResourceType.Water:
			userResCount		= m_UserInfoData.WaterCount;
			break;
		case GLEnum.ItemEnchantResourceType.Earth:
			userResCount		= m_UserInfoData.EarthCount;
			break;
		case GLEnum.ItemEnchantResourceType.Wind:
			userResCount		= m_UserInfoData.WindCount;
			break;
		}
		
		return ( (userResCount >= reqRes) ? true : false);
	}
	
	/// <summary>
	/// Picks the normal or lack colour for a cost using the same check.
	/// </summary>
	private Color ResCountColor(GLEnum.ItemEnchantResourceType resType, int reqRes)
	{
		return ( IsEnoughRes(resType, reqRes) ? CLConst.DEFAULT_RESOURCES_COLOR : CLConst.LACK_RESOURCES_COLOR);
	}
	
	//-- Effect
	private void ShowEffect()
	{
		// Runs the animation as a coroutine so the popup keeps updating through the waits.
		StartCoroutine(ShowEffectPhaseOne());
	}
	
	/// <summary>
	/// Result timeline: tokens for the spent resources appear, and after 0.5 s the resource labels
	/// refresh and the floating use effects start. The tokens then spin 450 degrees and slide to x
	/// = 0 over 0.5 s while the main card spins back from 360 over 0.7 s. After another 0.5 s the
	/// success or fail visuals begin, and 0.3 s later UpdateItemUIData redraws everything.
	/// </summary>
	IEnumerator ShowEffectPhaseOne()
	{
		float firstActionDelay		= 0.5f;
		float duration				= 0.5f;
		float itemdelay				= 0.2f;
		float uiupdatedelay			= 0.3f;
		
		//-- Item1
		GameObject item				= null;
		ResourceItemUI itemUI		= null;
		
		GameObject item2			= null;
		ResourceItemUI item2UI		= null;
		
		Vector3	localPos			= Vector3.zero;
		
		// A diamond item needs one token. For a special enchant it moves to the mirrored side (x
		// negated) and carries the special cost.
		if(m_HeroItemData.ItemEnchantResourceType == GLEnum.ItemEnchantResourceType.Diamond)
		{
			item					= (GameObject)Instantiate(m_ItemUISrcObj);
			item.transform.parent	= m_ItemUISrcObj.transform.parent;
			item.transform.localPosition = m_ItemUISrcObj.transform.localPosition;
			localPos				= m_ItemUISrcObj.transform.localPosition;
			
			if(m_EnchantType == EnchantType.Special)
				localPos.x			= -localPos.x;
			
			item.transform.localPosition = localPos;
			item.transform.localScale = m_ItemUISrcObj.transform.localScale;
			
			itemUI					= item.AddComponent<ResourceItemUI>();
			itemUI.m_ResType		= m_HeroItemData.ItemEnchantResourceType;
			itemUI.m_ReqCount		= (m_EnchantType == EnchantType.Normal)
										? m_NormalReqRes : m_SpecialReqRes;
			item.SetActive(true);
		}
		else
		{
			item					= (GameObject)Instantiate(m_ItemUISrcObj);
			item.transform.parent	= m_ItemUISrcObj.transform.parent;
			item.transform.localPosition = m_ItemUISrcObj.transform.localPosition;
			item.transform.localScale = m_ItemUISrcObj.transform.localScale;
			
			itemUI					= item.AddComponent<ResourceItemUI>();
			itemUI.m_ResType		= m_HeroItemData.ItemEnchantResourceType;
			itemUI.m_ReqCount		= m_NormalReqRes;
			
			item.SetActive(true);
			
			// Non-diamond special enchant: the resource token stays at the template position, and
			// a second diamond token appears at the mirrored x.
			if(m_EnchantType == EnchantType.Special)
			{
				item2				= (GameObject)Instantiate(m_ItemUISrcObj);
				item2.transform.parent	= m_ItemUISrcObj.transform.parent;
				
				localPos			= m_ItemUISrcObj.transform.localPosition;
				localPos.x			= -localPos.x;
				item2.transform.localPosition = localPos;
				item2.transform.localScale = m_ItemUISrcObj.transform.localScale;
				
				item2UI				= item2.AddComponent<ResourceItemUI>();
				item2UI.m_ResType	= GLEnum.ItemEnchantResourceType.Diamond;
				item2UI.m_ReqCount	= m_SpecialReqRes;
				
				item2.SetActive(true);
			}
		}
		
		//-- Delay
		yield return new WaitForSeconds(firstActionDelay);
		
		//-- UI
		SetResouceUIData();
		
		//-- Start P.E
		if(m_HeroItemData.ItemEnchantResourceType == GLEnum.ItemEnchantResourceType.Diamond)
		{
			StartCoroutine(ShowResEffect(GLEnum.ItemEnchantResourceType.Diamond, ((m_EnchantType == EnchantType.Normal) ? m_NormalReqRes : m_SpecialReqRes), 0f));
		}
		else
		{
			// The item's own resource effect starts at once. A special enchant adds the diamond
			// effect 0.2 s later, so the two are staggered.
			StartCoroutine(ShowResEffect(m_HeroItemData.ItemEnchantResourceType, m_NormalReqRes, 0f));
			
			if(m_EnchantType == EnchantType.Special)
			{
				StartCoroutine(ShowResEffect(GLEnum.ItemEnchantResourceType.Diamond, m_SpecialReqRes, 0.2f));
			}
		}
		
		//-- Item 
		TweenRotation itemRotationTween	= item.AddComponent<TweenRotation>();
		itemRotationTween.from			= Vector3.zero;
		itemRotationTween.to			= new Vector3(0, 450, 0);
		itemRotationTween.style			= UITweener.Style.Once;
		itemRotationTween.duration		= duration;
		
		// The position tween runs from the token's current place to the same place with x = 0, so
		// tokens on both sides converge on the parent's x = 0 line.
		Vector3 fromPos					= item.transform.localPosition;
		
		TweenPosition itemPositionTween	= item.AddComponent<TweenPosition>();
		itemPositionTween.from			= fromPos;
		fromPos.x						= 0;
		itemPositionTween.to			= fromPos;
		itemPositionTween.duration		= duration;
		itemPositionTween.eventReceiver	= gameObject;
		
		if(item2 != null)
		{
			TweenRotation itemRotationTween2= item2.AddComponent<TweenRotation>();
			itemRotationTween2.from			= Vector3.zero;
			itemRotationTween2.to			= new Vector3(0, 450, 0);
			itemRotationTween2.style		= UITweener.Style.Once;
			itemRotationTween2.duration		= duration;
			
			fromPos							= item2.transform.localPosition;
			
			TweenPosition itemPositionTween2= item2.AddComponent<TweenPosition>();
			itemPositionTween2.from			= fromPos;
			fromPos.x						= 0;
			itemPositionTween2.to			= fromPos;
			itemPositionTween2.duration		= duration;
			itemPositionTween2.eventReceiver = gameObject;
		}
		
		
		//-- Effect
		StartCoroutine(ElectricityBallFXEffect(duration));
		
		
		//-- Main Item
		TweenRotation mainRotationTween	= m_ItemProfileObj.AddComponent<TweenRotation>();
		// The main card spins from 360 to 0 over duration + itemdelay = 0.7 s. It is tracked in
		// m_tweenerList so ResetUIData removes it before the next enchant. Token tweens are not
		// tracked, because they live on the token clones.
		mainRotationTween.from			= new Vector3(0, 360, 0);
		mainRotationTween.to			= Vector3.zero;
		mainRotationTween.style			= UITweener.Style.Once;
		mainRotationTween.duration		= duration+itemdelay;
		
		m_tweenerList.Add(mainRotationTween);
		
		//-- Delay
		yield return new WaitForSeconds(duration);
		
		//-- Starp other P.E
		if(m_SuccessEnchant)
		{
        	// Success pulse: after a 0.2 s delay the card scales to 1.2 over 0.125 s. A second
        	// tween, starting at 0.325 s, scales it back to 1 over 0.375 s.
        	TweenScale itemScaleTween	= m_ItemProfileObj.AddComponent<TweenScale>();
			itemScaleTween.from			= Vector3.one;
			itemScaleTween.to			= new Vector3(1.2f, 1.2f, 1.2f);
			itemScaleTween.method		= UITweener.Method.EaseIn;
			itemScaleTween.delay		= itemdelay;
			itemScaleTween.duration		= duration*0.25f;
			
			m_tweenerList.Add(itemScaleTween);
			
        	TweenScale itemScaleTween2	= m_ItemProfileObj.AddComponent<TweenScale>();
			itemScaleTween2.from		= new Vector3(1.2f, 1.2f, 1.2f);
			itemScaleTween2.to			= Vector3.one;
			itemScaleTween2.method		= UITweener.Method.EaseOut;
			itemScaleTween2.delay		= (duration*0.25f) + itemdelay;
			itemScaleTween2.duration	= duration*0.75f;
			
			m_tweenerList.Add(itemScaleTween2);
			
			// Fireworks are removed after 0.6 s, while the success sprite scales in from zero over
			// 0.5 s. The fail branch below mirrors this with the fail effect and sprite.
			StartCoroutine(FireworkFXEffect(0.6f));
			
			m_SuccessSpriteObj.SetActive(true);
			
			TweenScale successScaleTween= m_SuccessSpriteObj.AddComponent<TweenScale>();
			successScaleTween.from		= Vector3.zero;
			successScaleTween.to		= Vector3.one;
			successScaleTween.duration	= duration;
			
			m_tweenerList.Add(successScaleTween);
		}
		else // m_SuccessEnchant == false
		{
			StartCoroutine(FailFXEffect(0.6f));
			
			m_FailSpriteObj.SetActive(true);
			
			TweenScale failScaleTween	= m_FailSpriteObj.AddComponent<TweenScale>();
			failScaleTween.from			= Vector3.zero;
			failScaleTween.to			= Vector3.one;
			failScaleTween.duration		= duration;
			
			m_tweenerList.Add(failScaleTween);
		}
		
		
		//-- Delay
		yield return new WaitForSeconds(uiupdatedelay);
		
		
		//-- Update UI
		UpdateItemUIData();
	}
	
	/// <summary>
	/// Redraws the popup in the same order as SetUIData. It fetches the gained data again, so the
	/// level, effects, costs and button states follow whatever the territory data now holds.
	/// </summary>
	void UpdateItemUIData()
	{
		SetEnchantData();
        SetItemData();
		SetResouceUIData();
		SetButtonUIData();
	}

	//-- ResetUIData
	void ResetUIData()
	{
		// Clears the previous result: hides both result sprites, destroys the tracked tweeners and
		// clears the effect UI children, which is where the previous tokens were cloned.
		m_SuccessSpriteObj.SetActive(false);
		m_FailSpriteObj.SetActive(false);
		
		DestoryTweenScript();

		GL.Inst.DestroyChildren(m_EffectUIObj.transform);
	}
	
	/// <summary>
	/// Destroys only the tracked tween components, not their objects, and empties the list so no
	/// destroyed reference is kept.
	/// </summary>
	void DestoryTweenScript()
	{
		foreach( UITweener tweener in m_tweenerList )
		{
			Destroy(tweener);
		}
		
		m_tweenerList.Clear();
	}
	
	/// <summary>
	/// Waits before starting a floating effect, which lets ShowEffectPhaseOne stagger several
	/// resource effects.
	/// </summary>
	IEnumerator ShowResEffect(GLEnum.ItemEnchantResourceType resType, int reqCount, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		ShowResourceUseEffect(resType, reqCount);
	}
	
	/// <summary>
	/// Shows a floating negative count rising from the matching resource label. The reward type is
	/// parsed by name from QuestRewardType, so that enum needs a member named like each resource
	/// type. A type without a case starts from the resource UI's own position.
	/// </summary>
	void ShowResourceUseEffect(GLEnum.ItemEnchantResourceType resType, int reqCount)
	{
		GLEnum.QuestRewardType rewardType	= (GLEnum.QuestRewardType)Enum.Parse (typeof(GLEnum.QuestRewardType), resType.ToString());
		Vector3 resPos						= m_ResourceUIObj.transform.localPosition;
		
		switch(resType) 
		{
		case GLEnum.ItemEnchantResourceType.Fire:
			resPos							= m_ResFireLabelObj.transform.localPosition;
			break;
		case GLEnum.ItemEnchantResourceType.Light:
			resPos							= m_ResLightLabelObj.transform.localPosition;
			break;
		case GLEnum.ItemEnchantResourceType.Water:
			resPos							= m_ResWaterLabelObj.transform.localPosition;
			break;
		case GLEnum.ItemEnchantResourceType.Wind:
			resPos							= m_ResWindLabelObj.transform.localPosition;
			break;
		case GLEnum.ItemEnchantResourceType.Earth:
			resPos							= m_ResEarthLabelObj.transform.localPosition;
			break;
		case GLEnum.ItemEnchantResourceType.Diamond:
			resPos							= m_ResDiaLabelObj.transform.localPosition;
			break;
		}
		
		// Start point is the label position plus the resource UI offset, shifted 50 left and 25
		// up. A label at (100, 0) under a UI at (200, -300) starts at (250, -275) and rises to
		// (250, -225).
		resPos.x							+= m_ResourceUIObj.transform.localPosition.x - 50;
		resPos.y							+= m_ResourceUIObj.transform.localPosition.y;
		resPos.y							+= BUFF_DESC_YGAP;
		
		CommonRewardBase reward				= new CommonRewardBase();
		reward.RewardType					= rewardType;
		// Negated so the effect shows the cost as a spend.
		reward.RewardCount					= -reqCount;
		
		float effectDuration				= 0.5f;
		Vector3 effectMoveVec				= new Vector3(resPos.x, resPos.y + BUFF_DESC_YGAP * 2, resPos.z);
		Vector3 fromScale					= new Vector3(0.7f, 0.7f, 0.7f);
		Vector3 toScale						= new Vector3(0.7f, 0.7f, 0.7f);
		
		// The effect receives its settings as an untyped array in this order: reward, start, end,
		// start scale, end scale and duration in seconds.
		object[] param						= new object[6]
		{
			reward,
			resPos,
			effectMoveVec,
			fromScale,
			toScale,
			effectDuration
		};
		
		GL.Inst.EffectMgr.ShowEffect( null, GLEnum.EffectType.CommonRewardEffect, param );
	}
	
	/// <summary>
	/// Clones the effect template next to it with the template's position and scale, shows it, and
	/// destroys the clone after removeDelay seconds. The firework and fail effects below work the
	/// same way.
	/// </summary>
	IEnumerator ElectricityBallFXEffect(float removeDelay)
	{
		GameObject electricityBallEffect		= (GameObject)Instantiate(m_ElectricityBallEffectSrcObj);
		electricityBallEffect.transform.parent	= m_ElectricityBallEffectSrcObj.transform.parent;
		electricityBallEffect.transform.localPosition = m_ElectricityBallEffectSrcObj.transform.localPosition;
		electricityBallEffect.transform.localScale = m_ElectricityBallEffectSrcObj.transform.localScale;
		electricityBallEffect.SetActive(true);
		
		yield return new WaitForSeconds(removeDelay);
		Destroy(electricityBallEffect);	
	}
	
	IEnumerator FireworkFXEffect(float removeDelay)
	{
		GameObject fireworkEffect				= (GameObject)Instantiate(m_FireworkEffectSrcObj);
		fireworkEffect.transform.parent			= m_FireworkEffectSrcObj.transform.parent;
		fireworkEffect.transform.localPosition	= m_FireworkEffectSrcObj.transform.localPosition;
		fireworkEffect.transform.localScale		= m_FireworkEffectSrcObj.transform.localScale;
		fireworkEffect.SetActive(true);
		yield return new WaitForSeconds(removeDelay);
		Destroy(fireworkEffect);
		
	}
	
	IEnumerator FailFXEffect(float removeDelay)
	{
		GameObject failEffect					= (GameObject)Instantiate(m_FailEffectSrcObj);
		failEffect.transform.parent				= m_FailEffectSrcObj.transform.parent;
		failEffect.transform.localPosition		= m_FailEffectSrcObj.transform.localPosition;
		failEffect.transform.localScale			= m_FailEffectSrcObj.transform.localScale;
		failEffect.SetActive(true);
		yield return new WaitForSeconds(removeDelay);
		Destroy(failEffect);
	}
}
