/*
 * Runs a two-frame hero profile popup: the left frame holds a main UI and the right frame a
 * contents UI, and both get the same territory and hero data. The caller sets CurrentTerritoryData
 * and SelectedHeroUnitData before loading; InitScripts passes them to the child UIs, and
 * LateLoadPopup subscribes to four territory update events that re-fetch the hero and refresh both
 * sides until DestroyPopup unsubscribes. Tab choices are stored at once but reach the frame only
 * after loading completes, when SetCommonFrameUIData builds the tab index maps.
 */
using UnityEngine;
using System.Collections.Generic;

using static GLEnum;

/// <summary>
/// Hero PC 프로파일 팝업 클래스
/// </summary>
public class HeroCardProfilePopup : TwinTabFramePopupBase
{
	#region - UI variables -

	GameObject m_MainUIObj;
	GameObject m_ContentsUIObj;

	#endregion - UI variables -

	/// <summary>
	/// Copied into the contents UI during InitScripts, so a change made after that has no effect
	/// there.
	/// </summary>
	public bool m_EnableAppendAction;
	
	#region - variables -

	//======================================================================================================
	#region - variables -

	HeroCardProfilePopupMainUI m_MainUI;
	HeroCardProfilePopupContentsUI m_ContentsUI;

	const float TAB_LEFT_WIDTH = 450f;
	const float TAB_LEFT_HEIGHT = 590f;
	const float TAB_RIGHT_WIDTH = 485f;

	TerritoryData m_CurrentTerritoryData;
	HeroUnitData m_SelectedHeroUnitData;

	/// <summary>
	/// Both default to Info in the constructor and are applied to the frame once the tab maps
	/// exist.
	/// </summary>
	HeroCardMainPopupType m_LeftActivatedTab;
	HeroCardPopupType m_RightActivatedTab;
	
	/// <summary>
	/// Map tab types to frame tab indices; filled in SetCommonFrameUIData.
	/// </summary>
	Dictionary<HeroCardMainPopupType, int> m_LeftTabIndexDict;
	Dictionary<HeroCardPopupType, int> m_RightTabIndexDict;

	#endregion - variables -

	#endregion - variables -
	//======================================================================================================
	#region - Constructors -

	public HeroCardProfilePopup()
	{
		m_CurrentTerritoryData = null;
		m_SelectedHeroUnitData = null;

		m_EnableAppendAction = false;
		m_IsShowItemUI = false;

		m_LeftActivatedTab = HeroCardMainPopupType.Info;
		m_LeftTabIndexDict = new Dictionary<HeroCardMainPopupType, int>();

		m_RightActivatedTab = HeroCardPopupType.Info;
		m_RightTabIndexDict = new Dictionary<HeroCardPopupType, int>();
	}


	#endregion - Constructors -
	//======================================================================================================
	#region - IPopup -

	public override void LoadPopup() 
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// The same territory object must stay set until DestroyPopup, which removes these handlers
		// from whatever m_CurrentTerritoryData holds at that point.
		m_CurrentTerritoryData.HeroDataUpdatedCallBack += ResetHeroData;
		m_CurrentTerritoryData.HeroItemDataUpdatedCallBack += ResetHeroData;
		m_CurrentTerritoryData.ArmUnitCountUpdatedCallBack += ResetHeroData;
		m_CurrentTerritoryData.HeroHealingDataUpdatedCallBack += ResetHeroData;

