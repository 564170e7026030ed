/*
 * Fills the family popup with one paged list at a time: the family list, with a buff summary and a
 * delete button, or the family request list, with a request button. Start caches child objects and
 * components, wires button messages and sizes the panel, but loads nothing. Loading starts when
 * the ActiveTab setter or a paging button calls RequestFamilyList or RequestFamilyReqList. Each
 * request shows a loading popup. Its callback stores the page size and total count, refreshes the
 * labels, clears the old rows and clones a hidden template once per entry read from
 * m_UserInfoData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GLEnum;

public class FamilyPopupContentsUI : MonoBehaviour
{
  public FamilyPopup m_FamilyPopup;
  /// <summary>
  /// Its depth sets the item panel's depth: FindGameObjects puts the rows one level above it.
  /// </summary>
  public UIPanel m_FamilyPopupPanel;
  public UserInfoData m_UserInfoData;
  public ManageInfoData m_ManageInfoData;

  //Begin 컴포넌트 캐쉬 변수 선언
  private	GameObject		m_BGSpriteObj;			
    
  private	GameObject		m_ScrollBarUIObj;					  
    
  private	GameObject		m_FamilyListItemTitleUIObj;			
    
  private	GameObject		m_FamilyRegListItemTitleUIObj;			
    
  private	GameObject		m_ItemPanelObj;			
    
  /// <summary>
  /// Hidden row template for the family list; each build clones it under the item panel, and the
  /// register template below works the same way.
  /// </summary>
  private	GameObject		m_FamilyListItemUIObj;			
    
  private	GameObject		m_FamilyRegListItemUIObj;			
    
  private	GameObject		m_FamilyListItemBGSpriteObj;			
    
  private	GameObject		m_FamilyRegListItemBGSpriteObj;			
    
  private	GameObject		m_MessageUIObj;			
    
  private	GameObject		m_MessageBGSpriteObj;			
    
  private	GameObject		m_MessageLabelObj;			
    
  private	GameObject		m_ActionButtonUIObj;			
    
  private	GameObject		m_FamilyReqBtnObj;			
    
  private	GameObject		m_FamilyDeleteBtnObj;			
    
  private	GameObject		m_FamilyReqBtnLabelObj;			
    
  private	GameObject		m_FamilyDeleteBtnLabelObj;			
    
  private	GameObject		m_BuffUIObj;			
    
  private	GameObject		m_BuffIncResRateLabelObj;			
    
  private	GameObject		m_BuffGreenLightLabelObj;			
    
  private	GameObject		m_BuffOrangeLightLabelObj;			
    
  private	GameObject		m_BuffRedLightLabelObj;			
    
  private	GameObject		m_PagingButtonUIObj;			
    
  private	GameObject		m_FamilyMsgBtnObj;			
    
  private	GameObject		m_FamilyMsgBtnLabelObj;			
    
  private	GameObject		m_PrevBtnObj;			
    
  private	GameObject		m_NextBtnObj;			
    
  private	GameObject		m_PrevEndBtnObj;			
    
  private	GameObject		m_NextEndBtnObj;			
    

  private UISprite		m_BGSprite;								 
  private UIPanel		m_ItemPanel;							 
  private UIScrollView      m_ItemDraggablePanel;					 
  private UISprite		    m_MessageBGSprite;						 
  private UILabel		    m_MessageLabel;							 
  private UILabel			m_BuffIncResRateLabel;					 
  private UILabel			m_BuffGreenLightLabel;					 
  private UILabel			m_BuffOrangeLightLabel;					 
  private UILabel			m_BuffRedLightLabel;					 
  private UILabel			m_FamilyReqBtnLabel;					 
  private UILabel			m_FamilyDeleteBtnLabel;					 
  private UILabel			m_FamilyMsgBtnLabel;					 
  private BoxCollider		m_FamilyListItemBGBoxCollider;			 
  private BoxCollider		m_FamilyRegListItemBGBoxCollider;		 
    //End 컴포넌트 캐쉬 변수 선언

  private int   m_CurrPageIndex;
  /// <summary>
  /// Page size and total entry count from the last list callback; a tab switch zeroes both until
  /// its callback refills them.
  /// </summary>
  private int   m_CountPerPage;
  private long  m_TotalFamilyCount;

  /// <summary>
  /// Signal light settings fetched once in Start and handed to every family row.
  /// </summary>
  private List<ManageInfoData.SignalLightData> m_LightDataList;

  /// <summary>
  /// Holds only the family list tab's rows; OnFamilyDeleteClick reads their selection and
  /// ClearListItem empties it on every rebuild.
  /// </summary>
  private	List<FamilyListItemUI>	m_FamilyListItemUIList;

  /// <summary>
  /// Stays true until a callback settles the first view; while it is true, an empty family list
  /// switches the popup to the register tab.
  /// </summary>
  private bool					m_IsFirstLoad;

  // Use this for initialization
  void Start() 
  { 
    m_LightDataList       = DM.Inst.ManageData.GetLightList();
		
    m_FamilyListItemUIList = new List<FamilyListItemUI>();
    m_CurrPageIndex			= 0;
    m_CountPerPage			= 0;
    m_TotalFamilyCount		= 0;
    m_IsFirstLoad			= true;

    //▶ 최근 패밀리 요청 시간 설정..
    if (DM.Inst.ConfigData.IsNewFamily(m_UserInfoData.CurrTerritoryData.LastReqFamilyTime) == true)
    {
      // Config data takes the territory's last request time only when IsNewFamily returns true for
      // it.
      DM.Inst.ConfigData.LastReqFamilyTime = m_UserInfoData.CurrTerritoryData.LastReqFamilyTime;
    }

    // FindGameObjects must run first, because the next three calls and the ActiveTab setter all
    // use the references it caches.
    FindGameObjects();
    InitScripts();
    DoStretch();
    SetUIData();
  }

  /// <summary>
  /// Write-only setter. It shows the delete button and buff panel for the family list and the
  /// request button for the register list. It hides the message button until a list with rows
  /// arrives, then reloads from page 0. It uses objects cached in Start, so Start must have run.
  /// </summary>
  public FamilyType ActiveTab 
  {
    set 
    {
      m_FamilyDeleteBtnObj.SetActive(value == FamilyType.FamilyList);
      m_FamilyReqBtnObj.SetActive(value == FamilyType.FamilyRegister);
      m_BuffUIObj.SetActive(value == FamilyType.FamilyList);

      m_FamilyMsgBtnObj.SetActive(false);

      // The page restarts at 0 for the new tab; the callback sets the page size and total again.
      m_CurrPageIndex		= 0;
      m_CountPerPage		= 0;
      m_TotalFamilyCount	= 0;
      switch (value) 
      {
        case FamilyType.FamilyList:
          RequestFamilyList();
          break;
        case FamilyType.FamilyRegister:
          RequestFamilyReqList();
          break;
      }
    }
  }

  /// <summary>
  /// Resolves each child by a fixed hierarchy path. If a child is renamed or moved, Find returns
  /// null and the .gameObject access throws.
  /// </summary>
  void FindGameObjects()
  {
    m_BGSpriteObj				= transform.Find("Anchor_TL/Offset/BGSprite").gameObject;		
    m_ScrollBarUIObj			    = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;			
    m_FamilyListItemTitleUIObj		= transform.Find("Anchor_TL/Offset/ItemTitle/FamilyListItemTitleUI").gameObject;		
    m_FamilyRegListItemTitleUIObj		= transform.Find("Anchor_TL/Offset/ItemTitle/FamilyRegItemTitleUI").gameObject;		
    m_ItemPanelObj				    = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;		
    m_FamilyListItemUIObj				= m_ItemPanelObj.transform.Find("FamilyListItemUI").gameObject;			
    m_FamilyListItemBGSpriteObj				= m_FamilyListItemUIObj.transform.Find("BGSprite").gameObject;			
    m_FamilyRegListItemUIObj				= m_ItemPanelObj.transform.Find("FamilyRegItemUI").gameObject;			
    m_FamilyRegListItemBGSpriteObj				= m_FamilyRegListItemUIObj.transform.Find("BGSprite").gameObject;			
    m_MessageUIObj				    = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;			
    m_MessageBGSpriteObj				    = m_MessageUIObj.transform.Find("BGSprite").gameObject;			
    m_MessageLabelObj				    = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;			
    m_ActionButtonUIObj				    = transform.Find("Anchor_TL/Offset/ButtonUI").gameObject;			
    m_FamilyReqBtnObj			    = m_ActionButtonUIObj.transform.Find("FamilyReq").gameObject;		
    m_FamilyDeleteBtnObj			= m_ActionButtonUIObj.transform.Find("FamilyDelete").gameObject;		
    m_FamilyReqBtnLabelObj	    = m_FamilyReqBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;	
    m_FamilyDeleteBtnLabelObj		= m_FamilyDeleteBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;	
    m_BuffUIObj					    = transform.Find("Anchor_TR/Offset/BuffUI").gameObject;		
    m_BuffIncResRateLabelObj			= m_BuffUIObj.transform.Find("BuffIncResRate/LabelOffset/ValueLabel").gameObject;	
    m_BuffGreenLightLabelObj				        = m_BuffUIObj.transform.Find("BuffGreen/LabelOffset/ValueLabel").gameObject;		
    m_BuffOrangeLightLabelObj				    = m_BuffUIObj.transform.Find("BuffOrange/LabelOffset/ValueLabel").gameObject;		
    m_BuffRedLightLabelObj				        = m_BuffUIObj.transform.Find("BuffRed/LabelOffset/ValueLabel").gameObject;		
    m_PagingButtonUIObj				    = transform.Find("Anchor_TR/Offset/ButtonUI").gameObject;		
    m_FamilyMsgBtnObj			    = m_PagingButtonUIObj.transform.Find("FamilyMessage").gameObject;		
    m_FamilyMsgBtnLabelObj	    = m_FamilyMsgBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;	
    m_PrevBtnObj					    = m_PagingButtonUIObj.transform.Find("Prev").gameObject;		
    m_NextBtnObj					    = m_PagingButtonUIObj.transform.Find("Next").gameObject;		
    m_PrevEndBtnObj					    = m_PagingButtonUIObj.transform.Find("PrevEnd").gameObject;		
    m_NextEndBtnObj					    = m_PagingButtonUIObj.transform.Find("NextEnd").gameObject;		


    m_BGSprite					  = m_BGSpriteObj.GetComponent<UISprite>();						 
    m_MessageBGSprite				     = m_MessageBGSpriteObj.GetComponent<UISprite>();			 
    m_MessageLabel					     = m_MessageLabelObj.GetComponent<UILabel>();				 
    m_ItemPanel						     = m_ItemPanelObj.GetComponent<UIPanel>();		 
    m_ItemDraggablePanel				     = m_ItemPanelObj.GetComponent<UIScrollView>();			 
    m_BuffIncResRateLabel				     = m_BuffIncResRateLabelObj.GetComponent<UILabel>();		 
    m_BuffGreenLightLabel					 = m_BuffGreenLightLabelObj.GetComponent<UILabel>();		 
    m_BuffOrangeLightLabel				     = m_BuffOrangeLightLabelObj.GetComponent<UILabel>();		 
    m_BuffRedLightLabel					     = m_BuffRedLightLabelObj.GetComponent<UILabel>();			 
    m_FamilyReqBtnLabel					     = m_FamilyReqBtnLabelObj.GetComponent<UILabel>();		 
    m_FamilyDeleteBtnLabel				     = m_FamilyDeleteBtnLabelObj.GetComponent<UILabel>();		 
    m_FamilyMsgBtnLabel					     = m_FamilyMsgBtnLabelObj.GetComponent<UILabel>();		 
    m_FamilyListItemBGBoxCollider			     = m_FamilyListItemBGSpriteObj.GetComponent<BoxCollider>();			 
    m_FamilyRegListItemBGBoxCollider				 = m_FamilyRegListItemBGSpriteObj.GetComponent<BoxCollider>();	 


    // Keeps the rows' panel one depth above the popup's panel so they draw over it.
    m_ItemPanel.depth = m_FamilyPopupPanel.depth + 1;

    // The templates stay inactive, which lets ClearListItem keep them while it destroys the active
    // clones.
    m_FamilyListItemUIObj.SetActive(false);
    m_FamilyRegListItemUIObj.SetActive(false);
  }

  void InitScripts()
  {
    // Each button sends the named message to this object, so these strings must match the handler
    // method names below.
    GL.Inst.InstallButtonMsg(m_FamilyReqBtnObj, gameObject, "OnFamilyRegClick");
    GL.Inst.InstallButtonMsg(m_FamilyDeleteBtnObj, gameObject, "OnFamilyDeleteClick");
    GL.Inst.InstallButtonMsg(m_FamilyMsgBtnObj, gameObject, "OnFamilyMsgClick");

    GL.Inst.InstallButtonMsg(m_PrevBtnObj, gameObject, "OnPrevClick");
    GL.Inst.InstallButtonMsg(m_NextBtnObj, gameObject, "OnNextClick");
    GL.Inst.InstallButtonMsg(m_PrevEndBtnObj, gameObject, "OnPrevEndClick");
    GL.Inst.InstallButtonMsg(m_NextEndBtnObj, gameObject, "OnNextEndClick");
  }

  /// <summary>
  /// Sets the clip width to the screen width less 110 and centers it at half that width, so its
  /// left edge sits at the panel origin. For a 1280-wide screen, z is 1170 and x is 585. The title
  /// and row components later take this z as their stretch width.
  /// </summary>
  void DoStretch()
  {
    float ScreenSizeX = GL.Inst.UICameraScreenSize.x;

    Vector4 BaseClipRegion = m_ItemPanel.baseClipRegion;
    BaseClipRegion.z = (ScreenSizeX - 110);
    BaseClipRegion.x = BaseClipRegion.z / 2;
    m_ItemPanel.baseClipRegion = BaseClipRegion;

    GL.Inst.StretchUIWidget(m_BGSprite, ScreenSizeX - 40);
    GL.Inst.StretchUIWidget(m_MessageBGSprite, ScreenSizeX - 60);
    GL.Inst.StretchUIWidget(m_MessageLabel, ScreenSizeX - 100);
  }

  /// <summary>
  /// Sets only the labels that never change; the request button label carries counts and is set in
  /// SetUpdateUIData.
  /// </summary>
  void SetUIData()
  {
    m_FamilyDeleteBtnLabel.text	= GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyDelete);
    m_FamilyMsgBtnLabel.text	= GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyMessage); 
  }

  /// <summary>
  /// Both list callbacks call this before rebuilding rows, so the buff and count labels follow
  /// every reload.
  /// </summary>
  void SetUpdateUIData()
  {
    m_BuffIncResRateLabel.text	= string.Format("{0}%", m_UserInfoData.GetFamilyBuffIncResRate);
    // The localized request label is a format string: {0} receives the current request count and
    // {1} the maximum.
    m_FamilyReqBtnLabel.text	= string.Format(GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyReg),m_UserInfoData.CurrFamilyReqCount.ToString(), m_UserInfoData.CurrFamilyMaxCount.ToString());

    // The green count adds the floored FamilyLineCount item usage, the same number of extra rows
    // SetFamilyListItem appends on the last page. For example, green 3 with a usage of 2.0 shows
    // 5.
    m_BuffGreenLightLabel.text  = (m_UserInfoData.GetSignalLightData(SignalLightType.Green) + (int)Math.Floor(m_UserInfoData.CurrTerritoryData.GetItemUsingCount(ShopItemType.FamilyLineCount))).ToString();
    m_BuffOrangeLightLabel.text		= m_UserInfoData.GetSignalLightData(SignalLightType.Orange).ToString();
    m_BuffRedLightLabel.text		= m_UserInfoData.GetSignalLightData(SignalLightType.Red).ToString();
  }

  /// <summary>
  /// Destroys the rows of the item panel (the hidden templates are inactive, so GL.DestroyChildren
  /// keeps them), then hides all list parts before the caller rebuilds them.
  /// </summary>
  void ClearListItem()
  {
    GL.Inst.DestroyChildren(m_ItemPanelObj.transform);

    // Clearing this keeps the delete selection from seeing rows of the old page.
    m_FamilyListItemUIList.Clear();

    m_BGSpriteObj.SetActive(false);
    m_FamilyListItemTitleUIObj.SetActive(false);
    m_FamilyRegListItemTitleUIObj.SetActive(false);
    m_ScrollBarUIObj.SetActive(false);
    m_ItemPanelObj.SetActive(false);
    m_MessageUIObj.SetActive(false);
  }

  /// <summary>
  /// Each paging handler plays the click sound. It then either moves m_CurrPageIndex and reloads
  /// the active tab through RequestList, or shows a no-more-pages message when already at that end.
  /// </summary>
  void OnPrevClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

    if (m_CurrPageIndex > 0)
    {
      m_CurrPageIndex--;
      RequestList();
    }
    else
    {
      GL.Inst.ShowInstantMessage(MessageStringType.NoInfoPrevMessage);
    }
  }

  void OnNextClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

    // With 23 entries at 10 per page there are 3 pages, so Next stops at index 2.
    long TotalPageCount = GetTotalPageCount();

    if (m_CurrPageIndex < TotalPageCount - 1)
    {
      m_CurrPageIndex++;
      RequestList();
    }
    else
    {
      GL.Inst.ShowInstantMessage(MessageStringType.NoInfoNextMessage);
    }
  }

  void OnPrevEndClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

    if (m_CurrPageIndex != 0)
    {
      m_CurrPageIndex = 0;
      RequestList();
    }
    else
    {
      GL.Inst.ShowInstantMessage(MessageStringType.NoInfoPrevMessage);
    }
  }

  void OnNextEndClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

    int TotalPageCount = GetTotalPageCount();

    // The TotalPageCount > 0 test stops an empty list from setting the page to -1.
    if (TotalPageCount > 0 && m_CurrPageIndex != (TotalPageCount - 1))
    {
      m_CurrPageIndex = TotalPageCount - 1;
      RequestList();
    }
    else
    {
      GL.Inst.ShowInstantMessage(MessageStringType.NoInfoNextMessage);
    }
  }

  /// <summary>
  /// Rounds up so a partial last page counts: 23 entries at 10 per page give ceil(2.3) = 3. It
  /// relies on m_CountPerPage from the last callback.
  /// </summary>
  int GetTotalPageCount()
  {
    return (int)Math.Ceiling(((double)m_TotalFamilyCount) / m_CountPerPage);
  }

  void RequestList()
  {
    // Reads the tab from the owning popup, because this class's ActiveTab can only be written.
    switch (m_FamilyPopup.ActiveTab)
    {
      case FamilyType.FamilyList:
        RequestFamilyList();
        break;
      case FamilyType.FamilyRegister:
        RequestFamilyReqList();
        break;
    }
  }

  void RequestFamilyList()
  {
    GL.Inst.ShowLoadingPopup();
    GL.Inst.HttpNetMgr.FamilyMgrList(m_CurrPageIndex, RequestFamilyListCallBack);
  }

  void RequestFamilyReqList()
  {
    GL.Inst.ShowLoadingPopup();
    GL.Inst.HttpNetMgr.FamilyMgrReqList(m_CurrPageIndex, RequestFamilyReqListCallBack);
  }

  void RequestFamilyListCallBack(CommonCBData cbData)
  {
    // A failed check returns at once; ErrorAlertCallBack is what the check receives for that case,
    // and it closes the whole popup.
    if (GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == false)
      return;

    GL.Inst.HideLoadingPopup();
    FamilyMgrListCBData fmlCBData = cbData as FamilyMgrListCBData;
    m_CountPerPage			= fmlCBData.CountPerPage;
    m_TotalFamilyCount		= fmlCBData.FamilyCount;

    // On first load, an empty family list sends the popup to the register tab instead of showing
    // the empty message. m_IsFirstLoad is cleared only here and in the register callback, so a
    // non-empty first family list leaves it set.
    if (m_TotalFamilyCount == 0 && m_IsFirstLoad == true)
    {
      m_IsFirstLoad = false;
      m_FamilyPopup.ActiveTab = FamilyType.FamilyRegister;
      return;
    }

    SetUpdateUIData();

    // Labels are refreshed first; ClearListItem then hides every list part, so the builder shows
    // only what applies.
    ClearListItem();

    SetFamilyListItem();
  }

  void RequestFamilyReqListCallBack(CommonCBData cbData)
  {
    if (GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == false)
      return;

    GL.Inst.HideLoadingPopup();
    FamilyMgrReqListCBData fmrlCBData = cbData as FamilyMgrReqListCBData;
    m_CountPerPage = fmrlCBData.CountPerPage;
    m_TotalFamilyCount = fmrlCBData.FamilyRequestCount;

    // Any register list response ends first-load handling, so later empty family lists show the
    // message instead of switching tabs.
    m_IsFirstLoad = false;

    SetUpdateUIData();

    ClearListItem();

    SetFamilyReqListItem();

  }

  /// <summary>
  /// Used for failed list requests: it hides the loading popup and closes the family popup.
  /// </summary>
  void ErrorAlertCallBack(bool ok)
  {
    GL.Inst.HideLoadingPopup();
    m_FamilyPopup.ClosePopup();
  }

  /// <summary>
  /// Picks the no-entries message for the popup's active tab; any other tab leaves
  /// MessageStringType.None.
  /// </summary>
  void ShowMessageUI()
  {
    MessageStringType MessageType = MessageStringType.None;

    switch (m_FamilyPopup.ActiveTab)
    {
      case FamilyType.FamilyList:
        MessageType = MessageStringType.NoInfoFamilyList;
        break;
      case FamilyType.FamilyRegister:
        MessageType = MessageStringType.NoInfoFamilyRegList;
        break;
    }

    m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(MessageType);
    m_MessageUIObj.SetActive(true);
  }

  void SetFamilyListItem()
  {
    List<FamilyData.FamilyMgrData> ResultDataList = m_UserInfoData.GetFamilyMgrDataList();
    // Only the last page gets placeholder entries, one per whole FamilyLineCount use and numbered
    // from 1, so a usage of 2.7 adds entries 1 and 2. With a total of 0 the page count is 0, and
    // index 0 never equals -1, so none are added.
    if (m_CurrPageIndex == (GetTotalPageCount() - 1))
    {
      int nFamilyLine = (int)Math.Floor(m_UserInfoData.CurrTerritoryData.GetItemUsingCount(ShopItemType.FamilyLineCount));
      for (int FamilyLine = 0; FamilyLine < nFamilyLine; FamilyLine++)
      {
        ResultDataList.Add(new FamilyData.FamilyMgrData(FamilyLine + 1));
      }
    }
    int FamilyListItemCount = ResultDataList.Count;

    // The message button appears only when at least one row is shown, real or placeholder.
    m_FamilyMsgBtnObj.SetActive(FamilyListItemCount > 0);

    if (FamilyListItemCount <= 0)
    {
      ShowMessageUI();
      return;
    }

    // Sorting happens after the placeholders are added, so they are ordered along with the real
    // entries.
    ResultDataList.Sort();

    m_ScrollBarUIObj.SetActive(true);
    m_ItemPanelObj.SetActive(true);
    m_BGSpriteObj.SetActive(true);

    // The title component is added only on the first build. The object is deactivated first, so
    // the width is set before Unity runs the component's Awake on activation.
    FamilyListItemTitleUI FLiTUI = m_FamilyListItemTitleUIObj.GetComponent<FamilyListItemTitleUI>();
    if (FLiTUI == null)
    {
      m_FamilyListItemTitleUIObj.SetActive(false);
      FLiTUI = m_FamilyListItemTitleUIObj.AddComponent<FamilyListItemTitleUI>();
      FLiTUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
    }

    m_FamilyListItemTitleUIObj.SetActive(true);

    GameObject NewFamilyListItemUIObj   = null;

    Vector3 NewPos = Vector3.zero;

    FamilyListItemUI FLiUI = null;

    // This is the full row step: the background's y scale times its collider
    // height. Row i sits i steps below the template.
    float FamilyListItemBGSpriteObjHeight = m_FamilyListItemBGSpriteObj.transform.localScale.y * m_FamilyListItemBGBoxCollider.size.y;

    // With a y scale of 1 and a collider height of 80, rows sit at the template's y, then y-80,
    // y-160 and so on.
    for (int i = 0; i < FamilyListItemCount; i++)
    {
      // Each clone goes under the template's parent and stays inactive until its component's
      // fields are set, so the component already has them when it wakes.
      NewFamilyListItemUIObj = UnityEngine.Object.Instantiate(m_FamilyListItemUIObj);

      NewFamilyListItemUIObj.transform.parent = m_FamilyListItemUIObj.transform.parent;

      NewFamilyListItemUIObj.SetActive(false);

      NewPos = m_FamilyListItemUIObj.transform.localPosition;
      NewPos.y -= (FamilyListItemBGSpriteObjHeight * i);
      NewFamilyListItemUIObj.transform.localPosition = NewPos;

      FLiUI = NewFamilyListItemUIObj.AddComponent<FamilyListItemUI>();
      FLiUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;

      FLiUI.m_FamilyData = ResultDataList[i];
      FLiUI.m_LightDataList       = m_LightDataList;
      NewFamilyListItemUIObj.SetActive(true);

      m_FamilyListItemUIList.Add(FLiUI);

    }

    // Rebuilding changes the content, so the scroll view is moved back to its start.
    m_ItemDraggablePanel.ResetPosition();

  }

  /// <summary>
  /// Builds rows the same way as SetFamilyListItem, but for request entries: there are no
  /// placeholders, the message button is left alone, and the rows are not kept in
  /// m_FamilyListItemUIList.
  /// </summary>
  void SetFamilyReqListItem()
  {
    List<FamilyData.FamilyMgrReqData> ResultDataList = m_UserInfoData.GetFamilyMgrReqDataList();
    int FamilyReqListItemCount = ResultDataList.Count;

    if (FamilyReqListItemCount <= 0)
    {
      ShowMessageUI();
      return;
    }

    ResultDataList.Sort();

    m_ScrollBarUIObj.SetActive(true);
    m_ItemPanelObj.SetActive(true);
    m_BGSpriteObj.SetActive(true);

    FamilyRegItemTitleUI FLiTUI = m_FamilyRegListItemTitleUIObj.GetComponent<FamilyRegItemTitleUI>();
    if (FLiTUI == null)
    {
      m_FamilyRegListItemTitleUIObj.SetActive(false);
      FLiTUI = m_FamilyRegListItemTitleUIObj.AddComponent<FamilyRegItemTitleUI>();
      FLiTUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
    }

    m_FamilyRegListItemTitleUIObj.SetActive(true);

    GameObject NewFamilyReqListItemUIObj = null;

    Vector3 NewPos = Vector3.zero;

    FamilyRegItemUI FRUI = null;

    float FamilyListItemBGSpriteObjHeight = m_FamilyRegListItemBGSpriteObj.transform.localScale.y * m_FamilyRegListItemBGBoxCollider.size.y;

    for (int i = 0; i < FamilyReqListItemCount; i++)
    {
      NewFamilyReqListItemUIObj = UnityEngine.Object.Instantiate(m_FamilyRegListItemUIObj);

      NewFamilyReqListItemUIObj.transform.parent = m_FamilyRegListItemUIObj.transform.parent;

      NewFamilyReqListItemUIObj.SetActive(false);

      NewPos = m_FamilyRegListItemUIObj.transform.localPosition;
      NewPos.y -= (FamilyListItemBGSpriteObjHeight * i);
      NewFamilyReqListItemUIObj.transform.localPosition = NewPos;

      FRUI = NewFamilyReqListItemUIObj.AddComponent<FamilyRegItemUI>();
      // Each request row gets a reference back to this component.
      FRUI.m_FamilyPopupContentsUI = this;
      FRUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;

      FRUI.m_FamilyReqData = ResultDataList[i];
      NewFamilyReqListItemUIObj.SetActive(true);

    }

    m_ItemDraggablePanel.ResetPosition();

  }

  /// <summary>
  /// Sets the popup's IsDataChange flag from isReload, then reloads the request list at the current
  /// page.
  /// </summary>
  public void RemoveFamilyMgrReqData(long familyID, bool isReload)
  {
    m_FamilyPopup.IsDataChange = isReload;
    RequestFamilyReqList();
  }

  /// <summary>
  /// Collects the UserID of every selected family row. With none selected nothing happens;
  /// otherwise a confirm popup sends one delete request for the whole list on OK.
  /// </summary>
  void OnFamilyDeleteClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

    List<long> FamilyIDList = new List<long>();

    foreach (FamilyListItemUI FLiUI in m_FamilyListItemUIList)
    {
      if (FLiUI.Selected == true)
      {
        FamilyIDList.Add(FLiUI.m_FamilyData.UserID);
      }
    }

    if (FamilyIDList.Count > 0)
    {
      GL.Inst.ShowConfirmPopup(MessageStringType.FamilyDeleteTitle, MessageStringType.FamilyDeleteMessage, delegate(bool isOK)
      {
        if (isOK == false)
          return;

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.FamilyDelete(FamilyIDList, FamilyDeleteCallBack);
      }
      );
    }
  }

  void FamilyDeleteCallBack(CommonCBData cbData)
  {
    // This check gets no error callback, unlike the list callbacks, so ErrorAlertCallBack does not
    // run on failure here.
    if (GL.Inst.CheckNTCommonCBData(cbData) == false)
      return;

    GL.Inst.HideLoadingPopup();

    FamilyDeleteCBData FDCBData = cbData as FamilyDeleteCBData;

    // Code 0 means deleted: the popup is flagged as changed and the family list reloads at the
    // current page. Code 1 shows an alert, and other codes do nothing.
    switch (FDCBData.DeleteResCode)
    {
      case 0:
        m_FamilyPopup.IsDataChange = true;
        RequestFamilyList();

        break;
      case 1:
        GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.NoInfoFamilyMessage);

        break;

    }
  }

  void OnFamilyRegClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

    // Checks IsCanFamilyReq locally before opening the name input.
    if (m_UserInfoData.IsCanFamilyReq == false)
    {
      GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.MaxReqFamilyMessage);
      return;
    }

    FamilyRegPopup FRP = GL.Inst.PopupMgr.ShowPopup<FamilyRegPopup>();
    FRP.PopupType			= PopupType.FamilyRegPopup; 
    FRP.PopupTitle			= ButtonStringType.FamilyRegTitle;

    // The typed name is held to the nickname length range from ManageInfoData.
    FRP.MinCharCount		= m_ManageInfoData.MinCharNickName;
    FRP.MaxCharCount		= m_ManageInfoData.MaxCharNickName;

    FRP.FilterText			= string.Empty; 
    FRP.DefaultValue		= string.Empty; 

    FRP.InputEndingCallBack	= OnFamilyRegClickCallBack;

  }

  void OnFamilyRegClickCallBack(bool isOK, string familyName)
  {
    if (isOK == false)
      return;

    // An exact, case-sensitive match with the user's own nickname is refused locally; response
    // code 5 shows the same message.
    if (familyName == m_UserInfoData.NickName)
    {
      GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.NotReqMySelfFamilyMessage);
      return ;
    }

    GL.Inst.ShowLoadingPopup();
    GL.Inst.HttpNetMgr.FamilyRequest(familyName, FamilyRequestCallBack);
  }

  void FamilyRequestCallBack(CommonCBData cbData)
  {
    if (GL.Inst.CheckNTCommonCBData(cbData) == false)
      return;

    GL.Inst.HideLoadingPopup();
    FamilyRequestCBData FRCBData = cbData as FamilyRequestCBData;

    // Only code 0 reloads the request list; codes 1 to 5 each show an alert, and any other code
    // does nothing.
    switch (FRCBData.RequestResCode)
    {
      case 0:
        RequestFamilyReqList();

        break;
      case 1:
        GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.UnknowFamilyMessage);
        break;
      case 2:
        GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.MaxReqFamilyMessage);
        break;
      case 3:
        GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.AlreadyFamilyMessage);
        break;
      case 4:
        GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.AlreadyReqFamilyMessage);
        break;
      case 5:
        GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.NotReqMySelfFamilyMessage);
        break;



    }

  }

  /// <summary>
  /// Opens the message list popup aimed at the family, on its write tab.
  /// </summary>
  void OnFamilyMsgClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

    MessageListPopup MLP = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
    MLP.MessageTarget = MessageTarget.Family;
    MLP.ActiveTab = MessageListType.Write;
  }
}
