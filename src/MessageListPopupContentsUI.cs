/*
 * Drives the content area of a message popup: a Write form that sends to a user, guild or family,
 * and paged or kept message lists shown through the RecyclerView base class. Setting ActiveTab
 * clears the rows, resets paging and then either shows the form or sends an HTTP list request.
 * List callbacks store paging totals, and ResetMessageListItem rebuilds the rows from
 * m_UserInfoData when it is called. Paging handlers move m_CurrPageIndex and request again. Delete
 * and keep requests record m_DeleteCount so their callbacks can lower m_TotalMessageCount and let
 * CheckNextMessageList decide whether to refetch. Start must run before anything else, because
 * every handler uses the widget references it caches.
 */
using System.Collections.Generic;
using UnityEngine;

//================================================================================
//  MessageListPopup ContentsUI
//================================================================================
[AddComponentMenu("Project/Popup/MessageListPopup/MessageListPopupContentsUI")]
public class MessageListPopupContentsUI : RecyclerView
{
	/// <summary>
	/// Passed as the first argument to StringUtil.GetCountString for every count written into the
	/// page info label, both for server pages and for the kept list.
	/// </summary>
	private const long												MAX_PAGE_COUNT = 9999;

	/// <summary>
	/// Owning popup. Its ActiveTab, MessageTarget, TargetNickname and guild fields steer most
	/// branches in this class, and SetUIData reads it during Start, so it must be assigned before
	/// Start runs.
	/// </summary>
	public MessageListPopup											m_MessagePopup;
	/// <summary>
	/// Its depth is read in FindGameObjects to place the contents and item panels one level above
	/// it, so it must be assigned before Start.
	/// </summary>
	public UIPanel													m_MessagePopupPanel;

	/// <summary>
	/// Source of the message lists, the New message counts and the CanMessage check that gates both
	/// the Write tab and sending.
	/// </summary>
	public UserInfoData												m_UserInfoData;
	/// <summary>
	/// Supplies MessageMaxCountToKeep, the limit checked locally before a keep request is sent.
	/// </summary>
	public ManageInfoData											m_ManageInfoData;

	private GameObject												m_BGSpriteObj;
	private GameObject												m_WriteUIObj;
	private GameObject												m_ReceiverObj;
	private GameObject												m_ReceiverTitleLabelObj;
	private GameObject												m_ReceiverBGSpriteObj;
	private GameObject												m_TitleTitleLabelObj;
	private GameObject												m_TitleBGSpriteObj;
	private GameObject												m_ContentsTitleLabelObj;
	private GameObject												m_ContentsBGSpriteObj;
	private GameObject												m_ContentsPanelObj;
	private GameObject												m_ContentsPanelBGSpriteObj;
	private GameObject												m_ContentsLabelObj;
	private GameObject												m_ItemPanelObj;
	private GameObject												m_ItemPanelScrollBarObj;
	private GameObject												m_MessageUIObj;
	private GameObject												m_MessageBGSpriteObj;
	private GameObject												m_MessageLabelObj;
	private GameObject												m_ItemSrcObj;
	private GameObject												m_ItemBGSpriteObj;
	private GameObject												m_ListButtonUIObj;
	private GameObject												m_SelectAllBtnObj;
	private GameObject												m_SelectAllBtnLabelObj;
	private GameObject												m_DeleteSelectedBtnObj;
	private GameObject												m_DeleteSelectedBtnLabelObj;
	private GameObject												m_PagingButtonUIObj;
	private GameObject												m_PrevBtnObj;
	private GameObject												m_NextBtnObj;
	private GameObject												m_PrevEndBtnObj;
	private GameObject												m_NextEndBtnObj;
	private GameObject												m_WriteButtonUIObj;
	private GameObject												m_SendBtnObj;
	private GameObject												m_SendBtnLabelObj;
	private GameObject												m_InfoUIObj;
	private GameObject												m_InfoUILabelObj;

	private UISprite												m_BGSprite;
	private UILabel													m_ReceiverTitleLabel;
	private UIInput													m_ReceiverInput;
	private UILabel													m_TitleTitleLabel;
	private UIInput													m_TitleInput;
	private UILabel													m_ContentsTitleLabel;
	private UIInput													m_ContentsInput;
	private UIPanel													m_ContentsPanel;
	private UIScrollView											m_ContentsDraggablePanel;
	private UISprite												m_ContentsPanelBGSprite;
	private UILabel													m_ContentsLabel;
	private UIPanel													m_ItemPanel;
	private UISprite												m_MessageBGSprite;
	private UILabel													m_MessageLabel;
	private BoxCollider												m_ItemBGBoxCollider;
	private UILabel													m_SelectAllBtnLabel;
	private UILabel													m_DeleteSelectedBtnLabel;
	private UILabel													m_SendBtnLabel;
	private UILabel													m_InfoUILabel;
	private UIScrollBar												m_ContentsScrollBar;

	/// <summary>
	/// Rows currently shown. SetMessageListItem replaces it with the list returned by user data,
	/// and ClearListItem empties it, so select-all and delete act on exactly this list.
	/// </summary>
	private List<UserMessageData>									m_MessageDataList;
	/// <summary>
	/// True once the Keep list has been requested. Later visits to the Keep tab then reuse user
	/// data without a request, and RequestMessageKeep clears it so the next visit fetches again.
	/// </summary>
	private bool													m_IsKeepingListLoaded;
	/// <summary>
	/// Zero-based page index sent to the server. For example, index 2 with 10 per page covers
	/// messages 21 to 30.
	/// </summary>
	private long													m_CurrPageIndex;
	/// <summary>
	/// Page size from the last list response. It is 0 until the first response arrives and after
	/// every ResetPagingVariables.
	/// </summary>
	private int														m_CountPerPage;
	/// <summary>
	/// Total across all pages from the last list response, lowered locally by m_DeleteCount after a
	/// successful delete or keep.
	/// </summary>
	private long													m_TotalMessageCount;
	/// <summary>
	/// Filter sent with every list request. It is reset to All in ResetPagingVariables and not
	/// assigned anywhere else in this class.
	/// </summary>
	private GLEnum.NormalMessageType								m_CurrNormalMessageFilter;
	/// <summary>
	/// False until the recycler view is built. SetMessageListItem uses it to choose between
	/// SetRecyclerView and UpdateRecyclerView, and ClearListItem resets it because it destroys the
	/// built rows.
	/// </summary>
	private bool													m_IsMessageLoad;
	/// <summary>
	/// Number of messages in the pending delete or keep request, subtracted from
	/// m_TotalMessageCount when the callback reports success.
	/// </summary>
	private int														m_DeleteCount;

