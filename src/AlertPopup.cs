using System;
using UnityEngine;

/// <summary>
/// Message popup behind GL's ShowAlertPopup family: a title, a message, an optional detail text
/// and an OK button (a confirm popup also has Cancel). The callback runs once, from DestroyPopup,
/// with true only when OK was pressed.
/// </summary>
public class AlertPopup : ScalablePopupBase
{
	public string			m_Title		= string.Empty;
	public string			m_Message	= string.Empty;
	public string			m_Detail	= string.Empty;
	public string			m_OKText;
	public string			m_CancelText;
	public Action<bool>		m_CallBack;

	protected bool			m_IsConfirm;
	private bool			m_IsOK;

	private GameObject		m_ContentsUIObj;
	private GameObject		m_OKBtnObj;
	private GameObject		m_CancelBtnObj;
	private UILabel			m_TitleLabel;
	private UILabel			m_MessageLabel;
	private UILabel			m_DetailLabel;
	private UILabel			m_OKBtnLabel;
	private UILabel			m_CancelBtnLabel;

	public AlertPopup() : base()
	{
		m_IsConfirm = false;
	}

	public override void LateLoadPopup()
	{
		m_TitleLabel.text = m_Title;
		m_MessageLabel.text = m_Message;
		m_DetailLabel.text = m_Detail;
		m_DetailLabel.gameObject.SetActive(string.IsNullOrEmpty(m_Detail) == false);
		m_OKBtnLabel.text = m_OKText ?? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_CancelBtnLabel.text = m_CancelText ?? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
		m_CancelBtnObj.SetActive(m_IsConfirm);

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		Action<bool> callBack = m_CallBack;
		m_CallBack = null;
		if (callBack != null)
			callBack(m_IsOK);

		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/AlertPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		Transform contents = m_ContentsUIObj.transform;
		m_TitleLabel = contents.Find("TitleLabel").GetComponent<UILabel>();
		m_MessageLabel = contents.Find("MsgLabel").GetComponent<UILabel>();
		m_DetailLabel = contents.Find("DetailLabel").GetComponent<UILabel>();
		m_OKBtnObj = contents.Find("OKBtn").gameObject;
		m_OKBtnLabel = contents.Find("OKBtn/BtnLabel").GetComponent<UILabel>();
		m_CancelBtnObj = contents.Find("CancelBtn").gameObject;
		m_CancelBtnLabel = contents.Find("CancelBtn/BtnLabel").GetComponent<UILabel>();

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");

		base.InitScripts();
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_IsOK = true;
		HidePopup();
	}

	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_IsOK = false;
		HidePopup();
	}
}
