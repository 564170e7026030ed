/*
 * Drives the body of the corps create and edit popup: it settles which corps, flag, commander,
 * formation and hero placements are being edited, shows them, and can send a remove request to the
 * server. Start builds that state from the parent popup and the territory data, then finds, sizes
 * and wires the child widgets. The contents of each tab are built later, when the ActiveTab setter
 * asks for them. Picking a new commander or formation clears m_CorpsHeroDict, and both paths ask
 * the user to confirm first when heroes are already placed. The nested item class draws one
 * formation button and reports clicks back through SelectFormationCallBack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CorpsCreatePopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// These constants turn the unit offsets in m_FomationPos into local pixel positions, with 50
	/// per unit on x and 35 per unit on y, so an offset of {2.0, -2.0} lands at (100, -70).
	/// </summary>
	private const float ICON_XGAP = 50f;
	private const float ICON_YGAP = 35f;

	/// <summary>
	/// ID of the corps being edited, or -1 when no HeroCorpsData was found; it is sent as the corps
	/// ID in the remove request.
	/// </summary>
	public long									m_CorpsID;
	public HeroCorpsData						m_HeroCorpsData;
	public CorpsCreatePopup						m_CorpCreatePopup;
	public UIPanel								m_PopupPanel;

	private GameObject							m_CorpUIObj;
	private GameObject							m_CommanderUIObj;
	private GameObject							m_CommanderUIBGSpriteObj;
	private GameObject							m_CommanderUIShadowBGSpriteObj;
	private GameObject							m_HeroProfileParentObj;
	private GameObject							m_HeroProfileObj;
	private GameObject							m_CorpProfileParentObj;
	private GameObject							m_CorpProfileObj;
	private GameObject							m_FormationTitleLabelObj;
	private GameObject							m_FormationBGSpriteObj;
	private GameObject							m_FormationDescLabelObj;
	private GameObject							m_FormationContentsUIObj;
	private GameObject							m_FormationItemUISrcObj;
	private GameObject							m_CommanderBtnObj;
	private GameObject							m_CommanderBtnLabelObj;
	private GameObject							m_FlagBtnObj;
	private GameObject							m_FlagBtnLabelObj;
	private GameObject							m_BatchBtnObj;
	private GameObject							m_BatchBtnLabelObj;
	private GameObject							m_RemoveBtnObj;
	private GameObject							m_RemoveBtnLabelObj;
	private GameObject							m_DescUIObj;
	private GameObject							m_DescUIBGSpriteObj;
	private GameObject							m_DescUIShadowBGSpriteObj;
	private GameObject							m_ImageUIObj;
	private GameObject							m_ImageUIFormationUIObj;
	private GameObject							m_ImageUIArmSpriteSrcObj;
	private GameObject							m_ImageUICommanderObj;
	private GameObject							m_ImageUICommanderArmSpriteObj;
	private GameObject							m_TextUIObj;
	private GameObject							m_TextUITitleLabelObj;
	private GameObject							m_TextUIBGSpriteObj;
	private GameObject							m_TextUIContentsUIObj;
	private GameObject							m_TextUIContentsFormationSpriteObj;
	private GameObject							m_TextUIContentsNameLabelObj;
	private GameObject							m_TextUIContentsDescLabelObj;
	private GameObject							m_HeroUIObj;

	private UISprite							m_CommanderUIBGSprite;
	private UISprite							m_CommanderUIShadowBGSprite;
	private UISprite							m_FormationBGSprite;
	private UILabel								m_FormationTitleLabel;
	private UILabel								m_FormationDescLabel;
	private UISprite							m_DescUIBGSprite;
	private UISprite							m_DescUIShadowBGSprite;
	private UISprite							m_ImageUICommanderArmSprite;
	private UISprite							m_TextUIBGSprite;
	private UISprite							m_TextUIContentsFormationSprite;
	private UILabel								m_TextUITitleLabel;
	private UILabel								m_TextUIContentsNameLabel;
	private UILabel								m_TextUIContentsDescLabel;
	private UILabel								m_CommanderBtnLabel;
	private UILabel								m_FlagBtnLabel;
	private UILabel								m_BatchBtnLabel;
	private UILabel								m_RemoveBtnLabel;

	private UIAtlas								m_ArmProfileAtlas;
	/// <summary>
	/// Item components made by SetFormationItemUIData, rebuilt on each call; UpdateFormationData
	/// walks this list to move the selection highlight.
	/// </summary>
	private List<CorpFormationItemUI>			m_CorpFormationItemUIList;
	public TerritoryData						m_TerritoryData;
	private PopupCommonHeroProfileUI			m_CorpCommanderProfileUI;
	private PopupCommonCorpsProfileUI			m_CorpsFlagProfileUI;
	private CorpsCreateHeroUI					m_CorpsCreateHeroUI;
	private UserInfoData						m_UserInfoData;
	private TerritoryHeroData					m_CommanderHeroData;
	/// <summary>
	/// Flag currently chosen; it starts as the first owned flag, or -1 when none is owned, and is
	/// replaced by an existing corps's flag or by the flag picker.
	/// </summary>
	private int									m_CorpsFlagID;
	private GLEnum.HeroFormation				m_SelectFormation;
	/// <summary>
	/// Maps an int key to the hired ID of each placed hero; it is cleared whenever the commander or
	/// formation changes.
	/// </summary>
	private Dictionary<int, long>				m_CorpsHeroDict;
	/// <summary>
	/// For each formation, ten {x, y} offsets: row 0 places the commander icon and row i + 1 places
	/// the i-th entry of the formation's position list.
	/// </summary>
	private Dictionary<GLEnum.HeroFormation, float[,]> m_FomationPos;
	/// <summary>
	/// Arm icon clones spawned for the formation diagram; they are destroyed and rebuilt on every
	/// redraw.
	/// </summary>
	private List<GameObject>					m_CorpsObjList;

	void Start()
	{
		m_UserInfoData			= DM.Inst.UserInfoData;
		m_TerritoryData			= m_UserInfoData.CurrTerritoryData;
		m_ArmProfileAtlas		= GL.Inst.LoadResMgrArmUnitProfileAtlas();
		m_CorpFormationItemUIList = new List<CorpFormationItemUI>();
		m_CorpsCreateHeroUI		= null;
		m_CommanderHeroData		= null;
		// The first owned flag becomes the default, so a corps can be looked up by it below; with
		// an empty list the flag is -1.
		List<int>   hasFlagIDList = m_TerritoryData.GetCorpsFlagList();

		m_SelectFormation		= GLEnum.HeroFormation.NoFormation;
		m_CorpsHeroDict			= new Dictionary<int, long>();
		m_CorpsFlagID			= hasFlagIDList.Count > 0 ? hasFlagIDList[0] : -1;

		// With no corps passed in, the corps tied to the default flag is looked up and written
		// back so the parent popup holds the same data; the lookup may still give null.
		if (m_HeroCorpsData == null)
		{
			// 코스 데이터가 없으면 보유 코스 중 우선순위로 정렬된 하나를 임시 선정.
			m_HeroCorpsData		= m_TerritoryData.GetHeroCorpsDataFromFlagID(m_CorpsFlagID);
			m_CorpCreatePopup.HeroCorpsData = m_HeroCorpsData;
		}

		m_CorpsID				= m_HeroCorpsData == null ? -1 : m_HeroCorpsData.CorpsID;

		// A corps whose MasterHiredID is not -1 already has a commander, so its flag, commander,
		// placements and formation replace the defaults.
		if (m_HeroCorpsData != null && m_HeroCorpsData.MasterHiredID != -1)
		{
			m_CorpsFlagID		= m_HeroCorpsData.CorpsFlagID; // 코스 ID.
			m_CommanderHeroData = m_TerritoryData.GetHeroData(m_HeroCorpsData.MasterHiredID);
			// The placements are copied into a new dictionary, so clearing or editing them here
			// leaves the corps data's own dictionary unchanged.
			m_CorpsHeroDict		= new Dictionary<int, long>(m_HeroCorpsData.PostionDataDict);
			m_SelectFormation	= (GLEnum.HeroFormation)m_HeroCorpsData.FormationID;
		}
		else if (m_CorpCreatePopup.CorpsMasterHeroUnitData != null)
		{
			// 기존 코스 데이터가 없을때만 생성 호출 시 장수 정보로 설정.
			bool isDeployedBuilding = m_TerritoryData.IsHeroDeployedBuilding(m_CorpCreatePopup.CorpsMasterHeroUnitData.HiredID) 
									|| m_TerritoryData.IsPatrolHero(m_CorpCreatePopup.CorpsMasterHeroUnitData.HiredID) 
									|| m_TerritoryData.IsTrainingHero(m_CorpCreatePopup.CorpsMasterHeroUnitData.HiredID);
			// A hero offered by the popup becomes commander only when it is not deployed in a
			// building, patrolling or training; otherwise no commander is set and the formation
			// grid stays empty.
			if (isDeployedBuilding == false )
			{
				m_CommanderHeroData = m_CorpCreatePopup.CorpsMasterHeroUnitData;
			}
		}

		// Every formation used as m_SelectFormation needs an entry here, and each array needs more
		// rows than that formation's position list has entries, because SetFormationInfoUIData
		// indexes rows 0 to count.
		m_FomationPos = new Dictionary<GLEnum.HeroFormation, float[,]>
		{
			{GLEnum.HeroFormation.NoFormation, new float[,]{{ 0.0f, 0.0f }, { 2.0f, 2.0f }, { 2.0f,-2.0f }, { 1.2f, 0.0f }, { 0.0f, 2.0f }, { 0.0f, -2.0f }, { -1.2f, 0.0f }, { -2.0f, 2.0f }, { -2.5f, 0.0f }, { -2.0f, -2.0f }}},
			{GLEnum.HeroFormation.Wedge,      new float[,]{{-0.2f, 0.0f }, { 2.0f, 0.0f }, { 0.8f, 0.8f }, { 0.8f,-0.8f }, {-0.6f, 1.5f }, { -1.0f, 0.0f }, { -0.6f,-1.5f }, { -2.0f, 2.0f }, { -2.0f, 0.0f }, { -2.0f, -2.0f }}},
			{GLEnum.HeroFormation.Lure,       new float[,]{{-1.0f, 0.0f }, { 2.0f, 2.0f }, { 2.0f,-2.0f }, { 0.6f, 2.0f }, { 0.6f, -2.0f }, { -0.8f, 2.0f }, { -0.8f,-2.0f }, { -1.8f, 1.2f }, { -1.8f,-1.2f }, { -2.2f, 0.0f }}},
			{GLEnum.HeroFormation.Cross,      new float[,]{{ 0.0f, 0.0f }, { 2.4f, 0.0f }, { 1.6f, 1.5f }, { 1.2f, 0.0f }, { 1.6f, -1.5f }, { 0.0f, 2.0f }, { 0.0f, -2.0f }, {  -1.3f, 0.0f }, { -1.8f, 1.35f }, { -1.8f, -1.35f }}},
			{GLEnum.HeroFormation.Wing,		  new float[,]{{ 0.4f, 0.0f }, { 2.4f, 2.0f }, { 1.4f, 2.0f }, { 1.4f, 1.0f }, { 0.4f,  1.0f }, { -0.6f, 0.0f }, { -0.6f, -1.0f }, { -1.6f, -1.0f }, { -1.6f, -2.0f }, { -2.6f, -2.0f }}},
			{GLEnum.HeroFormation.Mallet,	  new float[,]{{ 0.2f, 0.0f }, { 2.6f, 0.0f }, { 1.8f, 1.0f }, { 1.8f,-1.0f }, { 1.2f,  0.0f }, { 0.7f, 2.0f }, { 0.7f, -2.0f }, { -0.8f, 0.0f }, { -1.8f,  0.0f }, { -2.8f,  0.0f }}},
			{GLEnum.HeroFormation.Sniper,	  new float[,]{{ 0.5f, 0.0f }, { 2.0f, 2.0f }, { 2.0f,-2.0f }, { 1.2f, 1.2f }, { 1.2f, -1.2f }, {-0.5f, 0.0f }, {-1.2f, 1.2f }, {-1.2f, -1.2f }, {-2.0f, 2.0f }, {-2.0f, -2.0f }}},
			{GLEnum.HeroFormation.Quick,	  new float[,]{{ 1.0f, 0.0f }, { 2.0f, 0.0f }, { 1.5f, 1.5f }, { 1.5f,-1.5f }, {-0.5f, 1.5f }, { 0.0f, 0.0f }, {-0.5f,-1.5f }, {-2.5f, 1.5f }, {-2.0f, 0.0f }, {-2.5f,-1.5f }}},
			{GLEnum.HeroFormation.Guard,      new float[,]{{ 0.5f, 0.0f }, { 2.0f, 0.0f }, { 1.2f, 1.2f }, { 1.2f,-1.2f }, { 0.0f, 2.0f }, { 0.0f, -2.0f }, {-0.5f, 0.0f }, {-1.2f, 1.2f }, {-1.2f, -1.2f }, {-2.0f, 0.0f }}},
			{GLEnum.HeroFormation.Delivery,   new float[,]{{ 0.5f, 0.0f }, { 2.5f, 0.0f }, { 2.5f, 2.0f }, { 2.5f,-2.0f }, { 1.5f, 0.0f }, {-0.5f, 0.0f }, {-1.5f, 0.0f }, {-2.5f, 0.0f }, {-2.5f, 2.0f }, {-2.5f, -2.0f }}}
		};

		m_CorpsObjList				= new List<GameObject>();

		// Order matters here: widgets must be found before DoStretch resizes them and InitScripts
		// wires them, and the atlas loaded above must exist before InitScripts assigns it.
		FindGameObjects();
		DoStretch();
		InitScripts();
		SetInitUIData();
		SetUIData();
	}
	
	/// <summary>
	/// Hides both tabs, then builds and shows only the requested one; a value other than Corp or
	/// Hero leaves both hidden.
	/// </summary>
	public GLEnum.CorpsCreatePopupType ActiveTab
	{
		set
		{
			m_CorpUIObj.SetActive(false);
			m_HeroUIObj.SetActive(false);
			switch(value)
			{
			case GLEnum.CorpsCreatePopupType.Corp: SetCorpUIData(); break;
			case GLEnum.CorpsCreatePopupType.Hero: SetHeroUIData(); break;
			}
		}
	}

	public bool									IsSetCorpCommander()					{ return m_CommanderHeroData != null; }
	public TerritoryHeroData					CommanderHeroData						{ get { return m_CommanderHeroData; } }
	public int									CorpsFlagID								{ get { return m_CorpsFlagID; } }
	public GLEnum.HeroFormation					SelectFormation							{ get { return m_SelectFormation; } }
	/// <summary>
	/// The setter replaces the whole placement map rather than editing it.
	/// </summary>
	public Dictionary<int, long>				CorpsHeroDict							{ get { return m_CorpsHeroDict; }
																						  set { m_CorpsHeroDict = value; } }

	/// <summary>
	/// Scans every entry and keeps the last key whose hired ID matches, then removes that key after
	/// the loop, because removing inside the foreach would break the enumeration. If one hired ID
	/// sits under two keys, one call removes only one of them; an ID that is not found leaves the
	/// map unchanged.
	/// </summary>
	public void 								RemoveCorpsHero(long hiredID)
	{
		int removeIndex = -1;
		long heroHiredID = -1;
		foreach(int index in m_CorpsHeroDict.Keys)
		{
			heroHiredID = m_CorpsHeroDict[index];
			if(hiredID == heroHiredID)
			{
				removeIndex = index;
			}
		}

		if(removeIndex != -1)
		{
			m_CorpsHeroDict.Remove(removeIndex);
		}

	}

	/// <summary>
	/// The commander counts as a corps hero and is checked before the placed heroes; because this
	/// reads the commander's HiredID, a commander must be set before calling.
	/// </summary>
	public bool IsCorpsHero(long hiredID)
	{
		if(m_CommanderHeroData.HiredID == hiredID)
		{
			return true;
		}

		foreach(long heroHiredID in m_CorpsHeroDict.Values)
		{
			if(heroHiredID == hiredID)
			{
				return true;
			}
		}

		return false;
	}

	public void ClosePopup()
	{
		m_CorpCreatePopup.ClosePopup();
	}

	/// <summary>
	/// Resolves every widget by its path in the hierarchy under this object; if a child is renamed
	/// or moved, Find returns null and the .gameObject access throws. The shared hero and corps
	/// profile prefabs are loaded under their parents here, and the two templates are hidden at the
	/// end so that only their clones appear.
	/// </summary>
	private void FindGameObjects()
	{
		m_CorpUIObj					= transform.Find("Anchor_TL/Offset/CorpUI").gameObject;
		m_CommanderUIObj			= m_CorpUIObj.transform.Find("CommanderUI").gameObject;
		m_CommanderUIBGSpriteObj	= m_CommanderUIObj.transform.Find("BGSprite").gameObject;
		m_CommanderUIShadowBGSpriteObj	= m_CommanderUIObj.transform.Find("ShadowBGSprite").gameObject;
		m_HeroProfileParentObj		= m_CommanderUIObj.transform.Find("HeroProfileUI").gameObject;
		m_HeroProfileObj			= GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);
		m_CorpProfileParentObj		= m_CommanderUIObj.transform.Find("CorpProfileUI").gameObject;
		m_CorpProfileObj			= GL.Inst.LoadCommonCorpsProfileUI(m_CorpProfileParentObj, false);// 기본 선택지로는 선택 버튼을 막아두었고, 버튼은 오른쪽에 달아둠.
		m_FormationTitleLabelObj	= m_CommanderUIObj.transform.Find("FormationUI/TitleUI/TitleLabel").gameObject;
		m_FormationBGSpriteObj		= m_CommanderUIObj.transform.Find("FormationUI/BGSprite").gameObject;
		m_FormationDescLabelObj		= m_CommanderUIObj.transform.Find("FormationUI/DescLabel").gameObject;
		m_FormationContentsUIObj	= m_CommanderUIObj.transform.Find("FormationUI/ContentsUI").gameObject;
		m_FormationItemUISrcObj		= m_FormationContentsUIObj.transform.Find("ItemUI").gameObject;
		m_CommanderBtnObj			= m_CommanderUIObj.transform.Find("CommanderBtn").gameObject;
		m_CommanderBtnLabelObj		= m_CommanderBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_FlagBtnObj				= m_CommanderUIObj.transform.Find("FlagBtn").gameObject;
		m_FlagBtnLabelObj			= m_FlagBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_BatchBtnObj				= m_CommanderUIObj.transform.Find("FormationUI/BatchBtn").gameObject;
		m_BatchBtnLabelObj			= m_BatchBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_RemoveBtnObj				= m_CommanderUIObj.transform.Find("RemoveBtn").gameObject;
		m_RemoveBtnLabelObj			= m_RemoveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_DescUIObj					= m_CorpUIObj.transform.Find("DescUI").gameObject;
		m_DescUIBGSpriteObj			= m_DescUIObj.transform.Find("BGSprite").gameObject;
		m_DescUIShadowBGSpriteObj	= m_DescUIObj.transform.Find("ShadowBGSprite").gameObject;
		m_ImageUIObj				= m_DescUIObj.transform.Find("ImageUI").gameObject;
		m_ImageUIFormationUIObj		= m_ImageUIObj.transform.Find("FormationUI").gameObject;
		m_ImageUIArmSpriteSrcObj	= m_ImageUIFormationUIObj.transform.Find("ArmSprite").gameObject;
		m_ImageUICommanderObj		= m_ImageUIFormationUIObj.transform.Find("Commander").gameObject;
		m_ImageUICommanderArmSpriteObj = m_ImageUICommanderObj.transform.Find("ArmSprite").gameObject;
		m_TextUIObj					= m_DescUIObj.transform.Find("TextUI").gameObject;
		m_TextUITitleLabelObj		= m_TextUIObj.transform.Find("TitleUI/TitleLabel").gameObject;
		m_TextUIBGSpriteObj			= m_TextUIObj.transform.Find("BGSprite").gameObject;
		m_TextUIContentsUIObj		= m_TextUIObj.transform.Find("ContentsUI").gameObject;
		m_TextUIContentsFormationSpriteObj = m_TextUIContentsUIObj.transform.Find("FormationSprite").gameObject;
		m_TextUIContentsNameLabelObj	   = m_TextUIContentsUIObj.transform.Find("NameLabel").gameObject;
		m_TextUIContentsDescLabelObj	   = m_TextUIContentsUIObj.transform.Find("DescLabel").gameObject;
		m_HeroUIObj					= transform.Find("Anchor_TL/Offset/HeroUI").gameObject;

		m_CommanderUIBGSprite		= m_CommanderUIBGSpriteObj.GetComponent<UISprite>();
		m_CommanderUIShadowBGSprite = m_CommanderUIShadowBGSpriteObj.GetComponent<UISprite>();
		m_FormationBGSprite			= m_FormationBGSpriteObj.GetComponent<UISprite>();
		m_FormationTitleLabel		= m_FormationTitleLabelObj.GetComponent<UILabel>();
		m_FormationDescLabel		= m_FormationDescLabelObj.GetComponent<UILabel>();
		m_DescUIBGSprite			= m_DescUIBGSpriteObj.GetComponent<UISprite>();
		m_DescUIShadowBGSprite		= m_DescUIShadowBGSpriteObj.GetComponent<UISprite>();
		m_CommanderBtnLabel			= m_CommanderBtnLabelObj.GetComponent<UILabel>();
		m_FlagBtnLabel				= m_FlagBtnLabelObj.GetComponent<UILabel>();
		m_BatchBtnLabel				= m_BatchBtnLabelObj.GetComponent<UILabel>();
		m_RemoveBtnLabel			= m_RemoveBtnLabelObj.GetComponent<UILabel>();
		m_ImageUICommanderArmSprite = m_ImageUICommanderArmSpriteObj.GetComponent<UISprite>();
		m_TextUIBGSprite			= m_TextUIBGSpriteObj.GetComponent<UISprite>();
		m_TextUIContentsFormationSprite = m_TextUIContentsFormationSpriteObj.GetComponent<UISprite>();
		m_TextUITitleLabel				= m_TextUITitleLabelObj.GetComponent<UILabel>();
		m_TextUIContentsNameLabel		= m_TextUIContentsNameLabelObj.GetComponent<UILabel>();
		m_TextUIContentsDescLabel		= m_TextUIContentsDescLabelObj.GetComponent<UILabel>();

		m_FormationItemUISrcObj.SetActive(false);
		m_ImageUIArmSpriteSrcObj.SetActive(false);
	}
	/// <summary>
	/// Sizes widgets to the UI camera width minus fixed margins; at a width of 1280 the commander
	/// background is asked for 1240 and the formation background for 715. The batch button is
	/// placed at x = width - 490, and the formation description label is centred on the formation
	/// background's width as it stands after stretching.
	/// </summary>
	private void DoStretch()
	{
		float screenWidth				= GL.Inst.UICameraScreenSize.x;

		GL.Inst.StretchUIWidget(m_CommanderUIBGSprite, screenWidth - 40f);
		GL.Inst.StretchUIWidget(m_CommanderUIShadowBGSprite, screenWidth - 32f);
		GL.Inst.StretchUIWidget(m_FormationBGSprite, screenWidth - 565f);
		GL.Inst.StretchUIWidget(m_FormationDescLabel, screenWidth - 595f);
		GL.Inst.StretchUIWidget(m_DescUIBGSprite, screenWidth - 565f);
		GL.Inst.StretchUIWidget(m_DescUIBGSprite, screenWidth - 40f);
		GL.Inst.StretchUIWidget(m_DescUIShadowBGSprite, screenWidth - 32f);
		GL.Inst.StretchUIWidget(m_TextUIBGSprite, screenWidth - 420f);
		GL.Inst.StretchUIWidget(m_TextUIContentsNameLabel, screenWidth - 530f);
		GL.Inst.StretchUIWidget(m_TextUIContentsDescLabel, screenWidth - 455f);

		Vector3 pos = m_BatchBtnObj.transform.localPosition;
		pos.x = screenWidth - 490;
		m_BatchBtnObj.transform.localPosition = pos;

		pos = m_FormationDescLabelObj.transform.localPosition;
		pos.x = m_FormationBGSprite.width / 2;
		m_FormationDescLabelObj.transform.localPosition = pos;
	}

	/// <summary>
	/// Clicks are routed to the handlers below by method name given as a string, so renaming a
	/// handler means changing the matching string here.
	/// </summary>
	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_CommanderBtnObj, gameObject,	"OnCommanderBtnClick");
		GL.Inst.InstallButtonMsg(m_FlagBtnObj, gameObject,		"OnFlagBtnClick");
		GL.Inst.InstallButtonMsg(m_BatchBtnObj, gameObject,		"OnBatchBtnClick");
		GL.Inst.InstallButtonMsg(m_RemoveBtnObj, gameObject,	"OnRemoveBtnClick");

		// The formation sprite in the description panel draws from the arm profile atlas loaded in
		// Start.
		m_TextUIContentsFormationSprite.atlas = m_ArmProfileAtlas;
	}
	
	/// <summary>
	/// Fills the fixed button and title texts from the localized button strings; Start calls this
	/// once.
	/// </summary>
	private void SetInitUIData()
	{
		m_CommanderBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeCorpsCommander);
		m_FlagBtnLabel.text				= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeCorpsFlag);
		m_BatchBtnLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectCorpsHero);
		m_RemoveBtnLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RemoveCorps);
		m_FormationTitleLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectFormation);
		m_TextUITitleLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DescFormation);
	}

	private void SetUIData()
	{
		// 코스 정보가 없거나 ("코스 생성" 시에는 m_HeroCorpsData 가 NULL, "코스 수정" 이지만 장수 없는 경우는 MasterHiredID == -1)
		// 장수가 없는 경우만 코스 선택 버튼 표시.
		m_FlagBtnObj.SetActive(m_HeroCorpsData == null || m_HeroCorpsData.MasterHiredID == -1);
		// 장수가 있는 경우에만 코스 정보 삭제도 가능하도록 버튼 표시.
		m_RemoveBtnObj.SetActive(!(m_HeroCorpsData == null || m_HeroCorpsData.MasterHiredID == -1));
	}
	
	/// <summary>
	/// Builds the corps tab in order: commander profile, flag profile, formation buttons, then the
	/// diagram and text for m_SelectFormation.
	/// </summary>
	private void SetCorpUIData()
	{
		m_CorpUIObj.SetActive(true);
		SetCommanderUIData();
		SetCorpFlagUIData();
		SetFormationItemUIData();
		SetFormationInfoUIData();
	}

	/// <summary>
	/// On the first call the profile component is added while its object is inactive, so its fields
	/// are filled before Unity runs its Awake on reactivation. Later calls only refresh it, and
	/// return without doing anything when no commander is set.
	/// </summary>
	private void SetCommanderUIData()
	{
		if(m_CorpCommanderProfileUI == null)
		{
			// 스크립트 없으면 허물어진다. ~ㅅ~;
			m_HeroProfileObj.SetActive(false);
			m_CorpCommanderProfileUI		= m_HeroProfileObj.AddComponent<PopupCommonHeroProfileUI>();
			m_CorpCommanderProfileUI.m_TerritoryData = m_TerritoryData;
			m_CorpCommanderProfileUI.m_HeroUnitData = m_CommanderHeroData;
			// With no commander, the level passed is 0.
			m_CorpCommanderProfileUI.m_HeroLevel	= m_CommanderHeroData == null ? 0 : m_CommanderHeroData.Level;
			m_CorpCommanderProfileUI.m_UserNickName = DM.Inst.UserInfoData.NickName;
			m_CorpCommanderProfileUI.m_ProfileClickCallBack = m_CorpCommanderProfileUI.ShowProfilePopup; // 이게 있어야 클릭했을때 팝업이 뜬다.
			m_HeroProfileObj.SetActive(true);
		}
		else
		{
			if(m_CommanderHeroData == null)
			{
				return;
			}
			m_CorpCommanderProfileUI.UpdateUI(m_CommanderHeroData);
		}
	}

	/// <summary>
	/// Uses the same inactive-add pattern as the commander profile; later calls push the current
	/// flag ID and refresh, which is how CorpsFlagSelectPopupCallBack shows a newly picked flag.
	/// </summary>
	private void SetCorpFlagUIData()
	{
		if(m_CorpsFlagProfileUI == null)
		{
			m_CorpProfileObj.SetActive(false);
			m_CorpsFlagProfileUI			= m_CorpProfileObj.AddComponent<PopupCommonCorpsProfileUI>();
			m_CorpsFlagProfileUI.m_CorpNumber = m_CorpsFlagID;
			m_CorpProfileObj.SetActive(true);
		}
		else
		{
			m_CorpsFlagProfileUI.m_CorpNumber = m_CorpsFlagID;
			m_CorpsFlagProfileUI.UpdateUIData();
		}
	}

	/// <summary>
	/// Rebuilds the formation button grid from scratch under the template's parent on every call.
	/// </summary>
	private void SetFormationItemUIData()
	{
		GL.Inst.DestroyChildren(m_FormationItemUISrcObj.transform.parent.transform);
		m_CorpFormationItemUIList.Clear();

		// Without a commander, the commander icon is hidden and the description label is shown in
		// place of the grid.
		if (m_CommanderHeroData == null)
		{
			m_ImageUICommanderObj.SetActive(false);
			m_FormationDescLabelObj.SetActive(true);
			return; // 장수가 설정되지 않았으면 포메이션을 선택할 수 없다.
		}

		m_FormationDescLabelObj.SetActive(false);
		List<GLEnum.HeroFormation>				   formationOrder = m_CommanderHeroData.FormationOrder;
		Dictionary<GLEnum.HeroFormation, bool>	   formationDict  = m_CommanderHeroData.FormationDict;

		GameObject	itemUIObj			= null;
		CorpFormationItemUI itemUI      = null;
		Vector3		itemUIObjPos        = Vector3.zero;

		FormationData formationData     = null;
		// The grid has 5 columns of items 75 wide; the spare background width, less a 24 left
		// offset, is split into 5 gaps and clamped at 0. With a background 500 wide: (500 - 375 -
		// 24) / 5 = 20 by integer division.
		int			colNum				= 5;
		int			itemWidth			= 75;
		int			leftLabelOffset		= 24;
		int			itemXGap			= Mathf.Max(0, (m_FormationBGSprite.width - itemWidth * colNum - leftLabelOffset) / colNum);

		// 현재 배치되어있는 장수의 병종을 표시해준다.
		m_ImageUICommanderArmSprite.spriteName = SNConst.GetArmMarkSpriteName(m_CommanderHeroData.SectionType);
		m_ImageUICommanderObj.SetActive(true);

		// Buttons follow the commander's FormationOrder; each key must also be in FormationDict or
		// the lookup throws.
		for (int i = 0, cnt = formationOrder.Count; i < cnt; i++)
		{
			GLEnum.HeroFormation key	= formationOrder[i];
			formationData			= DM.Inst.GetFormationData(key);
			var activeState			= formationDict[key];

			// The clone copies the inactive template, so it stays inactive while
			// CorpFormationItemUI is added and filled; its Awake reads those fields and runs only
			// at the SetActive(true) below.
			itemUIObj				= Instantiate(m_FormationItemUISrcObj) as GameObject;
			itemUIObj.transform.parent = m_FormationItemUISrcObj.transform.parent;
			itemUIObj.transform.localScale = Vector3.one;
			itemUIObjPos			= m_FormationItemUISrcObj.transform.localPosition;
			// Each row starts with half a gap of margin, then steps one gap plus one item width
			// per column; rows step down by the item width. With a gap of 20, item 6 is in column
			// 1, row 1: x += 10 + 95 = 105 and y -= 75.
			itemUIObjPos.x			+= itemXGap / 2 + (i % colNum) * (itemXGap + itemWidth);
			itemUIObjPos.y			-= (i / colNum) * itemWidth;
			itemUIObj.transform.localPosition = itemUIObjPos;

			itemUI					= itemUIObj.AddComponent<CorpFormationItemUI>();
			itemUI.m_ProfileAtlas	= m_ArmProfileAtlas;
			itemUI.m_FormationData	= formationData;
			// Only the button for the current formation starts highlighted; a false FormationDict
			// entry draws the button as locked.
			itemUI.m_IsSelect		= key == m_SelectFormation;
			itemUI.m_IsActive		= activeState;
			itemUI.m_SelectCallBack	= SelectFormationCallBack;
			m_CorpFormationItemUIList.Add(itemUI);

			itemUIObj.SetActive(true);
		}
	}

	/// <summary>
	/// Picking the current formation does nothing. Changing formation clears all placements, so
	/// with heroes placed the user must confirm first, and cancelling keeps the old formation.
	/// </summary>
	private void SelectFormationCallBack(FormationData formation)
	{
		if( (int)m_SelectFormation == formation.ID)
		{
			// 중복 선택은 의미가 없어..
			return;
		}

		if(m_CorpsHeroDict.Keys.Count > 0)
		{
			// 배치된 장수가 있다면 진형 선택 분기 재선택 메시지 팝업!!
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.CreateCorpsTitle, GLEnum.MessageStringType.CreateCorpsResetConfirm,
				delegate( bool isOK)
				{
					if(isOK == false)
					{
						return;
					}
					UpdateFormationData(formation);
				}
			);
		}
		else
		{
			// 장수가 배치되어 있지 않다면 바로 진형 변경.
			UpdateFormationData(formation);
		}
	}

	/// <summary>
	/// Applies a formation: moves the highlight to the matching button, drops all placements, then
	/// redraws the diagram and text for the new choice.
	/// </summary>
	private void UpdateFormationData(FormationData formation)
	{
		m_SelectFormation = (GLEnum.HeroFormation)formation.ID;
		foreach (CorpFormationItemUI item in m_CorpFormationItemUIList)
		{
			item.m_IsSelect = item.m_FormationData.ID == formation.ID;
			item.UpdateUI();
		}

		m_CorpsHeroDict.Clear();
		SetFormationInfoUIData();
	}
	
	/// <summary>
	/// Creates the hero tab component once and hands it this object; every call then shows and
	/// refreshes it.
	/// </summary>
	private void SetHeroUIData()
	{
		if(m_CorpsCreateHeroUI == null)
		{
			m_CorpsCreateHeroUI = m_HeroUIObj.AddComponent<CorpsCreateHeroUI>();
			m_CorpsCreateHeroUI.m_ContentsUI = this;
		}

		m_HeroUIObj.SetActive(true);
		m_CorpsCreateHeroUI.UpdateUIData();
	}

	/// <summary>
	/// Shows the formation's title, description and profile sprite, then redraws the diagram: old
	/// icon clones are destroyed, the commander icon is moved, and one arm icon is cloned from the
	/// template for each position entry.
	/// </summary>
	private void SetFormationInfoUIData()
	{
		FormationData formationData		= DM.Inst.GetFormationData(m_SelectFormation);

		m_TextUIContentsNameLabel.text	= formationData.Title;
		m_TextUIContentsDescLabel.text	= formationData.Description;
		m_TextUIContentsFormationSprite.spriteName = formationData.ProfileSpriteName;

		foreach(GameObject corpsObj in m_CorpsObjList)
		{
			Destroy(corpsObj);
		}
		m_CorpsObjList.Clear();

		if (formationData == null) return;

		// Offsets are scaled by ICON_XGAP and ICON_YGAP; for Wedge, row 0 is {-0.2, 0.0}, which
		// puts the commander at (-10, 0).
		float[,] pos				= m_FomationPos[m_SelectFormation];
		List<FormationData.PositionData> positionList = formationData.PositionDataList;

		GameObject obj				= null;
		UISprite	uiSprite		= null;

		// 사령관은 따로처리..
		m_ImageUICommanderObj.transform.localPosition = new Vector2(ICON_XGAP * pos[0, 0], ICON_YGAP * pos[0, 1]);

		for (int i = 0, cnt = positionList.Count; i < cnt; i++)
		{
			obj = Instantiate(m_ImageUIArmSpriteSrcObj) as GameObject;
			obj.transform.parent = m_ImageUIArmSpriteSrcObj.transform.parent;
			obj.transform.localPosition = m_ImageUIArmSpriteSrcObj.transform.localPosition;
			obj.transform.localScale = m_ImageUIArmSpriteSrcObj.transform.localScale;

			uiSprite = obj.GetComponent<UISprite>();
			uiSprite.spriteName = SNConst.GetArmMarkSpriteName(positionList[i].ArmSection);
			// Row 0 belongs to the commander, so position i reads row i + 1; for Wedge, position 0
			// reads {2.0, 0.0} and goes to (100, 0).
			int index = i + 1;

			// Each icon starts at the template's spot and slides to its place over 0.2 seconds
			// while fading in from transparent.
			TweenPosition comp = obj.AddComponent<TweenPosition>();
			comp.from = m_ImageUIArmSpriteSrcObj.transform.localPosition;
			comp.to = new Vector2(ICON_XGAP * pos[index, 0], ICON_YGAP * pos[index, 1]);
			comp.duration = 0.2f;
			
			TweenAlpha alphaComp = obj.AddComponent<TweenAlpha>();
			alphaComp.from = 0;
			alphaComp.to = 1;
			alphaComp.duration = 0.2f;

			m_CorpsObjList.Add(obj);

			obj.SetActive(true);
		}
	}

	/// <summary>
	/// A commander who is moving, dispatched or exploring cannot be swapped out: an alert is shown,
	/// titled Create or Edit depending on whether the corps already has a commander, and nothing
	/// else happens.
	/// </summary>
	private void OnCommanderBtnClick()
	{
		if(m_CommanderHeroData != null)
		{
			bool isMoving = DM.Inst.UserInfoData.KingdomActionData.IsMovingHero(m_CommanderHeroData) 
							|| m_TerritoryData.IsDispatchingHero(m_CommanderHeroData)
							|| m_TerritoryData.IsShirineExploreHero(m_CommanderHeroData);

			if (isMoving)
			{
				string title = m_HeroCorpsData == null || m_HeroCorpsData.MasterHiredID == -1 
								? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CreateCorps)
								: GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);
				GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroAttrTransFailTerritory));
				return;
			}
		}

		// Picking a commander clears the placements in SelectCommanderHeroCallBack, so with heroes
		// placed the selector opens only after the user confirms; otherwise it opens at once with
		// the click sound. Both paths pass the current commander as the preselected hero.
		if(m_CorpsHeroDict.Keys.Count > 0)
		{
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.CreateCorpsTitle, GLEnum.MessageStringType.CreateCorpsResetConfirm,
				delegate( bool isOK)
				{
					if(isOK == false)
					{
						return;
					}
					var popup = GL.Inst.PopupMgr.ShowPopup<HeroSelectPopup>();
					popup.m_HeroSelectionType  = GLEnum.HeroSelectionType.CorpsComdHero;
					popup.m_CurSelectedHeroData = m_CommanderHeroData;
					popup.SelectHeroCallBack = SelectCommanderHeroCallBack;
				}
			);
		}
		else
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

			var popup = GL.Inst.PopupMgr.ShowPopup<HeroSelectPopup>();
			popup.m_HeroSelectionType  = GLEnum.HeroSelectionType.CorpsComdHero;
			popup.m_CurSelectedHeroData = m_CommanderHeroData;
			popup.SelectHeroCallBack = SelectCommanderHeroCallBack;
		}
	}

	/// <summary>
	/// Plays the click sound, then opens the flag picker limited to owned flags; with no flags
	/// owned, nothing opens.
	/// </summary>
	private void OnFlagBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		List<int> hasFlagIDList				= m_TerritoryData.GetCorpsFlagList();
		if(hasFlagIDList == null || hasFlagIDList.Count == 0)
		{
			return;
		}

		CorpsFlagSelectPopup popup			= GL.Inst.PopupMgr.ShowPopup<CorpsFlagSelectPopup>();
		popup.m_SelectableFlagIDList		= hasFlagIDList;
		popup.m_SelectCorpFlagCallBack		= CorpsFlagSelectPopupCallBack;
	}

	private void OnBatchBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Asks the parent popup to switch to the hero tab.
		m_CorpCreatePopup.ActiveTab = GLEnum.CorpsCreatePopupType.Hero;
	}

	/// <summary>
	/// After the user confirms, sends an assign request for this corps with -1 as the hero ID and
	/// an empty placement map, keeping the current flag and formation. The confirm text embeds the
	/// assign interval formatted as a time span, and HeroCorpsAssignCallBack handles the reply.
	/// </summary>
	private void OnRemoveBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string title		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RemoveCorps);
		GL.Inst.ShowConfirmPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsRemoveConfirm, 
			new object[] { StringUtil.GetTextTime( GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.HeroCorpsAssignInterval)) } ), 
		delegate (bool isOK) {

			if (isOK)
			{
				GL.Inst.ShowLoadingPopup();

				Dictionary<int, long> emptyDictionary = new Dictionary<int, long>();
				GL.Inst.HttpNetMgr.HeroCorpsAssign(m_CorpsID, -1, CorpsFlagID, (int)SelectFormation, emptyDictionary, HeroCorpsAssignCallBack);
			}
		});
	}
	
	/// <summary>
	/// A null pick keeps the current commander, but either way the formation goes back to
	/// NoFormation and the placements are cleared, and then the grid and diagram are rebuilt for
	/// that commander.
	/// </summary>
	private void SelectCommanderHeroCallBack(TerritoryHeroData heroData)
	{
		if (heroData != null)
		{
			m_CommanderHeroData = heroData;
			m_CorpCommanderProfileUI.UpdateUI(m_CommanderHeroData);
		}
		
		// 사령관 재설정 후 진형, 설치위치는 초기화.
		m_SelectFormation			= GLEnum.HeroFormation.NoFormation;
		m_CorpsHeroDict.Clear();
		SetFormationItemUIData();
		SetFormationInfoUIData();
	}

	/// <summary>
	/// Looks up the corps again from the chosen flag and shares it with the parent popup; a flag
	/// with no corps gives null data and a CorpsID of -1. Only the flag profile is refreshed here;
	/// the commander, formation and placements are kept.
	/// </summary>
	private void CorpsFlagSelectPopupCallBack(int selectedFlagID)
	{
		m_CorpsFlagID		= selectedFlagID;
		m_HeroCorpsData		= m_TerritoryData.GetHeroCorpsDataFromFlagID(m_CorpsFlagID);
		m_CorpCreatePopup.HeroCorpsData = m_HeroCorpsData; // 변경 된 플래그 값의 HeroCorpsData으로 적용하자.
		m_CorpsID			= m_HeroCorpsData == null ? -1 : m_HeroCorpsData.CorpsID;

		SetCorpFlagUIData();
	}

	/// <summary>
	/// Looks up symbol data by image ID first, then falls back to the symbol type's entry; returns
	/// an empty string when neither lookup finds data.
	/// </summary>
	private string GetCurrectSpriteName(GLEnum.UserSymbolType symbolType, int imageID)
	{
		ManageInfoData.UserSymbolData data = null;
		data = DM.Inst.ManageData.GetUserSymbolData(imageID);
		if (data == null)
		{
			data = DM.Inst.ManageData.GetUserSymbolData(symbolType);
		}

		return data == null ? string.Empty : data.ProfileSpriteName;
	}

	/// <summary>
	/// Uses the same two-step lookup for colours, falling back to white when neither the colour ID
	/// nor the symbol type has data.
	/// </summary>
	private Color GetCurrectColor(GLEnum.UserSymbolType symbolType, int colorID)
	{
		ManageInfoData.UserSymbolColorData data = null;
		data = DM.Inst.ManageData.GetUserSymbolColorData(colorID);

		if (data == null)
		{
			data = DM.Inst.ManageData.GetUserSymbolColorData(symbolType);
		}

		return data == null ? Color.white : data.Color;
	}


	/// <summary>
	/// Acts only when the common response check passes, and then hides the loading popup. Code 0
	/// closes this popup; codes 1 to 10 each show their own error alert, whose answer also closes
	/// the popup; any other code shows nothing and leaves the popup open.
	/// </summary>
	private void HeroCorpsAssignCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			HeroCorpsAssignCBData assignData = cbData as HeroCorpsAssignCBData;

			string title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RemoveCorps);

			switch(assignData.AssignResCode)
			{
				case 0://ASSIGN_SUCCESS  = 0;
					ClosePopup();
					break;
				case 1://	2 과거에 삭제되거나 없는 코스
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorNotExistCorps), HeroCorpsAssignErrorCallBack);
					break;
				case 2://2 군주
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorLord), HeroCorpsAssignErrorCallBack);
					break;
				case 3://	2 잘못된 장수
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorInvalidHero), HeroCorpsAssignErrorCallBack);
					break;
				case 4://	1 이미 코스 지휘 장수
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorAlreadyCorpHero), HeroCorpsAssignErrorCallBack);
					break;
				case 5://	1 잘못된 코스 맹그ㅏ
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorInvalidFlag), HeroCorpsAssignErrorCallBack);
					break;
				case 6://	1 잘못된 진형
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorsErrorInvalidFormation), HeroCorpsAssignErrorCallBack);
					break;
				case 7://	2 포메이션이랑 장수 위치가 맞지 않음
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorsErrorInvalidPositionHero), HeroCorpsAssignErrorCallBack);
					break;
				case 8://	2 한코스 인원 제한 14명
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorExceedCorps), HeroCorpsAssignErrorCallBack);
					break;
				case 9://	1 인터벌
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorCooltime), HeroCorpsAssignErrorCallBack);       
					break;
				case 10://	1 수정을 요청 했으나 수정한 바가 없음
					GL.Inst.ShowAlertPopup(title, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorNotChanged), HeroCorpsAssignErrorCallBack);
					break;
			}
		}
	}

	/// <summary>
	/// Closes the popup whatever the alert answer is.
	/// </summary>
	void HeroCorpsAssignErrorCallBack(bool isOK)
	{
		ClosePopup();
	}

	/// <summary>
	/// One formation button. Its public fields must be set before the object is activated, because
	/// Awake reads them to find its parts, set the atlas and draw its state.
	/// </summary>
	private class CorpFormationItemUI : MonoBehaviour
	{
		public System.Action<FormationData> m_SelectCallBack;

		public FormationData	m_FormationData;
		public bool				m_IsActive;
		public bool				m_IsSelect;
		public UIAtlas			m_ProfileAtlas;

		private GameObject		m_FormationSpriteObj;
		private GameObject		m_SelectSpriteObj;
		private GameObject		m_LockSpriteObj;
		
		private UISprite		m_FormationSprite;

		/// <summary>
		/// Redraws the button after the owner changes m_IsSelect.
		/// </summary>
		public void UpdateUI()
		{
			SetUIData();
		}

		void Awake()
		{
			FindGameObjects();
			InitUIData();
			SetUIData();
		}
		
		private void FindGameObjects()
		{
			m_FormationSpriteObj	= transform.Find("FormationSprite").gameObject;
			m_SelectSpriteObj		= transform.Find("SelectSprite").gameObject;
			m_LockSpriteObj			= transform.Find("LockSprite").gameObject;

			m_FormationSprite		= m_FormationSpriteObj.GetComponent<UISprite>();
			// Uses the atlas that the owner set before activation.
			m_FormationSprite.atlas	= m_ProfileAtlas;
		}

		private void InitUIData()
		{
			// Routes clicks on this object to OnItemSelect by method name.
			GL.Inst.InstallButtonEvent(gameObject,  this,	"OnItemSelect");
		}

		/// <summary>
		/// Shows the select frame when selected and the lock sprite when the formation is not
		/// active.
		/// </summary>
		private void SetUIData()
		{
			m_SelectSpriteObj.SetActive(m_IsSelect);
			m_FormationSprite.spriteName = m_FormationData.ProfileSpriteName;
			m_SelectSpriteObj.SetActive(m_IsSelect);
			m_LockSpriteObj.SetActive(m_IsActive == false);
		}

		/// <summary>
		/// Locked or already selected buttons ignore clicks; otherwise the click sound plays and
		/// the owner's callback receives this formation.
		/// </summary>
		private void OnItemSelect()
		{
			if (m_IsActive == false || m_IsSelect)
			{
				return;
			}

			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
			if (m_SelectCallBack != null)
			{
				m_SelectCallBack(m_FormationData);
			}
		}
	}
}
