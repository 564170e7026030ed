//////////////////////////////////////////////////
// Des : 길드 팝업 컨텐츠 UI
/////////////////////////////////////////////////

using UnityEngine;
using System;

[AddComponentMenu( "Project/Popup/GuildListPopup/GuildListPopupContentsUI" )]
public class GuildListPopupContentsUI : MonoBehaviour
{
  /// <summary>
  /// Owning popup. ResetGuildInfo and ShowMessageUI read or set its ActiveTab, and the callbacks
  /// call RebuildTab or ClosePopup on it, so it must be assigned before any request finishes.
  /// </summary>
  public GuildListPopup m_GuildPopup = null;
  /// <summary>
  /// Base depth for every list panel here. FindGameObjects reads it, so it must be assigned before
  /// Start runs.
  /// </summary>
  public UIPanel m_GuildPopupPanel = null;

  // Data
  public UserInfoData m_UserInfoData = null;
  /// <summary>
  /// Shared guild data. The list builders read its guild, search, invite and member lists and
  /// MyGuild, and the same instance is handed to each spawned row.
  /// </summary>
  public GuildData m_GuildData = null;
  /// <summary>
  /// Code table that supplies the status rows, the manage rows by authority, and the name length
  /// limits for the search input.
  /// </summary>
  public GuildData.GuildCodeData m_GuildCodeData = null;

  // GameObject
  private GameObject m_GuildListUIObj = null;
  /// <summary>
  /// FindGameObjects resolves the scene references below by path. Each list has a container, an
  /// item panel, a hidden row template, and a BGSprite under the template whose collider gives the
  /// row height.
  /// </summary>
  private GameObject m_GuildBGSpriteObj = null;
  private GameObject m_GuildItemPanelObj = null;
  private GameObject m_GuildItemSrcObj = null;
  private GameObject m_GuildItemBGSpriteObj = null;
  private GameObject m_GuildScrollBarUIObj = null;
  private GameObject m_GuildItemTitleUIObj = null;

  /// <summary>
  /// The invite list mirrors the guild list layout and uses the same child names under its own
  /// container.
  /// </summary>
  private GameObject m_GuildInviteListUIObj = null;
  private GameObject m_GuildInviteBGSpriteObj = null;
  private GameObject m_GuildInviteItemPanelObj = null;
  private GameObject m_GuildInviteItemSrcObj = null;
  private GameObject m_GuildInviteItemBGSpriteObj = null;
  private GameObject m_GuildInviteScrollBarUIObj = null;
  private GameObject m_GuildInviteItemTitleUIObj = null;

  /// <summary>
  /// Parent for the common guild info UI; m_GuildInfoUIObj is the object created under it.
  /// </summary>
  private GameObject m_GuildInfoUIParentObj = null;
  private GameObject m_GuildInfoUIObj = null;

  private GameObject m_MemberListUIObj = null;
  private GameObject m_MemberBGSpriteObj = null;
  private GameObject m_MemberItemPanelObj = null;
  private GameObject m_MemberItemSrcObj = null;
  private GameObject m_MemberItemBGSpriteObj = null;
  private GameObject m_MemberScrollBarUIObj = null;
  private GameObject m_MemberItemTitleUIObj = null;

  /// <summary>
  /// The status and manage lists have no title row or background sprite, only a panel, a template
  /// and a scroll bar.
  /// </summary>
  private GameObject m_GuildStatusUIObj = null;
  private GameObject m_GuildStatusItemPanelObj = null;
  private GameObject m_GuildStatusItemSrcObj = null;
  private GameObject m_GuildStatusItemBGSpriteObj = null;
  private GameObject m_GuildStatusScrollBarUIObj = null;

  private GameObject m_GuildMngUIObj = null;
  private GameObject m_GuildMngItemPanelObj = null;
  private GameObject m_GuildMngItemSrcObj = null;
  private GameObject m_GuildMngItemBGSpriteObj = null;
  private GameObject m_GuildMngScrollBarUIObj = null;

  /// <summary>
  /// Message area shown in place of a list when that list has nothing to draw.
  /// </summary>
  private GameObject m_MessageUIObj = null;
  private GameObject m_MessageBGSpriteObj = null;
  private GameObject m_MessageLabelObj = null;

  /// <summary>
  /// Bottom-right buttons: paging, create and search for the guild list, and the all-message button
  /// for the member list.
  /// </summary>
  private GameObject m_GuildListButtonUIObj = null;
  private GameObject m_PagingButtonUIObj = null;
  private GameObject m_PrevBtnObj = null;
  private GameObject m_NextBtnObj = null;
  private GameObject m_PrevEndBtnObj = null;
  private GameObject m_NextEndBtnObj = null;
  private GameObject m_CreateBtnObj = null;
  private GameObject m_CreateBtnLabelObj = null;
  private GameObject m_SearchBtnObj = null;
  private GameObject m_SearchBtnLabelObj = null;
  private GameObject m_SearchEndBtnObj = null;
  private GameObject m_SearchEndBtnLabelObj = null;
  private GameObject m_MemberListButtonUIObj = null;
  private GameObject m_AllMessageBtnObj = null;
  private GameObject m_AllMessageBtnLabelObj = null;

  // UI Component
  private UISprite m_GuildBGSprite = null;
  /// <summary>
  /// Components cached from the objects above. Each item panel's clip width sets its row width, and
  /// each template's BoxCollider sets its row height.
  /// </summary>
  private UIPanel m_GuildItemPanel = null;
  private UIScrollView m_GuildItemDraggablePanel = null;
  private BoxCollider m_GuildItemBGBoxCollider = null;

  private UISprite m_GuildInviteBGSprite = null;
  private UIPanel m_GuildInviteItemPanel = null;
  private UIScrollView m_GuildInviteItemDraggablePanel = null;
  private BoxCollider m_GuildInviteItemBGBoxCollider = null;

  private UISprite m_MemberBGSprite = null;
  private UIPanel m_MemberItemPanel = null;
  private UIScrollView m_MemberItemDraggablePanel = null;
  private BoxCollider m_MemberItemBGBoxCollider = null;

  private UIPanel m_GuildStatusItemPanel = null;
  private UIScrollView m_GuildStatusItemDraggablePanel = null;
  private BoxCollider m_GuildStatusItemBGBoxCollider = null;

  private UIPanel m_GuildMngItemPanel = null;
  private UIScrollView m_GuildMngItemDraggablePanel = null;
  private BoxCollider m_GuildMngItemBGBoxCollider = null;

  private UISprite m_MessageBGSprite = null;
  private UILabel m_MessageLabel = null;
  private UILabel m_CreateBtnLabel = null;
  private UILabel m_SearchBtnLabel = null;
  private UILabel m_SearchEndBtnLabel = null;
  private UILabel m_AllMessageBtnLabel = null;

  // Member Variable
  private bool m_IsGuildMemberLoaded = false;
  /// <summary>
  /// Cache flags. While true, RequestGuildMember and RequestGuildInvite redraw from m_GuildData
  /// without a request. The reset and refresh methods set them back to false.
  /// </summary>
  private bool m_IsGuildInviteLoaded = false;

  /// <summary>
  /// When true and the drawn page holds the player's guild, SetGuildListItem scrolls to that row
  /// and clears the flag.
  /// </summary>
  private bool m_IsFindingMyGuildItem = false;

  /// <summary>
  /// Zero-based guild list page sent with each list request.
  /// </summary>
  private long m_CurrPageIndex = 0;
  /// <summary>
  /// Rows per page and total count. The list, member and invite callbacks each overwrite both, so
  /// the paging buttons work from whichever response came last.
  /// </summary>
  private int m_CountPerPage = 0;
  private long m_TotalGuildCount = 0;