	/// <summary>
	/// Set by ShowNextMessage and run once by ResetMessageListItem with the first or last row of
	/// the newly loaded page, then set back to null.
	/// </summary>
	private System.Action<UserMessageData>							m_DetailNextCallBack;
	/// <summary>
	/// Direction for m_DetailNextCallBack: true hands over the first row of the new page, false the
	/// last row.
	/// </summary>
	private bool													m_IsNext;
	/// <summary>
	/// Set by every list request so ResetMessageListItem destroys the previous page's rows before
	/// the new list is shown; ResetMessageListItem clears it again.
	/// </summary>
	private bool													m_ResetPage;

	//===============================================================================
	// Unity Functions
	//===============================================================================
	void Start()
	{
		m_MessageDataList				= new List<UserMessageData>();
		m_IsKeepingListLoaded			= false;
		m_IsMessageLoad					= false;
		m_DeleteCount					= 0;
		m_DetailNextCallBack			= null;
		m_IsNext						= false;
		m_ResetPage						= false;

		// Paging starts at page 0, with page size and total at 0 until the first list response
		// arrives.
		ResetPagingVariables();
		// FindGameObjects must come first, because InitScripts, DoStretch and SetUIData all use
		// the widgets it caches.
		FindGameObjects();
		InitScripts();
		DoStretch();
		SetUIData();
	}

