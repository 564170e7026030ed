/*************************************************************
 * Popup/Shop/ShopItemListPopup/ShopItemExtensionPopup/ShopItemExtensionPopup.cs
 *************************************************************/
using UnityEngine;
using System;

/// <summary>
/// A fixed 610 by 600 mini-frame popup that loads its own prefab and attaches
/// ShopItemExtensionPopupContentsUI, handing it the outside data and the purchase callback.
/// </summary>
public class ShopItemExtensionPopup : MiniFramePopupBase
{
    // Constant.
    private const float POPUP_WIDTH     = 610.0f;
    private const float POPUP_HEIGHT    = 600.0f;

    // Private.
    private Action m_ActionBuySuccessCallBack;

    // Outside Data.
    public ShopItemListPopup m_ShopItemPopup;
    /// <summary>
    /// These are copied into the contents component in InitScripts, so they must be assigned before
    /// it runs.
    /// </summary>
    public ShopItemData m_ShopItemData;
    public UserInfoData m_UserInfoData;
    public KingdomData.LandData m_KingdomLandData;
    

    // GameObject
    private GameObject m_ContentsUIObj;

    // UI.
    private ShopItemExtensionPopupContentsUI m_ContentsUI;

    // Private.
    private bool m_MoveCashTab;

    public ShopItemExtensionPopup()
    {
        m_MoveCashTab = false;
    }

    /// <summary>
    /// The delegate is copied into the contents UI during InitScripts; assigning it afterwards does
    /// not reach the contents UI.
    /// </summary>
    public Action ActionBuySuccessCallBack
    {
        get { return m_ActionBuySuccessCallBack; }
        set { m_ActionBuySuccessCallBack = value; }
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
        // Set only by MoveCashTab. It switches the linked list popup to the Cash tab, or swaps
        // this popup for a new list popup on that tab.
        if(m_MoveCashTab == true)
        {
            if (m_ShopItemPopup != null)
            {
                m_ShopItemPopup.ActiveTab = GLEnum.ShopItemTabType.Cash;
            }
            else
            {
                ShopItemListPopup listPopup = GL.Inst.PopupMgr.SwapPopup<ShopItemListPopup>(this);
                listPopup.ActiveTab         = GLEnum.ShopItemTabType.Cash;
            }
        }


        base.DestroyPopup();
    }

    protected override void InitVariables()
    {
        base.InitVariables();

        m_KingdomLandData   = null;
        m_PopupWidth        = POPUP_WIDTH;
        m_PopupHeight       = POPUP_HEIGHT;
    }

    protected override void FindGameObjects()
    {
        // Root and panel are set before the base call; the prefab is parented under the game UI
        // root.
        m_PopupRootObj      = Instantiate(Resources.Load("Prefabs/Popup/ShopItemExtensionPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj     = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj     = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI                        = m_ContentsUIObj.AddComponent<ShopItemExtensionPopupContentsUI>();
        m_ContentsUI.m_ShopItemExtensionPopup   = this;
        m_ContentsUI.m_ShopItemData                 = m_ShopItemData;
        m_ContentsUI.m_UserInfoData                 = m_UserInfoData;
        m_ContentsUI.m_ActionBuySuccessCallBack     = m_ActionBuySuccessCallBack;
        m_ContentsUI.m_KingdomLandData              = m_KingdomLandData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ShopItemExtensionPopup);
    }

    public void MoveCashTab()
    {
        // The flag is read later in DestroyPopup, where the Cash tab is selected.
        m_MoveCashTab = true;
        HidePopup();
    }
}
