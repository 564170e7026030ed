/*
 * Shows a building land's state and reports its button clicks to the owner through Action
 * callbacks. Start finds the children, sets the labels and hooks up the buttons. SetUIData then
 * picks the complete panel or the construction panel by BuildingStatus and remembers that status.
 * Each frame, Update compares the stored status with the land's: on a change it redraws, and
 * during construction it refreshes the progress and diamond cost. Every click goes through
 * CallBack, which ignores a button with no callback and passes the land's current Building.
 */
using System;
using UnityEngine;

/// <summary>
/// State bar of a building info popup for m_SelectedLandData: while the land is under
/// construction it shows the progress with the immediate (or reduce-time) and cancel buttons,
/// otherwise the upgrade button (unless at max level) and the destroy button (only when
/// m_DestroyBtnClickCallBack is set). Its callers set the fields right after AddComponent, so it
/// reads them in Start; it follows the land's status by itself.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonBuildingStateUI")]
public class PopupCommonBuildingStateUI : MonoBehaviour
{
	/// <summary>
	/// Display cap given to GetCountString for the diamond counts on the immediate and reduce
	/// buttons.
	/// </summary>
	private const long COUNT_MAX_DIA = 99999;

	public TerritoryData.LandData	m_SelectedLandData;

	public Action<BuildingData>		m_BuildBtnClickCallBack;
	public Action<BuildingData>		m_ImmediateBtnClickCallBack;
	public Action<BuildingData>		m_CancelBtnClickCallBack;
	public Action<BuildingData>		m_ReduceBtnClickCallBack;
	public Action<BuildingData>		m_DestroyBtnClickCallBack;

	private GameObject		m_CompleteUIObj;
	private GameObject		m_BuildBtnObj;
	private GameObject		m_DestroyBtnObj;
	private GameObject		m_UnderConstUIObj;
	private GameObject		m_ImmediateBtnObj;
	private GameObject		m_ReduceBtnObj;
	private GameObject		m_CancelBtnObj;

	private UILabel			m_BuildBtnLabel;
	private UILabel			m_DestroyBtnLabel;
	private UISlider		m_ProgressBar;
	private UILabel			m_ProgressTimeLabel;
	private UILabel			m_ImmediateBtnLabel;
	private UILabel			m_ImmediateBtnCountLabel;
	private UILabel			m_ReduceBtnLabel;
	private UILabel			m_ReduceBtnCountLabel;
	private UILabel			m_CancelBtnLabel;

	/// <summary>
	/// The status last drawn. It starts as None and only SetUIData changes it.
	/// </summary>
	private GLEnum.BuildingStatus	m_CurrBuildingStatus = GLEnum.BuildingStatus.None;
	/// <summary>
	/// Before Start the child references are unset, so UpdateItemUIState must not call SetUIData
	/// yet.
	/// </summary>
	private bool			m_IsAwake;

	void Start()
	{
		FindGameObject();
		InitScripts();
		SetUIData();
		m_IsAwake = true;
	}

	/// <summary>
	/// A status change redraws the bar; a running construction only updates its progress.
	/// </summary>
	void Update()
	{
		// Without a land there is nothing to follow, and SetUIData in Start has already hidden the
		// bar.
		if (m_SelectedLandData == null)
			return;

		// For example, when a construction finishes, the status leaves Building, SetUIData swaps
		// to the complete panel once, and the bar then stays quiet until the next change.
		if (m_CurrBuildingStatus != m_SelectedLandData.BuildingStatus)
			SetUIData();
		else if (m_CurrBuildingStatus == GLEnum.BuildingStatus.Building)
			UpdateConstructionProgress();
	}

	/// <summary>
	/// Lets the owner force a redraw when something other than the status changes, such as the max
	/// level. Update misses such changes because it only compares status.
	/// </summary>
	public void UpdateItemUIState()
	{
		if (m_IsAwake)
			SetUIData();
	}

