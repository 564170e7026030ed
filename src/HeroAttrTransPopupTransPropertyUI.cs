/*
 * Fills a two-hero popup that compares a property slot on a source hero (top half) with one on a
 * target hero (bottom half), then passes both choices on when OK is pressed. Awake does everything
 * in order: it finds child objects by fixed hierarchy paths, wires the two buttons, sets fixed
 * localized texts, then fills both hero sections from the public fields. In this code those public
 * fields are read only during Awake, so the caller must assign them before Awake runs. OK opens an
 * action popup with the same heroes and slots, and Cancel only invokes m_CancelTrasmission.
 */
using UnityEngine;

using static GLEnum;

public class HeroAttrTransPopupTransPropertyUI : MonoBehaviour
{
	private const long COUNT_STAT = 999999999;
	/// <summary>
	/// Cap passed to StringUtil.GetCountString for every number shown here, including attack and
	/// armor as well as experience.
	/// </summary>
	private const long COUNT_MAX_EXP = 99999;

    public HeroAttrTransPopupContentsUI m_ContentsUI;
	public UIPanel m_PopupPanel;
	public TerritoryData m_TerritoryData;
	public TerritoryHeroData m_TargetHeroData;
	public TerritoryHeroData m_TransHeroData;	
	public int m_TransPropertySlotID;
	public int m_TargetPropertySlotID;

	/// <summary>
	/// Invoked by the Cancel button when set; if it is null, Cancel only plays the click sound.
	/// </summary>
	public System.Action m_CancelTrasmission;


	// 전이 히어로 UI (상단)
	private GameObject m_TransHeroUIObj;
	private GameObject m_TransRibbonLabelObj;
	private GameObject m_TransProfileUIParentObj;
	private GameObject m_TransHeroProfileUIObj;
	private GameObject m_TransAttackLabelObj;
	private GameObject m_TransArmorLabelObj;
	private GameObject m_TransExpProgressObj;
	private GameObject m_TransExpCountLabelObj;
	private GameObject m_TransIconSpriteObj;
	private GameObject m_TransTitleLabelObj;
	private GameObject m_TransContentsLabelObj;

	// 대상 히어로 UI (하단)
	private GameObject m_TargetHeroUIObj;
	private GameObject m_TargetProfileUIParentObj;
	private GameObject m_TargetHeroProfileUIObj;
	private GameObject m_TargetAttackLabelObj;
	private GameObject m_TargetArmorLabelObj;
	private GameObject m_TargetExpProgressObj;
	private GameObject m_TargetExpCountLabelObj;
	private GameObject m_TargetIconSpriteObj;
	private GameObject m_TargetTitleLabelObj;
	private GameObject m_TargetContentsLabelObj;

	// 버튼영역
	private GameObject m_ButtonUIObj;
	private GameObject m_InfoUIObj;
	private GameObject m_InfoLabelObj;
	private GameObject m_CancelBtnObj;
	private GameObject m_CancelBtnLabelObj;
	private GameObject m_OKBtnObj;
	private GameObject m_OKBtnLabelObj;
	
	
	// 전이 히어로 UI (상단)
	private UILabel m_TransRibbonLabel;
	private UILabel m_TransAttackLabel;
	private UILabel m_TransArmorLabel;
	private UISlider m_TransExpProgress;
	private UILabel m_TransExpCountLabel;
	private UISprite m_TransIconSprite;
	private UILabel m_TransTitleLabel;
	private UILabel m_TransContentsLabel;
	private UIPanel m_TransItemPanel;


	// 대상 히어로 UI (하단)
	private UILabel m_TargetInfoLabel;
	private UILabel m_TargetAttackLabel;
	private UILabel m_TargetArmorLabel;
	private UISlider m_TargetExpProgress;
	private UILabel m_TargetExpCountLabel;
	private UISprite m_TargetIconSprite;
	private UILabel m_TargetTitleLabel;
	private UILabel m_TargetContentsLabel;
	private UIPanel m_TargetItemPanel;

	
	// 버튼 영역
	private UILabel m_InfoLabel;
	private UILabel m_CancelBtnLabel;
	private UILabel m_OKBtnLabel;


	// 속성 아이콘들이 들어있는 아틀라스.
	private UIAtlas m_PropertyIconAtlas;

	private PopupCommonHeroProfileUI m_TransHeroProfileUI;
	private PopupCommonHeroProfileUI m_TargetHeroProfileUI;


