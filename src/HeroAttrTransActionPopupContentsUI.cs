/*
 * Drives the hero attribute transfer screen inside the popup: on Start it looks up the prefab's
 * child objects, wires the three buttons and fills the labels, both hero profiles and both skill
 * icons. OK checks the transfer hero's lock and item flags, then CallHeroAttrTrans blocks closing
 * and profile clicks and sends the request. The server result either starts ShowEffect, a tween
 * sequence whose longest tween leads to ShowEffectPhaseTwo and the success display, or shows a
 * failure alert that closes the popup. The owning popup's m_CanClose and m_CanParentClose flags
 * are written here to control when it may close and whether its close action runs.
 */
using UnityEngine;
using System.Collections;

public class HeroAttrTransActionPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Filled by HeroAttrTransActionPopup.InitScripts right after AddComponent, before Start runs.
	/// </summary>
	public TerritoryData m_TerritoryData = null;
	public TerritoryHeroData m_TransHeroData = null;
	public TerritoryHeroData m_TargetHeroData = null;
	public HeroSkillData m_TransSkillData = null;
	public HeroSkillData m_TargetSkillData = null;
	public int m_TransSlotID = 0;
	public int m_TargetSlotID = 0;
	/// <summary>
	/// Owning popup; its close flags and ClosePopup are used throughout.
	/// </summary>
	public HeroAttrTransActionPopup m_HeroAttrTransActionPopup = null;
	
	private GameObject m_AnchorMObj;
	private GameObject m_TitleLabelObj;
	private GameObject m_PopupUIObj;
	
	private GameObject m_HeroUIObj;
	private GameObject m_TransProfileUIParentObj;
	private GameObject m_TransProfileUIObj;
	private GameObject m_TransHeroRibbonLabelObj;
	private GameObject m_TargetProfileUIParentObj;
	private GameObject m_TargetProfileUIObj;
	
	private GameObject m_SkillUIObj;
	private GameObject m_TransSkillObj;
	private GameObject m_TransSkillSpriteObj;
	private GameObject m_TargetSkillObj;
	private GameObject m_TargetSkillSpriteObj;
	private GameObject m_SkillUIArrowUIObj;
	private GameObject m_SkillUIArrowUISprite1Obj;
	private GameObject m_SkillUIArrowUISprite2Obj;
	private GameObject m_SkillUIArrowUISprite3Obj;
	private GameObject m_SkillUIArrowUISprite4Obj;
	private GameObject m_SkillUIArrowUISprite5Obj;
	private GameObject m_SkillUISuccessSpriteObj;
	
	private GameObject m_TextUIObj;
	private GameObject m_TextUIMainTextObj;
	
	private GameObject m_OKBtnObj;
	private GameObject m_OKBtnLabelObj;
	private GameObject m_CancelBtnObj;
	private GameObject m_CancelBtnLabelObj;
	private GameObject m_CompleteBtnObj;
	private GameObject m_CompleteBtnLabelObj;
	
	private GameObject m_EffectUIObj;
	private GameObject m_EffectUIElecticSrcObj;
	private GameObject m_EffectUISmokeSrcObj;
	private GameObject m_EffectUIFireworkSrcObj;
	
	//캐쉬
	private PopupCommonHeroProfileUI m_TransProfileUI;
	private PopupCommonHeroProfileUI m_TargetProfileUI;
	private UISprite m_TransSkillSprite;
	private UISprite m_TargetSkillSprite;
	private UILabel m_TitleLabel;
	private UILabel m_TransHeroRibbonLabel;
	private UILabel m_TextUIMainText;
	private UILabel m_OKBtnLabel;
	private UILabel m_CancelBtnLabel;
	private UILabel m_CompleteBtnLabel;
	private const int COUNT_MAX = 9999999;
	
	private UIAtlas m_SkillIconAtlas;
	
	//AniDuration
	private float m_AniDuration = 0.5f;
	
	private void
	Start()
	{
		// Order matters: InitScripts and SetUIData use the objects and labels found by
		// FindGameObjects.
		this.FindGameObjects();
		this.InitScripts();
		this.SetUIData();
	}
	
	private void
	FindGameObjects()
	{
		//Anchor
		this.m_AnchorMObj = this.transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		this.m_TitleLabelObj = this.m_AnchorMObj.transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;
		this.m_PopupUIObj = this.m_AnchorMObj.transform.Find("PopupUI").gameObject;
		
		//히어로UI
		this.m_HeroUIObj = this.m_PopupUIObj.transform.Find("HeroUI").gameObject;
		this.m_TransProfileUIParentObj = this.m_HeroUIObj.transform.Find("TransProfileUI").gameObject;
		// Loads a common hero profile UI under each parent; its component is added later in
		// SetUIData.
		this.m_TransProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(this.m_TransProfileUIParentObj);
		this.m_TransHeroRibbonLabelObj = this.m_TransProfileUIParentObj.transform.Find("LabelOffset/RibbonLabel").gameObject;
		this.m_TargetProfileUIParentObj = this.m_HeroUIObj.transform.Find("TargetProfileUI").gameObject;
		this.m_TargetProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(this.m_TargetProfileUIParentObj);
		
		//스킬UI
		this.m_SkillUIObj = this.m_PopupUIObj.transform.Find("SkillUI").gameObject;
		this.m_TransSkillObj = this.m_SkillUIObj.transform.Find("TransSkill").gameObject;
		this.m_TransSkillSpriteObj = this.m_SkillUIObj.transform.Find("TransSkill/Slot00").gameObject;
		this.m_TargetSkillObj = this.m_SkillUIObj.transform.Find("TargetSkill").gameObject;
		this.m_TargetSkillSpriteObj = this.m_SkillUIObj.transform.Find("TargetSkill/Slot00").gameObject;
		this.m_SkillUIArrowUIObj = this.m_SkillUIObj.transform.Find("ArrowUI").gameObject;
		this.m_SkillUIArrowUISprite1Obj = this.m_SkillUIArrowUIObj.transform.Find("ArrowSprite01").gameObject;
		this.m_SkillUIArrowUISprite2Obj = this.m_SkillUIArrowUIObj.transform.Find("ArrowSprite02").gameObject;
		this.m_SkillUIArrowUISprite3Obj = this.m_SkillUIArrowUIObj.transform.Find("ArrowSprite03").gameObject;
		this.m_SkillUIArrowUISprite4Obj = this.m_SkillUIArrowUIObj.transform.Find("ArrowSprite04").gameObject;
		this.m_SkillUIArrowUISprite5Obj =  this.m_SkillUIArrowUIObj.transform.Find("ArrowSprite05").gameObject;
		this.m_SkillUISuccessSpriteObj = this.m_SkillUIObj.transform.Find("ResultUI/SuccessSprite").gameObject;
		
		//텍스트UI
		this.m_TextUIObj = this.m_PopupUIObj.transform.Find("TextUI").gameObject;
		this.m_TextUIMainTextObj = this.m_TextUIObj.transform.Find("LabelOffset/MainLabel").gameObject;
		
		//버튼
		this.m_OKBtnObj = this.m_PopupUIObj.transform.Find("ButtonUI/OKBtn").gameObject;
		this.m_OKBtnLabelObj = this.m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_CancelBtnObj = this.m_PopupUIObj.transform.Find("ButtonUI/CancelBtn").gameObject;
		this.m_CancelBtnLabelObj = this.m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		this.m_CompleteBtnObj = this.m_PopupUIObj.transform.Find("ButtonUI/CompleteBtn").gameObject;
		this.m_CompleteBtnLabelObj = this.m_CompleteBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		//이펙트UI
		this.m_EffectUIObj = this.m_PopupUIObj.transform.Find("EffectUI").gameObject;
		this.m_EffectUIElecticSrcObj = this.m_EffectUIObj.transform.Find("ElectricticyBallEffect").gameObject;
		this.m_EffectUISmokeSrcObj = this.m_EffectUIObj.transform.Find("SmokeEffect").gameObject;
		this.m_EffectUIFireworkSrcObj = this.m_EffectUIObj.transform.Find("FireworkEffect").gameObject;
		
		//캐쉬
		this.m_TitleLabel = this.m_TitleLabelObj.GetComponent<UILabel>();
		this.m_TransHeroRibbonLabel = this.m_TransHeroRibbonLabelObj.GetComponent<UILabel>();
		this.m_TextUIMainText = this.m_TextUIMainTextObj.GetComponent<UILabel>();
		this.m_OKBtnLabel = this.m_OKBtnLabelObj.GetComponent<UILabel>();
		this.m_CancelBtnLabel = this.m_CancelBtnLabelObj.GetComponent<UILabel>();
		this.m_CompleteBtnLabel = this.m_CompleteBtnLabelObj.GetComponent<UILabel>();
		
		//가져오기
		this.m_SkillIconAtlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();
		
		//스프라이트
		this.m_TransSkillSprite = this.m_TransSkillSpriteObj.GetComponent<UISprite>();
		this.m_TargetSkillSprite = this.m_TargetSkillSpriteObj.GetComponent<UISprite>();
		// Both skill sprites draw from this one atlas, which SetUIData also checks sprite names
		// against.
		if (this.m_SkillIconAtlas != null) {
			this.m_TransSkillSprite.atlas = this.m_SkillIconAtlas;
			this.m_TargetSkillSprite.atlas = this.m_SkillIconAtlas;
		}
		
		//초기화
		this.m_SkillUISuccessSpriteObj.SetActive(false);
		this.m_EffectUIElecticSrcObj.SetActive(false);
		this.m_EffectUISmokeSrcObj.SetActive(false);
		this.m_EffectUIFireworkSrcObj.SetActive(false);
		this.m_CompleteBtnObj.SetActive(false);
		
		//depth조절
		this.m_TransSkillSprite.depth = this.m_TargetSkillSprite.depth + 1;
	}
	
	private void
	InitScripts()
	{
		// Each button sends the named message to this object, so the three handler names below
		// must match these strings.
		GL.Inst.InstallButtonMsg(this.m_OKBtnObj, this.gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(this.m_CancelBtnObj, this.gameObject, "OnCancelBtnClick");
		GL.Inst.InstallButtonMsg(this.m_CompleteBtnObj, this.gameObject, "OnCompleteBtnClick");
	}
	
	private void
	SetUIData()
	{
		//UI구성
		this.m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroAttrTransProcess);
		this.m_TransHeroRibbonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroSkillTransSelectHero);
		this.m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		this.m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
		this.m_CompleteBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		
		//히어로1
		this.m_TransProfileUIObj.SetActive(false);
		this.m_TransProfileUI = this.m_TransProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		
		//히어로1초기화
		this.m_TransProfileUI.m_TerritoryData = this.m_TerritoryData;
		this.m_TransProfileUI.m_HeroUnitData = this.m_TransHeroData;
		// Both profiles read the nickname through m_TerritoryData, so it must not be null by the
		// time Start runs.
		this.m_TransProfileUI.m_UserNickName = this.m_TerritoryData.UserInfoData.NickName;
		this.m_TransProfileUI.m_IsStarSpace = true;	//성지여부
		// Profile taps open the hero's profile popup; ChangeProfileClickState removes and restores
		// these same callbacks.
		this.m_TransProfileUI.m_ProfileClickCallBack = new System.Action<TerritoryData, HeroUnitData>(this.m_TransProfileUI.ShowProfilePopup);
		this.m_TransProfileUIObj.SetActive(true);
		
		//히어로2
		this.m_TargetProfileUIObj.SetActive(false);
		this.m_TargetProfileUI = this.m_TargetProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		
		//히어로초기화
		this.m_TargetProfileUI.m_TerritoryData = this.m_TerritoryData;
		this.m_TargetProfileUI.m_HeroUnitData = this.m_TargetHeroData;
		this.m_TargetProfileUI.m_UserNickName = this.m_TerritoryData.UserInfoData.NickName;
		this.m_TargetProfileUI.m_ProfileClickCallBack = new System.Action<TerritoryData, HeroUnitData>(this.m_TargetProfileUI.ShowProfilePopup);
		this.m_TargetProfileUIObj.SetActive(true);
		
		//스킬트랜스:트랜스
		if (this.m_TransSkillData == null) {
			this.m_TransSkillSprite.spriteName = "Skill_None";
		} else {
			string sSlotName;
			sSlotName = SNConst.GetSkillAttributeName(this.m_TransSlotID);
			if (GL.Inst.HasAtlasSprite(this.m_SkillIconAtlas, sSlotName)) {
				this.m_TransSkillSprite.spriteName = sSlotName;
			}
			else {
				this.m_TransSkillSprite.spriteName = "Skill_None";
			}	//null체크
		}
		
		//스킬트랜스:타겟
		if (this.m_TargetSkillData == null) {
			this.m_TargetSkillSprite.spriteName = "Skill_None";
		} else {
			string sSlotName;
			sSlotName = SNConst.GetSkillAttributeName(this.m_TargetSlotID);

			if (GL.Inst.HasAtlasSprite(this.m_SkillIconAtlas, sSlotName)) {
				this.m_TargetSkillSprite.spriteName = sSlotName;
			}
			else {
				this.m_TargetSkillSprite.spriteName = "Skill_None";
			}	//null체크
		}
		
		//문구
		string sTargetSkillName = (this.m_TargetSkillData == null) ? "" : this.m_TargetSkillData.Name;
		string sTransSkillName = (this.m_TransSkillData == null) ? "" : this.m_TransSkillData.Name;
		this.m_TextUIMainText.text = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroAttrTransProcessConfirm), sTargetSkillName, sTransSkillName);
	}
	
	private void
	ChangeProfileClickState(bool ok)
	{
		// True restores the ShowProfilePopup callbacks that SetUIData set; false clears them so
		// profile taps do nothing while the request and animation run.
		if (ok) {
			this.m_TransProfileUI.m_ProfileClickCallBack = new System.Action<TerritoryData, HeroUnitData>(this.m_TransProfileUI.ShowProfilePopup);
			this.m_TargetProfileUI.m_ProfileClickCallBack = new System.Action<TerritoryData, HeroUnitData>(this.m_TargetProfileUI.ShowProfilePopup);
		}
		else {
			this.m_TransProfileUI.m_ProfileClickCallBack = null;
			this.m_TargetProfileUI.m_ProfileClickCallBack = null;
		}
	}
	
	private void
	OnOKBtnClick()
	{
		// A delete-locked transfer hero stops here with an alert and no request. A hero holding
		// items needs OK in the confirm popup, and a cancel there leaves the screen unchanged.
		// Otherwise the request goes out at once.
		if (this.m_TransHeroData.IsDeleteLock) {
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantLockHeroTitle, GLEnum.MessageStringType.CantLockHeroMessage);
			return;
		}
		else if (this.m_TransHeroData.HaveItem) {
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemWarningTitle, GLEnum.MessageStringType.ItemWarningHeroItem,
				(bool isOK) =>
			{
				if (isOK) {
					this.CallHeroAttrTrans();
				}
			});
		}
		else {
			this.CallHeroAttrTrans();
		}
	}
	
	private void CallHeroAttrTrans()
	{
		//초기화
		this.m_HeroAttrTransActionPopup.m_CanClose = false;
		this.ChangeProfileClickState(false);	//프로필클릭변경
		
		//보내기
		GL.Inst.ShowLoadingPopup();
		// The arguments give the target hero and slot first, then the transfer hero and slot.
		GL.Inst.HttpNetMgr.HeroAttributeTransmission(this.m_TargetHeroData.HiredID, this.m_TargetSlotID, this.m_TransHeroData.HiredID, this.m_TransSlotID, this.HeroAttributeTransmissionCallBack);
	}
	
	private void
	OnCancelBtnClick()
	{
		// m_CanParentClose is still false at this point, so the owner's close action does not run.
		this.m_HeroAttrTransActionPopup.ClosePopup();
	}
	
	private void
	OnCompleteBtnClick()
	{
		// Complete is shown only after ShowSuccessEffect sets m_CanParentClose true, so the
		// owner's close action can run when the popup is destroyed.
		this.m_HeroAttrTransActionPopup.ClosePopup();
	}
	
	//이펙트표시(애니메이션)
	private void
	ShowEffect()
	{
		//버튼숨기기
		this.m_OKBtnObj.SetActive(false);
		this.m_CancelBtnObj.SetActive(false);
		
		//트윈들:이벤트
		float sDuration = this.m_AniDuration / 2.0f;	//이펙트시간은 반으로준다
		
		//로테이션:자신
		TweenRotation sRotation;
		// The transfer hero makes one 360-degree turn and slides to x = 0, both over 0.25s; when
		// the slide ends, HideTransHeroUI hides it.
		sRotation = this.m_TransProfileUIParentObj.AddComponent<TweenRotation>();
		sRotation.from = Vector3.zero; 
		sRotation.to = new Vector3(0, 360, 0); 
		sRotation.style = UITweener.Style.Once;
		sRotation.duration = sDuration;
		
		//포지션:가운데로,~0.25초
		TweenPosition sPosition;
		Vector3 sOrgPosition;
		sOrgPosition = this.m_TransProfileUIParentObj.transform.localPosition;
		sPosition = this.m_TransProfileUIParentObj.AddComponent<TweenPosition>();
		// from keeps the start position, then only x of the copy is set to 0, so the hero slides
		// horizontally and keeps its y and z.
		sPosition.from = sOrgPosition;
		sOrgPosition.x = 0.0f;
		sPosition.to = sOrgPosition;
		sPosition.duration = sDuration;
		sPosition.eventReceiver = this.gameObject;
		sPosition.callWhenFinished = "HideTransHeroUI";	//거의끝
		
		//타겟포지션
		TweenPosition sTargetPosition;
		Vector3 sOrgTargetPosition;
		sOrgTargetPosition = this.m_TargetProfileUIParentObj.transform.localPosition;
		sTargetPosition = this.m_TargetProfileUIParentObj.AddComponent<TweenPosition>();
		sTargetPosition.from = sOrgTargetPosition;
		sOrgTargetPosition.x = 0.0f;
		sTargetPosition.to = sOrgTargetPosition;
		sTargetPosition.duration = sDuration;
		
		//타겟UI로테이션
		TweenRotation sTargetRotation;
		// The target spins -720 degrees over the full 0.5s, twice as long as the other tweens. Its
		// finish, set at the end of this method, starts ShowEffectPhaseTwo.
		sTargetRotation = this.m_TargetProfileUIParentObj.AddComponent<TweenRotation>();
		sTargetRotation.from = Vector3.zero; 
		sTargetRotation.to = new Vector3(0, -720, 0); 
		sTargetRotation.style = UITweener.Style.Once;
		sTargetRotation.duration = sDuration * 2; 
		// The electric effect is cloned now and destroyed after 0.25s, in step with the transfer
		// hero's slide.
		StartCoroutine(this.SkillTransHeroFXEffect(sDuration));
		
		//스킬UI포지션
		TweenPosition sSkillPosition;
		Vector3 sOrgTransSkillPosition;
		// Both skill icons slide over the same 0.25s as the heroes.
		sOrgTransSkillPosition = this.m_TransSkillObj.transform.localPosition;
		sSkillPosition = this.m_TransSkillObj.AddComponent<TweenPosition>();
		sSkillPosition.from = sOrgTransSkillPosition;
		sOrgTransSkillPosition.x = 0.0f;
		sSkillPosition.to = sOrgPosition;
		sSkillPosition.duration = sDuration;
		
		TweenPosition sTargetSkillPosition;
		Vector3 sOrgTargetSkillPosition;
		sOrgTargetSkillPosition = this.m_TargetSkillObj.transform.localPosition;
		sTargetSkillPosition = this.m_TargetSkillObj.AddComponent<TweenPosition>();
		sTargetSkillPosition.from = sOrgTargetSkillPosition;
		sOrgTargetSkillPosition.x = 0.0f;
		sTargetSkillPosition.to = sOrgTargetPosition;
		sTargetSkillPosition.duration = sDuration;
		
		//화살표
		float sArrowAniDuration = 150.0f / sDuration;	//소스용:애니시간(1/5초요구)150프레임/0.5초=300프레임/초, 반으로줄이면-->150프레임/초
		float sSlide1Duration = 33.0f / sArrowAniDuration;	//(3+30)프레임딜레이
		float sSlide2Duration = 65.0f / sArrowAniDuration;	//(4+36):+7프레임: 0.02667*7=0.18667초후발사
		float sSlide3Duration = 97.0f / sArrowAniDuration;	//(5+42):+7프레임
		
		float sSlideAttackDuration = 46.0f / sArrowAniDuration;
		
		// The arrows fade from 1 to 0 in three waves paired from the ends of the numbering inward:
		// sprites 1 and 5 first, then 2 and 4, then 3.
		TweenAlpha sSlide1Alpha;
		sSlide1Alpha = this.m_SkillUIArrowUISprite1Obj.AddComponent<TweenAlpha>();
		sSlide1Alpha.delay = sSlide1Duration;
		sSlide1Alpha.duration = sSlideAttackDuration;
		sSlide1Alpha.from = 1.0f;
		sSlide1Alpha.to = 0.0f;
		
		TweenAlpha sSlide5Alpha;
		sSlide5Alpha = this.m_SkillUIArrowUISprite5Obj.AddComponent<TweenAlpha>();
		sSlide5Alpha.delay = sSlide1Duration;
		sSlide5Alpha.duration = sSlideAttackDuration;
		sSlide5Alpha.from = 1.0f;
		sSlide5Alpha.to = 0.0f;
		
		TweenAlpha sSlide2Alpha;
		sSlide2Alpha = this.m_SkillUIArrowUISprite2Obj.AddComponent<TweenAlpha>();
		sSlide2Alpha.delay = sSlide2Duration;
		sSlide2Alpha.duration = sSlideAttackDuration;
		sSlide2Alpha.from = 1.0f;
		sSlide2Alpha.to = 0.0f;
		
		TweenAlpha sSlide4Alpha;
		sSlide4Alpha = this.m_SkillUIArrowUISprite4Obj.AddComponent<TweenAlpha>();
		sSlide4Alpha.delay = sSlide2Duration;
		sSlide4Alpha.duration = sSlideAttackDuration;
		sSlide4Alpha.from = 1.0f;
		sSlide4Alpha.to = 0.0f;
		
		TweenAlpha sSlide3Alpha;
		sSlide3Alpha = this.m_SkillUIArrowUISprite3Obj.AddComponent<TweenAlpha>();
		sSlide3Alpha.delay = sSlide3Duration;
		sSlide3Alpha.duration = sSlideAttackDuration;
		sSlide3Alpha.from = 1.0f;
		sSlide3Alpha.to = 0.0f;
		// Smoke starts when the last arrow wave begins, about 0.162s in.
		StartCoroutine(this.SkillTransSkillFXEffect(sSlide3Duration));
		
		//이펙트전환후처리
		sTargetRotation.eventReceiver = this.gameObject;
		sTargetRotation.callWhenFinished = "ShowEffectPhaseTwo";
	}
	
	private void HideTransHeroUI()
	{
		// Called by the transfer hero's slide tween when it finishes at 0.25s.
		this.m_TransProfileUIParentObj.SetActive(false);
	}
	
	//이펙트2(표시,애니메이션)
	private void
	ShowEffectPhaseTwo()
	{
		//이펙트제거
		GL.Inst.DestroyChildren(this.m_EffectUIObj.transform);
		
		//스크립트정지
		this.RemoveAnimationScript();
		
		//결과표시
		this.ShowSuccessEffect();
	}
	
	private void
	ShowSuccessEffect()
	{
		//트윈들:이벤트
		float sDuration = this.m_AniDuration / 2.0f;	//이펙트시간은 반으로준다
		
		//성공
		this.m_SkillUISuccessSpriteObj.SetActive(true);
		
		//스케일
		TweenScale sSuccessScale;
		sSuccessScale = this.m_SkillUISuccessSpriteObj.AddComponent<TweenScale>();
		sSuccessScale.from = Vector3.zero;	//0
		sSuccessScale.to = Vector3.one;
		sSuccessScale.duration = sDuration;
		
		TweenAlpha sSuccessAlpha;
		sSuccessAlpha = this.m_SkillUISuccessSpriteObj.AddComponent<TweenAlpha>();
		sSuccessAlpha.from = 1.0f;
		sSuccessAlpha.to = 0.0f;
		sSuccessAlpha.delay = 5.0f;
		sSuccessAlpha.duration = 1.5f;
		
		// Fireworks start at once, with a zero delay.
		StartCoroutine(this.SkillTransSuccessFXEffect(0.0f));
		
		//문구조절
		this.m_TextUIMainText.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroAttrTransProcessComplete);
		
		//변경:완료문구가끝나기전까지는 클릭불가:ShowSkillPopup:히어로프로필클릭
		this.m_HeroAttrTransActionPopup.m_CanParentClose = true;
		this.m_HeroAttrTransActionPopup.m_CanClose = true;
		this.ChangeProfileClickState(true);	//프로필클릭변경
		
		this.m_CompleteBtnObj.SetActive(true);
	}
	
	//스킬변환자신이펙트
	private IEnumerator
	SkillTransHeroFXEffect(float removeDelay)
	{
		// The clone takes the template's parent, local position and scale, so it appears where the
		// inactive template sits.
		GameObject sEffect = Instantiate(this.m_EffectUIElecticSrcObj) as GameObject;
		sEffect.transform.parent = this.m_EffectUIElecticSrcObj.transform.parent;
		sEffect.transform.localPosition = this.m_EffectUIElecticSrcObj.transform.localPosition;
		sEffect.transform.localScale = this.m_EffectUIElecticSrcObj.transform.localScale;
		sEffect.SetActive(true);
		
		// removeDelay is 0.25s when called from ShowEffect.
		yield return new WaitForSeconds(removeDelay);
		Destroy(sEffect);
	}
	
	//스킬변환스킬이펙트
	private IEnumerator
	SkillTransSkillFXEffect(float startDelay)
	{
		yield return new WaitForSeconds(startDelay);
		
		// Unlike the electric clone, this smoke clone is not destroyed here; ShowEffectPhaseTwo
		// clears it.
		GameObject sEffect = Instantiate(this.m_EffectUISmokeSrcObj) as GameObject;
		sEffect.transform.parent = this.m_EffectUISmokeSrcObj.transform.parent;
		sEffect.transform.localPosition = this.m_EffectUISmokeSrcObj.transform.localPosition;
		sEffect.transform.localScale = this.m_EffectUISmokeSrcObj.transform.localScale;
		sEffect.SetActive(true);
		
		yield return null;
	}
	
	//스킬변환성공이펙트
	private IEnumerator
	SkillTransSuccessFXEffect(float startDelay)
	{
		yield return new WaitForSeconds(startDelay);
		
		// Cloned the same way as the other effects; this firework clone is left in place.
		GameObject sEffect = Instantiate(this.m_EffectUIFireworkSrcObj) as GameObject;
		sEffect.transform.parent = this.m_EffectUIFireworkSrcObj.transform.parent;
		sEffect.transform.localPosition = this.m_EffectUIFireworkSrcObj.transform.localPosition;
		sEffect.transform.localScale = this.m_EffectUIFireworkSrcObj.transform.localScale;
		sEffect.SetActive(true);
		
		yield return null;
	}
	
	//애니메이션(트위너)제거
	private void
	RemoveAnimationScript()
	{
		//모든게임오브젝트의이펙트를지운다
		TweenScale sTweenScale;
		
		//정리
		UITweener[] sTweenArray;
		
		// Tweens on the two hero parents, the two skill objects and their children are destroyed;
		// Unity defers each Destroy to the end of the frame.
		sTweenArray = this.m_TransProfileUIParentObj.GetComponentsInChildren<UITweener>();
		if (sTweenArray != null) {
			foreach (UITweener sTween in sTweenArray) {
				Destroy(sTween);
			} //foreach통과
		}	//null체크
		sTweenArray = null;
		
		sTweenArray = this.m_TargetProfileUIParentObj.GetComponentsInChildren<UITweener>();
		if (sTweenArray != null) {
			foreach (UITweener sTween in sTweenArray) {
				Destroy(sTween);
			} //foreach통과
		}	//null체크
		sTweenArray = null;
		
		sTweenArray = this.m_TransSkillObj.GetComponentsInChildren<UITweener>();
		if (sTweenArray != null) {
			foreach (UITweener sTween in sTweenArray) {
				Destroy(sTween);
			} //foreach통과
		}	//null체크
		sTweenArray = null;
		
		sTweenArray = this.m_TargetSkillObj.GetComponentsInChildren<UITweener>();
		if (sTweenArray != null) {
			foreach (UITweener sTween in sTweenArray) {
				Destroy(sTween);
			} //foreach통과
		}	//null체크
		
		//알파
		TweenAlpha sTweenAlpha;
		// The arrow fades and the success scale are removed one component each.
		sTweenAlpha = this.m_SkillUIArrowUISprite1Obj.GetComponent<TweenAlpha>();
		Destroy(sTweenAlpha);
		sTweenAlpha = this.m_SkillUIArrowUISprite2Obj.GetComponent<TweenAlpha>();
		Destroy(sTweenAlpha);
		sTweenAlpha = this.m_SkillUIArrowUISprite3Obj.GetComponent<TweenAlpha>();
		Destroy(sTweenAlpha);
		sTweenAlpha = this.m_SkillUIArrowUISprite4Obj.GetComponent<TweenAlpha>();
		Destroy(sTweenAlpha);
		sTweenAlpha = this.m_SkillUIArrowUISprite5Obj.GetComponent<TweenAlpha>();
		Destroy(sTweenAlpha);
		
		//스케일
		sTweenScale = this.m_SkillUISuccessSpriteObj.GetComponent<TweenScale>();
		Destroy(sTweenScale);
	}
	
	//HeroAttributeTransmission신청
	private void
	HeroAttributeTransmissionCallBack(CommonCBData cbData)
	{
		// This method hides the loading popup and acts on the result code only when the common
		// check passes; otherwise it does nothing.
		if (GL.Inst.CheckNTCommonCBData(cbData)) {
			GL.Inst.HideLoadingPopup();
			
			HeroAttributeTransmissionCBData sCBData = cbData as HeroAttributeTransmissionCBData;
			Debug.LogWarning("HeroAttributeTransmissionCallBack " + sCBData.TransResCode);
			
			// Code 0 starts the animation. Codes 1 to 8 each show their own failure message, and
			// closing waits for the alert's callback. Any other code shows the generic alert and
			// closes right away.
			switch (sCBData.TransResCode)	{
				case 0:
					this.ShowEffect();
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailLord,
						this.HeroAttrTransErrorAlertCallBack);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailTerritory,
						this.HeroAttrTransErrorAlertCallBack);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailInvalidHero,
						this.HeroAttrTransErrorAlertCallBack);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailLockHero,
						this.HeroAttrTransErrorAlertCallBack);
					break;
				case 5:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailNoUnique,
						this.HeroAttrTransErrorAlertCallBack);
					break;
				case 6:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailInvalidSlot,
						this.HeroAttrTransErrorAlertCallBack);
					break;
				case 7:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailSkillTransType,
						this.HeroAttrTransErrorAlertCallBack);
					break;
				case 8:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailInvalidProperty,
						this.HeroAttrTransErrorAlertCallBack);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					// Called directly with true, since no alert callback is wired on this path.
					this.HeroAttrTransErrorAlertCallBack(true);
					break;
			}
		}
	}
	
	//팝업종료
	private void
	HeroAttrTransErrorAlertCallBack(bool isOK)
	{
		//초기화
		this.m_HeroAttrTransActionPopup.m_CanParentClose = false;
		this.m_HeroAttrTransActionPopup.m_CanClose = true;
		this.ChangeProfileClickState(true);	//프로필클릭변경
		
		this.m_HeroAttrTransActionPopup.ClosePopup();
	}
}
