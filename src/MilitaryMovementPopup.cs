using System.Collections.Generic;
using UnityEngine;

// 내 움직임 팝업.
public class MilitaryMovementPopup : TabbedFramePopupBase
{
	// 내 움직임 팝업 컨텐츠 게임오브젝트.
	private GameObject m_ContentsUIObj;
	// 내 움직임 팝업 컨텐츠 유아이.
	private MilitaryMovementPopupContentsUI m_ContentsUI;
	// 활성화 탭 타입.
	private GLEnum.MilitaryMovementType m_ActivatedTab;
	// 탭 인덱스 딕셔너리.
	private Dictionary<GLEnum.MilitaryMovementType, int> m_TabIndexDict;
	// 영지, 테리토리 데이터.
	// 행동 정보 갱신 콜백에 사용.
	private TerritoryData m_TerritoryData;
	/// <summary>
	/// Defaults to -1 and is not read in this class.
	/// </summary>
	public long m_MoveHiredID = -1;
	////////////////////////////////////////////////////////////////
	// 생성자.
	public MilitaryMovementPopup()
	{
		m_ActivatedTab = GLEnum.MilitaryMovementType.None;
		m_TabIndexDict = new Dictionary<GLEnum.MilitaryMovementType, int>();
		// Captured at construction, so the popup keeps the territory that was current when it
		// opened.
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}

	////////////////////////////////////////////////////////////////
	// Public 메소드.
	////////////////////////////////////////////////////////////////

	// 팝업 로드.
	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	// 팝업 로드 이후 가능한 로드 작업.
	public override void LateLoadPopup()
	{
		// Subscribed after load because m_ContentsUI exists only after InitScripts. The matching
		// unsubscribe is in DestroyPopup.
		m_TerritoryData.UserInfoData.ActionDataUpdatedCallBack += m_ContentsUI.UpdateMilitaryMovementList;
		base.LateLoadPopup();
	}

	// 팝업 파괴.
	public override void DestroyPopup()
	{
		m_TerritoryData.UserInfoData.ActionDataUpdatedCallBack -= m_ContentsUI.UpdateMilitaryMovementList;
		base.DestroyPopup();
	}

	// 활성화 탭.
	public GLEnum.MilitaryMovementType ActiveTab
	{
		get
		{
			return m_ActivatedTab;
		}
		set
		{
			m_ActivatedTab = value;
			// The choice is saved to config even before load completes. The frame and contents are
			// updated only after load.
			DM.Inst.ConfigData.LastMilitaryMovementTab = m_ActivatedTab;

			if (m_LoadPopupComplete == true)
			{
				int tabIndex = 0;
				// An unknown type leaves tabIndex at 0, so the first tab is selected.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);
				m_CommonFrameUI.ActiveTab = tabIndex;
				m_ContentsUI.ActiveTab = m_ActivatedTab;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.MilitaryMovementPopup, (int)m_ActivatedTab);
			}
		}
	}

	////////////////////////////////////////////////////////////////
	// Private 메소드.
	////////////////////////////////////////////////////////////////

	protected override void FindGameObjects()
	{
		// 팝업 루트.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/MilitaryMovementPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		// 팝업 패널 오브젝트.
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		// 내 움직임 컨텐츠 UI.
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// 내 움직임 컨텐츠 UI 초기화.
		m_ContentsUI = m_ContentsUIObj.AddComponent<MilitaryMovementPopupContentsUI>();
		m_ContentsUI.m_MilitaryPopup = this;
		// The popup and panel references are assigned before the base InitScripts runs.
		m_ContentsUI.m_MilitaryPopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		// 타이틀.
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MilitaryMovementPopup);
		// 팁.
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.MilitaryMovementPopup, 0);
		// 팁 공간.
		m_CommonFrameUI.TipSpace = 260f;

		// 상단 탭 타이틀.
		int tabCount = 4;
		string[] tabTitles = new string[tabCount];

		for (int i = 0; i < tabCount; i++)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.MilitaryMovementPopup, i);
			// Add throws if this method runs twice, because the keys would repeat.
			m_TabIndexDict.Add((GLEnum.MilitaryMovementType)i, i);
		}

		m_CommonFrameUI.TabTitles = tabTitles;

		// A tab chosen before load, which only stored the value, is applied here once the frame
		// exists.
		if (m_ActivatedTab != GLEnum.MilitaryMovementType.None)
		{
			// 상단 탭 활성화.
			ActiveTab = m_ActivatedTab;
		}
	}

	// 상단 탭 클릭 이벤트.
	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// 상단 탭 활성화.
		foreach (GLEnum.MilitaryMovementType key in m_TabIndexDict.Keys)
		{
			// This is a reverse lookup from index to type. If no key matches, the active tab is
			// left unchanged.
			if (m_TabIndexDict[key] == index)
			{
				ActiveTab = key;
				break;
			}
		}
	}
}