  /// <summary>
  /// Info component added to m_GuildInfoUIObj by SetGuildInfoUI; it stays null until then.
  /// </summary>
  private GuildInfoUI m_GuildInfoUI = null;

//------------------------------------------------
// 시작
//------------------------------------------------
  private void Start()
  {
    // The order matters, because InitScripts, DoStretch and SetUIData all use the references that
    // FindGameObjects caches. Once setup is done, the request for the player's guild info decides
    // which tabs the popup builds.
    ClearData();
    FindGameObjects();
    InitScripts();
    DoStretch();
    SetUIData();

    // The loading popup stays up until MyGuildInfoCallBack hides it, or until
    // GuildBuildingListCallBack does when the player has a guild.
    GL.Inst.ShowLoadingPopup();
    GL.Inst.HttpNetMgr.MyGuildInfo( MyGuildInfoCallBack );
  }

//------------------------------------------------
// 데이터 초기화
//------------------------------------------------
  private void ClearData()
  {
    // Resets the flags and paging, so the first guild list request asks for page 0.
    m_IsGuildMemberLoaded = false;
    m_IsGuildInviteLoaded = false;
    m_IsFindingMyGuildItem = false;
    m_CurrPageIndex = 0;
    m_CountPerPage = 0;
    m_TotalGuildCount = 0;
  }

