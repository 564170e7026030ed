/*
 * Runs the kingdom map scene. LoadScene instantiates the KingdomRoot prefab, binds the shared main
 * UI and adds a KingdomUI component. LateLoadScene subscribes UI refreshes to user and territory
 * data callbacks, and DestroyScene removes them before destroying the root. Camera entry and exit
 * run through the fade: LateLoadSceneInterval and LaunchNextScene fill m_StartCamPos,
 * m_TargetCamPos and m_TargetCamSize, and UpdateEffect interpolates between them by alpha.
 * UpdateScene ticks the data each frame and recomputes the paging arrows, whose clicks ask the
 * server for the neighbouring kingdom address and reload this scene on success.
 */
using System;
using UnityEngine;

public class KingdomScene : FadableScene
{
    const string SCENE_RES_PATH = "Prefabs/KingdomScene/";
    const string EFFECT_RES_PATH = "Prefabs/Effect/";

    const float FOCUS_CAMERA_DURATION = 0.8f;
    const float FOCUS_CAMERA_DELAY = 0.2f;

    /// <summary>
    /// World units trimmed from each horizontal side of the map bounds before UpdateArrowUI decides
    /// whether a paging arrow shows.
    /// </summary>
    const float PAGING_ARROW_GAB = 50;

    /// <summary>
    /// Routes main-button clicks from the shared main UI back to this scene. LoadMainUI installs a
    /// new instance on each load.
    /// </summary>
    private class MainButtonEventHandler : MainButtonHndrAdapter
    {
        protected KingdomScene m_KingdomScene;

        public MainButtonEventHandler(KingdomScene kingdomScene)
        {
            m_KingdomScene = kingdomScene;
        }

        public override void OnBtnKingdomClick()
        {
            long myKingdomID = DM.Inst.UserInfoData.CurrKingdomID;
            long targetKingdomID = m_KingdomScene.m_TerritoryData.KingdomID;

            // Acts only when the shown kingdom differs from the user's current one. The base
            // handler's m_KingdomID is set before delegating to it.
            if (myKingdomID != targetKingdomID)
            {
                m_KingdomID = targetKingdomID;
                base.OnBtnKingdomClick();
            }
        }

        public override void OnBtnWorldClick()
        {
            // Opens the world view at the world ID and kingdom address of the user's current
            // kingdom data.
            m_WorldID = DM.Inst.UserInfoData.CurrKingdomData.WorldID;
            m_KingdomAddress = DM.Inst.UserInfoData.CurrKingdomData.KingdomAddress;
            base.OnBtnWorldClick();
        }
    }

    // Member Variables

    //--Remove Scene Objects on Destroy
    GameObject m_KingdomRootObj;
    GameObject m_KingdomCamObj;
    GameObject m_KingdomBGObj;
    GameObject m_KingdomUIObj;
    GameObject m_MapEffectParentObj;
    GameObject m_TerritoryCloudObj;

    UITexture m_KingdomBGTexture;

    UIDraggableCamera m_KingdomDraggableCamera;

    MainUIManager m_MainUIMgr;

    KingdomUI m_KingdomUI;
    GuildData m_GuildData;
    GuildData.GuildCodeData m_GuildCodeData;

    TerritoryData m_TerritoryData;
    KingdomData m_KingdomData;
    KingdomActionData m_KingdomActionData;

    /// <summary>
    /// Read by DestroyScene. LaunchNextScene sets both according to the destination scene.
    /// </summary>
    bool m_DestroyMainUI;
    bool m_StopBGSound;

    //--Camera Animation
    Camera m_KingdomCam;
    Vector2 m_StartCamPos;
    Vector2 m_TargetCamPos;
    float m_TargetCamSize;

    /// <summary>
    /// The land whose info popup OnFadeInEnd opens; it stays null when no land was requested.
    /// </summary>
    KingdomData.LandData m_ShowLandData;

    public KingdomScene()
    {
    }

