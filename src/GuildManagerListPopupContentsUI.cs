/*
 * Fills the body of a guild management list popup with one of six screens picked by
 * m_GuildActionType in Start: mark purchase, mark change, appointment, forced leave, master
 * delegation or join requests. Start resolves and hides fixed child objects, sizes them to the UI
 * camera width, then attaches a nested component to one prefab child, plus a ListBtnUI action
 * button for the member and request screens. The member and request lists fetch a page over
 * HttpNetMgr when they wake and clone a hidden template row for each entry. Button callbacks check
 * the selected member, then ActionStart and the result-code callbacks send the request and report
 * the outcome.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The creator must assign m_GuildActionType, the data fields and m_GuildManagerListPopupPanel
/// before Start runs. Start branches on the action type, and every setup method reads
/// m_GuildData.MyGuild or passes the panel down to nested components.
/// </summary>
public class GuildManagerListPopupContentsUI : MonoBehaviour
{
	// ----------------------------------------------
	// Component
	// ----------------------------------------------
	public GuildManagerListPopup m_GuildManagerListPopup = null;
	/// <summary>
	/// Nested scroll panels (the member item panel and the mark contents panel) take this panel's
	/// depth plus one, so they draw above the popup's own panel.
	/// </summary>
	public UIPanel m_GuildManagerListPopupPanel = null;

	/// <summary>
	/// Decides which setup method Start runs and which branch UpdateUIData, ShowMessageUI and
	/// ActionStart take. With None, or any value the switches don't handle, nothing is attached and
	/// every child stays hidden.
	/// </summary>
	public GLEnum.GuildActionType m_GuildActionType = GLEnum.GuildActionType.None;

	/// <summary>
	/// Only its UserID is read, by the appoint and forced-leave checks that stop the current user
	/// from picking themself.
	/// </summary>
	public UserInfoData m_UserInfoData = null;
	/// <summary>
	/// Shared with every nested component. MyGuild supplies the master ID, member counts,
	/// bankruptcy flag and mark data, and the Get... lookups resolve a selected member ID into
	/// member data or a display name.
	/// </summary>
	public GuildData m_GuildData = null;
	/// <summary>
	/// Passed down to the mark components for category counts, per-category prices, the change
	/// price and mark sprite names.
	/// </summary>
	public GuildData.GuildCodeData m_GuildCodeData = null;

	// ----------------------------------------------
	// UI
	// ----------------------------------------------

	private GameObject m_GuildMarkUIObj = null;

	/// <summary>
	/// Root of the member list prefab. It is shared by the Appoint and MasterDelegate screens; each
	/// instance builds only one screen, so only one MemberListUI is ever added to it here.
	/// </summary>
	private GameObject m_MemberUIObj = null;
	/// <summary>
	/// Root of the member management list used by the forced-leave screen.
	/// </summary>
	private GameObject m_MemberMgrUIObj = null;
	/// <summary>
	/// Root of the join request list prefab.
	/// </summary>
	private GameObject m_RequestUIObj = null;

	/// <summary>
	/// Root of the single action button shown under the member and request lists. Each list setup
	/// method adds its own ListBtnUI to it.
	/// </summary>
	private GameObject m_ListBtnUIObj = null;

	/// <summary>
	/// Scroll bar for the mark screens, switched on by both mark setup methods.
	/// </summary>
	private GameObject m_GuildMarkScrollBarUIObj = null;
	/// <summary>
	/// Scroll bar for the member and request lists. The list components turn it on when rows arrive
	/// and off when the response is empty.
	/// </summary>
	private GameObject m_GuildListScrollBarUIObj = null;

	/// <summary>
	/// Placeholder message shown in place of an empty list; ShowMessageUI and HideMessageUI toggle
	/// it.
	/// </summary>
	private GameObject m_MessageUIObj = null;
	private GameObject m_MessageBGSpriteObj = null;
	private GameObject m_MessageLabelObj = null;

	private UISprite m_MessageBGSprite = null;
	private UILabel m_MessageLabel = null;
	// ----------------------------------------------
	// Script
	// ----------------------------------------------

	private GuildMarkBuyUI m_GuildMarkBuyUI = null;
	/// <summary>
	/// At most one of the script references below is assigned, the one matching m_GuildActionType.
	/// The others stay null, which is why every UpdateUIData branch checks for null first.
	/// </summary>
	private GuildMarkChangeUI m_GuildMarkChangeUI = null;

	/// <summary>
	/// Appoint and delegate screens both use MemberListUI. They keep separate fields so each action
	/// callback reads the selection from its own list.
	/// </summary>
	private MemberListUI m_AppointMemberListUI = null;
	private MemberListUI m_DelegateMemberListUI = null;
	private MemberMgrListUI m_MemberMgrListUI = null;
	private RequestListUI m_RequestListUI = null;

	/// <summary>
	/// Kept only for the join request screen, so UpdateUIData can rewrite the member count on the
	/// button label. The other screens hold their ListBtnUI in a local variable.
	/// </summary>
	private ListBtnUI m_RequestListBtnUI = null;

	/// <summary>
	/// Target member for the pending action. Button callbacks copy it from the list component, and
	/// ActionStart sends it with the request; -1 means no member is chosen.
	/// </summary>
	private long m_SelectMemberID = 0;

	// ----------------------------------------------
	// MonoBehaviour's methods
	// ----------------------------------------------
	void Awake()
	{
		// Clears every mode reference so that Start, through the setup method it picks, is the
		// only place one gets assigned.
		m_GuildMarkBuyUI = null;
		m_GuildMarkChangeUI = null;

		m_AppointMemberListUI = null;
		m_DelegateMemberListUI = null;
		m_MemberMgrListUI = null;
		m_RequestListUI = null;

		m_RequestListBtnUI = null;
	}

	void Start()
	{
		// -1 is the "nothing selected" value that every action callback tests before going
		// further.
		m_SelectMemberID = -1;

		// FindGameObjects must run first, because DoStretch sizes m_MessageBGSprite and
		// m_MessageLabel and the setup methods add components to the objects found here.
		FindGameObjects();
		DoStretch();

		// Exactly one setup method runs, and each reactivates only the children its screen needs.
		switch(m_GuildActionType)
		{
			case GLEnum.GuildActionType.MarkBuy:			SetGuildMarkBuyUI();		break;
			case GLEnum.GuildActionType.MarkChange:			SetGuildMarkChangeUI();		break;
			case GLEnum.GuildActionType.Appoint:			SetAppointUI();				break;
			case GLEnum.GuildActionType.Member:				SetGuildMemberUI();			break;	
			case GLEnum.GuildActionType.MasterDelegate:		SetMasterDelegateUI();		break;
			case GLEnum.GuildActionType.JoinRequest:		SetJoinRequestUI();			break;
		}
	}

	// ----------------------------------------------
	// etc
	// ----------------------------------------------
	private void FindGameObjects()
	{
		// Every path must match the prefab hierarchy. Transform.Find returns null for a missing
		// child, so reading .gameObject from it throws and stops the rest of Start.
		m_GuildMarkUIObj = transform.Find("Anchor_TL/Offset/GuildMarkUI").gameObject;
		m_MemberUIObj = transform.Find("Anchor_TL/Offset/MemberListUI").gameObject;
		m_MemberMgrUIObj = transform.Find("Anchor_TL/Offset/MemberMgrListUI").gameObject;
		m_RequestUIObj = transform.Find("Anchor_TL/Offset/RequestListUI").gameObject;

		m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
		
		m_ListBtnUIObj = transform.Find("Anchor_TR/Offset/ListBtnUI").gameObject;
		m_GuildMarkScrollBarUIObj = transform.Find("Anchor_TR/Offset/GuildMarkScrollBarUI").gameObject;
		m_GuildListScrollBarUIObj = transform.Find("Anchor_TR/Offset/GuildListScrollBarUI").gameObject;

		// The message sprite and label are cached so DoStretch can size them and ShowMessageUI can
		// set the text.
		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		// Everything starts hidden. The chosen setup method re-enables only its own list or mark
		// root, button and scroll bar.
		m_GuildMarkUIObj.SetActive(false);
		m_MemberUIObj.SetActive(false);
		m_MemberMgrUIObj.SetActive(false);
		m_RequestUIObj.SetActive(false);

		m_MessageUIObj.SetActive(false);

		m_ListBtnUIObj.SetActive(false);

		m_GuildMarkScrollBarUIObj.SetActive(false);
		m_GuildListScrollBarUIObj.SetActive(false);
	}

	void DoStretch()
	{
		// Both message widgets take their width from the UI camera's screen width. With fWidth
		// 1280, the background becomes 1220 wide and the label 1180, so the text stays inside the
		// background.
		float fWidth = GL.Inst.UICameraScreenSize.x;

		GL.Inst.StretchUIWidget(m_MessageBGSprite, fWidth - 60);
		GL.Inst.StretchUIWidget(m_MessageLabel, fWidth - 100);
	}

	/// <summary>
	/// Public refresh for the current screen. List screens drop their rows and request the page
	/// again, and the rows are rebuilt later in the network callback, not here. Mark screens only
	/// re-read the guild dia count, and in change mode they also re-mark the current mark.
	/// </summary>
	public void UpdateUIData()
	{
		switch(m_GuildActionType)
		{
			case GLEnum.GuildActionType.MarkBuy:
			{
				if(m_GuildMarkBuyUI != null)
				{
					// Buy mode has no chosen-mark refresh here. Each item marks itself in its own
					// buy success callback.
					m_GuildMarkBuyUI.SetUpdateDiaUIData();
				}
			}break;

			case GLEnum.GuildActionType.MarkChange:
			{
				if(m_GuildMarkChangeUI != null)
				{
					m_GuildMarkChangeUI.SetUpdateDiaUIData();
					// Re-marks the item whose ID equals MyGuild.GuildMarkID, after a successful
					// change has updated it.
					m_GuildMarkChangeUI.SetUpdateGuildMarkUIData();
				}
			}break;

			case GLEnum.GuildActionType.Appoint:
			{
				if(m_AppointMemberListUI != null)
				{
					// ClearListItem has to come before RequestList. It resets the selection and
					// removes the old rows, so the rows the callback builds are not mixed with the
					// previous ones.
					m_AppointMemberListUI.ClearListItem();
					m_AppointMemberListUI.RequestList();
				}
			}break;

			case GLEnum.GuildActionType.Member:
			{
				if(m_MemberMgrListUI != null)
				{
					m_MemberMgrListUI.ClearListItem();
					m_MemberMgrListUI.RequestList();
				}
			}break;

			case GLEnum.GuildActionType.MasterDelegate:
			{
				if(m_DelegateMemberListUI != null)
				{
					m_DelegateMemberListUI.ClearListItem();
					m_DelegateMemberListUI.RequestList();
				}
			}break;

			case GLEnum.GuildActionType.JoinRequest:
			{
				if(m_RequestListUI != null)
				{
					m_RequestListUI.ClearListItem();
					m_RequestListUI.RequestList();
				}

				// Approvals and invitations change MemberCount, so the invite button label is
				// reformatted from the same localized format string used in SetJoinRequestUI, with
				// member count and maximum count as arguments 0 and 1.
				if(m_RequestListBtnUI != null)
				{
					m_RequestListBtnUI.UpdateBtnText(string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildInvite), m_GuildData.MyGuild.MemberCount, m_GuildData.MyGuild.GuildMemberMaxCount));
				}
			}break;
		}
	}

	/// <summary>
	/// ClearListItem calls this before removing rows, so an old "no data" message does not stay
	/// over a list that is about to reload.
	/// </summary>
	public void HideMessageUI()
	{
		m_MessageUIObj.SetActive(false);
	}

	/// <summary>
	/// List components call this when a fetched page has no entries. The three member screens share
	/// one message and join requests have their own. Mark screens never reach it; if they did, the
	/// lookup would use None.
	/// </summary>
	public void ShowMessageUI()
	{
		GLEnum.MessageStringType eMessageStringType = GLEnum.MessageStringType.None;

		switch(m_GuildActionType)
		{
			case GLEnum.GuildActionType.Member:
			case GLEnum.GuildActionType.MasterDelegate:
			case GLEnum.GuildActionType.Appoint:
			{
				eMessageStringType = GLEnum.MessageStringType.NoInfoGuildMemberDataMessage;
			}break;

			case GLEnum.GuildActionType.JoinRequest:
			{
				eMessageStringType = GLEnum.MessageStringType.NoInfoGuildMemberRequestDataMessage;
			}break;
		}

		// The text is set while the object is still inactive, so the message never shows with
		// stale text.
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(eMessageStringType);
		m_MessageUIObj.SetActive(true);
	}

	// 가입신청
	private void SetJoinRequestUI()
	{
		// The target object is deactivated before AddComponent. Unity then delays the new
		// component's Awake until the object is active again, so MemberUI.Awake sees m_ContentsUI,
		// the panel and the guild data, and not nulls, when it calls RequestList.
		m_RequestUIObj.SetActive(false);
	
		m_RequestListUI = m_RequestUIObj.AddComponent<RequestListUI>();
		m_RequestListUI.m_ContentsUI = this;
		m_RequestListUI.m_GuildManagerListPopupPanel = m_GuildManagerListPopupPanel;
		m_RequestListUI.m_GuildData = m_GuildData;

		// Same deferral for ListBtnUI. Its Awake reads m_TextData, m_BtnColor, m_BtnIcon and the
		// label width, so they have to be set before the object is activated.
		m_ListBtnUIObj.SetActive(false);

		m_RequestListBtnUI = m_ListBtnUIObj.AddComponent<ListBtnUI>();
		// The label is a format string with member count and maximum count as arguments; for
		// example, 12 of 30 members fills in 12 and 30.
		m_RequestListBtnUI.m_TextData = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildInvite), m_GuildData.MyGuild.MemberCount, m_GuildData.MyGuild.GuildMemberMaxCount);
		// A bankrupt guild gets the same alert as server code 6 and stops before any input is
		// asked for. Otherwise a nickname input popup opens, limited to the configured minimum and
		// maximum nickname length, and confirming it sends the invite.
		m_RequestListBtnUI.m_ActionCallBack = delegate()
		{
			if(m_GuildData.MyGuild.IsBankruptcy == true)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteBankruptcy);
				return;
			}

			ManageInfoData manageInfoData = DM.Inst.ManageData;

			FamilyRegPopup familyRegPopup = GL.Inst.PopupMgr.ShowPopup<FamilyRegPopup>();;
			familyRegPopup.PopupType = GLEnum.PopupType.GuildInvitePopup;
			familyRegPopup.PopupTitle = GLEnum.ButtonStringType.GuildInviteTitle;
			familyRegPopup.MinCharCount = manageInfoData.MinCharNickName;
			familyRegPopup.MaxCharCount = manageInfoData.MaxCharNickName;
			familyRegPopup.FilterText = string.Empty;
			familyRegPopup.DefaultValue = string.Empty;
			// A false isOK means the input popup was dismissed, so no request is sent.
			familyRegPopup.InputEndingCallBack = delegate(bool isOK, string nickName)
			{
				if(isOK == false)
				{
					return;
				}

				// The loading popup goes up before the request. GuildInviteMemberCallBack hides it
				// only when the response passes CheckNTCommonCBData.
				GL.Inst.ShowLoadingPopup();
				GL.Inst.HttpNetMgr.GuildInviteMember(nickName, GuildInviteMemberCallBack);
			};
		};

		m_RequestListBtnUI.m_BtnColor	= GLEnum.ButtonColorType.Yellow;
		m_RequestListBtnUI.m_BtnIcon	= GLEnum.PopupIconType.Invite;

		// Activating both objects triggers the deferred Awake calls: RequestListUI sends its first
		// page request and ListBtnUI lays out the button.
		m_RequestUIObj.SetActive(true);
		m_ListBtnUIObj.SetActive(true);
	}

	// 부마스터 임명
	private void SetAppointUI()
	{
		// Appointment screen. It follows the same deactivate, AddComponent, assign fields,
		// reactivate order as the other list screens, so MemberUI.Awake sees the assigned fields.
		m_MemberUIObj.SetActive(false);

		m_AppointMemberListUI = m_MemberUIObj.AddComponent<MemberListUI>();
		m_AppointMemberListUI.m_ContentsUI = this;
		m_AppointMemberListUI.m_GuildManagerListPopupPanel = m_GuildManagerListPopupPanel;
		m_AppointMemberListUI.m_GuildData = m_GuildData;

		m_ListBtnUIObj.SetActive(false);

		ListBtnUI actionListBtnUI = m_ListBtnUIObj.AddComponent<ListBtnUI>();
		actionListBtnUI.m_TextData = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildSetAppoint);
		actionListBtnUI.m_BtnColor = GLEnum.ButtonColorType.Yellow;
		actionListBtnUI.m_BtnIcon = GLEnum.PopupIconType.AuthorityResign;
		// Checks run in order and the first one that fails shows its alert and returns: no
		// selection, the guild master, the current user, or an existing manager picked by a user
		// who is not master. If all pass, GuildManagerPopup opens with the member ID. This path
		// has no confirm popup and does not go through ActionStart.
		actionListBtnUI.m_ActionCallBack = delegate()
		{
			// The selection is read when the button is pressed, so it reflects whatever the
			// MemberListUI rows last reported through SetItemCheck.
			m_SelectMemberID = m_AppointMemberListUI.m_SelectMemberID;

			if(m_SelectMemberID == -1)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildSetAppointTitle, GLEnum.MessageStringType.GuildCantAppointChoice);
				return;
			}
			
			if(m_SelectMemberID == m_GuildData.MyGuild.MasterUserID)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildSetAppointTitle, GLEnum.MessageStringType.GuildCantAppointMaster);
				return;
			}
			
			if(m_SelectMemberID == m_UserInfoData.UserID)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildSetAppointTitle, GLEnum.MessageStringType.GuildCantAppointMyself);
				return;
			}

			// A member who passes IsAllowAccess(Manager) can be chosen only when the current user
			// is the guild master.
			if(m_GuildData.GetGuildMemberData(m_SelectMemberID).IsAllowAccess(GLEnum.GuildAuthorityType.Manager) && m_GuildData.MyGuild.IsGuildMaster == false)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildSetAppointTitle, GLEnum.MessageStringType.GuildCantAppointManager);
				return;
			}

			GuildManagerPopup guildManagerPopup = GL.Inst.PopupMgr.ShowPopup<GuildManagerPopup>();
			guildManagerPopup.m_GuildActionType = GLEnum.GuildActionType.Appoint;
			guildManagerPopup.m_MemberID = m_SelectMemberID;
		};

		m_MemberUIObj.SetActive(true);
		m_ListBtnUIObj.SetActive(true);
	}

	// 사령관 위임
	private void SetMasterDelegateUI()
	{
		// Delegation screen. It builds the same MemberListUI as the appointment screen, but on its
		// own field and with a different button.
		m_MemberUIObj.SetActive(false);

		m_DelegateMemberListUI = m_MemberUIObj.AddComponent<MemberListUI>();
		m_DelegateMemberListUI.m_ContentsUI = this;
		m_DelegateMemberListUI.m_GuildManagerListPopupPanel = m_GuildManagerListPopupPanel;
		m_DelegateMemberListUI.m_GuildData = m_GuildData;

		m_ListBtnUIObj.SetActive(false);

		ListBtnUI actionListBtnUI = m_ListBtnUIObj.AddComponent<ListBtnUI>();
		actionListBtnUI.m_TextData = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildSetMasterDelegate);
		actionListBtnUI.m_BtnColor = GLEnum.ButtonColorType.Yellow;
		actionListBtnUI.m_BtnIcon = GLEnum.PopupIconType.MasterMandate;
		// Only two checks apply here: no selection, and picking the current MasterUserID. After
		// that a confirm popup names the member, and OK reaches ActionStart, which sends
		// GuildMasterDelegate with m_SelectMemberID.
		actionListBtnUI.m_ActionCallBack = delegate()
		{
			m_SelectMemberID = m_DelegateMemberListUI.m_SelectMemberID;
			
			if(m_SelectMemberID == -1)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildSetMasterDelegateTitle, GLEnum.MessageStringType.GuildCantMasterDelegateChoice);
				return;
			}
			
			if(m_SelectMemberID == m_GuildData.MyGuild.MasterUserID)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildSetMasterDelegateTitle, GLEnum.MessageStringType.GuildCantMasterDelegateMyself);
				return;
			}

			// The member's display name comes from GetGuildMemberMemberName and is formatted into
			// the localized confirm message. ActionStart receives the popup's OK or cancel result.
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildSetMasterDelegateTitle, string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildSetMasterDelegateConfirm), m_GuildData.GetGuildMemberMemberName(m_SelectMemberID)), ActionStart);
		};

		m_MemberUIObj.SetActive(true);
		m_ListBtnUIObj.SetActive(true);
	}

	/// <summary>
	/// Forced-leave screen. It uses MemberMgrListUI, so its rows carry member management data, and
	/// its button is red with the withdrawal icon.
	/// </summary>
	private void SetGuildMemberUI()
	{
		m_MemberMgrUIObj.SetActive(false);

		m_MemberMgrListUI = m_MemberMgrUIObj.AddComponent<MemberMgrListUI>();
		m_MemberMgrListUI.m_ContentsUI = this;
		m_MemberMgrListUI.m_GuildManagerListPopupPanel = m_GuildManagerListPopupPanel;
		m_MemberMgrListUI.m_GuildData = m_GuildData;

		m_ListBtnUIObj.SetActive(false);

		ListBtnUI actionListBtnUI = m_ListBtnUIObj.AddComponent<ListBtnUI>();
		actionListBtnUI.m_TextData = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildForceLeave);
		actionListBtnUI.m_BtnColor = GLEnum.ButtonColorType.Red;
		actionListBtnUI.m_BtnIcon = GLEnum.PopupIconType.Withdrawal;
		// Rejects no selection, the guild master, the current user, and, for a user who is not
		// master, any member whose IsAuthority is true. If all pass, the confirm popup sends OK to
		// ActionStart, which calls GuildForceLeave.
		actionListBtnUI.m_ActionCallBack = delegate()
		{
			m_SelectMemberID = m_MemberMgrListUI.m_SelectMemberID;
			
			if(m_SelectMemberID == -1)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildMemberForceLeaveTitle, GLEnum.MessageStringType.GuildCantMemberForceLeaveChoice);
				return;
			}

			if(m_SelectMemberID == m_GuildData.MyGuild.MasterUserID)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildMemberForceLeaveTitle, GLEnum.MessageStringType.GuildCantMemberForceLeaveMaster);
				return;
			}

			if(m_SelectMemberID == m_UserInfoData.UserID)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildMemberForceLeaveTitle, GLEnum.MessageStringType.GuildCantMemberForceLeaveMyself);
				return;
			}

			// The authority lookup uses GetGuildMemberMgrData, the collection this screen's
			// MemberMgrListUI filled. The appointment check uses GetGuildMemberData, which matches
			// MemberListUI.
			if(m_GuildData.MyGuild.IsGuildMaster == false && m_GuildData.GetGuildMemberMgrData(m_SelectMemberID).IsAuthority == true)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildMemberForceLeaveTitle, GLEnum.MessageStringType.GuildCantMemberForceLeaveManager);
				return;
			}

			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildMemberForceLeaveTitle, string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildMemberForceLeaveConfirm), m_GuildData.GetGuildMemberMgrMemberName(m_SelectMemberID)), ActionStart);
		};

		m_MemberMgrUIObj.SetActive(true);
		m_ListBtnUIObj.SetActive(true);
	}

	// 각 마크별로 구입
	private void SetGuildMarkBuyUI()
	{
		// Mark purchase screen. It has no action button; each mark icon opens its own buy popup.
		// The fields are set while the mark root is inactive, and GuildMarkListUI.Start reads them
		// after reactivation.
		m_GuildMarkUIObj.SetActive(false);

		m_GuildMarkBuyUI = m_GuildMarkUIObj.AddComponent<GuildMarkBuyUI>();
		m_GuildMarkBuyUI.m_GuildManagerListPopupPanel = m_GuildManagerListPopupPanel;
		// The mark components get only MyGuild, which is where they read the dia count, the
		// current mark and the purchased marks.
		m_GuildMarkBuyUI.m_MyGuildData = m_GuildData.MyGuild;
		m_GuildMarkBuyUI.m_GuildCodeData = m_GuildCodeData;

		m_GuildMarkUIObj.SetActive(true);
		m_GuildMarkScrollBarUIObj.SetActive(true);
	}

	/// <summary>
	/// Mark change screen. It has the same wiring as the purchase screen, but its component lists
	/// only marks the guild already owns.
	/// </summary>
	private void SetGuildMarkChangeUI()
	{
		m_GuildMarkUIObj.SetActive(false);

		m_GuildMarkChangeUI = m_GuildMarkUIObj.AddComponent<GuildMarkChangeUI>();
		m_GuildMarkChangeUI.m_GuildManagerListPopupPanel = m_GuildManagerListPopupPanel;
		m_GuildMarkChangeUI.m_MyGuildData = m_GuildData.MyGuild;
		m_GuildMarkChangeUI.m_GuildCodeData = m_GuildCodeData;

		m_GuildMarkUIObj.SetActive(true);
		m_GuildMarkScrollBarUIObj.SetActive(true);
	}

	/// <summary>
	/// The signature matches the alert popup callback. isOK is ignored, so closing the success
	/// alert always closes the whole list popup.
	/// </summary>
	private void ClosePopup(bool isOK)
	{
		m_GuildManagerListPopup.ClosePopup();
	}

	/// <summary>
	/// Confirm popup callback shared by the forced-leave and delegation screens; cancel returns
	/// here. It acts only for Member and MasterDelegate, and for any other action type it does
	/// nothing even on OK.
	/// </summary>
	private void ActionStart(bool isOK)
	{
		if(isOK == false)
		{
			return;
		}

		switch(m_GuildActionType)
		{	
			case GLEnum.GuildActionType.Member:
			{
				GL.Inst.ShowLoadingPopup();
				// m_SelectMemberID still holds the target copied when the button was pressed. The
				// loading popup is hidden in GuildForceLeaveCallBack.
				GL.Inst.HttpNetMgr.GuildForceLeave(m_SelectMemberID, GuildForceLeaveCallBack);

			}break;
			
			case GLEnum.GuildActionType.MasterDelegate:
			{
				GL.Inst.ShowLoadingPopup();
				GL.Inst.HttpNetMgr.GuildMasterDelegate(m_SelectMemberID, GuildMasterDelegateCallBack);
			}break;
		}
	}

	/// <summary>
	/// Nothing below runs unless CheckNTCommonCBData returns true, and that includes
	/// HideLoadingPopup.
	/// </summary>
	private void GuildForceLeaveCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData) == true)
		{
			GL.Inst.HideLoadingPopup();
			
			// The as-cast expects the response object to be a GuildForceLeaveCBData.
			GuildForceLeaveCBData guildForceLeaveCBData = cbData as GuildForceLeaveCBData;
			switch(guildForceLeaveCBData.ForceResCode)
			{
				// On success the selection is reset and a short message shows. The list rows are
				// not rebuilt here; they change only when UpdateUIData is called.
				case 0:
				{
					m_SelectMemberID = -1;

					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildForceOffSuccessMessage);
				}break;

				// Codes 1 and 2 show the same invalid-target alert. Any code not listed falls to
				// the generic no-result-code alert.
				case 1:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildMemberForceLeaveTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}break;
				
				case 2:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildMemberForceLeaveTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}break;

				default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}break;
			}
		}
	}

	/// <summary>
	/// Same shape as the forced-leave callback. On success, though, the alert gets ClosePopup as
	/// its callback, so dismissing it closes the popup, because the current user is no longer
	/// master.
	/// </summary>
	private void GuildMasterDelegateCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData) == true)
		{
			GL.Inst.HideLoadingPopup();

			GuildMasterDelegateCBData guildMasterDelegateCBData = cbData as GuildMasterDelegateCBData;
			switch(guildMasterDelegateCBData.DelegateResCode)
			{
				case 0:
				{
					m_SelectMemberID = -1;
					
					// After successful delegation the selection is reset before the alert is
					// shown.
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildSetMasterDelegateTitle, GLEnum.MessageStringType.GuildSetMasterDelegateSuccess, ClosePopup);
				}break;

				case 1:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildSetMasterDelegateTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}break;
				
				case 2:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildSetMasterDelegateTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}break;

				default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}break;
			}
		}
	}

	/// <summary>
	/// Maps the invite result codes 0 to 7 and 99 to specific alerts and shows a short message on
	/// success. Code 6 repeats the bankruptcy check the button already makes before asking for a
	/// nickname.
	/// </summary>
	private void GuildInviteMemberCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData) == true)
		{
			GL.Inst.HideLoadingPopup();

			GuildInviteMemberCBData guildInviteMemberCBData = cbData as GuildInviteMemberCBData;
			switch(guildInviteMemberCBData.InviteResCode)
			{
				// 정상 처리
				case 0:
				{
					// Success resets the selection, as the other action callbacks do.
					m_SelectMemberID = -1;

					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildInviteSuccess);
				}break;

				case 1:
				{
					// The codes from 1 upward each pick their own localized alert under the invite
					// title; only code 2 uses the shared invalid-target message.
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteNoLoad);
				}break;

				case 2:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}break;

				case 3:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteAlreadyJoinReq);
				}break;

				case 4:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteAlreadyJoin);
				}break;

				case 5:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteAlreadyMember);
				}break;

				case 6:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteBankruptcy);
				}break;
				
				case 7:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteBankruptcyUser);
				}break;

				// 특수
				case 99:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteInvalid);
				}break;
				
				default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}break;
			}
		}
	}

	// ----------------------------------------------
	// simple classes
	// ----------------------------------------------
	private class ListBtnUI : MonoBehaviour
	{
		/// <summary>
		/// ListBtnUI is a single action button. Its label, color and icon come from the public
		/// fields, which must be set before Awake. Its width follows the label, and it is placed
		/// from the screen's right edge.
		/// </summary>
		public GLEnum.ButtonColorType	m_BtnColor = GLEnum.ButtonColorType.None;
		public GLEnum.PopupIconType		m_BtnIcon = GLEnum.PopupIconType.None;
		public string					m_TextData = string.Empty;
		/// <summary>
		/// Called on every click. When it is null the click does nothing.
		/// </summary>
		public Action					m_ActionCallBack = null;
		
		private GameObject m_ActionBtnObj = null;
		private GameObject m_ActionBtnBGSpriteObj = null;
		private GameObject m_ActionBtnIconSpriteObj = null;
		private GameObject m_ActionBtnLabelObj = null;
		
		private BoxCollider m_ActionBtnBoxCollider = null;
		private UISprite   m_ActionBtnBGSprite = null;
		private UISprite   m_ActionBtnIconSprite = null;
		private UILabel    m_ActionBtnLabel = null;
		
		/// <summary>
		/// The order matters: objects are found first, the click is routed, the label text is set,
		/// and only then is the button stretched, because DoStretch measures the label's printed
		/// width.
		/// </summary>
		void Awake()
		{
			FindGameObjects();
			InitScripts();
			SetUIData();
			DoStretch();
		}

		void FindGameObjects()
		{
			m_ActionBtnObj = transform.Find(	 "Action").gameObject;
			m_ActionBtnBGSpriteObj = m_ActionBtnObj.transform.Find(   	 "BGSprite").gameObject;
			m_ActionBtnIconSpriteObj = m_ActionBtnObj.transform.Find(  	 "IconSprite").gameObject;
			m_ActionBtnLabelObj = m_ActionBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
			
			// The collider is resized together with the background sprite, so the clickable area
			// matches the drawn button.
			m_ActionBtnBoxCollider = m_ActionBtnObj.GetComponent<BoxCollider>();
			m_ActionBtnBGSprite = m_ActionBtnBGSpriteObj.GetComponent<UISprite>();
			m_ActionBtnIconSprite = m_ActionBtnIconSpriteObj.GetComponent<UISprite>();
			m_ActionBtnLabel = m_ActionBtnLabelObj.GetComponent<UILabel>();
		}
		
		void InitScripts()
		{
			// The handler is named by a string. Renaming OnActionBtnClick means changing this
			// string too.
			GL.Inst.InstallButtonMsg(m_ActionBtnObj, gameObject, "OnActionBtnClick");
		}

		void SetUIData()
		{
			// The background sprite name comes from the color enum and the icon sprite name from
			// the icon enum. Both are read once here and not again after the button is built.
			m_ActionBtnBGSprite.spriteName   = SNConst.GetMidBtnSpriteName(m_BtnColor);
			m_ActionBtnIconSprite.spriteName = SNConst.GetPopupIconSpriteName(m_BtnIcon);
			m_ActionBtnLabel.text  = m_TextData;
		}

		/// <summary>
		/// Later label changes re-run DoStretch, because a longer count such as 100/100 makes the
		/// printed label, and so the button, wider.
		/// </summary>
		public void UpdateBtnText(string btnText)
		{
			m_TextData = btnText;
			m_ActionBtnLabel.text = m_TextData;
		
			DoStretch();
		}


		void DoStretch()
		{
			float fWidth = GL.Inst.UICameraScreenSize.x;
			
			// Button width is the label's printed width times the label object's X scale, plus 90
			// for the icon and padding. A 200-unit label at scale 1 gives 290.
			int actionBtnBGWidth = (int)(m_ActionBtnLabel.printedSize.x * m_ActionBtnLabelObj.transform.localScale.x) + 90;
			m_ActionBtnBoxCollider.size = new Vector2(actionBtnBGWidth, m_ActionBtnBoxCollider.size.y);
			// With a center at half the width, the collider extends right from the button's pivot.
			// 290 gives 145; an odd width such as 291 also gives 145, because integer division
			// truncates.
			m_ActionBtnBoxCollider.center = new Vector2(actionBtnBGWidth / 2, 0);
			m_ActionBtnBGSprite.width = actionBtnBGWidth;
			
			Vector3 localPos = m_ActionBtnObj.transform.localPosition;
			// The button's left edge goes to -(fWidth - 50). With fWidth 1280 that is -1230,
			// measured from the top-right anchor the object sits under.
			localPos.x = -(fWidth - 50);
			m_ActionBtnObj.transform.localPosition = localPos;
		}
		
		/// <summary>
		/// Target of the string-routed click message installed in InitScripts.
		/// </summary>
		private void OnActionBtnClick()
		{
			if(m_ActionCallBack != null)
			{
				m_ActionCallBack();
			}
		}
	}

	/// <summary>
	/// List of pending join requests and outgoing invitations. Rows are not tracked for selection;
	/// each row has its own cancel, approve and refuse buttons.
	/// </summary>
	private class RequestListUI : MemberUI
	{
		public override void RequestList()
		{
			// Requests the page at m_CurrPageIndex. The rows are built in the callback.
			GL.Inst.HttpNetMgr.GuildRequestList(m_CurrPageIndex, GuildRequestListCallBack);
		}

		/// <summary>
		/// Stores the page size and total count from the response. The rows themselves are read
		/// from m_GuildData.GetGuildRequestDataList(), not from cbData.
		/// </summary>
		private void GuildRequestListCallBack(CommonCBData cbData)
		{
			if(GL.Inst.CheckNTCommonCBData(cbData) == true)
			{
				GL.Inst.HideLoadingPopup();

				GuildRequestListCBData guildRequestListCBData = cbData as GuildRequestListCBData;
				m_CountPerPage = guildRequestListCBData.CountPerPage;
				m_TotalGuildCount = guildRequestListCBData.GuildRequestCount;
				
				SetRequestListItem();
			}
		}
			
		/// <summary>
		/// With zero entries the list scroll bar is hidden and the contents UI shows its "no
		/// requests" message; the title and background stay hidden. Otherwise the entries are
		/// sorted and one row is cloned per entry.
		/// </summary>
		private void SetRequestListItem()
		{
			List<GuildData.RequestData> requestDataList = m_GuildData.GetGuildRequestDataList();
			
			long masterID = m_GuildData.MyGuild.MasterUserID;
			int listCount = requestDataList.Count;
			
			if(listCount == 0)
			{
				m_ContentsUI.m_GuildListScrollBarUIObj.SetActive(false);
				m_ContentsUI.ShowMessageUI();
				return;
			}

			// List.Sort with no arguments uses the element type's default comparison and reorders
			// the returned list in place.
			requestDataList.Sort();

			// The title is deactivated before AddComponent so the title component's Awake runs
			// only after m_StretchXWidth is set.
			m_MemberItemTitleUIObj.SetActive(false);

			RequestTitleUI titleUI = m_MemberItemTitleUIObj.AddComponent<RequestTitleUI>();
			// Title and rows take the item panel's clip width, which MemberUI.DoStretch set to
			// fWidth - 110.
			titleUI.m_StretchXWidth = m_MemberItemPanel.baseClipRegion.z;

			m_MemberItemTitleUIObj.SetActive(true);
			
			m_MemberBGSpriteObj.SetActive(true);
			m_ContentsUI.m_GuildListScrollBarUIObj.SetActive(true);

			GameObject listItemObj = null;
			Vector3 srcItemObjPos = Vector3.zero;
			RequestItem requestItem = null;
			
			// Row spacing is the template background's Y scale times its collider height. For
			// example, scale 1 and height 80 give a spacing of 80.
			float itemStretchY = m_MemberItemBGSpriteObj.transform.localScale.y * m_MemberItemBGBoxCollider.size.y;
			
			for(int i = 0; i < listCount; ++i)
			{
				// Each clone starts inactive, so the row component added below runs Awake only
				// after its data fields are set.
				listItemObj    = MonoBehaviour.Instantiate(m_MemberItemSrcObj);
				listItemObj.transform.parent = m_MemberItemSrcObj.transform.parent;
				listItemObj.SetActive(false);
				
				srcItemObjPos = m_MemberItemSrcObj.transform.localPosition;
				// Row i sits i spacings below the template. With spacing 80, rows 0, 1 and 2 are
				// at offsets 0, -80 and -160.
				srcItemObjPos.y -= (itemStretchY * i);
				listItemObj.transform.localPosition = srcItemObjPos;
		
				requestItem = listItemObj.AddComponent<RequestItem>();
				requestItem.m_StretchXWidth = m_MemberItemPanel.baseClipRegion.z;
				requestItem.m_RequestData = requestDataList[i];
				requestItem.m_GuildMasterID = masterID;
				
				listItemObj.SetActive(true);
			}

			// ResetPosition snaps the scroll view back to its start after the content has changed.
			m_MemberItemDraggablePanel.ResetPosition();
		}
	}
	
	/// <summary>
	/// Member list used by both the appointment and delegation screens. Rows are single-select:
	/// each one reports clicks to SetItemCheck and is kept in m_MemberItemUIList.
	/// </summary>
	public class MemberListUI : MemberUI
	{
		public override void RequestList()
		{
			// Requests one page of guild members; GuildMemberCallBack builds the rows.
			GL.Inst.HttpNetMgr.GuildMemberList(m_CurrPageIndex, GuildMemberCallBack);
		}
		
		/// <summary>
		/// Same pattern as the request list callback: it stores the paging counts, then builds rows
		/// from m_GuildData's member list.
		/// </summary>
		private void GuildMemberCallBack(CommonCBData cbData)
		{
			if(GL.Inst.CheckNTCommonCBData(cbData) == true)
			{
				GL.Inst.HideLoadingPopup();
				
				GuildMemberListCBData m_CBData = cbData as GuildMemberListCBData;
				m_CountPerPage = m_CBData.CountPerPage;
				m_TotalGuildCount = m_CBData.MemberCount;
				
				SetMemberListItem();
			}
		}

		/// <summary>
		/// Follows the same empty check, sort, title and row cloning steps as SetRequestListItem,
		/// with member titles and rows and with selection wiring added.
		/// </summary>
		private void SetMemberListItem()
		{
			List<GuildData.MemberData> memberDataList = m_GuildData.GetGuildMemberDataList();
			
			long masterID = m_GuildData.MyGuild.MasterUserID;
			int listCount = memberDataList.Count;
			
			if(listCount == 0)
			{
				m_ContentsUI.m_GuildListScrollBarUIObj.SetActive(false);
				m_ContentsUI.ShowMessageUI();
				return;
			}

			memberDataList.Sort();

			m_MemberItemTitleUIObj.SetActive(false);

			MemberTitleUI titleUI = m_MemberItemTitleUIObj.AddComponent<MemberTitleUI>();
			titleUI.m_StretchXWidth = m_MemberItemPanel.baseClipRegion.z;

			m_MemberItemTitleUIObj.SetActive(true);
			
			m_MemberBGSpriteObj.SetActive(true);
			m_ContentsUI.m_GuildListScrollBarUIObj.SetActive(true);

			GameObject listItemObj = null;
			Vector3 srcItemObjPos = Vector3.zero;
			MemberItemUI memberItemUI = null;
			
			float itemStretchY = m_MemberItemBGSpriteObj.transform.localScale.y * m_MemberItemBGBoxCollider.size.y;

			for(int i = 0; i < listCount; ++i)
			{
				listItemObj = MonoBehaviour.Instantiate(m_MemberItemSrcObj);
				listItemObj.transform.parent = m_MemberItemSrcObj.transform.parent;
				listItemObj.SetActive(false);
				
				srcItemObjPos = m_MemberItemSrcObj.transform.localPosition;
				srcItemObjPos.y -= (itemStretchY * i);
				listItemObj.transform.localPosition = srcItemObjPos;

				memberItemUI = listItemObj.AddComponent<MemberItemUI>();
				memberItemUI.m_StretchXWidth = m_MemberItemPanel.baseClipRegion.z;
				memberItemUI.m_GuildMemberData = memberDataList[i];
				memberItemUI.m_GuildMasterID = masterID;
				// Every row reports its check box changes here, and SetItemCheck clears the other
				// rows so that at most one stays selected.
				memberItemUI.ItemSelectCallBack = SetItemCheck;
				
				listItemObj.SetActive(true);

				// Only tracked rows can be unchecked when another row is picked.
				m_MemberItemUIList.Add(memberItemUI);
			}

			m_MemberItemDraggablePanel.ResetPosition();
		}
	}

	/// <summary>
	/// Member management list for the forced-leave screen. Rows carry member management data and
	/// take part in single selection.
	/// </summary>
	private class MemberMgrListUI : MemberUI
	{
		public override void RequestList()
		{
			// Requests one page of management data; GuildMemberMgrCallBack builds the rows.
			GL.Inst.HttpNetMgr.GuildMemberMgrList(m_CurrPageIndex, GuildMemberMgrCallBack);
		}
		
		private void GuildMemberMgrCallBack(CommonCBData cbData)
		{
			if(GL.Inst.CheckNTCommonCBData(cbData) == true)
			{
				GL.Inst.HideLoadingPopup();
				
				GuildMemberMgrListCBData guildMemberMgrListCBData = cbData as GuildMemberMgrListCBData;
				m_CountPerPage = guildMemberMgrListCBData.CountPerPage;
				m_TotalGuildCount = guildMemberMgrListCBData.MemberCount;
				
				SetMemberMgrListItem();
			}
		}

		/// <summary>
		/// Follows the same steps as the other two row builders, using the management title,
		/// MemberMgrItemUI rows and the management data list.
		/// </summary>
		private void SetMemberMgrListItem()
		{
			List<GuildData.MemberMgrData> memberMgrDataList = m_GuildData.GetGuildMemberMgrDataList();

			long masterID = m_GuildData.MyGuild.MasterUserID;
			int listCount = memberMgrDataList.Count;
			
			if(listCount == 0)
			{
				m_ContentsUI.m_GuildListScrollBarUIObj.SetActive(false);
				m_ContentsUI.ShowMessageUI();
				return;
			}

			memberMgrDataList.Sort();

			m_MemberItemTitleUIObj.SetActive(false);

			MemberMgrTitleUI titleUI = m_MemberItemTitleUIObj.AddComponent<MemberMgrTitleUI>();
			titleUI.m_StretchXWidth = m_MemberItemPanel.baseClipRegion.z;

			m_MemberItemTitleUIObj.SetActive(true);
			
			m_MemberBGSpriteObj.SetActive(true);
			m_ContentsUI.m_GuildListScrollBarUIObj.SetActive(true);

			GameObject listItemObj = null;
			Vector3 srcItemObjPos = Vector3.zero;
			MemberMgrItemUI memberMgrItemUI = null;
			
			float itemStretchY = m_MemberItemBGSpriteObj.transform.localScale.y * m_MemberItemBGBoxCollider.size.y; 
			
			for(int i = 0; i < listCount; ++i)
			{
				listItemObj = MonoBehaviour.Instantiate(m_MemberItemSrcObj);
				listItemObj.transform.parent = m_MemberItemSrcObj.transform.parent;
				listItemObj.SetActive(false);
				
				srcItemObjPos = m_MemberItemSrcObj.transform.localPosition;
				srcItemObjPos.y -= (itemStretchY * i);
				listItemObj.transform.localPosition = srcItemObjPos;
				
				memberMgrItemUI = listItemObj.AddComponent<MemberMgrItemUI>();
				memberMgrItemUI.m_StretchXWidth = m_MemberItemPanel.baseClipRegion.z;
				// This property sets both the management data field and the base
				// m_GuildMemberData, which the base SetUIData and SetItemCheck read.
				memberMgrItemUI.GuildMemberMgrData = memberMgrDataList[i];
				memberMgrItemUI.m_GuildMasterID = masterID;
				memberMgrItemUI.ItemSelectCallBack = SetItemCheck;
				
				listItemObj.SetActive(true);
				
				m_MemberItemUIList.Add(memberMgrItemUI);
			}
			
			m_MemberItemDraggablePanel.ResetPosition();
		}
	}

	/// <summary>
	/// Base for the three list components. Awake finds the objects, sizes the panel and immediately
	/// calls RequestList, so m_ContentsUI, m_GuildManagerListPopupPanel and m_GuildData must be set
	/// before Awake. The setup methods ensure this by adding the component to an inactive object.
	/// </summary>
	public abstract class MemberUI : MonoBehaviour
	{
		/// <summary>
		/// Back-reference used for the list scroll bar and the "no data" message.
		/// </summary>
		public GuildManagerListPopupContentsUI	m_ContentsUI = null;
		public UIPanel m_GuildManagerListPopupPanel = null;
		public GuildData						m_GuildData = null;
		/// <summary>
		/// Public so the contents UI action callbacks can read it; -1 means no row is checked.
		/// </summary>
		public long								m_SelectMemberID = 0;
		
		protected GameObject m_MemberBGSpriteObj = null;
		
		private GameObject							m_MemberItemPanelObj = null;
		/// <summary>
		/// Hidden template row. Every row builder clones it and positions the clones relative to
		/// it.
		/// </summary>
		protected GameObject						m_MemberItemSrcObj = null;
		protected GameObject						m_MemberItemBGSpriteObj = null;
		protected GameObject						m_MemberItemTitleUIObj = null;
		
		protected UISprite							m_MemberBGSprite = null;
		protected UIPanel							m_MemberItemPanel = null;
		protected UIScrollView						m_MemberItemDraggablePanel = null;
		protected BoxCollider						m_MemberItemBGBoxCollider = null;

		/// <summary>
		/// The page index is sent with each list request. The page size and total are copied from
		/// each response; the total holds members or requests depending on the subclass.
		/// </summary>
		protected long								m_CurrPageIndex = 0;
		protected int								m_CountPerPage = 0;
		protected long								m_TotalGuildCount = 0;

		/// <summary>
		/// Only rows added here are cleared by SetItemCheck; the request list adds none.
		/// </summary>
		protected List<MemberItemBaseUI>			m_MemberItemUIList = null;

		public abstract void RequestList();

		void Awake()
		{
			// The list must exist before RequestList, because the response callback adds rows to
			// it.
			m_SelectMemberID = -1;
			m_MemberItemUIList = new List<MemberItemBaseUI>();

			FindGameObjects();
			DoStretch();
			
			RequestList();
		}
		
		private void FindGameObjects()
		{
			m_MemberBGSpriteObj = transform.Find("BGSprite").gameObject;

			m_MemberItemPanelObj = transform.Find("ItemPanel").gameObject;
			m_MemberItemSrcObj = m_MemberItemPanelObj.transform.Find("MemberItemUI").gameObject;
			m_MemberItemBGSpriteObj = m_MemberItemSrcObj.transform.Find("BGSprite").gameObject;
			m_MemberItemTitleUIObj = transform.Find("ItemTitle/MemberItemTitleUI").gameObject;

			m_MemberBGSprite = m_MemberBGSpriteObj.GetComponent<UISprite>();

			m_MemberItemPanel = m_MemberItemPanelObj.GetComponent<UIPanel>();
			m_MemberItemDraggablePanel = m_MemberItemPanelObj.GetComponent<UIScrollView>();
			m_MemberItemBGBoxCollider = m_MemberItemBGSpriteObj.GetComponent<BoxCollider>();
	
			// -----------------------------------------------------------------------
			m_MemberItemPanel.depth = m_GuildManagerListPopupPanel.depth + 1;
			// -----------------------------------------------------------------------

			m_MemberBGSpriteObj.SetActive(false);
			// The title and template stay hidden until a non-empty page arrives.
			m_MemberItemTitleUIObj.SetActive(false);
			m_MemberItemSrcObj.SetActive(false);
		}
		
		/// <summary>
		/// Sets the item panel clip width to fWidth - 110 and its center X to half that width, so
		/// the clip region begins at the panel's origin. With fWidth 1280: width 1170, center 585.
		/// </summary>
		private void DoStretch()
		{
			float fWidth = GL.Inst.UICameraScreenSize.x;
			
			Vector4 VC3 = m_MemberItemPanel.baseClipRegion;
			VC3.z = (fWidth - 110);
			VC3.x = VC3.z / 2.0f;
			
			m_MemberItemPanel.baseClipRegion = VC3;
			
			// The list background is 40 narrower than the screen, for example 1240 at width 1280.
			GL.Inst.StretchUIWidget(m_MemberBGSprite, (fWidth - 40));
		}

		// 각 목록을 관리하는 UI 클래스에서 목록 교체시, 비워주기용
		public void ClearListItem()
		{
			// Called before every refetch. The selection is reset first so the action button
			// cannot act on a member from the old rows.
			m_SelectMemberID = -1;

			m_MemberBGSpriteObj.SetActive(false);
			m_MemberItemTitleUIObj.SetActive(false);

			// DestroyChildren 해주기 전에 UI 비활성화 처리
			m_ContentsUI.HideMessageUI();
			
			// 실제 UI 게임오브젝트를 지우기 전, 스크립트 리스트를 먼저 비워서 혹시 모를 상황에 대비
			m_MemberItemUIList.Clear();

			// Removal happens last, after the message is hidden and the tracked row list is empty.
			GL.Inst.DestroyChildren(m_MemberItemPanelObj.transform);
		}

		/// <summary>
		/// Single-select rule. Unchecking clears the selection. Checking stores the ID and sets
		/// IsSelect false on every other tracked row; that setter redraws the row without calling
		/// back here, so there is no recursion. Example: A is checked and B is clicked, so the ID
		/// becomes B's and A is unchecked; clicking B again gives -1.
		/// </summary>
		protected void SetItemCheck(long memberID, bool isSelect)
		{
			if(isSelect == false)
			{
				m_SelectMemberID = -1;
				return;
			}

			m_SelectMemberID = memberID;

			// 자기 자신 빼곤 선택 모두 해제
			foreach(MemberItemBaseUI memberItemUI in m_MemberItemUIList)
			{
				// Rows are compared by UserID, so only the row for the clicked member keeps its
				// check.
				if(memberItemUI.m_GuildMemberData.UserID != memberID)
				{
					memberItemUI.IsSelect = false;
				}
			}
		}

		// ----------------------------------------------
		// Title - Generator
		// ----------------------------------------------
		protected class RequestTitleUI : PopupCommonItemUIBase
		{
			/// <summary>
			/// Header row for the request list. It fills five column labels with localized button
			/// strings.
			/// </summary>
			private GameObject m_VIPLabelObj = null;
			private GameObject m_RankLabelObj = null;
			private GameObject m_LordNameLabelObj = null;
			private GameObject m_ReputationLabelObj = null;
			private GameObject m_ActionLabelObj = null;

			private UILabel m_VIPLabel = null;
			private UILabel m_RankLabel = null;
			private UILabel m_LordNameLabel = null;
			private UILabel m_ReputationLabel = null;
			private UILabel m_ActionLabel = null;
			
			/// <summary>
			/// The header labels are filled after the base initialization.
			/// </summary>
			protected override void Awake()
			{
				base.Awake();
				SetUIData();
			}

			protected override void FindGameObject()
			{
				base.FindGameObject();
				
				m_VIPLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/VIPLabel").gameObject;
				m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
				m_LordNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/LordNameLabel").gameObject;
				m_ReputationLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ReputationLabel").gameObject;
				m_ActionLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ActionLabel").gameObject;

				m_VIPLabel = m_VIPLabelObj.GetComponent<UILabel>();
				m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
				m_LordNameLabel = m_LordNameLabelObj.GetComponent<UILabel>();
				m_ReputationLabel = m_ReputationLabelObj.GetComponent<UILabel>();
				m_ActionLabel = m_ActionLabelObj.GetComponent<UILabel>();
			}

			/// <summary>
			/// Saves the collider size, lets the base stretch run, then keeps only the new width.
			/// If the base changed a 600x80 collider to 1170x100, the result is 1170x80.
			/// </summary>
			protected override void DoStretch()
			{
				BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
				Vector2 backupSize = boxCollider.size;

				base.DoStretch();

				backupSize.x = boxCollider.size.x;
				boxCollider.size = backupSize;
			}

			private void SetUIData()
			{
				m_VIPLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleVIP);
				m_RankLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RankRanking);
				m_LordNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleLordName);
				m_ReputationLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleReputation);
				m_ActionLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleAction);
			}
		}

		// ----------------------------------------------
		// Item - Generator
		// ----------------------------------------------
		protected class RequestItem : PopupCommonItemUIBase
		{
			private const long POINT_MAX = 99999999999;

			/// <summary>
			/// Data for one request row. It and the master ID are set while the clone is inactive,
			/// because Awake reads them straight away.
			/// </summary>
			public GuildData.RequestData m_RequestData = null;
			public long m_GuildMasterID = 0;

			private GameObject m_VIPIconSpriteObj = null;
			private GameObject m_RankLabelObj = null;
			private GameObject m_LordNameLabelObj = null;
			private GameObject m_ReputationLabelObj = null;

			private GameObject m_ActionRequestUIObj = null;
			private GameObject m_ActionResponseUIObj = null;

			private GameObject m_CancelBtnObj = null;
			private GameObject m_ApproveBtnObj = null;
			private GameObject m_RefuseBtnObj = null;

			private GameObject m_CancelBtnLabelObj = null;
			private GameObject m_ApproveBtnLabelObj = null;
			private GameObject m_RefuseBtnLabelObj = null;

			private UISprite m_VIPIconSprite = null;
			private UILabel m_RankLabel = null;
			private UISprite m_LampIconSprite = null;
			private UILabel m_LordNameLabel = null;
			private UILabel m_ReputationLabel = null;

			private UILabel m_CancelBtnLabel = null;
			private UILabel m_ApproveBtnLabel = null;
			private UILabel m_RefuseBtnLabel = null;

			/// <summary>
			/// Finds the objects, routes the three buttons, then fills the row from m_RequestData.
			/// </summary>
			protected override void Awake()
			{
				base.Awake();

				InitScripts();
				SetUIData();
			}

			protected override void FindGameObject()
			{
				base.FindGameObject();

				m_VIPIconSpriteObj = m_AnchorLOffsetObj.transform.Find("VIPIconSprite").gameObject;
				m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
				m_LordNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/LordNameLabel").gameObject;
				m_ReputationLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ReputationLabel").gameObject;
				
				m_ActionRequestUIObj = m_AnchorLOffsetObj.transform.Find("ActionUI/Request").gameObject;
				m_ActionResponseUIObj = m_AnchorLOffsetObj.transform.Find("ActionUI/Response").gameObject;

				m_CancelBtnObj = m_ActionRequestUIObj.transform.Find("CancelBtn").gameObject;
				m_ApproveBtnObj = m_ActionResponseUIObj.transform.Find("ApproveBtn").gameObject;
				m_RefuseBtnObj = m_ActionResponseUIObj.transform.Find("RefuseBtn").gameObject;

				m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
				m_ApproveBtnLabelObj = m_ApproveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
				m_RefuseBtnLabelObj = m_RefuseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

				m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();
				// The VIP icon sprite draws from the atlas returned by
				// LoadResMgrShopItemProfileAtlas, so its sprite names must come from that atlas.
				m_VIPIconSprite.atlas = GL.Inst.LoadResMgrShopItemProfileAtlas();

				m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
				m_LordNameLabel = m_LordNameLabelObj.GetComponent<UILabel>();
				m_ReputationLabel = m_ReputationLabelObj.GetComponent<UILabel>();

				m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();
				m_ApproveBtnLabel = m_ApproveBtnLabelObj.GetComponent<UILabel>();
				m_RefuseBtnLabel = m_RefuseBtnLabelObj.GetComponent<UILabel>();
			}

			protected override void DoStretch()
			{
				BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
				Vector2 backupSize = boxCollider.size;
				
				base.DoStretch();

				backupSize.x = boxCollider.size.x;
				boxCollider.size = backupSize;
			}

			/// <summary>
			/// Routes the cancel, approve and refuse buttons to their handlers by method name
			/// string.
			/// </summary>
			protected virtual void InitScripts()
			{
				GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnInviteCancelBtnClick");
				GL.Inst.InstallButtonMsg(m_ApproveBtnObj, gameObject, "OnJoinApproveBtnClick");
				GL.Inst.InstallButtonMsg(m_RefuseBtnObj, gameObject, "OnJoinRefuseBtnClick");
			}

			protected virtual void SetUIData()
			{
				// Looks up the VIP info for the request's point total. A null result hides the
				// icon; otherwise its sprite name is applied.
				VIPInfoData vipInfoData = DM.Inst.GetVIPInfoDataByPoint(m_RequestData.VIPPoint);
				m_VIPIconSpriteObj.SetActive(vipInfoData != null);
				if(vipInfoData != null)
				{
					m_VIPIconSprite.spriteName = vipInfoData.IconSprite;
				}

				m_LordNameLabel.text = m_RequestData.NickName;
				m_ReputationLabel.text = m_RequestData.ReputationName;

				m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildInviteCancel);
				m_ApproveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildJoinApprove);

				
				// The request row shows Ranking through GetCountString, while member rows use
				// GetRankString.
				m_RankLabel.text = StringUtil.GetCountString(m_RequestData.Ranking);
				m_RefuseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildJoinRefuse);
			
				SetUpdateUIData();
			}

			/// <summary>
			/// ReqGuildFlag chooses which button group shows. True shows the Request group with
			/// cancel, false shows the Response group with approve and refuse, so exactly one group
			/// is visible.
			/// </summary>
			private void SetUpdateUIData()
			{
				m_ActionRequestUIObj.SetActive(m_RequestData.ReqGuildFlag);
				m_ActionResponseUIObj.SetActive(m_RequestData.ReqGuildFlag == false);
			}

			/// <summary>
			/// Every row button plays the normal click sound, then asks for confirmation. Only an
			/// OK answer reaches the matching request method.
			/// </summary>
			private void OnInviteCancelBtnClick()
			{
				GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
				GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildInviteCancelTitle, GLEnum.MessageStringType.GuildInviteCancelConfirm, GuildInviteCancel);
			}

			private void OnJoinApproveBtnClick()
			{
				GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
				GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildJoinApproveTitle, GLEnum.MessageStringType.GuildJoinApproveConfirm, GuildJoinApprove);
			}

			private void OnJoinRefuseBtnClick()
			{
				GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
				GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildJoinRefuseTitle, GLEnum.MessageStringType.GuildJoinRefuseConfirm, GuildJoinRefuse);
			}

			// Request
			private void GuildInviteCancel(bool isOK)
			{
				// The three request methods below return on cancel; otherwise they show the
				// loading popup and send this row's UserID.
				if(isOK == false)
				{
					return;
				}

				GL.Inst.ShowLoadingPopup();
				GL.Inst.HttpNetMgr.GuildInviteCancel(m_RequestData.UserID, GuildInviteCancelCallBack);
			}

			private void GuildJoinApprove(bool isOK)
			{
				if(isOK == false)
				{
					return;
				}

				GL.Inst.ShowLoadingPopup();
				GL.Inst.HttpNetMgr.GuildJoinApprove(m_RequestData.UserID, GuildJoinApproveCallBack);
			}

			private void GuildJoinRefuse(bool isOK)
			{
				if(isOK == false)
				{
					return;
				}

				GL.Inst.ShowLoadingPopup();
				GL.Inst.HttpNetMgr.GuildJoinRefuse(m_RequestData.UserID, GuildJoinRefuseCallBack);
			}

			// CallBack
			private void GuildInviteCancelCallBack(CommonCBData cbData)
			{
				// On success nothing is shown and the row stays as it is. Codes 1 and 2 show the
				// invalid-target alert, and unknown codes show the generic alert.
				if(GL.Inst.CheckNTCommonCBData(cbData) == true)
				{
					GL.Inst.HideLoadingPopup();

					GuildInviteCancelCBData guildInviteCancelCBData = cbData as GuildInviteCancelCBData;
					switch(guildInviteCancelCBData.CancelResCode)
					{	
						// 성공
						case 0:
						{
						}break;
						
						// 유저 목록에 없다.
						case 1:
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteCancelTitle, GLEnum.MessageStringType.InvalidTargetMessage);
						}break;
						
						// 길드에서 이미 처리된 이후이다.
						case 2:
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteCancelTitle, GLEnum.MessageStringType.InvalidTargetMessage);
						}break;
						
						default:
						{
							GL.Inst.ShowNoResCodeAlertPopup();
						}break;
					}
				}
			}

			/// <summary>
			/// Approval codes: 0 shows a success message, 2 reports a full guild, 1 and 3 show
			/// invalid target, 99 shows the abnormal-state alert. The row is not rebuilt here.
			/// </summary>
			private void GuildJoinApproveCallBack(CommonCBData cbData)
			{
				if(GL.Inst.CheckNTCommonCBData(cbData) == true)
				{
					GL.Inst.HideLoadingPopup();
					
					GuildJoinApproveCBData guildJoinApproveCBData = cbData as GuildJoinApproveCBData;
					switch(guildJoinApproveCBData.ApproveResCode)
					{
						// 성공
						case 0:
						{
							GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildJoinApproveSuccessMessage);
						}break;
						
						// 가입신청이 없다.
						case 1:
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinApproveTitle, GLEnum.MessageStringType.InvalidTargetMessage);
						}break;

						case 2:
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinApproveTitle, GLEnum.MessageStringType.GuildApproveMaxMemberMessage);
						}break;
						
						// 대상 유저가 길드에 이미 가입되어 있다.
						case 3:
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinApproveTitle, GLEnum.MessageStringType.InvalidTargetMessage);
						}break;
						
						// 길드에서 이미 처리된 이후이다.
						case 99:
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinApproveTitle, GLEnum.MessageStringType.GuildErrorAbnormalMessage);
						}break;
						
						default:
						{
							GL.Inst.ShowNoResCodeAlertPopup();
						}break;
					}
				}
			}

			/// <summary>
			/// Refusal codes: 0 shows a success message, 1 and 2 show invalid target, anything else
			/// shows the generic alert.
			/// </summary>
			private void GuildJoinRefuseCallBack(CommonCBData cbData)
			{
				if(GL.Inst.CheckNTCommonCBData(cbData) == true)
				{
					GL.Inst.HideLoadingPopup();
					
					GuildJoinRefuseCBData guildJoinRefuseCBData = cbData as GuildJoinRefuseCBData;
					switch(guildJoinRefuseCBData.RefuseResCode)
					{
						// 성공
						case 0:
						{
							GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildJoinRefuseSuccessMessage);
						}break;
						
						// 리퀘스트 정보가 없다.
						case 1:
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinRefuseTitle, GLEnum.MessageStringType.InvalidTargetMessage);
						}break;
						
						// 길드에서 이미 처리된 이후이다.
						case 2:
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinRefuseTitle, GLEnum.MessageStringType.InvalidTargetMessage);
						}break;
						
						default:
						{
							GL.Inst.ShowNoResCodeAlertPopup();
						}break;
					}
				}
			}
		}

		/// <summary>
		/// Member list header: the base authority, nickname and contribution columns plus a rank
		/// column.
		/// </summary>
		protected class MemberTitleUI : MemberTitleBaseUI
		{
			private GameObject					m_RankLabelObj = null;			
			private UILabel						m_RankLabel = null;

			protected override void FindGameObject()
			{
				base.FindGameObject();
				
				m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
				m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
			}

			/// <summary>
			/// base.SetUIData fills the shared columns, then the rank header is added.
			/// </summary>
			protected override void SetUIData()
			{
				base.SetUIData();

				m_RankLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RankRanking);
			}
		}

		/// <summary>
		/// Member management header: the base columns plus ranking point and last login.
		/// </summary>
		protected class MemberMgrTitleUI : MemberTitleBaseUI
		{
			private GameObject					m_RankingPointLabelObj = null;			
			private GameObject					m_LastLoginLabelObj = null;			
			
			private UILabel						m_RankingPointLabel = null;
			private UILabel						m_LastLoginLabel = null;

			protected override void FindGameObject()
			{
				base.FindGameObject();

				m_RankingPointLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankingPointLabel").gameObject;
				m_LastLoginLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/LastLoginLabel").gameObject;

				m_RankingPointLabel = m_RankingPointLabelObj.GetComponent<UILabel>();
				m_LastLoginLabel = m_LastLoginLabelObj.GetComponent<UILabel>();
			}

			protected override void SetUIData()
			{
				base.SetUIData();

				m_RankingPointLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RankPoint);
				m_LastLoginLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildLastLogin);
			}
		}

		/// <summary>
		/// Shared header for both member lists. Awake calls the virtual SetUIData, so each override
		/// has to call base.SetUIData to keep the shared columns filled.
		/// </summary>
		protected abstract class MemberTitleBaseUI : PopupCommonItemUIBase
		{
			private GameObject					m_AuthorityLabelObj = null;			
			private GameObject					m_NickNameLabelObj = null;			
			private GameObject					m_ContributionLabelObj = null;			
			
			private UILabel						m_AuthorityLabel   = null;
			private UILabel						m_NickNameLabel   = null;
			private UILabel						m_ContributionLabel   = null;
			
			protected override void Awake()
			{
				base.Awake();

				SetUIData();
			}

			protected override void FindGameObject()
			{
				base.FindGameObject();

				m_AuthorityLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/AuthorityLabel").gameObject;
				m_NickNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/NickNameLabel").gameObject;
				m_ContributionLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ContributionLabel").gameObject;

				m_AuthorityLabel = m_AuthorityLabelObj.GetComponent<UILabel>();
				m_NickNameLabel = m_NickNameLabelObj.GetComponent<UILabel>();
				m_ContributionLabel = m_ContributionLabelObj.GetComponent<UILabel>();
			}

			/// <summary>
			/// Same collider step as the other headers: the stretched width is kept and the
			/// original height restored.
			/// </summary>
			protected override void DoStretch()
			{
				BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
				Vector2 backupSize = boxCollider.size;

				base.DoStretch();

				backupSize.x = boxCollider.size.x;
				boxCollider.size = backupSize;
			}

			protected virtual void SetUIData()
			{
				m_AuthorityLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionTextAuthority);
				m_NickNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RankNickName);
				m_ContributionLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionTextContribution);
			}
		}

		// ----------------------------------------------
		// Item - Generator
		// ----------------------------------------------
		protected class MemberItemUI : MemberItemBaseUI
		{
			/// <summary>
			/// The member row adds a rank label and a mail button. OnMailBtnClick, defined in
			/// MemberItemBaseUI, handles the button.
			/// </summary>
			private GameObject					m_RankLabelObj = null;			
			private GameObject					m_ButtonUIObj = null;			
			private GameObject					m_MailBtnObj = null;
			
			private UILabel						m_RankLabel = null;
			
			protected override void FindGameObject()
			{
				base.FindGameObject();

				m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
				m_ButtonUIObj = m_AnchorLOffsetObj.transform.Find("ButtonUI").gameObject;
				m_MailBtnObj = m_ButtonUIObj.transform.Find("Mail").gameObject;

				m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
			}

			/// <summary>
			/// Keeps the base check box routing and adds the mail button route.
			/// </summary>
			protected override void InitScripts()
			{
				base.InitScripts();

				GL.Inst.InstallButtonMsg(m_MailBtnObj, gameObject, "OnMailBtnClick");
			}

			protected override void SetUIData()
			{
				base.SetUIData();

				// Ranking is formatted with GetRankString after the shared columns are filled.
				m_RankLabel.text = StringUtil.GetRankString(m_GuildMemberData.Ranking);
			}
		}

		protected class MemberMgrItemUI : MemberItemBaseUI
		{
			/// <summary>
			/// Passed with the ranking point to the two-argument GetCountString, the same form the
			/// mark screen uses with its own limit.
			/// </summary>
			private const long MAX_RANKING_POINT = 999999999999;

			private GuildData.MemberMgrData	m_GuildMemberMgrData = null;

			private GameObject 				m_RankingPointLabelObj = null;
			private GameObject 				m_LampIconSpriteObj = null;
			
			private UISprite 				m_LampIconSprite = null;
			private UILabel 				m_RankingPointLabel = null;
			
			/// <summary>
			/// Write-only property. One assignment sets both the typed management data and the base
			/// member data, so the base code and SetItemCheck see the same entry.
			/// </summary>
			public GuildData.MemberMgrData GuildMemberMgrData
			{
				set 
				{
					m_GuildMemberMgrData = value;
					m_GuildMemberData = value;

				}
			}
			
			protected override void FindGameObject()
			{
				base.FindGameObject();

				m_RankingPointLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankingPointLabel").gameObject;
				m_LampIconSpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/LampIconSprite").gameObject;
				
				m_RankingPointLabel = m_RankingPointLabelObj.GetComponent<UILabel>();
				m_LampIconSprite = m_LampIconSpriteObj.GetComponent<UISprite>();
			}

			protected override void SetUIData()
			{
				// The signal light type of the member management data picks the lamp sprite name.
				m_LampIconSprite.spriteName = SNConst.GetSignalLightName(m_GuildMemberMgrData.SignalLightType);

				base.SetUIData();

				m_RankingPointLabel.text = StringUtil.GetCountString(MAX_RANKING_POINT, m_GuildMemberMgrData.RankingPoint);
			}
		}
		
		/// <summary>
		/// Base for selectable member rows. It shows the authority icon, labels and a check box;
		/// clicks toggle the row and report the member's UserID to the owning list through
		/// m_ItemSelectCallBack.
		/// </summary>
		protected abstract class MemberItemBaseUI : PopupCommonItemUIBase
		{
			private const long POINT_MAX = 99999999999;
			
			/// <summary>
			/// Set by the row builder before the clone is activated, because Awake fills the labels
			/// from it.
			/// </summary>
			public GuildData.MemberBaseData					m_GuildMemberData = null;
			public long										m_GuildMasterID = 0;

			/// <summary>
			/// Set through the write-only ItemSelectCallBack. When it is null, clicks only toggle
			/// the row's own check mark.
			/// </summary>
			private Action<long, bool>						m_ItemSelectCallBack = null;
			private bool									m_IsSelected = false;
			
			private GameObject								m_CheckBoxObj = null;
			private GameObject								m_CheckFGSpriteObj = null;
			private GameObject								m_AuthoritySpriteObj = null;
			private GameObject								m_NoAuthoritySpriteObj = null;
			private GameObject								m_AuthorityLabelObj = null;			
			private GameObject								m_NickNameLabelObj = null;			
			private GameObject								m_ContributionLabelObj = null;			
			
			private UISprite								m_AuthoritySprite = null;
			private UILabel									m_AuthorityLabel = null;
			private UILabel									m_NickNameLabel = null;
			private UILabel									m_ContributionLabel = null;
			
			protected MemberItemBaseUI(){}

			public Action<long, bool> ItemSelectCallBack
			{
				set { m_ItemSelectCallBack = value; }
			}

			/// <summary>
			/// The setter redraws the check mark without calling m_ItemSelectCallBack. SetItemCheck
			/// relies on this to clear other rows without looping back into itself.
			/// </summary>
			public bool IsSelect
			{
				get
				{
					return m_IsSelected;
				}
				
				set
				{
					m_IsSelected = value;
					SetUpdateUIData();
				}
			}
			
			/// <summary>
			/// Finds objects, routes the check box, then fills the labels and check state.
			/// </summary>
			protected override void Awake()
			{
				base.Awake();

				InitScripts();
				SetUIData();
			}

			protected override void FindGameObject()
			{
				base.FindGameObject();

				m_CheckBoxObj = m_AnchorLOffsetObj.transform.Find("CheckBox").gameObject;
				m_CheckFGSpriteObj = m_CheckBoxObj.transform.Find("FGSprite").gameObject;
				
				m_AuthoritySpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/AuthoritySprite").gameObject;
				m_NoAuthoritySpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/NoAuthoritySprite").gameObject;
				m_AuthorityLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/AuthorityLabel").gameObject;
				m_NickNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/NickNameLabel").gameObject;
				m_ContributionLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ContributionLabel").gameObject;


				m_AuthoritySprite = m_AuthoritySpriteObj.GetComponent<UISprite>();
				
				m_AuthorityLabel = m_AuthorityLabelObj.GetComponent<UILabel>();
				m_NickNameLabel = m_NickNameLabelObj.GetComponent<UILabel>();
				m_ContributionLabel = m_ContributionLabelObj.GetComponent<UILabel>();
			}
			
			/// <summary>
			/// Keeps the row's collider height and takes only the width from the base stretch, like
			/// the header classes.
			/// </summary>
			protected override void DoStretch()
			{
				BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
				Vector2 backupSize = boxCollider.size;

				base.DoStretch();

				backupSize.x = boxCollider.size.x;
				boxCollider.size = backupSize;
			}
			
			protected virtual void InitScripts()
			{
				GL.Inst.InstallButtonMsg(m_CheckBoxObj, gameObject, "OnCheckBoxClick");
			}
			
			protected virtual void SetUIData()
			{
				// IsAuthority chooses between the authority icon and the no-authority icon. The
				// icon's sprite name depends on both the member data and the guild master ID.
				if(m_GuildMemberData.IsAuthority == true)
				{
					m_NoAuthoritySpriteObj.SetActive(false);
					m_AuthoritySpriteObj.SetActive(true);
					m_AuthoritySprite.spriteName = SNConst.GetGuildAuthorityName(m_GuildMemberData, m_GuildMasterID);
				}
				else
				{				
					m_NoAuthoritySpriteObj.SetActive(true);
					m_AuthoritySpriteObj.SetActive(false);
				}

				// The labels take the authority name and nickname directly; contribution is
				// formatted through GetCountString.
				m_AuthorityLabel.text = m_GuildMemberData.AuthorityName;
				m_NickNameLabel.text = m_GuildMemberData.NickName;
				m_ContributionLabel.text = StringUtil.GetCountString((int)m_GuildMemberData.Contribution);

				SetUpdateUIData();
			}

			/// <summary>
			/// The check mark's foreground sprite simply mirrors m_IsSelected.
			/// </summary>
			private void SetUpdateUIData()
			{
				m_CheckFGSpriteObj.SetActive(m_IsSelected);
			}
			
			/// <summary>
			/// A click flips the state and redraws, then reports the member's UserID and new state,
			/// so the list can clear every other row.
			/// </summary>
			private void OnCheckBoxClick()
			{
				GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
				
				m_IsSelected = !m_IsSelected;
				SetUpdateUIData();

				// UI 클래스에서 선택되지않은 모든 UI 클래스 초기화함
				if(m_ItemSelectCallBack != null)
				{
					m_ItemSelectCallBack(m_GuildMemberData.UserID, m_IsSelected);
				}
			}

			// ----------------------------------------
			// 멤버 목록만 사용하므로 다른 목록에는 사용 할 수 없음
			private void OnMailBtnClick()
			{
				// Opens the message list popup on its Write tab with this member's nickname set as
				// the recipient.
				MessageListPopup messageListPopup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
				messageListPopup.ActiveTab = GLEnum.MessageListType.Write;
				messageListPopup.TargetNickname = m_GuildMemberData.NickName;
			}
			// ----------------------------------------
		}
	}

	/// <summary>
	/// Purchase screen: one GuildMarkUI section per mark category, stacked vertically. Sections are
	/// placed as each one reports its height through UpdateStretch, and the background is sized
	/// once the last one has reported.
	/// </summary>
	private class GuildMarkBuyUI : GuildMarkListUI
	{
		// 마크 카테고리 항목별로 전부 UI 가 추가되어 순회 시, 이 변수만 참조 가능
		private int m_CategoryCount = 0;

		// 각 마크 카테고리 BGStretch 처리를 위해 필요
		private int m_CategorySumCount = 0;
		/// <summary>
		/// Running total of section heights plus gaps. It is both the Y offset for the next section
		/// and, at the end, the basis for the background height.
		/// </summary>
		private int m_CategoryUITotalHeight = 0;

		/// <summary>
		/// Category sections in creation order. UpdateStretch moves them by the index of each call.
		/// </summary>
		private List<GameObject>				m_GuildMarkUIObjList = null;

		/// <summary>
		/// The counters are reset before base.Start. SetGuildMarkCategory runs after it, because
		/// base.Start is where m_GuildMarkUISrcObj is found.
		/// </summary>
		protected override void Start()
		{
			m_GuildMarkUIObjList = new List<GameObject>();

			m_CategoryCount = m_GuildCodeData.GetGuildMarkCategoryCount();
			m_CategorySumCount = 0;
			m_CategoryUITotalHeight = 0;

			base.Start();

			SetGuildMarkCategory();
		}

		/// <summary>
		/// The nth call moves the nth section in m_GuildMarkUIObjList down by the total height so
		/// far, then adds the caller's height plus 65. With heights 200 and 150: the first moves 0
		/// (total 265), the second moves 265 (total 480), and the background becomes 500 tall.
		/// </summary>
		public override void UpdateStretch(int height)
		{
			GameObject guildMarkUIObj = m_GuildMarkUIObjList[m_CategorySumCount];

			Vector3 scrollPos = guildMarkUIObj.transform.localPosition;
			scrollPos.y -= m_CategoryUITotalHeight;
			guildMarkUIObj.transform.localPosition = scrollPos;

			m_CategoryUITotalHeight += (height + 65);
			if(m_CategoryCount == ++m_CategorySumCount)
			{
				// Runs once, when the call count reaches the category count. After that the scroll
				// view is reset to its start.
				GL.Inst.StretchUIWidget(m_BGSprite, m_BGSprite.width, m_CategoryUITotalHeight + 20);
				m_ContentsDraggablePanel.ResetPosition();
			}
		}

		/// <summary>
		/// Clones the hidden section template once per category at the template's position. The
		/// calls to UpdateStretch move the clones afterwards.
		/// </summary>
		private void SetGuildMarkCategory()
		{
			GameObject guildMarkUIObj = null;

			GuildMarkUI guildMarkUI = null;

			for(int i = 0; i < m_CategoryCount; ++i)
			{
				GuildData.GuildCodeData.GuildMarkPaymentData guildMarkPaymentData = m_GuildCodeData.GetGuildMarkPaymentData(i);

				// ----------------------------------------------------------
				guildMarkUIObj = MonoBehaviour.Instantiate(m_GuildMarkUISrcObj);
				guildMarkUIObj.transform.parent = m_GuildMarkUISrcObj.transform.parent;
				guildMarkUIObj.SetActive(false);			
				guildMarkUIObj.transform.localPosition = m_GuildMarkUISrcObj.transform.localPosition;

				guildMarkUI = guildMarkUIObj.AddComponent<GuildMarkUI>();
				guildMarkUI.m_GuildMarkListUI = this;
				guildMarkUI.m_GuildCodeData = m_GuildCodeData;
				guildMarkUI.m_GuildMarkList = m_GuildCodeData.GetGuildMarkDataList(i);
				guildMarkUI.m_MyGuildData = m_MyGuildData;
				// The section title is the localized format with the category name; the price is
				// the category's MarkDiaCount.
				guildMarkUI.m_TitleText = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildMarkBuyCategory), guildMarkPaymentData.MarkCategoryName);
				guildMarkUI.m_ItemCost = guildMarkPaymentData.MarkDiaCount;

				guildMarkUIObj.SetActive(true);
				// ----------------------------------------------------------

				m_GuildMarkUIObjList.Add(guildMarkUIObj);
			}
		}
	}

	/// <summary>
	/// Change screen: a single section built on the template object itself, listing only purchased
	/// marks at the change price.
	/// </summary>
	private class GuildMarkChangeUI : GuildMarkListUI
	{	
		/// <summary>
		/// Kept so UpdateUIData can re-mark the current mark after a change.
		/// </summary>
		private GuildMarkUI m_GuildMarkUI = null;

		/// <summary>
		/// base.Start finds the template, and then the section is configured on it.
		/// </summary>
		protected override void Start()
		{
			base.Start();

			SetGuildMarkChangeList();
		}

		/// <summary>
		/// The template is inactive from FindGameObjects, so the component's Start runs only after
		/// the activation at the end, once every field is set.
		/// </summary>
		private void SetGuildMarkChangeList()
		{
			m_GuildMarkUI = m_GuildMarkUISrcObj.AddComponent<GuildMarkUI>();
			m_GuildMarkUI.m_GuildMarkListUI = this;
			m_GuildMarkUI.m_GuildCodeData = m_GuildCodeData;
			m_GuildMarkUI.m_GuildMarkList = m_MyGuildData.GuildMarkBuyList;
			m_GuildMarkUI.m_TitleText = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildMarkChange);
			m_GuildMarkUI.m_ItemCost = m_GuildCodeData.GuildMarkChangeDiaCount;
			m_GuildMarkUI.m_IsChangeMode = true;
			m_GuildMarkUI.m_MyGuildData = m_MyGuildData;

			m_GuildMarkUISrcObj.SetActive(true);
		}

		/// <summary>
		/// With one section, the background is its height plus 90; for example, 355 gives 445.
		/// </summary>
		public override void UpdateStretch(int height)
		{
			GL.Inst.StretchUIWidget(m_BGSprite, m_BGSprite.width, height + 90);
			m_ContentsDraggablePanel.ResetPosition();
		}

		/// <summary>
		/// Called by the contents UI's UpdateUIData for the change screen.
		/// </summary>
		public void SetUpdateGuildMarkUIData()
		{
			m_GuildMarkUI.SetUpdateUIData();
		}
	}

	// 마크구입, 마크변경 조건에서 공용으로 사용하기 위한 추상 클래스
	// 부모 스크롤뷰 - 카테고리로 스크롤하기 위한 서브 스크롤뷰 - 마크를 관리하기에 3계층으로 구성되어 있음
	private abstract class GuildMarkListUI : MonoBehaviour
	{
		private const long MAX_GUILD_DIA = 99999;	// 999,999,999 => 그림 칸 확장 시키는게 예뻐보이지않아서 제한 처리
		
		/// <summary>
		/// Source of the depth given to ContentsPanel, one above the popup panel.
		/// </summary>
		public UIPanel m_GuildManagerListPopupPanel = null;
		public GuildData.GuildCodeData m_GuildCodeData = null;
		/// <summary>
		/// Every section receives this; it supplies the dia count, the current mark and the
		/// purchased mark list.
		/// </summary>
		public GuildData.MyGuildData m_MyGuildData = null;
		
		private GameObject						m_ContentsPanelObj = null;
		private GameObject						m_BGSpriteObj = null;
		private GameObject						m_GuildDiaUIObj = null;
		private GameObject						m_GuildDiaCountLabelObj = null;
		/// <summary>
		/// Hidden section template. The purchase screen clones it per category; the change screen
		/// uses it directly.
		/// </summary>
		protected GameObject					m_GuildMarkUISrcObj = null;
		
		private UIPanel							m_ContentsPanel = null;
		protected UIScrollView					m_ContentsDraggablePanel = null;
		/// <summary>
		/// Subclasses stretch this background in UpdateStretch once they know the section heights.
		/// </summary>
		protected UISprite						m_BGSprite = null;
		private UILabel							m_GuildDiaCountLabel = null;

		// 하위 클래스로 확장성 부여
		public abstract void UpdateStretch(int height);

		/// <summary>
		/// Subclasses call base.Start before using m_GuildMarkUISrcObj, because it is found here.
		/// </summary>
		protected virtual void Start()
		{
			FindGameObjects();
			DoStretch();
			SetUIData();
		}
		
		/// <summary>
		/// Sets the contents clip width to fWidth - 80, centered at half that width, and moves the
		/// dia counter to x = fWidth - 185. With 1280: width 1200, center 600, counter at 1095.
		/// </summary>
		private void DoStretch()
		{
			float fWidth = GL.Inst.UICameraScreenSize.x;

			Vector4 VC4 = m_ContentsPanel.baseClipRegion;
			VC4.z = (fWidth - 80);
			VC4.x = VC4.z / 2.0f;
			m_ContentsPanel.baseClipRegion = VC4;
			
			GL.Inst.StretchUIWidget(m_BGSprite, (fWidth - 80));
		
			Vector3 localPos = m_GuildDiaUIObj.transform.localPosition;
			localPos.x = fWidth - 185;
			m_GuildDiaUIObj.transform.localPosition = localPos;
		}
		
		private void FindGameObjects()
		{
			m_ContentsPanelObj = transform.Find("ContentsPanel").gameObject;
			m_BGSpriteObj = m_ContentsPanelObj.transform.Find("BGSprite").gameObject;
			m_GuildDiaUIObj = m_ContentsPanelObj.transform.Find("GuildDiaUI").gameObject;
			m_GuildDiaCountLabelObj = m_GuildDiaUIObj.transform.Find("LabelOffset/CountLabel").gameObject;
			m_GuildMarkUISrcObj = m_ContentsPanelObj.transform.Find("GuildMarkUI").gameObject;
			
			m_ContentsPanel = m_ContentsPanelObj.GetComponent<UIPanel>();
			m_ContentsDraggablePanel = m_ContentsPanelObj.GetComponent<UIScrollView>();
			m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
			m_GuildDiaCountLabel = m_GuildDiaCountLabelObj.GetComponent<UILabel>();

			// -----------------------------------------------------------------------
			m_ContentsPanel.depth = m_GuildManagerListPopupPanel.depth + 1;
			// -----------------------------------------------------------------------

			m_GuildMarkUISrcObj.SetActive(false);
		}

		private void SetUIData()
		{
			SetUpdateDiaUIData();
		}

		/// <summary>
		/// Public so UpdateUIData can refresh the counter after a purchase or change. The value is
		/// shown through GetCountString with MAX_GUILD_DIA as the first argument.
		/// </summary>
		public void SetUpdateDiaUIData()
		{
			m_GuildDiaCountLabel.text = StringUtil.GetCountString(MAX_GUILD_DIA, m_MyGuildData.GetGuildDiaCount());
		}
		
		/// <summary>
		/// One titled section of mark icons in a grid. Start builds the grid, sizes the contents
		/// background, then passes that height to the owning list's UpdateStretch.
		/// </summary>
		protected class GuildMarkUI : MonoBehaviour
		{
			/// <summary>
			/// Minimum contents height in change mode, so a short purchased list still fills the
			/// area.
			/// </summary>
			private const int BG_FIXED_HEIGHT = 355;
			/// <summary>
			/// Height given to each grid row when the contents background height is computed.
			/// </summary>
			private const int GUILDMARK_HEIGHT = 75;
			
			public GuildMarkListUI m_GuildMarkListUI = null;
			public GuildData.GuildCodeData	m_GuildCodeData = null;
			public GuildData.MyGuildData m_MyGuildData = null;
			/// <summary>
			/// Mark IDs to show. The purchase screen passes one category's list; the change screen
			/// passes the guild's purchased marks.
			/// </summary>
			public List<int> m_GuildMarkList = null;
			public string		m_TitleText = string.Empty;
			/// <summary>
			/// Shown in the title and copied to every item for the client-side dia check.
			/// </summary>
			public int m_ItemCost = -1;

			/// <summary>
			/// Passed to every item. It switches clicks from buy popups to change popups and
			/// enables the minimum height.
			/// </summary>
			public bool m_IsChangeMode = false;

			private GameObject	m_TitleObj = null;			
			private GameObject	m_TitleLabelObj = null;
			private GameObject	m_TitleBGSpriteObj = null;
			private GameObject	m_DiaCountLabelObj = null;			
			
			private GameObject	m_ContentsObj = null;			
			private GameObject	m_ContentsBGSpriteObj = null;

			private GameObject	m_GuildMarkItemSrcObj = null;	
			private GameObject	m_GuildMarkItemBGSpriteObj = null;

			private UISprite	m_TitleBGSprite = null;
			private UILabel		m_TitleLabel = null;
			private UILabel		m_DiaCountLabel = null;

			private UISprite	m_ContentsBGSprite = null;
			private BoxCollider	m_GuildMarkItemBGBoxCollider = null;

			private List<GuildMarkItem> m_GuildMarkItemList = null;

			/// <summary>
			/// SetUIData runs before DoStretch because the title width is measured from the printed
			/// dia label. UpdateStretch runs last so it receives the final contents height.
			/// </summary>
			private void Start()
			{
				m_GuildMarkItemList = new List<GuildMarkItem>();

				FindGameObjects();
				SetUIData();
				DoStretch();
				SetGuildMarkListUI();

				m_GuildMarkListUI.UpdateStretch(m_ContentsBGSprite.height);
			}
			
			private void FindGameObjects()
			{
				m_TitleObj = transform.Find("Title").gameObject;
				m_TitleLabelObj = m_TitleObj.transform.Find("LabelOffset/TitleLabel").gameObject;
				m_TitleBGSpriteObj = m_TitleObj.transform.Find("BGSprite").gameObject;
				m_DiaCountLabelObj = m_TitleObj.transform.Find("LabelOffset/CountLabel").gameObject;

				m_ContentsObj = transform.Find("Contents").gameObject;
				m_ContentsBGSpriteObj = m_ContentsObj.transform.Find("BGSprite").gameObject;

				m_GuildMarkItemSrcObj = m_ContentsObj.transform.Find("GuildMarkItem").gameObject;
				m_GuildMarkItemBGSpriteObj = m_GuildMarkItemSrcObj.transform.Find("MarkBGSprite").gameObject;
	
				m_TitleBGSprite = m_TitleBGSpriteObj.GetComponent<UISprite>();
				m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
				m_DiaCountLabel = m_DiaCountLabelObj.GetComponent<UILabel>();

				m_ContentsBGSprite = m_ContentsBGSpriteObj.GetComponent<UISprite>();

				m_GuildMarkItemBGBoxCollider = m_GuildMarkItemBGSpriteObj.GetComponent<BoxCollider>();

				// The item template stays hidden; SetGuildMarkListUI clones it for each mark.
				m_GuildMarkItemSrcObj.SetActive(false);
			}
			
			private void DoStretch()
			{
				float fWidth = GL.Inst.UICameraScreenSize.x;

				// 컨텐츠 사이즈 조절
				int countPerLine = (int)Mathf.Ceil((float)m_GuildMarkList.Count / (m_ContentsBGSprite.width / m_GuildMarkItemBGBoxCollider.size.x));
				// The row count is the mark count divided by how many collider widths fit in the
				// background's current width, rounded up. With 13 marks, width 1160 and item width
				// 100: 13 / 11.6 rounds up to 2 rows, giving 2 * 75 + 20 = 170. In change mode
				// that is raised to 355.
				int contentsStretchHeight =  countPerLine * GUILDMARK_HEIGHT + 20;
				if(m_IsChangeMode == true && contentsStretchHeight < BG_FIXED_HEIGHT)
				{
					contentsStretchHeight = BG_FIXED_HEIGHT;
				}

				// The background is then set to fWidth - 120 wide and the computed height.
				GL.Inst.StretchUIWidget(m_ContentsBGSprite, fWidth - 120, contentsStretchHeight);		
				
				// 타이틀 사이즈 조절
				GL.Inst.StretchUIWidget(m_TitleBGSprite, m_DiaCountLabel.printedSize.x + 270, m_TitleBGSprite.height);
			}
			
			private void SetUIData()
			{
				// The cost shows as "X " followed by the formatted count.
				m_DiaCountLabel.text = string.Format("X {0}", StringUtil.GetCountString(m_ItemCost));
				m_TitleLabel.text = m_TitleText;
			}

			/// <summary>
			/// Re-marks every item, showing the choice sprite only on the item whose ID equals
			/// MyGuild.GuildMarkID.
			/// </summary>
			public void SetUpdateUIData()
			{
				foreach(GuildMarkItem guildMarkItem in m_GuildMarkItemList)
				{
					guildMarkItem.SetUpdateUIData((m_MyGuildData.GuildMarkID == guildMarkItem.m_GuildMarkID));
				}
			}

			/// <summary>
			/// Lays out marks left to right and then top to bottom. Columns are the whole number of
			/// item widths that fit, and the leftover width is split evenly on both sides. With
			/// width 1160 and 100x100 items: 11 columns, offset 30, first center at (80, -60). Item
			/// 12 is column 1, row 1, at (180, -160).
			/// </summary>
			private void SetGuildMarkListUI()
			{
				GameObject listItemObj = null;
				Vector3 srcItemObjPos = Vector3.zero;
				GuildMarkItem guildMarkListUI = null;
				
				float itemStrechX = m_GuildMarkItemBGBoxCollider.size.x;
				float itemStrechY = m_GuildMarkItemBGBoxCollider.size.y;

				float initStartX = itemStrechX / 2.0f;
				float initStartY = -itemStrechY / 2.0f - 10;

				int countPerLine = (int)(m_ContentsBGSprite.width / itemStrechX);
				float listStartOffsetX = (m_ContentsBGSprite.width - itemStrechX * countPerLine) / 2.0f;

				initStartX += listStartOffsetX;
				for(int i = 0, iCount = m_GuildMarkList.Count; i < iCount; ++i)
				{
					listItemObj    = MonoBehaviour.Instantiate(m_GuildMarkItemSrcObj);
					listItemObj.transform.parent = m_GuildMarkItemSrcObj.transform.parent;
					listItemObj.SetActive(false);				
					
					srcItemObjPos = Vector3.zero;
					srcItemObjPos.x = initStartX + (itemStrechX * (i % countPerLine));
					srcItemObjPos.y = initStartY - (itemStrechY * (int)(i / countPerLine));
					listItemObj.transform.localPosition = srcItemObjPos;

					guildMarkListUI = listItemObj.AddComponent<GuildMarkItem>();
					guildMarkListUI.m_GuildCodeData = m_GuildCodeData;
					guildMarkListUI.m_MyGuildData = m_MyGuildData;
					guildMarkListUI.m_GuildMarkID = m_GuildMarkList[i];
					guildMarkListUI.m_ItemCost = m_ItemCost;
					guildMarkListUI.m_IsChangeMode = m_IsChangeMode;
					// Each item starts marked when its ID equals the guild's current mark.
					guildMarkListUI.m_IsChoice = (m_MyGuildData.GuildMarkID == m_GuildMarkList[i]);
					
					listItemObj.SetActive(true);

					m_GuildMarkItemList.Add(guildMarkListUI);
				}
			}

			/// <summary>
			/// One clickable mark icon. It shows the mark sprite and a choice sprite, opens a buy
			/// or change popup, and sends the request after confirmation.
			/// </summary>
			private class GuildMarkItem : MonoBehaviour
			{
				public GuildData.GuildCodeData m_GuildCodeData = null;
				public GuildData.MyGuildData m_MyGuildData = null;
				public int m_GuildMarkID = -1;
				public int m_ItemCost = -1;
				public bool m_IsChangeMode = false;
				/// <summary>
				/// In both modes, true means this is the guild's current mark and the choice sprite
				/// shows.
				/// </summary>
				public bool m_IsChoice = false;
				
				private GameObject	m_MarkBGSpriteObj = null;
				private GameObject	m_GuildMarkSpriteObj = null;
				private GameObject  m_ChoiceSpriteObj = null;

				private UISprite	m_GuildMarkSprite = null;
			    private UIAtlas     m_GuildMarkAtlas = null;
				
				/// <summary>
				/// Runs when the clone is activated, after SetGuildMarkListUI has set every public
				/// field, including m_IsChoice, which FindGameObjects reads.
				/// </summary>
				private void Awake()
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
					m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
					// The sprite's atlas is replaced only when the loader returns one; otherwise
					// the prefab's atlas stays.
					if(m_GuildMarkAtlas != null) m_GuildMarkSprite.atlas = m_GuildMarkAtlas;
					m_ChoiceSpriteObj.SetActive(m_IsChoice);
				}
				
				private void InitScripts()
				{
					GL.Inst.InstallButtonMsg(m_MarkBGSpriteObj, gameObject, "OnGuildMarkIconClick");
				}
				
				private void SetUIData()
				{
					// The sprite name comes from the code data's lookup for this mark ID.
					m_GuildMarkSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_GuildMarkID);
				}

				/// <summary>
				/// Used both by the section's SetUpdateUIData and by this item after a successful
				/// purchase.
				/// </summary>
				public void SetUpdateUIData(bool isChoice)
				{
					m_IsChoice = isChoice;
					m_ChoiceSpriteObj.SetActive(m_IsChoice);
				}
				
				/// <summary>
				/// In buy mode, clicking the current mark shows an "already" alert; in change mode
				/// it is ignored. Any other mark opens GuildMarkPopup in the matching type with
				/// this mark and price, and its close action leads to the buy or change request.
				/// </summary>
				private void OnGuildMarkIconClick()
				{
					if(m_IsChangeMode == false)
					{
						if(m_IsChoice == true)
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuyMarkTitle, GLEnum.MessageStringType.GuildBuyMarkAlready);
							return;
						}

						// ----------------------------------------
						GuildMarkPopup guildMarkPopup = GL.Inst.PopupMgr.ShowPopup<GuildMarkPopup>();
						guildMarkPopup.m_GuildMarkPopupType = GuildMarkPopup.GuildMarkPopupType.Buy;
						guildMarkPopup.m_GuildCodeData = m_GuildCodeData;
						guildMarkPopup.m_GuildMarkID = m_GuildMarkID;
						guildMarkPopup.m_ItemCost = m_ItemCost;
						// 연결할 델리게이트 처리하기
						guildMarkPopup.m_CloseAction = GuildBuyMark;
						// ----------------------------------------
					}
					else
					{
						if(m_IsChoice == true)
							return;

						// ----------------------------------------
						GuildMarkPopup guildMarkPopup = GL.Inst.PopupMgr.ShowPopup<GuildMarkPopup>();
						guildMarkPopup.m_GuildMarkPopupType = GuildMarkPopup.GuildMarkPopupType.Change;
						guildMarkPopup.m_GuildCodeData = m_GuildCodeData;
						guildMarkPopup.m_GuildMarkID = m_GuildMarkID;
						guildMarkPopup.m_ItemCost = m_ItemCost;
						// 연결할 델리게이트 처리하기
						guildMarkPopup.m_CloseAction = GuildChangeMark;
						// ----------------------------------------
					}
				}

				/// <summary>
				/// Runs when the mark popup closes. Cancel returns; a guild dia count below the
				/// price shows the lack-of-dia alert before any request is sent. Otherwise it shows
				/// the loading popup and sends the purchase.
				/// </summary>
				private void GuildBuyMark(bool isOK)
				{
					if(isOK == false)
					{
						return;
					}

					// 클라이언트 처리
					if(m_MyGuildData.GetGuildDiaCount() < m_ItemCost)
					{
						// The client check compares the current guild dia count with this item's
						// cost, for example 40 dia against a cost of 50.
						GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuyMarkTitle, GLEnum.MessageStringType.GuildBuyMarkLackDia);
						return;
					}
					
					GL.Inst.ShowLoadingPopup();
					GL.Inst.HttpNetMgr.GuildBuyMark(m_GuildMarkID, GuildBuyMarkCallBack);
				}

				/// <summary>
				/// Same flow as GuildBuyMark, using the change title and messages and the change
				/// request.
				/// </summary>
				private void GuildChangeMark(bool isOK)
				{
					if(isOK == false)
					{
						return;
					}

					// 클라이언트 처리
					if(m_MyGuildData.GetGuildDiaCount() < m_ItemCost)
					{
						GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildChangeMarkTitle, GLEnum.MessageStringType.GuildChangeMarkLackDia);
						return;
					}
					
					GL.Inst.ShowLoadingPopup();
					GL.Inst.HttpNetMgr.GuildChangeMark(m_GuildMarkID, GuildChangeMarkCallBack);
				}

				/// <summary>
				/// Purchase result codes: 0 marks this item and shows a message, 1 is an unknown
				/// error, 2 invalid target, 3 already bought, 4 not enough dia, and anything else
				/// the generic alert.
				/// </summary>
				private void GuildBuyMarkCallBack(CommonCBData cbData)
				{
					if(GL.Inst.CheckNTCommonCBData(cbData) == true)
					{
						GL.Inst.HideLoadingPopup();

						GuildBuyMarkCBData guildBuyMarkCBData = cbData as GuildBuyMarkCBData;
						switch(guildBuyMarkCBData.BuyResCode)
						{	
							// 성공
							case 0:
							{
								// Only this item's choice sprite is turned on here; the other
								// items in the section keep their state.
								SetUpdateUIData(true);

								GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildBuyMarkSuccess);
							}break;
							
							case 1:
							{
								GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuyMarkTitle, GLEnum.MessageStringType.GuildBuyMarkUnknow);
							}break;

							case 2:
							{
								GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuyMarkTitle, GLEnum.MessageStringType.InvalidTargetMessage);
							}break;

							case 3:
							{
								GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuyMarkTitle, GLEnum.MessageStringType.GuildBuyMarkAlready);
							}break;

							case 4:
							{
								GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuyMarkTitle, GLEnum.MessageStringType.GuildBuyMarkLackDia);
							}break;
							
							default:
							{
								GL.Inst.ShowNoResCodeAlertPopup();
							}break;
						}
					}
				}

				/// <summary>
				/// Change success shows only a message. The choice sprites change when UpdateUIData
				/// calls SetUpdateGuildMarkUIData. Codes 1 to 3 show specific alerts.
				/// </summary>
				private void GuildChangeMarkCallBack(CommonCBData cbData)
				{
					if(GL.Inst.CheckNTCommonCBData(cbData) == true)
					{
						GL.Inst.HideLoadingPopup();
						
						GuildChangeMarkCBData guildChangeMarkCBData = cbData as GuildChangeMarkCBData;
						switch(guildChangeMarkCBData.ChangeResCode)
						{	
							// 성공
							case 0:
							{
								GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildChangeMarkSuccess);
							}break;
							
							case 1:
							{
								GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildChangeMarkTitle, GLEnum.MessageStringType.InvalidTargetMessage);
							}break;
							
							case 2:
							{
								GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildChangeMarkTitle, GLEnum.MessageStringType.GuildChangeMarkCantBuy);
							}break;
							
							case 3:
							{
								GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildChangeMarkTitle, GLEnum.MessageStringType.GuildChangeMarkLackDia);
							}break;
							
							default:
							{
								GL.Inst.ShowNoResCodeAlertPopup();
							}break;
						}
					}
				}
			}
		}
	}
}
