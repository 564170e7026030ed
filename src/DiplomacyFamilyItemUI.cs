/*
 * Renders one family member row in the diplomacy popup and handles its actions. A row shows either
 * a real member (hero profile, lord name, contribution, ranking, VIP and contribution icons, mail
 * button, and a receive or visit button) or, when IsDummy is set, an empty slot with a shop item
 * profile and the empty button. Awake builds everything once from m_FamilyData, and UpdateItemUI
 * lets a recycled row be refilled with other data. The receive and visit buttons start server
 * requests behind a loading popup. Their callbacks show a diamond reward effect, show alerts or
 * switch to the kingdom scene.
 */
using System;
using UnityEngine;

public class DiplomacyFamilyItemUI : PopupCommonItemUIBase, IRecyclerView {
    /// <summary>
    /// These are thresholds on ItemNo for the contribution icon: below 10 shows the high sprite, 10
    /// to 49 the low sprite, and 50 or more shows none; for example ItemNo 12 gets the low sprite.
    /// </summary>
    const int CONTRIBUTION_HIGH = 10;
    const int CONTRIBUTION_LOW = 50;

    public DiplomacyPopupContentsUI m_ContentsUI;

    public TerritoryData m_TerritoryData;

    public KingdomData.FamilyData m_FamilyData;

    GameObject m_HeroProfileParentObj;

    GameObject m_HeroProfileUIObj;

    GameObject m_ShopProfileParentObj;

    GameObject m_ShopProfileUIObj;

    GameObject m_DescriptionUIObj;

    GameObject m_MailMarkBtnObj;

    GameObject m_LordTitleLabelObj;

    GameObject m_LordTextLabelObj;

    GameObject m_ContributionTitleLabelObj;

    GameObject m_ContributionTextLabelObj;

    GameObject m_RankingTitleLabelObj;

    GameObject m_RankingTextLabelObj;

    GameObject m_VIPIconSpriteObj;

    GameObject m_ReqFamilyIconSpriteObj;

    GameObject m_ContributionIconSpriteObj;

    GameObject m_ReceiveBtnObj;

    GameObject m_ReceiveBtnLabelObj;

    GameObject m_ReceiveBtnCountLabelObj;

    GameObject m_MoveBtnObj;

    GameObject m_MoveBtnLabelObj;

    GameObject m_EmptyBtnObj;

    GameObject m_EmptyBtnLabelObj;

    UILabel m_LordTitleLabel;

    UILabel m_LordTextLabel;

    UILabel m_ContributionTitleLabel;

    UILabel m_ContributionTextLabel;

    UILabel m_RankingTitleLabel;

    UILabel m_RankingTextLabel;

    UISprite m_VIPIconSprite;

    UISprite m_ContributionIconSprite;

    UILabel m_ReceiveBtnLabel;

    UILabel m_ReceiveBtnCountLabel;

    UILabel m_MoveBtnLabel;

    UILabel m_EmptyBtnLabel;

    PopupCommonHeroProfileUI m_HeroProfileUI;

    /// <summary>
    /// Refills a reused row with a new entry. The argument is cast with as, so anything other than
    /// a KingdomData.FamilyData leaves m_FamilyData null and the next line throws. The hero profile
    /// is refreshed only for real members, because dummy rows hide it and show the shop profile
    /// instead.
    /// </summary>
    public void UpdateItemUI<T>(T familyData)
    {
        m_FamilyData = familyData as KingdomData.FamilyData;

        if (!m_FamilyData.IsDummy) {
            m_HeroProfileUI.m_UserNickName = m_FamilyData.UserNickName;
            m_HeroProfileUI.UpdateUI(m_FamilyData.LordHeroData);
        }

        // SetUIData reapplies the row's texts, icons and button states, so the row no longer shows
        // the previous entry.
        SetUIData();
    }

