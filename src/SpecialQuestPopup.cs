/*
 * Builds the special quest popup from its prefab and fills the tabbed frame once loading
 * completes. A tab chosen by a caller or a click updates the frame's tab and tip and rebuilds the
 * quest list. SetQuestItems copies a hidden template once for each premium quest and maps each
 * copy to its quest in m_QuestItemDict. While the popup is open, SetQuestItems also runs on every
 * user quest list update. A click finds its quest through that map and opens it in a
 * PremiumQuestPopup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tabbed popup of the special (store) quests. Its Quest tab lists the user's premium quests; a
/// click opens that quest in the premium quest popup. The list follows the user's quest list while
/// the popup is open.
/// </summary>
public class SpecialQuestPopup : TabbedFramePopupBase
{
	private GameObject					m_ContentsUIObj = null;
	private GameObject					m_ItemGridObj = null;
	private GameObject					m_ItemSrcObj = null;
	private GameObject					m_MessageLabelObj = null;

	private UserInfoData				m_UserInfoData = null;
	private GLEnum.SpecialQuestPopupType m_ActivatedTab;
	/// <summary>
	/// Keys are the item copies now in the grid. SetQuestItems destroys every key before it
	/// rebuilds, and OnQuestItemClick finds the clicked quest here.
	/// </summary>
	private Dictionary<GameObject, UserQuestData> m_QuestItemDict;

	public SpecialQuestPopup()
	{
		// The same UserInfoData instance is used to subscribe in LateLoadPopup and to unsubscribe
		// in DestroyPopup, so both calls act on one event.
		m_UserInfoData = DM.Inst.UserInfoData;
		m_ActivatedTab = GLEnum.SpecialQuestPopupType.None;
		m_QuestItemDict = new Dictionary<GameObject, UserQuestData>();
	}

	/// <summary>
	/// A tab set before loading finishes is only stored; SetCommonFrameUIData applies it.
	/// </summary>
	public GLEnum.SpecialQuestPopupType ActiveTab
	{
		set
		{
			m_ActivatedTab = value;
			// The base LateLoadPopup sets m_LoadPopupComplete before it calls
			// SetCommonFrameUIData, so a tab re-set from there passes this check and is applied.
			if (m_LoadPopupComplete)
			{
				m_CommonFrameUI.ActiveTab = (int)m_ActivatedTab;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.SpecialQuestPopup, (int)m_ActivatedTab);
				SetQuestItems();
			}
		}
		get { return m_ActivatedTab; }
	}

	public override void LateLoadPopup()
	{
		// From here until DestroyPopup, every change to the user's quest list rebuilds the items.
		m_UserInfoData.UserQuestListUpdatedCallBack += SetQuestItems;
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		m_UserInfoData.UserQuestListUpdatedCallBack -= SetQuestItems;
		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/SpecialQuestPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		m_ItemGridObj = m_ContentsUIObj.transform.Find("Anchor_TL/Offset/ItemGrid").gameObject;
		m_ItemSrcObj = m_ItemGridObj.transform.Find("QuestItem").gameObject;
		m_MessageLabelObj = m_ContentsUIObj.transform.Find("Anchor_TM/Offset/MessageLabel").gameObject;
		// The template stays inactive, so only its activated copies show in the grid.
		m_ItemSrcObj.SetActive(false);

		// The base needs m_PopupPanelObj, which is set above.
		base.FindGameObjects();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.SpecialQuestPopup);

		// One title per tab index from 0 to Count - 1; a tab's index is its enum value cast to
		// int.
		string[] titles = new string[(int)GLEnum.SpecialQuestPopupType.Count];
		for (int i = 0; i < titles.Length; ++i)
			titles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.SpecialQuestPopup, i);
		m_CommonFrameUI.TabTitles = titles;

		// None means no tab was asked for before loading. Any other value goes back through the
		// setter, which now applies it.
		if (m_ActivatedTab != GLEnum.SpecialQuestPopupType.None)
			ActiveTab = m_ActivatedTab;
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The clicked tab index is cast straight to the enum, so frame tab i is enum value i.
		ActiveTab = (GLEnum.SpecialQuestPopupType)index;
	}

	private void SetQuestItems()
	{
		// The hidden template stays; only the items made from it go.
		foreach (GameObject itemObj in m_QuestItemDict.Keys)
		{
			// Destroy takes effect later in the frame. Unparenting first removes the old item from
			// the grid now, so the Reposition call below lays out only the new items.
			itemObj.transform.parent = null;
			Destroy(itemObj);
		}
		m_QuestItemDict.Clear();

		List<UserQuestData> questList = m_UserInfoData.GetUserQuestValidList(GLEnum.QuestType.Premium);
		for (int i = 0; i < questList.Count; ++i)
		{
			UserQuestData questData = questList[i];
			// A quest with no QuestData is skipped, but i still advances. Names can therefore skip
			// a number: 00, 02.
			if (questData.QuestData == null)
				continue;

			// Items are named by order so the grid keeps the list's order.
			GameObject itemObj = Instantiate(m_ItemSrcObj) as GameObject;
			// "{0:00}" pads to two digits: i = 3 gives "QuestItem03".
			itemObj.name = string.Format("QuestItem{0:00}", i);
			itemObj.transform.parent = m_ItemGridObj.transform;
			// Setting transform.parent keeps the world transform and changes the local scale, so
			// the template's local scale is copied back.
			itemObj.transform.localScale = m_ItemSrcObj.transform.localScale;
			itemObj.SetActive(true);

			itemObj.transform.Find("TitleLabel").GetComponent<UILabel>().text = questData.QuestData.Title;
			itemObj.transform.Find("DescLabel").GetComponent<UILabel>().text = questData.QuestData.Description;

			m_QuestItemDict.Add(itemObj, questData);
			// A click sends "OnQuestItemClick" to this popup's object. The handler finds the item
			// through UICamera.selectedObject.
			GL.Inst.InstallButtonMsg(itemObj, gameObject, "OnQuestItemClick");
		}

		UILabel messageLabel = m_MessageLabelObj.GetComponent<UILabel>();
		messageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoQuestListMessage);
		// The message shows only when no item was made, for example when the list is empty or no
		// quest has QuestData.
		m_MessageLabelObj.SetActive(m_QuestItemDict.Count == 0);

		UIGrid grid = m_ItemGridObj.GetComponent<UIGrid>();
		if (grid != null)
			grid.Reposition();
	}

	private void OnQuestItemClick()
	{
		UserQuestData questData;
		// A click on an object that is not a current item is ignored.
		if (UICamera.selectedObject == null || m_QuestItemDict.TryGetValue(UICamera.selectedObject, out questData) == false)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		PremiumQuestPopup popup = GL.Inst.PopupMgr.ShowPopup<PremiumQuestPopup>();
		// The quest is handed over after ShowPopup has returned the popup.
		popup.m_UserQuestData = questData;
	}
}