  //------------------------------------------------
// 탭 변경
//------------------------------------------------
  public GLEnum.GuildListType ActiveTab
  {
    // Write-only setter. Every switch first clears all lists and hides all containers, so only the
    // chosen tab's content shows. The list, invite and member tabs wait on a request or a cache.
    // The info, status and manage tabs build at once from loaded data. Any value not listed leaves
    // everything hidden.
    set
    {
      ClearListItem();

      switch( value )
      {
        case GLEnum.GuildListType.GuildList:      // 길드 리스트
          RequestGuildList();
          break;
        case GLEnum.GuildListType.GuildInvite:    // 받은 초대
          RequestGuildInvite();
          break;
        case GLEnum.GuildListType.GuildInfo:      // 내 길드 정보
          SetGuildInfoUI();
          break;
        case GLEnum.GuildListType.GuildMember:    // 길드원 리스트
          RequestGuildMember();
          break;
        case GLEnum.GuildListType.GuildStatus:    // 길드 현황
          SetGuildStatusUI();
          break;
        case GLEnum.GuildListType.GuildManage:    // 길드 관리
          SetGuildManageUI();
          break;
      }
    }
  }

//------------------------------------------------
// 길드 생성 후 길드 정보 재구성
//------------------------------------------------
  public void GuildCreateGuildInfo()
  {
    // Clears the caches so the new guild's members and invites are fetched again. It then re-reads
    // guild info, and CreateMyGuildInfoCallBack follows with the building list or a tab rebuild.
    m_IsGuildMemberLoaded = false;
    m_IsGuildInviteLoaded = false;
    m_IsFindingMyGuildItem = false;

    GL.Inst.ShowLoadingPopup();
    GL.Inst.HttpNetMgr.MyGuildInfo( CreateMyGuildInfoCallBack );
  }

//------------------------------------------------
// 전체 길드 정보 재요청
//------------------------------------------------
  public void ResetGuildInfo( bool isAllReload )
  {
    // Clearing both flags forces the next member or invite view to request fresh data.
    m_IsGuildMemberLoaded = false;
    m_IsGuildInviteLoaded = false;
    m_IsFindingMyGuildItem = false;
    
    // When true, it refetches guild info and rebuilds the tabs through MyGuildInfoCallBack. When
    // false, it only asks the popup to switch to the invite tab, which now misses the cache.
    if( isAllReload )
    {
      GL.Inst.ShowLoadingPopup();
      GL.Inst.HttpNetMgr.MyGuildInfo( MyGuildInfoCallBack );
    }
    else
    {
      m_GuildPopup.ActiveTab = GLEnum.GuildListType.GuildInvite;
    } 
  }

//------------------------------------------------
// 길드 관리 UI 갱신
//------------------------------------------------
  public void UpdateGuildManageUI()
  {
    // Clears every list first, because SetGuildManageUI adds rows without removing the old ones.
    ClearListItem();
    SetGuildManageUI();
  }

//------------------------------------------------
// 길드정보 UI 갱신
//------------------------------------------------
  public void UpdateGuildInfoUI()
  {
    // Member data may have changed, so the member tab sends a new request the next time it opens.
    m_IsGuildMemberLoaded = false;

    // The call is skipped until SetGuildInfoUI has created the component.
    if( m_GuildInfoUI != null )
    {
      m_GuildInfoUI.UpdateUIData();
    }
  }

//------------------------------------------------
// 길드공지 UI 갱신
//------------------------------------------------
  public void UpdateGuildNoticeUI()
  {
    // Only the notice part of the info UI is refreshed; the rest keeps its data.
    if( m_GuildInfoUI != null )
    {
      m_GuildInfoUI.UpdateGuildInfoNoticeUI();
    }
  }

//------------------------------------------------
// 길드정보 UI 재생성
//------------------------------------------------
  public void ResetGuildInfoUI()
  {
    // Removes the info component so that the next SetGuildInfoUI adds a new one with the current
    // MyGuild data.
    m_GuildInfoUI = m_GuildInfoUIObj.GetComponent<GuildInfoUI>();
    if( m_GuildInfoUI != null )
    {
      Destroy( m_GuildInfoUI );
    }
  }
  
//------------------------------------------------
// 게임오브젝트 찾기
//------------------------------------------------
  private void FindGameObjects()
  {
    //-------------------------------------------
    m_GuildListUIObj = transform.Find( "Anchor_TL/Offset/GuildListUI" ).gameObject;
    // Every Find here expects the prefab hierarchy. A missing path throws at the .gameObject
    // access.
    m_GuildBGSpriteObj = m_GuildListUIObj.transform.Find( "BGSprite" ).gameObject;
    m_GuildItemPanelObj = m_GuildListUIObj.transform.Find( "ItemPanel" ).gameObject;
    m_GuildItemSrcObj = m_GuildItemPanelObj.transform.Find( "GuildItemUI" ).gameObject;
    m_GuildItemBGSpriteObj = m_GuildItemSrcObj.transform.Find( "BGSprite" ).gameObject;

    m_GuildScrollBarUIObj = transform.Find( "Anchor_TR/Offset/GuildListScrollBarUI" ).gameObject;
    m_GuildItemTitleUIObj = m_GuildListUIObj.transform.Find( "ItemTitle/GuildItemTitleUI" ).gameObject;
    //-------------------------------------------
    m_GuildInviteListUIObj = transform.Find( "Anchor_TL/Offset/GuildInviteListUI" ).gameObject;
    m_GuildInviteBGSpriteObj = m_GuildInviteListUIObj.transform.Find( "BGSprite" ).gameObject;
    m_GuildInviteItemPanelObj = m_GuildInviteListUIObj.transform.Find( "ItemPanel" ).gameObject;
    m_GuildInviteItemSrcObj = m_GuildInviteItemPanelObj.transform.Find( "GuildItemUI" ).gameObject;
    m_GuildInviteItemBGSpriteObj = m_GuildInviteItemSrcObj.transform.Find( "BGSprite" ).gameObject;

    // This is the same path as m_GuildScrollBarUIObj, so the guild and invite lists share one
    // scroll bar object.
    m_GuildInviteScrollBarUIObj = transform.Find( "Anchor_TR/Offset/GuildListScrollBarUI" ).gameObject;
    m_GuildInviteItemTitleUIObj = m_GuildInviteListUIObj.transform.Find( "ItemTitle/GuildItemTitleUI" ).gameObject;
    //-------------------------------------------
    m_GuildInfoUIParentObj = transform.Find( "Anchor_TL/Offset/GuildInfoUI" ).gameObject;
    // This object is created at runtime under its parent rather than found in the hierarchy.
    m_GuildInfoUIObj = GL.Inst.LoadCommonGuildInfoUI( m_GuildInfoUIParentObj );
    //-------------------------------------------
    m_MemberListUIObj = transform.Find( "Anchor_TL/Offset/MemberListUI" ).gameObject;
    m_MemberBGSpriteObj = m_MemberListUIObj.transform.Find( "BGSprite" ).gameObject;
    m_MemberItemPanelObj = m_MemberListUIObj.transform.Find( "ItemPanel" ).gameObject;
    m_MemberItemSrcObj = m_MemberItemPanelObj.transform.Find( "MemberItemUI" ).gameObject;
    m_MemberItemBGSpriteObj = m_MemberItemSrcObj.transform.Find( "BGSprite" ).gameObject;

    m_MemberScrollBarUIObj = transform.Find( "Anchor_TR/Offset/MemberListScrollBarUI" ).gameObject;
    m_MemberItemTitleUIObj = m_MemberListUIObj.transform.Find( "ItemTitle/MemberItemTitleUI" ).gameObject;
    //-------------------------------------------
    m_GuildStatusUIObj = transform.Find( "Anchor_TL/Offset/GuildStatusUI" ).gameObject;
    m_GuildStatusItemPanelObj = m_GuildStatusUIObj.transform.Find( "ItemPanel" ).gameObject;
    m_GuildStatusItemSrcObj = m_GuildStatusItemPanelObj.transform.Find( "StatusItemUI" ).gameObject;
    m_GuildStatusItemBGSpriteObj = m_GuildStatusItemSrcObj.transform.Find( "BGSprite" ).gameObject;

    m_GuildStatusScrollBarUIObj = transform.Find( "Anchor_TR/Offset/GuildStatusScrollBarUI" ).gameObject;
    //-------------------------------------------
    m_GuildMngUIObj = transform.Find( "Anchor_TL/Offset/GuildMngUI" ).gameObject;
    m_GuildMngItemPanelObj = m_GuildMngUIObj.transform.Find( "ItemPanel" ).gameObject;
    m_GuildMngItemSrcObj = m_GuildMngItemPanelObj.transform.Find( "MngItemUI" ).gameObject;
    m_GuildMngItemBGSpriteObj = m_GuildMngItemSrcObj.transform.Find( "BGSprite" ).gameObject;

    m_GuildMngScrollBarUIObj = transform.Find( "Anchor_TR/Offset/GuildManageScrollBarUI" ).gameObject;
    //-------------------------------------------
    m_MessageUIObj = transform.Find( "Anchor_TM/Offset/MessageUI" ).gameObject;
    m_MessageBGSpriteObj = m_MessageUIObj.transform.Find( "BGSprite" ).gameObject;
    m_MessageLabelObj = m_MessageUIObj.transform.Find( "LabelOffset/MessageLabel" ).gameObject;
    //-------------------------------------------
    m_GuildListButtonUIObj = transform.Find( "Anchor_TR/Offset/GuildListButtonUI" ).gameObject;
    // The paging, Create, Search and SearchEnd buttons all sit under one group. SetGuildListItem
    // shows or hides them one at a time.
    m_PagingButtonUIObj = m_GuildListButtonUIObj.transform.Find( "PagingButtonUI" ).gameObject;
    m_PrevBtnObj = m_PagingButtonUIObj.transform.Find( "Prev" ).gameObject;
    m_NextBtnObj = m_PagingButtonUIObj.transform.Find( "Next" ).gameObject;
    m_PrevEndBtnObj = m_PagingButtonUIObj.transform.Find( "PrevEnd" ).gameObject;
    m_NextEndBtnObj = m_PagingButtonUIObj.transform.Find( "NextEnd" ).gameObject;
    m_CreateBtnObj = m_GuildListButtonUIObj.transform.Find( "Create" ).gameObject;
    m_CreateBtnLabelObj = m_CreateBtnObj.transform.Find( "LabelOffset/BtnLabel" ).gameObject;
    m_SearchBtnObj = m_GuildListButtonUIObj.transform.Find( "Search" ).gameObject;
    m_SearchBtnLabelObj = m_SearchBtnObj.transform.Find( "LabelOffset/BtnLabel" ).gameObject;
    m_SearchEndBtnObj = m_GuildListButtonUIObj.transform.Find( "SearchEnd" ).gameObject;
    m_SearchEndBtnLabelObj = m_SearchEndBtnObj.transform.Find( "LabelOffset/BtnLabel" ).gameObject;
    //-------------------------------------------
    m_MemberListButtonUIObj = transform.Find( "Anchor_TR/Offset/MemberListButtonUI" ).gameObject;
    m_AllMessageBtnObj = m_MemberListButtonUIObj.transform.Find( "AllMessage" ).gameObject;
    m_AllMessageBtnLabelObj = m_AllMessageBtnObj.transform.Find( "LabelOffset/BtnLabel" ).gameObject;

    //-------------------------------------------
    // 컴포넌트 구하기
    //-------------------------------------------
    m_GuildBGSprite = m_GuildBGSpriteObj.GetComponent<UISprite>();
    // The panel and the scroll view share one object; ResetPosition on the scroll view returns a
    // rebuilt list to the top.
    m_GuildItemPanel = m_GuildItemPanelObj.GetComponent<UIPanel>();
    m_GuildItemDraggablePanel = m_GuildItemPanelObj.GetComponent<UIScrollView>();
    m_GuildItemBGBoxCollider = m_GuildItemBGSpriteObj.GetComponent<BoxCollider>();

    m_GuildInviteBGSprite = m_GuildInviteBGSpriteObj.GetComponent<UISprite>();
    m_GuildInviteItemPanel = m_GuildInviteItemPanelObj.GetComponent<UIPanel>();
    m_GuildInviteItemDraggablePanel = m_GuildInviteItemPanelObj.GetComponent<UIScrollView>();
    m_GuildInviteItemBGBoxCollider = m_GuildInviteItemBGSpriteObj.GetComponent<BoxCollider>();

    m_MemberBGSprite = m_MemberBGSpriteObj.GetComponent<UISprite>();
    m_MemberItemPanel = m_MemberItemPanelObj.GetComponent<UIPanel>();
    m_MemberItemDraggablePanel = m_MemberItemPanelObj.GetComponent<UIScrollView>();
    m_MemberItemBGBoxCollider = m_MemberItemBGSpriteObj.GetComponent<BoxCollider>();

    m_GuildStatusItemPanel = m_GuildStatusItemPanelObj.GetComponent<UIPanel>();
    m_GuildStatusItemDraggablePanel = m_GuildStatusItemPanelObj.GetComponent<UIScrollView>();
    m_GuildStatusItemBGBoxCollider = m_GuildStatusItemBGSpriteObj.GetComponent<BoxCollider>();

    m_GuildMngItemPanel = m_GuildMngItemPanelObj.GetComponent<UIPanel>();
    m_GuildMngItemDraggablePanel = m_GuildMngItemPanelObj.GetComponent<UIScrollView>();
    m_GuildMngItemBGBoxCollider = m_GuildMngItemBGSpriteObj.GetComponent<BoxCollider>();

    m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
    m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
    m_CreateBtnLabel = m_CreateBtnLabelObj.GetComponent<UILabel>();
    m_SearchBtnLabel = m_SearchBtnLabelObj.GetComponent<UILabel>();
    m_SearchEndBtnLabel = m_SearchEndBtnLabelObj.GetComponent<UILabel>();
    m_AllMessageBtnLabel = m_AllMessageBtnLabelObj.GetComponent<UILabel>();

    //-------------------------------------------
    // 초기화
    //-------------------------------------------
    m_GuildItemPanel.depth = m_GuildPopupPanel.depth + 1;
    // Templates stay hidden, and rows are cloned from them.
    m_GuildItemSrcObj.SetActive( false );

    m_GuildInviteItemPanel.depth = m_GuildPopupPanel.depth + 1;
    m_GuildInviteItemSrcObj.SetActive( false );

    m_MemberItemPanel.depth = m_GuildPopupPanel.depth + 3;
    m_MemberItemSrcObj.SetActive( false );

    m_GuildStatusItemPanel.depth = m_GuildPopupPanel.depth + 3;
    m_GuildStatusItemSrcObj.SetActive( false );

    m_GuildMngItemPanel.depth = m_GuildPopupPanel.depth + 3;
    m_GuildMngItemSrcObj.SetActive( false );

    // All containers, scroll bars and button groups start hidden until a tab is chosen.
    m_GuildListUIObj.SetActive( false );
    m_GuildInviteListUIObj.SetActive( false );
    m_GuildInfoUIObj.SetActive( false );
    m_MemberListUIObj.SetActive( false );
    m_GuildStatusUIObj.SetActive( false );
    m_GuildMngUIObj.SetActive( false );
    m_MessageUIObj.SetActive( false );

    m_GuildScrollBarUIObj.SetActive( false );
    m_GuildListButtonUIObj.SetActive( false );
    m_MemberScrollBarUIObj.SetActive( false );
    m_MemberListButtonUIObj.SetActive( false );
    m_GuildStatusScrollBarUIObj.SetActive( false );
    m_GuildMngScrollBarUIObj.SetActive( false );
  }

//------------------------------------------------
// 스크립트 초기화
//------------------------------------------------
  private void InitScripts()
  {
    // 이전
    GL.Inst.InstallButtonMsg( m_PrevBtnObj, gameObject, "OnPrevClick" );
    // 다음
    GL.Inst.InstallButtonMsg( m_NextBtnObj, gameObject, "OnNextClick" );
    // 처음으로
    GL.Inst.InstallButtonMsg( m_PrevEndBtnObj, gameObject, "OnPrevEndClick" );
    // 맨마지막으로
    GL.Inst.InstallButtonMsg( m_NextEndBtnObj, gameObject, "OnNextEndClick" );
    // 길드 생성
    GL.Inst.InstallButtonMsg( m_CreateBtnObj, gameObject, "OnCreateClick" );
   // 길드 검색
    GL.Inst.InstallButtonMsg( m_SearchBtnObj, gameObject, "OnSearchClick" );
    // 길드 검색 종료
    GL.Inst.InstallButtonMsg( m_SearchEndBtnObj, gameObject, "OnSearchEndClick" );
    // 모든 메세지 보기
    GL.Inst.InstallButtonMsg( m_AllMessageBtnObj, gameObject, "OnAllMessageClick" );
  }

//------------------------------------------------
// 스트레치 설정
//------------------------------------------------
  private void DoStretch()
  {
    // 길드 리스트
    float sWidth = GL.Inst.UICameraScreenSize.x;
    // A clip region holds center x, center y, width and height. Width is the screen width minus a
    // margin, and center x is half of that, so the region starts at x = 0. With sWidth 1280, width
    // is 1170 and center x is 585.
    Vector4 clipRegion = m_GuildItemPanel.baseClipRegion;
    clipRegion.z = sWidth - 110.0f;
    clipRegion.x = clipRegion.z / 2;
    m_GuildItemPanel.baseClipRegion = clipRegion;
    clipRegion = m_GuildInviteItemPanel.baseClipRegion;
    clipRegion.z = sWidth - 110.0f;
    clipRegion.x = clipRegion.z / 2;
    m_GuildInviteItemPanel.baseClipRegion = clipRegion;
    clipRegion = m_MemberItemPanel.baseClipRegion;
    clipRegion.z = sWidth - 110.0f;
    clipRegion.x = clipRegion.z / 2;
    m_MemberItemPanel.baseClipRegion = clipRegion;

    // 길드 현황
    clipRegion = m_GuildStatusItemPanel.baseClipRegion;
    // The status and manage panels use a 90 margin instead of 110.
    clipRegion.z = sWidth - 90.0f;
    clipRegion.x = clipRegion.z / 2;
    m_GuildStatusItemPanel.baseClipRegion = clipRegion;
    
    // 길드 관리
    clipRegion = m_GuildMngItemPanel.baseClipRegion;
    clipRegion.z = sWidth - 90.0f;
    clipRegion.x = clipRegion.z / 2;
    m_GuildMngItemPanel.baseClipRegion = clipRegion;

    // 배경 스트레치
    GL.Inst.StretchUIWidget( m_GuildBGSprite, sWidth - 40.0f );
    // The backgrounds and the message label stretch to the screen width minus fixed margins.
    GL.Inst.StretchUIWidget( m_GuildInviteBGSprite, sWidth - 40.0f );
    GL.Inst.StretchUIWidget( m_MemberBGSprite, sWidth - 40.0f );
    GL.Inst.StretchUIWidget( m_MessageBGSprite, sWidth - 60.0f );
    GL.Inst.StretchUIWidget( m_MessageLabel, sWidth - 100.0f );

    // 버튼 스트레치
    Vector3 pos = m_CreateBtnObj.transform.localPosition;
    // The buttons sit under a right anchor, so x is negative. With sWidth 1280, Create goes to
    // -940, Search to -1135, SearchEnd to -395 and AllMessage to -1085.
    pos.x = -( sWidth - 340.0f ); 
    m_CreateBtnObj.transform.localPosition = pos;
    pos = m_SearchBtnObj.transform.localPosition;
    pos.x = -( sWidth - 145.0f ); 
    m_SearchBtnObj.transform.localPosition = pos;
    pos = m_SearchEndBtnObj.transform.localPosition;
    pos.x = -( sWidth - 885.0f ); 
    m_SearchEndBtnObj.transform.localPosition = pos;
    pos = m_AllMessageBtnObj.transform.localPosition;
    pos.x = -( sWidth - 195.0f ); 
    m_AllMessageBtnObj.transform.localPosition = pos;
  }

//------------------------------------------------
// UI 데이터 설정
//------------------------------------------------
  private void SetUIData()
  {
    // The labels come from the localized button strings.
    m_CreateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.GuildCreate );
    m_SearchBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.GuildSearch );
    m_SearchEndBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.GuildSearchEnd );
    m_AllMessageBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.GuildAllMessage );
  }

