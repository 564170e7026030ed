/*
 * Drives a battle-replay screen: it looks up its child widgets by path, sizes the backgrounds, and
 * creates a user-info manager, a board UI and a unit manager, then reacts to that manager's init,
 * turn-start and finish callbacks. Control moves through a small cycle. The start button is shown,
 * a click starts the turn, the speed and pause controls appear, and at the finish a restart button
 * and a fading result banner appear. Speed and pause both work through the global Time.timeScale.
 * m_SpeedStep and m_IsReStart carry the state between button clicks and manager callbacks.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/BattleScene/UI/BattleUI")]
public class BattleUI : MonoBehaviour {

	/// <summary>
	/// Scene object used by OnCloseClick to move to the next scene; it must be assigned before the
	/// close button is clicked.
	/// </summary>
	public BattleScene m_BattleScene = null;
	public Camera m_BattleCamera = null;

	private GameObject m_SpeedBtnObj = null;
	private GameObject m_SpeedBtnLabelObj = null;

	private GameObject m_PauseBtnObj = null;
	private GameObject m_PauseBtnPauseSpritebj = null;
	private GameObject m_PauseBtnPlaySpritenObj = null;

	private GameObject m_PauseTextUIObj = null;
	private GameObject m_PauseTextLabelObj = null;
	private GameObject m_PauseTextBGSpriteObj = null;

	private GameObject m_StartBtnObj = null;
	private GameObject m_StartBtnLabelObj = null;

	private GameObject m_CloseBtnObj = null;

	private GameObject m_BattleLogBtnObj = null;

	private GameObject m_BattleBGTextureObj = null;
	private GameObject m_BattleBoardBGSpriteObj = null;

	private GameObject m_LeftUserObj = null;
	private GameObject m_RightUserObj = null;
	private GameObject m_BoardUIObj = null;
	private GameObject m_RoundLabelObj = null;
	private GameObject m_StateObj = null;
	private GameObject m_StateWeatherSpriteObj = null;
	private GameObject m_StateFieldSpriteObj = null;
	private GameObject m_BattleFieldObj = null;
	private GameObject m_GarbageUIObj = null;
	private GameObject m_UnitProfileBaseObj = null;

	private GameObject m_BattleResultUIObj = null;
	private GameObject m_BattleResultBGTextureObj = null;
	private GameObject m_BattleResultLabelObj = null;

	private UILabel m_SpeedBtnLabel = null;
	private UILabel m_StartBtnLabel = null;
	private UILabel m_PauseTextLabel = null;

	private UISprite m_PauseTextBGSprite = null;
	private UITexture m_BattleBGTexture = null;
	private UISprite m_BattleBoardBGSprite = null;
	private UILabel m_RoundLabel = null;
	private UISprite m_StateWeatherSprite = null;
	private UISprite m_StateFieldSprite = null;
	private UITexture m_BattleResultBGTexture = null;
	private UILabel m_BattleResultLabel = null;
	
	private BattleUserInfoUI m_LeftUser = null;
	private BattleUserInfoUI m_RightUser = null;
	private BattleBoardUI m_BattleBoardUI = null;

	private BattleUserInfoManager m_BattleUserInfoMng = null;
	private BattleUnitManager m_BattleMng = null;

	private BattleLogInfoData m_BattleLogInfoData = null;
	/// <summary>
	/// Goes true once a turn has started (SetBattleStartUI), so that the next start click replays
	/// rather than starts, and a later init callback starts automatically.
	/// </summary>
	private bool m_IsReStart = false;

	/// <summary>
	/// Index into both DISPLAY_SPEED and SPEED_TIMESCALE, so the two arrays must stay the same
	/// length; OnSpeedClick wraps it by DISPLAY_SPEED.Length.
	/// </summary>
	private int m_SpeedStep = 0;
	/// <summary>
	/// Number shown on the speed button for each step; it is paired with SPEED_TIMESCALE, so step 2
	/// shows 4 and runs at time scale 2.
	/// </summary>
	private readonly int[] DISPLAY_SPEED = new int[]{ 1, 2, 4};
	private readonly float[] SPEED_TIMESCALE = new float[]{ 0.5f, 1f, 2f};

	/// <summary>
	/// Step 1 means a time scale of 1 and a displayed speed of 2 when the scene opens.
	/// </summary>
	private readonly int DEFAULT_STEP = 1;

	/// <summary>
	/// Fade-in tweens added at each finish; they are kept so ShowResult can destroy the previous
	/// pair before adding new ones.
	/// </summary>
	private TweenAlpha m_ResultAnimation = null;
	private TweenAlpha m_ResultAnimation2 = null;

	/// <summary>
	/// Order matters here: every later step reads fields filled by FindGameObjects, and the result
	/// text is prepared up front but stays hidden until ShowResult.
	/// </summary>
	void Start()
	{
		m_BattleLogInfoData = DM.Inst.BattleLogInfoData;
		m_BattleLogInfoData.CheckResetBattleData();

		m_IsReStart = false;
		m_SpeedStep = DEFAULT_STEP;

		FindGameObjects();
		DoStretch();
		SetUIData();
        InitScripts();

		SetBattleResultUI();
	}

	/// <summary>
	/// Every path must exist under this transform, because Transform.Find returns null for a
	/// missing child and the .gameObject access would then throw.
	/// </summary>
	private void FindGameObjects()
	{
		m_BattleLogBtnObj = transform.Find("Anchor_TR/LogBtn").gameObject;
		m_CloseBtnObj = transform.Find("Anchor_TR/CloseBtn").gameObject;

		m_LeftUserObj = transform.Find("Anchor_TL/LeftUser").gameObject;
		m_RightUserObj = transform.Find("Anchor_TR/RightUser").gameObject;

		m_BattleFieldObj = transform.Find("Anchor_MM/BattleField").gameObject;
		m_UnitProfileBaseObj = transform.Find("Anchor_MM/BattleField/BattleUnitProfileUI").gameObject;
		m_GarbageUIObj = m_BattleFieldObj.transform.Find("GarbageUI").gameObject;

		m_BoardUIObj = transform.Find("Anchor_MM/Board").gameObject;

		m_StateObj = transform.Find("Anchor_MM/State").gameObject;
		m_StateWeatherSpriteObj = m_StateObj.transform.Find("WeatherSprite").gameObject;
		m_StateFieldSpriteObj = m_StateObj.transform.Find("FieldSprite").gameObject;		

		m_RoundLabelObj = transform.Find("Anchor_MM/Round/LabelOffset/TitleLabel").gameObject;

		m_SpeedBtnObj = transform.Find("Anchor_MM/ButtonUI/SpeedBtn").gameObject;
		m_SpeedBtnLabelObj = m_SpeedBtnObj.transform.Find("LabelOffset/ButtonLabel").gameObject;

		m_PauseBtnObj = transform.Find("Anchor_MM/ButtonUI/PauseBtn").gameObject;
		m_PauseBtnPauseSpritebj = m_PauseBtnObj.transform.Find("PauseSprite").gameObject;
		m_PauseBtnPlaySpritenObj = m_PauseBtnObj.transform.Find("PlaySprite").gameObject;

		m_PauseTextUIObj = m_PauseBtnObj.transform.Find("TextUI").gameObject;
		m_PauseTextLabelObj = m_PauseTextUIObj.transform.Find("LabelOffset/PauseLabel").gameObject;
		m_PauseTextBGSpriteObj = m_PauseTextUIObj.transform.Find("BGSprite").gameObject;

		m_StartBtnObj = transform.Find("Anchor_MM/ButtonUI/StartBtn").gameObject;
		m_StartBtnLabelObj = m_StartBtnObj.transform.Find("LabelOffset/ButtonLabel").gameObject;

		m_BattleResultUIObj = transform.Find("Anchor_MM/ResultUI").gameObject;
		m_BattleResultBGTextureObj = m_BattleResultUIObj.transform.Find("BGTexture").gameObject;
		m_BattleResultLabelObj = m_BattleResultUIObj.transform.Find("TitleLabel").gameObject;

		m_BattleBGTextureObj = transform.Find("Anchor_MM/BattleBG").gameObject;
		m_BattleBoardBGSpriteObj = transform.Find("Anchor_MM/Board/Anchor_TM/BGSprite").gameObject;

		m_SpeedBtnLabel = m_SpeedBtnLabelObj.GetComponent<UILabel>();
		m_StartBtnLabel = m_StartBtnLabelObj.GetComponent<UILabel>();

		m_RoundLabel = m_RoundLabelObj.GetComponent<UILabel>();
		m_StateWeatherSprite = m_StateWeatherSpriteObj.GetComponent<UISprite>();
		m_StateFieldSprite = m_StateFieldSpriteObj.GetComponent<UISprite>();
		
		m_PauseTextLabel = m_PauseTextLabelObj.GetComponent<UILabel>();
		m_PauseTextBGSprite = m_PauseTextBGSpriteObj.GetComponent<UISprite>();

		m_BattleBGTexture = m_BattleBGTextureObj.GetComponent<UITexture>();
		m_BattleBGTexture.mainTexture = GL.Inst.LoadResMgrInGameBGTexture("Battle_BG");
		m_BattleBoardBGSprite = m_BattleBoardBGSpriteObj.GetComponent<UISprite>();

		m_BattleResultBGTexture = m_BattleResultBGTextureObj.GetComponent<UITexture>();
		m_BattleResultLabel = m_BattleResultLabelObj.GetComponent<UILabel>();

		// Hides the controls and the result so that nothing is clickable until the unit manager
		// reports its init through SetInitUI.
		m_UnitProfileBaseObj.SetActive(false);
		m_SpeedBtnObj.SetActive(false);
		m_PauseBtnObj.SetActive(false);
		m_StartBtnObj.SetActive(false);
		m_PauseTextUIObj.SetActive(false);
		m_BattleResultUIObj.SetActive(false);
	}

	/// <summary>
	/// Fills the camera view with the battle background, and widens the board background only when
	/// it is narrower than the UI screen width, so it is never shrunk.
	/// </summary>
	private void DoStretch()
	{
		GL.Inst.StretchToFill(m_BattleCamera, m_BattleBGTexture);

		if( m_BattleBoardBGSprite.width < GL.Inst.UICameraScreenSize.x )
		{
			GL.Inst.StretchUIWidget(m_BattleBoardBGSprite, GL.Inst.UICameraScreenSize.x);
		}
	}

	private void SetUIData()
	{
		// Time.timeScale is global, so the default speed is applied at scene start rather than
		// left at whatever an earlier scene set.
		Time.timeScale = SPEED_TIMESCALE[m_SpeedStep];
		m_SpeedBtnLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BattleLogSpeed), DISPLAY_SPEED[m_SpeedStep]);
		m_StartBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BattleLogStart);

        GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.Loop, GLEnum.BattleSceneSound.BGM_VisualNovel_02);

		m_StateWeatherSprite.spriteName = SNConst.GetBattleFieldWeatherSpriteName(m_BattleLogInfoData.WeatherType);
		m_StateFieldSprite.spriteName = SNConst.GetBattleFieldTypeSpriteName(m_BattleLogInfoData);
    }

    /// <summary>
    /// Both managers are added to the battle field object, and the unit manager receives its widget
    /// references before its callbacks are subscribed.
    /// </summary>
    private void InitScripts()
    {
		m_BattleUserInfoMng = m_BattleFieldObj.AddComponent<BattleUserInfoManager>();
		m_BattleUserInfoMng.m_LeftUserObj = m_LeftUserObj;
		m_BattleUserInfoMng.m_RightUserObj = m_RightUserObj;

        m_BattleBoardUI = m_BoardUIObj.AddComponent<BattleBoardUI>();
		m_BattleMng = m_BattleFieldObj.AddComponent<BattleUnitManager>();
		m_BattleMng.m_RoundLabel = m_RoundLabel;
		m_BattleMng.m_LeftUserObj = m_LeftUserObj;
		m_BattleMng.m_RightUserObj = m_RightUserObj;
		m_BattleMng.m_BattleUserInfoMng = m_BattleUserInfoMng;
		m_BattleMng.m_BattleBoardUI = m_BattleBoardUI;
		m_BattleMng.m_GarbageUIObj = m_GarbageUIObj;
		m_BattleMng.m_UnitProfileBaseObj = m_UnitProfileBaseObj;
		m_BattleMng.BattleInitCompleteCallback += SetInitUI;
		m_BattleMng.BattleTurnStartCallback += SetBattleStartUI;
		m_BattleMng.BattleFinishCallback += SetBattleFinishUI;

		// Handlers are bound by name string, so the On...Click methods must keep these exact
		// names.
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseClick");
		GL.Inst.InstallButtonMsg(m_SpeedBtnObj, gameObject, "OnSpeedClick");
		GL.Inst.InstallButtonMsg(m_StartBtnObj, gameObject, "OnStartClick");
		GL.Inst.InstallButtonMsg(m_PauseBtnObj, gameObject, "OnPauseClick");
		GL.Inst.InstallButtonMsg(m_BattleLogBtnObj, gameObject, "OnLogClick");
	}

    /// <summary>
    /// Called by the unit manager's init callback; after a replay has been requested it starts the
    /// turn at once instead of waiting for another click.
    /// </summary>
    private void SetInitUI()
    {
		if( m_IsReStart )
		{
			// Cleared first, so that OnStartClick takes the StartBattleTurn branch rather than the
			// replay branch.
			m_IsReStart = false;	
			OnStartClick();
		}
		else
		{
			m_StartBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BattleLogStart);
			m_StartBtnObj.SetActive(true);
			m_SpeedBtnObj.SetActive(false);
			m_PauseBtnObj.SetActive(false);
		}
    }

    /// <summary>
    /// Picks the result label text and background image from the log's battle result; for example,
    /// TacticalLose selects the TacticalLose string and image.
    /// </summary>
    private void SetBattleResultUI()
    {
		GLEnum.ButtonStringType resultType = GLEnum.ButtonStringType.None;
		GLEnum.MessageImageType imageType = GLEnum.MessageImageType.BattleWin;

		switch( m_BattleLogInfoData.BattleResult )
		{
		case GLEnum.BattleResultType.Win:
			resultType = GLEnum.ButtonStringType.MsgTypeBattleWin;
			imageType = GLEnum.MessageImageType.BattleWin;
			break;
		case GLEnum.BattleResultType.GreatWin:
			resultType = GLEnum.ButtonStringType.MsgTypeBattleGreatWin;
			imageType = GLEnum.MessageImageType.BattleGreatWin;
			break;
		case GLEnum.BattleResultType.TacticalWin:
			resultType = GLEnum.ButtonStringType.MsgTypeBattleTacticalWin;
			imageType = GLEnum.MessageImageType.BattleTacticalWin;
			break;
		case GLEnum.BattleResultType.Lose:
			resultType = GLEnum.ButtonStringType.MsgTypeBattleLose;
			imageType = GLEnum.MessageImageType.BattleLose;
			break;
		case GLEnum.BattleResultType.TacticalLose:
			resultType = GLEnum.ButtonStringType.MsgTypeBattleTacticalLose;
			imageType = GLEnum.MessageImageType.BattleTacticalLose;
			break;
		case GLEnum.BattleResultType.DisgracefulLose:
			resultType = GLEnum.ButtonStringType.MsgTypeBattleDisgracefulLose;
			imageType = GLEnum.MessageImageType.BattleDisgracefulLose;
			break;
		case GLEnum.BattleResultType.Draw:
			resultType = GLEnum.ButtonStringType.MsgTypeBattleDraw;
			imageType = GLEnum.MessageImageType.BattleDraw;
			break;
		// An unknown result leaves the string type None and keeps the BattleWin image.
		default:
			break;
		}

		m_BattleResultLabel.text = GL.Inst.LocalStringMgr.GetButtonString(resultType);
		m_BattleResultBGTexture.mainTexture = GL.Inst.LoadMessageImageTexture(imageType);

		m_PauseTextLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Pause);
		// Background width is the printed label width times its local scale plus 100; for example,
		// a label 80 wide at scale 1 gives 180.
		float width = m_PauseTextLabel.printedSize.x * m_PauseTextLabelObj.transform.localScale.x;
		GL.Inst.StretchUIWidget(m_PauseTextBGSprite, width + 100f);
	}

    /// <summary>
    /// Turn-start callback: it swaps the background music to the replay track, arms replay mode,
    /// and shows speed and pause in their unpaused look.
    /// </summary>
    private void SetBattleStartUI()
    {
		GL.Inst.SoundMgr.StopSceneSound(GLEnum.BattleSceneSound.BGM_VisualNovel_02);

		GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.Loop, GLEnum.BattleSceneSound.BGM_Battle_Replay);

		m_IsReStart = true;

		m_StartBtnObj.SetActive(false);
		m_SpeedBtnObj.SetActive(true);
		m_PauseBtnObj.SetActive(true);
		m_PauseBtnPauseSpritebj.SetActive(true);
		m_PauseBtnPlaySpritenObj.SetActive(false);
		m_PauseTextUIObj.SetActive(false);
    }

    /// <summary>
    /// Finish callback: it relabels the start button as restart, so the next click goes through the
    /// m_IsReStart branch of OnStartClick.
    /// </summary>
    private void SetBattleFinishUI()
    {
		GL.Inst.SoundMgr.StopSceneSound(GLEnum.BattleSceneSound.BGM_Battle_Replay);

        m_StartBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BattleLogRestart);
		m_StartBtnObj.SetActive(true);
		m_SpeedBtnObj.SetActive(false);
		m_PauseBtnObj.SetActive(false);

		ShowResult();
    }

	/// <summary>
	/// Each finish adds new TweenAlpha components, so the previous pair is destroyed first to keep
	/// replays from stacking tweens on the same objects.
	/// </summary>
	private void ShowResult()
	{		
		float animeTime = 0.5f;
		if( m_ResultAnimation != null )
		{
			Destroy(m_ResultAnimation);
		}
        if( m_ResultAnimation2 != null )
        {
            Destroy(m_ResultAnimation2);
        }

		// Alpha is reset to 0 before the tweens are added, so the banner fades in from invisible
		// each time it is shown.
		m_BattleResultLabel.alpha = 0;
		m_BattleResultBGTexture.alpha = 0;

		m_ResultAnimation = m_BattleResultLabelObj.AddComponent<TweenAlpha>();
		m_ResultAnimation.from = 0f;
		m_ResultAnimation.to = 1f;
		m_ResultAnimation.duration = animeTime;
		// ignoreTimeScale keeps the 0.5 second fade at real-time speed even at step 0 (scale 0.5)
		// or while paused.
		m_ResultAnimation.ignoreTimeScale = true;

		m_ResultAnimation2 = m_BattleResultBGTextureObj.AddComponent<TweenAlpha>();
		m_ResultAnimation2.from = 0f;
		m_ResultAnimation2.to = 1f;
		m_ResultAnimation2.duration = animeTime;
		m_ResultAnimation2.ignoreTimeScale = true;

        m_BattleResultUIObj.SetActive(true);

		switch( m_BattleLogInfoData.BattleResult )
		{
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

			// Unlisted results play the win sound.
			default:
				GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, GLEnum.BattleSceneSound.EFM_Battle_Win);
				break;
		}
	}

	/// <summary>
	/// Cycles through the steps 0, 1 and 2 and wraps; from step 2 a click goes to step 0, which
	/// sets time scale 0.5 and shows speed 1.
	/// </summary>
	private void OnSpeedClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_SpeedStep++;
		if( m_SpeedStep >= DISPLAY_SPEED.Length )
		{
			m_SpeedStep = 0;
		}

		Time.timeScale = SPEED_TIMESCALE[m_SpeedStep];
		m_SpeedBtnLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BattleLogSpeed), DISPLAY_SPEED[m_SpeedStep]);

		// Setting a non-zero time scale ends any pause, so the pause icon and text are reset to
		// match.
		m_PauseBtnPauseSpritebj.SetActive(true);
		m_PauseBtnPlaySpritenObj.SetActive(false);
		m_PauseTextUIObj.SetActive(false);
	}

	/// <summary>
	/// Time.timeScale persists across scene loads, so it is reset to 1 before leaving.
	/// </summary>
	private void OnCloseClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		Time.timeScale = 1f;

		// Goes back to the battle field scene when that was the previous scene; otherwise it takes
		// the scene named in the log data.
		if( GL.Inst.SceneMgr.PrevSceneType == GLEnum.SceneType.BattleFieldScene )
		{
			m_BattleScene.LaunchNextScene(GLEnum.SceneType.BattleFieldScene, true);
		}
		else
		{
			m_BattleScene.LaunchNextScene(m_BattleLogInfoData.NextSceneType, true);
		}
	}

	/// <summary>
	/// A time scale of 0 is the only pause flag, so resuming restores the scale of the current
	/// speed step rather than 1.
	/// </summary>
	private void OnPauseClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if( Time.timeScale == 0)
		{
			Time.timeScale = SPEED_TIMESCALE[m_SpeedStep];
			m_SpeedBtnLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BattleLogSpeed), DISPLAY_SPEED[m_SpeedStep]);

			m_PauseBtnPauseSpritebj.SetActive(true);
			m_PauseBtnPlaySpritenObj.SetActive(false);
			m_PauseTextUIObj.SetActive(false);
		}
		else
		{
			Time.timeScale = 0;

			m_PauseBtnPauseSpritebj.SetActive(false);
			m_PauseBtnPlaySpritenObj.SetActive(true);
			m_PauseTextUIObj.SetActive(true);
		}
	}

	/// <summary>
	/// With m_IsReStart false it starts the first turn; otherwise it hides the result and all the
	/// controls and asks the manager to replay.
	/// </summary>
	private void OnStartClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_Action_Normal);

		if( !m_IsReStart )
		{
			m_BattleMng.StartBattleTurn();
		}
		else
		{
			m_BattleResultUIObj.SetActive(false);

			m_StartBtnObj.SetActive(false);
			m_SpeedBtnObj.SetActive(false);
			m_PauseBtnObj.SetActive(false);

			m_BattleMng.ReStartBattleTurn();
		}
	}

	/// <summary>
	/// Pauses before opening the log only while a turn is running (pause button visible) and not
	/// already paused, and leaves the speed step untouched so OnPauseClick can restore it.
	/// </summary>
	private void OnLogClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_Action_Normal);

		if( m_PauseBtnObj.activeInHierarchy )
		{
			if( Time.timeScale != 0f )
			{
				m_PauseBtnPauseSpritebj.SetActive(false);
				m_PauseBtnPlaySpritenObj.SetActive(true);
				m_PauseTextUIObj.SetActive(true);

				Time.timeScale = 0f;
			}
		}
		
		// The popup gets the same log data object that this screen reads.
		BattleLogPopup logPopup = GL.Inst.PopupMgr.ShowPopup<BattleLogPopup>();
		logPopup.m_BattleLogInfoData = m_BattleLogInfoData;
	}
}