	private void FindGameObject()
	{
		m_CompleteUIObj = transform.Find("CompleteUI").gameObject;
		m_BuildBtnObj = m_CompleteUIObj.transform.Find("BuildBtn").gameObject;
		m_DestroyBtnObj = m_CompleteUIObj.transform.Find("DestroyBtn").gameObject;
		m_UnderConstUIObj = transform.Find("UnderConstUI").gameObject;
		m_ImmediateBtnObj = m_UnderConstUIObj.transform.Find("ImmediateBtn").gameObject;
		m_ReduceBtnObj = m_UnderConstUIObj.transform.Find("ReduceBtn").gameObject;
		m_CancelBtnObj = m_UnderConstUIObj.transform.Find("CancelBtn").gameObject;

		m_BuildBtnLabel = m_BuildBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_DestroyBtnLabel = m_DestroyBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_ProgressBar = m_UnderConstUIObj.transform.Find("ProgressBar").GetComponent<UISlider>();
		m_ProgressTimeLabel = m_UnderConstUIObj.transform.Find("ProgressBar/LabelOffset/TimeLabel").GetComponent<UILabel>();
		m_ImmediateBtnLabel = m_ImmediateBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_ImmediateBtnCountLabel = m_ImmediateBtnObj.transform.Find("LabelOffset/CountLabel").GetComponent<UILabel>();
		m_ReduceBtnLabel = m_ReduceBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_ReduceBtnCountLabel = m_ReduceBtnObj.transform.Find("LabelOffset/CountLabel").GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		m_BuildBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CanBuild);
		m_DestroyBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DestroyBuild);
		m_ImmediateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ImmediateBuild);
		m_ReduceBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReducePeriod);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CancelConstruction);

		// The handlers are named by string, so the private methods below must keep these names.
		GL.Inst.InstallButtonEvent(m_BuildBtnObj, this, "OnBuildBtnClick");
		GL.Inst.InstallButtonEvent(m_DestroyBtnObj, this, "OnDestroyBtnClick");
		GL.Inst.InstallButtonEvent(m_ImmediateBtnObj, this, "OnImmediateBtnClick");
		GL.Inst.InstallButtonEvent(m_ReduceBtnObj, this, "OnReduceBtnClick");
		GL.Inst.InstallButtonEvent(m_CancelBtnObj, this, "OnCancelBtnClick");
	}

	private void SetUIData()
	{
		// Hides the whole bar without storing a status. SetUIData never reactivates the object
		// itself.
		if (m_SelectedLandData == null || m_SelectedLandData.Building == null)
		{
			gameObject.SetActive(false);
			return;
		}

		m_CurrBuildingStatus = m_SelectedLandData.BuildingStatus;
		bool isBuilding = (m_CurrBuildingStatus == GLEnum.BuildingStatus.Building);

		m_CompleteUIObj.SetActive(!isBuilding);
		m_UnderConstUIObj.SetActive(isBuilding);

		if (isBuilding)
		{
			UpdateConstructionProgress();
		}
		else
		{
			// The upgrade button shows only below max level, and the destroy button only when the
			// owner supplied a callback.
			m_BuildBtnObj.SetActive(!m_SelectedLandData.IsBuildingMaxLevel);
			m_DestroyBtnObj.SetActive(m_DestroyBtnClickCallBack != null);
		}
	}

	/// <summary>
	/// When finishing at once would cost more diamonds than the default threshold, the reduce-time
	/// button replaces the immediate one.
	/// </summary>
	private void UpdateConstructionProgress()
	{
		m_ProgressBar.value = m_SelectedLandData.ProgressValue;
		m_ProgressTimeLabel.text = m_SelectedLandData.GetTaskRemainingTime();

		// For example, with a threshold of 100: a need of 150 shows the reduce button with
		// TaskSecondsRedDiaCount, and a need of 80 shows the immediate button with 80.
		long needDiaCount = DM.Inst.UserInfoData.GetRequiredDiaCount(m_SelectedLandData.RemainingSeconds);
		bool isReduce = (DM.Inst.ManageData.TaskSecondsRedDefaultDiaCount < needDiaCount);

		m_ImmediateBtnObj.SetActive(!isReduce);
		m_ReduceBtnObj.SetActive(isReduce);
		if (isReduce)
			m_ReduceBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, DM.Inst.ManageData.TaskSecondsRedDiaCount);
		else
			m_ImmediateBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, needDiaCount);
	}

	private void OnBuildBtnClick()
	{
		CallBack(m_BuildBtnClickCallBack);
	}

	private void OnDestroyBtnClick()
	{
		CallBack(m_DestroyBtnClickCallBack);
	}

	private void OnImmediateBtnClick()
	{
		CallBack(m_ImmediateBtnClickCallBack);
	}

	private void OnReduceBtnClick()
	{
		CallBack(m_ReduceBtnClickCallBack);
	}

	private void OnCancelBtnClick()
	{
		CallBack(m_CancelBtnClickCallBack);
	}

	/// <summary>
	/// The sound plays only when there is a callback to run.
	/// </summary>
	private void CallBack(Action<BuildingData> callBack)
	{
		if (callBack == null)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The building is read at click time, so it is the land's current one.
		callBack(m_SelectedLandData.Building);
	}
}
