/*
 * Shows one trading partner row: the lord's hero profile, name, kingdom address, preference, last
 * trade gold, daily trade count, an optional guild and VIP icon, and a mail button. Awake wires
 * the profile and mail button, then fills every label once from m_TradeStatusData; no refresh path
 * exists, so that data must be set before Awake. A hero click opens the partner's land info with
 * diplomacy hidden. The mail button opens the message list on the write tab, addressed to the
 * partner.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/TradePostInfoPopup/TradeInfoItemUI")]
public class TradeInfoItemUI : PopupCommonItemUIBase
{
	/// <summary>
	/// Cap passed to StringUtil.GetCountString for both the last trade gold and the daily trading
	/// count.
	/// </summary>
	const long COUNT_MAX_PROP = 999999999L;
	
	public KingdomData.TradeStatusData m_TradeStatusData;
	
	public TradePostInfoPopupContentsUI m_TradePostInfoPopupContentsUI;

	GameObject m_HeroProfileParentObj;
	GameObject m_HeroProfileUIObj;

	GameObject m_PropertiesUIObj;
	GameObject m_UserLabelObj;
	GameObject m_FieldLabelObj;
	GameObject m_LikeLabelObj;
	GameObject m_GuildObj;
	GameObject m_GuildLabelObj;
	GameObject m_TradeGoldLabelObj;
	GameObject m_TradeUnitLabelObj;
	GameObject m_MailMarkBtnObj;
	GameObject m_VIPIconSpriteObj;
	
	PopupCommonHeroProfileUI m_HeroProfileUI;
	
	UILabel m_UserLabel;
	UILabel m_FieldLabel;
	UILabel m_LikeLabel;
	UILabel m_GuildLabel;
	UILabel m_TradeGoldLabel;
	UILabel m_TradeUnitLabel;
	UISprite m_VIPIconSprite;

    protected override void Awake()
    {
        base.Awake();
        InitScripts();
        SetUIData();
    }

	protected override void FindGameObject()
    {
        base.FindGameObject();

		m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("HeroProfileUIObj").gameObject;
		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);

        m_PropertiesUIObj = m_AnchorMOffsetObj.transform.Find("PropertiesUI").gameObject;
		m_UserLabelObj = m_PropertiesUIObj.transform.Find("User/LabelOffset/UserLabel").gameObject;
		m_FieldLabelObj = m_PropertiesUIObj.transform.Find("Field/LabelOffset/FieldLabel").gameObject;
		m_LikeLabelObj = m_PropertiesUIObj.transform.Find("Like/LabelOffset/LikeLabel").gameObject;
		m_GuildObj = m_PropertiesUIObj.transform.Find("Guild").gameObject;
		m_GuildLabelObj = m_PropertiesUIObj.transform.Find("Guild/LabelOffset/GuildLabel").gameObject;
		m_TradeGoldLabelObj = m_PropertiesUIObj.transform.Find("TradeGold/LabelOffset/TradeGoldLabel").gameObject;
		m_TradeUnitLabelObj = m_PropertiesUIObj.transform.Find("TradeUnit/LabelOffset/TradeUnitLabel").gameObject;
		
		m_MailMarkBtnObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI/MailMarkBtn").gameObject;
		m_VIPIconSpriteObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI/VIPIconSprite").gameObject;
		
		m_UserLabel = m_UserLabelObj.GetComponent<UILabel>();
		m_FieldLabel = m_FieldLabelObj.GetComponent<UILabel>();
		m_LikeLabel = m_LikeLabelObj.GetComponent<UILabel>();
		m_GuildLabel = m_GuildLabelObj.GetComponent<UILabel>();
		m_TradeGoldLabel = m_TradeGoldLabelObj.GetComponent<UILabel>();
		m_TradeUnitLabel = m_TradeUnitLabelObj.GetComponent<UILabel>();
        m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();

        // The atlas is assigned here so that the sprite name set later in SetUIData resolves
        // against it.
        m_VIPIconSprite.atlas = GL.Inst.LoadResMgrShopItemProfileAtlas();
    }
	
	void InitScripts()
	{
		// The object is deactivated around AddComponent so the profile's data and callback are in
		// place before its Awake runs. Territory data is null because this row only has the
		// partner's hero and nickname.
		m_HeroProfileUIObj.SetActive(false);
		m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		m_HeroProfileUI.m_TerritoryData = null;
		m_HeroProfileUI.m_HeroUnitData = m_TradeStatusData.LordHeroData;
		m_HeroProfileUI.m_UserNickName = m_TradeStatusData.UserNickName;
		m_HeroProfileUI.m_ProfileClickCallBack = OnHeroProfileClick;
		m_HeroProfileUIObj.SetActive(true);
		
		GL.Inst.InstallButtonMsg(m_MailMarkBtnObj, this.gameObject, "OnMailBtnClick");
	}
	
	void SetUIData()
	{
		m_UserLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.TradeLordName, m_TradeStatusData.UserNickName);
		m_FieldLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.TradeKingdomAddr, 
			StringUtil.GetKingdomLandAddressString(m_TradeStatusData.Kingdom.WorldAddress, m_TradeStatusData.Kingdom.KingdomAddress, (int)m_TradeStatusData.LandIndex));
		m_LikeLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.TradePrefer, m_TradeStatusData.PreferPoint.ToString());
		m_TradeGoldLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.LastTradeGoldCount, 
			StringUtil.GetCountString(COUNT_MAX_PROP, m_TradeStatusData.LastTradeGoldCount));
		m_TradeUnitLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.DailyTradingCount, 
			StringUtil.GetCountString(COUNT_MAX_PROP, m_TradeStatusData.DailyTradingCount));
		
		// The guild line is shown only for a positive guild ID, and its text is written only in
		// that case.
		m_GuildObj.SetActive(m_TradeStatusData.UserGuildID > 0);
		if (m_TradeStatusData.UserGuildID > 0)
		{
			m_GuildLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.TradeGuildName,
				m_TradeStatusData.UserGuildName);
		}
		
		// The VIP tier is looked up from the raw point total; when no tier is found the icon is
		// hidden and its sprite is left unchanged.
		VIPInfoData tmpVIPInfoData = DM.Inst.GetVIPInfoDataByPoint(m_TradeStatusData.VIPPoint);
		
		m_VIPIconSpriteObj.SetActive(tmpVIPInfoData != null);
		if (tmpVIPInfoData != null)
		{
			m_VIPIconSprite.spriteName = tmpVIPInfoData.IconSprite;	
		}
	}
	
	void OnHeroProfileClick(TerritoryData territoryData, HeroUnitData heroUnitData)
	{
		KingdomLandInfoPopup tmpPopup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
		tmpPopup.SelectedLandData = m_TradeStatusData;
		tmpPopup.HideDiplomacy = true;
	}
	
	void OnMailBtnClick()
	{
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		MessageListPopup tmpPopup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
		tmpPopup.TargetNickname = m_TradeStatusData.UserNickName;
		tmpPopup.ActiveTab = GLEnum.MessageListType.Write;
	}
}
