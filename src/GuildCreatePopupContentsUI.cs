/*
 * Runs a two-step guild creation form inside a popup owned by GuildCreatePopup. Step one takes a
 * name and a description, and step two shows a grid of selectable guild marks and a create button
 * with its diamond cost. Start finds the child objects by fixed paths, wires button and input
 * messages, then fills the labels and empties the inputs. Next checks the name and swaps the
 * visible groups before building the mark items, and Before destroys them and swaps back. Create
 * opens a confirmation popup whose callback checks diamonds and reports the result to the owner
 * through OnCreateBtnClick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/GuildCreatePopup/GuildCreatePopupContentsUI")]
public class GuildCreatePopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Upper bound handed to StringUtil.GetCountString together with the creation diamond cost when
	/// the create button's count label is formatted.
	/// </summary>
	private const long COUNT_MAX_DIA = 999999;

	#region public 변수
	/// <summary>
	/// 팝업 관련
	/// </summary>
	public GuildCreatePopup m_GuildCreatePopup = null; // Set from GuildCreatePopup

	/// <summary>
	/// Read in FindGameObjects, so the owner must assign it before Start; its depth is the base for
	/// the description scroll panel (+1) and the mark scroll panel (+2).
	/// </summary>
	public UIPanel m_GuildCreatePopupPanel = null; // Set from owner(GuildCreatePopup)

	/// <summary>
	/// Read only in CreateConfirmCallBack, where DiamondCount is compared against
	/// GuildCreateDiaCount.
	/// </summary>
	public UserInfoData m_UserInfoData = null; // Set from owner(GuildCreatePopup)
	/// <summary>
	/// Set from owner(GuildCreatePopup)
	/// </summary>
	public GuildData.GuildCodeData m_GuildCodeData = null;
	#endregion

	#region private 변수 - UnityEngine
	/// <summary>
	/// Child objects found by path in FindGameObjects; if a path does not exist, reading
	/// .gameObject on the null Transform throws there.
	/// </summary>
	private GameObject m_AnchorMObj = null;
	private GameObject m_ContentsUIObj = null;
	private GameObject m_ButtonUIObj = null;

	private GameObject m_NameBGSpriteObj = null;
	private GameObject m_NameTitleLabelObj = null;
	private GameObject m_NameTipLabelObj = null;

	private GameObject m_ContentsBGSpriteObj = null;
	private GameObject m_ContentsTitleLabelObj = null;
	private GameObject m_ContentsPanelObj = null;
	private GameObject m_ContentsPanelBGSpriteObj = null;
	private GameObject m_ContentsLabelObj = null;

	private GameObject m_GuildMarkUIObj = null;
	private GameObject m_GuildMarkTipLabelObj = null;
	private GameObject m_GuildMarkTitleLabelObj = null;
	private GameObject m_GuildMarkContentsPanelObj = null;
	private GameObject m_GuildMarkContentsBGSpriteObj = null;
	/// <summary>
	/// Inactive template for the mark grid: SetGuildMarkUIData clones it, and its MarkBGSprite
	/// collider gives the grid cell size.
	/// </summary>
	private GameObject m_GuildMarkItemSrcObj = null;
	private GameObject m_GuildMarkItemBGSpriteObj = null;

	private GameObject m_CloseButtonObj = null;
	private GameObject m_CloseButtonLabelObj = null;
	private GameObject m_NextButtonObj = null;
	private GameObject m_NextButtonLabelObj = null;
	private GameObject m_BeforeButtonObj = null;
	private GameObject m_BeforeButtonLabelObj = null;
	private GameObject m_CreateButtonObj = null;
	private GameObject m_CreateButtonLabelObj = null;
	private GameObject m_CreateButtonCountLabelObj = null;
	#endregion

	#region private 변수 - 외부참조
	private UIInput m_NameInput = null;
	private UILabel m_NameTitleLabel = null;
	private UILabel m_NameTipLabel = null;

	private UIInput m_ContentsInput = null;
	private UILabel m_ContentsTitleLabel = null;
	private UIPanel m_ContentsPanel = null;
	private UIScrollView m_ContentsDraggablePanel = null;
	private UISprite m_ContentsPanelBGSprite = null;
	private UILabel m_ContentsLabel = null;

	private UILabel m_GuildMarkTipLabel = null;
	private UILabel m_GuildMarkTitleLabel = null;
	private UIPanel m_GuildMarkContentsPanel = null;
	private UIScrollView m_GuildMarkContentsDraggablePanel = null;
	private UISprite m_GuildMarkContentsBGSprite = null;

	private UILabel m_CloseButtonLabel = null;
	private UILabel m_NextButtonLabel = null;
	private UILabel m_BeforeButtonLabel = null;
	private UILabel m_CreateButtonLabel = null;
	private UILabel m_CreateButtonCountLabel = null;
	/// <summary>
	/// Collider on the template's MarkBGSprite; its size.x and size.y are the cell width and height
	/// of the mark grid.
	/// </summary>
	private BoxCollider m_GuildMarkItemBGBoxCollider = null;
	#endregion

	#region private 변수 - 게임 로직
	/// <summary>
	/// item
	/// </summary>
	private List<GuildCreateMarkItem> m_GuildMarkItemList = null;
	/// <summary>
	/// 길드 마크 종류
	/// </summary>
	private int m_GuildMarkID = -1;
	#endregion

	#region instance MonoBehaviour methdos
	/// <summary>
	/// FindGameObjects must run first because InitScripts and SetUIData use the references it
	/// caches.
	/// </summary>
	void Start()
	{
		m_GuildMarkItemList = new List<GuildCreateMarkItem>();
		// -1 means no mark chosen, and OnCreateBtnClick refuses to continue while it holds. It is
		// not reset by Before, so a grid rebuilt by Next shows the earlier choice again.
		m_GuildMarkID= -1;

		FindGameObjects();
		InitScripts();

		SetUIData();
	}
	#endregion

	#region private methods
	/// <summary>
	/// Caches every child and component reference, orders the inner panels above the popup, and
	/// hides the mark step so the form opens on the name step.
	/// </summary>
	private void FindGameObjects()
	{
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		m_ContentsUIObj = m_AnchorMObj.transform.Find("ContentsUI").gameObject;
		m_ButtonUIObj = m_AnchorMObj.transform.Find("ButtonUI").gameObject;
		m_GuildMarkUIObj = m_AnchorMObj.transform.Find("GuildMarkUI").gameObject;

		m_NameBGSpriteObj = m_ContentsUIObj.transform.Find("Name/BGSprite").gameObject;
		m_NameTitleLabelObj = m_ContentsUIObj.transform.Find("Name/LabelOffset/TitleLabel").gameObject;
		m_NameTipLabelObj = m_ContentsUIObj.transform.Find("Name/LabelOffset/TipLabel").gameObject;

		m_ContentsBGSpriteObj = m_ContentsUIObj.transform.Find("Contents/BGSprite").gameObject;
		m_ContentsTitleLabelObj = m_ContentsUIObj.transform.Find("Contents/LabelOffset/TitleLabel").gameObject;
		m_ContentsPanelObj = m_ContentsUIObj.transform.Find("Contents/ContentsPanel").gameObject;
		m_ContentsPanelBGSpriteObj = m_ContentsPanelObj.transform.Find("BGSprite").gameObject;
		m_ContentsLabelObj = m_ContentsPanelObj.transform.Find("LabelOffset/ContentsLabel").gameObject;

		m_GuildMarkTipLabelObj = m_GuildMarkUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;
		m_GuildMarkTitleLabelObj = m_GuildMarkUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_GuildMarkContentsPanelObj = m_GuildMarkUIObj.transform.Find("Contents/ContentsPanel").gameObject;
		m_GuildMarkContentsBGSpriteObj = m_GuildMarkUIObj.transform.Find("Contents/BGSprite").gameObject;
		m_GuildMarkItemSrcObj = m_GuildMarkUIObj.transform.Find("Contents/ContentsPanel/GuildMarkItem").gameObject;
		m_GuildMarkItemBGSpriteObj = m_GuildMarkItemSrcObj.transform.Find("MarkBGSprite").gameObject;

		m_CloseButtonObj = m_ButtonUIObj.transform.Find("Close").gameObject;
		m_CloseButtonLabelObj = m_CloseButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_NextButtonObj = m_ButtonUIObj.transform.Find("Next").gameObject;
		m_NextButtonLabelObj = m_NextButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_BeforeButtonObj = m_ButtonUIObj.transform.Find("Before").gameObject;
		m_BeforeButtonLabelObj = m_BeforeButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_CreateButtonObj = m_ButtonUIObj.transform.Find("Create").gameObject;
		m_CreateButtonLabelObj = m_CreateButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_CreateButtonCountLabelObj = m_CreateButtonObj.transform.Find("LabelOffset/CountLabel").gameObject;

		m_NameInput = m_NameBGSpriteObj.GetComponent<UIInput>();
		m_NameTitleLabel = m_NameTitleLabelObj.GetComponent<UILabel>();
		m_NameTipLabel = m_NameTipLabelObj.GetComponent<UILabel>();

		m_ContentsInput = m_ContentsBGSpriteObj.GetComponent<UIInput>();
		m_ContentsTitleLabel = m_ContentsTitleLabelObj.GetComponent<UILabel>();
		m_ContentsPanel = m_ContentsPanelObj.GetComponent<UIPanel>();
		m_ContentsDraggablePanel = m_ContentsPanelObj.GetComponent<UIScrollView>();
		m_ContentsPanelBGSprite = m_ContentsPanelBGSpriteObj.GetComponent<UISprite>();
		m_ContentsLabel = m_ContentsLabelObj.GetComponent<UILabel>();

		m_GuildMarkTipLabel = m_GuildMarkTipLabelObj.GetComponent<UILabel>();
		m_GuildMarkTitleLabel = m_GuildMarkTitleLabelObj.GetComponent<UILabel>();
		m_GuildMarkContentsPanel = m_GuildMarkContentsPanelObj.GetComponent<UIPanel>();
		m_GuildMarkContentsDraggablePanel = m_GuildMarkContentsPanelObj.GetComponent<UIScrollView>();
		m_GuildMarkContentsBGSprite = m_GuildMarkContentsBGSpriteObj.GetComponent<UISprite>();
		m_GuildMarkItemBGBoxCollider = m_GuildMarkItemBGSpriteObj.GetComponent<BoxCollider>();

		m_CloseButtonLabel = m_CloseButtonLabelObj.GetComponent<UILabel>();
		m_NextButtonLabel = m_NextButtonLabelObj.GetComponent<UILabel>();
		m_BeforeButtonLabel = m_BeforeButtonLabelObj.GetComponent<UILabel>();
		m_CreateButtonLabel = m_CreateButtonLabelObj.GetComponent<UILabel>();
		m_CreateButtonCountLabel = m_CreateButtonCountLabelObj.GetComponent<UILabel>();

		// The mark panel sits one depth above the description panel, and both sit above the popup
		// panel.
		m_ContentsPanel.depth = m_GuildCreatePopupPanel.depth + 1;
		m_GuildMarkContentsPanel.depth = m_GuildCreatePopupPanel.depth + 2;

		// Only the name/description group with Close and Next stays visible at first.
		m_GuildMarkUIObj.SetActive(false);
		m_BeforeButtonObj.SetActive(false);
		m_CreateButtonObj.SetActive(false);
		// The template mark item stays inactive and is only cloned; ClearGuildMarkUIData keeps it.
		m_GuildMarkItemSrcObj.SetActive(false);
	}

	private void InitScripts()
	{
		// A click on the description background routes to OnContentsPanelBGClick, which focuses
		// the description input.
		GL.Inst.InstallButtonMsg(m_ContentsPanelBGSpriteObj, gameObject, "OnContentsPanelBGClick");

		GL.Inst.InstallButtonMsg(m_NextButtonObj, gameObject, "OnNextBtnClick");
		GL.Inst.InstallButtonMsg(m_CloseButtonObj, gameObject, "OnCloseBtnClick");
		GL.Inst.InstallButtonMsg(m_BeforeButtonObj, gameObject, "OnBeforeBtnClick");
		GL.Inst.InstallButtonMsg(m_CreateButtonObj, gameObject, "OnCreateBtnClick");

		// Both the installed input message and onSubmit call OnContentsInput, so the background
		// resizes to the printed text.
		GL.Inst.InstallInputMsg(m_ContentsBGSpriteObj, gameObject, "OnContentsInput");
		m_ContentsInput.onSubmit = GL.Inst.GetEventDelegateList(this, "OnContentsInput");
	}

	/// <summary>
	/// Reads m_GuildCodeData for the name length bounds and the creation cost, so the owner must
	/// set it before Start.
	/// </summary>
	private void SetUIData()
	{
		m_NameTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildName);
		m_ContentsTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDesc);
		string anchorMsg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage);
		// The length message is filled with the name title, the minimum and the maximum.
		// OnNextBtnClick reuses the same format for its length error.
		m_NameTipLabel.text = string.Format(anchorMsg, m_NameTitleLabel.text, m_GuildCodeData.MinCharGuildName, m_GuildCodeData.MaxCharGuildName);

		m_CreateButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildCreate);
		m_CreateButtonCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, m_GuildCodeData.GuildCreateDiaCount);
		m_CloseButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Close);
		m_NextButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Next);
		m_BeforeButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Before);

		m_GuildMarkTipLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildCreatePopup, 0);
		m_GuildMarkTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildCreateMarkSelect);

		// Ends setup by emptying the inputs and sizing the description background.
		ResetWriteUIData();
	}

	/// <summary>
	/// Clears both inputs and caps name typing at MaxCharGuildName. The final OnContentsInput call
	/// shrinks the description background to the now empty label.
	/// </summary>
	private void ResetWriteUIData()
	{
		m_NameInput.value = string.Empty;
		m_NameInput.defaultText = string.Empty;
		m_NameInput.characterLimit = m_GuildCodeData.MaxCharGuildName;
		m_ContentsInput.value = string.Empty;
		m_ContentsInput.defaultText = string.Empty;
		// Scrolls the description panel back to its start after the text is cleared.
		m_ContentsDraggablePanel.ResetPosition();
		OnContentsInput();
	}

	#region GuildMark UI

	/// <summary>
	/// GuildMark UI 데이터 Clear
	/// </summary>
	private void ClearGuildMarkUIData()
	{
		// Destroys the marks; the inactive template GuildMarkItem is kept by GL.DestroyChildren.
		GL.Inst.DestroyChildren(m_GuildMarkContentsPanelObj.transform);
		// The list is cleared together with the destroyed objects, so OnGuildMarkSelect only loops
		// over items that still exist.
		m_GuildMarkItemList.Clear();
	}

	/// <summary>
	/// GuildMark UI 데이터 다시 설정
	/// </summary>
	private void SetGuildMarkUIData()
	{
		// Mark IDs come from DM.Inst.GuildCodeData, not from the m_GuildCodeData field. If the
		// list is empty, nothing is built and the panel alpha and scroll position stay as they
		// were.
		List<int> guildCreateMarkList = DM.Inst.GuildCodeData.GetGuildCreateMarkDataList();
		if (guildCreateMarkList.Count == 0)
		{
			return;
		}

		GameObject tempGuildMarkItemObj = null;
		Vector3 tempAnchorPosition = Vector3.zero;
		GuildCreateMarkItem tempGuildMarkItem = null;
		float guildMarkItemWidth = m_GuildMarkItemBGBoxCollider.size.x;
		float guildMarkItemHeight = m_GuildMarkItemBGBoxCollider.size.y;
		// Items are positioned by their centre, so the first column starts half a cell in and the
		// first row starts half a cell plus 10 down.
		float guildMarkItemLeftPosX = guildMarkItemWidth / 2.0f;
		float guildMarkItemTopPosY = -guildMarkItemHeight / 2.0f - 10.0f; // NOTE : GuildMarkItemBGSpriteObj 피벳 center
		// Requires the background to be at least one cell wide, because the column count is a
		// divisor below. For example, width 500 and cells of 120x100 give 4 columns, a margin of
		// (500-480)/2 = 10, a left x of 60+10 = 70 and a top y of -60.
		int guildMarkColumn = (int)(m_GuildMarkContentsBGSprite.width / guildMarkItemWidth);
		float anchorPosXMargin = (m_GuildMarkContentsBGSprite.width - (guildMarkItemWidth * (float)guildMarkColumn)) / 2.0f;
		guildMarkItemLeftPosX += anchorPosXMargin;

		for (int i = 0, iMax = guildCreateMarkList.Count; i < iMax; ++i)
		{
			tempGuildMarkItemObj = Instantiate(m_GuildMarkItemSrcObj) as GameObject;
			// The clone is parented beside the template inside the scroll panel; scale is then
			// reset to one after the reparenting.
			tempGuildMarkItemObj.transform.parent = m_GuildMarkItemSrcObj.transform.parent;
			tempAnchorPosition = Vector3.zero;
			// Continuing the example, item 5 lands in column 5%4 = 1 at x = 70+120 = 190 and in
			// row 5/4 = 1 at y = -60-100 = -160.
			tempAnchorPosition.x = guildMarkItemLeftPosX + (guildMarkItemWidth * ((float)(i % guildMarkColumn)));
			tempAnchorPosition.y = guildMarkItemTopPosY - (guildMarkItemHeight * ((float)(i / guildMarkColumn))); // NOTE : 소수점이하 버림
			tempGuildMarkItemObj.transform.localPosition = tempAnchorPosition;
			tempGuildMarkItemObj.transform.localScale = Vector3.one;
			// Adding the component while inactive delays GuildCreateMarkItem.Awake until
			// SetActive(true). By then the ID, code data, choice flag and callback are set, and
			// Awake reads them.
			tempGuildMarkItemObj.SetActive(false);
			tempGuildMarkItem = tempGuildMarkItemObj.AddComponent<GuildCreateMarkItem>();
			tempGuildMarkItem.m_GuildCodeData = m_GuildCodeData;
			tempGuildMarkItem.m_GuildMarkID = guildCreateMarkList[i];
			tempGuildMarkItem.m_IsChoice = (m_GuildMarkID == guildCreateMarkList[i]);
			tempGuildMarkItem.m_SelectMarkAction = OnGuildMarkSelect;
			tempGuildMarkItemObj.SetActive(true);

			m_GuildMarkItemList.Add(tempGuildMarkItem);
		}

		// Makes the mark panel fully visible and scrolls it back to its start once the items
		// exist.
		m_GuildMarkContentsPanel.alpha = 1.0f;
		m_GuildMarkContentsDraggablePanel.ResetPosition();
	}

	/// <summary>
	/// Stores the chosen ID, then turns the choice sprite on for items whose ID matches and off for
	/// all the others.
	/// </summary>
	private void OnGuildMarkSelect(int selectedMarkID)
	{
		m_GuildMarkID = selectedMarkID;

		bool isChoice = false;
		foreach (GuildCreateMarkItem obj in m_GuildMarkItemList)
		{
			isChoice = (selectedMarkID == obj.m_GuildMarkID);
			obj.SetUpdateUIData(isChoice);
		}
	}

	#endregion
	#endregion

	#region Event
	private void OnContentsInput()
	{
		// Height is the label's printed height scaled by its local scale; for example, 72 printed
		// pixels at scale 1 stretch the background to 72 while its width is kept.
		float anchorPanelHeight = m_ContentsLabel.printedSize.y * m_ContentsLabel.transform.localScale.y;

		GL.Inst.StretchUIWidget(m_ContentsPanelBGSprite, m_ContentsPanelBGSprite.width, anchorPanelHeight);
	}

	private void OnContentsPanelBGClick()
	{
		m_ContentsInput.isSelected = true;
	}

	/// <summary>
	/// Checks the trimmed name in order: empty, length bounds, StringUtil validation, then the
	/// comma-separated filter list. The first failure shows an alert and leaves the form on step
	/// one.
	/// </summary>
	private void OnNextBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		string inputText = m_NameInput.value.Trim();
		if (string.IsNullOrEmpty(inputText) == true)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
			return;
		}

		string errorTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidInputTitle);
		string errorMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage);
		// 인풋 문자열 검증
		if (inputText.Length < m_GuildCodeData.MinCharGuildName || inputText.Length > m_GuildCodeData.MaxCharGuildName)
		{
			errorMessage = string.Format(errorMessage, m_NameTitleLabel.text, m_GuildCodeData.MinCharGuildName, m_GuildCodeData.MaxCharGuildName);
			GL.Inst.ShowAlertPopup(errorTitle, errorMessage, null);
			return;
		}

		if (StringUtil.InputStringValidate(inputText) == false)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputFilterTitle, GLEnum.MessageStringType.InvalidInputFilterMessage, null);
			return;
		}

		if (string.IsNullOrEmpty(DM.Inst.ManageData.NameFilterText) == false)
		{
			string[] filterStringArray = DM.Inst.ManageData.NameFilterText.Split(',');
			foreach (string filterString in filterStringArray)
			{
				// Empty entries, such as those produced by ",," or a trailing comma, are skipped
				// so they cannot match every name.
				if (string.IsNullOrEmpty(filterString) == false)
				{
					// The raw text is matched as typed, and the lowercased text catches mixed
					// case; for example, the filter "abc" matches "xABCx" through ToLower.
					if (inputText.Contains(filterString) == true || inputText.ToLower().Contains(filterString) == true)
					{
						GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputFilterTitle, GLEnum.MessageStringType.InvalidInputFilterMessage);
						return;
					}
				}
			}
		}

		// Swaps to step two: description hidden, marks shown, and Close/Next replaced by
		// Before/Create.
		m_ContentsUIObj.SetActive(false);
		m_GuildMarkUIObj.SetActive(true);
		m_CloseButtonObj.SetActive(false);
		m_NextButtonObj.SetActive(false);
		m_BeforeButtonObj.SetActive(true);
		m_CreateButtonObj.SetActive(true);

		// Rebuilds the grid each time step two opens; Before destroys it, so repeated Next presses
		// do not stack items.
		SetGuildMarkUIData();
	}

	private void OnBeforeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Destroys the mark items before going back so the next visit builds a fresh grid.
		ClearGuildMarkUIData();

		m_ContentsUIObj.SetActive(true);
		m_GuildMarkUIObj.SetActive(false);
		m_CloseButtonObj.SetActive(true);
		m_NextButtonObj.SetActive(true);
		m_BeforeButtonObj.SetActive(false);
		m_CreateButtonObj.SetActive(false);
	}

	/// <summary>
	/// Needs a chosen mark, then passes the trimmed name and mark ID to a confirmation popup whose
	/// close action is CreateConfirmCallBack.
	/// </summary>
	private void OnCreateBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		string inputName = m_NameInput.value.Trim();

		if (m_GuildMarkID == -1)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildCreateNotSelectMarkTitle, GLEnum.MessageStringType.GuildCreateNotSelectMarkMessage);
			return;
		}

		GuildCreateConfirmPopup guildCreateConfirmPopup = GL.Inst.PopupMgr.ShowPopup<GuildCreateConfirmPopup>();
		guildCreateConfirmPopup.m_GuildName = inputName;
		guildCreateConfirmPopup.m_GuildMarkID = m_GuildMarkID;
		guildCreateConfirmPopup.m_CloseAction = CreateConfirmCallBack;
	}
	#endregion

	#region CallBack methods
	private void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Reports a cancel to the owner with empty strings but the current mark ID.
		m_GuildCreatePopup.OnCreateBtnClick(false, string.Empty, string.Empty, m_GuildMarkID);
	}

	/// <summary>
	/// Does nothing on cancel. If diamonds are below the creation cost, it shows the lack-diamond
	/// popup and reports nothing. Otherwise it rereads the trimmed name and description and reports
	/// success to the owner.
	/// </summary>
	private void CreateConfirmCallBack(bool ok)
	{
		if (ok == false)
		{
			return;
		}

		if (m_UserInfoData.DiamondCount < m_GuildCodeData.GuildCreateDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}
		string inputName = m_NameInput.value.Trim();
		string inputContents = m_ContentsInput.value.Trim();

		m_GuildCreatePopup.OnCreateBtnClick(true, inputName, inputContents, m_GuildMarkID);
	}
	#endregion

	#region GuildCreateMarkItem
	/// <summary>
	/// Component added at runtime to each cloned mark. The owner sets its public fields while the
	/// clone is inactive, and Awake then uses them to find children, install the click and pick the
	/// sprite.
	/// </summary>
	private class GuildCreateMarkItem : MonoBehaviour
	{
		public GuildData.GuildCodeData m_GuildCodeData = null;
		public Action<int> m_SelectMarkAction = null;
		public int m_GuildMarkID = 0;
		public bool m_IsChoice = false;

		private GameObject m_MarkBGSpriteObj = null;
		private GameObject m_GuildMarkSpriteObj = null;
		private GameObject m_ChoiceSpriteObj = null;

		private UISprite m_GuildMarkSprite = null;
		private UIAtlas m_GuildMarkAtlas = null;

		void Awake()
		{
			FindGameObjects();
			InitScripts();
			SetUIData();
		}

		private void FindGameObjects()
		{
			m_MarkBGSpriteObj = transform.Find("MarkBGSprite").gameObject;
			m_ChoiceSpriteObj = transform.Find("BuyedSprite").gameObject;
			m_GuildMarkSpriteObj = transform.Find("MarkSprite").gameObject;

			m_GuildMarkSprite = m_GuildMarkSpriteObj.GetComponent<UISprite>();

			// The sprite keeps the template's atlas if the guild mark atlas fails to load.
			m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
			if (m_GuildMarkAtlas != null)
			{
				m_GuildMarkSprite.atlas = m_GuildMarkAtlas;
			}

			// Shows the choice sprite when this item's ID equaled the stored selection at build
			// time.
			m_ChoiceSpriteObj.SetActive(m_IsChoice);
		}

		private void InitScripts()
		{
			GL.Inst.InstallButtonMsg(m_MarkBGSpriteObj, gameObject, "OnGuildMarkIconClick");
		}

		private void SetUIData()
		{
			m_GuildMarkSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_GuildMarkID);
		}

		/// <summary>
		/// Called by OnGuildMarkSelect to keep the choice flag and the visible choice sprite in
		/// step.
		/// </summary>
		public void SetUpdateUIData(bool isChoice)
		{
			m_IsChoice = isChoice;
			m_ChoiceSpriteObj.SetActive(m_IsChoice);
		}

		/// <summary>
		/// Forwards this item's ID to the owner's OnGuildMarkSelect when a callback is set.
		/// </summary>
		private void OnGuildMarkIconClick()
		{
			if (m_SelectMarkAction != null)
			{
				m_SelectMarkAction(m_GuildMarkID);
			}
		}
	}
	#endregion
}