    //--Scene Part
    public override void LoadScene()
    {
        base.LoadScene();

        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        m_KingdomData = DM.Inst.UserInfoData.CurrKingdomData;
        m_KingdomActionData = DM.Inst.UserInfoData.KingdomActionData;

        m_GuildData = DM.Inst.GuildData;
        m_GuildCodeData = DM.Inst.GuildCodeData;

        
        m_DestroyMainUI = false;
        m_StopBGSound = false;
        m_ShowLandData = null;

        // FindGameObjects must run first, because it sets m_KingdomCam, used just below, and
        // m_KingdomUIObj, used by InitScripts.
        FindGameObjects();
        LoadMainUI();

        GL.Inst.AdjustCameraPixelRect(m_KingdomCam);

        //action은 같이 있는 채팅
        GL.Inst.ChattingMgr.RegAction(GLEnum.ChattingMessageClass.ActionCheck, KingdomActionCheck);

        InitScripts();
    }

    public override void LateLoadScene()
    {
        // Relies on m_KingdomUI, which InitScripts created during LoadScene. DestroyScene removes
        // every handler added here, one for one.
        m_MainUIMgr.SetSceneType(GLEnum.SceneType.KingdomScene);
        m_MainUIMgr.CurrTerritoryData = m_TerritoryData;

        m_MainUIMgr.LArrowBtnUI.BtnClickCallBack += LeftArrowClickCallBack;
        m_MainUIMgr.RArrowBtnUI.BtnClickCallBack += RightArrowClickCallBack;

        m_TerritoryData.UserInfoData.DiamondCountUpdatedCallBack += SetCashBarData;
        m_TerritoryData.UserInfoData.VIPPointUpdatedCallBack += SetCashBarVIPData;

        m_TerritoryData.UserInfoData.TerritoryInfoUpdatedCallBack += m_KingdomUI.UpdateLandUI;
        m_TerritoryData.UserInfoData.UserInfoDataUpdatedCallBack += m_KingdomUI.UpdateLandUI;

        m_TerritoryData.UserInfoData.ActionDataUpdatedCallBack += m_KingdomUI.UpdateActionUI;

        m_TerritoryData.ResCountUpdatedCallBack += SetResBarData;

        // 각종 데이터 설정
        SetCashBarData();
        SetCashBarVIPData();
        SetResBarData();
        SetDecoData();

        // Refreshes the resource bars once a second, in addition to ResCountUpdatedCallBack. The
        // timer component lives on m_KingdomUIObj, so it goes away with the root.
        InstallResBarUpdateTimer();

        ShowMapEffects();

        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.Loop, GLEnum.GlobalSound.BGM_KingdomWorldScene);
           
