using UnityEngine;

/// <summary>
/// The menu shown when a built land is tapped: the building's name and level, an info button and
/// an upgrade button that open the building's info popup through the current scene. The upgrade
/// button is offered only for a finished building below its top level.
/// </summary>
[AddComponentMenu("Project/Scenes/MainUI/BuildingMenuUI")]
public class BuildingMenuUI : MonoBehaviour
{
	private GameObject	m_MenuUIObj;
	private GameObject	m_BGSpriteObj;
	private GameObject	m_InfoBtnObj;
	private GameObject	m_UpgradeBtnObj;

	private UILabel		m_TitleLabel;
	private UILabel		m_InfoBtnLabel;
	private UILabel		m_UpgradeBtnLabel;

	private TerritoryData.LandData	m_LandData;

	// The menu may be asked for before Start; the objects are found on first use.
	private void Awake()
	{
		FindGameObjects();
	}

	private void Start()
	{
		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");
		GL.Inst.InstallButtonMsg(m_InfoBtnObj, gameObject, "OnInfoBtnClick");
		GL.Inst.InstallButtonMsg(m_UpgradeBtnObj, gameObject, "OnUpgradeBtnClick");

		m_InfoBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingDesc);
		m_UpgradeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CanBuild);
	}

	public void ShowMenu(TerritoryData.LandData landData)
	{
		FindGameObjects();

		m_LandData = landData;
		m_MenuUIObj.SetActive(landData != null && landData.Building != null);
		UpdateBuildState();
	}

	public void CloseMenu()
	{
		FindGameObjects();

		m_LandData = null;
		m_MenuUIObj.SetActive(false);
	}

	public bool CanHideMenu()
	{
		return m_MenuUIObj != null && m_MenuUIObj.activeSelf;
	}

	/// <summary>
	/// Refreshes the shown building (also when a construction finishes anywhere in the territory).
	/// </summary>
	public void UpdateBuildState()
	{
		if (m_LandData == null || m_LandData.Building == null)
		{
			return;
		}

		m_TitleLabel.text = m_LandData.Building.Name + "  " + m_LandData.BuildingLevel;

		bool canUpgrade = m_LandData.BuildingStatus == GLEnum.BuildingStatus.Completed && m_LandData.IsBuildingMaxLevel == false;
		m_UpgradeBtnObj.SetActive(canUpgrade);
	}

	private void FindGameObjects()
	{
		if (m_MenuUIObj != null)
			return;

		m_MenuUIObj			= transform.Find("MenuUI").gameObject;
		m_BGSpriteObj		= m_MenuUIObj.transform.Find("BGSprite").gameObject;
		m_InfoBtnObj		= m_MenuUIObj.transform.Find("InfoBtn").gameObject;
		m_UpgradeBtnObj		= m_MenuUIObj.transform.Find("UpgradeBtn").gameObject;

		m_TitleLabel		= m_MenuUIObj.transform.Find("TitleUI/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_InfoBtnLabel		= m_InfoBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_UpgradeBtnLabel	= m_UpgradeBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		m_MenuUIObj.SetActive(false);
	}

	private void ShowInfoPopup(GLEnum.BuildingInfoTabType tabType)
	{
		GLEnum.BuildingType buildingType = m_LandData.Building.BuildingType;
		CloseMenu();

		TerritoryScene territoryScene = GL.Inst.SceneMgr.CurrScene as TerritoryScene;
		if (territoryScene != null)
		{
			territoryScene.ShowBuildingInfoPopup(buildingType, tabType);
			return;
		}

		ShrineScene shrineScene = GL.Inst.SceneMgr.CurrScene as ShrineScene;
		if (shrineScene != null)
		{
			shrineScene.ShowBuildingInfoPopup(buildingType, 0);
		}
	}

	// A tap beside the menu closes it.
	private void OnBGClick()
	{
		CloseMenu();
	}

	private void OnInfoBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		ShowInfoPopup(GLEnum.BuildingInfoTabType.Detail);
	}

	private void OnUpgradeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		ShowInfoPopup(GLEnum.BuildingInfoTabType.Upgrade);
	}
}
