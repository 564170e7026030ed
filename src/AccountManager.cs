/*
 * Runs the account lifecycle of a Unity game: login, auto-login, account linking, logout and
 * unregistration. Each one pairs a provider-specific ILoginManager with the game server's HTTP
 * calls. A login picks or reuses a provider in InitLogin and runs the provider login. DoLogin then
 * sends the provider's ID and token to HttpNetMgr.Login, and LoginCallBack reads the response
 * code, stores server data in ConfigData and invokes the stored m_LoginCallBack. Linking runs a
 * second provider in m_LoginLinkManager, and LinkSuccess promotes it to the main provider once the
 * server accepts the link. Pending results are held in m_LoginCallBack and m_UnregCallBack, so a
 * new request overwrites any earlier one. Init must run first, because every flow reads
 * m_ConfigData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccountManager : MonoBehaviour
{
  /// <summary>
  /// Taken from DM.Inst in Init. It persists the login type, ID, password or token and the server
  /// IDs, which later logins and the server-selection retry read back.
  /// </summary>
  private ConfigData m_ConfigData;

  // 로그인 매니저
  private ILoginManager m_LoginManager;
  /// <summary>
  /// Provider used only during Link. LinkSuccess either promotes it to m_LoginManager or sets it to
  /// null.
  /// </summary>
  private ILoginManager m_LoginLinkManager;

  private ISocialManager m_SocialManager;
  /// <summary>
  /// Facebook instance used only by FacebookShare, kept apart from m_SocialManager so sharing works
  /// whatever the login type is.
  /// </summary>
  private FacebookSocial m_FacebookSocial;

  // 로그인 버튼 콜백
  private Action<bool> m_LoginCallBack;

  // 언레귀스트 콜백
  private Action<bool> m_UnregCallBack;

  // 자동로그인 사용유무
  private bool m_IsAutoLogin;

  // 등록된 로그인 타입(계정 연동시 필요)
  private List<GLEnum.LoginType> m_RegLoginTypeList;

  // 연동 가능한 로그인 타입
  private readonly GLEnum.LoginType[] SUPPORT_LINK_TYPE =
  {
    GLEnum.LoginType.GooglePlayID,
    GLEnum.LoginType.FacebookID,
  };

  ///////////////////////////////////////////////////////////////////////////
  #region Property
  public GLEnum.LoginType LoginType
  {
    get { return m_LoginManager != null ? m_LoginManager.LoginType : GLEnum.LoginType.None; }
  }

  public string LoginID
  {
    get { return m_LoginManager != null ? m_LoginManager.AccessID : string.Empty; }
  }

  public bool IsLogin
  {
    get { return m_LoginManager != null ? m_LoginManager.IsLogined : false; }
  }

  public bool IsGuestLogin
  {
    get
    {
      // `is` yields false on null, so having no provider counts as not being a guest.
      return m_LoginManager is GuestLogin;
    }
  }

  // 계정연동 가능한 타입만 리턴!
  public List<GLEnum.LoginType> SupportLinkTypeList
  {
    get
    {
      // Starts from the linkable types and drops those the server reports as registered. For
      // example, registered [GuestID, GooglePlayID] leaves [FacebookID]. Removing a type that is
      // not in the list changes nothing.
      List<GLEnum.LoginType> retValue = new List<GLEnum.LoginType>(SUPPORT_LINK_TYPE);
      foreach (GLEnum.LoginType loginType in m_RegLoginTypeList)
      {
        retValue.Remove(loginType);
      }
      return retValue;
    }
  }

  // 연동지원 여부
  public bool IsAccountLinkSupport
  {
    get { return SupportLinkTypeList.Count > 0; }
  }

  // 소셜지원 여부
  public bool IsSocialSupport
  {
    // Reads through SocialMgr, so the social manager is created on first access.
    get { return !(SocialMgr is DummySocial); }
  }

  public ISocialManager SocialMgr
  {
    get
    {
      // Built from the current LoginType. Logout and Unregister set it to null, so the next access
      // rebuilds it for the new provider.
      if (m_SocialManager == null)
        SetSocialData();

      return m_SocialManager;
    }
  }
  #endregion
  ///////////////////////////////////////////////////////////////////////////

  public void Init()
  {
    m_LoginManager = null;
    m_LoginLinkManager = null;
    m_SocialManager = null;
    m_FacebookSocial = null;
    m_IsAutoLogin = false;
    // Must run before AutoLogin, Login or any other flow, since they all read m_ConfigData.
    m_ConfigData = DM.Inst.ConfigData;
  }

  public void AutoLogin(Action loginCallBack, Action<int, int, string> progressBar)
  {
    // Cleared first so that ServerLogin reports false unless this provider login succeeds.
    m_IsAutoLogin = false;

    GLEnum.LoginType loginType = m_ConfigData.LoginType;

    // When a login ID is stored but no saved server is, the current server is copied. For example,
    // SavedServerID -1 and ServerID 3 become SavedServerID 3.
    if (string.IsNullOrEmpty(m_ConfigData.LoginID) == false && m_ConfigData.SavedServerID == -1 && m_ConfigData.ServerID != -1)
      m_ConfigData.SavedServerID = m_ConfigData.ServerID;

    // With no stored login type there is nothing to restore. The callback runs at once and
    // m_IsAutoLogin stays false.
    if (loginType == GLEnum.LoginType.None)
    {
      loginCallBack.Invoke();
      return;
    }

    StartCoroutine(AutoLoginStart(loginType, loginCallBack, progressBar));
  }

  private IEnumerator AutoLoginStart(GLEnum.LoginType loginType, Action loginCallBack, Action<int, int, string> progressBar)
  {
    // 기다리기
    progressBar(0, 1, "Ready");
    // Waits one frame so the "Ready" progress is shown before the provider starts initializing.
    yield return null;

    InitLogin(loginType, () =>
    {
      // The progress bar is attached only for the provider login and detached in its result
      // callback.
      m_LoginManager.ProgressBar = progressBar;

      // 로그인 진행
      m_LoginManager.Login(delegate (bool isLogin)
      {
        // The callback takes no result, so the outcome is kept here for ServerLogin, which
        // performs the server half later.
        m_IsAutoLogin = isLogin;
        m_LoginManager.ProgressBar = null;
        progressBar(1, 1, "Complete");

        loginCallBack();
      });
    });
  }

  public void ServerLogin(Action<bool> loginCallBack)
  {
    // Auto-login completed only the provider step, so the server login runs now with that
    // provider's ID and token.
    if (m_IsAutoLogin)
    {
      m_LoginCallBack = loginCallBack;

      // 혹시나 서버자동선택 창이 보여질 수 있으므로
      DoLogin(m_LoginManager.AccessID, m_LoginManager.AccessToken);
    }
    else
    {
      loginCallBack(false);
    }
  }

  //Brirevan -로그인
  public void Login(string id, string pass, Action<bool> loginCallBack)
  {
    // Stored before the provider login because the Brirevan provider and the later server-selection
    // retry both read the ID and password back from ConfigData.
    m_LoginCallBack = loginCallBack;

    m_ConfigData.LoginID = id;
    m_ConfigData.LoginPW = pass;

    // Goes through the generic overload, which sets m_LoginCallBack again to the same callback.
    Login(GLEnum.LoginType.BrirevanID, loginCallBack);
  }

  // 로그인
  public void Login(GLEnum.LoginType loginType, Action<bool> loginCallBack)
  {
    if (loginType == GLEnum.LoginType.None)
    {
      GL.Inst.DebugLogWarning("AccountManager::Login loginType is None!!!");
      loginCallBack(false);
      return;
    }

    m_LoginCallBack = loginCallBack;

    // InitLogin keeps the current provider when its type matches. After its Init, a successful
    // provider login continues to the server. A failed one reports false without touching
    // ConfigData.
    InitLogin(loginType, () =>
    {
      m_LoginManager.Login(delegate (bool isLogin)
      {
        if (isLogin)
        {
          DoLogin(m_LoginManager.AccessID, m_LoginManager.AccessToken);
        }
        else
        {
          loginCallBack(false);
        }
      });
    });
  }

  // 연동
  public void Link(GLEnum.LoginType loginType, Action<bool> linkCallBack)
  {
    // Link shares m_LoginCallBack with login, so LinkSuccess reports the link outcome through it.
    m_LoginCallBack = linkCallBack;

    AccountLink(loginType, delegate (bool isLogin)
    {
      if (isLogin)
      {
        // The server links the new provider's ID and token to the current account. The reply goes
        // to LinkAccountIDCallBack.
        DoLink(loginType, m_LoginLinkManager.AccessID, m_LoginLinkManager.AccessToken);
      }
      else
      {
        linkCallBack(false);
      }
    });
  }

  // 로그아웃
  public void Logout(Action<bool> logoutCallBack)
  {
    // The flag and the social manager are reset at once, without waiting for the provider's logout
    // callback. ConfigData is not cleared here.
    m_IsAutoLogin = false;

    if (m_LoginManager != null)
      m_LoginManager.Logout(logoutCallBack);

    m_SocialManager = null;
  }

  public void Unregister(Action<bool> UnregCallBack)
  {
    m_IsAutoLogin = false;
    m_UnregCallBack = UnregCallBack;

    // Server-side deletion only starts once the provider confirms the unregister; if it reports
    // failure, m_UnregCallBack is invoked with false.
    m_LoginManager.Unregister(delegate (bool isUnreg)
    {
      if (isUnreg)
      {
        RequestDeleteUser();
      }
      else
      {
        UnregFailCallBack();
      }
    });

    m_SocialManager = null;
  }

  public void GetEmailAddress(Action<string> emailAddress)
  {
    // Defers to the provider. With no provider, an empty string is returned through the callback.
    if (m_LoginManager != null)
      m_LoginManager.GetEmailAddress(emailAddress);
    else
      emailAddress(string.Empty);
  }

  // 연동에 성공했을 경우
  private void LinkSuccess(bool isLogin)
  {
    if (isLogin)
    {
      // The old provider logs out first. Only in its callback does the linked provider become the
      // main one, so LoginType then reports the linked type and SetSocialData builds the matching
      // social manager.
      m_LoginManager.Logout(delegate (bool isLogout)
      {
        // 연동 매니저로 완전히 교체!
        m_LoginManager = m_LoginLinkManager;
        SetSocialData();

        m_LoginLinkManager = null;

        // Unlike LoginCallBack, this path leaves m_LoginCallBack set after invoking it.
        if (m_LoginCallBack != null)
          m_LoginCallBack(true);
      });
    }
    else
    {
      m_LoginLinkManager = null;

      if (m_LoginCallBack != null)
        m_LoginCallBack(false);
    }
  }

  // 로그인 매니저 초기화
  private void InitLogin(GLEnum.LoginType loginType, Action initCallBack)
  {
    // A provider of the same type is kept so its state survives. Any other type replaces it with a
    // new instance.
    switch (loginType)
    {
      case GLEnum.LoginType.GuestID:
        if ((m_LoginManager is GuestLogin) == false)
          m_LoginManager = new GuestLogin();
        break;
      case GLEnum.LoginType.BrirevanID:
        if ((m_LoginManager is BrirevanLogin) == false)
          m_LoginManager = new BrirevanLogin();
        break;
      case GLEnum.LoginType.GooglePlayID:
        if ((m_LoginManager is GoogleLogin) == false)
          m_LoginManager = new GoogleLogin();
        break;
      case GLEnum.LoginType.FacebookID:
        if ((m_LoginManager is FacebookLogin) == false)
          m_LoginManager = new FacebookLogin();
        break;
      case GLEnum.LoginType.GameCenterID:
        if ((m_LoginManager is GameCenterLogin) == false)
          m_LoginManager = new GameCenterLogin();
        break;
      case GLEnum.LoginType.None:
      default:
        // For an unknown type the provider is set to null and initCallBack never runs, so no login
        // callback follows.
        GL.Inst.DebugLogError("AccountManager::InitLogin UnKnow loginType : " + loginType);
        m_LoginManager = null;
        return;
    }

    m_LoginManager.Init(initCallBack);
  }

  // 연동 로그인 매니저 초기화
  private void AccountLink(GLEnum.LoginType loginType, Action<bool> loginCallBack)
  {
    // Unlike InitLogin, every link attempt builds a new provider instance. An unknown type reports
    // false at once.
    m_LoginLinkManager = null;

    switch (loginType)
    {
      case GLEnum.LoginType.GuestID:
        m_LoginLinkManager = new GuestLogin();
        break;
      case GLEnum.LoginType.BrirevanID:
        m_LoginLinkManager = new BrirevanLogin();
        break;
      case GLEnum.LoginType.GooglePlayID:
        m_LoginLinkManager = new GoogleLogin();
        break;
      case GLEnum.LoginType.FacebookID:
        m_LoginLinkManager = new FacebookLogin();
        break;
      case GLEnum.LoginType.GameCenterID:
        m_LoginLinkManager = new GameCenterLogin();
        break;
      case GLEnum.LoginType.None:
      default:
        {
          GL.Inst.DebugLogError("AccountManager::AccountLink Unknow loginType : " + loginType);
          loginCallBack(false);
          return;
        }
    }

    // The linked provider is initialized and then logged in. Its result goes to the delegate from
    // Link.
    m_LoginLinkManager.Init(() =>
    {
      // 연동계정을 로그인 시도!
      m_LoginLinkManager.Login(loginCallBack);
    });
  }


  private void SetSocialData()
  {
    // Follows the current main provider. Guest, Brirevan and unknown types get DummySocial, which
    // makes IsSocialSupport false.
    switch (LoginType)
    {
      case GLEnum.LoginType.GooglePlayID:
        if ((m_SocialManager is GoogleSocial) == false)
          m_SocialManager = new GoogleSocial();
        break;
      case GLEnum.LoginType.GameCenterID:
        if ((m_SocialManager is GameCenterSocial) == false)
          m_SocialManager = new GameCenterSocial();
        break;
      case GLEnum.LoginType.FacebookID:
        if ((m_SocialManager is FacebookSocial) == false)
        {
          // Initialized with no completion callback, so the social manager can be returned before
          // Facebook setup finishes.
          m_SocialManager = new FacebookSocial();
          ((FacebookSocial)m_SocialManager).Init(null);
        }
        break;
      default:
        if ((m_SocialManager is DummySocial) == false)
          m_SocialManager = new DummySocial();
        break;
    }
  }

  private void OnApplicationPause(bool pauseStatus)
  {
  }

  public void FacebookShare(ManageInfoData.FacebookBoastData facebookBoastData, string title, string contents, Action<FacebookSocial.FBShareResult> callback = null)
  {
    // Passes -1 as conditionValue when the caller gives none.
    FacebookShare(facebookBoastData, title, contents, -1, callback);
  }
  public void FacebookShare(ManageInfoData.FacebookBoastData facebookBoastData, string title, string contents, long conditionValue, Action<FacebookSocial.FBShareResult> callback = null)
  {
    // Reuses the cached instance, then a Facebook m_SocialManager. Otherwise it creates one and
    // shares only in its Init callback; the return keeps the share from running twice.
    if (m_FacebookSocial == null)
    {
      m_FacebookSocial = m_SocialManager as FacebookSocial;
      if (m_FacebookSocial == null)
      {
        m_FacebookSocial = new FacebookSocial();
        m_FacebookSocial.Init(() =>
        {
          m_FacebookSocial.ShareLink(facebookBoastData, title, contents, conditionValue, callback);
        });

        return;
      }
    }

    m_FacebookSocial.ShareLink(facebookBoastData, title, contents, conditionValue, callback);
  }

  // 서버에 로그인 처리
  private void DoLogin(string id, string pw)
  {
    // Written before the request, because the server-selection retry in LoginCallBack reads the ID
    // and password back from ConfigData. Here the password is the provider's access token.
    m_ConfigData.LoginType = LoginType;
    m_ConfigData.LoginID = id;
    m_ConfigData.LoginPW = pw;

    int loginServerId = m_ConfigData.LoginServer;
    // LoginServer comes from the last successful response. When it is -1, the current ServerID is
    // used instead.
    if (loginServerId == -1)
      loginServerId = m_ConfigData.ServerID;
      
    GL.Inst.HttpNetMgr.Login(LoginType, loginServerId, id, pw, GL.Inst.DeviceUniqueID, GL.Inst.DeviceCountryCode, m_ConfigData.DeviceToken, LoginCallBack);
  }

  // 서버에 연동 처리
  private void DoLink(GLEnum.LoginType loginType, string id, string pw)
  {
    GL.Inst.HttpNetMgr.LinkAccountID(loginType, id, pw, LinkAccountIDCallBack);
  }

  private void RequestDeleteUser()
  {
    GL.Inst.ShowLoadingPopup();
    GL.Inst.HttpNetMgr.DeleteUser(DeleteUserCallBack);
  }
  ///////////////////////////////////////////////////////////////////////////
  #region HTTP CallBack
  private void LoginCallBack(CommonCBData cbData)
  {
    // LoginFailCallBack handles a failed transport result. The response code is read only when the
    // check passes.
    if (GL.Inst.CheckNTCommonCBData(cbData, LoginFailCallBack))
    {
      LoginCBData loginCBData = cbData as LoginCBData;

      switch (loginCBData.LoginResCode)
      {
        // On success the server and registered link types are stored, the login is logged to
        // Firebase Analytics, the caller is notified once, and the social manager is built for the
        // provider.
        case 0: // 정상 수행!
          {
            m_ConfigData.LoginServer = ((LoginCBData)cbData).LoginServer;
            m_RegLoginTypeList = ((LoginCBData)cbData).LoginTypeList;

            Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventLogin, new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.UserPropertySignUpMethod, LoginType.ToString()));

            if (m_LoginCallBack != null)
            {
              m_LoginCallBack(true);
              m_LoginCallBack = null;
            }

            // 소셜 매니저 생성
            SetSocialData();
          }
          break;
        case 1: // ID가 없음
          // Codes 1, 2, 10, 11, 4 and 5 show an alert, then LoginErrorCallBackLogin logs the
          // provider out and LoginFailCallBack clears the stored login and reports false.
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LoginErrorTitle, GLEnum.MessageStringType.LoginNOID, this.LoginErrorCallBackLogin);
          break;
        case 2: // PW가 틀림
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LoginErrorTitle, GLEnum.MessageStringType.LoginNOPW, this.LoginErrorCallBackLogin);
          break;
        case 3: // 입력된 세션이 새로 만들어진 세션
          // Code 3 resets all stored server and login data and relaunches the logo scene.
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LoginErrorTitle, GLEnum.MessageStringType.LoginNONEWID, this.LoginNoNewIDCallBack);
          break;
        case 10: // DB 에러
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LoginErrorTitle, GLEnum.MessageStringType.LoginServerError, this.LoginErrorCallBackLogin);
          break;
        case 11: // 토큰 에러
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LoginErrorTitle, GLEnum.MessageStringType.LoginTokenError, this.LoginErrorCallBackLogin);
          break;
        case 4: // 아이디 중복
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AlreadyExistedIDTitle, GLEnum.MessageStringType.AlreadyExistedIDMessage, this.LoginErrorCallBackLogin);
          break;
        case 5: // 형식에 맞지않는 값 입력
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage, this.LoginErrorCallBackLogin);
          break;
        case 14:
          // Codes 14 to 17 skip the provider logout and go straight to LoginFailCallBack.
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.KakaoErrorMessage, GLEnum.MessageStringType.KakaoMessageInternalError, this.LoginFailCallBack);
          break;
        case 15:
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.KakaoErrorMessage, GLEnum.MessageStringType.KakaoMessageBlockedAction, this.LoginFailCallBack);
          break;
        case 16:
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.KakaoErrorMessage, GLEnum.MessageStringType.KakaoMessageNotExistKakaoAccount, this.LoginFailCallBack);
          break;
        case 17:
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.KakaoErrorMessage, GLEnum.MessageStringType.KakaoMessageNotExistApp, this.LoginFailCallBack);
          break;
        // The server asks for a server choice. The chosen ID retries the login with the stored ID
        // and password and returns here again. A choice of -1 ends the login as a failure.
        case 100:
          {
            m_ConfigData.LoginServer = -1;

            LoginServerPopup popup = GL.Inst.PopupMgr.ShowPopup<LoginServerPopup>();
            popup.m_LoginServerDataList = loginCBData.LoginServerList;
            popup.ServerListEndingCallBack = delegate (int serverID)
            {
              if (serverID != -1)
              {
                GL.Inst.HttpNetMgr.Login(LoginType, serverID, DM.Inst.ConfigData.LoginID, DM.Inst.ConfigData.LoginPW, GL.Inst.DeviceUniqueID, GL.Inst.DeviceCountryCode, m_ConfigData.DeviceToken, LoginCallBack);
              }
              else
              {
                LoginFailCallBack();
              }
            };
          }
          return;
        default:
          // Any unlisted code ends the login as a failure after a generic alert.
          GL.Inst.ShowNoResCodeAlertPopup(this.LoginFailCallBack);
          break;
      }
    }
  }

  // 계정 연동 콜백
  private void LinkAccountIDCallBack(CommonCBData cbData)
  {
    // Every failure goes to CreateAccountIDFailCallBack, which logs the linked provider out and
    // then calls LinkSuccess(false).
    if (GL.Inst.CheckNTCommonCBData(cbData, CreateAccountIDFailCallBack))
    {
      LinkAccountIDCBData linkCBData = cbData as LinkAccountIDCBData;

      switch (linkCBData.LinkResCode)
      {
        case 0: // 정상 수행!
          LinkSuccess(true);
          break;
        case 1: // 이미 존재하는 ID
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AlreadyExistedIDTitle, GLEnum.MessageStringType.AlreadyExistedIDMessage, CreateAccountIDFailCallBack);
          break;
        case 2: // token 틀림
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LoginErrorTitle, GLEnum.MessageStringType.LoginTokenError, CreateAccountIDFailCallBack);
          break;
        case 5: // DB 에러
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LoginErrorTitle, GLEnum.MessageStringType.LoginServerError, CreateAccountIDFailCallBack);
          break;
        default:
          GL.Inst.ShowNoResCodeAlertPopup(CreateAccountIDFailCallBack);
          break;
      }
    }
  }

  // 계정 탈퇴 처리
  private void DeleteUserCallBack(CommonCBData cbData)
  {
    if (GL.Inst.CheckNTCommonCBData(cbData, UnregFailCallBack))
    {
      // Stored account data is cleared through ConfigData.Unregister. The caller hears true only
      // after the player closes the success alert.
      GL.Inst.HideLoadingPopup();

      // 탈퇴처리
      m_ConfigData.Unregister();
      GL.Inst.ChattingMgr.IsLoggedInToChatServer = false;

      GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LeaveGameSuccessTitle, GLEnum.MessageStringType.LeaveGameSuccessMessage, delegate (bool isOK)
      {
        if (m_UnregCallBack != null)
        {
          m_UnregCallBack(true);
          m_UnregCallBack = null;
        }
      });
    }
  }
  #endregion
  ///////////////////////////////////////////////////////////////////////////
  #region CallBack
  private void LoginNoNewIDCallBack(bool ok)
  {
    // The reset runs inside the logout callback, so the provider is logged out before the stored
    // data is wiped and the scene restarts.
    Logout(delegate (bool isOK)
    {
      m_ConfigData.ServerID = -1;
      m_ConfigData.SavedServerID = -1;
      m_ConfigData.LastServerID = -1;
      m_ConfigData.LoginType = GLEnum.LoginType.None;
      m_ConfigData.LoginServer = -1;
      m_ConfigData.LoginID = string.Empty;
      m_ConfigData.LoginPW = string.Empty;
      m_LoginCallBack = null;

      GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LogoScene, true);
    });
  }

  private void LoginErrorCallBackLogin(bool ok)
  {
    // Logs the provider out first, then clears the stored login through LoginFailCallBack.
    Logout(LoginFailCallBack);
  }

  /// <summary>
  /// The parameter is ignored. It lets the method serve as an Action&lt;bool&gt; for alerts and
  /// Logout, and also be called with no argument.
  /// </summary>
  private void LoginFailCallBack(bool dummy = true)
  {
    ////////////////////////////////////////////////////////////////////////////////
    m_ConfigData.LoginType = GLEnum.LoginType.None;
    m_ConfigData.LoginServer = -1;
    m_ConfigData.LoginID = string.Empty;
    m_ConfigData.LoginPW = string.Empty;
    ////////////////////////////////////////////////////////////////////////////////

    if (m_LoginCallBack != null)
    {
      m_LoginCallBack(false);
      m_LoginCallBack = null;
    }
  }

  /// <summary>
  /// Expects m_LoginLinkManager to be set, since it is reached only from a link response.
  /// </summary>
  private void CreateAccountIDFailCallBack(bool isOk)
  {
    // 연결 계정 먼저 로그아웃
    m_LoginLinkManager.Logout(delegate (bool isLogout)
    {
      // 연동 실패
      LinkSuccess(false);
    });
  }


  /// <summary>
  /// Reports a failed unregister once and clears the callback, so a later Unregister starts fresh.
  /// </summary>
  private void UnregFailCallBack(bool dummy = true)
  {
    if (m_UnregCallBack != null)
    {
      m_UnregCallBack(false);
      m_UnregCallBack = null;
    }
  }
  #endregion
  ///////////////////////////////////////////////////////////////////////////
}
