/*
 * Builds and shows the temple new-hero popup. FindGameObjects instantiates the popup prefab under
 * the game UI root and locates its panel and contents node. InitScripts then attaches
 * TempleNewHeroPopupContentsUI to that node and passes it this popup, the territory and hero data,
 * and the background sprite. The caller must set m_HeroUnitData and m_TerritoryData before
 * InitScripts runs, because they are only read at that point.
 */
using UnityEngine;
using System;

public class TempleNewHeroPopup : ScalablePopupBase
{
    public enum NewHeroType
    {
        Hire,
        Collect
    }

    public HeroUnitData m_HeroUnitData;

    public TerritoryData m_TerritoryData;

    /// <summary>
    /// The constructor defaults this to Hire; only Collect changes the title and main message that
    /// the contents UI shows.
    /// </summary>
    public TempleNewHeroPopup.NewHeroType m_NewHeroType;

    private TempleNewHeroPopupContentsUI m_ContentsUI;

    //GameObject
    private GameObject m_ContentsUIObj;


    public TempleNewHeroPopup()
    {
        this.m_NewHeroType = TempleNewHeroPopup.NewHeroType.Hire;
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
        base.DestroyPopup();
    }

    protected override void HidePopup()
    {
        // m_ContentsUI exists only after InitScripts, so this check covers hiding before that
        // step; effects are removed before the base hides the popup.
        if (m_ContentsUI != null)
            m_ContentsUI.DestroyEffect();

        base.HidePopup();
    }

    protected override void InitVariables()
    {
        base.InitVariables();
    }

    protected override void FindGameObjects()
    {
        // The root and panel are resolved before base.FindGameObjects is called, so the base sees
        // them set.
        m_PopupRootObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/TempleNewHeroPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("Anchor_MM/Offset").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // AddComponent returns before the component's Start runs, so all of these fields must be
        // assigned in this method.
        m_ContentsUI = m_ContentsUIObj.AddComponent<TempleNewHeroPopupContentsUI>();
        m_ContentsUI.m_TempleNewHeroPopup = this;
        m_ContentsUI.m_TerritoryData = m_TerritoryData;
        m_ContentsUI.m_HeroUnitData = m_HeroUnitData;
        m_ContentsUI.m_PopupBGPlaneSprite = m_PopupBGPlaneSprite;


        base.InitScripts();
    }

}