	/// <summary>
	/// The steps must stay in this order: each later step uses components cached by
	/// FindGameObjects, and SetPropertyUIData also needs the atlas loaded there.
	/// </summary>
	private void Awake()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();

		SetPropertyUIData();
	}

	/// <summary>
	/// Every path below must exist in the prefab hierarchy; Transform.Find returns null for a
	/// missing child, the following .gameObject then throws, and Awake stops before the popup is
	/// filled.
	/// </summary>
	private void FindGameObjects()
	{
		// 전이 히어로 UI (상단)
		m_TransHeroUIObj = base.transform.Find("TransHeroUI").gameObject;
		m_TransRibbonLabelObj = m_TransHeroUIObj.transform.Find("ProfileUI/LabelOffset/RibbonLabel").gameObject;
		m_TransProfileUIParentObj = m_TransHeroUIObj.transform.Find("ProfileUI").gameObject;
		// The shared profile UI object is created under ProfileUI here, but its script is added
		// only later, when hero data is filled.
		m_TransHeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_TransProfileUIParentObj);
		m_TransAttackLabelObj = m_TransHeroUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
		m_TransArmorLabelObj = m_TransHeroUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
		m_TransExpProgressObj = m_TransHeroUIObj.transform.Find("ExpUI/ProgressBar").gameObject;
		m_TransExpCountLabelObj = m_TransHeroUIObj.transform.Find("ExpUI/LabelOffset/CountLabel").gameObject;
		m_TransIconSpriteObj = m_TransHeroUIObj.transform.Find("PropertyUI/IconSprite").gameObject;
		m_TransTitleLabelObj = m_TransHeroUIObj.transform.Find("PropertyInfoUI/LabelOffset/TitleLabel").gameObject;
		m_TransContentsLabelObj = m_TransHeroUIObj.transform.Find("PropertyInfoUI/LabelOffset/ContentsLabel").gameObject;

		// 대상 히어로 UI (하단)
		m_TargetHeroUIObj = base.transform.Find("TargetHeroUI").gameObject;
		m_TargetProfileUIParentObj = m_TargetHeroUIObj.transform.Find("ProfileUI").gameObject;
		m_TargetHeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_TargetProfileUIParentObj);
		m_TargetAttackLabelObj = m_TargetHeroUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
		m_TargetArmorLabelObj = m_TargetHeroUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
		m_TargetExpProgressObj = m_TargetHeroUIObj.transform.Find("ExpUI/ProgressBar").gameObject;
		m_TargetExpCountLabelObj = m_TargetHeroUIObj.transform.Find("ExpUI/LabelOffset/CountLabel").gameObject;
		m_TargetIconSpriteObj = m_TargetHeroUIObj.transform.Find("PropertyUI/IconSprite").gameObject;
		m_TargetTitleLabelObj = m_TargetHeroUIObj.transform.Find("PropertyInfoUI/LabelOffset/TitleLabel").gameObject;
		m_TargetContentsLabelObj = m_TargetHeroUIObj.transform.Find("PropertyInfoUI/LabelOffset/ContentsLabel").gameObject;

		
		// 버튼영역
		m_ButtonUIObj = base.transform.Find("ButtonUI").gameObject;
		m_InfoUIObj = m_ButtonUIObj.transform.Find("InfoUI").gameObject;
		m_InfoLabelObj = m_InfoUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;
		m_CancelBtnObj = m_ButtonUIObj.transform.Find("Cancel").gameObject;
		m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_OKBtnObj = m_ButtonUIObj.transform.Find("OK").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		// Components are fetched only after all objects are found, so a missing path fails above
		// before any component lookup.
		m_TransRibbonLabel = m_TransRibbonLabelObj.GetComponent<UILabel>();
		m_TransAttackLabel = m_TransAttackLabelObj.GetComponent<UILabel>();
		m_TransArmorLabel = m_TransArmorLabelObj.GetComponent<UILabel>();
		m_TransExpProgress = m_TransExpProgressObj.GetComponent<UISlider>();
		m_TransExpCountLabel = m_TransExpCountLabelObj.GetComponent<UILabel>();
		m_TransIconSprite = m_TransIconSpriteObj.GetComponent<UISprite>();
		m_TransTitleLabel = m_TransTitleLabelObj.GetComponent<UILabel>();
		m_TransContentsLabel = m_TransContentsLabelObj.GetComponent<UILabel>();

		m_TargetAttackLabel = m_TargetAttackLabelObj.GetComponent<UILabel>();
		m_TargetArmorLabel = m_TargetArmorLabelObj.GetComponent<UILabel>();
		m_TargetExpProgress = m_TargetExpProgressObj.GetComponent<UISlider>();
		m_TargetExpCountLabel = m_TargetExpCountLabelObj.GetComponent<UILabel>();
		m_TargetIconSprite = m_TargetIconSpriteObj.GetComponent<UISprite>();
		m_TargetTitleLabel = m_TargetTitleLabelObj.GetComponent<UILabel>();
		m_TargetContentsLabel = m_TargetContentsLabelObj.GetComponent<UILabel>();

		m_InfoLabel = m_InfoLabelObj.GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();

		// May be null; both hero sections then hide their property icon instead of drawing it.
		m_PropertyIconAtlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();
	}

	private void InitScripts()
	{
		// The handlers are passed by name as strings, so renaming OnOKBtnClick or OnCancelBtnClick
		// needs the same change here.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, this.gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, this.gameObject, "OnCancelBtnClick");
	}

	private void SetUIData()
	{
		// Only these four texts are fixed; the target section gets no ribbon text anywhere in this
		// code.
		m_InfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.HeroAttrTransInfo);
		m_TransRibbonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.HeroSkillTransSelectHero);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Cancel);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.OK);
	}

	/// <summary>
	/// Trans section first, then target; a section is skipped entirely when its hero field is null,
	/// which leaves the prefab's default contents.
	/// </summary>
	private void SetPropertyUIData()
	{
		SetTransHeroUIData();
		SetTargetHeroUIData();
	}

	private void SetTransHeroUIData()
	{
		if (m_TransHeroData != null)
		{
			// The first fill adds the profile script; later fills only refresh it with the current
			// hero.
			if (m_TransHeroProfileUI == null)
			{
				// The object is deactivated before AddComponent so the new component's Awake and
				// OnEnable wait until SetActive(true) below, after its fields have been assigned.
				m_TransHeroProfileUIObj.SetActive(false);

				m_TransHeroProfileUI = m_TransHeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
				m_TransHeroProfileUI.m_TerritoryData = m_TerritoryData;
				m_TransHeroProfileUI.m_HeroUnitData = m_TransHeroData;
				m_TransHeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
				m_TransHeroProfileUI.m_ProfileClickCallBack = m_TransHeroProfileUI.ShowProfilePopup;
				// Only the source hero's profile sets this flag; the target profile below leaves
				// it at its default.
				m_TransHeroProfileUI.m_IsStarSpace = true;

				m_TransHeroProfileUIObj.SetActive(true);
			}
			else
			{
				m_TransHeroProfileUI.UpdateUI(m_TransHeroData);
			}
						
			// 경험치
			long heroCurrentExpPoint = m_TransHeroData.ExpPoint;
			long heroMaxExpPoint = m_TransHeroData.ExpPointMax;
			m_TransExpCountLabel.text = string.Format("{0}/{1}",
				StringUtil.GetCountString(COUNT_MAX_EXP, heroCurrentExpPoint),
				StringUtil.GetCountString(COUNT_MAX_EXP, heroMaxExpPoint));
			// The cast makes this floating-point division, e.g. 250 of 1000 experience gives 0.25;
			// a zero maximum yields a non-finite value instead of an exception.
			m_TransExpProgress.value = (float)heroCurrentExpPoint / heroMaxExpPoint;
						
			// 공격
			m_TransAttackLabel.text = StringUtil.GetCountString(COUNT_MAX_EXP, m_TransHeroData.AttackPoint);
			// 방어
			m_TransArmorLabel.text = StringUtil.GetCountString(COUNT_MAX_EXP, m_TransHeroData.ArmorPoint);

			TerritoryHeroData.LearnedSkillData learnedSkillData = null;
			HeroSkillData heroSkillData = null;

			// The slot data and its skill data are used without a null check, so the slot ID must
			// refer to a learned property on this hero.
			learnedSkillData = m_TransHeroData.GetLearnedPropertyDataBySlot(m_TransPropertySlotID, true);
			heroSkillData = learnedSkillData.HeroSkillData;

			if (m_PropertyIconAtlas == null)
				m_TransIconSprite.gameObject.SetActive(false);
			else
			{
				// The icon name comes from the slot ID, not from the learned skill; if the atlas
				// has no such sprite, "Skill_None" is shown instead.
				string spriteName = SNConst.GetSkillAttributeName(m_TransPropertySlotID);
				m_TransIconSprite.atlas = m_PropertyIconAtlas;
				m_TransIconSprite.spriteName = GL.Inst.HasAtlasSprite(m_PropertyIconAtlas, spriteName) ? spriteName : "Skill_None";
			}

			m_TransTitleLabel.text = heroSkillData.Name;
			m_TransContentsLabel.text = heroSkillData.Description;
		}
	}

	/// <summary>
	/// Mirrors SetTransHeroUIData for the bottom half, using m_TargetHeroData and
	/// m_TargetPropertySlotID; unlike the top half, it sets no star-space flag on the profile and
	/// writes no ribbon label.
	/// </summary>
	private void SetTargetHeroUIData()
	{
		if (m_TargetHeroData != null)
		{
			if (m_TargetHeroProfileUI == null)
			{
				m_TargetHeroProfileUIObj.SetActive(false);

				m_TargetHeroProfileUI = m_TargetHeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
				m_TargetHeroProfileUI.m_TerritoryData = m_TerritoryData;
				m_TargetHeroProfileUI.m_HeroUnitData = m_TargetHeroData;
				m_TargetHeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
				m_TargetHeroProfileUI.m_ProfileClickCallBack = m_TargetHeroProfileUI.ShowProfilePopup;

				m_TargetHeroProfileUIObj.SetActive(true);
			}
			else
			{
				m_TargetHeroProfileUI.UpdateUI(m_TargetHeroData);
			}

			//경험치
			long heroCurrentExpPoint = m_TargetHeroData.ExpPoint;
			long heroMaxExpPoint = m_TargetHeroData.ExpPointMax;
			m_TargetExpCountLabel.text = string.Format("{0}/{1}",
				StringUtil.GetCountString(COUNT_MAX_EXP, heroCurrentExpPoint),
				StringUtil.GetCountString(COUNT_MAX_EXP, heroMaxExpPoint));
			m_TargetExpProgress.value = (float)heroCurrentExpPoint / heroMaxExpPoint;

			//공격력
			m_TargetAttackLabel.text = StringUtil.GetCountString(COUNT_MAX_EXP, m_TargetHeroData.AttackPoint);
			//방어력
			m_TargetArmorLabel.text = StringUtil.GetCountString(COUNT_MAX_EXP, m_TargetHeroData.ArmorPoint); ;

			TerritoryHeroData.LearnedSkillData learnedSkillData = null;
			HeroSkillData heroSkillData = null;

			learnedSkillData = m_TargetHeroData.GetLearnedPropertyDataBySlot(m_TargetPropertySlotID, true);
			heroSkillData = learnedSkillData.HeroSkillData;

			if (m_PropertyIconAtlas == null)
				m_TargetIconSprite.gameObject.SetActive(false);
			else
			{
				string spriteName = SNConst.GetSkillAttributeName(m_TargetPropertySlotID);
				m_TargetIconSprite.atlas = m_PropertyIconAtlas;
				m_TargetIconSprite.spriteName = GL.Inst.HasAtlasSprite(m_PropertyIconAtlas, spriteName) ? spriteName : "Skill_None";
			}

			m_TargetTitleLabel.text = heroSkillData.Name;
			m_TargetContentsLabel.text = heroSkillData.Description;
		}
	}

	/// <summary>
	/// Copies both heroes and slot IDs into the action popup; the skill data is looked up again
	/// from the slot IDs rather than reused from the labels, so both heroes must still hold those
	/// learned properties when OK is pressed.
	/// </summary>
	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		HeroAttrTransActionPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroAttrTransActionPopup>();

		popup.m_TerritoryData = m_TerritoryData;
		popup.m_TransHeroData = m_TransHeroData;
		popup.m_TargetHeroData = m_TargetHeroData;
		popup.m_TransSkillData = m_TransHeroData.GetLearnedPropertyDataBySlot(m_TransPropertySlotID, true).HeroSkillData;
		popup.m_TargetSkillData = m_TargetHeroData.GetLearnedPropertyDataBySlot(m_TargetPropertySlotID, true).HeroSkillData;
		popup.m_TransSlotID = m_TransPropertySlotID;
		popup.m_TargetSlotID = m_TargetPropertySlotID;
		
		popup.m_CloseAction = m_ContentsUI.ClosePopup;
	}

	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		if (m_CancelTrasmission != null)
			m_CancelTrasmission();
	}
}
