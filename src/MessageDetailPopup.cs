/*
 * Shows a single user message in a 900 by 640 mini-frame popup and reports what the reader chose
 * once it closes. FindGameObjects instantiates the prefab under the game UI root. InitScripts
 * attaches the contents UI and hands it the message, the user info and the list UI, so those must
 * be assigned beforehand. The buttons record keep and delete flags and hide the popup, and
 * DestroyPopup passes the message and those flags to the ending callback. Replying drops the
 * ending callback so that only the reply callback reports.
 */
using UnityEngine;
using System;

public class MessageDetailPopup : MiniFramePopupBase 
{
	private const float POPUP_WIDTH = 900f;
	private const float POPUP_HEIGHT = 640f;

	GameObject							m_ContentsUIObj				= null;
	MessageDetailPopupContentsUI		m_ContentsUI 				= null;
	UserMessageData						m_UserMessageData 			= null;

	public MessageListPopupContentsUI 	m_MessageListPopupContentsUI= null;

	Action<UserMessageData,bool,bool>	m_DetailEndingCallBack 		= null;
	System.Action<string>				m_ReplyCallBack 			= null;

	bool								m_IsKeep					= false;
	bool								m_IsDelete					= false;
	
	UserInfoData						m_UserInfoData 				= null;


	public MessageDetailPopup() 
	{
		m_UserMessageData = null;
		m_DetailEndingCallBack = null;
		m_IsKeep = false;
		m_IsDelete = false;
		
		// User info is read once here and later handed to the contents UI.
		m_UserInfoData = DM.Inst.UserInfoData;
	}

	public UserMessageData UserMessageData
	{
		get{
			return m_UserMessageData;
		}
		set{
			m_UserMessageData = value;
		}
	}

	public Action<UserMessageData,bool,bool> DetailEndingCallBack
	{
		get
		{
			return m_DetailEndingCallBack;
		}
		set
		{
			m_DetailEndingCallBack = value;
		}
	}

	public Action<string> ReplyCallBack
	{
		get {
			return m_ReplyCallBack;
		}
		set {
			m_ReplyCallBack = value;
		}
	}

	public void UpdateMessageUI(UserMessageData userMessageData)
	{
		// This does nothing until InitScripts has created the contents UI.
		if(m_ContentsUI == null || userMessageData == null)
			return;

		m_ContentsUI.UpdateUI(userMessageData);
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup()
	{
		if(m_DetailEndingCallBack != null)
		{
			// The callback is cleared after it is called, so a repeated DestroyPopup reports only
			// once.
			m_DetailEndingCallBack(m_UserMessageData, m_IsKeep, m_IsDelete);
			m_DetailEndingCallBack = null;
		}
	
		base.DestroyPopup();
	}
	
	public void OnMessageBtnClick(bool isKeep, bool isDelete)
	{

		// The choice is only stored here; it reaches the ending callback in DestroyPopup.
		m_IsKeep = isKeep;
		m_IsDelete = isDelete;

		HidePopup();
	}

	public void ReplyMessage(string targetName)
	{
		if(string.IsNullOrEmpty(targetName)) return;
			
		if(m_ReplyCallBack != null)
		{
			// The ending callback is dropped so that closing after a reply skips the keep/delete
			// report. Without a reply callback, nothing happens and the popup stays open.
			m_DetailEndingCallBack = null;
			m_ReplyCallBack(targetName);
			HidePopup();
		}
	}

	//==============================================
	//FindGameObjects ~ InitScripts
	//==============================================	
	//==============================================	
	//FindGameObjects
	//==============================================
	protected override void InitVariables()
	{
		base.InitVariables();
		
		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		//Prefabs/Popup/MessageDetailPopup
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/MessageDetailPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{	
		//Score->ContentsUI
		m_ContentsUI = m_ContentsUIObj.AddComponent<MessageDetailPopupContentsUI>();
		m_ContentsUI.m_MessagePopup = this;
		m_ContentsUI.m_MessagePopupPanel = m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		// The message is copied at setup; later changes to UserMessageData do not reach the
		// contents UI, so use UpdateMessageUI instead.
		m_ContentsUI.m_UserMessageData = m_UserMessageData;
		m_ContentsUI.m_MessageListPopupContentsUI = m_MessageListPopupContentsUI;

		base.InitScripts();
	}
	
	//==============================================
	//CommonFrameUI 
	//==============================================
	protected override void SetCommonFrameUIData()
	{	
		// The title is taken from the localized strings by popup type.
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MessageDetailPopup);
	}
}
