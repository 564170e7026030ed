/*
 * Drives the contents of the guild information popup, switching between a guild details view and a
 * diplomacy view as the popup's tab changes. Each tab switch hides every view, then starts an HTTP
 * request behind a loading popup. The callback then builds the matching UI component on first use
 * or refreshes it afterwards. The details view's join button runs a chain of local checks, then a
 * confirmation, then a join request. The request's result code picks an alert and, for some codes,
 * closes the popup through GuildInfoPopup.OnInfoEnding. A failed guild info request closes the
 * owning popup.
 */
using System;
using UnityEngine;

/// <summary>
/// 길드 정보 팝업 UI
/// </summary>
[AddComponentMenu("Project/Popup/GuildInfoPopup/GuildInfoPopupContentsUI")]                     // 게임 오브젝트 메뉴 커스텀.
public class GuildInfoPopupContentsUI : PopupCommonDiplomacyStateUI
{
    
    /// <summary>
    /// Assigned by GuildInfoPopup.InitScripts right after AddComponent, so they are in place before
    /// Start runs.
    /// </summary>
    public GuildInfoPopup       m_GuildInfoPopup;
    public UIPanel              m_GuildInfoPopupPanel;
    public GuildData            m_GuildData;
    public GuildData.GuildCodeData      m_GuildCodeData;

    public GuildData.GuildMasterBaseData m_GuildMasterBaseData;

    /// <summary>
    /// Holder object; the details view object is loaded into it by GL.Inst.LoadCommonGuildInfoUI
    /// and kept in m_GuildInfoUIObj.
    /// </summary>
    private GameObject m_GuildInfoUIParentObj;
    private GameObject m_GuildInfoUIObj;
    /// <summary>
    /// Created on the first successful guild info response and reused afterwards.
    /// </summary>
    private GuildInfoUI m_GuildInfoUI;


    //
    //
    // MonoBehaviour 상속


    /// <summary>
    /// 최초 업데이트문 수행 전 프레임.
    /// </summary>
    private void Start()
    {
        // Objects must be found first because the later setup steps work on them.
        FindGameObjects();
        InitScripts();
        DoStretch();
        SetUIData();
    }
    




    //
    //
    // 초기화부    



    public GLEnum.GuildInfoType ActiveTab
    {
        // Called from GuildInfoPopup.ActiveTab. Any value other than GuildInfo or Diplomacy, such
        // as None, leaves every view hidden after the clear.
        set
        {
            // Hiding everything first means the previous tab's view is not shown while the new
            // request is pending or after it fails.
            ClearListItem();

            switch (value)
            {
                case GLEnum.GuildInfoType.GuildInfo:
                    RequestGuildInfo();
                    break;
                case GLEnum.GuildInfoType.Diplomacy:
                    RequestDiplomacyList();
                    break;
            }
        }
    }


    /// <summary>
    /// 리스트 표시 요소 초기화
    /// </summary>
    private void ClearListItem()
    {
        m_GuildInfoUIObj.SetActive(false);
        m_DiplomacyStateUIObj.SetActive(false);
        m_DiplomacyHistoryBtnObj.SetActive(false);
    }
    /// <summary>
    /// 필요한 게임오브젝트를 찾아옵니다.
    /// </summary>
    protected override void FindGameObjects()
    {
        m_GuildInfoUIParentObj = transform.Find("Anchor_TL/Offset/GuildInfoUI").gameObject;
        // Only the object is kept here; its GuildInfoUI component is attached later in
        // SetGuildInfoUI.
        m_GuildInfoUIObj = GL.Inst.LoadCommonGuildInfoUI(m_GuildInfoUIParentObj);
        base.FindGameObjects();
    }

