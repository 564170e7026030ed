/*
 * Builds the contents of a chat user management popup: it finds its child widgets by hierarchy
 * path, fills labels with localized text and the target user's name, reputation and guild mark,
 * and decides which action buttons show and where they sit. Start runs FindGameObjects,
 * InitScripts, SetUIData and DoStretch in that order; SetUIData ends by calling SetButtonUIData,
 * and DoStretch then shrinks the backgrounds and shifts the anchor when button slots stay empty.
 * The target is m_chattingUserData, which must be assigned before Start and whose BlockFlag and
 * InviteGuildFlag the click handlers update. Clicks open other popups, change local block state,
 * or confirm and send family or guild requests whose callbacks hide the loading popup and swap the
 * visible button pair by result code.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Every path in FindGameObjects is resolved from this component's own transform, so it must sit on
/// the root of the contents hierarchy.
/// </summary>
[AddComponentMenu("Project/Popup/ChattingUserMngPopup/ChattingUserMngPopupContentsUI")]
public class ChattingUserMngPopupContentsUI : MonoBehaviour
{
    // Inspector Property
    public ChattingUserMngPopup m_ChattingUserMngPopup = null;
    /// <summary>
    /// User this popup is about. Every setup step reads it, so it must be set before Start; the
    /// block and guild invite handlers write its BlockFlag and InviteGuildFlag so a later
    /// SetButtonUIData call picks the matching button.
    /// </summary>
    public ChattingUserData m_chattingUserData = null;
    /// <summary>
    /// Optional receiver for the private message button; when null, that button only plays its
    /// sound.
    /// </summary>
    public Action<string> m_SendPrivateMessageClick;
    /// <summary>
    /// Although public, FindGameObjects overwrites it with DM.Inst.GuildCodeData, so an Inspector
    /// value does not survive Start; SetUIData uses it to turn a guild mark ID into a sprite name.
    /// </summary>
    public GuildData.GuildCodeData m_GuildCodeData = null;

    // UI
    GameObject m_AnchorMObj = null;

    /// <summary>
    /// The three sections: tip text, target user info and the manage buttons.
    /// </summary>
    GameObject m_TipUIObj = null;
    GameObject m_UserInfoUIObj = null;
    GameObject m_ManageUIObj = null;

    GameObject m_TipLabelObj = null;

    GameObject m_UserInfoLabelObj = null;
    GameObject m_UserNameTitleLabelObj = null;
    GameObject m_UserNameLabelObj = null;
    GameObject m_ReputeTitleLabelObj = null;
    GameObject m_ReputeLabelObj = null;

    GameObject m_GuildMarkUIObj = null;
    GameObject m_GuildMarkSpriteObj = null;
    GameObject m_GuildBankruptcySpriteObj = null;

    GameObject m_ManageLabelObj = null;

    /// <summary>
    /// Block and BlockCancel share one place, and the code keeps at most one of them active.
    /// </summary>
    GameObject m_BlockBtnObj = null;
    GameObject m_BlockBtnLabelObj = null;
    GameObject m_BlockCancelBtnObj = null;
    GameObject m_BlockCancelBtnLabelObj = null;

    GameObject m_BlackListBtnObj = null;
    GameObject m_BlackListBtnLabelObj = null;

    GameObject m_MessageBtnObj = null;
    GameObject m_MessageBtnLabelObj = null;

    GameObject m_PrivateMessageBtnObj = null;
    GameObject m_PrivateMessageBtnLabelObj = null;

    /// <summary>
    /// Family and FamilyCancel, like GuildInvite and GuildInviteCancel below, always receive the
    /// same position, so swapping which one is active never moves the visible button.
    /// </summary>
    GameObject m_FamilyBtnObj = null;
    GameObject m_FamilyBtnLabelObj = null;
    GameObject m_FamilyCancelBtnObj = null;
    GameObject m_FamilyCancelBtnLabelObj = null;

    GameObject m_GuildBtnObj = null;
    GameObject m_GuildBtnLabelObj = null;

    GameObject m_GuildInviteBtnObj = null;
    GameObject m_GuildInviteBtnLabelObj = null;
    GameObject m_GuildInviteCancelBtnObj = null;
    GameObject m_GuildInviteCancelBtnLabelObj = null;

    GameObject m_ContentsBGSpriteObj = null;
    /// <summary>
    /// Backgrounds whose heights DoStretch changes.
    /// </summary>
    GameObject m_ManageUIBGSpriteObj = null;
    GameObject m_ButtonBGSpriteObj = null;

    UILabel m_TipLabel = null;
    UILabel m_UserInfoLabel = null;
    UILabel m_UserNameTitleLabel = null;
    UILabel m_UserNameLabel = null;
    UILabel m_ReputeTitleLabel = null;
    UILabel m_ReputeLabel = null;
    UISprite m_GuildMarkSprite = null;
    UIAtlas m_GuildMarkAtlas = null;
    UILabel m_ManageLabel = null;
    UILabel m_BlockBtnLabel = null;
    UILabel m_BlockCancelBtnLabel = null;
    UILabel m_BlackListBtnLabel = null;
    UILabel m_MessageBtnLabel = null;
    UILabel m_PrivateMessageBtnLabel = null;
    UILabel m_FamilyBtnLabel = null;
    UILabel m_FamilyCancelBtnLabel = null;
    UILabel m_GuildBtnLabel = null;
    UILabel m_GuildInviteBtnLabel = null;
    UILabel m_GuildInviteCancelBtnLabel = null;
    UISprite m_ContentsBGSprite = null;
    UISprite m_ManageUIBGSprite = null;
    UISprite m_ButtonBGSprite = null;

    /// <summary>
    /// Cached in Start and read only by OnFamilyBtnOKClick; the layout methods read
    /// DM.Inst.UserInfoData directly.
    /// </summary>
    UserInfoData m_UserInfoData = null;

    // Functions
    void Start()
    {
        m_UserInfoData = DM.Inst.UserInfoData;

        // Order matters: FindGameObjects fills the references every later step uses, InitScripts
        // needs the button objects, and DoStretch measures the sizes left by the earlier steps.
        // DoStretch changes positions and heights relative to their current values, so running it
        // twice would shift and shrink the layout twice.
        FindGameObjects();
        InitScripts();
        SetUIData();
        DoStretch();
    }

    /// <summary>
    /// Update callback handed to the black list popup. It marks the user as not blocked and reruns
    /// SetButtonUIData, which then shows Block instead of BlockCancel and lays out the family and
    /// guild buttons again from the user data.
    /// </summary>
    void UpdateUserBlock()
    {
        m_chattingUserData.BlockFlag = false;
        SetButtonUIData();
    }

    /// <summary>
    /// Resolves all widget references by fixed path, hides every conditional widget, and loads the
    /// guild mark atlas.
    /// </summary>
    void FindGameObjects()
    {
        // Each path below must exist: Transform.Find returns null for a missing path, the
        // .gameObject access then throws, and Start stops before any label is set.
        m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;

        m_TipUIObj = m_AnchorMObj.transform.Find("TipUI").gameObject;
        m_UserInfoUIObj = m_AnchorMObj.transform.Find("UserInfoUI").gameObject;
        m_ManageUIObj = m_AnchorMObj.transform.Find("ManageUI").gameObject;

        m_TipLabelObj = m_TipUIObj.transform.Find("LabelOffset/TipLabel").gameObject;

        m_UserInfoLabelObj = m_UserInfoUIObj.transform.Find("InfoTitleUI/LabelOffset/TitleLabel").gameObject;
        m_UserNameTitleLabelObj = m_UserInfoUIObj.transform.Find("PropertiesUI/LabelOffset/NameTitleLabel").gameObject;
        m_UserNameLabelObj = m_UserInfoUIObj.transform.Find("PropertiesUI/LabelOffset/NameLabel").gameObject;
        m_ReputeTitleLabelObj = m_UserInfoUIObj.transform.Find("PropertiesUI/LabelOffset/ReputeTitleLabel").gameObject;
        m_ReputeLabelObj = m_UserInfoUIObj.transform.Find("PropertiesUI/LabelOffset/ReputeLabel").gameObject;
        m_GuildMarkUIObj = m_UserInfoUIObj.transform.Find("GuildMarkUI").gameObject;
        m_GuildMarkSpriteObj = m_UserInfoUIObj.transform.Find("GuildMarkUI/MarkSprite").gameObject;
        m_GuildBankruptcySpriteObj = m_UserInfoUIObj.transform.Find("GuildMarkUI/BankruptcySprite").gameObject;

        m_ManageLabelObj = m_ManageUIObj.transform.Find("InfoTitleUI/LabelOffset/TitleLabel").gameObject;
        m_BlockBtnObj = m_ManageUIObj.transform.Find("ButtonUI/BlockUI/").gameObject;
        m_BlockBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/BlockUI/LabelOffset/BtnLabel").gameObject;
        m_BlockCancelBtnObj = m_ManageUIObj.transform.Find("ButtonUI/BlockCancelUI/").gameObject;
        m_BlockCancelBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/BlockCancelUI/LabelOffset/BtnLabel").gameObject;
        m_BlackListBtnObj = m_ManageUIObj.transform.Find("ButtonUI/BlackListUI").gameObject;
        m_BlackListBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/BlackListUI/LabelOffset/BtnLabel").gameObject;
        m_MessageBtnObj = m_ManageUIObj.transform.Find("ButtonUI/MessageUI/").gameObject;
        m_MessageBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/MessageUI/LabelOffset/BtnLabel").gameObject;
        m_PrivateMessageBtnObj = m_ManageUIObj.transform.Find("ButtonUI/PrivateMessageUI").gameObject;
        m_PrivateMessageBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/PrivateMessageUI/LabelOffset/BtnLabel").gameObject;
        m_FamilyBtnObj = m_ManageUIObj.transform.Find("ButtonUI/FamilyUI").gameObject;
        m_FamilyBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/FamilyUI/LabelOffset/BtnLabel").gameObject;
        m_FamilyCancelBtnObj = m_ManageUIObj.transform.Find("ButtonUI/FamilyCancelUI").gameObject;
        m_FamilyCancelBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/FamilyCancelUI/LabelOffset/BtnLabel").gameObject;
        m_GuildBtnObj = m_ManageUIObj.transform.Find("ButtonUI/GuildUI").gameObject;
        m_GuildBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/GuildUI/LabelOffset/BtnLabel").gameObject;
        m_GuildInviteBtnObj = m_ManageUIObj.transform.Find("ButtonUI/GuildInviteUI").gameObject;
        m_GuildInviteBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/GuildInviteUI/LabelOffset/BtnLabel").gameObject;
        m_GuildInviteCancelBtnObj = m_ManageUIObj.transform.Find("ButtonUI/GuildInviteCancelUI").gameObject;
        m_GuildInviteCancelBtnLabelObj = m_ManageUIObj.transform.Find("ButtonUI/GuildInviteCancelUI/LabelOffset/BtnLabel").gameObject;
        m_ManageUIBGSpriteObj = m_ManageUIObj.transform.Find("BGSprite").gameObject;
        m_ButtonBGSpriteObj = m_ManageUIObj.transform.Find("ButtonUI/BGSprite").gameObject;

        // Each label object must carry a UILabel and each sprite object a UISprite; GetComponent
        // returns null otherwise and the first use in SetUIData fails.
        m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();
        m_UserInfoLabel = m_UserInfoLabelObj.GetComponent<UILabel>();
        m_UserNameTitleLabel = m_UserNameTitleLabelObj.GetComponent<UILabel>();
        m_UserNameLabel = m_UserNameLabelObj.GetComponent<UILabel>();
        m_ReputeTitleLabel = m_ReputeTitleLabelObj.GetComponent<UILabel>();
        m_ReputeLabel = m_ReputeLabelObj.GetComponent<UILabel>();
        m_GuildMarkSprite = m_GuildMarkSpriteObj.GetComponent<UISprite>();
        m_ManageLabel = m_ManageLabelObj.GetComponent<UILabel>();
        m_BlockBtnLabel = m_BlockBtnLabelObj.GetComponent<UILabel>();
        m_BlockCancelBtnLabel = m_BlockCancelBtnLabelObj.GetComponent<UILabel>();
        m_BlackListBtnLabel = m_BlackListBtnLabelObj.GetComponent<UILabel>();
        m_MessageBtnLabel = m_MessageBtnLabelObj.GetComponent<UILabel>();
        m_PrivateMessageBtnLabel = m_PrivateMessageBtnLabelObj.GetComponent<UILabel>();
        m_FamilyBtnLabel = m_FamilyBtnLabelObj.GetComponent<UILabel>();
        m_FamilyCancelBtnLabel = m_FamilyCancelBtnLabelObj.GetComponent<UILabel>();
        m_GuildBtnLabel = m_GuildBtnLabelObj.GetComponent<UILabel>();
        m_GuildInviteBtnLabel = m_GuildInviteBtnLabelObj.GetComponent<UILabel>();
        m_GuildInviteCancelBtnLabel = m_GuildInviteCancelBtnLabelObj.GetComponent<UILabel>();
        m_ManageUIBGSprite = m_ManageUIBGSpriteObj.GetComponent<UISprite>();
        m_ButtonBGSprite = m_ButtonBGSpriteObj.GetComponent<UISprite>();

        // Starts with every conditional widget hidden: the private message button, both block
        // buttons, the guild mark group and bankruptcy sprite, both family buttons, the guild info
        // button and both guild invite buttons. SetUIData and SetButtonUIData turn on only what
        // the user data calls for, so anything they skip stays hidden.
        m_PrivateMessageBtnObj.SetActive(false);

		m_BlockBtnObj.SetActive(false);
		m_BlockCancelBtnObj.SetActive(false);
		m_GuildMarkUIObj.SetActive(false);
		m_GuildBankruptcySpriteObj.SetActive(false);
		m_FamilyBtnObj.SetActive(false);
		m_FamilyCancelBtnObj.SetActive(false);
		m_GuildBtnObj.SetActive(false);
		m_GuildInviteBtnObj.SetActive(false);
        m_GuildInviteCancelBtnObj.SetActive(false);

        m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
        m_GuildCodeData = DM.Inst.GuildCodeData;

        // The atlas is applied only when loading returns one; otherwise the mark sprite keeps the
        // atlas it already had.
        if (m_GuildMarkAtlas != null)
        {
            m_GuildMarkSprite.atlas = m_GuildMarkAtlas;
        }
    }

    void InitScripts()
    {
        // The strings are the names of this component's handler methods below, as they stand,
        // including OnMesssageBtnOKClick; renaming a handler means changing its string here too.
        GL.Inst.InstallButtonMsg(m_BlockBtnObj, gameObject, "OnBlockBtnOKClick");
        GL.Inst.InstallButtonMsg(m_BlockCancelBtnObj, gameObject, "OnBlockCancelBtnOKClick");
        GL.Inst.InstallButtonMsg(m_BlackListBtnObj, gameObject, "OnBlackListBtnOKClick");
        GL.Inst.InstallButtonMsg(m_MessageBtnObj, gameObject, "OnMesssageBtnOKClick");
        GL.Inst.InstallButtonMsg(m_PrivateMessageBtnObj, gameObject, "OnPrivateMessageBtnOKClick");
        GL.Inst.InstallButtonMsg(m_FamilyBtnObj, gameObject, "OnFamilyBtnOKClick");
        GL.Inst.InstallButtonMsg(m_FamilyCancelBtnObj, gameObject, "OnFamilyCancelBtnOKClick");
        GL.Inst.InstallButtonMsg(m_GuildBtnObj, gameObject, "OnGuildBtnOKClick");
        GL.Inst.InstallButtonMsg(m_GuildInviteBtnObj, gameObject, "OnGuildInviteBtnOKClick");
        GL.Inst.InstallButtonMsg(m_GuildInviteCancelBtnObj, gameObject, "OnGuildInviteCancelBtnOKClick");
    }

    void SetUIData()
    {
        // Suffix appended to the two title labels, so each row reads as title, delimiter, value.
        string delimiter = StringUtil.GetDelimiterSimbol(false);

        // The guild mark group appears only when GuildID is above zero. A bankrupt guild shows the
        // bankruptcy sprite in place of the mark, never both; with GuildID zero or below the group
        // stays hidden from FindGameObjects.
        if (m_chattingUserData.GuildID > 0)
        {
            m_GuildMarkSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_chattingUserData.GuildMarkID);
            m_GuildBankruptcySpriteObj.SetActive(m_chattingUserData.IsBankruptcy);
            m_GuildMarkSpriteObj.SetActive(!m_chattingUserData.IsBankruptcy);
            m_GuildMarkUIObj.SetActive(true);
        }

        m_TipLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChattingUserMngTipMessage);
        m_UserInfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChattingUserInfo);
        m_ManageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChattingUserManage);

        m_UserNameTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RankNickName) + delimiter;
        m_UserNameLabel.text = m_chattingUserData.UserNickName;
        m_ReputeTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RankReputation) + delimiter;
        m_ReputeLabel.text = m_chattingUserData.ReputationName;

        m_BlockBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingBlock);
        m_BlockCancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingBlockCancel);
        m_BlackListBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingBlackList);
        m_MessageBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingSendMessage);
        m_PrivateMessageBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingSendPrivate);
        m_FamilyBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingInviteFamily);
        m_FamilyCancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingCancelFamily);
        m_GuildBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingGuildInfo);
        m_GuildInviteBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingInviteGuild);
        m_GuildInviteCancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingCancelGuild);

        // Button visibility is decided after the labels are filled; UpdateUserBlock reruns the
        // same method later.
        SetButtonUIData();

    }

    /// <summary>
    /// Decides which manage buttons show and places the family and guild buttons into two fixed
    /// slots. When the target is the local user, only the black list button is kept visible,
    /// centered at x = 0, and both message buttons are hidden; the block, family and guild buttons
    /// are not touched in that case.
    /// </summary>
    void SetButtonUIData()
    {
        if (DM.Inst.UserInfoData.UserID == m_chattingUserData.UserID)
        {
            Vector2 blackListPos = m_BlackListBtnObj.transform.localPosition;
            blackListPos.x = 0;
            m_BlackListBtnObj.transform.localPosition = blackListPos;
            m_MessageBtnObj.SetActive(false);
            m_PrivateMessageBtnObj.SetActive(false);
        }
        else
        {
            // Two slots, left (-135, -130) and right (135, -130); btnPosIdx advances each time a
            // family or guild button is placed. At most two buttons take slots, one from the
            // family branch and one from the guild branch, because guild info and guild invite
            // exclude each other on GuildID, so the index never passes the list. Example:
            // FamilyState -1 with GuildID 7 puts Family left and guild info right; FamilyState 1
            // with GuildID 7 puts guild info left.
            List<Vector2> buttonUIPosList = new List<Vector2>();
            buttonUIPosList.Add(new Vector2(-135, -130));
            buttonUIPosList.Add(new Vector2(135, -130));

            int btnPosIdx = 0;

            // The block pair takes no slot and keeps its existing position.
            if (m_chattingUserData.BlockFlag)
            {
                m_BlockBtnObj.SetActive(false);
                m_BlockCancelBtnObj.SetActive(true);
            }
            else
            {
                m_BlockBtnObj.SetActive(true);
                m_BlockCancelBtnObj.SetActive(false);
            }

            // FamilyState -1 shows the invite button and 0 shows the cancel button; any other
            // value hides both and leaves the slot free for the guild button. Both objects of the
            // pair get the same slot so the result callbacks can swap them in place.
            if (m_chattingUserData.FamilyState == -1)
            {
                m_FamilyBtnObj.SetActive(true);
                m_FamilyCancelBtnObj.SetActive(false);

                m_FamilyBtnObj.transform.localPosition = buttonUIPosList[btnPosIdx];
                m_FamilyCancelBtnObj.transform.localPosition = buttonUIPosList[btnPosIdx];

                btnPosIdx++;
            }
            else if (m_chattingUserData.FamilyState == 0)
            {
                m_FamilyBtnObj.SetActive(false);
                m_FamilyCancelBtnObj.SetActive(true);

                m_FamilyBtnObj.transform.localPosition = buttonUIPosList[btnPosIdx];
                m_FamilyCancelBtnObj.transform.localPosition = buttonUIPosList[btnPosIdx];

                btnPosIdx++;
            }
            else
            {
                m_FamilyBtnObj.SetActive(false);
                m_FamilyCancelBtnObj.SetActive(false);
            }

            // A guild member gets the guild info button. Otherwise an invite button is offered
            // only when the target is in the Real kingdom and the local player's guild exists, is
            // joined and grants Personnel authority; InviteGuildFlag then picks invite or cancel.
            // If any of these fails, no guild button takes a slot.
            if (m_chattingUserData.GuildID > 0)
            {
                m_GuildBtnObj.SetActive(true);
                m_GuildBtnObj.transform.localPosition = buttonUIPosList[btnPosIdx];

                btnPosIdx++;
            }
            else
            {
                m_GuildBtnObj.SetActive(false);

                if (m_chattingUserData.KingdomType == GLEnum.KingdomType.Real)
                {
                    GuildData guildData = DM.Inst.GuildData;

                    if (guildData.MyGuild != null && guildData.MyGuild.JoinFlag && guildData.IsAllowAccess(GLEnum.GuildAuthorityType.Personnel))
                    {
                        if (m_chattingUserData.InviteGuildFlag)
                        {
                            m_GuildInviteBtnObj.SetActive(false);
                            m_GuildInviteCancelBtnObj.SetActive(true);

                            m_GuildInviteBtnObj.transform.localPosition = buttonUIPosList[btnPosIdx];
                            m_GuildInviteCancelBtnObj.transform.localPosition = buttonUIPosList[btnPosIdx];

                            btnPosIdx++;
                        }
                        else
                        {
                            m_GuildInviteBtnObj.SetActive(true);
                            m_GuildInviteCancelBtnObj.SetActive(false);

                            m_GuildInviteBtnObj.transform.localPosition = buttonUIPosList[btnPosIdx];
                            m_GuildInviteCancelBtnObj.transform.localPosition = buttonUIPosList[btnPosIdx];

                            btnPosIdx++;
                        }
                    }
                }
            }

        }

    }

    /// <summary>
    /// Shrinks the manage area to fit the buttons actually shown and lowers the anchor to keep the
    /// block centered. For the local user the backgrounds get fixed heights of 150 and 70 and the
    /// anchor drops 65 units, since only the black list button remains.
    /// </summary>
    void DoStretch()
    {
        var guildData = DM.Inst.GuildData;

        if (DM.Inst.UserInfoData.UserID == m_chattingUserData.UserID)
        {
            Vector2 updatePos = m_AnchorMObj.transform.localPosition;
            updatePos.y -= 65;
            m_AnchorMObj.transform.localPosition = updatePos;

            int ManageUIHeight = 150;
            int ButtonUIHeight = 70;

            GL.Inst.StretchUIWidget(m_ManageUIBGSprite, m_ManageUIBGSprite.width, ManageUIHeight);
            GL.Inst.StretchUIWidget(m_ButtonBGSprite, m_ButtonBGSprite.width, ButtonUIHeight);
        }
        else
        {
            // lineIdx counts button slots expected to stay empty: one when no guild button is
            // expected, and one when FamilyState is 1 and so neither family button shows.
            int lineIdx = 0;

            if (m_chattingUserData.KingdomType == GLEnum.KingdomType.Real)
            {
                if (m_chattingUserData.GuildID < 0)
                {
                    if (guildData.MyGuild == null || !guildData.MyGuild.JoinFlag || !guildData.IsAllowAccess(GLEnum.GuildAuthorityType.Personnel))
                    {
                        lineIdx++; // 길드초대 버튼
                    }
                }

                if (m_chattingUserData.FamilyState == 1)
                {
                    lineIdx++; // 가족초대 버튼
                }
            }
            else
            {
                // Outside the Real kingdom the guild invite button is never shown, so its slot is
                // counted as unused unless the guild info button takes it.
                if (m_chattingUserData.GuildID <= 0)
                {
                    lineIdx++; // 길드초대 버튼
                }
                if (m_chattingUserData.FamilyState == 1)
                {
                    lineIdx++; // 가족초대 버튼
                }
            }

            // Integer division, so only two free slots (lineIdx 2, offsetFactor 1) shrink the
            // layout; with one free slot offsetFactor is 0 and the button row keeps its height.
            int offsetFactor = lineIdx / 2;

            Vector2 updatePos = m_AnchorMObj.transform.localPosition;
            // Example: lineIdx 2 lowers the anchor by 5 + 30 = 35 units and cuts both backgrounds
            // by 60; lineIdx 0 or 1 lowers it by 5 and leaves both heights unchanged.
            updatePos.y -= 5 + 30 * offsetFactor;
            m_AnchorMObj.transform.localPosition = updatePos;

            // Heights start from the sprites' current size, so the cut is relative rather than to
            // a fixed target.
            int ManageUIHeight = m_ManageUIBGSprite.height - offsetFactor * 60;
            int ButtonUIHeight = m_ButtonBGSprite.height - offsetFactor * 60;

            GL.Inst.StretchUIWidget(m_ManageUIBGSprite, m_ManageUIBGSprite.width, ManageUIHeight);
            GL.Inst.StretchUIWidget(m_ButtonBGSprite, m_ButtonBGSprite.width, ButtonUIHeight);
        }
    }

    /// <summary>
    /// Blocks at once with no confirmation: the localized text is used as a format string with the
    /// nickname as its only argument, the nickname is added to the block data, BlockFlag is set,
    /// and the pair is swapped in place.
    /// </summary>
    void OnBlockBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        string tmpStr = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChattingUserBlockSuccessMessage);
        string message = string.Format(tmpStr, m_chattingUserData.UserNickName);

        GL.Inst.ShowInstantMessage(message);

        GL.Inst.ChattingMgr.AddChattingBlockData(m_chattingUserData.UserNickName);
        m_chattingUserData.BlockFlag = true;

        m_BlockBtnObj.SetActive(false);
        m_BlockCancelBtnObj.SetActive(true);
    }

    /// <summary>
    /// Removes the nickname through the list-taking removal call by wrapping it in a one-element
    /// list, swaps the pair back to Block, then shows the formatted success message.
    /// </summary>
    void OnBlockCancelBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.ChattingMgr.RemoveChattingBlockDataList(new List<string>() { m_chattingUserData.UserNickName });

        m_BlockBtnObj.SetActive(true);
        m_BlockCancelBtnObj.SetActive(false);

        string tmpStr = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChattingUserBlockCancelSuccessMessage);
        string message = string.Format(tmpStr, m_chattingUserData.UserNickName);

        GL.Inst.ShowInstantMessage(message);
    }

    /// <summary>
    /// Opens the black list popup for the same user and hands it UpdateUserBlock, so that popup can
    /// reset this view's block buttons through the callback.
    /// </summary>
    void OnBlackListBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        var popup = GL.Inst.PopupMgr.ShowPopup<ChattingBlackListPopup>();
        popup.m_chattingUserData = m_chattingUserData;
        popup.m_UpdateCallback = UpdateUserBlock;
    }

    /// <summary>
    /// Opens the message list popup directly on its Write tab with the target's nickname set as
    /// TargetNickname.
    /// </summary>
    void OnMesssageBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        var popup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
        popup.TargetNickname = m_chattingUserData.UserNickName;
        popup.ActiveTab = GLEnum.MessageListType.Write;
    }

    /// <summary>
    /// The receiver runs before the owning popup closes; when no receiver is set, nothing closes
    /// and the click only plays the sound.
    /// </summary>
    void OnPrivateMessageBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_SendPrivateMessageClick != null)
        {
            m_SendPrivateMessageClick(m_chattingUserData.UserNickName);
            m_ChattingUserMngPopup.ClosePopup();
        }
    }

    /// <summary>
    /// Checks the local user's IsCanFamilyReq first and shows the max request alert when it is
    /// false. Otherwise it asks for confirmation with the nickname in the message; only on OK does
    /// it show the loading popup and send FamilyRequest by nickname, answered in
    /// FamilyRequestCallBack.
    /// </summary>
    void OnFamilyBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (!m_UserInfoData.IsCanFamilyReq)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.MaxReqFamilyMessage);

            return;
        }

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyRequestTitle,
            string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FamilyRequestMessage), m_chattingUserData.UserNickName),
            (isOK) =>
            {
                if (isOK == false)
                {
                    return;
                }

                GL.Inst.ShowLoadingPopup();
                GL.Inst.HttpNetMgr.FamilyRequest(m_chattingUserData.UserNickName, FamilyRequestCallBack);
            });
    }

    /// <summary>
    /// Cancels a pending family request after confirmation. The request itself goes out by
    /// nickname, but the cancel is sent by UserID.
    /// </summary>
    void OnFamilyCancelBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyReqTitle, GLEnum.MessageStringType.FamilyReqCancelMessage, (isOK) =>
        {
            if (isOK == false)
            {
                return;
            }

            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.FamilyRequestCancel(m_chattingUserData.UserID, FamilyRequestCancelCallBack);
        });
    }

    /// <summary>
    /// Opens the guild info popup on its info tab with the target's GuildMasterBaseData; this
    /// button shows only when the target has a guild.
    /// </summary>
    void OnGuildBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        var popup = GL.Inst.PopupMgr.ShowPopup<GuildInfoPopup>();
        popup.ActiveTab = GLEnum.GuildInfoType.GuildInfo;
        popup.m_GuildMasterBaseData = m_chattingUserData.GuildMasterBaseData;
    }

    /// <summary>
    /// A bankrupt local guild is refused before any confirmation; with no local guild the check
    /// passes. After OK the invite is sent by nickname and answered in GuildInviteMemberCallBack.
    /// </summary>
    void OnGuildInviteBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        var guildData = DM.Inst.GuildData;

        if (guildData.MyGuild != null && guildData.MyGuild.IsBankruptcy)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteFromChatTitle, GLEnum.MessageStringType.GuildCantInviteBankruptcy);

            return;
        }

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildInviteFromChatTitle, GLEnum.MessageStringType.GuildInviteFromChatMessage, (isOK) =>
        {
            if (isOK == false)
            {
                return;
            }

            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.GuildInviteMember(m_chattingUserData.UserNickName, GuildInviteMemberCallBack);
        });
    }

    /// <summary>
    /// Withdraws a guild invite after confirmation, addressed by UserID; the result goes to
    /// GuildInviteCancelCallBack.
    /// </summary>
    void OnGuildInviteCancelBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildInviteCancelTitle, GLEnum.MessageStringType.GuildInviteCancelConfirm, (isOK) =>
        {
            if (isOK == false)
            {
                return;
            }

            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.GuildInviteCancel(m_chattingUserData.UserID, GuildInviteCancelCallBack);
        });
    }

    /// <summary>
    /// On a failed common check this returns at once, without hiding the loading popup or reading a
    /// result code. cbData must be a FamilyRequestCBData, since the as cast yields null otherwise
    /// and the switch would throw.
    /// </summary>
    void FamilyRequestCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
        {
            return;
        }

        GL.Inst.HideLoadingPopup();
        FamilyRequestCBData tmpCBData = cbData as FamilyRequestCBData;

        // Only the visible buttons change here. Success and FamilyAlreadyReq both leave the cancel
        // button showing, FamilyAlreadyJoin hides the invite button without showing cancel, and
        // the other known codes only alert; an unknown code gets the generic no-result-code alert.
        switch (tmpCBData.RequestResCode)
        {
            case (int)GLEnum.FamilyRequestResultCode.Success:
                {
                    m_FamilyBtnObj.SetActive(false);
                    m_FamilyCancelBtnObj.SetActive(true);
                }
                break;
            case (int)GLEnum.FamilyRequestResultCode.FamilyNoInfo:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.UnknowFamilyMessage);
                }
                break;
            case (int)GLEnum.FamilyRequestResultCode.FamilyFull:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.MaxReqFamilyMessage);
                }
                break;
            case (int)GLEnum.FamilyRequestResultCode.FamilyAlreadyJoin:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.AlreadyFamilyMessage);

                    m_FamilyBtnObj.SetActive(false);
                }
                break;
            case (int)GLEnum.FamilyRequestResultCode.FamilyAlreadyReq:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.AlreadyReqFamilyMessage);

                    m_FamilyBtnObj.SetActive(false);
                    m_FamilyCancelBtnObj.SetActive(true);
                }
                break;
            case (int)GLEnum.FamilyRequestResultCode.FamilyReqMySelf:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.NotReqMySelfFamilyMessage);
                }
                break;
            default:
                {
                    GL.Inst.ShowNoResCodeAlertPopup();
                }
                break;
        }
    }

    /// <summary>
    /// Same early return on a failed common check as FamilyRequestCallBack, and cbData must be a
    /// FamilyRequestCancelCBData. Success swaps back to the invite button; FamilyNoInfo only
    /// alerts.
    /// </summary>
    void FamilyRequestCancelCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
        {
            return;
        }

        GL.Inst.HideLoadingPopup();
        FamilyRequestCancelCBData tmpCBData = cbData as FamilyRequestCancelCBData;

        switch (tmpCBData.CancelResCode)
        {
            case (int)GLEnum.FamilyRequestCancelResultCode.Success:
                {
                    m_FamilyBtnObj.SetActive(true);
                    m_FamilyCancelBtnObj.SetActive(false);
                }
                break;
            case (int)GLEnum.FamilyRequestCancelResultCode.FamilyNoInfo:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.NoInfoFamilyMessage);
                }
                break;
            default:
                {
                    GL.Inst.ShowNoResCodeAlertPopup();
                }
                break;
        }
    }

    /// <summary>
    /// On success InviteGuildFlag is set along with the buttons, so a later SetButtonUIData call
    /// keeps the cancel button showing. Each failure code maps to its own alert and leaves the
    /// buttons as they are.
    /// </summary>
    void GuildInviteMemberCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
        {
            return;
        }

        GL.Inst.HideLoadingPopup();
        GuildInviteMemberCBData tmpCBData = cbData as GuildInviteMemberCBData;

        switch (tmpCBData.InviteResCode)
        {
            case (int)GLEnum.GuildInviteMemberResCode.Success:
                {
                    m_chattingUserData.InviteGuildFlag = true;
                    m_GuildInviteBtnObj.SetActive(false);
                    m_GuildInviteCancelBtnObj.SetActive(true);

                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildInviteSuccess);
                }
                break;
            case (int)GLEnum.GuildInviteMemberResCode.Error:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteNoLoad);
                }
                break;
            case (int)GLEnum.GuildInviteMemberResCode.DismissRequestedGuildMaster:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                }
                break;
            case (int)GLEnum.GuildInviteMemberResCode.ReqSent:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteAlreadyJoinReq);
                }
                break;
            case (int)GLEnum.GuildInviteMemberResCode.AlreadyJoin:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteAlreadyJoin);
                }
                break;
            case (int)GLEnum.GuildInviteMemberResCode.AlreadyMember:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteAlreadyMember);
                }
                break;
            case (int)GLEnum.GuildInviteMemberResCode.MyBankruptcy:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteBankruptcy);
                }
                break;
            case (int)GLEnum.GuildInviteMemberResCode.TargetBankruptcy:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteBankruptcyUser);
                }
                break;
            case (int)GLEnum.GuildInviteMemberResCode.WrongTeam:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteTitle, GLEnum.MessageStringType.GuildCantInviteInvalid);
                }
                break;
            default:
                {
                    GL.Inst.ShowNoResCodeAlertPopup();
                }
                break;
        }

    }

    /// <summary>
    /// Success clears InviteGuildFlag and swaps back to the invite button, so a rerun of
    /// SetButtonUIData agrees; both dismiss codes share one invalid-target alert.
    /// </summary>
    void GuildInviteCancelCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
        {
            return;
        }

        GL.Inst.HideLoadingPopup();
        GuildInviteCancelCBData tmpCBData = cbData as GuildInviteCancelCBData;

        switch (tmpCBData.CancelResCode)
        {
            case (int)GLEnum.GuildInviteCancelResCode.Success:
                {
                    m_chattingUserData.InviteGuildFlag = false;
                    m_GuildInviteBtnObj.SetActive(true);
                    m_GuildInviteCancelBtnObj.SetActive(false);
                }
                break;
            case (int)GLEnum.GuildInviteCancelResCode.DismissRequestedTeam:
            case (int)GLEnum.GuildInviteCancelResCode.DismissRequestedPlayer:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteCancelTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                }
                break;
            default:
                {
                    GL.Inst.ShowNoResCodeAlertPopup();
                }
                break;
        }

    }
}
