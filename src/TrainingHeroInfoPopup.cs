/*
 * Runs a three-tab popup for a hero training building and bridges it to its contents UI. The
 * constructor takes user and manage data from DM.Inst, and FindGameObjects loads the popup prefab
 * under the game UI root. InitScripts attaches the contents component and passes it the selected
 * land's territory, while SetCommonFrameUIData builds the tab titles and the map from tab enum to
 * button index. LateLoadPopup subscribes contents handlers to four territory events, and
 * DestroyPopup removes the same four. Button handlers play a click sound and forward the selected
 * land to callbacks set by the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrainingHeroInfoPopup : TabbedFramePopupBase
{
    private GameObject m_ContentsUIObj;
    private TrainingHeroInfoPopupContentsUI m_ContentsUI;

    private Action<TerritoryData.LandData, PopupBase> m_BuildBtnClickCallBack;
    private Action<TerritoryData.LandData> m_ImmediateBtnClickCallBack;
    private Action<TerritoryData.LandData, PopupBase> m_CancelBtnClickCallBack;
    private Action<TerritoryData.LandData> m_ReduceBtnClickCallBack;
    private Action<TerritoryData.LandData, PopupBase> m_DestroyBtnClickCallBack;

    /// <summary>
    /// Must be set before the popup loads, since InitScripts, SetCommonFrameUIData, LateLoadPopup
    /// and DestroyPopup all dereference it.
    /// </summary>
    private TerritoryData.LandData m_SelectedLandData;

    private GLEnum.TrainingHeroInfoType m_ActivatedTab;
    /// <summary>
    /// Maps each tab enum to its frame button index; OnTabBtnClick searches it by value to go back
    /// from index to enum.
    /// </summary>
    private Dictionary<GLEnum.TrainingHeroInfoType, int> m_TabIndexDict;

    private UserInfoData m_UserInfoData;
    private ManageInfoData m_ManageInfoData;

    /// <summary>
    /// Copied to the contents UI only in InitScripts, so changes made after that do not reach it.
    /// </summary>
    public int m_SubTabIndex;
    public int m_SubTabIndex2;

    public TrainingHeroInfoPopup()
    {
        m_BuildBtnClickCallBack = null;
        m_ImmediateBtnClickCallBack = null;
        m_CancelBtnClickCallBack = null;
        m_ReduceBtnClickCallBack = null;
        m_DestroyBtnClickCallBack = null;
        m_SelectedLandData = null;
        m_ActivatedTab = GLEnum.TrainingHeroInfoType.None;
        m_TabIndexDict = new Dictionary<GLEnum.TrainingHeroInfoType, int>();

        // Read at construction, so the popup keeps the data objects that were current when it was
        // created.
        m_UserInfoData = DM.Inst.UserInfoData;
        m_ManageInfoData = DM.Inst.ManageData;

        m_SubTabIndex = 0;
        m_SubTabIndex2 = 0;
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // Subscribes only after InitScripts has created the contents UI. While the popup is open,
        // territory updates then refresh the hero list, unit counts, stat resets and training
        // card.
        var land = m_SelectedLandData.Territory;
        land.HeroDataUpdatedCallBack += m_ContentsUI.ResetHeroListItem;
        land.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
        m_SelectedLandData.Territory.HeroStatResetCallBack += m_ContentsUI.UpdateItemUIState;
        m_SelectedLandData.Territory.HeroDrillCountUpdatedCallBack += m_ContentsUI.UpdateHeroTrainingCard;

        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        // Removes exactly the four handlers added in LateLoadPopup, so the territory keeps no
        // references to the destroyed contents UI.
        var land = m_SelectedLandData.Territory;
        land.HeroDataUpdatedCallBack -= m_ContentsUI.ResetHeroListItem;
        land.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
        m_SelectedLandData.Territory.HeroStatResetCallBack -= m_ContentsUI.UpdateItemUIState;
        m_SelectedLandData.Territory.HeroDrillCountUpdatedCallBack -= m_ContentsUI.UpdateHeroTrainingCard;

        base.DestroyPopup();
    }

    #region EventHendler
    #region Getter & Setter
    public Action<TerritoryData.LandData, PopupBase> BuildBtnClickCallBack
    {
        set
        {
            m_BuildBtnClickCallBack = value;
        }
        get
        {
            return m_BuildBtnClickCallBack;
        }
    }

    public Action<TerritoryData.LandData> ImmediateBtnClickCallBack
    {
        set
        {
            m_ImmediateBtnClickCallBack = value;
        }
        get
        {
            return m_ImmediateBtnClickCallBack;
        }
    }

    public Action<TerritoryData.LandData, PopupBase> CancelBtnClickCallBack
    {
        set
        {
            m_CancelBtnClickCallBack = value;
        }
        get
        {
            return m_CancelBtnClickCallBack;
        }
    }

    public Action<TerritoryData.LandData> ReduceBtnClickCallBack
    {
        set
        {
            m_ReduceBtnClickCallBack = value;
        }
        get
        {
            return m_ReduceBtnClickCallBack;
        }
    }

    public Action<TerritoryData.LandData, PopupBase> DestroyBtnClickCallBack
    {
        set
        {
            m_DestroyBtnClickCallBack = value;
        }

        get
        {
            return m_DestroyBtnClickCallBack;
        }
    }

    public TerritoryData.LandData SelectedLandData
    {
        set
        {
            m_SelectedLandData = value;
        }
        get
        {
            return m_SelectedLandData;
        }
    }

    /// <summary>
    /// Before m_LoadPopupComplete is set, only the stored value changes. SetCommonFrameUIData
    /// re-runs this setter with the stored tab.
    /// </summary>
    public GLEnum.TrainingHeroInfoType ActiveTab
    {
        set
        {
            m_ActivatedTab = value;

            if (m_LoadPopupComplete == true)
            {
                int activeTabIndex = 0;
                // An unmapped tab leaves the index at 0, which selects the first frame tab.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out activeTabIndex);
                m_CommonFrameUI.ActiveTab = activeTabIndex;
                m_ContentsUI.ActiveTab = m_ActivatedTab;
            }
        }

        get
        {
            return m_ActivatedTab;
        }
    }

    #endregion

    #region Btn EventHendler
    /// <summary>
    /// The buildingData argument is unused. Every handler below passes the stored selected land
    /// instead, and build, cancel and destroy also pass this popup.
    /// </summary>
    public void OnBuildBtnClick(BuildingData buildingData)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_BuildBtnClickCallBack != null)
        {
            m_BuildBtnClickCallBack(m_SelectedLandData, this);
        }
    }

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
    #endregion
    #endregion

    #region Override Function
    protected override void FindGameObjects()
    {
        // The prefab is instantiated under the game UI root before base.FindGameObjects runs.
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/TrainingHeroInfoPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // The contents receive the territory, user data, manage data and sub-tab indices before
        // base.InitScripts runs.
        m_ContentsUI = m_ContentsUIObj.AddComponent<TrainingHeroInfoPopupContentsUI>();
        m_ContentsUI.m_InfoPopup = this;
        m_ContentsUI.m_InfoPopupPanel = m_PopupPanel;
        m_ContentsUI.m_TerritoryData = m_SelectedLandData.Territory;
        m_ContentsUI.m_UserInfoData = m_UserInfoData;
        m_ContentsUI.m_ManageInfoData = m_ManageInfoData;
        m_ContentsUI.m_SubTabIndex = m_SubTabIndex;
        m_ContentsUI.m_SubTabIndex2 = m_SubTabIndex2;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
        m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;
        m_CommonFrameUI.TipSpace = 0f;

        // Button indices 0 to 2 map to enum values 0 to 2 in order. Add throws on a repeated key,
        // so this must run only once per popup.
        int tabButtonCount = 3;
        string[] btnTitles = new string[tabButtonCount];
        for (int i = 0; i < tabButtonCount; i++)
        {
            btnTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.TrainingHeroInfoPopup, i);

            m_TabIndexDict.Add((GLEnum.TrainingHeroInfoType)i, i);
        }
        m_CommonFrameUI.TabTitles = btnTitles;

        // A tab chosen before loading, meaning anything but None, is applied here through the
        // setter.
        if (m_ActivatedTab != GLEnum.TrainingHeroInfoType.None)
        {
            ActiveTab = m_ActivatedTab;
        }
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Finds the enum whose index matches the clicked button; an index with no entry changes
        // nothing beyond the sound.
        foreach (var keyValue in m_TabIndexDict)
        {
            if (keyValue.Value == index)
            {
                ActiveTab = keyValue.Key;
                break;
            }
        }
    }
    #endregion
}
