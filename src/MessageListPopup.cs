/*
 * Tabbed popup for the message box. It loads the prefab, attaches MessageListPopupContentsUI and
 * hands it the popup, panel, user data and manage data. Tab changes go through ActiveTab, which
 * keeps the frame's tab index, the contents tab and a formatted tip in step. LateLoadPopup
 * subscribes the contents UI to three UserInfoData callbacks and DestroyPopup removes the same
 * three, so the two lists must stay paired. The target fields only store values for the write tab.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageListPopup : TabbedFramePopupBase {

	private GameObject					m_ContentsUIObj;

	private MessageListPopupContentsUI	m_ContentsUI;

	/// <summary>
	/// None means no tab has been requested; a tab set before loading is applied by
	/// SetCommonFrameUIData.
	/// </summary>
	private GLEnum.MessageListType		m_ActivatedTab;
	private GLEnum.MessageTarget		m_MessageTarget;

	private Dictionary<GLEnum.MessageListType, int>	m_TabIndexDict;

	//for Write Tab
	private UserInfoData				m_UserInfoData;
	private ManageInfoData				m_ManageInfoData;
	private string						m_TargetNickname;
	private long						m_TargetGuildID;
	private string						m_TargetGuildName;

	public MessageListPopup() {
		m_ActivatedTab = GLEnum.MessageListType.None;
		m_TabIndexDict = new Dictionary<GLEnum.MessageListType, int>();

		m_UserInfoData = DM.Inst.UserInfoData;
		m_ManageInfoData = DM.Inst.ManageData;

		m_TargetNickname = string.Empty;
		m_MessageTarget = GLEnum.MessageTarget.User;

		// -1 marks that no guild is targeted.
		m_TargetGuildID = -1;
		m_TargetGuildName = string.Empty;
	}

	public override void LoadPopup() {
		base.LoadPopup();
	}

	public override void LateLoadPopup() {
		#region @UserInfoData의 메시지 리스트 갱신 시 처리
		m_UserInfoData.UserMessageListUpdatedCallBack += m_ContentsUI.ResetMessageListItem;
		m_UserInfoData.UserMessageCountUpdatedCallBack += m_ContentsUI.ResetMessageNewMark;
		#endregion
		m_UserInfoData.ChatAndMessageBlockUpdateCallBack += m_ContentsUI.ResetWriteUI;

		base.LateLoadPopup();
	}

	public override void DestroyPopup() {
		#region @UserInfoData 에서 목록에 대한 Update Callback 처리
		m_UserInfoData.UserMessageListUpdatedCallBack -= m_ContentsUI.ResetMessageListItem;
		m_UserInfoData.UserMessageCountUpdatedCallBack -= m_ContentsUI.ResetMessageNewMark;
		#endregion
		m_UserInfoData.ChatAndMessageBlockUpdateCallBack -= m_ContentsUI.ResetWriteUI;

		base.DestroyPopup();
	}

	#region Accessors
	public GLEnum.MessageListType ActiveTab
	{
		get
		{
			return m_ActivatedTab;
		}

		set
		{
			m_ActivatedTab = value;
			// Before loading completes the setter only stores the value, because the frame and
			// contents UI do not exist yet.
			if(m_LoadPopupComplete) {
				int tabIndex = 0;
				// A type missing from the dictionary leaves tabIndex at 0.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);
				m_CommonFrameUI.ActiveTab = tabIndex;
				m_ContentsUI.ActiveTab = m_ActivatedTab;

				string tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.MessageListPopup, (int)m_ActivatedTab);
				// Write, Normal and Important tips receive the message duration and Keep receives
				// the keep limit; any other tab uses the raw tip string.
				switch (m_ActivatedTab) {
				case GLEnum.MessageListType.Write:
				case GLEnum.MessageListType.Normal:
				case GLEnum.MessageListType.Important:
					tip = string.Format (tip, StringUtil.GetBuildTimeString( GL.Inst.TimeMgr.GetTimeSpan(m_ManageInfoData.MessageDurationTime)));
					break;
				case GLEnum.MessageListType.Keep:
					tip = string.Format (tip, m_ManageInfoData.MessageMaxCountToKeep);
					break;
				}

				m_CommonFrameUI.Tip = tip;
			}
		}
	}

	public GLEnum.MessageTarget MessageTarget {
		get {
			return m_MessageTarget;
		}
		set {
			m_MessageTarget = value;
		}
	}

	public string TargetNickname {
		get {
			return m_TargetNickname;
		}
		set {
			m_TargetNickname = value;
		}
	}

	public long TargetGuildID {
		get {
			return m_TargetGuildID;
		}
		set {
			m_TargetGuildID = value;
		}
	}

	public string TargetGuildName {
		get {
			return m_TargetGuildName;
		}
		set {
			m_TargetGuildName = value;
		}
	}
	#endregion

	#region Override methods
	protected override void FindGameObjects() {
		// The prefab is instantiated and parented under the UI root before base.FindGameObjects,
		// which relies on the popup root and panel set here.
		m_PopupRootObj = MonoBehaviour.Instantiate(Resources.Load("Prefabs/Popup/MessageListPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts() {
		m_ContentsUI = m_ContentsUIObj.AddComponent<MessageListPopupContentsUI>();
		m_ContentsUI.m_MessagePopup = this;
		m_ContentsUI.m_MessagePopupPanel = m_PopupPanel;

		// For Write Tab
		m_ContentsUI.m_UserInfoData = this.m_UserInfoData;
		m_ContentsUI.m_ManageInfoData = this.m_ManageInfoData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData() {
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MessageListPopup);
		m_CommonFrameUI.Tip = string.Empty;

		// Tab i is mapped to the MessageListType whose value is i, so the tab order must match the
		// enum order.
		int tabCount = 4;

		string[] tabTitles = new string[tabCount];
		for (int tab = 0; tab < tabCount; ++tab){
			tabTitles[tab] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.MessageListPopup, tab);
			m_TabIndexDict.Add((GLEnum.MessageListType)tab, tab);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		if(m_ActivatedTab != GLEnum.MessageListType.None)
			this.ActiveTab = m_ActivatedTab;
	}

	protected override void OnTabBtnClick(int index) {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Reverse lookup from clicked index to tab type; an index with no entry changes nothing.
		foreach(GLEnum.MessageListType tabType in m_TabIndexDict.Keys) {
			if(m_TabIndexDict[tabType] == index) {
				this.ActiveTab = tabType;
				break;
			}
		}
	}
	#endregion
}
