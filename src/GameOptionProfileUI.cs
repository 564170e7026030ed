using UnityEngine;

/// <summary>
/// Options panel for game-ID and guest accounts: shows the login ID (or "guest"), offers account
/// creation to guests and logout to ID accounts.
/// </summary>
[AddComponentMenu("Project/Popup/GameOptionPopup/GameOptionProfileUI")]
public class GameOptionProfileUI : GameOptionProfileBaseUI
{
    protected override void SetUIData()
    {
        // set language text
        m_GameIDTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptGameID);
        m_GameIDLogoutButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptGameLogout);

        // Runs last, because base.SetUIData ends with SetUpdateUIData.
        base.SetUIData();
    }

    protected override void SetUpdateUIData()
    {
        AccountManager oAccountMgr = GL.Inst.AccountMgr;

        bool bIsGuest = oAccountMgr.IsGuestLogin;
        m_GameIDContentsLabel.text = bIsGuest ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Guest) : oAccountMgr.LoginID;
        // A guest can turn the account into a game ID; an ID account can log out instead.
        m_GameIDCreateButtonObj.SetActive(oAccountMgr.LoginType == GLEnum.LoginType.None || oAccountMgr.LoginType == GLEnum.LoginType.GuestID);
        m_GameIDLogoutButtonObj.SetActive(!bIsGuest);
        m_GameIDLeaveButtonObj.SetActive(true);
    }

    /// <summary>
    /// Confirming leads to the typed-phrase check before the final confirmation and unregistering.
    /// </summary>
    protected override void GameIDLeaveConfirmCallBack(bool ok)
    {
        if (!ok) return;

        GameLeaveValidateCheck();
    }
}
