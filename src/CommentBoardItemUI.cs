/*
 * Shows one comment of a hero's board and sends the row's edit, delete, like and report actions.
 * Awake looks up the labels and buttons and installs their handlers; Start fills them from
 * m_UserComment, so the owner's fields must be set before Start runs. Delete, like and report ask
 * for confirmation, then send a request with the comment's ID and handle the reply in a callback;
 * edit opens HeroCommentPopup instead. m_ReqActionType carries the chosen action from the request
 * to its reply.
 */
using System;
using UnityEngine;

/// <summary>
/// One row of a hero's comment board: writer, text and like count. The writer may edit or delete
/// the comment; other users may like or report it. Any change made on the server runs
/// m_ReloadCallBack so the owner rebuilds its list. The owner sets the fields before activating
/// the row.
/// </summary>
public class CommentBoardItemUI : MonoBehaviour
{
	public int m_HeroID;
	public HeroCommentData.UserComment m_UserComment;
	public Action m_ReloadCallBack;

	private GameObject m_EditBtnObj;
	private GameObject m_DeleteBtnObj;
	private GameObject m_LikeBtnObj;
	private GameObject m_ReportBtnObj;

	private UILabel m_NickNameLabel;
	private UILabel m_ContentsLabel;
	private UILabel m_LikeCountLabel;

	/// <summary>
	/// Kept because the action reply carries only its result code; the reply handler picks the like
	/// or report texts from it.
	/// </summary>
	private GLEnum.HeroCommentActionType m_ReqActionType = GLEnum.HeroCommentActionType.None;

	private void Awake()
	{
		FindGameObjects();
		InitScripts();
	}

	private void Start()
	{
		SetUIData();
	}

	private void FindGameObjects()
	{
		m_NickNameLabel = transform.Find("LabelOffset/NickNameLabel").GetComponent<UILabel>();
		m_ContentsLabel = transform.Find("LabelOffset/ContentsLabel").GetComponent<UILabel>();
		m_LikeCountLabel = transform.Find("LabelOffset/LikeCountLabel").GetComponent<UILabel>();

		m_EditBtnObj = transform.Find("ButtonUI/Edit").gameObject;
		m_DeleteBtnObj = transform.Find("ButtonUI/Delete").gameObject;
		m_LikeBtnObj = transform.Find("ButtonUI/Like").gameObject;
		m_ReportBtnObj = transform.Find("ButtonUI/Report").gameObject;
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_EditBtnObj, gameObject, "OnEditBtnClick");
		GL.Inst.InstallButtonMsg(m_DeleteBtnObj, gameObject, "OnDeleteBtnClick");
		GL.Inst.InstallButtonMsg(m_LikeBtnObj, gameObject, "OnLikeBtnClick");
		GL.Inst.InstallButtonMsg(m_ReportBtnObj, gameObject, "OnReportBtnClick");
	}

	private void SetUIData()
	{
		m_NickNameLabel.text = m_UserComment.NickName;
		m_ContentsLabel.text = m_UserComment.Contents;
		m_LikeCountLabel.text = m_UserComment.LikeCount.ToString();

		// Only the writer may edit or delete; only others may like or report.
		bool isMine = m_UserComment.UserID == DM.Inst.UserInfoData.UserID;
		m_EditBtnObj.SetActive(isMine);
		m_DeleteBtnObj.SetActive(isMine);
		m_LikeBtnObj.SetActive(!isMine);
		m_ReportBtnObj.SetActive(!isMine);
	}

	#region Button Event
	private void OnEditBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		HeroCommentPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroCommentPopup>();
		popup.m_HeroID = m_HeroID;
		popup.m_UserComment = m_UserComment;
		// The edit popup gets the reload callback as its data-change callback, so the list reloads
		// from there, not from this row.
		popup.m_DataChangeCallBack = m_ReloadCallBack;
	}

	private void OnDeleteBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Deletion goes through DeleteConfirmCallBack, which returns at once when the user
		// declines.
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroMentDeleteTitle, GLEnum.MessageStringType.HeroMentDeleteMessage, DeleteConfirmCallBack);
	}

	private void OnLikeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The request is sent only when the confirmation returns true; cancelling changes nothing.
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroMentLikeTitle, GLEnum.MessageStringType.HeroMentLikeMessage,
			(isOK) => { if (isOK) ReqCommentAction(GLEnum.HeroCommentActionType.Like); });
	}

	private void OnReportBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroMentReportTitle, GLEnum.MessageStringType.HeroMentReportMessage,
			(isOK) => { if (isOK) ReqCommentAction(GLEnum.HeroCommentActionType.Report); });
	}
	#endregion

	#region Network
	private void DeleteConfirmCallBack(bool isOK)
	{
		if (!isOK)
			return;

		GL.Inst.ShowLoadingPopup();
		// The loading popup shown here is hidden only in the reply handler, after the common check
		// passes.
		GL.Inst.HttpNetMgr.HeroCommentDelete(m_UserComment.CommentID, HeroCommentDeleteCallBack);
	}

	private void HeroCommentDeleteCallBack(CommonCBData cbData)
	{
		// When the common check fails, the handler returns without hiding the loading popup or
		// reloading.
		if (!GL.Inst.CheckNTCommonCBData(cbData))
			return;
		GL.Inst.HideLoadingPopup();

		// Any nonzero delete code gets the generic alert and no reload.
		if ((cbData as HeroCommentDeleteCBData).DeleteResCode != 0)
		{
			GL.Inst.ShowNoResCodeAlertPopup();
			return;
		}

		GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroMentDeleteTitle, GLEnum.MessageStringType.HeroMentDeleteSuccess);
		if (m_ReloadCallBack != null)
			m_ReloadCallBack();
	}

	private void ReqCommentAction(GLEnum.HeroCommentActionType actionType)
	{
		// Stored before sending so the reply handler knows which action it answers.
		m_ReqActionType = actionType;
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.HeroCommentAction(m_UserComment.CommentID, actionType, HeroCommentActionCallBack);
	}

	/// <summary>
	/// 1 means this user already liked or reported the comment; 2 that the comment is the user's own.
	/// </summary>
	private void HeroCommentActionCallBack(CommonCBData cbData)
	{
		if (!GL.Inst.CheckNTCommonCBData(cbData))
			return;
		GL.Inst.HideLoadingPopup();

		// Every action other than Like is treated as a report when the texts are chosen.
		bool isLike = m_ReqActionType == GLEnum.HeroCommentActionType.Like;
		GLEnum.MessageStringType title = isLike ? GLEnum.MessageStringType.HeroMentLikeTitle : GLEnum.MessageStringType.HeroMentReportTitle;
		switch ((cbData as HeroCommentActionCBData).ActionResCode)
		{
		// Only success reloads the list, after its alert; codes 1 and 2 only show their message,
		// and any other code shows the generic alert.
		case 0:
			GL.Inst.ShowAlertPopup(title, isLike ? GLEnum.MessageStringType.HeroMentLikeSuccess : GLEnum.MessageStringType.HeroMentReportSuccess);
			if (m_ReloadCallBack != null)
				m_ReloadCallBack();
			break;
		case 1:
			GL.Inst.ShowAlertPopup(title, isLike ? GLEnum.MessageStringType.HeroMentAlreadyLike : GLEnum.MessageStringType.HeroMentAlreadyReport);
			break;
		case 2:
			GL.Inst.ShowAlertPopup(title, GLEnum.MessageStringType.HeroMentNotMyselfLike);
			break;
		default:
			GL.Inst.ShowNoResCodeAlertPopup();
			break;
		}
	}
	#endregion
}
