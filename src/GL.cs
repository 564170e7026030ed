using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's logic singleton. GameStarter.Start calls Start, which builds everything the scenes
/// use from their first frame under a persistent root object ("GameMain"): the NGUI UI root and
/// UI camera, the scene, popup, sound, effect and ad managers, the HTTP network manager, the time
/// and string managers and the server config; the scene manager then launches LogoScene.
/// InitManagers (LoginScene) adds the account, chat, resource, notification and in-app managers.
/// Start builds everything anew each time, so a test can start the game again after
/// UnityEngine.Engine.Reset().
///
/// Choices by platform and market (this build is the game's Google Play build, run on a desktop by
/// the player): ClientMarket is GooglePlay and Google Play is supported, so the store is
/// AndroidGoogleInAppManager, the ads CommonGoogleADManager and the notifications
/// IOSNotificationManager, the one notification manager that the code has; the other stores keep
/// their Dummy* managers. No Kakao, no Facebook Gameroom, no video; the platform is the desktop's.
/// </summary>
public class GL
{
	public enum ErrorCode
	{
		SUCCESS			= 0,
		LIMIT_DAY_COUNT	= 1,
	}

	private static GL			s_Inst;

	public static GL Inst
	{
		get
		{
			if (s_Inst == null)
				s_Inst = new GL();
			return s_Inst;
		}
	}

	/// <summary>
	/// Forgets the instance, so the next GL.Inst is a new one (tests, after Engine.Reset).
	/// </summary>
	public static void ResetInstance()
	{
		s_Inst = null;
	}

	#region fields
	private const string			CLIENT_VERSION		= "1.0.0";
	private const float				UI_SCREEN_HEIGHT	= 720f;
	// The Google store's public key is the publisher's and is not in the source: a placeholder, as the hosts are.
	private const string			GOOGLE_LICENSE_KEY	= "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	private GameObject				m_RootObj;
	private GameObject				m_GameUIRootObj;
	private Camera					m_UICamera;
	private Vector2					m_UICameraScreenSize;

	private SceneManager			m_SceneMgr;
	private PopupManager			m_PopupMgr;
	private SoundManager			m_SoundMgr;
	private TimeManager				m_TimeMgr;
	private LocalStringManager		m_LocalStringMgr;
	private EffectManager			m_EffectMgr;
	private IGoogleADManager		m_GoogleADMgr;
	private HttpNetworkManager		m_HttpNetMgr;
	private ServerConfig			m_ServerCfg;
	private LoadingPopup			m_LoadingPopup;

	private AccountManager			m_AccountMgr;
	private ChattingManager			m_ChattingMgr;
	private IResourceManager		m_ResourceMgr;
	private INotificationManager	m_NotifyMgr;
	private DataRefreshManager		m_DataRefreshManager;
	private IAppleInAppManager		m_AppleInAppMgr;
	private IGoogleInAppManager		m_GoogleInAppMgr;
	private IAmazonInAppManager		m_AmazonInAppMgr;
	private IFacebookInAppManager	m_FBInAppMgr;
	private IOneInAppManager		m_IOneInAppMgr;
	private InstantMessageManager	m_InstantMessageMgr;
	private ScreenEffectScene		m_ScreenEffectMgr;
	private FeedbackUI				m_FeedbackUI;
	private bool					m_IsInitManager;

	private string					m_DeviceUniqueID;
	private long					m_NoticeID			= -1;
	private string					m_MarketURL			= string.Empty;
	private int						m_FrameRate			= 30;
	private bool					m_VibrateOn;
	#endregion

	#region properties
	public GameObject RootObj { get { return m_RootObj; } }
	public GameObject GameUIRootObj { get { return m_GameUIRootObj; } }
	public Camera UICamera { get { return m_UICamera; } }

	/// <summary>
	/// The UI screen in NGUI units: 720 high, as wide as the screen's aspect makes it.
	/// </summary>
	public Vector2 UICameraScreenSize { get { return m_UICameraScreenSize; } }

	/// <summary>
	/// Half the UI screen's width (640 on a 16:9 screen).
	/// </summary>
	public float UICameraSize { get { return m_UICameraScreenSize.x * 0.5f; } }

	public SceneManager SceneMgr { get { return m_SceneMgr; } }
	public PopupManager PopupMgr { get { return m_PopupMgr; } }
	public SoundManager SoundMgr { get { return m_SoundMgr; } }
	public TimeManager TimeMgr { get { return m_TimeMgr; } }
	public LocalStringManager LocalStringMgr { get { return m_LocalStringMgr; } }
	public EffectManager EffectMgr { get { return m_EffectMgr; } }
	public IGoogleADManager GoogleADMgr { get { return m_GoogleADMgr; } }
	public HttpNetworkManager HttpNetMgr { get { return m_HttpNetMgr; } }
	public ServerConfig ServerCfg { get { return m_ServerCfg; } }

	public AccountManager AccountMgr { get { return m_AccountMgr; } }
	public ChattingManager ChattingMgr { get { return m_ChattingMgr; } }
	public IResourceManager ResourceMgr { get { return m_ResourceMgr; } }
	public INotificationManager NotifyMgr { get { return m_NotifyMgr; } }
	public DataRefreshManager DataRefreshManager { get { return m_DataRefreshManager; } }
	public IAppleInAppManager AppleInAppMgr { get { return m_AppleInAppMgr; } }
	public IGoogleInAppManager GoogleInAppMgr { get { return m_GoogleInAppMgr; } }
	public IAmazonInAppManager AmazonInAppMgr { get { return m_AmazonInAppMgr; } }
	public IFacebookInAppManager FBInAppMgr { get { return m_FBInAppMgr; } }
	public IOneInAppManager IOneInAppMgr { get { return m_IOneInAppMgr; } }
	public ScreenEffectScene ScreenEffectMgr { get { return m_ScreenEffectMgr; } }
	public FeedbackUI FeedbackUI { get { return m_FeedbackUI; } }
	public bool IsInitManager { get { return m_IsInitManager; } }

	public RuntimePlatform Platform { get { return Application.platform; } }
	public GLEnum.MarketType ClientMarket { get { return GLEnum.MarketType.GooglePlay; } }
	public bool IsKakao { get { return false; } }
	public bool IsFBGameroom { get { return false; } }
	public bool IsGooglePlaySupport { get { return true; } }
	public bool IsVideoPlaySupport { get { return false; } }
	public bool IsAndroidReqPermission { get { return false; } }
	public bool IsDebugMode { get { return Debug.isDebugBuild; } }
	public bool IsTestServer { get { return false; } }

	public string ClientVersion { get { return CLIENT_VERSION; } }
	public string ClientVersionForUI { get { return "Ver " + CLIENT_VERSION; } }

