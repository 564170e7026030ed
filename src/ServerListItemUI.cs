/*
 * UpdateUIData fills the row from m_ServerData and marks it checked when its server matches the
 * contents UI's current selection. A click forwards the server to the contents UI and does not
 * redraw the row itself.
 */
using UnityEngine;

/// <summary>
/// One row of the server list: mark, name, state and speed of a server. A click on the row's
/// background selects its server.
/// </summary>
[AddComponentMenu("Project/Popup/ServerListPopup/ServerListItemUI")]
public class ServerListItemUI : MonoBehaviour
{
	public ServerListPopupContentsUI	m_ContentsUI;
	public ServerConfig.ServerData		m_ServerData;

	private GameObject	m_BGSpriteObj;
	private GameObject	m_CheckSpriteObj;
	private GameObject	m_NewMarkObj;

	private UILabel		m_NameLabel;
	private UILabel		m_StatusLabel;
	private UILabel		m_SpeedLabel;

	private void Start()
	{
		FindGameObjects();
		InitScripts();
		UpdateUIData();
	}

	private void FindGameObjects()
	{
		// The lookups run once; UpdateUIData can arrive before Start, so both paths call this
		// method and the second call returns at once.
		if (m_BGSpriteObj != null)
			return;

		m_BGSpriteObj		= transform.Find("BGSprite").gameObject;
		m_CheckSpriteObj	= transform.Find("CheckSprite").gameObject;
		m_NewMarkObj		= transform.Find("NewMark").gameObject;

		m_NameLabel			= transform.Find("LabelOffset/NameLabel").GetComponent<UILabel>();
		m_StatusLabel		= transform.Find("LabelOffset/StatusLabel").GetComponent<UILabel>();
		m_SpeedLabel		= transform.Find("LabelOffset/SpeedLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");
	}

	/// <summary>
	/// Also called by the contents UI on every selection, possibly before this row's Start.
	/// </summary>
	public void UpdateUIData()
	{
		FindGameObjects();

		// Servers are compared by ServerID, not by reference, so an equal server taken from
		// another object still shows as checked.
		bool isSelected = m_ContentsUI.SelectedServerData != null && m_ContentsUI.SelectedServerData.ServerID == m_ServerData.ServerID;
		m_CheckSpriteObj.SetActive(isSelected);
		m_NewMarkObj.SetActive(m_ServerData.IsNewServer);

		m_NameLabel.text = m_ServerData.ServerName;

		GLEnum.ButtonStringType statusType;
		// None stays only in the default branch, and it makes the speed label blank.
		GLEnum.ButtonStringType speedType = GLEnum.ButtonStringType.None;
		// Normal shows Normal and Fast, Busy shows Busy and Slow, Full shows Full and Slow.
		switch (m_ServerData.ServerState)
		{
			case GLEnum.ServerState.Normal:
				statusType = GLEnum.ButtonStringType.Server_Normal;
				speedType = GLEnum.ButtonStringType.Server_Fast;
				break;
			case GLEnum.ServerState.Busy:
				statusType = GLEnum.ButtonStringType.Server_Busy;
				speedType = GLEnum.ButtonStringType.Server_Slow;
				break;
			case GLEnum.ServerState.Full:
				statusType = GLEnum.ButtonStringType.Server_Full;
				speedType = GLEnum.ButtonStringType.Server_Slow;
				break;
			default:
				// Every maintenance kind shows as under check.
				statusType = GLEnum.ButtonStringType.Server_Check;
				break;
		}

		m_StatusLabel.text = GL.Inst.LocalStringMgr.GetButtonString(statusType);
		m_SpeedLabel.text = (speedType == GLEnum.ButtonStringType.None) ? string.Empty : GL.Inst.LocalStringMgr.GetButtonString(speedType);
	}

	private void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_ContentsUI.SelectServerData(m_ServerData);
	}
}
