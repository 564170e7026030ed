/*
 * Runs a scene-by-scene visual novel screen. It resolves the start scene, builds the background,
 * map, title card, characters, effects and a three-line text box, types the text out, and advances
 * through branches, name or symbol input and rewards. Control runs from LaunchNextScene to
 * SetSceneData, which either builds content at once or waits for a title fade or map tween to
 * slide the text box in and call SetVNUIData; Update then types until EndTypeAnim. After that,
 * Next, the auto-advance coroutine or branch nodes lead to CheckBranchList. Event scenes are
 * reported to the server and continue in the response callbacks, while debug and replay modes
 * navigate locally.
 */
using UnityEngine;
using static GLEnum;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

[AddComponentMenu("Project/Scenes/VisualNovelScene/UI/VisualNovelUI")]
public class VisualNovelUI : MonoBehaviour
{
	private const int EFFECT_DEPTH_GAP = 10;
	/// <summary>
	/// Cap on the backlog; AddSceneLog and AddBranchSelectLog each drop the oldest entry once the
	/// list grows past it.
	/// </summary>
	private const int MAX_LOG_COUNT = 100;
	/// <summary>
	/// Seconds of typing per character across all three lines, so 150 characters type out in 1.5
	/// seconds.
	/// </summary>
	private const float DURATION_PER_TYPECHAR = 0.01f;
	/// <summary>
	/// Lifetime of each reward icon and the base of ShowRewardEffect's returned total; SetTitleUI
	/// reuses it as the delay before the calendar fades in.
	/// </summary>
	private const float DURATION_REWARD_EFFECT = 0.8f;
	/// <summary>
	/// Stagger between successive reward icons; ShowRewardGetHeroine also waits this long per
	/// reward before checking heroes.
	/// </summary>
	private const float DURATION_REWARD_EFFECT_GAB = 0.5f;
	private const int FONT_SPACING = 6;
	/// <summary>
	/// Slide time of the text box and of the default character entrance; the shiver entrances
	/// derive their timings from it.
	/// </summary>
	private const float TEXT_SHOW_DURATION = 0.2f;
	/// <summary>
	/// Floor for the text box height, so a single short line still gets a full-size box.
	/// </summary>
	private const float TEXT_MIN_HEIGHT = 180f;
	/// <summary>
	/// Padding above the first line when sizing the box; also the shake distance of text effect 1
	/// and the x step between reward icons.
	/// </summary>
	private const float TEXT_TOP_GAP = 30f;
	private const float TEXT_BOTTOM_GAP = 20f;
	private const float TEXT_LINE_GAP = 15f;
	private const float TEXT_TITLE_GAP = 33f;
	/// <summary>
	/// Only used as CHAR_TOP_GAP - 445, which places the first content line at y -30.
	/// </summary>
	private const float CHAR_TOP_GAP = 415f;

	public VisualNovelScene m_VisualNovelScene = null;
	/// <summary>
	/// Assigned from outside before Start runs; Start reads it to decide between debug and replay
	/// mode.
	/// </summary>
	public VisualNovelDataMgr m_VisualNovelDataMgr = null;
	public VisualNovelData m_VisualNovelData = null;
	public Camera m_VisualNovelCamera = null;

	private GameObject m_FGSpriteObj;
	private GameObject m_BGTextureObj;
	private GameObject m_MapBGTextureObj;
	private GameObject m_MapSphereSpriteSrcObj;

	private GameObject m_SkipBtnObj;
	private GameObject m_LogBtnObj;
	private GameObject m_CommentBtnObj;
	private GameObject m_OutBtnObj;

	private GameObject m_ContentsParentObj;
	private GameObject m_ContentLabelOffsetObj;
	private GameObject m_Content01LabelObj;
	private GameObject m_Content02LabelObj;
	private GameObject m_Content03LabelObj;
	private GameObject m_DummyLabelObj;
	private GameObject m_ContentNextBtnObj;
	private GameObject m_ContentBGSpriteObj;
	private GameObject m_ContentNameTitleObj;
	private GameObject m_ContentNameTitleLabelObj;

	private GameObject m_BranchesParentObj;
	private GameObject m_BranchBGSpriteObj;
	private GameObject m_BranchNodeParentObj;
	private GameObject m_BranchNodeSrcObj;
	private GameObject m_BranchContentsObj;
	private GameObject m_BranchContentsLabelOffsetObj;
	private GameObject m_BranchContent01LabelObj;
	private GameObject m_BranchContent02LabelObj;
	private GameObject m_BranchContent03LabelObj;

	private GameObject m_CharacterParentObj;
	private GameObject m_CharacterBaseSpriteObj;
	private GameObject m_CharacterProfileSpriteObj;
	private GameObject m_CharacterProfileFGSpriteObj;
	private GameObject m_CharacterNameBGSpriteObj;
	private GameObject m_CharacterNameLabelObj;
	private GameObject m_CharactersParentObj;
	private GameObject m_CharacterSrcObj;

	private GameObject m_EffectsParentObj;
	private GameObject m_EffectSrcObj;
	private GameObject m_EffectSpriteSrcObj;

	private GameObject m_InputUIParentObj;
	private GameObject m_InputUIBGSpriteObj;
	private GameObject m_InputUIContentsBGSpriteObj;

	private GameObject m_LogParentObj;
	private GameObject m_LogBSpriteObj;
	private GameObject m_LogPanelObj;
	private GameObject m_LogItemSrcObj;
	private GameObject m_LogCloseBtnObj;

	private GameObject m_ToggleBtnObj;

	private GameObject m_TitleObj;
	private GameObject m_TitleBGSpriteObj;
	private GameObject m_TitleBackBGSpriteObj;
	private GameObject m_TitleCalUIObj;
	private GameObject m_TitleYearNumObj;
	private GameObject m_TitleYearObj;
	private GameObject m_TitleMonthNumObj;
	private GameObject m_TitleMonthObj;

	private UISprite m_FGSprite = null;
	private UITexture m_BGTexture = null;
	private UITexture m_MapBGTexture = null;

	private UISprite m_CharacterProfileSprite = null;
	private UISprite m_CharacterProfileFGSprite = null;
	private UILabel m_CharacterNameLabel = null;

	private UILabel m_Content01Label = null;
	private UILabel m_Content02Label = null;
	private UILabel m_Content03Label = null;
	private UILabel m_DummyLabel = null;
	private UISprite m_ContentBGSprite = null;
	private TweenPosition m_ContentNextBtnTweenPos = null;
	private UILabel m_ContentNameTitleLabel = null;

	private UISprite m_BranchBGSprite = null;
	private UISprite m_InputUIBGSprite = null;
	private UISprite m_InputUIContentsBGSprite = null;
	//ノード
	private UILabel m_BranchContent01Label = null;
	private UILabel m_BranchContent02Label = null;
	private UILabel m_BranchContent03Label = null;

	private UISprite m_LogBSprite = null;
	private UIPanel m_LogPanel = null;
	private UIScrollView m_LogDraggablePanel = null;

	private UIWidget m_TitleWidget;
	private UIWidget m_TitleCalWidget;
	private UILabel m_TitleYearNum;
	private UILabel m_TitleYear;
	private UILabel m_TitleMonthNum;
	private UILabel m_TitleMonth;
	private UISprite m_TitleBGSprite;
	private UISprite m_TitleBackBGSprite;

	//インプットUI
	private VNInputUI m_InputUI = null;

	private VNSceneData m_SceneData = null; //今のシーンデータ
	/// <summary>
	/// Compared by reference with m_SceneData in CheckBranchList and the skip handlers to tell
	/// whether the current scene is the one that must be reported to the server.
	/// </summary>
	private VNSceneData m_NextEventSceneData = null; //次のイベントシーンデータ
	private VNSceneBranchData m_SelectedBranchData = null; //選ばれた分岐データ

	/// <summary>
	/// Running NGUI widget depth, reset to 0 for each scene; each layer takes the current value and
	/// advances it, so later layers draw above earlier ones.
	/// </summary>
	private int m_CurrentDepth = 0; //depth位置
	/// <summary>
	/// PlayBGSound compares against it so the same looping track is not restarted between scenes.
	/// </summary>
	private string m_CurrentBGSound = string.Empty; //現在の背景音声

	private bool m_IgnoreTimeScale = false;
	/// <summary>
	/// True when there is no current user quest; choices and input then navigate locally without
	/// server calls, and the Out button is shown.
	/// </summary>
	private bool m_IsDebugMode = false;
	/// <summary>
	/// True when the novel log has an end record; Next and Skip then use their replay handlers and
	/// branch nodes receive the saved choice.
	/// </summary>
	private bool m_IsReplayMode = false;

	#region timeVariables
	private RealTimeDeltaCalc m_TypeRealTimeDelta; //1秒間の時間
	private float m_TypeDurationTime; //全体時間
	private float m_TypeDeltaTime; //経過時間
	/// <summary>
	/// Update types only while this is true; StartTypeAnim sets it and ResetTypeAnimVariables
	/// clears it.
	/// </summary>
	private bool m_TypeStarted = false; //演出中？
	private int m_TypeCharLength; //テキストの文字総数
	#endregion

	#region log
	private List<VNLogData> m_VNLogDataList = null;
	/// <summary>
	/// One backlog entry: a speaker and up to three content lines. Branch picks fill only
	/// m_Content1 and leave the speaker null.
	/// </summary>
	private class VNLogData
	{
		public string m_Narrator = null;
		public string m_Content1 = null;
		public string m_Content2 = null;
		public string m_Content3 = null;
	}
	#endregion

	#region Sub Variables
	/// <summary>
	/// Text box position captured once in FindGameObjects; ShowContentsUI slides the box between it
	/// and a point one box-height below.
	/// </summary>
	private Vector3 m_ContentDefaultPos;
	/// <summary>
	/// Text box position after the slide-in, taken in SetVNUIData; ShowTextEffect shakes around it,
	/// so repeated shakes always start from the same place.
	/// </summary>
	private Vector3 m_ContentFixPos;

	private UIAtlas m_HeroProfileAtlas = null; //ヒーロープロフィールPNGのアトラス

	/// <summary>
	/// Set by SetCharacter and consumed by Update on the first typing frame, so the profile
	/// character appears when the text starts.
	/// </summary>
	private bool m_IsCharacter = false;
	/// <summary>
	/// EffectTexture child of the latest profile clone; ShowCharacter fills it before
	/// SetCharacterEffect uses it, and RemoveCharacter clears it.
	/// </summary>
	private GameObject m_CharacterEffectTextureObj = null;

	/// <summary>
	/// TweenPosition on the branch node parent; SetFitContentUI moves its start just below the last
	/// non-empty prompt line.
	/// </summary>
	private TweenPosition m_BranchTween;

	/// <summary>
	/// Which overlay is open, so HideSubInputUI can hide it while the log is shown and restore it
	/// afterwards.
	/// </summary>
	private VNInputType m_ActiveInput;
	/// <summary>
	/// True while the text box slides in; it blocks Next and Skip until SetVNUIData clears it.
	/// </summary>
	private bool m_ShowingContents;
	/// <summary>
	/// Id returned by a successful scene log request; it is passed along when a gained heroine is
	/// shared.
	/// </summary>
	private long m_HiredLogID;

	//停止後の再生用
	private bool m_IsStartTextAnim1;
	private bool m_IsStartTextAnim2;
	private bool m_IsStartTextAnim3;
	/// <summary>
	/// Profile sprite of the last shown character; ShowCharacter skips the entrance tween when the
	/// same sprite returns with the default effect.
	/// </summary>
	private string m_PreviousHeroSpriteName;
	private List<string> m_PreviousEffectSoundList;
	/// <summary>
	/// Handle of the auto-advance coroutine, kept so StopCoroutine() can cancel it before another
	/// scene launches.
	/// </summary>
	private Coroutine m_CurCoroutine;
	/// <summary>
	/// True while reward icons play; DelayLaunchNextScene(int) waits for it to clear before moving
	/// on.
	/// </summary>
	private bool m_IsShowingEffect;
	#endregion

	/// <summary>
	/// Local x,y on the map texture for each sphere marker. SetMapSphereUI uses a map effect's
	/// EffectPosition as the row index, reading column 0 as x and column 1 as y.
	/// </summary>
	private int[,] m_MapPos = 
	{
		{463 , 607}, //GroupA
		{344 , 582},
		{250 , 581},
		{268 , 518},
		{164 , 535},
		{203 , 482},

		{216 , 428},
		{159 , 416},
		{ 79 , 455},
		{ 77 , 407},
		
		//GroupB
		{294 , 467},
		{400 , 438},
		{386 , 343}, //12
		{315 , 302},
		{423 , 243},
		
		//GroupC
		{275 , 404}, //15
		{217 , 356},
		{180 , 335},
		{281 , 350},
		{227 , 281},
		{153 , 295},
		
		//GroupD
		{146 , 195}, //21
		{112 , 385},
		{ 84 , 327},
		{-13 , 321},
		{-78 , 347},
		{-162, 409},
		{-267, 381},
		{-308, 497},
		{-318, 408},
		{-210, 322},
		{-152, 259},
		
		//GroupE
		{ -52, 170}, //32
		{-259, 233},
		{-335 , 95},
		{-173 , 138},
		{-221 ,   6},
		
		//GroupF
		{-425 , -2}, //37
		{-261 ,-143},
		{-438 ,-180},
		
		//GroupG
		{ 94 , 283}, //40
		{102 , 230},
		{ 35 , 233},
		
		//GroupH
		{213 , 157}, //43
		{-36 , 224},
		{ 42 , 143},
		{124 ,  37},
		{-37 , -12},
		
		//GroupI
		{143 , -117}, //48
		{ 33 , -114},
		
		//GroupJ
		{245 , 220}, //50
		{298 , 200},
		{355 , 163},
		{432 , 144},
		{445 ,  90}, //55
		
		//GroupK
		{260 ,  32}, //56
		{346 , -42},
		
		//GroupL
		{190 , -231}, //58

		//GroupM
		{- 57, -269}, //59

		//GroupN
		{-239, -343}, //60
	};

	#region define
	/// <summary>
	/// Kind of background that SetSkipSceneBG found on the last skipped scene that had one.
	/// </summary>
	private enum SkipSceneType
	{
		None,
		BG,
		Map,
	}

	/// <summary>
	/// Tells HideSubInputUI which overlay to hide and restore; None is set again after a branch is
	/// picked or the input closes.
	/// </summary>
	private enum VNInputType
	{
		None = -1, //ノード選択
		Input, //インプット
		Branch, //親ブランチ
	}
	#endregion

	// Use this for initialization
	void Start()
	{
		// The list must exist before the first launch, because every launch appends to it.
		m_VNLogDataList = new List<VNLogData>();

		m_InputUI = null;
		m_SceneData = null;
		m_NextEventSceneData = null;
		m_SelectedBranchData = null;
		m_TypeStarted = false;
		m_IsCharacter = false;
		m_ShowingContents = false;

		m_ActiveInput = VNInputType.None;
		m_CurrentDepth = 0;
		m_CurrentBGSound = string.Empty;

		m_IgnoreTimeScale = false;
		// The mode flags are set before FindGameObjects and InitScripts, because both read them to
		// show the Out button and to pick the replay handlers.
		m_IsDebugMode = m_VisualNovelDataMgr.CurrUserQuestData == null;
		m_IsReplayMode = m_VisualNovelDataMgr.HasCurrVisualNovelLogEnd();

		m_HiredLogID = 0L;

		//停止後の再生用
		m_IsStartTextAnim1 = false;
		m_IsStartTextAnim2 = false;
		m_IsStartTextAnim3 = false;
		m_PreviousHeroSpriteName = null;
		m_PreviousEffectSoundList = new List<string>();
		m_CurCoroutine = null;
		m_IsShowingEffect = false;

		// Creates the real-time delta helper that StartTypeAnim relies on.
		ResetTypeAnimVariables();

		// Order matters: InitScripts and DoStretch use the objects and components found here.
		FindGameObjects();
		InitScripts();
		DoStretch();
	}

