/*
 * Fills and animates the body of the item popup. Start finds the child objects, hides the balloon
 * and item, and shrinks them and the main label to zero scale. It then binds the OK button and
 * writes the texts and the item sprite. Last, it starts a coroutine that grows the parts in with
 * stacked scale tweens. The popup assigns both public fields before Start runs, and the OK button
 * closes that popup.
 */
using UnityEngine;
using System.Collections;

public class NextRollbookItemPopupContentsUI : MonoBehaviour
{
	//===========================================================================
	// 변수
	//===========================================================================
	public 	NextRollbookItemPopup	m_NextRollbookItemPopup				= null;		// Popup Script
	public  HeroItemData			m_HeroItemData						= null;
	
	
	private GameObject				m_TitleLabelObj						= null;

	private GameObject				m_BalloonUIObj						= null;
	private GameObject				m_BalloonUILabelObj					= null;
	private GameObject				m_BalloonItemUIObj					= null;
	private GameObject				m_BalloonItemSpriteObj					= null;
	
	private GameObject				m_MainLabelObj						= null;
	
	private GameObject				m_OKBtnObj							= null;
	private GameObject				m_OKBtnLabelObj						= null;
	
	private UILabel					m_TitleLabel						= null;
	private UILabel					m_BalloonUILabel					= null;
	private UILabel					m_MainLabel							= null;
	private UILabel					m_OKBtnLabel						= null;
	
	private UISprite					m_BalloonItemSprite					= null;

	//===========================================================================
	//	초기화
	//===========================================================================
	void Start()
	{
		FindGameObjects();	
		InitScripts();
		SetUIData();
	}
	
	//---------------------------------------------------------------------------
	// GameObject 찾기
	//---------------------------------------------------------------------------
	void FindGameObjects()
	{
		m_TitleLabelObj						= transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;
		
		m_BalloonUIObj						= transform.Find("BalloonUI").gameObject;
		m_BalloonUILabelObj					= m_BalloonUIObj.transform.Find("BalloonLabel").gameObject;
		m_BalloonItemUIObj					= transform.Find("BalloonItemUI").gameObject;
		m_BalloonItemSpriteObj					= m_BalloonItemUIObj.transform.Find("ItemSprite").gameObject;
		
		m_MainLabelObj						= transform.Find("LabelUI/MainLabel").gameObject;
		
		m_OKBtnObj							= transform.Find("ButtonUI/OKBtn").gameObject;
		m_OKBtnLabelObj						= m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		m_TitleLabel						= m_TitleLabelObj.GetComponent<UILabel>();
		m_BalloonUILabel					= m_BalloonUILabelObj.GetComponent<UILabel>();
		m_MainLabel							= m_MainLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel						= m_OKBtnLabelObj.GetComponent<UILabel>();
		
		m_BalloonItemSprite					= m_BalloonItemSpriteObj.GetComponent<UISprite>();
		
		// The balloon and item start inactive and at zero scale, so nothing shows before
		// ShowEffect grows them. The main label stays active but at zero scale.
		m_BalloonUIObj.SetActive(false);
		m_BalloonItemUIObj.SetActive(false);
		
		m_BalloonUIObj.transform.localScale		= Vector3.zero;
		m_BalloonItemUIObj.transform.localScale	= Vector3.zero;
		
		m_MainLabelObj.transform.localScale		= Vector3.zero;
	}
	
	//---------------------------------------------------------------------------
	// 스크립트 초기화
	//---------------------------------------------------------------------------
	void InitScripts()
	{
		// OnOKBtnClick is bound by name, so this string must match the method.
		GL.Inst.InstallButtonEvent(m_OKBtnObj, gameObject, "OnOKBtnClick");
	}
	
	//---------------------------------------------------------------------------
	// UI 데이터 세팅
	//---------------------------------------------------------------------------
	void SetUIData()
	{
		m_TitleLabel.text		= GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.NextRollbookItemPopup);		
		
