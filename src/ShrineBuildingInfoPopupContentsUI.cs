/*
 * Fills the single info tab of ShrineBuildingInfoPopup with the shared building info widget,
 * showing the selected land's building at screen width minus 40 with no profile click action.
 * Start needs m_InfoPopup, which the popup sets right after adding this component.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/ShrineBuildingInfoPopup/ShrineBuildingInfoPopupContentsUI")]
public class ShrineBuildingInfoPopupContentsUI : MonoBehaviour
{
	public ShrineBuildingInfoPopup m_InfoPopup;

	private GameObject m_InfoTabObj;

	private GameObject m_CommonBuildingInfoUIObj;

	public ShrineBuildingInfoPopupContentsUI()
	{
	}

	private void Start()
	{
		this.FindGameObjects();
		this.InitScripts();
	}

	private void FindGameObjects()
	{
		this.m_InfoTabObj = this.transform.Find("Anchor_TL/Offset/InfoTab").gameObject;
		this.m_CommonBuildingInfoUIObj = GL.Inst.LoadCommonBuildingInfoUI(this.m_InfoTabObj);
	}

	private void InitScripts()
	{
		PopupCommonBuildingInfoUI popupCommonBuildingInfoUI = this.m_CommonBuildingInfoUIObj.AddComponent<PopupCommonBuildingInfoUI>();
		popupCommonBuildingInfoUI.m_BuildingData = this.m_InfoPopup.SelectedLandData.Building;
		popupCommonBuildingInfoUI.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40f;
		popupCommonBuildingInfoUI.m_ProfileClickCallBack = null;
	}
}
