/*
 * Sets up the popup for drilling or recruiting one unit type and reports the result back through a
 * callback when the popup is torn down. Callers set the data properties before loading.
 * InitScripts copies them into the contents component added to the prefab's ContentsUI object.
 * LateLoadPopup subscribes the contents refresh to the corps territory's unit-count event, and
 * DestroyPopup removes it. OnDrillClick only records the choice and hides the popup, and
 * DestroyPopup delivers the recorded choice to the callback.
 */
using UnityEngine;
using System;

public class ArmUnitDrillPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 640f;
	private const float POPUP_HEIGHT = 600f;

	private GameObject m_ContentsUIObj = null;
	private ArmUnitDrillPopupContentsUI m_ContentsUI = null;

	private Action<bool, long> m_ArmUnitDrillCallBack;
	private TerritoryData m_CurrTerritoryData;
	private TerritoryData m_CorpsTerritoryData;
	private ArmUnitData m_ArmUnitData;
	private bool m_IsMercenary;
	private bool m_IsDrill;
	/// <summary>
	/// These start as false and 0, so closing without OnDrillClick reports (false, 0).
	/// </summary>
	private long m_DrillCount;

	public Action<bool, long> ArmUnitDrillCallBack
	{
		get { return m_ArmUnitDrillCallBack; }
		set { m_ArmUnitDrillCallBack = value; }
	}
	
	public TerritoryData CurrTerritoryData
	{
		get { return m_CurrTerritoryData; }
		set { m_CurrTerritoryData = value; }
	}

	public TerritoryData CorpsTerritoryData
	{
		get { return m_CorpsTerritoryData; }
		set { m_CorpsTerritoryData = value; }
	}

	public ArmUnitData ArmUnitData
	{
		get { return m_ArmUnitData; }
		set { m_ArmUnitData = value; }
	}

	public bool IsMercenary
	{
		get { return m_IsMercenary; }
		set { m_IsMercenary = value; }
	}

	public ArmUnitDrillPopup()
	{
		m_ArmUnitDrillCallBack = null;
		m_CurrTerritoryData = null;
		m_CorpsTerritoryData = null;
		m_ArmUnitData = null;

		m_IsMercenary = false;

		m_IsDrill = false;
		m_DrillCount = 0;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// m_ContentsUI is dereferenced here, so InitScripts must have run before this call.
		m_CorpsTerritoryData.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateUIData;
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		if (m_ArmUnitDrillCallBack != null)
		{
			m_ArmUnitDrillCallBack(m_IsDrill, m_DrillCount);
			// The callback is cleared after firing, so a repeated DestroyPopup does not report
			// twice.
			m_ArmUnitDrillCallBack = null;
		}

		// Removes the handler added in LateLoadPopup, so the territory no longer refreshes a
		// destroyed UI.
		m_CorpsTerritoryData.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateUIData;
		base.DestroyPopup();
	}

	public void OnDrillClick(bool isDrill, long count)
	{
		m_IsDrill = isDrill;
		m_DrillCount = count;
		// Results are only stored here and are reported when DestroyPopup runs.
		HidePopup();
	}

	protected override void InitVariables()
	{
		base.InitVariables();
		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ArmUnitDrillPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		// The root and panel objects are assigned before the base lookup, which expects them to be
		// set.
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<ArmUnitDrillPopupContentsUI>();
		m_ContentsUI.m_DrillPopup = this;
		m_ContentsUI.m_ArmUnitDrillPopupPanel = m_PopupPanel;
		m_ContentsUI.m_CurrTerritoryData = m_CurrTerritoryData;
		m_ContentsUI.m_CorpsTerritoryData = m_CorpsTerritoryData;
		m_ContentsUI.m_UnitData = m_ArmUnitData;
		m_ContentsUI.m_IsMercenary = m_IsMercenary;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		// Mercenary mode only changes the title here; the flag also reaches the contents UI.
		m_CommonFrameUI.Title = m_IsMercenary ? GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MercenaryRecruitPopup) : GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ArmUnitDrillPopup);
	}
}