	/// <summary>
	/// The guest login id: a GUID kept in the PlayerPrefs (made on first use).
	/// </summary>
	public string DeviceUniqueID
	{
		get
		{
			if (string.IsNullOrEmpty(m_DeviceUniqueID))
			{
				ConfigData configData = DM.Inst.ConfigData;
				m_DeviceUniqueID = configData.GetDeviceUUID();
				if (string.IsNullOrEmpty(m_DeviceUniqueID))
					m_DeviceUniqueID = configData.MakeDeviceUUID();
			}
			return m_DeviceUniqueID;
		}
	}

	/// <summary>
	/// ISO 3166 country of the device, from the system's region.
	/// </summary>
	public string DeviceCountryCode
	{
		get
		{
			try
			{
				return System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;
			}
			catch (ArgumentException)
			{
				return "US";
			}
		}
	}

	public long NoticeID { get { return m_NoticeID; } set { m_NoticeID = value; } }
	public string MarketURL { get { return m_MarketURL; } set { m_MarketURL = value; } }

	public int FrameRate
	{
		get { return m_FrameRate; }
		set
		{
			m_FrameRate = value;
			Application.targetFrameRate = value;
		}
	}

	public bool VibrateOn { get { return m_VibrateOn; } set { m_VibrateOn = value; } }
	public bool IsExternalProcessing { get; set; }

	// Hand-over values between a popup and the scene it opens.
	public long TargetHeroHiredID { get; set; }
	public GLEnum.BuildingType TargetBuildingType { get; set; }
	public int TargetTabIndex { get; set; }
	public int TargetSubTabIndex { get; set; }
	public Vector3 EffectPosition { get; set; }
	#endregion

	private GL()
	{
		TargetHeroHiredID = -1;
	}

	#region start and managers
	/// <summary>
	/// Builds everything anew and launches LogoScene.
	/// </summary>
	public void Start()
	{
		m_IsInitManager = false;
		m_AccountMgr = null;
		m_ChattingMgr = null;
		m_ResourceMgr = null;
		m_NotifyMgr = null;
		m_DataRefreshManager = null;
		m_AppleInAppMgr = null;
		m_GoogleInAppMgr = null;
		m_AmazonInAppMgr = null;
		m_FBInAppMgr = null;
		m_IOneInAppMgr = null;
		m_InstantMessageMgr = null;
		m_ScreenEffectMgr = null;
		m_FeedbackUI = null;
		m_DeviceUniqueID = null;
		m_NoticeID = -1;
		TargetHeroHiredID = -1;
		IsExternalProcessing = false;

		m_RootObj = new GameObject("GameMain");
		UnityEngine.Object.DontDestroyOnLoad(m_RootObj);

		CreateUIRoot();

		ConfigData configData = DM.Inst.ConfigData;
		FrameRate = configData.FrameRate > 0 ? configData.FrameRate : 30;
		m_VibrateOn = configData.VibrateOn;

		m_TimeMgr = new TimeManager();
		m_LocalStringMgr = new LocalStringManager();
		m_ServerCfg = new ServerConfig();

		m_SceneMgr = AddManager<SceneManager>("SceneManager");
		m_PopupMgr = AddManager<PopupManager>("PopupManager");
		m_SoundMgr = AddManager<SoundManager>("SoundManager");

		m_EffectMgr = AddManager<EffectManager>("EffectManager");
		m_EffectMgr.Init();

		CommonGoogleADManager googleADMgr = AddManager<CommonGoogleADManager>("GoogleADManager");
		googleADMgr.Init();
		m_GoogleADMgr = googleADMgr;

		// HttpNetworkManager.Init puts its protocol object beside it, so it lives on a child of
		// the root.
		m_HttpNetMgr = AddManager<HttpNetworkManager>("HttpNetworkManager");
		m_HttpNetMgr.Init();

		CreateLoadingPopup();

		m_SceneMgr.LaunchScene(GLEnum.SceneType.LogoScene, 0f, false);
	}