    /// <summary>
    /// 길드 정보 요청
    /// </summary>
    private void RequestGuildInfo()
    {
        GL.Inst.ShowLoadingPopup();
        // Requests the guild this popup was opened for; the view built on success reads
        // m_GuildData.GuildInfo.
        GL.Inst.HttpNetMgr.GuildInfo(m_GuildMasterBaseData.GuildID, GuildInfoCallBack);
    }
    private void GuildInfoCallBack(CommonCBData cbData)
    {
        // GuildListErrorAlertCallBack is passed as the error handler, so a failed response closes
        // the whole popup; loading is hidden here only on success.
        if(GL.Inst.CheckNTCommonCBData(cbData, GuildListErrorAlertCallBack))
        {
            GL.Inst.HideLoadingPopup();
            SetGuildInfoUI();
        }
    }
    private void SetGuildInfoUI()
    {
        m_GuildInfoUIObj.SetActive(true);
        m_GuildInfoUI = m_GuildInfoUIObj.GetComponent<GuildInfoUI>();
        // On later visits, the existing component is reused as it is and only reactivated; its
        // fields are not reassigned.
        if (m_GuildInfoUI == null)
        {
            // The object is deactivated before AddComponent so the new component's Awake and
            // OnEnable wait until its fields are assigned and the object is reactivated.
            m_GuildInfoUIObj.SetActive(false);
            m_GuildInfoUI = m_GuildInfoUIObj.AddComponent<GuildInfoUI>();
            m_GuildInfoUI.m_GuildData = m_GuildData;
            m_GuildInfoUI.m_MyGuildData = m_GuildData.MyGuild;
            m_GuildInfoUI.m_GuildInfoData = m_GuildData.GuildInfo;
            m_GuildInfoUI.m_GuildPopupPanelDepth = m_GuildInfoPopupPanel.depth;
            m_GuildInfoUI.m_GuildCodeData = m_GuildCodeData;
            m_GuildInfoUI.m_OnJoinBtnClickCallBack = GuildRequestJoin;
            // The close button closes the owning popup directly, without going through
            // OnInfoEnding, so the reset flag is not set.
            m_GuildInfoUI.m_OnCloseClickCallBack = m_GuildInfoPopup.ClosePopup;

            m_GuildInfoUIObj.SetActive(true);
        }
    }

    /// <summary>
    /// 외교 상태 정보 요청
    /// </summary>
    private void RequestDiplomacyList()
    {
        GL.Inst.ShowLoadingPopup();
        // Uses the viewed guild's ID when MasterGuildID is -1, else MasterGuildID; the flag is
        // true only for a positive master ID. E.g. -1 sends the viewed ID with false, 17 sends 17
        // with true, and 0 sends 0 with false.
        GL.Inst.HttpNetMgr.GuildDiplomacyList((m_GuildData.GuildInfo.MasterGuildID == -1) ? m_GuildMasterBaseData.GuildID : m_GuildData.GuildInfo.MasterGuildID,
                                                (m_GuildData.GuildInfo.MasterGuildID > 0), GuildDiplomacyListCallBack);
    }
    private void GuildDiplomacyListCallBack(CommonCBData cbData)
    {
        // No error handler is passed here, so unlike the guild info request, a failure keeps the
        // popup open.
        if(GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            // Later responses reuse the existing component and call UpdateUIData to redraw it.
            PopupCommonDiplomacyUI diplomacyUI = m_DiplomacyStateUIObj.GetComponent<PopupCommonDiplomacyUI>();
            if (diplomacyUI == null)
            {
                // On the first response, the component is added while the object is inactive, so
                // its panel, width (screen width minus 40), data and non-menu mode are set before
                // it initializes.
                m_DiplomacyStateUIObj.SetActive(false);
                diplomacyUI = m_DiplomacyStateUIObj.AddComponent<PopupCommonDiplomacyUI>();
                diplomacyUI.m_PopupPanel = m_GuildInfoPopupPanel;
                diplomacyUI.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40f;
                diplomacyUI.m_GuildInfoData = m_GuildData.GuildInfo;
                diplomacyUI.m_DiplomacyMenu = false;
            }
            else
                diplomacyUI.UpdateUIData();

            m_DiplomacyStateUIObj.SetActive(true);
            // The history button appears only with the diplomacy view and is hidden again by
            // ClearListItem on the next tab switch.
            m_DiplomacyHistoryBtnObj.SetActive(true);
        }
    }

