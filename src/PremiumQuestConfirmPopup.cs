using System;
using UnityEngine;

/// <summary>
/// Asks the player to confirm buying a premium quest. When the popup goes away, m_CloseAction
/// gets whether OK was pressed.
/// </summary>
public class PremiumQuestConfirmPopup : ScalablePopupBase
{
	public IShopItemData						m_ShopItemData;
	public Action<bool>							m_CloseAction;

	private GameObject							m_ContentsUIObj;
	private PremiumQuestConfirmPopupContentsUI	m_ContentsUI;

	public PremiumQuestConfirmPopup()
	{
		m_CloseAction = null;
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
		// Cleared before the call so the callback runs at most once.
		Action<bool> closeAction = m_CloseAction;
		m_CloseAction = null;
		if (closeAction != null)
			closeAction(m_ContentsUI != null && m_ContentsUI.m_IsOK);

		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/PremiumQuestConfirmPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<PremiumQuestConfirmPopupContentsUI>();
		m_ContentsUI.m_PremiumQuestConfirmPopup = this;
		m_ContentsUI.m_ShopItemData = m_ShopItemData;

		base.InitScripts();
	}
}
