/*
 * Builds the server choice list for LoginServerPopup, which must set m_LoginServerPopup and
 * m_LoginServerPopupPanel before Start runs. Start looks up the objects, writes the header and
 * button texts, then clones one row per entry of the popup's m_LoginServerDataList. The choice
 * itself lives in the popup's SelectedServerID; a row click writes it and every row's check mark
 * is redrawn from it. OK refuses to close while the choice is still -1 and shows an alert instead.
 */
using System.Collections.Generic;
using UnityEngine;
using static GLEnum;

/// <summary>
/// The servers of the account, one row each: its name, the account's nickname there and the last
/// login. A click on a row's background picks its server; OK closes the popup with it.
/// </summary>
[AddComponentMenu("Project/Popup/LoginServerPopup/LoginServerPopupContentsUI")]
public class LoginServerPopupContentsUI : MonoBehaviour
{
	public LoginServerPopup		m_LoginServerPopup;
	public UIPanel				m_LoginServerPopupPanel;

	private GameObject			m_ItemTitleObj;
	private GameObject			m_ItemPanelObj;
	private GameObject			m_ItemSrcObj;
	private GameObject			m_OKButtonObj;

	// Row background -> its server.
	private Dictionary<GameObject, LoginServerData>	m_ItemDataDict = new Dictionary<GameObject, LoginServerData>();

	/// <summary>
	/// FindGameObjects must come first, since every later step uses the objects it finds.
	/// </summary>
	private void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
		SetServerListItem();
	}

	private void FindGameObjects()
	{
		Transform anchorM	= transform.Find("Anchor_MM/Offset/Anchor_M");
		m_ItemTitleObj		= anchorM.Find("ServerListUI/ItemTitle/LabelOffset").gameObject;
		m_ItemPanelObj		= anchorM.Find("ServerListUI/ItemPanel").gameObject;
		m_ItemSrcObj		= m_ItemPanelObj.transform.Find("ServerItemUI").gameObject;
		m_OKButtonObj		= anchorM.Find("ButtonUI/OK").gameObject;

		// One depth above the popup panel so the rows draw over the popup's own widgets.
		m_ItemPanelObj.GetComponent<UIPanel>().depth = m_LoginServerPopupPanel.depth + 1;

		// The template is hidden; only clones are shown.
		m_ItemSrcObj.SetActive(false);
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_OKButtonObj, gameObject, "OnOKBtnClick");
	}

	private void SetUIData()
	{
		m_OKButtonObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.OK);
		m_ItemTitleObj.transform.Find("CheckLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Server_Select);
		m_ItemTitleObj.transform.Find("NameLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Server_Name);
		m_ItemTitleObj.transform.Find("NickNameLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Server_NickName);
		m_ItemTitleObj.transform.Find("LastLoginLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Server_LastLogin);
	}

	private void SetServerListItem()
	{
		// Row i sits i background heights below the template.
		Transform bgTrans	= m_ItemSrcObj.transform.Find("BGSprite");
		// Row pitch is the scaled collider height, with no gap: a scale of 1 and a size of 60 put
		// row 0 at the template's height, row 1 60 lower and row 2 120 lower.
		float bgHeight		= bgTrans.localScale.y * bgTrans.GetComponent<BoxCollider>().size.y;

		for (int i = 0, iMax = m_LoginServerPopup.m_LoginServerDataList.Count; i < iMax; ++i)
		{
			LoginServerData serverData = m_LoginServerPopup.m_LoginServerDataList[i];

			GameObject itemObj = (GameObject)GameObject.Instantiate(m_ItemSrcObj);
			// Clones sit beside the template, inside the same scrolling panel.
			itemObj.transform.parent = m_ItemSrcObj.transform.parent;

			Vector3 pos = m_ItemSrcObj.transform.localPosition;
			pos.y -= (bgHeight * i);
			itemObj.transform.localPosition = pos;
			itemObj.transform.localScale = m_ItemSrcObj.transform.localScale;

			itemObj.transform.Find("LabelOffset/NameLabel").GetComponent<UILabel>().text = serverData.ServerName;
			itemObj.transform.Find("LabelOffset/NickNameLabel").GetComponent<UILabel>().text = serverData.NickName;
			itemObj.transform.Find("LabelOffset/LastLoginLabel").GetComponent<UILabel>().text = GL.Inst.TimeMgr.DateTimeShortString(serverData.LastLoginTime);

			GameObject bgObj = itemObj.transform.Find("BGSprite").gameObject;
			// Each clone has its own BGSprite, so the keys never repeat; a click is matched back
			// to its server through this key.
			m_ItemDataDict.Add(bgObj, serverData);
			GL.Inst.InstallButtonMsg(bgObj, gameObject, "OnItemClick");

			itemObj.SetActive(true);
		}

		// Shows the check for a SelectedServerID that is already set; with the starting -1 no row
		// is checked.
		UpdateCheckSprites();
		m_ItemPanelObj.GetComponent<UIScrollView>().ResetPosition();
	}

	private void UpdateCheckSprites()
	{
		foreach (KeyValuePair<GameObject, LoginServerData> item in m_ItemDataDict)
		{
			// CheckSprite is a sibling of the row's BGSprite, so it is reached through the
			// background's parent.
			item.Key.transform.parent.Find("CheckSprite").gameObject.SetActive(item.Value.ServerID == m_LoginServerPopup.SelectedServerID);
		}
	}

	private void OnItemClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		LoginServerData serverData;
		// UICamera.selectedObject is the clicked background; any object that is not a row key is
		// ignored, after the sound has already played.
		if (UICamera.selectedObject == null || m_ItemDataDict.TryGetValue(UICamera.selectedObject, out serverData) == false)
			return;

		m_LoginServerPopup.SelectedServerID = serverData.ServerID;
		UpdateCheckSprites();
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

		// -1 means nothing was picked, and the alert leaves this popup open.
		if (m_LoginServerPopup.SelectedServerID == -1)
		{
			GL.Inst.ShowAlertPopup(MessageStringType.ServerSelectionTitle, MessageStringType.ServerSelectionMessage);
		}
		else
		{
			m_LoginServerPopup.ClosePopup();
		}
	}
}