	#region 再起動用ハンドラ
	/// <summary>
	/// Public entry that starts playback at the scene GetStartSceneID resolves, which resumes after
	/// any choices already saved in the novel log.
	/// </summary>
	public void LaunchScene()
	{
		LaunchNextScene(GetStartSceneID());
	}
	#endregion

	/// <summary>
	/// Does work only while typing: on the first typing frame it shows the pending profile
	/// character, and on every frame it advances the typed text.
	/// </summary>
	void Update()
	{
		//Type
		if (m_TypeStarted)
		{
			//タイプを始まる前のキャラクター対処
			if (m_IsCharacter)
			{
				ShowCharacter();
				m_IsCharacter = false;
			}

			//タイプ中
			UpdateTypeAnim();
		}
	}

	#region ボタンクリック
	/// <summary>
	/// Handler for a chosen branch. It clears the active overlay so closing the log won't bring the
	/// branch list back, records the choice in the backlog, and hands the branch to SaveSceneLog,
	/// which moves on either locally or after the server answers.
	/// </summary>
	public void OnBranchNodeClick(VNSceneBranchData branchData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
		m_ActiveInput = VNInputType.None;

		//ログを残す
		AddBranchSelectLog(branchData);

		//SceneLogデータ保存
		SaveSceneLog(branchData);
	}

	/// <summary>
	/// Called with the typed text. In debug or replay mode nothing is sent: the input closes and
	/// the story continues. Otherwise the text goes to the server for the name or territory mode,
	/// and the matching callback continues or alerts; other modes send nothing here.
	/// </summary>
	public void OnInputEnd(string inputText)
	{
		if (m_IsDebugMode || m_IsReplayMode)
		{
			ShowInputUI(false);
			CheckBranchList();

			return;
		}

		switch (m_SceneData.SceneMode)
		{
			case VNSceneMode.InputPlayerName: //ユーザ名変更
				GL.Inst.ShowLoadingPopup();
				GL.Inst.HttpNetMgr.VNChangeNickName(m_SceneData.ID, inputText, VNChangeNickNameCallBack);
				break;
			case VNSceneMode.InputTerritoryName: //区画名変更
				GL.Inst.ShowLoadingPopup();
				GL.Inst.HttpNetMgr.VNChangeTerrName(m_SceneData.ID, inputText, VNChangeTerrNameCallBack);
				break;
		}
	}
	#endregion

	#region 初期化処理
	/// <summary>
	/// Resolves every UI object by a fixed hierarchy path, then caches components and sets the
	/// initial visibility. If a child is renamed or moved, transform.Find returns null and the
	/// .gameObject access throws.
	/// </summary>
	private void FindGameObjects()
	{
		m_FGSpriteObj = transform.Find("Anchor_MM/VisualNovelFG").gameObject;
		m_BGTextureObj = transform.Find("Anchor_MM/VisualNovelBG").gameObject;
		m_MapBGTextureObj = transform.Find("Anchor_MM/VisualNovelMapBG").gameObject;
		m_MapSphereSpriteSrcObj = m_MapBGTextureObj.transform.Find("SphereSprite").gameObject;

		m_SkipBtnObj = transform.Find("Anchor_TR/SkipBtn").gameObject;
		m_LogBtnObj = transform.Find("Anchor_TR/LogBtn").gameObject;
		m_CommentBtnObj = transform.Find("Anchor_TR/CommentBtn").gameObject;
		m_LogCloseBtnObj = transform.Find("Anchor_TR/LogCloseBtn").gameObject;
		m_OutBtnObj = transform.Find("Anchor_TL/OutBtn").gameObject;
		m_ToggleBtnObj = transform.Find("Anchor_TL/ToggleBtn").gameObject;

		m_ContentsParentObj = transform.Find("Anchor_MM/Contents").gameObject;
		m_ContentLabelOffsetObj = m_ContentsParentObj.transform.Find("LabelOffset").gameObject;
		m_Content01LabelObj = m_ContentLabelOffsetObj.transform.Find("Content01").gameObject;
		m_Content02LabelObj = m_ContentLabelOffsetObj.transform.Find("Content02").gameObject;
		m_Content03LabelObj = m_ContentLabelOffsetObj.transform.Find("Content03").gameObject;
		m_DummyLabelObj = m_ContentLabelOffsetObj.transform.Find("Dummy").gameObject;
		m_ContentNextBtnObj = m_ContentsParentObj.transform.Find("NextBtn").gameObject;
		m_ContentBGSpriteObj = m_ContentsParentObj.transform.Find("ContentsBG").gameObject;
		m_ContentNameTitleObj = m_ContentsParentObj.transform.Find("NameTitle").gameObject;
		m_ContentNameTitleLabelObj = m_ContentNameTitleObj.transform.Find("LabelOffset/TitleLabel").gameObject;

		m_BranchesParentObj = transform.Find("Anchor_MM/Branches").gameObject;
		m_BranchBGSpriteObj = m_BranchesParentObj.transform.Find("BranchBG").gameObject;
		m_BranchNodeParentObj = m_BranchesParentObj.transform.Find("BranchNode").gameObject;
		m_BranchNodeSrcObj = m_BranchesParentObj.transform.Find("BranchNode/NodeSrc").gameObject;
		m_BranchContentsObj = m_BranchesParentObj.transform.Find("Contents").gameObject;
		m_BranchContentsLabelOffsetObj = m_BranchContentsObj.transform.Find("LabelOffset").gameObject;
		m_BranchContent01LabelObj = m_BranchContentsLabelOffsetObj.transform.Find("Content01").gameObject;
		m_BranchContent02LabelObj = m_BranchContentsLabelOffsetObj.transform.Find("Content02").gameObject;
		m_BranchContent03LabelObj = m_BranchContentsLabelOffsetObj.transform.Find("Content03").gameObject;

		m_CharacterParentObj = m_ContentsParentObj.transform.Find("Character").gameObject;
		m_CharacterBaseSpriteObj = m_CharacterParentObj.transform.Find("BaseSprite").gameObject;
		m_CharacterProfileSpriteObj = m_CharacterParentObj.transform.Find("CharacterSrc/ProfileSprite").gameObject;
		m_CharacterProfileFGSpriteObj = m_CharacterParentObj.transform.Find("CharacterSrc/ProfileSprite/ProfileFGSprite").gameObject;
		m_CharacterNameBGSpriteObj = m_CharacterProfileSpriteObj.transform.Find("NameBGSprite").gameObject;
		m_CharacterNameLabelObj = m_CharacterProfileSpriteObj.transform.Find("NameLabel").gameObject;
		m_CharactersParentObj = transform.Find("Anchor_MM/Characters").gameObject;
		m_CharacterSrcObj = m_CharactersParentObj.transform.Find("CharacterSrc").gameObject;

		m_EffectsParentObj = transform.Find("Anchor_MM/Effects").gameObject;
		m_EffectSrcObj = m_EffectsParentObj.transform.Find("EffectSrc").gameObject;
		m_EffectSpriteSrcObj = m_EffectsParentObj.transform.Find("EffectSpriteSrc").gameObject;

		m_InputUIParentObj = transform.Find("Anchor_MM/InputUI").gameObject;
		m_InputUIBGSpriteObj = m_InputUIParentObj.transform.Find("BGSprite").gameObject;
		m_InputUIContentsBGSpriteObj = m_InputUIParentObj.transform.Find("InputField/ContentsBGSprite").gameObject;

		m_TitleObj = transform.Find("Anchor_MM/Title").gameObject;
		m_TitleBGSpriteObj = m_TitleObj.transform.Find("BGSprite").gameObject;
		m_TitleBackBGSpriteObj = m_TitleObj.transform.Find("BackBGSprite").gameObject;
		m_TitleCalUIObj = m_TitleObj.transform.Find("CalUI").gameObject;
		m_TitleYearObj = m_TitleCalUIObj.transform.Find("Year").gameObject;
		m_TitleYearNumObj = m_TitleYearObj.transform.Find("YearNum").gameObject;
		m_TitleMonthObj = m_TitleCalUIObj.transform.Find("Month").gameObject;
		m_TitleMonthNumObj = m_TitleMonthObj.transform.Find("MonthNum").gameObject;

		m_LogParentObj = transform.Find("Anchor_TL/Log").gameObject;
		m_LogBSpriteObj = m_LogParentObj.transform.Find("LogBG").gameObject;
		m_LogPanelObj = m_LogParentObj.transform.Find("LogPanel").gameObject;
		m_LogItemSrcObj = m_LogPanelObj.transform.Find("LogItemUI").gameObject;

		m_FGSprite = m_FGSpriteObj.GetComponent<UISprite>();
		m_BGTexture = m_BGTextureObj.GetComponent<UITexture>();
		m_MapBGTexture = m_MapBGTextureObj.GetComponent<UITexture>();

		m_CharacterProfileSprite = m_CharacterProfileSpriteObj.GetComponent<UISprite>();
		m_CharacterProfileFGSprite = m_CharacterProfileFGSpriteObj.GetComponent<UISprite>();
		m_CharacterNameLabel = m_CharacterNameLabelObj.GetComponent<UILabel>();

		m_Content01Label = m_Content01LabelObj.GetComponent<UILabel>();
		m_Content02Label = m_Content02LabelObj.GetComponent<UILabel>();
		m_Content03Label = m_Content03LabelObj.GetComponent<UILabel>();
		m_DummyLabel = m_DummyLabelObj.GetComponent<UILabel>();
		m_ContentBGSprite = m_ContentBGSpriteObj.GetComponent<UISprite>();
		m_ContentNextBtnTweenPos = m_ContentNextBtnObj.GetComponent<TweenPosition>();
		m_ContentNameTitleLabel = m_ContentNameTitleLabelObj.GetComponent<UILabel>();

		m_BranchBGSprite = m_BranchBGSpriteObj.GetComponent<UISprite>();
		m_InputUIBGSprite = m_InputUIBGSpriteObj.GetComponent<UISprite>();
		m_InputUIContentsBGSprite = m_InputUIContentsBGSpriteObj.GetComponent<UISprite>();

		m_BranchTween = m_BranchNodeParentObj.GetComponent<TweenPosition>();
		m_BranchContent01Label = m_BranchContent01LabelObj.GetComponent<UILabel>();
		m_BranchContent02Label = m_BranchContent02LabelObj.GetComponent<UILabel>();
		m_BranchContent03Label = m_BranchContent03LabelObj.GetComponent<UILabel>();

		m_TitleWidget = m_TitleObj.GetComponent<UIWidget>();
		m_TitleCalWidget = m_TitleCalUIObj.GetComponent<UIWidget>();
		m_TitleCalWidget = m_TitleCalUIObj.GetComponent<UIWidget>();
		m_TitleYearNum = m_TitleYearNumObj.GetComponent<UILabel>();
		m_TitleYear = m_TitleYearObj.GetComponent<UILabel>();
		m_TitleMonthNum = m_TitleMonthNumObj.GetComponent<UILabel>();
		m_TitleMonth = m_TitleMonthObj.GetComponent<UILabel>();
		m_TitleBGSprite = m_TitleBGSpriteObj.GetComponent<UISprite>();
		m_TitleBackBGSprite = m_TitleBackBGSpriteObj.GetComponent<UISprite>();

		m_LogBSprite = m_LogBSpriteObj.GetComponent<UISprite>();
		m_LogPanel = m_LogPanelObj.GetComponent<UIPanel>();
		m_LogDraggablePanel = m_LogPanelObj.GetComponent<UIScrollView>();
		
		//初期化
		m_FGSpriteObj.SetActive(false);
		// The Out button exists only in debug or replay mode, so both mode flags must already be
		// set.
		m_OutBtnObj.SetActive(m_IsDebugMode || m_IsReplayMode);

		m_TitleObj.SetActive(false);
		m_TitleBackBGSpriteObj.SetActive(false);

		m_CharacterProfileSpriteObj.SetActive(false);

		m_LogCloseBtnObj.SetActive(false);
		m_ToggleBtnObj.SetActive(false);
		m_LogParentObj.SetActive(false);
		// Templates such as the log item, map sphere and character stay hidden; only their clones
		// are shown.
		m_LogItemSrcObj.SetActive(false);
		m_MapSphereSpriteSrcObj.SetActive(false);

		// Captured before any slide, so it holds the fully shown position of the text box.
		m_ContentDefaultPos = m_ContentsParentObj.transform.localPosition;
		m_CharacterSrcObj.SetActive(false);
	}

