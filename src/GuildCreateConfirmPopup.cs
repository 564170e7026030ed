/*
 * Loads the confirm prefab under the game UI root, adds GuildCreateConfirmPopupContentsUI and
 * copies the name, mark ID and code data into it. The contents' OK and Cancel buttons call
 * OnButtonClick, which stores the answer and hides the popup. DestroyPopup then passes m_IsOK to
 * m_CloseAction.
 */
using System;
using UnityEngine;

/// <summary>
/// Asks to confirm a guild creation, showing the chosen name and mark. m_CloseAction gets the
/// answer when the popup is destroyed (false when closed without OK).
/// </summary>
public class GuildCreateConfirmPopup : ScalablePopupBase
{
	public string							m_GuildName;
	public int								m_GuildMarkID;
	public Action<bool>						m_CloseAction;

	public bool								m_IsOK;

	private GuildData.GuildCodeData			m_GuildCodeData;
	private GameObject						m_ContentsUIObj;
	private GuildCreateConfirmPopupContentsUI	m_ContentsUI;

	public GuildCreateConfirmPopup()
	{
		m_IsOK = false;
		m_GuildCodeData = DM.Inst.GuildCodeData;
	}

	public override void DestroyPopup()
	{
		// The action is cleared before it is invoked. A second DestroyPopup, including one reached
		// from inside the action, then finds it null and does not report twice.
		Action<bool> closeAction = m_CloseAction;
		m_CloseAction = null;
		if (closeAction != null)
		{
			closeAction(m_IsOK);
		}

		base.DestroyPopup();
	}

	public void OnButtonClick(bool isOK)
	{
		// The answer is stored before HidePopup, so it is final by the time destroy reports it.
		m_IsOK = isOK;
		HidePopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildCreateConfirmPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildCreateConfirmPopupContentsUI>();
		m_ContentsUI.m_GuildCreateConfirmPopup = this;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
		m_ContentsUI.m_GuildName = m_GuildName;
		m_ContentsUI.m_GuildMarkID = m_GuildMarkID;

		base.InitScripts();
	}
}
