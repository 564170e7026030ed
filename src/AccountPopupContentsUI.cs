/*
 * Builds the contents of an account popup that serves either for logging in or for linking another
 * account, depending on the mode read from m_AccountPopup. On Start it caches child objects and
 * labels, hides every provider button, wires click messages for the current mode, and then sets
 * label texts. Each provider list pairs a login type with a local position, and SetAccountUIData
 * places and shows the matching buttons. Login mode picks a fixed list by Kakao, Gameroom and
 * platform checks. Change mode builds its list from the supported link types and the shared layout
 * table. Click handlers play a button sound and then pass the chosen login type back to
 * m_AccountPopup.
 */
using UnityEngine;

public class AccountPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Pairs a login type with the local position its button should take; SetAccountUIData reads
	/// both fields to move and show one button.
	/// </summary>
	private struct AccountTypePos
	{
		public GLEnum.LoginType m_AccountType;
		public Vector2			m_AccountPos;
		
		public AccountTypePos(GLEnum.LoginType loginType, Vector2 accountPos)
		{
			m_AccountType = loginType;
			m_AccountPos = accountPos;
		}
	}

	/// <summary>
	/// Layout table indexed by button count minus one: one button is centred, two sit side by side
	/// at x = -145 and 145, and three or four fill a two-column grid with rows at y = 45 and -45.
	/// SetChangeUIData indexes it, so more than four link types would run past its end.
	/// </summary>
	private readonly Vector2[][] ACCOUNT_TYPE_POS_ARRAY = { new Vector2[] { new Vector2(0, 0) },
															new Vector2[] { new Vector2(-145, 0), new Vector2(145, 0), }, 
															new Vector2[] { new Vector2(-145, 45), new Vector2(145, 45), 
																			new Vector2(-145, -45) },
															new Vector2[] { new Vector2(-145, 45), new Vector2(145, 45),
																			new Vector2(-145, -45), new Vector2(145, -45) }};

	private readonly AccountTypePos[] KakaoLoginAccount = { new AccountTypePos(GLEnum.LoginType.GuestID, new Vector2(-145, 0)),
															new AccountTypePos(GLEnum.LoginType.KakaoID, new Vector2(145, 0)) };
	private readonly AccountTypePos[] GoogleLoginAccount = { new AccountTypePos(GLEnum.LoginType.GooglePlayID, new Vector2(-145, 45)),
															 new AccountTypePos(GLEnum.LoginType.FacebookID, new Vector2(145, 45)),
															 new AccountTypePos(GLEnum.LoginType.GuestID, new Vector2(-145, -45)),
															 new AccountTypePos(GLEnum.LoginType.BrirevanID, new Vector2(145, -45))};

	/// <summary>
	/// Same slots as GoogleLoginAccount minus the Google entry, so the top-left slot stays empty
	/// rather than the other buttons shifting up.
	/// </summary>
	private readonly AccountTypePos[] NoGoogleLoginAccount = { new AccountTypePos(GLEnum.LoginType.FacebookID, new Vector2(145, 45)),
															 new AccountTypePos(GLEnum.LoginType.GuestID, new Vector2(-145, -45)),
															 new AccountTypePos(GLEnum.LoginType.BrirevanID, new Vector2(145, -45))};

	private readonly AccountTypePos[] AppleLoginAccount = { new AccountTypePos(GLEnum.LoginType.GameCenterID, new Vector2(-145, 45)),
															new AccountTypePos(GLEnum.LoginType.FacebookID, new Vector2(145, 45)),
															 new AccountTypePos(GLEnum.LoginType.GuestID, new Vector2(-145, -45)),
															 new AccountTypePos(GLEnum.LoginType.BrirevanID, new Vector2(145, -45))};

	/// <summary>
	/// A single Facebook button, centred at the origin.
	/// </summary>
	private readonly AccountTypePos[] GameroomLoginAccount = { new AccountTypePos(GLEnum.LoginType.FacebookID, new Vector2(0, 0)) };

	private readonly AccountTypePos[] DefaultLoginAccount = { new AccountTypePos(GLEnum.LoginType.GooglePlayID, new Vector2(-145, 45)),
															 new AccountTypePos(GLEnum.LoginType.FacebookID, new Vector2(145, 45)),
															 new AccountTypePos(GLEnum.LoginType.GuestID, new Vector2(-145, -45)),
															 new AccountTypePos(GLEnum.LoginType.BrirevanID, new Vector2(145, -45))};
	/// <summary>
	/// Must be assigned before Start runs, since InitScripts and SetUIData read its mode at once
	/// and every click handler calls into it.
	/// </summary>
	public AccountPopup m_AccountPopup = null;

	private GameObject m_AnchorMObj;
	private GameObject m_AccountUI;
	private GameObject m_HelpUI;
	private GameObject m_TipUI;
	private GameObject m_GoogleBtnObj;
	private GameObject m_GameCenterBtnObj;
	private GameObject m_GuestBtnObj;
	private GameObject m_BrirevanBtnObj;
	private GameObject m_FacebookBtnObj;
	private GameObject m_KakaoBtnObj;
	private GameObject m_HelpBtnObj;
	private GameObject m_GoogleLabelObj;
	private GameObject m_GameCenterLabelObj;
	private GameObject m_GuestLabelObj;
	private GameObject m_BrirevanLabelObj;
	private GameObject m_FacebookLabelObj;
	private GameObject m_KakaoLabelObj;
	private GameObject m_HelpBtnLabelObj;
	private GameObject m_HelpDescLabelObj;
	private GameObject m_TipLabelObj;
	private UILabel m_GoogleLabel;
	private UILabel m_GameCenterLabel;
	private UILabel m_GuestLabel;
	private UILabel m_BrirevanLabel;
	private UILabel m_FacebookLabel;
	private UILabel m_KakaoLabel;
	private UILabel m_HelpBtnLabel;
	private UILabel m_HelpDescLabel;
	private UILabel m_TipLabel;

	#region MonoBehaviours

	/// <summary>
	/// The order matters: the later steps use the objects and labels cached by FindGameObjects, and
	/// the buttons must be hidden before SetUIData shows the supported ones.
	/// </summary>
	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}
	#endregion

	/// <summary>
	/// Transform.Find returns null for a missing path, so reading gameObject here throws if the
	/// prefab hierarchy does not match these names.
	/// </summary>
	void FindGameObjects()
	{
		// Find Objects
		m_AnchorMObj = this.transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		m_AccountUI = m_AnchorMObj.transform.Find("AccountUI").gameObject;
		m_HelpUI = m_AnchorMObj.transform.Find("HelpUI").gameObject;
		m_TipUI = m_AnchorMObj.transform.Find("TipUI").gameObject;

		m_GoogleBtnObj = m_AccountUI.transform.Find("Google").gameObject;
		m_GameCenterBtnObj = m_AccountUI.transform.Find("GameCenter").gameObject;
		m_GuestBtnObj = m_AccountUI.transform.Find("Guest").gameObject;
		m_BrirevanBtnObj = m_AccountUI.transform.Find("Brirevan").gameObject;
		m_FacebookBtnObj = m_AccountUI.transform.Find("Facebook").gameObject;
		m_KakaoBtnObj = m_AccountUI.transform.Find("Kakao").gameObject;
		m_HelpBtnObj = m_HelpUI.transform.Find("HelpButton").gameObject;

		m_GoogleLabelObj = m_GoogleBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_GameCenterLabelObj = m_GameCenterBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_GuestLabelObj = m_GuestBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_BrirevanLabelObj = m_BrirevanBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_FacebookLabelObj = m_FacebookBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_KakaoLabelObj = m_KakaoBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_HelpBtnLabelObj = m_HelpBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_HelpDescLabelObj = m_HelpUI.transform.Find("HelpDescription/LabelOffset/DescLabel").gameObject;
		m_TipLabelObj = m_TipUI.transform.Find("Tip/LabelOffset/DescLabel").gameObject;

		m_GoogleLabel = m_GoogleLabelObj.GetComponent<UILabel>();
		m_GameCenterLabel = m_GameCenterLabelObj.GetComponent<UILabel>();
		m_GuestLabel = m_GuestLabelObj.GetComponent<UILabel>();
		m_BrirevanLabel = m_BrirevanLabelObj.GetComponent<UILabel>();
		m_FacebookLabel = m_FacebookLabelObj.GetComponent<UILabel>();
		m_KakaoLabel = m_KakaoLabelObj.GetComponent<UILabel>();
		m_HelpBtnLabel = m_HelpBtnLabelObj.GetComponent<UILabel>();
		m_HelpDescLabel = m_HelpDescLabelObj.GetComponent<UILabel>();
		m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();

		// All six provider buttons start hidden; only the ones SetAccountUIData later activates
		// are shown, so any provider absent from the chosen list stays invisible.
		m_GoogleBtnObj.SetActive(false);
		m_GameCenterBtnObj.SetActive(false);
		m_GuestBtnObj.SetActive(false);
		m_BrirevanBtnObj.SetActive(false);
		m_FacebookBtnObj.SetActive(false);
		m_KakaoBtnObj.SetActive(false);
	}

	/// <summary>
	/// Login mode wires all six account buttons. Change mode wires only the four external
	/// providers, so Guest and Brirevan have no click message there. The help button is wired in
	/// every mode.
	/// </summary>
	void InitScripts()
	{
		// Add Button Msgs
		switch(m_AccountPopup.m_AccountType)
		{
		case AccountPopup.AccountType.Login:
			{
				GL.Inst.InstallButtonMsg(m_GuestBtnObj, this.gameObject, "OnGuestLoginBtnClick");
				GL.Inst.InstallButtonMsg(m_BrirevanBtnObj, this.gameObject, "OnBrirevanLoginBtnClick");
				GL.Inst.InstallButtonMsg(m_GoogleBtnObj, this.gameObject, "OnGoogleLoginBtnClick");
				GL.Inst.InstallButtonMsg(m_GameCenterBtnObj, this.gameObject, "OnGameCenterLoginBtnClick");
				GL.Inst.InstallButtonMsg(m_FacebookBtnObj, this.gameObject, "OnFacebookLoginBtnClick");
				GL.Inst.InstallButtonMsg(m_KakaoBtnObj, this.gameObject, "OnKakaoLoginBtnClick");
				break;
			}
		case AccountPopup.AccountType.Change:
			{
				GL.Inst.InstallButtonMsg(m_GoogleBtnObj, this.gameObject, "OnGoogleChangeBtnClick");
				GL.Inst.InstallButtonMsg(m_GameCenterBtnObj, this.gameObject, "OnGameCenterChangeBtnClick");
				GL.Inst.InstallButtonMsg(m_FacebookBtnObj, this.gameObject, "OnFacebookChangeBtnClick");
				GL.Inst.InstallButtonMsg(m_KakaoBtnObj, this.gameObject, "OnKakaoChangeBtnClick");
				break;
			}
		default:
			{
				break;
			}
		}
		GL.Inst.InstallButtonMsg(m_HelpBtnObj, this.gameObject, "OnHelpBtnClick");
	}

	/// <summary>
	/// Sets every login label, including ones whose buttons may stay hidden. It then picks one
	/// layout, testing Kakao first, then Gameroom, then the runtime platform, and the first match
	/// returns. For example, a Kakao build on Android gets the Guest and Kakao pair, never the
	/// Google grid.
	/// </summary>
	private void SetLoginUIData()
	{
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Tip);
		m_GoogleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Google);
		m_GameCenterLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_GameCenter);
		m_GuestLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Guest);
		m_BrirevanLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Brirevan);
		m_FacebookLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Facebook);
		m_KakaoLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Kakao);

		if(GL.Inst.IsKakao)
		{
			SetAccountUIData(KakaoLoginAccount);
			return;
		}

		if(GL.Inst.IsFBGameroom)
		{
			SetAccountUIData(GameroomLoginAccount);
			return;
		}

		switch(GL.Inst.Platform)
		{
		case RuntimePlatform.Android:
			{
				// Without Google Play support, Android uses the list that drops the Google button
				// but keeps the other three in place.
				if(GL.Inst.IsGooglePlaySupport)
				{
					SetAccountUIData(GoogleLoginAccount);
				}
				else
				{
					SetAccountUIData(NoGoogleLoginAccount);
				}
				break;
			}
		case RuntimePlatform.IPhonePlayer:
			{
				SetAccountUIData(AppleLoginAccount);
				break;
			}
		default:
			{
				SetAccountUIData(DefaultLoginAccount);
				break;
			}
		}
	}

	/// <summary>
	/// Change mode sets no Guest label, and the Guest button is shown only if the supported link
	/// list contains Guest or None.
	/// </summary>
	private void SetChangeUIData()
	{
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Link_Tip);
		m_GoogleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Link_Google);
		m_GameCenterLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Link_GameCenter);
		m_BrirevanLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Link_Brirevan);
		m_FacebookLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Link_Facebook);
		m_KakaoLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Link_Kakao);

		// The list order decides the slots. With three link types, count - 1 = 2 selects (-145,
		// 45), (145, 45) and (-145, -45), and the types take those positions in list order.
		var linkTypeList = GL.Inst.AccountMgr.SupportLinkTypeList;
		int count = linkTypeList.Count;
		// An empty link list skips layout entirely, so every provider button stays hidden.
		if(count > 0)
		{
			Vector2[] posArray = ACCOUNT_TYPE_POS_ARRAY[count -1];
			AccountTypePos[] accountTypePosArray = new AccountTypePos[count];
			for (int i = 0; i < count; ++i)
			{
				accountTypePosArray[i] = new AccountTypePos(linkTypeList[i], posArray[i]);
			}
			SetAccountUIData(accountTypePosArray);
		}
	}

	/// <summary>
	/// The help texts are set the same way in every mode; the tip and provider labels depend on the
	/// mode.
	/// </summary>
	private void SetUIData()
	{
		// Set Message Strings
		m_HelpBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_Help);
		m_HelpDescLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login_HelpTip);
		
		// A mode other than Login or Change leaves all provider labels unset and all provider
		// buttons hidden.
		switch(m_AccountPopup.m_AccountType)
		{
		case AccountPopup.AccountType.Login:
			{
				SetLoginUIData();
				break;
			}
		case AccountPopup.AccountType.Change:
			{
				SetChangeUIData();
				break;
			}
		default:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Looks up the current server's config once and then handles the entries in order. Each entry
	/// moves its button and shows it only if the server supports that login type.
	/// </summary>
	private void SetAccountUIData(AccountTypePos[] accountTypes)
	{
		// With no server data, every login type counts as supported and each listed button is
		// shown.
		ServerConfig.ServerData serverData = GL.Inst.ServerCfg.GetServerData(DM.Inst.ConfigData.ServerID);
		
		for(int i = 0; i < accountTypes.Length; ++i)
		{
			bool isSupport = (serverData!=null) ? serverData.IsSupportLoginType(accountTypes[i].m_AccountType) : true;
			
			// If a type appears twice, the later entry overwrites the position and visibility set
			// by the earlier one. A type with no case here is skipped, and its button stays
			// hidden.
			switch(accountTypes[i].m_AccountType)
			{
			// None is handled as Guest, so it moves and shows the Guest button.
			case GLEnum.LoginType.None:
			case GLEnum.LoginType.GuestID:
				{
					m_GuestBtnObj.transform.localPosition = accountTypes[i].m_AccountPos;
					m_GuestBtnObj.SetActive( isSupport );
					break;
				}
			case GLEnum.LoginType.BrirevanID:
				{
					m_BrirevanBtnObj.transform.localPosition = accountTypes[i].m_AccountPos;
					m_BrirevanBtnObj.SetActive( isSupport );
					break;
				}
			case GLEnum.LoginType.KakaoID:
				{
					m_KakaoBtnObj.transform.localPosition = accountTypes[i].m_AccountPos;
					m_KakaoBtnObj.SetActive( isSupport );
					break;
				}
			case GLEnum.LoginType.GooglePlayID:
				{
					m_GoogleBtnObj.transform.localPosition = accountTypes[i].m_AccountPos;
					m_GoogleBtnObj.SetActive( isSupport );
					break;
				}
			case GLEnum.LoginType.GameCenterID:
				{
					m_GameCenterBtnObj.transform.localPosition = accountTypes[i].m_AccountPos;
					m_GameCenterBtnObj.SetActive( isSupport );
					break;
				}
			case GLEnum.LoginType.FacebookID:
				{
					m_FacebookBtnObj.transform.localPosition = accountTypes[i].m_AccountPos;
					m_FacebookBtnObj.SetActive( isSupport );
					break;
				}
			}
		}
	}


	#region Button Click Handler

	/// <summary>
	/// Every click handler plays the same one-shot button sound before acting. The login handlers
	/// then pass their fixed login type to m_AccountPopup.Login.
	/// </summary>
	void OnGoogleLoginBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_AccountPopup.Login(GLEnum.LoginType.GooglePlayID);
	}

	void OnGameCenterLoginBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_AccountPopup.Login(GLEnum.LoginType.GameCenterID);
	}

	void OnFacebookLoginBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_AccountPopup.Login(GLEnum.LoginType.FacebookID);
	}

	void OnKakaoLoginBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_AccountPopup.Login(GLEnum.LoginType.KakaoID);
	}

	/// <summary>
	/// The Brirevan account logs in through its own popup. This popup's Login and LoginSuccess are
	/// handed over as callbacks, so the result comes back through m_AccountPopup.
	/// </summary>
	void OnBrirevanLoginBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		LoginPopup popup = GL.Inst.PopupMgr.ShowPopup<LoginPopup>();
		popup.LoginCallBack = m_AccountPopup.Login;
		popup.LoginSuccessCallBack = m_AccountPopup.LoginSuccess;
	}

	/// <summary>
	/// Guest login is not started directly; it waits on a confirmation popup whose answer arrives
	/// in GuestLoginCallBack.
	/// </summary>
	void OnGuestLoginBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuestLoginTitle, GLEnum.MessageStringType.GuestLoginMessage, GuestLoginCallBack);
	}

	/// <summary>
	/// Called with the confirmation result; a cancel (false) does nothing, and only a confirm
	/// starts the Guest login.
	/// </summary>
	void GuestLoginCallBack(bool isOK)
	{
		if(isOK == false)
		{
			return;
		}
		m_AccountPopup.Login(GLEnum.LoginType.GuestID);
	}


	/// <summary>
	/// The change handlers call m_AccountPopup.Link instead of Login. They are wired only in Change
	/// mode, and only for the four external providers.
	/// </summary>
	void OnGoogleChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_AccountPopup.Link(GLEnum.LoginType.GooglePlayID);
	}

	void OnGameCenterChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_AccountPopup.Link(GLEnum.LoginType.GameCenterID);
	}

	void OnFacebookChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_AccountPopup.Link(GLEnum.LoginType.FacebookID);
	}

	void OnKakaoChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_AccountPopup.Link(GLEnum.LoginType.KakaoID);
	}

	/// <summary>
	/// Wired in every mode; it plays the sound and then opens the customer page through GL.Inst.
	/// </summary>
	void OnHelpBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.GoGuestCustomerPage();
	}

	#endregion

}
