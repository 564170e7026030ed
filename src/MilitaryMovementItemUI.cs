/*
 * Drives one row in the military movement list. Each row shows a single kingdom action: the start
 * and target land profiles, a timed progress bar with the hero icon riding along it, and the
 * action buttons that fit whether the action is the user's or an enemy's and which way it is
 * heading. m_ActionData is the shared state that every refresh reads. It must be set before Awake,
 * because InitScripts and the first refresh read it at once; later, UpdateItemUI swaps in a new
 * action when the row is reused. Two SimpleTimer components keep the row live: one redraws the
 * countdown and the diamond cost each second, and the other moves the progress bar. The button
 * handlers open confirm popups or other popups, send HttpNetMgr requests, and react to the result
 * codes in their callbacks.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/MilitaryMovementPopup/MilitaryMovementItemUI")]
public class MilitaryMovementItemUI : PopupCommonItemUIBase, IRecyclerView
{
	/// <summary>
	/// Upper limit passed together with the diamond cost to StringUtil.GetCountString when
	/// UpdateProgressUI fills the immediate-complete count label.
	/// </summary>
	private const long COUNT_MAX_DIA = 999999L;

	// 내 움직임 팝업 유아이.
	public MilitaryMovementPopupContentsUI m_ContentsUI;
	// 내 움직임 데이터.
	public KingdomActionData.ActionData m_ActionData;

	// 출발지 프로필 유아이 패런트 오브젝트.
	private GameObject m_SProfileParentObj;
	// 목적지 프로필 유아이 패런트 오브젝트.
	private GameObject m_TProfileParentObj;
	// 출발지 프로필 유아이 오브젝트.
	private GameObject m_SProfileUIObj;
	// 목적지 프로필 유아이 오브젝트.
	private GameObject m_TProfileUIObj;
	// 진행도 바 유아이 패런트 오브젝트.
	private GameObject m_ProgressParentObj;
	// 진행도 바 타이틀 레이블 오브젝트.
	private GameObject m_ProgressTitleLabelObj;
	// 진행도 바 배경 스프라이트 오브젝트.
	private GameObject m_ProgressBGSpriteObj;
	// 시간 진행도 바 오브젝트.
	private GameObject m_TimeProgressObj;
	// 시간 진행도 프로그레스바 오브젝트.
	private GameObject m_TimeProgressBarObj;
	// 시간 진행도 프로그레스바 배경 스프라이트 오브젝트.
	private GameObject m_TimeProgressBGSpriteObj;
	// 시간 진행도 프로그레스바 전경 스프라이트 오브젝트.
	private GameObject m_TimeProgressFGSpriteObj;
	// 시간 진행도 레이블 오브젝트.
	private GameObject m_TimeLabelObj;
	// 영웅 프로필 스프라이트 오브젝트.
	private GameObject m_HeroProfileSpriteObj;
	// 되돌리기 버튼 오브젝트.
	private GameObject m_BackBtnObj;
	// 되돌리기 버튼 레이블 오브젝트.
	private GameObject m_BackBtnLabelObj;
	// 즉시 완료하기 버튼 오브젝트.
	private GameObject m_ImmediateBtnObj;
	// 즉시 완료하기 버튼 레이블 오브젝트.
	private GameObject m_ImmediateBtnLabelObj;
	// 즉시 완료하기 버튼 카운트 레이블 오브젝트.
	private GameObject m_ImmediateBtnCountLabelObj;
	// 일방 활성 버튼 오브젝트. 자원 캡쳐의 경우 활성 버튼.
	protected GameObject m_ActiveBtnObj;
	// 일방 활성 버튼 레이블 오브젝트.
	private GameObject m_ActiveBtnLabelObj;
	// 일방 비활성 버튼 오브젝트. 자원 캡쳐의 경우 비활성 버튼.
	protected GameObject m_InactiveBtnObj;
	// 일방 비활성 버튼 레이블 오브젝트.
	private GameObject m_InactiveBtnLabelObj;
	// 출격 버튼 오브젝트.
	private GameObject m_ActionBtnObj;
	// 출격 버튼 레이블 오브젝트.
	private GameObject m_ActionBtnLabelObj;
	// 요격 버튼 오브젝트.
	protected GameObject m_InterceptBtnObj;
	// 요격 버튼 레이블 오브젝트.
	private GameObject m_InterceptBtnLabelObj;

	// 진행도 바 타이틀 레이블.
	private UILabel m_ProgressTitleLabel;
	// 진행도 바 배경 스프라이트.
	private UISprite m_ProgressBGSprite;
	// 시간 진행도 프로그레스바.
	private UISlider m_TimeProgressBar;
	// 시간 진행도 프로그레스바 배경 스프라이트.
	private UISprite m_TimeProgressBGSprite;
	// 시간 진행도 프로그레스바 전경 스프라이트.
	private UISprite m_TimeProgressFGSprite;
	// 시간 진행도 레이블.
	private UILabel m_TimeLabel;
	// 영웅 프로필 스프라이트.
	private UISprite m_HeroProfileSprite;
	// 영웅 프로필 아틀라스.
	private UIAtlas m_HeroProfileAtlas;
	// 되돌리기 버튼 레이블.
	private UILabel m_BackBtnLabel;
	// 즉시 완료하기 버튼 레이블.
	private UILabel m_ImmediateBtnLabel;
	// 즉시 완료하기 버튼 카운트 레이블.
	private UILabel m_ImmediateBtnCountLabel;
	// 일방 활성 버튼 레이블.
	private UILabel m_ActiveBtnLabel;
	// 일방 비활성 버튼 레이블.
	private UILabel m_InactiveBtnLabel;
	// 출격 버튼 레이블.
	private UILabel m_ActionBtnLabel;
	// 요격 버튼 레이블.
	private UILabel m_InterceptBtnLabel;

	// 출발지 프로필 유아이.
	private PopupCommonLandProfileUI m_SProfileUI;
	// 목적지 프로필 유아이.
	private PopupCommonLandProfileUI m_TProfileUI;
	// 진행도바 유아이 가로 폭.
	private float m_ProgressUIWidth;
	// 행동 플래그.
	private GLEnum.KingdomActionFlag m_ActionFlag;

	// 간격 체크 타이머.
	private SimpleTimer m_Timer;
	// 진행도 체크 타이머.
	private SimpleTimer m_ProgressUITimer;

	////////////////////////////////////////////////////////////////
	// Public 메소드.
	////////////////////////////////////////////////////////////////

	// 내 움직임 유아이 갱신.
	public void UpdateItemUI<T>(T data)
	{
		// Recycler entry point. The cast gives null for any other type, and then nothing is
		// touched, so the row keeps showing whatever action it last held.
		m_ActionData = data as KingdomActionData.ActionData;

		if (m_ActionData != null)
		{
			// The profile object stays hidden while its component is reconfigured and is shown
			// again only after UpdateUIData has run on the new land data.
			m_SProfileUIObj.SetActive(false);
			// GetComponent comes first, so a reused row configures its existing
			// PopupCommonLandProfileUI instead of stacking a second one on the same object.
			m_SProfileUI = m_SProfileUIObj.GetComponent<PopupCommonLandProfileUI>();

			if (m_SProfileUI == null)
			{
				m_SProfileUI = m_SProfileUIObj.AddComponent<PopupCommonLandProfileUI>();
			}

			m_SProfileUI.m_LandData = m_ActionData.StartLandData;

			// Start lands of type Hell get no click handler, so tapping them opens no land info
			// popup.
			if (m_ActionData.StartLandData.LandType != GLEnum.KingdomLandType.Hell)
			{
				// 헬은 정보 안보여준다.
				m_SProfileUI.m_ProfileClickCallBack = m_SProfileUI.ShowLandInfoPopup;
			}
			else
			{
				m_SProfileUI.m_ProfileClickCallBack = null;
			}

			m_SProfileUI.UpdateUIData();

			m_SProfileUIObj.SetActive(true);

			m_TProfileUIObj.SetActive(false);
			m_TProfileUI = m_TProfileUIObj.GetComponent<PopupCommonLandProfileUI>();

			if (m_TProfileUI == null)
			{
				m_TProfileUI = m_TProfileUIObj.AddComponent<PopupCommonLandProfileUI>();
			}

			m_TProfileUI.m_LandData = m_ActionData.TargetLandData;
			m_TProfileUI.m_KingdomActionType = m_ActionData.ActionType;

			// Exploration targets and TotalExploration actions also get a null click handler, so
			// no land info popup opens for them.
			if (m_ActionData.TargetLandData.LandType == GLEnum.KingdomLandType.Exploration || m_ActionData.ActionType == GLEnum.KingdomActionType.TotalExploration)
			{
				// 탐색지, 전체 탐색 정보 안보여준다.
				m_TProfileUI.m_ProfileClickCallBack = null;
			}
			else
			{
				m_TProfileUI.m_ProfileClickCallBack = m_TProfileUI.ShowLandInfoPopup;
			}

			// Reset before the intercept check. Otherwise a recycled row could keep the hero and
			// corps flag of an earlier intercept when this action is not an intercept or its
			// counterpart is not found.
			m_TProfileUI.m_InterceptHeroData = null;
			m_TProfileUI.m_InterceptCorpsFlagID = -1;

			// 요격 인경우 적군 공격 데이터를 넘겨줌.
			if (m_ActionData.ActionType == GLEnum.KingdomActionType.Intercept && m_ActionData.SubActionID != -1)
			{
				KingdomActionData.ActionData subActionData = null;

				// The counterpart sits on the other side. For an enemy intercept it is looked up
				// among the user's own actions with GetActionData; for the user's intercept it is
				// looked up among enemy actions with GetEnemyData. If SubActionID is -1 or no
				// match exists, the fields stay null and -1.
				if (m_ActionData.IsEnemyData == true)
				{
					subActionData = DM.Inst.UserInfoData.KingdomActionData.GetActionData(m_ActionData.SubActionID);
				}
				else
				{
					subActionData = DM.Inst.UserInfoData.KingdomActionData.GetEnemyData(m_ActionData.SubActionID);
				}

				if (subActionData != null)
				{
					m_TProfileUI.m_InterceptHeroData = subActionData.MasterHeroData;
					m_TProfileUI.m_InterceptCorpsFlagID = subActionData.CorpsFlagID;
				}
			}

			m_TProfileUI.UpdateUIData();

			m_TProfileUIObj.SetActive(true);

			// 타이머.
			if (m_ProgressUITimer == null)
			{
				m_ProgressUITimer = gameObject.AddComponent<SimpleTimer>();
				m_ProgressUITimer.m_Interval = GL.Inst.ProgressIntevalTime(m_ActionData.RemainingSeconds);
				m_ProgressUITimer.m_IgnoreTimeScale = false;
				m_ProgressUITimer.m_CallBack = SetActionProgressValue;
			}
			else
			{
				m_ProgressUITimer.m_Interval = GL.Inst.ProgressIntevalTime(m_ActionData.RemainingSeconds);
			}

			// Same refresh order as Awake and UpdateItemUIState: the buttons, sprites and cached
			// flag first, then the countdown and cost text, then the bar fill and hero icon
			// position.
			SetUIData();
			UpdateProgressUI();
			SetActionProgressValue();
		}
	}

	// 내 움직임 유아이 상태 갱신.
	public void UpdateItemUIState()
	{
		// Does nothing until an action has been assigned, so a row can be asked to refresh before
		// any data arrives.
		if (m_ActionData != null)
		{
			SetUIData();
			UpdateProgressUI();
			SetActionProgressValue();
		}
	}

	////////////////////////////////////////////////////////////////
	// Private 메소드.
	////////////////////////////////////////////////////////////////

	// 오브젝트 갱신.
	protected override void Awake()
	{
		// InitScripts and SetUIData dereference m_ActionData and the found objects, so the action
		// must be assigned and the hierarchy located before these run. InitUIData must also run
		// before the first SetUIData so the fixed button labels exist.
		base.Awake();

		InitScripts();
		InitUIData();

		SetUIData();
		UpdateProgressUI();
		SetActionProgressValue();
		SetTimer();
	}

	// 타이머 세팅.
	private void SetTimer()
	{
		// Each timer is created only when its field is still null. A progress timer already added
		// by UpdateItemUI is therefore kept, and repeated calls add no duplicate components.
		if (m_Timer == null)
		{
			m_Timer = gameObject.AddComponent<SimpleTimer>();
			// A one-second tick keeps the countdown label and the diamond cost in step with real
			// time and catches flag changes through SetUpdateUIData.
			m_Timer.m_Interval = 1f;
			m_Timer.m_IgnoreTimeScale = false;
			m_Timer.m_CallBack = SetUpdateUIData;
		}

		if (m_ProgressUITimer == null)
		{
			m_ProgressUITimer = gameObject.AddComponent<SimpleTimer>();
			// The interval comes from the action's remaining seconds at creation time;
			// UpdateItemUI updates it later when the row gets a new action.
			m_ProgressUITimer.m_Interval = GL.Inst.ProgressIntevalTime(m_ActionData.RemainingSeconds);
			m_ProgressUITimer.m_IgnoreTimeScale = false;
			m_ProgressUITimer.m_CallBack = SetActionProgressValue;
		}
	}

	// 유아이 갱신.
	private void SetUpdateUIData()
	{
		// m_ActionFlag holds the flag seen by the last SetUIData. When the action's flag changes,
		// for example from Outgoing to Incoming, the buttons, bar colour and fill direction are
		// rebuilt at once instead of waiting for the progress timer.
		if (m_ActionFlag != m_ActionData.ActionFlag)
		{
			SetUIData();
			SetActionProgressValue();
		}

		// Runs on every one-second tick whether or not the flag changed, so the countdown and the
		// diamond cost always stay current.
		UpdateProgressUI();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		// Paths must match the prefab hierarchy exactly. If Find returns null, reading .gameObject
		// throws, and the row never finishes setting up.
		m_SProfileParentObj = m_AnchorLOffsetObj.transform.Find("SProfileUI").gameObject;
		m_TProfileParentObj = m_AnchorROffsetObj.transform.Find("TProfileUI").gameObject;
		// The land profile UIs are instantiated into their parents here, which is why later code
		// configures components on m_SProfileUIObj and m_TProfileUIObj instead of finding them.
		m_SProfileUIObj = GL.Inst.LoadCommonLandProfileUI(m_SProfileParentObj);
		m_TProfileUIObj = GL.Inst.LoadCommonLandProfileUI(m_TProfileParentObj);
		m_ProgressParentObj = m_AnchorMOffsetObj.transform.Find("ProgressUI").gameObject;
		m_ProgressTitleLabelObj = m_ProgressParentObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_ProgressBGSpriteObj = m_ProgressParentObj.transform.Find("BGSprite").gameObject;
		m_TimeProgressObj = m_ProgressParentObj.transform.Find("TimeProgress").gameObject;
		m_TimeProgressBarObj = m_TimeProgressObj.transform.Find("ProgressBar").gameObject;
		m_TimeProgressBGSpriteObj = m_TimeProgressObj.transform.Find("ProgressBar/Background").gameObject;
		m_TimeProgressFGSpriteObj = m_TimeProgressObj.transform.Find("ProgressBar/Foreground").gameObject;
		m_TimeLabelObj = m_TimeProgressObj.transform.Find("LabelOffset/TimeLabel").gameObject;
		m_HeroProfileSpriteObj = m_TimeProgressObj.transform.Find("HeroProfileSprite").gameObject;
		m_BackBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Back").gameObject;
		m_BackBtnLabelObj = m_BackBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ImmediateBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate").gameObject;
		m_ImmediateBtnLabelObj = m_ImmediateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ImmediateBtnCountLabelObj = m_ImmediateBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;
		m_ActiveBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Active").gameObject;
		m_ActiveBtnLabelObj = m_ActiveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_InactiveBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Inactive").gameObject;
		m_InactiveBtnLabelObj = m_InactiveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ActionBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Action").gameObject;
		m_ActionBtnLabelObj = m_ActionBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_InterceptBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Intercept").gameObject;
		m_InterceptBtnLabelObj = m_InterceptBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		// Components are cached once so the timer callbacks, which run every second, never search
		// the hierarchy.
		m_ProgressTitleLabel = m_ProgressTitleLabelObj.GetComponent<UILabel>();
		m_ProgressBGSprite = m_ProgressBGSpriteObj.GetComponent<UISprite>();
		m_TimeProgressBar = m_TimeProgressBarObj.GetComponent<UISlider>();
		m_TimeProgressBGSprite = m_TimeProgressBGSpriteObj.GetComponent<UISprite>();
		m_TimeProgressFGSprite = m_TimeProgressFGSpriteObj.GetComponent<UISprite>();
		m_TimeLabel = m_TimeLabelObj.GetComponent<UILabel>();
		m_HeroProfileSprite = m_HeroProfileSpriteObj.GetComponent<UISprite>();
		m_BackBtnLabel = m_BackBtnLabelObj.GetComponent<UILabel>();
		m_ImmediateBtnLabel = m_ImmediateBtnLabelObj.GetComponent<UILabel>();
		m_ImmediateBtnCountLabel = m_ImmediateBtnCountLabelObj.GetComponent<UILabel>();
		m_ActiveBtnLabel = m_ActiveBtnLabelObj.GetComponent<UILabel>();
		m_InactiveBtnLabel = m_InactiveBtnLabelObj.GetComponent<UILabel>();
		m_ActionBtnLabel = m_ActionBtnLabelObj.GetComponent<UILabel>();
		m_InterceptBtnLabel = m_InterceptBtnLabelObj.GetComponent<UILabel>();
	}

	protected override void DoStretch()
	{
		// Worked example: with m_StretchXWidth 1250, the progress area is 700 wide, the bar
		// background 640 and the foreground 634, leaving a small inset inside the background.
		m_ProgressUIWidth = m_StretchXWidth - 550f;
		GL.Inst.StretchUIWidget(m_ProgressBGSprite, m_ProgressUIWidth);
		GL.Inst.StretchUIWidget(m_TimeProgressBGSprite, m_ProgressUIWidth - 60f);
		GL.Inst.StretchUIWidget(m_TimeProgressFGSprite, m_ProgressUIWidth - 66f);

		// Continuing the example: x is -(350 - 30) = -320. The bar group starts 30 in from the
		// left edge, and the time label is mirrored to +320 so it sits near the right edge.
		float x = -(m_ProgressUIWidth / 2f - 30f);
		Vector3 localPosition = m_TimeProgressObj.transform.localPosition;
		localPosition.x = x;
		m_TimeProgressObj.transform.localPosition = localPosition;

		localPosition = m_TimeLabelObj.transform.localPosition;
		localPosition.x = -x;
		m_TimeLabelObj.transform.localPosition = localPosition;

		// The base stretch runs after these widths are set, so the progress widgets already have
		// their sizes when the common handling applies.
		base.DoStretch();
	}

	// 스크립트 초기화.
	private void InitScripts()
	{
		// First-time version of the profile setup in UpdateItemUI. It adds the component directly
		// and does not call UpdateUIData, so it expects freshly loaded profile objects.
		m_SProfileUIObj.SetActive(false);
		m_SProfileUI = m_SProfileUIObj.AddComponent<PopupCommonLandProfileUI>();
		m_SProfileUI.m_LandData = m_ActionData.StartLandData;

		if (m_ActionData.StartLandData.LandType != GLEnum.KingdomLandType.Hell)
		{
			// 헬은 정보 안보여준다.
			m_SProfileUI.m_ProfileClickCallBack = m_SProfileUI.ShowLandInfoPopup;
		}
		else
		{
			m_SProfileUI.m_ProfileClickCallBack = null;
		}

		m_SProfileUIObj.SetActive(true);

		m_TProfileUIObj.SetActive(false);
		m_TProfileUI = m_TProfileUIObj.AddComponent<PopupCommonLandProfileUI>();
		m_TProfileUI.m_LandData = m_ActionData.TargetLandData;
		m_TProfileUI.m_KingdomActionType = m_ActionData.ActionType;

		if (m_ActionData.TargetLandData.LandType == GLEnum.KingdomLandType.Exploration || m_ActionData.ActionType == GLEnum.KingdomActionType.TotalExploration)
		{
			// 탐색지, 전체 탐색 정보 안보여준다.
			m_TProfileUI.m_ProfileClickCallBack = null;
		}
		else
		{
			m_TProfileUI.m_ProfileClickCallBack = m_TProfileUI.ShowLandInfoPopup;
		}

		m_TProfileUI.m_InterceptHeroData = null;
		m_TProfileUI.m_InterceptCorpsFlagID = -1;

		// 요격 인경우 적군 공격 데이터를 넘겨줌.
		if (m_ActionData.ActionType == GLEnum.KingdomActionType.Intercept && m_ActionData.SubActionID != -1)
		{
			KingdomActionData.ActionData subActionData = null;

			if (m_ActionData.IsEnemyData == true)
			{
				subActionData = DM.Inst.UserInfoData.KingdomActionData.GetActionData(m_ActionData.SubActionID);
			}
			else
			{
				subActionData = DM.Inst.UserInfoData.KingdomActionData.GetEnemyData(m_ActionData.SubActionID);
			}

			if (subActionData != null)
			{
				m_TProfileUI.m_InterceptHeroData = subActionData.MasterHeroData;
				m_TProfileUI.m_InterceptCorpsFlagID = subActionData.CorpsFlagID;
			}
		}

		m_TProfileUIObj.SetActive(true);

		// Button Event.
		GL.Inst.InstallButtonEvent(m_BackBtnObj, this, "OnBackBtnClick");
		GL.Inst.InstallButtonEvent(m_ImmediateBtnObj, this, "OnImmediateBtnClick");
		GL.Inst.InstallButtonEvent(m_ActionBtnObj, this, "OnActionBtnClick");
		// Active and Inactive both send the same KingdomActionInactivate request. The server call
		// acts as a toggle, and KingdomActionInactivateCallBack flips InactiveFlag locally on
		// success.
		GL.Inst.InstallButtonEvent(m_ActiveBtnObj, this, "OnActiveBtnClick");
		GL.Inst.InstallButtonEvent(m_InactiveBtnObj, this, "OnInactiveBtnClick");
		GL.Inst.InstallButtonEvent(m_InterceptBtnObj, this, "OnInterceptBtnClick");
		GL.Inst.InstallButtonEvent(m_HeroProfileSpriteObj, this, "OnHeroProfileClick");
	}

	// UI 데이터 초기화.
	private void InitUIData()
	{
		// 레이블 초기화.
		m_BackBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionBack);
		// Only labels that never change are set here; the immediate button label depends on the
		// action type and is set on every SetUIData.
		m_ActiveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionActive);
		m_InactiveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionInactive);
		m_ActionBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionAction);
		m_InterceptBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionIntercept);
	}

	// 유아이 데이터 설정.
	protected virtual void SetUIData()
	{
		// 타입.
		m_ActionFlag = m_ActionData.ActionFlag;
		// 진행도 바 이름.
		m_ProgressTitleLabel.text = GL.Inst.LocalStringMgr.GetKingdomActionName(m_ActionData.ActionType);
		// 영웅 프로필 스프라이트 이름.
		string profileSpriteName = m_ActionData.MasterHeroData.ProfileSpriteName;
		// The atlas is chosen from the sprite name. If that atlas lacks the sprite, the name
		// "TransParent" is used instead, so the icon shows nothing rather than a wrong hero.
		m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileSpriteName);
		m_HeroProfileSprite.atlas = m_HeroProfileAtlas;
		// Visibility rules that follow: Back only for the user's outgoing actions; Immediate only
		// for the user's incoming ones; Active and Inactive always hidden here, and SetUIData is
		// protected virtual so a derived type may override this. Intercept only for an enemy
		// Dispatch that is not already intercepted, targets the current territory and did not
		// start from Hell. Action only for an enemy outgoing Dispatch.
		m_HeroProfileSprite.spriteName = (GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, profileSpriteName) == true) ? profileSpriteName : "TransParent";
		// 되돌리기 버튼 보이기.
		m_BackBtnObj.SetActive(m_ActionData.IsEnemyData == false && m_ActionData.ActionFlag == GLEnum.KingdomActionFlag.Outgoing);
		// 즉시 완료하기 버튼 보이기.
		m_ImmediateBtnObj.SetActive(m_ActionData.IsEnemyData == false && m_ActionData.ActionFlag == GLEnum.KingdomActionFlag.Incoming);
		// 활성 버튼 보이기.
		m_ActiveBtnObj.SetActive(false);
		// 비활성 버튼 보이기.
		m_InactiveBtnObj.SetActive(false);
		// 요격버튼 보이기.
		m_InterceptBtnObj.SetActive(m_ActionData.IsEnemyData == true && m_ActionData.ActionType == GLEnum.KingdomActionType.Dispatch && m_ActionData.AlreadyInterceptAttack == false && m_ActionData.TargetLandData.IsCurrentTerritory == true && m_ActionData.StartLandData.LandType != GLEnum.KingdomLandType.Hell);
		// 출격버튼 보이기.
		m_ActionBtnObj.SetActive(m_ActionData.IsEnemyData == true && m_ActionData.ActionFlag == GLEnum.KingdomActionFlag.Outgoing && m_ActionData.ActionType == GLEnum.KingdomActionType.Dispatch);

		// Capture actions reuse the immediate button with an escape label; its request and diamond
		// cost are the same as for completion.
		if (m_ActionData.ActionType == GLEnum.KingdomActionType.Capture)
		{
			// 즉시 탈출하기.
			m_ImmediateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionImmediateEscape);
		}
		else
		{
			// 즉시 완료하기.
			m_ImmediateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionImmediate);
		}

		// 액션 타입에 따른 프로그레스바 전경 스프라이트.
		if (m_ActionData.IsEnemyData == true)
		{
			// Enemy actions get a bar colour chosen by action type, while the user's own actions
			// always use the default foreground sprite.
			m_TimeProgressFGSprite.spriteName = SNConst.GetKingdomActionProgressBarSpriteName(m_ActionData.ActionType);
		}
		else
		{
			m_TimeProgressFGSprite.spriteName = SNConst.GetKingdomActionProgressBarDefaultSpriteName();
		}
	}

	// 진행도 바 갱신.
	private void UpdateProgressUI()
	{
		// 행동 남은 시간.
		m_TimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ActionData.RemainingSeconds));
		// 즉시 완료 버튼 다이아 카운트.
		m_ImmediateBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, DM.Inst.UserInfoData.GetActionDiaCount(m_ActionData.RemainingSeconds));
	}

	// 유닛 행동 진행률 설정.
	private void SetActionProgressValue()
	{
		// Worked example: with a background width of 640 and ProgressValue 0.25, currentValue is
		// 160. An outgoing action fills left to right with the hero icon at x 160; an incoming one
		// fills right to left with the icon at 640 - 160 = 480, so the icon always sits at the
		// moving edge of the fill.
		bool isIncoming = (m_ActionData.ActionFlag == GLEnum.KingdomActionFlag.Incoming) ? true : false;
		float currentValue = m_TimeProgressBGSprite.width * m_ActionData.ProgressValue;
		m_TimeProgressBar.value = m_ActionData.ProgressValue;
		m_TimeProgressBar.fillDirection = (isIncoming == true) ? UIProgressBar.FillDirection.RightToLeft : UIProgressBar.FillDirection.LeftToRight;
		// 컨테이너 위치.
		Vector3 localPosition = m_HeroProfileSpriteObj.transform.localPosition;
		localPosition.x = (isIncoming == true) ? (m_TimeProgressBGSprite.width - currentValue) : currentValue;
		m_HeroProfileSpriteObj.transform.localPosition = localPosition;
	}

	// 되돌리기 버튼 클릭.
	private void OnBackBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// 컨펌창 보여주기.
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ActionBackConfirmTitle, GLEnum.MessageStringType.ActionBackConfirmMessage, BackConfirmCallBack);
	}

	// 즉시 완료하기 버튼 클릭.
	private void OnImmediateBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// 컨펌창 보여주기.
		string confirmTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ImmediateTaskConfirmTitle);
		string confirmMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ImmediateTastConfirmMessage);
		// The cost is computed from the remaining seconds at click time and formatted into the
		// message. ImmediateConfirmCallBack checks affordability again when the user accepts.
		string format = string.Format(confirmMessage, DM.Inst.UserInfoData.GetActionDiaCount(m_ActionData.RemainingSeconds));
		GL.Inst.ShowConfirmPopup(confirmTitle, format, ImmediateConfirmCallBack);
	}

	// 출격 버튼 클릭.
	private void OnActionBtnClick()
	{
		// The opened popup receives this row's action directly; it gets a reference to the same
		// object, not a copy made here.
		DispatchActionPopup actionPopup = GL.Inst.PopupMgr.ShowPopup<DispatchActionPopup>();
		actionPopup.m_ActionData = m_ActionData;
	}

	// 일방 활성 버튼 클릭.
	private void OnActiveBtnClick()
	{
		// The loading popup stays up until KingdomActionInactivateCallBack hides it after a
		// passing response check.
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.KingdomActionInactivate(m_ActionData.ActionID, KingdomActionInactivateCallBack);
	}

	// 일방 비활성 버튼 클릭.
	private void OnInactiveBtnClick()
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.KingdomActionInactivate(m_ActionData.ActionID, KingdomActionInactivateCallBack);
	}

	// 요격 버튼 클릭.
	private void OnInterceptBtnClick()
	{
		// Opens the action popup preset as an intercept against this enemy action: the selected
		// land is the action's start land, and the target is its ActionID.
		KingdomActionPopup kingdomActionPopup = GL.Inst.PopupMgr.ShowPopup<KingdomActionPopup>();
		kingdomActionPopup.SelectedLandData = m_ActionData.StartLandData;
		kingdomActionPopup.SelectedActionType = GLEnum.KingdomActionType.Intercept;
		kingdomActionPopup.SelectedTarget = m_ActionData.ActionID;
	}

	// 되돌리기 컨펌 콜백.
	private void BackConfirmCallBack(bool ok)
	{
		// Declining the confirm sends nothing and shows no loading popup.
		if (ok == false)
		{
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.KingdomActionBack(m_ActionData.ActionID, KingdomActionBackCallBack);
	}

	// 즉시 완료하기 컨펌 콜백.
	private void ImmediateConfirmCallBack(bool ok)
	{
		if (ok == false)
		{
			return;
		}

		// Affordability is checked locally before any request. If the user is short, the charge
		// prompt opens and nothing is sent; the server can still reject with result code 1 in
		// KingdomActionCancelCallBack.
		if (DM.Inst.UserInfoData.CheckActionDiaCount(m_ActionData.RemainingSeconds) == false)
		{
			// 다이아 부족합니다. 충전 팝업.
			GL.Inst.ShowLackDiamondConfirmPopup();

			return;
		}

		GL.Inst.ShowLoadingPopup();
		// The immediate-complete path sends KingdomActionCancel, and its result codes are handled
		// in KingdomActionCancelCallBack.
		GL.Inst.HttpNetMgr.KingdomActionCancel(m_ActionData.ActionID, KingdomActionCancelCallBack);
	}

	// 왕국 행동 되돌리기 콜백.
	private void KingdomActionBackCallBack(CommonCBData cbData)
	{
		// When the common response check fails, handling stops before HideLoadingPopup is reached.
		if (GL.Inst.CheckNTCommonCBData(cbData) == false)
		{
			return;
		}

		GL.Inst.HideLoadingPopup();
	}

	// 왕국 행동 즉시 완료 콜백.
	private void KingdomActionCancelCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData) == false)
		{
			return;
		}

		GL.Inst.HideLoadingPopup();

		KingdomActionCancelCBData response = cbData as KingdomActionCancelCBData;

		// Result codes: 0 is success; 1 is not enough diamonds; 2 is an invalid target; any other
		// value shows the generic unknown-code alert.
		switch (response.ActionResCode)
		{
			case 0:
				{
					// On success, control passes to m_ActionData.CheckAction. Nothing on this row
					// is redrawn here, so visible changes come from later timer ticks or
					// UpdateItemUIState.
					m_ActionData.CheckAction();
				}
				break;
			case 1:
				{
					// 다이아 부족, 팝업.
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
				}
				break;
			case 2:
				{
					// 잘못된 좌표, 팝업.
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}
				break;
			default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}
				break;
		}
	}

	// 활성화 비활성화 콜백.
	private void KingdomActionInactivateCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData) == false)
		{
			return;
		}

		GL.Inst.HideLoadingPopup();

		KingdomActionInactivateCBData response = cbData as KingdomActionInactivateCBData;

		switch (response.InactivateResCode)
		{
			case 0:
				{
					// The flag is flipped locally on success instead of being read back from the
					// response, so the local state relies on the server toggling it the same way.
					if (m_ActionData.InactiveFlag == GLEnum.KingdomInactiveFlag.Active)
					{
						// 비활성.
						m_ActionData.InactiveFlag = GLEnum.KingdomInactiveFlag.InActive;
					}
					else
					{
						// 활성화.
						m_ActionData.InactiveFlag = GLEnum.KingdomInactiveFlag.Active;
					}

					// The null check covers the case where nothing is subscribed.
					// MilitaryMovementPopup subscribes its list refresh while it is loaded, so an
					// open popup rebuilds its list here.
					if (DM.Inst.UserInfoData.ActionDataUpdatedCallBack != null)
					{
						// 갱신.
						DM.Inst.UserInfoData.ActionDataUpdatedCallBack();
					}
				}
				break;
			case 1:
				{
					// 잘못된 좌표, 팝업.
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}
				break;
			default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}
				break;
		}
	}

	// 영웅 프로필 클릭.
	private void OnHeroProfileClick()
	{
		// Enemy hero icons have a click event installed but open nothing; only the user's own
		// actions lead to MilitaryDetailPopup.
		if (m_ActionData.IsEnemyData == true)
		{
			// 적이면 무시.
			return;
		}

		MilitaryDetailPopup militaryDetailPopup = GL.Inst.PopupMgr.ShowPopup<MilitaryDetailPopup>();
		militaryDetailPopup.m_ActionData = m_ActionData;
	}
}