//------------------------------------------------
// 리스트 데이터 초기화
//------------------------------------------------
  private void ClearListItem()
  {
    // Destroys the spawned rows in every item panel and hides all tab content, so each tab builder
    // starts from a blank state.
    GL.Inst.DestroyChildren( m_GuildItemPanelObj.transform );
    GL.Inst.DestroyChildren( m_GuildInviteItemPanelObj.transform );
    GL.Inst.DestroyChildren( m_MemberItemPanelObj.transform );
    GL.Inst.DestroyChildren( m_GuildStatusItemPanelObj.transform );
    GL.Inst.DestroyChildren( m_GuildMngItemPanelObj.transform );

    m_GuildListUIObj.SetActive( false );
    m_GuildScrollBarUIObj.SetActive( false );
    
    m_GuildInviteListUIObj.SetActive( false );
    m_GuildInviteScrollBarUIObj.SetActive( false );
    
    // The info UI is only hidden; its component and data stay until ResetGuildInfoUI.
    m_GuildInfoUIObj.SetActive( false );
    
    m_MemberListUIObj.SetActive( false );
    m_MemberScrollBarUIObj.SetActive( false );
    
    m_GuildStatusUIObj.SetActive( false );
    m_GuildStatusScrollBarUIObj.SetActive( false );
    
    m_GuildMngUIObj.SetActive( false );
    m_GuildMngScrollBarUIObj.SetActive( false );
    
    // The message area is hidden too, so an earlier empty-list message does not linger over a
    // filled list.
    m_MessageUIObj.SetActive( false );

    m_GuildListButtonUIObj.SetActive( false );
    m_MemberListButtonUIObj.SetActive( false );
  }

