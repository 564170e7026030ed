/*
 * Builds the profile section of an options popup from a fixed child hierarchy with three panels:
 * game ID, game server and thanks. On Start it finds the child objects and their sprites and
 * labels, links the buttons to handler methods by name, sizes widgets from the UI camera width,
 * then fills in the text. Subclasses supply the refresh that depends on the login state and the
 * response to the leave confirmation. Each click handler plays a button sound and then opens a
 * popup, whose callbacks chain further steps; most of these chains end by relaunching the login
 * scene. Logout, server change and language change all write to m_ConfigData, so it must be
 * assigned before those callbacks run.
 */
using UnityEngine;
using System;

public abstract class GameOptionProfileBaseUI : MonoBehaviour, IGameOptionProfileUI
{
    /// <summary>
    /// Assigned from outside. Logout, GameServerChangeConfirmCallBack and
    /// LanguageListEndingCallBack write to it without a null check. The account popup is given
    /// DM.Inst.ConfigData instead of this property.
    /// </summary>
    public ConfigData m_ConfigData { get; set; }
    public UserInfoData m_UserInfoData { get; set; }
    public ManageInfoData m_ManageInfoData { get; set; }

    // default accounts
    protected GameObject m_GameIDParentObj = null;
    /// <summary>
    /// These objects and the components below start as null and are filled only by FindGameObjects
    /// during Start, so calling UpdateUIData before Start would dereference null.
    /// </summary>
    protected GameObject m_GameIDBGSpriteObj = null;
    protected GameObject m_GameIDTitleLabelObj = null;
    protected GameObject m_GameIDContentsBGSpriteObj = null;
    protected GameObject m_GameIDContentsLabelObj = null;

    protected GameObject m_GameIDButtonParentObj = null;
    protected GameObject m_GameIDCreateButtonObj = null;
    protected GameObject m_GameIDCreateButtonLabelObj = null;
    protected GameObject m_GameIDLogoutButtonObj = null;
    protected GameObject m_GameIDLogoutButtonLabelObj = null;
    protected GameObject m_GameIDLeaveButtonObj = null;
    protected GameObject m_GameIDLeaveButtonLabelObj = null;

    /// <summary>
    /// The provision button is a child of the game ID Buttons parent, so it moves with that group
    /// in DoStretch.
    /// </summary>
    protected GameObject m_GameProvisionButtonObj = null;
    protected GameObject m_GameProvisionButtonLabelObj = null;

    protected GameObject m_GameServerParentObj = null;
    protected GameObject m_GameServerBGSpriteObj = null;
    protected GameObject m_GameServerTitleLabelObj = null;
    protected GameObject m_GameServerContentsBGSpriteObj = null;
    protected GameObject m_GameServerContentsLabelObj = null;

    protected GameObject m_GameServerButtonParentObj = null;
    protected GameObject m_GameServerChangeButtonObj = null;
    protected GameObject m_GameServerChangeButtonLabelObj = null;
    protected GameObject m_GameServerLanguageBtnObj = null;
    protected GameObject m_GameServerLanguageBtnLabelObj = null;

    protected GameObject m_ThanksParentObj = null;
    protected GameObject m_ThanksBGSpriteObj = null;
    protected GameObject m_ThanksTitleLabelObj = null;
    protected GameObject m_ThanksContentsBGSpriteObj = null;
    protected GameObject m_ThanksContentsLabelObj = null;

    /// <summary>
    /// ShowBtn sits directly under the Thanks panel rather than under a Buttons parent, so
    /// DoStretch positions it separately.
    /// </summary>
    protected GameObject m_ThanksShowBtnObj = null;
    protected GameObject m_ThanksShowBtnLabelObj = null;


