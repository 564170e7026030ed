/*
 * Shows a shrine building's description with Reset and Cancel buttons. Start caches child widgets,
 * lays them out from m_StretchXWidth, routes button clicks to the handler methods, sets localized
 * captions, then fills the description and decides whether Reset is visible. Reset opens
 * GuildShrineActivePopup set up for a shrine count change. Cancel asks for confirmation, sends a
 * reset request with 0, and when the result code is 0 calls the guild's building update callback
 * if one is registered. UpdateUIData reruns only SetUIData, and only after Start has finished.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildBuilingMngPopup/GuildShrineDescUI")]
public class GuildShrineDescUI : MonoBehaviour
{
    /// <summary>
    /// Read by SetUIData and handed to the popup that Reset opens; assign it before Start runs.
    /// </summary>
    public GuildBuildingData m_GuildBuildingData = null;
    public GuildData.MyGuildData m_MyGuildData = null;
    public float m_StretchXWidth = 0.0f;

    private GameObject m_BGSpriteObj = null;

    private GameObject m_AnchorLObj = null;
    private GameObject m_AnchorRObj = null;

    private GameObject m_TitleLabelObj = null;
    private GameObject m_DescBGSpriteObj = null;
    private GameObject m_DescLabelObj = null;
    private GameObject m_ButtonUIObj = null;
    private GameObject m_CancelBtnObj = null;
    private GameObject m_CancelBtnLabelObj = null;
    private GameObject m_ResetBtnObj = null;
    private GameObject m_ResetBtnLabelObj = null;

    private UISprite m_BGSprite = null;

    private UILabel m_TitleLabel = null;
    private UISprite m_DescBGSprite = null;
    private UILabel m_DescLabel = null;
    private UILabel m_CancelBtnLabel = null;
    private UILabel m_ResetBtnLabel = null;

    /// <summary>
    /// Set to true only at the end of Start; until then UpdateUIData does nothing.
    /// </summary>
    private bool m_IsInitial = false;

    void Start()
    {
        m_IsInitial = false;

        FindGameObject();
        DoStretch();
        InitScripts();
        InitUIData();

        SetUIData();

        m_IsInitial = true;
    }

    public void UpdateUIData()
    {
        if(m_IsInitial == true)
        {
            SetUIData();
        }
    }

    void FindGameObject()
    {
        m_BGSpriteObj       = transform.Find("BGSprite").gameObject;

        m_AnchorLObj        = transform.Find("Anchor_L").gameObject;
        m_TitleLabelObj     = m_AnchorLObj.transform.Find("Offset/Title/LabelOffset/TitleLabel").gameObject;
        m_DescBGSpriteObj   = m_AnchorLObj.transform.Find("Offset/Desc/BGSprite").gameObject;
        m_DescLabelObj      = m_AnchorLObj.transform.Find("Offset/Desc/LabelOffset/DescLabel").gameObject;

        m_AnchorRObj        = transform.Find("Anchor_R").gameObject;
        m_ButtonUIObj       = m_AnchorRObj.transform.Find("Offset/Button").gameObject;
        m_CancelBtnObj      = m_ButtonUIObj.transform.Find("CancelBtn").gameObject;
        m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ResetBtnObj       = m_ButtonUIObj.transform.Find("ResetBtn").gameObject;
        m_ResetBtnLabelObj  = m_ResetBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_BGSprite          = m_BGSpriteObj.GetComponent<UISprite>();

        m_TitleLabel        = m_TitleLabelObj.GetComponent<UILabel>();
        m_DescBGSprite      = m_DescBGSpriteObj.GetComponent<UISprite>();
        m_DescLabel         = m_DescLabelObj.GetComponent<UILabel>();
        m_CancelBtnLabel    = m_CancelBtnLabelObj.GetComponent<UILabel>();
        m_ResetBtnLabel     = m_ResetBtnLabelObj.GetComponent<UILabel>();
    }

    /// <summary>
    /// Worked example with width 600: root x = 300, background 600, Anchor_L x = -300, Anchor_R x =
    /// 300, description background 560, description label 520.
    /// </summary>
    void DoStretch()
    {
        float stretchXWidth = m_StretchXWidth;

        Vector3 localPos;

        localPos = transform.localPosition;
        localPos.x = stretchXWidth / 2.0f;
        transform.localPosition = localPos;

        GL.Inst.StretchUIWidget(m_BGSprite, stretchXWidth);

        localPos = m_AnchorLObj.transform.localPosition;
        localPos.x = -(stretchXWidth / 2.0f);
        m_AnchorLObj.transform.localPosition = localPos;

        // localPos still holds Anchor_L's position, so Anchor_R takes Anchor_L's y and z and a
        // mirrored x.
        localPos.x = -localPos.x;
        m_AnchorRObj.transform.localPosition = localPos;

        GL.Inst.StretchUIWidget(m_DescBGSprite, stretchXWidth - 40.0f);
        GL.Inst.StretchUIWidget(m_DescLabel, stretchXWidth - 80.0f);
    }

    /// <summary>
    /// The handlers are named by string, so these names must be kept in step if the methods below
    /// are renamed.
    /// </summary>
    void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_ResetBtnObj, gameObject, "OnResetBtnClick");
        GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
    }

    /// <summary>
    /// Captions are set once here; SetUIData does not touch them.
    /// </summary>
    void InitUIData()
    {
        m_TitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineDesc);
        m_ResetBtnLabel.text    = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineReset);
        m_CancelBtnLabel.text   = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineCancel);
    }

    /// <summary>
    /// The description is rewritten on every call, so changes to m_GuildBuildingData appear after
    /// UpdateUIData.
    /// </summary>
    void SetUIData()
    {
        m_DescLabel.text = m_GuildBuildingData.Description;

        GuildData.BuildingUsingData guildUsingData = m_MyGuildData.GetGuildBuildingUsingtData(m_GuildBuildingData.BuildingType);

        // Reset is shown when the building has no usage data or its time has run out. For example,
        // RemainingSeconds 120 hides it, while 0 or a negative value shows it.
        m_ResetBtnObj.SetActive(guildUsingData == null || guildUsingData.RemainingSeconds <= 0);
    }

    /// <summary>
    /// The popup's fields are filled in right after ShowPopup returns it; the active type marks the
    /// change as a shrine count change.
    /// </summary>
    void OnResetBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GuildShrineActivePopup popup = GL.Inst.PopupMgr.ShowPopup<GuildShrineActivePopup>();

        popup.m_GuildBuildingData   = m_GuildBuildingData;
        popup.m_MyGuildData         = m_MyGuildData;
        popup.m_ActiveType          = GLEnum.GuildBuildingActiveType.ShrineCountChange;
    }

    void OnCancelBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // The localized message is used as a format string, with the building name filled in as
        // its first argument.
        string contentStr = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineCancelConfirmMessage),
                                                    m_GuildBuildingData.Name);

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildShrineCancelConfirmTitle, contentStr, CancelConfirmCallBack);
    }

    /// <summary>
    /// On a declined confirmation nothing is sent and no loading popup appears.
    /// </summary>
    void CancelConfirmCallBack(bool ok)
    {
        if(!ok)
        {
            return;
        }

        // The loading popup stays up until the reset callback below passes the common data check.
        GL.Inst.ShowLoadingPopup();

        GL.Inst.HttpNetMgr.GuildShrineBuildingReset(0, GuildShrineBuildingResetCallBack);
    }

    /// <summary>
    /// When the common check fails, this returns before the result is cast or read.
    /// </summary>
    void GuildShrineBuildingResetCallBack(CommonCBData cbData)
    {
        if(GL.Inst.CheckNTCommonCBData(cbData) == false)
        {
            return;
        }

        GL.Inst.HideLoadingPopup();

        GuildShrineBuildingResetCBData cbDataRes = cbData as GuildShrineBuildingResetCBData;

        // Code 0 means success, 1 and 2 show specific error alerts, and any other code shows a
        // generic alert.
        switch(cbDataRes.ResetResCode)
        {
        case 0:
            // The update callback is optional, so it is invoked only when one has been registered.
            if(DM.Inst.GuildData.MyGuildBuildingUpdateCallBack != null)
            {
                DM.Inst.GuildData.MyGuildBuildingUpdateCallBack();
            }
            break;

        case 1:
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle,
                                        GLEnum.MessageStringType.GuildBuildingErrorAuth);
            break;

        case 2:
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle,
                                        GLEnum.MessageStringType.GuildBuildingErrorNoTarget);
            break;

        default:
            GL.Inst.ShowNoResCodeAlertPopup();
            break;
        }
    }
}
