using System;
using UnityEngine;

/// <summary>
/// Shows a shop item (the coffee package) before it is bought. When the popup goes away,
/// m_CloseAction gets whether the purchase was confirmed (IsOK, set by the contents UI).
/// </summary>
public class ShopItemInfoPopup : ScalablePopupBase
{
	public ShopItemData		m_ShopItemData;
	public Action<bool>		m_CloseAction;

	private bool			m_IsOK;
	private GameObject		m_ContentsUIObj;
	private ShopItemInfoPopupContentsUI	m_ContentsUI;

	public ShopItemInfoPopup()
	{
		m_CloseAction = null;
		m_IsOK = false;
	}

	/// <summary>
	/// True once the player confirmed the purchase.
	/// </summary>
	public bool IsOK
	{
		get { return m_IsOK; }
		set { m_IsOK = value; }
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
			closeAction(m_IsOK);

		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ShopItemInfoPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<ShopItemInfoPopupContentsUI>();
		m_ContentsUI.m_ShopItemInfoPopup = this;
		m_ContentsUI.m_ShopItemData = m_ShopItemData;

		base.InitScripts();
	}
}
