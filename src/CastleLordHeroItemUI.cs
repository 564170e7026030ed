using UnityEngine;

/// <summary>
/// 군주 정보 영웅 아이템. The lord hero's row in the lord info panel of the castle and shrine
/// popups: the hero's profile and its troop count. The fields are set while the object is inactive,
/// so Awake sees them.
/// </summary>
[AddComponentMenu("Project/Popup/CastleInfoPopup/CastleLordHeroItemUI")]
public class CastleLordHeroItemUI : PopupCommonItemUIBase
{
	private const long COUNT_MAX_PROP = 9999999L;

	public TerritoryData m_TerritoryData;
	public TerritoryHeroData m_HeroUnitData;

	protected GameObject m_HeroProfileParentObj;
	protected GameObject m_HeroProfileUIObj;
	protected GameObject m_ArmUnitCountLabelObj;

	protected UILabel m_ArmUnitCountLabel;

	protected PopupCommonMiniHeroProfileUI m_HeroProfileUI;

	/// <summary>
	/// Shows another hero (the lord may have changed); a null hero leaves the row as it is.
	/// </summary>
	public void UpdateItemUI<T>(T heroData)
	{
		TerritoryHeroData heroUnitData = heroData as TerritoryHeroData;
		if (heroUnitData == null)
			return;

		m_HeroUnitData = heroUnitData;

		if (m_HeroProfileUI != null)
			m_HeroProfileUI.UpdateUI(m_HeroUnitData);

		UpdateUIData();
	}

	protected override void Awake()
	{
		base.Awake();

		InitScripts();
		UpdateUIData();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_HeroProfileUIObj = GL.Inst.LoadCommonMiniHeroProfileUI(m_HeroProfileParentObj);

		m_ArmUnitCountLabelObj = m_AnchorMOffsetObj.transform.Find("ArmUnit/CountLabel").gameObject;
		m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
	}

	protected virtual void InitScripts()
	{
		m_HeroProfileUIObj.SetActive(false);
		m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonMiniHeroProfileUI>();
		m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
		m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
		if (m_HeroUnitData != null)
			m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
		m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		m_HeroProfileUIObj.SetActive(true);
	}

	protected virtual void UpdateUIData()
	{
		// A territory without a lord shows an empty count.
		m_ArmUnitCountLabel.text = (m_HeroUnitData != null) ? StringUtil.GetCountString(COUNT_MAX_PROP, m_HeroUnitData.GetCorpsUnitCount()) : string.Empty;
	}
}