//------------------------------------------------
// 길드 리스트 세팅
//------------------------------------------------
  private void SetGuildListItem( bool isSearchList )
  {
    // Search results and the paged list are separate lists in m_GuildData, and the flag picks
    // which one to draw.
    var guildList = isSearchList ? m_GuildData.GetGuildSearchDataList() : m_GuildData.GetGuildListDataList();
    Vector3 tempPos = m_CreateBtnObj.transform.localPosition;

    // On a null or empty list, only the message shows, plus the Create button if the player has no
    // guild. Create moves to the hidden Search button's x so it takes that spot.
    if( guildList == null || guildList.Count <= 0 )
    {
      ShowMessageUI();
      // 검색, 생성 버튼
      m_GuildListButtonUIObj.SetActive( true );
      m_SearchEndBtnObj.SetActive( false );
      m_PagingButtonUIObj.SetActive( false );
      m_SearchBtnObj.SetActive( false );
      m_CreateBtnObj.SetActive( m_GuildData.MyGuild == null );

      tempPos.x = m_SearchBtnObj.transform.localPosition.x;
      m_CreateBtnObj.transform.localPosition = tempPos;
      return;
    }

    m_GuildListUIObj.SetActive( true );
    m_GuildScrollBarUIObj.SetActive( true );

    // 검색, 생성 버튼
    m_GuildListButtonUIObj.SetActive( true );
    // Search mode hides Search, Create and paging and shows SearchEnd. Normal mode does the
    // reverse, and Create appears only for a player with no guild.
    m_SearchBtnObj.SetActive( !isSearchList );
    m_CreateBtnObj.SetActive( m_GuildData.MyGuild == null && !isSearchList );

    // In the filled case, Create sits 200 units right of Search.
    tempPos.x = m_SearchBtnObj.transform.localPosition.x + 200.0f;
    m_CreateBtnObj.transform.localPosition = tempPos;
    m_SearchEndBtnObj.SetActive( isSearchList );
    m_PagingButtonUIObj.SetActive( !isSearchList );

    // 타이틀
    GuildListItemTitleUI guildTitle = m_GuildItemTitleUIObj.GetComponent<GuildListItemTitleUI>();
    if( guildTitle == null )
    {
      // The component is added while the object is inactive, so its width is set before its Awake
      // runs on activation.
      m_GuildItemTitleUIObj.SetActive( false );
      guildTitle = m_GuildItemTitleUIObj.AddComponent<GuildListItemTitleUI>();
      guildTitle.m_StretchXWidth = m_GuildItemPanel.baseClipRegion.z;
      m_GuildItemTitleUIObj.SetActive( true );
    }

    // 리스트
    GameObject go = null;
    Vector3 localPos = Vector3.zero;
    GuildListItemUI guildItem = null;
    GuildData.GuildListData findMyGuildData = null;
    // Row height is the template background's y scale times its collider height. With scale 1 and
    // height 80, row ii = 3 sits 240 below the template.
    float itemHeight = ( m_GuildItemBGSpriteObj.transform.localScale.y * m_GuildItemBGBoxCollider.size.y );
    for( int ii = 0, max = guildList.Count; ii < max; ++ii )
    {
      // Each clone stays inactive until its fields are set, for the same reason as the title.
      go = Instantiate( m_GuildItemSrcObj ) as GameObject;
      go.transform.parent = m_GuildItemSrcObj.transform.parent;
      go.SetActive( false );

      localPos = m_GuildItemSrcObj.transform.localPosition;
      localPos.y -= itemHeight * ii;
      go.transform.localPosition = localPos;

      guildItem = go.AddComponent<GuildListItemUI>();
      guildItem.m_ContentsUI = this;
      guildItem.m_StretchXWidth = m_GuildItemPanel.baseClipRegion.z;
      guildItem.m_UserInfoData = m_UserInfoData;
      guildItem.m_GuildData = m_GuildData;
      // Each row gets one list entry plus the shared data objects, and this contents UI for calls
      // back.
      guildItem.m_GuildListData = guildList[ ii ];
      guildItem.m_GuildCodeData = m_GuildCodeData;
      
      go.SetActive( true );

      // Remembers the row whose GuildID matches the player's guild. If several match, the last one
      // wins.
      if( m_GuildData.MyGuild != null )
      {
        if( guildList[ ii ].GuildID == m_GuildData.MyGuild.GuildID )
        {
          findMyGuildData = guildList[ ii ];
        }
      }
    }

    // Scrolls back to the top after the rebuild.
    m_GuildItemDraggablePanel.ResetPosition();
    
    // Only the first draw after the flag is set scrolls to the player's guild; the flag is cleared
    // before the jump.
    if( findMyGuildData != null && m_IsFindingMyGuildItem )
    {
      m_IsFindingMyGuildItem = false;
      FindMyGuildItem( findMyGuildData );
    }
  }

//------------------------------------------------
// 길드 초대 리스트 세팅
//------------------------------------------------
  private void SetGuildInviteListItem()
  {
    // A null invite list counts as empty.
    var inviteList = m_GuildData.GetGuildInviteDataList();
    int inviteListCount = ( inviteList != null ) ? inviteList.Count : 0; 
    
    // The invite tab never shows the guild list buttons.
    m_GuildListButtonUIObj.SetActive( false );

    if( inviteListCount <= 0 )
    {
      ShowMessageUI();
      return;
    }

    m_GuildInviteListUIObj.SetActive( true );
    m_GuildInviteScrollBarUIObj.SetActive( true );

    // 타이틀
    GuildInviteItemTitleUI guildTitle = m_GuildInviteItemTitleUIObj.GetComponent<GuildInviteItemTitleUI>();
    if( guildTitle == null )
    {
      m_GuildInviteItemTitleUIObj.SetActive( false );
      guildTitle = m_GuildInviteItemTitleUIObj.AddComponent<GuildInviteItemTitleUI>();
      guildTitle.m_StretchXWidth = m_GuildInviteItemPanel.baseClipRegion.z;
      m_GuildInviteItemTitleUIObj.SetActive( true );
    }

    // 리스트
    GameObject go = null;
    Vector3 localPos = Vector3.zero;
    GuildInviteItemUI guildItem = null;
    // The rows stack the same way as in the guild list, with the height taken from the invite
    // template.
    float itemHeight = ( m_GuildInviteItemBGSpriteObj.transform.localScale.y * m_GuildInviteItemBGBoxCollider.size.y );
    for( int ii = 0; ii < inviteListCount; ++ii )
    {
      go = Instantiate( m_GuildInviteItemSrcObj ) as GameObject;
      go.transform.parent = m_GuildInviteItemSrcObj.transform.parent;
      go.SetActive( false );

      localPos = m_GuildInviteItemSrcObj.transform.localPosition;
      localPos.y -= itemHeight * ii;
      go.transform.localPosition = localPos;

      guildItem = go.AddComponent<GuildInviteItemUI>();
      guildItem.m_ContentsUI = this;
      guildItem.m_StretchXWidth = m_GuildInviteItemPanel.baseClipRegion.z;
      guildItem.m_UserInfoData = m_UserInfoData;
      guildItem.m_GuildData = m_GuildData;
      guildItem.m_GuildInviteData = inviteList[ ii ];
      guildItem.m_GuildCodeData = m_GuildCodeData;
      
      go.SetActive( true );
    }

    m_GuildInviteItemDraggablePanel.ResetPosition();
  }

