/*
 * Fills and animates the body of the new-hero popup. Start runs a fixed order: find the child
 * objects by path, wire the OK button, set the localized texts and build the hero profile card,
 * then pick effects from the hero's grade. The owning popup assigns the public fields before Start
 * runs and calls DestroyEffect when it hides; the OK button closes that popup. Effects come from
 * the effect manager (shine bursts and a background shine) and from alpha tweens on the sprites
 * behind the profile.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/NewHeroInfoPopup/NewHeroInfoPopupContentsUI")]
public class NewHeroInfoPopupContentsUI : MonoBehaviour
{
	public NewHeroInfoPopup		m_NewHeroInfoPopup	= null;		// 팝업 스크립트
	
	public TerritoryData		m_TerritoryData		= null;
	public HeroUnitData			m_HeroUnitData		= null;		
	public UISprite				m_PopupBGPlaneSprite= null;
	
	private GameObject			m_TitleUIObj			= null;
	
	private GameObject			m_HeroProfileParentObj	= null;
	private GameObject			m_HeroProfileUIObj		= null;
	
	private GameObject			m_LabelUIObj			= null;
	private GameObject			m_ButtonUIObj			= null;
	
	private GameObject			m_EffectUIObj			= null;
	
	private GameObject			m_TitleLabelObj				= null;
	private GameObject			m_MainLabelObj				= null;
	private GameObject			m_SubLabelObj				= null;
	
	private GameObject			m_OKBtnObj					= null;
	private GameObject			m_OKBtnLabelObj				= null;
	
	// 프로필 배경 이펙트
	private GameObject			m_BrightSpriteObj			= null;
	private GameObject			m_StarSprite1Obj			= null;
	private GameObject			m_StarSprite2Obj			= null;
	private GameObject			m_StarSprite3Obj			= null;
	private GameObject			m_StarSprite4Obj			= null;
	
	private UILabel				m_TitleLabel				= null;
	private UILabel				m_MainLabel					= null;
	private UILabel				m_SubLabel					= null;
	
	private UILabel				m_OKBtnLabel				= null;
	
	private PopupCommonHeroProfileUI	m_HeroProfileUI			= null;
	
	//===========================================================================
	//	초기화
	//===========================================================================
	void Start()
	{
		FindGameObjects();	
		InitScripts();
		SetUIData();
		
		SetEffect();
	}
	
	//---------------------------------------------------------------------------
	// GameObject 찾기
	//---------------------------------------------------------------------------
	void FindGameObjects()
	{			
		// 배경 UI
		m_HeroProfileParentObj		= transform.transform.Find("ProfileUI").gameObject;
		// The common profile UI is created under ProfileUI, and its object is kept so that
		// SetUIData can attach the profile script to it.
		m_HeroProfileUIObj			= GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);
		
		// 라벨 UI
		m_TitleUIObj				= transform.Find("TitleUI").gameObject;
		m_LabelUIObj				= transform.Find("LabelUI").gameObject;
		m_ButtonUIObj				= transform.Find("ButtonUI").gameObject;
		
		m_EffectUIObj				= transform.Find("EffectUI").gameObject;
				
		m_OKBtnObj					= m_ButtonUIObj.transform.Find("OKBtn").gameObject;
				
		m_TitleLabelObj				= m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_MainLabelObj				= m_LabelUIObj.transform.Find("LabelOffset/MainLabel").gameObject;
		m_SubLabelObj				= m_LabelUIObj.transform.Find("LabelOffset/SubLabel").gameObject;
		
		m_OKBtnLabelObj				= m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		// 프로필 배경 이펙트
		m_BrightSpriteObj			= m_EffectUIObj.transform.Find("ProfileBackUI/BrightSprite").gameObject;
		m_StarSprite1Obj			= m_EffectUIObj.transform.Find("ProfileBackUI/StarSprite1").gameObject;
		m_StarSprite2Obj			= m_EffectUIObj.transform.Find("ProfileBackUI/StarSprite2").gameObject;
		m_StarSprite3Obj			= m_EffectUIObj.transform.Find("ProfileBackUI/StarSprite3").gameObject;
		m_StarSprite4Obj			= m_EffectUIObj.transform.Find("ProfileBackUI/StarSprite4").gameObject;
		
		m_TitleLabel				= m_TitleLabelObj.GetComponent<UILabel>();
		m_MainLabel					= m_MainLabelObj.GetComponent<UILabel>();
		m_SubLabel					= m_SubLabelObj.GetComponent<UILabel>();
				
		m_OKBtnLabel				= m_OKBtnLabelObj.GetComponent<UILabel>();
	}
	
	//---------------------------------------------------------------------------
	// 스크립트 초기화
	//---------------------------------------------------------------------------
	void InitScripts()
	{			
		// OnBtnOKClick is bound by its name, so the method name must match this string.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnBtnOKClick");
	}
	
	//---------------------------------------------------------------------------
	// UI 데이터 세팅
	//---------------------------------------------------------------------------
	void SetUIData()
	{
		// 팝업 Title Label 설정
		m_TitleLabel.text		= GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.NewHeroInfoPopup);
		m_MainLabel.text		= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GetHeroByMessage);
		m_SubLabel.text			= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ClickHeroProfileForInfo);
		
		m_OKBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		
		// 캐릭터 표시
		m_HeroProfileUIObj.SetActive(false);
		
		m_HeroProfileUI		= m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		
		m_HeroProfileUI.m_TerritoryData		= m_TerritoryData;
		m_HeroProfileUI.m_HeroUnitData		= m_HeroUnitData;
		// The nickname is read through the territory's user info, so a null m_TerritoryData fails
		// here.
		m_HeroProfileUI.m_UserNickName		= m_TerritoryData.UserInfoData.NickName;
		m_HeroProfileUI.m_ProfileClickCallBack	= m_HeroProfileUI.ShowProfilePopup;		// OnProfileClick  함수 사용시 체크
		
		m_HeroProfileUIObj.SetActive(true);
	}
	
	void SetEffect()
	{
		// Grades are tested from the top, so each hero gets one branch. Grade 7 and up shows all
		// three effects, 5 or 6 the profile-back and background effects, and 3 or 4 only the
		// background; below 3 shows nothing. For grade 6 the second branch runs.
		if(m_HeroUnitData.Grade >= 7)
		{
			DisplayBackEffect();
			DisplayProfileBackEffect();
			DisplayShineEffect();
		}
		else if(m_HeroUnitData.Grade >= 5)
		{
			DisplayProfileBackEffect();
			DisplayBackEffect();
		}
		else if(m_HeroUnitData.Grade >= 3)
		{
			DisplayBackEffect();
		}
	}
	
	// 샤인 이펙트 표시
	void DisplayShineEffect()
	{
		// x, y, scale, alphaMax, delay
		object[] stashList = {	new object[]{-270.0f, -15.0f, 2.0f, 0.7f, 0.0f }, 
								new object[]{-215.0f, 190.0f, 1.2f, 0.4f, 0.2f }, 
								new object[]{375.0f, -35.0f, 1.8f, 0.5f, 0.2f }, 
								new object[]{250.0f, 240.0f, 1.4f, 0.4f, 0.4f }, 
								new object[]{235.0f, -150.0f, 1.3f, 0.3f, 0.4f }, 
								new object[]{260.0f, -274.0f, 0.8f, 0.6f, 0.4f }, 
								new object[]{-330.0f, 230.0f, 1.0f, 0.4f, 0.6f }, 
								new object[]{-220.0f, -224.0f, 1.5f, 0.4f, 0.6f }};
		
		SetShineEffect(stashList);
	}
	
	void SetShineEffect(object[] effectList)
	{
		// Each value is unboxed with a (float) cast, so every entry must be a boxed float. An int
		// such as 2 in place of 2.0f would throw InvalidCastException.
		foreach(object[] effect in effectList)
		{
			object[] args = null;
			
			Vector3 vecPos			= Vector3.zero;
			// The first entry gives position (-270, -15, 0), size (2, 2, 2), alpha 0.7 and no
			// delay.
			Vector3 vecSizeMax		= new Vector3(1.0f, 1.0f, 1.0f) * (float)effect[2];
			
			vecPos.x				+= (float)effect[0];
			vecPos.y				+= (float)effect[1];
			
			// The shine passes true here, while the tweens in this class set ignoreTimeScale to
			// false.
			bool ignoreTimeScale	= true;
			
			args			= new object[]{vecPos, vecSizeMax, vecSizeMax, effect[3], ignoreTimeScale };
			// The fifth value, the delay, is passed to the effect manager separately from args.
			GL.Inst.EffectMgr.ShowEffect(gameObject, GLEnum.EffectType.ShineEffect, args, (float)effect[4]);
		}
	}
	
	// 팝업 Bg 에 효과 생성
	void DisplayBackEffect()
	{
		object[]	args			= null;
		
		Vector3 vecPos				= Vector3.zero;
		Vector3 vecSizeMax			= new Vector3(2.2f, 2.2f, 2.2f);
		
		args	= new object[]{ vecPos, vecSizeMax, 1.0f };
		// The effect is attached to the popup's background sprite, and DestroyEffect uses that
		// same object to remove it.
		GL.Inst.EffectMgr.ShowEffect(m_PopupBGPlaneSprite.gameObject, GLEnum.EffectType.BackShineEffect, args, 0.0f);
	}
	
	// Hero Profile 뒤에 효과
	void DisplayProfileBackEffect()
	{
		// 트윈 시간
		float tweenTime		= 0.3f;
		
		float alphaMin		= 0.3f;
		float alphaMax		= 0.8f;
		
		GameObject[] alphaTweenObjs = { m_BrightSpriteObj, m_StarSprite1Obj, m_StarSprite2Obj, m_StarSprite3Obj, m_StarSprite4Obj };
		
		for(int i = 0 ; i < alphaTweenObjs.Length ; i++)
		{
			GameObject tweenObj		= alphaTweenObjs[i];
			// A new TweenAlpha is added to each sprite; HideProfileBackEffectEnd later destroys
			// it.
			TweenAlpha tween		= tweenObj.AddComponent<TweenAlpha>();
			
			tween.from				= alphaMin;
			tween.to				= alphaMax;
			
			tween.duration			= tweenTime;
			// Delays of 0, 0.2, 0.4, 0.6 and 0.8 seconds stagger the five sprites. Each sprite
			// then ping-pongs between 0.3 and 0.8 alpha every 0.3 seconds.
			tween.delay				= i * 0.2f;
			
			tween.method			= UITweener.Method.Linear;
			tween.style				= UITweener.Style.PingPong;
			tween.ignoreTimeScale	= false;
		}
		
		// The container is switched on only after every tween is in place, so the five sprites
		// start together under their delays.
		m_EffectUIObj.SetActive(true);
	}
	
	// Hero Profile 뒤에 효과 제거
	void HideProfileBackEffect()
	{
		// Fades the whole effect container, not the single sprites, from 1 to 0 in 0.2 seconds.
		TweenAlpha tween		= m_EffectUIObj.AddComponent<TweenAlpha>();
		
		tween.from				= 1.0f;
		tween.to				= 0.0f;
		
		tween.duration			= 0.2f;

		tween.method			= UITweener.Method.Linear;
		tween.ignoreTimeScale	= false;
		
		// When the fade ends, the tween calls HideProfileBackEffectEnd on this object by name.
		tween.eventReceiver		= gameObject;
		tween.callWhenFinished	= "HideProfileBackEffectEnd";
	}
	
	// Hide 가 끝났을때
	void HideProfileBackEffectEnd()
	{
		// The container is switched off first. Then the tweens added by DisplayProfileBackEffect
		// and the container's own fade tween are destroyed.
		m_EffectUIObj.SetActive(false);
		
		GameObject[] alphaTweenObjs = { m_BrightSpriteObj, m_StarSprite1Obj, m_StarSprite2Obj, m_StarSprite3Obj, m_StarSprite4Obj };
		
		for(int i = 0 ; i < alphaTweenObjs.Length ; i++)
		{
			GameObject tweenObj		= alphaTweenObjs[i];
			
			if(i == 0)
			{
				// Only the bright sprite, index 0, is also checked for a TweenScale.
				Destroy(tweenObj.GetComponent("TweenScale"));
			}
				
			Destroy(tweenObj.GetComponent("TweenAlpha"));
		}
				
		Destroy(m_EffectUIObj.GetComponent("TweenAlpha"));
	}

	//---------------------------------------------------------------------------
	// OnBtnOKClick
	//---------------------------------------------------------------------------
	void OnBtnOKClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Closing is left to the owning popup set in m_NewHeroInfoPopup.
		m_NewHeroInfoPopup.ClosePopup();
	}
	
	//---------------------------------------------------------------------------
	// DestroyEffect
	//---------------------------------------------------------------------------
	public void DestroyEffect()
	{
		// Shine effects are removed by type alone. The background shine is removed from the
		// background sprite it was attached to.
		GL.Inst.EffectMgr.DestoryEffects(GLEnum.EffectType.ShineEffect);
		GL.Inst.EffectMgr.DestoryEffect(m_PopupBGPlaneSprite.gameObject, GLEnum.EffectType.BackShineEffect);
	}
}
