/*
 * Fills a Facebook share popup with content that depends on the share type, then passes the share
 * request to the account manager. Start casts the loosely typed sub data into a typed field for
 * the share type. If boast data is missing it shows an error popup and stops; otherwise it runs
 * FindGameObjects, InitScripts and SetUIData in that order, because the later two use references
 * the first caches. SetUIData chooses which parts of the layout show, writes localized labels,
 * places icons beside labels by their printed width and starts the effects last. Button handlers
 * share, close or open the VIP popup, and the share callback closes the popup only when the share
 * succeeds.
 */
using UnityEngine;
using System.Collections.Generic;

public class FacebookSharePopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Passed as the first argument to StringUtil.GetCountString for every reward count shown here.
	/// </summary>
	private const long MAX_COUNT = 999999;

	public FacebookSharePopup m_FacebookSharePopup;
	/// <summary>
	/// Chooses the layout in SetUIData, the strings in OnShareBtnClick and which typed field Start
	/// fills from m_SubData. Start reads it, so it must be set before the component's first frame.
	/// </summary>
	public GLEnum.FacebookShareType m_FBShareType;
	/// <summary>
	/// Holds HeroUnitData for HireHero and GetHeroine, MyGuildData for CreateGuild and VIPInfoData
	/// for LevelupVIP. A value of any other type is ignored, and the typed field stays null.
	/// </summary>
	public object m_SubData;
	/// <summary>
	/// For CollectHero this is the value passed to GetHeroGradeCollectRewardDataList and shown in
	/// the main message. For MainQuest it is shown as value + 1 but appended raw to the background
	/// sprite name. It is also sent as share sub data for HireHero and GetHeroine.
	/// </summary>
	public long m_SubLongData;
	
	/// <summary>
	/// Required: Start shows an error and closes the popup when it is null. Its RewardCount fills
	/// the reward label, and FacebookShare receives it unchanged.
	/// </summary>
	public ManageInfoData.FacebookBoastData m_FacebookBoastData;
	
	/// <summary>
	/// Host object for the back shine effect, which plays for every share type.
	/// </summary>
	public UISprite m_PopupBGPlaneSprite;
	
	
	//----------------------------------------------------------------------
	private GameObject m_InfoUIObj;
	private GameObject m_MainIconSpriteObj;
	private GameObject m_VIPIconSpriteObj;
	private GameObject m_IconSpriteObj;
	
	private GameObject m_SubBGSpriteObj;

	private GameObject m_MainLabelObj;
	private GameObject m_SubLabelObj;	
	private GameObject m_FBLabelObj;
	private GameObject m_FBRewardLabelObj;
	
	
	private GameObject	m_HeroUIObj;
	private GameObject	m_HeroEffectUIObj;
	private GameObject	m_HeroProfileParentObj;
	private GameObject	m_HeroProfileUIObj;

	private GameObject	m_BrightSpriteObj;
	private GameObject	m_StarSprite1Obj;
	private GameObject	m_StarSprite2Obj;
	private GameObject	m_StarSprite3Obj;
	private GameObject	m_StarSprite4Obj;

	private GameObject	m_ShareBtnObj;
	private GameObject	m_ShareBtnLabelObj;
	private GameObject	m_OKBtnObj;
	private GameObject	m_OKBtnLabelObj;
	
	//----------------------------------------------------------------------
	
	private UISprite m_MainIconSprite;
	private UISprite m_VIPIconSprite;
	private UISprite m_SubBGSprite;
	
	private UILabel m_MainLabel;
	private UILabel m_SubLabel;
	private UILabel m_FBLabel;
	private UILabel m_FBRewardLabel;

	private UILabel m_ShareBtnLabel;
	private UILabel m_OKBtnLabel;
	
	
	
	/// <summary>
	/// Typed views of m_SubData filled in Start. Only the one matching m_FBShareType is set; the
	/// others stay null.
	/// </summary>
	private HeroUnitData m_HeroUnitData;
	private GuildData.MyGuildData m_MyGuildData;
	private VIPInfoData m_VIPInfoData;
	
	/// <summary>
	/// Added at runtime to the loaded profile object, and only for HireHero.
	/// </summary>
	private PopupCommonHeroProfileUI	m_HeroProfileUI;

	//--------------------------------------------------------------------------
	// 게임상에서 사용되는 함수들
	//--------------------------------------------------------------------------
	
	void Start()
	{
		// Only the types that carry an object payload are unpacked here; CollectHero and MainQuest
		// use m_SubLongData instead.
		switch(m_FBShareType) 
		{
			case GLEnum.FacebookShareType.HireHero:
				if(m_SubData is HeroUnitData)
				{
					m_HeroUnitData = (HeroUnitData)m_SubData;
				}
				break;
			case GLEnum.FacebookShareType.CollectHero:
				break;
			case GLEnum.FacebookShareType.CreateGuild:
				if(m_SubData is GuildData.MyGuildData)
				{
					m_MyGuildData = (GuildData.MyGuildData)m_SubData;
				}
				break;
			case GLEnum.FacebookShareType.LevelupVIP:
				if(m_SubData is VIPInfoData)
				{
					m_VIPInfoData = (VIPInfoData)m_SubData;
				}
				break;
			case GLEnum.FacebookShareType.MainQuest:
				break;
			case GLEnum.FacebookShareType.GetHeroine:
				if(m_SubData is HeroUnitData)
				{
					m_HeroUnitData = (HeroUnitData)m_SubData;
				}
				break;
		}
		
		// SetUIData and OnShareBtnClick both read boast data, so all setup is skipped when it is
		// missing. The confirm callback ignores isOK and closes the popup on either answer.
		if(m_FacebookBoastData == null)
		{
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FBSocialErrorTitle, GLEnum.MessageStringType.FBSocialInitError, (bool isOK) => 
			{
				this.m_FacebookSharePopup.ClosePopup();
			});
			return;
		}

		// Order matters here: InitScripts and SetUIData dereference the objects and components
		// that FindGameObjects caches.
		FindGameObjects();
		InitScripts();
		SetUIData();
	}
	

	
	/// <summary>
	/// Caches child objects and their UI components by fixed hierarchy paths. Transform.Find
	/// returns null for a missing path, so a renamed or moved child in the prefab throws here when
	/// .gameObject is read.
	/// </summary>
	void FindGameObjects()
	{
		m_InfoUIObj = transform.Find(@"Anchor_MM/Offset/InfoUI").gameObject;
		m_MainIconSpriteObj = m_InfoUIObj.transform.Find(@"MainIconSprite").gameObject;
		m_VIPIconSpriteObj = m_InfoUIObj.transform.Find(@"VIPIconSprite").gameObject;
		m_IconSpriteObj = m_InfoUIObj.transform.Find(@"IconSprite").gameObject;

		m_SubBGSpriteObj = transform.Find(@"Anchor_MM/Offset/SubBGSprite").gameObject;

		
		m_MainLabelObj = m_InfoUIObj.transform.Find(@"LabelOffset/MainLabel").gameObject;
		m_SubLabelObj = m_InfoUIObj.transform.Find(@"LabelOffset/SubLabel").gameObject;
		m_FBLabelObj = m_InfoUIObj.transform.Find(@"LabelOffset/FBLabel").gameObject;
		m_FBRewardLabelObj = m_InfoUIObj.transform.Find(@"LabelOffset/FBRewardLabel").gameObject;


		m_HeroUIObj = transform.Find(@"Anchor_MM/Offset/HeroUI").gameObject;

		m_HeroEffectUIObj = m_HeroUIObj.transform.Find(@"EffectUI").gameObject;
		m_HeroProfileParentObj = m_HeroUIObj.transform.Find(@"ProfileUI").gameObject;
		// Instantiates the shared hero profile UI under ProfileUI. The returned object only gets
		// its component in SetUIData, and only for HireHero.
		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);
		
		m_BrightSpriteObj = m_HeroEffectUIObj.transform.Find(@"ProfileBackUI/BrightSprite").gameObject;
		m_StarSprite1Obj = m_HeroEffectUIObj.transform.Find(@"ProfileBackUI/StarSprite1").gameObject;		
		m_StarSprite2Obj = m_HeroEffectUIObj.transform.Find(@"ProfileBackUI/StarSprite2").gameObject;
		m_StarSprite3Obj = m_HeroEffectUIObj.transform.Find(@"ProfileBackUI/StarSprite3").gameObject;
		m_StarSprite4Obj = m_HeroEffectUIObj.transform.Find(@"ProfileBackUI/StarSprite4").gameObject;


		m_ShareBtnObj = transform.Find(@"Anchor_MM/Offset/ButtonUI/ShareBtn").gameObject;
		m_ShareBtnLabelObj = m_ShareBtnObj.transform.Find(@"LabelOffset/BtnLabel").gameObject;
		m_OKBtnObj = transform.Find(@"Anchor_MM/Offset/ButtonUI/OKBtn").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find(@"LabelOffset/BtnLabel").gameObject;
		
		m_MainIconSprite = m_MainIconSpriteObj.GetComponent<UISprite>();
		m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();
		m_SubBGSprite = m_SubBGSpriteObj.GetComponent<UISprite>();
		m_MainLabel = m_MainLabelObj.GetComponent<UILabel>();
		m_SubLabel = m_SubLabelObj.GetComponent<UILabel>();
		m_FBLabel = m_FBLabelObj.GetComponent<UILabel>();
		m_FBRewardLabel = m_FBRewardLabelObj.GetComponent<UILabel>();
		
		m_ShareBtnLabel = m_ShareBtnLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
		
		// The effect layer stays hidden until DisplayProfileBackEffect turns it on for heroes of
		// Rare grade or higher.
		m_HeroEffectUIObj.SetActive(false);
	}
	
	void InitScripts()
	{
		// Handlers are bound by name, and each string matches a method of this class. Keep the
		// strings and method names in step when renaming.
		GL.Inst.InstallButtonEvent(m_ShareBtnObj, gameObject, "OnShareBtnClick");
		GL.Inst.InstallButtonEvent(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonEvent(m_VIPIconSpriteObj, gameObject, "OnVIPIconClick");
	}
	
	void SetUIData()
	{
		m_ShareBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FBShareButton);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		
		
		Vector3 labelPos = Vector3.zero;
		string subBGSpriteName = null;

		// MainQuest backgrounds are numbered: with m_SubLongData = 2 the sprite name is the base
		// name followed by "_2". Every other type uses the base name alone.
		if(m_FBShareType == GLEnum.FacebookShareType.MainQuest)
		{
			subBGSpriteName = string.Format("{0}_{1}", SNConst.GetFacebookShareBG(m_FBShareType), m_SubLongData.ToString());	
		}
		else
		{
			subBGSpriteName = SNConst.GetFacebookShareBG(m_FBShareType);
		}
		
		m_SubBGSprite.spriteName = subBGSpriteName;
		
		// Each case sets the visibility of the hero UI, the sub background, the VIP icon and the
		// main icon, then fills the three message labels.
		switch(m_FBShareType) 
		{
			case GLEnum.FacebookShareType.HireHero:
				{
					m_HeroUIObj.SetActive(true);
					m_SubBGSpriteObj.SetActive(false);
					m_VIPIconSpriteObj.SetActive(false);
					m_MainIconSpriteObj.SetActive(false);
					// The profile object is deactivated before AddComponent and reactivated after
					// the fields are set. Unity defers Awake on an inactive object, so the new
					// component's Awake and OnEnable run with territory, hero and nickname already
					// assigned.
					m_HeroProfileUIObj.SetActive(false);
					
					m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
					m_HeroProfileUI.m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
					m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;			
					m_HeroProfileUI.m_UserNickName = DM.Inst.UserInfoData.NickName;
					
					// Clicking the profile opens the component's own profile popup.
					m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;
					
					m_HeroProfileUIObj.SetActive(true);
					
					m_MainLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBHireHeroMainMessage);
					m_SubLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBHiretHeroSubMessage);
					m_FBLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBHiretHeroRewardMessage);
					break;
				}
			case GLEnum.FacebookShareType.CollectHero:
				{
					m_HeroUIObj.SetActive(false);
					m_SubBGSpriteObj.SetActive(true);
					m_VIPIconSpriteObj.SetActive(false);
					m_MainIconSpriteObj.SetActive(true);
				
					string fbSubLabel = string.Empty;
					string rewardStr = string.Empty;
					
					// Each matching reward row overwrites the icon and the sub label, so with
					// several rows the last Diamond, Reputation or OpenCollectHeroSkill row wins.
					// An empty list leaves the sub label empty and the icon sprite unchanged.
					// Other reward types are skipped.
					List<ManageInfoData.HeroGradeCollectRewardData> heroGradeCollectList = DM.Inst.ManageData.GetHeroGradeCollectRewardDataList((int)m_SubLongData);
					foreach(ManageInfoData.HeroGradeCollectRewardData data in heroGradeCollectList)
					{
						switch((GLEnum.QuestRewardType)data.RewardType)
						{
							case GLEnum.QuestRewardType.Diamond:
								{
									m_MainIconSprite.spriteName = SNConst.GetGuildResourceIconSpriteName(GLEnum.GuildResourceType.Diamond);
									rewardStr = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroRewardDia), StringUtil.GetCountString(MAX_COUNT,data.RewardCount));
									fbSubLabel = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBCollectHeroSubFormMailMessage), rewardStr);
									break;
								}
							case GLEnum.QuestRewardType.Reputation:
								{
									m_MainIconSprite.spriteName = SNConst.GetPopupIconSpriteName(GLEnum.PopupIconType.Reputation);
									rewardStr = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroRewardReputation), StringUtil.GetCountString(MAX_COUNT,data.RewardCount));
									fbSubLabel = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBCollectHeroSubFormMailMessage), rewardStr);
									break;
								}
							case GLEnum.QuestRewardType.OpenCollectHeroSkill:
								{
									m_MainIconSprite.spriteName = SNConst.GetPopupIconSpriteName(GLEnum.PopupIconType.Hero);
									// This row shows RewardTarget rather than RewardCount, and it
									// uses the check message instead of the mail message.
									rewardStr = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroRewardOpenInfo), StringUtil.GetCountString(MAX_COUNT,data.RewardTarget));
									fbSubLabel = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBCollectHeroSubCheckMessage), rewardStr);
									break;
								}
						}
					}
					
					m_MainLabel.text = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBCollectHeroMainMessage), m_SubLongData.ToString());
					m_SubLabel.text = fbSubLabel;
					m_FBLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBCollectHeroRewardMessage);
												
					// The sub label moves 15 units right. The main icon is then placed from the
					// sub label's printed width.
					labelPos = m_SubLabelObj.transform.localPosition;
					labelPos.x += 15f;
					m_SubLabelObj.transform.localPosition = labelPos;					
					
					labelPos = m_MainIconSpriteObj.transform.localPosition;
					// This works out to -width/2. For a printed width of 200, -(100 + 15) + 15 =
					// -100, which puts the icon half the label width left of the origin.
					labelPos.x = -(m_SubLabel.printedSize.x / 2 + 15f) + 15f;
					m_MainIconSpriteObj.transform.localPosition = labelPos;
					break;
				}
			case GLEnum.FacebookShareType.CreateGuild:
				{
					m_HeroUIObj.SetActive(false);
					m_SubBGSpriteObj.SetActive(true);
					m_VIPIconSpriteObj.SetActive(false);
					m_MainIconSpriteObj.SetActive(false);
								
					m_MainLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBGuildMainMessage);
					m_SubLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBGuildSubMessage);
					m_FBLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBGuildRewardMessage);
					break;
				}
			case GLEnum.FacebookShareType.LevelupVIP:
				{
					m_HeroUIObj.SetActive(false);
					m_SubBGSpriteObj.SetActive(true);
					m_VIPIconSpriteObj.SetActive(true);
					m_MainIconSpriteObj.SetActive(false);
								
					m_MainLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBVIPMainMessage);
					m_SubLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBVIPSubMessage);
					m_FBLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBVIPRewardMessage);
					
					labelPos = m_VIPIconSpriteObj.transform.localPosition;
					// Places the VIP icon left of the main label: a printed width of 300 gives x =
					// -(150 + 25) = -175.
					labelPos.x = -(m_MainLabel.printedSize.x / 2 + 25f);
					m_VIPIconSpriteObj.transform.localPosition = labelPos;
					
					// The icon name comes from the VIPInfoData that Start unpacked from m_SubData.
					m_VIPIconSprite.spriteName = m_VIPInfoData.IconSprite;
					break;
				}
			case GLEnum.FacebookShareType.MainQuest:
				{
					m_HeroUIObj.SetActive(false);
					m_SubBGSpriteObj.SetActive(true);
					m_VIPIconSpriteObj.SetActive(false);
					m_MainIconSpriteObj.SetActive(false);
								
					// Shows m_SubLongData + 1, so 0 displays as 1, while the background sprite
					// name uses the raw value.
					m_MainLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBChapterMainMessage, (m_SubLongData + 1).ToString());
					m_SubLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBChapterSubMessage);
					m_FBLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBChapterRewardMessage, (m_SubLongData + 1).ToString());
					break;
				}
			case GLEnum.FacebookShareType.GetHeroine:
				{
					m_HeroUIObj.SetActive(false);
					m_SubBGSpriteObj.SetActive(true);
					m_VIPIconSpriteObj.SetActive(false);
					m_MainIconSpriteObj.SetActive(false);
								
					m_MainLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBHeroineMainMessage);
					m_SubLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBHeroineSubMessage);
					m_FBLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBHeroineRewardMessage);
					break;
				}

		}
		// Runs for every share type after the switch, using the boast data's reward count.
		m_FBRewardLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBRewardMessage,StringUtil.GetCountString(MAX_COUNT, m_FacebookBoastData.RewardCount));
		 
		labelPos = m_IconSpriteObj.transform.localPosition;
		// Places the reward icon left of the reward label: a printed width of 120 gives x = -(60 +
		// 18) = -78.
		labelPos.x = -(m_FBRewardLabel.printedSize.x / 2 + 18f);
		m_IconSpriteObj.transform.localPosition = labelPos;
		
		// Effects start last, after the labels have their text and the hero profile exists.
		SetEffect();
	}
	
	void SetEffect()
	{
		DisplayBackEffect();

		// The back shine plays for every type. HireHero also plays a new-hero sound. Grades of
		// Heroic or higher get both the glow tweens and the shine bursts, grades from Rare up to
		// below Heroic get only the glow, and lower grades get neither.
		if((int)m_FBShareType == (int)GLEnum.FacebookShareType.HireHero)
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_Action_NewHero);

			if(m_HeroUnitData.Grade >= (int)GLEnum.HeroGradeType.Heroic)
			{
				DisplayProfileBackEffect();
				DisplayShineEffect();
			}
			else if(m_HeroUnitData.Grade >= (int)GLEnum.HeroGradeType.Rare)
			{
				DisplayProfileBackEffect();
			}
		}
	}
	
	void DisplayShineEffect()
	{
		// Each row holds x, y, uniform scale, a value passed as the fourth effect parameter, and
		// the last argument to ShowEffect. SetShineEffect unboxes every entry with (float), so
		// each must be a float literal; an int or double entry would throw InvalidCastException.
		object[] effectInfo = {
						new object[] {	-270f,	-15f,		2f,		0.7f,	0.0f },
						new object[] {	-215f,	190f,		1.2f,	0.4f,	0.2f },
						new object[] {	375f,	-35f,		1.8f,	0.5f,	0.2f },
						new object[] {	250f,	240f,		1.4f,	0.4f,	0.4f },
						new object[] {	235f,	-150f,		1.3f,	0.3f,	0.4f },
						new object[] {	260f,	-274f,		0.8f,	0.6f,	0.4f },
						new object[] {	-330f,	230f,		1f,		0.4f,	0.6f },
						new object[] {	-220f,	-224f,		1.5f,	0.4f,	0.6f },
					};
			
		SetShineEffect(effectInfo);
	}
	
	void SetShineEffect(object[] effectList)
	{
		// Turns each row into a position, a scale passed twice, the fourth value and a mirror
		// flag, and shows the effect on this popup's object.
		foreach(object[] effectInfo in effectList)
		{
			object[] effectParam = null;
			
			Vector3 shinePos = Vector3.zero;
			Vector3 effectScale = new Vector3(1f, 1f, 1f) * (float)effectInfo[2];

			shinePos.x += (float)effectInfo[0];
			shinePos.y += (float)effectInfo[1];
			
			bool isMirror = true;
			effectParam = new object[] { shinePos, effectScale, effectScale, (float)effectInfo[3], isMirror };
			GL.Inst.EffectMgr.ShowEffect(gameObject, GLEnum.EffectType.ShineEffect, effectParam, (float)effectInfo[4]);
		}
	}

	void DisplayBackEffect()
	{
		object[] effectParam = null;
		
		Vector3 effectPos = Vector3.zero;
		Vector3 effectScale = new Vector3(2.2f, 2.2f, 2.2f);
		// The effect is centred at 2.2 scale on the background plane, with 0 as ShowEffect's last
		// argument.
		effectParam = new object[] { effectPos, effectScale, 1.0f };
		
		GL.Inst.EffectMgr.ShowEffect(m_PopupBGPlaneSprite.gameObject, GLEnum.EffectType.BackShineEffect, effectParam, 0f);
	}
	
	void DisplayProfileBackEffect()
	{
		float duration = 0.3f;
		float from = 0.3f;
		float to = 0.8f;
		
		
		// The bright sprite and the four stars each get a ping-pong alpha tween from 0.3 to 0.8
		// over 0.3 s. Delays are staggered by index: 0, 0.2, 0.4, 0.6 and 0.8 s.
		GameObject[] glowEffectList = { m_BrightSpriteObj, m_StarSprite1Obj, m_StarSprite2Obj, m_StarSprite3Obj, m_StarSprite4Obj };
		for (int i=0; i<glowEffectList.Length; i++)
		{
			GameObject glowEffect = glowEffectList[i];
			TweenAlpha tweenAlpha = glowEffect.AddComponent<TweenAlpha>();
			tweenAlpha.from = from;
			tweenAlpha.to = to;
			tweenAlpha.duration = duration;
			tweenAlpha.delay = i * 0.2f;
			tweenAlpha.method = UITweener.Method.Linear;
			tweenAlpha.style = UITweener.Style.PingPong;
			// With ignoreTimeScale false, the tweens follow Time.timeScale, so they stop advancing
			// while it is zero.
			tweenAlpha.ignoreTimeScale = false;
		}
		
		// The effect layer is shown only after the tweens are attached.
		m_HeroEffectUIObj.SetActive(true);
	}
	
	void OnShareBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		string fbTitle = string.Empty;
		string fbMessage = string.Empty;
		// -1 is sent when the type has no sub data. Only HireHero, CreateGuild (the guild ID) and
		// GetHeroine replace it.
		long subData = -1;
		
		switch(m_FBShareType) 
		{
			case GLEnum.FacebookShareType.HireHero:
				fbTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareHireHeroTitle, m_HeroUnitData.Name);
				fbMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareHireHeroMessage, DM.Inst.UserInfoData.NickName, m_HeroUnitData.Grade.ToString(), m_HeroUnitData.Name);
				subData = m_SubLongData;
				break;
			case GLEnum.FacebookShareType.CollectHero:
				fbTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareCollectHeroTitle, m_SubLongData.ToString());
				fbMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareCollectHeroMessage, DM.Inst.UserInfoData.NickName, m_SubLongData.ToString());
				break;
			case GLEnum.FacebookShareType.CreateGuild:
				fbTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareCreateGuildTitle, m_MyGuildData.GuildName);
				fbMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareCreateGuildMessage, DM.Inst.UserInfoData.NickName, m_MyGuildData.GuildName);
				subData = m_MyGuildData.GuildID;
				break;
			case GLEnum.FacebookShareType.LevelupVIP:
				fbTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareVIPTitle, m_VIPInfoData.VIPLevel.ToString());
				fbMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareVIPMessage, DM.Inst.UserInfoData.NickName);
				break;
			case GLEnum.FacebookShareType.MainQuest:
				fbTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareChapterClearTitle, DM.Inst.UserInfoData.NickName, (m_SubLongData + 1).ToString());
				fbMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareChapterClearMessage, DM.Inst.UserInfoData.NickName);
				break;
			case GLEnum.FacebookShareType.GetHeroine:
				// Player cards use strings banded by grade: 2 or below, exactly 3, and 4 or above.
				// Other cards name the hero and its grade.
				if(m_HeroUnitData.CardType == GLEnum.HeroCardType.Player)
				{
					int grade = m_HeroUnitData.Grade;
					if(grade <= 2)
					{
						fbTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareUserGrade2Title, DM.Inst.UserInfoData.NickName);
						fbMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareUserGrade2Message);
					}
					else if(grade == 3)
					{
						fbTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareUserGrade3Title, DM.Inst.UserInfoData.NickName);
						fbMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareUserGrade3Message);
					}
					else
					{
						fbTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareUserGrade4Title);
						fbMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareUserGrade4Message, DM.Inst.UserInfoData.NickName);
					}
				}
				else
				{
					fbTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareHeroineTitle, DM.Inst.UserInfoData.NickName, m_HeroUnitData.Name, m_HeroUnitData.Grade.ToString());
					fbMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FBShareHeroineMessage, m_HeroUnitData.Name, DM.Inst.UserInfoData.NickName);
				}
				subData = m_SubLongData;
				break;
		}
		
		// The share result arrives in FacebookShareCallBack.
		GL.Inst.AccountMgr.FacebookShare(m_FacebookBoastData, fbTitle, fbMessage, subData, FacebookShareCallBack);
	}
	
	void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Closes the popup without sharing.
		m_FacebookSharePopup.ClosePopup();
	}

	void OnVIPIconClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Only reachable for LevelupVIP, the only type that shows the VIP icon.
		GL.Inst.PopupMgr.ShowPopup<VIPInfoPopup>();
	}


	//------------------------------------------------------------------------------

	private void FacebookShareCallBack(FacebookSocial.FBShareResult result)
	{
		// On success the popup closes. On failure an alert shows result.Error under the share
		// button's title, and the popup stays open so the player can share again or press OK.
		if (result.IsSuccess)
		{
			m_FacebookSharePopup.ClosePopup();
		}
		else
		{
			GL.Inst.ShowAlertPopup( GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FacebookShare),
									result.Error);
		}
	}
}
