/*
 * Runs the world map scene. LoadScene instantiates the WorldRoot prefab, caches data from DM and
 * attaches a WorldUI component, and LateLoadScene hooks the shared MainUIManager bars and arrows
 * to that data. During fades, UpdateEffect interpolates camera zoom and position between start and
 * target values prepared by LateLoadSceneInterval, LaunchNextScene, FadeIn and FadeOut. Arrow
 * buttons request another kingdom page or world address from the server and fade out; the response
 * fades back in and rebuilds the WorldUI in place. LaunchNextScene decides whether the main UI and
 * music outlive the scene, and DestroyScene acts on that and undoes the load-time subscriptions.
 */
using UnityEngine;

public class WorldScene : FadableScene
{
    /// <summary>
    /// Number of kingdoms asked for per page by both kingdom list requests.
    /// </summary>
    public const int KINGDOMCOUNT_PER_PAGE = 32;
    /// <summary>
    /// Margin in world units by which the drag bounds are shrunk on every side before deciding
    /// which paging arrows to show.
    /// </summary>
    const float PAGING_ARROW_GAB = 100f;
    /// <summary>
    /// While false, paging refreshes the WorldUI in place between a fade-out and a fade-in; when
    /// true, each successful response relaunches the whole scene instead.
    /// </summary>
    readonly bool PAGING_RELOAD_SCENE = false;

    const string SCENE_RES_PATH		= "Prefabs/WorldScene/";
    const string EFFECT_RES_PATH	= "Prefabs/Effect/";

    GameObject m_WorldRootObj;
    GameObject m_WorldCamObj;
    GameObject m_WorldBGObj;
    GameObject m_WorldBGTempObj;
    GameObject m_WorldUIObj;

    GameObject m_MapEffectParentObj;
    GameObject m_TerritoryCloudObj;

    GameObject m_WorldBGTexture00Obj;
    GameObject m_WorldBGTexture01Obj;
    GameObject m_WorldBGTexture02Obj;
    GameObject m_WorldBGTexture03Obj;

    UITexture m_WorldBGTexture00;
    UITexture m_WorldBGTexture01;
    UITexture m_WorldBGTexture02;
    UITexture m_WorldBGTexture03;

    UIDraggableCamera m_WorldDraggableCamera;

    MainUIManager m_MainUIMgr;
    WorldUI m_WorldUI;

    TerritoryData m_TerritoryData;
    KingdomActionData m_KingdomActionData;
    WorldData m_WorldData;
    GuildData m_GuildData;
    GuildData.GuildCodeData m_GuildCodeData;
    ManageInfoData m_ManageInfoData;

    /// <summary>
    /// Set by LaunchNextScene and read by DestroyScene: whether the shared main UI is torn down and
    /// whether the world music is stopped.
    /// </summary>
    bool m_DestroyMainUI = false;
    bool m_StopBGSound = false;
    
    /// <summary>
    /// Camera animation endpoints used by UpdateEffect: at alpha 0 the camera sits at
    /// m_TargetCamPos with default zoom, and at alpha 1 it sits at m_StartCamPos with
    /// m_TargetCamSize.
    /// </summary>
    Vector2 m_StartCamPos;
    Vector2 m_TargetCamPos;
    float m_TargetCamSize;

    Camera m_WorldCam;
    /// <summary>
    /// World ID whose title was last shown; LoadScene resets it to -1 so the first ShowWorldTitleUI
    /// call sees a change.
    /// </summary>
    int m_PreviousWorldID;

    /// <summary>
    /// Data references are cached before InitScripts hands them to WorldUI, and FindGameObjects
    /// must run before the camera adjustment and InitScripts, because both use objects it finds.
    /// </summary>
    public override void LoadScene()
    {
        base.LoadScene();
        
        m_TerritoryData         = DM.Inst.UserInfoData.CurrTerritoryData;
        m_KingdomActionData     = DM.Inst.UserInfoData.KingdomActionData;
        m_WorldData             = DM.Inst.UserInfoData.CurrWorldData;
        m_GuildData             = DM.Inst.GuildData;
        m_GuildCodeData         = DM.Inst.GuildCodeData;
        m_ManageInfoData        = DM.Inst.ManageData;

        m_DestroyMainUI = false;
        m_StopBGSound = false;
        m_PreviousWorldID = -1;

        FindGameObjects();
        LoadMainUI();
        
        // 카메라 사이즈 조정
        GL.Inst.AdjustCameraPixelRect(m_WorldCamObj.GetComponent<Camera>());
        
        // Registered for ActionCheck chat messages; DestroyScene unregisters the same delegate, so
        // both calls must name KingdomActionCheck.
        GL.Inst.ChattingMgr.RegAction(GLEnum.ChattingMessageClass.ActionCheck, KingdomActionCheck);

        InitScripts();
    }