    // default
    protected UISprite m_GameIDBGSprite        = null;
    /// <summary>
    /// These components are cached once so that SetUIData, SetUpdateUIData and DoStretch can write
    /// text and widths without repeated GetComponent calls.
    /// </summary>
    protected UILabel  m_GameIDTitleLabel      = null;
    protected UISprite m_GameIDContentsBGSprite = null;
    protected UILabel  m_GameIDContentsLabel   = null;
    protected UILabel  m_GameIDCreateButtonLabel = null;
    protected UILabel  m_GameIDLogoutButtonLabel = null;
    protected UILabel  m_GameIDLeaveButtonLabel = null;
    protected UILabel  m_GameProvisionButtonLabel = null;

    protected UISprite m_GameServerBGSprite = null;
    protected UILabel  m_GameServerTitleLabel = null;
    protected UISprite m_GameServerContentsBGSprite = null;
    protected UILabel  m_GameServerContentsLabel = null;
    protected UILabel  m_GameServerChangeButtonLabel = null;
    protected UILabel  m_GameServerLanguageBtnLabel = null;

    protected UISprite m_ThanksBGSprite = null;
    protected UILabel m_ThanksTitleLabel = null;
    protected UISprite m_ThanksContentsBGSprite = null;
    protected UILabel m_ThanksContentsLabel = null;
    protected UILabel m_ThanksShowBtnLabel = null;


    // Use this for initialization
    void Start()
    {
        // The order matters: every later step reads fields that FindGameObjects fills, and
        // SetUIData ends by calling SetUpdateUIData, so the state that depends on login is applied
        // once at startup.
        FindGameObjects();

        InitScripts();

        DoStretch();

        SetUIData();
    }

    /// <summary>
    /// A public refresh that reapplies only the subclass state that depends on login. It does not
    /// reapply the localized text that SetUIData sets once.
    /// </summary>
    public void UpdateUIData()
    {
        SetUpdateUIData();
    }
    
    /// <summary>
    /// Called at the end of SetUIData and by UpdateUIData.
    /// </summary>
    protected abstract void SetUpdateUIData();
    /// <summary>
    /// Receives the answer from the leave confirmation opened by OnGameIDLeaveBtnClick. It can
    /// continue into GameLeaveValidateCheck.
    /// </summary>
    protected abstract void GameIDLeaveConfirmCallBack(bool ok);


