/*
 * Runs the four-tab shop item list popup: it loads its prefab, creates a contents component that
 * gets the shared territory, manage and user data, and builds the tab titles with a map from tab
 * type to index. LateLoadPopup subscribes the contents' refresh to item-usage and diamond-count
 * callbacks, and DestroyPopup removes the same subscriptions. The ActiveTab setter only stores the
 * tab until loading is complete; after that it updates the frame, the contents and the tip, and
 * clears the event new mark.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItemListPopup : TabbedFramePopupBase
{
    // AutoAssigned
    public int m_SearchShopItemID = -1;

    // slot
    private GameObject  m_ContentsUIObj     = null;

    // sc
    private ShopItemListPopupContentsUI m_ContentsUI = null;


    private GLEnum.ShopItemTabType m_ActivatedTab = GLEnum.ShopItemTabType.None;
    private Dictionary<GLEnum.ShopItemTabType, int> m_TabIndexDict = new Dictionary<GLEnum.ShopItemTabType, int>();

    // data
    private TerritoryData   m_TerritoryData     = DM.Inst.UserInfoData.CurrTerritoryData;
    private ManageInfoData  m_ManageInfoData    = DM.Inst.ManageData;
    private UserInfoData    m_UserInfoData      = DM.Inst.UserInfoData;

    private bool            m_IsNewEventFlag    = false;

    // method ---------------------------------
    public override void LoadPopup()
    {
        base.LoadPopup();   
    }

    public override void LateLoadPopup()
    {
        // 상품 사용 정보 갱신 연결
        m_TerritoryData.ItemUsingDataUpdatedCallBack += m_ContentsUI.UpdateItemListItem;
        // 다이아 갯수 변경 이벤트 연결
        m_UserInfoData.DiamondCountUpdatedCallBack += m_ContentsUI.UpdateItemListItem;

        if (DM.Inst.ConfigData.GetShopItemChange(GLEnum.ShopItemCategory.Event))
        {
            // Tab index 3 carries the event new mark; m_IsNewEventFlag lets the ActiveTab setter
            // clear it once.
            ActivateNewMark(3, true);
            m_IsNewEventFlag = true;
        }

        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        m_TerritoryData.ItemUsingDataUpdatedCallBack -= m_ContentsUI.UpdateItemListItem;
        m_UserInfoData.DiamondCountUpdatedCallBack -= m_ContentsUI.UpdateItemListItem;


        base.DestroyPopup();
    }

    public GLEnum.ShopItemTabType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab = value;
            if (m_LoadPopupComplete)
            {
                int index = 0;
                // A tab type missing from the map, such as None, leaves index at 0, the first tab.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
                m_CommonFrameUI.ActiveTab = index;
                m_ContentsUI.ActiveTab = m_ActivatedTab;
                m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ShopItemListPopup, (int)m_ActivatedTab );
                m_CommonFrameUI.TipSpace = 150f;

                if (m_ActivatedTab == GLEnum.ShopItemTabType.Event && m_IsNewEventFlag)
                {
                    ActivateNewMark(3, false);
                    // The stored change flag is cleared too, so the mark does not come back when
                    // the popup opens again.
                    DM.Inst.ConfigData.SetShopItemChange(GLEnum.ShopItemCategory.Event, false);
                    m_IsNewEventFlag = false;
                }

            }
        }
    }

    
    protected override void FindGameObjects()
    {
        // 팝업 Root 오브젝트 로딩
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ShopItemListPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        // PopupPanelObj
        m_PopupPanelObj         = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj         = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        // 부모의 FindGameObjects() 는 마지막에 수행하여 CommonFrameUI에 설정
        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<ShopItemListPopupContentsUI>();
        m_ContentsUI.m_ShopItemPopup = this;
        m_ContentsUI.m_ShopItemPopupPanel = m_PopupPanel;
        m_ContentsUI.m_TerritoryData = m_TerritoryData;
        m_ContentsUI.m_ManageInfoData = m_ManageInfoData;
        m_ContentsUI.m_UserInfoData = m_UserInfoData;
        m_ContentsUI.m_SearchShopItemID = m_SearchShopItemID;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ShopItemListPopup);
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ShopItemListPopup, 0);

        // Tab types are taken as the enum values 0 to 3, each mapped to the same index.
        // Dictionary.Add throws on a repeated key, so this must run only once per instance.
        int length = 4;
        string[] titles = new string[length];
        for (int i = 0; i < length; i++)
        {
            titles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.ShopItemListPopup, i);

            m_TabIndexDict.Add((GLEnum.ShopItemTabType)i, i);
        }

        m_CommonFrameUI.TabTitles = titles;

        // Applies a tab chosen through the setter earlier, when only the value was stored.
        if (m_ActivatedTab != GLEnum.ShopItemTabType.None)
            ActiveTab = m_ActivatedTab;
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Reverse lookup from button index to tab type; an index with no entry changes nothing.
        foreach (GLEnum.ShopItemTabType type in m_TabIndexDict.Keys)
            if (m_TabIndexDict[type] == index)
            {
                ActiveTab = type;
                break;
            }
        
    }
}
