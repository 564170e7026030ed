/*
 * Drives one row of the collection list. Each row shows a neighbouring land's lord, territory name
 * and address, VIP icon and uncollected tax gold, with profile, mail and collect actions. The
 * owner sets the public fields while the object is inactive, so Awake can build the row from
 * m_LandData at once. Collecting sends the territory ID to the server. On success the local gold
 * is zeroed and a reward effect plays. Two rejection codes show alerts whose callbacks hand
 * control back to the contents UI, either to move territory or to request the list again.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/TaxOfficeInfoPopup/TaxOfficeTaxItemUI")]
public class TaxOfficeTaxItemUI : PopupCommonItemUIBase
{
    /// <summary>
    /// This cap is passed to the count formatter along with the gold amount.
    /// </summary>
    private const long COUNT_MAX_TAX = 999999999L;
    private const float REWARD_EFFECT_DURATION = 0.8f;

    public TaxOfficeInfoPopupContentsUI m_ContentsUI = null;
    public TerritoryData m_TerritoryData = null;
    public KingdomData.NeighborTaxLandData m_LandData = null;

    // GameObject variable
    private GameObject m_HeroProfileParentObj = null;
    private GameObject m_HeroProfileUIObj = null;
    private GameObject m_DescriptionUIObj = null;
    private GameObject m_MailMarkBtnObj = null;
    private GameObject m_LordTitleLabelObj = null;
    private GameObject m_LordTextLabelObj = null;
    private GameObject m_TerritoryTitleLabelObj = null;
    private GameObject m_TerritoryTextLabelObj = null;
    private GameObject m_TaxCountLabelObj = null;
    private GameObject m_VIPIconSpriteObj = null;
    private GameObject m_ReceiveBtnObj = null;
    private GameObject m_ReceiveBtnLabelObj = null;

    // Script variable
    private PopupCommonHeroProfileUI m_HeroProfileUI = null;
    private UILabel m_LordTitleLabel = null;
    private UILabel m_LordTextLabel = null;
    private UILabel m_TerritoryTitleLabel = null;
    private UILabel m_TerritoryTextLabel = null;
    private UILabel m_TaxCountLabel = null;
    private UISprite m_VIPIconSprite = null;
    private UILabel m_ReceiveBtnLabel = null;

    /// <summary>
    /// InitScripts and SetUIData both read m_LandData, so it must be assigned before the object
    /// becomes active.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        InitScripts();
        SetUIData();
    }

    protected override void FindGameObject()
    {
        base.FindGameObject();

        // The anchor offset objects used here come from the base class.
        m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);
        m_DescriptionUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
        m_MailMarkBtnObj = m_DescriptionUIObj.transform.Find("MailMarkBtn").gameObject;
        m_LordTitleLabelObj = m_DescriptionUIObj.transform.Find("Lord/LabelOffset/TitleLabel").gameObject;
        m_LordTextLabelObj = m_DescriptionUIObj.transform.Find("Lord/LabelOffset/TextLabel").gameObject;
        m_TerritoryTitleLabelObj = m_DescriptionUIObj.transform.Find("Territory/LabelOffset/TitleLabel").gameObject;
        m_TerritoryTextLabelObj = m_DescriptionUIObj.transform.Find("Territory/LabelOffset/TextLabel").gameObject;
        m_TaxCountLabelObj = m_DescriptionUIObj.transform.Find("TaxCount/LabelOffset/CountLabel").gameObject;
        m_VIPIconSpriteObj = m_DescriptionUIObj.transform.Find("VIPIconSprite").gameObject;
        m_ReceiveBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Receive").gameObject;
        m_ReceiveBtnLabelObj = m_ReceiveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_LordTitleLabel = m_LordTitleLabelObj.GetComponent<UILabel>();
        m_LordTextLabel = m_LordTextLabelObj.GetComponent<UILabel>();
        m_TerritoryTitleLabel = m_TerritoryTitleLabelObj.GetComponent<UILabel>();
        m_TerritoryTextLabel = m_TerritoryTextLabelObj.GetComponent<UILabel>();
        m_TaxCountLabel = m_TaxCountLabelObj.GetComponent<UILabel>();
        m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();
        // The atlas is assigned here so that the sprite name set in SetUIData can be found in it.
        m_VIPIconSprite.atlas = GL.Inst.LoadResMgrShopItemProfileAtlas();
        m_ReceiveBtnLabel = m_ReceiveBtnLabelObj.GetComponent<UILabel>();
    }

    private void InitScripts()
    {
        // The hero profile gets the same inactive-while-configuring treatment, so its component
        // has its data before it wakes.
        m_HeroProfileUIObj.SetActive(false);
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        // The profile is identified only by the hero data and the nickname, and no territory is
        // given.
        m_HeroProfileUI.m_TerritoryData = null;
        m_HeroProfileUI.m_HeroUnitData = m_LandData.LordHeroData;
        m_HeroProfileUI.m_UserNickName = m_LandData.UserNickName;
        m_HeroProfileUI.m_ProfileClickCallBack = OnHeroProfileClick;
        m_HeroProfileUIObj.SetActive(true);

        // Clicks are delivered by method name, so renaming OnMailBtnClick or OnReceiveBtnClick
        // breaks the buttons.
        GL.Inst.InstallButtonMsg(m_MailMarkBtnObj, gameObject, "OnMailBtnClick");
        GL.Inst.InstallButtonMsg(m_ReceiveBtnObj, gameObject, "OnReceiveBtnClick");
    }

    private void SetUIData()
    {
        string delimiterSimbol = StringUtil.GetDelimiterSimbol(false);

        m_LordTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomLordName) + delimiterSimbol;
        m_LordTextLabel.text = m_LandData.UserNickName;
        m_TerritoryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTerrName) + delimiterSimbol;
        m_TerritoryTextLabel.text = string.Format("{0} ({1})", m_LandData.LandNameForUI, m_LandData.AddrString);

        // The VIP icon is hidden when no VIP data matches the land's point total.
        VIPInfoData vipData = DM.Inst.GetVIPInfoDataByPoint(m_LandData.VIPPoint);
        m_VIPIconSpriteObj.SetActive(vipData != null);
        if (vipData != null)
        {
            m_VIPIconSprite.spriteName = vipData.IconSprite;
        }

        m_ReceiveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrineTaxCollection);

        SetUpdateUIData();
    }

    /// <summary>
    /// Kept separate from SetUIData so the receive callback can refresh only the gold label.
    /// </summary>
    private void SetUpdateUIData()
    {
        // 골드 표시
        m_TaxCountLabel.text = StringUtil.GetCountString(COUNT_MAX_TAX, m_LandData.TaxGoldCount);
    }

    private void ShowReceiveTaxEffect(long goldCount)
    {
        CommonRewardBase data = new CommonRewardBase();
        data.RewardType = GLEnum.QuestRewardType.Gold;
        data.RewardCount = goldCount;

        // The effect starts at the gold label with z flattened to 0. It rises 120 units and grows
        // from scale 1 to 1.2 over REWARD_EFFECT_DURATION seconds.
        Vector3 fromPosition = m_TaxCountLabelObj.transform.position;
        fromPosition.z = 0f;
        Vector3 toPosition = new Vector3(fromPosition.x, fromPosition.y + 120f, fromPosition.z);

        Vector3 fromScale = new Vector3(1f, 1f, 1f);
        Vector3 toScale = fromScale * 1.2f;

        // The effect manager receives these values as an untyped array in this order.
        object[] parameters = new object[] {data, fromPosition, toPosition, fromScale, toScale, REWARD_EFFECT_DURATION };
        GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, parameters);
    }

    private void OnHeroProfileClick(TerritoryData territoryData, HeroUnitData heroUnitData)
    {
        KingdomLandInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
        popup.SelectedLandData = m_LandData;
        popup.HideDiplomacy = true; // 다이플로머시 버튼 제거
    }

    private void OnMailBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        MessageListPopup popup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
        popup.TargetNickname = m_LandData.UserNickName;
        popup.ActiveTab = GLEnum.MessageListType.Write;
    }

    private void OnReceiveBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // With no gold to collect, the click only plays the sound and sends no request.
        if (m_LandData.TaxGoldCount == 0)
        {
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.ShrineTradeTaxReceive(m_LandData.TerritoryID, ShrineTradeTaxReceiveCallBack);
    }

    private void ShrineTradeTaxReceiveCallBack(CommonCBData cbData)
    {
        // The loading popup is hidden only when the common check passes.
        if(GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            ShrineTradeTaxReceiveCBData receiveCBData = cbData as ShrineTradeTaxReceiveCBData;

            // Code 0 is success, codes 1 and 2 are the two rejections, and any other code gets the
            // generic alert.
            switch (receiveCBData.ReceiveResCode)
            {
                case 0:
                    // 보상 및 리셋
                    m_LandData.TaxGoldCount = 0L;
                    // The local count is zeroed first, so the refreshed label shows 0.
                    SetUpdateUIData();
                    // The amount comes from the response, because m_LandData.TaxGoldCount has just
                    // been set to 0.
                    ShowReceiveTaxEffect(receiveCBData.TaxGoldCount);
                    break;

                case 1:
                    // 신전 레벨이 낮은 경우
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
                                           GLEnum.MessageStringType.InvalidTargetMessage,
                                           InvalidShrineAlertCallBack);
                    break;

                case 2:
                    // 주변 영토가 아닌 경우
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
                                           GLEnum.MessageStringType.InvalidTargetMessage,
                                           InvalidTargetAlertCallBack);
                    break;

                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    // 신전 레벨 문제
    private void InvalidShrineAlertCallBack(bool ok)
    {
        // 대표 영토로 이동
        m_ContentsUI.GoToPrimaryTerritory();
    }

    // 대상 유저가 문제
    private void InvalidTargetAlertCallBack(bool ok)
    {
        // 리스트 초기화
        m_ContentsUI.RequestTaxList();
    }
}
