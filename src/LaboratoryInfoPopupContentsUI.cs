/*
 * Fills the laboratory popup's contents. The State tab shows the shared building-state panel. The
 * other tabs show a recycled list of technologies for one category, with a button bar that
 * switches between the researchable list, the completed list, and the list fetched with the
 * inactive flag. The popup assigns m_LaboratoryPopup, m_LaboratoryPopupPanel and m_TerritoryData
 * right after AddComponent, and Start then finds objects, wires buttons, sizes the panels and sets
 * static labels. After that, the ActiveTab setter, the button handlers and the popup's event hooks
 * (OnResearchComplete, UpdateTechData) rebuild the list. They share the category in
 * m_CurrectLaboInfoType and the flags m_CompleteFlag and m_InactiveFlag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/LaboratoryInfoPopup/LaboratoryInfoPopupContentsUI")]
public class LaboratoryInfoPopupContentsUI : RecyclerView
{
  public LaboratoryInfoPopup m_LaboratoryPopup = null;
  public UIPanel m_LaboratoryPopupPanel       = null;

  public TerritoryData m_TerritoryData = null;

  private GameObject m_ScrollBarUIObj           = null;

  private GameObject m_ItemPanelObj             = null;
  private GameObject m_ItemSrcObj               = null;
  private GameObject m_ItemBGSpriteObj          = null;
  
  private GameObject m_StateTabObj              = null;
  private GameObject m_CommonBuildingStateUIObj = null;

  private GameObject m_MessageUIObj             = null;
  private GameObject m_MessageBGSpriteObj       = null;
  private GameObject m_MessageLabelObj          = null;

  private GameObject m_ButtonUIObj              = null;
  private GameObject m_CompletedBtnObj          = null; //btn
  private GameObject m_CompletedBtnLabelObj     = null;
  private GameObject m_ReturnBtnObj             = null; //btn
  private GameObject m_ReturnBtnLabelObj        = null;
  private GameObject m_HideBtnObj               = null; //btn
  private GameObject m_HideBtnLabelObj          = null;
  private GameObject m_ShowBtnObj               = null; //btn
  private GameObject m_ShowBtnLabelObj          = null;

  private UIScrollBar       m_ScrollBar           = null;

  private UIPanel             m_ItemPanel           = null;
  private UIScrollView        m_ItemDraggablePanel  = null;
  private BoxCollider         m_ItemBGBoxCollider   = null;
  
  private UISprite            m_MessageBGSprite     = null;
  private UILabel             m_MessageLabel        = null;

  private UILabel             m_CompletedBtnLabel   = null;
  private UILabel             m_ReturnBtnLabel      = null;
  private UILabel             m_HideBtnLabel        = null;
  private UILabel             m_ShowBtnLabel        = null;

  /// <summary>
  /// The last non-State tab shown. The State tab never overwrites it, so the button handlers keep
  /// working on the list category.
  /// </summary>
  private GLEnum.LaboratoryInfoType m_CurrectLaboInfoType = GLEnum.LaboratoryInfoType.None;
  /// <summary>
  /// The count shown on the completed-list button. CheckCompleteResearch sets it using the same
  /// test SetCompleteListItem uses to build its list.
  /// </summary>
  private int                       m_CompleteCnt         = 0;
  private bool                      m_CompleteFlag        = false;
  private bool                      m_InactiveFlag        = false;
  /// <summary>
  /// False after ClearListItem. It decides whether SetListItemUI does full recycler setup or an
  /// in-place update.
  /// </summary>
  private bool                      m_IsTechListLoad      = false;

  void Start()
  {
    m_CompleteFlag   = false;
    m_InactiveFlag   = false;
    m_IsTechListLoad = false;

    // The order matters. InitScripts and DoStretch use objects found here, and every step needs
    // the fields the popup set before Start.
    FindGameObjects();    // 초기화
    InitScripts();
    DoStretch();          // 동적 늘림 조정
    SetUIData();          // 초기화
  }

  public GLEnum.LaboratoryInfoType ActiveTab
  {
    set
    {
      // Every tab switch starts from an empty list with the buttons hidden. The State tab shows
      // the building state panel and does not change the current tech type.
      ClearListItem();
      m_StateTabObj.SetActive(false);
      m_ButtonUIObj.SetActive(false);

      switch (value)
      {
        case GLEnum.LaboratoryInfoType.State:
          m_StateTabObj.SetActive(true); break;
        default:
          {
            // Switching tabs resets to the list fetched without the inactive flag.
            // CheckCompleteResearch runs first, so the button bar and its counts are ready before
            // the list is built.
            m_CurrectLaboInfoType = value;
            m_InactiveFlag = false;

            m_HideBtnObj.SetActive(true);
            m_ShowBtnObj.SetActive(false);
            
            CheckCompleteResearch(value);
            SetListItem(value);
          }
          break;
      }
    }
  }

  /// <summary>
  /// Acts only while the completed-list button is active, which is not the case while the completed
  /// list is shown, since CompletedBtnClick hides it. It then refreshes the button counts and
  /// rebuilds the researchable list.
  /// </summary>
  public void UpdateTechData()
  {
    if (m_CompletedBtnObj.activeSelf)
    {
      UpdateUIData();
      ClearListItem();
      SetListItem(m_CurrectLaboInfoType);
    }
  }

  public void UpdateItemUIStates()
  {
    // Refreshes every item currently held in the recycler's ViewItemUIDataList without rebuilding
    // the list.
    foreach (LaboratoryTechItemUI uiData in ViewItemUIDataList)
      uiData.UpdateItemUIState();
  }

  public void OnResearchComplete(TechnologyData techData)
  {
    // Re-applying the tab rebuilds the list, so the scroll position is saved first. It is restored
    // only when the finished tech belongs to the tab on screen. For example, a quest tech
    // finishing while the Basic tab is shown keeps the position, but an industrial tech finishing
    // while the Basic tab is shown does not restore it.
    float scrollBarValue = m_ScrollBar.value;

    ActiveTab = m_LaboratoryPopup.ActiveTab;

    if (GetTechType(techData.Category) == m_LaboratoryPopup.ActiveTab)
      m_ScrollBar.value = scrollBarValue;
  }

  private void FindGameObjects()
  {
    m_ScrollBarUIObj              = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;

    m_ItemPanelObj                = transform.Find("Anchor_TL/Offset/TechItemPanel").gameObject;
    m_ItemSrcObj                  = m_ItemPanelObj.transform.Find("TechItemUI").gameObject;
    m_ItemBGSpriteObj             = m_ItemSrcObj.transform.Find("BGSprite").gameObject;

    m_ButtonUIObj                 = transform.Find("Anchor_TR/Offset/ButtonUI").gameObject;
    m_CompletedBtnObj             = m_ButtonUIObj.transform.Find("CompletedBtn").gameObject;
    m_CompletedBtnLabelObj        = m_CompletedBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    m_ReturnBtnObj                = m_ButtonUIObj.transform.Find("ReturnBtn").gameObject;
    m_ReturnBtnLabelObj           = m_ReturnBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    m_HideBtnObj                  = m_ButtonUIObj.transform.Find("HideBtn").gameObject;
    m_HideBtnLabelObj             = m_HideBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    m_ShowBtnObj                  = m_ButtonUIObj.transform.Find("ShowBtn").gameObject;
    m_ShowBtnLabelObj             = m_ShowBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

    m_StateTabObj                 = transform.Find("Anchor_TL/Offset/StateTab").gameObject;
    m_CommonBuildingStateUIObj    = GL.Inst.LoadCommonBuildingStateUI(m_StateTabObj);

    m_MessageUIObj                = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
    m_MessageBGSpriteObj          = m_MessageUIObj.transform.Find("BGSprite").gameObject;
    m_MessageLabelObj             = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

    m_ScrollBar                   = m_ScrollBarUIObj.GetComponent<UIScrollBar>();

    m_ItemPanel                   = m_ItemPanelObj.GetComponent<UIPanel>();
    m_ItemDraggablePanel          = m_ItemPanelObj.GetComponent<UIScrollView>();
    m_ItemBGBoxCollider           = m_ItemBGSpriteObj.GetComponent<BoxCollider>();

    m_MessageBGSprite             = m_MessageBGSpriteObj.GetComponent<UISprite>();
    m_MessageLabel                = m_MessageLabelObj.GetComponent<UILabel>();

    m_CompletedBtnLabel           = m_CompletedBtnLabelObj.GetComponent<UILabel>();
    m_ReturnBtnLabel              = m_ReturnBtnLabelObj.GetComponent<UILabel>();
    m_HideBtnLabel                = m_HideBtnLabelObj.GetComponent<UILabel>();
    m_ShowBtnLabel                = m_ShowBtnLabelObj.GetComponent<UILabel>();

    // One above the popup panel's depth, so NGUI draws the tech list over the popup body.
    m_ItemPanel.depth             = m_LaboratoryPopupPanel.depth + 1;
    // The template row stays hidden. It is only the source object passed to SetRecyclerView.
    m_ItemSrcObj.SetActive(false);
  }

  private void InitScripts()
  {
    var commonBuildingStateUI                       = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingStateUI>();
    // Building-state clicks route from PopupCommonBuildingStateUI to the popup's OnXxxBtnClick
    // handlers and then to the popup's external callbacks.
    commonBuildingStateUI.m_BuildBtnClickCallBack     = m_LaboratoryPopup.OnBuildBtnClick;
    commonBuildingStateUI.m_ImmediateBtnClickCallBack = m_LaboratoryPopup.OnImmediateBtnClick;
    commonBuildingStateUI.m_CancelBtnClickCallBack    = m_LaboratoryPopup.OnCancelBtnClick;
    commonBuildingStateUI.m_ReduceBtnClickCallBack    = m_LaboratoryPopup.OnReduceBtnClick;
    commonBuildingStateUI.m_DestroyBtnClickCallBack = m_LaboratoryPopup.OnDestroyBtnClick;
    commonBuildingStateUI.m_SelectedLandData          = m_LaboratoryPopup.SelectedLandData;

    // The handlers are bound by method-name strings, so these strings must stay equal to the
    // private method names below.
    GL.Inst.InstallButtonMsg(m_CompletedBtnObj, gameObject, "CompletedBtnClick");
    GL.Inst.InstallButtonMsg(m_ReturnBtnObj, gameObject, "ReturnBtnClick");
    GL.Inst.InstallButtonMsg(m_HideBtnObj, gameObject, "HideBtnClick");
    GL.Inst.InstallButtonMsg(m_ShowBtnObj, gameObject, "ShowBtnClick");

    m_ItemDraggablePanel.verticalScrollBar.onChange.Add(GL.Inst.GetEventDelegate(this, "OnScrollValueChange"));
  }

  private void DoStretch()
  {
    float uiCameraScreenWidth = GL.Inst.UICameraScreenSize.x;

    Vector4 baseClipRegion    = m_ItemPanel.baseClipRegion;
    // NGUI clip regions are (centerX, centerY, width, height). With a UI screen width of 1280, the
    // width becomes 1190 and centerX becomes 595, so the region starts at the panel's local x = 0
    // and grows to the right.
    baseClipRegion.z          = uiCameraScreenWidth - 90.0f;
    baseClipRegion.x          = baseClipRegion.z / 2.0f;
    m_ItemPanel.baseClipRegion = baseClipRegion;

    // For a 1280 width, the message background becomes 1220 wide and the label 1180.
    GL.Inst.StretchUIWidget(m_MessageBGSprite, uiCameraScreenWidth - 60.0f);
    GL.Inst.StretchUIWidget(m_MessageLabel, uiCameraScreenWidth - 100.0f);
  }

  private void SetUIData()
  {
    // Only these two labels are fixed. The hide and completed labels contain counts and are
    // formatted in UpdateUIData.
    m_ReturnBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResearchableItem);
    m_ShowBtnLabel.text   = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResearchShowActive);
  }

  private void UpdateUIData()
  {
    // The hide label shows the inactive count and the completed label shows m_CompleteCnt. The bar
    // is then set to researchable-list mode: completed shown, return hidden.
    m_HideBtnLabel.text       = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResearchShowInactive), GetInactiveTechData(m_CurrectLaboInfoType));
    m_CompletedBtnLabel.text  = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CompletedResearchItem), m_CompleteCnt);
    m_ButtonUIObj.SetActive(true);
    m_CompletedBtnObj.SetActive(true);
    m_ReturnBtnObj.SetActive(false);
  }

  private int GetInactiveTechData(GLEnum.LaboratoryInfoType techType)
  {
    var inactiveCount = 0;

    // The Basic tab also lists quest techs, so both categories are summed. Every other tab type
    // asks for the single mapped category, which is None for State or None.
    if (GetTechCategory(techType) == GLEnum.TechCategory.BasicTech)
    {
      inactiveCount += DM.Inst.GetTechnologyInactvieCount(m_TerritoryData, GLEnum.TechCategory.QuestTech);
      inactiveCount += DM.Inst.GetTechnologyInactvieCount(m_TerritoryData, GetTechCategory(techType));
    }
    else
    {
      inactiveCount += DM.Inst.GetTechnologyInactvieCount(m_TerritoryData, GetTechCategory(techType));
    }

    return inactiveCount;
  }

  // 완료목록 버튼 이벤트
  private void CompletedBtnClick()
  {
    // Switches to the completed list. The hide and show buttons are both hidden because the
    // inactive toggle does not apply to that list.
    m_CompleteFlag = true;

    ClearListItem();
    SetCompleteListItem(m_CurrectLaboInfoType);

    m_CompletedBtnObj.SetActive(false);
    m_ReturnBtnObj.SetActive(true);

    m_HideBtnObj.SetActive(false);
    m_ShowBtnObj.SetActive(false);
  }

  // 연구가능 목록 버튼 이벤트
  private void ReturnBtnClick()
  {
    m_CompleteFlag = false;

    ClearListItem();
    SetListItem(m_CurrectLaboInfoType);

    m_CompletedBtnObj.SetActive(true);
    m_ReturnBtnObj.SetActive(false);

    // m_InactiveFlag is kept while the completed list is shown, so returning restores whichever of
    // hide or show matches the list being fetched.
    if (m_InactiveFlag == true)
      m_ShowBtnObj.SetActive(true);
    else
      m_HideBtnObj.SetActive(true);
  }

  // 숨겨진 목록 숨기기
  private void HideBtnClick()
  {
    // Refetches the list with the inactive flag set to true and swaps the hide button for the show
    // button. ShowBtnClick reverses both.
    m_InactiveFlag = true;

    ClearListItem();
    SetListItem(m_CurrectLaboInfoType);

    m_HideBtnObj.SetActive(false);
    m_ShowBtnObj.SetActive(true);
  }

  // 숨겨진 목록 보기
  private void ShowBtnClick()
  {
    m_InactiveFlag = false;

    ClearListItem();
    SetListItem(m_CurrectLaboInfoType);

    m_HideBtnObj.SetActive(true);
    m_ShowBtnObj.SetActive(false);
  }

  private void ClearListItem()
  {
    // Besides removing the item panel's children, this hides the scroll bar, the panel and the
    // message. It also clears m_IsTechListLoad so the next SetListItemUI performs full setup.
    GL.Inst.DestroyChildren(m_ItemPanelObj.transform);

    m_ScrollBarUIObj.SetActive(false);
    m_ItemPanelObj.SetActive(false);
    m_MessageUIObj.SetActive(false);

    m_IsTechListLoad = false;
  }

  // 연구목록 UI 생성
  private void SetListItem(GLEnum.LaboratoryInfoType techType)
  {
    List<TechnologyData> techDataList = null;

    // For the Basic tab, quest techs and basic techs are merged into one list. List.Sort orders
    // them by TechnologyData's own comparison, which it must provide.
    if (GetTechCategory(techType) == GLEnum.TechCategory.BasicTech)
    {
      techDataList = DM.Inst.GetTechList(GLEnum.TechCategory.QuestTech, m_InactiveFlag);
      techDataList.AddRange(DM.Inst.GetTechList(GetTechCategory(techType), m_InactiveFlag));
      techDataList.Sort();
    }
    else
    {
      techDataList = DM.Inst.GetTechList(GetTechCategory(techType), m_InactiveFlag);
    }

    // When no techs come back at all, only the message is shown and the recycler is not touched.
    if (techDataList == null || techDataList.Count <= 0)
    {
      ShowMessageUI();
      return;
    }
    
    var resultTechDataList = new List<TechnologyData>();
    TerritoryData.TechResearchData techResearchData = null;
    bool isViewTech = false;
    bool isHideTech = false;

    for (int i = 0, dataCount = techDataList.Count; i < dataCount; ++i)
    {
      isViewTech = m_TerritoryData.CheckViewTechCondition(techDataList[i].ViewTechDict);
      isHideTech = m_TerritoryData.CheckHideTechCondition(techDataList[i].HideTechDict);
      techResearchData = m_TerritoryData.GetResearchData(techDataList[i].TechType);

      // An entry is kept when it passes the view condition and fails the hide condition, or when
      // the territory already has research data whose status is not None. For example, view false
      // with an active research entry is kept, and view true with hide true and no research data
      // is dropped.
      if ((isViewTech == false || isHideTech == true) &&
          (techResearchData == null || techResearchData.ResearchStatus == GLEnum.BuildingStatus.None))   // 현재영지에서 조건이 맞지 않는 연구목록 삭제 (완료된 연구목록은 삭제하지 않음)
      {
        continue;
      }

      resultTechDataList.Add(techDataList[i]);
    }

    SetListItemUI(resultTechDataList);
  }

  // 연구완료 UI 생성
  private void SetCompleteListItem(GLEnum.LaboratoryInfoType techType)
  {
    List<TechnologyData> techDataList = null;

    //기초기술은 episode 기초 기술과, 기초기술을 합침.
    if (GetTechCategory(techType) == GLEnum.TechCategory.BasicTech)
    {
      techDataList = DM.Inst.GetTechList(GLEnum.TechCategory.QuestTech);
      techDataList.AddRange(DM.Inst.GetTechList(GetTechCategory(techType)));
      techDataList.Sort();
    }
    else
    {
      techDataList = DM.Inst.GetTechList(GetTechCategory(techType));
    }

    if (techDataList == null || techDataList.Count <= 0)
    {
      ShowMessageUI();
      return;
    }

    var resultTechDataList = new List<TechnologyData>();
    bool isViewTech        = false;
    bool isHideTech        = false;
    
    for (int i = 0, dataCount = techDataList.Count; i < dataCount; ++i)
    {
      isViewTech = m_TerritoryData.CheckViewTechCondition(techDataList[i].ViewTechDict);
      isHideTech = m_TerritoryData.CheckHideTechCondition(techDataList[i].HideTechDict);

      // An entry counts as completed only when both the view and the hide condition hold.
      // CheckCompleteResearch counts with the same test, so the button count matches this list's
      // length.
      if (isViewTech == true && isHideTech == true)
      {
        resultTechDataList.Add(techDataList[i]);
      }
    }

    SetListItemUI(resultTechDataList);
  }

  // 연구컨텐츠 리스트 생성
  private void SetListItemUI(List<TechnologyData> techList)
  {
    // The first fill after a clear builds the recycler from the template. It uses the panel's clip
    // height as the visible span and the template's collider height as the row height. Later fills
    // only swap the data.
    if (m_IsTechListLoad == false)
    {
      m_IsTechListLoad = true;
      SetRecyclerView<TechnologyData, LaboratoryTechItemUI>(m_ItemPanelObj, m_ItemSrcObj, m_ItemPanel.baseClipRegion.w, m_ItemBGBoxCollider.size.y, techList);
    }
    else
    {
      UpdateRecyclerView<TechnologyData, LaboratoryTechItemUI>(techList, false);
    }
  }

  protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
  {
    // The casts rely on SetListItemUI using TechnologyData and LaboratoryTechItemUI. The stretch
    // width comes from the clip width set in DoStretch, and the research data may be null for a
    // tech with no entry.
    var listItem          = itemUIObj as LaboratoryTechItemUI;
    var techData          = itemDataObj as TechnologyData;

    listItem.m_ContentsUI   = this;
    listItem.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
    listItem.m_TerritoryData = m_TerritoryData;
    listItem.m_TechData     = techData;
    listItem.m_ResearchData = m_TerritoryData.GetResearchData(techData.TechType);
  }

  protected override void ShowEmptyMessageUI(bool isEmpty)
  {
    // The message and the scroll bar are mutually exclusive. ShowMessageUI picks the text to match
    // the current mode.
    m_MessageUIObj.SetActive(isEmpty);
    m_ScrollBarUIObj.SetActive(!isEmpty);

    if(isEmpty == true)
      ShowMessageUI();
  }

  // 연구 완료 갯수 체크
  private void CheckCompleteResearch(GLEnum.LaboratoryInfoType techType)
  {
    List<TechnologyData> techDataList = null;
    var techDataCount = 0;
    // The count is reset first, so a tab with no techs leaves it at 0.
    m_CompleteCnt     = 0;

    if (GetTechCategory(techType) == GLEnum.TechCategory.BasicTech)
    {
      techDataList = DM.Inst.GetTechList(GLEnum.TechCategory.QuestTech);
      techDataList.AddRange(DM.Inst.GetTechList(GetTechCategory(techType)));
      techDataList.Sort();
    }
    else
    {
      techDataList = DM.Inst.GetTechList(GetTechCategory(techType));
    }

    techDataCount = techDataList != null ? techDataList.Count : 0;

    // Returning early here skips UpdateUIData, so the button bar stays hidden as the ActiveTab
    // setter left it.
    if (techDataCount == 0)
      return;

    for (int i = 0; i < techDataCount; ++i)
    {
      if (m_TerritoryData.CheckViewTechCondition(techDataList[i].ViewTechDict) == true &&
          m_TerritoryData.CheckHideTechCondition(techDataList[i].HideTechDict) == true)
      {
        m_CompleteCnt++;
      }
    }

    UpdateUIData();
  }

  private void ShowMessageUI()
  {
    // The completed-list mode takes priority. Otherwise the text depends on whether the list was
    // fetched with the inactive flag.
    if (m_CompleteFlag == true)
    {
      m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoCompTechnologyMessage);
    }
    else
    {
      if(m_InactiveFlag == true)
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoInactiveTechnologyMessage);
      else
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoTechnologyMessage);
    }
    m_MessageUIObj.SetActive(true);
  }

  private GLEnum.TechCategory GetTechCategory(GLEnum.LaboratoryInfoType techType)
  {
    GLEnum.TechCategory techCategory = GLEnum.TechCategory.None;

    // Only the three tech tabs map to a category. State and None fall through to
    // TechCategory.None.
    switch (techType)
    {
      case GLEnum.LaboratoryInfoType.BasicTech:
        techCategory = GLEnum.TechCategory.BasicTech;
        break;

      case GLEnum.LaboratoryInfoType.IndustrialTech:
        techCategory = GLEnum.TechCategory.IndustrialTech;
        break;

      case GLEnum.LaboratoryInfoType.MilitaryTech:
        techCategory = GLEnum.TechCategory.MilitaryTech;
        break;
    }

    return techCategory;
  }

  private GLEnum.LaboratoryInfoType GetTechType(GLEnum.TechCategory techCategory)
  {
    GLEnum.LaboratoryInfoType techType = GLEnum.LaboratoryInfoType.None;

    switch (techCategory)
    {
      // Quest techs map to the Basic tab because that tab lists quest and basic techs together.
      // This lets OnResearchComplete match quest completions to it.
      case GLEnum.TechCategory.QuestTech:
      case GLEnum.TechCategory.BasicTech:
        techType = GLEnum.LaboratoryInfoType.BasicTech;
        break;

      case GLEnum.TechCategory.IndustrialTech:
        techType = GLEnum.LaboratoryInfoType.IndustrialTech;
        break;

      case GLEnum.TechCategory.MilitaryTech:
        techType = GLEnum.LaboratoryInfoType.MilitaryTech;
        break;
    }

    return techType;
  }
}