		base.LateLoadPopup();
	}

	/// <summary> 팝업을 삭제한다. </summary>
	public override void DestroyPopup()
	{
		m_CurrentTerritoryData.HeroDataUpdatedCallBack -= ResetHeroData;
		m_CurrentTerritoryData.HeroItemDataUpdatedCallBack -= ResetHeroData;
		m_CurrentTerritoryData.ArmUnitCountUpdatedCallBack -= ResetHeroData;
		m_CurrentTerritoryData.HeroHealingDataUpdatedCallBack -= ResetHeroData;

		base.DestroyPopup();
	}

	/// <summary> 팝업을 닫을 때 row 팝업들의 팝업을 닫음</summary>
	protected override void HidePopup()
	{
		// The main UI's popup is closed before the base hide; if InitScripts has not run, m_MainUI
		// is null and this step is skipped.
		if (m_MainUI != null)
		{
			m_MainUI.CloseThisPopup();
		}

        base.HidePopup();
    }

	#endregion - IPopup -
	//======================================================================================================
	#region - Properties -

	public TerritoryData CurrentTerritoryData
	{
		get { return m_CurrentTerritoryData; }
		set { m_CurrentTerritoryData = value; }
	}

	public HeroUnitData SelectedHeroUnitData
	{
		get { return m_SelectedHeroUnitData; }
		set { m_SelectedHeroUnitData = value; }
	}



	public void OnCardShowing(Vector3 popupPos)
	{
		SetPopupPos(popupPos);
	}


	/// <summary>
	/// Calls the base OnShowingEnd directly, so the override below that fills the contents UI does
	/// not run on this path.
	/// </summary>
	public void OnCardShowEnd()
	{
		base.OnShowingEnd ( );
	}


	public void UpdateContentsUI()
	{
		m_MainUI.UpdateUIData();
		m_ContentsUI.UpdateUIData();
	}

	/// <summary>
	/// Unlike UpdateContentsUI, leaves the left main UI untouched.
	/// </summary>
	public void UpdateOnlyContentsUI()
	{
		m_ContentsUI.UpdateUIData();
	}

	/// <summary>
	/// PC 프로파일 왼쪽 탭인 Main UI에 대한 탭 변경 처리
	/// </summary>
	public HeroCardMainPopupType LeftActiveTab
	{
		get { return m_LeftActivatedTab; }
		set
		{
			m_LeftActivatedTab = value;
			// Before loading completes only the value is stored, and SetCommonFrameUIData applies
			// it later; an unmapped type falls back to frame index 0 through TryGetValue.
			if (m_LoadPopupComplete)
			{
				int index = 0;
				m_LeftTabIndexDict.TryGetValue(m_LeftActivatedTab, out index);
				m_CommonFrameUI.LeftActiveTab = index;

				m_MainUI.ActiveTab = m_LeftActivatedTab;

				// Choosing the Item tab also switches the right side to Detail, but only the first
				// time, because ShowHeroItemUI keeps a flag.
				if (m_LeftActivatedTab == HeroCardMainPopupType.Item)
				{
					ShowHeroItemUI();
				}
			}
		}
	}
	/// <summary>
	/// PC 프로파일 오른쪽 탭인 ContentsUI에 대한 탭 변경 처리
	/// </summary>
	public HeroCardPopupType RightActiveTab
	{
		get { return m_RightActivatedTab; }
		set
		{
			m_RightActivatedTab = value;
			if (m_LoadPopupComplete)
			{
				int index = 0;
				m_RightTabIndexDict.TryGetValue(m_RightActivatedTab, out index);
				m_CommonFrameUI.RightActiveTab = index;

				m_ContentsUI.ActiveTab  = m_RightActivatedTab;
			}			
		}
	}

	#endregion - Properties -
	//======================================================================================================
	#region - UI methods -

	protected override void InitVariables()
	{
		base.InitVariables();

		// Both tabs get height 590, since the right height also uses TAB_LEFT_HEIGHT.
		m_LeftTabWidth = TAB_LEFT_WIDTH;
		m_RightTabWidth = TAB_RIGHT_WIDTH;

		m_LeftTabHeight = TAB_LEFT_HEIGHT;
		m_RightTabHeight = TAB_LEFT_HEIGHT;
	}

	/// <summary> 팝업의 UI Game Object를 찾는다.
	/// InitVariables() -> FindGameObjects() -> InitScripts()순서. 
	/// </summary>
	protected override void FindGameObjects()
	{
		//LoadPopup
		m_PopupRootObj = GameObject.Instantiate(Resources.Load("Prefabs/Popup/HeroCardProfilePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_MainUIObj = m_PopupPanelObj.transform.Find("MainUI").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		// Added before the base call so the base class sees both tab objects.
		m_LeftTabObjs.Add(m_MainUIObj);
		m_RightTabObjs.Add(m_ContentsUIObj);

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_MainUI = m_MainUIObj.AddComponent<HeroCardProfilePopupMainUI>();
		m_MainUI.m_HeroCardProfilePopup = this;
		m_MainUI.m_PopupPanel = m_PopupPanel;
		m_MainUI.m_TerritoryData = m_CurrentTerritoryData;
		m_MainUI.m_UnitData = m_SelectedHeroUnitData;

		m_ContentsUI = m_ContentsUIObj.AddComponent<HeroCardProfilePopupContentsUI>();
		m_ContentsUI.m_HeroCardProfilePopup = this;
		m_ContentsUI.m_HeroCardProfilePopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_CurrentTerritoryData;
		m_ContentsUI.m_UnitData = m_SelectedHeroUnitData;
		m_ContentsUI.m_PopupWidth = m_RightTabWidth;
		m_ContentsUI.m_PopupHeight = m_RightTabHeight;
		m_ContentsUI.m_EnableAppendAction = m_EnableAppendAction;

		base.InitScripts();
	}

	/// <summary>
	/// 팝업 프레임 UI에 대한 데이터 설정
	/// </summary>
	protected override void SetCommonFrameUIData()
	{
		// Tab i maps to enum value i, so left values 0 and 1 and right values 0 to 2 must match
		// the title order; Dictionary.Add throws on a repeated key, so this can run only once per
		// popup.
		int count = 2;
		string[] tabStrings = new string[count];
		for (int i = 0; i < count; i++)
		{
			tabStrings[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(PopupType.HeroCardProfileMainPopup, i);
			m_LeftTabIndexDict.Add((HeroCardMainPopupType)i, i);
		}
		m_CommonFrameUI.LeftTabTitles = tabStrings;
		// Re-applies the tab stored before loading; None leaves the frame's default selection.
		if (m_LeftActivatedTab != HeroCardMainPopupType.None)
			LeftActiveTab = m_LeftActivatedTab;

		count = 3;
		tabStrings = new string[count];
		for (int i = 0; i < count; i++)
		{
			tabStrings[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(PopupType.HeroCardProfilePopup, i);
			m_RightTabIndexDict.Add((HeroCardPopupType)i, i);
		}
		m_CommonFrameUI.RightTabTitles = tabStrings;
		if (m_RightActivatedTab != HeroCardPopupType.None)
			RightActiveTab = m_RightActivatedTab;
	}

	/// <summary> 팝업 왼쪽 프레임 UI탭 버튼 클릭처리 </summary>
	protected override void OnLeftTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		// Reverse lookup from frame index to tab type; an index with no entry changes nothing
		// beyond playing the sound.
		foreach (HeroCardMainPopupType tabType in m_LeftTabIndexDict.Keys)
		{
			if (m_LeftTabIndexDict[tabType] == index)
			{
				LeftActiveTab = tabType;
				break;
			}
		}
	}

	/// <summary> 팝업 오른쪽 프레임 UI탭 버튼 클릭처리 </summary>
	protected override void OnRightTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		foreach (HeroCardPopupType tabType in m_RightTabIndexDict.Keys)
		{
			if (m_RightTabIndexDict[tabType] == index)
			{
				RightActiveTab = tabType;
				break;
			}
		}
	}

	/// <summary>
	/// 팝업의 Showing이 완료되었을 때 처리
	/// </summary>
	protected override void OnShowingEnd()
	{
		// Fills the contents UI when showing ends, before the base handling.
		m_ContentsUI.SetUIContents();

		base.OnShowingEnd();
	}

	/// <summary>
	/// Hero 데이터에 Update가 있을 때 UI도 갱신
	/// </summary>
	void ResetHeroData()
	{
		// Only territory heroes are refreshed: the hero is re-fetched by HiredID so both child UIs
		// get the latest instance, and if it is no longer found, the old data stays shown.
		if (m_SelectedHeroUnitData is TerritoryHeroData)
		{
			TerritoryHeroData selectedUnitData = m_SelectedHeroUnitData as TerritoryHeroData;

			TerritoryHeroData heroData = m_CurrentTerritoryData.GetHeroData(selectedUnitData.HiredID);

			if (heroData != null)
			{
				m_SelectedHeroUnitData = heroData;
				m_ContentsUI.m_UnitData = m_SelectedHeroUnitData;
				m_MainUI.m_UnitData = m_SelectedHeroUnitData;

				m_MainUI.UpdateUIData();
				m_ContentsUI.SetUIContents();
			}
		}
	}

	#endregion - UI methods -
	//======================================================================================================
	#region - Public methods -

	bool m_IsShowItemUI = false;

	public void ShowHeroItemUI()
	{
		// 중복실행 방지
		if (m_IsShowItemUI) return;

		// Sets the flag after the tab change, so any later Item selection leaves the right tab as
		// the user left it.
		RightActiveTab = HeroCardPopupType.Detail;

		m_IsShowItemUI = true;
	}

	#endregion - Public methods -
}