//------------------------------------------------
// 길드 현황 UI 세팅
//------------------------------------------------
  private void SetGuildStatusUI()
  {
    // The rows come from the code table, not from a server response, so this tab draws at once.
    var guildStatus = m_GuildCodeData.GetGuildStatusData();
    int count = guildStatus.Count;
    if( count <= 0 )
    {
      ShowMessageUI();
      return;
    }
    
    m_GuildStatusUIObj.SetActive( true );
    m_GuildStatusScrollBarUIObj.SetActive( true );

    GameObject go = null;
    Vector3 localPos = Vector3.zero;
    GuildStatusItemUI statusItem = null;
    float itemHeight = ( m_GuildStatusItemBGSpriteObj.transform.localScale.y * m_GuildStatusItemBGBoxCollider.size.y );
    for( int ii = 0; ii < count; ++ii )
    {
      go = Instantiate( m_GuildStatusItemSrcObj ) as GameObject;
      go.transform.parent = m_GuildStatusItemSrcObj.transform.parent;
      go.SetActive( false );

      localPos = m_GuildStatusItemSrcObj.transform.localPosition;
      localPos.y -= itemHeight * ii;
      go.transform.localPosition = localPos;

      // Status rows get no code data, only the status entry, the user data and the guild data.
      statusItem = go.AddComponent<GuildStatusItemUI>();
      statusItem.m_ContentsUI = this;
      statusItem.m_StretchXWidth = m_GuildStatusItemPanel.baseClipRegion.z;
      statusItem.m_GuildStatusData = guildStatus[ ii ];
      statusItem.m_UserInfoData = m_UserInfoData;
      statusItem.m_GuildData = m_GuildData;
      
      go.SetActive( true );
    }

    m_GuildStatusItemDraggablePanel.ResetPosition();
  }

//------------------------------------------------
// 길드 관리 UI 세팅
//------------------------------------------------
  private void SetGuildManageUI()
  {
    // This needs MyGuild to be set. The rows offered depend on the player's authority ID.
    var guildManage = m_GuildCodeData.GetGuildManageData( m_GuildData.MyGuild.AuthorityID );
    int count = guildManage.Count;
    if( count <= 0 )
    {
      ShowMessageUI();
      return;
    }
    
    m_GuildMngUIObj.SetActive( true );
    m_GuildMngScrollBarUIObj.SetActive( true );

    GameObject go = null;
    Vector3 localPos = Vector3.zero;
    GuildMngItemUI mngItem = null;
    float itemHeight = ( m_GuildMngItemBGSpriteObj.transform.localScale.y * m_GuildMngItemBGBoxCollider.size.y );
    for( int ii = 0; ii < count; ++ii )
    {
      go = Instantiate( m_GuildMngItemSrcObj ) as GameObject;
      go.transform.parent = m_GuildMngItemSrcObj.transform.parent;
      go.SetActive( false );

      localPos = m_GuildMngItemSrcObj.transform.localPosition;
      localPos.y -= itemHeight * ii;
      go.transform.localPosition = localPos;

      mngItem = go.AddComponent<GuildMngItemUI>();
      mngItem.m_ContentsUI = this;
      mngItem.m_StretchXWidth = m_GuildMngItemPanel.baseClipRegion.z;
      mngItem.m_GuildManageData = guildManage[ ii ];
      mngItem.m_UserInfoData = m_UserInfoData;
      mngItem.m_GuildData = m_GuildData;
      
      go.SetActive( true );
    }

    m_GuildMngItemDraggablePanel.ResetPosition();    
  }

//------------------------------------------------
// 길드 정보 UI 세팅
//------------------------------------------------
  private void SetGuildInfoUI()
  {
    // Without a guild, the tab stays blank and no message is shown.
    var myGuildData = m_GuildData.MyGuild;
    if( myGuildData == null )
    {
      return;
    }

    m_GuildInfoUIObj.SetActive( true );

    // The component is built once. Later calls reuse it and its data until ResetGuildInfoUI
    // destroys it.
    m_GuildInfoUI = m_GuildInfoUIObj.GetComponent<GuildInfoUI>();
    if( m_GuildInfoUI == null )
    {
      // Deactivating before AddComponent lets the fields be set before the component's Awake runs.
      m_GuildInfoUIObj.SetActive( false );
      
      m_GuildInfoUI = m_GuildInfoUIObj.AddComponent<GuildInfoUI>();
      m_GuildInfoUI.m_GuildData = m_GuildData;
      m_GuildInfoUI.m_MyGuildData = myGuildData;
      m_GuildInfoUI.m_GuildPopupPanelDepth = m_GuildPopupPanel.depth;
      m_GuildInfoUI.m_GuildCodeData = m_GuildCodeData;
      
      m_GuildInfoUIObj.SetActive( true );
    }
  }
  
//------------------------------------------------
// 길드인원 리스트 세팅
//------------------------------------------------
  private void SetMemberListItem()
  {
    // This needs MyGuild for the master ID, which each row gets to compare against its member.
    var list = m_GuildData.GetGuildMemberDataList();
    var masterID = m_GuildData.MyGuild.MasterUserID;
    int listCount = list.Count;
    if( listCount <= 0 )
    {
      ShowMessageUI();
      return;
    }

    // Sorts the shared list in place using the member data's own comparison, so the cached data
    // stays sorted too.
    list.Sort();

    m_MemberListUIObj.SetActive( true );
    m_MemberScrollBarUIObj.SetActive( true );
    // The all-message button shows only when members exist.
    m_MemberListButtonUIObj.SetActive( true );

    // 타이틀
    MemberListItemTitleUI memberTitle = m_MemberItemTitleUIObj.GetComponent<MemberListItemTitleUI>();
    if( memberTitle == null )
    {
      m_MemberItemTitleUIObj.SetActive( false );
      memberTitle = m_MemberItemTitleUIObj.AddComponent<MemberListItemTitleUI>();
      memberTitle.m_StretchXWidth = m_GuildItemPanel.baseClipRegion.z;
      m_MemberItemTitleUIObj.SetActive( true );
    }

    // 리스트
    GameObject go = null;
    Vector3 localPos = Vector3.zero;
    MemberListItemUI memberItem = null;
    // Member rows take their height from the member template, while their width comes from the
    // guild list panel.
    float itemHeight = ( m_MemberItemBGSpriteObj.transform.localScale.y * m_MemberItemBGBoxCollider.size.y );
    for( int ii = 0; ii < listCount; ++ii )
    {
      go = Instantiate( m_MemberItemSrcObj ) as GameObject;
      go.transform.parent = m_MemberItemSrcObj.transform.parent;
      go.SetActive( false );

      localPos = m_MemberItemSrcObj.transform.localPosition;
      localPos.y -= itemHeight * ii;
      go.transform.localPosition = localPos;

      memberItem = go.AddComponent<MemberListItemUI>();
      memberItem.m_ContentsUI = this;
      memberItem.m_StretchXWidth = m_GuildItemPanel.baseClipRegion.z;
      memberItem.m_GuildMemberData = list[ ii ];
      memberItem.m_GuildMasterID = masterID;
      memberItem.m_UserInfoData = m_UserInfoData;
      
      go.SetActive( true );
    }

    m_MemberItemDraggablePanel.ResetPosition();
  }