	/// <summary>
	/// Wires clicks to handler names by string through GL.Inst.InstallButtonMsg, with the text box
	/// background acting as the Next button. In replay mode, Skip and the text box use the
	/// ForReplay handlers, which go straight to CheckBranchList whatever the scene mode. The input
	/// component is added here with a back reference.
	/// </summary>
	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_FGSpriteObj, this.gameObject, "OnFGSpriteClick");
		GL.Inst.InstallButtonMsg(m_OutBtnObj, this.gameObject, "OnOutBtnClick");

		if (m_IsReplayMode)
		{
			GL.Inst.InstallButtonMsg(m_SkipBtnObj, this.gameObject, "OnSkipBtnClickForReplay");
			GL.Inst.InstallButtonMsg(m_ContentBGSpriteObj, this.gameObject, "OnNextBtnClickForReplay");
		}
		else
		{
			GL.Inst.InstallButtonMsg(m_SkipBtnObj, this.gameObject, "OnSkipBtnClick");
			GL.Inst.InstallButtonMsg(m_ContentBGSpriteObj, this.gameObject, "OnNextBtnClick");
		}
		
		GL.Inst.InstallButtonMsg(m_LogBtnObj, this.gameObject, "OnLogBtnClick");
		GL.Inst.InstallButtonMsg(m_CommentBtnObj, this.gameObject, "OnCommentBtnClick");
		GL.Inst.InstallButtonMsg(m_LogCloseBtnObj, this.gameObject, "OnLogCloseBtnClick");

		m_InputUI = m_InputUIParentObj.AddComponent<VNInputUI>();
		m_InputUI.m_VisualNovelUI = this;
		m_InputUIParentObj.SetActive(false);

		// The comment button appears only when the user already has a nickname.
		m_CommentBtnObj.SetActive(!string.IsNullOrEmpty(DM.Inst.UserInfoData.NickName));
	}

	/// <summary>
	/// Fits the full-screen layers to the camera and sizes text widths from the input background's
	/// width. It then lays out the log clip area and shifts the labels and the Next button so they
	/// stay at the edges of a wider box.
	/// </summary>
	private void DoStretch()
	{
		GL.Inst.StretchToFill(m_VisualNovelCamera, m_FGSprite, 4f);
		GL.Inst.StretchToFill(m_VisualNovelCamera, m_BranchBGSprite, 4f);
		GL.Inst.StretchToFill(m_VisualNovelCamera, m_InputUIBGSprite, 4f);
		GL.Inst.StretchToFill(m_VisualNovelCamera, m_LogBSprite, 4f);

		GL.Inst.StretchUIWidget(m_InputUIContentsBGSprite, m_InputUIBGSprite.width);
		GL.Inst.StretchToFill(m_VisualNovelCamera, m_TitleBackBGSprite);

		//左右マージン
		GL.Inst.StretchUIWidget(m_ContentBGSprite, m_InputUIBGSprite.width-TEXT_BOTTOM_GAP);

		// Labels leave 145 units for margins, so a 1136-wide background gives 991-wide labels.
		float LRMargin = m_InputUIBGSprite.width - 145f;

		GL.Inst.StretchUIWidget(m_Content01Label, LRMargin);
		GL.Inst.StretchUIWidget(m_Content02Label, LRMargin);
		GL.Inst.StretchUIWidget(m_Content03Label, LRMargin);
		GL.Inst.StretchUIWidget(m_DummyLabel, LRMargin);
		
		GL.Inst.StretchUIWidget(m_BranchContent01Label, LRMargin);
		GL.Inst.StretchUIWidget(m_BranchContent02Label, LRMargin);
		GL.Inst.StretchUIWidget(m_BranchContent03Label, LRMargin);
		
		GL.Inst.StretchUIWidget(m_ContentBGSprite, m_InputUIBGSprite.width-TEXT_BOTTOM_GAP);

		//ドラッグパネル

		float width = GL.Inst.UICameraScreenSize.x;

		//クリッピング調整
		Vector4 clipRegion = m_LogPanel.baseClipRegion;
		// The clip is the screen width minus 100, centred at half that: with a 1136 screen it is
		// 1036 wide and centred at 518. The panel moves left by the same 518 so the clip lines up
		// with the log parent at x 568.
		clipRegion.z = width - 100f;
		clipRegion.x = (width - 100f) * 0.5f;
		m_LogPanel.baseClipRegion = clipRegion;

		Vector3 LogPos = m_LogParentObj.transform.localPosition;
		LogPos.x = width*0.5f;
		m_LogParentObj.transform.localPosition = LogPos;

		LogPos = m_LogPanelObj.transform.localPosition;
		LogPos.x = -1f * ((width-100f)/2f);
		m_LogPanelObj.transform.localPosition = LogPos;


		// Half of the width beyond a 960 base. A 1136 background gives 88, so labels move 88 left
		// while the Next button and both ends of its tween move 88 right.
		float diffWidth = (m_InputUIBGSprite.width - 960f) / 2f;

		//ラベル位置再調整
		Vector2 tempPos = (Vector2)m_ContentLabelOffsetObj.transform.localPosition;
		tempPos.x -= diffWidth;
		m_ContentLabelOffsetObj.transform.localPosition = tempPos;

		tempPos = (Vector2)m_BranchContentsLabelOffsetObj.transform.localPosition;
		tempPos.x -= diffWidth;
		m_BranchContentsLabelOffsetObj.transform.localPosition = tempPos;

		tempPos = (Vector2)m_ContentNextBtnObj.transform.localPosition;
		tempPos.x += diffWidth;
		m_ContentNextBtnObj.transform.localPosition = tempPos;

		tempPos = (Vector2)m_ContentNextBtnTweenPos.from;
		tempPos.x += diffWidth;
		m_ContentNextBtnTweenPos.from = tempPos;
		tempPos = (Vector2)m_ContentNextBtnTweenPos.to;
		tempPos.x += diffWidth;
		m_ContentNextBtnTweenPos.to = tempPos;
	}
	#endregion

	#region シーン処理
	/// <summary>
	/// Starts at the start scene. Outside debug and replay, it fast-forwards through saved choices:
	/// while the log holds a choice for the upcoming event scene, it follows that branch to its
	/// next scene and looks up the following event scene. Returns -1 as soon as a scene or its
	/// event scene is missing.
	/// </summary>
	private int GetStartSceneID()
	{
		VNSceneData sceneData = m_VisualNovelData.StartSceneData;
		VNSceneData nextEventScene = m_VisualNovelData.GetNextEventScene(sceneData);

		if (sceneData == null || nextEventScene == null)
		{
			return -1;
		}

		if (!m_IsDebugMode && !m_IsReplayMode)
		{
			//ログ再生
			while (m_VisualNovelDataMgr.HasCurrVisualNovelLogData(nextEventScene.ID))
			{
				VisualNovelLogData logData = m_VisualNovelDataMgr.GetCurrVisualNovelLogData(nextEventScene.ID);
				VNSceneBranchData branchData = nextEventScene.GetBranchData(logData.BranchNodeID);

				sceneData = m_VisualNovelData.GetSceneData(branchData.NextSceneID);
				nextEventScene = m_VisualNovelData.GetNextEventScene(sceneData);

				if (sceneData == null || nextEventScene == null)
				{
					return -1;
				}
			}
		}

		return sceneData.ID;
	}

	/// <summary>
	/// Every scene change passes through here. It cancels a pending auto-advance, looks up the
	/// scene and its next event scene, clears the previous scene's clones, resets depth, logs the
	/// scene and builds the new UI. If data is missing, it hides this object and shows an alert
	/// whose callback finishes the novel.
	/// </summary>
	private void LaunchNextScene(int sceneID)
	{
		StopCoroutine();

		m_SceneData = m_VisualNovelData.GetSceneData(sceneID);
		m_NextEventSceneData = m_VisualNovelData.GetNextEventScene(m_SceneData);

		if (m_SceneData == null || m_NextEventSceneData == null)
		{
			gameObject.SetActive(false);

			ShowDataErrorAlert();
			return;
		}

		//Log
		GL.Inst.DebugLog(string.Format("VisualNovelUI::LaunchNextScene({0}, NEScene:{1}, NEType:{2})", m_SceneData.ID, m_NextEventSceneData.ID, m_NextEventSceneData.SceneMode.ToString()));

		//各ＵＩ初期化
		m_BranchNodeSrcObj.SetActive(false);
		m_EffectSrcObj.SetActive(false);
		m_EffectSpriteSrcObj.SetActive(false);

		// Clearing the map texture's children also removes the sphere markers and map effects that
		// were parented under it.
		GL.Inst.DestroyChildren(m_BranchNodeParentObj.transform);
		GL.Inst.DestroyChildren(m_EffectsParentObj.transform);
		GL.Inst.DestroyChildren(m_MapBGTextureObj.transform);
		GL.Inst.DestroyChildren(m_CharactersParentObj.transform);
		
		// Depth restarts for each scene; the layers built below take ascending values from 0.
		m_CurrentDepth = 0;
		m_IsCharacter = false;

		//ログに記録
		RecordSceneLog(false);

		//次回ＵＩ表示
		SetSceneData();

		//BGM再生
		PlayBGSound();
	}

	private IEnumerator DelayLaunchNextScene(float delayTime, int sceneID)
	{
		StopCoroutine();
		//次回ハンドラまでのdelayTime時間の間に放置
		yield return new WaitForSeconds(delayTime);

		GL.Inst.HideLoadingPopup();
		LaunchNextScene(sceneID);
	}
	#endregion

	//次回ＵＩ設定
	private void SetSceneData()
	{
		//特殊演出
		m_BranchesParentObj.SetActive(false);
		m_ToggleBtnObj.SetActive(false);
		m_EffectsParentObj.SetActive(false);
		m_CharactersParentObj.SetActive(false);
		m_ContentNameTitleObj.SetActive(false);

		// Chooses among four layouts by whether the scene has a title and a map. If either is
		// present, the buttons and text box are hidden, and content appears only after the title
		// fade (HideTitleUI) or the map tween (EndMapBGMove). With both, the map animates without
		// a callback and the title drives the reveal. With neither, content is built at once.
		bool hasTitle = !string.IsNullOrEmpty(m_SceneData.Title);
		bool hasMapBG = !string.IsNullOrEmpty(m_SceneData.MapBGSprite);

		if (hasTitle && hasMapBG)
		{
			SetSubUI(false);
			// SetFitContentUI runs first so the text box background already has its new height,
			// which ShowContentsUI uses as the slide offset.
			SetFitContentUI();
			ShowContentsUI(false, false);
			SetTitleUI(false);
			SetMapBGTexture(false);
		}
		else if (!hasTitle && hasMapBG)
		{
			SetSubUI(false);
			SetFitContentUI();
			ShowContentsUI(false, false);
			SetMapBGTexture(true);
		}
		else if (hasTitle && !hasMapBG)
		{
			SetSubUI(false);
			SetFitContentUI();
			ShowContentsUI(false, false);
			SetTitleUI(true);
		}
		else
		{
			//空白画面
			m_CurrentDepth++;
			// Sphere markers and map effects are rebuilt even without a map name; they sit under
			// the map texture object, whose visibility SetVNUIData decides.
			SetMapSphereUI();
			SetEffects(m_SceneData.GetEffectDataList(VNSceneEffectType.MAP));

			//キャラクター
			SetCharacter();

			SetVNUIData();
		}
	}

	/// <summary>
	/// Builds the visible scene once the text box is in place: background, BG effects, characters
	/// and FG effects, text layout, then typing, the background shake and reward icons. It is
	/// reached directly from SetSceneData or through ShowVNContent after a slide-in.
	/// </summary>
	private void SetVNUIData()
	{
		// Clearing this re-enables Next and Skip after a slide-in.
		m_ShowingContents = false;

		//背景
		if (!string.IsNullOrEmpty(m_SceneData.BGSprite))
		{
			// A scene background replaces the map. Without one, the map stays shown if no
			// background texture is active or if this scene names a map.
			m_MapBGTextureObj.SetActive(false);
			SetBGTexture();
		}
		else
		{
			//マップあるもの
			m_MapBGTextureObj.SetActive(!m_BGTextureObj.activeSelf || !string.IsNullOrEmpty(m_SceneData.MapBGSprite));
		}
		
		//エフェクト
		SetEffects(m_SceneData.GetEffectDataList(VNSceneEffectType.BG));
		//キャラクター
		SetUICharacter();
		//コンテンツ
		SetFitContentUI();
		//コンテンツ初期位置
		m_ContentFixPos = m_ContentsParentObj.transform.localPosition;
		//演出
		StartTypeAnim();

		//BG演出呼出
		ShowBGEffect();
		//リワード演出
		CallRewardEffect();
	}

	/// <summary>
	/// Replaces placeholders in the three content strings and writes them back into the scene data,
	/// so typing, the log and the comment popup all read the replaced text. The display labels are
	/// emptied for typing, the branch prompt labels get the full text, and the branch slide starts
	/// below the last non-empty prompt line: a line at y -85 that is 40 high gives a start of -125.
	/// </summary>
	private void SetFitContentUI()
	{
		//プレイヤー名などのセット
		m_SceneData.Content1 = DM.Inst.UserInfoData.GetVNContentsReplacedString(m_SceneData.Content1);
		m_SceneData.Content2 = DM.Inst.UserInfoData.GetVNContentsReplacedString(m_SceneData.Content2);
		m_SceneData.Content3 = DM.Inst.UserInfoData.GetVNContentsReplacedString(m_SceneData.Content3);

		m_Content01Label.text = string.Empty;
		m_Content02Label.text = string.Empty;
		m_Content03Label.text = string.Empty;

		m_BranchContent01Label.text = m_SceneData.Content1;
		m_BranchContent02Label.text = m_SceneData.Content2;
		m_BranchContent03Label.text = m_SceneData.Content3;

		if(m_BranchTween != null)
		{
			float newPos = 0f;

			if(!string.IsNullOrEmpty(m_SceneData.Content3))
			{
				newPos = m_BranchContent03LabelObj.transform.localPosition.y - m_BranchContent03Label.height;
			}
			else if (!string.IsNullOrEmpty(m_SceneData.Content2))
			{
				newPos = m_BranchContent02LabelObj.transform.localPosition.y - m_BranchContent02Label.height;
			}
			else
			{
				newPos = m_BranchContent01LabelObj.transform.localPosition.y - m_BranchContent01Label.height;
			}

			m_BranchTween.from = new Vector2(0f, newPos);
		}

		// The Next button is hidden for auto-advancing scenes.
		m_ContentNextBtnObj.SetActive(!m_SceneData.IsAutoNext);
		ChangeTextUI();
	}

	/// <summary>
	/// Shows the branch overlay and clones one node per branch from the hidden template. Each clone
	/// is configured while inactive, so any Awake or OnEnable of VNBranchNodeUI, which Unity runs
	/// on activation, already sees its data. In replay mode every node also receives the saved
	/// choice for this scene.
	/// </summary>
	private void SetBranchData()
	{
		m_ActiveInput = VNInputType.Branch;

		m_BranchesParentObj.SetActive(true);
		m_ToggleBtnObj.SetActive(true);
		m_BranchNodeSrcObj.SetActive(false);

		//ブランチ選択肢
		List<VNSceneBranchData> branchDataList = m_SceneData.GetBranchDataList();
		GameObject branchObj = null;
		VNBranchNodeUI branchNodeScript = null;
		VisualNovelLogData logData = null;

		//リプレイモード
		if (m_IsReplayMode)
		{
			logData = m_VisualNovelDataMgr.GetCurrVisualNovelLogData(m_SceneData.ID);
		}

		foreach (VNSceneBranchData branchData in branchDataList)
		{
			branchObj = GameObject.Instantiate(m_BranchNodeSrcObj);
			branchObj.transform.parent = m_BranchNodeSrcObj.transform.parent;
			branchObj.transform.localPosition = m_BranchNodeSrcObj.transform.localPosition;
			branchObj.transform.localScale = m_BranchNodeSrcObj.transform.localScale;
			branchObj.SetActive(false);
			branchNodeScript = branchObj.AddComponent<VNBranchNodeUI>();
			branchNodeScript.m_VisualNovelUI = this;
			branchNodeScript.m_BranchData = branchData;
			branchNodeScript.m_BGWidth = m_BranchBGSprite.width;
			
			//リプレイモード
			branchNodeScript.m_LogData = logData;

			branchObj.SetActive(true);
		}
	}

	#region ビジュアル設定
	private void SetBGTexture()
	{
		SetBGTexture(m_SceneData);
	}

	/// <summary>
	/// Loads the named background, stretches it to the camera, hides the map and takes the next
	/// depth slot.
	/// </summary>
	private void SetBGTexture(VNSceneData sceneData)
	{
		m_BGTexture.mainTexture = GL.Inst.LoadResMgrVNBGTexture(sceneData.BGSprite);
		m_BGTexture.depth = m_CurrentDepth;
		m_BGTextureObj.transform.localPosition = Vector3.zero;
		m_BGTexture.MakePixelPerfect();

		GL.Inst.StretchToFill(m_VisualNovelCamera, m_BGTexture);

		m_MapBGTextureObj.SetActive(false);
		m_BGTextureObj.SetActive(true);

		m_BGTexture.depth = m_CurrentDepth;
		m_CurrentDepth++;
	}

	private void SetMapBGTexture(bool isEventEndCall)
	{
		SetMapBGTexture(m_SceneData, false, isEventEndCall);
	}

	/// <summary>
	/// Loads the map image by bundle type, places sphere markers and map effects, then moves and
	/// scales the map from its start values to its end values. skipMovEffect forces the end state
	/// without tweens. When isEventEndCall is set, EndMapBGMove runs when the longer tween ends, or
	/// immediately if no tween runs.
	/// </summary>
	private void SetMapBGTexture(VNSceneData sceneData, bool skipMovEffect, bool isEventEndCall)
	{
		switch (sceneData.MapBundleType)
		{
			case VNMapResType.VNMap:
				m_MapBGTexture.mainTexture = GL.Inst.LoadResMgrVNMapTexture(sceneData.MapBGSprite);
				m_MapBGTexture.MakePixelPerfect();
				break;
			case VNMapResType.IntroImage:
				m_MapBGTexture.mainTexture = GL.Inst.LoadStartIntroBGTexture(sceneData.MapBGSprite);
				m_MapBGTexture.MakePixelPerfect();
				GL.Inst.StretchToFitRenderCam(m_VisualNovelCamera, m_MapBGTexture);
				break;
		}

		m_MapBGTexture.depth = m_CurrentDepth;
		m_CurrentDepth++;

		SetMapSphereUI();
		SetEffects(sceneData.GetEffectDataList(VNSceneEffectType.MAP));

		m_MapBGTextureObj.SetActive(true);
		m_BGTextureObj.SetActive(false);

		// Both times at or below 0 apply the end state at once, with offsets multiplied by the end
		// scale: end (100, -40) at scale 2 puts the map at (200, -80).
		if (sceneData.MapMoveTime <= 0f && sceneData.MapScaleTime <= 0f)
		{
			//即時編集
			m_MapBGTextureObj.transform.localPosition = new Vector2(sceneData.MapEndPosX * sceneData.MapEndScale, sceneData.MapEndPosY * sceneData.MapEndScale);
			m_MapBGTextureObj.transform.localScale = new Vector2(sceneData.MapEndScale, sceneData.MapEndScale);

			if (isEventEndCall)
			{
				EndMapBGMove();
			}

			return;
		}

		//Moveイベント
		TweenPosition tween = m_MapBGTextureObj.GetComponent<TweenPosition>();

		// Any earlier move tween is removed so tweens from a previous scene don't stack.
		if(tween != null)
		{
			GameObject.Destroy(tween);
			tween = null;
		}

		if(!skipMovEffect && sceneData.MapMoveTime > 0f)
		{
			float ScreenX = GL.Inst.UICameraScreenSize.x;
			float ImgWidthStart = m_MapBGTexture.localSize.x * sceneData.MapStartScale;
			float ImgWidthEnd = m_MapBGTexture.localSize.x * sceneData.MapEndScale;

			float ScreenY = GL.Inst.UICameraScreenSize.y;
			float ImgHeightStart = m_MapBGTexture.localSize.y * sceneData.MapStartScale;
			float ImgHeightEnd = m_MapBGTexture.localSize.y * sceneData.MapEndScale;

			float limitWidthStart = ScreenX;
			float limitHeightStart = ScreenY;
			float limitWidthEnd = ScreenX;
			float limitHeightEnd = ScreenY;

			// When the scaled image is larger than the screen, movement is capped at half the
			// overflow so no edge shows; otherwise the cap is the full screen size. A 2000-wide
			// image at scale 1 on an 1136 screen caps x at 432.
			if (ScreenX < ImgWidthStart) { limitWidthStart = Mathf.Abs((ImgWidthStart - ScreenX) / 2f); }
			if (ScreenY < ImgHeightStart) { limitHeightStart = Mathf.Abs((ImgHeightStart - ScreenY) / 2f); }
			if (ScreenX < ImgWidthEnd) { limitWidthEnd = Mathf.Abs((ImgWidthEnd - ScreenX) / 2f); }
			if (ScreenY < ImgHeightEnd) { limitHeightEnd = Mathf.Abs((ImgHeightEnd - ScreenY) / 2f); }

			// Offsets are clamped to that cap and their sign is flipped: in that example,
			// MapStartPosX 500 becomes -432 and -200 becomes 200.
			float startPosX = Mathf.Min(Mathf.Abs(sceneData.MapStartPosX * sceneData.MapStartScale), limitWidthStart) * (sceneData.MapStartPosX >= 0 ? -1 : 1);
			float startPosY = Mathf.Min(Mathf.Abs(sceneData.MapStartPosY * sceneData.MapStartScale), limitHeightStart) * (sceneData.MapStartPosY >= 0 ? -1 : 1);
			float endPosX = Mathf.Min(Mathf.Abs(sceneData.MapEndPosX * sceneData.MapEndScale), limitWidthEnd) * (sceneData.MapEndPosX >= 0 ? -1 : 1);
			float endPosY = Mathf.Min(Mathf.Abs(sceneData.MapEndPosY * sceneData.MapEndScale), limitHeightEnd) * (sceneData.MapEndPosY >= 0 ? -1 : 1);

			tween = m_MapBGTextureObj.AddComponent<TweenPosition>();
			tween.from = new Vector2(startPosX, startPosY);
			tween.to = new Vector2(endPosX, endPosY);
			tween.duration = sceneData.MapMoveTime;
			tween.method = UITweener.Method.EaseOut;
			tween.useFixedUpdate = true;
		}
		else
		{
			m_MapBGTextureObj.transform.localPosition = new Vector2(sceneData.MapEndPosX, sceneData.MapEndPosY);
		}

		TweenScale scaleTween = m_MapBGTextureObj.GetComponent<TweenScale>();

		if (scaleTween != null)
		{
			GameObject.Destroy(scaleTween);
			scaleTween = null;
		}

		if(!skipMovEffect && sceneData.MapScaleTime > 0f)
		{
			scaleTween = m_MapBGTextureObj.AddComponent<TweenScale>();
			scaleTween.from = new Vector2(sceneData.MapStartScale, sceneData.MapStartScale);
			scaleTween.to = new Vector2(sceneData.MapEndScale, sceneData.MapEndScale);
			scaleTween.duration = sceneData.MapScaleTime;
			scaleTween.method = UITweener.Method.EaseOut;
			scaleTween.useFixedUpdate = true;
		}
		else
		{
			// Without a scale tween, the end scale is applied directly.
			m_MapBGTextureObj.transform.localScale = new Vector2(sceneData.MapEndScale, sceneData.MapEndScale);
		}

		//ここまで来たらイベントを設定してCallする
		if (isEventEndCall)
		{
			// The callback goes on the move tween when it lasts at least as long as the scale
			// tween, otherwise on the scale tween, so the reveal waits for the longer animation.
			if (tween != null && sceneData.MapMoveTime >= sceneData.MapScaleTime)
			{
				tween.eventReceiver = this.gameObject;
				tween.callWhenFinished = "EndMapBGMove";
			}
			else if (scaleTween != null)
			{
				scaleTween.eventReceiver = this.gameObject;
				scaleTween.callWhenFinished = "EndMapBGMove";
			}
			else
			{
				EndMapBGMove();
			}
		}
	}

	/// <summary>
	/// Called by name from a map tween or directly. It shows the buttons, prepares the profile
	/// character and slides the text box in, which leads to SetVNUIData.
	/// </summary>
	private void EndMapBGMove()
	{
		SetSubUI(true);
		SetCharacter();
		ShowContentsUI(true, true);
	}

	/// <summary>
	/// Shows the title card. The replaced title is split on newlines: one part gives a centred
	/// year-only card, two or more give a year and month card. The background fades in over 1 s and
	/// the calendar fades in after a 0.8 s delay over 0.6 s; that second tween calls EndShowTitle
	/// at about 1.4 s. showBG adds the back background for scenes without a map.
	/// </summary>
	private void SetTitleUI(bool showBG)
	{
		m_TitleBackBGSpriteObj.SetActive(showBG);
		m_TitleObj.SetActive(false);
		m_TitleBGSprite.alpha = 0f;
		m_TitleCalWidget.alpha = 0f;
		m_TitleWidget.alpha = 1f;
		m_TitleBackBGSprite.alpha = showBG ? 1 : 0;

		// Leftover tweens from an earlier title are removed before new ones are added.
		UITweener[] allTween = m_TitleObj.GetComponentsInChildren<UITweener>();

		foreach (UITweener tween in allTween)
		{
			GameObject.Destroy(tween);
		}

		char[] splitMark = { '\n' };
		string titleText = DM.Inst.UserInfoData.GetVNReplacedString(m_SceneData.Title);
		string[] titleStrArr = titleText.Split(splitMark);

		if (titleStrArr.Length <= 0)
		{
			EndShowTitle();
			return;
		}

		bool isCenter = titleStrArr.Length == 1;
		Vector3 yearPos = m_TitleYearObj.transform.localPosition;

		// A single-part title shifts the year 50 units right to centre it, since the month part is
		// hidden.
		yearPos.x = isCenter ? 50f : 0f;

		m_TitleYearObj.transform.localPosition = yearPos;

		m_TitleYearNum.text = titleStrArr.Length > 0 ? titleStrArr[0] : string.Empty;
		m_TitleYear.text = titleStrArr.Length > 0 ? GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.VNYear) : string.Empty;

		m_TitleMonthObj.SetActive(!isCenter);
		if (!isCenter)
		{
			m_TitleMonthNum.text = titleStrArr.Length > 1 ? titleStrArr[1] : string.Empty;
			m_TitleMonth.text = titleStrArr.Length > 1 ? GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.VNMonth) : string.Empty;
		}


		TweenAlpha titleBGTween = m_TitleBGSpriteObj.AddComponent<TweenAlpha>();
		titleBGTween.from = 0f;
		titleBGTween.to = 1f;
		titleBGTween.duration = 1f;
		titleBGTween.method = UITweener.Method.EaseIn;
		titleBGTween.useFixedUpdate = true;

		TweenAlpha titleTween = m_TitleCalUIObj.AddComponent<TweenAlpha>();
		titleTween.from = 0f;
		titleTween.to = 1f;
		titleTween.delay = DURATION_REWARD_EFFECT;
		titleTween.duration = 0.6f;
		titleTween.method = UITweener.Method.EaseIn;
		titleTween.useFixedUpdate = true;
		titleTween.eventReceiver = this.gameObject;
		titleTween.callWhenFinished = "EndShowTitle";

		m_TitleObj.SetActive(true);

	}

	/// <summary>
	/// Holds the title for 3 s, then fades both parts out over 0.5 s. The background tween calls
	/// HideTitleUI about 4.9 s after the title first appeared.
	/// </summary>
	private void EndShowTitle()
	{
		UITweener[] allTween = m_TitleObj.GetComponentsInChildren<UITweener>();

		foreach (UITweener tween in allTween)
		{
			GameObject.Destroy(tween);
		}
		TweenAlpha titleBGTween = m_TitleBGSpriteObj.AddComponent<TweenAlpha>();
		titleBGTween.from = 1f;
		titleBGTween.to = 0f;
		titleBGTween.delay = 3f;
		titleBGTween.duration = 0.5f;
		titleBGTween.method = UITweener.Method.EaseOut;
		titleBGTween.useFixedUpdate = true;
		titleBGTween.eventReceiver = this.gameObject;
		titleBGTween.callWhenFinished = "HideTitleUI";


		TweenAlpha titleTween = m_TitleCalUIObj.AddComponent<TweenAlpha>();
		titleTween.from = 1f;
		titleTween.to = 0f;
		titleTween.delay = 3f;
		titleTween.duration = 0.5f;
		titleTween.method = UITweener.Method.EaseOut;
		titleTween.useFixedUpdate = true;
	}

	/// <summary>
	/// Ends the title card, hides the background texture and starts the same reveal as
	/// EndMapBGMove.
	/// </summary>
	private void HideTitleUI()
	{
		m_TitleWidget.alpha = 0f;
		m_BGTextureObj.SetActive(false);
		SetSubUI(true);
		SetCharacter();
		ShowContentsUI(true, true);
	}

	/// <summary>
	/// Clones a sphere marker for each map effect at its table coordinates, with the sprite chosen
	/// by position and tinted with the effect's color. All markers share one depth, and the counter
	/// advances once afterwards.
	/// </summary>
	private void SetMapSphereUI()
	{
		List<VNSceneMapEffectData> mapEffectList = m_SceneData.GetMapEffectDataList();
		int sphereCount = mapEffectList.Count;
		int posCount = m_MapPos.GetLength(0);
		VNSceneMapEffectData mapEffectData = null;
		GameObject sphereSpriteObj = null;
		UISprite sphereSprite = null;

		Vector3 spherePos = Vector3.zero;

		for (int i = 0; i < sphereCount; i++)
		{
			mapEffectData = mapEffectList[i];

			// Positions that go past the end of the coordinate table are skipped, not indexed. The
			// table has 60 rows, so valid positions are 0 to 59.
			if (mapEffectData.EffectPosition < posCount)
			{
				sphereSpriteObj = GameObject.Instantiate(m_MapSphereSpriteSrcObj);
				sphereSpriteObj.transform.parent = m_MapSphereSpriteSrcObj.transform.parent;
				sphereSprite = sphereSpriteObj.GetComponent<UISprite>();
				sphereSprite.spriteName = SNConst.MapSphereSpriteName(mapEffectData.EffectPosition);
				sphereSprite.depth = m_CurrentDepth;
				sphereSprite.color = mapEffectData.Color;
				sphereSprite.MakePixelPerfect();

				spherePos.x = m_MapPos[mapEffectData.EffectPosition, 0];
				spherePos.y = m_MapPos[mapEffectData.EffectPosition, 1];

				sphereSpriteObj.transform.localPosition = spherePos;
				sphereSpriteObj.SetActive(true);
			}
		}

		m_CurrentDepth++;
	}

	private void SetMapSubEffects(List<VNSceneEffectData> effectList)
	{
		GameObject effectObj = null;
		VNEffectUI effectScript = null;
		int depth = 0;
		int maxOrder = -1;

		foreach (VNSceneEffectData effectData in effectList)
		{
			depth = effectData.Order + m_CurrentDepth;
			maxOrder = Mathf.Max(maxOrder, effectData.Order);

			effectObj = GameObject.Instantiate(m_EffectSrcObj);
			effectObj.transform.parent = m_MapBGTextureObj.transform;
			effectObj.transform.localPosition = m_EffectSrcObj.transform.localPosition;
			effectObj.transform.localScale = m_EffectSrcObj.transform.localScale;
			effectObj.SetActive(false);
			effectScript = effectObj.AddComponent<VNEffectUI>();
			effectScript.m_VisualNovelUI = this;
			effectScript.m_SceneEffectData = effectData;
			effectScript.m_Depth = depth;
			effectObj.SetActive(true);

			m_CurrentDepth++;
		}

		m_CurrentDepth += maxOrder + 1;
	}

	/// <summary>
	/// Clones one VNEffectUI per effect. MAP effects go under the map texture so they move with it;
	/// the rest go under the effects parent. Depth is Order plus the running counter, which
	/// advances once per effect and then by the highest Order + 1. Orders 0 and 2 starting at 5 get
	/// depths 5 and 8, and the counter ends at 10; an empty list leaves it unchanged.
	/// </summary>
	private void SetEffects(List<VNSceneEffectData> effectList)
	{
		m_EffectsParentObj.SetActive(true);
		m_EffectSrcObj.SetActive(false);
		m_EffectSpriteSrcObj.SetActive(false);

		GameObject effectObj = null;
		VNEffectUI effectScript = null;
		int depth = 0;
		int maxOrder = -1;

		foreach (VNSceneEffectData effectData in effectList)
		{
			depth = effectData.Order + m_CurrentDepth;
			maxOrder = Mathf.Max(maxOrder, effectData.Order);

			effectObj = GameObject.Instantiate(m_EffectSrcObj);

			if (effectData.EffectType == VNSceneEffectType.MAP)
			{
				effectObj.transform.parent = m_MapBGTextureObj.transform;
			}
			else
			{
				effectObj.transform.parent = m_EffectSrcObj.transform.parent;
			}

			effectObj.transform.localPosition = m_EffectSrcObj.transform.localPosition;
			effectObj.transform.localScale = m_EffectSrcObj.transform.localScale;
			// Each clone is configured while inactive, so its startup already sees its data and
			// depth.
			effectObj.SetActive(false);
			effectScript = effectObj.AddComponent<VNEffectUI>();
			effectScript.m_VisualNovelUI = this;
			effectScript.m_SceneEffectData = effectData;
			effectScript.m_Depth = depth;
			effectObj.SetActive(true);

			m_CurrentDepth++;
		}

		m_CurrentDepth += maxOrder + 1;
	}

	/// <summary>
	/// Prepares the profile template for this scene without showing it. It picks the foreground
	/// frame (the custom name if the atlas has it, else ProfileFG), loads the hero atlas and sets
	/// the name label. With no hero sprite or no atlas, the template is hidden and m_IsCharacter
	/// stays false, so no character appears.
	/// </summary>
	private void SetCharacter()
	{
		RemoveCharacter();

		string heroSprite = m_SceneData.HeroSprite;

		if (string.IsNullOrEmpty(heroSprite))
		{
			m_CharacterProfileSpriteObj.SetActive(false);
			return;
		}

		string fgSprite = m_SceneData.HeroFGName;

		if (!string.IsNullOrEmpty(fgSprite) && m_CharacterProfileFGSprite.atlas.GetSprite(fgSprite) != null)
		{
			//専用メンコサイン
			m_CharacterProfileFGSprite.spriteName = fgSprite;
		}
		else
		{
			m_CharacterProfileFGSprite.spriteName = "ProfileFG";
		}

		m_CharacterProfileFGSprite.MakePixelPerfect();

		m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(heroSprite);

		if (m_HeroProfileAtlas != null)
		{
			m_CharacterProfileSprite.atlas = m_HeroProfileAtlas;
			m_CharacterProfileSprite.spriteName = heroSprite;
		}
		else
		{
			m_CharacterProfileSpriteObj.SetActive(false);
			return;
		}

		string heroName = DM.Inst.UserInfoData.GetVNReplacedString(m_SceneData.HeroName);
		// The name plate and label are shown only when the replaced name is non-empty.
		bool showLabel = !string.IsNullOrEmpty(heroName);

		m_CharacterNameBGSpriteObj.SetActive(showLabel);
		m_CharacterNameLabelObj.SetActive(showLabel);
		m_CharacterNameLabel.text = heroName ?? string.Empty;

		m_IsCharacter = true;
	}

	/// <summary>
	/// Drops the effect reference and destroys the children of the profile sprite's parent, which
	/// is where ShowCharacter places its clones.
	/// </summary>
	private void RemoveCharacter()
	{
		m_CharacterEffectTextureObj = null;

		GL.Inst.DestroyChildren(m_CharacterProfileSpriteObj.transform.parent);
	}

	/// <summary>
	/// Clones the profile template and animates its entrance, unless the same sprite as last time
	/// returns with the default effect, in which case it simply appears. Default slides in from 15%
	/// of the sprite's width to the left over 0.2 s while fading in; a 400-wide sprite starts 60
	/// units left. SlowShiver shakes sideways over 0.2 s, and Shiver bounces vertically over 0.4 s;
	/// both fade in over 0.1 s.
	/// </summary>
	private void ShowCharacter()
	{
		float animTime = TEXT_SHOW_DURATION;

		Vector3 basePos = m_CharacterBaseSpriteObj.transform.localPosition;

		GameObject charObj = GameObject.Instantiate(m_CharacterProfileSpriteObj);
		charObj.SetActive(false);
		UIWidget charWidget = charObj.GetComponent<UIWidget>();
		m_CharacterEffectTextureObj = charObj.transform.Find("EffectTexture").gameObject;

		charObj.transform.parent = m_CharacterProfileSpriteObj.transform.parent;
		charObj.transform.localPosition = m_CharacterProfileSpriteObj.transform.localPosition;

		if (string.Equals(m_PreviousHeroSpriteName, m_SceneData.HeroSprite) && m_SceneData.HeroShowEffectType == (int)VNSceneHeroShowEffectType.Default)
		{
			//エフェクト無し
			charObj.SetActive(true);
		}
		else
		{

			charWidget.alpha = 0f;

			switch ((VNSceneHeroShowEffectType)m_SceneData.HeroShowEffectType)
			{
				case VNSceneHeroShowEffectType.Default:
				default:

					TweenPosition defaultXTween = charObj.AddComponent<TweenPosition>();
					defaultXTween.to = basePos;
					basePos.x -= charWidget.width * 0.15f;
					defaultXTween.from = basePos;
					defaultXTween.duration = animTime;
					defaultXTween.method = UITweener.Method.EaseOut;
					defaultXTween.useFixedUpdate = true;

					TweenAlpha alphaDefaultTween = charObj.AddComponent<TweenAlpha>();
					alphaDefaultTween.from = 0f;
					alphaDefaultTween.to = 1f;
					alphaDefaultTween.duration = animTime;
					alphaDefaultTween.method = UITweener.Method.EaseOut;
					alphaDefaultTween.useFixedUpdate = true;
					break;
				case VNSceneHeroShowEffectType.SlowShiver:

					TweenPosition slowShiverXTween = charObj.AddComponent<TweenPosition>();
					slowShiverXTween.from = basePos;
					basePos.x += charWidget.width * 0.15f;
					slowShiverXTween.to = basePos;
					slowShiverXTween.duration = animTime;
					// The curve weights from and to, so the keyframes swing past the base position
					// and return to it at the end.
					slowShiverXTween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f), new Keyframe(0.5f, -0.5f), new Keyframe(0.75f, 0.3f), new Keyframe(1f, 0f));
					slowShiverXTween.useFixedUpdate = true;

					TweenAlpha alphaSlowShiverTween = charObj.AddComponent<TweenAlpha>();
					alphaSlowShiverTween.from = 0f;
					alphaSlowShiverTween.to = 1f;
					alphaSlowShiverTween.duration = animTime / 2f;
					alphaSlowShiverTween.useFixedUpdate = true;

					break;
				case VNSceneHeroShowEffectType.Shiver:

					TweenPosition fastShiverXTween = charObj.AddComponent<TweenPosition>();
					fastShiverXTween.from = basePos;
					basePos.y += charWidget.height * 0.15f;
					fastShiverXTween.to = basePos;
					fastShiverXTween.duration = animTime * 2f;
					fastShiverXTween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f), new Keyframe(0.4f, 0f), new Keyframe(0.55f, 0.7f), new Keyframe(0.7f, 0f), new Keyframe(0.8f, 0.5f), new Keyframe(0.9f, 0f));
					fastShiverXTween.useFixedUpdate = true;

					TweenAlpha alphaFastShiverTween = charObj.AddComponent<TweenAlpha>();
					alphaFastShiverTween.from = 0f;
					alphaFastShiverTween.to = 1f;
					alphaFastShiverTween.duration = animTime / 2f;
					alphaFastShiverTween.useFixedUpdate = true;

					break;
			}
		}

		charObj.SetActive(true);

		// Remembered so the next scene can skip the entrance for the same character.
		m_PreviousHeroSpriteName = m_SceneData.HeroSprite;

		SetCharacterEffect();
	}

	/// <summary>
	/// Shows the scene's effect texture on the newest profile clone at the given offset and at the
	/// texture's own pixel size. It does nothing when no effect is named, no clone exists, or the
	/// texture or component is missing.
	/// </summary>
	private void SetCharacterEffect()
	{
		string heroEffectName = m_SceneData.HeroEffectName;

		if (!string.IsNullOrEmpty(heroEffectName) && m_CharacterEffectTextureObj != null)
		{
			Texture effectsTexture = GL.Inst.LoadResMgrVNEffectTexture(heroEffectName);
			UITexture effectTexture = m_CharacterEffectTextureObj.GetComponent<UITexture>();

			if (effectTexture && effectsTexture)
			{
				Vector3 effectPos = Vector3.zero;
				effectPos.x = m_SceneData.HeroEffectPosX;
				effectPos.y = m_SceneData.HeroEffectPosY;
				m_CharacterEffectTextureObj.transform.localPosition = effectPos;
				effectTexture.mainTexture = effectsTexture;
				effectTexture.width = effectsTexture.width;
				effectTexture.height = effectsTexture.height;
				m_CharacterEffectTextureObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Clones a VNCharacterUI per character, then adds the FG effects and the narrator name plate.
	/// Orders are spaced three depths apart: Orders 0 and 1 starting at 4 sit at 4 and 7, and the
	/// counter advances by (1+1)*3 to 10, so FG effects draw above every character.
	/// </summary>
	private void SetUICharacter()
	{
		m_CharactersParentObj.SetActive(true);
		m_CharacterSrcObj.SetActive(false);

		List<VNSceneCharData> charDataList = m_SceneData.GetCharacterDataList();
		GameObject charObj = null;
		VNCharacterUI charScript = null;

		int depth = 0;
		int maxOrder = -1;

		foreach (VNSceneCharData charData in charDataList)
		{
			depth = charData.Order * 3 + m_CurrentDepth;
			maxOrder = Mathf.Max(maxOrder, charData.Order);

			charObj = GameObject.Instantiate(m_CharacterSrcObj);
			charObj.transform.parent = m_CharacterSrcObj.transform.parent;
			charObj.transform.localPosition = m_CharacterSrcObj.transform.localPosition;
			charObj.transform.localScale = m_CharacterSrcObj.transform.localScale;
			charObj.SetActive(false);
			charScript = charObj.AddComponent<VNCharacterUI>();
			charScript.m_VisualNovelUI = this;
			charScript.m_SceneCharacterData = charData;
			charScript.m_CharacterCodeData = m_VisualNovelDataMgr.GetCharacterData(charData.CharacterID);
			charScript.m_Depth = depth;

			charObj.SetActive(true);
		}

		m_CurrentDepth += (maxOrder + 1)*3;

		//エフェクト上部
		SetEffects(m_SceneData.GetEffectDataList(VNSceneEffectType.FG));

		//ナレーター
		VNSceneCharData narraorCharData = m_SceneData.Narrator;

		// With no narrator, the name plate above the text box is hidden.
		if (narraorCharData == null)
		{
			m_ContentNameTitleObj.SetActive(false);
		}
		else
		{
			m_ContentNameTitleLabel.text = DM.Inst.UserInfoData.GetVNReplacedString(m_VisualNovelDataMgr.GetCharacterData(narraorCharData.CharacterID).Name);
			m_ContentNameTitleObj.SetActive(true);
		}
	}

	/// <summary>
	/// Switches the looping scene music only when this scene names a different track; a scene
	/// without a track keeps the current one playing.
	/// </summary>
	private void PlayBGSound()
	{
		//BGMあるなら
		if (string.IsNullOrEmpty(m_SceneData.BGSound))
		{
			return;
		}

		if (string.IsNullOrEmpty(m_CurrentBGSound) || !m_CurrentBGSound.Equals(m_SceneData.BGSound))
		{
			//停止
			if (!string.IsNullOrEmpty(m_CurrentBGSound))
			{
				GL.Inst.SoundMgr.StopSceneSound(m_CurrentBGSound);
			}

			//再生
			m_CurrentBGSound = m_SceneData.BGSound;
			GL.Inst.SoundMgr.PlaySceneSound(SoundPlayType.Loop, m_CurrentBGSound);
		}
	}
	#endregion

	//次リストチェック
	private void CheckBranchList()
	{
		// More than one branch opens the choice overlay. With a single branch, it is followed
		// directly when this is not the event scene, or through SaveSceneLog when it is, so event
		// scenes are reported before the story moves on.
		int branchCount = m_SceneData.BranchCount;

		if (branchCount > 1)
		{
			SetBranchData();
		}
		else
		{
			VNSceneBranchData branchData = m_SceneData.GetFirstBranchData();

			if (m_SceneData == m_NextEventSceneData)
			{
				SaveSceneLog(branchData);
			}
			else
			{
				LaunchNextScene(branchData.NextSceneID);
			}
		}
	}

	#region テキスト演出
	private void ChangeTextUI()
	{
		Vector3 pos = Vector3.zero;
		pos.y = CHAR_TOP_GAP - 445f;
		m_Content01LabelObj.transform.localPosition = pos;
		//ダミー中の幅
		m_DummyLabel.text = m_SceneData.Content1;
		float allY = 0f;
		float height = 0f;

		allY += TEXT_TOP_GAP;

		if (!string.IsNullOrEmpty(m_DummyLabel.text))
		{
			height = m_DummyLabel.printedSize.y * m_DummyLabel.transform.localScale.x;
			allY += height;
		}

		pos.y = m_Content01LabelObj.transform.localPosition.y - height - TEXT_LINE_GAP;
		m_Content02LabelObj.transform.localPosition = pos;
		m_DummyLabel.text = m_SceneData.Content2;

		if (!string.IsNullOrEmpty(m_DummyLabel.text))
		{
			if (m_DummyLabel.printedSize.y * m_DummyLabel.transform.localScale.x > 0f)
			{
				allY += TEXT_LINE_GAP;
				height = m_DummyLabel.printedSize.y * m_DummyLabel.transform.localScale.x;
				allY += height;
			}
		}

		pos.y = m_Content02LabelObj.transform.localPosition.y - height - TEXT_LINE_GAP;
		m_Content03LabelObj.transform.localPosition = pos;
		m_DummyLabel.text = m_SceneData.Content3;

		if (!string.IsNullOrEmpty(m_DummyLabel.text))
		{
			if (m_DummyLabel.printedSize.y * m_DummyLabel.transform.localScale.x > 0f)
			{
				allY += TEXT_LINE_GAP;
				height = m_DummyLabel.printedSize.y * m_DummyLabel.transform.localScale.x;
				allY += height;
			}
		}

		allY += TEXT_BOTTOM_GAP;

		float bgHeight = Mathf.Max(allY, TEXT_MIN_HEIGHT);

		GL.Inst.StretchUIWidget(m_ContentBGSprite, m_InputUIBGSprite.width-TEXT_BOTTOM_GAP, bgHeight);
		Vector3 contentPos = m_ContentLabelOffsetObj.transform.localPosition;
		// The label block and the name plate follow the box height, which keeps them pinned to the
		// box's top edge.
		contentPos.y = bgHeight;
		m_ContentLabelOffsetObj.transform.localPosition = contentPos;

		Vector3 nameTitlePos = m_ContentNameTitleObj.transform.localPosition;
		nameTitlePos.y = bgHeight + TEXT_TITLE_GAP;
		m_ContentNameTitleObj.transform.localPosition = nameTitlePos;

		// Falls back to VN_TextBg when the scene names no sprite or the atlas lacks it.
		if (string.IsNullOrEmpty(m_SceneData.ContentBGName) || m_ContentBGSprite.atlas.GetSprite(m_SceneData.ContentBGName) == null)
		{
			m_ContentBGSprite.spriteName = "VN_TextBg";
		}
		else
		{
			m_ContentBGSprite.spriteName = m_SceneData.ContentBGName;
		}
	}
	#endregion

	#region 演出精製

	//演出処理関連
	private void ResetTypeAnimVariables()
	{
		// The delta helper is created once and reused. The other fields return typing to idle and
		// re-arm each line's one-shot text effect.
		if (m_TypeRealTimeDelta == null)
		{
			m_TypeRealTimeDelta = new RealTimeDeltaCalc();
		}

		m_TypeDurationTime = 0f;
		m_TypeDeltaTime = 0f;
		m_TypeStarted = false;
		m_TypeCharLength = 0;

		//停止後の再生用
		m_IsStartTextAnim1 = false;
		m_IsStartTextAnim2 = false;
		m_IsStartTextAnim3 = false;
	}

	private void StartTypeAnim()
	{
		//変数初期化
		m_TypeRealTimeDelta.StartCalc();
		m_TypeDeltaTime = 0f;
		// Lines of 40, 30 and 0 characters give 70 characters and 0.7 s of typing.
		m_TypeCharLength = m_SceneData.Content1.Length + m_SceneData.Content2.Length + m_SceneData.Content3.Length;
		m_TypeDurationTime = m_TypeCharLength * DURATION_PER_TYPECHAR; //時間はテキストに応じて調整


		//演出開始
		m_TypeStarted = true;
		// The full-screen FG sprite catches taps during typing; OnFGSpriteClick uses it to finish
		// the text early.
		m_FGSpriteObj.SetActive(true);

		//サウンド開始
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.Loop, GlobalSound.EFM_TypingNormal, 0.3f);
		DoTypeAnim(m_TypeDeltaTime);
	}

	private void UpdateTypeAnim()
	{
		//時間の更新
		m_TypeDeltaTime += m_IgnoreTimeScale ? m_TypeRealTimeDelta.UpdateRealTimeDelta() : Time.deltaTime;

		// Clamping makes the final frame reach progress 1 exactly, which routes to EndTypeAnim.
		// With no text the duration is 0, 0/0 is NaN and fails the < 1 test, so typing ends on the
		// first frame.
		if (m_TypeDeltaTime >= m_TypeDurationTime)
		{
			m_TypeDeltaTime = m_TypeDurationTime;
		}

		float progress = m_TypeDeltaTime / m_TypeDurationTime;

		//演出中
		if (progress < 1f)
		{
			DoTypeAnim(progress);
		}
		else //演出終了
		{
			EndTypeAnim();
		}
	}

	//指定時間による演出設定
	private void DoTypeAnim(float progress)
	{
		int totalCharLength = m_TypeCharLength;
		int progressCharLength = Mathf.CeilToInt(totalCharLength * progress);
		int expansionCharLength = 0;

		//１テキスト演出
		if (progressCharLength < m_SceneData.Content1.Length)
		{
			// GetTypeAnimCharLength may shorten the cut so that a colour tag is never shown
			// half-written.
			expansionCharLength = GetTypeAnimCharLength(m_SceneData.Content1, progressCharLength);
			m_Content01Label.text = m_SceneData.Content1.Substring(0, expansionCharLength);

			if (!m_IsStartTextAnim1 && m_SceneData.ContentEffect1Type > 0)
			{
				m_IsStartTextAnim1 = true;
				ShowTextEffect(m_SceneData.ContentEffect1Type);
			}

		}
		else if (progressCharLength < m_SceneData.Content1.Length + m_SceneData.Content2.Length)
		{
			m_Content01Label.text = m_SceneData.Content1;

			expansionCharLength = GetTypeAnimCharLength(m_SceneData.Content2, progressCharLength - m_SceneData.Content1.Length);
			m_Content02Label.text = m_SceneData.Content2.Substring(0, expansionCharLength);

			if (!m_IsStartTextAnim2 && m_SceneData.ContentEffect2Type > 0)
			{
				m_IsStartTextAnim2 = true;
				ShowTextEffect(m_SceneData.ContentEffect2Type);
			}
		}
		else
		{
			m_Content01Label.text = m_SceneData.Content1;
			m_Content02Label.text = m_SceneData.Content2;
			expansionCharLength = GetTypeAnimCharLength(m_SceneData.Content3, progressCharLength - m_SceneData.Content1.Length - m_SceneData.Content2.Length);
			m_Content03Label.text = m_SceneData.Content3.Substring(0, expansionCharLength);

			if (!m_IsStartTextAnim3 && m_SceneData.ContentEffect3Type > 0)
			{
				m_IsStartTextAnim3 = true;
				ShowTextEffect(m_SceneData.ContentEffect3Type);
			}
		}
	}

	//演出終了
	private void EndTypeAnim()
	{
		//ラインの文字数設定
		DoTypeAnim(1f);

		//変数初期化
		ResetTypeAnimVariables();

		//サブUI押さえられるように
		m_FGSpriteObj.SetActive(false);

		//サウンド終了
		GL.Inst.SoundMgr.StopGlobalSound(GlobalSound.EFM_TypingNormal);
		
		//次遷移
		if (m_SceneData.IsAutoNext)
		{
			// Any older auto-advance is cancelled first, so only one auto-advance timer exists at
			// a time.
			StopCoroutine();
			m_CurCoroutine = StartCoroutine(AutoNextScene());
		}
	}
	/// <summary>
	/// Parameterless overload next to MonoBehaviour's own overloads. The inner call binds to
	/// MonoBehaviour.StopCoroutine(Coroutine) and stops only the stored auto-advance.
	/// </summary>
	private void StopCoroutine()
	{
		if (m_CurCoroutine != null)
		{
			StopCoroutine(m_CurCoroutine);
			m_CurCoroutine = null;
		}
	}

	//自動遷移用
	private IEnumerator AutoNextScene()
	{
		// Waits the scene's ContentNextTime, then advances as the Next button would; in replay
		// mode it goes straight to CheckBranchList.
		yield return new WaitForSeconds(m_SceneData.ContentNextTime);

		//リプレイモード
		if (m_IsReplayMode)
		{
			CheckBranchList();
			yield break;
		}
		
		switch (m_SceneData.SceneMode)
		{
			case VNSceneMode.MoveNext:
			case VNSceneMode.HiddenReward:
				CheckBranchList();
				break;
			case VNSceneMode.Reward:
				CheckBranchList();
				break;
			case VNSceneMode.InputPlayerName:
			case VNSceneMode.InputTerritoryName:
			case VNSceneMode.InputUserSymbol:
				ShowInputUI(true);
				break;
			case VNSceneMode.Finish:
				CheckBranchList();
				break;
		}

		yield break;
	}

	//演出中の１行テキスト取り出し
	private int GetTypeAnimCharLength(string contentText, int subStringLength)
	{
		//なぜかnullの時対処
		if (string.IsNullOrEmpty(contentText) || subStringLength <= 0)
		{
			// Empty text or a count of zero or less yields 0, for example an empty third line at
			// progress 1.
			return 0;
		}

		//文字数オーバーの時
		if (subStringLength > contentText.Length)
		{
			// A cut past the end of the line is clamped to the line length.
			subStringLength = contentText.Length;
		}

		//タグがそのついでに出てきちゃう時、それを長めに丸めてあげる（色付きの文字があるとき）

		string startTagString = StringUtil.NGUIColorStartSimbol(default(Color));
		string startTagString1 = startTagString.Substring(0, 1);
		string startTagString2 = startTagString.Substring(startTagString.Length - 1, 1);
		int tagLen = startTagString.Length;
		int newStrStart = Mathf.Max(0, subStringLength - tagLen);
		int tempStrEnd = subStringLength;
		bool hasFirstletter = false;
		bool hasSecondletter = false;

		//前文字には最終文字があるか
		for (int i = (tempStrEnd - 1); i >= newStrStart; i--)
		{
			if (contentText.Substring(i, 1).Equals(startTagString1))
			{
				hasFirstletter = true;
				newStrStart = i;
			}
		}

		if (!hasFirstletter)
		{
			//タグ開始がないものは最終仮名と一緒
			return subStringLength;
		}

		//タグ終了のもじがあるかチェック
		for (int i = (tempStrEnd - 1); i >= newStrStart; i--)
		{
			if (contentText.Substring(i, 1).Equals(startTagString2))
			{
				hasSecondletter = true;
			}
		}

		return hasSecondletter ? subStringLength : newStrStart;
	}

	#endregion

	//エラーアラート表示
	private void ShowDataErrorAlert()
	{
		// The alert's callback finishes the novel.
		GL.Inst.ShowAlertPopup(MessageStringType.CodeDataErrorTitle, MessageStringType.CodeDataErrorMessage, ErrorAlertCallBack);
	}

	#region ユーザー入力イベント
	/// <summary>
	/// Closes the input panel, then for show=true records Input as the open overlay and opens the
	/// form for the scene mode. Name and territory modes use the in-scene panel with length limits
	/// and a filter from manage data. The user symbol mode opens FlagCreatePopup, which answers
	/// through ChangeUserSymbolCallback.
	/// </summary>
	private void ShowInputUI(bool show)
	{
		m_InputUIParentObj.SetActive(false);

		m_ActiveInput = show ? VNInputType.Input : VNInputType.None;

		if (show)
		{
			switch (m_SceneData.SceneMode)
			{
				case VNSceneMode.InputPlayerName:
					m_InputUI.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.OptNickName);
					m_InputUI.MinCharCount = DM.Inst.ManageData.MinCharNickName;
					m_InputUI.MaxCharCount = DM.Inst.ManageData.MaxCharNickName;
					m_InputUI.FilterText = DM.Inst.ManageData.NameFilterText;
					m_InputUI.DefaultValue = string.Empty;
					m_InputUI.SetUIData();
					m_InputUIParentObj.SetActive(true);
					break;
				case VNSceneMode.InputTerritoryName:
					m_InputUI.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.OptTerritoryName);
					m_InputUI.MinCharCount = DM.Inst.ManageData.MinCharTerrName;
					m_InputUI.MaxCharCount = DM.Inst.ManageData.MaxCharTerrName;
					m_InputUI.FilterText = DM.Inst.ManageData.NameFilterText;
					m_InputUI.DefaultValue = string.Empty;
					m_InputUI.SetUIData();
					m_InputUIParentObj.SetActive(true);
					break;
				case VNSceneMode.InputUserSymbol:
					FlagCreatePopup flagCreatePopup = GL.Inst.PopupMgr.ShowPopup<FlagCreatePopup>();
					flagCreatePopup.m_IsVisualNovel = true;
					flagCreatePopup.m_ChangeUserSymbolCallback = ChangeUserSymbolCallback;
					break;
			}
		}
	}

	/// <summary>
	/// Receives the chosen mark and flag. In debug or replay mode it just continues; otherwise the
	/// choice is sent to the server and VNChangeUserSymbolCallBack decides what happens next.
	/// </summary>
	private void ChangeUserSymbolCallback(int markID, int markColor, int flagID, int flagColor)
	{
		if (m_IsDebugMode || m_IsReplayMode)
		{
			ShowInputUI(false);
			CheckBranchList();

			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.VNChangeUserSymbol(m_SceneData.ID, markID, markColor, flagID, flagColor, VNChangeUserSymbolCallBack);
	}
	#endregion

	#region リワードイベント
	/// <summary>
	/// Queues one reward icon per reward, each starting 0.5 s after the previous one. Icons rise
	/// 150 units from y -50 and are spaced 30 units apart along x from -50. It returns the time
	/// until the last icon ends: three rewards give 0.8 + 0.5 × 2 = 1.8 s, and no rewards give 0.3
	/// s.
	/// </summary>
	private float ShowRewardEffect()
	{
		object[] parameters = null;
		Vector3 startPos = Vector3.zero;
		Vector3 endPos = Vector3.zero;

		Vector3 startScale = new Vector3(1.2f, 1.2f, 1.2f);
		Vector3 endScale = startScale * 1.2f;
		float duration = DURATION_REWARD_EFFECT;
		float durationGap = DURATION_REWARD_EFFECT_GAB;
		
		float yPosGap = TEXT_TOP_GAP;
		float yUpPos = 150f;
		float nextEffectDurationGap = 0f;
		float nextYPosGap = 0f;

		List<VNSceneRewardData> rewardDataList = m_SceneData.GetRewardDataList();

		//他アイコンを避けるために-50fから
		foreach (VNSceneRewardData rewardData in rewardDataList)
		{
			startPos = new Vector3(-50f + nextYPosGap, -50f, 0f);
			endPos = new Vector3(startPos.x, startPos.y + yUpPos, startPos.z);

			//リワードアイコンをエフェクト先にリワード
			parameters = new object[6] { rewardData, startPos, endPos, startScale, endScale, duration };
			GL.Inst.EffectMgr.ShowEffect(null, EffectType.CommonRewardEffect, parameters, nextEffectDurationGap);
			nextEffectDurationGap += durationGap;
			nextYPosGap += yPosGap;
		}

		return duration + durationGap * (rewardDataList.Count - 1);
	}
	#endregion

	#region SceneLog保存・記録
	//選んだ枝のデータを取り、次の画面にいくことを呼ぶ
	private void SaveSceneLog(VNSceneBranchData selectedBranchData)
	{
		//デバッグモード
		if (m_IsDebugMode || m_IsReplayMode)
		{
			// Debug and replay modes move on locally: every listed mode except Finish launches the
			// branch's next scene, and Finish ends the novel.
			switch (m_SceneData.SceneMode)
			{
				case VNSceneMode.MoveNext:
				case VNSceneMode.InputPlayerName:
				case VNSceneMode.InputTerritoryName:
				case VNSceneMode.InputUserSymbol:
				case VNSceneMode.HiddenReward:
					LaunchNextScene(selectedBranchData.NextSceneID);
					break;
				case VNSceneMode.Reward:
					LaunchNextScene(selectedBranchData.NextSceneID);
					break;
				case VNSceneMode.Finish:
					m_VisualNovelScene.FinishVisualNovel(false);
					break;
			}

			return;
		}

		// Stored for VisualNovelSceneLogCallBack, which needs the branch once the server answers.
		m_SelectedBranchData = selectedBranchData;

		GL.Inst.DebugLog(string.Format("VisualNovelUI::SaveSceneLog({0}, {1}, {2})", m_SceneData.ID, m_SelectedBranchData.ID, m_SceneData.SceneMode.ToString()));

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.VisualNovelSceneLog(m_SceneData.ID, m_SelectedBranchData.ID, VisualNovelSceneLogCallBack);
	}

	//選んだ枝のデータを残す
	private void RecordSceneLog(bool isSkip)
	{
		// Adds backlog entries. A normal launch logs the current scene. A skip follows first
		// branches from the current scene and logs each scene it passes, stopping when the next
		// one is the event scene or has an id of 0 or less; the event scene itself is logged when
		// it launches.
		VNSceneData currSceneData = m_SceneData;

		//スキップの時は他のイベントシーンがぶつかるまでCallする
		if (isSkip)
		{
			while (true)
			{
				VNSceneBranchData selectedBranchData = currSceneData.GetFirstBranchData();
				int nextSceneID = selectedBranchData.NextSceneID;

				if (selectedBranchData.NextSceneID != m_NextEventSceneData.ID && nextSceneID > 0)
				{
					currSceneData = m_VisualNovelData.GetSceneData(selectedBranchData.NextSceneID);
					AddSceneLog(currSceneData);
					continue;
				}

				break;
			}
		}
		else
		{
			AddSceneLog(currSceneData);
		}
	}

	/// <summary>
	/// Builds a backlog entry: the speaker is the hero name, or else the narrator character's name,
	/// and the three lines have their placeholders replaced. Once the list passes 100 entries, the
	/// oldest is dropped.
	/// </summary>
	private void AddSceneLog(VNSceneData sceneData)
	{
		VNLogData logData = new VNLogData();

		//ナレーター
		if (!string.IsNullOrEmpty(sceneData.HeroName))
		{
			logData.m_Narrator = DM.Inst.UserInfoData.GetVNReplacedString(sceneData.HeroName);
		}
		else
		{
			VNSceneCharData narraorCharData = sceneData.Narrator;

			if (narraorCharData != null)
			{
				logData.m_Narrator = DM.Inst.UserInfoData.GetVNReplacedString(m_VisualNovelDataMgr.GetCharacterData(narraorCharData.CharacterID).Name);
			}
		}

		//内容
		logData.m_Content1 = DM.Inst.UserInfoData.GetVNReplacedString(sceneData.Content1);
		logData.m_Content2 = DM.Inst.UserInfoData.GetVNReplacedString(sceneData.Content2);
		logData.m_Content3 = DM.Inst.UserInfoData.GetVNReplacedString(sceneData.Content3);

		m_VNLogDataList.Add(logData);

		if (m_VNLogDataList.Count > MAX_LOG_COUNT)
		{
			m_VNLogDataList.RemoveAt(0);
		}
	}

	/// <summary>
	/// Logs a picked branch as a speakerless one-line entry, under the same 100-entry cap.
	/// </summary>
	private void AddBranchSelectLog(VNSceneBranchData branchData)
	{
		//ブランチ選択肢を作る
		VNLogData logData = new VNLogData();

		//内容
		logData.m_Content1 = DM.Inst.UserInfoData.GetVNReplacedString(branchData.Content);

		m_VNLogDataList.Add(logData);

		if (m_VNLogDataList.Count > MAX_LOG_COUNT)
		{
			m_VNLogDataList.RemoveAt(0);
		}
	}
	#endregion

	#region ログ用関数
	/// <summary>
	/// Log row built from the item template. Its Awake fills the speaker and content labels from
	/// m_LogData and sizes the background, so m_LogData and m_StretchXWidth must be set before the
	/// row is activated.
	/// </summary>
	private class VisualNovelLogItemUI : PopupCommonItemUIBase
	{
		private const float GAP_TITLE_AND_TEXT = 5f;
		private const float GAP_TEXT = 3f;

		public VNLogData m_LogData = null;
		private GameObject m_TitleLabelObj = null;
		private GameObject m_ContentsLabelObj = null;
		private UILabel m_TitleLabel = null;
		private UILabel m_ContentsLabel = null;
		private float m_FixHeight = 0f;

		/// <summary>
		/// Row height used for stacking: the measured content height plus 50.
		/// </summary>
		public float FixHeight
		{
			get
			{
				return m_FixHeight + 50f;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			SetUIData();
			DoStretch();
		}

		protected override void FindGameObject()
		{
			base.FindGameObject();

			m_TitleLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/TitleLabel").gameObject;
			m_ContentsLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ContentsLabel").gameObject;

			m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
			m_ContentsLabel = m_ContentsLabelObj.GetComponent<UILabel>();

			// The content label is only a template; SetUIData clones it once per non-empty line.
			m_ContentsLabelObj.SetActive(false);
		}

		protected override void DoStretch()
		{
			base.DoStretch();
			// Content labels leave 200 units of the row width for margins.
			GL.Inst.StretchUIWidget(m_ContentsLabel, m_StretchXWidth - 200f);
		}

		/// <summary>
		/// m_FixHeight tracks how far down the next line goes. With no speaker, the title is hidden
		/// and its height is subtracted, moving the lines up. Then comes a 5-unit gap, and each
		/// non-empty line is cloned below the last, adding its printed height + 3. A speaker with
		/// two 30-high lines gives 5 + 33 + 33 = 71, a 121-high background and a FixHeight of 121.
		/// </summary>
		private void SetUIData()
		{
			m_FixHeight = 0f;

			if (string.IsNullOrEmpty(m_LogData.m_Narrator))
			{
				m_TitleLabelObj.SetActive(false);
				m_FixHeight -= m_TitleLabel.height * m_TitleLabelObj.transform.localScale.y;
			}
			else
			{
				m_TitleLabel.text = m_LogData.m_Narrator;
			}

			m_FixHeight += GAP_TITLE_AND_TEXT;

			GameObject newGO = null;
			UILabel newLabel = null;
			Vector3 pos = Vector3.zero;

			bool hasContent1 = !string.IsNullOrEmpty(m_LogData.m_Content1);
			bool hasContent2 = !string.IsNullOrEmpty(m_LogData.m_Content2);
			bool hasContent3 = !string.IsNullOrEmpty(m_LogData.m_Content3);

			if(hasContent1)
			{
				newGO = GameObject.Instantiate(m_ContentsLabelObj);
				newGO.transform.parent = m_ContentsLabelObj.transform.parent;

				//位置の「最下段」をみて、はみ出なかったらHeight値とする
				pos = m_ContentsLabelObj.transform.localPosition;

				pos.y -= m_FixHeight;
				newGO.transform.localPosition = pos;
				newLabel = newGO.GetComponent<UILabel>();
				newLabel.text = m_LogData.m_Content1;
				newGO.SetActive(true);
				m_FixHeight += newLabel.printedSize.y * m_ContentsLabelObj.transform.localScale.y + GAP_TEXT;
			}

			if (hasContent2)
			{
				newGO = GameObject.Instantiate(m_ContentsLabelObj);
				newGO.transform.parent = m_ContentsLabelObj.transform.parent;
				//位置の「最下段」をみて、はみ出なかったらHeight値とする
				pos = m_ContentsLabelObj.transform.localPosition;
				pos.y -= m_FixHeight;
				newGO.transform.localPosition = pos;
				newLabel = newGO.GetComponent<UILabel>();
				newLabel.text = m_LogData.m_Content2;
				newGO.SetActive(true);
				m_FixHeight += newLabel.printedSize.y * m_ContentsLabelObj.transform.localScale.y + GAP_TEXT;
			}

			if (hasContent3)
			{
				newGO = GameObject.Instantiate(m_ContentsLabelObj);
				newGO.transform.parent = m_ContentsLabelObj.transform.parent;
				//位置の「最下段」をみて、はみ出なかったらHeight値とする
				pos = m_ContentsLabelObj.transform.localPosition;
				pos.y -= m_FixHeight;
				newGO.transform.localPosition = pos;
				newLabel = newGO.GetComponent<UILabel>();
				newLabel.text = m_LogData.m_Content3;
				newGO.SetActive(true);
				m_FixHeight += newLabel.printedSize.y * m_ContentsLabelObj.transform.localScale.y + GAP_TEXT;
			}

			GL.Inst.StretchUIWidget(m_BGSprite, m_StretchXWidth, m_FixHeight + 50f);
		}
	}
	#endregion

	#region ログリスト・スキップ背景
	/// <summary>
	/// Stacks one row per entry, oldest first, each lower by the previous rows' FixHeight; because
	/// currentHeight starts at the template's y, the first row lands at y 0. After resetting the
	/// scroll, if the content is taller than the clip area, the panel scrolls by the excess + 10 so
	/// the newest rows show: 1500 of content in a 600 clip scrolls 910.
	/// </summary>
	private void SetLogListItem()
	{
		GameObject newGO = null;
		Vector3 newObjectPos = Vector3.zero;
		VisualNovelLogItemUI newScript = null;
		float currentHeight = 0f;
		currentHeight = m_LogItemSrcObj.transform.localPosition.y;

		for (int i = 0; i < m_VNLogDataList.Count; i++)
		{
			newGO = GameObject.Instantiate(m_LogItemSrcObj);
			newGO.transform.parent = m_LogItemSrcObj.transform.parent;
			newGO.SetActive(false);
			newObjectPos = m_LogItemSrcObj.transform.localPosition;
			newObjectPos.y -= currentHeight;
			newGO.transform.localPosition = newObjectPos;
			newScript = newGO.AddComponent<VisualNovelLogItemUI>();
			newScript.m_StretchXWidth = m_LogPanel.baseClipRegion.z;
			newScript.m_LogData = m_VNLogDataList[i];
			newGO.SetActive(true);
			currentHeight += newScript.FixHeight;
		}

		//位置固定
		m_LogDraggablePanel.ResetPosition();

		//最初の位置固定、終わり部分修正
		Vector4 clipRegion = m_LogPanel.baseClipRegion;
		Vector3 baseObjectPos = NGUIMath.CalculateAbsoluteWidgetBounds(m_LogPanelObj.transform).size;
		float diffHeight = baseObjectPos.y - clipRegion.w + 10f; //10fはアイテムの隙間

		if (diffHeight > 0)
		{
			m_LogDraggablePanel.MoveRelative(new Vector3(0f, diffHeight, 0f));
		}
	}

	private void ClearLogListItem()
	{
		GL.Inst.DestroyChildren(m_LogPanelObj.transform);
	}

	//飛ばす時の場面再設置
	private void SetSkipSceneBG()
	{
		// Walks the same first-branch chain as a skip and keeps the last skipped scene with a
		// background (checked first) or a map. The screen after the skip then shows the setting
		// those scenes would have left. Depth restarts at 0, and the map is applied without tweens
		// or a callback.
		VNSceneData currSceneData = m_SceneData;
		VNSceneData lastBGSceneData = null;
		SkipSceneType skipType = SkipSceneType.None;

		while (true)
		{
			VNSceneBranchData selectedBranchData = currSceneData.GetFirstBranchData();
			int nextSceneID = selectedBranchData.NextSceneID;

			if (selectedBranchData.NextSceneID != m_NextEventSceneData.ID && nextSceneID > 0)
			{
				currSceneData = m_VisualNovelData.GetSceneData(selectedBranchData.NextSceneID);

				if (!string.IsNullOrEmpty(currSceneData.BGSprite))
				{
					lastBGSceneData = currSceneData;
					skipType = SkipSceneType.BG;
				}
				else if (!string.IsNullOrEmpty(currSceneData.MapBGSprite))
				{
					lastBGSceneData = currSceneData;
					skipType = SkipSceneType.Map;
				}

				continue;
			}

			break;
		}

		m_CurrentDepth = 0;


		if (skipType == SkipSceneType.BG)
		{
			SetBGTexture(lastBGSceneData);
		}
		else if (skipType == SkipSceneType.Map)
		{
			SetMapBGTexture(lastBGSceneData, true, false);
		}
	}
	#endregion

	#region ボタンハンドラ
	/// <summary>
	/// Handler for a tap on the text box. It is ignored during the slide-in or for auto-advancing
	/// scenes; input scenes open their form, and the rest go to CheckBranchList.
	/// </summary>
	private void OnNextBtnClick()
	{
		//演出中はできない
		if (m_ShowingContents || m_SceneData.IsAutoNext)
		{
			return;
		}

		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		switch (m_SceneData.SceneMode)
		{
			case VNSceneMode.MoveNext:
			case VNSceneMode.HiddenReward:
				CheckBranchList();
				break;
			case VNSceneMode.Reward:
				CheckBranchList();
				break;
			case VNSceneMode.InputPlayerName:
			case VNSceneMode.InputTerritoryName:
			case VNSceneMode.InputUserSymbol:
				ShowInputUI(true);
				break;
			case VNSceneMode.Finish:
				CheckBranchList();
				break;
		}
	}

	/// <summary>
	/// Replay version of Next: every scene mode goes straight to CheckBranchList.
	/// </summary>
	private void OnNextBtnClickForReplay()
	{
		//演出中はできない
		if (m_ShowingContents || m_SceneData.IsAutoNext)
		{
			return;
		}

		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		CheckBranchList();
	}

	/// <summary>
	/// Skips to the next event scene. It is ignored during the slide-in and stops scene sounds; on
	/// the event scene itself it behaves as Next. Otherwise it logs the skipped scenes, restores
	/// their last background, then launches the event scene.
	/// </summary>
	private void OnSkipBtnClick()
	{
		//演出中はできない
		if (m_ShowingContents)
		{
			return;
		}

		ClearEffetSound();

		if (m_SceneData == m_NextEventSceneData)
		{
			OnNextBtnClick();
		}
		else
		{
			GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

			RecordSceneLog(true);
			SetSkipSceneBG();
			LaunchNextScene(m_NextEventSceneData.ID);
		}
	}

	/// <summary>
	/// Same as OnSkipBtnClick but without SetSkipSceneBG, and with the replay Next on the event
	/// scene.
	/// </summary>
	private void OnSkipBtnClickForReplay()
	{
		//演出中はできない
		if (m_ShowingContents)
		{
			return;
		}

		ClearEffetSound();

		if (m_SceneData == m_NextEventSceneData)
		{
			OnNextBtnClickForReplay();
		}
		else
		{
			GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

			RecordSceneLog(true);
			LaunchNextScene(m_NextEventSceneData.ID);
		}
	}

	/// <summary>
	/// The FG sprite is active only while typing, so a tap on it finishes the text at once and, for
	/// auto scenes, starts the advance timer.
	/// </summary>
	private void OnFGSpriteClick()
	{
		//演出短縮
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
		EndTypeAnim();
	}

	private void OnOutBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
		// Only reachable in debug or replay mode, because the Out button is shown only then.
		m_VisualNovelScene.FinishVisualNovel(false);
	}

	/// <summary>
	/// Opens the backlog: hides the overlay recorded in m_ActiveInput along with the text box and
	/// buttons, then builds the rows.
	/// </summary>
	private void OnLogBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		HideSubInputUI(true);

		m_LogParentObj.SetActive(true);
		m_LogCloseBtnObj.SetActive(true);
		SetLogSubUI(false);

		SetLogListItem();
	}

	/// <summary>
	/// Reverses OnLogBtnClick: destroys the rows, shows the text box and buttons again and restores
	/// the recorded overlay.
	/// </summary>
	private void OnLogCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		ClearLogListItem();

		m_LogParentObj.SetActive(false);
		m_LogCloseBtnObj.SetActive(false);
		SetLogSubUI(true);

		HideSubInputUI(false);
	}

	/// <summary>
	/// Opens a feedback popup. Its hidden payload is JSON with the novel id, scene id, user id and
	/// language, and its visible text is the scene's non-empty lines, each ending in a newline.
	/// </summary>
	private void OnCommentBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		CustomerMessagePopup popup = GL.Inst.PopupMgr.ShowPopup<CustomerMessagePopup>();
		Dictionary<string, object> params1 = new Dictionary<string, object>();
		params1.Add("VNID", m_VisualNovelData.ID);
		params1.Add("SceneID", m_SceneData.ID);
		params1.Add("UserID", DM.Inst.UserInfoData.UserID);
		params1.Add("Lang", DM.Inst.ConfigData.LanguageCode);
		popup.m_Title = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.VNComment);
		popup.m_Tip = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.VNCommentTip);
		popup.m_HideContents = JsonUtil.JsonSerialize(params1);
		StringBuilder sb = new StringBuilder();
		if(!string.IsNullOrEmpty(m_SceneData.Content1))
		{
			sb.AppendFormat("{0}\n", m_SceneData.Content1);
		}
		
		if(!string.IsNullOrEmpty(m_SceneData.Content2))
		{
			sb.AppendFormat("{0}\n", m_SceneData.Content2);
		}
		
		if(!string.IsNullOrEmpty(m_SceneData.Content3))
		{
			sb.AppendFormat("{0}\n", m_SceneData.Content3);
		}

		popup.m_Contents = sb.ToString();
		popup.m_TipContents = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.VNReportDescription);
		popup.m_PopupType = CustomerMessagePopupType.VNovel;
	}
	#endregion

	#region サブUI設定
	/// <summary>
	/// Only the overlay named by m_ActiveInput is touched; with None, nothing changes.
	/// </summary>
	private void HideSubInputUI(bool isHide)
	{
		switch (m_ActiveInput)
		{
			case VNInputType.Input:
				m_InputUIParentObj.SetActive(!isHide);
				break;
			case VNInputType.Branch:
				m_BranchesParentObj.SetActive(!isHide);
				m_ToggleBtnObj.SetActive(!isHide);
				break;
		}
	}

	/// <summary>
	/// Hiding also removes the profile character; the Out button is shown only in debug or replay
	/// mode.
	/// </summary>
	private void SetSubUI(bool isShow)
	{
		if (!isShow)
		{
			RemoveCharacter();
		}

		m_ContentsParentObj.SetActive(isShow);
		bool isOn = isShow;
		m_SkipBtnObj.SetActive(isOn);
		m_LogBtnObj.SetActive(isOn);
		m_CommentBtnObj.SetActive(isOn);
		m_OutBtnObj.SetActive(isOn && (m_IsDebugMode || m_IsReplayMode));
	}

	/// <summary>
	/// Also toggles the profile character parent, which SetSubUI leaves alone, so the log view
	/// covers the whole scene.
	/// </summary>
	private void SetLogSubUI(bool isShow)
	{
		m_CharacterParentObj.SetActive(isShow);
		m_ContentsParentObj.SetActive(isShow);
		m_SkipBtnObj.SetActive(isShow);
		m_LogBtnObj.SetActive(isShow);
		m_CommentBtnObj.SetActive(isShow);
		m_OutBtnObj.SetActive(isShow && (m_IsDebugMode || m_IsReplayMode));
	}
	#endregion

	#region コールバック
	/// <summary>
	/// Handles the nickname answer once CheckNTCommonCBData accepts it. 0 closes the input and
	/// continues; 1 and 2 show alerts and leave the input open for another try; 3's alert callback
	/// continues the story; any other code gets a generic alert.
	/// </summary>
	private void VNChangeNickNameCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			//ローディングポップアップ非表示
			GL.Inst.HideLoadingPopup();

			VNChangeNickNameCBData retData = cbData as VNChangeNickNameCBData;

			switch (retData.ChangeResCode)
			{
				case 0: //成功
					ShowInputUI(false);
					CheckBranchList();
					break;
				case 1: //削除済み・中断中
					GL.Inst.ShowAlertPopup(MessageStringType.AlreadyExistedNickTitle, MessageStringType.AlreadyExistedNickMessage);
					break;
				case 2: //入力フォーム違反
					GL.Inst.ShowAlertPopup(MessageStringType.InvalidInputTitle, MessageStringType.InvalidInputMessage);
					break;
				case 3: //対象なし
					GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, InvalidVNAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// Territory name answer: 0 continues, 1 is an input alert, 2 is an alert whose callback
	/// continues, and anything else gets a generic alert.
	/// </summary>
	private void VNChangeTerrNameCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			//ローディングポップアップ非表示
			GL.Inst.HideLoadingPopup();

			VNChangeTerrNameCBData retData = cbData as VNChangeTerrNameCBData;

			switch (retData.ChangeResCode)
			{
				case 0: //成功
					ShowInputUI(false);
					CheckBranchList();
					break;
				case 1: //入力フォーム違反
					GL.Inst.ShowAlertPopup(MessageStringType.InvalidInputTitle, MessageStringType.InvalidInputMessage);
					break;
				case 2: //対象なし
					GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, InvalidVNAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// User symbol answer, with the same code meanings as the territory name.
	/// </summary>
	private void VNChangeUserSymbolCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			//ローディングポップアップ非表示
			GL.Inst.HideLoadingPopup();

			VNChangeUserSymbolCBData retData = cbData as VNChangeUserSymbolCBData;

			switch (retData.ChangeResCode)
			{
				case 0: //成功
					ShowInputUI(false);
					CheckBranchList();
					break;
				case 1: //入力フォーム違反
					GL.Inst.ShowAlertPopup(MessageStringType.InvalidInputTitle, MessageStringType.InvalidInputMessage);
					break;
				case 2: //対象なし
					GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, InvalidVNAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// Continues after a scene log request. On success it keeps HiredLogID and, by mode, launches
	/// the chosen branch's next scene. For Reward it first applies the rewards, starts the heroine
	/// check and waits for the icons; for Finish it reports quest progress and finishes in
	/// QuestProgressOrderCallBack. Code 2 moves on as on success, and code 1 alerts and ends the
	/// novel.
	/// </summary>
	private void VisualNovelSceneLogCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			//VNSceneLog回答データ変換
			VisualNovelSceneLogCBData retData = cbData as VisualNovelSceneLogCBData;

			if (retData.SceneLogResCode == 0)
			{
				m_HiredLogID = retData.HiredLogID;

				switch (m_SceneData.SceneMode)
				{
					case VNSceneMode.MoveNext:
					case VNSceneMode.InputPlayerName:
					case VNSceneMode.InputTerritoryName:
					case VNSceneMode.InputUserSymbol:
					case VNSceneMode.HiddenReward:
						GL.Inst.HideLoadingPopup();
						LaunchNextScene(m_SelectedBranchData.NextSceneID);
						break;
					case VNSceneMode.Reward:
						DM.Inst.UserInfoData.ExtractCommonRewardData(m_SceneData.GetCommonRewardDataList());
						CheckRewardGetHeroine();
						StartCoroutine(DelayLaunchNextScene(m_SelectedBranchData.NextSceneID));
						break;
					case VNSceneMode.Finish:
						GL.Inst.HttpNetMgr.QuestProgressOrder(m_VisualNovelDataMgr.CurrUserQuestData.OrderedID, QuestProgressType.Ordered, QuestProgressOrderCallBack);
						break;
				}
			}
			else
			{
				switch (retData.SceneLogResCode)
				{
					case 1:
						GL.Inst.ShowAlertPopup(MessageStringType.AlreadyExistedTitle, MessageStringType.AlreadyExistedMessage, ErrorAlertCallBack);
						break;
					case 2:
						GL.Inst.HideLoadingPopup();
						LaunchNextScene(m_SelectedBranchData.NextSceneID);
						break;
					default:
						GL.Inst.ShowNoResCodeAlertPopup();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Quest progress answer: 0 finishes the novel, 1 shows an alert whose callback also finishes
	/// it, and anything else gets a generic alert.
	/// </summary>
	private void QuestProgressOrderCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			//QuestProgress回答データ変換
			QuestProgressOrderCBData retData = cbData as QuestProgressOrderCBData;

			switch (retData.QuestResCode)
			{
				case 0:
					m_VisualNovelScene.FinishVisualNovel(false);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	//警告ウィンドウの返答
	private void InvalidVNAlertCallBack(bool ok)
	{
		//戻る
		ShowInputUI(false);
		// The reply is ignored; the story continues past the input.
		CheckBranchList();
	}

	private void ErrorAlertCallBack(bool ok)
	{
		m_VisualNovelScene.FinishVisualNovel(false);
	}
	#endregion

	#region 英雄獲得チェック
	/// <summary>
	/// Skipped when GL.Inst.IsKakao is true.
	/// </summary>
	private void CheckRewardGetHeroine()
	{
		if (GL.Inst.IsKakao)
		{
			return;
		}

		StartCoroutine(ShowRewardGetHeroine());
	}

	/// <summary>
	/// Waits 0.5 s per reward, then, for each hero card reward whose hero has the NPC or Unique
	/// section, calls the share with the stored hired log id.
	/// </summary>
	private IEnumerator ShowRewardGetHeroine()
	{
		List<VNSceneRewardData> rewardDataList = m_SceneData.GetRewardDataList();

		yield return new WaitForSeconds(DURATION_REWARD_EFFECT_GAB * rewardDataList.Count);

		foreach (VNSceneRewardData rewardData in rewardDataList)
		{
			switch (rewardData.RewardType)
			{
				case QuestRewardType.TakeHeroCard:
				case QuestRewardType.ExchangeHeroCard:
					{
						HeroUnitData gotHeroinUnitData = DM.Inst.GetHeroUnitData(rewardData.RewardTarget);

						//NPCか固有神なら
						if (gotHeroinUnitData.HasComingSection(HeroSectionType.NPC) || gotHeroinUnitData.HasComingSection(HeroSectionType.Unique))
						{
							DM.Inst.FacebookShare(FacebookShareType.GetHeroine, gotHeroinUnitData, m_HiredLogID);
						}
					}
					break;
			}
		}
	}
	#endregion

	#region サブUI演出
	/// <summary>
	/// Moves the text box between its default position and one box-height below it; isShow picks
	/// the direction, and the line texts are cleared first. Without animation it jumps there and,
	/// when showing, builds the content at once. With animation it sets m_ShowingContents, and when
	/// showing, a 0.2 s tween calls ShowVNContent at the end.
	/// </summary>
	private void ShowContentsUI(bool isShow, bool isAnimation)
	{
		Vector3 showContentDefaultPos = m_ContentDefaultPos;
		showContentDefaultPos.y -= m_ContentBGSprite.height;

		Vector3 showCharPos = m_CharacterParentObj.transform.localPosition;
		showCharPos.y += m_ContentBGSprite.height * (isShow ? 1 : -1);

		Vector3 fromPos = isShow ? showContentDefaultPos : m_ContentDefaultPos;
		Vector3 toPos = isShow ? m_ContentDefaultPos : showContentDefaultPos;

		m_Content01Label.text = string.Empty;
		m_Content02Label.text = string.Empty;
		m_Content03Label.text = string.Empty;

		if (!isAnimation)
		{
			m_ContentsParentObj.transform.localPosition = toPos;

			if (isShow)
			{
				ShowVNContent();
			}
		}
		else
		{
			m_ShowingContents = true;
			TweenPosition tween = m_ContentsParentObj.AddComponent<TweenPosition>();
			tween.from = fromPos;
			tween.to = toPos;
			tween.method = UITweener.Method.EaseOut;
			tween.duration = TEXT_SHOW_DURATION;
			tween.useFixedUpdate = true;

			if (isShow)
			{
				tween.eventReceiver = this.gameObject;
				tween.callWhenFinished = "ShowVNContent";
			}
		}
	}

	private void ShowVNContent()
	{
		SetVNUIData();
	}
	#endregion

	#region 背景エフェクト
	/// <summary>
	/// Type 1 shakes the background vertically toward 10% of its height, and type 2 horizontally
	/// toward 10% of its width, over 1 s with a damped curve ending at 0. Other values, and scenes
	/// without a background, do nothing. Any earlier position tween is removed first.
	/// </summary>
	private void ShowBGEffect()
	{
		if (string.IsNullOrEmpty(m_SceneData.BGSprite) || m_SceneData.BGEffectType == 0)
		{
			return;
		}

		Vector3 objPos = m_BGTextureObj.transform.localPosition;
		float duration = 1f;

		TweenPosition tween = m_BGTextureObj.GetComponent<TweenPosition>();

		if (tween != null)
		{
			GameObject.Destroy(tween);
		}

		switch (m_SceneData.BGEffectType)
		{
			case 1:
				TweenPosition defaultYTween = m_BGTextureObj.AddComponent<TweenPosition>();
				defaultYTween.from = objPos;
				Vector3 toPosY = objPos;
				toPosY.y = m_BGTexture.height * 0.1f;
				defaultYTween.to = toPosY;
				defaultYTween.duration = duration;
				defaultYTween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f), new Keyframe(0.4f, -0.7f), new Keyframe(0.6f, 0.5f), new Keyframe(0.8f, -0.3f), new Keyframe(1f, 0f));
				defaultYTween.useFixedUpdate = true;
				break;
			case 2:
				TweenPosition defaultXTween = m_BGTextureObj.AddComponent<TweenPosition>();
				defaultXTween.from = objPos;
				Vector3 toPosX = objPos;
				toPosX.x = m_BGTexture.width * 0.1f;
				defaultXTween.to = toPosX;
				defaultXTween.duration = duration;
				defaultXTween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f), new Keyframe(0.4f, -0.7f), new Keyframe(0.6f, 0.5f), new Keyframe(0.8f, -0.3f), new Keyframe(1f, 0f));
				defaultXTween.useFixedUpdate = true;
				break;
		}
	}
	#endregion

	#region テキストエフェクト
	/// <summary>
	/// Stops all scene sounds and clears the remembered effect sounds before a skip.
	/// </summary>
	private void ClearEffetSound()
	{
		GL.Inst.SoundMgr.StopAllSceneSound(false);
		m_PreviousEffectSoundList.Clear();
	}

	/// <summary>
	/// Shakes the text box from its fixed position for 0.5 s: type 1 dips vertically by up to 30
	/// units, and type 2 sways horizontally by up to 15.
	/// </summary>
	private void ShowTextEffect(int textEffectType)
	{
		Vector3 objPos = m_ContentFixPos;
		float duration = 0.5f;

		TweenPosition tween = m_ContentsParentObj.GetComponent<TweenPosition>();

		if (tween != null)
		{
			GameObject.Destroy(tween);
		}

		switch (textEffectType)
		{
			case 1:
				TweenPosition defaultYTween = m_ContentsParentObj.AddComponent<TweenPosition>();
				defaultYTween.from = objPos;
				Vector3 toPosY = objPos;
				toPosY.y += TEXT_TOP_GAP;
				defaultYTween.to = toPosY;
				defaultYTween.duration = duration;
				defaultYTween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, -1f), new Keyframe(0.4f, 0f), new Keyframe(0.6f, -0.5f), new Keyframe(0.8f, 0f), new Keyframe(1f, 0f));
				defaultYTween.useFixedUpdate = true;
				break;
			case 2:
				TweenPosition defaultXTween = m_ContentsParentObj.AddComponent<TweenPosition>();
				defaultXTween.from = objPos;
				Vector3 toPosX = objPos;
				toPosX.x += TEXT_LINE_GAP;
				defaultXTween.to = toPosX;
				defaultXTween.duration = duration;
				defaultXTween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f), new Keyframe(0.4f, -0.7f), new Keyframe(0.6f, 0.5f), new Keyframe(0.8f, -0.3f), new Keyframe(1f, 0f));
				defaultXTween.useFixedUpdate = true;
				break;
		}
	}
	#endregion

	#region リワードエフェクト
	/// <summary>
	/// For Reward scenes it starts the icons and holds m_IsShowingEffect until their total time
	/// passes (two rewards give 1.3 s); other scenes clear the flag.
	/// </summary>
	private void CallRewardEffect()
	{
		if (m_SceneData.SceneMode == VNSceneMode.Reward)
		{
			//遷移をロックして、リワード終了後に遷移できるように
			m_IsShowingEffect = true;
			StartCoroutine(ShowEffectEndCall(ShowRewardEffect()));
		}
		else
		{
			m_IsShowingEffect = false;
		}
	}

	private IEnumerator ShowEffectEndCall(float delay)
	{
		yield return new WaitForSeconds(delay);
		//読み込み終了
		m_IsShowingEffect = false;
	}

	/// <summary>
	/// Checks once per frame until the reward icons finish, then hides the loading popup and
	/// launches the scene. StopCoroutine() cancels a pending auto-advance so it cannot launch a
	/// scene as well.
	/// </summary>
	private IEnumerator DelayLaunchNextScene(int sceneID)
	{
		StopCoroutine();
		//読み込み終了まで放置
		while (m_IsShowingEffect)
		{
			yield return null;
		}

		GL.Inst.HideLoadingPopup();
		LaunchNextScene(sceneID);
	}
	#endregion
}