    /// <summary>
    /// Each path is resolved with Transform.Find and then .gameObject. If a child is renamed or
    /// missing, Find returns null and this throws. Paths are relative either to this object or to a
    /// panel parent found earlier.
    /// </summary>
    protected virtual void FindGameObjects()
    {
        m_GameIDParentObj = transform.Find("GameID").gameObject;
        m_GameIDBGSpriteObj = m_GameIDParentObj.transform.Find("BGSprite").gameObject;
        m_GameIDTitleLabelObj = m_GameIDParentObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_GameIDContentsBGSpriteObj = m_GameIDParentObj.transform.Find("Contents/BGSprite").gameObject;
        m_GameIDContentsLabelObj = m_GameIDParentObj.transform.Find("Contents/LabelOffset/ContentsLabel").gameObject;

        m_GameIDButtonParentObj = m_GameIDParentObj.transform.Find("Buttons").gameObject;
        m_GameIDCreateButtonObj = m_GameIDButtonParentObj.transform.Find("Create").gameObject;
        m_GameIDCreateButtonLabelObj = m_GameIDCreateButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_GameIDLogoutButtonObj = m_GameIDButtonParentObj.transform.Find("Logout").gameObject;
        m_GameIDLogoutButtonLabelObj = m_GameIDLogoutButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_GameIDLeaveButtonObj = m_GameIDButtonParentObj.transform.Find("Leave").gameObject;
        m_GameIDLeaveButtonLabelObj = m_GameIDLeaveButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_GameProvisionButtonObj = m_GameIDButtonParentObj.transform.Find("Provision").gameObject;
        m_GameProvisionButtonLabelObj = m_GameProvisionButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_GameServerParentObj = transform.Find("GameServer").gameObject;
        m_GameServerBGSpriteObj = m_GameServerParentObj.transform.Find("BGSprite").gameObject;
        m_GameServerTitleLabelObj = m_GameServerParentObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_GameServerContentsBGSpriteObj = m_GameServerParentObj.transform.Find("Contents/BGSprite").gameObject;
        m_GameServerContentsLabelObj = m_GameServerParentObj.transform.Find("Contents/LabelOffset/ContentsLabel").gameObject;

        m_GameServerButtonParentObj = m_GameServerParentObj.transform.Find("Buttons").gameObject;
        m_GameServerChangeButtonObj = m_GameServerButtonParentObj.transform.Find("Change").gameObject;
        m_GameServerChangeButtonLabelObj = m_GameServerChangeButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_GameServerLanguageBtnObj = m_GameServerButtonParentObj.transform.Find("Language").gameObject;
        m_GameServerLanguageBtnLabelObj = m_GameServerLanguageBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_ThanksParentObj = transform.Find("Thanks").gameObject;
        m_ThanksBGSpriteObj = m_ThanksParentObj.transform.Find("BGSprite").gameObject;
        m_ThanksTitleLabelObj = m_ThanksParentObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_ThanksContentsBGSpriteObj = m_ThanksParentObj.transform.Find("Contents/BGSprite").gameObject;
        m_ThanksContentsLabelObj = m_ThanksParentObj.transform.Find("Contents/LabelOffset/ContentsLabel").gameObject;
        m_ThanksShowBtnObj = m_ThanksParentObj.transform.Find("ShowBtn").gameObject;
        m_ThanksShowBtnLabelObj = m_ThanksShowBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        // get components

        // default
        m_GameIDBGSprite = m_GameIDBGSpriteObj.GetComponent<UISprite>();
        // GetComponent returns null when the component is absent, so a missing UILabel or UISprite
        // only fails later, when its text or width is written.
        m_GameIDTitleLabel = m_GameIDTitleLabelObj.GetComponent<UILabel>();
        m_GameIDContentsBGSprite = m_GameIDContentsBGSpriteObj.GetComponent<UISprite>();
        m_GameIDContentsLabel = m_GameIDContentsLabelObj.GetComponent<UILabel>();
        m_GameIDCreateButtonLabel = m_GameIDCreateButtonLabelObj.GetComponent<UILabel>();
        m_GameIDLogoutButtonLabel = m_GameIDLogoutButtonLabelObj.GetComponent<UILabel>();
        m_GameIDLeaveButtonLabel = m_GameIDLeaveButtonLabelObj.GetComponent<UILabel>();
        m_GameProvisionButtonLabel = m_GameProvisionButtonLabelObj.GetComponent<UILabel>();

        m_GameServerBGSprite = m_GameServerBGSpriteObj.GetComponent<UISprite>();
        m_GameServerTitleLabel = m_GameServerTitleLabelObj.GetComponent<UILabel>();
        m_GameServerContentsBGSprite = m_GameServerContentsBGSpriteObj.GetComponent<UISprite>();
        m_GameServerContentsLabel = m_GameServerContentsLabelObj.GetComponent<UILabel>();
        m_GameServerChangeButtonLabel = m_GameServerChangeButtonLabelObj.GetComponent<UILabel>();
        m_GameServerLanguageBtnLabel = m_GameServerLanguageBtnLabelObj.GetComponent<UILabel>();

        m_ThanksBGSprite = m_ThanksBGSpriteObj.GetComponent<UISprite>();
        m_ThanksTitleLabel = m_ThanksTitleLabelObj.GetComponent<UILabel>();
        m_ThanksContentsBGSprite = m_ThanksContentsBGSpriteObj.GetComponent<UISprite>();
        m_ThanksContentsLabel = m_ThanksContentsLabelObj.GetComponent<UILabel>();
        m_ThanksShowBtnLabel = m_ThanksShowBtnLabelObj.GetComponent<UILabel>();
    }

