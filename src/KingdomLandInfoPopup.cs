/*
 * Shows the information popup for one selected land, choosing between two prefabs and two contents
 * components by whether the land is a resource village. FindGameObjects and InitScripts branch on
 * the same flag, so the ContentsUI object found in the loaded prefab gets the matching component.
 * SelectedLandData has to be set before loading, since both branches and the title read it. User
 * and guild data are taken from DM when the popup is constructed and passed to whichever contents
 * component is created.
 */
using UnityEngine;

public class KingdomLandInfoPopup : MiniFramePopupBase
{
    const float POPUP_WIDTH = 670.0f;
    const float POPUP_HEIGHT = 500.0f;

    UnityEngine.GameObject m_ContentsUIObj = null;

    KingdomLandInfoPopupContentsUI m_ContentsUI = null;
    KingdomVilInfoPopupContentsUI m_ContentsVilUI = null;
    KingdomData.LandData m_SelectedLandData = null;

    UserInfoData m_UserInfoData = null;
    GuildData m_GuildData = null;
    GuildData.GuildCodeData m_GuildCodeData = null;

    bool m_HideDiplomacyButton = false;

    // 여러 뷰를 왔다갔다 하므로 구분이 필요. => VIP UI 사용시 뒤로가기 때 초기화.
    // 리스트에 깃발 클릭해서 넘어온 경우는 LISTVIEW. 자원마을은 UI 분리됨. VIP는 탭이 있어서 따로 설정.
    public bool m_IsOpenFromList = false;

    //------------------------------------------------------------------------
    public KingdomLandInfoPopup()
        : base()
    {
        // The user and guild data references are read once, here, while ManageData and the current
        // territory are read later in InitScripts.
        m_SelectedLandData = null;
        m_HideDiplomacyButton = false;
        m_UserInfoData    = DM.Inst.UserInfoData;
        m_GuildData       = DM.Inst.GuildData;
        m_GuildCodeData   = DM.Inst.GuildCodeData;
        m_IsOpenFromList  = false;
    }

    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    //------------------------------------------------------------------------
    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    public KingdomData.LandData SelectedLandData
    {
        get { return m_SelectedLandData; }
        set { m_SelectedLandData = value; }
    }

    public bool HideDiplomacy
    {
        get { return m_HideDiplomacyButton; }
        set { m_HideDiplomacyButton = value; }
    }

    //////////////////////////////////////////////////////////////////////////
    // Override.
    //////////////////////////////////////////////////////////////////////////
    protected override void InitVariables()
    {
        base.InitVariables();

        m_PopupWidth  = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    protected override void FindGameObjects()
    {
        if (m_SelectedLandData.IsResourceVil == true)
        {
            // Villages use a taller frame, 590 instead of POPUP_HEIGHT's 500, and their own
            // prefab.
            m_PopupHeight = 590.0f;
            m_PopupRootObj = Instantiate(UnityEngine.Resources.Load("Prefabs/Popup/KingdomVilInfoPopup")) as UnityEngine.GameObject;
        }
        else
            m_PopupRootObj = Instantiate(UnityEngine.Resources.Load("Prefabs/Popup/KingdomLandInfoPopup")) as UnityEngine.GameObject;

        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        // The panel and ContentsUI lookups rely on both prefabs sharing the PopupPanel/ContentsUI
        // layout.
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        // Root and panel must be assigned before the base call, so it comes last.
        base.FindGameObjects();
    }

    //------------------------------------------------------------------------
    protected override void InitScripts()
    {
        // Must branch exactly like FindGameObjects, since ContentsUI belongs to the prefab chosen
        // there.
        if (m_SelectedLandData.IsResourceVil == true)
        {
            m_ContentsVilUI = m_ContentsUIObj.AddComponent<KingdomVilInfoPopupContentsUI>();
            m_ContentsVilUI.m_LandInfoPopup = this;
            m_ContentsVilUI.m_LandData      = m_SelectedLandData;
            m_ContentsVilUI.m_ManageInfoData= DM.Inst.ManageData;
            m_ContentsVilUI.m_UserInfoData  = m_UserInfoData;
            m_ContentsVilUI.m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
            m_ContentsVilUI.m_GuildData     = m_GuildData;
            m_ContentsVilUI.m_GuildCodeData = m_GuildCodeData;
            // Only the village contents receive the open-from-list flag; the land contents get the
            // same data without it.
            m_ContentsVilUI.m_IsOpenFromList = m_IsOpenFromList;
        }
        else
        {
            m_ContentsUI = m_ContentsUIObj.AddComponent<KingdomLandInfoPopupContentsUI>();
            m_ContentsUI.m_LandInfoPopup = this;
            m_ContentsUI.m_LandData      = m_SelectedLandData;
            m_ContentsUI.m_ManageInfoData= DM.Inst.ManageData;
            m_ContentsUI.m_UserInfoData  = m_UserInfoData;
            m_ContentsUI.m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
            m_ContentsUI.m_GuildData     = m_GuildData;
            m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
        }

        base.InitScripts();
    }

    //------------------------------------------------------------------------
    protected override void SetCommonFrameUIData()
    {
        // The frame title is the land's display name rather than a fixed popup title.
        m_CommonFrameUI.Title = m_SelectedLandData.LandNameForUI;
    }
}
