/*
 * Runs the laboratory info popup: it loads the popup prefab, adds a LaboratoryInfoPopupContentsUI
 * to its contents object, and fills a four-tab frame from the selected land's building. Tab
 * changes flow through ActiveTab, which updates both the frame and the contents UI. Clicks on the
 * building-state buttons arrive through the OnXxxBtnClick methods, which play a click sound and
 * pass the selected land on to the callbacks the caller assigned. LateLoadPopup and DestroyPopup
 * attach and detach the contents UI's handlers on the territory's research event and on the DM
 * tech-inactive event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LaboratoryInfoPopup : TabbedFramePopupBase
{
  private GameObject                        m_ContentsUIObj         = null;
  private LaboratoryInfoPopupContentsUI     m_ContentsUI            = null;

  private Action<TerritoryData.LandData, PopupBase> m_BuildBtnClickCallBack    = null;
  private Action<TerritoryData.LandData>            m_ImmediateBtnClickCallBack    = null;
  private Action<TerritoryData.LandData, PopupBase> m_CancelBtnClickCallBack   = null;
  private Action<TerritoryData.LandData>            m_ReduceBtnClickCallBack       = null;
  private Action<TerritoryData.LandData, PopupBase> m_DestroyBtnClickCallBack = null;
  
  /// <summary>
  /// InitScripts and SetCommonFrameUIData both dereference this, so it has to be assigned before
  /// those steps run.
  /// </summary>
  private TerritoryData.LandData            m_SelectedLandData      = null;
  private GLEnum.LaboratoryInfoType         m_ActivatedTab          = GLEnum.LaboratoryInfoType.None;
  /// <summary>
  /// Maps each tab enum value to its frame tab index. SetCommonFrameUIData fills it, and both the
  /// ActiveTab setter and OnTabBtnClick read it.
  /// </summary>
  private Dictionary<GLEnum.LaboratoryInfoType, int> m_TabIndexDict = new Dictionary<GLEnum.LaboratoryInfoType, int>();

  public override void LoadPopup()
  {
    base.LoadPopup();
  }

  public override void LateLoadPopup()
  {
    // DestroyPopup removes these handlers from m_SelectedLandData.Territory as it stands at that
    // time. If SelectedLandData changes in between, the handler stays attached to the first
    // territory.
    m_SelectedLandData.Territory.ResearchCompleteCallBackWithParam += m_ContentsUI.OnResearchComplete;
    DM.Inst.TechInactiveChangedCallBack += m_ContentsUI.UpdateTechData;

    base.LateLoadPopup();
  }

  public override void DestroyPopup()
  {
    m_SelectedLandData.Territory.ResearchCompleteCallBackWithParam -= m_ContentsUI.OnResearchComplete;
    DM.Inst.TechInactiveChangedCallBack -= m_ContentsUI.UpdateTechData;

    base.DestroyPopup();
  }

  public Action<TerritoryData.LandData, PopupBase> BuildBtnClickCallBack
  {
    get { return m_BuildBtnClickCallBack; }
    set { m_BuildBtnClickCallBack = value; }
  }

  public Action<TerritoryData.LandData> ImmediateBtnClickCallBack
  {
    get { return m_ImmediateBtnClickCallBack; }
    set { m_ImmediateBtnClickCallBack = value; }
  }

  public Action<TerritoryData.LandData, PopupBase> CancelBtnClickCallBack
  {
    get { return m_CancelBtnClickCallBack; }
    set { m_CancelBtnClickCallBack = value; }
  }

  public Action<TerritoryData.LandData> ReduceBtnClickCallBack
  {
    get { return m_ReduceBtnClickCallBack; }
    set { m_ReduceBtnClickCallBack = value; }
  }

  public Action<TerritoryData.LandData, PopupBase> DestroyBtnClickCallBack
  {
    get { return m_DestroyBtnClickCallBack; }
    set { m_DestroyBtnClickCallBack = value; }
  }

  public TerritoryData.LandData SelectedLandData
  {
    get { return m_SelectedLandData; }
    set { m_SelectedLandData = value; }
  }

  public GLEnum.LaboratoryInfoType ActiveTab
  {
    get { return m_ActivatedTab; }
    set
    {
      m_ActivatedTab = value;
      
      // Before load completes, the setter only records the tab. SetCommonFrameUIData then applies
      // it through this same setter.
      if (m_LoadPopupComplete == true)
      {
        // If the tab is not in the map, TryGetValue sets index to 0, so the frame selects its
        // first tab.
        int index = 0; m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
        m_CommonFrameUI.ActiveTab  = index;
        m_ContentsUI.ActiveTab     = m_ActivatedTab;
        // The State tab shows the building state panel and uses the narrower tip space; the
        // other tabs use 320.
        m_CommonFrameUI.TipSpace   = m_ActivatedTab == GLEnum.LaboratoryInfoType.State ? 130.0f : 320.0f;
      }
    }
  }

  /// <summary>
  /// Each button handler works the same way. It plays the click sound and then invokes the matching
  /// callback with m_SelectedLandData, if one is assigned. The build, cancel and destroy callbacks
  /// also receive this popup.
  /// </summary>
  public void OnBuildBtnClick(BuildingData buildingData)
  {
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

    if (m_BuildBtnClickCallBack != null)
      m_BuildBtnClickCallBack(m_SelectedLandData, this);
  }

  public void OnImmediateBtnClick(BuildingData buildingData)
  {
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

    if (m_ImmediateBtnClickCallBack != null)
      m_ImmediateBtnClickCallBack(m_SelectedLandData);
  }

  public void OnCancelBtnClick(BuildingData buildingData)
  {
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

    if (m_CancelBtnClickCallBack != null)
      m_CancelBtnClickCallBack(m_SelectedLandData, this);
  }

  public void OnReduceBtnClick(BuildingData buildingData)
  {
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

    if (m_ReduceBtnClickCallBack != null)
      m_ReduceBtnClickCallBack(m_SelectedLandData);
  }

  public void OnDestroyBtnClick(BuildingData buildingData)
  {
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

    if (m_DestroyBtnClickCallBack != null)
      m_DestroyBtnClickCallBack(m_SelectedLandData, this);
  }

  protected override void FindGameObjects()
  {
    // The prefab is placed under the game UI root. PopupPanel and its ContentsUI child must exist
    // in the prefab, or .gameObject throws.
    m_PopupRootObj    = GameObject.Instantiate(Resources.Load("Prefabs/Popup/LaboratoryInfoPopup")) as GameObject;
    m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
    m_PopupPanelObj   = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
    m_ContentsUIObj   = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

    base.FindGameObjects();
  }

  protected override void InitScripts()
  {
    m_ContentsUI = m_ContentsUIObj.AddComponent<LaboratoryInfoPopupContentsUI>();
    m_ContentsUI.m_LaboratoryPopup = this;
    m_ContentsUI.m_LaboratoryPopupPanel = m_PopupPanel;
    // The contents component reads these fields in its own Start, so they must be set in this same
    // call.
    m_ContentsUI.m_TerritoryData   = m_SelectedLandData.Territory;

    base.InitScripts();
  }

  protected override void SetCommonFrameUIData()
  {
    m_CommonFrameUI.Title    = m_SelectedLandData.Building.Name;
    m_CommonFrameUI.Tip      = m_SelectedLandData.Building.Tip;
    m_CommonFrameUI.TipSpace = 130.0f;

    // Four tabs are built. Tab i gets localized title i and is mapped to enum value
    // (LaboratoryInfoType)i. Dictionary.Add throws on a key it already holds, so this runs once
    // per popup.
    var tabCount       = 4;
    var tabStringArray = new string[tabCount];
    for (int i = 0; i < tabCount; ++i)
    {
      tabStringArray[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.LaboratoryPopup, i);
      m_TabIndexDict.Add((GLEnum.LaboratoryInfoType)i, i);
    }

    m_CommonFrameUI.TabTitles = tabStringArray;

    // Reapplies a tab that was chosen before opening, such as ActiveTab = State, through the
    // setter.
    if (m_ActivatedTab != GLEnum.LaboratoryInfoType.None)
      ActiveTab = m_ActivatedTab;
  }

  protected override void OnTabBtnClick(int index)
  {
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
    
    // Searches the map for the entry whose index matches the clicked one. With the i-to-i map,
    // index 2 selects (LaboratoryInfoType)2. If nothing matches, the tab is left unchanged.
    foreach (GLEnum.LaboratoryInfoType key in m_TabIndexDict.Keys)
    {
      if (m_TabIndexDict[key] == index)
      {
        ActiveTab = key;
        break;
      }
    }
  }
}
