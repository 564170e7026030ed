using UnityEngine;

/// <summary>
/// Contents of the technology profile popup: the technology's profile card, its buff and its
/// description. The popup sets the public fields before Start runs.
/// </summary>
[AddComponentMenu("Project/Popup/TechProfilePopup/TechProfilePopupContentsUI")]
public class TechProfilePopupContentsUI : MonoBehaviour
{
	public TerritoryData m_TerritoryData;
	public TechnologyData m_TechData;

	private GameObject m_AnchorLObj;

	private GameObject m_TechProfileParentObj;
	private GameObject m_TechProfileUIObj;

	private UILabel m_BuffInfoLabel;
	private UILabel m_BuffInfoTitleLabel;
	private UILabel m_DescLabel;
	private UILabel m_DescTitleLabel;

	private PopupCommonTechProfileUI m_TechProfileUI;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	/// <summary>
	/// Subscribed by the popup as the research-complete callback; it reruns the full refresh.
	/// </summary>
	public void UpdateUIData()
	{
		SetUIData();
	}

	private void FindGameObjects()
	{
		m_AnchorLObj = transform.Find("Anchor_MM/Offset/Anchor_L").gameObject;

		m_TechProfileParentObj = m_AnchorLObj.transform.Find("ProfileUI").gameObject;
		m_TechProfileUIObj = GL.Inst.LoadCommonTechProfileUI(m_TechProfileParentObj);

		m_BuffInfoLabel = m_AnchorLObj.transform.Find("BuffInfoUI/BuffInfo/LabelOffset/InfoLabel").GetComponent<UILabel>();
		m_BuffInfoTitleLabel = m_AnchorLObj.transform.Find("BuffInfoUI/Title/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_DescLabel = m_AnchorLObj.transform.Find("DescriptionUI/Desc/LabelOffset/DescLabel").GetComponent<UILabel>();
		m_DescTitleLabel = m_AnchorLObj.transform.Find("DescriptionUI/Title/LabelOffset/TitleLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Kept inactive while its fields are filled, so its Awake sees them set.
		m_TechProfileUIObj.SetActive(false);
		m_TechProfileUI = m_TechProfileUIObj.AddComponent<PopupCommonTechProfileUI>();
		m_TechProfileUI.m_TerritoryData = m_TerritoryData;
		m_TechProfileUI.m_TechData = m_TechData;
		// Display only: a click on the profile opens nothing more.
		m_TechProfileUI.m_ProfileClickCallBack = null;
		m_TechProfileUIObj.SetActive(true);
	}

	private void SetUIData()
	{
		m_BuffInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TechnologyBuff);
		m_BuffInfoLabel.text = m_TechData.BuffInfo;

		m_DescTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TechnologyDesc);
		m_DescLabel.text = m_TechData.Description;

		m_TechProfileUI.UpdateUIData();
	}
}
