/*
 * Runs the login scene as a chain of steps: manager init, server config and strings, server
 * choice, session creation, code-data download, resource bundle download, login, and then the
 * first game data requests before moving to the territory or visual novel scene. Some steps arm a
 * flag that UpdateScene polls, and each polled step waits ACTION_DELAY_DURATION on a shared timer
 * before it runs; the other steps continue directly from network and popup callbacks. The progress
 * bar is driven by a shared pair of counters that each ShowProgressUI call resets. Errors either
 * relaunch this scene with the server list forced open or drop back to the login UI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoginScene : FadableScene
{
    
    /// <summary>
    /// Folder under Resources that the LoginPanel and StartIntro prefabs are loaded from in
    /// FindGameObjects.
    /// </summary>
    private const string SCENE_RES_PATH = "Prefabs/LoginScene/";

    /////////////////////////////////////////////////////////////
    // Private Static

    /////////////////////////////////////////////////////////////
    // Private Field 

    #region GameObject Field

    // Game UI용 3D Object
    GameObject m_GameUIRootObj;

    // Sub xScene ObjField
    GameObject m_LoginPanelObj;
    /// <summary>
    /// Child panels of the instantiated LoginPanel; they are switched on and off so that at most
    /// one of the login UI and the main progress UI is active.
    /// </summary>
    GameObject m_LoginUIObj;
    GameObject m_ProgressUIObj;
    GameObject m_SubProgressUIObj;
    GameObject m_VersionLabelObj;
    GameObject m_GoogleLogoObj;
    GameObject m_AppleLogoObj;
    GameObject m_LogoBrirevan;

    /// <summary>
    /// Objects of the separately instantiated StartIntro prefab; its root is destroyed with the
    /// panel in DestroyScene.
    /// </summary>
    GameObject m_StartIntroRootObj;
    GameObject m_StartIntroCamObj;
    GameObject m_StartIntroBGTextureObj;
    GameObject m_StartIntroRatingObj;

    #endregion

    #region Component Field
    UILabel m_VersionLabel;
    UITexture m_LogoBrirevanTexture;
    UITexture m_GameRatingTexture;
    UITexture m_StartIntroBGTexture;
    #endregion

    #region Script Field
    /// <summary>
    /// Behaviours added at runtime by InitScripts rather than set up in the prefab; the two
    /// progress UIs share one type.
    /// </summary>
    private LoginSceneLoginUI     m_LoginUI;
    private LoginSceneProgressUI  m_ProgressUI;
    private LoginSceneProgressUI  m_SubProgressUI;
    #endregion

    #region Data struct Field
    /// <summary>
    /// Main quest picked in CheckMainQuest; the visual novel callbacks read it after the method
    /// returns, so it must stay set until the scene launch.
    /// </summary>
    private UserQuestData m_MainQuestData;
    #endregion

    #region Primitive Field
    /// <summary>
    /// Step flags polled by UpdateScene; each is cleared by its Update method when it fires, so
    /// each armed step runs once.
    /// </summary>
    bool m_CheckInit;
    bool m_CheckLogin;
    bool m_CheckAutoLogin;
    bool m_LoadCodeData;
    bool m_LoadBundleData;

    /// <summary>
    /// Bundle download size after division by 1024; LoadResourceProgressCallBack only rewrites the
    /// message when it is above zero.
    /// </summary>
    private float m_DownloadBundleSize;
    private float m_ActionDelayDeltaTime;
    /// <summary>
    /// Number of server config retries; its parity picks the address in LoadServerConfig(bool), and
    /// a successful config load resets it to 0.
    /// </summary>
    private int m_ServerErrorCount;

    #endregion

    #region Sequence Field
    /// <summary>
    /// Number of successful callbacks so far and the number expected by the current ShowProgressUI
    /// call; their ratio is the bar value, and during code data loading the success count is also
    /// the index of the next loader.
    /// </summary>
    private int m_NTCBSuccessCount;
    private int m_NTCallCount;
    /// <summary>
    /// Code data version from the hash list, held here and only written to ConfigData once every
    /// loader has succeeded.
    /// </summary>
    private int m_LoadedCodeDataVersion;

    /// <summary>
    /// Seconds each polled step waits after its flag is set; all polled steps share
    /// m_ActionDelayDeltaTime.
    /// </summary>
    private const float ACTION_DELAY_DURATION = 0.25f;

    /// <summary>
    /// Code data loaders taking a result callback and a flag, filled by StartLoadCodeData and later
    /// called one at a time by index.
    /// </summary>
    System.Action<Action<CommonCBData>, bool>[] m_CodeDataActions;

    /// <summary>
    /// m_IsNoticePopup is true while the notice popup is open and blocks CheckMainQuest;
    /// m_IsStartWait records that CheckMainQuest was put off so CloseNotice can resume it.
    /// </summary>
    bool m_IsNoticePopup;
    bool m_IsStartWait;
    string m_ProgressUIMsg;
    #endregion

    /////////////////////////////////////////////////////////////
    // Public Static

    /////////////////////////////////////////////////////////////
    // Public Field



    /////////////////////////////////////////////////////////////
    // Public methods

    public override void LoadScene()
    {
        // Resets every instance flag and counter, because a server change or error relaunches this
        // same scene type; the static m_IsServerChange is left alone on purpose.
        base.LoadScene();

        GL.Inst.FrameRate = 30;

        m_MainQuestData = null;
        m_CheckInit = false;
        m_CheckLogin = false;
        m_CheckAutoLogin = false;
        m_LoadCodeData = false;
        m_LoadBundleData = false;
        m_IsNoticePopup = false;
        m_IsStartWait = false;
        m_DownloadBundleSize = 0f;
        m_ActionDelayDeltaTime = 0f;
        m_ServerErrorCount = 0;

        FindGameObjects();

        // Requires FindGameObjects first, since the intro camera only exists once the StartIntro
        // prefab is instantiated.
        GL.Inst.AdjustCameraPixelRect(m_StartIntroCamObj.GetComponent<Camera>());

        InitScripts(); 
        DoStretch();
        SetUIData();
        
    }

    public override void LateLoadScene()
    {
        // The login and progress panels start hidden; ShowProgressUI just below activates the main
        // progress panel.
        m_LoginUIObj.SetActive(false);
        m_ProgressUIObj.SetActive(false);
        m_SubProgressUIObj.SetActive(false);

        // On the first scene of the run, LastServerID is cleared, so CreateSessionCallBack sees a
        // different server and goes through the code data and bundle downloads.
        if (GL.Inst.SceneMgr.PrevSceneType == GLEnum.SceneType.None)
        {
            DM.Inst.ConfigData.LastServerID = -1;
        }

        GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.Loop, GLEnum.LoginSceneSound.BGM_LoginScene);

        GL.Inst.HideLoadingPopup();

        DoFadeIn();

        // Two steps are counted here, matching the two IncreaseProgressValue calls in
        // InitManagers.
        ShowProgressUI(GLEnum.MessageStringType.LoadingInitGameMessage, 2);

        // Arms the first polled step; UpdateCheckInit calls InitManagers after 0.25 seconds.
        m_CheckInit = true;

        // Paired with the removal in DestroyScene so a relaunched scene does not leave an extra
        // handler behind.
        GL.Inst.PopupMgr.PopupChangeCallBack += PopupChangeCallBack;



    }

    public override void DestroyScene()
    {
        // Tears down what LoadScene and LateLoadScene set up: the popup handler, both instantiated
        // prefabs, the banner and the 30 fps frame rate.
        GL.Inst.PopupMgr.PopupChangeCallBack -= PopupChangeCallBack;
        UnityEngine.Object.Destroy(m_LoginPanelObj);
        UnityEngine.Object.Destroy(m_StartIntroRootObj);

        GL.Inst.GoogleADMgr.HideBottomBanner();

        GL.Inst.FrameRate = DM.Inst.ConfigData.FrameRate;

        base.DestroyScene();
    }

    public override void UpdateScene()
    {
        base.UpdateScene();

        if (m_CheckInit == true)
        {
            UpdateCheckInit();
        }

        // Login needs two conditions: m_CheckLogin, set once bundles and the policy check are
        // done, and m_CheckAutoLogin, set by the AutoLogin callback or directly on the path that
        // skips code data.
        if (m_CheckLogin == true && m_CheckAutoLogin == true)
        {
            UpdateCheckLogin();
        }

        if (m_LoadCodeData == true)
        {
            UpdateLoadCodeData();
        }

        if (m_LoadBundleData == true)
        {
            UpdateLoadBundleData();
        }
            
    }

    /// <summary>
    /// Called from the login UI; the account popup runs StartLoginProcess when it finishes.
    /// </summary>
    public void OnBtnStartClick()
    {
        AccountPopup accountPopup = GL.Inst.PopupMgr.ShowPopup<AccountPopup>();
        accountPopup.m_AccountType = AccountPopup.AccountType.Login;
        accountPopup.m_EndProcessCallBack = StartLoginProcess;
        accountPopup.m_ConfigData = DM.Inst.ConfigData;
    }

    /// <summary>
    /// Clearing ServerID makes LoadLocalLanguageCallBack find no current server after the relaunch,
    /// so the server list popup opens.
    /// </summary>
    public void OnBtnServerChangeClick()
    {
        DM.Inst.ConfigData.ServerID = -1;
        GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LoginScene, true);
    }

    /////////////////////////////////////////////////////////////
    // Private methods

    #region Set UI data
    private void FindGameObjects()
    {
        // The panel is parented under the shared game UI root; all Find paths below are relative
        // to the instantiated prefabs and throw if a child is renamed.
        m_GameUIRootObj = GL.Inst.GameUIRootObj;

        m_LoginPanelObj = GameObject.Instantiate(Resources.Load(SCENE_RES_PATH + "LoginPanel")) as GameObject;
        m_LoginPanelObj.transform.parent = m_GameUIRootObj.transform;

        m_LoginUIObj = m_LoginPanelObj.transform.Find("Anchor_MM/LoginUI").gameObject;
        m_ProgressUIObj = m_LoginPanelObj.transform.Find("Anchor_MM/ProgressUI").gameObject;
        m_SubProgressUIObj = m_LoginPanelObj.transform.Find("Anchor_MM/SubProgressUI").gameObject;

        m_VersionLabelObj = m_LoginPanelObj.transform.Find("Anchor_BL/VersionUI/LabelOffset/VersionLabel").gameObject;


        m_GoogleLogoObj = m_LoginPanelObj.transform.Find("Anchor_BR/LogoGoogle").gameObject;
        m_AppleLogoObj = m_LoginPanelObj.transform.Find("Anchor_BR/LogoApple").gameObject;

        m_LogoBrirevan = m_LoginPanelObj.transform.Find("Anchor_TR/LogoBrirevan").gameObject;
        m_StartIntroRatingObj = m_LoginPanelObj.transform.Find("Anchor_TL/LogoRating").gameObject;

        m_VersionLabel = m_VersionLabelObj.GetComponent<UILabel>();

        m_LogoBrirevanTexture = m_LogoBrirevan.GetComponent<UITexture>();

        m_GameRatingTexture = m_StartIntroRatingObj.GetComponent<UITexture>();

        m_StartIntroRootObj = GameObject.Instantiate(Resources.Load(SCENE_RES_PATH + "StartIntro")) as GameObject;
        m_StartIntroCamObj = m_StartIntroRootObj.transform.Find("StartIntroCamera").gameObject;
        m_StartIntroBGTextureObj = m_StartIntroRootObj.transform.Find("StartIntroPanel/StartIntroBG").gameObject;
        m_StartIntroBGTexture = m_StartIntroBGTextureObj.GetComponent<UITexture>();


        // Only the store logo that matches the client market is shown; for any other market both
        // stay hidden.
        m_GoogleLogoObj.SetActive(GL.Inst.ClientMarket == GLEnum.MarketType.GooglePlay);
        m_AppleLogoObj.SetActive(GL.Inst.ClientMarket == GLEnum.MarketType.AppleStore);
    }

    private void InitScripts()
    {
        // m_LoginUI gets a back reference to this scene, which the progress UIs do not.
        m_LoginUI = m_LoginUIObj.AddComponent<LoginSceneLoginUI>();
        m_LoginUI.m_LoginScene = this;

        m_ProgressUI = m_ProgressUIObj.AddComponent<LoginSceneProgressUI>();
        m_SubProgressUI = m_SubProgressUIObj.AddComponent<LoginSceneProgressUI>();
    }

    private void DoStretch()
    {
    }

    private void SetUIData()
    {
        // The version label stays empty until a server is chosen and SetVersionString runs.
        m_VersionLabel.text = string.Empty;

        m_LogoBrirevanTexture.mainTexture = GL.Inst.LoadStartIntroTexture();

        int lastChatpter = DM.Inst.ConfigData.LastMainQuestChapter;
        // The intro background depends on the last main quest chapter saved in config.
        m_StartIntroBGTexture.mainTexture = GL.Inst.LoadStartBGTexture(lastChatpter);
        m_GameRatingTexture.mainTexture = LoadStartRatingTexture();
    }

    /// <summary>
    /// Picks the rating logo from the configured language: Korean and English each have their own
    /// texture, and any other language gets the default.
    /// </summary>
    private Texture LoadStartRatingTexture()
    {
        string ratingTextureStr;

        switch (DM.Inst.ConfigData.LanguageCode)
        {
            case SystemLanguage.Korean:
                ratingTextureStr = "Intro_Logo_A12";
                break;
            case SystemLanguage.English:
                ratingTextureStr = "Intro_Rate_ESRB_T";
                break;
            default:
                ratingTextureStr = "Intro_Rate_IARC_12";
                break;
        }


        return Resources.Load("Textures/StartIntro/" + ratingTextureStr) as Texture;
    }

    /// <summary>
    /// Static, so it outlives the relaunch that NTErrorCallBackServerChange starts; the next
    /// LoadLocalLanguageCallBack reads it to force the server list open and then clears it.
    /// </summary>
    static bool m_IsServerChange = false;

    /// <summary>
    /// Adds a looping rotating texture as a sibling of the intro background, on the same layer.
    /// Depth is decoNum + 1, so deco 2 draws at depth 3. Direction true spins to +360 degrees on z
    /// and false to -360.
    /// </summary>
    private void AddIntroDeco(int decoNum, bool Direction, float duration, Vector3 position)
    {
        GameObject decoObj = new GameObject();
        decoObj.name = "StartIntroDeco";

        decoObj.layer = m_StartIntroBGTextureObj.layer;
        decoObj.transform.parent = m_StartIntroBGTextureObj.transform.parent;

        UITexture decoTexture = decoObj.AddComponent<UITexture>();
        decoTexture.mainTexture = GL.Inst.LoadStartDecoTexture(decoNum);
        decoTexture.MakePixelPerfect();
        decoTexture.depth = decoNum + 1;

        // add tweenrotation
        TweenRotation tweenRotation = decoObj.AddComponent<TweenRotation>();
        tweenRotation.from = Vector3.zero;
        tweenRotation.to = new Vector3(0f, 0f, Direction ? 360f : -360f);
        tweenRotation.style = UITweener.Style.Loop;
        tweenRotation.duration = duration;

        decoObj.transform.localPosition = position;
        decoObj.transform.localScale = new Vector3(0.8f, 0.8f, 1f);

    }

    /// <summary>
    /// Same as the four-argument overload, with a fixed local position of (0, -70, 10).
    /// </summary>
    private void AddIntroDeco(int decoNum, bool Direction, float duration)
    {
        Vector3 vect = new Vector3(0f, -70f, 10f);
        AddIntroDeco(decoNum, Direction, duration, vect);
    }

    private void SetVersionString()
    {
        m_VersionLabel.text = GL.Inst.ClientVersionForUI;
    }

    /// <summary>
    /// Starts a new progress phase: resets the success count, sets how many IncreaseProgressValue
    /// calls fill the bar, and keeps the base message in m_ProgressUIMsg for later restores.
    /// </summary>
    private void ShowProgressUI(GLEnum.MessageStringType messageType, int callCount)
    {
        m_NTCBSuccessCount = 0;
        m_NTCallCount = callCount;

        m_ProgressUI.Message = m_ProgressUIMsg = GL.Inst.LocalStringMgr.GetMessageString(messageType);

        m_ProgressUI.ProgressValue = 0;

        m_ProgressUIObj.SetActive(true);
        m_LoginUIObj.SetActive(false);
    }

    /// <summary>
    /// Shows auto-login sub progress as step over total, e.g. step 2 of 4 gives 0.5, and logs each
    /// message to Firebase Analytics under "autologin".
    /// </summary>
    private void ShowSubProgressUI(int step, int total, string msg)
    {
        m_SubProgressUI.Message = "Login - " + msg;
        m_SubProgressUI.ProgressValue = (float)step / (float)total;

        Firebase.Analytics.FirebaseAnalytics.LogEvent("autologin",
            new Firebase.Analytics.Parameter("msg", msg));

        m_SubProgressUIObj.SetActive(true);
    }

    /// <summary>
    /// Refreshes the login UI before showing it and hides both progress panels; this is where the
    /// login path ends on failure or when no auto login is possible.
    /// </summary>
    private void ShowLoginUI()
    {
        m_LoginUI.UpdateUIData();

        m_ProgressUIObj.SetActive(false);
        m_SubProgressUIObj.SetActive(false);
        m_LoginUIObj.SetActive(true);
    }
    #endregion

    #region Process UI

    /// <summary>
    /// Adds one success and sets the bar to success over expected, e.g. 3 of 13 gives about 0.23.
    /// It also restores the base message, replacing any detail added by SetProgressUIMessage.
    /// </summary>
    private void IncreaseProgressValue()
    {
        m_NTCBSuccessCount++;
        m_ProgressUI.ProgressValue = (float)m_NTCBSuccessCount / (float)m_NTCallCount;
        m_ProgressUI.Message = m_ProgressUIMsg;
    }

    /// <summary>
    /// Adds a detail line in parentheses under the current base message without changing the bar
    /// value.
    /// </summary>
    public void SetProgressUIMessage(string msg)
    {
        m_ProgressUI.Message = string.Format("{0}\n({1})", m_ProgressUIMsg, msg);
    }
    #endregion

    #region - Start Process (1 Step)

    /// <summary>
    /// The two increments fill the two-step bar set in LateLoadScene. LoadServerConfig then starts
    /// a new two-step phase.
    /// </summary>
    private void InitManagers()
    {
        IncreaseProgressValue();
        //////////////////////////////////////////////////
        // Managers Init
        GL.Inst.InitManagers();

        // The chat login flag is cleared here and set back to true in ServerTimeCallBack after the
        // server time arrives.
        GL.Inst.ChattingMgr.IsLoggedInToChatServer = false; // 접속되는 순간 플래그 초기화.

        IncreaseProgressValue();

        //////////////////////////////////////////////////
        // do web process
        LoadServerConfig();
            
    }

    private void UpdateCheckInit()
    {
        // Adds frame time until 0.25 seconds have passed; the same wait is used in every polled
        // step.
        m_ActionDelayDeltaTime += Time.deltaTime;

        if (m_ActionDelayDeltaTime < ACTION_DELAY_DURATION)
        {
            return;
        }

        // The flag and timer are cleared before InitManagers, so the step cannot fire again on the
        // next frame.
        m_CheckInit = false;
        m_ActionDelayDeltaTime = 0;

        // init operation
        InitManagers();
    }

    /// <summary>
    /// Logs a "dataload" event; data defaults to -1 when the step has no value to report.
    /// </summary>
    private void FirebaseGameLoadLog(string type, int data = -1)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("dataload",
            new Firebase.Analytics.Parameter("type", type),
            new Firebase.Analytics.Parameter("data", (long)data));
    }

    #endregion

    #region - Load Server & Local Language String

    private void LoadServerConfig()
    {
        // Two steps: one in LoadServerConfigCallBack and one in LoadLocalLanguageCallBack.
        ShowProgressUI(GLEnum.MessageStringType.LoadingServerInfoMessage, 2);
        FirebaseGameLoadLog("LoadServerConfig");

        GL.Inst.HttpNetMgr.LoadServerConfig("https://config.example/Godwars/config/Godwars_Config.cfg", LoadServerConfigCallBack);
    }

    /// <summary>
    /// Retry path; it does not reset progress. Each call first increments m_ServerErrorCount, so
    /// the first retry (count 1) uses the second address and the second retry (count 2) uses the
    /// same address as the first load, alternating from then on.
    /// </summary>
    private void LoadServerConfig(bool isOK)
    {
        FirebaseGameLoadLog("LoadServerConfig");

        GL.Inst.HttpNetMgr.LoadServerConfig(++m_ServerErrorCount % 2 == 0 ? "https://config.example/Godwars/config/Godwars_Config.cfg" : "https://203.0.113.10/Godwars/config/Godwars_Config.cfg", LoadServerConfigCallBack);
    }

    private void LoadServerConfigCallBack(CommonCBData cbData)
    {
        // Result codes 1, 2, 3, 10 and 99 are paired with the config retry; if CheckNTCommonCBData
        // reports failure, this chain stops here.
        Dictionary<int, Action<bool>> actionDic = new Dictionary<int, Action<bool>>();

        actionDic.Add(1, LoadServerConfig);
        actionDic.Add(2, LoadServerConfig);
        actionDic.Add(3, LoadServerConfig);
        actionDic.Add(10, LoadServerConfig);
        actionDic.Add(99, LoadServerConfig);

        if (!GL.Inst.CheckNTCommonCBData(cbData, actionDic))
        {
            return;
        }

        IncreaseProgressValue();

        // A successful load resets the retry count, so a later retry starts again with the second
        // address.
        m_ServerErrorCount = 0;

        LoadServerConfigCBData loadServerConfiCBData = cbData as LoadServerConfigCBData;

        FirebaseGameLoadLog("LoadServerString");

        // Server strings load before server selection; on failure the whole config load is retried
        // rather than the string load alone.
        GL.Inst.LocalStringMgr.LoadServerString(loadServerConfiCBData.SupportLangData, (bool isOK) =>
        {
            if (isOK == true)
            {
                LoadLocalLanguageCallBack(cbData);
            }
            else
            {
                LoadServerConfig(true);
            }
        });
    }

    private void LoadLocalLanguageCallBack(CommonCBData cbData)
    {
        IncreaseProgressValue();

        LoadServerConfigCBData loadServerConfiCBData = cbData as LoadServerConfigCBData;

        ServerConfig.ServerData curServerData = null;

        // ServerID -1 means no server is chosen, so curServerData stays null and the server list
        // popup opens.
        if (DM.Inst.ConfigData.ServerID != -1)
        {
            curServerData = GL.Inst.ServerCfg.GetServerData(DM.Inst.ConfigData.ServerID);
        }

        // A server change forced by an error also opens the list, even when the saved server is
        // still valid.
        if (curServerData == null || m_IsServerChange == true)
        {
            m_IsServerChange = false;

            ServerListPopup serverList = GL.Inst.PopupMgr.ShowPopup<ServerListPopup>();

            serverList.ServerConfigData = loadServerConfiCBData;
            serverList.ServerListEndingCallBack = ServerListPopupEndingCallBack;
            serverList.SelectedServerData = null;
        }
        else
        {
            ServerListPopupEndingCallBack(curServerData);
        }
    }

    /// <summary>
    /// Receives the chosen server, either from the popup or directly from the saved ID. A null
    /// choice ends the chain here.
    /// </summary>
    private void ServerListPopupEndingCallBack(ServerConfig.ServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        FirebaseGameLoadLog("ServerID", serverData.ServerID);

        // When moving to a server that is neither the last loaded nor the saved one, the login
        // server is reset, and stored credentials are cleared unless the account is logged in and
        // the server supports the saved login type.
        if (DM.Inst.ConfigData.LastServerID != serverData.ServerID && DM.Inst.ConfigData.ServerID != serverData.ServerID)
        {
            if (GL.Inst.AccountMgr.IsLogin == false || serverData.IsSupportLoginType(DM.Inst.ConfigData.LoginType) == false)
            {
                DM.Inst.ConfigData.LoginType = GLEnum.LoginType.None;
                DM.Inst.ConfigData.LoginID = string.Empty;
                DM.Inst.ConfigData.LoginPW = string.Empty;
            }

            DM.Inst.ConfigData.LoginServer = -1;
        }

        DM.Inst.ConfigData.ServerID = serverData.ServerID;

        // 점검중 혹은 승인 필요.
        if (serverData.ServerState >= GLEnum.ServerState.Maintenance)
        {
            CommonCBData cbData = new CommonCBData();
            cbData.ResCode = 99;
            cbData.ResMessage = serverData.NoticeMessage;

            GL.Inst.ShowNTErrorAlertPopup(cbData, NTErrorCallBackServerChange);
        }
        else
        {
            // Copies the chosen server's endpoints and limits into the network manager; every
            // later request in this scene uses them.
            GL.Inst.HttpNetMgr.ServerID = serverData.ServerID;
            GL.Inst.HttpNetMgr.ServerName = serverData.ServerName;
            GL.Inst.HttpNetMgr.ServerUrl = serverData.ServerUrl;
            GL.Inst.HttpNetMgr.BundleUrl = serverData.BundleUrl;
            GL.Inst.HttpNetMgr.ChatServerUrl = serverData.ChatServerUrl;
            GL.Inst.HttpNetMgr.VideoUrl = serverData.VideoUrl;
            GL.Inst.HttpNetMgr.BundleMaxSize = serverData.BundleMaxSize;
            GL.Inst.HttpNetMgr.CodeDataRequestTimeout = serverData.CodeDataRequestTimeout;
            GL.Inst.HttpNetMgr.RequestTimeout = serverData.RequestTimeout;

            SetVersionString();

            // The banner is kept hidden while the notice popup is open.
            if (m_IsNoticePopup == false)
            {
                GL.Inst.GoogleADMgr.ShowBottomBanner();
            }

            // A single-step phase: CreateSessionCallBack's increment fills it.
            ShowProgressUI(GLEnum.MessageStringType.ConnectServerMessage, 1);
            FirebaseGameLoadLog("CreateSession", (int)DM.Inst.ConfigData.LanguageCode);
            GL.Inst.HttpNetMgr.CreateSession(DM.Inst.ConfigData.LanguageCode, CreateSessionCallBack);
        }
    }
    #endregion

    #region - Create Session (2 Step)

    /// <summary>
    /// Called when the notice popup closes. It resumes a CheckMainQuest that was put off while the
    /// notice was open; m_IsNoticePopup is cleared first so that call proceeds.
    /// </summary>
    private void CloseNotice()
    {
        m_IsNoticePopup = false;
        if (m_IsStartWait == true)
        {
            CheckMainQuest();
            m_IsStartWait = false;
        }

    }

    private void CreateSessionCallBack(CommonCBData cbData)
    {
        // Increments before the error check, so the bar fills even on an error result.
        IncreaseProgressValue();

        Dictionary<int, Action<bool>> actionDic = new Dictionary<int, Action<bool>>();

        actionDic.Add(1, NTErrorCallBackServerChange);
        actionDic.Add(99, NTErrorCallBackServerChange);

        if (GL.Inst.CheckNTCommonCBData(cbData, actionDic) == false)
        {
            return;
        }

        // Version and notice checks only run on result code 0; any other code that passes the
        // check goes straight to the branch below.
        if (cbData.ResCode == 0)
        {
            CreateSessionCBData createSessionCBData = cbData as CreateSessionCBData;

            GL.Inst.NoticeID = createSessionCBData.LastNoticeID;

            // Prompts when the client version is lower than the latest and this version has not
            // been declined before. The return stops the first pass; the rest only runs after the
            // answer.
            if (GL.Inst.ClientVersion.CompareTo(createSessionCBData.LastClientVersion) < 0 && DM.Inst.ConfigData.IsNewVerCheck(createSessionCBData.LastClientVersion) == true)
            {
                    GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.NewVersionCheckTitle, GLEnum.MessageStringType.NewVersionCheckMessage, isOK =>
                    {
                        if (isOK == true)
                        {
                            GL.Inst.MarketURL = createSessionCBData.MarketURL;
                            GL.Inst.DefaultCLVersionErrorCallBack(true);
                        }
                        else
                        {
                            // Declining saves this version as checked and runs this method again
                            // with the same data; that second pass adds another increment.
                            DM.Inst.ConfigData.SetNewVerCheck(createSessionCBData.LastClientVersion);
                            CreateSessionCallBack(cbData);
                        }
                    });
                    return;
               
            }
            // if last notice changed, show notice popup
            if (DM.Inst.ConfigData.IsDisplayNotice() == true)
            {
                NotifyPopup notifyPopup = GL.Inst.PopupMgr.ShowPopup<NotifyPopup>();
                notifyPopup.m_CloseCallBack = CloseNotice;

                m_IsNoticePopup = true;
            }

            // While the notice popup is open the banner is hidden; CloseNotice and
            // PopupChangeCallBack decide when it shows again.
            if (m_IsNoticePopup == true)
            {
                GL.Inst.GoogleADMgr.HideBottomBanner();
            }
        }

        // from previous
        if (DM.Inst.ConfigData.LastServerID == DM.Inst.ConfigData.ServerID)
        {
           
                m_CheckAutoLogin = true;
                CheckLogin();
           
                
        }
        else
        {
            StartLoadCodeData();
        }

    }

    
    #endregion

    #region - DownLoad Codedata(3 Step)

    private void StartLoadCodeData()
    {
        // Thirteen loaders. Their order sets the progress order, because AllCodeDataCallBack uses
        // the success count as the next index.
        m_CodeDataActions =
            new System.Action<Action<CommonCBData>, bool>[]
            {
                GL.Inst.HttpNetMgr.FormatCodeData,
                GL.Inst.HttpNetMgr.BuildingCodeData,
                GL.Inst.HttpNetMgr.HeroUnitCodeData,
                GL.Inst.HttpNetMgr.ArmUnitCodeData,
                GL.Inst.HttpNetMgr.TechCodeData,
                GL.Inst.HttpNetMgr.VisualNovelCodeData,
                GL.Inst.HttpNetMgr.QuestCodeData,
                GL.Inst.HttpNetMgr.ShopItemCodeData,
                GL.Inst.HttpNetMgr.BundleInfoCodeData,
                GL.Inst.HttpNetMgr.ManageInfoCodeData,
                GL.Inst.HttpNetMgr.VIPInfoCodeData, 
                GL.Inst.HttpNetMgr.GuildCodeData,
                GL.Inst.HttpNetMgr.EventCodeData
            };

        m_LoadedCodeDataVersion = 0;
        FirebaseGameLoadLog("CodeDataHashList");
        // The hash list supplies the version to save later. On success, every loader is first
        // called with a null callback and true; the ordered loading with callbacks follows in
        // UpdateLoadCodeData.
        GL.Inst.HttpNetMgr.CodeDataHashList(cbData => {
            if (cbData.ResCode == 0)
            {
                CodeDataHashListCBData response = cbData as CodeDataHashListCBData;

                m_LoadedCodeDataVersion = response.CodeDataVersion;

                m_LoadCodeData = true;

                foreach(var startLoad in m_CodeDataActions){
                    startLoad.Invoke(null, true);
                }
            }
            else
            {
                // A failed hash list request shows an alert whose callback relaunches the scene
                // with the server list forced open.
                GL.Inst.ShowNTErrorAlertPopup(cbData, NTErrorCallBackServerChange);
            }
        });

    }

    private void UpdateLoadCodeData()
    {
        m_ActionDelayDeltaTime += Time.deltaTime;

        if (m_ActionDelayDeltaTime < ACTION_DELAY_DURATION)
        {
            return;
        }

        m_LoadCodeData = false;
        m_ActionDelayDeltaTime = 0;

        // 프로그래스 UI 변경됨

        GL.Inst.AccountMgr.AutoLogin(()=>{
            m_CheckAutoLogin = true;
        },
        ShowSubProgressUI);

        // The bar counts one step per loader, so with 13 loaders each success adds 1/13.
        ShowProgressUI(GLEnum.MessageStringType.LoadingCodeDataMessage, m_CodeDataActions.Length);

        // Only the first loader is called here; each success in AllCodeDataCallBack starts the
        // next.
        m_CodeDataActions[0].Invoke(AllCodeDataCallBack, false);
    }

    /// <summary>
    /// Advances the code data chain. After success k the count is k, which is both the progress
    /// numerator and the index of the next loader, e.g. after the first success index 1 runs. When
    /// the count reaches the loader count, the version is saved and the bundle step is armed.
    /// </summary>
    void AllCodeDataCallBack(CommonCBData cbData)
    {
        if (cbData.ResCode == 0)
        {
            IncreaseProgressValue();

            // 마지막 콜에 도착 했다면...
            if (m_NTCBSuccessCount >= m_NTCallCount)
            {
                DM.Inst.ConfigData.CodeDataVersion = m_LoadedCodeDataVersion;

                m_LoadBundleData = true;
            }
            else // 아직 도착 안함.
            {
                m_CodeDataActions[m_NTCBSuccessCount].Invoke(AllCodeDataCallBack, false);
            }
        }
        else
        {
            // 재시도 : 재서버선택, 로그인으로..
            Dictionary<int, Action<bool>> actionDic = new Dictionary<int, Action<bool>>();

            actionDic.Add(99, NTErrorCallBackServerChange);
            actionDic.Add(101, NTErrorCallBackServerChange);

            GL.Inst.ShowNTErrorAlertPopup(cbData, actionDic);
        }
    }

    #endregion

    #region - DownLoad resource bundle data(4 Step)

    /// <summary>
    /// Runs the bundle step after the shared 0.25 second wait. The progress phase is opened with
    /// zero steps because the value comes from LoadResourceProgressCallBack, not from
    /// IncreaseProgressValue.
    /// </summary>
    private void UpdateLoadBundleData()
    {
        m_ActionDelayDeltaTime += Time.deltaTime;

        if (m_ActionDelayDeltaTime < ACTION_DELAY_DURATION)
        {
            return;
        }

        m_LoadBundleData = false;
        m_ActionDelayDeltaTime = 0;

        ShowProgressUI(GLEnum.MessageStringType.LoadingBundleDataMessage, 0);

        m_DownloadBundleSize = GL.Inst.ResourceMgr.GetDownloadSize();

        // The raw size is divided by 1024 before the check and the message, so 2048 becomes 2.
        m_DownloadBundleSize = m_DownloadBundleSize / 1024.0f;
        // 다운로드량이 0이면 바로 리소스 로드한다.
        if (m_DownloadBundleSize <= 0.0f)
        {
            GL.Inst.ResourceMgr.LoadResource(LoadResourceCompletionCallBack, LoadResourceProgressCallBack);
        }
        // 그 외에는 다운로드 여부를 물어본다.
        else
        {
            string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DownloadBundleDataTitle);

            string msg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DownloadBundleDataMessage);

            // The scaled size fills the placeholder in the localized download question.
            msg = string.Format(msg, m_DownloadBundleSize);

            GL.Inst.ShowConfirmPopup(title, msg, DownloadResourceConfirmCallBack);
        }
    }

    /// <summary>
    /// Accepting starts the download; declining relaunches the scene with the server list forced
    /// open.
    /// </summary>
    public void DownloadResourceConfirmCallBack(bool ok)
    {
        if (ok == true)
        {
            GL.Inst.ResourceMgr.LoadResource(LoadResourceCompletionCallBack, LoadResourceProgressCallBack);
        }
        else
        {
            NTErrorCallBackServerChange(true);
        }
    }

    /// <summary>
    /// The bar takes the manager's value directly. The message is only rewritten for a real
    /// download and shows the value times 100, so 0.42 reads as 42.
    /// </summary>
    public void LoadResourceProgressCallBack(float progress)
    {
        m_ProgressUI.ProgressValue = progress;

        if (m_DownloadBundleSize > 0)
        {
            string bundleMsg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DownloadingBundleDataMessage);
            bundleMsg = string.Format(bundleMsg, m_ProgressUI.ProgressValue * 100.0f);

            m_ProgressUI.Message = bundleMsg;
        }
        
    }

    void LoadResourceCompletionCallBack(ResCompResult result)
    {
        bool myISSuccess = result.IsSuccess;

        if (myISSuccess == true)
        {
            // Records that this server's code data and bundles are loaded, so the next
            // CreateSessionCallBack can skip straight to login.
            DM.Inst.ConfigData.LastServerID = DM.Inst.ConfigData.ServerID;

            GL.Inst.SoundMgr.MakeGlobalSoundList();

            // When IsKakao is false, the policy check and banner logic in CheckLogin run first.
            // Otherwise login is armed at once, and the policy popup appears in LoginProcess
            // before the login UI.
            if(GL.Inst.IsKakao == false)
            {
                CheckProvision();
            }
            else
            {
                m_CheckLogin = true;
            }
        }
        else
        {
            // Falls back to "Unknown" when the result has no error text; closing the alert
            // relaunches with a server change.
            string msgTxt = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorBundleDataVersionWithPoint, result.Error ?? "Unknown");

            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NTMSG_ErrorTitle, msgTxt, NTErrorCallBackServerChange);
        }
    }

    #endregion

    #region - Provision Check before Login

    private void CheckProvision()
    {
        // Shows the policy popup when the config reports that the server's policy version still
        // needs showing; login is armed only after the popup is destroyed.
        if(DM.Inst.ConfigData.ShowProvision(DM.Inst.ManageData.PolicyVersion))
        {
            ShowProvision(CheckLogin);
        }
        else
        {
            CheckLogin();
        }
    }

    private void ShowProvision(Action callBack)
    {
        // Hides the banner while the policy popup is open; the popup's destroy callback continues
        // the flow.
        GL.Inst.GoogleADMgr.HideBottomBanner();
        ProvisionPopup provisionPopup = GL.Inst.PopupMgr.ShowPopup<ProvisionPopup>();
        provisionPopup.DestroyCallBack = callBack;
    }

    /// <summary>
    /// Arms the login step; UpdateCheckLogin still waits for m_CheckAutoLogin as well.
    /// </summary>
    private void CheckLogin()
    {
        if (m_IsNoticePopup == false)
        {
            GL.Inst.GoogleADMgr.ShowBottomBanner();
        }

        m_CheckLogin = true;
    }

    #endregion

    #region - Login (5 Step)
    private void UpdateCheckLogin()
    {
        m_ActionDelayDeltaTime += Time.deltaTime;

        if (m_ActionDelayDeltaTime < ACTION_DELAY_DURATION)
        {
            return;
        }

        // Both gate flags are cleared, so a later login needs both to be set again.
        m_CheckLogin = false;
        m_CheckAutoLogin = false;
        m_ActionDelayDeltaTime = 0;

        m_SubProgressUIObj.SetActive(false);

        FirebaseGameLoadLog("ServerLogin");

        GL.Inst.AccountMgr.ServerLogin(LoginProcess);
            
    }

    /// <summary>
    /// With a usable auto login, game data loading starts at once. Otherwise the player sees the
    /// login UI, behind the policy popup when IsKakao is true.
    /// </summary>
    private void LoginProcess(bool autoLogin)
    {
        if (autoLogin == true)
        {
            // The chain through QuestListCallBack makes nine increments; the guild and kingdom
            // branches each add an increment when they skip a request, so the count is the same on
            // every path.
            ShowProgressUI(GLEnum.MessageStringType.LoadingGameDataMessage, 9);

            FirebaseGameLoadLog("ServerTime");

            GL.Inst.HttpNetMgr.ServerTime(ServerTimeCallBack, true);
        }
        else
        {
            if(GL.Inst.IsKakao == true)
            {
                ShowProvision(ShowLoginUI);
            }
            else
            {
                ShowLoginUI();
            }
            
        }
    }

    // for login
    private void StartLoginProcess()
    {
        ShowProgressUI(GLEnum.MessageStringType.LoadingGameDataMessage, 8);

        FirebaseGameLoadLog("ServerTime");

        GL.Inst.HttpNetMgr.ServerTime(ServerTimeCallBack, true);
    }

    /// <summary>
    /// Manager setup runs before the result check, so it runs even when the request fails. Login
    /// errors below go to NTErrorCallBackLogin, which shows the login UI again.
    /// </summary>
    private void ServerTimeCallBack(CommonCBData cbData)
    {
        GL.Inst.InitAfterManagers();
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        IncreaseProgressValue();

        ServerTimeCBData serverTimeCBData = cbData as ServerTimeCBData;

        GL.Inst.TimeMgr.ServerTime = serverTimeCBData.CurrServerTime;

        // Clears the flag that InitManagers set to false, now that the server time is known.
        GL.Inst.ChattingMgr.IsLoggedInToChatServer = true;

        FirebaseGameLoadLog("ChatConfigData");

        GL.Inst.HttpNetMgr.ChatConfigData(ChatConfigDataCallBack);
    }

    private void ChatConfigDataCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        IncreaseProgressValue();

        FirebaseGameLoadLog("UserInfo");

        GL.Inst.HttpNetMgr.UserInfo(UserInfoCallBack);
    }

    /// <summary>
    /// Code 10 relaunches with a server change and 99 returns to the login UI. On success the user
    /// ID from the loaded data is set as the analytics user.
    /// </summary>
    private void UserInfoCallBack(CommonCBData cbData)
    {
        Dictionary<int, Action<bool>> actionDic = new Dictionary<int, Action<bool>>();

        actionDic.Add(10, NTErrorCallBackServerChange);
        actionDic.Add(99, NTErrorCallBackLogin);

        if (GL.Inst.CheckNTCommonCBData(cbData, actionDic) == false)
        {
            return;
        }

        Firebase.Analytics.FirebaseAnalytics.SetUserId(DM.Inst.UserInfoData.UserID.ToString());

        IncreaseProgressValue(); 

        FirebaseGameLoadLog("KingdomActionList");

        GL.Inst.HttpNetMgr.KingdomActionList(KingdomActionListCallBack);
    }

    private void KingdomActionListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        IncreaseProgressValue(); 

        FirebaseGameLoadLog("TerritoryList");

        GL.Inst.HttpNetMgr.TerritoryList(TerritoryListCallBack);
    }

    private void TerritoryListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        IncreaseProgressValue(); 

        FirebaseGameLoadLog("MyGuildInfo");

        GL.Inst.HttpNetMgr.MyGuildInfo(MyGuildInfoCallBack);
    }

    private void MyGuildInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        IncreaseProgressValue();

        // Guild buildings are only requested for a player in a guild; otherwise an increment
        // stands in for that request so the step count stays the same.
        if (DM.Inst.GuildData.HasJoinedGuild == true)
        {
            FirebaseGameLoadLog("GuildBuildingList");

            GL.Inst.HttpNetMgr.GuildBuildingList(GuildBuildingListCallBack);
        }
        else
        {
            IncreaseProgressValue();

            FirebaseGameLoadLog("TerritoryInfo");

            GL.Inst.HttpNetMgr.TerritoryInfo(TerritoryInfoCallBack); 
        }

        
    }

    private void GuildBuildingListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        IncreaseProgressValue();

        FirebaseGameLoadLog("TerritoryInfo");

        GL.Inst.HttpNetMgr.TerritoryInfo(TerritoryInfoCallBack);
    }

    private void TerritoryInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }



        // A player without a kingdom type first needs CheckTerrKingdomType; otherwise an increment
        // stands in for it before the quest list.
        if(DM.Inst.UserInfoData.KingdomType == GLEnum.KingdomType.None)
        {
            FirebaseGameLoadLog("CheckTerrKingdomType");

            GL.Inst.HttpNetMgr.CheckTerrKingdomType(CheckTerrKingdomTypeCallBack);
        }
        else
        {
            IncreaseProgressValue();

            FirebaseGameLoadLog("QuestList");

            GL.Inst.HttpNetMgr.QuestList(QuestListCallBack);
        }
    }

    private void CheckTerrKingdomTypeCallBack(CommonCBData cbData)
    {
        

        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        IncreaseProgressValue();

        FirebaseGameLoadLog("QuestList");

        GL.Inst.HttpNetMgr.QuestList(QuestListCallBack);
    }

    private void QuestListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        IncreaseProgressValue();

        CheckMainQuest();
    }

    /// <summary>
    /// Puts itself off while the notice popup is open and is run again by CloseNotice. With no main
    /// quest it goes straight to the territory scene; otherwise it loads visual novel data first.
    /// </summary>
    private void CheckMainQuest()
    {
        if (m_IsNoticePopup == true)
        {
            m_IsStartWait = true;
            return;
        }
        m_MainQuestData = DM.Inst.UserInfoData.GetMainQuestData();

        if (m_MainQuestData == null)
        {
            GL.Inst.ShowLoadingPopup();
            LaunchNextScene(GLEnum.SceneType.TerritoryScene, false);
        }
        else
        {
            IncreaseProgressValue();

            FirebaseGameLoadLog("VisualNovelSceneDataList");

            // m_MainQuestData is kept in a field so the two visual novel callbacks can reuse its
            // visual novel ID.
            GL.Inst.HttpNetMgr.VisualNovelSceneDataList(m_MainQuestData.MissionData.VisualNovelID, VisualNovelSceneDataListCallBack);
        }
    }

    private void VisualNovelSceneDataListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        IncreaseProgressValue();

        FirebaseGameLoadLog("VisualNovelLogList");

        GL.Inst.HttpNetMgr.VisualNovelLogList(m_MainQuestData.MissionData.VisualNovelID, VisualNovelLogListCallBack);
    }

    private void VisualNovelLogListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, NTErrorCallBackLogin) == false)
        {
            return;
        }

        GL.Inst.ShowLoadingPopup();

        // Sets the visual novel for the main quest, with the territory scene as the scene named
        // next, before the scene launch.
        DM.Inst.VNDataMgr.SetCurrVisualNovel(m_MainQuestData.MissionData.VisualNovelID, m_MainQuestData, GLEnum.SceneType.TerritoryScene);

        LaunchNextScene(GLEnum.SceneType.VisualNovelScene, false);
    }
    #region - Error Call back

    /// <summary>
    /// The ok value is not read. Setting the static flag before the relaunch makes the next
    /// LoadLocalLanguageCallBack open the server list.
    /// </summary>
    private void NTErrorCallBackServerChange(bool ok)
    {
        m_IsServerChange = true;
        GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LoginScene, true);
    }

    /// <summary>
    /// A bool overload so the login fallback fits the result-handler signature used by
    /// CheckNTCommonCBData.
    /// </summary>
    private void NTErrorCallBackLogin(bool ok)
    {
        NTErrorCallBackLogin();
    }

    private void NTErrorCallBackLogin()
    {
        ShowLoginUI();
    }

    /// <summary>
    /// Hides the loading popup and exits the application.
    /// </summary>
    private void NTErrorCallBackQuit(bool ok)
    {
        GL.Inst.HideLoadingPopup();
        GL.Inst.ApplicationExit();
    }

    #endregion

    #endregion

    #region - Panel change callback
    /// <summary>
    /// Registered in LateLoadScene. The banner comes back whenever the popup manager reports that
    /// no popup is shown.
    /// </summary>
    private void PopupChangeCallBack(bool isPopup)
    {
       if(isPopup == false)
        {
            GL.Inst.GoogleADMgr.ShowBottomBanner();
        }
    }
    #endregion
}