	private T AddManager<T>(string name) where T : Component
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = m_RootObj.transform;
		return obj.AddComponent<T>();
	}

	/// <summary>
	/// The NGUI root ("GameUIRoot", where popups and panels go) and its orthographic UI camera.
	/// </summary>
	private void CreateUIRoot()
	{
		float aspect = (float)Screen.width / (float)Screen.height;
		m_UICameraScreenSize = new Vector2(Mathf.Round(UI_SCREEN_HEIGHT * aspect), UI_SCREEN_HEIGHT);

		m_GameUIRootObj = new GameObject("GameUIRoot");
		m_GameUIRootObj.transform.parent = m_RootObj.transform;
		UIRoot uiRoot = m_GameUIRootObj.AddComponent<UIRoot>();
		uiRoot.scalingStyle = UIRoot.Scaling.Constrained;
		uiRoot.manualHeight = (int)UI_SCREEN_HEIGHT;
		m_GameUIRootObj.AddComponent<UIPanel>();

		GameObject cameraObj = new GameObject("UICamera");
		cameraObj.transform.parent = m_GameUIRootObj.transform;
		m_UICamera = cameraObj.AddComponent<Camera>();
		m_UICamera.orthographic = true;
		m_UICamera.orthographicSize = 1f;
		cameraObj.AddComponent<global::UICamera>();
	}

	private void CreateLoadingPopup()
	{
		GameObject loadingObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/LoadingPopup")) as GameObject;
		loadingObj.name = "LoadingPopup";
		loadingObj.transform.parent = m_GameUIRootObj.transform;
		m_LoadingPopup = loadingObj.AddComponent<LoadingPopup>();
		m_LoadingPopup.Hide();
	}

	/// <summary>
	/// Adds the managers the login needs (account, chat, resources, notifications, in-app). Called
	/// on every LoginScene load; what exists is kept.
	/// </summary>
	public void InitManagers()
	{
		if (m_AccountMgr == null)
		{
			m_AccountMgr = AddManager<AccountManager>("AccountManager");
			m_AccountMgr.Init();
		}
		if (m_ChattingMgr == null)
		{
			m_ChattingMgr = AddManager<ChattingManager>("ChattingManager");
			m_ChattingMgr.Init();
		}
		InitResourceManager();
		if (m_NotifyMgr == null)
		{
			IOSNotificationManager notifyMgr = AddManager<IOSNotificationManager>("NotificationManager");
			notifyMgr.Init();
			m_NotifyMgr = notifyMgr;
		}
		if (m_AppleInAppMgr == null)
		{
			DummyAppleInAppManager appleInAppMgr = AddManager<DummyAppleInAppManager>("AppleInAppManager");
			appleInAppMgr.Init();
			m_AppleInAppMgr = appleInAppMgr;

			AndroidGoogleInAppManager googleInAppMgr = AddManager<AndroidGoogleInAppManager>("GoogleInAppManager");
			googleInAppMgr.InitLicenseKey(GOOGLE_LICENSE_KEY);
			googleInAppMgr.Init();
			m_GoogleInAppMgr = googleInAppMgr;

			DummyAmazonInAppManager amazonInAppMgr = AddManager<DummyAmazonInAppManager>("AmazonInAppManager");
			amazonInAppMgr.Init();
			m_AmazonInAppMgr = amazonInAppMgr;

			DummyFacebookInAppManager fbInAppMgr = AddManager<DummyFacebookInAppManager>("FacebookInAppManager");
			m_FBInAppMgr = fbInAppMgr;

			DummyOneInAppManager oneInAppMgr = AddManager<DummyOneInAppManager>("OneInAppManager");
			oneInAppMgr.Init();
			m_IOneInAppMgr = oneInAppMgr;
		}
		if (m_DataRefreshManager == null)
			m_DataRefreshManager = AddManager<DataRefreshManager>("DataRefreshManager");

		m_IsInitManager = true;
	}

	/// <summary>
	/// The resource manager follows ConfigData.ResBundleType: packaged resources or downloaded
	/// bundles. A changed choice replaces the manager.
	/// </summary>
	private void InitResourceManager()
	{
		bool useBundle = DM.Inst.ConfigData.ResBundleType == GLEnum.ResBundleType.Download;
		if (m_ResourceMgr != null && (m_ResourceMgr is BundleResManager) == useBundle)
			return;

		if (m_ResourceMgr != null)
			UnityEngine.Object.Destroy(((Component)m_ResourceMgr).gameObject);

		if (useBundle)
			m_ResourceMgr = AddManager<BundleResManager>("ResourceManager");
		else
			m_ResourceMgr = AddManager<PackageResManager>("ResourceManager");
		m_ResourceMgr.Init();
	}

	/// <summary>
	/// Runs after every login (the ServerTime reply): the in-game helpers and the data refresh.
	/// What exists is kept.
	/// </summary>
	public void InitAfterManagers()
	{
		if (m_InstantMessageMgr == null)
		{
			m_InstantMessageMgr = AddManager<InstantMessageManager>("InstantMessageManager");
			m_InstantMessageMgr.Init();
		}
		if (m_ScreenEffectMgr == null)
		{
			m_ScreenEffectMgr = AddManager<ScreenEffectScene>("ScreenEffectScene");
			m_ScreenEffectMgr.Init();
		}
		if (m_FeedbackUI == null)
		{
			m_FeedbackUI = AddManager<FeedbackUI>("FeedbackUI");
			m_FeedbackUI.Init();
		}
		m_DataRefreshManager.Init();
	}

	/// <summary>
	/// Picks the language (the saved one, else the system's) and loads its built-in table.
	/// </summary>
	public void InitLang()
	{
		ConfigData configData = DM.Inst.ConfigData;
		SystemLanguage lang = configData.LanguageCode;
		if (lang == SystemLanguage.Unknown)
		{
			lang = Application.systemLanguage;
			if (lang == SystemLanguage.Unknown)
				lang = SystemLanguage.English;
			configData.LanguageCode = lang;
		}
		m_LocalStringMgr.LoadBuiltInString(lang);
	}

	/// <summary>
	/// Switches between packaged resources and downloaded bundles, then starts again from the logo.
	/// </summary>
	public void ChangeBundle(GLEnum.ResBundleType bundleType)
	{
		DM.Inst.ConfigData.ResBundleType = bundleType;
		InitResourceManager();
		m_SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LogoScene, true);
	}

	public void OnApplicationQuit()
	{
		DebugLog("GL::OnApplicationQuit()");
	}

	public void ApplicationExit()
	{
		Application.Quit();
	}
	#endregion

	#region debug log
	public void DebugLog(string message)
	{
		Debug.Log(message);
	}

	public void DebugLogWarning(string message)
	{
		Debug.LogWarning(message);
	}

	public void DebugLogError(string message)
	{
		Debug.LogError(message);
	}
	#endregion

	#region loading, alert and confirm popups
	public void ShowLoadingPopup()
	{
		m_LoadingPopup.Show(false);
	}

	/// <summary>
	/// The loading indicator without the dimmed background.
	/// </summary>
	public void ShowQLoadingPopup()
	{
		m_LoadingPopup.Show(true);
	}

	public void HideLoadingPopup()
	{
		if (m_LoadingPopup != null)
			m_LoadingPopup.Hide();
	}

	public void SetLoadingPopupText(string text)
	{
		m_LoadingPopup.Message = text;
	}

	private AlertPopup ShowMessagePopup<T>(string title, string message, Action<bool> callBack) where T : AlertPopup
	{
		T popup = m_PopupMgr.ShowPopup<T>();
		popup.m_Title = title;
		popup.m_Message = message;
		popup.m_CallBack = callBack;
		return popup;
	}

	public void ShowAlertPopup(string title, string message, Action<bool> callBack = null)
	{
		ShowMessagePopup<AlertPopup>(title, message, callBack);
	}

	public void ShowAlertPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message, Action<bool> callBack = null)
	{
		ShowAlertPopup(m_LocalStringMgr.GetMessageString(title), m_LocalStringMgr.GetMessageString(message), callBack);
	}

	public void ShowAlertPopup(GLEnum.MessageStringType title, string message, Action<bool> callBack = null)
	{
		ShowAlertPopup(m_LocalStringMgr.GetMessageString(title), message, callBack);
	}

	public void ShowAlertPopup(string title, GLEnum.MessageStringType message, Action<bool> callBack = null)
	{
		ShowAlertPopup(title, m_LocalStringMgr.GetMessageString(message), callBack);
	}

	public void ShowConfirmPopup(string title, string message, Action<bool> callBack)
	{
		ShowMessagePopup<ConfirmPopup>(title, message, callBack);
	}

	public void ShowConfirmPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message, Action<bool> callBack)
	{
		ShowConfirmPopup(m_LocalStringMgr.GetMessageString(title), m_LocalStringMgr.GetMessageString(message), callBack);
	}

	public void ShowConfirmPopup(GLEnum.MessageStringType title, string message, Action<bool> callBack)
	{
		ShowConfirmPopup(m_LocalStringMgr.GetMessageString(title), message, callBack);
	}

	public void ShowConfirmPopup(string title, GLEnum.MessageStringType message, Action<bool> callBack)
	{
		ShowConfirmPopup(title, m_LocalStringMgr.GetMessageString(message), callBack);
	}

	/// <summary>
	/// A confirm popup with a detail text and its own button texts (ButtonStringType.None keeps
	/// the default text).
	/// </summary>
	public void ShowDetailConfirmPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message, string detail, GLEnum.ButtonStringType okType, GLEnum.ButtonStringType cancelType, Action<bool> callBack)
	{
		AlertPopup popup = ShowMessagePopup<ConfirmPopup>(m_LocalStringMgr.GetMessageString(title), m_LocalStringMgr.GetMessageString(message), callBack);
		popup.m_Detail = detail;
		if (okType != GLEnum.ButtonStringType.None)
			popup.m_OKText = m_LocalStringMgr.GetButtonString(okType);
		if (cancelType != GLEnum.ButtonStringType.None)
			popup.m_CancelText = m_LocalStringMgr.GetButtonString(cancelType);
	}

	public void ShowDetailConfirmPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message, GLEnum.MessageStringType detail, GLEnum.ButtonStringType okType, GLEnum.ButtonStringType cancelType, Action<bool> callBack)
	{
		ShowDetailConfirmPopup(title, message, m_LocalStringMgr.GetMessageString(detail), okType, cancelType, callBack);
	}

	/// <summary>
	/// A confirm popup whose detail lists the costs (sprite messages), with the default buttons.
	/// </summary>
	public void ShowDetailConfirmPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message, SpriteMessageData[] spriteMsgData, Action<bool> callBack)
	{
		ShowDetailConfirmPopup(title, message, SpriteMessageText(spriteMsgData), GLEnum.ButtonStringType.None, GLEnum.ButtonStringType.None, callBack);
	}

	public void ShowDetailConfirmPopup(string title, string message, SpriteMessageData[] spriteMsgData, Action<bool> callBack)
	{
		AlertPopup popup = ShowMessagePopup<ConfirmPopup>(title, message, callBack);
		popup.m_Detail = SpriteMessageText(spriteMsgData);
	}

	public void ShowResourceReqConfirmPopup(GLEnum.MessageStringType title, string message, SpriteMessageData spriteMsgData, Action<bool> callBack)
	{
		ShowResourceReqConfirmPopup(title, message, new SpriteMessageData[] { spriteMsgData }, callBack);
	}

	public void ShowResourceReqConfirmPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message, SpriteMessageData spriteMsgData, Action<bool> callBack)
	{
		ShowResourceReqConfirmPopup(title, m_LocalStringMgr.GetMessageString(message), new SpriteMessageData[] { spriteMsgData }, callBack);
	}

	public void ShowResourceReqConfirmPopup(GLEnum.MessageStringType title, string message, SpriteMessageData[] spriteMsgData, Action<bool> callBack)
	{
		AlertPopup popup = ShowMessagePopup<ConfirmPopup>(m_LocalStringMgr.GetMessageString(title), message, callBack);
		popup.m_Detail = SpriteMessageText(spriteMsgData);
	}

	public void ShowResourceReqConfirmPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message, SpriteMessageData[] spriteMsgData, Action<bool> callBack)
	{
		ShowResourceReqConfirmPopup(title, m_LocalStringMgr.GetMessageString(message), spriteMsgData, callBack);
	}

	public void ShowTipConfirmPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType tip, SpriteMessageData[] spriteMsgData, Action<bool> callBack)
	{
		AlertPopup popup = ShowMessagePopup<ConfirmPopup>(m_LocalStringMgr.GetMessageString(title), m_LocalStringMgr.GetMessageString(tip), callBack);
		popup.m_Detail = SpriteMessageText(spriteMsgData);
	}

	private static string SpriteMessageText(SpriteMessageData[] spriteMsgData)
	{
		if (spriteMsgData == null)
			return string.Empty;
		List<string> texts = new List<string>();
		foreach (SpriteMessageData data in spriteMsgData)
		{
			if (data != null)
				texts.Add(data.MsgText);
		}
		return string.Join(" ", texts.ToArray());
	}

	public void ShowConfirmWithHeroPopup(string title, string message, HeroUnitData heroUnitData, Action<bool> callBack)
	{
		ShowConfirmPopup(title, message, callBack);
	}

	public void ShowBannerPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message, string bannerName)
	{
		ShowAlertPopup(title, message);
	}

	/// <summary>
	/// The error alert for a reply whose ResCode is not 0; the callback runs when it closes.
	/// </summary>
	public void ShowNTErrorAlertPopup(CommonCBData cbData, Action<bool> callBack)
	{
		string message = cbData != null && string.IsNullOrEmpty(cbData.ResMessage) == false
			? cbData.ResMessage
			: m_LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorNetwork, cbData != null ? cbData.ResCode : -1);
		ShowAlertPopup(GLEnum.MessageStringType.NTMSG_ErrorTitle, message, callBack);
	}

	/// <summary>
	/// The error alert; on close runs the callback mapped to the reply's ResCode, if any.
	/// </summary>
	public void ShowNTErrorAlertPopup(CommonCBData cbData, Dictionary<int, Action<bool>> callBackDict)
	{
		Action<bool> callBack = null;
		if (cbData != null && callBackDict != null)
			callBackDict.TryGetValue(cbData.ResCode, out callBack);
		ShowNTErrorAlertPopup(cbData, callBack);
	}

	public void ShowNoResCodeAlertPopup(Action<bool> callBack = null)
	{
		ShowAlertPopup(GLEnum.MessageStringType.NTMSG_ErrorTitle, GLEnum.MessageStringType.NTMSG_ErrorServer, callBack);
	}

	/// <summary>
	/// True when the reply succeeded (ResCode 0). Otherwise hides the loading popup and shows the
	/// error alert, whose closing runs callBack (a server lock shows CrackInfoPopup instead).
	/// </summary>
	public bool CheckNTCommonCBData(CommonCBData cbData, Action<bool> callBack = null)
	{
		if (cbData != null && cbData.ResCode == 0)
			return true;

		HideLoadingPopup();
		if (ShowCrackInfoPopup(cbData) == false)
			ShowNTErrorAlertPopup(cbData, callBack);
		return false;
	}

	public bool CheckNTCommonCBData(CommonCBData cbData, Dictionary<int, Action<bool>> callBackDict)
	{
		if (cbData != null && cbData.ResCode == 0)
			return true;

		HideLoadingPopup();
		if (ShowCrackInfoPopup(cbData) == false)
			ShowNTErrorAlertPopup(cbData, callBackDict);
		return false;
	}

	/// <summary>
	/// A server lock (maintenance, earthquake) is waited out in CrackInfoPopup, which counts down
	/// from the reply's StartTime and DurationTime; false for any other reply.
	/// </summary>
	private bool ShowCrackInfoPopup(CommonCBData cbData)
	{
		if (cbData == null || cbData.ResCode != (int)Project.Network.Http.ServerAPIResCode.Maintenance)
			return false;

		m_PopupMgr.ShowPopup<CrackInfoPopup>().m_CommonCBData = cbData;
		return true;
	}

	public void ShowInstantMessage(string message)
	{
		if (m_InstantMessageMgr != null)
			m_InstantMessageMgr.AddMessage(message);
		else
			DebugLog("GL::ShowInstantMessage() : " + message);
	}

	/// <summary>
	/// The instant message manager shows each message for its own time; duration is kept for the
	/// callers that ask for a longer one.
	/// </summary>
	public void ShowInstantMessage(string message, float duration)
	{
		ShowInstantMessage(message);
	}

	public void ShowInstantMessage(GLEnum.MessageStringType messageType)
	{
		ShowInstantMessage(m_LocalStringMgr.GetMessageString(messageType));
	}

	public void ShowLackDiamondConfirmPopup()
	{
		ShowConfirmPopup(GLEnum.MessageStringType.LackDiamondConfirmTitle, GLEnum.MessageStringType.LackDiamondConfirmMessage, LackDiamondConfirmCallBack);
	}

	private void LackDiamondConfirmCallBack(bool isOK)
	{
		if (isOK)
			m_PopupMgr.ShowPopup<ShopItemListPopup>();
	}

	private void LackResourceConfirmCallBack(bool isOK)
	{
		if (isOK)
			m_PopupMgr.ShowPopup<ShopItemListPopup>();
	}

	public void ShowLackResourceConfirmPopup()
	{
		ShowConfirmPopup(GLEnum.MessageStringType.LackResourcesConfirmTitle, GLEnum.MessageStringType.LackResourcesConfirmMessage, LackResourceConfirmCallBack);
	}

	public void ShowLackElementPopup()
	{
		ShowAlertPopup(GLEnum.MessageStringType.LackElementTitle, GLEnum.MessageStringType.LackElementMessagse);
	}

	public void ShowTechLackAlertPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message, GLEnum.BuffEffectType buffEffectType, Action<bool> callBack = null)
	{
		ShowAlertPopup(title, message, callBack);
	}

	public void ShowExceedLineCountConfirmPopup(GLEnum.MessageStringType title, GLEnum.MessageStringType message)
	{
		ShowAlertPopup(title, message);
	}

	public void ShowOverOneMonthConfirmPopup(string message, Action<bool> callBack)
	{
		ShowConfirmPopup(GLEnum.MessageStringType.OverOneMonthWarningTitle, message, callBack);
	}

	/// <summary>
	/// Asks whether to finish a task at once for diamonds (the caller checks the price).
	/// </summary>
	public void ShowImmediateTaskConfirmPopup(long remainingSeconds, Action<bool> callBack)
	{
		ShowImmediateTaskConfirmPopup(remainingSeconds, 0, callBack);
	}

	public void ShowImmediateTaskConfirmPopup(long remainingSeconds, int discountDiaCount, Action<bool> callBack)
	{
		ShowConfirmPopup(GLEnum.MessageStringType.ImmediateTaskConfirmTitle, GLEnum.MessageStringType.ImmediateTastConfirmMessage, callBack);
	}

	public void ShowUnderConstPopup(string featureName)
	{
		ShowAlertPopup(GLEnum.MessageStringType.UnderConstruction, m_LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderConstructionInfoWithTitle, featureName));
	}

	/// <summary>
	/// Shows the territory's crack log when it has entries the player has not seen.
	/// </summary>
	public void ShowCrackLog()
	{
		m_HttpNetMgr.TerritoryCrackList(delegate(CommonCBData cbData)
		{
			TerritoryCrackListCBData crackCBData = cbData as TerritoryCrackListCBData;
			if (cbData == null || cbData.ResCode != 0 || crackCBData == null || crackCBData.TerritoryCrackDataList == null || crackCBData.TerritoryCrackDataList.Count == 0)
				return;

			CrackLogPopup popup = m_PopupMgr.EnqueuePopup<CrackLogPopup>();
			popup.m_TerritoryCrackDataList = crackCBData.TerritoryCrackDataList;
		});
	}

	public void ShowDiaConsumeEffect(Vector3 position, int diaCount)
	{
		EffectPosition = position;
		ShowInstantMessage("-" + diaCount);
	}

	public void ShowFreeCardConsumeEffect(Vector3 position)
	{
		EffectPosition = position;
	}

	public void ShowRewardEffect(Vector3 position, GLEnum.QuestRewardType rewardType, long count)
	{
		EffectPosition = position;
		ShowInstantMessage("+" + count);
	}

	/// <summary>
	/// Tells the player that a building, research, drill or hero action has finished.
	/// </summary>
	public void CompleteAction(GLEnum.CompleteType completeType, string name)
	{
		GLEnum.MessageStringType messageType;
		switch (completeType)
		{
			case GLEnum.CompleteType.Building:		messageType = GLEnum.MessageStringType.BuildingComplete; break;
			case GLEnum.CompleteType.Research:		messageType = GLEnum.MessageStringType.ResearchComplete; break;
			case GLEnum.CompleteType.ArmUnitDrill:	messageType = GLEnum.MessageStringType.ArmUnitDrillComplete; break;
			default: return;
		}
		ShowInstantMessage(m_LocalStringMgr.GetMessageString(messageType, name));
	}

	public void PlayKingdomActionSound(GLEnum.KingdomActionType actionType, GLEnum.UnitSexType sex)
	{
		m_SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, actionType == GLEnum.KingdomActionType.Attack ? GLEnum.GlobalSound.EFM_Action_Attack : GLEnum.GlobalSound.EFM_Action_Normal);
	}

	public void DefaultCLVersionErrorCallBack(bool isOK)
	{
		if (isOK && string.IsNullOrEmpty(m_MarketURL) == false)
			Application.OpenURL(m_MarketURL);
		ApplicationExit();
	}

	public void DefaultSessionTimeoutCallBack(bool isOK)
	{
		m_SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LogoScene, true);
	}
	#endregion

	#region requests
	/// <summary>
	/// Makes territoryID the current territory and opens it.
	/// </summary>
	public void RequestSetCurrentTerritory(long territoryID)
	{
		ShowLoadingPopup();
		m_HttpNetMgr.SetCurrentTerritory(territoryID, delegate(CommonCBData cbData)
		{
			if (CheckNTCommonCBData(cbData))
				RequestTerritoryInfo();
		});
	}

	/// <summary>
	/// Reloads the current territory and opens TerritoryScene (ShrineScene for a shrine).
	/// </summary>
	public void RequestTerritoryInfo()
	{
		ShowLoadingPopup();
		m_HttpNetMgr.TerritoryInfo(delegate(CommonCBData cbData)
		{
			if (CheckNTCommonCBData(cbData))
				m_SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.TerritoryScene, true);
		});
	}

	/// <summary>
	/// Opens the kingdom map of the territory's kingdom, centred on it.
	/// </summary>
	public void RequestTerritoryKingdomMap(KingdomData.LandData landData)
	{
		RequestKingdomMap(landData, false);
	}

	/// <summary>
	/// Opens the kingdom map of the plot and shows the plot's information there.
	/// </summary>
	public void RequestTargetKingdomMap(KingdomData.LandData landData)
	{
		RequestKingdomMap(landData, true);
	}

	private void RequestKingdomMap(KingdomData.LandData landData, bool showLandInfo)
	{
		UserInfoData userInfoData = DM.Inst.UserInfoData;
		userInfoData.KingdomLandTargeted = true;
		userInfoData.KingdomLandTarget = landData.LandIndex;
		userInfoData.ShowLandInfo = showLandInfo;

		ShowLoadingPopup();
		m_HttpNetMgr.KingdomInfo(landData.Kingdom.KingdomID, delegate(CommonCBData cbData)
		{
			if (CheckNTCommonCBData(cbData))
			{
				HideLoadingPopup();
				m_SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.KingdomScene, true);
			}
		});
	}
	#endregion

	#region button and input helpers
	/// <summary>
	/// A click on btnObj calls method on target's scripts (also private ones); a method with one
	/// parameter gets the clicked object.
	/// </summary>
	public void InstallButtonMsg(GameObject btnObj, GameObject target, string method)
	{
		if (btnObj == null)
			return;
		ButtonMsgHandler handler = new ButtonMsgHandler(target, method);
		UIEventListener.Get(btnObj).onClick += handler.OnClick;
	}

	public void UninstallButtonMsg(GameObject btnObj, GameObject target, string method)
	{
		if (btnObj == null)
			return;
		UIEventListener listener = UIEventListener.Get(btnObj);
		if (listener.onClick == null)
			return;
		foreach (Delegate callBack in listener.onClick.GetInvocationList())
		{
			ButtonMsgHandler handler = callBack.Target as ButtonMsgHandler;
			if (handler != null && handler.Target == target && handler.Method == method)
				listener.onClick -= (global::UICamera.VoidDelegate)callBack;
		}
	}

	/// <summary>
	/// Adds target.method to the object's UIButton.onClick (a UIButton is added if it has none).
	/// </summary>
	public void InstallButtonEvent(GameObject btnObj, MonoBehaviour target, string method)
	{
		if (btnObj == null)
			return;
		EventDelegate.Add(GetButton(btnObj).onClick, new EventDelegate(target, method));
	}

	/// <summary>
	/// Like InstallButtonEvent; a method with one parameter gets the button's object.
	/// </summary>
	public void InstallButtonEvent(GameObject btnObj, GameObject target, string method)
	{
		if (btnObj == null)
			return;
		ButtonMsgHandler handler = new ButtonMsgHandler(target, method);
		EventDelegate.Add(GetButton(btnObj).onClick, delegate() { handler.OnClick(btnObj); });
	}

	public void InstallButtonEventWithTarget(GameObject btnObj, MonoBehaviour target, string method)
	{
		if (btnObj == null)
			return;
		ButtonMsgHandler handler = new ButtonMsgHandler(target.gameObject, method);
		EventDelegate.Add(GetButton(btnObj).onClick, delegate() { handler.OnClick(btnObj); });
	}

	private static UIButton GetButton(GameObject btnObj)
	{
		UIButton button = btnObj.GetComponent<UIButton>();
		if (button == null)
			button = btnObj.AddComponent<UIButton>();
		return button;
	}

	/// <summary>
	/// A submit of the UIInput on inputObj calls method on target's scripts; a method with one
	/// parameter gets the input's text.
	/// </summary>
	public void InstallInputMsg(GameObject inputObj, GameObject target, string method)
	{
		UIInput input = inputObj.GetComponent<UIInput>();
		if (input == null)
			return;
		ButtonMsgHandler handler = new ButtonMsgHandler(target, method);
		EventDelegate.Add(input.onSubmit, delegate() { handler.Invoke(input.value); });
	}

	public EventDelegate GetEventDelegate(MonoBehaviour target, string method)
	{
		return new EventDelegate(target, method);
	}

	public List<EventDelegate> GetEventDelegateList(MonoBehaviour target, string method)
	{
		List<EventDelegate> list = new List<EventDelegate>();
		list.Add(new EventDelegate(target, method));
		return list;
	}

	/// <summary>
	/// Calls a method by name on every script of an object, as UIButtonMessage does.
	/// </summary>
	private class ButtonMsgHandler
	{
		public readonly GameObject	Target;
		public readonly string		Method;

		public ButtonMsgHandler(GameObject target, string method)
		{
			Target = target;
			Method = method;
		}

		public void OnClick(GameObject clickedObj)
		{
			Invoke(clickedObj);
		}

		public void Invoke(object arg)
		{
			if (Target == null)
				return;
			foreach (MonoBehaviour script in Target.GetComponents<MonoBehaviour>())
			{
				MethodInfo methodInfo = FindMethod(script.GetType(), Method);
				if (methodInfo == null)
					continue;
				object[] args = methodInfo.GetParameters().Length == 1 ? new object[] { arg } : null;
				methodInfo.Invoke(script, args);
			}
		}

		private static MethodInfo FindMethod(Type type, string name)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (MethodInfo methodInfo in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (methodInfo.Name == name && methodInfo.GetParameters().Length <= 1)
						return methodInfo;
				}
			}
			return null;
		}
	}
	#endregion

	#region widget helpers
	public void StretchUIWidget(UIWidget widget, float width)
	{
		if (widget != null)
			widget.width = Mathf.RoundToInt(width);
	}

	public void StretchUIWidget(UIWidget widget, float width, float height)
	{
		if (widget == null)
			return;
		widget.width = Mathf.RoundToInt(width);
		widget.height = Mathf.RoundToInt(height);
	}

	/// <summary>
	/// Sets the width; with updateCollider the widget's BoxCollider takes the new size.
	/// </summary>
	public void StretchUIWidget(UIWidget widget, float width, bool updateCollider)
	{
		StretchUIWidget(widget, width);
		if (updateCollider && widget != null)
		{
			BoxCollider collider = widget.GetComponent<BoxCollider>();
			if (collider != null)
				collider.size = new Vector3(widget.width, widget.height, collider.size.z);
		}
	}

	/// <summary>
	/// Sizes the texture to fit inside the camera's view, keeping its aspect.
	/// </summary>
	public void StretchToFit(Camera camera, UITexture texture)
	{
		StretchTexture(texture, false, 0f);
	}

	public void StretchToFitRenderCam(Camera camera, UITexture texture)
	{
		StretchTexture(texture, false, 0f);
	}

	/// <summary>
	/// Sizes the widget to cover the camera's view, keeping a texture's aspect; margin is added on
	/// every side.
	/// </summary>
	public void StretchToFill(Camera camera, UIWidget widget, float margin = 0f)
	{
		StretchTexture(widget, true, margin);
	}

	private void StretchTexture(UIWidget widget, bool fill, float margin)
	{
		if (widget == null)
			return;

		float screenWidth = m_UICameraScreenSize.x + margin * 2f;
		float screenHeight = m_UICameraScreenSize.y + margin * 2f;
		float aspect = screenWidth / screenHeight;

		UITexture uiTexture = widget as UITexture;
		if (uiTexture != null && uiTexture.mainTexture != null && uiTexture.mainTexture.height > 0)
			aspect = (float)uiTexture.mainTexture.width / uiTexture.mainTexture.height;

		float width = screenWidth;
		float height = width / aspect;
		if (fill ? height < screenHeight : height > screenHeight)
		{
			height = screenHeight;
			width = height * aspect;
		}
		widget.width = Mathf.RoundToInt(width);
		widget.height = Mathf.RoundToInt(height);
	}

	/// <summary>
	/// Keeps the widget's height and gives it the width of its picture's aspect.
	/// </summary>
	public void FixedSpriteRatio(UIWidget widget)
	{
		float aspect = GetPictureAspect(widget);
		if (aspect > 0f)
			widget.width = Mathf.RoundToInt(widget.height * aspect);
	}

	/// <summary>
	/// Keeps the widget's width and gives it the height of its picture's aspect.
	/// </summary>
	public void FixedSpriteRatioFitWidth(UIWidget widget)
	{
		float aspect = GetPictureAspect(widget);
		if (aspect > 0f)
			widget.height = Mathf.RoundToInt(widget.width / aspect);
	}

	private static float GetPictureAspect(UIWidget widget)
	{
		UITexture uiTexture = widget as UITexture;
		if (uiTexture != null && uiTexture.mainTexture != null && uiTexture.mainTexture.height > 0)
			return (float)uiTexture.mainTexture.width / uiTexture.mainTexture.height;
		return 0f;
	}

	/// <summary>
	/// The whole screen for the camera.
	/// </summary>
	public void AdjustCameraPixelRect(Camera camera)
	{
		if (camera != null)
			camera.rect = new Rect(0f, 0f, 1f, 1f);
	}

	/// <summary>
	/// Moves a map camera to the target position (x and y) over duration seconds after delay.
	/// </summary>
	public void MoveDraggableCamera(Camera camera, Vector3 targetPos, float duration, float delay)
	{
		if (camera != null)
			StaticCoroutine.DoCoroutine(DoMoveCamera(camera.transform, targetPos, duration, delay));
	}

	private IEnumerator DoMoveCamera(Transform cameraTrans, Vector3 targetPos, float duration, float delay)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);

		Vector3 startPos = cameraTrans.position;
		Vector3 endPos = new Vector3(targetPos.x, targetPos.y, startPos.z);
		float time = 0f;
		while (time < duration && cameraTrans != null)
		{
			time += Time.deltaTime;
			cameraTrans.position = Vector3.Lerp(startPos, endPos, Mathf.Clamp01(time / duration));
			yield return null;
		}
		if (cameraTrans != null)
			cameraTrans.position = endPos;
	}

	/// <summary>
	/// Destroys every active child; they leave the parent at once, so a grid can be rebuilt in the
	/// same frame. Inactive children are the hidden templates that lists copy from, so they stay.
	/// </summary>
	public void DestroyChildren(Transform parent)
	{
		if (parent == null)
			return;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
			if (parent.GetChild(i).gameObject.activeSelf)
				children.Add(parent.GetChild(i));
		foreach (Transform child in children)
		{
			child.parent = null;
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	public void DestroyListItemObject(GameObject itemObj)
	{
		if (itemObj == null)
			return;
		itemObj.transform.parent = null;
		UnityEngine.Object.Destroy(itemObj);
	}

	public bool HasAtlasSprite(UIAtlas atlas, string spriteName)
	{
		if (atlas == null || string.IsNullOrEmpty(spriteName))
			return false;
		return atlas.GetListOfSprites().Contains(spriteName);
	}

	/// <summary>
	/// The number at the end of an atlas's name ("HeroProfile03" is 3), 0 without one; used to
	/// keep sprites of different atlases at different depths.
	/// </summary>
	public int GetAtlasNumber(UIAtlas atlas)
	{
		if (atlas == null)
			return 0;
		string name = atlas.name;
		int start = name.Length;
		while (start > 0 && char.IsDigit(name[start - 1]))
			start--;
		int number;
		return int.TryParse(name.Substring(start), out number) ? number : 0;
	}

	/// <summary>
	/// Wait between progress-bar updates: once a second under an hour left, else once a minute.
	/// </summary>
	public float ProgressIntevalTime(double remainingSeconds)
	{
		return remainingSeconds > 3600 ? 60f : 1f;
	}

	public void OpenCustomURL(string url)
	{
		Application.OpenURL(url);
	}

	public void GoURL(string url)
	{
		Application.OpenURL(url);
	}

	/// <summary>
	/// The customer message popup (the guest version for a guest login).
	/// </summary>
	public void GoCustomerPage()
	{
		ShowCustomerMessagePopup(GLEnum.CustomerMessagePopupType.Default);
	}

	public void GoGuestCustomerPage()
	{
		ShowCustomerMessagePopup(GLEnum.CustomerMessagePopupType.Guest);
	}

	private void ShowCustomerMessagePopup(GLEnum.CustomerMessagePopupType popupType)
	{
		CustomerMessagePopup popup = m_PopupMgr.ShowPopup<CustomerMessagePopup>();
		popup.m_PopupType = popupType;
		popup.m_Title = m_LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Customer);
		popup.m_Tip = m_LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CustomerTipMessage);
	}

	public Font GetTitleFont()
	{
		return Resources.Load("Fonts/TitleFont", typeof(Font)) as Font;
	}
	#endregion

	#region resource loaders
	private const string	COMMON_UI_PATH		= "Prefabs/Popup/Common/";
	private const string	START_INTRO_PATH	= "Textures/StartIntro/";

	/// <summary>
	/// Puts a copy of a common UI prefab under parentObj.
	/// </summary>
	private GameObject LoadCommonUI(GameObject parentObj, string prefabName)
	{
		GameObject obj = UnityEngine.Object.Instantiate(Resources.Load(COMMON_UI_PATH + prefabName)) as GameObject;
		if (obj == null)
			return null;
		obj.name = prefabName;
		if (parentObj != null)
			obj.transform.parent = parentObj.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		return obj;
	}

	public GameObject LoadCommonHeroProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonHeroProfileUI"); }
	public GameObject LoadCommonMiniHeroProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonMiniHeroProfileUI"); }
	public GameObject LoadCommonHeroWithUnitUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonHeroWithUnitUI"); }
	public GameObject LoadCommonHeroCollectionUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonHeroCollectionUI"); }
	public GameObject LoadCommonBuildingHeroProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonBuildingHeroProfileUI"); }
	public GameObject LoadCommonArmUnitProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonArmUnitProfileUI"); }
	public GameObject LoadCommonItemUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonItemUI"); }
	public GameObject LoadCommonItemSlotUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonItemSlotUI"); }
	public GameObject LoadCommonRewardItemUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonRewardItemUI"); }
	public GameObject LoadCommonBuildingStateUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonBuildingStateUI"); }
	public GameObject LoadCommonBuildingInfoUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonBuildingInfoUI"); }
	public GameObject LoadCommonBuildingProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonBuildingProfileUI"); }
	public GameObject LoadCommonGuildBuildingProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonGuildBuildingProfileUI"); }
	public GameObject LoadCommonGuildMarkUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonGuildMarkUI"); }
	public GameObject LoadCommonGuildInfoUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonGuildInfoUI"); }
	public GameObject LoadCommonLandProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonLandProfileUI"); }
	public GameObject LoadCommonLandWithLoadProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonLandWithLoadProfileUI"); }
	public GameObject LoadCommonShopItemProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonShopItemProfileUI"); }
	public GameObject LoadShopItemUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonShopItemUI"); }
	public GameObject LoadCommonIconTextUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonIconTextUI"); }
	public GameObject LoadCommonTechProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonTechProfileUI"); }
	public GameObject LoadCommonQuestProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonQuestProfileUI"); }
	public GameObject LoadCommonUserSymbolUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonUserSymbolUI"); }
	public GameObject LoadCommonCorpsSlotUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonCorpsSlotUI"); }
	public GameObject LoadCommonCorpsHeroUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonCorpsHeroUI"); }
	public GameObject LoadCommonSkillSlotUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonSkillSlotUI"); }
	public GameObject LoadCommonBoardProfileUI(GameObject parentObj) { return LoadCommonUI(parentObj, "CommonBoardProfileUI"); }

	/// <summary>
	/// The corps profile; a shrine's corps has no select button.
	/// </summary>
	public GameObject LoadCommonCorpsProfileUI(GameObject parentObj, bool isShrine)
	{
		return LoadCommonUI(parentObj, isShrine ? "CommonShrineCorpsProfileUI" : "CommonCorpsProfileUI");
	}

	private static UIAtlas GetAtlas(GameObject atlasObj)
	{
		return atlasObj != null ? atlasObj.GetComponent<UIAtlas>() : null;
	}

	public UIAtlas LoadResMgrHeroProfileAtlas(string spriteName) { return GetAtlas(m_ResourceMgr.GetHeroProfileAtlas("Atlas/HeroProfile/", spriteName)); }
	public UIAtlas LoadResMgrArmUnitProfileAtlas() { return GetAtlas(m_ResourceMgr.GetArmUnitProfileAtlas("Atlas/", "ArmUnitProfile")); }
	public UIAtlas LoadResMgrTechProfileAtlas() { return GetAtlas(m_ResourceMgr.GetTechProfileAtlas("Atlas/", "TechProfile")); }
	public UIAtlas LoadResMgrShopItemProfileAtlas() { return GetAtlas(m_ResourceMgr.GetShopItemProfileAtlas("Atlas/", "ShopItemProfile")); }
	public UIAtlas LoadResMgrQuestNBoardProfileAtlas() { return GetAtlas(m_ResourceMgr.GetQuestNBoardProfileAtlas("Atlas/", "QuestNBoardProfile")); }
	public UIAtlas LoadResMgrHeroSkillIconAtlas() { return GetAtlas(m_ResourceMgr.GetHeroSkillIconAtlas("Atlas/", "HeroSkillIcon")); }
	public UIAtlas LoadResMgrGuildMarkAtlas() { return GetAtlas(m_ResourceMgr.GetGuildMarkAtlas("Atlas/", "GuildMark")); }
	public UIAtlas LoadResMgrGuildBuildingProfileAtlas() { return GetAtlas(m_ResourceMgr.GetGuildBuildingProfileAtlas("Atlas/", "GuildBuildingProfile")); }
	public UIAtlas LoadResMgrEventProfileAtlas() { return GetAtlas(m_ResourceMgr.GetEventProfileAtlas("Atlas/", "EventProfile")); }
	public UIAtlas LoadResMgrItemProfileAtlas() { return GetAtlas(m_ResourceMgr.GetItemProfileAtlas("Atlas/", "ItemProfile")); }
	public UIAtlas LoadResMgrUserSymbolAtlas() { return GetAtlas(m_ResourceMgr.GetUserSymbolAtlas("Atlas/", "UserSymbol")); }
	public UIAtlas LoadResMgrFeedbackProfileAtlas() { return GetAtlas(m_ResourceMgr.GetFeedbackProfileAtlas("Atlas/", "FeedbackProfile")); }

	public Texture LoadResMgrInGameBGTexture(string name) { return m_ResourceMgr.GetInGameBGTexture("Textures/InGameBG/", name); }
	public Texture LoadResMgrVNBGTexture(string name) { return m_ResourceMgr.GetVNBGTexture("Textures/VisualNovel/BG/", name); }
	public Texture LoadResMgrVNEffectTexture(string name) { return m_ResourceMgr.GetVNEffectTexture("Textures/VisualNovel/Effect/", name); }
	public Texture LoadResMgrVNMapTexture(string name) { return m_ResourceMgr.GetVNMapTexture("Textures/VisualNovel/Map/", name); }
	public Texture LoadResMgrKingdomBGTexture() { return m_ResourceMgr.GetInGameBGTexture("Textures/InGameBG/", "Kingdom_BG"); }
	public Texture LoadResMgrWorldBGTexture() { return m_ResourceMgr.GetInGameBGTexture("Textures/InGameBG/", "World_BG"); }

	public Texture LoadMessageImageTexture(GLEnum.MessageImageType imageType)
	{
		return Resources.Load("Textures/MessageImage/" + imageType.ToString(), typeof(Texture)) as Texture;
	}

	/// <summary>
	/// The two decorations of the fading curtain (0 and 1).
	/// </summary>
	public Texture LoadStartDecoTexture(int decoNum)
	{
		return Resources.Load(START_INTRO_PATH + "Intro_Deco_" + decoNum.ToString("00"), typeof(Texture)) as Texture;
	}

	public Texture LoadStartIntroTexture()
	{
		return Resources.Load(START_INTRO_PATH + "Intro_Logo", typeof(Texture)) as Texture;
	}

	/// <summary>
	/// The login background of the main quest chapter reached last.
	/// </summary>
	public Texture LoadStartBGTexture(int chapter)
	{
		return Resources.Load(START_INTRO_PATH + "Intro_BG_" + chapter.ToString("00"), typeof(Texture)) as Texture;
	}

	public Texture LoadStartIntroBGTexture(string name)
	{
		return Resources.Load(START_INTRO_PATH + name, typeof(Texture)) as Texture;
	}
	#endregion
}