    /// <summary>
    /// Every handler added here is removed in DestroyScene; adding one without removing it would
    /// leave the long-lived MainUIManager and user data calling into a destroyed scene.
    /// </summary>
    public override void LateLoadScene()
    {
        m_MainUIMgr.SetSceneType(GLEnum.SceneType.WorldScene);
        m_MainUIMgr.CurrTerritoryData = m_TerritoryData;

        m_MainUIMgr.LArrowBtnUI.BtnClickCallBack += LeftArrowClickCallBack;
        m_MainUIMgr.RArrowBtnUI.BtnClickCallBack += RightArrowClickCallBack;
        m_MainUIMgr.TArrowBtnUI.BtnClickCallBack += TopArrowClickCallBack;
        m_MainUIMgr.BArrowBtnUI.BtnClickCallBack += BottomArrowClickCallBack;

        // subscribe for diamond updates
        m_TerritoryData.UserInfoData.DiamondCountUpdatedCallBack += SetCashBarData;

        // subscribe for VIPPoint updates
        m_TerritoryData.UserInfoData.VIPPointUpdatedCallBack += SetCashBarVIPData;

        // subscribe for storage region count updates
        m_TerritoryData.ResCountUpdatedCallBack += SetResBarData;

        // The subscriptions above fire only on updates, so the bars are filled once here.
        SetCashBarData();
        SetCashBarVIPData();
        SetResBarData();
        SetDecoData();

        // The resource bar is also polled every second, on top of the count-update event.
        InstallResBarUpdateTimer();
        ShowMapEffects();

        // 배경음 재생
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.Loop, GLEnum.GlobalSound.BGM_KingdomWorldScene);

