/*
 * Lets the player move army units between a territory's pool and a selected hero, then sends the
 * result to the server. Start locates fixed child objects, attaches scripts and button handlers,
 * sizes the panels to the screen width, and builds two item lists: a wrapping grid of the
 * territory's remaining units and a single row of the hero's units. Every edit goes into one
 * shared ArmCorpsTempData of signed per-type changes, where a positive count moves units to the
 * hero and a negative one returns them. The item UIs, the profile and the child popups all receive
 * that same object, and every rebuild derives both lists from the stored counts plus these
 * changes. OK sends the hero's resulting counts, and m_SendData blocks rebuilds until the server
 * replies.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/MilitaryCorpsPopup/MilitaryCorpsPopupContentsUI")]
public class MilitaryCorpsPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Owner popup; it is closed on OK with no pending changes, or after a successful deploy reply.
	/// </summary>
	public MilitaryCorpsPopup		m_MilitaryCorpsPopup;
	/// <summary>
	/// Base depth for the two item panels, which are placed one and two levels above it.
	/// </summary>
	public UIPanel					m_MilitaryCorpsPopupPanel;

	/// <summary>
	/// Must be assigned before Start runs, because Start reads corps data from it and copies it
	/// into the temp data.
	/// </summary>
	public TerritoryData			m_TerritoryData;		// 현재 보고 있는 Territory data.
	/// <summary>
	/// Must be assigned before Start; its HiredID is used for the corps lookup and the permission
	/// check. ResetHeroData can replace it with a fresh instance.
	/// </summary>
	public TerritoryHeroData		m_SelectedHeroData;		// 선택된 Hero의 데이터

	// MilitaryCorpsPopup이 보유하던 UI objects
	GameObject						m_ArmUnitUIObj;
	GameObject						m_ArmUnitItemPanelObj;
	GameObject						m_ArmUnitItemPanelBGSpriteObj;
	GameObject						m_ArmUnitItemSrcObj;
	GameObject						m_ArmUnitItemBGSpriteObj;
	GameObject						m_ArmUnitScrollBarUIObj;
	GameObject						m_MessageUIObj;
	GameObject						m_MessageBGSpriteObj;
	GameObject						m_MessageLabelObj;
	GameObject						m_HeroProfileUIObj;
	GameObject						m_HeroProfileBGSpriteObj;
	GameObject						m_HeroArmItemUIObj;
	GameObject						m_HeroArmItemTitleLabelObj;
	GameObject						m_HeroArmItemPanelObj;
	GameObject						m_HeroArmItemPanelBGSpriteObj;
	GameObject						m_HeroArmItemSrcObj;
	GameObject						m_HeroArmItemBGSpriteObj;
	GameObject						m_HeroArmMessageLabelObj;
	GameObject						m_ButtonUIObj;
	GameObject						m_AllSetBtnObj;
	GameObject						m_AllSetBtnLabelObj;
	GameObject						m_ReleaseBtnObj;
	GameObject						m_ReleaseBtnLabelObj;
	GameObject						m_OKBtnObj;
	GameObject						m_OKBtnLabelObj;
	GameObject						m_CreateBtnObj;
	GameObject						m_CreateBtnLabelObj;
	GameObject						m_ChangeBtnObj;
	GameObject						m_ChangeBtnLabelObj;
	GameObject						m_SaveBtnObj;
	GameObject						m_SaveBtnLabelObj;
	GameObject						m_ListBtnObj;
	GameObject						m_ListBtnLabelObj;

	UIPanel							m_ArmUnitItemPanel;
	UISprite						m_ArmUnitItemPanelBGSprite;
	UIScrollView					m_ArmUnitItemDraggablePanel;
	BoxCollider						m_ArmUnitItemBGBoxCollider;
	UILabel							m_HeroArmMessageLabel;

	UISprite						m_MessageBGSprite;
	UILabel							m_MessageLabel;

	UISprite						m_HeroProfileBGSprite;
	UILabel							m_HeroArmItemTitleLabel;
	UIPanel							m_HeroArmItemPanel;
	UISprite						m_HeroArmItemPanelBGSprite;
	UIScrollView					m_HeroArmItemDraggablePanel;
	BoxCollider						m_HeroArmItemBGBoxCollider;

	UILabel							m_AllSetBtnLabel;
	UILabel							m_ReleaseBtnLabel;
	UILabel							m_OKBtnLabel;
	UILabel							m_SaveBtnLabel;
	UILabel							m_ListBtnLabel;
	UILabel							m_CreateBtnLabel;
	UILabel							m_ChangeBtnLabel;

	/// <summary>
	/// Rebuilt from scratch on every refresh. Trailing empty placeholder cells are also stored
	/// here.
	/// </summary>
	List<MilitaryArmUnitItemUI>		m_ArmUnitItemUIList;	// ArmUnitItemPanel에 표시되는 item UI. Index는 화면상의 순서를 의미하지는 않는다.
	List<MilitaryArmUnitItemUI>		m_HeroArmItemUIList;	// ArmItemPanel에 표시되는 item UI. Index는 화면상의 순서를 의미하지는 않는다.

	MilitaryCorpsHeroProfileUI		m_HeroProfileUI;		// Hero profile UI
	/// <summary>
	/// Per-type signed deltas shared by reference with the profile, the item UIs and the popups.
	/// For example, +4 means four units leave the territory pool for the hero, and -3 means three
	/// return to the pool.
	/// </summary>
	ArmCorpsTempData				m_TempArmCorpsData;		// ArmUnit의 조작(이동 및 분실/충원)에 의해 데이터 변경이 일어났을 때 사용되는 데이터
	/// <summary>
	/// Set just before the deploy request and cleared in its callback. While it is set,
	/// UpdateUIStates discards pending changes instead of rebuilding.
	/// </summary>
	bool							m_SendData;				// 패킷 전송을 게시하여 입력을 막기 위해 사용한다.
	/// <summary>
	/// A corps only counts as existing when this is non-null and its MasterHiredID is not -1.
	/// </summary>
	HeroCorpsData					m_HeroCorpsData;		// 선택된 Hero가 소속된 코ㄹ스의 데이터, 소속된 코르스가 없다면 null이다.
	/// <summary>
	/// If loading the saved presets fails, the stored data is cleared and an empty preset set is
	/// used.
	/// </summary>
	ArmPresetData					m_ArmPresetData;		// ArmUnit Deploy tabel을 local data로 저장하고 불러올 수 있는 데이터
	/// <summary>
	/// Computed once in InitScripts. It controls whether AllSet and Release are shown, and whether
	/// deploy results are accepted.
	/// </summary>
	bool							m_CanArmSet;			// 현재 Hero가 아미스팅을 할 수 있는지 여부

#region MonoBehaviour Functions
	/// <summary>
	/// The order matters. The temp data must exist before InitScripts hands it to the profile.
	/// FindGameObjects must run before any method that touches the UI. DoStretch must run before
	/// the grid is built, because the column count comes from the stretched clip width.
	/// </summary>
	void Start()
	{
		m_ArmUnitItemUIList = new List<MilitaryArmUnitItemUI>();
		m_HeroArmItemUIList = new List<MilitaryArmUnitItemUI>();

		m_TempArmCorpsData = new ArmCorpsTempData();
		m_TempArmCorpsData.Territory = m_TerritoryData;
		m_SendData = false;

		m_CanArmSet = false;

		m_ArmPresetData = DM.Inst.ConfigData.LoadArmPresetData<ArmPresetData>();
		if (m_ArmPresetData == null)
		{
			DM.Inst.ConfigData.ClearArmPresetData();
			m_ArmPresetData = new ArmPresetData();
		}

		m_HeroCorpsData = m_TerritoryData.GetHeroCorpsData(m_SelectedHeroData.HiredID);

		FindGameObjects();
		InitScripts();
		DoStretch();
		SetUIData();
		ClearArmUnitListItem();
		SetArmUnitListItem();
		ClearHeroArmListItem();
		SetHeroArmListItem();
	}
#endregion

#region Utility functions
	// Popup이 닫힐 때 서버로 deploy data를 전송할 지 여부
	public bool IsChangeData()
	{
		// True when the temp data holds any type entry, whatever its count.
		return m_TempArmCorpsData.GetArmUnitList().Count > 0 ? true : false;
	}
#endregion

#region Update functions
	/// <summary>
	/// Re-reads the hero's corps so the Change/Create buttons match it. It also drops every pending
	/// change before rebuilding, so any unsent edits are lost.
	/// </summary>
	public void UpdateUIData()
	{
		// The hero's corps is fetched again here because it may have been created or edited since
		// the popup opened.
		m_HeroCorpsData = m_TerritoryData.GetHeroCorpsData(m_SelectedHeroData.HiredID);
		bool hasCorps = (m_HeroCorpsData != null && m_HeroCorpsData.MasterHiredID != -1);
		m_ChangeBtnObj.SetActive(hasCorps);
		m_CreateBtnObj.SetActive(!hasCorps && m_TerritoryData.CanCreateCorps());

		m_TempArmCorpsData.ClearArmUnitList();

		UpdateUIStates();
	}

	// Hero 정보를 변경하고 스킬 및 버프 체크까지 끝마친 뒤에 호출되어야 함
	public void ResetHeroData()
	{
		// Hero 정보 변경 시 변경된 정보들을 다시 적용
		if (m_SelectedHeroData == null)
		{
			return;
		}

		// Looks the hero up again by HiredID so the profile and hero items bind to the current
		// instance. If the ID is no longer in the dictionary, nothing changes.
		Dictionary<long, TerritoryHeroData> territoryHeroDataDict = m_TerritoryData.GetTerritoryHeroDataDict(false);
		if (territoryHeroDataDict.ContainsKey(m_SelectedHeroData.HiredID) == true)
		{
			m_SelectedHeroData = territoryHeroDataDict[m_SelectedHeroData.HiredID];
			m_HeroProfileUI.ResetHeroData(m_SelectedHeroData);
			foreach (MilitaryArmUnitItemUI item in m_HeroArmItemUIList)
			{
				item.ResetArmCorpsData(m_SelectedHeroData);
			}
		}
	}

	public void UpdateUIStates()
	{
		// A deploy request is in flight, so pending changes are discarded and the lists are left
		// as they are.
		if (m_SendData == true)
		{
			m_TempArmCorpsData.ClearArmUnitList();
			return;
		}

		// 프로파일의 수치 변경 사항을  다시 갱신
		if (m_HeroProfileUI != null)
		{
			m_HeroProfileUI.UpdateUIState();
		}
		// Both lists are destroyed and rebuilt, not updated in place. Each one recomputes its
		// counts from the stored data plus the temp deltas.
		ClearArmUnitListItem();
		SetArmUnitListItem();
		ClearHeroArmListItem();
		SetHeroArmListItem();
	}

	/// <summary>
	/// Refreshes only the profile figures; the item lists are left untouched.
	/// </summary>
	public void UpdateUIState(long heroHiredID)
	{
		if (m_HeroProfileUI != null)
		{
			m_HeroProfileUI.UpdateUIState();
		}
	}
#endregion

#region Initialize functions
	//@brief	Popup에서 사용되는 UI objects들을 가져온다.
	void FindGameObjects()
	{
		// These are fixed hierarchy paths. If any segment is missing, Find returns null and
		// reading .gameObject throws.
		m_ArmUnitUIObj = transform.Find("Anchor_TL/Offset/ArmUnitUI").gameObject;
		m_ArmUnitItemPanelObj = m_ArmUnitUIObj.transform.Find("ArmUnitItemPanel").gameObject;
		m_ArmUnitItemPanelBGSpriteObj = m_ArmUnitUIObj.transform.Find("ArmUnitItemPanelBGSprite").gameObject;
		m_ArmUnitItemSrcObj = m_ArmUnitItemPanelObj.transform.Find("ArmUnitItemUI").gameObject;
		m_ArmUnitItemBGSpriteObj = m_ArmUnitItemSrcObj.transform.Find("BGSprite").gameObject;
		m_ArmUnitScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;

		m_MessageUIObj = transform.Find("Anchor_TL/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_HeroProfileUIObj = transform.Find("Anchor_TL/Offset/HeroArmUnitUI/HeroProfileUI").gameObject;
		m_HeroProfileBGSpriteObj = m_HeroProfileUIObj.transform.Find("BGSprite").gameObject;
		m_HeroArmItemUIObj = transform.Find("Anchor_TL/Offset/HeroArmUnitUI/HeroArmItemUI").gameObject;
		m_HeroArmItemTitleLabelObj = m_HeroArmItemUIObj.transform.Find("ArmItemTitle/LabelOffset/TitleLabel").gameObject;
		m_HeroArmItemPanelObj = m_HeroArmItemUIObj.transform.Find("ArmItemPanel").gameObject;
		m_HeroArmItemPanelBGSpriteObj = m_HeroArmItemUIObj.transform.Find("ArmItemPanelBGSprite").gameObject;
		m_HeroArmItemSrcObj = m_HeroArmItemPanelObj.transform.Find("HeroArmItemUI").gameObject;
		m_HeroArmItemBGSpriteObj = m_HeroArmItemSrcObj.transform.Find("BGSprite").gameObject;
		m_HeroArmMessageLabelObj = m_HeroArmItemUIObj.transform.Find("MessageLabel").gameObject;

		m_ButtonUIObj = transform.Find("Anchor_TR/Offset/ButtonUI").gameObject;
		m_AllSetBtnObj = m_ButtonUIObj.transform.Find("AllSet").gameObject;
		m_AllSetBtnLabelObj = m_AllSetBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ReleaseBtnObj = m_ButtonUIObj.transform.Find("Release").gameObject;
		m_ReleaseBtnLabelObj = m_ReleaseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_OKBtnObj = m_ButtonUIObj.transform.Find("OK").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_SaveBtnObj = m_ButtonUIObj.transform.Find("Save").gameObject;
		m_SaveBtnLabelObj = m_SaveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ListBtnObj = m_ButtonUIObj.transform.Find("List").gameObject;
		m_ListBtnLabelObj = m_ListBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_CreateBtnObj = m_ButtonUIObj.transform.Find("Create").gameObject;
		m_CreateBtnLabelObj = m_CreateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ChangeBtnObj = m_ButtonUIObj.transform.Find("Change").gameObject;
		m_ChangeBtnLabelObj = m_ChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_ArmUnitItemPanel = m_ArmUnitItemPanelObj.GetComponent<UIPanel>();
		m_ArmUnitItemPanelBGSprite = m_ArmUnitItemPanelBGSpriteObj.GetComponent<UISprite>();
		m_ArmUnitItemDraggablePanel = m_ArmUnitItemPanelObj.GetComponent<UIScrollView>();
		m_ArmUnitItemBGBoxCollider = m_ArmUnitItemBGSpriteObj.GetComponent<BoxCollider>();
		m_HeroArmMessageLabel = m_HeroArmMessageLabelObj.GetComponent<UILabel>();

		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		m_HeroProfileBGSprite = m_HeroProfileBGSpriteObj.GetComponent<UISprite>();
		m_HeroArmItemTitleLabel = m_HeroArmItemTitleLabelObj.GetComponent<UILabel>();
		m_HeroArmItemPanel = m_HeroArmItemPanelObj.GetComponent<UIPanel>();
		m_HeroArmItemPanelBGSprite = m_HeroArmItemPanelBGSpriteObj.GetComponent<UISprite>();
		m_HeroArmItemDraggablePanel = m_HeroArmItemPanelObj.GetComponent<UIScrollView>();
		m_HeroArmItemBGBoxCollider = m_HeroArmItemBGSpriteObj.GetComponent<BoxCollider>();

		m_AllSetBtnLabel = m_AllSetBtnLabelObj.GetComponent<UILabel>();
		m_ReleaseBtnLabel = m_ReleaseBtnLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
		m_SaveBtnLabel = m_SaveBtnLabelObj.GetComponent<UILabel>();
		m_ListBtnLabel = m_ListBtnLabelObj.GetComponent<UILabel>();
		m_CreateBtnLabel = m_CreateBtnLabelObj.GetComponent<UILabel>();
		m_ChangeBtnLabel = m_ChangeBtnLabelObj.GetComponent<UILabel>();

		// Both scrolling panels draw above the popup, and the hero row draws above the territory
		// grid.
		m_ArmUnitItemPanel.depth = m_MilitaryCorpsPopupPanel.depth + 1;
		m_HeroArmItemPanel.depth = m_MilitaryCorpsPopupPanel.depth + 2;

		// The two item templates and the commander-only message start hidden. Clones made from the
		// templates are activated individually.
		m_ArmUnitItemSrcObj.SetActive(false);
		m_HeroArmItemSrcObj.SetActive(false);
		m_HeroArmMessageLabelObj.SetActive(false);
	}

	// Popup의 각 item 혹은 data에 적용시킬 스크립트컴포넌트를 붙이고 관련 데이터를 설정한다.
	void InitScripts()
	{
		// HeroProfileUI 스크립트 및 profile에 사용되는 데이터를 설정
		m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<MilitaryCorpsHeroProfileUI>();
		// The profile shares the same temp data object, so its figures reflect pending changes
		// when UpdateUIState is called.
		m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
		m_HeroProfileUI.m_HeroUnitData = m_SelectedHeroData;
		m_HeroProfileUI.m_TempArmCorpsData = m_TempArmCorpsData;

		// AllSet, Release, OK, List, Create, Change 버튼에 클릭 메시지 추가
		GL.Inst.InstallButtonMsg(m_AllSetBtnObj, this.gameObject, "OnAllSetBtnClick");
		GL.Inst.InstallButtonMsg(m_ReleaseBtnObj, this.gameObject, "OnReleaseBtnClick");
		GL.Inst.InstallButtonMsg(m_OKBtnObj, this.gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_SaveBtnObj, this.gameObject, "OnSaveBtnClick");
		GL.Inst.InstallButtonMsg(m_ListBtnObj, this.gameObject, "OnListBtnClick");
		GL.Inst.InstallButtonMsg(m_CreateBtnObj, this.gameObject, "OnCreateBtnClick");
		// Change is routed to the same handler as Create. The create popup receives the existing
		// corps data in that case, or null when there is no corps.
		GL.Inst.InstallButtonMsg(m_ChangeBtnObj, this.gameObject, "OnCreateBtnClick");

		// Evaluated once only. OK re-checks permission on the server side of the flow before
		// sending.
		m_CanArmSet = m_TerritoryData.CanHeroSetArmunit(m_SelectedHeroData.HiredID);
	}

	//@brief	디바이스에 맞게 UI를 stretch한다.
	void DoStretch()
	{
		// All widths below are the UI camera width minus fixed margins.
		float widthScale = GL.Inst.UICameraScreenSize.x;

		Vector4 widthClip = m_ArmUnitItemPanel.baseClipRegion;
		// The clip width is the screen width minus 240, and its center is half that width, so the
		// clip starts at local x 0. For example, a width of 1280 gives z 1040 and x 520.
		widthClip.z = widthScale - 240.0f;
		widthClip.x = widthClip.z / 2.0f;
		m_ArmUnitItemPanel.baseClipRegion = widthClip;

		widthClip = m_HeroArmItemPanel.baseClipRegion;
		// The hero row gets a narrower clip. With a width of 1280, this gives z 840 and x 420.
		widthClip.z = widthScale - 440.0f;
		widthClip.x = widthClip.z / 2.0f;
		m_HeroArmItemPanel.baseClipRegion = widthClip;

		Vector3 messageLabelLocalPos = m_MessageLabelObj.transform.localPosition;
		float messageLabelWidth = widthScale - 180.0f - 24.0f;
		// The label is positioned so that its left edge sits 12 units in from the background. With
		// a width of 1280, the label width is 1076 and x is 538 + 12 = 550.
		messageLabelLocalPos.x = (messageLabelWidth * 0.5f) + 12.0f;
		m_MessageLabelObj.transform.localPosition = messageLabelLocalPos;

		GL.Inst.StretchUIWidget(m_ArmUnitItemPanelBGSprite, widthScale - 180.0f);
		GL.Inst.StretchUIWidget(m_HeroProfileBGSprite, widthScale - 30.0f);
		GL.Inst.StretchUIWidget(m_HeroArmItemPanelBGSprite, widthScale - 440.0f);
		GL.Inst.StretchUIWidget(m_MessageBGSprite, widthScale - 180.0f);
		GL.Inst.StretchUIWidget(m_MessageLabel, messageLabelWidth);
	}

	//@brief	Popup의 UI에 표시해야하는 값들을 적용
	void SetUIData()
	{
		m_HeroArmItemTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroArmUnit);
		m_AllSetBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AllSetArmUnit);
		m_ReleaseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReleaseArmUnit);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OKArmUnit);
		m_SaveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmPresetSave);
		m_ListBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmPresetList);
		m_CreateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CreateCorps);
		m_ChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);

		m_HeroArmMessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsArmunitOnlyCommander);

		// Uses the same corps rule as UpdateUIData, so Create appears only when there is no corps
		// and the territory allows creating one.
		bool hasCorps = (m_HeroCorpsData != null && m_HeroCorpsData.MasterHiredID != -1);
		m_ChangeBtnObj.SetActive(hasCorps);
		m_CreateBtnObj.SetActive(!hasCorps && m_TerritoryData.CanCreateCorps());
		m_AllSetBtnObj.SetActive(m_CanArmSet);
		m_ReleaseBtnObj.SetActive(m_CanArmSet);
		// When the hero cannot set units, the commander-only message replaces the AllSet and
		// Release buttons.
		m_HeroArmMessageLabelObj.SetActive(!m_CanArmSet);
	}

	/// <summary>
	/// Returns the territory pool per type after pending moves. For example, with 10 stored and a
	/// +4 delta, the result is 6. A +10 delta gives 0, and that entry is removed.
	/// </summary>
	Dictionary<int, long> GetArmUnitList()
	{
		List<int> armTypeList = m_TerritoryData.GetArmUnitTypeList();
		List<int> tempArmTypeList = m_TempArmCorpsData.GetArmUnitTypeList();
		Dictionary<int, long> armUnitList = new Dictionary<int, long>();
		foreach (int type in armTypeList)
		{
			armUnitList[type] = m_TerritoryData.GetArmUnitCount(type);
		}

		foreach (int type in tempArmTypeList)
		{
			if (armUnitList.ContainsKey(type))
			{
				armUnitList[type] += -m_TempArmCorpsData.GetArmUnitCount(type);
				if (armUnitList[type] == 0)
				{
					armUnitList.Remove(type);
				}
			}
			else
			{
				// A type that exists only in the temp data enters with its delta negated. For
				// example, a -2 delta, meaning two units were released from the hero, shows 2 in
				// the pool.
				armUnitList[type] = -m_TempArmCorpsData.GetArmUnitCount(type);
			}
		}

		return armUnitList;
	}

	/// <summary>
	/// Returns the hero's counts per type with pending moves added. For example, 5 stored with a -5
	/// delta gives 0 and is removed, while a +4 delta on a type the hero lacks gives 4.
	/// </summary>
	Dictionary<int, long> GetHeroArmUnitList()
	{
		List<int> heroArmTypeList = m_SelectedHeroData.GetArmUnitTypeList();
		List<int> tempArmTypeList = m_TempArmCorpsData.GetArmUnitTypeList();
		Dictionary<int, long> heroArmUnitList = new Dictionary<int, long>();
		foreach (int type in heroArmTypeList)
		{
			heroArmUnitList[type] = m_SelectedHeroData.GetArmUnitCount(type);
		}

		foreach (int type in tempArmTypeList)
		{
			if (heroArmUnitList.ContainsKey(type))
			{
				heroArmUnitList[type] += m_TempArmCorpsData.GetArmUnitCount(type);
				if (heroArmUnitList[type] == 0)
				{
					heroArmUnitList.Remove(type);
				}
			}
			else
			{
				heroArmUnitList[type] = m_TempArmCorpsData.GetArmUnitCount(type);
			}
		}

		return heroArmUnitList;
	}

	/// <summary>
	/// Returns every temp delta negated, including positive deltas, which appear as negative
	/// values. This is sent to the server alongside the hero list.
	/// </summary>
	Dictionary<int, long> GetUnsetUnitList()
	{
		List<int> tempArmTypeList = m_TempArmCorpsData.GetArmUnitTypeList();
		Dictionary<int, long> unsetUnitList = new Dictionary<int, long>();
		foreach (int type in tempArmTypeList)
		{
			unsetUnitList[type] = -m_TempArmCorpsData.GetArmUnitCount(type);
		}
		return unsetUnitList;
	}

	void ClearArmUnitListItem()
	{
		// Clears the item objects and the list, and hides the grid, the scroll bar and the
		// message. SetArmUnitListItem then re-enables whichever ones apply.
		GL.Inst.DestroyChildren(m_ArmUnitItemPanelObj.transform);
		m_ArmUnitItemUIList.Clear();

		m_ArmUnitUIObj.SetActive(false);
		m_ArmUnitScrollBarUIObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
	}

	void SetArmUnitListItem()
	{
		List<int> armTypeList = new List<int>(GetArmUnitList().Keys);
		armTypeList.Sort();

		// An empty pool shows the no-info message and leaves the grid and scroll bar hidden.
		if (armTypeList.Count <= 0)
		{
			m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoArmUnitMessage);
			m_MessageUIObj.SetActive(true);
			return;
		}

		m_ArmUnitUIObj.SetActive(true);
		m_ArmUnitScrollBarUIObj.SetActive(true);

		GameObject obj = null;
		Vector3 localPos = Vector3.zero;
		MilitaryArmUnitItemUI uiScript = null;

		// The cell size is the template background's scale multiplied by its collider size, in
		// panel units.
		float width = m_ArmUnitItemBGSpriteObj.transform.localScale.x * m_ArmUnitItemBGBoxCollider.size.x;
		float height = m_ArmUnitItemBGSpriteObj.transform.localScale.y * m_ArmUnitItemBGBoxCollider.size.y;
		float startXPos = (width * 0.5f);
		float startYPos = -(height * 0.5f);
		// This is the number of whole columns that fit in the clip. The clip width must be at
		// least one cell wide, because a count of 0 would make the modulo below divide by zero.
		int widthCount = (int) (m_ArmUnitItemPanel.baseClipRegion.z / width);
		// The leftover width is split evenly so the grid is centred. For example, a 1040 clip with
		// 200-wide cells gives 5 columns and a 20 margin, so the first cell centre is at x 120.
		float restWidth = (m_ArmUnitItemPanel.baseClipRegion.z - (width * widthCount)) * 0.5f;
		startXPos += restWidth;

		// After the real types run out, the loop keeps adding cells until the index is a multiple
		// of the column count, which pads the last row. For example, with 7 types and 5 columns,
		// indices 7 to 9 become empty cells.
		for (int index = 0, count = armTypeList.Count; index < count || (index >= count && index % widthCount > 0); ++index)
		{
			obj = GameObject.Instantiate(m_ArmUnitItemSrcObj) as GameObject;
			obj.transform.parent = m_ArmUnitItemSrcObj.transform.parent;
			obj.SetActive(true);

			localPos = Vector3.zero;
			// Cells fill left to right, then down. Using the example above, index 7 lands in
			// column 2 of row 1, at x 120 + 400 = 520 and y equal to -1.5 times the cell height.
			localPos.x = startXPos + (width * (index % widthCount));
			localPos.y = startYPos - (height * (index / widthCount));
			obj.transform.localPosition = localPos;

			uiScript = obj.AddComponent<MilitaryArmUnitItemUI>();
			uiScript.m_TerritoryData = m_TerritoryData;
			// Padding cells get null unit data.
			uiScript.m_ArmUnitData = (index < count) ? DM.Inst.GetArmUnitData(armTypeList[index]) : null;
			// Pool cells bind to the territory as their corps data, while hero cells bind to the
			// hero. Both kinds share the temp data and the same click callback.
			uiScript.m_ArmCorpsData = m_TerritoryData;
			uiScript.m_TempArmCorpsData = m_TempArmCorpsData;
			uiScript.m_ArmUnitProfileClickCallBack = ArmUnitProfileClickCallBack;
			m_ArmUnitItemUIList.Add(uiScript);
		}

		// Set Draggable panel reset position to head of panel
		m_ArmUnitItemDraggablePanel.ResetPosition();
	}

	void ClearHeroArmListItem()
	{
		GL.Inst.DestroyChildren(m_HeroArmItemPanelObj.transform);
		m_HeroArmItemUIList.Clear();
	}

	void SetHeroArmListItem()
	{
		// The hero's list is built as a single horizontal row with no padding. Nothing is shown
		// when the hero has no units after pending changes.
		List<int> armTypeList = new List<int>(GetHeroArmUnitList().Keys);
		armTypeList.Sort();

		GameObject obj = null;
		Vector3 localPos = Vector3.zero;
		MilitaryArmUnitItemUI uiScript = null;

		float width = m_HeroArmItemBGSpriteObj.transform.localScale.x * m_HeroArmItemBGBoxCollider.size.x;
		float height = m_HeroArmItemBGSpriteObj.transform.localScale.y * m_HeroArmItemBGBoxCollider.size.y;
		float startXPos = (width * 0.5f);
		// The row sits 5 units lower than half a cell height. With 150-wide cells, indices 0, 1
		// and 2 are centred at x 75, 225 and 375.
		float startYPos = -(height * 0.5f) - 5.0f;
		for (int index = 0, count = armTypeList.Count; index < count; ++index)
		{
			obj = GameObject.Instantiate(m_HeroArmItemSrcObj) as GameObject;
			obj.transform.parent = m_HeroArmItemSrcObj.transform.parent;

			localPos = Vector3.zero;
			localPos.x = startXPos + (width * index);
			localPos.y = startYPos;
			obj.transform.localPosition = localPos;

			uiScript = obj.AddComponent<MilitaryArmUnitItemUI>();
			uiScript.m_TerritoryData = m_TerritoryData;
			uiScript.m_ArmUnitData = DM.Inst.GetArmUnitData(armTypeList[index]);
			uiScript.m_ArmCorpsData = m_SelectedHeroData;
			uiScript.m_TempArmCorpsData = m_TempArmCorpsData;
			uiScript.m_ArmUnitProfileClickCallBack = ArmUnitProfileClickCallBack;
			m_HeroArmItemUIList.Add(uiScript);
			// The clone stays inactive until its fields are set, so the added component's Awake
			// and OnEnable run with them already assigned. In the grid, by contrast, the clone is
			// activated before the component is added.
			obj.SetActive(true);
		}

		// Set Draggable panel reset position to head of panel
		m_HeroArmItemDraggablePanel.ResetPosition();
	}
#endregion

#region Callback functions
	/// <summary>
	/// Any cell in either list opens the deploy popup for that unit type. The popup reports its
	/// choice through ArmUnitDeployCallBack.
	/// </summary>
	void ArmUnitProfileClickCallBack(TerritoryData territoryData, ArmUnitData armUnitdata, IArmCorpsData armCorpsData, long additionalCount)
	{
		ArmUnitDeployPopup popup = GL.Inst.PopupMgr.ShowPopup<ArmUnitDeployPopup>();
		popup.ArmUnitDeployCallBack = ArmUnitDeployCallBack;

		popup.CurrTerritoryData = territoryData;
		popup.SelectedArmUnitData = armUnitdata;
		popup.TempArmCorpsData = m_TempArmCorpsData;
		popup.SelectedHeroData = m_SelectedHeroData;
	}

	void OnAllSetBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Moves everything left in the pool to the hero. For example, with 10 stored and +4
		// pending, 6 is available, so the delta becomes +10.
		Dictionary<int, long> armUnitList = GetArmUnitList();
		foreach (KeyValuePair<int, long> item in armUnitList)
		{
			m_TempArmCorpsData.AddArmUnitCount(item.Key, item.Value);
		}
		UpdateUIStates();
	}

	void OnReleaseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Zeroes the hero's effective counts. For example, with 5 stored and +2 pending, 7 is
		// subtracted, which leaves a delta of -5.
		Dictionary<int, long> heroArmUnitList = GetHeroArmUnitList();
		foreach (KeyValuePair<int, long> item in heroArmUnitList)
		{
			m_TempArmCorpsData.AddArmUnitCount(item.Key, -item.Value);
		}
		UpdateUIStates();
	}

	void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// With nothing pending, OK just closes the popup. Otherwise the popup closes only after a
		// successful server reply.
		if (IsChangeData() == true)
		{
			long selectedHeroHiredID = m_SelectedHeroData.HiredID;
			// Permission is re-checked here because the hero's role may have changed since
			// InitScripts ran.
			if (m_TerritoryData.CanHeroSetArmunit(selectedHeroHiredID) == false)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.HeroCorpsArmunitOnlyCommander);
				return;
			}

			SaveHeroArmUnitData();
		}
		else
		{
			m_MilitaryCorpsPopup.ClosePopup();
		}
	}

	void OnSaveBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		ManageInfoData manageData = DM.Inst.ManageData;

		// Asks for a preset name of 1 to 10 characters, filtered by the shared name filter. The
		// result goes to OnArmPresetCallback.
		InputPopup popup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
		popup.InputTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmPreset);
		popup.MinCharCount = 1;
		popup.MaxCharCount = 10;
		popup.FilterText = manageData.NameFilterText;
		popup.DefaultValue = string.Empty;
		popup.IsPassword = false;
		popup.InputEndingCallBack = OnArmPresetCallback;
	}

	void OnArmPresetCallback(bool isOK, string inputString)
	{
		if (isOK == false)
			return;

		if (string.IsNullOrEmpty(inputString) == true)
			return;

		// Stores the hero's effective counts, including unsent changes, under the entered name.
		// The config is written to local storage only when the store reports success.
		m_ArmPresetData.SetArmPreset(inputString, GetHeroArmUnitList(), (bool isSuccess) =>
		{
			if (isSuccess)
			{
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ArmPresetSaveSuccess); // 프리셋 저장 성공
				DM.Inst.ConfigData.SaveArmPresetData<ArmPresetData>(m_ArmPresetData);
			}
			else
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ArmPreset, GLEnum.MessageStringType.ArmPresetSaveFail); // 프리셋 저장 실패
			}
		});
		
	}

	void OnListBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The settings popup receives the shared temp data and the preset data. Afterwards,
		// OnPresetSelectCallBack rebuilds the lists from that temp data.
		ArmSettingPopup popup = GL.Inst.PopupMgr.ShowPopup<ArmSettingPopup>();
		popup.m_TerritoryData = m_TerritoryData;
		popup.m_SelectedHeroData = m_SelectedHeroData;
		popup.m_TempArmCorpsData = m_TempArmCorpsData;
		popup.m_ArmPresetData = m_ArmPresetData;
		popup.m_OnPresetSelectCallBack = OnPresetSelectCallBack;
	}

	void OnCreateBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		CorpsCreatePopup popup = GL.Inst.PopupMgr.ShowPopup<CorpsCreatePopup>();
		popup.HeroCorpsData = m_HeroCorpsData;
		popup.CorpsMasterHeroUnitData = m_SelectedHeroData;
	}

	/// <summary>
	/// Performs the same rebuild as UpdateUIStates, but without the in-flight request guard.
	/// </summary>
	void OnPresetSelectCallBack()
	{
		// 프로파일의 수치 변경 사항을  다시 갱신
		if (m_HeroProfileUI != null)
		{
			m_HeroProfileUI.UpdateUIState();
		}
		ClearArmUnitListItem();
		SetArmUnitListItem();
		ClearHeroArmListItem();
		SetHeroArmListItem();
	}
#endregion

	public void SaveHeroArmUnitData()
	{
		// Set before the request so that refreshes arriving during the round trip do not rebuild
		// the lists. Both this flag and the loading popup are cleared in
		// DeployHeroArmUnitListNTCallBack once the common check passes.
		m_SendData = true;
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.DeployHeroArmUnitList(m_SelectedHeroData.HiredID, GetHeroArmUnitList(), GetUnsetUnitList(), DeployHeroArmUnitListNTCallBack);
	}

	void ArmUnitDeployCallBack(bool isDeploy, ArmUnitData armUnitData, long count)
	{
		// Cancelled dialogs, and heroes who cannot set units, leave the temp data unchanged.
		if (isDeploy == false)
			return;

		if (m_CanArmSet == false)
			return;

		// Here count is the hero's desired total, so the amount added is count minus the pending
		// delta minus the stored count. For example, with 5 stored, 2 pending and a count of 10,
		// this adds 3.
		m_TempArmCorpsData.AddArmUnitCount(armUnitData.UnitType, count - m_TempArmCorpsData.GetArmUnitCount(armUnitData.UnitType) - m_SelectedHeroData.GetArmUnitCount(armUnitData.UnitType));
		UpdateUIStates();
	}

	void DeployHeroArmUnitListNTCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData) == true)
		{
			m_SendData = false;
			GL.Inst.HideLoadingPopup();
			DeployHeroArmUnitListCBData data = cbData as DeployHeroArmUnitListCBData;
			// On code 0, the popup closes and a success message is shown. On codes 1 to 3, an
			// alert is shown and the popup stays open with its pending changes kept. Any other
			// code shows a generic alert.
			switch(data.DeployResCode)
			{
			case (0):
				m_MilitaryCorpsPopup.ClosePopup();
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.DeployMilitaryCorpsSuccess);
				break;
			case (1):
			case (2):
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
			case (3):
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.HeroCorpsArmunitOnlyCommander);
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
			}
		}
	}
}
