/*
 * Fills the body of a kingdom land info popup from a KingdomData.LandData and turns taps on it
 * into game actions. Start copies flags from the land, finds the prefab's child objects, wires the
 * fixed buttons and draws everything through SetUIData, then adds a one-second SimpleTimer that
 * calls UpdateUI. UpdateUI compares the cached state and owner ID with the live land data. It
 * rebuilds the whole view when either changes, and otherwise only refreshes the countdown of an
 * abnormal state. Action buttons are cloned from a hidden template, and their clicks open other
 * popups or start confirm, request and server-callback chains, most of whose errors end by closing
 * this popup.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/KingdomLandInfoPopup/KingdomLandInfoPopupContentsUI")]
public class KingdomLandInfoPopupContentsUI : MonoBehaviour
{
	#region Const

	/// <summary>
	/// Horizontal gap in UI units between neighbouring action buttons, added to each button's
	/// sprite width in SetButtonUI.
	/// </summary>
	private const int	ACTIONBTN_GAB			= 14;
	private const long	RES_COUNT_MAX			= 999999L;
	/// <summary>
	/// Local Y of the family icon and family buttons when the land is in its normal state;
	/// FAMILY_POS_MOVE, 30 units greater, is used otherwise, which is also exactly when the state
	/// progress bar is visible.
	/// </summary>
	private const float FAMILY_POS_DEF			= -120.0f;
	private const float FAMILY_POS_MOVE			= -90.0f;

	#endregion

	#region Public

	/// <summary>
	/// Owning popup: this component calls its ClosePopup after finished actions and on server
	/// errors, and reads its HideDiplomacy flag to drop the Trade button.
	/// </summary>
	public KingdomLandInfoPopup					m_LandInfoPopup			= null;

	/// <summary>
	/// The land being shown. These public data fields are read from Start onward without null
	/// checks, so they have to be assigned before Start runs; m_LandData is also read again on
	/// every timer tick.
	/// </summary>
	public KingdomData.LandData					m_LandData				= null;
	public ManageInfoData						m_ManageInfoData		= null;
	public UserInfoData							m_UserInfoData			= null;
	public TerritoryData						m_TerritoryData			= null;
	public GuildData							m_GuildData				= null;
	public GuildData.GuildCodeData				m_GuildCodeData			= null;

	#endregion

	#region Private

	// Cached GameObject
	private GameObject							m_AnchorMObj			= null;
	private GameObject							m_ProfileParentObj		= null;
	private GameObject							m_HeroProfileUIObj		= null;
	private GameObject							m_LandProfileUIObj		= null;

	private GameObject							m_MailMarkBtnObj		= null;
	private GameObject							m_AddrTextLabelObj		= null;
	private GameObject							m_LordTextLabelObj		= null;
	private GameObject							m_GuildTextLabelObj		= null;
	private GameObject							m_ReputeTextLabelObj	= null;

	private GameObject							m_StateTextLabelObj		= null;
	private GameObject							m_StateTimeLabelObj		= null;
	private GameObject							m_StateProgressBarObj	= null;

	private GameObject							m_FamilyIconSpriteObj	= null;
	private GameObject							m_FamilyReqBtnObj		= null;
	private GameObject							m_FamilyReqBtnLabelObj	= null;
	private GameObject							m_FamilyWaitBtnObj		= null;
	private GameObject							m_FamilyWaitBtnLabelObj	= null;

	private GameObject							m_GuildMarkUIObj		= null;
	private GameObject							m_GuildMarkSpriteObj	= null;
	private GameObject							m_GuildBankruptcySpriteObj	= null;

	private GameObject							m_TimeObj				= null;
	private GameObject							m_TimeTextLabelObj		= null;

	private GameObject							m_TipUIObj				= null;
	private GameObject							m_TipTextLabelObj		= null;

	private GameObject							m_UserSymbolParetObj	= null;
	private GameObject							m_UserSymbolObj			= null;

	private GameObject							m_ButtonSrcObj			= null;
	private GameObject							m_ButtonSrcSpriteObj	= null;

	// Cached Scripts
	private UILabel								m_AddrTextLabel			= null;
	private UILabel								m_LordTextLabel			= null;
	private UILabel								m_GuildTextLabel		= null;
	private UILabel								m_ReputeTextLabel		= null;

	private UILabel								m_StateTextLabel		= null;
	private UILabel								m_StateTimeLabel		= null;
	private UISlider							m_StateProgressBar		= null;

	private UILabel								m_FamilyReqBtnLabel		= null;
	private UILabel								m_FamilyWaitBtnLabel	= null;

	private UILabel								m_TimeTextLabel			= null;

	private UILabel								m_TipTextLabel			= null;

	private UISprite							m_ButtonSrcSprite		= null;
	private UISprite							m_GuildMarkSprite		= null;
	private UIAtlas								m_GuildMarkAtlas		= null;

	private PopupCommonHeroProfileUI			m_HeroProfileUI			= null;
	private PopupCommonLandProfileUI			m_LandProfileUI			= null;
	private CommonUserSymbolUI					m_UserSymbolUI			= null;

	// Use Variables
	private GLEnum.KingdomLandState				m_LandState				= GLEnum.KingdomLandState.None;
	/// <summary>
	/// Snapshot of the land's state and owner ID from the last InitVariables call; UpdateUI
	/// compares these with m_LandData to decide whether to rebuild everything.
	/// </summary>
	private long								m_LandUserID			= -1L;
	/// <summary>
	/// Flags copied from m_LandData by InitVariables; the tip, layout and button code read these
	/// copies, so they only follow the live data after the next rebuild.
	/// </summary>
	private bool								m_IsEmpty				= false;
	private bool								m_IsNormal				= false;
	private bool								m_HasLordHero			= false;
	private bool								m_IsMine				= false;
	private bool								m_IsCurrentTerritory	= false;
	private bool								m_IsCurrentKingdom		= false;

	// CallBack Data
	private TerritoryData						m_ResVilTerritoryData	= null;

	/// <summary>
	/// Created in Start and calls UpdateUI once per second of scaled time, since m_IgnoreTimeScale
	/// is set to false.
	/// </summary>
	private SimpleTimer 						m_Timer					= null;				// 타이머갱신

	#endregion

	#region MonoBehaviour Methods

	/// <summary>
	/// Order matters here: InitVariables must fill the flags that SetUIData reads, and
	/// FindGameObjects must cache the objects and labels before InitScripts wires buttons to them
	/// and SetUIData writes into them.
	/// </summary>
	private void Start()
	{
		InitVariables();
		FindGameObjects();
		InitScripts();
		SetUIData();

		// The timer is added only after the first full draw, so UpdateUI never runs against
		// uncached objects; the null check keeps a single timer component on this object.
		if(m_Timer == null)
		{
			m_Timer = gameObject.AddComponent<SimpleTimer>();
			m_Timer.m_Interval = 1.0f;
			m_Timer.m_IgnoreTimeScale = false;
			m_Timer.m_CallBack = UpdateUI;
		}
	}

	#endregion

	#region Main Methods

	/// <summary>
	/// Runs on each timer tick. Example: if an attack changes the land's owner, m_LandUserID no
	/// longer matches, so the flags are re-read and every label, profile and button is rebuilt; if
	/// nothing changed and the land is not normal, only the state text, progress value and
	/// remaining time are redrawn.
	/// </summary>
	public void UpdateUI()
	{
		if(m_LandState != m_LandData.LandState ||
		   m_LandUserID != m_LandData.UserID)
		{
			InitVariables();
			SetUIData();
		}

		if(!m_IsNormal)
			UpdateStateInfoUI();
	}

	// Init
	private void InitVariables()
	{
		// Copies the live land values into the cached fields and clears m_ResVilTerritoryData,
		// which is later handed to the recruit popup.
		m_LandState					= m_LandData.LandState;
		m_LandUserID				= m_LandData.UserID;
		m_IsEmpty					= m_LandData.IsEmpty;
		m_IsNormal					= m_LandData.IsNormalState;
		m_HasLordHero				= (m_LandData.LordHeroData != null);
		m_IsMine					= m_LandData.IsMine;
		m_IsCurrentTerritory		= m_LandData.IsCurrentTerritory;
		m_IsCurrentKingdom			= m_LandData.IsCurrentKingdom;
		m_ResVilTerritoryData		= null;
	}

	/// <summary>
	/// Resolves fixed child paths under the prefab. Transform.Find returns null for a missing path,
	/// so renaming any of these children makes the following .gameObject access throw.
	/// </summary>
	private void FindGameObjects()
	{
		m_AnchorMObj				= transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		m_ProfileParentObj			= m_AnchorMObj.transform.Find("ProfileUI").gameObject;
		// Both the hero and land profile objects are loaded under ProfileUI; SetProfileUI later
		// shows only one of them.
		m_HeroProfileUIObj			= GL.Inst.LoadCommonHeroProfileUI(m_ProfileParentObj);
		m_LandProfileUIObj			= GL.Inst.LoadCommonLandProfileUI(m_ProfileParentObj);

		m_MailMarkBtnObj			= m_AnchorMObj.transform.Find("PropertiesUI/MailMarkBtn").gameObject;
		m_AddrTextLabelObj			= m_AnchorMObj.transform.Find("PropertiesUI/Addr/LabelOffset/TextLabel").gameObject;
		m_LordTextLabelObj			= m_AnchorMObj.transform.Find("PropertiesUI/Lord/LabelOffset/TextLabel").gameObject;
		m_GuildTextLabelObj			= m_AnchorMObj.transform.Find("PropertiesUI/Guild/LabelOffset/TextLabel").gameObject;
		m_ReputeTextLabelObj		= m_AnchorMObj.transform.Find("PropertiesUI/Repute/LabelOffset/TextLabel").gameObject;
		
		m_StateTextLabelObj			= m_AnchorMObj.transform.Find("PropertiesUI/State/LabelOffset/TextLabel").gameObject;
		m_StateTimeLabelObj			= m_AnchorMObj.transform.Find("PropertiesUI/State/ProgressBar/LabelOffset/TimeLabel").gameObject;
		m_StateProgressBarObj		= m_AnchorMObj.transform.Find("PropertiesUI/State/ProgressBar").gameObject;

		m_FamilyIconSpriteObj		= m_AnchorMObj.transform.Find("PropertiesUI/FamilyIconSprite").gameObject;
		m_FamilyReqBtnObj			= m_AnchorMObj.transform.Find("PropertiesUI/FamilyReq").gameObject;
		m_FamilyReqBtnLabelObj		= m_FamilyReqBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_FamilyWaitBtnObj			= m_AnchorMObj.transform.Find("PropertiesUI/FamilyWait").gameObject;
		m_FamilyWaitBtnLabelObj		= m_FamilyWaitBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_GuildMarkUIObj			= m_AnchorMObj.transform.Find("GuildMarkUI").gameObject;
		m_GuildMarkSpriteObj		= m_GuildMarkUIObj.transform.Find("MarkSprite").gameObject;
		m_GuildBankruptcySpriteObj	= m_GuildMarkUIObj.transform.Find("BankruptcySprite").gameObject;

		m_TimeObj					= m_AnchorMObj.transform.Find("PropertiesUI/Time").gameObject;
		m_TimeTextLabelObj			= m_TimeObj.transform.Find("LabelOffset/TextLabel").gameObject;

		m_TipUIObj					= m_AnchorMObj.transform.Find("TipUI").gameObject;
		m_TipTextLabelObj			= m_TipUIObj.transform.Find("LabelOffset/TipLabel").gameObject;

		m_UserSymbolParetObj		= m_AnchorMObj.transform.Find("UserSymbolUI").gameObject;
		m_UserSymbolObj				= GL.Inst.LoadCommonUserSymbolUI(m_UserSymbolParetObj);

		m_ButtonSrcObj				= m_AnchorMObj.transform.Find("ButtonUI/ButtonSrc").gameObject;
		m_ButtonSrcSpriteObj		= m_ButtonSrcObj.transform.Find("BGSprite").gameObject;

		// Components are fetched once here and reused by every later redraw.
		m_AddrTextLabel				= m_AddrTextLabelObj.GetComponent<UILabel>();
		m_LordTextLabel				= m_LordTextLabelObj.GetComponent<UILabel>();
		m_GuildTextLabel			= m_GuildTextLabelObj.GetComponent<UILabel>();
		m_ReputeTextLabel			= m_ReputeTextLabelObj.GetComponent<UILabel>();

		m_StateTextLabel			= m_StateTextLabelObj.GetComponent<UILabel>();
		m_StateTimeLabel			= m_StateTimeLabelObj.GetComponent<UILabel>();
		m_StateProgressBar			= m_StateProgressBarObj.GetComponent<UISlider>();

		m_FamilyReqBtnLabel			= m_FamilyReqBtnLabelObj.GetComponent<UILabel>();
		m_FamilyWaitBtnLabel		= m_FamilyWaitBtnLabelObj.GetComponent<UILabel>();

		m_TimeTextLabel				= m_TimeTextLabelObj.GetComponent<UILabel>();

		m_TipTextLabel				= m_TipTextLabelObj.GetComponent<UILabel>();

		m_ButtonSrcSprite			= m_ButtonSrcSpriteObj.GetComponent<UISprite>();

		m_GuildMarkSprite			= m_GuildMarkSpriteObj.GetComponent<UISprite>();
		// The guild mark sprite keeps its prefab atlas if the shared guild mark atlas cannot be
		// loaded.
		m_GuildMarkAtlas			= GL.Inst.LoadResMgrGuildMarkAtlas();
		if(m_GuildMarkAtlas != null)
		{
			m_GuildMarkSprite.atlas = m_GuildMarkAtlas;
		}

		// These start hidden: the button template serves only as a clone source, and the guild
		// mark and time rows are shown later by SetUIData and UpdateAbandonTerritoryUIData when
		// they apply.
		m_ButtonSrcObj.SetActive(false);

		m_GuildMarkUIObj.SetActive(false);
		m_GuildBankruptcySpriteObj.SetActive(false);
		m_TimeObj.SetActive(false);
	}

	/// <summary>
	/// The handlers are passed as name strings, so renaming OnMailBtnClick, OnFamilyReqBtnClick or
	/// OnFamilyWaitBtnClick is not caught by the compiler.
	/// </summary>
	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_MailMarkBtnObj, gameObject, "OnMailBtnClick");
		GL.Inst.InstallButtonMsg(m_FamilyReqBtnObj, gameObject, "OnFamilyReqBtnClick");
		GL.Inst.InstallButtonMsg(m_FamilyWaitBtnObj, gameObject, "OnFamilyWaitBtnClick");
	}

	/// <summary>
	/// Each property line follows the "{0} : {1}" pattern, caption then value, for example the
	/// localized address caption followed by m_LandData.AddrString. Empty values fall back to the
	/// localized KingdomEmpty text: the lord when the land is empty, and the guild and reputation
	/// when their names are null or empty.
	/// </summary>
	private void SetUIData()
	{
		string landEmptyString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomEmpty);
		string landInfoString = "{0} : {1}";

		m_AddrTextLabel.text = string.Format(landInfoString, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomAddr), m_LandData.AddrString);
		m_LordTextLabel.text = string.Format(landInfoString, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomLord), m_LandData.IsEmpty ? landEmptyString : m_LandData.UserNickName);
		m_GuildTextLabel.text = string.Format(landInfoString, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomGuild), string.IsNullOrEmpty(m_LandData.UserGuildName) ? landEmptyString : m_LandData.UserGuildName);
		// An abandoned territory shows the fixed abandoned-state text in the reputation row
		// instead of a reputation name.
		if(m_LandData.LandType == GLEnum.KingdomLandType.AbandonTerritory)
		{
			m_ReputeTextLabel.text = string.Format(landInfoString, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomRepute), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AbandonTerritoryState)); // 테리토리 포기상태
		}
		else
		{
			m_ReputeTextLabel.text = string.Format(landInfoString, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomRepute), string.IsNullOrEmpty(m_LandData.ReputationName) ? landEmptyString : m_LandData.ReputationName);
		}

		m_FamilyReqBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyRegister); // 패밀리 신청
		m_FamilyWaitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyWait); // 대기중

		// Mail is offered only for land held by another user.
		m_MailMarkBtnObj.SetActive(!m_IsMine && !m_IsEmpty);
		// Tip, profile, buttons and state are redrawn in sequence, and each of them reads the
		// cached flags set by InitVariables.
		SetTipText();
		SetProfileUI();
		SetButtonUI();

		UpdateStateUI();

		// The guild mark row is shown only for an owner whose guild ID is above zero; it displays
		// either the mark sprite or the bankruptcy sprite, never both.
		if(m_LandData.UserGuildID > 0L)
		{
			m_GuildMarkSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_LandData.UserGuildMarkID);
			m_GuildMarkSpriteObj.SetActive(!m_LandData.IsUserGuildBankruptcy);
			m_GuildBankruptcySpriteObj.SetActive(m_LandData.IsUserGuildBankruptcy);
			m_GuildMarkUIObj.SetActive(true);
		}
	}

	/// <summary>
	/// Maps the land type and flags to a tip kind, then looks up the popup tip string using the
	/// enum value cast to int; None leaves the tip empty.
	/// </summary>
	private void SetTipText()
	{
		GLEnum.KingdomLandInfoType infoType = GLEnum.KingdomLandInfoType.None;

		switch(m_LandData.LandType)
		{
			case GLEnum.KingdomLandType.Territory:
				// Branches are checked in priority order. Example: the current territory shows
				// TerritoryCurrentNormal even if it is also the player's own, and any other
				// territory in a beginner kingdom shows BeginnerNormal whatever its owner or
				// state.
				if(m_IsCurrentTerritory)
					infoType = GLEnum.KingdomLandInfoType.TerritoryCurrentNormal;
				else if(m_UserInfoData.IsBeginnerKingdom)
					infoType = GLEnum.KingdomLandInfoType.BeginnerNormal;
				else if(m_IsMine)
					infoType = GLEnum.KingdomLandInfoType.TerritoryMineNormal;
				else if(m_IsEmpty)
					infoType = GLEnum.KingdomLandInfoType.TerritoryEmptyNormal;
				else if(m_IsNormal)
					infoType = GLEnum.KingdomLandInfoType.TerritoryOtherNormal;
				else
					infoType = GLEnum.KingdomLandInfoType.TerritoryOtherAbnormal;
				break;
			case GLEnum.KingdomLandType.Shrine:
				if(m_IsCurrentTerritory)
					infoType = GLEnum.KingdomLandInfoType.ShrineCurrentNormal;
				else if(m_IsMine)
					infoType = GLEnum.KingdomLandInfoType.ShrineMineNormal;
				else if(m_IsEmpty)
					infoType = GLEnum.KingdomLandInfoType.ShrineEmptyNormal;
				else if(m_IsNormal)
					infoType = GLEnum.KingdomLandInfoType.ShrineOtherNormal;
				else
					infoType = GLEnum.KingdomLandInfoType.ShrineOtherAbnormal;
				break;
			// Both crack sizes share the same two tips, chosen only by the normal flag.
			case GLEnum.KingdomLandType.Crack:
			case GLEnum.KingdomLandType.BigCrack:
				if(m_IsNormal)
					infoType = GLEnum.KingdomLandInfoType.CrackNormal;
				else
					infoType = GLEnum.KingdomLandInfoType.CrackAbnormal;
				break;
			// Every village type shares one tip regardless of its state or owner.
			case GLEnum.KingdomLandType.MarketVil:
			case GLEnum.KingdomLandType.MineVil:
			case GLEnum.KingdomLandType.LoggingVil:
			case GLEnum.KingdomLandType.TradingVil:
			case GLEnum.KingdomLandType.FarmVil:
			case GLEnum.KingdomLandType.TradingVil2:
				infoType = GLEnum.KingdomLandInfoType.VilsNormal;
				break;
			case GLEnum.KingdomLandType.Exploration:
				infoType = GLEnum.KingdomLandInfoType.ExplorationNormal;
				break;
			case GLEnum.KingdomLandType.MilitaryGarrison:
				infoType = GLEnum.KingdomLandInfoType.MilitaryGarrisonNormal;
				break;
			case GLEnum.KingdomLandType.AbandonTerritory:
				infoType = GLEnum.KingdomLandInfoType.AbandonTerritoryAbnormal;
				break;
			default:
				infoType = GLEnum.KingdomLandInfoType.None;
				break;
		}

		if(infoType == GLEnum.KingdomLandInfoType.None)
			m_TipTextLabel.text = string.Empty;
		else
			m_TipTextLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.KingdomLandInfoPopup, (int)infoType);
	}

	/// <summary>
	/// Shows exactly one of the two profile panels: the hero profile when the land has a lord hero,
	/// otherwise the land profile. Each profile component is added on first use and reused on later
	/// rebuilds.
	/// </summary>
	private void SetProfileUI()
	{
		m_HeroProfileUIObj.SetActive(false);
		m_LandProfileUIObj.SetActive(false);

		if(m_HasLordHero)
		{
			if(m_HeroProfileUI == null)
				m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();

			// Territory data is passed only for the player's own land; for anyone else's land the
			// profile gets null.
			m_HeroProfileUI.m_TerritoryData			= m_LandData.IsMine ? DM.Inst.UserInfoData.CurrTerritoryData : null;
			m_HeroProfileUI.m_HeroUnitData			= m_LandData.LordHeroData;
			m_HeroProfileUI.m_UserNickName			= m_LandData.UserNickName;
			m_HeroProfileUI.m_ProfileClickCallBack	= null;
			m_HeroProfileUIObj.SetActive(true);

			m_HeroProfileUI.UpdateUIData();
		}
		else
		{
			if(m_LandProfileUI == null)
				m_LandProfileUI = m_LandProfileUIObj.AddComponent<PopupCommonLandProfileUI>();

			m_LandProfileUI.m_LandData				= m_LandData;
			m_LandProfileUI.m_ProfileClickCallBack	= null;
			m_LandProfileUIObj.SetActive(true);

			m_LandProfileUI.UpdateUIData();
		}

		// The symbol object is hidden while its fields change and is shown again at the end of
		// this method.
		m_UserSymbolObj.SetActive(false);

		// On the first call the component is added and only its fields and a Depth of 15 are set;
		// later calls set the fields and then call UpdateUI to redraw with them. The player's own
		// symbol comes from m_UserInfoData, while other users' symbols come from the land data.
		if(m_UserSymbolUI == null)
		{
			m_UserSymbolUI = m_UserSymbolObj.AddComponent<CommonUserSymbolUI>();
			if(m_LandData.IsMine)
			{
				m_UserSymbolUI.MarkID			= m_UserInfoData.MarkID;
				m_UserSymbolUI.MarkColorID		= m_UserInfoData.MarkColorID;
				m_UserSymbolUI.FlagID			= m_UserInfoData.FlagID;
				m_UserSymbolUI.FlagColorID		= m_UserInfoData.FlagColorID;
			}
			else
			{
				m_UserSymbolUI.MarkID			= m_LandData.MarkID;
				m_UserSymbolUI.MarkColorID		= m_LandData.MarkColorID;
				m_UserSymbolUI.FlagID			= m_LandData.FlagID;
				m_UserSymbolUI.FlagColorID		= m_LandData.FlagColorID;
			}
			m_UserSymbolUI.Depth = 15;
		}
		else
		{
			if(m_LandData.IsMine)
			{
				m_UserSymbolUI.MarkID			= m_UserInfoData.MarkID;
				m_UserSymbolUI.MarkColorID		= m_UserInfoData.MarkColorID;
				m_UserSymbolUI.FlagID			= m_UserInfoData.FlagID;
				m_UserSymbolUI.FlagColorID		= m_UserInfoData.FlagColorID;
			}
			else
			{
				m_UserSymbolUI.MarkID			= m_LandData.MarkID;
				m_UserSymbolUI.MarkColorID		= m_LandData.MarkColorID;
				m_UserSymbolUI.FlagID			= m_LandData.FlagID;
				m_UserSymbolUI.FlagColorID		= m_LandData.FlagColorID;
			}

			m_UserSymbolUI.UpdateUI();
		}
		m_UserSymbolObj.SetActive(true);
	}

	/// <summary>
	/// Builds one clone of the hidden template for each action the manage data allows on this land,
	/// choosing its sprite and whether it is disabled. The row is cleared first because SetUIData,
	/// and therefore this method, runs again whenever the land's state or owner changes.
	/// </summary>
	private void SetButtonUI()
	{
		GL.Inst.DestroyChildren(m_ButtonSrcObj.transform.parent);

		List<GLEnum.KingdomActionType> actionList = DM.Inst.ManageData.GetActionTypeList(m_LandData);
		// A null action list or a beginner kingdom leaves the row empty after the clear.
		if(actionList == null)
			return;
		if(m_UserInfoData.IsBeginnerKingdom)
			return;

		string buttonName				= string.Empty;
		GameObject actionBtnObj			= null;
		UISprite actionBtnSprite		= null;
		UILabel actionLabel				= null;
		Vector3 actionBtnPos			= Vector3.zero;

		int actionBtnColCount			= 0;
		bool isDisable					= false;

		// Every branch below assigns isDisable, either directly or through the out parameter, so
		// no value carries over from the previous action.
		foreach(GLEnum.KingdomActionType actionType in actionList)
		{
			// Trade is skipped when the owning popup hides diplomacy. A skipped action does not
			// advance actionBtnColCount, so the remaining buttons close up without a gap.
			if(actionType == GLEnum.KingdomActionType.Trade && m_LandInfoPopup.HideDiplomacy)
				continue;

			// 버튼스프라이트는 랜드타입, 랜드상태, 킹덤체크, 내가 점령한 길드가 망했을때, 내길드가 망했을때
			if(actionType == GLEnum.KingdomActionType.Attack)
			{
				// For Attack on a territory or garrison, bankruptcy of either the player's guild
				// or the owner's guild forces the disabled sprite; otherwise SNConst chooses from
				// the land type, normal flag and kingdom flag.
				switch(m_LandData.LandType)
				{
					case GLEnum.KingdomLandType.Territory:
					case GLEnum.KingdomLandType.MilitaryGarrison:
						if(m_GuildData.IsMyGuildBankruptcy)
						{
							buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
							isDisable = true;
						}
						else if(m_LandData.IsUserGuildBankruptcy)
						{
							buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
							isDisable = true;
						}
						else
						{
							buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
						}
						break;
					// On a shrine, the player's own guild bankruptcy disables Attack only when the
					// shrine is occupied. A shrine-explore hero reported by m_TerritoryData for
					// this territory ID, or a bankrupt owner guild, also disables it.
					case GLEnum.KingdomLandType.Shrine:
						if(!m_LandData.IsEmpty && m_GuildData.IsMyGuildBankruptcy)
						{
							buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
							isDisable = true;
						}
						else if(m_TerritoryData.IsShirineExploreHeroWithTerritoryID(m_LandData.TerritoryID))
						{
							buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
							isDisable = true;
						}
						else if(m_LandData.IsUserGuildBankruptcy)
						{
							buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
							isDisable = true;
						}
						else
						{
							buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
						}
						break;
					// An abandoned territory always passes true as the normal flag, whatever its
					// real state.
					case GLEnum.KingdomLandType.AbandonTerritory:
						buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, true, m_IsCurrentKingdom, out isDisable); // 점령 가능
						break;
					default:
						buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
						break;
				}
			}
			else if(actionType == GLEnum.KingdomActionType.Dispatch)
			{
				// Dispatch to land of a bankrupt guild stays open to the SNConst choice only for
				// members of that same guild, and only on territories, shrines and villages; any
				// other type, or another guild's land, gets the disabled sprite. When the land's
				// guild is healthy, the player's own guild bankruptcy disables it instead.
				if(m_LandData.IsUserGuildBankruptcy)
				{
					if(m_GuildData.IsSameGuild(m_LandData.UserGuildID))
					{
						buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
						switch(m_LandData.LandType)
						{
							case GLEnum.KingdomLandType.Territory:
							case GLEnum.KingdomLandType.Shrine:
							case GLEnum.KingdomLandType.MarketVil:
							case GLEnum.KingdomLandType.MineVil:
							case GLEnum.KingdomLandType.LoggingVil:
							case GLEnum.KingdomLandType.TradingVil:
							case GLEnum.KingdomLandType.FarmVil:
							case GLEnum.KingdomLandType.TradingVil2:
								buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
								break;
							default:
								buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
								isDisable = true;
								break;
						}
					}
					else
					{
						buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
						isDisable = true;
					}
				}
				else if(m_GuildData.IsMyGuildBankruptcy)
				{
					buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
					isDisable = true;
				}
				else
				{
					buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
				}
			}
			else if(actionType == GLEnum.KingdomActionType.Settlement)
			{
				// Settlement is forced disabled only for a garrison while the player's guild is
				// bankrupt.
				if(m_LandData.LandType == GLEnum.KingdomLandType.MilitaryGarrison && m_GuildData.IsMyGuildBankruptcy)
				{
					buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
					isDisable = true;
				}
				else
				{
					buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
				}
			}
			else if(actionType == GLEnum.KingdomActionType.CallHellArmUnit) // 버튼스프라이트는 랜드타입, 랜드상태, 신불파견상태,
			{
				// Calling the hell army is disabled while m_TerritoryData reports a shrine-explore
				// hero for this land's territory ID.
				if(m_TerritoryData.IsShirineExploreHeroWithTerritoryID(m_LandData.TerritoryID))
				{
					buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
					isDisable = true;
				}
				else
				{
					buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
				}
			}
			else
			{
				buttonName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
			}

			// No Have Sprite Continue
			if(!GL.Inst.HasAtlasSprite(m_ButtonSrcSprite.atlas, buttonName))
				continue;

			// Actions whose sprite is missing from the template's atlas were skipped above without
			// taking a column. Each clone goes under the template's parent, offset right by its
			// column: x = template x + (sprite width + 14) * column. So with a 100-wide sprite,
			// the third button (column 2) sits 228 units right of the template.
			actionBtnObj					= (GameObject)Instantiate(m_ButtonSrcObj);
			actionBtnObj.transform.parent	= m_ButtonSrcObj.transform.parent;

			actionBtnSprite					= actionBtnObj.transform.Find("BGSprite").gameObject.GetComponent<UISprite>();
			actionBtnSprite.spriteName		= buttonName;
			actionLabel						= actionBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
			actionLabel.text				= GL.Inst.LocalStringMgr.GetKingdomActionName(actionType);
			actionBtnPos					= m_ButtonSrcObj.transform.localPosition;
			actionBtnPos.x					+= (actionBtnSprite.width + ACTIONBTN_GAB) * actionBtnColCount;
			actionBtnObj.transform.localPosition = actionBtnPos;
			actionBtnObj.transform.localScale = m_ButtonSrcObj.transform.localScale;
			// The object name is the enum name, and OnActionBtnClick turns it back into the action
			// type.
			actionBtnObj.name				= actionType.ToString();
			actionBtnObj.SetActive(true);

			// A disabled button keeps its sprite and label but loses its press scaling and gets no
			// click handler.
			if(isDisable)
				actionBtnObj.GetComponent<UIButtonScale>().enabled = false;
			else
				GL.Inst.InstallButtonEventWithTarget(actionBtnObj, this, "OnActionBtnClick");

			actionBtnColCount++;
		}
	}

	/// <summary>
	/// This bool overload lets UpdateStateUI be passed as an alert-close callback, as
	/// FamilyRequestCallBack does; the flag itself is ignored.
	/// </summary>
	private void UpdateStateUI(bool isOK)
	{
		UpdateStateUI();
	}

	private void UpdateStateUI()
	{
		// The bar is shown only for a non-abandoned land in an abnormal state; UpdateStateInfoUI
		// applies the same rule again, so each timer tick keeps it in line.
		m_StateProgressBarObj.SetActive(m_LandData.LandType != GLEnum.KingdomLandType.AbandonTerritory && !m_IsNormal);
		UpdateStateInfoUI();

		// The family icon, request button and wait button are mutually exclusive by FamilyState
		// and appear only for land held by another user.
		m_FamilyIconSpriteObj.SetActive(!m_IsMine && !m_IsEmpty && m_LandData.FamilyState == GLEnum.FamilyState.Family);
		m_FamilyReqBtnObj.SetActive(!m_IsMine && !m_IsEmpty && m_LandData.FamilyState == GLEnum.FamilyState.None);
		m_FamilyWaitBtnObj.SetActive(!m_IsMine && !m_IsEmpty && m_LandData.FamilyState == GLEnum.FamilyState.Wait);

		Vector3 btnVec = m_FamilyReqBtnObj.transform.localPosition;
		Vector3 spriteVec = m_FamilyIconSpriteObj.transform.localPosition;
		// Example: a normal land puts the icon and both buttons at y -120, and an abnormal one at
		// y -90. Both buttons take the request button's x and z, while the icon keeps its own.
		spriteVec.y = btnVec.y = m_IsNormal ? FAMILY_POS_DEF : FAMILY_POS_MOVE;
		m_FamilyReqBtnObj.transform.localPosition = btnVec;
		m_FamilyWaitBtnObj.transform.localPosition = btnVec;
		m_FamilyIconSpriteObj.transform.localPosition = spriteVec;
	}

	private void UpdateStateInfoUI()
	{
		if(m_LandData.LandType != GLEnum.KingdomLandType.AbandonTerritory)
		{
			m_StateProgressBarObj.SetActive(m_LandData.LandType != GLEnum.KingdomLandType.AbandonTerritory && !m_IsNormal);
			m_TimeObj.SetActive(false);

			if(m_IsNormal)
			{
				// In the normal state only Crack uses the crack text and BigCrack falls back to
				// the generic normal text; in the abnormal state both crack types use the crack
				// text.
				if(m_LandData.LandType == GLEnum.KingdomLandType.Crack) // 균열일때
				{
					m_StateTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomState), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomCrackNormal));
				}
				else
				{
					m_StateTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomState), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomStateNormal));
				}
			}
			else
			{
				if(m_LandData.LandType == GLEnum.KingdomLandType.Crack || m_LandData.LandType == GLEnum.KingdomLandType.BigCrack) // 균열일때
				{
					m_StateTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomState), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomCrackAbnormal));
				}
				else
				{
					m_StateTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomState), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomStateAbnormal));
				}

				// Progress and time are written only in the abnormal state, where the bar is
				// visible; the remaining seconds are turned into a time span and then formatted.
				m_StateProgressBar.value = m_LandData.ProgressValue;
				m_StateTimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_LandData.RemainingSeconds));
			}
		}
		else
		{
			m_StateTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomState), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RunOutLord));
			UpdateAbandonTerritoryUIData();
		}
	}

	/// <summary>
	/// Shows the time row with the remaining seconds as the extinction time; UpdateStateInfoUI
	/// reaches this only for abandoned territories.
	/// </summary>
	private void UpdateAbandonTerritoryUIData()
	{
		m_TimeObj.SetActive(m_LandData.LandType == GLEnum.KingdomLandType.AbandonTerritory);
		m_TimeTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ExtintTime), StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_LandData.RemainingSeconds)));
	}

	#endregion

	#region Event Handler

	/// <summary>
	/// Opens the message list on its write tab, addressed to the land owner's nickname.
	/// </summary>
	private void OnMailBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		MessageListPopup messageListPopup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
		messageListPopup.TargetNickname = m_LandData.UserNickName;
		messageListPopup.ActiveTab = GLEnum.MessageListType.Write;
	}

	/// <summary>
	/// Recovers the action type from the clicked button's name, which SetButtonUI set to the enum's
	/// ToString, by comparing it with the values 0 through 21. A name that matches none of them
	/// leaves None, and the switch then does nothing.
	/// </summary>
	private void OnActionBtnClick(GameObject actionBtnObj)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		GLEnum.KingdomActionType actionType = GLEnum.KingdomActionType.None;

		int actionEnumCount = 22;

		for(int i = 0; i < actionEnumCount; i++)
		{
			if(actionBtnObj.name.Equals(((GLEnum.KingdomActionType)i).ToString()))
				actionType = (GLEnum.KingdomActionType)i;
		}

		switch(actionType)
		{
			// Movement-type actions go through OnActionStart, which checks limits before opening
			// the action popup.
			case GLEnum.KingdomActionType.Attack: // 공격
			case GLEnum.KingdomActionType.Scouting: // 정찰
			case GLEnum.KingdomActionType.Convoy: // 수송
			case GLEnum.KingdomActionType.Moving: // 이동
			case GLEnum.KingdomActionType.Settlement: // 정착
			case GLEnum.KingdomActionType.Dispatch: // 파견
				OnActionStart(actionType);
				break;
			case GLEnum.KingdomActionType.Visit: // 방문
				OnActionVisit();
				break;
			case GLEnum.KingdomActionType.Trade: // 교역
				OnActionTrade();
				break;
			case GLEnum.KingdomActionType.Recruiting: // 용병모집
				OnActionRecruiting();
				break;
			case GLEnum.KingdomActionType.QuickSlot: // 퀵슬롯
				OnActionQuickSlot();
				break;
			// Resource village abandonment only asks for confirmation here; the request itself is
			// sent in OnActionResVilAbandon.
			case GLEnum.KingdomActionType.ResVilAbandon: // 자원촌포기
			{
				GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.AbandonResVilConfirmTitle, GLEnum.MessageStringType.AbandonResVilConfirmMessage, OnActionResVilAbandon);
				break;
			}
			case GLEnum.KingdomActionType.TerritoryAbandon: // 테리토리포기
			{
				// The primary territory cannot be abandoned, so only an alert is shown.
				if(m_LandData.IsPrimaryTerritory)
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AbandonPrimaryTerritoryTitle, GLEnum.MessageStringType.AbandonPrimaryTerritoryMessage);
				}
				else
				{
					if(m_LandData.IsShrine)
					{
						string shrineAbandonTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonShrineConfirmTitle);
						string shrineAbandonMsg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonShrineConfirmMessage);
						// The shrine message gets the diamond cost and a cooldown equal to
						// ShrineActionInterval scaled by the guild's reducing effect and rounded
						// up. Example: an interval of 3600 seconds with an effect value of 0.9
						// gives 3240 seconds.
						string strAbandonMsg = string.Format(shrineAbandonMsg, DM.Inst.ManageData.AbandonShrineDiaCount, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan((long)System.Math.Ceiling(DM.Inst.ManageData.ShrineActionInterval * DM.Inst.GuildData.GetReducingShrineActionIntervalEffectValue))));
						GL.Inst.ShowConfirmPopup(shrineAbandonTitle, strAbandonMsg, OnActionShrineAbandon);
					}

					// Checked separately from IsShrine. A territory with items in storage first
					// shows an item warning whose confirm leads into AbandonTerritory; otherwise
					// AbandonTerritory runs as if it had been confirmed.
					if(m_LandData.IsTerritory)
					{
						KingdomData.LandData landData = DM.Inst.UserInfoData.GetUserTerrKLandData(m_LandData.TerritoryID);
						if(landData != null && landData.ItemStorageCount > 0)
						{
							GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemWarningTitle, GLEnum.MessageStringType.ItemWarningStorageItem, AbandonTerritory);
						}
						else
						{
							AbandonTerritory(true);
						}
					}
				}
				break;
			}
			case GLEnum.KingdomActionType.CallHellArmUnit: // 신불강림
			{
				// The confirm lists both costs as negative numbers inside an NGUI colour tag, with
				// the diamond icon at scale 0.5 and the reputation icon at 0.8.
				GLEnum.QuestRewardType diaKey = GLEnum.QuestRewardType.Diamond;
				GLEnum.QuestRewardType reputationKey = GLEnum.QuestRewardType.Reputation;

				SpriteMessageData[] messageData = new SpriteMessageData[2];
				messageData[0] = new SpriteMessageData(SNConst.GetQuestRewardIconSpriteName(diaKey), 0.5f, 
					string.Format("{0} [ff9c00]{1}[-]", StringUtil.GetRewardTypeString(diaKey), -m_ManageInfoData.ShrineCorpsCallDiaCount));
				messageData[1] = new SpriteMessageData(SNConst.GetQuestRewardIconSpriteName(reputationKey), 0.8f, 
					string.Format("{0} [ff9c00]{1}[-]", StringUtil.GetRewardTypeString(reputationKey), -m_ManageInfoData.ShrineCorpsCallReputationValue));

				GL.Inst.ShowDetailConfirmPopup(GLEnum.MessageStringType.HellCallTitle, GLEnum.MessageStringType.HellCallSubTitle, messageData, OnActionCallHellArmUnit);
				break;
			}
		}
	}

	/// <summary>
	/// Runs client-side limit checks for Attack and Settlement. On success it opens the action
	/// popup with this land and action, and hands over the info popup's ClosePopup as
	/// EndProcessCallBack.
	/// </summary>
	private void OnActionStart(GLEnum.KingdomActionType actionType)
	{
		if(actionType == GLEnum.KingdomActionType.Attack)
		{
			if(m_LandData.IsResourceVil) // 자원촌이다.
			{
				int currentResVilCount = DM.Inst.UserInfoData.GetUserTerrKLandResourceVilCount();
				int maxResVilCount = DM.Inst.UserInfoData.CurrTerritoryData.ResourceVilMaxCount;

				// Attacking a resource village is refused once the player already holds as many as
				// the current territory allows; the alert names the ResourceVilMaxCount buff.
				if(currentResVilCount >= maxResVilCount)
				{
					GL.Inst.ShowTechLackAlertPopup(GLEnum.MessageStringType.CantActionResVilCountTitle, GLEnum.MessageStringType.CantActionResVilCountMessage, GLEnum.BuffEffectType.ResourceVilMaxCount);
					return;
				}
			}
		}

		if(actionType == GLEnum.KingdomActionType.Settlement)
		{
			if(DM.Inst.UserInfoData.CurrTerritoryData.IsShrine)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionSettleShrineTitle, GLEnum.MessageStringType.CantActionSettleShrineMessage);
				return;
			}

			// Settlements are counted as the owned territories minus one. Example: with 3
			// territories the count is 2, so a maximum of 2 blocks a new settlement.
			int currentSettlement = DM.Inst.UserInfoData.GetUserTerrKLandCount(GLEnum.KingdomLandType.Territory) - 1;
			int maxSettlement = DM.Inst.UserInfoData.CurrTerritoryData.SettlementMaxCount;

			// 최대숫자이상이다.
			if(currentSettlement >= maxSettlement)
			{
				GL.Inst.ShowTechLackAlertPopup(GLEnum.MessageStringType.CantActionSettleCountTitle, GLEnum.MessageStringType.CantActionSettleCountMessage, GLEnum.BuffEffectType.SettlementMaxCount);
				return;
			}

			// 정착할 곳이 나의킹덤보다 강하다.
			long myAddress = DM.Inst.UserInfoData.CurrTerritoryData.KingdomAddress;
			long targetAddress = m_LandData.Kingdom.KingdomAddress;

			// A target kingdom whose address is larger than the current territory's is refused.
			if(targetAddress > myAddress)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionSettleStrongTitle, GLEnum.MessageStringType.CantActionSettleStrongMessage);
				return;
			}
		}

		KingdomActionPopup actionPopup	= GL.Inst.PopupMgr.ShowPopup<KingdomActionPopup>();
		actionPopup.SelectedLandData	= m_LandData;
		actionPopup.SelectedActionType	= actionType;
		actionPopup.EndProcessCallBack	= m_LandInfoPopup.ClosePopup;
	}

	/// <summary>
	/// Visiting the current territory only re-requests its info; any other territory is requested
	/// as the new current one.
	/// </summary>
	private void OnActionVisit()
	{
		if(m_LandData.IsCurrentTerritory)
			GL.Inst.RequestTerritoryInfo();
		else
			GL.Inst.RequestSetCurrentTerritory(m_LandData.TerritoryID);
	}

	private void OnActionTrade()
	{
		DiplomacyPopup diplomacyPopup = GL.Inst.PopupMgr.ShowPopup<DiplomacyPopup>();
		diplomacyPopup.ActiveTab = GLEnum.DiplomacyType.TradeList;
		diplomacyPopup.TargetTerritoryID = m_LandData.TerritoryID;
	}

	/// <summary>
	/// Opens the recruit tab with this land, m_ResVilTerritoryData and the player's current
	/// territory.
	/// </summary>
	private void OnActionRecruiting()
	{
		MercenaryRecruitPopup mercenaryPopup = GL.Inst.PopupMgr.ShowPopup<MercenaryRecruitPopup>();
		mercenaryPopup.ActiveTab = GLEnum.MercenaryRecruitType.Recruit;
		mercenaryPopup.KingdomLandData = m_LandData;
		mercenaryPopup.CorpsTerritoryData = m_ResVilTerritoryData;
		mercenaryPopup.CurrTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}

	private void OnActionQuickSlot()
	{
		GL.Inst.ShowUnderConstPopup("퀵슬롯");
	}

	/// <summary>
	/// Runs after the confirm: shows the loading popup and sends the village abandon request, whose
	/// reply goes to KingdomVilAbandonCallBack.
	/// </summary>
	private void OnActionResVilAbandon(bool ok)
	{
		if(!ok)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.KingdomVilAbandon(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, KingdomVilAbandonCallBack);
	}

	/// <summary>
	/// Shrine abandon chain: confirm, a diamond check against ManageData.AbandonShrineDiaCount, a
	/// unit-list request whose reply opens a second confirm listing the units, and then the abandon
	/// request itself.
	/// </summary>
	private void OnActionShrineAbandon(bool ok)
	{
		if(!ok)
			return;

		if(DM.Inst.UserInfoData.DiamondCount < DM.Inst.ManageData.AbandonShrineDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
		}
		else
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.TerrArmUnitList(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, ShrineArmUnitListCallBack);
		}
	}

	/// <summary>
	/// Territory abandon chain: this confirm shows the diamond cost, OnActionTerritoryAbandon
	/// checks diamonds and requests the unit list, TerrArmUnitListCallBack shows the unit confirm,
	/// and TerritoryAbandonConfirmBallBack sends the abandon request.
	/// </summary>
	private void AbandonTerritory(bool ok)
	{
		if(!ok)
			return;

		string messageTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonTerritoryConfirmTitle);
		string messageContent = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonTerritoryConfirmMessage);
		string message = string.Format(messageContent, m_ManageInfoData.AbandonTerritoryDiaCount);

		GL.Inst.ShowConfirmPopup(messageTitle, message, OnActionTerritoryAbandon);
	}

	private void OnActionTerritoryAbandon(bool ok)
	{
		if(!ok)
			return;

		if(DM.Inst.UserInfoData.DiamondCount < m_ManageInfoData.AbandonTerritoryDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
		}
		else
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.TerrArmUnitList(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, TerrArmUnitListCallBack);
		}
	}

	/// <summary>
	/// Repeats the client-side checks in order: diamonds, then reputation, then any dispatching
	/// hero or dispatch action on this territory. The first failure stops with its own popup, and
	/// no request is sent.
	/// </summary>
	private void OnActionCallHellArmUnit(bool isOK)
	{
		if(!isOK)
			return;

		if(DM.Inst.UserInfoData.DiamondCount < m_ManageInfoData.ShrineCorpsCallDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		if(DM.Inst.UserInfoData.ReputationValue < m_ManageInfoData.ShrineCorpsCallReputationValue)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackReputationCallHellArmUnitTitle, GLEnum.MessageStringType.LackReputationCallHellArmUnitMessage, ErrorAlertCallBack);
			return;
		}

		if(m_TerritoryData.HasDispatchingHero(m_LandData.TerritoryID) ||
		   m_UserInfoData.KingdomActionData.HasDispatchingAction(m_LandData.TerritoryID))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAttackDispatchTitle, GLEnum.MessageStringType.CantActionAttackDispatchMessage);
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.KingdomShrineCorpsCall(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, KingdomShrineCorpsCallCallBack);
	}

	/// <summary>
	/// Final confirm of the shrine chain; it sends the abandon request with the land's kingdom ID
	/// and land index.
	/// </summary>
	private void ShrineAbandonConfirmCallBack(bool ok)
	{
		if(!ok)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.KingdomShrineAbandon(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, KingdomShrineAbandonCallBack);
	}

	private void TerritoryAbandonConfirmBallBack(bool ok)
	{
		if(!ok)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.KingdomTerrAbandon(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, KingdomTerrAbandonCallBack);
	}

	/// <summary>
	/// The reply is parsed only after the common check passes. Code 0 closes the info popup, code 1
	/// shows an invalid-target alert that closes it through ErrorAlertCallBack, and other codes get
	/// the generic alert.
	/// </summary>
	private void KingdomVilAbandonCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack))
		{
			GL.Inst.HideLoadingPopup();

			KingdomVilAbandonCBData vilAbandonCBData = cbData as KingdomVilAbandonCBData;
			switch(vilAbandonCBData.AbandonResCode)
			{
				case 0:
					m_LandInfoPopup.ClosePopup();
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// Code 0 builds the unit message by formatting the localized template with colour start and
	/// end markers, then filling it with the player's unit types; the detail confirm then continues
	/// to ShrineAbandonConfirmCallBack. This method differs from TerrArmUnitListCallBack only in
	/// that continuation.
	/// </summary>
	private void ShrineArmUnitListCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack))
		{
			GL.Inst.HideLoadingPopup();

			TerrArmUnitListCBData territoryArmUnitListCBData = cbData as TerrArmUnitListCBData;
			switch(territoryArmUnitListCBData.ArmUnitResCode)
			{
				case 0:
				string territoryAbandonMessage = StringUtil.GetArmUnitTypeString(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TerritoryAbandonArmUnit), StringUtil.NGUIColorStartSimbol(CLConst.TERR_ABANDON_TEXT_COLOR), StringUtil.NGUIColorEndSimbol(), StringUtil.NGUIColorStartSimbol(Color.white)), DM.Inst.UserInfoData.ArmUnitTypeData);
					GL.Inst.ShowDetailConfirmPopup(GLEnum.MessageStringType.TerritoryAbandonTitle, GLEnum.MessageStringType.TerritoryAbandonMessage, territoryAbandonMessage, GLEnum.ButtonStringType.TerritoryAbandon, GLEnum.ButtonStringType.None, ShrineAbandonConfirmCallBack);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	private void TerrArmUnitListCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack))
		{
			GL.Inst.HideLoadingPopup();

			TerrArmUnitListCBData territoryArmUnitListCBData = cbData as TerrArmUnitListCBData;
			switch(territoryArmUnitListCBData.ArmUnitResCode)
			{
				case 0:
					string territoryAbandonMessage = StringUtil.GetArmUnitTypeString(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TerritoryAbandonArmUnit), StringUtil.NGUIColorStartSimbol(CLConst.TERR_ABANDON_TEXT_COLOR), StringUtil.NGUIColorEndSimbol(), StringUtil.NGUIColorStartSimbol(Color.white)), DM.Inst.UserInfoData.ArmUnitTypeData);
					GL.Inst.ShowDetailConfirmPopup(GLEnum.MessageStringType.TerritoryAbandonTitle, GLEnum.MessageStringType.TerritoryAbandonMessage, territoryAbandonMessage, GLEnum.ButtonStringType.TerritoryAbandon, GLEnum.ButtonStringType.None, TerritoryAbandonConfirmBallBack);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// The loading popup is not hidden on entry. On success the shrine action time is set to the
	/// server time. If the abandoned shrine was the current territory, the primary territory is
	/// requested as current with loading left up; otherwise loading is hidden and the info popup
	/// closes. Error alerts close through ErrorAlertCallBack, which also hides loading.
	/// </summary>
	private void KingdomShrineAbandonCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack))
		{
			KingdomShrineAbandonCBData shrineAbandonCBData = cbData as KingdomShrineAbandonCBData;
			switch(shrineAbandonCBData.AbandonResCode)
			{
				case 0:
					DM.Inst.UserInfoData.ShrineActionTime = GL.Inst.TimeMgr.ServerTime;
					if(m_IsCurrentTerritory)
					{
						GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
					}
					else
					{
						GL.Inst.HideLoadingPopup();
						m_LandInfoPopup.ClosePopup();
					}
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage, ErrorAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// Handles outcomes the same way as the shrine reply, but without touching the shrine action
	/// time.
	/// </summary>
	private void KingdomTerrAbandonCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack))
		{
			KingdomTerrAbandonCBData territoryAbandonCBData = cbData as KingdomTerrAbandonCBData;
			switch(territoryAbandonCBData.AbandonResCode)
			{
				case 0:
					if(m_IsCurrentTerritory)
					{
						GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
					}
					else
					{
						GL.Inst.HideLoadingPopup();
						m_LandInfoPopup.ClosePopup();
					}
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage, ErrorAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// On success this plays the spend effect and shows the hero message; codes 1 to 5 and 99 map
	/// to specific alerts that close this popup when dismissed.
	/// </summary>
	private void KingdomShrineCorpsCallCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack))
		{
			GL.Inst.HideLoadingPopup();

			KingdomShrineCorpsCallCBData shrineCorpsCallCBData = cbData as KingdomShrineCorpsCallCBData;
			switch(shrineCorpsCallCBData.CallResCode)
			{
				case 0:
					ShowUseDiaReputationEffect();
					ShowHeroMessagePopup();
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage, ErrorAlertCallBack);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackReputationCallHellArmUnitTitle, GLEnum.MessageStringType.LackReputationCallHellArmUnitMessage, ErrorAlertCallBack);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAttackTitle, GLEnum.MessageStringType.CantActionAttackMessage, ErrorAlertCallBack);
					break;
				case 5:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAttackDispatchTitle, GLEnum.MessageStringType.CantActionAttackDispatchMessage, ErrorAlertCallBack);
					break;
				case 99:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAbnormalDataTitle, GLEnum.MessageStringType.CantActionAbnormalDataMessage, ErrorAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// The hero is looked up by ShrineCorpsCallHeroID, and the message is filled with
	/// NPCActionEndInterval formatted as text time.
	/// </summary>
	private void ShowHeroMessagePopup()
	{
		HeroMessagePopup heroMessagePopup = GL.Inst.PopupMgr.ShowPopup<HeroMessagePopup>();
		heroMessagePopup.m_TerritoryData = m_TerritoryData;
		heroMessagePopup.m_HeroUnitData = DM.Inst.GetHeroUnitData(m_ManageInfoData.ShrineCorpsCallHeroID);
		heroMessagePopup.m_MsgText = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HellCallSuccess2, StringUtil.GetTextTime(GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.NPCActionEndInterval)));
	}

	/// <summary>
	/// Plays two floating reward effects showing the negative diamond and reputation amounts.
	/// Example: the diamond effect starts at (-50, -50) and rises 150 to (-50, 100) with delay 0.
	/// The reputation effect starts 30 to the right at (-20, -50), ends at (-20, 100) and starts
	/// 0.5 s later. Both grow from scale 1.2 to 1.44 and hold for 0.8 s.
	/// </summary>
	private void ShowUseDiaReputationEffect()
	{
		Vector3 rewardStartPos = Vector3.zero;
		Vector3 rewardEndPos = Vector3.zero;
		Vector3 rewardStartScale = new Vector3(1.2f, 1.2f, 1.2f);
		Vector3 rewardEndScale = rewardStartScale * 1.2f;
		float holdSec = 0.8f;
		float rewardInterval = 0.5f;
		float effYGab = 30.0f;
		float targetYGab = 150.0f;
		float currentDelay = 0.0f;
		float currentXPos = 0.0f;

		int consumeDiaCount = m_ManageInfoData.ShrineCorpsCallDiaCount;
		int consumeReputatiionCount = m_ManageInfoData.ShrineCorpsCallReputationValue;

		CommonRewardBase diaCommonRewardBase = new CommonRewardBase();
		diaCommonRewardBase.RewardType = GLEnum.QuestRewardType.Diamond;
		diaCommonRewardBase.RewardCount = -consumeDiaCount;
		
		CommonRewardBase reputationCommonRewardBase = new CommonRewardBase();
		reputationCommonRewardBase.RewardType = GLEnum.QuestRewardType.Reputation;
		reputationCommonRewardBase.RewardCount = -consumeReputatiionCount;

		rewardStartPos = new Vector3(-50.0f + currentXPos, -50.0f, 0.0f);
		rewardEndPos = new Vector3(rewardStartPos.x, rewardStartPos.y + targetYGab, rewardStartPos.z);

		object[] argsDiaEffect = new object[]
		{
			diaCommonRewardBase,
			rewardStartPos,
			rewardEndPos,
			rewardStartScale,
			rewardEndScale,
			holdSec
		};
		GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, argsDiaEffect, currentDelay);

		currentDelay += rewardInterval;
		currentXPos += effYGab;

		rewardStartPos = new Vector3(-50.0f + currentXPos, -50.0f, 0.0f);
		rewardEndPos = new Vector3(rewardStartPos.x, rewardStartPos.y + targetYGab, rewardStartPos.z);

		object[] argsReputationEffect = new object[]
		{
			reputationCommonRewardBase,
			rewardStartPos,
			rewardEndPos,
			rewardStartScale,
			rewardEndScale,
			holdSec
		};
		GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, argsReputationEffect, currentDelay);
	}

	/// <summary>
	/// Blocked up front when the user cannot send more family requests; otherwise it asks for
	/// confirmation with the owner's nickname and sends the request by that nickname.
	/// </summary>
	private void OnFamilyReqBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if(!m_UserInfoData.IsCanFamilyReq)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.MaxReqFamilyMessage);
			return;
		}

		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyRequestTitle, string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FamilyRequestMessage), m_LandData.UserNickName),
			(bool isOK) =>
		{
			if(!isOK)
				return;

			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.FamilyRequest(m_LandData.UserNickName, FamilyRequestCallBack);
		});
	}

	/// <summary>
	/// Codes 0, 3 and 4 redraw the family controls from m_LandData.FamilyState, with 3 and 4 doing
	/// so after their alert closes. Codes 1 and 5 close the popup after their alert, and code 2
	/// only alerts. Any other code only hides the loading popup.
	/// </summary>
	private void FamilyRequestCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			FamilyRequestCBData familyReqCBData = cbData as FamilyRequestCBData;
			switch(familyReqCBData.RequestResCode)
			{
				case 0:
					UpdateStateUI();
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.UnknowFamilyMessage, ErrorAlertCallBack);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.MaxReqFamilyMessage);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.AlreadyFamilyMessage, UpdateStateUI);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.AlreadyReqFamilyMessage, UpdateStateUI);
					break;
				case 5:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.NotReqMySelfFamilyMessage, ErrorAlertCallBack);
					break;
			}
		}
	}

	/// <summary>
	/// The cancel request is keyed by the owner's user ID, whereas the request is keyed by
	/// nickname.
	/// </summary>
	private void OnFamilyWaitBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyReqTitle, GLEnum.MessageStringType.FamilyReqCancelMessage,
			(bool isOK) =>
		{
			if(!isOK)
				return;

			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.FamilyRequestCancel(m_LandData.UserID, FamilyRequestCancelCallBack);
		});
	}

	/// <summary>
	/// Whatever the code, the family controls are redrawn afterwards; code 1 also closes the popup
	/// once its alert is dismissed.
	/// </summary>
	private void FamilyRequestCancelCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			FamilyRequestCancelCBData familyReqCBData = cbData as FamilyRequestCancelCBData;
			switch(familyReqCBData.CancelResCode)
			{
				case 0:
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.FamilyCanceledMessage);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.NoInfoFamilyMessage, ErrorAlertCallBack);
					break;
			}

			UpdateStateUI();
		}
	}

	/// <summary>
	/// Shared alert-close handler for failures: it hides loading and closes the info popup, and
	/// ignores the flag.
	/// </summary>
	private void ErrorAlertCallBack(bool ok)
	{
		GL.Inst.HideLoadingPopup();
		m_LandInfoPopup.ClosePopup();
	}
	#endregion
}
