using UnityEngine;

/// <summary>
/// Contents of the guild building profile popup: the building's profile, the buff of the given
/// level (or, without one, of the level the player's guild has built) and its description. The
/// popup sets the public fields before Start runs.
/// </summary>
public class GuildBuildingProfilePopupContentsUI : MonoBehaviour
{
	public GuildData					m_GuildData;
	public GuildData.GuildCodeData		m_GuildCodeData;
	public GuildBuildingData			m_GuildBuildingData;
	public GuildBuildingData.LevelData	m_GuildBuildingLevelData;

	public float m_PopupWidth;
	public float m_PopupHeight;

	private GameObject m_AnchorLObj;
	private GameObject m_BuildingProfileParentObj;
	private GameObject m_BuildingProfileUIObj;

	private UILabel m_BuffInfoLabel;
	private UILabel m_BuffInfoTitleLabel;
	private UILabel m_DescLabel;
	private UILabel m_DescTitleLabel;

	private PopupCommonGuildBuildingProfileUI m_BuildingProfileUI;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	/// <summary>
	/// Subscribed by the popup as the guild building-complete callback; it reruns the full refresh.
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

		m_BuffInfoLabel = m_AnchorLObj.transform.Find("BuffInfoUI/BuffInfo/LabelOffset/InfoLabel").GetComponent<UILabel>();
		m_BuffInfoTitleLabel = m_AnchorLObj.transform.Find("BuffInfoUI/Title/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_DescLabel = m_AnchorLObj.transform.Find("DescriptionUI/Desc/LabelOffset/DescLabel").GetComponent<UILabel>();
		m_DescTitleLabel = m_AnchorLObj.transform.Find("DescriptionUI/Title/LabelOffset/TitleLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Kept inactive while its fields are filled, so its Awake sees them set.
		m_BuildingProfileUIObj.SetActive(false);
		m_BuildingProfileUI = m_BuildingProfileUIObj.AddComponent<PopupCommonGuildBuildingProfileUI>();
		m_BuildingProfileUI.m_MyGuildData = m_GuildData.MyGuild;
		m_BuildingProfileUI.m_GuildBuildingData = m_GuildBuildingData;
		m_BuildingProfileUI.m_GuildBuildingLevelData = m_GuildBuildingLevelData;
		// Display only: a click on the profile opens nothing more.
		m_BuildingProfileUI.m_ProfileClickCallBack = null;
		m_BuildingProfileUIObj.SetActive(true);
	}

	private void SetUIData()
	{
		GuildBuildingData.LevelData levelData = m_GuildBuildingLevelData;
		if (levelData == null)
		{
			GuildData.BuildingLevelData myBuildingLevelData = (m_GuildData.MyGuild != null) ? m_GuildData.MyGuild.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType) : null;
			int currentLevel = (myBuildingLevelData == null) ? 0 : myBuildingLevelData.BuildingLevel;
			levelData = m_GuildBuildingData.GetLevelData(currentLevel);
		}

		m_BuffInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingBuff);
		m_BuffInfoLabel.text = (levelData == null) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NullTextMark) : levelData.BuffInfo;

		m_DescTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingDesc);
		m_DescLabel.text = m_GuildBuildingData.Description;

		m_BuildingProfileUI.UpdateUIData();
	}
}
