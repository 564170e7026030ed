/*
 * Runs a map scene on top of FadableScene for the user's current territory. LoadScene caches the
 * territory, kingdom-action and guild data and registers a chat action handler. UpdateScene ticks
 * that data every frame, and LoadBars hooks the name and resource bars to its change callbacks.
 * During the fade-in, UpdateEffect moves the camera zoom toward a target that
 * LateLoadSceneInterval picks from the previous scene, and OnFadeInEnd then queues popups and
 * server requests. User data is saved on pause, quit and destroy, and DestroyScene reads the
 * main-UI flag that LaunchNextScene sets.
 */
using System;
using UnityEngine;

public class TerrShriScene : FadableScene
{
    protected Action m_ResUpdateCallBack = null;

    protected MainUIManager m_MainUIMgr;

    protected TerritoryData m_TerritoryData;
    protected KingdomActionData m_KingdomActionData;
    protected GuildData m_GuildData;

    protected bool m_DestroyMainUI;
    protected float m_TargetCamSize;

    public Action ResUpdateCallBack
    {
        set { m_ResUpdateCallBack = value; }
        get { return m_ResUpdateCallBack; }
    }

    public override void LoadScene()
    {
        base.LoadScene();
        // The same method group is passed to UnregAction in DestroyScene, so the handler must stay
        // a named method rather than a lambda.
        GL.Inst.ChattingMgr.RegAction(GLEnum.ChattingMessageClass.ActionCheck, KingdomActionCheck);

        // LoadBars, UpdateScene and DestroyScene use these cached references without null checks.
        // Only m_GuildData is tested for null, in UpdateScene.
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        m_KingdomActionData = DM.Inst.UserInfoData.KingdomActionData;
        m_GuildData = DM.Inst.GuildData;

        m_DestroyMainUI = false;
        // With this default the zoom lerp has equal ends, so the camera holds CAMERA_ZOOM_DEF
        // unless LateLoadSceneInterval picks another target.
        m_TargetCamSize = CAMERA_ZOOM_DEF;
    }

    /// <summary>
    /// Joins the bars to the data and fills them; the resource bar is refreshed by a timer on the
    /// scene's UI object.
    /// </summary>
    protected void LoadBars(GameObject uiObj)
    {
        // Each += here has a matching -= in DestroyScene with the same method group.
        m_TerritoryData.UserInfoData.DiamondCountUpdatedCallBack += SetCashBarData;
        m_TerritoryData.UserInfoData.VIPPointUpdatedCallBack += SetCashBarVIPData;
        m_TerritoryData.ResCountUpdatedCallBack += SetResBarData;

        // The bars are filled once now, since the callbacks only fire on later changes.
        SetCashBarData();
        SetCashBarVIPData();
        SetResBarData();
        SetDecoData();

        // The timer is a component on uiObj, so it lives as long as that object; DestroyScene does
        // not remove it.
        InstallResBarUpdateTimer(uiObj);
    }

    /// <summary>
    /// Coming from the kingdom or world map the camera starts zoomed out and settles on the
    /// territory as the curtain opens.
    /// </summary>
    public override void LateLoadSceneInterval()
    {
        switch (GL.Inst.SceneMgr.PrevSceneType)
        {
            case GLEnum.SceneType.KingdomScene:
            case GLEnum.SceneType.WorldScene:
                m_TargetCamSize = CameraMaxZoom;
                break;

            default:
                m_TargetCamSize = CAMERA_ZOOM_DEF;
                break;
        }

        // The target size is set before the fade starts because UpdateEffect reads it on every
        // fade step.
        DoFadeIn();
    }

    protected override void UpdateEffect(float alpha)
    {
        base.UpdateEffect(alpha);

        // At alpha 0 the size is CAMERA_ZOOM_DEF and at alpha 1 it is m_TargetCamSize. For
        // example, with CameraMaxZoom as the target, alpha 0.5 gives the midpoint of the two
        // sizes.
        m_Camera.orthographicSize = Mathf.Lerp(CAMERA_ZOOM_DEF, m_TargetCamSize, alpha);
    }

    /// <summary>
    /// Every handler added in LoadBars is removed here, or the shared data would keep calling
    /// into this destroyed scene.
    /// </summary>
    public override void DestroyScene()
    {
        m_TerritoryData.UserInfoData.DiamondCountUpdatedCallBack -= SetCashBarData;
        m_TerritoryData.UserInfoData.VIPPointUpdatedCallBack -= SetCashBarVIPData;
        m_TerritoryData.ResCountUpdatedCallBack -= SetResBarData;

        // The flag stays false from LoadScene unless LaunchNextScene chose a scene outside the
        // four map types.
        if (m_DestroyMainUI)
        {
            m_MainUIMgr.Destroy();
        }

        GL.Inst.HttpNetMgr.SaveCurrUserInfoData();

        GL.Inst.ChattingMgr.UnregAction(GLEnum.ChattingMessageClass.ActionCheck, KingdomActionCheck);

        base.DestroyScene();
    }

    public override void UpdateScene()
    {
        base.UpdateScene();

        m_TerritoryData.Update();
        m_KingdomActionData.Update();

        // The guild data is read once in LoadScene, so a null there skips the guild update for the
        // whole scene.
        if (m_GuildData != null)
        {
            m_GuildData.MyGuildUpdate();
        }
    }

