using UnityEngine;

/// <summary>
/// One row of the embassy list for a single diplomacy request. The owner must set m_ContentsUI,
/// m_GuildData, m_GuildCodeData and m_DiplomacyReqData before Awake runs, because Awake reads them
/// straight away.
/// </summary>
public class GuildEmbassyListItemUI : PopupCommonItemUIBase
{
    public GuildDiplomacyPopupContentsUI m_ContentsUI;
    public GuildData m_GuildData;
    public GuildData.GuildCodeData m_GuildCodeData;
    public GuildData.DiplomacyReqData m_DiplomacyReqData;

    private GameObject m_RankIconSpriteObj;
    private GameObject m_RankLabelObj;
    private GameObject m_GuildIconSpriteObj;
    private GameObject m_GuildNameLabelObj;
    private GameObject m_DiplomacyStatusObj;
    private GameObject m_LimitTimeLabelObj;
    private GameObject m_ActionChoiceUIObj;
    private GameObject m_ActionResponseUIObj;
    private GameObject m_ChoiceBtnObj;
    private GameObject m_ApproveBtnObj;
    private GameObject m_RefuseBtnObj;
    private GameObject m_ChoiceBtnLabelObj;
    private GameObject m_ApproveBtnLabelObj;
    private GameObject m_RefuseBtnLabelObj;
    private GameObject m_MailMarkBtnObj;

    private UISprite m_RankIconSprite;
    private UILabel m_RankLabel;
    private UISprite m_GuildIconSprite;
    private UILabel m_GuildNameLabel;
    private UILabel m_LimitTimeLabel;
    private UILabel m_ChoiceBtnLabel;
    private UILabel m_ApproveBtnLabel;
    private UILabel m_RefuseBtnLabel;

    private UIAtlas m_GuildMarkAtlas;

    /// <summary>
    /// Seconds between SimpleTimer ticks, so the countdown label refreshes once a second.
    /// </summary>
    private float   TIMELABEL_UPDATE_INTERVAL = 1f;

    protected override void Awake()
    {
        base.Awake();

        InitScripts();
        // Runs after InitScripts, so the timer component already exists when UpdateTimer first
        // checks for it.
        SetUIData();
    }

    protected override void FindGameObject()
    {
        base.FindGameObject();

        m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
        m_RankIconSpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/TopRankSprite").gameObject;
        m_GuildIconSpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/GuildSprite").gameObject;
        m_GuildNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/GuildNameLabel").gameObject;
        m_DiplomacyStatusObj = m_AnchorLOffsetObj.transform.Find("DiplomacyStatus").gameObject;
        m_LimitTimeLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/LimitTimeLabel").gameObject;
        m_ActionChoiceUIObj = m_AnchorLOffsetObj.transform.Find("ActionUI/Choice").gameObject;
        m_ActionResponseUIObj = m_AnchorLOffsetObj.transform.Find("ActionUI/Response").gameObject;
        m_ChoiceBtnObj = m_ActionChoiceUIObj.transform.Find("ChoiceBtn").gameObject;
        m_ApproveBtnObj = m_ActionResponseUIObj.transform.Find("ApproveBtn").gameObject;
        m_RefuseBtnObj = m_ActionResponseUIObj.transform.Find("RefuseBtn").gameObject;
        m_ChoiceBtnLabelObj = m_ChoiceBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ApproveBtnLabelObj = m_ApproveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_RefuseBtnLabelObj = m_RefuseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_MailMarkBtnObj = m_AnchorLOffsetObj.transform.Find("MailMarkBtn").gameObject;

        m_RankIconSprite = m_RankIconSpriteObj.GetComponent<UISprite>();
        m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
        m_GuildIconSprite = m_GuildIconSpriteObj.GetComponent<UISprite>();
        m_GuildNameLabel = m_GuildNameLabelObj.GetComponent<UILabel>();
        m_LimitTimeLabel = m_LimitTimeLabelObj.GetComponent<UILabel>();
        m_ChoiceBtnLabel = m_ChoiceBtnLabelObj.GetComponent<UILabel>();
        m_ApproveBtnLabel = m_ApproveBtnLabelObj.GetComponent<UILabel>();
        m_RefuseBtnLabel = m_RefuseBtnLabelObj.GetComponent<UILabel>();

        m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
        if(m_GuildMarkAtlas != null)
            m_GuildIconSprite.atlas = m_GuildMarkAtlas;
    }

    protected override void DoStretch()
    {
        // The collider size is read before base.DoStretch so that only its stretched width is kept
        // and its height is put back.
        BoxCollider BGCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
        Vector2 size = BGCollider.size;

        base.DoStretch();

        size.x = BGCollider.size.x;
        BGCollider.size = size;
    }