    /// <summary>
    /// Each string matches the name of a click handler method in this class. A subclass adds its
    /// own buttons after calling the base.
    /// </summary>
    protected virtual void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_GameIDCreateButtonObj, this.gameObject, "OnGameIDCreateBtnClick");
        GL.Inst.InstallButtonMsg(m_GameIDLogoutButtonObj, this.gameObject, "OnGameIDLogoutBtnClick");
        GL.Inst.InstallButtonMsg(m_GameIDLeaveButtonObj, this.gameObject, "OnGameIDLeaveBtnClick");
        GL.Inst.InstallButtonMsg(m_GameServerChangeButtonObj, this.gameObject, "OnGameServerChangeBtnClick");
        GL.Inst.InstallButtonMsg(m_GameServerLanguageBtnObj, this.gameObject, "OnGameLanguageChangeBtnClick");
        GL.Inst.InstallButtonMsg(m_ThanksShowBtnObj, this.gameObject, "OnThanksBtnClick");
        GL.Inst.InstallButtonMsg(m_GameProvisionButtonObj, this.gameObject, "OnGameProvisionBtnClick");
    }

    protected virtual void DoStretch()
    {
        // Worked example with a width of 1280. Panel backgrounds become 1250. Game ID and server
        // content backgrounds become 780, with labels at 750. The thanks content background
        // becomes 900, with its label at 870. Each label is 30 narrower than its background.
        float fPopupWidth = GL.Inst.UICameraScreenSize.x;

        GL.Inst.StretchUIWidget(m_GameIDBGSprite,        fPopupWidth - 30.0f);
        GL.Inst.StretchUIWidget(m_GameIDContentsBGSprite, fPopupWidth - 500.0f);
        GL.Inst.StretchUIWidget(m_GameIDContentsLabel,   fPopupWidth - 530.0f);

        GL.Inst.StretchUIWidget(m_GameServerBGSprite, fPopupWidth - 30.0f);
        GL.Inst.StretchUIWidget(m_GameServerContentsBGSprite, fPopupWidth - 500.0f);
        GL.Inst.StretchUIWidget(m_GameServerContentsLabel, fPopupWidth - 530.0f);

        GL.Inst.StretchUIWidget(m_ThanksBGSprite, fPopupWidth - 30.0f);
        GL.Inst.StretchUIWidget(m_ThanksContentsBGSprite, fPopupWidth - 380.0f);
        GL.Inst.StretchUIWidget(m_ThanksContentsLabel, fPopupWidth - 410.0f);

        // Only x is replaced; y and z are kept. At a width of 1280, both Buttons parents move to x
        // 1105.
        Vector3 pos = m_GameIDButtonParentObj.transform.localPosition;
        pos.x = fPopupWidth - 175;
        m_GameIDButtonParentObj.transform.localPosition = pos;
        pos = m_GameServerButtonParentObj.transform.localPosition;
        pos.x = fPopupWidth - 175;
        m_GameServerButtonParentObj.transform.localPosition = pos;

        // The leave button is a child of the game ID Buttons parent, so this local x is measured
        // from that parent after it has moved. At a width of 1280 it becomes -1045.
        pos = m_GameIDLeaveButtonObj.transform.localPosition;
        pos.x = -(fPopupWidth - 235);
        m_GameIDLeaveButtonObj.transform.localPosition = pos;

        pos = m_ThanksShowBtnObj.transform.localPosition;
        // At a width of 1280 this places the thanks button at x 1167.
        pos.x = fPopupWidth - 113;
        m_ThanksShowBtnObj.transform.localPosition = pos;

        // A hook for subclasses to size their own widgets with the same width after the base
        // layout; the base version does nothing.
        DoStretch(fPopupWidth);
    }

    protected virtual void DoStretch(float stretchWidth)
    {
    }

    /// <summary>
    /// Sets the text that does not depend on login. The game ID title and the logout label are not
    /// set here and are left to subclasses. SetUpdateUIData is called last.
    /// </summary>
    protected virtual void SetUIData()
    {
        // set language text
        m_GameIDCreateButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptChangeGameID);
        m_GameIDLeaveButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptGameLeave);
        m_GameServerTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptGameServer);
        m_GameServerChangeButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptChangeServer);
        m_GameServerLanguageBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptChangeLanguage);
        // Shows the current server name rather than a localized string. It is read once at Start
        // and is not refreshed by UpdateUIData.
        m_GameServerContentsLabel.text = GL.Inst.HttpNetMgr.ServerName;
        m_ThanksTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptThanks);

        m_ThanksContentsLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SpecialThanksMessage);
        m_ThanksShowBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptShowThanks);
        m_GameProvisionButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptShowProvision);

        SetUpdateUIData();
    }

    void OnGameIDCreateBtnClick()
    {
        // 사운드 재생
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Opens the account popup in change mode. When the popup finishes it calls ChangeGameId.
        AccountPopup accountPopup = GL.Inst.PopupMgr.ShowPopup<AccountPopup>();
        accountPopup.m_AccountType = AccountPopup.AccountType.Change;
        accountPopup.m_EndProcessCallBack = ChangeGameId;
        accountPopup.m_ConfigData = DM.Inst.ConfigData;
    }
    void ChangeGameId()
    {
        // The alert callback ignores its flag, so closing the alert in either way leads to the
        // login scene. The second argument here is true, while the other relaunches in this class
        // pass false.
        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CreateGameIDSuccessTitle, GLEnum.MessageStringType.CreateGameIDSuccessMessage, (isOK) =>
        {
            // 타이틀 씬으로 이동
            GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LoginScene, true);
        });
    }
    /// <summary>
    /// Protected, and also reached from a subclass's second logout button. Nothing changes until
    /// LogoutConfirmCallBack receives true.
    /// </summary>
    protected void OnGameIDLogoutBtnClick()
    {
        // 사운드 재생
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.LogoutConfirmTitle, GLEnum.MessageStringType.LogoutConfirmMessage, LogoutConfirmCallBack);
    }
    void OnGameIDLeaveBtnClick()
    {
        // 사운드 재생
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // This detail confirmation hands its answer to the subclass's GameIDLeaveConfirmCallBack.
        // That can lead to typed validation, then a final confirmation, then unregistration.
        GL.Inst.ShowDetailConfirmPopup(GLEnum.MessageStringType.LeaveGameConfirmTitle, GLEnum.MessageStringType.LeaveGameConfirmMessage, GLEnum.MessageStringType.LeaveGameConfirmDetail, GLEnum.ButtonStringType.OptGameLeaveOK, GLEnum.ButtonStringType.OptGameLeaveCancel, GameIDLeaveConfirmCallBack);
    }

    void OnGameServerChangeBtnClick()
    {
        // 사운드 재생
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // A true answer goes to GameServerChangeConfirmCallBack.
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ChangeServerConfirmTitle, GLEnum.MessageStringType.ChangeServerConfirmMessage, GameServerChangeConfirmCallBack);
    }

    void OnGameLanguageChangeBtnClick()
    {
        // 사운드 재생
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // The loading popup stays up until LoadServerConfigCallBack hides it. The callback hides
        // it before checking the result, so it also closes on failure.
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.LoadServerConfig("https://config.game.example/config/Game_Config.cfg", LoadServerConfigCallBack);
    }

    void OnThanksBtnClick()
    {
        // 사운드 재생
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.PopupMgr.ShowPopup<ThanksPopup>();
    }

    void OnGameProvisionBtnClick()
    {
        // 사운드 재생
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        ProvisionPopup popupObj = GL.Inst.PopupMgr.ShowPopup<ProvisionPopup>();
        // This flag is set after ShowPopup returns.
        popupObj.m_AlreadyAgree = true;
    }

    protected void LogoutConfirmCallBack(bool ok)
    {
        if (!ok)
            return;

        // Logout is passed as the completion callback.
        GL.Inst.AccountMgr.Logout(Logout);
    }

    void Logout(bool isOK)
    {
        // The save runs before the stored login is reset and ClearUserInfoData runs, so it sees
        // the user data still in place.
        GL.Inst.HttpNetMgr.SaveCurrUserInfoData();

        m_ConfigData.LoginType = GLEnum.LoginType.None;
        // Resets the stored login to none: type None, server -1, and an empty ID and password.
        m_ConfigData.LoginServer = -1;
        m_ConfigData.LoginID = string.Empty;
        m_ConfigData.LoginPW = string.Empty;

        DM.Inst.ClearUserInfoData();

        GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LoginScene, false);
    }

    /// <summary>
    /// This overload takes a bool so that it fits the alert callback in GameLeaveValidateCallBack.
    /// The flag is ignored and the input popup opens again.
    /// </summary>
    protected void GameLeaveValidateCheck(bool ok)
    {
        GameLeaveValidateCheck();
    }

    protected void GameLeaveValidateCheck()
    {
        InputWithTipPopup popup = GL.Inst.PopupMgr.ShowPopup<InputWithTipPopup>();
        popup.PopupTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LeaveGameConfirmTitle);
        popup.TipText = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LeaveValidateTip);
        // The typed phrase is the localized LeaveValidate string. It appears in the message only
        // if LeaveValidateMessage contains a {0} placeholder for string.Format.
        popup.MessageText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LeaveValidateMessage), GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LeaveValidate));
        popup.DefaultValue = string.Empty;
        popup.IsPassword = false;
        // Empty input is accepted, so it reaches GameLeaveValidateCallBack, fails the comparison
        // there and brings up the failure alert.
        popup.AllowEmpty = true;
        popup.InputEndingCallBack = GameLeaveValidateCallBack;
    }

    void GameLeaveValidateCallBack(bool inputOK, string inputString)
    {
        // Cancelling the input ends the leave flow here.
        if (!inputOK) return;

        // string.Equals does an exact, case-sensitive ordinal comparison. On a mismatch, the
        // alert's callback reopens the input popup, so this loops until the input matches or the
        // user cancels.
        if (inputString.Equals(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LeaveValidate)))
        {
            GameLeaveLastCheck();
        }
        else
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LeaveGameConfirmTitle, GLEnum.MessageStringType.LeaveValidateFailMessage, GameLeaveValidateCheck);
        }
    }

    protected void GameLeaveLastCheck()
    {
        // The last confirmation before unregistration.
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.LeaveGameConfirmTitle, GLEnum.MessageStringType.LeaveGameLastConfirmMessage, GameLeaveLastCheckCallBack);
    }

    void GameLeaveLastCheckCallBack(bool ok)
    {
        if (!ok) return;

        // The application exits only when unregistration succeeds. On failure nothing else happens
        // here.
        GL.Inst.AccountMgr.Unregister(isSuccess =>
        {
            // 게임 정지
            if (isSuccess)
                GL.Inst.ApplicationExit();
        });
    }

    void GameServerChangeConfirmCallBack(bool ok)
    {
        if (!ok)
            return;

        // Setting -1 clears the chosen server before the user data is cleared and the login scene
        // is relaunched.
        m_ConfigData.ServerID = -1;

        DM.Inst.ClearUserInfoData();

        GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LoginScene, false);
    }

    void LoadServerConfigCallBack(CommonCBData cbData)
    {
        // hide loading popup
        GL.Inst.HideLoadingPopup();

        // If the check fails, nothing more is shown, since the loading popup is already hidden.
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            // This expects the callback data to be a LoadServerConfigCBData. Any other type gives
            // null, and the next use of oData throws.
            LoadServerConfigCBData oData = cbData as LoadServerConfigCBData;
            LanguageListPopup popup = GL.Inst.PopupMgr.ShowPopup<LanguageListPopup>();
            popup.SupportLangData = oData.SupportLangData;
            popup.LanguageListEndingCallBack = LanguageListEndingCallBack;
        }
    }

    /// <summary>
    /// Runs when the language list closes. It resets LastServerID to -1 and then relaunches the
    /// login scene.
    /// </summary>
    void LanguageListEndingCallBack()
    {
        // 현재 서버를 다시로드
        m_ConfigData.LastServerID = -1;
        GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LoginScene, false);
    }
}
