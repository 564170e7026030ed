/*
 * Switches the contents area of the options popup between its game and profile panels, and treats
 * the menu-management and customer tabs as one-off actions. Start finds the child objects, adds
 * the game and profile components and sizes the scroll clip region. The profile panel is the Kakao
 * or plain variant, chosen by GL.Inst.IsKakao in both InitScripts and the ActiveTab setter so the
 * component and the shown panel match. For the action tabs the setter opens a popup or the
 * customer page, then sends the popup back to the last panel tab through
 * GameOptionPopup.ActiveTab, which calls this setter again.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

[AddComponentMenu("Project/Popup/GameOptionPopup/GameOptionPopupContentsUI")]
public class GameOptionPopupContentsUI : MonoBehaviour
{
    public GameOptionPopup      m_OptionPopup;
    public UIPanel              m_OptionPopupPanel;
    public ConfigData           m_ConfigData;
    public UserInfoData         m_UserInfoData;
    public ManageInfoData       m_ManageInfoData;

    GameObject              m_ScrollBarUIObj;
    GameObject              m_ItemPanelObj;
    GameObject              m_GameOptionUIObj;
    GameObject              m_ProfileOptionUIObj;
    GameObject              m_ProfileOptionKakaoUIObj;

    #region COMPONENT
    UIPanel                 m_ItemPanel;
    UIScrollView            m_ItemDraggablePanel;
    BoxCollider             m_ItemBGBoxCollider;
    #endregion

    GameOptionGameUI        m_GameOptionUI;
    IGameOptionProfileUI    m_ProfileOptionUI;

    #region fields
    /// <summary>
    /// Last tab that showed a panel (Game or Profile); the action tabs return to it.
    /// </summary>
    GLEnum.GameOptionType   m_PrevActiveTab;
    #endregion

    //----------------------------------------------------------------------------
    void Start()
    {
        FindGameObjects();
        InitScripts();

        DoStretch();
    }

    #region Methods for Update event
    //----------------------------------------------------------------------------
    public GLEnum.GameOptionType ActiveTab
    {
        set
        {
            // All panels are hidden first so at most one is visible; the action tabs leave them
            // hidden until the return call re-enters this setter.
            m_GameOptionUIObj.SetActive(false);
            m_ProfileOptionUIObj.SetActive(false);
            m_ProfileOptionKakaoUIObj.SetActive(false);
            m_ScrollBarUIObj.SetActive(false);

            switch(value)
            {
                case GLEnum.GameOptionType.Game:
                    {
                        m_PrevActiveTab = value;
                        m_GameOptionUIObj.SetActive(true);
                        m_ScrollBarUIObj.SetActive(true);

                        m_GameOptionUI.UpdateUIData();
                        // Only the game panel scrolls, so only it shows the scroll bar and brings
                        // the scroll view back to its start position.
                        m_ItemDraggablePanel.ResetPosition();       // 게임 탭에서만 필요한 처리
                        break;
                    }
                case GLEnum.GameOptionType.Profile:
                    {
                        m_PrevActiveTab = value;

                        if (GL.Inst.IsKakao == true)
                        {
                            m_ProfileOptionKakaoUIObj.SetActive(true);
                            m_ProfileOptionUI.UpdateUIData();
                        }
                        else
                        {
                            m_ProfileOptionUIObj.SetActive(true);
                            m_ProfileOptionUI.UpdateUIData();
                        }
                        break;
                    }
                case GLEnum.GameOptionType.MenuMng:
                    {
                        ShowMenuPopup();

                        break;
                    }
                case GLEnum.GameOptionType.Customer:
                    {
                        ProcessCustomerTab();
                        break;
                    }
            }
        }
    }

    //----------------------------------------------------------------------------
    public void UpdateGameOptionUIDate()
    {
        // The active tab is read from the popup, so a refresh while another tab is shown is
        // skipped.
        if (m_OptionPopup.ActiveTab == GLEnum.GameOptionType.Game)
        {
            m_GameOptionUI.UpdateUIData();
        }
    }

    //----------------------------------------------------------------------------
    public void UpdateUserInfoUIDate()
    {
        // Handler for UserInfoDataUpdatedCallBack; updates outside the profile tab are skipped
        // because the setter refreshes the profile whenever that tab is opened.
        if (m_OptionPopup.ActiveTab == GLEnum.GameOptionType.Profile)
        {
            m_ProfileOptionUI.UpdateUIData();
        }
    }
    #endregion

    #region private method
    //----------------------------------------------------------------------------
    void FindGameObjects()
    {
        // AnchorTop Right
        m_ScrollBarUIObj = this.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;

        // AnchorTop Left
        m_ItemPanelObj = this.transform.Find("Anchor_TL/Offset/GameOptionUI/ItemPanel").gameObject;
        m_GameOptionUIObj = this.transform.Find("Anchor_TL/Offset/GameOptionUI").gameObject;
        m_ProfileOptionUIObj = this.transform.Find("Anchor_TL/Offset/ProfileOptionUI").gameObject;
        m_ProfileOptionKakaoUIObj = this.transform.Find("Anchor_TL/Offset/ProfileOptionKakaoUI").gameObject;

        // Component
        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        // m_OptionPopupPanel is assigned by the popup before Start runs; the item panel is then
        // put one depth above it so the list draws over the popup panel.
        m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();

        // set depth
        m_ItemPanel.depth = m_OptionPopupPanel.depth + 1;
    }

    //----------------------------------------------------------------------------
    void InitScripts()
    {
        m_GameOptionUI = m_GameOptionUIObj.AddComponent<GameOptionGameUI>();
        m_GameOptionUI.m_ConfigData = m_ConfigData;
        m_GameOptionUI.m_UserInfoData = m_UserInfoData;

        // The same IsKakao flag picks the panel activated in the ActiveTab setter, so this
        // component sits on the panel that gets shown.
        if (GL.Inst.IsKakao == true)
        {
            m_ProfileOptionUI = m_ProfileOptionKakaoUIObj.AddComponent<GameOptionProfileKakaoUI>();
        }
        else
        {
            m_ProfileOptionUI = m_ProfileOptionUIObj.AddComponent<GameOptionProfileUI>();
        }
        m_ProfileOptionUI.m_ConfigData = m_ConfigData;
        m_ProfileOptionUI.m_UserInfoData = m_UserInfoData;
        m_ProfileOptionUI.m_ManageInfoData = m_ManageInfoData;
    }

    //----------------------------------------------------------------------------
    void DoStretch()
    {
        // Clip width is the UI camera screen width less 90, centred at half that width so the clip
        // starts at x 0; a width of 1280 gives z 1190 and x 595.
        float stretchWidth = GL.Inst.UICameraScreenSize.x;
        Vector4 vec = m_ItemPanel.baseClipRegion;
        vec.z = stretchWidth - 90;      // - width
        vec.x = vec.z / 2;
        m_ItemPanel.baseClipRegion = vec;
    }

    //----------------------------------------------------------------------------
    // 고객센터 탭 처리
    void ProcessCustomerTab()
    {
        // After opening the customer page the previous tab is restored, so the customer tab does
        // not stay selected.
        GL.Inst.GoCustomerPage();

        // 팝업 ActiveTab 복귀
        m_OptionPopup.ActiveTab = m_PrevActiveTab;
    }

    //----------------------------------------------------------------------------
    void ShowMenuPopup()
    {
        // Opens the menu-management popup on its territory tab; as with the customer tab, the
        // options popup then returns to its previous tab.
        GameMenuMngPopup popup = GL.Inst.PopupMgr.ShowPopup<GameMenuMngPopup>();
        popup.ActiveTab = GLEnum.GameMenuMngPopupType.Territory;

        // 팝업 ActiveTab 복귀
        m_OptionPopup.ActiveTab = m_PrevActiveTab;
    }
    #endregion
}
