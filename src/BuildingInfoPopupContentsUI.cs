/*
 * Builds the state area inside the building info popup's contents object. On Start it finds the
 * state tab, has GL load the common building state UI under it, and adds
 * PopupCommonBuildingStateUI. It wires that component's five button callbacks to the matching
 * handlers of the owning popup. m_InfoPopup has to be assigned before Start, since both steps read
 * from it.
 */
using UnityEngine;


[AddComponentMenu("Project/Popup/BuildingInfoPopup/BuildingInfoPopupContentsUI")]
public class BuildingInfoPopupContentsUI : MonoBehaviour
{
	public BuildingInfoPopup	m_InfoPopup = null;
	
	private GameObject			m_StateTabObj = null;
	private GameObject			m_CommonBuildingStateUIObj = null;
	
	// Unity method ---------------------------------------------

	private void
	Start()
	{
		this.FindGameObjects();
		this.InitScripts();
	}

	// Private method -------------------------------------------

	private void
	FindGameObjects()
	{
		m_StateTabObj				= transform.Find("Anchor_TL/Offset/StateTab").gameObject;
		
		m_CommonBuildingStateUIObj	=  GL.Inst.LoadCommonBuildingStateUI(m_StateTabObj);
	}
	
	private void
	InitScripts()
	{
		PopupCommonBuildingStateUI	stateUI								= m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingStateUI>();
		
		stateUI.m_BuildBtnClickCallBack									= m_InfoPopup.OnBuildBtnClick;
		stateUI.m_ImmediateBtnClickCallBack								= m_InfoPopup.OnImmediateBtnClick;
		stateUI.m_CancelBtnClickCallBack								= m_InfoPopup.OnCancelBtnClick;
		stateUI.m_ReduceBtnClickCallBack								= m_InfoPopup.OnReduceBtnClick;
		stateUI.m_DestroyBtnClickCallBack								= m_InfoPopup.OnDestroyBtnClick;

		// The land data is copied once here, so a later change to the popup's SelectedLandData
		// does not reach the state UI.
		stateUI.m_SelectedLandData 										= m_InfoPopup.SelectedLandData;
	}
}
