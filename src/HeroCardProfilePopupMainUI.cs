using UnityEngine;

/// <summary>
/// Left side of the hero card profile popup: the Info tab shows the hero's card, the Item tab its
/// equipment and inventory (HeroCardProfilePopupItemUI). The popup sets the public fields before
/// Start runs and sets m_UnitData again when the hero's data changes.
/// </summary>
[AddComponentMenu("Project/Popup/HeroCardProfilePopup/HeroCardProfilePopupMainUI")]
public class HeroCardProfilePopupMainUI : MonoBehaviour
{
	public HeroCardProfilePopup m_HeroCardProfilePopup;
	public UIPanel m_PopupPanel;
	public TerritoryData m_TerritoryData;
	public HeroUnitData m_UnitData;

	private GameObject m_InfoUIObj;
	private GameObject m_ItemUIObj;

	private PopupCommonHeroProfileUI m_HeroProfileUI;
	private HeroCardProfilePopupItemUI m_ItemUI;

	private GLEnum.HeroCardMainPopupType m_ActiveTab = GLEnum.HeroCardMainPopupType.Info;
	private bool m_InitComplete = false;

	private void Start()
	{
		m_InfoUIObj = transform.Find("InfoUI").gameObject;
		m_ItemUIObj = transform.Find("ItemUI").gameObject;
		GameObject profileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_InfoUIObj.transform.Find("ProfileUI").gameObject);

		// Both parts get their data while inactive, so they find it in place when they start.
		profileUIObj.SetActive(false);
		m_HeroProfileUI = profileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
		m_HeroProfileUI.m_HeroUnitData = m_UnitData;
		m_HeroProfileUI.m_HeroLevel = m_UnitData.Level;
		m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		m_HeroProfileUI.m_IsStarSpace = true;
		profileUIObj.SetActive(true);

		m_ItemUIObj.SetActive(false);
		m_ItemUI = m_ItemUIObj.AddComponent<HeroCardProfilePopupItemUI>();
		m_ItemUI.m_HeroCardProfilePopup = m_HeroCardProfilePopup;
		m_ItemUI.m_HeroCardProfilePopupPanel = m_PopupPanel;
		m_ItemUI.m_TerritoryData = m_TerritoryData;
		m_ItemUI.m_UnitData = m_UnitData;

		m_InitComplete = true;
		ActiveTab = m_ActiveTab;
	}

	/// <summary>
	/// A tab chosen before Start is kept and shown once the parts exist.
	/// </summary>
	public GLEnum.HeroCardMainPopupType ActiveTab
	{
		set
		{
			m_ActiveTab = value;
			if (!m_InitComplete)
				return;

			m_InfoUIObj.SetActive(m_ActiveTab != GLEnum.HeroCardMainPopupType.Item);
			m_ItemUIObj.SetActive(m_ActiveTab == GLEnum.HeroCardMainPopupType.Item);
			UpdateUIData();
		}
	}

	public void UpdateUIData()
	{
		if (!m_InitComplete)
			return;

		m_HeroProfileUI.UpdateUI(m_UnitData);
		m_ItemUI.UpdateHeroData(m_UnitData);
		m_ItemUI.UpdateUIData();
	}

	/// <summary>
	/// The popup is closing: popups opened from the item part go with it, and the item moves made
	/// on the card are sent.
	/// </summary>
	public void CloseThisPopup()
	{
		if (m_ItemUI != null)
			m_ItemUI.CloseParentPopup();
		if (m_UnitData is TerritoryHeroData)
			m_TerritoryData.CheckHeroItemTransData((m_UnitData as TerritoryHeroData).HiredID);
	}
}
