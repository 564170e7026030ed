/*
 * Loads the AllTradePopup prefab under the game UI root and attaches an AllTradePopupContentsUI to
 * its Anchor_MM/Offset node, passing it the current territory and the two counts held here. The
 * lifecycle overrides other than FindGameObjects and InitScripts only call the base.
 */
using UnityEngine;

public class AllTradePopup : ScalablePopupBase
{
    public TerritoryData m_TerritoryData;
    public int m_TerritoryTotalCount; // 보유 중인 영토 수
    public int m_AllTradeCount; // 이동할 자원 통합 유닛 수
    //
    private AllTradePopupContentsUI m_ContentsUI;
    private GameObject m_ContentsUIObj;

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
        base.DestroyPopup();
    }
    
    protected override void HidePopup()
    {
        base.HidePopup();
    }

    protected override void InitVariables()
    {
        base.InitVariables();
    }

    /// <summary>
    /// The root, panel and contents references are assigned before base.FindGameObjects is called.
    /// </summary>
    protected override void FindGameObjects()
    {
        m_PopupRootObj = Object.Instantiate(Resources.Load("Prefabs/Popup/AllTradePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("Anchor_MM/Offset").gameObject;
        
        base.FindGameObjects();
    }

    /// <summary>
    /// m_TerritoryData is overwritten with the current territory, so any value set on it earlier is
    /// replaced. The two counts are copied once, so they must be set before this runs.
    /// </summary>
    protected override void InitScripts()
    {
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

        m_ContentsUI = m_ContentsUIObj.AddComponent<AllTradePopupContentsUI>();
        m_ContentsUI.m_AllTradePopup = this;
        m_ContentsUI.m_TerritoryData = m_TerritoryData;
        m_ContentsUI.m_TerritoryTotalCount = m_TerritoryTotalCount;
        m_ContentsUI.m_AllTradeCount = m_AllTradeCount;

        base.InitScripts();
    }
}
