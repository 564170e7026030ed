/*
 * Builds the contents of the arm-setting popup: a vertical list of saved presets read from
 * m_ArmPresetData and a horizontal row of unit cards for the selected preset. Start caches the
 * child objects, wires the OK and close buttons, sets localized text, then fills both lists.
 * UpdateUI clears and rebuilds them after a preset is deleted. Each preset row is an ArmPresetItem
 * that reports clicks through ArmPresetItemSelectCallBack, which moves m_SelectIndex and redraws
 * the cards. On OK, BatchArmPreset writes the chosen preset into m_TempArmCorpsData, the owner's
 * callback runs, and the popup closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 편성관리 팝업 UI 클래스
[AddComponentMenu("Project/Popup/ArmSettingPopup/ArmSettingPopupContentsUI")]
public class ArmSettingPopupContentsUI : MonoBehaviour
{

	// 멤버 변수
	public TerritoryData m_TerritoryData = null;
	/// <summary>
	/// These public fields are filled by the owning popup before Start runs; each is read during
	/// setup or later use without a null check.
	/// </summary>
	public TerritoryHeroData m_SelectedHeroData = null;
	public ArmCorpsTempData m_TempArmCorpsData = null;
	public ArmPresetData m_ArmPresetData = null;
	public ArmSettingPopup m_ArmSettingPopup = null;

	/// <summary>
	/// Base depth for the two scroll panels, which FindGameObjects places one and two levels above
	/// it.
	/// </summary>
	public UIPanel m_ArmSettingPopupPanel = null;

	private GameObject m_AnchorMObj = null;

	private GameObject m_TitleUIObj = null;
	private GameObject m_TitleLabelObj = null;
	private GameObject m_PopupUIObj = null;
	private GameObject m_CloseBtnObj = null;
	private GameObject m_TipUIObj = null;
	private GameObject m_TipLabelObj = null;
	private GameObject m_ContentsUIObj = null;
	private GameObject m_ArmSetSelectUIObj = null;
	private GameObject m_ArmSetPanelObj = null;
	private GameObject m_ArmSetItemSrcObj = null;
	private GameObject m_ArmSetItemBGSpriteObj = null;
	private GameObject m_ScrollBarUIObj = null;
	private GameObject m_ArmSetMessageUIObj = null;
	private GameObject m_ArmSetMessageLabelObj = null;
	private GameObject m_UnitInfoUIObj = null;
	private GameObject m_UnitInfoItemPanelObj = null;
	private GameObject m_UnitInfoItemSrcObj = null;
	private GameObject m_UnitInfoItemBGSpriteObj = null;
	private GameObject m_UnitInfoMessageUIObj = null;
	private GameObject m_UnitInfoMessageLabelObj = null;
	private GameObject m_OKBtnObj = null;
	private GameObject m_OKBtnLabelObj = null;

	private UILabel m_TitleLabel = null;
	private UILabel m_TipLabel = null;
	private UILabel m_ArmSetMessageLabel = null;
	private UILabel m_UnitInfoMessageLabel = null;
	private UIPanel m_ArmSetPanel = null;
	private UIPanel m_UnitInfoItemPanel = null;
	private UIScrollView m_ArmSetDraggablePanel = null;
	private BoxCollider m_ArmSetItemBGBoxCollider = null;
	private UIScrollView m_UnitInfoItemDraggablePanel = null;
	private BoxCollider m_UnitInfoItemBGBoxCollider = null;
	private UILabel m_OKBtnLabel = null;

	/// <summary>
	/// Index into m_ArmSetKeyList of the chosen preset; it resets to 0 on every rebuild and can be
	/// out of range when the list is empty, so the unit list and BatchArmPreset check it before
	/// indexing.
	/// </summary>
	private int m_SelectIndex = 0;

	/// <summary>
	/// Preset names in display order; the row with m_IndexNum i shows m_ArmSetKeyList[i], and
	/// renames write back into this list.
	/// </summary>
	private List<String> m_ArmSetKeyList = new List<String>();
	private List<ArmPresetItem> m_ItemUIList = new List<ArmPresetItem>();

	// 멤버 함수
	// UI 업데이트
	public void UpdateUI()
	{
		// Order matters: ClearListUI resets the selection to 0 and empties the key list before
		// rows and cards are rebuilt from the current preset data.
		ClearListUI();
		SetPresetListUI();
		SetPresetArmUnitListUI();
	}

	// 팝업 UI를 생성한다
	private void Start()
	{
		m_ItemUIList = new List<ArmPresetItem>();

		m_ArmSetKeyList = new List<String>();
		m_SelectIndex = 0;

		// FindGameObjects must come first, since the later steps use the labels, buttons and
		// panels it caches.
		FindGameObjects();
		InitScripts();
		SetUIData();
		SetPresetListUI();
		SetPresetArmUnitListUI();
	}

	// 게임오브젝트들을 초기화 한다
	private void FindGameObjects()
	{
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;

		m_TitleUIObj = m_AnchorMObj.transform.Find("TitleUI").gameObject;
		m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

		m_PopupUIObj = m_AnchorMObj.transform.Find("PopupUI").gameObject;
		m_CloseBtnObj = m_PopupUIObj.transform.Find("CloseBtn").gameObject;

		m_TipLabelObj = m_PopupUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;

		m_ContentsUIObj = m_PopupUIObj.transform.Find("ContentsUI").gameObject;

		m_ArmSetSelectUIObj = m_ContentsUIObj.transform.Find("ArmSetSelectUI").gameObject;
		m_ArmSetPanelObj = m_ArmSetSelectUIObj.transform.Find("ArmSetPanel").gameObject;
		m_ArmSetItemSrcObj = m_ArmSetPanelObj.transform.Find("ArmSetItemUI").gameObject;
		m_ArmSetItemBGSpriteObj = m_ArmSetItemSrcObj.transform.Find("BGSprite").gameObject;
		m_ScrollBarUIObj = m_ContentsUIObj.transform.Find("ScrollBarUI").gameObject;
		m_ArmSetMessageUIObj = m_ArmSetSelectUIObj.transform.Find("MessageUI").gameObject;
		m_ArmSetMessageLabelObj = m_ArmSetMessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_UnitInfoUIObj = m_ContentsUIObj.transform.Find("UnitInfoUI").gameObject;
		m_UnitInfoItemPanelObj = m_UnitInfoUIObj.transform.Find("UnitInfoItemPanel").gameObject;
		m_UnitInfoItemSrcObj = m_UnitInfoItemPanelObj.transform.Find("ArmItemUI").gameObject;
		m_UnitInfoItemBGSpriteObj = m_UnitInfoItemSrcObj.transform.Find("BGSprite").gameObject;
		m_UnitInfoMessageUIObj = m_UnitInfoUIObj.transform.Find("MessageUI").gameObject;
		m_UnitInfoMessageLabelObj = m_UnitInfoMessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_OKBtnObj = m_ContentsUIObj.transform.Find("OK").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_ArmSetPanel = m_ArmSetPanelObj.GetComponent<UIPanel>();
		// The preset panel draws one level above the popup panel and the unit-card panel two
		// levels above it, so both lists render over the popup frame.
		m_ArmSetPanel.depth = m_ArmSettingPopupPanel.depth + 1;
		m_UnitInfoItemPanel = m_UnitInfoItemPanelObj.GetComponent<UIPanel>();
		m_UnitInfoItemPanel.depth = m_ArmSettingPopupPanel.depth + 2;

		m_ArmSetDraggablePanel = m_ArmSetPanelObj.GetComponent<UIScrollView>();
		m_ArmSetItemBGBoxCollider = m_ArmSetItemBGSpriteObj.GetComponent<BoxCollider>();
		m_UnitInfoItemDraggablePanel = m_UnitInfoItemPanelObj.GetComponent<UIScrollView>();
		m_UnitInfoItemBGBoxCollider = m_UnitInfoItemBGSpriteObj.GetComponent<BoxCollider>();

		m_ArmSetMessageLabel = m_ArmSetMessageLabelObj.GetComponent<UILabel>();
		m_UnitInfoMessageLabel = m_UnitInfoMessageLabelObj.GetComponent<UILabel>();

		m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
		m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();

		// Both templates stay inactive and are only cloned; each clone is activated separately
		// once its data is set.
		m_ArmSetItemSrcObj.SetActive(false);
		m_UnitInfoItemSrcObj.SetActive(false);

		// Lists and messages start hidden; the fill methods then show either the list or the empty
		// message, depending on the data.
		m_ScrollBarUIObj.SetActive(false);
		m_ArmSetPanelObj.SetActive(false);
		m_ArmSetMessageUIObj.SetActive(false);

		m_UnitInfoItemPanelObj.SetActive(false);
		m_UnitInfoMessageUIObj.SetActive(false);
	}

	// 스크립트를 초기화 한다
	private void InitScripts()
	{
		// The handlers are named by string, so renaming OnOKBtnClick or OnCloseClick means
		// changing these strings too.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, this.gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, this.gameObject, "OnCloseClick");
	}

	// UI 데이터로 세팅한다
	private void SetUIData()
	{
		m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ArmSettingPopup);
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ArmSettingPopup, 0);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmPresetSelect);
		m_ArmSetMessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmPresetEmpty);
		m_UnitInfoMessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmPresetNoUnit);
	}

	// OK Button Click
	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The preset is applied before the select callback runs, so the callback runs after
		// m_TempArmCorpsData has already been changed.
		BatchArmPreset();

		if (m_ArmSettingPopup.m_OnPresetSelectCallBack != null) {
			m_ArmSettingPopup.m_OnPresetSelectCallBack();
		}

		m_ArmSettingPopup.ClosePopup();
	}

	// Close Click
	private void OnCloseClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Closing this way skips BatchArmPreset, leaving m_TempArmCorpsData as it was.
		m_ArmSettingPopup.ClosePopup();
	}

	// 라인업 리스트 UI를 세팅한다
	private void SetPresetListUI()
	{
		// With no presets, only the empty message is shown and no rows are built; m_SelectIndex
		// stays 0, which the unit list then treats as out of range.
		m_ArmSetKeyList = m_ArmPresetData.PresetKeyList();
		int itemCount = m_ArmSetKeyList.Count;

		if (itemCount == 0) {
			m_ArmSetMessageUIObj.SetActive(true);
			return;
		}

		// 메시지창이 안보이게 한다
		m_ArmSetPanelObj.SetActive(true);
		m_ScrollBarUIObj.SetActive(true);

		// 라인업 리스트를 생성한다
		GameObject tmpObj = null;
		Vector3 tmpPos = Vector3.zero;
		ArmPresetItem tmpItemUI = null;

		// Row spacing is the template background height (scale times collider size) plus a 5-unit
		// gap; for example, scale 1 and collider height 60 give 65, so row 2 sits 130 below the
		// template.
		float yOffset = m_ArmSetItemBGSpriteObj.transform.localScale.y * m_ArmSetItemBGBoxCollider.size.y + 5.0f;

		for (int i = 0; i < itemCount; i++) {
			// The clone is inactive like its template, so ArmPresetItem.Start only runs after
			// SetActive(true) below, once all its fields are filled.
			tmpObj = MonoBehaviour.Instantiate(m_ArmSetItemSrcObj) as GameObject;
			tmpObj.transform.parent = m_ArmSetItemSrcObj.transform.parent;
			tmpPos = m_ArmSetItemSrcObj.transform.localPosition;
			tmpPos.y -= yOffset * i;
			tmpObj.transform.localPosition = tmpPos;
			tmpObj.transform.localScale = Vector3.one;

			tmpItemUI = tmpObj.AddComponent<ArmPresetItem>();
			tmpItemUI.m_ArmPresetData = m_ArmPresetData;
			// Only the row at m_SelectIndex starts checked.
			tmpItemUI.m_IsSelect = (i == m_SelectIndex) ? true : false;
			tmpItemUI.m_IndexNum = i;
			tmpItemUI.m_PresetName = m_ArmSetKeyList[i];
			tmpItemUI.m_ArmSettingPopupContentsUI = this;
			tmpItemUI.m_SelectCallBack = ArmPresetItemSelectCallBack;
			m_ItemUIList.Add(tmpItemUI);

			tmpObj.SetActive(true);
		}
		// Resets the scroll view's position after the rows are added.
		m_ArmSetDraggablePanel.ResetPosition();
	}

	// 프리셋 리스트 선택
	private void ArmPresetItemSelectCallBack(int itemIndex)
	{
		// Only the previously selected row is unchecked here; the clicked row sets its own flag
		// after this callback returns, so only the new row ends up checked.
		int prevSelectIndex = m_SelectIndex;
		m_SelectIndex = itemIndex;

		foreach (ArmPresetItem itemUI in m_ItemUIList) {
			if (itemUI.m_IndexNum == prevSelectIndex) {
				itemUI.m_IsSelect = false;
				itemUI.UpdateUI();
			}
		}

		// Rebuilds the unit cards for the newly selected preset.
		SetPresetArmUnitListUI();
	}

	// 리스트를 클리어 한다
	private void ClearListUI()
	{
		m_ScrollBarUIObj.SetActive(false);
		m_ArmSetPanelObj.SetActive(false);
		m_ArmSetMessageUIObj.SetActive(false);

		// Selection returns to the first preset on every rebuild, for example after a deletion.
		m_SelectIndex = 0;
		m_ArmSetKeyList.Clear();
		m_ItemUIList.Clear();

		// Destroys the rows; the hidden template row is inactive, so GL.DestroyChildren keeps it.
		GL.Inst.DestroyChildren(m_ArmSetPanelObj.transform);
	}

	// 프리셋 중대 리스트 UI를 세팅한다
	private void SetPresetArmUnitListUI()
	{
		// Destroys the cards; the unit-card template is inactive, so GL.DestroyChildren keeps it.
		GL.Inst.DestroyChildren(m_UnitInfoItemPanelObj.transform);

		// An empty key list (count 0, index 0) shows the no-unit message instead of indexing past
		// the end.
		if (m_ArmSetKeyList.Count <= m_SelectIndex) {
			m_UnitInfoMessageUIObj.SetActive(true);
			return;
		}

		Dictionary<int, long> currArmSetInfoDict = m_ArmPresetData.GetPresetArmData(m_ArmSetKeyList[m_SelectIndex]);
		// Unit types are sorted ascending, so the cards appear by type number and not in
		// dictionary order.
		List<int> sortedArmSetKeyList = new List<int>(currArmSetInfoDict.Keys);
		sortedArmSetKeyList.Sort();

		// 정렬한 리스트를 이용하기 위해 리스트 UI를 다시 만든다
		int itemCount = sortedArmSetKeyList.Count;

		// A preset with no unit entries also shows the no-unit message.
		if (itemCount == 0) {
			m_UnitInfoMessageUIObj.SetActive(true);
			return;
		}

		// 메시지창이 안보이게 한다
		m_UnitInfoMessageUIObj.SetActive(false);
		m_UnitInfoItemPanelObj.SetActive(true);

		// 중대 리스트를 생성한다
		GameObject tmpObj = null;
		Vector3 tmpPos = Vector3.zero;
		ArmPresetUnitProfileUI tmpItemUI = null;

		// Cards run left to right, each offset by the template's background width plus 5; with
		// width 100, the third card (column 2) sits 210 right of the template.
		float xOffset = m_UnitInfoItemBGSpriteObj.transform.localScale.x * m_UnitInfoItemBGBoxCollider.size.x + 5.0f;
		int columnNumber = 0;

		foreach (int armUnitType in sortedArmSetKeyList) {
			// As with the rows, fields are assigned while the clone is inactive, so
			// ArmPresetUnitProfileUI.Awake runs on SetActive(true) with its data already in place.
			tmpObj = MonoBehaviour.Instantiate(m_UnitInfoItemSrcObj) as GameObject;
			tmpObj.transform.parent = m_UnitInfoItemSrcObj.transform.parent;
			tmpPos = m_UnitInfoItemSrcObj.transform.localPosition;
			tmpPos.x += xOffset * columnNumber;
			tmpObj.transform.localPosition = tmpPos;
			tmpObj.transform.localScale = Vector3.one;

			tmpItemUI = tmpObj.AddComponent<ArmPresetUnitProfileUI>();
			tmpItemUI.m_TerritoryData = m_TerritoryData;
			// If this is null, the card hides itself in SetUIData.
			tmpItemUI.m_ArmUnitData = DM.Inst.GetArmUnitData(armUnitType);
			tmpItemUI.m_ArmSetCount = currArmSetInfoDict[armUnitType];

			tmpObj.SetActive(true);
			columnNumber++;
		}
		m_UnitInfoItemDraggablePanel.ResetPosition();
	}

	// 편성관리 프리셋 정보로 일괄 편성한다
	private void BatchArmPreset()
	{
		// Nothing is applied when no preset can be indexed, so OK on an empty list only runs the
		// callback and closes.
		if (m_ArmSetKeyList.Count <= m_SelectIndex) {
			return;
		}

		Dictionary<int, long> currArmSetInfoDict = m_ArmPresetData.GetPresetArmData(m_ArmSetKeyList[m_SelectIndex]);

		// 영웅의 보유량과 거점의 보유량을 더한것 
		List<int> heroUnitTypeList = m_SelectedHeroData.GetArmUnitTypeList();
		List<int> terrUnitTypeList = m_TerritoryData.GetArmUnitTypeList();

		// The available count per unit type is the hero's count plus the territory's; Add throws
		// if the hero's type list repeats a type.
		Dictionary<int, long> totalUnitCountDict = new Dictionary<int, long>();
		// Hero unit types not yet matched by the preset; any left over are cancelled in the final
		// loop.
		List<int> tmpExistHeroUnitTypeList = new List<int>();

		foreach (int heroUnitType in heroUnitTypeList) {
			totalUnitCountDict.Add(heroUnitType, m_SelectedHeroData.GetArmUnitCount(heroUnitType));
			tmpExistHeroUnitTypeList.Add(heroUnitType);
		}

		foreach (int terrUnitType in terrUnitTypeList) {
			if (totalUnitCountDict.ContainsKey(terrUnitType)) {
				totalUnitCountDict[terrUnitType] += m_TerritoryData.GetArmUnitCount(terrUnitType);
			} else {
				totalUnitCountDict[terrUnitType] = m_TerritoryData.GetArmUnitCount(terrUnitType);
			}
		}

		// 영웅 정보를 먼저 동일하게 만든다
		m_TempArmCorpsData.ClearArmUnitList();

		// 나머지 정보들을 프리셋 리스트에서 가져와서 만든다.
		long existingUnitCount = 0;
		long currentUnitCount = 0;
		long totalUnitCount = 0;

		// For each preset type the target is min(preset, hero + territory), added as a difference
		// from the hero's count: hero 30 and territory 20 give a total of 50, so preset 70 adds
		// 20, preset 40 adds 10 and preset 10 adds -20. Types that neither side owns are skipped.
		foreach (int presetUnitType in currArmSetInfoDict.Keys) {
			existingUnitCount = m_SelectedHeroData.GetArmUnitCount(presetUnitType);
			currentUnitCount = currArmSetInfoDict[presetUnitType];

			// 보유량이 있다면 그대로 넣는다. 보유량보다 많이 넣지 않는다.
			if (totalUnitCountDict.ContainsKey(presetUnitType)) {
				// Removed so the final loop does not cancel a type the preset covers.
				if (tmpExistHeroUnitTypeList.Contains(presetUnitType)) {
					tmpExistHeroUnitTypeList.Remove(presetUnitType);
				}

				totalUnitCount = totalUnitCountDict[presetUnitType];
				if (currentUnitCount <= totalUnitCount) {
					m_TempArmCorpsData.AddArmUnitCount(presetUnitType, currentUnitCount - existingUnitCount);
				} else {
					m_TempArmCorpsData.AddArmUnitCount(presetUnitType, totalUnitCount - existingUnitCount);
				}
			}
		}

		// 프리셋에 포함된 병력이 없을 경우 0으로 만들어 줘야 한다
		foreach (int nonPresetUnitType in tmpExistHeroUnitTypeList) {
			// Hero types absent from the preset get the negative of the hero's count; for example,
			// a hero holding 15 gets -15.
			totalUnitCount = m_SelectedHeroData.GetArmUnitCount(nonPresetUnitType);
			m_TempArmCorpsData.AddArmUnitCount(nonPresetUnitType, -totalUnitCount);
		}
	}

	// 편성관리 프리셋 리스트 아이템 UI
	private class ArmPresetItem : MonoBehaviour
	{
		/// <summary>
		/// Reports this row's index to the parent, which unchecks the previous row and redraws the
		/// cards.
		/// </summary>
		public Action<int> m_SelectCallBack = null;
		public ArmPresetData m_ArmPresetData = null;
		/// <summary>
		/// Set by the parent before activation and by clicks; UpdateUIData shows it as the check
		/// mark.
		/// </summary>
		public bool m_IsSelect = false;
		/// <summary>
		/// This row's position in the parent's key list, used for selection and to write renames
		/// back.
		/// </summary>
		public int m_IndexNum = 0;
		public String m_PresetName = "";
		public ArmSettingPopupContentsUI m_ArmSettingPopupContentsUI = null;

		private GameObject m_BGSpriteObj = null;
		private GameObject m_CheckFGSpriteObj = null;
		private GameObject m_InputLabelObj = null;
		private GameObject m_InputBGSpriteObj = null;
		private GameObject m_DeleteBtnObj = null;
		private GameObject m_DeleteLabelObj = null;

		private UILabel m_InputLabel = null;
		private UILabel m_DeleteLabel = null;

		// UI 업데이트
		public void UpdateUI()
		{
			UpdateUIData();
		}

		// UI 생성
		private void Start()
		{
			// Runs once the clone is activated; text and check state are applied after the lookups
			// they depend on.
			FindGameObjects();
			InitScripts();

			SetUIData();
			UpdateUIData();
		}

		// 게임오브젝트들을 초기화 한다
		private void FindGameObjects()
		{
			m_BGSpriteObj = transform.Find("BGSprite").gameObject;

			m_CheckFGSpriteObj = transform.Find("Anchor_L/Offset/TitleUI/Check/FGSprite").gameObject;
			m_InputBGSpriteObj = transform.Find("Anchor_L/Offset/TitleUI/BGSprite").gameObject;
			m_InputLabelObj = transform.Find("Anchor_L/Offset/TitleUI/LabelOffset/TitleLabel").gameObject;

			m_DeleteBtnObj = transform.Find("Anchor_R/Offset/ButtonUI/Delete").gameObject;
			m_DeleteLabelObj = transform.Find("Anchor_R/Offset/ButtonUI/Delete/LabelOffset/BtnLabel").gameObject;

			m_InputLabel = m_InputLabelObj.GetComponent<UILabel>();
			m_DeleteLabel = m_DeleteLabelObj.GetComponent<UILabel>();
		}

		// 스크립트를 초기화 한다
		private void InitScripts()
		{
			// The row background selects the preset, the name field opens the rename input, and
			// the delete button asks for confirmation.
			GL.Inst.InstallButtonMsg(m_BGSpriteObj, this.gameObject, "OnBGSpriteClick");
			GL.Inst.InstallButtonMsg(m_InputBGSpriteObj, this.gameObject, "OnTitleChangeBtnClick");
			GL.Inst.InstallButtonMsg(m_DeleteBtnObj, this.gameObject, "OnDeleteBtnClick");
		}

		// UI 데이터로 세팅한다
		private void SetUIData()
		{
			m_DeleteLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmPresetDelete);
		}

		// UI 데이터를를 업데이트 한다
		private void UpdateUIData()
		{
			m_CheckFGSpriteObj.SetActive(m_IsSelect);
			m_InputLabel.text = m_PresetName;
		}

		// 선택 클릭
		private void OnBGSpriteClick()
		{
			// Clicking the already selected row does nothing; without a callback the row never
			// becomes selected.
			if (m_IsSelect == false) {
				if (m_SelectCallBack != null) {
					m_SelectCallBack(m_IndexNum);
					m_IsSelect = true;

					UpdateUIData();
				}
			}
		}

		// 이름 클릭
		private void OnTitleChangeBtnClick()
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

			ManageInfoData tmpData = DM.Inst.ManageData;

			// The input popup limits names to 1 to 10 characters, applies the shared name filter
			// and starts from the current name; the result arrives in OnTitleRenameCallback.
			var inputPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
			inputPopup.InputTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmPreset);
			inputPopup.MinCharCount = 1;
			inputPopup.MaxCharCount = 10;
			inputPopup.FilterText = tmpData.NameFilterText;
			inputPopup.DefaultValue = m_PresetName;
			inputPopup.IsPassword = false;
			inputPopup.InputEndingCallBack = OnTitleRenameCallback;
		}

		// 제거 클릭
		private void OnDeleteBtnClick()
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

			// Deletion proceeds only after confirmation; the preset data reports back through
			// OnDeleteCallBack.
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ArmPreset, GLEnum.MessageStringType.ArmPresetDelete, (bool isOK) => {
				if (isOK) {
					m_ArmPresetData.DeleteArmPreset(m_PresetName, OnDeleteCallBack);
				}
			});
		}

		// 프리셋 이름 변경 콜백
		private void OnTitleRenameCallback(bool isOK, String name)
		{
			// Cancelling the input leaves the name unchanged.
			if (isOK == false)	return;

			// 이름 변경을 한다
			m_ArmPresetData.RenameArmPreset(m_PresetName, name, (bool isSuccess) => {
				// On failure an alert is shown and neither the saved data nor this row changes.
				if (isSuccess == false) {
					GL.Inst.ShowAlertPopup(
                        GLEnum.MessageStringType.ArmPreset, 
                        GLEnum.MessageStringType.ArmPresetRenameFail);
					return;
				}

				// 성공했다면 바로 저장한다
				DM.Inst.ConfigData.SaveArmPresetData(m_ArmPresetData);

				// UI를 업데이트 한다
				m_PresetName = name;
				// The parent's key list is updated too, so the unit list and BatchArmPreset look
				// the preset up by its new name.
				m_ArmSettingPopupContentsUI.m_ArmSetKeyList[m_IndexNum] = name;
				UpdateUIData();
			});
		}

		// 프리셋 삭제 콜백
		private void OnDeleteCallBack(bool isSuccess)
		{
			if (isSuccess == false) {
				// Even on failure the whole list is rebuilt from the preset data, so the rows
				// match what the data holds.
				m_ArmSettingPopupContentsUI.UpdateUI();
				return;
			}

			// 성공했다면 바로 저장한다
			DM.Inst.ConfigData.SaveArmPresetData(m_ArmPresetData);

			// Rebuilding destroys this row along with the others and resets the selection to the
			// first preset.
			m_ArmSettingPopupContentsUI.UpdateUI();
		}
	}

	// 편성관리 프리셋 리스트 중대 UI
	private class ArmPresetUnitProfileUI : MonoBehaviour
	{
		/// <summary>
		/// Upper bound passed with the count to StringUtil.GetCountString.
		/// </summary>
		private const long COUNT_MAX = 999999999;

		public TerritoryData m_TerritoryData = null;
		public ArmUnitData m_ArmUnitData = null;
		public long m_ArmSetCount = 0;

		private GameObject m_ArmUnitProfileParentObj = null;
		private GameObject m_ArmUnitProfileUIObj = null;
		private GameObject m_ProfileSpriteObj = null;
		private GameObject m_ArmSectionSpriteObj = null;
		private GameObject m_ProfileCountLabelObj = null;

		private UISprite m_ProfileSprite = null;
		private UISprite m_ArmSectionSprite = null;
		private UILabel m_ProfileCountLabel = null;
		private UIAtlas m_ArmUnitProfileAtlas = null;

		// UI 컴포넌트 생성
		private void Awake()
		{
			// Awake runs when the inactive clone is activated, after the parent has filled
			// m_TerritoryData, m_ArmUnitData and m_ArmSetCount.
			FindGameObject();
			InitScripts();
			SetUIData();
		}

		// UI를 업데이트 한다
		public void UpdateUIData()
		{
			// m_ProfileSprite is null until Awake has run, so this does nothing on a card that was
			// never activated.
			if (m_ProfileSprite != null) {
				SetUIData();
			}
		}

		// 게임오브젝트들을 초기화 한다
		private void FindGameObject()
		{
			m_ArmUnitProfileParentObj = transform.Find("ProfileUI").gameObject;
			// The shared profile UI is loaded under ProfileUI, and its two sprites are pointed at
			// the unit profile atlas.
			m_ArmUnitProfileUIObj = GL.Inst.LoadCommonArmUnitProfileUI(m_ArmUnitProfileParentObj);
			m_ProfileSpriteObj = m_ArmUnitProfileUIObj.transform.Find("ProfileSprite").gameObject;
			m_ArmSectionSpriteObj = m_ArmUnitProfileUIObj.transform.Find("ArmSectionSprite").gameObject;
			m_ProfileCountLabelObj = m_ArmUnitProfileUIObj.transform.Find("LabelOffset/CountLabel").gameObject;

			m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
			m_ArmSectionSprite = m_ArmSectionSpriteObj.GetComponent<UISprite>();
			m_ProfileCountLabel = m_ProfileCountLabelObj.GetComponent<UILabel>();

			m_ArmUnitProfileAtlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();
			m_ProfileSprite.atlas = m_ArmUnitProfileAtlas;
			m_ArmSectionSprite.atlas = m_ArmUnitProfileAtlas;
		}

		// 스크립트들을 초기화 한다
		private void InitScripts()
		{
			// When the layers differ, the parent's layer is copied to every object in the card;
			// the loaded profile's own UIPanel is then removed, so its widgets are drawn by the
			// unit-card panel, since NGUI draws widgets with their nearest parent panel.
			if ((transform.parent != null) && (this.gameObject.layer != transform.parent.gameObject.layer)) {
				Transform[] childObjects = this.GetComponentsInChildren<Transform>();
				foreach (Transform child in childObjects) {
					child.gameObject.layer = transform.parent.gameObject.layer;
				}
			}

			// UIPanel을 제거 해야 한다
			UnityEngine.Object.DestroyImmediate(m_ArmUnitProfileUIObj.GetComponent<UIPanel>());
		}

		// UI 데이터로 세팅한다
		private void SetUIData()
		{
			// A missing unit definition hides the card instead of showing empty sprites.
			if (m_ArmUnitData == null) {
				this.gameObject.SetActive(false);
			} else {
				m_ProfileSprite.spriteName = m_ArmUnitData.ProfileSpriteName;
				m_ProfileCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ArmSetCount);

				// The section mark is shown only for units whose section type is not None.
				if (m_ArmUnitData.SectionType != GLEnum.ArmSectionType.None) {
					m_ArmSectionSpriteObj.SetActive(true);
					m_ArmSectionSprite.spriteName = SNConst.GetArmMarkSpriteName(m_ArmUnitData.SectionType);
				} else {
					m_ArmSectionSpriteObj.SetActive(false);
				}
			}
		}
	}
}
