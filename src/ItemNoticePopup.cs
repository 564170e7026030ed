/*
 * Popup that shows a shop item with title, main, sub and info texts and OK and Cancel buttons; the
 * strings are set on this object before loading, then copied into an ItemNoticePopupContentsUI
 * added in InitScripts. When the popup is destroyed after the user pressed OK, it opens
 * m_AppLinkString if one was given.
 */
using UnityEngine;

public class ItemNoticePopup : ScalablePopupBase
{
  public string m_TitleString;
  public string m_MainString;
  public string m_SubString;
  public string m_InfoString;

  /// <summary>
  /// Not passed to the contents UI; DestroyPopup reads it here.
  /// </summary>
  public string m_AppLinkString;

  public IShopItemData m_ShopItemData;
  private GameObject m_ContentsUIObj;
  private ItemNoticePopupContentsUI m_ContentsUI;

  // ---------------------------------------------------
  // Constructor
  // ---------------------------------------------------

  public ItemNoticePopup()
  {
    // Defaults: the localized title and empty texts and link; callers overwrite these before
    // InitScripts copies them.
    m_TitleString = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ItemNoticePopup);
    m_MainString = string.Empty;
    m_SubString = string.Empty;
    m_InfoString = string.Empty;
    m_AppLinkString = string.Empty;
  }

  // ---------------------------------------------------------
  // [Public][Virtual] LoadPopup
  // ---------------------------------------------------------

  public override void LoadPopup()
  {
    base.LoadPopup();
  }

  // ---------------------------------------------------------
  // [Public][Virtual] LateLoadPopup
  // ---------------------------------------------------------

  public override void LateLoadPopup()
  {
    base.LateLoadPopup();
  }

  // ---------------------------------------------------------
  // [Public] DestroyPopup
  // ---------------------------------------------------------

  public override void DestroyPopup()
  {
    // -----------------------------------------------------
    // Apps
    // -----------------------------------------------------
    if (m_ContentsUI != null && m_ContentsUI.m_IsOK == true && !string.IsNullOrEmpty(m_AppLinkString))
    {
      GL.Inst.OpenCustomURL(m_AppLinkString);
    }
    // -----------------------------------------------------
    base.DestroyPopup();
  }

  // ---------------------------------------------------------
  // [Protected][Override] FindGameObjects
  // ---------------------------------------------------------

  protected override void FindGameObjects()
  {
    // Loads the popup prefab and places it under the game UI root.
    m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ItemNoticePopup")) as GameObject;
    m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
    // ----------------------------------------
    m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
    // ----------------------------------------
    m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
    // ----------------------------------------
    base.FindGameObjects();
  }

  // ---------------------------------------------------------
  // [Protected][Override] InitScripts
  // ---------------------------------------------------------

  protected override void InitScripts()
  {
    // ----------------------------------------
    m_ContentsUI = m_ContentsUIObj.AddComponent<ItemNoticePopupContentsUI>();
    // Values are copied at this point, so changes to this popup's fields after InitScripts don't
    // reach the labels.
    m_ContentsUI.m_ItemNoticePopup = this;
    m_ContentsUI.m_ShopItemData = m_ShopItemData;
    // ----------------------------------------
    m_ContentsUI.m_TitleString = m_TitleString;
    m_ContentsUI.m_MainString = m_MainString;
    m_ContentsUI.m_SubString = m_SubString;
    m_ContentsUI.m_InfoString = m_InfoString;
    // ----------------------------------------
    base.InitScripts();
  }
}
