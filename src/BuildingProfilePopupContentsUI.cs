using UnityEngine;

/// <summary>
/// Contents of the building profile popup: the building's profile, the buff of its current level in
/// this territory and its description. The popup sets the public fields before Start runs.
/// </summary>
[AddComponentMenu("Project/Popup/BuildingProfilePopup/BuildingProfilePopupContentsUI")]
public class BuildingProfilePopupContentsUI : MonoBehaviour
{
	public TerritoryData m_TerritoryData;
	public BuildingData m_BuildingData;

	public float m_PopupWidth;
	public float m_PopupHeight;

	private GameObject m_AnchorLObj;

	private GameObject m_BuildingProfileParentObj;
	private GameObject m_BuildingProfileUIObj;

	private GameObject m_BuffInfoLabelObj;
	private GameObject m_BuffInfoTitleLabelObj;
	private GameObject m_DescLabelObj;
	private GameObject m_DescTitleLabelObj;

	private UILabel m_BuffInfoLabel;
	private UILabel m_BuffInfoTitleLabel;
	private UILabel m_DescLabel;
	private UILabel m_DescTitleLabel;

	private PopupCommonBuildingProfileUI m_BuildingProfileUI;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	/// <summary>
	/// Subscribed by the popup as the building-complete callback; it reruns the full refresh.
	/// </summary>
	public void UpdateUIData()
	{
		SetUIData();
	}

	private void FindGameObjects()
	{
		m_AnchorLObj = transform.Find("Anchor_MM/Offset/Anchor_L").gameObject;

		m_BuildingProfileParentObj = m_AnchorLObj.transform.Find("ProfileUI").gameObject;
		m_BuildingProfileUIObj = GL.Inst.LoadCommonBuildingProfileUI(m_BuildingProfileParentObj);

		m_BuffInfoLabelObj = m_AnchorLObj.transform.Find("BuffInfoUI/BuffInfo/LabelOffset/InfoLabel").gameObject;
		m_BuffInfoTitleLabelObj = m_AnchorLObj.transform.Find("BuffInfoUI/Title/LabelOffset/TitleLabel").gameObject;
		m_DescLabelObj = m_AnchorLObj.transform.Find("DescriptionUI/Desc/LabelOffset/DescLabel").gameObject;
		m_DescTitleLabelObj = m_AnchorLObj.transform.Find("DescriptionUI/Title/LabelOffset/TitleLabel").gameObject;

		m_BuffInfoLabel = m_BuffInfoLabelObj.GetComponent<UILabel>();
		m_BuffInfoTitleLabel = m_BuffInfoTitleLabelObj.GetComponent<UILabel>();
		m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
		m_DescTitleLabel = m_DescTitleLabelObj.GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Kept inactive while its fields are filled, so its Awake sees them set.
		m_BuildingProfileUIObj.SetActive(false);
		m_BuildingProfileUI = m_BuildingProfileUIObj.AddComponent<PopupCommonBuildingProfileUI>();
		m_BuildingProfileUI.m_TerritoryData = m_TerritoryData;
		m_BuildingProfileUI.m_BuildingData = m_BuildingData;
		// Display only: a click on the profile opens nothing more.
		m_BuildingProfileUI.m_ProfileClickCallBack = null;
		m_BuildingProfileUIObj.SetActive(true);
	}

	private void SetUIData()
	{
		// A building not built in this territory shows the buff of its first level.
		TerritoryData.LandData landData = (m_TerritoryData != null) ? m_TerritoryData.GetLandData(m_BuildingData.BuildingType) : null;
		int currentLevel = (landData != null && landData.BuildingLevel > 0) ? landData.BuildingLevel : 1;
		BuildingData.LevelData levelData = m_BuildingData.GetLevelData(currentLevel);

		m_BuffInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingBuff);
		m_BuffInfoLabel.text = (levelData == null) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NullTextMark) : levelData.BuffInfo;

		m_DescTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingDesc);
		m_DescLabel.text = m_BuildingData.Description;

		m_BuildingProfileUI.UpdateUIData();
	}
}
