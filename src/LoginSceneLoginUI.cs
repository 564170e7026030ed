/*
 * Builds the login screen's start and server-change buttons and the server name display. Start
 * caches the child labels, registers the two buttons to call this object's click handlers by
 * method name, then fills the labels with localized text. Each click plays the shared button sound
 * and forwards to the LoginScene assigned in m_LoginScene. UpdateUIData can be called again later
 * to refresh the text and show the current server name.
 */
using UnityEngine;

/// <summary>
/// 로그인 UI
/// </summary>
[AddComponentMenu("Project/Scenes/LoginScene/UI/LoginSceneLoginUI")]
public class LoginSceneLoginUI : MonoBehaviour
{
	/// <summary>
	/// Public and never assigned here, so it must be set before either button is clicked, or the
	/// click handlers hit a null reference.
	/// </summary>
	public LoginScene			m_LoginScene;


	private GameObject 		m_BtnStartObj;
	private GameObject 		m_BtnStartLabelObj;

	private GameObject 		m_LoginInfoObj;
	private GameObject 		m_ServerTitleLabelObj;
	private GameObject 		m_ServerLabelObj;

	private GameObject 		m_BtnServerChangeObj;
	private GameObject 		m_BtnServerChangeLabelObj;

	private UILabel			m_BtnStartLabel;
	private UILabel			m_ServerTitleLabel;
	private UILabel			m_ServerLabel;
	private UILabel			m_BtnServerChangeLabel;


	/// <summary>
	/// FindGameObjects must run first, because InitScripts and SetUIData use the objects and labels
	/// it caches.
	/// </summary>
	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}


	public void UpdateUIData()
	{
		// SetUIData clears the server label, so the server name has to be written after it, not
		// before.
		SetUIData();
		m_ServerLabel.text = GL.Inst.HttpNetMgr.ServerName;
	}


	//========== 초기화 함수들 시작 ==========//

	/// <summary>
	/// 게임 오브젝트 찾기
	/// </summary>
	void FindGameObjects()
	{
		// Each path is looked up with transform.Find, which returns null for a missing child, so
		// renaming any of these children throws here.
		m_BtnStartObj 				= transform.Find("BtnStart").gameObject;
		m_BtnStartLabelObj			= m_BtnStartObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		m_LoginInfoObj 				= transform.Find("LoginInfo").gameObject;
		m_ServerTitleLabelObj 		= m_LoginInfoObj.transform.Find("LabelOffset/ServerTitleLabel").gameObject;
		m_ServerLabelObj 			= m_LoginInfoObj.transform.Find("LabelOffset/ServerLabel").gameObject;
		
		m_BtnServerChangeObj 		= m_LoginInfoObj.transform.Find("BtnServerChange").gameObject;
		m_BtnServerChangeLabelObj	= m_BtnServerChangeObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_BtnStartLabel				= m_BtnStartLabelObj.GetComponent<UILabel>();
		m_ServerTitleLabel			= m_ServerTitleLabelObj.GetComponent<UILabel>();
		m_ServerLabel				= m_ServerLabelObj.GetComponent<UILabel>();
		m_BtnServerChangeLabel		= m_BtnServerChangeLabelObj.GetComponent<UILabel>();
	}


	/// <summary>
	/// 개별 스크립트 초기화
	/// </summary>
	void InitScripts()
	{
		// The handlers are registered by method name strings, so renaming OnBtnStartClick or
		// OnBtnServerChangeClick breaks the buttons without any compile error.
		GL.Inst.InstallButtonMsg(m_BtnStartObj, this.gameObject, "OnBtnStartClick");
		GL.Inst.InstallButtonMsg(m_BtnServerChangeObj, this.gameObject, "OnBtnServerChangeClick");
	}


	/// <summary>
	/// UI Data 세팅
	/// </summary>
	void SetUIData()
	{
		LocalStringManager localStringMgr = GL.Inst.LocalStringMgr;

		m_BtnStartLabel.text = localStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Start);
		m_BtnServerChangeLabel.text = localStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_ServerChange);

		m_ServerTitleLabel.text = localStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Server);
		// Left blank until UpdateUIData supplies the server name.
		m_ServerLabel.text = string.Empty;
	}

	//========== 초기화 함수들 끝 ==========//


	//========== Button Message 함수들 시작 ==========//

	/// <summary>
	/// Start 버튼 눌렀을때
	/// </summary>
	void OnBtnStartClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_LoginScene.OnBtnStartClick();
	}

	/// <summary>
	/// ServerChange 버튼 눌렀을때
	/// </summary>
	void OnBtnServerChangeClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_LoginScene.OnBtnServerChangeClick();
	}

	//========== Button Message 함수들 끝 ==========//
}