		m_BalloonUILabel.text	= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NextRollBookItemIsFree);
		
		// The item's name fills in the message, so m_HeroItemData must be set before Start.
		m_MainLabel.text		= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NextRollBookItemMessage, m_HeroItemData.Name);
		
		m_OKBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		
		// The atlas is set before the sprite name, because the name is looked up in that atlas.
		m_BalloonItemSprite.atlas 		= GL.Inst.LoadResMgrItemProfileAtlas();
		m_BalloonItemSprite.spriteName	= m_HeroItemData.ProfileSpriteName;
		
		// The coroutine starts last, once every text and the sprite are in place.
		StartCoroutine(ShowEffect());
	}
	
	//---------------------------------------------------------------------------
	// OnOKBtnClick
	//---------------------------------------------------------------------------
	void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		m_NextRollbookItemPopup.ClosePopup();
	}
	
	IEnumerator ShowEffect()
	{
		// Every tween set up below counts from this 0.1 second pause after Start.
		yield return new WaitForSeconds(0.1f);
		
		float effectTime			= 0.25f;
		float effectGap 			= 0.2f;

		Vector3 sizeVec				= new Vector3(1.2f, 1.2f, 1.2f);
		
		// Balloon
		TweenScale tw1				= m_BalloonUIObj.AddComponent<TweenScale>();		
		tw1.from					= Vector3.zero;
		tw1.to						= sizeVec;
		tw1.duration				= effectTime;
		tw1.method					= UITweener.Method.EaseIn;
		tw1.ignoreTimeScale			= false;
		
		// Two TweenScale components on one object run side by side. This one's delay equals the
		// first one's duration, so at 0.25 seconds the balloon switches from growing to 1.2 to
		// settling back to 1 over about 0.083 seconds.
		TweenScale twX2				= m_BalloonUIObj.AddComponent<TweenScale>();		
		twX2.from					= sizeVec;
		twX2.to						= Vector3.one;
		twX2.delay					= effectTime;		
		twX2.duration				= effectTime / 3;
		twX2.method					= UITweener.Method.EaseOut;
		twX2.ignoreTimeScale		= false;
		
		// Item
		TweenScale twItem1			= m_BalloonItemUIObj.AddComponent<TweenScale>();		
		twItem1.from				= Vector3.zero;
		twItem1.to					= sizeVec;
		// The item lags the balloon by effectGap. It grows from 0.2 to 0.45 seconds and settles by
		// about 0.53 seconds, counted from the end of the pause.
		twItem1.delay				= effectGap;
		twItem1.duration			= effectTime;
		twItem1.method				= UITweener.Method.EaseIn;
		twItem1.ignoreTimeScale		= false;
		
		TweenScale twItem2			= m_BalloonItemUIObj.AddComponent<TweenScale>();		
		twItem2.from				= sizeVec;
		twItem2.to					= Vector3.one;
		twItem2.delay				= effectGap + effectTime;		
		twItem2.duration			= effectTime / 3;
		twItem2.method				= UITweener.Method.EaseOut;
		twItem2.ignoreTimeScale		= false;
		
		// Label
		TweenScale twLb1			= m_MainLabelObj.AddComponent<TweenScale>();
		// The label grows from 0.6 rather than from zero, over the same 0.2 to 0.45 second window
		// as the item's first step.
		twLb1.from					= new Vector3(0.6f, 0.6f, 0.6f);
		twLb1.to					= Vector3.one;
		twLb1.delay					= effectGap;
		twLb1.duration				= effectTime;
		twLb1.method				= UITweener.Method.EaseOut;		
		twLb1.ignoreTimeScale		= false;
		
		
		// Activation comes only after every tween is attached, so the balloon and item animations
		// start together.
		m_BalloonUIObj.SetActive(true);
		m_BalloonItemUIObj.SetActive(true);
		
		m_MainLabelObj.SetActive(true);
	}
}
