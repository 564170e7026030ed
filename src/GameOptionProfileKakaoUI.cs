/*
 * A profile section variant with a second logout button, which is shown for non-guest logins,
 * while the base logout button is shown only for guests. It extends each startup step and sets the
 * game ID title and logout labels before the base text is applied. Its leave response goes
 * straight into the typed validation.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GameOptionPopup/GameOptionProfileKakaoUI")]
public class GameOptionProfileKakaoUI : GameOptionProfileBaseUI
{
    GameObject m_GameIDKakaoLogoutButtonObj = null;
    GameObject m_GameIDKakaoLogoutButtonLabelObj = null;

    UILabel m_GameIDKakaoLogoutButtonLabel = null;
    
    protected override void FindGameObjects()
    {
        // The base call must come first, because the lookups below start from
        // m_GameIDButtonParentObj.
        base.FindGameObjects();

        m_GameIDKakaoLogoutButtonObj = m_GameIDButtonParentObj.transform.Find("KakaoLogout").gameObject;
        m_GameIDKakaoLogoutButtonLabelObj = m_GameIDKakaoLogoutButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_GameIDKakaoLogoutButtonLabel = m_GameIDKakaoLogoutButtonLabelObj.GetComponent<UILabel>();
    }

    protected override void InitScripts()
    {
        base.InitScripts();

        // Routed to the same protected base handler as the base logout button.
        GL.Inst.InstallButtonMsg(m_GameIDKakaoLogoutButtonObj, this.gameObject, "OnGameIDLogoutBtnClick");
    }

    protected override void SetUIData()
    {
        // set language text
        m_GameIDTitleLabel.text                = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptKakaoID);
        m_GameIDKakaoLogoutButtonLabel.text    = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptGameLogout);

        // For non-guests, the base logout label keeps its existing text, since that button is
        // hidden.
        if (GL.Inst.AccountMgr.IsGuestLogin)
        {
            m_GameIDLogoutButtonLabel.text         = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptGameLogout);
        }

        base.SetUIData();
    }

    protected override void SetUpdateUIData()
    {
        AccountManager oAccountMgr = GL.Inst.AccountMgr;

        bool bIsGuest = oAccountMgr.IsGuestLogin;
        m_GameIDContentsLabel.text = bIsGuest ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Guest) : oAccountMgr.LoginID;
        // For a guest login, the contents label shows the localized Guest text, the base logout
        // button is visible and the second logout button is hidden. The create button is shown
        // only for the None or GuestID login types.
        m_GameIDCreateButtonObj.SetActive(GL.Inst.AccountMgr.LoginType == GLEnum.LoginType.None || GL.Inst.AccountMgr.LoginType == GLEnum.LoginType.GuestID);
        m_GameIDKakaoLogoutButtonObj.SetActive(!bIsGuest);
        m_GameIDLogoutButtonObj.SetActive(bIsGuest);
        m_GameIDLeaveButtonObj.SetActive(true);
    }

    protected override void GameIDLeaveConfirmCallBack(bool ok)
    {
        if (!ok) return;

        GameLeaveValidateCheck();
    }
}