    public override void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            GL.Inst.HttpNetMgr.SaveCurrUserInfoData();
        }
        else if (!GL.Inst.IsExternalProcessing)
        {
            // On resume, the server time is resynced unless GL.Inst.IsExternalProcessing is set.
            // On pause, the user data is saved instead.
            GL.Inst.TimeMgr.SyncServerData(true);
        }
    }

    public override void OnApplicationQuit()
    {
        GL.Inst.HttpNetMgr.SaveCurrUserInfoData();
    }

    /// <summary>
    /// The main UI is shared by the map scenes and survives moves between them; any other scene
    /// tears it down.
    /// </summary>
    public override void LaunchNextScene(GLEnum.SceneType nextSceneType, bool isReload)
    {
        switch (nextSceneType)
        {
            case GLEnum.SceneType.TerritoryScene:
            case GLEnum.SceneType.ShrineScene:
            case GLEnum.SceneType.KingdomScene:
            case GLEnum.SceneType.WorldScene:
                m_DestroyMainUI = false;
                break;

            default:
                m_DestroyMainUI = true;
                break;
        }

        // The flag is set before the base call hands over to the next scene.
        base.LaunchNextScene(nextSceneType, isReload);
    }

    protected override void OnFadeInEnd()
    {
        GL.Inst.ShowCrackLog();

        // The current territory is read fresh from DM here rather than taken from m_TerritoryData.
        var terData = DM.Inst.UserInfoData.CurrTerritoryData;
        // 히어로 속성 변경 팝업 
        if (terData.IsHeroAttrDataExist == true)
        {
            terData.OpenHeroAttrTransPopup();
        }

        // The shop opens on its cash tab only when the config flags purchase data and a client
        // market is set.
        if (DM.Inst.ConfigData.IsPurchaseData && GL.Inst.ClientMarket != GLEnum.MarketType.None)
        {
            var shopPopup = GL.Inst.PopupMgr.EnqueuePopup<ShopItemListPopup>();
            shopPopup.ActiveTab = GLEnum.ShopItemTabType.Cash;
        }

        TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;

        territoryData.SklllNotifyMgr.CheckHeroNewSkill();
        territoryData.SetNewHeroItemUIData();

        DM.Inst.UserInfoData.CheckDailyAttendance(false);

        if (territoryData.IsShrine)
        {
            // The exploration list is requested only for shrine territories.
            GL.Inst.HttpNetMgr.ShrineExplorationList((CommonCBData cbData) =>
            {
                ShrineExplorationListCallBack(cbData);
            });
        }


        //NOTE: 현재 진행중인 영지 들어오면 서버콜 태우자.
        KingdomData.LandData land = DM.Inst.UserInfoData.GetUserTerrKLandData(territoryData.TerritoryID);
        // With no kingdom land entry for this territory, a loading popup blocks the screen while
        // the territory list is fetched.
        if (land == null)
        {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.TerritoryList((CommonCBData cbData) => 
            {
                TerritoryListCallBack(cbData);
            });
        }
        // This runs straight after the requests are sent and does not wait for their replies.
        territoryData.ShowTargetHeroInfo();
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
        // The season decoration is filled once in LoadBars and is not hooked to any change
        // callback.
        m_MainUIMgr.UserNameBarUI.EventSeasonType = DM.Inst.EventData.GetActiveWeeklyEventSeasonType();
    }

    private void SetResBarData()
    {
        // The five bar values come from the territory's UI counts. The one-second timer calls this
        // method too, so counts that grow over time are shown.
        m_MainUIMgr.ResBarUI.ResStorageCount = m_TerritoryData.UIResStorageCount;
        m_MainUIMgr.ResBarUI.GoldCount = m_TerritoryData.UIGoldCount;
        m_MainUIMgr.ResBarUI.FoodCount = m_TerritoryData.UIFoodCount;
        m_MainUIMgr.ResBarUI.WoodCount = m_TerritoryData.UIWoodCount;
        m_MainUIMgr.ResBarUI.IronCount = m_TerritoryData.UIIronCount;
    }

    /// <summary>
    /// Resources grow with time, so the bar is refreshed every second.
    /// </summary>
    private void InstallResBarUpdateTimer(GameObject uiObj)
    {
        SimpleTimer resBarTimer = uiObj.AddComponent<SimpleTimer>();
        resBarTimer.m_Interval = 1.0f;
        resBarTimer.m_IgnoreTimeScale = false;
        resBarTimer.m_CallBack = SetResBarData;
    }

    private void KingdomActionCheck()
    {
        // The request is sent each time the chat manager delivers an ActionCheck message.
        GL.Inst.HttpNetMgr.KingdomActionCheck((CommonCBData cbData) => {
            KingdomActionCheckCallBack(cbData);
        }, true);
    }

    private void ShrineExplorationListCallBack(CommonCBData cbData)
    {
    }

    private void TerritoryListCallBack(CommonCBData cbData)
    {
        // The loading popup is hidden only when CheckNTCommonCBData accepts the reply.
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();
        }
    }

    private void KingdomActionCheckCallBack(CommonCBData cbData)
    {
    }
}
