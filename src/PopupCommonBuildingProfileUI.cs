/*
 * Shows a building's profile sprite, name and level for the bound territory and building, and
 * forwards sprite clicks to m_ProfileClickCallBack. Awake finds the children, copies the parent's
 * layer onto the hierarchy, removes any UIPanel, hooks the click, then fills the data.
 * UpdateUIData refreshes it later.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Popup/Common/PopupCommonBuildingProfileUI")]
public class PopupCommonBuildingProfileUI : MonoBehaviour
{
	/// <summary>
	/// Must be set before Awake, since Awake fills the display from them.
	/// </summary>
	public TerritoryData m_TerritoryData;
	public BuildingData m_BuildingData;
	public Action<TerritoryData, BuildingData> m_ProfileClickCallBack;

	private GameObject m_ProfileSpriteObj;
	private GameObject m_ProfileLevelLabelObj;
	private GameObject m_ProfileNameLabelObj;

	private UISprite m_ProfileSprite;
	private UILabel m_ProfileLevelLabel;
	private UILabel m_ProfileNameLabel;

	private void Awake()
	{
		FindGameObject();
		InitScripts();
		SetUIData();
	}

	public void UpdateUIData()
	{
		// m_ProfileSprite is only set by FindGameObject in Awake, so calls made before Awake do
		// nothing.
		if (m_ProfileSprite != null)
		{
			SetUIData();
		}
	}

	public void ShowProfilePopup(TerritoryData territoryData, BuildingData buildingData)
	{
		BuildingProfilePopup buildingProfilePopup = GL.Inst.PopupMgr.ShowPopup<BuildingProfilePopup>();
		buildingProfilePopup.CurrentTerritoryData = territoryData;
		buildingProfilePopup.SelectedBuildingData = buildingData;
	}

	private void FindGameObject()
	{
		m_ProfileSpriteObj = (GameObject)transform.Find("ProfileSprite").gameObject;
		m_ProfileLevelLabelObj = (GameObject)transform.Find("LabelOffset/LevelLabel").gameObject;
		m_ProfileNameLabelObj = (GameObject)transform.Find("LabelOffset/NameLabel").gameObject;

		m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
		m_ProfileLevelLabel = m_ProfileLevelLabelObj.GetComponent<UILabel>();
		m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		if (transform.parent != null)
		{
			// When the layer differs from the parent's, the parent's layer is copied onto this
			// object and all its descendants, because GetComponentsInChildren includes the object
			// itself.
			if (gameObject.layer != transform.parent.gameObject.layer)
			{
				Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();

				foreach (Transform tr in transforms)
				{
					tr.gameObject.layer = transform.parent.gameObject.layer;
				}
			}
		}

		// DestroyImmediate removes the panel within this call, not at the end of the frame.
		DestroyImmediate(GetComponent<UIPanel>());
		GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");
	}

	private void SetUIData()
	{
		// Without building data the widget hides itself until a refresh with data shows it again.
		if (m_BuildingData == null)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
			TerritoryData.LandData landData = m_TerritoryData.GetLandData(m_BuildingData.BuildingType);
			// A building with no land record shows level 0.
			int buildingLevel = landData == null ? 0 : landData.BuildingLevel;

			m_ProfileSprite.spriteName = SNConst.GetBLDGProfileSpriteName(m_BuildingData.BuildingType);
			m_ProfileNameLabel.text = m_BuildingData.Name;
			// Dummy buildings hide the level label but still show their name and sprite.
			m_ProfileLevelLabelObj.SetActive(!m_BuildingData.IsDummy);
			m_ProfileLevelLabel.text = buildingLevel.ToString();
		}
	}

	private void OnProfileClick()
	{
		// Without a callback, a click plays no sound and does nothing.
		if (m_ProfileClickCallBack != null)
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
			m_ProfileClickCallBack(m_TerritoryData, m_BuildingData);
		}
	}
}