//------------------------------------------------
// 메세지 UI보이기
//------------------------------------------------
  private void ShowMessageUI()
  {
    string message = string.Empty;
    // The text depends on the popup's current tab. The status and manage tabs show an empty label.
    switch( m_GuildPopup.ActiveTab )
    {
      case GLEnum.GuildListType.GuildList:      // 길드 리스트
        message = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.NoInfoGuildDataMessage );
        break;
      case GLEnum.GuildListType.GuildInvite:    // 받은 초대
        message = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.NoInfoGuildInviteDataMessage );
        break;
      case GLEnum.GuildListType.GuildMember:    // 길드원 리스트
        message = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.NoInfoMyGuildDataMessage );
        break;
      case GLEnum.GuildListType.GuildStatus:    // 길드 현황
        break;
      case GLEnum.GuildListType.GuildManage:    // 길드 관리
        break;
    }

    m_MessageLabel.text = message;
    m_MessageUIObj.SetActive( true );
  }

//------------------------------------------------
// <summary> 내 길드 위치찾기 </summary>
  private void FindMyGuildItem( GuildData.GuildListData myGuildData )
  {
    // Ranking is 1-based across all pages, so this gives the zero-based row on the current page.
    // Ranking 23 on page 1 with 20 per page gives 23 - 20 - 1 = 2.
    long myItemIndex = myGuildData.Ranking - ( m_CurrPageIndex * m_CountPerPage ) - 1;
    // Fraction through the page: 2 / 20 = 0.1.
    float itemIndex = (float)myItemIndex / (float)m_CountPerPage;

    Vector3 listSize = NGUIMath.CalculateAbsoluteWidgetBounds( m_GuildItemPanelObj.transform ).size;
    Vector4 panelSize = m_GuildItemPanel.baseClipRegion;
    // Adds the visible share of the list, scaled by the same row fraction. A 400-tall clip over a
    // 1600-tall list gives 0.25 * 2 / 20 = 0.025, so the scroll bar goes to 0.125.
    float screenHeightPers = Mathf.Clamp01( ( panelSize.w / listSize.y ) ) * myItemIndex / m_CountPerPage;
    
    m_GuildItemDraggablePanel.verticalScrollBar.value = itemIndex + screenHeightPers;
  }
  
//------------------------------------------------
// <summary> 채팅 매니져에 길드 정보 세팅 </summary>
  private void SetChatManagerGuildInfo()
  {
    // The chat type follows guild membership: guild chat when joined, common chat otherwise.
    if( m_GuildData.HasJoinedGuild )
    {
      GL.Inst.ChattingMgr.SetCurrentMessageType( GLEnum.ChattingMessageType.Guild );
    }
    else
    {
      GL.Inst.ChattingMgr.SetCurrentMessageType( GLEnum.ChattingMessageType.Common );
    }
  }
  
//------------------------------------------------
// 길드 리스트 요청
//------------------------------------------------
  private void RequestGuildList()
  {
    // Paired with the HideLoadingPopup in GuildListCallBack or in the error callback.
    GL.Inst.ShowLoadingPopup();
    GL.Inst.HttpNetMgr.GuildList( m_CurrPageIndex, GuildListCallBack );
  }

//------------------------------------------------
// 길드 회원 요청
//------------------------------------------------
  private void RequestGuildMember()
  {
    // Cached members are redrawn without a request.
    if( m_IsGuildMemberLoaded == true )
    {
      SetMemberListItem();
      return;
    }

    GL.Inst.ShowLoadingPopup();
    // The member and invitation requests ask for the first page.
    GL.Inst.HttpNetMgr.GuildMemberList( 0, GuildMemberCallBack );
  }

//------------------------------------------------
// 길드 초대 요청
//------------------------------------------------
  private void RequestGuildInvite()
  {
    // Same cache rule as the member list.
    if( m_IsGuildInviteLoaded == true )
    {
      SetGuildInviteListItem();
      return;
    }

    GL.Inst.ShowLoadingPopup();
    GL.Inst.HttpNetMgr.GuildInvitationList( 0, GuildInviteCallBack );
  }

//------------------------------------------------
// 길드 초대 리스트 재로딩( 삭제된 목록은 제외하고 리로드 )
//------------------------------------------------
  public void ReloadGuildInviteList( long guildID )
  {
    // Removes the invite locally and redraws from the cache without a request. If no invites
    // remain, the no-invite message shows.
    m_GuildData.RemoveGuildInviteData( guildID );
    ClearListItem();
    SetGuildInviteListItem();
  }

//------------------------------------------------
// 이벤트 정의
//------------------------------------------------
//------------------------------------------------
// 왼쪽으로
//------------------------------------------------
  private void OnPrevClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
    // Page 0 is the first page, so going back from it only shows a message.
    if( m_CurrPageIndex > 0 )
    {
      --m_CurrPageIndex;
      RequestGuildList();
    }
    else
    {
      GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoPrevMessage );
    }
  }

//------------------------------------------------
// 오른쪽으로
//------------------------------------------------
  private void OnNextClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
    // The page count rounds up. 45 guilds at 20 per page gives ceil(2.25) = 3 pages, indices 0 to
    // 2, so Next works only from pages 0 and 1.
    long maxPage = (long)Math.Ceiling( m_TotalGuildCount / (double)m_CountPerPage );
    if( m_CurrPageIndex < ( maxPage - 1 ) )
    {
      ++m_CurrPageIndex;
      RequestGuildList();
    }
    else
    {
      GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoNextMessage );
    }
  }

//------------------------------------------------
// 처음으로
//------------------------------------------------
  private void OnPrevEndClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
    // A request is sent only when the page actually changes.
    if( m_CurrPageIndex != 0 )
    {
      m_CurrPageIndex = 0;
      RequestGuildList();
    }
    else
    {
      GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoPrevMessage );
    }
  }
  
//------------------------------------------------
// 마지막으로
//------------------------------------------------
  private void OnNextEndClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
    // With the same numbers, this jumps to page 2 unless the list is already there.
    long maxPage = (long)Math.Ceiling( m_TotalGuildCount / (double)m_CountPerPage );
    if( m_CurrPageIndex != ( maxPage - 1 ) )
    {
      m_CurrPageIndex = maxPage - 1;
      RequestGuildList();
    }
    else
    {
      GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoNextMessage );
    }
  }

//------------------------------------------------
// 길드 만들기
//------------------------------------------------
  private void OnCreateClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
    // A player already in a guild gets an alert instead of the create popup.
    if( m_GuildData.MyGuild != null )
    {
      GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.GuildCreateAlreadyTitle, GLEnum.MessageStringType.GuildCreateAlreadyMessage );
      return;
    }

    // While GuildBankruptcyProgressValue is below 1.0, creation is blocked. The alert fills two
    // placeholders: the interval length, and the time left until the start time plus the interval.
    if( m_UserInfoData.GuildBankruptcyProgressValue < 1.0f )
    {
      TimeSpan time = GL.Inst.TimeMgr.GetRemainTime( GL.Inst.TimeMgr.GetCompleteTime( DM.Inst.UserInfoData.GuildBankruptcyStartTime, DM.Inst.GuildCodeData.BankruptcyGuildJoinInterval ) );
      string message = string.Format( GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.GuildCreateBankruptcyDetailMessage ), StringUtil.GetBuildTimeString( GL.Inst.TimeMgr.GetTimeSpan( DM.Inst.GuildCodeData.BankruptcyGuildJoinInterval ) ), StringUtil.GetTextTime( time ) );
      GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.GuildErrorAbnormalTitle, message );
      return;
    }

    GuildCreatePopup popup = GL.Inst.PopupMgr.ShowPopup<GuildCreatePopup>();
    // Only a successful create refreshes guild info; cancelling changes nothing.
    popup.CreateEndingCallBack = ( isCreated ) =>
    {
      if( isCreated )
      {
        GuildCreateGuildInfo();
      }
    };
  }

