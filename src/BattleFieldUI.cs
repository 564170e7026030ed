/*
 * Plays back a recorded battle log as an animated replay in an NGUI scene. Start caches the child
 * objects, adds the corps, board and weather components, and fills in the result text and the
 * looping sword and smoke clones. Each press of the start button runs StartBattlePhase, a
 * coroutine that moves from one entry of the round list to the next. It shows a center clash
 * effect, strategy cards and per-strategy sub-effects, animates the round number and unit counts,
 * then chains into the next pair. The effect queues keep spawned clones in creation order, so
 * tween finish callbacks, which take no arguments, destroy the right object by dequeuing. The
 * pause button sets Time.timeScale, which freezes waits and most tweens; after the last round the
 * result fades in and the start button becomes a replay that resets to the first round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Single MonoBehaviour that owns the whole replay; at runtime it adds BattleCorpsManager,
/// BattleBoardManager and BattleFieldWeatherUI components and drives them from its own coroutines
/// and tween callbacks.
/// </summary>
public class BattleFieldUI : MonoBehaviour
{
	/// <summary>
	/// Base NGUI depth for the center clash effect, whose FG child gets this plus one; sub-effects
	/// stack above it in steps of EFFECT_DEPTH_GAP.
	/// </summary>
	private const int DEFAULT_EFFECT_DEPTH = 100;
	/// <summary>
	/// Depth step between stacked sub-effects. Each one uses depth, depth+1 (FG), depth+2 (shout
	/// background) and depth+3 (shout label), so a step of 10 leaves room. AddSub2ShowEffect also
	/// reuses it as a 10-degree tilt.
	/// </summary>
	private const int EFFECT_DEPTH_GAP = 10;

	/// <summary>
	/// Base seconds of the per-round interpolation loop, before EFFECT_TIME_GAP is added for each
	/// shown strategy.
	/// </summary>
	private const float DEFAULT_EVENT_TIME = 3.0f;
	private const float APPEND_EVENT_TIME = 2.0f;
	/// <summary>
	/// Seconds between successive sub-effects and between the steps of the gate-break sequence; it
	/// is also added to the round length for each shown strategy.
	/// </summary>
	private const float EFFECT_TIME_GAP = 2.0f;
	/// <summary>
	/// Seconds a sub-effect stays fully visible before HideSubEffect starts its fade-out tweens.
	/// </summary>
	private const float EFFECT_HIDE_GAP = 2.0f;

	public enum Side
	{
		Right,
		Left
	}

	/// <summary>
	/// Not assigned in this class; used for the scene changes from the movie and close buttons.
	/// </summary>
	public BattleFieldScene m_BattleScene;
	public Camera m_BattleCamera;           		// 배틀필드 카메라

	// 버튼
	private GameObject m_MovieBtnObj;				// MovieBtn
	private GameObject m_LogBtnObj;				// LogBtn
	private GameObject m_CloseBtnObj;				// CloseBtn

	// 배틀 필드
	private GameObject m_BattleFieldObj;			// BattleField

    private GameObject m_BattleCenterObj;			// Center
    private GameObject m_BattleLeftSideObj;		// LeftSide
    private GameObject m_BattleRightSideObj;		// RightSide
    private GameObject m_CorpsProfileObj;			// CorpsProfileUI
    private GameObject m_BattleEffectSpriteObj;   // BattleEffectSprite
    private GameObject m_BattleSubEffectSpriteObj;// BattleSubEffectSprite

    // 테마별 라운드 정보
    private GameObject m_RoundLabelObj;			// TitleLabel

    // 테마별 필드 정보
    private GameObject m_StateObj;				// State
    private GameObject m_StateWeatherSpriteObj;	// WeatherSprite
    private GameObject m_StateFieldSpriteObj;		// FieldSprite

    // 배경
    private GameObject m_BattleBGParentObj;		// BGParent
    private GameObject m_BattleBGTextureObj;		// BattleBG
    private GameObject m_BattleBoardBGSpriteObj;	// BGSprite

    // 배틀 결과
    private GameObject m_BattleResultUIObj;		// ResultUI
    private GameObject m_BattleResultBGTextureObj;// BGTexture
    private GameObject m_BattleResultLabelObj;	// TitleLabel

    //버튼 UI
    private GameObject m_ButtonUIObj;				// ButtonUI
    private GameObject m_StartBtnObj;				// StartBtn
    private GameObject m_StartBtnLabelObj;		// ButtonLabel
	private GameObject m_PauseBtnObj;				// PauseBtn
	private GameObject m_PausePauseSpriteObj;		// PauseSprite
	private GameObject m_PausePlaySpriteObj;		// PlaySprite

    // 배틀 이펙트
    private GameObject m_EffectUIObj;				// EffectUI
    private GameObject m_EffectParentObj;			// EffectParent
    private GameObject m_BattleEffectSrcObj;		// BattleEffect
    private GameObject m_SmokeSpriteSrcObj;		// SmokeSprite
    private GameObject m_EffectSpriteObj;			// EffectSprite
    private GameObject m_Effect2SpriteObj;		// Effect2Sprite
    private GameObject m_Effect3SpriteObj;		// Effect3Sprite

    // 테마별 라운드 정보
    private UILabel m_RoundLabel;

    // 테마별 필드 정보
    private UISprite m_StateWeatherSprite;
    private UISprite m_StateFieldSprite;

    // 배경
    private UISprite m_BattleBoardBGSprite;

    // 배틀 결과
    private UITexture m_BattleResultBGTexture;
    private UILabel m_BattleResultLabel;

    //버튼 UI
    private UILabel m_StartBtnLabel;

    // 배틀 로그 데이터
    private BattleLogInfoData m_BattleLogInfoData;

    // 배틀 대형 매니저
    private BattleCorpsManager m_LeftCorpsManager;
    private BattleCorpsManager m_RightCorpsManager;

    // 배틀 보드 매니저
    private BattleBoardManager m_BattleBoardManager;

    // 배틀 필드 날씨 UI
    private BattleFieldWeatherUI m_BattleFieldWeatherUI;

    // 라운드
    private List<int> m_RoundList;
    /// <summary>
    /// Position in m_RoundList of the round on screen. A phase plays from entry m_RoundIndex to
    /// entry m_RoundIndex + 1, so a replay needs at least two entries.
    /// </summary>
    private int m_RoundIndex;
    /// <summary>
    /// Index of the last entry in BattleLogList; caps the target round number of the final phase.
    /// </summary>
    private int m_LastTurnIndex;

    // 배틀 이펙트 큐
    private Queue<GameObject> m_BattleEffectQueue;
	/// <summary>
	/// Sub-effects waiting for their show tween to finish. HideSubEffect takes the front one, which
	/// relies on their finish times running in creation order.
	/// </summary>
	private Queue<GameObject> m_BattleSubEffectQueue;
	/// <summary>
	/// Sub-effects already fading out; DestorySubSelfAfterHide destroys them front-first.
	/// </summary>
	private Queue<GameObject> m_BattleDestorySubEffectQueue;

	// 전략 카드 표시 리스트
	private List<BattleLogInfoData.BattleRoundData.StrategyData> m_CurStrategyDataList;

	// 배틀필드에서 서브 이벤트(중앙 모션)의 위치
	private float[,] m_SubEffectPos;

	// 칼부림 이벤트 위치
	private float[,] m_SwordEffectPos;

	// 칼부림 이벤트의 딜레이
	private float[] m_SwordEffectDelay;

	// 연기 파편 이펙트 위치
	private float[,] m_SmokeEffectPos;

	// 연기 파편 이펙트의 딜레이
	private float[] m_SmokeEffectDelay;

	// 이펙트 순서
	private int[] m_EffectSeq;
	/// <summary>
	/// Running counter into m_EffectSeq, always used modulo its length, so it can keep growing.
	/// </summary>
	private int m_CurEffectSeq;

	// SFXEffect 리스트
	private List<GameObject> m_SFXEffectList;

    /// <summary>
    /// True once a gate-break round has played in this replay; later phases then pick the id 100
    /// clash effect. Only SetReset clears it.
    /// </summary>
    private bool m_IsBrokenGate;

    // 애니메이션 체크 변수
    private bool m_IsAnimation;

    /// <summary>
    /// Result fade tweens are kept so that ShowBattleResult can remove them before adding fresh
    /// ones on each replay.
    /// </summary>
    private TweenAlpha m_ResultAnimation;
    private TweenAlpha m_ResultAnimation2;

    /// <summary>
    /// The background currently shown and, during a crossfade, the one fading in; FinishBGUpdate
    /// promotes the second to the first.
    /// </summary>
    private UITexture m_CurrBGTexture;
    private UITexture m_NewBGTexture;


	/// <summary>
	/// Order matters here. FindGameObjects fills the references every later step reads, and
	/// DoStretch and SetInitUIData need the cached widgets. SetUIData reads m_RoundList[0] and
	/// creates the managers, and SetBattleEffect clones the sword and smoke templates under the
	/// effect parent.
	/// </summary>
	void Start()
	{
		// 데이터 초기화
		m_BattleLogInfoData = DM.Inst.BattleLogInfoData;

        //전투 로그가 없다면 재설정!
        m_BattleLogInfoData.CheckResetBattleData();

        // Round numbers to visit in order; each phase animates from one entry to the next.
        m_RoundList = m_BattleLogInfoData == null ? null : m_BattleLogInfoData.GetBattleRoundIndexList();
        m_RoundIndex = 0;
        m_LastTurnIndex = m_BattleLogInfoData.BattleLogList.Count - 1;
		m_BattleEffectQueue = new Queue<GameObject>();
		m_BattleSubEffectQueue = new Queue<GameObject>();
		m_BattleDestorySubEffectQueue = new Queue<GameObject>();
		m_CurStrategyDataList = new List<BattleLogInfoData.BattleRoundData.StrategyData>();
		// Five x/y rows for sub-effects; a side's n-th effect in a round uses row n mod 5.
		m_SubEffectPos = new float[,] { { 280f, 30f }, { 240f, -40 }, { 245f, -125 }, { 230f, 10 }, { 260, 100 } };
		// Six sword clones are placed once at these points. Each row's tweens are delayed by the
		// matching entry of m_SwordEffectDelay, and the smoke tables below pair up the same way.
		m_SwordEffectPos = new float[,] { { -93, 160 }, { 110, 140 }, { 280, 8 }, { 70, -125 }, { -175, -120 }, { -260, -25 } };
		m_SwordEffectDelay = new float[] { 0, 1, 0.5f, 1.4f, 0.8f, 0.3f };
		m_SmokeEffectPos = new float[,] { { -105, 135 }, { 115, 125 }, { 255, 35 }, { 235, -105 }, { 85, -100 }, { 12, -110 }, { -160, -110 }, { -215, -121 }, { -265, -20 }, { -255, 120 } };
		m_SmokeEffectDelay = new float[] { 0.2f, 1.5f, 0.8f, 0.6f, 0.4f, 2.0f, 1.3f, 0.8f, 0.4f, 2.3f };
		// Order in which the three SFX sprites (m_SFXEffectList indices 0 to 2) play in the
		// repeating cycle.
		m_EffectSeq = new int[] { 0, 1, 2, 1, 0, 2, 1, 0, 2, 1 };
		// The int overload of Random.Range excludes the upper bound, so the cycle starts at an
		// index from 0 to 8.
		m_CurEffectSeq = UnityEngine.Random.Range(0, m_EffectSeq.Length - 1);

        //성문 파괴 상태 아님
        m_IsBrokenGate = false;

        // Blocks start-button clicks while a phase chain runs. StartBattlePhase sets it; the final
        // round or SetReset clears it.
        m_IsAnimation = false;

        this.FindGameObjects();

        this.DoStretch();

        this.InitScripts();
        
        this.SetInitUIData();

        this.SetBattleResultUI();

        this.SetUIData();

        this.SetBattleEffect();
    }

    /// <summary>
    /// Caches children by hierarchy path. Transform.Find returns null for a missing path, so a
    /// renamed node fails here with a NullReferenceException on .gameObject.
    /// </summary>
    private void FindGameObjects()
    {
        // 버튼
        m_MovieBtnObj = transform.Find("Anchor_TR/MovieBtn").gameObject;
        m_LogBtnObj = transform.Find("Anchor_TR/LogBtn").gameObject;
        m_CloseBtnObj = transform.Find("Anchor_TR/CloseBtn").gameObject;
        

        // 배틀 필드
        m_BattleFieldObj = transform.Find("Anchor_MM/BattleField").gameObject;

        m_BattleCenterObj = m_BattleFieldObj.transform.Find("Center").gameObject;
        m_BattleLeftSideObj = m_BattleFieldObj.transform.Find("LeftSide").gameObject;
        m_BattleRightSideObj = m_BattleFieldObj.transform.Find("RightSide").gameObject;
        m_CorpsProfileObj = m_BattleFieldObj.transform.Find("CorpsProfileUI").gameObject;
        m_BattleEffectSpriteObj = m_BattleFieldObj.transform.Find("BattleEffectSprite").gameObject;
        m_BattleSubEffectSpriteObj = m_BattleFieldObj.transform.Find("BattleSubEffectSprite").gameObject;

        // 테마별 라운드 정보
        m_RoundLabelObj = transform.Find("Anchor_MM/Round/LabelOffset/TitleLabel").gameObject;

        // 테마별 필드 정보
        m_StateObj = transform.Find("Anchor_MM/State").gameObject;
        m_StateWeatherSpriteObj = m_StateObj.transform.Find("WeatherSprite").gameObject;
        m_StateFieldSpriteObj = m_StateObj.transform.Find("FieldSprite").gameObject;
        
        // 배경
        m_BattleBGParentObj = transform.Find("Anchor_TM/BGParent").gameObject;
        m_BattleBGTextureObj = transform.Find("Anchor_TM/BattleBG").gameObject;
        m_BattleBoardBGSpriteObj = transform.Find("Anchor_MM/Board/Anchor_TM/BGSprite").gameObject;

        // 배틀 결과
        m_BattleResultUIObj = transform.Find("Anchor_MM/ResultUI").gameObject;
        m_BattleResultBGTextureObj = m_BattleResultUIObj.transform.Find("BGTexture").gameObject;
        m_BattleResultLabelObj = m_BattleResultUIObj.transform.Find("TitleLabel").gameObject;

        //버튼 UI
        m_ButtonUIObj = transform.Find("Anchor_MM/ButtonUI").gameObject;
        m_StartBtnObj = m_ButtonUIObj.transform.Find("StartBtn").gameObject;
        m_StartBtnLabelObj = m_StartBtnObj.transform.Find("LabelOffset/ButtonLabel").gameObject;

        // 배틀 이펙트
        m_EffectUIObj = m_BattleFieldObj.transform.Find("EffectUI").gameObject;
        m_EffectParentObj = m_EffectUIObj.transform.Find("EffectParent").gameObject;
        m_BattleEffectSrcObj = m_EffectUIObj.transform.Find("BattleEffect").gameObject;
        m_SmokeSpriteSrcObj = m_EffectUIObj.transform.Find("SmokeSprite").gameObject;
        m_EffectSpriteObj = m_EffectUIObj.transform.Find("EffectSprite").gameObject;
        m_Effect2SpriteObj = m_EffectUIObj.transform.Find("Effect2Sprite").gameObject;
        m_Effect3SpriteObj = m_EffectUIObj.transform.Find("Effect3Sprite").gameObject;


		
		m_PauseBtnObj = transform.Find("Anchor_TL/ButtonUI/PauseBtn").gameObject;
		m_PausePauseSpriteObj = m_PauseBtnObj.transform.Find("PauseSprite").gameObject;
		m_PausePlaySpriteObj = m_PauseBtnObj.transform.Find("PlaySprite").gameObject;

        // 테마별 라운드 정보
        m_RoundLabel = m_RoundLabelObj.GetComponent<UILabel>();

        // 테마별 필드 정보
        m_StateWeatherSprite = m_StateWeatherSpriteObj.GetComponent<UISprite>();
        m_StateFieldSprite = m_StateFieldSpriteObj.GetComponent<UISprite>();

        // 배경
        m_BattleBoardBGSprite = m_BattleBoardBGSpriteObj.GetComponent<UISprite>();

        // 배틀 결과
        m_BattleResultBGTexture = m_BattleResultBGTextureObj.GetComponent<UITexture>();
        m_BattleResultLabel = m_BattleResultLabelObj.GetComponent<UILabel>();

        //버튼 UI
        m_StartBtnLabel = m_StartBtnLabelObj.GetComponent<UILabel>();

        

        // 비활성화
        m_BattleBGTextureObj.SetActive(false);

        m_CorpsProfileObj.SetActive(false);
        m_BattleEffectSpriteObj.SetActive(false);
        m_BattleSubEffectSpriteObj.SetActive(false);
        
        m_BattleResultUIObj.SetActive(false);

		m_PauseBtnObj.SetActive(false); // 리플레이 버튼은 X버튼에서!
		m_PausePlaySpriteObj.SetActive(false);

		m_EffectParentObj.SetActive(false);
        m_BattleEffectSrcObj.SetActive(false);
        m_SmokeSpriteSrcObj.SetActive(false);
        m_EffectSpriteObj.SetActive(false);
        m_Effect2SpriteObj.SetActive(false);
        m_Effect3SpriteObj.SetActive(false);

        // The three SFX sprites that the values in m_EffectSeq index; their order here fixes what
        // 0, 1 and 2 mean.
        m_SFXEffectList = new List<GameObject> { m_EffectSpriteObj, m_Effect2SpriteObj, m_Effect3SpriteObj };
    }

    // 스크립트 초기화
    private void InitScripts()
    {
		// Handlers are passed as method-name strings, so these strings must match the private
		// methods below.
		GL.Inst.InstallButtonMsg(m_StartBtnObj, this.gameObject, "OnStartBtnClick");
		GL.Inst.InstallButtonMsg(m_PauseBtnObj, this.gameObject, "OnPauseBtnClick");
        GL.Inst.InstallButtonMsg(m_MovieBtnObj, this.gameObject, "OnMovieBtnClick");
        GL.Inst.InstallButtonMsg(m_LogBtnObj, this.gameObject, "OnLogBtnClick");
        GL.Inst.InstallButtonMsg(m_CloseBtnObj, this.gameObject, "OnCloseClick");
    }

    // 이미지 스트레치
    private void DoStretch()
    {
        // 이미지들 스트레치
        if (m_BattleBoardBGSprite.width < GL.Inst.UICameraScreenSize.x)
        {
            GL.Inst.StretchUIWidget(m_BattleBoardBGSprite, GL.Inst.UICameraScreenSize.x);
        }
    }

    // UI 초기화 데이터 설정
    private void SetInitUIData()
    {
        // The start button begins with the start string. ShowReplayButton switches it to the
        // restart string, and SetReset switches it back.
        m_StartBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BattleLogStart);
    }

    // UI 데이터 설정
    private void SetUIData()
    {
		// Starts the looping pre-replay music; OnStartBtnClick swaps it for the battle music.
		GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.Loop, GLEnum.BattleSceneSound.BGM_VisualNovel_02);

        // Requires m_RoundList to have at least one entry; the first entry sets the starting round
        // for every manager.
        int curRoundNum = m_RoundList[m_RoundIndex];
        BattleLogInfoData.BattleRoundData curRoundData = m_BattleLogInfoData.GetBattleRoundData(curRoundNum);

        m_LeftCorpsManager = m_BattleLeftSideObj.AddComponent<BattleCorpsManager>();
        m_LeftCorpsManager.m_CorpsProfileObj = m_CorpsProfileObj;
        m_LeftCorpsManager.m_BattleSide = BattleCorpsManager.Side.Left;
        m_LeftCorpsManager.m_BattleLogInfoData = m_BattleLogInfoData;
        m_LeftCorpsManager.m_LastTurnIndex = m_LastTurnIndex;
        // With no terrain, both sides use the RandomEnemy formation. Otherwise the left side uses
        // the attack formation and the right side the defense formation.
        m_LeftCorpsManager.m_FormationType = (GLEnum.HeroFormation)(
			m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None ? (int)GLEnum.HeroFormation.RandomEnemy : (int)m_BattleLogInfoData.AttackFormationID
		);
        m_LeftCorpsManager.m_BattleRoundData = curRoundData;

        m_RightCorpsManager = m_BattleRightSideObj.AddComponent<BattleCorpsManager>();
        m_RightCorpsManager.m_CorpsProfileObj = m_CorpsProfileObj;
        m_RightCorpsManager.m_BattleSide = BattleCorpsManager.Side.Right;
        m_RightCorpsManager.m_BattleLogInfoData = m_BattleLogInfoData;
        m_RightCorpsManager.m_LastTurnIndex = m_LastTurnIndex;
        m_RightCorpsManager.m_FormationType = (GLEnum.HeroFormation)(
			m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None ? (int)GLEnum.HeroFormation.RandomEnemy : (int)m_BattleLogInfoData.DefenseFormationID
		);
        m_RightCorpsManager.m_BattleRoundData = curRoundData;

        // The board and weather components live on this same object.
        m_BattleBoardManager = this.gameObject.AddComponent<BattleBoardManager>();
        m_BattleBoardManager.m_BattleLogInfoData = m_BattleLogInfoData;
        m_BattleBoardManager.m_BattleRoundData = curRoundData;

        m_BattleFieldWeatherUI = this.gameObject.AddComponent<BattleFieldWeatherUI>();
        // The weather component receives only the weather type here.
        m_BattleFieldWeatherUI.m_WeatherType = m_BattleLogInfoData.WeatherType;

        m_StateWeatherSprite.spriteName = SNConst.GetBattleFieldWeatherSpriteName(m_BattleLogInfoData.WeatherType);
        m_StateFieldSprite.spriteName = SNConst.GetBattleFieldTypeSpriteName(m_BattleLogInfoData);

        this.SetRoundUI();
        // The first call creates m_CurrBGTexture without a crossfade, because no background exists
        // yet.
        this.SetBGDataUI(false);
    }

    /// <summary>
    /// Clones the BattleBG template under BGParent and loads the image chosen from the log and the
    /// gate state. If there is no current background, the clone becomes current at once. Otherwise
    /// it starts transparent and UpdateBGTexture crossfades it in, and both fields stay set until
    /// FinishBGUpdate runs.
    /// </summary>
    private void SetBGDataUI(bool isBrokenGate)
    {
        if (m_CurrBGTexture == null)
        {
            var bgObj = NGUITools.AddChild(m_BattleBGParentObj, m_BattleBGTextureObj);
            m_CurrBGTexture = bgObj.GetComponent<UITexture>();

            // 텍스쳐 로딩
            m_CurrBGTexture.mainTexture = GL.Inst.LoadResMgrInGameBGTexture(SNConst.GetBattleFieldBGSpriteName(m_BattleLogInfoData, isBrokenGate));
            // Native size first, then stretched to the screen width if narrower; for example, a
            // 1024-wide texture on a 1280-wide UI screen becomes 1280 wide.
            m_CurrBGTexture.MakePixelPerfect();

            if (GL.Inst.UICameraScreenSize.x > m_CurrBGTexture.width)
            {
                m_CurrBGTexture.width = (int)GL.Inst.UICameraScreenSize.x;
            }

            bgObj.SetActive(true);
        }
        else
        {
            var bgObj = NGUITools.AddChild(m_BattleBGParentObj, m_BattleBGTextureObj);
            m_NewBGTexture = bgObj.GetComponent<UITexture>();

            // 텍스쳐 로딩
            m_NewBGTexture.mainTexture = GL.Inst.LoadResMgrInGameBGTexture(SNConst.GetBattleFieldBGSpriteName(m_BattleLogInfoData, isBrokenGate));
            m_NewBGTexture.MakePixelPerfect();

            if (GL.Inst.UICameraScreenSize.x > m_NewBGTexture.width)
            {
                m_NewBGTexture.width = (int)GL.Inst.UICameraScreenSize.x;
            }

            // Starts invisible so the tween in UpdateBGTexture can fade it in over the old
            // background.
            m_NewBGTexture.alpha = 0.0f;

            bgObj.SetActive(true);

            StartCoroutine(this.UpdateBGTexture());
        }
    }

    /// <summary>
    /// Adds opposite 0.5 s alpha tweens to the old and new backgrounds, and the new one's finish
    /// calls FinishBGUpdate by name. It does nothing unless both textures exist. Both tweens use
    /// scaled time, so a pause freezes the crossfade.
    /// </summary>
    private IEnumerator UpdateBGTexture()
    {
        if (m_CurrBGTexture == null || m_NewBGTexture == null)
            yield break;

        var currTweenAlpha = m_CurrBGTexture.gameObject.AddComponent<TweenAlpha>();
        currTweenAlpha.from = 1.0f;
        currTweenAlpha.to = 0.0f;
        currTweenAlpha.duration = 0.5f;
        currTweenAlpha.ignoreTimeScale = false;

        var newTweenAlpha = m_NewBGTexture.gameObject.AddComponent<TweenAlpha>();
        newTweenAlpha.from = 0.0f;
        newTweenAlpha.to = 1.0f;
        newTweenAlpha.duration = 0.5f;
        newTweenAlpha.ignoreTimeScale = false;
        newTweenAlpha.eventReceiver = this.gameObject;
        newTweenAlpha.callWhenFinished = "FinishBGUpdate";
    }

    /// <summary>
    /// Destroys the faded-out background and makes the new one current, so the next SetBGDataUI
    /// call crossfades from it.
    /// </summary>
    private void FinishBGUpdate()
    {
        DestroyImmediate(m_CurrBGTexture.gameObject);
        m_CurrBGTexture = m_NewBGTexture;
        m_NewBGTexture = null;
    }

    // 라운드 UI 설정
    private void SetRoundUI()
    {
        // Round numbers are zero-based and the label shows them plus one, so entry 4 reads 5.
        // Nothing changes when the list is null or the index is past its end.
        if (m_RoundList != null && m_RoundList.Count > m_RoundIndex)
        {
            m_RoundLabel.text = (m_RoundList[m_RoundIndex] + 1).ToString();
        }
    }

    // 전략 카드 데이터 추가
    private void AddStrategyData(List<BattleLogInfoData.BattleRoundData.StrategyData> newStrategyList)
    {
        foreach (BattleLogInfoData.BattleRoundData.StrategyData data in newStrategyList)
        {
            m_CurStrategyDataList.Add(data);
        }

        m_CurStrategyDataList.Sort();
    }

    // 전략 카드 데이터 삭제
    private void RemoveStrategyData(List<BattleLogInfoData.BattleRoundData.StrategyData> deleteStrategyList)
    {
		foreach(BattleLogInfoData.BattleRoundData.StrategyData strategyData in deleteStrategyList)
		{
			BattleLogInfoData.BattleRoundData.StrategyData deleteData = null;

			foreach (BattleLogInfoData.BattleRoundData.StrategyData data in m_CurStrategyDataList)
			{
				if (data.AttackFlag == strategyData.AttackFlag
					&& data.ATKArmSection == strategyData.ATKArmSection
					&& data.ATKCondition == strategyData.ATKCondition)
				{
					deleteData = data;
				}
			}

			if(deleteData != null)
				m_CurStrategyDataList.Remove(deleteData);
		}

		m_CurStrategyDataList.Sort();
	}

    // UI 버튼 이벤트
    private void OnStartBtnClick()
    {
        //애니메이션 돌고 있을때 클릭시 반환
        if (m_IsAnimation == true) return;

		// Undoes a pause left over from the pause button, because the phase waits and tweens run
		// on scaled time.
		UnityEngine.Time.timeScale = 1.0f;

        // With m_RoundIndex at the last entry there is no next round to animate to, so this click
        // resets instead. For example, a list of 3 entries ends at index 2, and 3 <= 3 holds.
        if (m_RoundList.Count <= (m_RoundIndex + 1))
        {
            m_BattleResultUIObj.SetActive(false);
            this.SetReset();
        }
        else
        {
            m_StartBtnObj.SetActive(false);
            m_PauseBtnObj.SetActive(true);

            GL.Inst.SoundMgr.StopSceneSound(GLEnum.BattleSceneSound.BGM_VisualNovel_02);
            GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.Loop, GLEnum.BattleSceneSound.BGM_Battle_Replay);

            // Starts the phase chain; each phase starts the next until the result shows.
            StartCoroutine(this.StartBattlePhase());
        }
    }

    /// <summary>
    /// Toggles Time.timeScale between 0 and 1 and swaps the pause and play icons. At 0,
    /// WaitForSeconds, deltaTime and every tween with ignoreTimeScale false stand still. The result
    /// fade keeps running because it ignores time scale.
    /// </summary>
    private void OnPauseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        
		if(UnityEngine.Time.timeScale == 0.0f)
		{
			UnityEngine.Time.timeScale = 1.0f;

			m_PausePauseSpriteObj.SetActive(true);
			m_PausePlaySpriteObj.SetActive(false);
		}
		else
		{
			UnityEngine.Time.timeScale = 0.0f;

			m_PausePauseSpriteObj.SetActive(false);;
			m_PausePlaySpriteObj.SetActive(true);
		}
	}

    private void OnMovieBtnClick()
    {
        m_BattleScene.LaunchNextScene(GLEnum.SceneType.BattleScene, true);
    }

    /// <summary>
    /// Pauses the replay before opening the log popup. When already paused it plays the click sound
    /// itself, since OnPauseBtnClick would otherwise have played it, so one click sound plays
    /// either way.
    /// </summary>
    private void OnLogBtnClick()
    {
		if (UnityEngine.Time.timeScale != 0.0f)
		{
            OnPauseBtnClick();
        }
        else
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        }
        
        BattleLogPopup battleLogPopup = GL.Inst.PopupMgr.ShowPopup<BattleLogPopup>();
		battleLogPopup.m_BattleLogInfoData = m_BattleLogInfoData;
    }

    private void OnCloseClick()
    {
        // Leaves for the scene type stored in the log data.
        m_BattleScene.LaunchNextScene(m_BattleLogInfoData.NextSceneType, true);
    }

    /// <summary>
    /// Returns the replay to its first round without rebuilding components. It clears the strategy
    /// cards, points both corps managers and the board at the first round's data and resets them,
    /// and clears m_IsAnimation so the start button works again.
    /// </summary>
    private void SetReset()
    {
        m_StartBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BattleLogStart);

        m_RoundIndex = 0;
        m_CurStrategyDataList.Clear();

        //배경 복원
        m_IsBrokenGate = false;

        this.SetRoundUI();

        int curRoundNum = m_RoundList[m_RoundIndex];
        BattleLogInfoData.BattleRoundData curRoundData = m_BattleLogInfoData.GetBattleRoundData(curRoundNum);
        m_LeftCorpsManager.m_BattleRoundData = curRoundData;
        m_RightCorpsManager.m_BattleRoundData = curRoundData;
        m_LeftCorpsManager.ResetUIData();
        m_RightCorpsManager.ResetUIData();

        m_BattleBoardManager.m_BattleRoundData = curRoundData;
        m_BattleBoardManager.ResetUIData();

        // Swaps the intact-gate image straight into the current background with no crossfade;
        // m_CurrBGTexture already exists because SetUIData created it.
        m_CurrBGTexture.mainTexture = GL.Inst.LoadResMgrInGameBGTexture(SNConst.GetBattleFieldBGSpriteName(m_BattleLogInfoData, false));

        m_IsAnimation = false;
    }

    // 배틀 시작
    private IEnumerator StartBattlePhase()
    {
		// 시작시 리셋버튼 활성화
		m_BattleLogInfoData.IsReqReset = true;
        //애니메이션 돌고 있다는 체크
        m_IsAnimation = true;

        // Guards the m_RoundIndex + 1 lookups below; with no next entry there is nothing to
        // animate.
        if (m_RoundList.Count <= (m_RoundIndex + 1))
        {
            this.SetReset();
            yield break;
        }

        // Elapsed time and length of the interpolation loop, both in scaled seconds.
        double m_CurrTime = 0.0f;
        double m_TotalTime = DEFAULT_EVENT_TIME; // 비교 전략에 따른 이벤트 호출 시간

        // 위치 초기화
        m_LeftCorpsManager.SetBattlePos();
        m_RightCorpsManager.SetBattlePos();

        // 라운드 데이터 추가
        int curRoundNum = m_RoundList[m_RoundIndex];
        BattleLogInfoData.BattleRoundData curRoundData = m_BattleLogInfoData.GetBattleRoundData(curRoundNum);
        // For example, two shown strategies give 3 + 2 * 2 = 7 seconds for the interpolation loop.
        m_TotalTime += curRoundData.GetShowStrategyCount() * EFFECT_TIME_GAP;

        // 라운드 숫자 표시
        m_RoundLabel.text = (curRoundNum + 1).ToString();

        //  초기 라운드에만 사운드
        if(m_RoundIndex == 0)
        {
            GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, GLEnum.BattleSceneSound.EFM_Sound_33);
        }

        // 전투 이펙트 표시
        if (m_IsBrokenGate == false && m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None)
		{
			this.ShowBattleEffectUI(101, true);
		}
		else
		{
            this.ShowBattleEffectUI(DEFAULT_EFFECT_DEPTH, true);
        }
        // 전략 카드 표시
        this.AddStrategyData(curRoundData.ATKStrategyList);
		this.RemoveStrategyData(curRoundData.DeleteATKStrategyList);
		
		// 전략 카드 애니메이션
        m_BattleBoardManager.UpdateStrategyUIData(curRoundData, m_CurStrategyDataList);

        // 성문 격파
        if (curRoundData.IsBrokenGate())
        {
            yield return new WaitForSeconds(EFFECT_TIME_GAP);
			this.HideBattleEffectUI();
			GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, GLEnum.BattleSceneSound.EFM_Sound_33);
			ShowBattleEffectUI(99, false);

            m_IsBrokenGate = true;

            yield return new WaitForSeconds(EFFECT_TIME_GAP);
            this.HideBattleEffectUI();

            this.SetBGDataUI(true);

            m_LeftCorpsManager.ReturnBattlePos();
            m_RightCorpsManager.ReturnBattlePos();
            yield return new WaitForSeconds(EFFECT_TIME_GAP);

            m_BattleBoardManager.SetBrokenGate();
            m_BattleBoardManager.UpdateStrategyUIData(curRoundData, m_CurStrategyDataList);

            // One second here, as EFFECT_TIME_GAP minus 1.
            yield return new WaitForSeconds(EFFECT_TIME_GAP - 1f);

            m_LeftCorpsManager.SetBattlePos();
            m_RightCorpsManager.SetBattlePos();            

            this.ShowBattleEffectUI(DEFAULT_EFFECT_DEPTH, true);
        }

        // Sub-effects start 2 s apart, the first 2 s from now, so they overlap the interpolation
        // loop below.
        this.ShowBattleSubEffectUI(curRoundData.ATKStrategyList);

        // Gives the clash and cards a second before the counters start moving.
        yield return new WaitForSeconds(1.0f);
        
        // 그룹 변화
        long leftArmUnit = 0, rightArmUnit = 0;
        int nextRoundNum = 0;

        // 마지막 턴
        if (m_RoundList[m_RoundIndex + 1] > m_LastTurnIndex)
        {
            nextRoundNum = m_LastTurnIndex;
        }
        else
        {
            nextRoundNum = (m_RoundList[m_RoundIndex + 1] - 1);
        }

        // 그룹 UI 데이터 업데이트
        BattleLogInfoData.BattleRoundData nextRoundData = m_BattleLogInfoData.GetBattleRoundData(m_RoundList[m_RoundIndex + 1]);
		// Totals come from the next entry's data; index 1 feeds the left side and index 0 the
		// right side, matching the section calls after the loop.
		leftArmUnit = nextRoundData.GetCorpsTotalArmUnit(1);
		rightArmUnit = nextRoundData.GetCorpsTotalArmUnit(0);

		// Drives the ticking round label. With curRoundNum 0 and a target of 4, the label reads 1
		// at the start, 3 halfway and 5 at the end.
		int roundGap = (nextRoundNum - curRoundNum);

        // Runs on Time.deltaTime, so it stops while paused. The last frame can push m_CurrTime
        // past m_TotalTime, giving a ratio slightly above 1 once; the call after the loop then
        // sets the exact counts.
        while (m_CurrTime < m_TotalTime)
        {
            m_CurrTime += Time.deltaTime;

			// 라운드 숫자 애니메이션
			m_RoundLabel.text = ((float)curRoundNum + Math.Round((float)((m_CurrTime * roundGap) / m_TotalTime)) + 1).ToString();

			m_BattleBoardManager.UpdateArmUnitUIData((float)(m_CurrTime / m_TotalTime), leftArmUnit, rightArmUnit);
            yield return null;
        }

		// Sets the final totals and per-section counts for both sides.
		m_BattleBoardManager.UpdateArmUnitUIData(leftArmUnit, nextRoundData.GetCorpsSectionArmUnit(1), rightArmUnit, nextRoundData.GetCorpsSectionArmUnit(0));

		// 유닛, 병력 카운트 업데이트
		m_LeftCorpsManager.UpdateArmUnitData(nextRoundData);
        m_RightCorpsManager.UpdateArmUnitData(nextRoundData);

        // 대형 위치 복귀
        m_LeftCorpsManager.ReturnBattlePos();
        m_RightCorpsManager.ReturnBattlePos();
        // The short pause lets the pull-back start before the clash fades.
        yield return new WaitForSeconds(0.2f);

        // 이벤트 큐에서 제거
        this.HideBattleEffectUI();

        // Advances before the check below. With 3 entries, after the second phase the index is 2
        // and 3 > 3 fails, so the result follows.
        m_RoundIndex++;

		yield return new WaitForSeconds(0.5f);
        if(m_RoundList.Count > (m_RoundIndex + 1))
        { 
            this.GoNextPhase();
        }
        else
        {
            // 게임 종료 기능 수행
            yield return new WaitForSeconds(0.5f);
            
            //애니메이션 종료 체크
            m_IsAnimation = false;

            // Last phase: the flag is already cleared and the result fades in.
            this.ShowBattleResult();
        }
    }

    // 다음 페이즈 진행
    private void GoNextPhase()
    {
        StartCoroutine(this.StartBattlePhase());
    }

    // 배틀 결과 표시
    private void ShowBattleResult()
    {
		GL.Inst.SoundMgr.StopSceneSound(GLEnum.BattleSceneSound.BGM_Battle_Replay);

		m_PauseBtnObj.SetActive(false); // 리플레이 버튼은 X버튼에서!

		float duration = 0.5f;

        if (m_ResultAnimation != null)
            GameObject.Destroy(m_ResultAnimation);

        if (m_ResultAnimation2 != null)
            GameObject.Destroy(m_ResultAnimation2);

        m_BattleResultLabel.alpha = 0;
        m_BattleResultBGTexture.alpha = 0;

        m_ResultAnimation = m_BattleResultLabelObj.AddComponent<TweenAlpha>();
		m_ResultAnimation.from = 0.0f;
        m_ResultAnimation.to = 1.0f;
        m_ResultAnimation.duration = duration;
        m_ResultAnimation.ignoreTimeScale = true;

        m_ResultAnimation2 = m_BattleResultBGTextureObj.AddComponent<TweenAlpha>();
        m_ResultAnimation2.from = 0.0f;
        m_ResultAnimation2.to = 1.0f;
        m_ResultAnimation2.duration = duration;
        m_ResultAnimation2.ignoreTimeScale = true;

        // 애니메이션이 끝나면 리플레이 버튼 상태 CHANGE
        m_ResultAnimation2.eventReceiver = this.gameObject;
        m_ResultAnimation2.callWhenFinished = "ShowReplayButton";

        m_BattleResultUIObj.SetActive(true);

		//사운드 출력
		switch(m_BattleLogInfoData.BattleResult) {
			case GLEnum.BattleResultType.Win:
			case GLEnum.BattleResultType.GreatWin:
			case GLEnum.BattleResultType.TacticalWin:
				GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, GLEnum.BattleSceneSound.EFM_Battle_Win);
				break;
			
			case GLEnum.BattleResultType.Draw:
			case GLEnum.BattleResultType.Lose:
			case GLEnum.BattleResultType.TacticalLose:
			case GLEnum.BattleResultType.DisgracefulLose:
				GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, GLEnum.BattleSceneSound.EFM_Battle_DrawLose);
				break;

			default:
				GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, GLEnum.BattleSceneSound.EFM_Battle_Win);
				break;
		}
	}

    // 배틀 결과 표시
    private void SetBattleResultUI()
    {
		GLEnum.ButtonStringType buttonStringType = GLEnum.ButtonStringType.None;
		GLEnum.MessageImageType messageImageType = GLEnum.MessageImageType.BattleWin;

		switch (m_BattleLogInfoData.BattleResult)
		{
			case GLEnum.BattleResultType.Win:
				buttonStringType = GLEnum.ButtonStringType.MsgTypeBattleWin;
				messageImageType = GLEnum.MessageImageType.BattleWin;
				break;

			case GLEnum.BattleResultType.GreatWin:
				buttonStringType = GLEnum.ButtonStringType.MsgTypeBattleGreatWin;
				messageImageType = GLEnum.MessageImageType.BattleGreatWin;
				break;

			case GLEnum.BattleResultType.TacticalWin:
				buttonStringType = GLEnum.ButtonStringType.MsgTypeBattleTacticalWin;
				messageImageType = GLEnum.MessageImageType.BattleTacticalWin;
				break;

			case GLEnum.BattleResultType.Lose:
				buttonStringType = GLEnum.ButtonStringType.MsgTypeBattleLose;
				messageImageType = GLEnum.MessageImageType.BattleLose;
				break;

			case GLEnum.BattleResultType.TacticalLose:
				buttonStringType = GLEnum.ButtonStringType.MsgTypeBattleTacticalLose;
				messageImageType = GLEnum.MessageImageType.BattleTacticalLose;
				break;

			case GLEnum.BattleResultType.DisgracefulLose:
				buttonStringType = GLEnum.ButtonStringType.MsgTypeBattleDisgracefulLose;
				messageImageType = GLEnum.MessageImageType.BattleDisgracefulLose;
				break;

			case GLEnum.BattleResultType.Draw:
				buttonStringType = GLEnum.ButtonStringType.MsgTypeBattleDraw;
				messageImageType = GLEnum.MessageImageType.BattleDraw;
				break;

			default:
				break;
		}

		m_BattleResultLabel.text = GL.Inst.LocalStringMgr.GetButtonString(buttonStringType);
		m_BattleResultBGTexture.mainTexture = GL.Inst.LoadMessageImageTexture(messageImageType);
	}

    // 리플레이 버튼 상태 CHANGE
    private void ShowReplayButton()
    {
		// "초기화" -> "리플레이"
		m_StartBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BattleLogRestart);
        m_StartBtnObj.SetActive(true);
    }

    // 전투 서브 이펙트 출력
    private IEnumerator StartSubEffect(List<BattleLogInfoData.BattleRoundData.StrategyData> strategyList)
    {
        yield return new WaitForSeconds(1.0f);
        
        this.ShowBattleSubEffectUI(strategyList);
    }

    // 전투 이펙트 출력
    private void ShowBattleEffectUI(int armSection, bool isShake)
    {
		if(armSection != 99)
		{
			GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.Loop, GLEnum.BattleSceneSound.EFM_Sound_07);
		}
		GameObject battleEffect = NGUITools.AddChild(m_BattleCenterObj, m_BattleEffectSpriteObj);
        Vector3 pos = m_BattleEffectSpriteObj.transform.localPosition;
        battleEffect.transform.localPosition = pos;

        UISprite spriteEffect = battleEffect.GetComponent<UISprite>();
        UISprite spriteFGEffect = battleEffect.transform.Find("FGSprite").GetComponent<UISprite>();
        spriteEffect.spriteName = SNConst.GetBattleEffectSpriteName(armSection);
        spriteFGEffect.spriteName = SNConst.GetBattleEffectFGSpriteName(armSection);
        spriteEffect.MakePixelPerfect();
        spriteFGEffect.MakePixelPerfect();
        battleEffect.transform.localScale = new Vector3(0.9f, 0.9f);
        spriteEffect.alpha = 0.0f;
        spriteEffect.depth = DEFAULT_EFFECT_DEPTH;
        spriteFGEffect.depth = DEFAULT_EFFECT_DEPTH + 1;

        this.AddShowEffect(battleEffect, isShake, 0.0f);

        m_BattleEffectQueue.Enqueue(battleEffect);
        battleEffect.SetActive(true);
    }
    
    // 전투 서브 이펙트 출력
    private void ShowBattleSubEffectUI(List<BattleLogInfoData.BattleRoundData.StrategyData> strategyList)
    {
        int depthCount = 0;
        int right = 0, left = 0;
        
        foreach (BattleLogInfoData.BattleRoundData.StrategyData data in strategyList)
        {
            // 지형 이펙트인 99는 빼고
            if (data.ATKArmSection == (int)GLEnum.ArmSectionType.TerrainEffect || data.ATKCondition == 0)
                continue;

            string effectSpriteName = SNConst.GetBattleEffectSpriteName(data.ATKArmSection);

            if (String.IsNullOrEmpty(effectSpriteName))
            {
                continue;
            }
            
			// Supplies the shout text and the priority that chooses the show animation.
			ArmSectionData armSectionData = DM.Inst.GetArmSectionData((GLEnum.ArmSectionType)data.ATKArmSection);

			GameObject battleEffect = NGUITools.AddChild(m_BattleCenterObj, m_BattleSubEffectSpriteObj);

            Vector3 pos = Vector3.zero;
            // Each side keeps its own counter, so each side's first effect uses row 0; the counter
            // is read before it is incremented.
            int effectMoveSideSeq = (data.AttackFlag == 0) ? left : right;

            // 진영별 순번에 따라 배열의 행이 정해진다. 0열 - x 좌표, 1열 : y 좌표
            float effectPosX = m_SubEffectPos[effectMoveSideSeq % (m_SubEffectPos.GetLength(0)), 0];
            float effectPosY = m_SubEffectPos[effectMoveSideSeq % (m_SubEffectPos.GetLength(0)), 1];

			if (data.AttackFlag == 0)
				left++;
			else
				right++;

			// The same row is mirrored across the center: AttackFlag 0 keeps the row's x and any
			// other flag negates it, so row 0 gives x 280 or -280 at y 30.
			pos.x = effectPosX * ((data.AttackFlag == 0) ? 1 : -1);
            pos.y = effectPosY;
            battleEffect.transform.localPosition = pos;

            UISprite spriteEffect = battleEffect.GetComponent<UISprite>();
            UISprite spriteFGEffect = battleEffect.transform.Find("FGSprite").GetComponent<UISprite>();
            spriteEffect.spriteName = effectSpriteName;
            spriteFGEffect.spriteName = SNConst.GetBattleEffectFGSpriteName(data.ATKArmSection);
            spriteEffect.MakePixelPerfect();
            spriteFGEffect.MakePixelPerfect();
            spriteEffect.alpha = 0.0f;

            int effectDepth = DEFAULT_EFFECT_DEPTH + EFFECT_DEPTH_GAP * (depthCount + 1);
            spriteEffect.depth = effectDepth;
            spriteFGEffect.depth = effectDepth + 1;

            GameObject shoutObj = battleEffect.transform.Find("ShoutEffect").gameObject;

            // 뒤집기 및 방향 바꾸기 
            if (data.AttackFlag == 0)
            {
                battleEffect.transform.localEulerAngles = new Vector3(0, 180, 0);
                shoutObj.transform.localEulerAngles = new Vector3(0, 180, 0);
            }

            // The shout pops in at the same moment as its effect.
            this.SetShoutEffect(data.AttackFlag, spriteFGEffect.width, effectDepth, shoutObj, EFFECT_TIME_GAP * (depthCount + 1), armSectionData.ATKStrategyName2);

            // High-priority types get the lunge-and-tilt variant; both variants end by calling
            // HideSubEffect by name.
            if (armSectionData.ATKTGPriorityType2 == GLEnum.ArmATKTGPriorityType.High)
                this.AddSub2ShowEffect(battleEffect, data.AttackFlag, EFFECT_TIME_GAP * (depthCount + 1));
            else
                this.AddSubShowEffect(battleEffect, EFFECT_TIME_GAP * (depthCount + 1));

            // Queued in creation order, which matches the order their delays finish.
            m_BattleSubEffectQueue.Enqueue(battleEffect);
            battleEffect.SetActive(true);
            depthCount++;
        }
    }
    // 대사 이펙트 설정
    private void SetShoutEffect(int atkFlag, int effectWidth, int effectDepth, GameObject shoutObj, float delay, string message)
    {
        GameObject shoutLabelObj = shoutObj.transform.Find("ShoutLabel").gameObject;
        GameObject shoutBGObj = shoutObj.transform.Find("BGSprite").gameObject;

        UILabel shoutLabel = shoutLabelObj.GetComponent<UILabel>();
        UISprite shoutBGSprite = shoutBGObj.GetComponent<UISprite>();

        // Above the effect sprite and its FG layer.
        shoutBGSprite.depth = effectDepth + 2;
        shoutLabel.depth = effectDepth + 3;
        shoutLabel.text = message;

        // The background is the label's printed width plus 70, at least 160; a 60-wide label at
        // scale 1 gives max(160, 130) = 160.
        float shoutBGWidth = Math.Max(160.0f, shoutLabel.printedSize.x * (shoutLabel.transform.localScale.x) + 70.0f);

        GL.Inst.StretchUIWidget(shoutBGSprite, shoutBGWidth);

        Vector3 pos = shoutObj.transform.localPosition;

        // A bubble narrower than the effect moves by half the leftover width, positive for flag 1:
        // a 300-wide effect and a 160 bubble give x 70 or -70. Otherwise it shifts 10 units.
        if(shoutBGWidth < effectWidth)
        {
            pos.x = (effectWidth - shoutBGWidth) * ((atkFlag == 1) ? 0.5f : -0.5f);
        }
        else
        {
            pos.x = (10) * ((atkFlag == 1) ? 1 : -1);
        }
        shoutObj.transform.localPosition = pos;

        TweenScale effectScale = shoutObj.AddComponent<TweenScale>();
        effectScale.from = new Vector3(0.6f, 0.6f, 0.6f);
        effectScale.to = new Vector3(1.0f, 1.0f, 1.0f);
        effectScale.duration = 0.3f;
        effectScale.delay = delay;
        effectScale.ignoreTimeScale = false;
    }

    // 전투 이펙트 숨기기
    private void HideBattleEffectUI()
    {
		GL.Inst.SoundMgr.StopSceneSound(GLEnum.BattleSceneSound.EFM_Sound_07);

		GameObject effect = m_BattleEffectQueue.Peek();

        this.AddHideEffect(effect);
    }

    // 이펙트 생성
    private void AddShowEffect(GameObject obj, bool isShake, float delay)
    {
        TweenAlpha alphaEffect = obj.AddComponent<TweenAlpha>();
        alphaEffect.from = 0.0f;
        alphaEffect.to = 1.0f;
        alphaEffect.duration = 0.3f;
        alphaEffect.delay = delay;
        alphaEffect.ignoreTimeScale = false;

        TweenScale scaleEffect = obj.AddComponent<TweenScale>();
        scaleEffect.from = new Vector3(0.6f, 0.6f, 0.6f);
        scaleEffect.to = new Vector3(0.9f, 0.9f, 0.9f);
        scaleEffect.duration = 0.3f;
        scaleEffect.delay = delay;
        scaleEffect.ignoreTimeScale = false;
        
        if(isShake)
        {
            TweenScale shakeEffect = obj.AddComponent<TweenScale>();
            shakeEffect.from = new Vector3(0.9f, 0.9f, 0.9f);
            shakeEffect.to = new Vector3(0.92f, 0.92f, 0.92f);
            shakeEffect.delay = delay + 0.3f;
            shakeEffect.duration = 0.2f;
            shakeEffect.ignoreTimeScale = false;
            shakeEffect.method = UITweener.Method.EaseOut;
            // PingPong keeps the pulse repeating until the object is destroyed.
            shakeEffect.style = UITweener.Style.PingPong;
        }
        
        StartCoroutine(this.DelayEffectLaunch(delay));
    }

    // 이펙트 딜레이
    private IEnumerator DelayEffectLaunch(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.ShowBattleEffect();
    }

    // 이펙트 사라지기
    private void AddHideEffect(GameObject obj)
    {
        TweenAlpha alphaEffect = obj.AddComponent<TweenAlpha>();
        alphaEffect.from = 1.0f;
        alphaEffect.to = 0.0f;
        alphaEffect.duration = 0.2f;
        alphaEffect.ignoreTimeScale = false;

        TweenScale scaleEffect = obj.AddComponent<TweenScale>();
        scaleEffect.from = new Vector3(1.0f, 1.0f, 1.0f);
        scaleEffect.to = new Vector3(0.6f, 0.6f, 0.6f);
        scaleEffect.duration = 0.2f;
        scaleEffect.ignoreTimeScale = false;
        scaleEffect.eventReceiver = this.gameObject;
        scaleEffect.callWhenFinished = "DestorySelfAfterHide";
    }

    // 이펙트 삭제
    private void DestorySelfAfterHide()
    {
        this.HideBattleEffect();

        // 이펙트 큐에서 제거
        if (m_BattleEffectQueue.Count == 0)
        {
            return;
        }

        GameObject destoryTarget = m_BattleEffectQueue.Dequeue();
        DestroyImmediate(destoryTarget);
    }


    // 서브 이펙트 생성
    private void AddSubShowEffect(GameObject obj, float delay)
    {
        TweenAlpha alphaEffect = obj.AddComponent<TweenAlpha>();
        alphaEffect.from = 0.0f;
        alphaEffect.to = 1.0f;
        alphaEffect.duration = 0.1f;
        alphaEffect.delay = delay;
        alphaEffect.ignoreTimeScale = false;

        TweenScale scaleEffect = obj.AddComponent<TweenScale>();
        scaleEffect.from = new Vector3(0.6f, 0.6f, 0.6f);
        scaleEffect.to = new Vector3(0.9f, 0.9f, 0.9f);
        scaleEffect.duration = 0.3f;
        scaleEffect.delay = delay;

        AnimationCurve tweenCurve = new AnimationCurve(
            new Keyframe(0.0f, 0.0f),
            new Keyframe(0.75f, 1.15f),
            new Keyframe(1.0f, 1.0f));
        scaleEffect.animationCurve = tweenCurve;

        scaleEffect.ignoreTimeScale = false;
        scaleEffect.eventReceiver = this.gameObject;
        scaleEffect.callWhenFinished = "HideSubEffect";
    }

    /// <summary>
    /// Same fade and overshooting scale over 0.2 s, plus a lunge. From delay + 0.15 s the clone
    /// moves over 0.2 s to its mirrored x, such as 280 to -280. It also tilts about z by up to 10
    /// degrees (minus for side 1) on an elastic curve ending at 0, so it finishes upright.
    /// </summary>
    private void AddSub2ShowEffect(GameObject obj, int side, float delay)
    {
        TweenAlpha alphaEffect = obj.AddComponent<TweenAlpha>();
        alphaEffect.from = 0.0f;
        alphaEffect.to = 1.0f;
        alphaEffect.duration = 0.1f;
        alphaEffect.delay = delay;
        alphaEffect.ignoreTimeScale = false;

        TweenScale scaleEffect = obj.AddComponent<TweenScale>();
        scaleEffect.from = new Vector3(0.6f, 0.6f, 0.6f);
        scaleEffect.to = new Vector3(0.9f, 0.9f, 0.9f);
        scaleEffect.duration = 0.2f;
        scaleEffect.delay = delay;

        AnimationCurve tweenCurve = new AnimationCurve(
            new Keyframe(0.0f, 0.0f),
            new Keyframe(0.75f, 1.15f),
            new Keyframe(1.0f, 1.0f));
        scaleEffect.animationCurve = tweenCurve;

        scaleEffect.ignoreTimeScale = false;

        Vector3 originAngle = obj.transform.localEulerAngles;
        obj.transform.localEulerAngles = originAngle;
        Vector3 beginPos = obj.transform.localPosition;
        Vector3 bounceXPos = obj.transform.localPosition;
        bounceXPos.x = bounceXPos.x * -1; // 반대 위치로 궤적을 그림

        TweenPosition effectTweenPosition = obj.AddComponent<TweenPosition>();
        effectTweenPosition.from = beginPos;
        effectTweenPosition.to = bounceXPos;
        effectTweenPosition.delay = 0.15f + delay;
        effectTweenPosition.duration = 0.2f;
        effectTweenPosition.ignoreTimeScale = false;

        TweenRotation effectTweenRotation = obj.AddComponent<TweenRotation>();
        effectTweenRotation.from = originAngle;
        originAngle.z = (side == 1 ? -1 * EFFECT_DEPTH_GAP : EFFECT_DEPTH_GAP);
        effectTweenRotation.to = originAngle;

        AnimationCurve tweenCurveElastic = new AnimationCurve(
            new Keyframe(0f, 0.0f),
            new Keyframe(0.2f, 1.0f),
            new Keyframe(0.4f, 0.3f),
            new Keyframe(0.7f, 0.6f),
            new Keyframe(0.9f, 0.3f),
            new Keyframe(1.0f, 0.0f));
        effectTweenRotation.animationCurve = tweenCurveElastic;

        effectTweenRotation.delay = 0.15f + delay;
        effectTweenRotation.duration = 0.4f;
        effectTweenRotation.ignoreTimeScale = false;
        effectTweenRotation.eventReceiver = this.gameObject;
        // The rotation ends at delay + 0.55 s, the last of these tweens, so HideSubEffect runs
        // after the lunge completes.
        effectTweenRotation.callWhenFinished = "HideSubEffect";
    }

    // 이펙트 사라지기
    private void HideSubEffect()
    {
        GameObject obj = m_BattleSubEffectQueue.Dequeue();
        m_BattleDestorySubEffectQueue.Enqueue(obj);

        TweenAlpha alphaEffect = obj.AddComponent<TweenAlpha>();
        alphaEffect.from = 1.0f;
        alphaEffect.to = 0.0f;
        alphaEffect.duration = 0.2f;
        alphaEffect.delay = EFFECT_HIDE_GAP;
        alphaEffect.ignoreTimeScale = false;

        TweenScale scaleEffect = obj.AddComponent<TweenScale>();
        scaleEffect.from = new Vector3(1.0f, 1.0f, 1.0f);
        scaleEffect.to = new Vector3(0.6f, 0.6f, 0.6f);
        scaleEffect.duration = 0.2f;
        scaleEffect.delay = EFFECT_HIDE_GAP;
        scaleEffect.ignoreTimeScale = false;
        scaleEffect.eventReceiver = this.gameObject;
        scaleEffect.callWhenFinished = "DestorySubSelfAfterHide";
    }

    // 이펙트 삭제
    private void DestorySubSelfAfterHide()
    {
        if (m_BattleDestorySubEffectQueue.Count == 0)
        {
            return;
        }

        GameObject destoryTarget = m_BattleDestorySubEffectQueue.Dequeue();
        DestroyImmediate(destoryTarget);
    }

    // 칼부림 이펙트 설정
    private void SetBattleEffect()
    {
        m_EffectParentObj.SetActive(false);

        // 검 이펙트 Setting
        for (int i = 0; i < m_SwordEffectPos.GetLength(0); i++)
        {
            Vector2 swordPosition = new Vector2(m_SwordEffectPos[i, 0], m_SwordEffectPos[i, 1]);
            
            GameObject swordEffectObj = NGUITools.AddChild(m_EffectParentObj, m_BattleEffectSrcObj);
            swordEffectObj.transform.localPosition = swordPosition;

            UISprite[] sprites = swordEffectObj.GetComponentsInChildren<UISprite>();
            
            foreach(UISprite sprite in sprites)
            {
                sprite.alpha = 0;
            }

            UITweener[] tweens = swordEffectObj.GetComponentsInChildren<UITweener>();
            
            foreach (UITweener tween in tweens)
            {
                // Row i of the delay table goes with row i of the position table, so both tables
                // need the same number of rows.
                tween.delay = m_SwordEffectDelay[i];
            }
            
            swordEffectObj.SetActive(true);
        }

        for (int i = 0; i < m_SmokeEffectPos.GetLength(0); i++)
        {
            Vector2 smokePosition = new Vector2(m_SmokeEffectPos[i, 0], m_SmokeEffectPos[i, 1]);

            GameObject smokeEffectObj = NGUITools.AddChild(m_EffectParentObj, m_SmokeSpriteSrcObj);
            smokeEffectObj.transform.localPosition = smokePosition;

            UISprite[] sprites = smokeEffectObj.GetComponents<UISprite>();

            foreach (UISprite sprite in sprites)
            {
                sprite.alpha = 0;
            }

            UITweener[] tweens = smokeEffectObj.GetComponents<UITweener>();

            foreach (UITweener tween in tweens)
            {
                tween.delay = m_SmokeEffectDelay[i];
            }

            smokeEffectObj.SetActive(true);
        }
    }

    // 배틀 이펙트 연출 진행
    private void ShowBattleEffect()
    {
        m_EffectParentObj.SetActive(true);

        this.SetShowEffect();
    }

    // 이펙트 사라지기
    private void HideBattleEffect()
    {
        m_EffectParentObj.SetActive(false);

        foreach(GameObject effectObj in m_SFXEffectList)
        {
            effectObj.SetActive(false);

            UITweener tween = effectObj.GetComponent<UITweener>();
            if (tween != null)
            {
                tween.eventReceiver = null;
                tween.callWhenFinished = null;
            }
        }
    }

    // 이펙트 보여주기
    private void SetShowEffect()
    {
        GameObject effectObj = m_SFXEffectList[m_EffectSeq[m_CurEffectSeq % m_EffectSeq.Length]];

        effectObj.SetActive(false);
        UITweener[] tweens = effectObj.GetComponents<UITweener>();

        foreach (UITweener tween in tweens)
        {
            if (tween is TweenScale)
            {
                tween.eventReceiver = this.gameObject;
                tween.callWhenFinished = "NextEffectCall";
            }

            tween.ResetToBeginning();
            tween.PlayForward();
        }

        effectObj.SetActive(true);
    }

    // 이펙트 끝난 후 호출
    private void NextEffectCall()
    {
        GameObject effectObj = m_SFXEffectList[m_EffectSeq[m_CurEffectSeq % m_EffectSeq.Length]];
        effectObj.SetActive(false);

        m_CurEffectSeq++;
        this.SetShowEffect();
    }
}
