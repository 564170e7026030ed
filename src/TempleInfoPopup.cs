/*
 * Drives a tabbed popup for one selected land's building. It loads a prefab and attaches a
 * contents component wired to that land's territory, then fills the shared frame's title, tip and
 * two tab titles and maps tab indices to tab types. Territory update events are subscribed in
 * LateLoadPopup and removed in DestroyPopup, so SelectedLandData must be set before the popup
 * loads and stay the same until it is destroyed. Button clicks play a sound and forward the
 * selected land to callbacks set by the caller; a null callback leaves only the sound.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 시설 정보 팝업 
/// </summary>
public class TempleInfoPopup : TabbedFramePopupBase
{
	GameObject m_ContentsUIObj;

    TempleInfoPopupContentsUI m_ContentsUI;

    ManageInfoData m_ManageInfoData;

    System.Action<TerritoryData.LandData, PopupBase> m_BuildBtnClickCallBack;
    System.Action<TerritoryData.LandData> m_ImmediateBtnClickCallBack;
    System.Action<TerritoryData.LandData, PopupBase> m_CancelBtnClickCallBack;
    System.Action<TerritoryData.LandData> m_ReduceBtnClickCallBack;
    System.Action<TerritoryData.LandData, PopupBase> m_DestroyBtnClickCallBack;

    /// <summary>
    /// Must be assigned before loading, because InitScripts, SetCommonFrameUIData and the event
    /// hookups all dereference it without a null check.
    /// </summary>
    TerritoryData.LandData m_SelectedLandData = null;

    /// <summary>
    /// Can be set before the popup loads. The value is stored and applied later by
    /// SetCommonFrameUIData, unless it is still None.
    /// </summary>
    GLEnum.TempleInfoType m_ActivatedTab = GLEnum.TempleInfoType.None;

    /// <summary>
    /// Filled by SetCommonFrameUIData with each tab type cast from its own index, so the entries
    /// are 0→0 and 1→1.
    /// </summary>
    Dictionary<GLEnum.TempleInfoType, int> m_TabIndexDict = new Dictionary<GLEnum.TempleInfoType, int>();

    public TempleInfoPopup() : base()
    {
        m_ManageInfoData = DM.Inst.ManageData;
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // Hooks the contents UI's refresh methods into the territory's update callbacks. The same
        // six pairs are removed in DestroyPopup, and the two lists must stay in step, or the
        // territory keeps calling into a torn-down UI.
        m_SelectedLandData.Territory.TempleHeroUpdatedCallBack += m_ContentsUI.ResetTempleHeroListItem;
        m_SelectedLandData.Territory.HeroDataUpdatedCallBack += m_ContentsUI.ResetHealingListItem;
        m_SelectedLandData.Territory.HeroHealingDataUpdatedCallBack += m_ContentsUI.ResetHealingListItem;
        m_SelectedLandData.Territory.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
        m_SelectedLandData.Territory.HeroStatResetCallBack += m_ContentsUI.UpdateItemUIState;
        m_SelectedLandData.Territory.BuyItemDataCallBack += m_ContentsUI.ResetTempleHeroListItem;

        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        // Unsubscribes before base teardown, while m_ContentsUI is still reachable. Removing a
        // delegate only works with the same target and method that were added.
        m_SelectedLandData.Territory.TempleHeroUpdatedCallBack -= m_ContentsUI.ResetTempleHeroListItem;
        m_SelectedLandData.Territory.HeroDataUpdatedCallBack -= m_ContentsUI.ResetHealingListItem;
        m_SelectedLandData.Territory.HeroHealingDataUpdatedCallBack -= m_ContentsUI.ResetHealingListItem;
        m_SelectedLandData.Territory.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
        m_SelectedLandData.Territory.HeroStatResetCallBack -= m_ContentsUI.UpdateItemUIState;
        m_SelectedLandData.Territory.BuyItemDataCallBack -= m_ContentsUI.ResetTempleHeroListItem;

        base.DestroyPopup();

        // Runs after base teardown so that the popup's assets are already unreferenced when unused
        // assets are released.
        GL.Inst.ResourceMgr.UnloadUnusedAssets();
    }

    public System.Action<TerritoryData.LandData, PopupBase> BuildBtnClickCallBack
    {
        get { return m_BuildBtnClickCallBack; }
        set { m_BuildBtnClickCallBack = value; }
    }

    public System.Action<TerritoryData.LandData> ImmediateBtnClickCallBack
    {
        get { return m_ImmediateBtnClickCallBack; }
        set { m_ImmediateBtnClickCallBack = value; }
    }

    public System.Action<TerritoryData.LandData, PopupBase> CancelBtnClickCallBack
    {
        get { return m_CancelBtnClickCallBack; }
        set { m_CancelBtnClickCallBack = value; }
    }

    public System.Action<TerritoryData.LandData> ReduceBtnClickCallBack
    {
        get { return m_ReduceBtnClickCallBack; }
        set { m_ReduceBtnClickCallBack = value; }
    }

    public System.Action<TerritoryData.LandData, PopupBase> DestroyBtnClickCallBack
    {
        get { return m_DestroyBtnClickCallBack; }
        set { m_DestroyBtnClickCallBack = value; }
    }

    public TerritoryData.LandData SelectedLandData
    {
        get { return m_SelectedLandData; }
        set { m_SelectedLandData = value; }
    }

    public GLEnum.TempleInfoType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        { 
            m_ActivatedTab = value;

            // Before loading completes only the field changes; SetCommonFrameUIData later
            // reassigns the property to push it into the frame and contents UI.
            if(m_LoadPopupComplete == true)
            {
                int index = 0;
                // When the type has no entry, for example None, TryGetValue sets index to 0, so
                // the frame falls back to the first tab.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
                m_CommonFrameUI.ActiveTab = index;
                m_ContentsUI.ActiveTab = m_ActivatedTab;

                // Only the State tab reserves 120 units of space for the tip, and only State
                // refreshes the tip text below. Other tabs keep whatever tip text was last set.
                m_CommonFrameUI.TipSpace = m_ActivatedTab == GLEnum.TempleInfoType.State ? 120f : 0f;

                // Only State has tab-specific work; other tab types change nothing further here.
                switch (m_ActivatedTab)
                {
                    case GLEnum.TempleInfoType.State:
                        {
                            m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Plays the sound even when no callback is set. Build, cancel and destroy pass this popup
    /// along with the selected land.
    /// </summary>
    public void OnBuildBtnClick(BuildingData buildingData)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_BuildBtnClickCallBack != null)
        {
            m_BuildBtnClickCallBack(m_SelectedLandData, this);
        }
    }

    /// <summary>
    /// Immediate and reduce callbacks receive only the selected land, not the popup.
    /// </summary>
    public void OnImmediateBtnClick(BuildingData buildingData)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_ImmediateBtnClickCallBack != null)
        {
            m_ImmediateBtnClickCallBack(m_SelectedLandData);
        }
    }

    public void OnCancelBtnClick(BuildingData buildingData)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_CancelBtnClickCallBack != null)
        {
            m_CancelBtnClickCallBack(m_SelectedLandData, this);
        }
    }

    public void OnReduceBtnClick(BuildingData buildingData)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_ReduceBtnClickCallBack != null)
        {
            m_ReduceBtnClickCallBack(m_SelectedLandData);
        }
    }

    public void OnDestroyBtnClick(BuildingData buildingData)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_DestroyBtnClickCallBack != null)
        {
            m_DestroyBtnClickCallBack(m_SelectedLandData, this);
        }
    }

    protected override void FindGameObjects()
    {
        // PopupRoot
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/TempleInfoPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        // PopupPanel
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // The contents component is added at runtime and given its references before
        // base.InitScripts runs.
        m_ContentsUI = m_ContentsUIObj.AddComponent<TempleInfoPopupContentsUI>();
		m_ContentsUI.m_InfoPopup = this;
        m_ContentsUI.m_InfoPopupPanel = m_PopupPanel;
        m_ContentsUI.m_TerritoryData = m_SelectedLandData.Territory;
        m_ContentsUI.m_ManageInfoData = m_ManageInfoData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
        m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;

        // Tab types are cast from the loop index, so the enum values 0 and 1 must be the two tab
        // types in display order. For example, i = 1 gives (TempleInfoType)1, titled by
        // GetPopupTabTitle(TempleInfoPopup, 1).
        int tabCount = 2;
        string[] tabTitles = new string[tabCount];
        for (int i = 0; i < tabCount; ++i)
        {
            tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.TempleInfoPopup, i);
            m_TabIndexDict.Add((GLEnum.TempleInfoType)i, i);
        }
        m_CommonFrameUI.TabTitles = tabTitles;

        // Goes through the setter, which touches the UI only if m_LoadPopupComplete is already
        // true at this point.
        if (m_ActivatedTab != GLEnum.TempleInfoType.None)
        {
            ActiveTab = m_ActivatedTab;
        }
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Searches linearly for the tab type whose index matches. An index with no entry leaves
        // the active tab unchanged.
        foreach (GLEnum.TempleInfoType tabType in m_TabIndexDict.Keys)
        {
            if (m_TabIndexDict[tabType] == index)
            {
                ActiveTab = tabType;
                break;
            }
        }
    }
}