        GL.Inst.HideLoadingPopup();
    }

    public override void LateLoadSceneInterval()
    {
        // The entry zoom depends on the previous scene: 200 when coming from a territory or
        // shrine, CameraMaxZoom from a kingdom or world, and CAMERA_ZOOM_DEF otherwise.
        switch (GL.Inst.SceneMgr.PrevSceneType)
        {
            case GLEnum.SceneType.TerritoryScene:
            case GLEnum.SceneType.ShrineScene:
                m_TargetCamSize = 200f;
                break;

            case GLEnum.SceneType.KingdomScene:
            case GLEnum.SceneType.WorldScene:
                m_TargetCamSize = CameraMaxZoom;
                break;

            default:
                m_TargetCamSize = CAMERA_ZOOM_DEF;
                break;
        }

        GameObject builingGo = m_KingdomUI.FindFocusObject();
        // Both positions centre on the focus object, one at the entry zoom and one at the default
        // zoom. Each end of the UpdateEffect interpolation therefore pairs a camera size with the
        // position computed for that size.
        m_StartCamPos = GetTargetPos(builingGo, m_KingdomCamObj, m_TargetCamSize);

        m_TargetCamPos = GetTargetPos(builingGo, m_KingdomCamObj, CAMERA_ZOOM_DEF);

    
        DoFadeIn();
    }

    protected override void OnFadeInEnd()
    {
        // From here on, the alpha-1 end of UpdateEffect uses CameraMaxZoom, whatever zoom the
        // scene was entered with.
        m_TargetCamSize = CameraMaxZoom;

        m_TerritoryData.SklllNotifyMgr.CheckHeroNewSkill();

        // Only InitScripts sets this, when a land was targeted and its index was valid.
        if(m_ShowLandData != null)
        {
            KingdomLandInfoPopup landInfoPop = GL.Inst.PopupMgr.EnqueuePopup<KingdomLandInfoPopup>();
            landInfoPop.SelectedLandData = m_ShowLandData;
        }
    }
    

    protected override void UpdateEffect(float alpha)
    {
        base.UpdateEffect(alpha);

        // Alpha 0 gives CAMERA_ZOOM_DEF at m_TargetCamPos, and alpha 1 gives m_TargetCamSize at
        // m_StartCamPos. For example, alpha 0.5 with a target size of 200 puts the size halfway
        // between the default zoom and 200.
        m_KingdomCam.orthographicSize = Mathf.Lerp(CAMERA_ZOOM_DEF, m_TargetCamSize, alpha);
        m_KingdomCamObj.transform.localPosition = Vector2.Lerp(m_TargetCamPos, m_StartCamPos, alpha);
    }

    public override void DestroyScene()
    {
        m_MainUIMgr.LArrowBtnUI.BtnClickCallBack -= LeftArrowClickCallBack;
        m_MainUIMgr.RArrowBtnUI.BtnClickCallBack -= RightArrowClickCallBack;

        m_TerritoryData.UserInfoData.DiamondCountUpdatedCallBack -= SetCashBarData;
        m_TerritoryData.UserInfoData.VIPPointUpdatedCallBack -= SetCashBarVIPData;

        m_TerritoryData.UserInfoData.TerritoryInfoUpdatedCallBack -= m_KingdomUI.UpdateLandUI;
        m_TerritoryData.UserInfoData.UserInfoDataUpdatedCallBack -= m_KingdomUI.UpdateLandUI;

        m_TerritoryData.UserInfoData.ActionDataUpdatedCallBack -= m_KingdomUI.UpdateActionUI;

        m_TerritoryData.ResCountUpdatedCallBack -= SetResBarData;


        // Removes the camera, background, KingdomUI and resource timer in one step, since all of
        // them live under the root.
        UnityEngine.Object.Destroy(m_KingdomRootObj);

        // The main UI and background music survive only when LaunchNextScene chose that for the
        // next scene.
        if (m_DestroyMainUI)
        {
            m_MainUIMgr.Destroy();
        }

        if (m_StopBGSound)
        {
            GL.Inst.SoundMgr.StopGlobalSound(GLEnum.GlobalSound.BGM_KingdomWorldScene);
        }
            
        // User info is saved on every scene exit, as it is on pause and quit.
        GL.Inst.HttpNetMgr.SaveCurrUserInfoData();

        GL.Inst.ChattingMgr.UnregAction(GLEnum.ChattingMessageClass.ActionCheck, KingdomActionCheck);

        base.DestroyScene();
    }

    public override void UpdateScene()
    {
        base.UpdateScene();

        // Data ticks run before UpdateArrowUI each frame. Guild data is ticked only when DM
        // supplied it.
        m_TerritoryData.Update();
        m_KingdomData.Update();
        m_KingdomActionData.Update();

        if (m_GuildData != null)
        {
            m_GuildData.MyGuildUpdate();
        }

        UpdateArrowUI();
    }

    public override void OnApplicationPause(bool pause)
    {
        // On pause, user info is saved. On resume, server time data is resynced unless an external
        // process is running.
        if (pause)
        {
            GL.Inst.HttpNetMgr.SaveCurrUserInfoData();
        }
        else if (!GL.Inst.IsExternalProcessing)
        {
            GL.Inst.TimeMgr.SyncServerData(true);
        }
    }

    public override void OnApplicationQuit()
    {
        GL.Inst.HttpNetMgr.SaveCurrUserInfoData();
    }

    public override void LaunchNextScene(GLEnum.SceneType nextSceneType, bool isReload)
    {

        // The main UI is kept for territory, kingdom, world and shrine and destroyed for any other
        // scene. Music keeps playing only into another kingdom or the world scene.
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

        // Exit camera path: toward a territory or shrine it zooms to 200 on the focus object.
        // Toward a kingdom or world it stays at the camera's own position at CameraMaxZoom.
        // Elsewhere, both ends use the default zoom at the camera's position.
        switch (nextSceneType)
        {
            case GLEnum.SceneType.TerritoryScene:
            case GLEnum.SceneType.ShrineScene:
                m_TargetCamSize = 200f;

                m_StartCamPos = GetTargetPos(m_KingdomUI.FindFocusObject(), m_KingdomCamObj, m_TargetCamSize);
                m_TargetCamPos = GetTargetPos(m_KingdomCamObj, m_KingdomCamObj, CAMERA_ZOOM_DEF);
                break;

            case GLEnum.SceneType.KingdomScene:
            case GLEnum.SceneType.WorldScene:
                m_TargetCamSize = CameraMaxZoom;

                m_StartCamPos = GetTargetPos(m_KingdomCamObj, m_KingdomCamObj, m_TargetCamSize);
                m_TargetCamPos = GetTargetPos(m_KingdomCamObj, m_KingdomCamObj, CAMERA_ZOOM_DEF);
                break;

            default:
                m_StartCamPos = GetTargetPos(m_KingdomCamObj, m_KingdomCamObj, CAMERA_ZOOM_DEF);
                m_TargetCamPos = GetTargetPos(m_KingdomCamObj, m_KingdomCamObj, CAMERA_ZOOM_DEF);
                break;
        }
    }

    // Methods
    private void FindGameObjects()
    {
        // Every scene object hangs off this instance of the KingdomRoot prefab, so DestroyScene
        // only needs to destroy this one object.
        m_KingdomRootObj = UnityEngine.Object.Instantiate(Resources.Load(SCENE_RES_PATH + "KingdomRoot")) as GameObject;

        m_KingdomCamObj = m_KingdomRootObj.transform.Find("KingdomCamera").gameObject;
        m_KingdomBGObj = m_KingdomRootObj.transform.Find("KingdomBGPanel/KingdomBG").gameObject;
        m_KingdomUIObj = m_KingdomRootObj.transform.Find("KingdomPanel/KingdomUI").gameObject;
        m_MapEffectParentObj = m_KingdomRootObj.transform.Find("KingdomPanel/MapEffects").gameObject;

        m_KingdomBGTexture = m_KingdomBGObj.GetComponent<UITexture>();
        m_KingdomBGTexture.mainTexture = GL.Inst.LoadResMgrKingdomBGTexture();

        m_KingdomDraggableCamera = m_KingdomCamObj.GetComponent<UIDraggableCamera>();

        m_KingdomCam = m_KingdomCamObj.GetComponent<Camera>();

        // Hands the camera and background texture to the base class fields.
        m_Camera = m_KingdomCam;
        m_BGTexture = m_KingdomBGTexture;
    }

    private void LoadMainUI()
    {
        m_MainUIMgr = MainUIManager.Inst;
        // Points the shared main buttons at this scene instance.
        m_MainUIMgr.MainBtnUI.ButtonEventHandler = new MainButtonEventHandler(this);
    }

    private void InitScripts()
    {
        // ShowLandInfo is cleared whenever it is read here, so the land popup opens once per
        // request, even when the index is out of range.
        if (DM.Inst.UserInfoData.KingdomLandTargeted && DM.Inst.UserInfoData.ShowLandInfo)
        {
            GLEnum.KingdomLandIndex landIndex = DM.Inst.UserInfoData.KingdomLandTarget;
            // Only indices strictly between None and Count name a land.
            if (landIndex > GLEnum.KingdomLandIndex.None && landIndex < GLEnum.KingdomLandIndex.Count)
            {
                m_ShowLandData = DM.Inst.UserInfoData.CurrKingdomData.GetLandDataAtIndex(landIndex);
            }
            DM.Inst.UserInfoData.ShowLandInfo = false;
        }

        // KingdomUI receives its scene and data references by field assignment right after
        // AddComponent.
        m_KingdomUI = m_KingdomUIObj.AddComponent<KingdomUI>();
        m_KingdomUI.m_KingdomScene = this;
        m_KingdomUI.m_KingdomData = m_KingdomData;
        m_KingdomUI.m_GuildData = m_GuildData;
        m_KingdomUI.m_GuildCodeData = m_GuildCodeData;
        m_KingdomUI.m_KingdomActionData = m_KingdomActionData;
    }

    private void SetDecoBGSprite()
    {
    }

    private void SetCashBarData()
    {
        m_MainUIMgr.UserNameBarUI.DiamonCount = m_TerritoryData.UserInfoData.DiamondCount;
    }

    private void SetCashBarVIPData()
    {
        m_MainUIMgr.UserNameBarUI.VIPPoint = m_TerritoryData.UserInfoData.VIPPoint;
    }

    private void SetDecoData()
    {
        m_MainUIMgr.UserNameBarUI.EventSeasonType = DM.Inst.EventData.GetActiveWeeklyEventSeasonType();
    }

    private void SetResBarData()
    {
        // Copies the UI-facing counts from territory data. This runs on load, on
        // ResCountUpdatedCallBack and on every tick of the one-second timer.
        m_MainUIMgr.ResBarUI.ResStorageCount = m_TerritoryData.UIResStorageCount;
        m_MainUIMgr.ResBarUI.GoldCount = m_TerritoryData.UIGoldCount;
        m_MainUIMgr.ResBarUI.FoodCount = m_TerritoryData.UIFoodCount;
        m_MainUIMgr.ResBarUI.WoodCount = m_TerritoryData.UIWoodCount;
        m_MainUIMgr.ResBarUI.IronCount = m_TerritoryData.UIIronCount;
    }

    private void InstallResBarUpdateTimer()
    {
        SimpleTimer resBarTimer = m_KingdomUIObj.AddComponent<SimpleTimer>();
        resBarTimer.m_Interval = 1.0f;
        resBarTimer.m_IgnoreTimeScale = false;
        resBarTimer.m_CallBack = SetResBarData;
    }

    private void ShowMapEffects()
    {
        UIWidget bgWidget = m_KingdomBGObj.GetComponent<UIWidget>();

        // The bird effect gets the background size as floats plus two further values. The cloud
        // effect below gets the size as ints plus six further values.
        object[] birdArgs = {
                                (float)bgWidget.width,
                                (float)bgWidget.height,
                                1.0f,
                                1.0f,
                            };
        GL.Inst.EffectMgr.ShowEffect(m_MapEffectParentObj, GLEnum.EffectType.MapBirdEffect, birdArgs);

        object[] cloudsArgs = {
                                bgWidget.width,
                                bgWidget.height,
                                0.5f,
                                -7f,
                                5,
                                0.01f,
                                100.0f,
                                0.45f
                              };
        GL.Inst.EffectMgr.ShowEffect(m_MapEffectParentObj, GLEnum.EffectType.MapRealCloudEffect, cloudsArgs);
    }

    public KingdomUI KingdomUI
    {
        get
        {
            return m_KingdomUI;
        }
    }

    public void FocusKingdomCamera(GameObject target)
    {
        if (target != null)
        {
            // Ignores a null target. Otherwise it moves the camera to the target using
            // FOCUS_CAMERA_DURATION and FOCUS_CAMERA_DELAY.
            GL.Inst.MoveDraggableCamera(m_KingdomCam, target.transform.position, FOCUS_CAMERA_DURATION, FOCUS_CAMERA_DELAY);
        }
    }

    public void ShowActionInfo(KingdomActionData.ReqData actionReqData)
    {
        m_KingdomUI.ShowActionEvent(actionReqData);
    }

    private void UpdateArrowUI()
    {
        Camera cam = m_KingdomDraggableCamera.GetComponent<Camera>();
        Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(m_KingdomDraggableCamera.rootForBounds);
        // The map bounds, shrunk by PAGING_ARROW_GAB on each horizontal side. They are built from
        // Vector2, so z is 0.
        Vector3 min = new Vector2(b.min.x + PAGING_ARROW_GAB, b.min.y);
        Vector3 max = new Vector2(b.max.x - PAGING_ARROW_GAB, b.max.y);

        // The viewport corners in screen pixels, converted below to world space so they can be
        // compared with the bounds.
        Vector3 vMin = new Vector3(cam.rect.xMin * Screen.width, cam.rect.yMin * Screen.height, 0.0f);
        Vector3 vMax = new Vector3(cam.rect.xMax * Screen.width, cam.rect.yMax * Screen.height, 0.0f);
        vMin = cam.ScreenToWorldPoint(vMin);
        vMax = cam.ScreenToWorldPoint(vMax);

        // vec is the offset that NGUIMath.ConstrainRect computes to keep the view inside the
        // trimmed bounds. A negative x means the view reaches past the left edge, and a positive x
        // means it reaches past the right edge.
        Vector2 vec = NGUIMath.ConstrainRect(min, max, vMin, vMax);

        // The left arrow also requires an address above 0, so paging never requests address -1.
        // The right arrow has no upper address check here.
        m_MainUIMgr.ShowLeftArrowButtonUI = (vec.x < 0.0f && m_KingdomData.KingdomAddress > 0);
        m_MainUIMgr.ShowRightArrowButtonUI = (vec.x > 0.0f);
    }

    private void LeftArrowClickCallBack()
    {
        // For example, address 4 pages to 3. The world address stays that of the current kingdom.
        GoKingdomScene(m_KingdomData.KingdomAddress - 1);
    }

    private void RightArrowClickCallBack()
    {
        GoKingdomScene(m_KingdomData.KingdomAddress + 1);
    }

    private void GoKingdomScene(long kingdomAddress)
    {
        // The loading popup stays up until KingdomAddrInfoCallBack hides it for a known response
        // code.
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomAddrInfo(m_KingdomData.WorldAddress, kingdomAddress, KingdomAddrInfoCallBack);
    }

    private void KingdomAddrInfoCallBack(CommonCBData cbData)
    {
        // When CheckNTCommonCBData fails, nothing further happens here.
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            KingdomAddrInfoCBData addrCBData = cbData as KingdomAddrInfoCBData;
            int responseCode = addrCBData.AddrResCode;

            switch (responseCode)
            {
                case (int)GLEnum.KingdomAddrRes.Success:
                    GL.Inst.HideLoadingPopup();
                    // Success reloads KingdomScene. This takes the KingdomScene branch of
                    // LaunchNextScene, so the main UI and music carry over.
                    GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.KingdomScene, true);
                    break;

                case (int)GLEnum.KingdomAddrRes.InvalidAddr:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidAddrTitle, GLEnum.MessageStringType.InvalidAddrMessage);
                    break;

                case (int)GLEnum.KingdomAddrRes.InvalidAddrBeginner:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidAddrBeginnerTitle, GLEnum.MessageStringType.InvalidAddrBeginnerMessage);
                    break;

                default:
                    // Unknown response codes show a generic alert.
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    private void KingdomActionCheck()
    {
        // Registered in LoadScene for chatting ActionCheck messages. It asks the server for a
        // kingdom action check.
        GL.Inst.HttpNetMgr.KingdomActionCheck(KingdomActionCheckCallBack, true);
    }

    private void KingdomActionCheckCallBack(CommonCBData cbData)
    {
    }
}