    /// <summary>
    /// InitScripts needs the objects found in FindGameObject. SetTitleTextUIData must follow
    /// SetUIData because it measures the title texts that SetUIData writes; if it ran earlier it
    /// would measure whatever text the prefab labels hold.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        InitScripts();
        SetUIData();
        SetTitleTextUIData();
    }

    /// <summary>
    /// Reads m_FamilyData.IsDummy at the end, so the family data has to be set before this runs.
    /// </summary>
    protected override void FindGameObject() {
        base.FindGameObject();
        m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        m_ShopProfileParentObj = m_AnchorLOffsetObj.transform.Find("ShopProfileUI").gameObject;
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);
        m_ShopProfileUIObj = GL.Inst.LoadCommonShopItemProfileUI(m_ShopProfileParentObj);
        m_DescriptionUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
        m_MailMarkBtnObj = m_DescriptionUIObj.transform.Find("MailMarkBtn").gameObject;
        m_LordTitleLabelObj = m_DescriptionUIObj.transform.Find("Lord/LabelOffset/TitleLabel").gameObject;
        m_LordTextLabelObj = m_DescriptionUIObj.transform.Find("Lord/LabelOffset/TextLabel").gameObject;
        m_ContributionTitleLabelObj = m_DescriptionUIObj.transform.Find("Contribution/LabelOffset/TitleLabel").gameObject;
        m_ContributionTextLabelObj = m_DescriptionUIObj.transform.Find("Contribution/LabelOffset/TextLabel").gameObject;
        m_RankingTitleLabelObj = m_DescriptionUIObj.transform.Find("Ranking/LabelOffset/TitleLabel").gameObject;
        m_RankingTextLabelObj = m_DescriptionUIObj.transform.Find("Ranking/LabelOffset/TextLabel").gameObject;
        m_VIPIconSpriteObj = m_DescriptionUIObj.transform.Find("VIPIconSprite").gameObject;
        m_ReqFamilyIconSpriteObj = m_DescriptionUIObj.transform.Find("ReqFamilyIconSprite").gameObject;
        m_ContributionIconSpriteObj = m_DescriptionUIObj.transform.Find("ContributionIconSprite").gameObject;
        m_ReceiveBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Receive").gameObject;
        m_ReceiveBtnLabelObj = m_ReceiveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ReceiveBtnCountLabelObj = m_ReceiveBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;
        m_MoveBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Move").gameObject;
        m_MoveBtnLabelObj = m_MoveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_EmptyBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Empty").gameObject;
        m_EmptyBtnLabelObj = m_EmptyBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_LordTitleLabel = m_LordTitleLabelObj.GetComponent<UILabel>();
        m_LordTextLabel = m_LordTextLabelObj.GetComponent<UILabel>();
        m_ContributionTitleLabel = m_ContributionTitleLabelObj.GetComponent<UILabel>();
        m_ContributionTextLabel = m_ContributionTextLabelObj.GetComponent<UILabel>();
        m_RankingTitleLabel = m_RankingTitleLabelObj.GetComponent<UILabel>();
        m_RankingTextLabel = m_RankingTextLabelObj.GetComponent<UILabel>();
        m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();
        // VIP icon names come from VIPInfoData.IconSprite and are looked up in the shop item
        // profile atlas assigned here.
        m_VIPIconSprite.atlas = GL.Inst.LoadResMgrShopItemProfileAtlas();
        m_ContributionIconSprite = m_ContributionIconSpriteObj.GetComponent<UISprite>();
        m_ReceiveBtnLabel = m_ReceiveBtnLabelObj.GetComponent<UILabel>();
        m_ReceiveBtnCountLabel = m_ReceiveBtnCountLabelObj.GetComponent<UILabel>();
        m_MoveBtnLabel = m_MoveBtnLabelObj.GetComponent<UILabel>();
        m_EmptyBtnLabel = m_EmptyBtnLabelObj.GetComponent<UILabel>();
        // Heroプロフィール・ショッププロフィールアクティブ制御
        m_HeroProfileParentObj.SetActive(!m_FamilyData.IsDummy);
        m_ShopProfileParentObj.SetActive(m_FamilyData.IsDummy);
    }

    /// <summary>
    /// The hero profile script is added while its object is inactive, so its fields, including the
    /// click callback, are set before its Awake runs on reactivation. The territory is passed as
    /// null; a profile click goes to OnHeroProfileClick instead.
    /// </summary>
    void InitScripts() {
        m_HeroProfileUIObj.SetActive(false);
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData = null;
        m_HeroProfileUI.m_HeroUnitData = m_FamilyData.LordHeroData;
        m_HeroProfileUI.m_UserNickName = m_FamilyData.UserNickName;
        m_HeroProfileUI.m_ProfileClickCallBack = OnHeroProfileClick;
        m_HeroProfileUIObj.SetActive(true);
        // ショッププロフィール
        m_ShopProfileUIObj.SetActive(false);
        // The shop profile always shows the FamilyLineCount shop item. It is set once here,
        // UpdateItemUI never changes it, and it is visible only on dummy rows.
        ShopItemData shopItemData = DM.Inst.GetShopItemData(GLEnum.ShopItemType.FamilyLineCount);
        PopupCommonShopItemProfileUI shopItemProfileUI = m_ShopProfileUIObj.AddComponent<PopupCommonShopItemProfileUI>();
        shopItemProfileUI.m_ShopItemData = shopItemData;
        shopItemProfileUI.m_TitleLabelLocalScale = 0.9f;
        shopItemProfileUI.m_ProfileClickCallBack = null;
        m_ShopProfileUIObj.SetActive(true);
        // ボタンイベント
        GL.Inst.InstallButtonEvent(m_MailMarkBtnObj, this, "OnMailBtnClick");
        GL.Inst.InstallButtonEvent(m_ReceiveBtnObj, this, "OnReceiveBtnClick");
        GL.Inst.InstallButtonEvent(m_MoveBtnObj, this, "OnTerritoryVisitBtnClick");
    }

    /// <summary>
    /// Shows exactly one action button: Empty for a dummy row, Receive for a real member whose
    /// BonusDiaCount is not zero, and Move otherwise. For example, a member with BonusDiaCount 3
    /// gets Receive and one with 0 gets Move. Being public, it can be called on its own to switch
    /// the buttons without rewriting the labels.
    /// </summary>
    public void SetUpdateUIData() {
        // 受取・訪問・空地ボタンの制御
        m_ReceiveBtnObj.SetActive((m_FamilyData.BonusDiaCount != 0) && !m_FamilyData.IsDummy);
        m_MoveBtnObj.SetActive((m_FamilyData.BonusDiaCount == 0) && !m_FamilyData.IsDummy);
        m_EmptyBtnObj.SetActive(m_FamilyData.IsDummy);
    }

    private void SetUIData() {
        // Heroプロフィール・ショッププロフィールアクティブ制御
        m_HeroProfileParentObj.SetActive(!m_FamilyData.IsDummy);
        m_ShopProfileParentObj.SetActive(m_FamilyData.IsDummy);
        // VIPテキスト
        VIPInfoData vipInfoData = DM.Inst.GetVIPInfoDataByPoint(m_FamilyData.VIPPoint);
        m_LordTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomLordName);
        m_LordTextLabel.text = m_FamilyData.UserNickName;
        m_ContributionTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyContribution);
        m_ContributionTextLabel.text = m_FamilyData.Contribution.ToString();
        m_RankingTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyRanking);
        // A positive RankingID is formatted using the FamilyRank string as the format; zero or a
        // negative value shows the KingdomEmpty string instead.
        m_RankingTextLabel.text = (m_FamilyData.RankingID > 0) ? String.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyRank), m_FamilyData.RankingID) : GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomEmpty);
        m_ReceiveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyReceive);
        // BonusDiaCount 5 reads +5; the label is filled even when the Receive button is hidden.
        m_ReceiveBtnCountLabel.text = string.Format("+{0}", m_FamilyData.BonusDiaCount);
        m_MoveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionVisit);
        m_EmptyBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionEmpty);
        // VIPアイコン表示
        if (vipInfoData != null && !m_FamilyData.IsDummy) {
            m_VIPIconSpriteObj.SetActive(true);
            m_VIPIconSprite.spriteName = vipInfoData.IconSprite;
        }
        else {
            m_VIPIconSpriteObj.SetActive(false);
        }
        // 貢献度アイコン表示
        if (m_FamilyData.ItemNo < CONTRIBUTION_HIGH && !m_FamilyData.IsDummy) {
            m_ContributionIconSprite.spriteName = "Family_ContributionHigh";
            m_ContributionIconSpriteObj.SetActive(true);
        }
        else if (m_FamilyData.ItemNo < CONTRIBUTION_LOW && !m_FamilyData.IsDummy) {
            m_ContributionIconSprite.spriteName = "Family_ContributionLow";
            m_ContributionIconSpriteObj.SetActive(true);
        }
        else {
            m_ContributionIconSpriteObj.SetActive(false);
        }
        // 新規家臣申請アイコン
        m_ReqFamilyIconSpriteObj.SetActive(!m_FamilyData.IsReqFamilyFlag);
        m_MailMarkBtnObj.SetActive(!m_FamilyData.IsDummy);
        SetUpdateUIData();
    }

    /// <summary>
    /// Moves each value label to start just right of its title, at x = title x + printed title
    /// width × title scale x + 10. For a title at x -100 with printed width 80 and scale 0.5, the
    /// value starts at -100 + 40 + 10 = -50. It runs only from Awake, so the titles are measured
    /// once.
    /// </summary>
    private void SetTitleTextUIData() {
        // タイトルとテキストの間余白
        float space = 10.0f;
        // タイトルテキストの長さ
        float lordTitleLabelSizeX = m_LordTitleLabel.printedSize.x * m_LordTitleLabelObj.transform.localScale.x;
        float contributionTitleLabelSizeX = m_ContributionTitleLabel.printedSize.x * m_ContributionTitleLabelObj.transform.localScale.x;
        float rankingTitleLabelSizeX = m_RankingTitleLabel.printedSize.x * m_RankingTitleLabelObj.transform.localScale.x;
        // タイトル位置の端にタイトルの長さ＋余白を足して調整
        Vector3 tempVector = m_LordTextLabelObj.transform.localPosition;
        tempVector.x = m_LordTitleLabelObj.transform.localPosition.x + lordTitleLabelSizeX + space;
        m_LordTextLabelObj.transform.localPosition = tempVector;
        tempVector = m_ContributionTextLabelObj.transform.localPosition;
        tempVector.x = m_ContributionTitleLabelObj.transform.localPosition.x + contributionTitleLabelSizeX + space;
        m_ContributionTextLabelObj.transform.localPosition = tempVector;
        tempVector = m_RankingTextLabelObj.transform.localPosition;
        tempVector.x = m_RankingTitleLabelObj.transform.localPosition.x + rankingTitleLabelSizeX + space;
        m_RankingTextLabelObj.transform.localPosition = tempVector;
    }

    /// <summary>
    /// Opens the message list on its Write tab, addressed to this member's nickname. The mail
    /// button is hidden on dummy rows.
    /// </summary>
    void OnMailBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        var popup =  GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
        popup.TargetNickname = m_FamilyData.UserNickName;
        popup.ActiveTab = GLEnum.MessageListType.Write;
    }

    /// <summary>
    /// Shows the loading popup and requests the bonus diamonds for this member's UserID. The popup
    /// is hidden in FamilyBonusDiaReceiveCallBack once the response passes the common check.
    /// </summary>
    void OnReceiveBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.FamilyBonusDiaReceive(m_FamilyData.UserID, FamilyBonusDiaReceiveCallBack);
    }

    /// <summary>
    /// The loading popup is hidden and the result read only after CheckNTCommonCBData accepts the
    /// response. Success plays the reward effect with the count the server returned, not the row's
    /// BonusDiaCount; AlreadyBonusReceived and any other code do nothing further.
    /// </summary>
    void FamilyBonusDiaReceiveCallBack(CommonCBData cbData) {
        if (GL.Inst.CheckNTCommonCBData(cbData)) {
            GL.Inst.HideLoadingPopup();
            FamilyBonusDiaReceiveCBData resData = cbData as FamilyBonusDiaReceiveCBData;
            switch ((GLEnum.APIResultCode)resData.ReceiveResCode) {
                case GLEnum.APIResultCode.FamilyBonusDiaReceive_Success:
                    ShowDiaReceiveEffect(resData.BonusDiaCount);
                    break;
                case GLEnum.APIResultCode.FamilyBonusDiaReceive_AlreadyBonusReceived:
                    break;
            }
        }
    }

    /// <summary>
    /// Entries with IsBeginnerFlag ignore profile clicks. Otherwise the land info popup opens on
    /// this member's data with HideDiplomacy set.
    /// </summary>
    void OnHeroProfileClick(TerritoryData territoryData, HeroUnitData heroUnitData) {
        if (m_FamilyData.IsBeginnerFlag) { return; }

        KingdomLandInfoPopup kingdomLandInfoPopup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
        kingdomLandInfoPopup.SelectedLandData = m_FamilyData;
        kingdomLandInfoPopup.HideDiplomacy = true;
    }

    /// <summary>
    /// Both paths lead to KingdomAddrInfo. A user in a beginner kingdom first goes through
    /// CheckTerrKingdomType, whose callback continues only if CanGoingWorld allows it; everyone
    /// else requests the member's world and kingdom address directly. The loading popup shown here
    /// stays up across both chained requests.
    /// </summary>
    void OnTerritoryVisitBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        if (DM.Inst.UserInfoData.IsBeginnerKingdom) {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.CheckTerrKingdomType(CheckTerrKingdomTypeForKingdomCallBack);
        }
        else {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.KingdomAddrInfo(m_FamilyData.Kingdom.WorldAddress, m_FamilyData.Kingdom.KingdomAddress, KingdomAddrInfoCallBack);
        }
    }

    /// <summary>
    /// When CanGoingWorld is false the chain stops here and the loading popup is hidden with no
    /// message.
    /// </summary>
    void CheckTerrKingdomTypeForKingdomCallBack(CommonCBData cbData) {
        if (GL.Inst.CheckNTCommonCBData(cbData)) {
            if (DM.Inst.UserInfoData.CanGoingWorld()) {
                GL.Inst.HttpNetMgr.KingdomAddrInfo(m_FamilyData.Kingdom.WorldAddress, m_FamilyData.Kingdom.KingdomAddress, KingdomAddrInfoCallBack);
            }
            else {
                GL.Inst.HideLoadingPopup();
            }
        }
    }

    /// <summary>
    /// Success flags the kingdom land target, records the member's LandIndex as that target, and
    /// launches KingdomScene without hiding the loading popup. NotExist and BeginnerKingdom hide
    /// the popup and show their own alerts; any other code shows the generic no-result-code alert.
    /// </summary>
    void KingdomAddrInfoCallBack(CommonCBData cbData) {
        if (GL.Inst.CheckNTCommonCBData(cbData)) {
            KingdomAddrInfoCBData resData = cbData as KingdomAddrInfoCBData;
            switch ((GLEnum.APIResultCode)resData.AddrResCode) {
                case GLEnum.APIResultCode.KingdomAddrInfo_Success:
                    DM.Inst.UserInfoData.KingdomLandTargeted = true;
                    DM.Inst.UserInfoData.KingdomLandTarget = m_FamilyData.LandIndex;
                    GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.KingdomScene, true);
                    break;
                case GLEnum.APIResultCode.KingdomAddrInfo_NotExist:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidAddrTitle, GLEnum.MessageStringType.InvalidAddrMessage);
                    break;
                case GLEnum.APIResultCode.KingdomAddrInfo_BeginnerKingdom:
                    GL.Inst.HideLoadingPopup();
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidAddrBeginnerTitle, GLEnum.MessageStringType.InvalidAddrBeginnerMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    // 獲得エフェクト
    void ShowDiaReceiveEffect(int diaCount) {
        Vector3 iconPos = m_ReceiveBtnObj.transform.position;
        float effectTime = 0.5f;
        CommonRewardBase commonRewardBase = new CommonRewardBase();
        commonRewardBase.RewardType = GLEnum.QuestRewardType.Diamond;
        commonRewardBase.RewardCount = diaCount;
        Vector3 effectTargetPos = new Vector3(iconPos.x, iconPos.y + 80.0f, iconPos.z);
        Vector3 effectTargetScale = new Vector3(1.0f, 1.0f, 1.0f);
        object[] param = { commonRewardBase, iconPos, effectTargetPos, effectTargetScale, effectTargetScale, effectTime };
        GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, param);
    }
}
