/*
 * Loads the quest list popup from its prefab, attaches QuestListPopupContentsUI to its ContentsUI
 * child, and keeps the frame's tab, tip and contents on the same quest list type. FindGameObjects
 * must run before InitScripts, which reads the object it found. InitScripts must run before
 * LateLoadPopup, which subscribes the contents to the user's quest list and quest data updates.
 * DestroyPopup removes those handlers.
 */
using UnityEngine;

/// <summary>
/// Tabbed popup of the user's quests: Main, Daily and Weekly tabs, tab index i being
/// QuestListType i. Its contents follow the user's quest list and quest data while it is open.
/// </summary>
public class QuestListPopup : TabbedFramePopupBase
{
	private GameObject					m_ContentsUIObj = null;
	private QuestListPopupContentsUI	m_ContentsUI = null;
	private UserInfoData				m_UserInfoData = null;
	/// <summary>
	/// None means no tab was asked for, so the frame's tab is left as it is.
	/// </summary>
	private GLEnum.QuestListType		m_ActivatedTab;

	public QuestListPopup()
	{
		m_UserInfoData = DM.Inst.UserInfoData;
		m_ActivatedTab = GLEnum.QuestListType.None;
	}

	/// <summary>
	/// A tab set before loading finishes is only stored; SetCommonFrameUIData applies it.
	/// </summary>
	public GLEnum.QuestListType ActiveTab
	{
		set
		{
			m_ActivatedTab = value;
			if (m_LoadPopupComplete)
			{
				m_CommonFrameUI.ActiveTab = (int)m_ActivatedTab;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.QuestListPopup, (int)m_ActivatedTab);
				m_ContentsUI.ActiveTab = m_ActivatedTab;
			}
		}
		get { return m_ActivatedTab; }
	}

	public UISprite GetActivateNewMarkSprite(int tabIndex)
	{
		// Before loading completes the frame UI may be absent, so callers get null and must check
		// for it.
		if (m_LoadPopupComplete == false)
			return null;
		return m_CommonFrameUI.GetActivateNewMarkSprite(tabIndex);
	}

	public override void LateLoadPopup()
	{
		// m_ContentsUI exists only after InitScripts; DestroyPopup removes the same handlers.
		m_UserInfoData.UserQuestListUpdatedCallBack += m_ContentsUI.ResetQuestListItem;
		m_UserInfoData.UserQuestDataUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		// Without this, the user data would keep calling into the contents of a destroyed popup.
		m_UserInfoData.UserQuestListUpdatedCallBack -= m_ContentsUI.ResetQuestListItem;
		m_UserInfoData.UserQuestDataUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;

		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/QuestListPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<QuestListPopupContentsUI>();
		m_ContentsUI.m_QuestPopup = this;
		m_ContentsUI.m_QuestPopupPanel = m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.QuestListPopup);

		// One title per list type below Count; i is both the tab index and the string index.
		string[] titles = new string[(int)GLEnum.QuestListType.Count];
		for (int i = 0; i < titles.Length; ++i)
			titles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.QuestListPopup, i);
		m_CommonFrameUI.TabTitles = titles;

		if (m_ActivatedTab != GLEnum.QuestListType.None)
			ActiveTab = m_ActivatedTab;
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The clicked index is cast straight to the list type, so the tab order must follow
		// QuestListType.
		ActiveTab = (GLEnum.QuestListType)index;
	}
}