    /// <summary> 가입 요청 이벤트 처리.
    /// </summary>
    private void GuildRequestJoin()
    {
        // Local checks run in order and stop at the first one that fails: join eligibility, full
        // guild, the listing's hold and bankruptcy flags, the guild's bankruptcy, then the user's
        // bankruptcy cooldown.
        if(!m_GuildData.CanJoinGuild)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinAlreadyTitle, GLEnum.MessageStringType.GuildJoinAlreadyMessage);
            return;
        }
        if (m_GuildData.GuildInfo.MemberCount >= m_GuildData.GuildInfo.GuildMemberMaxCount)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinMaxMemberTitle, GLEnum.MessageStringType.GuildJoinMaxMemberMessage);
            return;
        }

        // Only list entries carry IsJoin and IsBankruptcy; for other base data types, these two
        // checks are skipped.
        GuildData.GuildListData listData = m_GuildMasterBaseData as GuildData.GuildListData;
        if(listData != null)
        {
            if (listData.IsJoin == false)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinConfirmTitle, GLEnum.MessageStringType.GuildCantJoinHold);
                return;
            }

            if (listData.IsBankruptcy)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinConfirmTitle, GLEnum.MessageStringType.GuildCantJoinBankruptcy);
                return;
            }
        }

        if (m_GuildData.GuildInfo.IsBankruptcy)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinConfirmTitle, GLEnum.MessageStringType.GuildCantJoinBankruptcy);
            return;
        }

        {// 파산제에 의한 길드 가입 불가
            float progressValue = DM.Inst.UserInfoData.GuildBankruptcyProgressValue;
            // A progress value below 1 blocks joining; the alert shows the full interval and the
            // time left until the start time plus the interval.
            if (progressValue < 1f)
            {
                TimeSpan bankruptInterval = GL.Inst.TimeMgr.GetRemainTime(GL.Inst.TimeMgr.GetCompleteTime(DM.Inst.UserInfoData.GuildBankruptcyStartTime, DM.Inst.GuildCodeData.BankruptcyGuildJoinInterval));
                string messageTemp = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildCantJoinBankruptcyUserDetail), StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.GuildCodeData.BankruptcyGuildJoinInterval)), StringUtil.GetTextTime(bankruptInterval));
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildErrorAbnormalTitle, messageTemp);
                return;
            }
        }

        // The join request goes out only when the confirmation is accepted; cancelling just
        // returns. The guild ID sent comes from GuildInfo, not from m_GuildMasterBaseData.
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildJoinConfirmTitle, string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildJoinConfirmMessage), m_GuildData.GuildInfo.GuildName), (bool isOK) =>
        {
            if(isOK == false)
            {
                return;
            }

            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.GuildRequestJoin(m_GuildData.GuildInfo.GuildID, GuildRequestJoinCallBack);
        });
    }
    private void GuildRequestJoinCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            // The result code picks the alert; only codes 0, 1 and 6 end the popup, code 0 at once
            // and codes 1 and 6 through OnInfoEnding when their alert is dismissed.
            GuildRequestJoinCBData cb = cbData as GuildRequestJoinCBData;
            switch (cb.JoinResCode)
            {
                case 0:
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildJoinSuccessMessage);
                    // Stores true as the reset flag and hides the popup;
                    // GuildInfoPopup.DestroyPopup hands that flag to InfoEndingCallBack.
                    m_GuildInfoPopup.OnInfoEnding(true);
                    break;
                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, OnInfoEnding);
                    break;
                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinMaxMemberTitle, GLEnum.MessageStringType.GuildJoinMaxMemberMessage);
                break;
                case 3:
                case 4:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinAlreadyTitle, GLEnum.MessageStringType.GuildJoinAlreadyMessage);
                    break;
                case 99:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildErrorAbnormalTitle, GLEnum.MessageStringType.GuildErrorAbnormalMessage);
                    break;
                case 5:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinConfirmTitle, GLEnum.MessageStringType.GuildCantJoinHold);
                    break;
                case 6:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildJoinConfirmTitle, GLEnum.MessageStringType.GuildCantJoinAlreadyInvite, OnInfoEnding);
                    break;
                case 7:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildErrorAbnormalTitle, GLEnum.MessageStringType.GuildCantJoinBankruptcy);
                    break;
                case 8:
                    // Unlike the local check, this message shows only the full cooldown interval,
                    // not the remaining time.
                    string messageTemp = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildCantJoinBankruptcyUser), StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.GuildCodeData.BankruptcyGuildJoinInterval)));
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildErrorAbnormalTitle, messageTemp);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;

            }
        }
    }

    /// <summary>
    /// 길드 역사 버튼
    /// </summary>
    private void OnHistoryClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Hands over the same base data, which the history list uses for the guild creation entry.
        GuildHistoryPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildHistoryPopup>();
        popup.m_GuildMasterBaseData = m_GuildMasterBaseData;
    }

    /// <summary> 팝업 종료 콜백 함수.
    /// </summary>
    public void OnInfoEnding(bool isOK)
    {
        // Ignores isOK and always reports true, so any alert routed here ends the popup with the
        // reset flag set.
        m_GuildInfoPopup.OnInfoEnding(true);
    }

    /// <summary>
    /// 길드 정보 및 외교 리스트 오류 콜백
    /// </summary>
    private void GuildListErrorAlertCallBack(bool ok)
    {
        // Error handler of the guild info request; hides loading and closes the owning popup
        // whatever ok is.
        GL.Inst.HideLoadingPopup();
        m_GuildInfoPopup.ClosePopup();
    }
}