    void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_ChoiceBtnObj,        gameObject, "OnChoiceBtnClick");
        GL.Inst.InstallButtonMsg(m_ApproveBtnObj,       gameObject, "OnDiplomacyApproveBtnClick");
        GL.Inst.InstallButtonMsg(m_RefuseBtnObj,        gameObject, "OnDiplomacyRefuseBtnClick");
        GL.Inst.InstallButtonMsg(m_MailMarkBtnObj,      gameObject, "OnMailBtnClick");

        SimpleTimer simpleTimer = gameObject.AddComponent<SimpleTimer>();
        simpleTimer.m_Interval = TIMELABEL_UPDATE_INTERVAL;
        // With m_IgnoreTimeScale set to false, the countdown ticks at game time rather than real
        // time.
        simpleTimer.m_IgnoreTimeScale = false;
        simpleTimer.m_CallBack = UpdateTimer;
    }

    void SetUIData()
    {
        // Both rank displays start hidden so that exactly one of them is shown below.
        m_RankIconSpriteObj.SetActive(false);
        m_RankLabelObj.SetActive(false);
        // Ranks 1 to 3 get an icon sprite. Zero, negative values and 4 and up fall through to the
        // text label.
        if(m_DiplomacyReqData.Ranking > 0 && m_DiplomacyReqData.Ranking < 4)
        {
            m_RankIconSpriteObj.SetActive(true);
            m_RankIconSprite.spriteName = SNConst.GetRankIconSpriteName(m_DiplomacyReqData.Ranking);
        }
        else
        {
            m_RankLabelObj.SetActive(true);
            m_RankLabel.text = StringUtil.GetRankString(m_DiplomacyReqData.Ranking);
        }

        m_GuildIconSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_DiplomacyReqData.GuildMarkID);
        m_GuildNameLabel.text = m_DiplomacyReqData.GuildName;
        // The icon and the text both come from the same DiplomacyStatus value, so they always
        // match.
        SetIconTextUI(m_DiplomacyStatusObj, m_GuildData.GetGuildDiplomacyIconType(m_DiplomacyReqData.DiplomacyStatus), m_GuildData.GetDiplomacyStatus(m_DiplomacyReqData.DiplomacyStatus));

        m_ChoiceBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildChoiceAlliance);
        m_ApproveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildJoinApprove);
        m_RefuseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildJoinRefuse);

        UpdateUIData();
        UpdateTimer();
    }

    /// <summary>
    /// A War request shows only the alliance choice button, and every other status shows only
    /// approve and refuse.
    /// </summary>
    void UpdateUIData()
    {
        m_ActionChoiceUIObj.SetActive(m_DiplomacyReqData.DiplomacyStatus == GLEnum.GuildDiplomacyStatus.War);
        m_ActionResponseUIObj.SetActive(!(m_DiplomacyReqData.DiplomacyStatus == GLEnum.GuildDiplomacyStatus.War));
    }

    /// <summary>
    /// Runs once from SetUIData and then on every timer tick. When the remaining time reaches zero,
    /// the timer is removed and the list is reloaded once. The guard on a non-null timer stops this
    /// from repeating.
    /// </summary>
    void UpdateTimer()
    {
        SimpleTimer simpleTimer = gameObject.GetComponent<SimpleTimer>();

        // If time remains but the timer was destroyed earlier, the timer is added again. This
        // covers a request whose data is refreshed back to a positive value.
        if(m_DiplomacyReqData.DiplomacyRemainingSeconds > 0)
        {
            if(simpleTimer == null)
            {
                simpleTimer = gameObject.AddComponent<SimpleTimer>();
                simpleTimer.m_Interval = TIMELABEL_UPDATE_INTERVAL;
                simpleTimer.m_IgnoreTimeScale = false;
                simpleTimer.m_CallBack = UpdateTimer;
            }
        }
        else
        {
            if(simpleTimer != null)
            {
                ReloadList();
                Destroy(simpleTimer);
            }
        }
        // The label is updated on every pass, including the last one, so it reaches zero rather
        // than freezing at 1 second.
        m_LimitTimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_DiplomacyReqData.DiplomacyRemainingSeconds));
    }

    void OnChoiceBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildAllianceInfo(m_DiplomacyReqData.GuildID, m_DiplomacyReqData.DGuildID, GuildAllianceInfoCallBack);
    }

    void GuildAllianceInfoCallBack(CommonCBData cbData)
    {
        if(GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            // The choice popup opens only when alliance info names two real guilds; -1 marks an
            // unset guild ID. Otherwise the click ends silently once loading hides.
            if(m_GuildData.AllianceInfo != null &&
               m_GuildData.AllianceInfo.SGuildData.GuildID != -1L &&
               m_GuildData.AllianceInfo.DGuildData.GuildID != -1L)
            {
                GuildChoicePopup popup = GL.Inst.PopupMgr.ShowPopup<GuildChoicePopup>();
                popup.m_AllianceInfo = m_GuildData.AllianceInfo;
                // The list is reloaded only when the player confirms in the choice popup.
                popup.m_ResultCallBack = isOK => {
                    if(isOK == false)
                        return;

                    ReloadList();
                };
            }
        }
    }

    void OnDiplomacyApproveBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GuildActionPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildActionPopup>();
        // This cast relies on GuildDiplomacyStatus and GuildDiplomacyReqType having matching
        // underlying values.
        popup.m_GuildDiplomacyRequest = (GLEnum.GuildDiplomacyReqType)m_DiplomacyReqData.DiplomacyStatus;
        popup.m_ActionType = GuildActionPopup.ActionType.Recv;
        popup.m_FromGuildData = m_DiplomacyReqData;
        popup.m_ToGuildData = m_GuildData.MyGuild;
        popup.m_PopupCloseCallBack = ResultCallBack;
    }

    void ResultCallBack(bool isOK)
    {
        if(isOK == false)
            return;

        GuildDiplomacyApprove(true);
    }

    void OnDiplomacyRefuseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GLEnum.MessageStringType title = GLEnum.MessageStringType.None;
        GLEnum.MessageStringType msg = GLEnum.MessageStringType.None;

        // Each status picks its own refuse title and message. An unknown status logs a warning and
        // shows no popup.
        switch(m_DiplomacyReqData.DiplomacyStatus)
        {
            case GLEnum.GuildDiplomacyStatus.Alliance:
                title = GLEnum.MessageStringType.GuildAskAllianceRefuseTitle;
                msg = GLEnum.MessageStringType.GuildAskAllianceRefuseMsg;
                break;
            case GLEnum.GuildDiplomacyStatus.Peace:
                title = GLEnum.MessageStringType.GuildDemandPeaceRefuseTitle;
                msg = GLEnum.MessageStringType.GuildDemandPeaceRefuseMsg;
                break;
            case GLEnum.GuildDiplomacyStatus.Dependency:
                title = GLEnum.MessageStringType.GuildDependencyRefuseTitle;
                msg = GLEnum.MessageStringType.GuildDependencyRefuseMsg;
                break;
            case GLEnum.GuildDiplomacyStatus.Armistice:
                title = GLEnum.MessageStringType.GuildArmisticeRefuseTitle;
                msg = GLEnum.MessageStringType.GuildArmisticeRefuseMsg;
                break;

            default:
                GL.Inst.DebugLogWarning("GuildEmbassyListItemUI::OnDiplomacyRefuseBtnClick Undefined DiplomacyStatus : " + m_DiplomacyReqData.DiplomacyStatus);
                return;
        }

        // The message format gets the requesting guild's name as {0}.
        GL.Inst.ShowConfirmPopup(title, string.Format(GL.Inst.LocalStringMgr.GetMessageString(msg), m_DiplomacyReqData.GuildName),
                                 isOK => {
                                     if(isOK)
                                         GuildDiplomacyApprove(false);
                                 });
    }

    /// <summary>
    /// The isOK argument is the approve (true) or refuse (false) flag sent to the server, not a
    /// dialog result.
    /// </summary>
    void GuildDiplomacyApprove(bool isOK)
    {
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildDiplomacyApprove(m_DiplomacyReqData.DiplomacyStatus, m_DiplomacyReqData.GuildID, isOK, GuildDiplomacyApproveCallBack);
    }

    void GuildDiplomacyApproveCallBack(CommonCBData cbData)
    {
        if(GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            GuildDiplomacyApproveCBData gda = cbData as GuildDiplomacyApproveCBData;
            // Result code 0 means the request was processed, and ApproveFlag then chooses between
            // the done and fail messages. Codes 1 and 2 are specific rejections. Every known code
            // reloads the list once the alert is closed.
            switch(gda.ApproveResCode)
            {
                case 0:
                    if(gda.ApproveFlag)
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildDiplomacyDoneMsg), m_DiplomacyReqData.GuildName), ReloadList);
                    else
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildDiplomacyFailMsg), m_DiplomacyReqData.GuildName), ReloadList);
                    break;

                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildInvalidDiplomacy, ReloadList);
                    break;

                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailAuthorized, ReloadList);
                    break;

                default : GL.Inst.ShowNoResCodeAlertPopup(); break;
            }
        }
    }

    /// <summary>
    /// An overload that drops the bool, so it fits callbacks that take a bool.
    /// </summary>
    void ReloadList(bool isOK)
    {
        ReloadList();
    }

    void ReloadList()
    {
        m_ContentsUI.RequestEmbassyList();
    }

    void OnMailBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        MessageListPopup popup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
        popup.TargetNickname = m_DiplomacyReqData.NickName;
        popup.ActiveTab = GLEnum.MessageListType.Write;
    }
}