//------------------------------------------------
// 검색
//------------------------------------------------
  private void OnSearchClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
    // The name length limits and the filter come from the code and manage data. The entered text
    // goes to GuildNameInputCallBack.
    InputPopup popup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
    popup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.GuildName );
    popup.MinCharCount = m_GuildCodeData.MinCharGuildName;
    popup.MaxCharCount = m_GuildCodeData.MaxCharGuildName;
    popup.FilterText = DM.Inst.ManageData.NameFilterText;
    popup.DefaultValue = string.Empty;
    popup.IsPassword = false;
    popup.InputEndingCallBack = GuildNameInputCallBack;
  }

//------------------------------------------------
// 검색종료
//------------------------------------------------
  private void OnSearchEndClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
    // Redraws the cached paged list. No request is sent, and the page index is unchanged.
    ClearListItem();
    SetGuildListItem( false );
  }

//------------------------------------------------
// 모든 메세지 보기
//------------------------------------------------
  private void OnAllMessageClick()
  {
    GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
    // Without a guild, the button does nothing beyond the sound.
    if( m_GuildData.MyGuild == null )
    {
      return;
    }
    
    // Opens the message popup on its write tab, aimed at the player's guild.
    MessageListPopup popup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();     
    popup.MessageTarget = GLEnum.MessageTarget.Guild;
    popup.TargetGuildID = m_GuildData.MyGuild.GuildID;
    popup.TargetGuildName = m_GuildData.MyGuild.GuildName;
    popup.ActiveTab = GLEnum.MessageListType.Write;
  }
  
//------------------------------------------------
// 길드명 입력 콜백
//------------------------------------------------
  private void GuildNameInputCallBack( bool inputOK, string inputString )
  {
    // Cancelled input sends no request.
    if( inputOK == false )
    {
      return;
    }

    GL.Inst.ShowLoadingPopup();
    GL.Inst.HttpNetMgr.GuildSearchList( inputString, GuildSearchListCallBack );
  }

//------------------------------------------------
// HTTP CallBack
//------------------------------------------------
//------------------------------------------------
// 길드 리스트
//------------------------------------------------
  private void GuildListCallBack( CommonCBData cbData )
  {
    // On failure, this returns at once. The error callback passed here hides the loading popup and
    // closes the whole guild popup.
    if( GL.Inst.CheckNTCommonCBData( cbData, GuildListErrorAlertCallBack ) == false )
    {
      return;
    }

    GL.Inst.HideLoadingPopup();

    GuildListCBData data = cbData as GuildListCBData;
    // These paging values feed OnNextClick and OnNextEndClick.
    m_CountPerPage = data.CountPerPage;
    m_TotalGuildCount = data.GuildCount;
    ClearListItem();
    SetGuildListItem( false );
  }

//------------------------------------------------
// 길드 회원
//------------------------------------------------
  private void GuildMemberCallBack( CommonCBData cbData )
  {
    if( GL.Inst.CheckNTCommonCBData( cbData, GuildListErrorAlertCallBack ) == false )
    {
      return;
    }

    GL.Inst.HideLoadingPopup();
    // Marked as cached, so switching back redraws without a request.
    m_IsGuildMemberLoaded = true; 

    GuildMemberListCBData data = cbData as GuildMemberListCBData;
    m_CountPerPage = data.CountPerPage;
    // These overwrite the guild list paging values too; m_TotalGuildCount now holds the member
    // count.
    m_TotalGuildCount = data.MemberCount;
    SetMemberListItem();
  }

//------------------------------------------------
// 길드 초대
//------------------------------------------------
  private void GuildInviteCallBack( CommonCBData cbData )
  {
    if( GL.Inst.CheckNTCommonCBData( cbData, GuildListErrorAlertCallBack ) == false )
    {
      return;
    }

    GL.Inst.HideLoadingPopup();
    // Marked as cached like the members; ReloadGuildInviteList then edits that cache locally.
    m_IsGuildInviteLoaded = true; 

    GuildInvitationListCBData data = cbData as GuildInvitationListCBData;
    m_CountPerPage = data.CountPerPage;
    // As with members, this replaces the paging values with the invite count.
    m_TotalGuildCount = data.GuildInvitationCount;
    SetGuildInviteListItem();
  }

//------------------------------------------------
// 길드 생성
//------------------------------------------------
  private void CreateMyGuildInfoCallBack( CommonCBData cbData )
  {
    if( GL.Inst.CheckNTCommonCBData( cbData, GuildListErrorAlertCallBack ) == false )
    {
      return;
    }

    // The loading popup is hidden before the building list request, and that request's callback
    // hides it again.
    GL.Inst.HideLoadingPopup();

    if( m_GuildData.HasJoinedGuild )
    {
      GL.Inst.HttpNetMgr.GuildBuildingList( GuildBuildingListCallBack );

      // The share call runs only when IsKakao is false.
      if( GL.Inst.IsKakao == false )
      {
        // 페이스북 공유
        DM.Inst.FacebookShare( GLEnum.FacebookShareType.CreateGuild, m_GuildData.MyGuild, m_GuildData.MyGuild.GuildID );
      }
    }
    else
    {
      // Not in a guild: the tabs rebuild for a player without one.
      m_GuildPopup.RebuildTab( false );
    }
  }

//------------------------------------------------
// 내 길드 정보
//------------------------------------------------
  private void MyGuildInfoCallBack( CommonCBData cbData )
  {
    if( GL.Inst.CheckNTCommonCBData( cbData, GuildListErrorAlertCallBack ) == false )
    {
      return;
    }

    // A player in a guild also needs the building list before the tabs rebuild. The loading popup
    // stays up until GuildBuildingListCallBack.
    if( m_GuildData.HasJoinedGuild )
    {
      GL.Inst.HttpNetMgr.GuildBuildingList( GuildBuildingListCallBack );
    }
    else
    {
      GL.Inst.HideLoadingPopup();
      m_GuildPopup.RebuildTab( false );
    }
  }
  
//------------------------------------------------
// 길드 건물 리스트
//------------------------------------------------
  private void GuildBuildingListCallBack( CommonCBData cbData )
  {
    // No error callback is passed here, so a failure does not close the popup.
    if( GL.Inst.CheckNTCommonCBData( cbData ) == false )
    {
      return;
    }
    
    GL.Inst.HideLoadingPopup();
    // The tabs rebuild for a guild member whenever HasJoinedGuild is true.
    m_GuildPopup.RebuildTab( m_GuildData.HasJoinedGuild );
  }

//------------------------------------------------
// 길드 검색
//------------------------------------------------
  private void GuildSearchListCallBack( CommonCBData cbData )
  {
    if( GL.Inst.CheckNTCommonCBData( cbData ) == false )
    {
      return;
    }
    
    GL.Inst.HideLoadingPopup();

    // An empty search keeps the current list on screen and only shows a brief message.
    if( m_GuildData.GetGuildSearchDataList().Count > 0 )
    {
      ClearListItem();
      SetGuildListItem( true );
    }
    else
    {
      GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoGuildSearchDataMessage );
    }
  }

//------------------------------------------------
// HTTP 리스트 에러 확인 콜백
//------------------------------------------------
  private void GuildListErrorAlertCallBack( bool ok )
  {
    // Error handler for the list and info requests. Any failure there closes the guild popup
    // instead of leaving a blank tab, and the ok flag is ignored.
    GL.Inst.HideLoadingPopup();
    m_GuildPopup.ClosePopup();
  }
}