        // LoadingPopup 가리기
        GL.Inst.HideLoadingPopup();
    }

    /// <summary>
    /// Picks the zoom the entry animation uses. Coming from Territory, Kingdom or Shrine it is 200;
    /// otherwise it is the default, so start and target coincide and the camera does not move. Both
    /// positions aim at the same focus object, one computed for the chosen zoom and one for the
    /// default.
    /// </summary>
    public override void LateLoadSceneInterval()
    {
        switch (GL.Inst.SceneMgr.PrevSceneType)
        {
            case GLEnum.SceneType.TerritoryScene:
            case GLEnum.SceneType.KingdomScene:
            case GLEnum.SceneType.ShrineScene:
                m_TargetCamSize = 200f;
                break;
            default:
                m_TargetCamSize = CAMERA_ZOOM_DEF;
                break;
        }

        GameObject focusObject = m_WorldUI.FindFocusObject(GL.Inst.SceneMgr.PrevSceneType);
        m_StartCamPos = GetTargetPos(focusObject, m_WorldCamObj, m_TargetCamSize);
        m_TargetCamPos = GetTargetPos(focusObject, m_WorldCamObj, CAMERA_ZOOM_DEF);        
        DoFadeIn();
    }

    /// <summary>
    /// For example, with m_TargetCamSize 200 and alpha 0.5, the size lands halfway between
    /// CAMERA_ZOOM_DEF and 200, and the position lands halfway between the two endpoints.
    /// </summary>
    protected override void UpdateEffect( float alpha )
    {
        base.UpdateEffect( alpha );

        m_WorldCam.orthographicSize = Mathf.Lerp( CAMERA_ZOOM_DEF, m_TargetCamSize, alpha );
        m_WorldCamObj.transform.localPosition = Vector2.Lerp( m_TargetCamPos, m_StartCamPos, alpha );
    }

    /// <summary>
    /// Destroying m_WorldRootObj also removes the WorldUI and SimpleTimer components, since both
    /// were added to a child of it.
    /// </summary>
    public override void DestroyScene()
    {
        m_MainUIMgr.LArrowBtnUI.BtnClickCallBack -= LeftArrowClickCallBack;
        m_MainUIMgr.RArrowBtnUI.BtnClickCallBack -= RightArrowClickCallBack;
        m_MainUIMgr.TArrowBtnUI.BtnClickCallBack -= TopArrowClickCallBack;
        m_MainUIMgr.BArrowBtnUI.BtnClickCallBack -= BottomArrowClickCallBack;
        // unsubscribe for diamond updates
        m_TerritoryData.UserInfoData.DiamondCountUpdatedCallBack -= SetCashBarData;

        // unsubscribe for VIPPoint updates
        m_TerritoryData.UserInfoData.VIPPointUpdatedCallBack -= SetCashBarVIPData;

        // unsubscribe for storage region count updates
        m_TerritoryData.ResCountUpdatedCallBack -= SetResBarData;

        // The title belongs to the shared main UI, so it is cleared even when the main UI
        // survives.
        m_MainUIMgr.MainTitleUI.DestroyTitle();

        // world root를 포함한 모든 게임 오브젝트 제거
        Object.Destroy(m_WorldRootObj);

        // Both flags come from LaunchNextScene; if it was never called they stay false from
        // LoadScene, and the main UI and music are kept.
        if (m_DestroyMainUI)
            m_MainUIMgr.Destroy();

        if (m_StopBGSound)
            GL.Inst.SoundMgr.StopGlobalSound(GLEnum.GlobalSound.BGM_KingdomWorldScene);
        
        // User data is saved on every exit from this scene, as it is on pause and on quit.
        GL.Inst.HttpNetMgr.SaveCurrUserInfoData();
        GL.Inst.ChattingMgr.UnregAction(GLEnum.ChattingMessageClass.ActionCheck, KingdomActionCheck);

        base.DestroyScene();
    }

    /// <summary>
    /// Advances timed state each frame, skipping the guild when m_GuildData is null. Arrow
    /// visibility is recomputed every frame because the draggable camera can move at any time.
    /// </summary>
    public override void UpdateScene()
    {
        base.UpdateScene();

        m_TerritoryData.Update();
        m_KingdomActionData.Update();
        if (m_GuildData != null)
        {
            m_GuildData.MyGuildUpdate();
        }
        UpdateArrowUI();
    }

    /// <summary>
    /// Saves when going to the background; on return it syncs server data unless
    /// GL.Inst.IsExternalProcessing is set.
    /// </summary>
    public override void OnApplicationPause( bool pause )
    {
        if( pause )
        {
            GL.Inst.HttpNetMgr.SaveCurrUserInfoData();
        }
        else
        {
            if( GL.Inst.IsExternalProcessing == false )
                GL.Inst.TimeMgr.SyncServerData(true);
        }        
    }

    public override void OnApplicationQuit()
    {
        GL.Inst.HttpNetMgr.SaveCurrUserInfoData();
    }

    /// <summary>
    /// Territory and Shrine keep the main UI but stop the world music, Kingdom and World keep both,
    /// and any other scene destroys the main UI and stops the music. After the base call it
    /// prepares the exit animation: the start point frames the current kingdom's land, and the
    /// target is the camera's present position at default zoom.
    /// </summary>
    public override void LaunchNextScene(GLEnum.SceneType nextSceneType, bool isReload)
    {
        switch (nextSceneType)
        {
            case GLEnum.SceneType.TerritoryScene:
                m_DestroyMainUI = false;
                m_StopBGSound = true;
                break;

            case GLEnum.SceneType.KingdomScene:
                m_DestroyMainUI = false;
                m_StopBGSound = false;
                break;

            case GLEnum.SceneType.WorldScene:
                m_DestroyMainUI = false;
                m_StopBGSound = false;
                break;

            case GLEnum.SceneType.ShrineScene:
                m_DestroyMainUI = false;
                m_StopBGSound = true;
                break;

            default:
                m_DestroyMainUI = true;
                m_StopBGSound = true;
                break;
        }

        base.LaunchNextScene(nextSceneType, isReload);

        // Same zoom choice as LateLoadSceneInterval, based on the scene type the manager reports
        // as previous after the base call.
        switch (GL.Inst.SceneMgr.PrevSceneType)
        {
            case GLEnum.SceneType.TerritoryScene:
            case GLEnum.SceneType.KingdomScene:
            case GLEnum.SceneType.ShrineScene:
                m_TargetCamSize = 200f;
                break;
            default:
                m_TargetCamSize = CAMERA_ZOOM_DEF;
                break;
        }

        GameObject focusObject = m_WorldUI.GetLandObject(DM.Inst.UserInfoData.CurrKingdomID);
        m_StartCamPos = GetTargetPos(focusObject, m_WorldCamObj, m_TargetCamSize); 
        // Passing the camera as its own focus keeps the target where the camera already is.
        m_TargetCamPos = GetTargetPos(m_WorldCamObj, m_WorldCamObj, CAMERA_ZOOM_DEF);
    }

    /// <summary>
    /// Paths are fixed to the WorldRoot prefab hierarchy; a renamed child makes Find return null,
    /// and the .gameObject access then throws.
    /// </summary>
    void FindGameObjects()
    {
        m_WorldRootObj      = Object.Instantiate( Resources.Load(SCENE_RES_PATH + "WorldRoot") ) as GameObject;
        m_WorldCamObj       = m_WorldRootObj.transform.Find( "WorldCamera" ).gameObject;
        m_WorldBGObj        = m_WorldRootObj.transform.Find("WorldBGPanel/WorldBG").gameObject;
        m_WorldBGTempObj    = m_WorldRootObj.transform.Find("WorldBGPanel/WorldBGTemp").gameObject;

        m_WorldUIObj        = m_WorldRootObj.transform.Find("WorldPanel/WorldUI").gameObject;
        m_MapEffectParentObj= m_WorldRootObj.transform.Find("WorldPanel/MapEffects").gameObject;
        // Tiles 00 and 01 live under WorldBG and tiles 02 and 03 under WorldBGTemp; each of the
        // four gets its texture from a separate LoadResMgrWorldBGTexture call.
        m_WorldBGTexture00Obj = m_WorldBGObj.transform.Find("BGTexture00").gameObject;
        m_WorldBGTexture01Obj = m_WorldBGObj.transform.Find("BGTexture01").gameObject;
        m_WorldBGTexture02Obj = m_WorldBGTempObj.transform.Find("BGTexture02").gameObject;
        m_WorldBGTexture03Obj = m_WorldBGTempObj.transform.Find("BGTexture03").gameObject;

        m_WorldBGTexture00 = m_WorldBGTexture00Obj.GetComponent<UITexture>();
        m_WorldBGTexture01 = m_WorldBGTexture01Obj.GetComponent<UITexture>();
        m_WorldBGTexture02 = m_WorldBGTexture02Obj.GetComponent<UITexture>();
        m_WorldBGTexture03 = m_WorldBGTexture03Obj.GetComponent<UITexture>();

        m_WorldBGTexture00.mainTexture = GL.Inst.LoadResMgrWorldBGTexture();
        m_WorldBGTexture01.mainTexture = GL.Inst.LoadResMgrWorldBGTexture();
        m_WorldBGTexture02.mainTexture = GL.Inst.LoadResMgrWorldBGTexture();
        m_WorldBGTexture03.mainTexture = GL.Inst.LoadResMgrWorldBGTexture();

        m_WorldDraggableCamera      = m_WorldCamObj.GetComponent<UIDraggableCamera>();
        
        m_WorldCam                  = m_WorldCamObj.GetComponent<Camera>(); 
    }

    /// <summary>
    /// MainUIManager is a singleton shared across scenes, so this scene replaces its button handler
    /// with one bound to itself.
    /// </summary>
    void LoadMainUI()
    {
        m_MainUIMgr = MainUIManager.Inst;

        m_MainUIMgr.MainBtnUI.ButtonEventHandler = new MainButtonEventHandler(this);
        m_MainUIMgr.MainTitleUI.SetTitleFont();
    }

    /// <summary>
    /// WorldUI is added at runtime and receives its references by field assignment, so the data
    /// fields and found objects must be set first. Only tile 00 is handed over as its background
    /// object.
    /// </summary>
    void InitScripts()
    {
        m_WorldUI = m_WorldUIObj.AddComponent<WorldUI>();
        m_WorldUI.m_WorldScene = this;
        m_WorldUI.m_WorldData = m_WorldData;
        m_WorldUI.m_BGTextureObj = m_WorldBGTexture00Obj;
        m_WorldUI.m_GuildData = m_GuildData;
        m_WorldUI.m_GuildCodeData = m_GuildCodeData;
    }
        
    /// <summary>
    /// Button handler for the shared main UI while the world scene is active.
    /// </summary>
    class MainButtonEventHandler : MainButtonHndrAdapter
    {
        WorldScene m_WorldScene;

        public MainButtonEventHandler(WorldScene worldScene)
        {
            m_WorldScene = worldScene;
        }

        /// <summary>
        /// Sets the inherited m_KingdomID to the current territory's kingdom before the base
        /// handler runs.
        /// </summary>
        public override void OnBtnKingdomClick()
        {
            m_KingdomID = m_WorldScene.m_TerritoryData.KingdomID;
            base.OnBtnKingdomClick();
        }

        /// <summary>
        /// The player is already on the world map, so the World button does nothing.
        /// </summary>
        public override void OnBtnWorldClick()
        {
            // Do Nothing
        }
    }

    /// <summary>
    /// Diamond and VIP values are pushed into the name bar on load and whenever UserInfoData raises
    /// its update events.
    /// </summary>
    void SetCashBarData()
    {
        m_MainUIMgr.UserNameBarUI.DiamonCount = m_TerritoryData.UserInfoData.DiamondCount;
    }

    void SetCashBarVIPData()
    {
        m_MainUIMgr.UserNameBarUI.VIPPoint = m_TerritoryData.UserInfoData.VIPPoint;
    }

    /// <summary>
    /// Called only from LateLoadScene here, so the season decoration stays fixed while the scene is
    /// open.
    /// </summary>
    void SetDecoData()
    {
        m_MainUIMgr.UserNameBarUI.EventSeasonType = DM.Inst.EventData.GetActiveWeeklyEventSeasonType();        
    }

    /// <summary>
    /// Runs both from the resource-count event and from the one-second timer.
    /// </summary>
    void SetResBarData()
    {
        m_MainUIMgr.ResBarUI.ResStorageCount             = m_TerritoryData.UIResStorageCount;
        m_MainUIMgr.ResBarUI.GoldCount			    = m_TerritoryData.UIGoldCount;
        m_MainUIMgr.ResBarUI.FoodCount			    = m_TerritoryData.UIFoodCount;
        m_MainUIMgr.ResBarUI.WoodCount			    = m_TerritoryData.UIWoodCount;
        m_MainUIMgr.ResBarUI.IronCount			    = m_TerritoryData.UIIronCount;
    }

    /// <summary>
    /// The timer sits on m_WorldUIObj, so it goes away when the root is destroyed.
    /// </summary>
    void InstallResBarUpdateTimer()
    {
        SimpleTimer timer = m_WorldUIObj.AddComponent<SimpleTimer>();
        timer.m_Interval = 1f;
        timer.m_IgnoreTimeScale = false;
        timer.m_CallBack = SetResBarData;
    }

    /// <summary>
    /// Effect parameters travel as an untyped object array, so position and boxed type matter: the
    /// bird effect gets the bounds size as floats and the cloud effect as ints (a 2048.7-wide
    /// collider passes 2048). Both effects span the BoxCollider on the background.
    /// </summary>
    void ShowMapEffects()
    {
        BoxCollider worldBounds = m_WorldBGObj.GetComponent<BoxCollider>();

        object[] birdEffectParams = new object[4] 
        {
            worldBounds.size.x,
            worldBounds.size.y,
            1.0f,    // speed 
            1.0f     // amplitude
        };

        GL.Inst.EffectMgr.ShowEffect(m_MapEffectParentObj, GLEnum.EffectType.MapBirdEffect, birdEffectParams );


        object[] cloudEffectParams = new object[8] 
        {
            (int)worldBounds.size.x,
            (int)worldBounds.size.y,
            0.3f,                 // speed
            0.5f,                 // amplitude
            5,                    // num of different kind of clouds
            0.02f,                // alpha change ratio
            40f,                  // amplitude
            0.6f                  // minimum alpha 
        };

        GL.Inst.EffectMgr.ShowEffect(m_MapEffectParentObj, GLEnum.EffectType.MapRealCloudEffect, cloudEffectParams );
    }

    /// <summary>
    /// Shrinks the draggable bounds by PAGING_ARROW_GAB on each side, compares them with the camera
    /// viewport, and shows an arrow only in a direction where that comparison returns a nonzero
    /// offset.
    /// </summary>
    void UpdateArrowUI()
    {
        Camera arrowRelatedCam = m_WorldDraggableCamera.GetComponent<Camera>();
        Bounds draggingBounds = NGUIMath.CalculateAbsoluteWidgetBounds(m_WorldDraggableCamera.rootForBounds);
        Vector2 Min = new Vector2( draggingBounds.min.x + PAGING_ARROW_GAB, draggingBounds.min.y + PAGING_ARROW_GAB );
        Vector2 Max = new Vector2( draggingBounds.max.x - PAGING_ARROW_GAB, draggingBounds.max.y - PAGING_ARROW_GAB );

        // relatedMin is the viewport's lower-left corner and relatedMax its
        // upper-right, both in world space.
        Vector3 relatedMin = new Vector3( arrowRelatedCam.rect.xMin * Screen.width, arrowRelatedCam.rect.yMin * Screen.height, 0.0f );
        Vector3 relatedMax = new Vector3( arrowRelatedCam.rect.xMax * Screen.width, arrowRelatedCam.rect.yMax * Screen.height, 0.0f );

        relatedMin = arrowRelatedCam.ScreenToWorldPoint( relatedMin );
        relatedMax = arrowRelatedCam.ScreenToWorldPoint( relatedMax );

        Vector2 constraint = NGUIMath.ConstrainRect( Min, Max, relatedMin, relatedMax);   // 이 함수는 Rect간의 좌표 상대값을 리턴하는 함수. (Rect Panel의 경계선을 넘지 않았으면, zero 리턴)
        
        // Left also needs a page index above 0 and top a world address above 0, while right
        // depends on the offset alone.
        m_MainUIMgr.ShowLeftArrowButtonUI   = constraint.x < 0.0f && DM.Inst.UserInfoData.CurrWorldPageIndex > 0;
        m_MainUIMgr.ShowRightArrowButtonUI  = constraint.x > 0.0f;
        m_MainUIMgr.ShowTopArrowButtonUI    = constraint.y > 0.0f && m_WorldData.WorldAddress > 0;
        m_MainUIMgr.ShowBottomArrowButtonUI = constraint.y < 0.0f && m_WorldData.WorldAddress < m_ManageInfoData.RealWorldCount - 1;    // 0 index이기 때문에 1을 뺌.
    }

    /// <summary>
    /// Left and right step the page index within the current world; top and bottom step the world
    /// address and keep the page index.
    /// </summary>
    void LeftArrowClickCallBack()
    {
        GoWorldScene( DM.Inst.UserInfoData.CurrWorldPageIndex - 1 );
    }

    void RightArrowClickCallBack()
    {
        GoWorldScene( DM.Inst.UserInfoData.CurrWorldPageIndex + 1 );
    }

    void TopArrowClickCallBack()
    {
        GoWorldSceneByAddr( m_WorldData.WorldAddress - 1, DM.Inst.UserInfoData.CurrWorldPageIndex );
    }

    void BottomArrowClickCallBack()
    {
        GoWorldSceneByAddr( m_WorldData.WorldAddress + 1, DM.Inst.UserInfoData.CurrWorldPageIndex );
    }

    /// <summary>
    /// Sends the request and, with PAGING_RELOAD_SCENE false, fades out at once; the callback fades
    /// back in.
    /// </summary>
    void GoWorldScene(long pageIndex)
    {
        GL.Inst.HttpNetMgr.WorldKingdomList(DM.Inst.UserInfoData.CurrWorldID, KINGDOMCOUNT_PER_PAGE, pageIndex, WorldKingdomListCallBack);
        
        if( PAGING_RELOAD_SCENE == false )
        {
            FadeOut();
        }
    }

    /// <summary>
    /// Same flow as GoWorldScene but selects the world by address, with the response going to
    /// WorldAddrKingdomListCallBack.
    /// </summary>
    void GoWorldSceneByAddr(int worldAddress, long pageIndex)
    {                
        GL.Inst.HttpNetMgr.WorldAddrKingdomList(worldAddress, KINGDOMCOUNT_PER_PAGE, pageIndex, WorldAddrKingdomListCallBack);

        if( PAGING_RELOAD_SCENE == false )
        {
            FadeOut();
        }
    }

    /// <summary>
    /// Fades in before checking the result, so a failed request still ends the fade-out started in
    /// GoWorldScene. On success it re-reads CurrWorldData from DM and replaces the reference both
    /// this scene and WorldUI hold before ResetLandUI.
    /// </summary>
    void WorldKingdomListCallBack( CommonCBData cbData )
    {
        if( PAGING_RELOAD_SCENE == false )
        {
            FadeIn();
        }
        
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            if( PAGING_RELOAD_SCENE )
            {
                GL.Inst.SceneMgr.CurrScene.LaunchNextScene( GLEnum.SceneType.WorldScene, true );
            }
            else
            {
                m_WorldData = DM.Inst.UserInfoData.CurrWorldData;

                m_WorldUI.m_WorldData = m_WorldData;
                m_WorldUI.ResetLandUI();
            }
        }
    }

    /// <summary>
    /// AddrResCode 0 rebuilds the map and shows the new world's title, 1 shows the invalid-address
    /// alert, and any other value shows a generic alert. cbData must be a
    /// WorldAddrKingdomListCBData here, or the cast yields null.
    /// </summary>
    void WorldAddrKingdomListCallBack( CommonCBData cbData )
    {
        if( PAGING_RELOAD_SCENE == false )
        {
            FadeIn();
        }

        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            WorldAddrKingdomListCBData tempCBData = cbData as WorldAddrKingdomListCBData;

            switch (tempCBData.AddrResCode)
            {
                case 0:
                    {
                        if( PAGING_RELOAD_SCENE )
                        {
                            GL.Inst.SceneMgr.CurrScene.LaunchNextScene( GLEnum.SceneType.WorldScene, true );
                        }
                        else
                        {
                            m_WorldData = DM.Inst.UserInfoData.CurrWorldData;

                            m_WorldUI.m_WorldData = m_WorldData;
                            m_WorldUI.ResetLandUI();

                            ShowWorldTitleUI();
                        }
                        
                    }
                    break;

                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidAddrTitle, GLEnum.MessageStringType.InvalidAddrMessage);
                    break;

                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Start and target coincide at default zoom, so the camera snaps to the focus object and only
    /// the base fade animates.
    /// </summary>
    void FadeIn()
    {
        GameObject focusObject = m_WorldUI.FindFocusObject( GLEnum.SceneType.WorldScene );
        m_TargetCamSize = CAMERA_ZOOM_DEF;
        m_StartCamPos = m_TargetCamPos = GetTargetPos(focusObject, m_WorldCamObj, CAMERA_ZOOM_DEF); 
        DoFadeIn();
    }

    /// <summary>
    /// Holds the camera at its current position and default zoom while the base fade runs.
    /// </summary>
    void FadeOut()
    {
        m_TargetCamSize = CAMERA_ZOOM_DEF;
        m_TargetCamPos = m_StartCamPos = GetTargetPos(m_WorldCamObj, m_WorldCamObj, CAMERA_ZOOM_DEF);
        DoFadeOut();
    }

    /// <summary>
    /// Both fade ends try to show the title, and ShowWorldTitleUI skips it unless the world
    /// changed.
    /// </summary>
    protected override void OnFadeInEnd()
    {
        ShowWorldTitleUI();
    }

    protected override void OnFadeOutEnd()
    {
        ShowWorldTitleUI();
    }

    /// <summary>
    /// For example, paging within world 3 leaves the title alone, while moving to world 4 shows
    /// world 4's name once.
    /// </summary>
    void ShowWorldTitleUI()
    {
        if (m_PreviousWorldID != m_WorldData.WorldID)
        {
            m_PreviousWorldID = m_WorldData.WorldID;
            m_MainUIMgr.MainTitleUI.ShowTitle(DM.Inst.ManageData.RealWorldName(m_WorldData.WorldID));
        }
    }

    /// <summary>
    /// Invoked by the chatting manager for ActionCheck messages; it asks the server for a kingdom
    /// action check with the flag set to true.
    /// </summary>
    void KingdomActionCheck()
    {
        GL.Inst.HttpNetMgr.KingdomActionCheck(KingdomActionCheckCallBack, true);
    }

    void KingdomActionCheckCallBack(CommonCBData cbData)
    {

    }
}