	//===============================================================================
	// Properties
	//===============================================================================
	public GLEnum.MessageListType ActiveTab
	{
		// Every tab change first hides the form and the info label, destroys the rows and resets
		// paging. Switching tabs therefore always starts from page 0 with the All filter.
		set
		{
			ActivateWriteUIObj(false);
			m_InfoUIObj.SetActive(false);
			ClearListItem();
			ResetPagingVariables();

			switch(value)
			{
				case GLEnum.MessageListType.Write:
				{
					// When CanMessage fails, the form stays hidden and the message area shows the
					// block notice, formatted with the time the block ends.
					if(m_UserInfoData.CanMessage() == true)
					{
						ActivateWriteUIObj(true);
						ResetWriteUIData();
						// Runs after ResetWriteUIData so that a nickname handed over by a reply is
						// not wiped by the reset.
						CheckTargetNickname();
					}
					else
					{
						m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BlockSendMessage,
							GL.Inst.TimeMgr.DateTimeBaseString(DM.Inst.UserInfoData.MessageEndTime));
						m_MessageUIObj.SetActive(true);
					}
				}
				break;		

				case GLEnum.MessageListType.Normal:
				case GLEnum.MessageListType.Important:
				{
					// Both tabs send the same request; GetMessageGroupType maps the active tab to
					// the group sent to the server.
					RequestMessageList();
				}
				break;	

				case GLEnum.MessageListType.Keep:
				{
					// The Keep list is fetched only on the first visit, or after a keep request
					// has cleared the flag. Otherwise the rows are rebuilt from data already held
					// in m_UserInfoData.
					if(m_IsKeepingListLoaded == true)
					{
						SetMessageListItem();
					}
					else
					{
						m_IsKeepingListLoaded = true;
						RequestKeepingMessageList();
					}
				}
				break;	
			}
		}
	}

	//===============================================================================
	// Public Functions
	//===============================================================================
	public void ResetMessageListItem()
	{
		// A page request sets m_ResetPage, so the previous page's rows are destroyed once and the
		// recycler view is rebuilt. Without this step the recycler would update the old rows in
		// place.
		if(m_ResetPage == true)
		{
			ClearListItem();
			m_ResetPage = false;
		}

		SetMessageListItem();

		// Detail navigation: ShowNextMessage asked for a neighbouring page, so the detail popup is
		// now given the row next to the page boundary it crossed.
		if(m_DetailNextCallBack != null)
		{
			if(m_IsNext == true)
			{
				// On an empty page the callback is not called, but it is still cleared below.
				if(m_MessageDataList.Count > 0)
				{
					// Next scrolls to the top for the first row; the else branch scrolls to the
					// bottom for the last row.
					m_ContentsScrollBar.value = 0f;
					m_DetailNextCallBack(m_MessageDataList[0]);
				}
			}
			else
			{
				int lastIndex = m_MessageDataList.Count - 1;

				if(lastIndex >= 0)
				{
					m_ContentsScrollBar.value = 1f;
					m_DetailNextCallBack(m_MessageDataList[lastIndex]);
				}
			}

			// Cleared so later list refreshes do not call back into the detail popup.
			m_DetailNextCallBack  = null;
		}
	}

	//===========================================================
	public void ResetMessageNewMark()
	{
		// Tab indices 1 and 2 are passed to ActivateNewMark for the Normal and Important groups.
		// Each mark shows while its group has at least one message in state New.
		int normalMswgCnt		= m_UserInfoData.GetMessageCount(GLEnum.MessageGroupType.Normal,	GLEnum.MessageState.New);
		int importantMsgCnt		= m_UserInfoData.GetMessageCount(GLEnum.MessageGroupType.Important,	GLEnum.MessageState.New);

		m_MessagePopup.ActivateNewMark(1, normalMswgCnt		> 0);
		m_MessagePopup.ActivateNewMark(2, importantMsgCnt	> 0);
	}

	//===========================================================
	public void ResetWriteUI()
	{
		// Assigning the current Write tab again re-runs the setter, which resets the form and
		// repeats the block check. Other tabs are left as they are.
		if(m_MessagePopup.ActiveTab == GLEnum.MessageListType.Write)
		{
			ActiveTab = m_MessagePopup.ActiveTab;
		}
	}

	//===========================================================
	public void ShowMessageDetail(UserMessageData selectedMessageData)
	{
		// The detail popup reports back through the ending callback, which carries keep and delete
		// choices, through the reply callback, and through a direct reference to this component.
		MessageDetailPopup popup = GL.Inst.PopupMgr.ShowPopup<MessageDetailPopup>();

		popup.UserMessageData			= selectedMessageData;
		popup.DetailEndingCallBack		= this.ShowMessageDetailEndingCallBack;
		popup.ReplyCallBack				= this.ShowReplayUI;
		popup.m_MessageListPopupContentsUI = this;
	}

	//===========================================================
	public void ShowReplayUI(UserMessageData selectedMessageData)
	{
		// TargetNickname is set before switching tabs so it is already there when the Write tab is
		// set up. CheckTargetNickname then copies it into the receiver field and clears it.
		m_MessagePopup.TargetNickname = selectedMessageData.SenderNickName;
		m_MessagePopup.ActiveTab = GLEnum.MessageListType.Write;
	}

	//===========================================================
	public void ShowReplayUI(string targetNickname)
	{
		// Entry point for a reply where only a nickname is known; it takes the same path as the
		// overload above.
		m_MessagePopup.TargetNickname = targetNickname;
		m_MessagePopup.ActiveTab = GLEnum.MessageListType.Write;
	}

	//===========================================================
	public void ShowNextMessage(bool isNext, System.Action<UserMessageData> detailNextCallBack)
	{
		// The Keep list has no paging, so previous and next from a kept message always end here
		// with a notice, and no callback is stored.
		if(m_MessagePopup.ActiveTab == GLEnum.MessageListType.Keep)
		{
			if(isNext == true)
			{
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
			}
			else
			{
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
			}

			return;
		}

		// Stored before the page request so ResetMessageListItem can hand the adjacent message to
		// the detail popup once the new page is shown.
		m_DetailNextCallBack	= detailNextCallBack;
		m_IsNext				= isNext;

		// Reuses the paging button handlers, which also play the button sound and show the no-more
		// notice at either end.
		if(isNext == true)	OnNextClick();
		else				OnPrevClick();
	}

	//===============================================================================
	//	Private Functions
	//===============================================================================
	private void ResetPagingVariables()
	{
		m_CurrPageIndex					= 0;
		m_CountPerPage					= 0;
		m_TotalMessageCount				= 0;
		m_CurrNormalMessageFilter		= GLEnum.NormalMessageType.All;
	}

	//===========================================================
	private void FindGameObjects()
	{
		// Paths must match the prefab hierarchy. Transform.Find returns null for a missing path,
		// so a renamed child throws here during Start.
		m_BGSpriteObj							= transform.Find("Anchor_TL/Offset/BGSprite").gameObject;
		m_WriteUIObj							= transform.Find("Anchor_TM/Offset/WriteUI").gameObject;
		m_ReceiverObj							= m_WriteUIObj.transform.Find("Receiver").gameObject;
		m_ReceiverTitleLabelObj					= m_ReceiverObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_ReceiverBGSpriteObj					= m_ReceiverObj.transform.Find("BGSprite").gameObject;
		m_TitleTitleLabelObj					= m_WriteUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_TitleBGSpriteObj						= m_WriteUIObj.transform.Find("Title/BGSprite").gameObject;
		m_ContentsTitleLabelObj					= m_WriteUIObj.transform.Find("Contents/LabelOffset/TitleLabel").gameObject;
		m_ContentsBGSpriteObj					= m_WriteUIObj.transform.Find("Contents/BGSprite").gameObject;
		m_ContentsPanelObj						= m_WriteUIObj.transform.Find("Contents/ContentsPanel").gameObject;
		m_ContentsPanelBGSpriteObj				= m_ContentsPanelObj.transform.Find("BGSprite").gameObject;
		m_ContentsLabelObj						= m_ContentsPanelObj.transform.Find("LabelOffset/ContentsLabel").gameObject;
		m_ItemPanelObj							= transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
		m_ItemPanelScrollBarObj					= transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		m_MessageUIObj							= transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj					= m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj						= m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
		m_ItemSrcObj							= m_ItemPanelObj.transform.Find("MessageItemUI").gameObject;
		m_ItemBGSpriteObj						= m_ItemSrcObj.transform.Find("BGSprite").gameObject;
		m_ListButtonUIObj						= transform.Find("Anchor_TR/Offset/ListButtonUI").gameObject;
		m_SelectAllBtnObj						= m_ListButtonUIObj.transform.Find("SelectAll").gameObject;
		m_SelectAllBtnLabelObj					= m_SelectAllBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_DeleteSelectedBtnObj					= m_ListButtonUIObj.transform.Find("DeleteSelected").gameObject;
		m_DeleteSelectedBtnLabelObj				= m_DeleteSelectedBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_PagingButtonUIObj						= m_ListButtonUIObj.transform.Find("PagingButtonUI").gameObject;
		m_PrevBtnObj							= m_PagingButtonUIObj.transform.Find("Prev").gameObject;
		m_NextBtnObj							= m_PagingButtonUIObj.transform.Find("Next").gameObject;
		m_PrevEndBtnObj							= m_PagingButtonUIObj.transform.Find("PrevEnd").gameObject;
		m_NextEndBtnObj							= m_PagingButtonUIObj.transform.Find("NextEnd").gameObject;
		m_WriteButtonUIObj						= transform.Find("Anchor_TR/Offset/WriteButtonUI").gameObject;
		m_SendBtnObj							= m_WriteButtonUIObj.transform.Find("Send").gameObject;
		m_SendBtnLabelObj						= m_SendBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_InfoUIObj								= transform.Find("Anchor_TM/Offset/InfoUI").gameObject;
		m_InfoUILabelObj						= m_InfoUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;

		m_BGSprite								= m_BGSpriteObj.GetComponent<UISprite>();
		m_ReceiverTitleLabel					= m_ReceiverTitleLabelObj.GetComponent<UILabel>();
		// The UIInput components sit on the BGSprite objects, not on the title label objects.
		m_ReceiverInput							= m_ReceiverBGSpriteObj.GetComponent<UIInput>();
		m_TitleTitleLabel						= m_TitleTitleLabelObj.GetComponent<UILabel>();
		m_TitleInput							= m_TitleBGSpriteObj.GetComponent<UIInput>();
		m_ContentsTitleLabel					= m_ContentsTitleLabelObj.GetComponent<UILabel>();
		m_ContentsInput							= m_ContentsBGSpriteObj.GetComponent<UIInput>();
		m_ContentsPanel							= m_ContentsPanelObj.GetComponent<UIPanel>();
		m_ContentsDraggablePanel				= m_ContentsPanelObj.GetComponent<UIScrollView>();
		m_ContentsPanelBGSprite					= m_ContentsPanelBGSpriteObj.GetComponent<UISprite>();
		m_ContentsLabel							= m_ContentsLabelObj.GetComponent<UILabel>();
		m_ItemPanel								= m_ItemPanelObj.GetComponent<UIPanel>();
		m_MessageBGSprite						= m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel							= m_MessageLabelObj.GetComponent<UILabel>();
		m_InfoUILabel							= m_InfoUILabelObj.GetComponent<UILabel>();
		m_ItemBGBoxCollider						= m_ItemBGSpriteObj.GetComponent<BoxCollider>();
		m_SelectAllBtnLabel						= m_SelectAllBtnLabelObj.GetComponent<UILabel>();
		m_DeleteSelectedBtnLabel				= m_DeleteSelectedBtnLabelObj.GetComponent<UILabel>();
		m_SendBtnLabel							= m_SendBtnLabelObj.GetComponent<UILabel>();
		m_ContentsScrollBar						= m_ItemPanelScrollBarObj.GetComponent<UIScrollBar>();

		// Both scrollable panels draw one depth above the popup panel so their clipped content
		// appears on top of it.
		m_ContentsPanel.depth					= m_MessagePopupPanel.depth + 1;
		m_ItemPanel.depth						= m_MessagePopupPanel.depth + 1;

		// Hidden template row; it is later passed to SetRecyclerView as the row source.
		m_ItemSrcObj.SetActive(false);
	}

	//===========================================================
	private void InitScripts()
	{
		// Event Messages
		GL.Inst.InstallButtonMsg(m_ContentsPanelBGSpriteObj,	gameObject, "OnContentsPanelBGClick");

		// Handlers are bound by method name, so each string must stay equal to the name of its
		// private handler below.
		GL.Inst.InstallButtonMsg(m_SendBtnObj,					gameObject,	"OnSendClick");
		GL.Inst.InstallButtonMsg(m_SelectAllBtnObj,				gameObject,	"OnSelectAllClick");
		GL.Inst.InstallButtonMsg(m_DeleteSelectedBtnObj,		gameObject,	"OnDeleteSelectedClick");
		GL.Inst.InstallButtonMsg(m_PrevBtnObj,					gameObject,	"OnPrevClick");
		GL.Inst.InstallButtonMsg(m_NextBtnObj,					gameObject,	"OnNextClick");
		GL.Inst.InstallButtonMsg(m_PrevEndBtnObj,				gameObject,	"OnPrevEndClick");
		GL.Inst.InstallButtonMsg(m_NextEndBtnObj,				gameObject,	"OnNextEndClick");

		// The contents input is wired twice, through the input message and through onSubmit, and
		// both routes call OnContentsInput, which resizes the panel background to the label.
		GL.Inst.InstallInputMsg(m_ContentsBGSpriteObj,			gameObject, "OnContentsInput");
		m_ContentsInput.onSubmit								= GL.Inst.GetEventDelegateList(this, "OnContentsInput");
	}

	//===========================================================
	//	가로 방향 Stretch 처리
	private void DoStretch()
	{
		// Example with a screen width of 1280: the item clip region becomes 1170 wide and centred
		// at x 585, both backgrounds 1240, the message label 1180, and the two list buttons sit at
		// x -1205 and -1095.
		float	stretchWidth	= GL.Inst.UICameraScreenSize.x;

		Vector4 baseClipRegion	= m_ItemPanel.baseClipRegion;
		baseClipRegion.z		= stretchWidth - 110f;
		// Putting the clip centre at half the width keeps the region's left edge at the panel
		// origin while it grows to the right.
		baseClipRegion.x		= baseClipRegion.z / 2;
		
		m_ItemPanel.baseClipRegion = baseClipRegion;

		GL.Inst.StretchUIWidget(m_BGSprite,			stretchWidth - 40f);
		GL.Inst.StretchUIWidget(m_MessageBGSprite,	stretchWidth - 40f);
		GL.Inst.StretchUIWidget(m_MessageLabel,		stretchWidth - 100f);

		Vector3 localPos						= m_SelectAllBtnObj.transform.localPosition;
		// The list buttons hang off the right-hand anchor, so they are pushed left with negative
		// x, by an amount that grows with the screen width.
		localPos.x								= -(stretchWidth - 75f);
		m_SelectAllBtnObj.transform.localPosition = localPos;

		localPos								= m_DeleteSelectedBtnObj.transform.localPosition;
		localPos.x								= -(stretchWidth - 185f);
		m_DeleteSelectedBtnObj.transform.localPosition = localPos;
	}

	//===========================================================
	private void SetUIData()
	{
		m_SelectAllBtnLabel.text	= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgSelectAll);
		m_DeleteSelectedBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgDelSelected);
		m_SendBtnLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgSend);

		// Guild messages label the receiver row as the guild; every other target uses the generic
		// receiver label.
		switch(m_MessagePopup.MessageTarget)
		{
		case GLEnum.MessageTarget.Guild:
			m_ReceiverTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgGuild);
			break;
		default:
			m_ReceiverTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgReceiver);
			break;
		}

		m_TitleTitleLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgTitle);
		m_ContentsTitleLabel.text	= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MsgContents);

		ResetWriteUIData();
	}

	//===========================================================
	private void ResetWriteUIData()
	{
		// Both value and default text are cleared so the emptied fields show no placeholder.
		m_ReceiverInput.value		= string.Empty;
		m_ReceiverInput.defaultText	= string.Empty;
		m_TitleInput.value			= string.Empty;
		m_TitleInput.defaultText	= string.Empty;
		m_ContentsInput.value		= string.Empty;
		m_ContentsInput.defaultText	= string.Empty;

		// Guild and Family targets have a fixed receiver. The input is disabled and its label
		// shows the guild name, or the formatted family text with the user's nickname. Other
		// targets leave the input's enabled state unchanged.
		switch(m_MessagePopup.MessageTarget)
		{
		case GLEnum.MessageTarget.Guild:
			{
				m_ReceiverInput.enabled			= false;
				m_ReceiverInput.label.text		= m_MessagePopup.TargetGuildName;
			}
			break;
		case GLEnum.MessageTarget.Family:
			{
				m_ReceiverInput.enabled			= false;
				m_ReceiverInput.label.text		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(
					GLEnum.ButtonStringType.MsgFamily), m_UserInfoData.NickName);
			}
			break;
		}

		// Scrolls the contents panel back to its start, then resizes its background to match the
		// now empty label.
		m_ContentsDraggablePanel.ResetPosition();
		OnContentsInput();
	}

	//===========================================================
	private void ClearListItem()
	{
		// Destroys the row objects and drops the data, so the next SetMessageListItem rebuilds the
		// recycler view from scratch.
		GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
		m_IsMessageLoad = false;
		m_MessageDataList.Clear();

		// The list parts stay hidden until SetListButtonUI or ShowEmptyMessageUI turns the
		// relevant ones back on.
		m_BGSpriteObj.SetActive(false);
		m_ItemPanelScrollBarObj.SetActive(false);
		m_ListButtonUIObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
	}

	//===============================================================================
	private void ActivateWriteUIObj(bool active)
	{
		m_BGSpriteObj.SetActive(active);
		m_WriteUIObj.SetActive(active);
		m_WriteButtonUIObj.SetActive(active);
	}

	//===============================================================================
	private void CheckTargetNickname()
	{
		// Only user messages take a typed receiver. The nickname is used once and then cleared, so
		// a later visit to the Write tab starts empty.
		if(m_MessagePopup.MessageTarget == GLEnum.MessageTarget.User)
		{
			if(string.IsNullOrEmpty(m_MessagePopup.TargetNickname) == false)
			{
				m_ReceiverInput.value		= m_MessagePopup.TargetNickname;
				m_MessagePopup.TargetNickname = string.Empty;
			}
		}
	}

	//===========================================================
	private void SetMessageListItem()
	{
		// Normal and Important both read GetUserMessageDataList. Keep also refreshes the page info
		// label from the kept count, because its list has no server paging.
		switch(m_MessagePopup.ActiveTab)
		{
		case GLEnum.MessageListType.Normal:
		case GLEnum.MessageListType.Important:
			{
				m_MessageDataList = m_UserInfoData.GetUserMessageDataList();
			}
			break;

		case GLEnum.MessageListType.Keep:
			{
				m_MessageDataList = m_UserInfoData.GetKeepingMessageDataList();
				ShowSavedMessagePageInfoUI(m_MessageDataList.Count);
			}
			break;
		}

		// Select-all and delete appear only when the list has rows.
		SetListButtonUI(m_MessageDataList.Count);

		// The first call builds the rows, using the clip height and the template's collider height
		// as the row height. Later calls update the existing rows with the new list.
		if(m_IsMessageLoad == false)
		{
			m_IsMessageLoad = true;
			SetRecyclerView<UserMessageData, MessageListItemUI>(m_ItemPanelObj, m_ItemSrcObj, 
				m_ItemPanel.baseClipRegion.w, m_ItemBGBoxCollider.size.y, m_MessageDataList);
		}
		else
		{
			UpdateRecyclerView<UserMessageData, MessageListItemUI>(m_MessageDataList, false);
		}
	}

	//===========================================================
	private void UpdateMessageListItem()
	{
		// Refreshes each visible row from its bound data; used after selection changes and when
		// the detail popup closes.
		foreach(MessageListItemUI obj in ViewItemUIDataList)
		{
			obj.UpdateUIData();
		}
	}

	//===========================================================
	protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		// Called by the base class for each visible row. The row gets the clip width for its own
		// stretching, plus references to this component, the user data and its message.
		MessageListItemUI		scrItemObj		= itemUIObj as MessageListItemUI;
		UserMessageData			userMessageData	= itemDataObj as UserMessageData;

		scrItemObj.m_StretchXWidth				= m_ItemPanel.baseClipRegion.z;
		scrItemObj.m_ContentsUI					= this;
		scrItemObj.m_UserInfoData				= m_UserInfoData;
		scrItemObj.m_UserMessageData			= userMessageData;
	}

	//===============================================================================
	protected override void ShowEmptyMessageUI(bool isEmpty)
	{
		// Called by the base class with the empty state. Outside the list tabs the notice text
		// stays empty.
		string		msg	= string.Empty;

		switch(m_MessagePopup.ActiveTab)
		{
		case GLEnum.MessageListType.Normal:
		case GLEnum.MessageListType.Important:
			{
				msg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoUserMessageMessage);
			}
			break;	

		case GLEnum.MessageListType.Keep:
			{
				msg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoKeepMessageMessage);
			}
			break;	
		}

		m_MessageLabel.text				= msg;
		// An empty list shows the notice and hides the list background and scroll bar; a non-empty
		// list does the reverse.
		m_MessageUIObj.SetActive(isEmpty);
		m_BGSpriteObj.SetActive(!isEmpty);
		m_ItemPanelScrollBarObj.SetActive(!isEmpty);
	}

	//===============================================================================
	private void SetListButtonUI(int messageCount)
	{
		m_ListButtonUIObj.SetActive(true);
		m_SelectAllBtnObj.SetActive(messageCount > 0);
		m_DeleteSelectedBtnObj.SetActive(messageCount > 0);
		// Paging buttons are hidden on the Keep tab, whose list is requested without a page index.
		m_PagingButtonUIObj.SetActive(m_MessagePopup.ActiveTab != GLEnum.MessageListType.Keep && messageCount > 0);
	}

	//===============================================================================
	private List<long> GetSelectedMessageIDList(bool hasGiftMessage)
	{
		// Splits the selection by gift state. True returns selected messages that still have a
		// gift to receive, false returns the others. For example, with A (gift) and B (no gift)
		// both selected, false yields only B.
		List<long> messageList = new List<long>();

		foreach(UserMessageData obj in m_MessageDataList)
		{
			if(obj.IsSelected == true)
			{
				if(hasGiftMessage == true)
				{
					if(obj.HasGiftToReceive() == true)
					{
						messageList.Add(obj.MessageID);
					}
				}
				else
				{
					if(obj.HasGiftToReceive() == false)
					{
						messageList.Add(obj.MessageID);
					}
				}
			}
		}

		return messageList;
	}

	//===========================================================
	private GLEnum.MessageGroupType GetMessageGroupType()
	{
		// Keep and Write fall back to Normal.
		GLEnum.MessageGroupType messageGroup	= GLEnum.MessageGroupType.Normal;

		switch(m_MessagePopup.ActiveTab)
		{
		case GLEnum.MessageListType.Normal:
			messageGroup = GLEnum.MessageGroupType.Normal;
			break;	

		case GLEnum.MessageListType.Important:
			messageGroup = GLEnum.MessageGroupType.Important;
			break;	
		}

		return messageGroup;
	}

	//===========================================================
	private long GetTotalPageCount()
	{
		// Rounds up: 25 messages at 10 per page gives 2.5, so 3 pages with indices 0 to 2.
		return (long)System.Math.Ceiling(m_TotalMessageCount / (double)m_CountPerPage);
	}

	//===========================================================
	private void RequestMessageList()
	{
		// m_CurrPageIndex must already hold the wanted page; the response arrives in
		// MessageListCallBack.
		m_ResetPage				= true;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.MessageList(m_CurrPageIndex, GetMessageGroupType(),
			m_CurrNormalMessageFilter, MessageListCallBack);
	}

	//===========================================================
	private void RequestKeepingMessageList()
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.MessageKeepList(MessageKeepListCallBack);
	}

	//===========================================================
	private void RequestMessageDelete(List<long> messageIDList)
	{
		// Stored for MessageDeleteCallBack, which subtracts it from the total when the delete
		// succeeds.
		m_DeleteCount			= messageIDList.Count;

		GL.Inst.ShowLoadingPopup();

		// The keep flag tells the server whether the IDs come from the kept list or from the
		// normal lists.
		GLEnum.MessageKeepFlag	keeping = (m_MessagePopup.ActiveTab == GLEnum.MessageListType.Keep) ? GLEnum.MessageKeepFlag.Keep : GLEnum.MessageKeepFlag.Normal;
		GL.Inst.HttpNetMgr.MessageDelete(messageIDList, (int)keeping, MessageDeleteCallBack);
	}

	//===========================================================
	private void RequestMessageKeep(UserMessageData userMessageData)
	{
		GL.Inst.ShowLoadingPopup();

		// A kept message leaves the current list, so it counts as one removal from the total. The
		// keep cache is invalidated so the Keep tab fetches again.
		m_DeleteCount			= 1;
		m_IsKeepingListLoaded	= false;

		GL.Inst.HttpNetMgr.MessageKeep(userMessageData.MessageID, MessageKeepCallBack);
	}

	//===========================================================
	private void CheckNextMessageList()
	{
		// Runs after a delete response and after a successful keep. The Keep tab has no pages to
		// refill.
		if(m_MessagePopup.ActiveTab == GLEnum.MessageListType.Keep)
			return;

		int resultItemCount = m_MessageDataList.Count;

		ShowMessagePageInfoUI();

		// Refills when at most half a page remains. With 10 per page and 4 rows left on page 0 of
		// 3, the same page is requested again to pull later messages forward. On the last page an
		// empty result steps back one page, or on page 0 refetches while the total is still
		// positive.
		if(resultItemCount <= (m_CountPerPage / 2))
		{
			long totalPageCount	= GetTotalPageCount();

			if(m_CurrPageIndex < (totalPageCount - 1))
			{
				RequestMessageList();
				return;
			}
			else if(resultItemCount <= 0)
			{
				if(m_CurrPageIndex > 0)
				{
					--m_CurrPageIndex;
					RequestMessageList();
				}
				else if(m_TotalMessageCount > 0)
				{
					RequestMessageList();
				}
			}
		}
	}
	//===========================================================
	private void ShowMessagePageInfoUI()
	{
		// Example: page index 2, 10 per page and a total of 25 give start 21 and end 25, because
		// 25 is below that page's upper bound of 30. A total of 0 gives start 0 and end 0.
		long		startIndex		= (m_TotalMessageCount > 0)		? (m_CurrPageIndex * m_CountPerPage) + 1	: 0;
		long		endIndex		= (m_TotalMessageCount > (m_CurrPageIndex + 1) * m_CountPerPage) ? (m_CurrPageIndex + 1) * m_CountPerPage : m_TotalMessageCount;
		// Negative values are clamped to 0 before formatting.
		string		start_Index		= StringUtil.GetCountString(MAX_PAGE_COUNT, (startIndex < 0)		? 0 : startIndex);
		string		end_Index		= StringUtil.GetCountString(MAX_PAGE_COUNT, (endIndex < 0)			? 0 : endIndex);
		string		total_Cnt		= StringUtil.GetCountString(MAX_PAGE_COUNT, (m_TotalMessageCount < 0) ? 0 : m_TotalMessageCount);

		// Format arguments are the total, the first index and the last index, in that order.
		m_InfoUILabel.text			= string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.MessagePageInfo), 
			total_Cnt, start_Index, end_Index);
		m_InfoUIObj.SetActive(true);
	}

	//===========================================================
	private void ShowSavedMessagePageInfoUI(int msgCount)
	{
		// Kept messages are shown on one page, so the range is 1 to the count, or 0 to 0 when
		// there are none.
		string		start_Index		= ((msgCount > 0)	? 1 : 0).ToString();
		string		total_Cnt		= (msgCount > 0)	? StringUtil.GetCountString(MAX_PAGE_COUNT, msgCount) : "0";

		m_InfoUILabel.text			= string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.MessagePageInfo), 
			total_Cnt, start_Index, total_Cnt);
		m_InfoUIObj.SetActive(true);
	}

	//===========================================================
	private void OnContentsInput()
	{
		// Matches the panel background's height to the label's current height and keeps its width.
		float bgHeight = m_ContentsLabel.height;
		GL.Inst.StretchUIWidget(m_ContentsPanelBGSprite, m_ContentsPanelBGSprite.width, bgHeight);
	}

	//===========================================================
	private void OnContentsPanelBGClick()
	{
		// Tapping anywhere on the contents background focuses the contents input.
		m_ContentsInput.isSelected = true;
	}
	
	//===========================================================
	private void OnSendClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// When sending is blocked the click does nothing more, but the sound has already played.
		if(m_UserInfoData.CanMessage() == false)
		{
			return;
		}

		switch(m_MessagePopup.MessageTarget)
		{
		case GLEnum.MessageTarget.Guild:
			OnSendGuildMessage();
			break;
		case GLEnum.MessageTarget.Family:
			OnSendFamilyMessage();
			break;
		default:
			OnSendUserMessage();
			break;
		}
	}

	//===========================================================
	private void OnSendGuildMessage()
	{
		long	targetGuildID	= m_MessagePopup.TargetGuildID;
		string	title			= m_TitleInput.value.Trim();
		string	contents		= m_ContentsInput.value.Trim();

		// A guild ID of -1 stops the send without any notice.
		if(targetGuildID == -1)
		{
			return;
		}

		// Inputs are trimmed first, so a title or contents made only of whitespace counts as
		// empty.
		if(string.IsNullOrEmpty(title) || string.IsNullOrEmpty(contents))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.GuildMessageSend(targetGuildID, title, contents, GuildMessageSendCallBack);
	}

	//===========================================================
	private void OnSendFamilyMessage()
	{
		string	title		= m_TitleInput.value.Trim();
		string	contents	= m_ContentsInput.value.Trim();

		if(string.IsNullOrEmpty(title) || string.IsNullOrEmpty(contents))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.FamilyMessageSend(title, contents, FamilyMessageSendCallBack);
	}

	//===========================================================
	private void OnSendUserMessage()
	{
		string	receiver		= m_ReceiverInput.value.Trim();
		string	title			= m_TitleInput.value.Trim();
		string	contents		= m_ContentsInput.value.Trim();

		// An empty receiver returns without any notice, while an empty title or contents raises an
		// alert.
		if(string.IsNullOrEmpty(receiver))
		{
			return;
		}

		if(string.IsNullOrEmpty(title) || string.IsNullOrEmpty(contents))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.MessageSend(receiver, title, contents, MessageSendCallBack);
	}

	//===========================================================
	private void OnPrevClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The page index never goes below 0; on page 0 the no-previous notice shows and no request
		// is sent.
		if(m_CurrPageIndex > 0)
		{
			--m_CurrPageIndex;
			RequestMessageList();
		}
		else
		{
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
		}
	}

	//===========================================================
	private void OnNextClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		long		totalPageCount	= GetTotalPageCount();

		// Stops at the last index, totalPageCount - 1.
		if(m_CurrPageIndex < (totalPageCount - 1))
		{
			++m_CurrPageIndex;
			RequestMessageList();
		}
		else
		{
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
		}
	}

	//===========================================================
	private void OnPrevEndClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Jumps straight to page 0; if already there, only the notice shows.
		if(m_CurrPageIndex != 0)
		{
			m_CurrPageIndex = 0;
			RequestMessageList();	
		}
		else
		{
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
		}
	}

	//===========================================================
	private void OnNextEndClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		long		totalPageCount	= GetTotalPageCount();

		// Jumps straight to the last index; if already there, only the notice shows.
		if(m_CurrPageIndex != (totalPageCount - 1))
		{
			m_CurrPageIndex = totalPageCount- 1;
			RequestMessageList();	
		}
		else
		{
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
		}
	}

	//===========================================================
	private void OnSelectAllClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Toggle: if every row is selected, all are deselected; if any row is unselected, all
		// become selected. An empty list leaves nothing to change.
		bool	isSelected	= true;

		foreach(UserMessageData obj in m_MessageDataList)
		{
			isSelected		= obj.IsSelected;
			if(isSelected == false) break;
		}

		foreach(UserMessageData obj in m_MessageDataList)
		{
			obj.IsSelected	= !isSelected;
		}

		UpdateMessageListItem();
	}

	//===========================================================
	private void OnDeleteSelectedClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Only selected messages without a gift to receive are deleted; if none qualify, no
		// request is sent.
		List<long> messageIDList = GetSelectedMessageIDList(false);

		if(messageIDList.Count <= 0)
		{
			return;
		}
		
		RequestMessageDelete(messageIDList);
	}

	//===========================================================
	private void ShowMessageDetailEndingCallBack(UserMessageData userMessageData, bool isKeep, bool isDelete)
	{
		// Rows are refreshed first so changes made in the detail popup show in the list.
		UpdateMessageListItem();

		// Delete and keep are checked separately, so each flag that is set sends its own request.
		if(isDelete == true)
		{
			List<long> messageIDList = new List<long>();
			messageIDList.Add(userMessageData.MessageID);
			RequestMessageDelete(messageIDList);
		}
		if(isKeep == true)
		{
			// The keep limit is checked locally before the request; MessageKeepCallBack also
			// handles the server's over-limit code.
			if(m_UserInfoData.GetKeepingMessageCount() >=  m_ManageInfoData.MessageMaxCountToKeep)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ExceedMsgKeepCountTitle, GLEnum.MessageStringType.ExceedMsgKeepCountMessage);
				return;
			}
			
			RequestMessageKeep(userMessageData);
		}
	}

	//===========================================================
	private void GuildMessageSendCallBack(CommonCBData cbData)
	{
		// CheckNTCommonCBData gates all handling; the loading popup is hidden and the result code
		// read only when it returns true.
		if(GL.Inst.CheckNTCommonCBData(cbData) == true)
		{
			GL.Inst.HideLoadingPopup();

			GuildMessageSendCBData	sendCBData = cbData as GuildMessageSendCBData;

			switch(sendCBData.SendResCode)
			{
			case 0: // 성공
				{
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.MessageSendSucceededMessage);
					// Success clears the form but keeps the Write tab open for another message.
					ResetWriteUIData();
				}
				break;
			case 1: // 길드명 잘못 받아옴
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}
				break;
			case 2: // 이름/내용 입력 잘못 입력
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
				}
				break;
			case 3:	// 메세지 전송 차단 상태
				{
					GL.Inst.ShowAlertPopup(	GLEnum.MessageStringType.InvalidInputTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BlockSendMessage,
						GL.Inst.TimeMgr.DateTimeBaseString(DM.Inst.UserInfoData.MessageEndTime)));
					// Assigning the Write tab again re-runs its setup, where the CanMessage check
					// can replace the form with the block notice.
					m_MessagePopup.ActiveTab = GLEnum.MessageListType.Write;
				}
				break;
			default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}
				break;
			}
		}
	}

	//===========================================================
	private void FamilyMessageSendCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData) == true)
		{
			GL.Inst.HideLoadingPopup();

			FamilyMessageSendCBData sendCBData = cbData as FamilyMessageSendCBData;

			switch(sendCBData.SendResCode)
			{
			case 0:	// 성공
				{
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.MessageSendSucceededMessage);
					// Success clears the form but keeps the family receiver text set by
					// ResetWriteUIData.
					ResetWriteUIData();
				}
				break;
			case 1:	// 가족명 잘못 받아옴(가족 정보 실패)
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}
				break;
			case 2:	// 이름/내용 입력 잘못 입력
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
				}
				break;
			default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}
				break;
			}
		}
	}

	//===========================================================
	private void MessageSendCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData) == true)
		{
			GL.Inst.HideLoadingPopup();

			MessageSendCBData	sendCBData = cbData as MessageSendCBData;

			switch(sendCBData.SendResCode)
			{
			case 0: // 성공
				{
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.MessageSendSucceededMessage);
					// Clearing the form also empties the receiver, so the next message needs a new
					// nickname.
					ResetWriteUIData();
				}
				break;
			case 1: // 닉네임 잘못 받아옴
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidNickNameTitle, GLEnum.MessageStringType.InvalidNickNameMessage);
				}
				break;
			case 2: // 닉네임/제목/내용 입력 잘못 입력
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
				}
				break;

			case 3: // 메세지 전송 차단 상태
				{
					GL.Inst.ShowAlertPopup(	GLEnum.MessageStringType.InvalidInputTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BlockSendMessage,
						GL.Inst.TimeMgr.DateTimeBaseString(DM.Inst.UserInfoData.MessageEndTime)));
					m_MessagePopup.ActiveTab = GLEnum.MessageListType.Write;
				}
				break;
			default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}
				break;
			}
		}
	}

	//===========================================================
	private void MessageListCallBack(CommonCBData cbData)
	{
		// List-type requests pass MessageListErrorAlertCallBack, so a failed response closes the
		// whole popup.
		if(GL.Inst.CheckNTCommonCBData(cbData, MessageListErrorAlertCallBack) == true)
		{
			GL.Inst.HideLoadingPopup();

			MessageListCBData	listCBData	= cbData as MessageListCBData;

			// Only the paging numbers are taken here, and the page info label is redrawn from them
			// at once.
			m_CountPerPage		= listCBData.CountPerPage;
			m_TotalMessageCount = listCBData.TotalMessageCount;
			ShowMessagePageInfoUI();
		}
	}

	//===========================================================
	private void MessageKeepListCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData, MessageListErrorAlertCallBack) == true)
		{
			GL.Inst.HideLoadingPopup();
		}
	}

	//===========================================================
	private void MessageDeleteCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData, MessageListErrorAlertCallBack) == true)
		{
			GL.Inst.HideLoadingPopup();

			MessageDeleteCBData	deleteCBData	= cbData as MessageDeleteCBData;
			
			// The total drops by the requested count only on result 0, but CheckNextMessageList
			// runs for any result.
			if(deleteCBData.DeleteResCode == 0)	// 메세지 삭제 성공시
			{
				m_TotalMessageCount -= m_DeleteCount;
			}
			
			CheckNextMessageList();
		}
	}

	//===========================================================
	private void MessageKeepCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData, MessageListErrorAlertCallBack) == true)
		{
			GL.Inst.HideLoadingPopup();

			MessageKeepCBData keepCBData = cbData as MessageKeepCBData;

			switch(keepCBData.KeepResCode)
			{
			case 0: // 성공
				{
					// One kept message leaves the list, using the m_DeleteCount of 1 set by
					// RequestMessageKeep.
					m_TotalMessageCount -= m_DeleteCount;
					CheckNextMessageList();
				}
				break;
			case 1: // 최대 개수 초과
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ExceedMsgKeepCountTitle,
						GLEnum.MessageStringType.ExceedMsgKeepCountMessage);
				}
				break;
			case 2: // 메세지 정보 없음
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
						GLEnum.MessageStringType.InvalidTargetMessage);
				}
				break;
			default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}
				break;
			}
		}
	}

	//===========================================================
	private void MessageListErrorAlertCallBack(bool ok)
	{
		// Hides the loading popup first, then closes the whole message popup.
		GL.Inst.HideLoadingPopup();
		m_MessagePopup.ClosePopup();
	}
}
