/*
 * Tile for one market item: on Start it loads a shared shop-item profile under its ProfileUI child
 * and hands it the item data and the click callback. Start is used so that the fields set right
 * after AddComponent are in place by the time it runs.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Popup/MarketInfoPopup/MarketResItemUI")]
public class MarketResItemUI : MonoBehaviour
{
	#region Data

	public ShopItemData m_ShopItemData;

	#endregion

	#region Callback

	public Action<IShopItemData> m_ShopItemProfileClickCallBack;

	#endregion

	#region GameObject

	private GameObject m_ProfileParentObj = null;
	private GameObject m_ProfileUIObj = null;

	#endregion


	private PopupCommonShopItemProfileUI m_ProfileUI = null;


	#region Mono
	
	// Use this for initialization
	void Start () 
	{
		FindGameObject();
		InitScripts();
	}

	#endregion

	#region Private

	private void FindGameObject()
	{
		// init
		m_ProfileParentObj = base.transform.Find("ProfileUI").gameObject;
		m_ProfileUIObj = GL.Inst.LoadCommonShopItemProfileUI(m_ProfileParentObj);
	}

	void InitScripts()
	{
		// The profile object is disabled while the component is added, so its Awake waits until
		// the fields below are set and SetActive(true) activates it.
		m_ProfileUIObj.SetActive(false);
		m_ProfileUI = m_ProfileUIObj.AddComponent<PopupCommonShopItemProfileUI>();
		m_ProfileUI.m_ShopItemData = m_ShopItemData;
		m_ProfileUI.m_TitleLabelLocalScale = 1.2f;
		m_ProfileUI.m_ProfileClickCallBack = m_ShopItemProfileClickCallBack;
		m_ProfileUIObj.SetActive(true);
	}

	#endregion
}
