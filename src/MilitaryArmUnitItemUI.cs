/*
 * Puts a shared arm-unit profile widget under this item's "ProfileUI" child and feeds it this
 * item's territory, unit and corps data. Start runs once: it loads the widget, attaches a
 * PopupCommonArmUnitProfileUI to it, copies the public fields into it, and picks the click
 * handler. Because the fields are copied only then, callers must fill them before Start. Later
 * changes reach the widget through ResetArmCorpsData and UpdateItemUIState.
 */
using System;
using UnityEngine;

[AddComponentMenu("Project/Popup/MilitaryPopup/MilitaryArmUnitItemUI")]
public class MilitaryArmUnitItemUI : MonoBehaviour
{
	// prop
	public TerritoryData				m_TerritoryData				= null;
	public ArmUnitData					m_ArmUnitData				= null;
	public IArmCorpsData				m_ArmCorpsData				= null;
	public IArmCorpsData				m_TempArmCorpsData			= null;
	public Action<TerritoryData, ArmUnitData, IArmCorpsData, long> m_ArmUnitProfileClickCallBack = null;

	private GameObject					m_ArmUnitProfileParentObj 	= null;
	private GameObject					m_ArmUnitProfileUIObj		= null;

	// Script
	private PopupCommonArmUnitProfileUI		m_ArmUnitProfileUI			= null;


	// Function
	void Start()
	{
		FindGameObject();
		InitScripts();
		SetUIData();
	}

	#region UpdateItemUIState()
	public void UpdateItemUIState()
	{
		if (this.m_ArmUnitData != null)
		{
			// The count is recomputed here because m_TempArmCorpsData or m_ArmCorpsData may have
			// changed since Start copied it.
			this.m_ArmUnitProfileUI.m_AdditionalCount = GetAdditionalCount();
			this.m_ArmUnitProfileUI.UpdateUIData();
		}
	}
	#endregion

	#region ResetArmCorpsData()
	public void ResetArmCorpsData(IArmCorpsData armCorpsData)
	{
		// The widget's copy is updated only if Start has already created it; before that,
		// InitScripts picks up the new value.
		this.m_ArmCorpsData = armCorpsData;

		if (this.m_ArmUnitProfileUI != null)
		{
			this.m_ArmUnitProfileUI.m_ArmCorpsData = this.m_ArmCorpsData;
		}
	}
	#endregion

	#region FindGameObject()
	private void FindGameObject()
	{
		this.m_ArmUnitProfileParentObj	= this.transform.Find("ProfileUI").gameObject;
        this.m_ArmUnitProfileUIObj		= GL.Inst.LoadCommonArmUnitProfileUI(this.m_ArmUnitProfileParentObj);
	}
	#endregion

	#region InitScripts()
	private void InitScripts()
	{
		// The object is deactivated so the added component's Awake and OnEnable run only after its
		// fields are filled, when the object is activated again below.
		this.m_ArmUnitProfileUIObj.SetActive(false);
		this.m_ArmUnitProfileUI											= this.m_ArmUnitProfileUIObj.AddComponent<PopupCommonArmUnitProfileUI>();
		this.m_ArmUnitProfileUI.m_TerritoryData							= this.m_TerritoryData;
		this.m_ArmUnitProfileUI.m_ArmUnitData							= this.m_ArmUnitData;
		this.m_ArmUnitProfileUI.m_ArmCorpsData							= this.m_ArmCorpsData;

		this.m_ArmUnitProfileUI.m_AdditionalCount					= GetAdditionalCount();

		// With no caller callback, a click falls back to the widget's own ShowProfilePopup.
		if (this.m_ArmUnitProfileClickCallBack == null)
		{
			this.m_ArmUnitProfileUI.m_ProfileClickCallBack				= this.m_ArmUnitProfileUI.ShowProfilePopup;
		}
		else
		{
			this.m_ArmUnitProfileUI.m_ProfileClickCallBack				= this.m_ArmUnitProfileClickCallBack;
		}
		this.m_ArmUnitProfileUIObj.SetActive(true);
	}
	#endregion

	#region GetAdditionalCount()
	/// <summary>
	/// Returns 0 unless both the unit and the temporary corps are set. The temporary corps' count
	/// for this unit type is negated when the current corps is a TerritoryData. For example, a
	/// temporary count of 5 gives -5 for a territory corps and 5 otherwise.
	/// </summary>
	private long GetAdditionalCount()
	{
		if (this.m_ArmUnitData == null || this.m_TempArmCorpsData == null)
		{
			return 0;
		}
		long tempCount = this.m_TempArmCorpsData.GetArmUnitCount(this.m_ArmUnitData.UnitType);
		return (this.m_ArmCorpsData is TerritoryData) ? -tempCount : tempCount;
	}
	#endregion

	#region SetUIData()
	private void SetUIData()
	{
		if (this.m_ArmUnitData == null)
		{
		}
	}
	#endregion
}
