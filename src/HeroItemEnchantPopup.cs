/*
 * Sets up the 625 by 610 mini-frame popup for enchanting a hero item. It loads the popup prefab
 * under the game UI root and attaches HeroItemEnchantPopupContentsUI to its ContentsUI child. It
 * then hands over the caller-set item and hero data plus the current user and territory data. The
 * public fields must be set before InitScripts runs, since they are copied into the contents UI
 * there.
 */
using UnityEngine;

public class HeroItemEnchantPopup : MiniFramePopupBase
{
    //----------------------------------------------------------------------------//
    private const float POPUP_WIDTH     = 625f;
    private const float POPUP_HEIGHT    = 610f;
    //----------------------------------------------------------------------------//
    public HeroItemProfilePopup m_HeroItemProfilePopup;
    public ITerritoryHeroItemData m_TerritoryHeroItemData;
    public HeroItemData m_HeroItemData;
    public TerritoryHeroData m_TerritoryHeroData;    
    //----------------------------------------------------------------------------//
    private GameObject m_ContentsUIObj;    
    private HeroItemEnchantPopupContentsUI m_ContentsUI;
    
    private TerritoryData m_TerritoryData;
    private UserInfoData m_UserInfoData;
    //----------------------------------------------------------------------------//

    public HeroItemEnchantPopup()
    {
        m_UserInfoData = DM.Inst.UserInfoData;
        m_TerritoryData = m_UserInfoData.CurrTerritoryData;
    }

    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    protected override void InitVariables()
    {
        base.InitVariables();

        m_PopupWidth = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    /// <summary>
    /// The prefab is loaded and parented under the game UI root, and the panel and contents objects
    /// are looked up, before the base implementation runs.
    /// </summary>
    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroItemEnchantPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    /// <summary>
    /// Data is copied into the contents UI before the base call; assigning this popup's public
    /// fields afterwards does not reach the contents UI.
    /// </summary>
    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<HeroItemEnchantPopupContentsUI>();
        m_ContentsUI.m_HeroItemEnchantPopup = this;
        m_ContentsUI.m_PopupPanel = m_PopupPanel;

        m_ContentsUI.m_UserInfoData = m_UserInfoData;
        m_ContentsUI.m_TerritoryData = m_TerritoryData;

        m_ContentsUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
        m_ContentsUI.m_HeroItemData = m_HeroItemData;

        m_ContentsUI.m_TerritoryHeroData = m_TerritoryHeroData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroItemEnchantPopup);
    }
}
