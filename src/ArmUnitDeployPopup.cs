/*
 * Hosts the unit deploy popup. The caller sets the territory, unit, temp corps and hero through
 * the properties before loading, and InitScripts hands them to an ArmUnitDeployPopupContentsUI on
 * the prefab's ContentsUI object. While the popup is open, the contents UI refreshes whenever the
 * territory reports changed unit counts. OnDeployClick records the choice and hides the popup, and
 * DestroyPopup then reports it once through ArmUnitDeployCallBack.
 */
using System;
using UnityEngine;

// 중대 배치 팝업 UI 클래스
public class ArmUnitDeployPopup : MiniFramePopupBase
{
	// 팝업 사이즈 상수
	private const float POPUP_WIDTH = 620.0f;
	private const float POPUP_HEIGHT = 600.0f;

	// 멤버 변수
	private GameObject m_ContentsUIObj = null;

	private ArmUnitDeployPopupContentsUI m_ContentsUI = null;
    private Action<bool, ArmUnitData, long> m_ArmUnitDeployCallBack = null;

    private TerritoryData m_CurrTerritoryData = null;
	private ArmUnitData m_SelectedArmUnitData = null;
	private ArmCorpsTempData m_TempArmCorpsData = null;
	private TerritoryHeroData m_SelectedHeroData = null;

	/// <summary>
	/// These stay false and 0 unless OnDeployClick runs, so closing any other way reports no
	/// deployment.
	/// </summary>
	private bool m_IsDeploy = false;
	private long m_DeployCount = 0;

#region 프로퍼티
    // 배치 콜백 프로퍼티
    public Action<bool, ArmUnitData, long> ArmUnitDeployCallBack {
		get { return m_ArmUnitDeployCallBack; }
		set { m_ArmUnitDeployCallBack = value; }
	}

	// 거점 데이터 프로퍼티
	public TerritoryData CurrTerritoryData {
		get { return m_CurrTerritoryData; }
		set { m_CurrTerritoryData = value; }
	}

	// 중대 데이터 프로퍼티
	public ArmUnitData SelectedArmUnitData {
		get { return m_SelectedArmUnitData; }
		set { m_SelectedArmUnitData = value; }
	}

	// 임시 부대 데이터 프로퍼티
	public ArmCorpsTempData TempArmCorpsData {
		get { return m_TempArmCorpsData; }
		set { m_TempArmCorpsData = value; }
	}

	// 영웅 데이터 프로퍼티
	public TerritoryHeroData SelectedHeroData {
		get { return m_SelectedHeroData; }
		set { m_SelectedHeroData = value; }
	}
#endregion

	// 팝업 UI를 로딩한다
	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	// 팝업 UI 로딩이 완료된 후처리
	public override void LateLoadPopup()
	{
		// Subscribes after loading, since m_ContentsUI only exists once InitScripts has run;
		// DestroyPopup removes the same handler.
		m_CurrTerritoryData.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateUIData;
		base.LateLoadPopup();
	}

	// 중대 배치 팝업을 닫는다
	public override void DestroyPopup()
	{
		// 콜백 호출응 한다
		if (m_ArmUnitDeployCallBack != null) {
			// The callback is cleared after one call, so a second DestroyPopup does not report
			// again.
			m_ArmUnitDeployCallBack(m_IsDeploy, m_SelectedArmUnitData, m_DeployCount);
			m_ArmUnitDeployCallBack = null;
		}

		m_CurrTerritoryData.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateUIData;
		base.DestroyPopup();
	}

	// 배치 클릭
	public void OnDeployClick(bool isDeploy, long count)
	{
		m_IsDeploy = isDeploy;
		m_DeployCount = count;

		HidePopup();
	}

	// 멤버 변수 초기화
	protected override void InitVariables()
	{
		base.InitVariables();

		// The fixed frame size is stored in the base fields used for the frame layout.
		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	// 게임 오브젝트들을 초기화 한다
	protected override void FindGameObjects()
	{
		// The prefab instance and its panel must exist before base.FindGameObjects runs, which is
		// why the base call comes last.
		m_PopupRootObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/ArmUnitDeployPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	// 스크립트들을 초기화 한다
	protected override void InitScripts()
	{
		// Data is copied from the properties here, so they must be set before the popup loads.
		m_ContentsUI = m_ContentsUIObj.AddComponent<ArmUnitDeployPopupContentsUI>();

		m_ContentsUI.m_DeployPopup = this;
		m_ContentsUI.m_ArmUnitDeployPopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_CurrTerritoryData;
		m_ContentsUI.m_ArmUnitData = m_SelectedArmUnitData;
		m_ContentsUI.m_TempArmCorpsData = m_TempArmCorpsData;
		m_ContentsUI.m_HeroData = m_SelectedHeroData;

		base.InitScripts();
	}

	// 기본 UI 데이터를 세팅한다
	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ArmUnitDeployPopup);
	}
}
