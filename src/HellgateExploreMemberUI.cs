/*
 * Drives a popup panel for one shrine exploration: a leader portrait, a grid of member slots, and
 * one of three action buttons (ready, progress, result) chosen from the exploration status and the
 * time remaining. Awake builds the member slots once. SetUIData then pushes the shared exploration
 * data into the portrait and the slots, and UpdateButtonUI picks the visible button. Choosing a
 * leader opens a hero select popup and sends a server approve request. Managing members opens
 * another popup, whose update callback re-runs SetUIData. A timer component refreshes the
 * countdown while time remains and is removed once it runs out. Portrait swaps cross-fade through
 * queues of sprite objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HellgateExploreMemberUI : PopupCommonItemUIBase 
{
	/// <summary>
	/// The exploration data fields are read directly in Awake, so the caller must assign them
	/// before Awake runs or the first SetInitUIData call fails on a null reference.
	/// </summary>
	public ShrineExplorationInfoData m_ShrineExplorationInfoData;
	public ShrineExplorationData m_ShrineExplorationData;
	public TerritoryData  m_TerritoryData;

	/// <summary>
	/// Invoked through MemberUpdateCallBack only after the server approves a new leader, so the
	/// owner can refresh its own view; it may stay null.
	/// </summary>
	public Action m_MemberUpdateCallBack;

	/// <summary>
	/// Ten slots laid out as two rows of MAX_LINE_PER_MEMBER; slots at or past the data's
	/// MemberMaxCount are shown locked.
	/// </summary>
	private const int MAX_MEMBER = 10;
	private const int MAX_LINE_PER_MEMBER = 5;
	/// <summary>
	/// Horizontal spacing between slot centres in local units, so column 4 sits at x = 4 * 61 =
	/// 244.
	/// </summary>
	private const int MEMBER_GAP = 61;
	/// <summary>
	/// Passed to the SimpleTimer as its interval in seconds, so the countdown label refreshes about
	/// four times a second.
	/// </summary>
	private const float TIMELABEL_UPDATE_INTERVAL = 0.25f;
	
	private GameObject m_LeaderUIObj;
	private GameObject m_LeaderProfileSpriteObj;
	private GameObject m_LeaderLabelObj;
	private GameObject m_MemberUIObj;
	private GameObject m_MemberItemSrcObj;
	private GameObject m_LeaderBtnObj;
	private GameObject m_LeaderBtnLabelObj;
	private GameObject m_ChangeBtnObj;
	private GameObject m_ChangeBtnLabelObj;
	private GameObject m_MemberBtnObj;
	private GameObject m_MemberBtnLabelObj;
	private GameObject m_ButtonUIObj;
	private GameObject m_ReadyBtnObj;
	private GameObject m_ReadyBtnLabelObj;
	private GameObject m_ProgressBtnObj;
	private GameObject m_ProgressBtnLabelObj;
	private GameObject m_ProgressBtnTimeLabelObj;
	private GameObject m_ResultBtnObj;
	private GameObject m_ResultBtnLabelObj;

	private UILabel m_LeaderLabel;
	private UILabel m_LeaderBtnLabel;
	private UILabel m_ChangeBtnLabel;
	private UILabel m_MemberBtnLabel;
	private UILabel m_ReadyBtnLabel;
	private UILabel m_ProgressBtnLabel;
	private UILabel m_ProgressBtnTimeLabel;
	private UILabel m_ResultBtnLabel;

	/// <summary>
	/// Holds leader portrait objects with the newest at the tail; after each swap only that newest
	/// one stays here.
	/// </summary>
	private Queue<GameObject> m_LeaderProfileQueue;
	/// <summary>
	/// Portraits that are fading out, kept in fade start order so DestroyOldLeaderProfile can
	/// dequeue the one whose fade just finished.
	/// </summary>
	private Queue<GameObject> m_DestoryQueue;

	private List<MemberItemUI> m_MemberItemUIList;

	private SimpleTimer m_Timer;




	/// <summary>
	/// 构造
	/// </summary>
	protected override void Awake ()
	{
		m_LeaderProfileQueue = new Queue<GameObject>();
		m_DestoryQueue = new Queue<GameObject>();
		m_MemberItemUIList = new List<MemberItemUI>();

		// The order matters: SetInitUIData creates the member slots that SetUIData then fills, and
		// SetTimerUI runs last so the buttons reflect the filled data.
		base.Awake();
		InitScripts();
		SetInitUIData();
		SetUIData();
		SetTimerUI();
	}


	/// <summary>
	/// 初始化游戏物体
	/// </summary>
	protected override void FindGameObject ()
	{
		base.FindGameObject();

		m_LeaderUIObj = m_AnchorLOffsetObj.transform.Find("LeaderUI").gameObject;
		m_LeaderProfileSpriteObj = m_LeaderUIObj.transform.Find("ProfileSprite").gameObject;
		m_LeaderLabelObj = m_LeaderUIObj.transform.Find("LeaderLabel").gameObject;

		m_MemberUIObj = m_AnchorLOffsetObj.transform.Find("MemberUI").gameObject;
		m_MemberItemSrcObj = m_MemberUIObj.transform.Find("MemberItem").gameObject;

		m_LeaderBtnObj = m_AnchorLOffsetObj.transform.Find("ButtonUI/LeaderBtn").gameObject;
		m_LeaderBtnLabelObj = m_LeaderBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ChangeBtnObj = m_AnchorLOffsetObj.transform.Find("ButtonUI/ChangeBtn").gameObject;
		m_ChangeBtnLabelObj = m_ChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_MemberBtnObj = m_AnchorLOffsetObj.transform.Find("ButtonUI/MemberBtn").gameObject;
		m_MemberBtnLabelObj = m_MemberBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ButtonUIObj = m_AnchorROffsetObj.transform.Find("ButtonUI").gameObject;
		m_ReadyBtnObj = m_ButtonUIObj.transform.Find("Ready").gameObject;
		m_ReadyBtnLabelObj = m_ReadyBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ProgressBtnObj = m_ButtonUIObj.transform.Find("Progress").gameObject;
		m_ProgressBtnLabelObj = m_ProgressBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ProgressBtnTimeLabelObj = m_ProgressBtnObj.transform.Find("LabelOffset/TimeLabel").gameObject;
		m_ResultBtnObj = m_ButtonUIObj.transform.Find("Result").gameObject;
		m_ResultBtnLabelObj = m_ResultBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_LeaderLabel = m_LeaderLabelObj.GetComponent<UILabel>();
		m_LeaderBtnLabel = m_LeaderBtnLabelObj.GetComponent<UILabel>();
		m_ChangeBtnLabel =  m_ChangeBtnLabelObj.GetComponent<UILabel>();
		m_MemberBtnLabel = m_MemberBtnLabelObj.GetComponent<UILabel>();
		m_ReadyBtnLabel = m_ReadyBtnLabelObj.GetComponent<UILabel>();
		m_ProgressBtnLabel = m_ProgressBtnLabelObj.GetComponent<UILabel>();
		m_ProgressBtnTimeLabel = m_ProgressBtnTimeLabelObj.GetComponent<UILabel>();
		m_ResultBtnLabel = m_ResultBtnLabelObj.GetComponent<UILabel>();

		// The leader and member templates are hidden so only their clones appear; clones start
		// inactive too, which delays their component Awake until they are activated.
		m_LeaderProfileSpriteObj.SetActive(false);
		m_MemberItemSrcObj.SetActive(false);
	}

	
	/// <summary>
	/// UI 늘리기
	/// </summary>
	protected override void DoStretch ()
	{
		// The collider size is captured before the base stretch so its height can be restored
		// afterwards, keeping only the width the stretch produced.
		BoxCollider col = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 colSize = col.size;

		base.DoStretch();

		colSize.x = col.size.x;
		col.size = colSize;

		// The panel is pinned to x = 0 after stretching so it stays horizontally centred.
		Vector3 mTrans = transform.localPosition;
		mTrans.x = 0f;
		transform.localPosition = mTrans;
	}




	/// <summary>
	/// 스크립트 연결
	/// </summary>
	void InitScripts()
	{
		// Handlers are bound by method name, so renaming any On...Click method breaks its button
		// silently; the progress button gets no handler here.
		GL.Inst.InstallButtonEvent(m_LeaderBtnObj, this, "OnLeaderBtnClick");
		GL.Inst.InstallButtonEvent(m_ChangeBtnObj, this, "OnChangeBtnClick");
		GL.Inst.InstallButtonEvent(m_MemberBtnObj, this, "OnMemberBtnClick");
		GL.Inst.InstallButtonEvent(m_ReadyBtnObj, this, "OnReadyBtnClick");
		GL.Inst.InstallButtonEvent(m_ResultBtnObj, this, "OnResutlBtnClick");
	}



	/// <summary>
	/// UI 기본 데이터 설정
	/// </summary>
	void SetInitUIData()
	{
		m_LeaderLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ExploreLeader);
		m_LeaderBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectLeader);
		m_ChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeLeader);

		// Shows current explore heroes against the data's maximum; UpdateButtonUI rewrites this
		// same text on every refresh.
		m_MemberBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
			GLEnum.ButtonStringType.PartyMembers,
			m_ShrineExplorationInfoData.GetExploreHeroCount(false).ToString(),
			m_ShrineExplorationData.MemberMaxCount.ToString()
		);

		m_ReadyBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.PreapareingToExplore);
		m_ProgressBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Exploring);
		m_ResultBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ExploreResult);

		// Builds the slot grid once; calling this again would append ten more slots to
		// m_MemberItemUIList.
		SetMemberUIData();
	}

	

	/// <summary>
	/// UI 데이터 설정
	/// </summary>
	void SetUIData()
	{
		// A MasterHiredID of -1 means no leader is set.
		bool isLeader = m_ShrineExplorationInfoData.MasterHiredID != -1;
		bool isExploring = m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Exploring;

		m_ReadyBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
            isLeader == true ? GLEnum.ButtonStringType.StartExplore : GLEnum.ButtonStringType.NeedExploreLeader
		);

		// The select-leader and change-leader buttons are mutually exclusive and both hidden while
		// exploring.
		m_LeaderBtnObj.SetActive((!isLeader) && (!isExploring));

		m_ChangeBtnObj.SetActive(isLeader && (!isExploring));

		// The member button shows when a leader exists and the exploration allows members, or when
		// members were already added, so existing members stay reachable.
		m_MemberBtnObj.SetActive((((isLeader == true) && (m_ShrineExplorationData.MemberMaxCount > 0)) || (m_ShrineExplorationInfoData.GetExploreHeroCount(false) > 0)));

		SetLeaderUIData(m_ShrineExplorationInfoData.GetLeaderHeroData());
		
		List<ShrineExplorationInfoData.ExploreHeroData> exploreHero = m_ShrineExplorationInfoData.ExploreHeroList(false);
		int exploreHeroCount = exploreHero.Count;

		// Each slot i takes hero i, and the remaining slots get null, which fades out any stale
		// portrait; with 3 heroes, slots 3 through 9 are cleared.
		for(int i = 0, dataMax = m_MemberItemUIList.Count; i < dataMax; i++)
		{
			ShrineExplorationInfoData.ExploreHeroData memberItemData = (exploreHeroCount > i ? exploreHero[i] : null);
			
			MemberItemUI memberItemUI = m_MemberItemUIList[i];
			memberItemUI.UpdateUIData((memberItemData == null ? null : memberItemData.HeroUnitData));
		}

		UpdateButtonUI();
	}



	/// <summary>
	/// 탐사시 진행팀 및 보조팀 최대 인원 UI 설정
	/// </summary>
	void SetMemberUIData()
	{
		// Slots with index at or above this count get locked, e.g. a count of 6 locks slots 6 to
		// 9.
		int compMaxMember = m_ShrineExplorationData.MemberMaxCount;
		
		int line;
		int linePos = 0;
				
		GameObject memberItemObj = null;
		MemberItemUI memberItem = null;

		Vector3 mTrans = Vector3.zero;
		
		for(int i = 0; i < MAX_MEMBER; i++)
		{
			// Index i maps to row i / 5 and column i % 5; for i = 7 that is row 1, column 2, so x
			// = 122.
			line = (i / MAX_LINE_PER_MEMBER);
			linePos = (i % MAX_LINE_PER_MEMBER);

			//프로필 스프라이트 생성 및 설정
			memberItemObj = GameObject.Instantiate(m_MemberItemSrcObj) as GameObject;
			memberItemObj.transform.parent = m_MemberItemSrcObj.transform.parent;
			memberItemObj.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
			memberItemObj.transform.localScale = Vector3.one;

			mTrans = m_MemberItemSrcObj.transform.localPosition;
			mTrans.x = linePos * MEMBER_GAP;

			if(line == 1)
			{
				// The second row mirrors the template's y across zero, so the two rows sit
				// symmetrically above and below the parent's origin.
				mTrans.y = -mTrans.y;
			}

			memberItemObj.transform.localPosition = mTrans;

			//데이터 설정 및 스크립트 연결
			memberItem = memberItemObj.AddComponent<MemberItemUI>();
			// These fields are set before SetActive(true) because the slot's Awake, which reads
			// them, only runs on activation of the inactive clone.
			memberItem.m_HeroData = null;
			memberItem.m_IsUnable = (i >= compMaxMember);

			m_MemberItemUIList.Add(memberItem);

			memberItemObj.SetActive(true);
		}
	}



	/// <summary>
	/// 탐사시 리더팀 UI 데이터 설정
	/// </summary>
	void SetLeaderUIData(HeroUnitData heroData)
	{
		// Fade and scale duration in seconds shared by the incoming and outgoing portraits.
		float duration = 0.15f;

		//서버에서 -1로 레더를 내릴 경우 무시한다.
		if(heroData == null)
		{			
			return;
		}

		string profileSpriteName = heroData.ProfileSpriteName;
		UIAtlas profileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileSpriteName);

		//기존의 것과 스프라이트가 같은지 확인한다.
		if(m_LeaderProfileQueue.Count > 0)
		{
			// The newest portrait sits at the head here because earlier swaps leave only one
			// object in the queue; if its sprite matches, nothing is rebuilt and no animation
			// replays.
			GameObject oldProfileObj = m_LeaderProfileQueue.Peek();
			UISprite mOldProfile = oldProfileObj.GetComponent<UISprite>();

			if(mOldProfile.spriteName == profileSpriteName)
			{
				return;
			}
		}

		//프로필 스프라이트 생성 및 설정
		GameObject profileObj = GameObject.Instantiate(m_LeaderProfileSpriteObj) as GameObject;
		profileObj.transform.parent = m_LeaderProfileSpriteObj.transform.parent;
		profileObj.transform.localPosition = m_LeaderProfileSpriteObj.transform.localPosition;
		profileObj.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
		
		UISprite mProfile = profileObj.GetComponent<UISprite>();
		mProfile.atlas = profileAtlas;

		// If the atlas lacks the sprite, the name falls back to "TransParent"; the duplicate check
		// above compares the hero's name, so a missing sprite is rebuilt on every call.
		profileSpriteName = GL.Inst.HasAtlasSprite(profileAtlas, profileSpriteName) == true ? profileSpriteName:"TransParent";
		mProfile.spriteName = profileSpriteName;
		m_LeaderProfileQueue.Enqueue(profileObj);

		//기존의 스프라이트와 교체하는 애니매이션 설정 및 시작
		profileObj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

		TweenScale tSc = profileObj.AddComponent<TweenScale>();
		tSc.duration = duration;
		tSc.method = UITweener.Method.EaseIn;
		tSc.from = new Vector3(0.4f, 0.4f, 0.4f);
		tSc.to = m_LeaderProfileSpriteObj.transform.localScale;
		
		TweenAlpha tA = profileObj.AddComponent<TweenAlpha>();
		tA.duration = duration;
		tA.method = UITweener.Method.EaseIn;
		tA.from = 0.2f;
		tA.to = 1f;

		profileObj.SetActive(true);

		GameObject oldLeaderObj = null;

		// Every portrait except the newest is faded out and handed to m_DestoryQueue; each fade
		// calls DestroyOldLeaderProfile by name when done.
		while(m_LeaderProfileQueue.Count > 1)
		{
			oldLeaderObj = m_LeaderProfileQueue.Dequeue();

			TweenScale oldTSc = oldLeaderObj.AddComponent<TweenScale>();
			oldTSc.duration = duration;
			oldTSc.method = UITweener.Method.EaseOut;
			oldTSc.from = m_LeaderProfileSpriteObj.transform.localScale;
			oldTSc.to = new Vector3(0.4f, 0.4f, 0.4f);
			
			TweenAlpha oldTA = oldLeaderObj.AddComponent<TweenAlpha>();
			oldTA.duration = duration;
			oldTA.method = UITweener.Method.EaseOut;
			oldTA.from = 1f;
			oldTA.to = 0f;
			oldTA.eventReceiver = gameObject;
			oldTA.callWhenFinished = "DestroyOldLeaderProfile";

			m_DestoryQueue.Enqueue(oldLeaderObj);
		}
	}

	void SetTimerUI()
	{
		// Remaining time comes from the exploration's EndTime; a positive value means the
		// countdown is still running.
		TimeSpan mTime = GL.Inst.TimeMgr.GetRemainTime(m_ShrineExplorationInfoData.EndTime);
		
		if(mTime.TotalSeconds > 0)
		{
			// The timer is added only once and reused on later calls while time remains.
			if(m_Timer == null)
			{
				m_Timer = gameObject.AddComponent<SimpleTimer>();
				m_Timer.m_Interval = TIMELABEL_UPDATE_INTERVAL;
				m_Timer.m_IgnoreTimeScale = false;
				m_Timer.m_CallBack = UpdateTimerUI;
			}

			UpdateButtonUI();
		}
		else
		{
			if(m_Timer != null)
			{
				// Once time is up the timer is removed immediately so UpdateTimerUI stops firing.
				DestroyImmediate(m_Timer);
				m_Timer = null;
			}

			UpdateButtonUI();
		}
	}

	void UpdateButtonUI()
	{
		m_MemberBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
			GLEnum.ButtonStringType.PartyMembers,
			m_ShrineExplorationInfoData.GetExploreHeroCount(false).ToString(),
			m_ShrineExplorationData.MemberMaxCount.ToString()
		);

		TimeSpan mTime = GL.Inst.TimeMgr.GetRemainTime(m_ShrineExplorationInfoData.EndTime);

		// All three action buttons are hidden first so that exactly one is shown afterwards.
		m_ReadyBtnObj.SetActive(false);
		m_ProgressBtnObj.SetActive(false);
		m_ResultBtnObj.SetActive(false);

		if(m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Exploring)
		{
			// While exploring, a positive remaining time shows the progress button; zero or less
			// shows the result button instead.
			if(mTime.TotalSeconds > 0)
			{
				m_ProgressBtnObj.SetActive(true);
			}
			else
			{
				m_ResultBtnObj.SetActive(true);
			}
		}
		else
		{
			// Any status other than Exploring shows the ready button, whose text SetUIData set
			// from the leader state.
			m_ReadyBtnObj.SetActive(true);
		}
	}

	IEnumerator ExplorationCompleteCall()
	{
		// Waits half a second before checking, then returns early if EndTime is DateTime.MinValue,
		// which this class treats as unset.
		yield return new WaitForSeconds(0.5f);

		if(DateTime.Compare(DateTime.MinValue, m_ShrineExplorationInfoData.EndTime) == 0)
		{
			yield break;
		}

		TimeSpan mTime = GL.Inst.TimeMgr.GetRemainTime(m_ShrineExplorationInfoData.EndTime);
		
		// The reward is requested only when the end time has strictly passed.
		if(mTime.TotalSeconds < 0)
		{
			//탐사 완료 처리
			GL.Inst.HttpNetMgr.ShrineExplorationReward(m_ShrineExplorationInfoData.ExplorationID, ShrineExplorationRewardCallBack);
		}
	}



	#region Callback
	//================================================================================
	// Callback
	//--------------------------------------------------------------------------------
	void UpdateTimerUI()
	{
		// Runs on each timer tick; it keeps updating the label while exploring with time left,
		// otherwise it lets SetTimerUI remove the timer and refresh the buttons.
		TimeSpan mTime = GL.Inst.TimeMgr.GetRemainTime(m_ShrineExplorationInfoData.EndTime);

		if(m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Exploring)
		{
			// At exactly zero seconds the label still updates here, while SetTimerUI and
			// UpdateButtonUI already treat zero as finished.
			if(mTime.TotalSeconds >= 0)
			{
				m_ProgressBtnTimeLabel.text = StringUtil.GetBuildTimeString(mTime);
			}
			else
			{
				SetTimerUI();
			}
		}
		else
		{
			SetTimerUI();
		}
	}
	
	/// <summary>
	/// Called by name from a finished fade tween; all fades share one duration, so the queue's head
	/// is the object whose fade ended.
	/// </summary>
	void DestroyOldLeaderProfile()
	{
		Destroy(m_DestoryQueue.Dequeue());
	}

	void OnLeaderBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The current leader, if any, is passed to the popup as the preselected hero.
		TerritoryHeroData leaderHero = m_TerritoryData.GetHeroData(m_ShrineExplorationInfoData.MasterHiredID);

		HeroSelectPopup uiPopup = GL.Inst.PopupMgr.ShowPopup<HeroSelectPopup>();
		uiPopup.SelectHeroCallBack = SelectLeaderCallBack;
		// The popup is limited to the NoArmCorp selection type for leaders.
		uiPopup.m_HeroSelectionType = GLEnum.HeroSelectionType.NoArmCorp;
		uiPopup.m_CurSelectedHeroData = leaderHero;
	}

	/// <summary>
	/// Changing a leader uses the same popup flow as choosing one.
	/// </summary>
	void OnChangeBtnClick()
	{
		OnLeaderBtnClick();
	}

	void OnMemberBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		HellgateUserMngPopup uiPopup = GL.Inst.PopupMgr.ShowPopup<HellgateUserMngPopup>();
		// The popup receives the same data objects, and its update callback re-runs SetUIData when
		// membership changes.
		uiPopup.m_ShrineExplorationInfoData = m_ShrineExplorationInfoData;
		uiPopup.m_ShrineExplorationData = m_ShrineExplorationData;
		uiPopup.m_ExplorationDataUpdateCallBack = ExplorationDataUpdateCallBack;
	}

	void OnReadyBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Both the ID and the resolved hero data must exist; either missing blocks the start with
		// an alert.
		if((m_ShrineExplorationInfoData.MasterHiredID == -1) || (m_ShrineExplorationInfoData.GetLeaderHeroData() == null))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.ShrineExplorationNotLeader);
			return;
		}

		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ShrineExplorationStartTitle, GLEnum.MessageStringType.ShrineExplorationStartConfirm, (bool isOK) => {
			if(!isOK)
			{
				return;
			}
			
			// The loading popup stays up until the start callback hides it after a valid response.
			GL.Inst.ShowQLoadingPopup();
			GL.Inst.HttpNetMgr.ShrineExplorationStart(m_ShrineExplorationInfoData.ExplorationID, ShrineExplorationStartCabllBack);
			
		});
	}
	
	void OnResutlBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Same guards as ExplorationCompleteCall: an unset EndTime or a time not yet passed sends
		// no reward request.
		if(DateTime.Compare(DateTime.MinValue, m_ShrineExplorationInfoData.EndTime) == 0)
		{
			return;
		}

		TimeSpan mTime = GL.Inst.TimeMgr.GetRemainTime(m_ShrineExplorationInfoData.EndTime);
		
		if(mTime.TotalSeconds < 0)
		{
			//탐사 완료 처리
			GL.Inst.HttpNetMgr.ShrineExplorationReward(m_ShrineExplorationInfoData.ExplorationID, ShrineExplorationRewardCallBack);
		}
	}



	/// <summary>
	/// Shows the completion message and notifies the user-info listener, if any; the response data
	/// itself is not examined here.
	/// </summary>
	void ShrineExplorationRewardCallBack(CommonCBData cbData)
	{
		GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ShrineExploreCompleteMessage);
		
		if(DM.Inst.UserInfoData.ShrineExplorationUpdatedCallBack != null)
		{
			DM.Inst.UserInfoData.ShrineExplorationUpdatedCallBack();
		}
	}

	void ExplorationDataUpdateCallBack()
	{
		SetUIData();
	}

	void SelectLeaderCallBack(TerritoryHeroData heroData)
	{
		// A null selection, or the hero who already leads, sends no request.
		if(heroData == null)
		{
			return;
		}

		if(m_ShrineExplorationInfoData.MasterHiredID == heroData.HiredID)
		{
			return;
		}

		GL.Inst.ShowQLoadingPopup();
		// Requests the selected hero as the exploration's leader; the reply is handled in
		// ShrineExpInvitationApproveCallBack.
		GL.Inst.HttpNetMgr.ShrineExpInvitationApprove(m_ShrineExplorationInfoData.ExplorationID, heroData.HiredID, true, true, ShrineExpInvitationApproveCallBack);		
	}

	void ShrineExpInvitationApproveCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData) == false)
		{
			//이 경우 방금 일일 초기화 등을 사용한 경우입니다.(클라이언트 타임이 작업 이후임)
			//서버에서 에러데이터를 보내므로, 이 루틴을 타지 않습니다.
			return;
		}

		GL.Inst.HideLoadingPopup();
		// The cast assumes an approve response once the common check has passed.
		ShrineExpInvitationApproveCBData apporveCBData = cbData as ShrineExpInvitationApproveCBData;
	
		switch(apporveCBData.ApproveResCode)
		{
			//성공
			case 0:
				// On success the local exploration data is updated from the server's reply before
				// the portrait and the rest of the UI are redrawn, then the owner is notified.
				TerritoryHeroData heroData = m_TerritoryData.GetHeroData(apporveCBData.HiredID);
				
				m_ShrineExplorationInfoData.SetLeaderHeroData(heroData);
				m_ShrineExplorationInfoData.HellgateBuildingLevel = apporveCBData.HellgateBuildingLevel;

				SetLeaderUIData(heroData);
				SetUIData();

				MemberUpdateCallBack();

				break;

			//ID 이상 - 지옥의 문이 파괴되었을 경우??
			case 1:
				// Only this code offers InvalidShrineAlertCallBack, which may move the user off
				// the shrine territory; codes not listed here show nothing.
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack);				
				break;

			//설정 영응 이상
			case 2:
			case 4:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
				
			//초심
			case 3:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroApproveTitle, GLEnum.MessageStringType.HeroApproveFailBeginner);
				break;
			
			//이미 시작
			case 5:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroApproveTitle, GLEnum.MessageStringType.HeroApproveFailExplorationAlreadyStart);
				break;
			
			//이미 참여
			case 6:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroApproveTitle, GLEnum.MessageStringType.HeroApproveFailExplorationAlreadyJoin);
				break;
			
			//MAX 인원
			case 7:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroApproveTitle, GLEnum.MessageStringType.HeroApproveFailMaxMember);
				break;

			
			//호출 가능 상태가 아니다.
			case 8:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroApproveTitle, GLEnum.MessageStringType.HeroApproveFailMoveableHero);
				break;
				
			//군단영웅 거부
			case 9:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroSelectTitle, GLEnum.MessageStringType.HeroApproveFailArmunit);
				break;

			//쿨타임 상태에선 출발명령을 내릴 수 없음, 고정 영웅인 경우
			case 10:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroSelectTitle, GLEnum.MessageStringType.HeroApproveFailCooltime);
				break;
		}
	}

	void ShrineExplorationStartCabllBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData) == false)
		{
			//이 경우 방금 일일 초기화 등을 사용한 경우입니다.(클라이언트 타임이 작업 이후임)
			//서버에서 에러데이터를 보내므로, 이 루틴을 타지 않습니다.
			return;
		}

		GL.Inst.HideLoadingPopup();
		ShrineExplorationStartCBData startCBData = cbData as ShrineExplorationStartCBData;
	
		switch(startCBData.StartResCode)
		{
			//성공
			case 0:
				// Success does nothing more here; no local status or button state changes in this
				// class.
				break;

			//ID 이상 - 지옥의 문이 파괴되었을 경우??
			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack);				
				break;
				
			//설정 영응 이상, 초심, 이미 시작중, 이미 참여, MAX 인원
			case 2:
			case 3:
			case 4:
			case 5:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;

			//출발할수있는 상태가 아니다
			case 6:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.ShrineExplorationNotLeader);
				break;
		}
	}

	void InvalidShrineAlertCallBack(bool ok)
	{
		// The alert's ok flag is ignored; the user is moved to the primary territory only if the
		// current territory is a shrine.
		if(DM.Inst.UserInfoData.CurrTerritoryData.IsShrine)
		{
			GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
		}
	}

	void MemberUpdateCallBack()
	{
		if(m_MemberUpdateCallBack != null)
		{
			m_MemberUpdateCallBack();
		}
	}
	//--------------------------------------------------------------------------------
	// ~Callback
	//================================================================================
	#endregion // Callback





	class MemberItemUI : MonoBehaviour
	{
		/// <summary>
		/// One member slot: it shows a hero portrait cross-faded like the leader's and a lock
		/// sprite when the slot is beyond the allowed count.
		/// </summary>
		public HeroUnitData m_HeroData;
		/// <summary>
		/// Read once in Awake through SetUIData and again on each UpdateUIData call; set it before
		/// the slot is activated.
		/// </summary>
		public bool m_IsUnable;

		private GameObject m_ProfileSpriteObj;
		private GameObject m_LockSpriteObj;

		private Queue<GameObject> m_ProfileQueue;
		private Queue<GameObject> m_DestoryQueue;

		/// <summary>
		/// Stores the hero and redraws the slot; null clears the portrait with a fade.
		/// </summary>
		public void UpdateUIData(HeroUnitData heroData)
		{
			m_HeroData = heroData;
	
			SetUIData();
		}

		/// <summary>
		/// Queues are created before FindGameObject and SetUIData because the profile logic reads
		/// them immediately.
		/// </summary>
		void Awake()
		{
			m_ProfileQueue = new Queue<GameObject>();
			m_DestoryQueue = new Queue<GameObject>();

			FindGameObject();
			SetUIData();
		}



		void FindGameObject()
		{
			m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
			m_LockSpriteObj = transform.Find("LockSprite").gameObject;
	
			// The template portrait inside each slot stays hidden; only its clones are shown.
			m_ProfileSpriteObj.SetActive(false);
		}
		
		void SetUIData()
		{			
			SetHeroProfileUIData(m_HeroData);
			m_LockSpriteObj.SetActive(m_IsUnable);
		}
		
		void SetHeroProfileUIData(HeroUnitData heroData)
		{
			float duration = 0.15f;

			//영웅 정보 비우기
			if(heroData == null)
			{
				GameObject oldProfileObj = null;

				// A null hero fades out every queued portrait, leaving the queue empty so the next
				// hero always gets a new portrait.
				while(m_ProfileQueue.Count > 0)
				{
					oldProfileObj = m_ProfileQueue.Dequeue();

					TweenScale oldTSc = oldProfileObj.AddComponent<TweenScale>();
					oldTSc.duration = duration;
					oldTSc.method = UITweener.Method.EaseOut;
					oldTSc.from = m_ProfileSpriteObj.transform.localScale;
					oldTSc.to = new Vector3(0.4f, 0.4f, 0.4f);
					
					TweenAlpha oldTA = oldProfileObj.AddComponent<TweenAlpha>();
					oldTA.duration = duration;
					oldTA.method = UITweener.Method.EaseOut;
					oldTA.from = 1f;
					oldTA.to = 0f;
					oldTA.eventReceiver = gameObject;
					oldTA.callWhenFinished = "DestroyOldProfile";

					m_DestoryQueue.Enqueue(oldProfileObj);
				}

				return;
			}
			
			string profileSpriteName = heroData.ProfileSpriteName;
			UIAtlas profileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileSpriteName);

			//기존의 것과 스프라이트가 같은지 확인한다.
			if(m_ProfileQueue.Count > 0)
			{
				GameObject oldProfileObj = m_ProfileQueue.Peek();
				UISprite mOldProfile = oldProfileObj.GetComponent<UISprite>();

				// If the newest portrait already shows this sprite, nothing is rebuilt, so
				// repeated SetUIData calls do not replay the animation.
				if(mOldProfile.spriteName == profileSpriteName)
				{
					return;
				}
			}
			
			//프로필 스프라이트 생성 및 설정
			GameObject profileObj = GameObject.Instantiate(m_ProfileSpriteObj) as GameObject;
			profileObj.transform.parent = m_ProfileSpriteObj.transform.parent;
			profileObj.transform.localPosition = m_ProfileSpriteObj.transform.localPosition;
			profileObj.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
			
			UISprite mProfile = profileObj.GetComponent<UISprite>();
			mProfile.atlas = profileAtlas;

			profileSpriteName = GL.Inst.HasAtlasSprite(profileAtlas, profileSpriteName) == true ? profileSpriteName:"TransParent";
			mProfile.spriteName = profileSpriteName;
			m_ProfileQueue.Enqueue(profileObj);
			
		
			//기존의 스프라이트와 교체하는 애니매이션 설정 및 시작
			profileObj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			
			TweenScale tSc = profileObj.AddComponent<TweenScale>();
			tSc.duration = duration;
			tSc.method = UITweener.Method.EaseIn;
			tSc.from = new Vector3(0.4f, 0.4f, 0.4f);
			tSc.to = m_ProfileSpriteObj.transform.localScale;
			
			TweenAlpha tA = profileObj.AddComponent<TweenAlpha>();
			tA.duration = duration;
			tA.method = UITweener.Method.EaseIn;
			tA.from = 0.2f;
			tA.to = 1f;

			profileObj.SetActive(true);

			GameObject oldObj = null;

			// As with the leader portrait, all but the newest portrait fade out and wait in
			// m_DestoryQueue for DestroyOldProfile.
			while(m_ProfileQueue.Count > 1)
			{
				oldObj = m_ProfileQueue.Dequeue();

				TweenScale oldTSc = oldObj.AddComponent<TweenScale>();
				oldTSc.duration = duration;
				oldTSc.method = UITweener.Method.EaseOut;
				oldTSc.from = m_ProfileSpriteObj.transform.localScale;
				oldTSc.to = new Vector3(0.4f, 0.4f, 0.4f);
				
				TweenAlpha oldTA = oldObj.AddComponent<TweenAlpha>();
				oldTA.duration = duration;
				oldTA.method = UITweener.Method.EaseOut;
				oldTA.from = 1f;
				oldTA.to = 0f;
				oldTA.eventReceiver = gameObject;
				oldTA.callWhenFinished = "DestroyOldProfile";

				m_DestoryQueue.Enqueue(oldObj);
			}
		}

		void DestroyOldProfile()
		{
			// Destroys the oldest fading portrait; this relies on fades ending in the order they
			// started.
			Destroy(m_DestoryQueue.Dequeue());
		}
	}
}
