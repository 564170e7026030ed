/*
 * Previews merging one or more heroes into a target hero as experience, then sends the request and
 * animates the result. Start runs FindGameObjects, InitScripts and SetUIData in that order: object
 * lookups first, then profile components and button handlers, then labels and the computed gain.
 * SetUIData fills m_BeforeLevel, m_BeforeExpPoint, m_AppendExpPoint and m_AfterLevel, and the
 * animation later reads them back. OK runs local checks, then CallHeroUnion blocks closing and
 * profile clicks and sends the hired IDs. On success, the callback chains ShowHeroUnionEffect,
 * ShowEffectPhaseTwo (fired when a tween finishes), UpdateExpLevelUp and CheckHeroNewSkill, and
 * the last of these re-enables closing. Error results restore closing directly or through the
 * alert callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 장수 통합 컨텐츠 UI.
/// </summary>
[AddComponentMenu("Project/Popup/HeroUnionPopup/HeroUnionPopupContentsUI")]
public class HeroUnionPopupContentsUI : MonoBehaviour
{
	//
	// Member Variables
	//

	// 경험치 통합 제한 수치
	const long COUNT_MAX_EXP = 999999;

	// 경험치 전환 시간
	const float EFFECT_MIN_TIME = 1.0f;
	/// <summary>
	/// The level-up animation lasts (levels gained + 1) × EFFECT_PER_LEVEL_MIN_TIME seconds,
	/// clamped between these bounds. For example, 5 levels gives 6 × 0.3 = 1.8 s, and 1 level gives
	/// 0.6 s, which is raised to 1.0 s.
	/// </summary>
	const float EFFECT_MAX_TIME = 2.0f;

	// 레벨 1당 연출 시간
	const float EFFECT_PER_LEVEL_MIN_TIME = 0.3f;


	// 부모 팝업.
	public HeroUnionPopup m_HeroUnionPopup = null;

	// 영지 데이터.
	public TerritoryData m_TerritoryData = null;

	// 경험치로 전환할 장수 목록.
	public List<TerritoryHeroData> m_ExpHeroUnitDataList = null;

	// 타겟 장수.
	public TerritoryHeroData m_TargetHeroUnitData = null;


	// Anchor 
	private GameObject m_AnchorMObj = null;


	// 타이틀
	private GameObject m_TitleLabelObj = null;
	private UILabel m_TitleLabel = null;


	// 기본 UI.
	private GameObject m_PopupUIObj = null;


	// 인포 UI.
	private GameObject m_InfoUIObj = null;
	private GameObject m_InfoUILabelObj = null;
	private UILabel m_InfoUILabel = null;


	// 화살표 UI.
	private GameObject m_ArrowUIObj = null;


	// 경험치 장수 UI.
	private GameObject m_ExpHeroUIObj = null;


	// 경험치 장수 프로필 UI.
	private GameObject m_ExpHeroUIProfileParentObj = null;
	/// <summary>
	/// This is not part of the prefab. FindGameObjects creates it under the ProfileUI parent with
	/// GL.Inst.LoadCommonHeroProfileUI, and InitScripts adds the profile component to it.
	/// </summary>
	private GameObject m_ExpHeroUIProfileObj = null;


	// 경험치 장수 경험치 UI.
	private GameObject m_ExpHeroUIExpUIObj = null;
	private GameObject m_ExpHeroUIProgressObj = null;
	private UISlider m_ExpHeroUIProgress = null;
	private GameObject m_ExpHeroUICountLabelObj = null;
	private UILabel m_ExpHeroUICountLabel = null;


	// 타겟장수 UI.
	private GameObject m_TargetHeroUIObj = null;


	// 타겟장수 프로필 UI.
	private GameObject m_TargetHeroUIProfileParentObj = null;
	private GameObject m_TargetHeroUIProfileObj = null;


	// 타겟장수 경험치 UI.
	private GameObject m_TargetHeroUIExpUIObj = null;
	private GameObject m_TargetHeroUIProgressObj = null;
	private UISlider m_TargetHeroUIProgress = null;
	private GameObject m_TargetHeroUICountLabelObj = null;
	private UILabel m_TargetHeroUICountLabel = null;


	// 결과 UI.
	private GameObject m_ResultUIObj = null;

	private GameObject m_ResultUIProgressUIObj = null;
	private GameObject m_ResultUIProgressObj = null;
	private UISlider m_ResultUIProgress = null;
	private GameObject m_ResultUIProgressLabelObj = null;
	private UILabel m_ResultUIProgressLabel = null;

	private GameObject m_ResultMsgUIObj = null;
	private GameObject m_ResultMsgUILabelObj = null;
	private UILabel m_ResultMsgUILabel = null;


	// 버튼 UI.
	private GameObject m_ButtonUIObj = null;


	private GameObject m_BtnCancelObj = null;
	private GameObject m_BtnCancelLabelObj = null;
	private UILabel m_BtnCancelLabel = null;


	private GameObject m_BtnOKObj = null;
	private GameObject m_BtnOKLabelObj = null;
	private UILabel m_BtnOKLabel = null;


	private GameObject m_BtnEndObj = null;
	private GameObject m_BtnEndLabelObj = null;
	private UILabel m_BtnEndLabel = null;


	// 이팩트 UI.
	private GameObject m_EffectUIObj = null;
	/// <summary>
	/// The firework source is kept inactive. Each success effect is a clone of it, so the source
	/// can be reused.
	/// </summary>
	private GameObject m_EffectUIFireworkSrcObj = null;


	// 경험치 장수 프로필 UI.
	private PopupCommonHeroProfileUI m_ExpHeroProfileUI = null;


	// 타겟장수 프로필 UI.
	private PopupCommonHeroProfileUI m_TargetHeroProfileUI = null;


	// 이전 레벨.
	private int m_BeforeLevel = 0;


	// 이후 레벨.
	private int m_AfterLevel = 0;


	// 이전 경험치 포인트.
	private long m_BeforeExpPoint = 0;


	// 증가 포인트
	private long m_AppendExpPoint = 0;


	// 결과 게이지 값
	private float m_ResultProgressValue = 0.0f;
	//
	// Mono
	//

	private void Start()
	{
		// The order matters: InitScripts uses the profile objects created by FindGameObjects, and
		// SetUIData writes to the labels and sliders cached there.
		FindGameObjects();
		InitScripts();
		SetUIData();
	}


	//
	// Other Methods
	//

    // 게임 오브젝트를 찾는다.
    private void FindGameObjects()
    {
		// Anchor 
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;	


		// 타이틀
		m_TitleLabelObj = m_AnchorMObj.transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;


		// 기본 UI.
		m_PopupUIObj = m_AnchorMObj.transform.Find("PopupUI").gameObject;


		// 인포 UI.
		m_InfoUIObj = m_PopupUIObj.transform.Find("InfoUI").gameObject;
		m_InfoUILabelObj = m_InfoUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;


		// 화살표 UI.
		m_ArrowUIObj = m_PopupUIObj.transform.Find("ArrowUI").gameObject;


		// 경험치 장수 UI.
		m_ExpHeroUIObj = m_PopupUIObj.transform.Find("ExpHeroUI").gameObject;


		// 경험치 장수 프로필 UI.
		m_ExpHeroUIProfileParentObj = m_ExpHeroUIObj.transform.Find("ProfileUI").gameObject;
		// The shared hero profile prefab is loaded as a child of ProfileUI. InitScripts later adds
		// PopupCommonHeroProfileUI to the returned object.
		m_ExpHeroUIProfileObj = GL.Inst.LoadCommonHeroProfileUI(m_ExpHeroUIProfileParentObj);


		// 경험치 장수 경험치 UI.
		m_ExpHeroUIExpUIObj = m_ExpHeroUIObj.transform.Find("ExpUI").gameObject;
		m_ExpHeroUIProgressObj = m_ExpHeroUIExpUIObj.transform.Find("ProgressBar").gameObject;
		m_ExpHeroUICountLabelObj = m_ExpHeroUIExpUIObj.transform.Find("LabelOffset/CountLabel").gameObject;


		// 타겟장수 UI.
		m_TargetHeroUIObj = m_PopupUIObj.transform.Find("TargetHeroUI").gameObject;


		// 타겟장수 프로필 UI.
		m_TargetHeroUIProfileParentObj = m_TargetHeroUIObj.transform.Find("ProfileUI").gameObject;
		m_TargetHeroUIProfileObj = GL.Inst.LoadCommonHeroProfileUI(m_TargetHeroUIProfileParentObj);


		// 타겟장수 경험치 UI.
		m_TargetHeroUIExpUIObj = m_TargetHeroUIObj.transform.Find("ExpUI").gameObject;
		m_TargetHeroUIProgressObj = m_TargetHeroUIExpUIObj.transform.Find("ProgressBar").gameObject;
		m_TargetHeroUICountLabelObj = m_TargetHeroUIExpUIObj.transform.Find("LabelOffset/CountLabel").gameObject;


		// 결과 UI.
		m_ResultUIObj = m_PopupUIObj.transform.Find("ResultUI").gameObject;

		m_ResultUIProgressUIObj = m_ResultUIObj.transform.Find("ProgressUI").gameObject;
		m_ResultUIProgressObj = m_ResultUIProgressUIObj.transform.Find("ProgressBar").gameObject;
		m_ResultUIProgressLabelObj = m_ResultUIProgressUIObj.transform.Find("LabelOffset/CountLabel").gameObject;

		m_ResultMsgUIObj = m_ResultUIObj.transform.Find("ResultMsgUI").gameObject;
		m_ResultMsgUILabelObj = m_ResultMsgUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;


		// 버튼 UI.
		m_ButtonUIObj = m_PopupUIObj.transform.Find("ButtonUI").gameObject;


		// 버튼 캔슬.
		m_BtnCancelObj = m_ButtonUIObj.transform.Find("BtnCancel").gameObject;
		m_BtnCancelLabelObj = m_BtnCancelObj.transform.Find("LabelOffset/BtnLabel").gameObject;


		// 버튼 OK.
		m_BtnOKObj = m_ButtonUIObj.transform.Find("BtnOK").gameObject;
		m_BtnOKLabelObj = m_BtnOKObj.transform.Find("LabelOffset/BtnLabel").gameObject;


		// 버튼 End.
		m_BtnEndObj = m_ButtonUIObj.transform.Find("BtnEnd").gameObject;
		m_BtnEndLabelObj = m_BtnEndObj.transform.Find("LabelOffset/BtnLabel").gameObject;


		// 이팩트 UI.
		m_EffectUIObj = m_PopupUIObj.transform.Find("EffectUI").gameObject;
		m_EffectUIFireworkSrcObj = m_EffectUIObj.transform.Find("FireworkEffect").gameObject;


		//
		// Component 캐싱
		//

		// Label
		m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
		m_InfoUILabel = m_InfoUILabelObj.GetComponent<UILabel>();
		m_ExpHeroUICountLabel = m_ExpHeroUICountLabelObj.GetComponent<UILabel>();
		m_TargetHeroUICountLabel = m_TargetHeroUICountLabelObj.GetComponent<UILabel>();
		m_ResultUIProgressLabel = m_ResultUIProgressLabelObj.GetComponent<UILabel>();
		m_ResultMsgUILabel = m_ResultMsgUILabelObj.GetComponent<UILabel>();
		m_BtnCancelLabel = m_BtnCancelLabelObj.GetComponent<UILabel>();
		m_BtnOKLabel = m_BtnOKLabelObj.GetComponent<UILabel>();
		m_BtnEndLabel = m_BtnEndLabelObj.GetComponent<UILabel>();



		// Slider
		m_ExpHeroUIProgress = m_ExpHeroUIProgressObj.GetComponent<UISlider>();
		m_TargetHeroUIProgress = m_TargetHeroUIProgressObj.GetComponent<UISlider>();
		m_ResultUIProgress = m_ResultUIProgressObj.GetComponent<UISlider>();


		// Default UI State.
		m_ResultMsgUIObj.SetActive(false);
		m_ResultUIProgressUIObj.SetActive(false);
		m_ResultUIObj.SetActive(false);
		m_BtnEndObj.SetActive(false);


		// 이펙트 원본은 숨겨 둔다.
		m_EffectUIFireworkSrcObj.SetActive(false);
    }


	// 스크립트 변수들을 초기화한다.
    private void InitScripts()
    {
		m_BeforeLevel = 0;
		m_AfterLevel = 0;
		m_BeforeExpPoint = 0;
		m_AppendExpPoint = 0;


		// The object is deactivated while the component is added and its fields are set. Unity
		// defers Awake and OnEnable on an inactive object, so the component sees the assigned data
		// once the object is reactivated.
		m_ExpHeroUIProfileObj.SetActive(false);
		m_ExpHeroProfileUI = m_ExpHeroUIProfileObj.AddComponent<PopupCommonHeroProfileUI>();
		m_ExpHeroProfileUI.m_TerritoryData = m_TerritoryData;
		// Only the first hero in the list is shown. An empty list makes this index throw
		// ArgumentOutOfRangeException.
		m_ExpHeroProfileUI.m_HeroUnitData = m_ExpHeroUnitDataList[0];
		m_ExpHeroProfileUI.m_HeroLevel = m_ExpHeroUnitDataList[0].Level;
		m_ExpHeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		m_ExpHeroProfileUI.m_ProfileClickCallBack = m_ExpHeroProfileUI.ShowProfilePopup;
		m_ExpHeroUIProfileObj.SetActive(true);


		m_TargetHeroUIProfileObj.SetActive(false);
		m_TargetHeroProfileUI = m_TargetHeroUIProfileObj.AddComponent<PopupCommonHeroProfileUI>();
		m_TargetHeroProfileUI.m_TerritoryData = m_TerritoryData;
		m_TargetHeroProfileUI.m_HeroUnitData = m_TargetHeroUnitData;
		m_TargetHeroProfileUI.m_HeroLevel = m_TargetHeroUnitData.Level;
		m_TargetHeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		m_TargetHeroProfileUI.m_ProfileClickCallBack = m_TargetHeroProfileUI.ShowProfilePopup;
		m_TargetHeroUIProfileObj.SetActive(true);



		// Handlers are bound by method name to this GameObject, so these strings must match the
		// private methods below.
		GL.Inst.InstallButtonMsg(m_BtnOKObj, gameObject, "OnBtnOKClick");
		GL.Inst.InstallButtonMsg(m_BtnCancelObj, gameObject, "OnBtnCancelClick");
		GL.Inst.InstallButtonMsg(m_BtnEndObj, gameObject, "OnBtnEndClick");
    }


	// UI 데이터를 셋팅한다
	private void SetUIData()
	{
		// Title
		m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroUnionPopup);


		// 증가할 경험치 계산.
		m_AppendExpPoint = 0;	
		foreach (TerritoryHeroData data in m_ExpHeroUnitDataList)
		{
			// 합쳐질 장수의 경험치 포인트 x 경험치 이전 비율 만큼 가산.
			m_AppendExpPoint += ((long)System.Math.Floor(data.TotalExpPoint * m_TerritoryData.UnionHeroExpPointRate));
		}


		// Button Label
		m_BtnOKLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_BtnCancelLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
		m_BtnEndLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		

		m_ResultMsgUILabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnionHeroSuccessMessage);


		// Target 레벨과 경험치 계산.
		m_BeforeLevel = m_TargetHeroUnitData.Level;
		m_BeforeExpPoint = m_TargetHeroUnitData.ExpPoint;
		// This is the level the target reaches after adding the full gain. The info text uses it,
		// and UpdateExpLevelUp uses it to size the animation.
		m_AfterLevel = m_TargetHeroUnitData.NextLevelAppendExp(m_BeforeLevel, m_BeforeExpPoint, m_AppendExpPoint);


		// 경험치 장수 UI
		m_ExpHeroUICountLabel.text = StringUtil.GetCountString(COUNT_MAX_EXP, m_AppendExpPoint);
		// This bar shows the first exp hero's own progress within its current level, not the
		// amount being transferred.
		m_ExpHeroUIProgress.value = (float)m_ExpHeroUnitDataList[0].ExpPoint / (float)m_ExpHeroUnitDataList[0].ExpPointMax;


		// 타겟 장수 UI
		long currExpPoint = m_TargetHeroUnitData.ExpPoint;
		m_TargetHeroUICountLabel.text = StringUtil.GetCountString(COUNT_MAX_EXP, currExpPoint);
		m_TargetHeroUIProgress.value = (float)currExpPoint / (float)m_TargetHeroUnitData.ExpPointMax;


		int unionLordCount = m_ExpHeroUnitDataList.Count;
		// With several heroes, the alternate message also receives the count of the others. For
		// example, 3 heroes gives the first hero's name plus 2.
		if (unionLordCount > 1)
		{
			m_InfoUILabel.text = string.Format(
			    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroUnionDescriptionMessage2),
			    DM.Inst.GetHeroUnitName(m_TargetHeroUnitData, m_TerritoryData.UserInfoData.NickName),
			    DM.Inst.GetHeroUnitName(m_ExpHeroUnitDataList[0], m_TerritoryData.UserInfoData.NickName),
				m_AfterLevel,
				(unionLordCount - 1)
			);
		}
		else
		{
			m_InfoUILabel.text = string.Format(
			    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroUnionDescriptionMessage),
			    DM.Inst.GetHeroUnitName(m_TargetHeroUnitData, m_TerritoryData.UserInfoData.NickName),
			    DM.Inst.GetHeroUnitName(m_ExpHeroUnitDataList[0], m_TerritoryData.UserInfoData.NickName),
				m_AfterLevel
			);
		}

		m_ResultMsgUILabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroUnionSucccessMessage);
		// The result bar and label are preset to the target's current values, so the animation
		// starts from them when the panel is revealed.
		m_ResultUIProgressLabel.text = string.Format("{0}/{1}", 
		                                             StringUtil.GetCountString(COUNT_MAX_EXP, m_TargetHeroUnitData.ExpPoint),
		                                             StringUtil.GetCountString(COUNT_MAX_EXP, m_TargetHeroUnitData.ExpPointMax)
		                                            );

		m_ResultUIProgress.value = (float)m_TargetHeroUnitData.ExpPoint / (float)m_TargetHeroUnitData.ExpPointMax;
	}


	// 프로필 셋업상태 변경
	private void ChangeProfileClickState(bool isOK)
	{
		// true restores each profile's ShowProfilePopup callback. false clears both callbacks
		// while the union request and animation are running.
		if(isOK == true)
		{
			m_ExpHeroProfileUI.m_ProfileClickCallBack = m_ExpHeroProfileUI.ShowProfilePopup;
			m_TargetHeroProfileUI.m_ProfileClickCallBack = m_TargetHeroProfileUI.ShowProfilePopup;
		}else
		{
			m_ExpHeroProfileUI.m_ProfileClickCallBack = null;
			m_TargetHeroProfileUI.m_ProfileClickCallBack = null;
		}
	}


	// OK Button OnClick
	private void OnBtnOKClick()
	{
		// Flags are collected over every hero first. Then the checks run in fixed order (delete
		// lock, then corps assignment, then equipped items), and only one alert is shown.
		bool bIsHeroDeleteLock = false;
		bool bIsHeroUnitHired = false;
		bool bIsHaveItem = false;

		foreach (TerritoryHeroData heroData in m_ExpHeroUnitDataList)
		{
			// 해고 잠금 상태?
			if (heroData.IsDeleteLock == true)
			{
				bIsHeroDeleteLock = true;
			}


			// 관리관?
			if (m_TerritoryData.IsHeroCorpsData(heroData.HiredID) == true)
			{
				bIsHeroUnitHired = true;
			}


			// 관리관?
			if (m_TerritoryData.IsHeroCorpsData(heroData.HiredID) == true)
			{
				bIsHeroUnitHired = true;
			}


			// 장비 장착중?
			if (heroData.HaveItem == true)
			{
				bIsHaveItem = true;
			}
		}


		// 해고 잠금 상태
		if (bIsHeroDeleteLock == true)
		{
			GL.Inst.ShowAlertPopup(
				GLEnum.MessageStringType.CantLockHeroTitle,
				GLEnum.MessageStringType.CantLockHeroMessage);
			return;
		}


		if (bIsHeroUnitHired == true)
		{
			GL.Inst.ShowAlertPopup(
				GLEnum.MessageStringType.CantUnhireLordHeroTitle,
				GLEnum.MessageStringType.CantUnhireLordHeroMessage);
			return;
		}


		// Equipped items do not block the union. They only require confirmation, and cancelling
		// leaves the popup unchanged and still closable.
		if (bIsHaveItem == true)
		{
			// 계속할까요? 전환할 장수 중에 장비가 착용된 장수가 있네요.
			GL.Inst.ShowConfirmPopup(
				GLEnum.MessageStringType.ItemWarningTitle,
				GLEnum.MessageStringType.ItemWarningHeroItem,
				delegate(bool isOK) {

					if (isOK == true)
					{
						CallHeroUnion();
					}
				}
			);
		}else
		{
			CallHeroUnion();
		}
	}


	// 장수 통합 요청
	private void CallHeroUnion()
	{
		// 프로필 셋업 상태 변경
		ChangeProfileClickState(false);

		// 닫기 처리.
		m_HeroUnionPopup.m_CanClose = false;

		// 동일 장수는 장수 통합 불가
		bool bIsSameHeroData = false;
		// A target that is also in the exp list is matched by HiredID. In that case the unknown
		// error alert is shown, and its callback closes the popup.
		foreach (TerritoryHeroData data in m_ExpHeroUnitDataList)
		{
			if (m_TargetHeroUnitData.HiredID == data.HiredID)
			{
				bIsSameHeroData = true; 
			}
		}


		if (bIsSameHeroData == true)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.UnknownErrorTitle,
				GLEnum.MessageStringType.UnknownErrorMessage,
				UnknowErrorAlertCallBack);
			return;
		}


		// The IDs are collected in list order and sent along with the target's HiredID. The
		// loading popup stays up until UnionTerritoryHeroCallBack hides it.
		System.Collections.Generic.List<long> expHiredIds = new System.Collections.Generic.List<long>();
		foreach (TerritoryHeroData data in m_ExpHeroUnitDataList)
		{
			expHiredIds.Add(data.HiredID);
		}


		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.UnionTerritoryHero(m_TargetHeroUnitData.HiredID, expHiredIds, UnionTerritoryHeroCallBack);
	}


	// 
    // Cancel Button OnClick
    //
    private void OnBtnCancelClick()
    {
		m_HeroUnionPopup.ClosePopup();
    }


	// 
    // End Button OnClick
    //
    private void OnBtnEndClick()
    {
		m_HeroUnionPopup.ClosePopup();
    }


	// 승급 이펙트를 보여줍니다.
	private void ShowHeroUnionEffect()
	{
		// Hides the info text, both exp bars and the OK/Cancel buttons, leaving the two profiles
		// and the result panel for the animation.
		m_InfoUIObj.SetActive(false);
		m_ExpHeroUIExpUIObj.SetActive(false);
		m_TargetHeroUIExpUIObj.SetActive(false);
		m_BtnOKObj.SetActive(false);
		m_BtnCancelObj.SetActive(false);

		m_ResultUIObj.SetActive(true);

		// The exp hero spins 360° and slides to x = 0 in 0.5 s. The target slides in 0.5 s but
		// spins −720° over 1.0 s. Only positionTween1 has a finish callback, so phase two starts
		// at 0.5 s, while the target is still spinning.
		float effectTime = 0.5f;

		//
		// 첫 번째 단계
		//

		// 회전
		TweenRotation rotationTween1 = m_ExpHeroUIObj.AddComponent<TweenRotation>();
		rotationTween1.from = Vector3.zero;
		rotationTween1.to = new Vector3(0, 360.0f, 0);
		rotationTween1.style = UITweener.Style.Once;
		rotationTween1.duration = effectTime;

		// 위치이동
		Vector3 position1 = m_ExpHeroUIObj.transform.localPosition;

		TweenPosition positionTween1 = m_ExpHeroUIObj.AddComponent<TweenPosition>();
		positionTween1.from = position1;
		// Vector3 is a struct, so positionTween1.from already holds its own copy. Changing x here
		// affects only the value then assigned to to.
		position1.x = 0.0f;
		positionTween1.to = position1;
		positionTween1.duration = effectTime;

		positionTween1.eventReceiver = gameObject;
		positionTween1.callWhenFinished = "ShowEffectPhaseTwo";


		//
		// 타겟 장수 연출
		//
		TweenRotation rotationTween2 = m_TargetHeroUIObj.AddComponent<TweenRotation>();
		rotationTween2.from = Vector3.zero;
		rotationTween2.to = new Vector3(0, -720.0f, 0);
		rotationTween2.style = UITweener.Style.Once;
		rotationTween2.duration = effectTime * 2.0f;


		// 위치
		Vector3 position2 = m_TargetHeroUIObj.transform.localPosition;

		TweenPosition positionTween2 = m_TargetHeroUIObj.AddComponent<TweenPosition>();
		positionTween2.from = position2;
		position2.x = 0.0f;
		positionTween2.to = position2;
		positionTween2.duration = effectTime;
	}


	// 경험치 업 연출
	private void ShowEffectPhaseTwo()
	{
		// Phase two removes the exp hero and arrow, shows the result progress bar, and starts
		// counting experience into the target.
		m_ArrowUIObj.SetActive(false);
		m_ExpHeroUIObj.SetActive(false);
		m_ResultUIProgressUIObj.SetActive(true);

		StartCoroutine(UpdateExpLevelUp());
	}


	private IEnumerator UpdateExpLevelUp()
	{
		float perTime = EFFECT_PER_LEVEL_MIN_TIME;
		float minTime = EFFECT_MIN_TIME;
		float maxTime = EFFECT_MAX_TIME;
		// For example, a level change from 3 to 5 gives 3 × 0.3 = 0.9 s, which is raised to the
		// 1.0 s minimum.
		float totalTime = (m_AfterLevel - m_BeforeLevel + 1) * perTime;

		int curLevel = m_BeforeLevel;
		long curExpValue = m_BeforeExpPoint;


		if (totalTime < minTime)
		{
			totalTime = minTime;
		}


		if (totalTime > maxTime)
		{
			totalTime = maxTime;
		}

		float time = 0;

		long increaTotalsExp = 0;

		int nextLevel = 0;
		float nextSlide = 0.0f;
		long nextExp = 0;
		long nextExpMax = 0;

		// Time accumulates each frame's deltaTime. The loop stops on the first frame where the
		// total reaches totalTime.
		while((time += Time.deltaTime) < totalTime)
		{
			// 경험치 증가
			long increaseExp = (long)(m_AppendExpPoint * Time.deltaTime / totalTime);
			increaTotalsExp += increaseExp;


			// Each step advances from the previous frame's level and exp, fed back below, and
			// returns the bar fraction and the exp/max pair for the new level.
			m_TargetHeroUnitData.NextInfoAppendExp(curLevel, curExpValue, increaseExp,
				out nextLevel, out nextSlide, out nextExp, out nextExpMax);


			m_ResultUIProgress.value = nextSlide;
			m_ResultUIProgressLabel.text = string.Format("{0}/{1}", 
			                                             StringUtil.GetCountString(COUNT_MAX_EXP, nextExp),
			                                             StringUtil.GetCountString(COUNT_MAX_EXP, nextExpMax));


			m_TargetHeroProfileUI.m_HeroLevel = nextLevel;
			m_TargetHeroProfileUI.UpdateLevelUI();

			curLevel = nextLevel;
			curExpValue = nextExp;

			yield return null;
		}


		StartCoroutine(SkillTransSuccessFXEffect(0.0f));


		// The final display is recomputed from the original level and exp with the full gain, so
		// it ends on the exact result however the per-frame steps were truncated.
		m_TargetHeroUnitData.NextInfoAppendExp(m_BeforeLevel, m_BeforeExpPoint, m_AppendExpPoint,
				out nextLevel, out nextSlide, out nextExp, out nextExpMax);


		m_ResultUIProgress.value = nextSlide;
		m_ResultUIProgressLabel.text = string.Format("{0}/{1}", 
		                                             StringUtil.GetCountString(COUNT_MAX_EXP, nextExp),
		                                             StringUtil.GetCountString(COUNT_MAX_EXP, nextExpMax));
		m_ResultMsgUIObj.SetActive(true);	
		// The success message is shown first, and the skill check starts one frame later.
		yield return null;

		// 스킬 업데이트 연출 코루틴 개시
		StartCoroutine(CheckHeroNewSkill());
	}


	// 장수 신규 스킬 체크 코루틴
	private IEnumerator CheckHeroNewSkill()
	{
		// 아주 살짝 기다려야 한다 (이펙트를 보여주는 시간이 있음)
		yield return new WaitForSeconds(0.1f);
		
		// Called after a short delay so the firework is already visible. It receives the target
		// hero and its level from before the union.
		DM.Inst.UserInfoData.CurrTerritoryData.SklllNotifyMgr.CheckHeroNewSkill(m_TargetHeroUnitData, m_BeforeLevel);

		// 프로필 셋업 상태 변경
		ChangeProfileClickState(true);
		
		// 왔다랏, 닫기 활성화!
		m_HeroUnionPopup.m_CanClose = true;
		// The End button appears only here, at the end of a successful union, together with
		// re-enabling close and profile clicks.
		m_BtnEndObj.SetActive(true);
		yield return null;
	}


	// 스킬전환 성공 이펙트 효과
	private IEnumerator SkillTransSuccessFXEffect(float startDelay)
	{
		yield return new WaitForSeconds(startDelay);

		// The clone takes the source's parent, local position and scale, then is activated. The
		// source itself stays hidden.
		GameObject successEffect = GameObject.Instantiate(m_EffectUIFireworkSrcObj) as GameObject;
		successEffect.transform.parent = m_EffectUIFireworkSrcObj.transform.parent;
		successEffect.transform.localPosition = m_EffectUIFireworkSrcObj.transform.localPosition;
		successEffect.transform.localScale = m_EffectUIFireworkSrcObj.transform.localScale;
		successEffect.SetActive(true);

		
		yield return null;
	}


	// 영웅 합성 서버 통신
	private void UnionTerritoryHeroCallBack(CommonCBData cbData)
	{
		if (!GL.Inst.CheckNTCommonCBData(cbData))
		{
			return;
		}

		GL.Inst.HideLoadingPopup();


		// 영웅 합성 결과 콜백 데이터
		UnionTerritoryHeroCBData unionTerritoryHeroCBData = cbData as UnionTerritoryHeroCBData;

		switch (unionTerritoryHeroCBData.UnionResCode)
		{
			case 0:
				ShowHeroUnionEffect();
				break;

			case 1:
				// 왔다랏, 닫기 활성화!
				m_HeroUnionPopup.m_CanClose = true;

				// 프로필 셋업 상태 변경
				ChangeProfileClickState(true);

				GL.Inst.ShowAlertPopup(
					GLEnum.MessageStringType.CantUnhireLordHeroTitle,
					GLEnum.MessageStringType.CantUnhireLordHeroMessage,
					UnionTerritoryHeroErrorAlertCallBack);
				break;

			case 2:
				// 왔다랏, 닫기 활성화!
				m_HeroUnionPopup.m_CanClose = true;

				// 프로필 셋업 상태 변경
				ChangeProfileClickState(true);

				GL.Inst.ShowAlertPopup(
					GLEnum.MessageStringType.CantUnhireDefaultHeroTitle,
					GLEnum.MessageStringType.CantUnhireDefaultHeroMessage,
					UnionTerritoryHeroErrorAlertCallBack);
				break;

			case 3:
				// 왔다랏, 닫기 활성화!
				m_HeroUnionPopup.m_CanClose = true;

				// 프로필 셋업 상태 변경
				ChangeProfileClickState(true);

				GL.Inst.ShowAlertPopup(
					GLEnum.MessageStringType.InvalidTargetTitle,
					GLEnum.MessageStringType.InvalidTargetMessage,
					UnionTerritoryHeroErrorAlertCallBack);
				break;


			case 4:
				GL.Inst.ShowAlertPopup(
					GLEnum.MessageStringType.CantLockHeroTitle,
					GLEnum.MessageStringType.CantLockHeroMessage,
					UnionTerritoryHeroErrorAlertCallBack);
				break;

			default:
				UnionTerritoryHeroErrorAlertCallBack(true);
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
		}
	}


	/// <summary>
	/// Shared by the error alerts and the default case. It ignores isOK and restores closing and
	/// profile clicks.
	/// </summary>
	private void UnionTerritoryHeroErrorAlertCallBack(bool isOK)
	{
		// 왔다랏, 닫기 활성화!
		m_HeroUnionPopup.m_CanClose = true;

		// 프로필 셋업 상태 변경
		ChangeProfileClickState(true);
	}


	// 알수 없는 오류 콜백 메시지.
	private void UnknowErrorAlertCallBack(bool isOK)
	{
		// Closing here also discards the popup, without the target being among the exp heroes
		// being resolved.
		m_HeroUnionPopup.ClosePopup();
	}
}
