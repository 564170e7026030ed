/*
 * Shows one hero's corps stats (attack, armor, army unit count, HP) as an item inside the military
 * popup, and opens the corps popup when its background is clicked. On Start it finds child objects
 * by fixed paths, attaches a hero profile component to a loaded profile UI, then fills the labels.
 * That order matters because SetUIData relies on the references found first. m_TerritoryData and
 * m_HeroUnitData must be assigned before Start, since InitScripts copies them into the profile
 * component and reads the territory owner's nickname. A null hero is drawn as an empty,
 * transparent slot.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/MilitaryPopup/MilitaryHeroItemUI")]
public class MilitaryHeroItemUI : MonoBehaviour
{
	// Member Variables.
	private const long COUNT_MAX = 999999999;
	private const long COUNT_MAX_HP = 99999;

	public TerritoryData	m_TerritoryData = null;
	public TerritoryHeroData	m_HeroUnitData = null;

	private GameObject m_BGSpriteObj = null;
	private GameObject m_ShadowBGSpriteObj = null;
	private GameObject m_HeroProfileParentObj = null;
	private GameObject m_HeroProfileUIObj = null;
	private GameObject m_PropertiesUIObj = null;
	private GameObject m_AttackCountLabelObj = null;
	private GameObject m_ArmorCountLabelObj = null;
	private GameObject m_ArmUnitCountLabelObj = null;
	private GameObject m_HPCountLabelObj = null;
	private GameObject m_HPProgressObj = null;
	private GameObject m_LordMarkSpriteObj = null;

	private UISprite		m_BGSprite = null;
	private UIButtonColor	m_BGButtonColor = null;
	private UILabel			m_AttackCountLabel = null;
	private UILabel			m_ArmorCountLabel = null;
	private UILabel			m_ArmUnitCountLabel = null;
	private UILabel			m_HPCountLabel = null;
	private UISlider		m_HPProgress = null;

	private PopupCommonHeroProfileUI	m_HeroProfileUI = null;

	// Methods, Callbacks.
	void Start()
	{
		// Find GameObjects.
		this.FindGameObject();

		// Init Scripts.
		this.InitScripts();

		// Set UI Data;
		this.SetUIData();
	}

	public void UpdateItemUIState()
	{
		// The profile component is created in Start, so this skips calls made before Start has
		// found the labels; Start itself calls SetUIData afterwards.
		if (m_HeroProfileUI != null)
		{
			this.SetUIData();
		}
	}
	public void ResetHeroUnitData(TerritoryHeroData heroData)

	{
		// Stored even before Start, so a hero assigned early is the one InitScripts hands to the
		// profile component.
		m_HeroUnitData = heroData;
		if (m_HeroProfileUI != null)
		{
			if (m_HeroUnitData != null)
			{
				// A null hero leaves the profile showing its previous data, but SetUIData below
				// hides the profile object in that case.
				m_HeroProfileUI.UpdateUI(m_HeroUnitData);
			}

			this.SetUIData();
		}
	}

	private void FindGameObject()
	{
		m_BGSpriteObj = this.transform.Find("BGSprite").gameObject;
		m_ShadowBGSpriteObj = this.transform.Find("ShadowBGSprite").gameObject;
		m_HeroProfileParentObj = this.transform.Find("ProfileUI").gameObject;
		// The shared hero profile UI is loaded with the ProfileUI container passed in, and the
		// component is attached to it in InitScripts.
		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);

		m_PropertiesUIObj = this.transform.Find("PropertiesUI").gameObject;
		m_AttackCountLabelObj = m_PropertiesUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
		m_ArmorCountLabelObj = m_PropertiesUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
		m_ArmUnitCountLabelObj = m_PropertiesUIObj.transform.Find("ArmUnit/LabelOffset/CountLabel").gameObject;
		m_HPCountLabelObj = m_PropertiesUIObj.transform.Find("HP/LabelOffset/CountLabel").gameObject;
		m_HPProgressObj = m_PropertiesUIObj.transform.Find("HP/ProgressBar").gameObject;
		m_LordMarkSpriteObj = m_PropertiesUIObj.transform.Find("LordMarkSprite").gameObject;

		m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
		m_BGButtonColor = m_BGSpriteObj.GetComponent<UIButtonColor>();
		m_AttackCountLabel = m_AttackCountLabelObj.GetComponent<UILabel>();
		m_ArmorCountLabel = m_ArmorCountLabelObj.GetComponent<UILabel>();
		m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
		m_HPCountLabel = m_HPCountLabelObj.GetComponent<UILabel>();
		m_HPProgress = m_HPProgressObj.GetComponent<UISlider>();
	}

	private void InitScripts()
	{
		// HeroProfileUI.
		m_HeroProfileUIObj.SetActive(false);
		// The object was deactivated just above, so Unity defers Awake and OnEnable of the added
		// component until SetActive(true) below, after its fields are filled.
		if (m_HeroProfileUI == null)
		{
			m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
			m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
			m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
			// An empty slot gets level 0 rather than reading Level from a null hero.
			m_HeroProfileUI.m_HeroLevel = (m_HeroUnitData == null) ? 0 : m_HeroUnitData.Level;
			m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;

			// Clicking the profile portrait opens the profile component's own popup, separate from
			// the background click below.
			m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;

			m_HeroProfileUIObj.SetActive(true);
		}

		// BG Click.
		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");
	}

	private void SetUIData()
	{
		// 비어있는 경우.
		if (m_HeroUnitData == null)
		{
			// Properties.
			m_PropertiesUIObj.SetActive(false);

			// BG.
			m_BGButtonColor.enabled = false;
			// Alpha 0 hides the background while its object stays active, and disabling
			// UIButtonColor above stops it from tinting the sprite back on hover or press.
			Color newColor = m_BGSprite.color;
			newColor.a = 0.0f;
			m_BGSprite.color = newColor;

			// Shadow BG.
			m_ShadowBGSpriteObj.SetActive(false);

			// ProfileUI.
			m_HeroProfileUIObj.SetActive(false);
		}
		else
		{
			// Properies.
			m_AttackCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_HeroUnitData.GetCorpsAttackPoint());
			m_ArmorCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_HeroUnitData.GetCorpsArmorPoint());
			m_ArmUnitCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_HeroUnitData.GetCorpsUnitCount());

			long hitPoint = m_HeroUnitData.HitPoint;
			long hitPointMax = m_HeroUnitData.HitPointMax;
			m_HPCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_HP, hitPoint), StringUtil.GetCountString(COUNT_MAX_HP, hitPointMax));
			// HP fraction for the slider, e.g. 450 of 900 gives 0.5.
			m_HPProgress.value = (float)hitPoint / (float)hitPointMax;

			// Only the territory's lord hero shows the lord mark.
			m_LordMarkSpriteObj.SetActive(m_TerritoryData.IsLordHero(m_HeroUnitData) == true);
			m_PropertiesUIObj.SetActive(true);

			// BG.
			m_BGButtonColor.enabled = true;
			Color newColor = m_BGSprite.color;
			newColor.a = 1.0f;
			m_BGSprite.color = newColor;

			// ProfileUI.
			m_HeroProfileUIObj.SetActive(true);

			// Shadow BG.
			m_ShadowBGSpriteObj.SetActive(true);
		}
	}

	// Callbacks.
	void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Hands the territory and this item's hero to the corps popup so it opens on that hero.
		MilitaryCorpsPopup popup = GL.Inst.PopupMgr.ShowPopup<MilitaryCorpsPopup>();
		popup.CurrentTerritoryData = m_TerritoryData;
		popup.SelectedHeroData = m_HeroUnitData;
	}
}
