using UnityEngine;

/// <summary>
/// Small popup showing one troop type's profile and details; where a delete type is given it also
/// lets the user dismiss troops. Refreshes when the territory's troop counts change.
/// </summary>
public class ArmUnitProfilePopup : MiniFramePopupBase
{
	private GameObject m_ContentsUIObj = null;
	private ArmUnitProfilePopupContentsUI m_ContentsUI = null;

	/// <summary>
	/// Set before loading: InitScripts copies them into the contents and LateLoadPopup subscribes
	/// on the territory.
	/// </summary>
	private TerritoryData m_CurrentTerritoryData = null;
	private ArmUnitData m_SelectedArmUnitData = null;
	private IArmCorpsData m_ArmCorpsData = null;
	private long m_AdditionalCount = 0;
	private GLEnum.ArmUnitDeleteType m_ArmUnitDeleteType;

	public override void LateLoadPopup()
	{
		if (m_CurrentTerritoryData != null)
		{
			m_CurrentTerritoryData.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateUIData;
		}

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		if (m_CurrentTerritoryData != null)
		{
			m_CurrentTerritoryData.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateUIData;
		}

		base.DestroyPopup();
	}

	public TerritoryData CurrentTerritoryData { get { return m_CurrentTerritoryData; } set { m_CurrentTerritoryData = value; } }
	public ArmUnitData SelectedArmUnitData { get { return m_SelectedArmUnitData; } set { m_SelectedArmUnitData = value; } }
	public IArmCorpsData ArmCorpsData { get { return m_ArmCorpsData; } set { m_ArmCorpsData = value; } }
	public long AdditionalCount { get { return m_AdditionalCount; } set { m_AdditionalCount = value; } }
	public GLEnum.ArmUnitDeleteType ArmUnitDeleteType { get { return m_ArmUnitDeleteType; } set { m_ArmUnitDeleteType = value; } }

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ArmUnitProfilePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<ArmUnitProfilePopupContentsUI>();
		m_ContentsUI.m_ArmUnitProfilePopup = this;
		m_ContentsUI.m_TerritoryData = m_CurrentTerritoryData;
		m_ContentsUI.m_UnitData = m_SelectedArmUnitData;
		m_ContentsUI.m_ArmCorpsData = m_ArmCorpsData;
		m_ContentsUI.m_AdditionalCount = m_AdditionalCount;
		m_ContentsUI.m_ArmUnitDeleteType = m_ArmUnitDeleteType;
		m_ContentsUI.m_PopupWidth = m_PopupWidth;
		m_ContentsUI.m_PopupHeight = m_PopupHeight;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ArmUnitProfilePopup);
	}
}
