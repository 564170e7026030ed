/*
 * Draws one land marker on the kingdom map and keeps it in step with the game data. The marker
 * shows the building, shield, name, guild and flag, a countdown badge for this land's soonest
 * action, and attack or intercept arrows to other lands. Start looks up the child objects and then
 * draws everything once. Update redraws the land part whenever the cached land state, owner or
 * Value1 no longer matches m_LandData. Callers refresh actions by replacing m_ActionIDList or
 * m_EnemyIDList and then calling UpdateActionUIData. Arrows are nested AttackUI components added
 * to clones of hidden template objects; ShowActionEvent adds a short-lived feedback icon that
 * fades in, waits and fades out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Scenes/KingdomScene/UI/KingdomLandUI")]
public class KingdomLandUI : MonoBehaviour
{
	/// <summary>
	/// Nothing in this class assigns the public fields below. UpdateLandUI reads
	/// m_GuildData.MyGuild and m_GuildCodeData directly, so both must be set before Start runs.
	/// </summary>
	public KingdomScene m_KingdomScene;
	public KingdomUI m_KingdomUI;

	/// <summary>
	/// If this is null, InitLandUI hides the whole marker. If it is null or IsCrack,
	/// FindGameObjects leaves the attack and defence templates unassigned.
	/// </summary>
	public KingdomData.LandData m_LandData;
	/// <summary>
	/// Own action IDs are resolved with KingdomActionData.GetActionData. IDs in m_EnemyIDList are
	/// resolved with GetEnemyData.
	/// </summary>
	public List<long> m_ActionIDList;
	public List<long> m_EnemyIDList;
	public GuildData m_GuildData;
	public GuildData.GuildCodeData m_GuildCodeData;

	protected GameObject m_BuildingSpriteObj;
	protected GameObject m_ShieldSpriteObj;

	protected GameObject m_NameLabelObj;
	protected GameObject m_GuildLabelObj;
	protected GameObject m_GuildIconSpriteObj;
	protected GameObject m_BankruptcySpriteObj;
	protected GameObject m_Bankruptcy2SpriteObj;
	protected GameObject m_FlagUIObj;
	protected GameObject m_UserMarkSpriteObj;
	protected GameObject m_UserFlagSpriteObj;

	private GameObject m_EffectUIObj;
	private GameObject m_InfoUIObj;
	private GameObject m_InfoCountLabelObj;

	protected GameObject m_ActionUIObj;
	protected GameObject m_ActionBGSpriteObj;
	protected GameObject m_ActionHeroProfileSpriteObj;
	protected GameObject m_ActionHeroProfileFGSpriteObj;
	protected GameObject m_ActionIconSpriteObj;
	protected GameObject m_ActionTimeLabelObj;

	protected GameObject m_AttackUISrcObj;
	protected GameObject m_DefenceUISrcObj;

	protected GameObject m_StateUIObj;
	protected GameObject m_StateItemSrcObj;
    protected GameObject m_StateItemSrcFGSpriteObj;

	protected UISprite m_BuildingSprite;
	protected UISprite m_ShieldSprite;

	protected UILabel m_NameLabel;
	protected UILabel m_GuildLabel;
	protected UISprite m_GuildIconSprite;
	protected UISprite m_UserMarkSprite;
	protected UISprite m_UserFlagSprite;

	protected UIAtlas m_GuildMarkAtlas;
	protected UIAtlas m_ActionHeroProfileAtlas;

	protected UISprite m_ActionBGSprite;
	protected UISprite m_ActionHeroProfileSprite;
	protected UISprite m_ActionHeroProfileFGSprite;
	protected UISprite m_ActionIconSprite;
	protected UILabel m_ActionTimeLabel;

	private UILabel m_InfoCountLabel;

	protected UISprite m_StateItemSrcSprite;
    protected UISprite m_StateItemSrcFGSprite;

	/// <summary>
	/// Snapshot of LandState, UserID and Value1 taken by UpdateLandUI. Update compares it with
	/// m_LandData to decide whether to redraw.
	/// </summary>
	protected GLEnum.KingdomLandState m_LandState;
	protected long m_LandUserID;
	protected int m_Value1;

	protected KingdomActionData.ActionData m_ActionData;
	protected KingdomActionData.ActionData m_EnemyData;

	/// <summary>
	/// Added to m_ActionUIObj the first time the badge is shown. Destroyed by UpdateActionUI once
	/// no own actions remain.
	/// </summary>
	protected SimpleTimer m_ActionTimer;

	// 행동에 따른 그룹화
	protected List<long> m_ActionIDGroupList;
	/// <summary>
	/// Filled by CalcGroupActionID. It holds at most one action ID per territory: the one with the
	/// fewest remaining seconds.
	/// </summary>
	protected List<long> m_EnemyIDGroupList;
	/// <summary>
	/// Live arrow instances, own and enemy together. UpdateAttackUI adds to this list and removes
	/// from it.
	/// </summary>
	protected List<AttackUI> m_AttackUIList;
	protected int m_LineForwardDistance;

	/// <summary>
	/// The one feedback icon currently on screen. SetActionEvent replaces it, and FinishHideStateUI
	/// destroys it.
	/// </summary>
	protected GameObject m_StateItemObj;

	private Animator m_EffectAnimator;

    private UserInfoData m_UserInfoData = null;
	/// <summary>
	/// One arrow from an action's start land to its target land, with an army unit, flag, hero
	/// portrait and countdown placed along it. UpdateAttackUI sets m_ActionID, m_LandData,
	/// m_KingdomUI and m_IsEnemy on an inactive clone before activating it, so Start already sees
	/// them.
	/// </summary>
	protected class AttackUI : MonoBehaviour
	{
		public ManageInfoData	m_ManageInfoData;
		public UserInfoData		m_UserInfoData;

		public long m_ActionID;
		public KingdomData.LandData	m_LandData;
		public KingdomUI m_KingdomUI;
		public bool m_IsEnemy;

		private GameObject m_ArrowSpriteObj;
		private GameObject m_ActionUnitObj;
		private GameObject m_ActionArmUnitObj;
		private GameObject m_ActionFlagSpriteObj;
		private GameObject m_ActionMarkSpriteObj;
		private GameObject m_ActionHeroProfileSpriteObj;
		private GameObject m_ActionIconSpriteObj;
		private GameObject m_ActionTimeLabelObj;

		private UISprite m_ArrowSprite;
		private TweenPosition m_ArrowSpriteTP;
		private UISprite m_ActionFlagSprite;
		private UISprite m_ActionMarkSprite;
		private UIAtlas m_ActionHeroProfileAtlas;
		private UISprite m_ActionHeroProfileSprite;
		private UISprite m_ActionIconSprite;
		private UILabel m_ActionTimeLabel;

		/// <summary>
		/// Width in pixels of the arrow sprite's atlas entry. All line lengths and unit offsets are
		/// multiples of it.
		/// </summary>
		private int m_ArrowSize;
		/// <summary>
		/// Distance between the two land positions minus three arrow widths. It stays 0 when
		/// SetAttackArrow finds no case that fits.
		/// </summary>
		private float m_LineDistance;

		private SimpleTimer m_ActionTimer;

		private KingdomActionData.ActionData m_ActionData;

		/// <summary>
		/// True when the arrow angle lies strictly between -90 and 90 degrees, that is, when the
		/// target is to the right of the start. It picks the mirroring and the vertical side of the
		/// unit.
		/// </summary>
		private bool m_IsLeft;

		private UIAtlas m_UserSymbolAtlas;

		/// <summary>
		/// Looks the action data up again, because the owner may have replaced it, and redraws only
		/// the length and the unit position. The angle is not recomputed. Before Start has run
		/// FindGameObjects, m_ArrowSprite is null and the call does nothing.
		/// </summary>
		public void UpdateArrowLine()
		{
			if(m_ArrowSprite != null)
			{
				m_ActionData = GetActionData(m_ActionID);

				SetArrowLine();
			}
		}
		 
		/// <summary>
		/// Runs before Start, so the data sources are ready when Start first calls GetActionData.
		/// </summary>
		void Awake()
		{
			m_LineDistance = 0.0f;
			
			m_UserSymbolAtlas = GL.Inst.LoadResMgrUserSymbolAtlas();

			m_ManageInfoData = DM.Inst.ManageData;
			m_UserInfoData = DM.Inst.UserInfoData;
		}

		/// <summary>
		/// The action data must be fetched before SetAttackArrow and SetActionUI read it.
		/// FindGameObjects must run before InitScripts, which uses the sprites it finds.
		/// </summary>
		void Start()
		{
			m_ActionData = GetActionData(m_ActionID);

			FindGameObjects();
			InitScripts();
			SetAttackArrow();
			SetActionUI();
		}

		/// <summary>
		/// The child paths are fixed. If any child is missing, transform.Find returns null and the
		/// .gameObject access throws.
		/// </summary>
		void FindGameObjects()
		{
			m_ArrowSpriteObj		= transform.Find("ArrowSprite").gameObject;
			m_ActionUnitObj			= transform.Find("ActionUnit").gameObject;
			m_ActionArmUnitObj		= m_ActionUnitObj.transform.Find("ArmUnitSprite").gameObject;
			m_ActionFlagSpriteObj	= m_ActionArmUnitObj.transform.Find("FlagSprite").gameObject;
			m_ActionMarkSpriteObj	= m_ActionArmUnitObj.transform.Find("MarkSprite").gameObject;
			m_ActionHeroProfileSpriteObj = m_ActionUnitObj.transform.Find("HeroProfileSprite").gameObject;
			m_ActionIconSpriteObj	= m_ActionUnitObj.transform.Find("ActionIconSprite").gameObject;
			m_ActionTimeLabelObj	= m_ActionUnitObj.transform.Find("LabelOffset/TimeLabel").gameObject;

			m_ArrowSprite			= m_ArrowSpriteObj.GetComponent<UISprite>();
			m_ArrowSpriteTP			= m_ArrowSpriteObj.GetComponent<TweenPosition>();
			m_ActionFlagSprite		= m_ActionFlagSpriteObj.GetComponent<UISprite>();
			m_ActionMarkSprite		= m_ActionMarkSpriteObj.GetComponent<UISprite>();
			m_ActionHeroProfileSprite = m_ActionHeroProfileSpriteObj.GetComponent<UISprite>();
			m_ActionIconSprite		= m_ActionIconSpriteObj.GetComponent<UISprite>();
			m_ActionTimeLabel		= m_ActionTimeLabelObj.GetComponent<UILabel>();

			m_ArrowSize				= m_ArrowSprite.GetAtlasSprite().width;
		}

		void InitScripts()
		{
			m_ActionFlagSprite.atlas = m_UserSymbolAtlas;
			m_ActionMarkSprite.atlas = m_UserSymbolAtlas;

			// The string must match the name of OnAttackUnitClick below.
			GL.Inst.InstallButtonEvent(m_ActionUnitObj, this, "OnAttackUnitClick");
		}

		/// <summary>
		/// Reads the enemy table for enemy arrows and the player's own table otherwise, using the
		/// same ID.
		/// </summary>
		KingdomActionData.ActionData GetActionData(long actionID)
		{
			return m_IsEnemy ? m_UserInfoData.KingdomActionData.GetEnemyData(actionID) : m_UserInfoData.KingdomActionData.GetActionData(actionID);
		}

		/// <summary>
		/// Only enemy arrows respond to a click. The attack must not already be intercepted, and
		/// its target must be the current territory. The popup opens preset to intercept from the
		/// enemy's start land, with this enemy action as the target.
		/// </summary>
		void OnAttackUnitClick()
		{
			var enemyData = GetActionData(m_ActionID);

            if (m_IsEnemy == false || enemyData.AlreadyInterceptAttack || enemyData.TargetLandData.IsCurrentTerritory == false)
			{
				return;
			}
			
			var popup = GL.Inst.PopupMgr.ShowPopup<KingdomActionPopup>();

			popup.SelectedLandData = enemyData.StartLandData;
			popup.SelectedActionType = GLEnum.KingdomActionType.Intercept;
			popup.SelectedTarget = m_ActionID;
		}

		/// <summary>
		/// An enemy arrow shows the symbols of the land it started from. An own arrow shows the
		/// player's own flag and mark. The same four IDs feed both the flag sprite and the mark
		/// sprite, each with its own symbol type.
		/// </summary>
		void SetFlagUIData()
		{
			int flagID		= -1;
			int flagColorID = -1;
			int markID		= -1;
			int markColorID	= -1;

			if(m_IsEnemy)
			{
				flagID			= m_ActionData.StartLandData.FlagID;
				flagColorID		= m_ActionData.StartLandData.FlagColorID;
				markID			= m_ActionData.StartLandData.MarkID;
				markColorID		= m_ActionData.StartLandData.MarkColorID;
			}
			else
			{
				flagID			= m_UserInfoData.FlagID;
				flagColorID		= m_UserInfoData.FlagColorID;
				markID			= m_UserInfoData.MarkID;
				markColorID		= m_UserInfoData.MarkColorID;
			}


			m_ActionFlagSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Flag, flagID, markID);
			m_ActionFlagSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Flag, flagColorID, markColorID);

			m_ActionMarkSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Mark, flagID, markID);
			m_ActionMarkSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Mark, flagColorID, markColorID);
		}

		/// <summary>
		/// Converts a count of arrow widths to pixels, truncating. With m_ArrowSize 20 and count 3
		/// the result is 60.
		/// </summary>
		private int ArrowSpace(float count)
		{
			return (int)(m_ArrowSize * count);
		}
		/// <summary>
		/// Example: from (0,0) to (0,100) with 20-pixel arrows gives a line distance of 100 - 60 =
		/// 40 and an angle of 90. The root is rotated by the angle so the line points at the
		/// target. The unit is a child of the root and gets the opposite rotation, so it ends up
		/// upright.
		/// </summary>
		void SetArrow(Vector2 from, Vector2 to)
		{
			m_LineDistance = Vector2.Distance(from, to) - ArrowSpace(3);
			SetArrowLine();

			Vector2 d = to - from;
			float angle = (float)Math.Atan2(d.y, d.x) * Mathf.Rad2Deg;
			m_ActionUnitObj.transform.eulerAngles = new Vector3(0, 0, -angle);
			transform.eulerAngles = new Vector3(0, 0, angle);
			m_IsLeft = Mathf.Abs(angle) < 90;
			// When the target is not to the right, the army sprite is flipped horizontally. The
			// mark, scaled to 0.3, is flipped with it.
			m_ActionArmUnitObj.transform.localScale = new Vector2(m_IsLeft ? 1 : -1, 1);
			m_ActionMarkSpriteObj.transform.localScale = new Vector2(m_IsLeft ? 0.3f : -0.3f, 0.3f);
		}

		/// <summary>
		/// Returns the fraction of the line the action covers before its crash point. Anything that
		/// is not an intercept returns 1. The attack side of an intercept returns its own
		/// CrashProcess. The interceptor returns 1 minus its counterpart's CrashProcess, looking
		/// the counterpart up by SubActionID in the opposite table. If the counterpart is not
		/// found, it returns 1.
		/// </summary>
		float GetCrashProcess()
		{
			if(m_ActionData.IsInterceptAttack)
			{
				if(m_ActionData.ActionType == GLEnum.KingdomActionType.Attack)
				{
					return m_ActionData.CrashProcess;
				}

				KingdomActionData.ActionData actionData;

				if(m_ActionData.IsEnemyData)
				{
					actionData = m_UserInfoData.KingdomActionData.GetActionData(m_ActionData.SubActionID);
				}
				else
				{
					actionData = m_UserInfoData.KingdomActionData.GetEnemyData(m_ActionData.SubActionID);
				}

				if(actionData != null)
				{
					return 1.0f - actionData.CrashProcess;
				}
			}

			return 1.0f;
		}

		/// <summary>
		/// Example: with a line distance of 200, arrow size 20 and crash process 0.75, the attack
		/// part is ceil(150/20) = 8 arrows = 160 pixels. The retreat offset is ceil(50/20) = 3
		/// arrows plus 2 spare = 100 pixels. The sprite is then 160 wide and starts at x = -100.
		/// </summary>
		void SetArrowLine()
		{
			float crashProcess	= GetCrashProcess();

			float doLineDis		= m_LineDistance * crashProcess;
			float reLineDis		= m_LineDistance * (1.0f - crashProcess);

			int doLineCount		= Mathf.CeilToInt(doLineDis / m_ArrowSize);
			int reLineCount		= Mathf.CeilToInt(reLineDis / m_ArrowSize);

			int attackW			= m_ArrowSize * doLineCount;
			int retreatW		= m_ArrowSize * reLineCount + ArrowSpace(2);

			// 공격하는 선
			m_ArrowSprite.width						= attackW;

			// 후퇴하는 선
			m_ArrowSpriteObj.transform.localPosition = new Vector2(-retreatW, 0);
			// The tween endpoints are reset on every redraw so its movement of one arrow width
			// starts from the new offset.
			m_ArrowSpriteTP.from = new Vector2(-retreatW, 0);
			m_ArrowSpriteTP.to = new Vector2(-retreatW + m_ArrowSize, 0);

			// 군대 유닛 위치
			SetUnitPos();
		}

		/// <summary>
		/// Moves the unit along the line according to ProgressValue scaled by the crash process.
		/// Example: line distance 200 and arrow size 20 give lineCount 9 and posX 180. Progress 0
		/// puts the unit at -260, progress 0.5 at -170 and progress 1 at -80. The y offset is +15
		/// or -15 depending on m_IsLeft.
		/// </summary>
		void SetUnitPos()
		{
			int lineCount = Mathf.CeilToInt((m_LineDistance - ArrowSpace(2)) / m_ArrowSize);
			int posX = m_ArrowSize * lineCount;
			float crashProcess = GetCrashProcess();

			m_ActionUnitObj.transform.localPosition = new Vector2(
				(float)(posX * -(1.0f - m_ActionData.ProgressValue * crashProcess)) - ArrowSpace(4)
				, (m_IsLeft ? 1 : -1) * 15);
		}

		/// <summary>
		/// If both ends are in the same kingdom, both use real land positions. Across kingdoms, the
		/// end in this land's kingdom uses GetLandPosition and the other end uses GetVLandPosition.
		/// If neither cross-kingdom case matches, no arrow is placed, but the flag is still set.
		/// </summary>
		void SetAttackArrow()
		{
			if(m_ActionData != null)
			{
				if(m_ActionData.StartLandData.IsSameKingdom(m_ActionData.TargetLandData))
				{
					SetArrow(
						m_KingdomUI.GetLandPosition(m_ActionData.StartLandData.LandIndex),
						m_KingdomUI.GetLandPosition(m_ActionData.TargetLandData.LandIndex));
				}
				else
				{
					if(m_ActionData.StartLandData.Kingdom.KingdomID == m_LandData.Kingdom.KingdomID && m_ActionData.TargetLandData.Kingdom.KingdomID != m_LandData.Kingdom.KingdomID)
					{
						SetArrow(
							m_KingdomUI.GetLandPosition(m_ActionData.StartLandData.LandIndex),
							m_KingdomUI.GetVLandPosition(m_ActionData.TargetLandData.LandIndex));
					}
					else if(m_ActionData.StartLandData.Kingdom.KingdomID != m_LandData.Kingdom.KingdomID && m_ActionData.TargetLandData.Kingdom.KingdomID == m_LandData.Kingdom.KingdomID)
					{
						SetArrow(
							m_KingdomUI.GetVLandPosition(m_ActionData.StartLandData.LandIndex),
							m_KingdomUI.GetLandPosition(m_ActionData.TargetLandData.LandIndex));
					}
				}

				SetFlagUIData();
			}
		}

		/// <summary>
		/// Runs once from Start, so the depth raise is applied once. If the profile atlas has no
		/// sprite with this name, the "TransParent" sprite is used instead.
		/// </summary>
		void SetActionUI()
		{
			var profileSpriteName = m_ActionData.MasterHeroData.ProfileSpriteName;
			m_ActionHeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileSpriteName);
			m_ActionHeroProfileSprite.atlas = m_ActionHeroProfileAtlas;
			m_ActionHeroProfileSprite.spriteName = GL.Inst.HasAtlasSprite(m_ActionHeroProfileAtlas, profileSpriteName) ? profileSpriteName : "TransParent";
			m_ActionHeroProfileSprite.depth += GL.Inst.GetAtlasNumber(m_ActionHeroProfileAtlas) + 10;

			m_ActionIconSprite.spriteName		= SNConst.GetKingdomActionArmIconSpriteName(m_ActionData.ActionType);

			m_ActionTimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ActionData.RemainingSeconds));
			
			InstallActionUpdateTimer();
		}

		/// <summary>
		/// At most one timer per arrow. It fires every second and follows Time.timeScale, because
		/// m_IgnoreTimeScale is false.
		/// </summary>
		void InstallActionUpdateTimer()
		{
			if(m_ActionTimer == null)
			{
				m_ActionTimer					= gameObject.AddComponent<SimpleTimer>();
				m_ActionTimer.m_Interval		= 1f;
				m_ActionTimer.m_IgnoreTimeScale	= false;
				m_ActionTimer.m_CallBack		= ActionTimer;
			}
		}

		/// <summary>
		/// Uses the cached m_ActionData, which UpdateArrowLine refreshes, so the countdown and the
		/// unit move together each tick.
		/// </summary>
		void ActionTimer()
		{
			m_ActionTimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ActionData.RemainingSeconds));
				
			SetUnitPos();
		}
	}

	/// <summary>
	/// The lists must exist before InitLandUI, because UpdateAttackUI and CalcGroupActionID use
	/// them straight away. m_UserInfoData must be set first for the same reason.
	/// </summary>
	void Start()
	{
        m_UserInfoData = DM.Inst.UserInfoData;
		m_AttackUIList = new List<AttackUI>();
		m_ActionIDGroupList = new List<long>();
		m_EnemyIDGroupList = new List<long>();
		
		FindGameObjects();
		InitLandUI();
	}

	/// <summary>
	/// Polls every frame. UpdateLandUI refreshes the snapshot, so each change causes one redraw.
	/// Action and arrow parts are not refreshed here.
	/// </summary>
	void Update()
	{
		if(m_LandData != null)
		{
			if(m_LandState != m_LandData.LandState || m_LandUserID != m_LandData.UserID || m_Value1 != m_LandData.Value1)
			{
				UpdateLandUI();
			}
		}
	}

	//=========================================================================================================
	protected virtual void OnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,GLEnum.GlobalSound.EFM_ButtonNormal);

		var popup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
		popup.SelectedLandData = m_LandData;
	}

	/// <summary>
	/// Redraws the land part even when the snapshot has not changed.
	/// </summary>
	public void UpdateLandUIData()
	{
		UpdateLandUI();
	}

	/// <summary>
	/// Assign the new m_ActionIDList and m_EnemyIDList before calling this. The badge is picked
	/// from the raw list, and the arrows from the grouped lists.
	/// </summary>
	public virtual void UpdateActionUIData()
	{
		UpdateActionUI();
		UpdateAttackUI();
	}

	public void ShowActionEvent(KingdomActionData.ReqData actionReqData)
	{
		SetActionEvent(actionReqData);
	}

	/// <summary>
	/// Virtual, so a subclass can change the layout. Base, Start and InitLandUI all depend on the
	/// fields it assigns.
	/// </summary>
	protected virtual void FindGameObjects()
	{
		m_BuildingSpriteObj = transform.Find("BuildingSprite").gameObject;
		m_ShieldSpriteObj = transform.Find("ShieldSprite").gameObject;

		m_NameLabelObj = transform.Find("NameUI/LabelOffset/NameLabel").gameObject;
		m_GuildLabelObj = transform.Find("NameUI/LabelOffset/GuildLabel").gameObject;
		m_GuildIconSpriteObj = transform.Find("NameUI/GuildMarkSprite").gameObject;
		m_BankruptcySpriteObj = transform.Find("NameUI/BankruptcySprite").gameObject;
		m_Bankruptcy2SpriteObj = transform.Find("NameUI/Bankruptcy2Sprite").gameObject;

		m_FlagUIObj = transform.Find("NameUI/FlagUI").gameObject;
		m_UserMarkSpriteObj = m_FlagUIObj.transform.Find("MarkSprite").gameObject;
		m_UserFlagSpriteObj = m_FlagUIObj.transform.Find("FlagSprite").gameObject;

		// Crack land gets no arrow templates, so those two fields stay null for it.
		if(m_LandData != null && m_LandData.IsCrack == false)
		{
			m_AttackUISrcObj		= transform.Find("AttackUI").gameObject;
			m_DefenceUISrcObj		= transform.Find("DefenceUI").gameObject;

			// The templates stay hidden. UpdateAttackUI clones them, and a clone of an inactive
			// object starts inactive.
			m_AttackUISrcObj.SetActive(false);
			m_DefenceUISrcObj.SetActive(false);
		}
		
		m_ActionUIObj				= transform.Find("ActionUI").gameObject;
		m_ActionBGSpriteObj			= m_ActionUIObj.transform.Find("ActionBGSprite").gameObject;
		m_ActionHeroProfileSpriteObj = m_ActionUIObj.transform.Find("HeroProfileSprite").gameObject;
		m_ActionHeroProfileFGSpriteObj = m_ActionHeroProfileSpriteObj.transform.Find("HeroProfileFGSprite").gameObject;
		m_ActionIconSpriteObj		= m_ActionUIObj.transform.Find("ActionIconSprite").gameObject;
		m_ActionTimeLabelObj		= m_ActionUIObj.transform.Find("LabelOffset/TimeLabel").gameObject;

		m_EffectUIObj = transform.Find("EffectUI").gameObject;
		m_EffectAnimator = m_EffectUIObj.GetComponent<Animator>();

		m_StateUIObj				= transform.Find("StateUI").gameObject;
		m_StateItemSrcObj			= m_StateUIObj.transform.Find("StateItem").gameObject;
        m_StateItemSrcFGSpriteObj   = m_StateItemSrcObj.transform.Find("FGSprite").gameObject;

		m_StateItemSrcSprite		= m_StateItemSrcObj.GetComponent<UISprite>();
		m_StateItemSrcFGSprite		= m_StateItemSrcFGSpriteObj.GetComponent<UISprite>();

		// The feedback icon template uses the feedback atlas. "SmallFrame" is its fixed frame
		// sprite.
		m_StateItemSrcSprite.atlas	= GL.Inst.LoadResMgrFeedbackProfileAtlas();
		m_StateItemSrcFGSprite.atlas = GL.Inst.LoadResMgrFeedbackProfileAtlas();
		m_StateItemSrcFGSprite.spriteName = "SmallFrame";

		// InfoUI is optional. Every later use checks m_InfoUIObj for null.
		var infoUITr				= transform.Find("InfoUI");
		if(infoUITr != null)
		{
			m_InfoUIObj = infoUITr.gameObject;
			m_InfoCountLabelObj = m_InfoUIObj.transform.Find("IconSprite/CountLabel").gameObject;
			m_InfoCountLabel = m_InfoCountLabelObj.GetComponent<UILabel>();
			m_InfoUIObj.SetActive(false);
		}
		
		m_BuildingSprite = m_BuildingSpriteObj.GetComponent<UISprite>();
		m_ShieldSprite = m_ShieldSpriteObj.GetComponent<UISprite>();

		m_NameLabel = m_NameLabelObj.GetComponent<UILabel>();
		m_GuildLabel = m_GuildLabelObj.GetComponent<UILabel>();
		m_GuildIconSprite = m_GuildIconSpriteObj.GetComponent<UISprite>();
		m_UserMarkSprite = m_UserMarkSpriteObj.GetComponent<UISprite>();
		m_UserFlagSprite = m_UserFlagSpriteObj.GetComponent<UISprite>();

		m_ActionBGSprite			= m_ActionBGSpriteObj.GetComponent<UISprite>();
		m_ActionHeroProfileSprite	= m_ActionHeroProfileSpriteObj.GetComponent<UISprite>();
		m_ActionHeroProfileFGSprite	= m_ActionHeroProfileFGSpriteObj.GetComponent<UISprite>();
		m_ActionIconSprite			= m_ActionIconSpriteObj.GetComponent<UISprite>();
		m_ActionTimeLabel			= m_ActionTimeLabelObj.GetComponent<UILabel>();

		m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
		// If the guild mark atlas does not load, the icon keeps whatever atlas it already had.
		if(m_GuildMarkAtlas != null)
		{
			m_GuildIconSprite.atlas = m_GuildMarkAtlas;
		}
		
		// Everything that depends on data starts hidden. The update methods turn on only what
		// applies.
		m_BankruptcySpriteObj.SetActive(false);
		m_Bankruptcy2SpriteObj.SetActive(false);
		m_ActionUIObj.SetActive(false);
		m_FlagUIObj.SetActive(false);
		m_EffectUIObj.SetActive(false);
		m_StateItemSrcObj.SetActive(false);

		m_UserMarkSprite.atlas = GL.Inst.LoadResMgrUserSymbolAtlas();
		m_UserFlagSprite.atlas = GL.Inst.LoadResMgrUserSymbolAtlas();
	}

	/// <summary>
	/// A null land hides the marker and draws nothing. Otherwise land, badge and arrows are drawn
	/// in that order.
	/// </summary>
	protected virtual void InitLandUI()
	{
		if(m_LandData == null)
		{
			gameObject.SetActive(false);
		}
		else
		{
			UpdateLandUI();
			UpdateActionUI();
			UpdateAttackUI();
		}
	}

	/// <summary>
	/// Redraws name, guild, building, flag, shield and effect from m_LandData, and stores the
	/// snapshot that Update checks.
	/// </summary>
	protected virtual void UpdateLandUI()
	{
		var isLandEmpty = m_LandData.IsEmpty;
		var isDefaultLandState = m_LandData.IsNormalState;
		var isUserLand = m_LandData.LordHeroData != null;

		// The diplomacy colour stays None unless the player has a guild and the land's guild ID is
		// not -1.
		GLEnum.GuildDiplomacyStatus state = GLEnum.GuildDiplomacyStatus.None;
        if (m_GuildData.MyGuild != null && m_LandData.UserGuildID != -1)
        {
            state = m_GuildData.MyGuild.GetGuildDiplomacy(m_LandData.UserGuildID);
        }

		m_LandUserID	= m_LandData.UserID;
		m_LandState		= m_LandData.LandState;
		m_Value1		= m_LandData.Value1;

		m_NameLabel.text = m_LandData.LandNameForUI;

		m_GuildIconSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_LandData.UserGuildMarkID);
		
		m_GuildLabel.text						= m_LandData.UserGuildName;
        m_GuildLabel.color						= CLConst.GetDiplomacyStatusColor(state);

		// Example: a guild label printed 100 pixels wide gives p = 65. The guild icon and the
		// first bankruptcy sprite go to x = -65 and the second bankruptcy sprite to x = 65, so
		// they bracket the label. When the guild ID is 0 or less, the positions are left as they
		// were.
		if(m_LandData.UserGuildID > 0)
		{
			float p = m_GuildLabel.printedSize.x/2 + 15;
			Vector2 pos = (Vector2)m_GuildIconSpriteObj.transform.localPosition;
			pos.x = -p;

			m_GuildIconSpriteObj.transform.localPosition = pos;
			m_BankruptcySpriteObj.transform.localPosition = pos;

			Vector2 pos2 = (Vector2)m_Bankruptcy2SpriteObj.transform.localPosition;
			pos2.x = p;

			m_Bankruptcy2SpriteObj.transform.localPosition = pos2;
		}

		// A bankrupt guild shows both bankruptcy sprites in place of the guild icon.
		m_BankruptcySpriteObj.SetActive(m_LandData.IsUserGuildBankruptcy);
		m_Bankruptcy2SpriteObj.SetActive(m_LandData.IsUserGuildBankruptcy);
		m_GuildIconSpriteObj.SetActive(!m_LandData.IsUserGuildBankruptcy);

		m_BuildingSprite.spriteName				= SNConst.GetKingdomLandSpriteName(m_LandData.LandType, isLandEmpty, isDefaultLandState);

		// The flag is hidden first, so a land that loses its owner or a symbol ID also loses the
		// flag.
		m_FlagUIObj.SetActive(false);
		if(isUserLand)
		{
			// If any flag or mark id is -1, the flag stays hidden.
			if(m_LandData.FlagID != -1 && m_LandData.MarkID != -1 && m_LandData.FlagColorID != -1 && m_LandData.MarkColorID != -1)
			{
			m_UserFlagSprite.spriteName				= SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Flag, m_LandData.FlagID, m_LandData.MarkID);
			m_UserFlagSprite.color					= SNConst.GetFlagColor(GLEnum.UserSymbolType.Flag, m_LandData.FlagColorID, m_LandData.MarkColorID);
			m_UserMarkSprite.spriteName				= SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Mark, m_LandData.FlagID, m_LandData.MarkID);
			m_UserMarkSprite.color					= SNConst.GetFlagColor(GLEnum.UserSymbolType.Mark, m_LandData.FlagColorID, m_LandData.MarkColorID);

			m_FlagUIObj.SetActive(true);
			}
		}

		// Abandoned territory shows the effect and no shield. The info badge shows the attack
		// limit count from Value1 and is visible only when that count is above 0.
		if (m_LandData.LandType == GLEnum.KingdomLandType.AbandonTerritory)
		{
			m_ShieldSpriteObj.SetActive(false);
			m_EffectUIObj.SetActive(true);
            if (m_InfoUIObj != null)
            {
                m_InfoCountLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AttackLimitCount, m_Value1);
                m_InfoUIObj.SetActive(m_Value1 > 0);
            }
			if (m_EffectAnimator != null)
			{
				m_EffectAnimator.SetBool("IsEffect", true);
			}
		}
		else 
		{
			// The animator flag is cleared only while the effect object is still active, and
			// before it is deactivated on the next step.
			if (m_EffectAnimator != null && m_EffectUIObj.activeSelf)
			{
				m_EffectAnimator.SetBool("IsEffect", false);
			}
			// The shield shows whenever the land is not in its normal state.
			m_ShieldSpriteObj.SetActive(!isDefaultLandState);
			m_EffectUIObj.SetActive(false);

            if (m_InfoUIObj != null)
            {
                m_InfoUIObj.SetActive(false);
            }
		}
	}

	/// <summary>
	/// Shows the own action with the fewest remaining seconds. The search starts from long.MaxValue
	/// and uses a strict comparison, so ties keep the earlier entry: remaining times of 30, 10 and
	/// 10 pick the first 10. The clean-up branch runs only once, because it clears m_ActionData.
	/// </summary>
	private void UpdateActionUI()
	{
		if(m_ActionIDList != null && m_ActionIDList.Count > 0)
		{
			var actionData = long.MaxValue;
			foreach(var actionID in m_ActionIDList)
			{
				var data = m_UserInfoData.KingdomActionData.GetActionData(actionID);
				if(actionData > data.RemainingSeconds)
				{
					m_ActionData = data;
					actionData = data.RemainingSeconds;
				}
			}

			SetActionUI();
		}
		else
		{	
			// 데이터 1회용이니, 데이터 후처리 필요
			if(m_ActionData != null)
			{
				m_ActionData = null;

				if(m_ActionTimer != null)
				{
					Destroy(m_ActionTimer);
					m_ActionTimer = null;
				}

				m_ActionUIObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Because &amp;&amp; binds tighter than ||, an own action is kept when it is an Attack, an
	/// Intercept or Outgoing, and it starts in this land's kingdom. Own actions are grouped by
	/// start territory and enemy actions by target territory. Each group keeps the entry with the
	/// fewest remaining seconds; on ties the first one wins.
	/// </summary>
	protected virtual void CalcGroupActionID()
	{
		m_ActionIDGroupList.Clear();
		m_EnemyIDGroupList.Clear();

		if(m_ActionIDList != null)
		{
			var longLandActionIDList = new Dictionary<long, KingdomActionData.ActionData>();
			foreach(var actionID in m_ActionIDList)
			{
				var actionData = m_UserInfoData.KingdomActionData.GetActionData(actionID);

				if(actionData.ActionType != GLEnum.KingdomActionType.Attack && actionData.ActionType != GLEnum.KingdomActionType.Intercept &&
					actionData.ActionFlag != GLEnum.KingdomActionFlag.Outgoing || m_LandData.IsSameKingdom(actionData.StartLandData) == false)
				{
					continue;
				}

				long territoryID = actionData.StartLandData.TerritoryID;
				if(longLandActionIDList.ContainsKey(territoryID))
				{
					if(longLandActionIDList[territoryID].RemainingSeconds > actionData.RemainingSeconds)
					{
						longLandActionIDList[territoryID] = actionData;
					}
				}
				else
				{
					longLandActionIDList[territoryID] = actionData;
				}
			}

			foreach(var actionData in longLandActionIDList.Values)
			{
				m_ActionIDGroupList.Add(actionData.ActionID);
			}
		}

		if(m_EnemyIDList != null)
		{
			var longLandActionIDList = new Dictionary<long, KingdomActionData.ActionData>();
			for(int i = 0; i < m_EnemyIDList.Count; i++)
			{
				var actionID = m_EnemyIDList[i];
				var actionData = m_UserInfoData.KingdomActionData.GetEnemyData(actionID);

				// Enemy actions use the same type and flag test. They are dropped when they start
				// from Hell land instead of when they come from another kingdom.
				if(actionData.ActionType != GLEnum.KingdomActionType.Attack && actionData.ActionType != GLEnum.KingdomActionType.Intercept &&
					actionData.ActionFlag != GLEnum.KingdomActionFlag.Outgoing || actionData.StartLandData.LandType == GLEnum.KingdomLandType.Hell)
				{
					continue;
				}

				long territoryID = actionData.TargetLandData.TerritoryID;
				if(longLandActionIDList.ContainsKey(territoryID))
				{
					if(longLandActionIDList[territoryID].RemainingSeconds > actionData.RemainingSeconds)
					{
						longLandActionIDList[territoryID] = actionData;
					}
				}
				else
				{
					longLandActionIDList[territoryID] = actionData;
				}
			}

			foreach(var actionData in longLandActionIDList.Values)
			{
				m_EnemyIDGroupList.Add(actionData.ActionID);
			}
		}
	}

	/// <summary>
	/// Only Territory and Shrine lands, or a null land, get arrows. Removal is checked against the
	/// raw ID lists, so an arrow stays while its action ID is still listed, even if it is no longer
	/// its group's pick.
	/// </summary>
	protected void UpdateAttackUI()
	{
		if(m_LandData != null && m_LandData.LandType != GLEnum.KingdomLandType.Territory && m_LandData.LandType != GLEnum.KingdomLandType.Shrine)
		{
			return;
		}

		CalcGroupActionID();

		// Walks backwards so RemoveAt does not skip the next element.
		for(int i=m_AttackUIList.Count-1 ; i >= 0; --i)
		{
			if(m_AttackUIList[i].m_IsEnemy == false)
			{
				if(m_ActionIDList == null || m_ActionIDList.Contains(m_AttackUIList[i].m_ActionID) == false)
				{
					Destroy(m_AttackUIList[i].gameObject);
					m_AttackUIList.RemoveAt(i);
				}
				else
				{
					m_AttackUIList[i].UpdateArrowLine();
				}
			}
			else
			{
				if(m_EnemyIDList == null || m_EnemyIDList.Contains(m_AttackUIList[i].m_ActionID) == false)
				{
					Destroy(m_AttackUIList[i].gameObject);
					m_AttackUIList.RemoveAt(i);
				}
				else
				{
					m_AttackUIList[i].UpdateArrowLine();
				}
			}
		}
		
		if(m_ActionIDGroupList != null)
		{
			foreach(var actionID in m_ActionIDGroupList)
			{
				// An arrow is matched by ID only, so a grouped ID that already has an arrow is not
				// drawn again.
				bool isExist = false;
				foreach(var existUI in m_AttackUIList)
				{
					if(actionID == existUI.m_ActionID)
					{
						isExist = true;
						break;
					}
				}

				if(isExist)
				{
					continue;
				}

				var actionData = m_UserInfoData.KingdomActionData.GetActionData(actionID);

				GameObject attackUIObj;

				// Grouping can let through Outgoing actions of other types. Only Attack and
				// Intercept get an arrow; anything else is skipped.
				switch(actionData.ActionType)
				{
				case GLEnum.KingdomActionType.Attack:
					{
						attackUIObj					= (GameObject)GameObject.Instantiate(m_AttackUISrcObj);
						// The clone goes under the template's parent with the template's scale
						// reset and the template's position, so every arrow starts from the same
						// origin.
						attackUIObj.transform.parent = m_AttackUISrcObj.transform.parent;
						attackUIObj.transform.localScale = Vector3.one;
						attackUIObj.transform.localPosition = m_AttackUISrcObj.transform.localPosition;
					}
					break;
				case GLEnum.KingdomActionType.Intercept:
					{
						attackUIObj					= (GameObject)GameObject.Instantiate(m_DefenceUISrcObj);
						attackUIObj.transform.parent = m_DefenceUISrcObj.transform.parent;
						attackUIObj.transform.localScale = Vector3.one;
						attackUIObj.transform.localPosition = m_DefenceUISrcObj.transform.localPosition;
					}
					break;
				default:
					continue;
				}

				// The fields are set before SetActive(true), because the clone is inactive and
				// AttackUI's Awake and Start run only on activation.
				var ui						= attackUIObj.AddComponent<AttackUI>();
				ui.m_ActionID				= actionID;
				ui.m_LandData				= m_LandData;
				ui.m_KingdomUI				= m_KingdomUI;
				ui.m_IsEnemy				= false;
				m_AttackUIList.Add(ui);

				attackUIObj.SetActive(true);
			}
		}

		if(m_EnemyIDGroupList != null)
		{
			foreach(var actionID in m_EnemyIDGroupList)
			{
				bool isExist = false;
				foreach(var existUI in m_AttackUIList)
				{
					if(actionID == existUI.m_ActionID)
					{
						isExist = true;
						break;
					}
				}

				if(isExist)
				{
					continue;
				}

				var actionData = m_UserInfoData.KingdomActionData.GetEnemyData(actionID);

				GameObject attackUIObj;

				switch(actionData.ActionType)
				{
				case GLEnum.KingdomActionType.Attack:
					{
						attackUIObj				= (GameObject)GameObject.Instantiate(m_AttackUISrcObj);
						attackUIObj.transform.parent = m_AttackUISrcObj.transform.parent;
						attackUIObj.transform.localScale = Vector3.one;
						attackUIObj.transform.localPosition = m_AttackUISrcObj.transform.localPosition;
					}
					break;
				case GLEnum.KingdomActionType.Intercept:
					{
						attackUIObj				= (GameObject)GameObject.Instantiate(m_DefenceUISrcObj);
						attackUIObj.transform.parent = m_DefenceUISrcObj.transform.parent;
						attackUIObj.transform.localScale = Vector3.one;
						attackUIObj.transform.localPosition = m_DefenceUISrcObj.transform.localPosition;
					}
					break;
				default:
					continue;
				}

				var ui						= attackUIObj.AddComponent<AttackUI>();
				ui.m_ActionID				= actionID;
				ui.m_LandData				= m_LandData;
				ui.m_KingdomUI				= m_KingdomUI;
				ui.m_IsEnemy				= true;
				m_AttackUIList.Add(ui);

				attackUIObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Fills the badge from m_ActionData, which UpdateActionUI picked. The frame sprite sits one
	/// depth above the portrait. The background switches to its multi-action sprite when more than
	/// one own action is listed.
	/// </summary>
	private void SetActionUI()
	{
		var profileSpriteName = m_ActionData.MasterHeroData.ProfileSpriteName;
		m_ActionHeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileSpriteName);
		m_ActionHeroProfileSprite.atlas = m_ActionHeroProfileAtlas;
		m_ActionHeroProfileSprite.spriteName = GL.Inst.HasAtlasSprite(m_ActionHeroProfileAtlas, profileSpriteName) ? profileSpriteName : "TransParent";
		m_ActionHeroProfileSprite.depth += GL.Inst.GetAtlasNumber(m_ActionHeroProfileAtlas) + 10;
		m_ActionHeroProfileFGSprite.depth = m_ActionHeroProfileSprite.depth+1;

		m_ActionIconSprite.spriteName		= SNConst.GetKingdomActionArmIconSpriteName(m_ActionData.ActionType);
		m_ActionBGSprite.spriteName			= SNConst.GetKingdomActionMultiSpriteName(m_ActionIDList.Count > 1);

		m_ActionTimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ActionData.RemainingSeconds));
			
		m_ActionUIObj.SetActive(true);
		InstallActionUpdateTimer();
	}

	/// <summary>
	/// The timer lives on the badge object and survives later badge refreshes. UpdateActionUI
	/// destroys it once the list is empty.
	/// </summary>
	void InstallActionUpdateTimer()
	{
		if(m_ActionTimer == null)
		{
			m_ActionTimer					= m_ActionUIObj.AddComponent<SimpleTimer>();
			m_ActionTimer.m_Interval		= 1f;
			m_ActionTimer.m_IgnoreTimeScale	= false;
			m_ActionTimer.m_CallBack		= ActionTimer;
		}
	}

	/// <summary>
	/// Only Outgoing actions count down. Others keep the text set by SetActionUI.
	/// </summary>
	private void ActionTimer()
	{
		if(m_ActionData.ActionFlag == GLEnum.KingdomActionFlag.Outgoing)
		{
			m_ActionTimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ActionData.RemainingSeconds));
		}
	}

	/// <summary>
	/// Maps the request to a feedback icon. Attacks on Crack, BigCrack or any village type and all
	/// Scouting requests get one; anything else returns without showing anything. The icon fades in
	/// after 0.5 seconds, holds for 2 seconds, then rises 10 units and fades out.
	/// </summary>
	public void SetActionEvent(KingdomActionData.ReqData actionReqData)
	{
        GLEnum.FeedbackType type = GLEnum.FeedbackType.None;

		if (actionReqData.ActionType == GLEnum.KingdomActionType.Attack)
		{
			if (actionReqData.TargetLandData != null)
			{
				switch (actionReqData.TargetLandData.LandType)
				{
					case GLEnum.KingdomLandType.Crack:
						type = GLEnum.FeedbackType.CrackAttack;
						break;

					case GLEnum.KingdomLandType.BigCrack:
						type = GLEnum.FeedbackType.BigCrackAttack;
						break;

					case GLEnum.KingdomLandType.MarketVil:
					case GLEnum.KingdomLandType.MineVil:
					case GLEnum.KingdomLandType.LoggingVil:
					case GLEnum.KingdomLandType.TradingVil:
					case GLEnum.KingdomLandType.FarmVil:
					case GLEnum.KingdomLandType.TradingVil2:
						type = GLEnum.FeedbackType.VilAttack;
						break;

					default:
						break;
				}
			}
		}
		else if (actionReqData.ActionType == GLEnum.KingdomActionType.Scouting)
		{
			type = GLEnum.FeedbackType.Scout;
		}

		if (type == GLEnum.FeedbackType.None)
		{
			return;
		}

		if (m_StateItemObj != null)
		{
			// DestroyImmediate removes the old icon before its replacement is cloned, so only one
			// feedback icon is ever on screen.
			GameObject.DestroyImmediate(m_StateItemObj);
			m_StateItemObj = null;
		}

		StartCoroutine(DelayEffectSound());

		m_StateItemObj = (GameObject)GameObject.Instantiate(m_StateItemSrcObj);
		m_StateItemObj.transform.parent = m_StateUIObj.transform;
		m_StateItemObj.transform.localPosition = m_StateItemSrcObj.transform.localPosition;

		var itemsprite = m_StateItemObj.GetComponent<UISprite>();
		itemsprite.spriteName = SNConst.GetFeedbackSpriteName(type);

		// Hidden from the start so it stays invisible during the 0.5-second tween delay. The scale
		// tween shrinks it from 1.02 to 1 in step with the fade-in.
		itemsprite.alpha = 0f;

		TweenAlpha ta = m_StateItemObj.AddComponent<TweenAlpha>();
		ta.from = 0f;
		ta.to = 1f;
		ta.duration = 0.5f;
		ta.delay = 0.5f;

		TweenScale ts = m_StateItemObj.AddComponent<TweenScale>();
		ts.from = new Vector3(1.02f, 1.02f);
		ts.to = Vector3.one;
		ts.duration = 0.5f;
		ts.delay = 0.5f;
		EventDelegate.Add(ts.onFinished, FinishStateUI);

		m_StateItemObj.SetActive(true);
	}

	/// <summary>
	/// Lines the attack sound up with the 0.5-second delay of the fade-in tweens.
	/// </summary>
	IEnumerator DelayEffectSound()
	{
		yield return new WaitForSeconds(0.5f);
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,GLEnum.GlobalSound.EFM_Action_Attack);
	}

	/// <summary>
	/// Runs when the scale tween from SetActionEvent finishes, which starts the hold before the
	/// fade-out.
	/// </summary>
	private void FinishStateUI()
	{
		StartCoroutine(StartFinishEffect());
	}

	/// <summary>
	/// Waits 2 seconds, then moves the current icon up 10 units while fading it out over 0.25
	/// seconds. When the fade ends, FinishHideStateUI runs.
	/// </summary>
	IEnumerator StartFinishEffect()
	{
		yield return new WaitForSeconds(2.0f);

		var pos = m_StateItemObj.transform.localPosition;

		TweenPosition tp = m_StateItemObj.AddComponent<TweenPosition>();
		tp.from = pos;
		pos.y += 10;
		tp.to = pos;
		tp.duration = 0.25f;

		TweenAlpha tw = m_StateItemObj.AddComponent<TweenAlpha>();
		tw.from = 1f;
		tw.to = 0f;
		tw.duration = 0.25f;
		EventDelegate.Add(tw.onFinished, FinishHideStateUI);
	}

	/// <summary>
	/// Destroys the icon and clears the field, so the next SetActionEvent has nothing to replace.
	/// </summary>
	private void FinishHideStateUI()
	{
		GameObject.DestroyImmediate(m_StateItemObj);
		m_StateItemObj = null;
	}
}
