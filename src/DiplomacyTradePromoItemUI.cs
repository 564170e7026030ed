/*
 * Shows one trade-promotion entry with the owner's nickname and address, the kingdom message, a
 * VIP icon and the lord hero's profile, plus buttons to mail the owner or travel to their kingdom
 * land. Awake installs the button handlers and then fills the UI from m_TradePromotionData, so
 * that field must be set before Awake runs. The visit button starts a server chain. Users in a
 * beginner kingdom first pass a kingdom-type check, and then every user requests the target
 * kingdom's address info. Only result code 0 records the target land and loads the kingdom scene.
 */
using UnityEngine;

public class DiplomacyTradePromoItemUI : PopupCommonItemUIBase
{
	public DiplomacyPopupContentsUI m_ContentsUI;
	public KingdomData.TradePromotionData m_TradePromotionData;

	private GameObject m_HeroProfileParentObj;
	private GameObject m_HeroProfileUIObj;
	
	private GameObject m_DescriptionUIObj;
	private GameObject m_DescTitleLabelObj;
	private GameObject m_DescLabelObj;
	private GameObject m_VIPIconSpriteObj;
	private GameObject m_MailMarkBtnObj;
	
	private GameObject m_MoveBtnObj;
	private GameObject m_MoveBtnLabelObj;

	private UILabel m_DescTitleLabel;
	private UILabel m_DescLabel;
	private UISprite m_VIPIconSprite;
	private UILabel m_MoveBtnLabel;
	
	private PopupCommonBoardProfileUI m_BoardProfileUI;
	
	protected override void Awake()
	{
		base.Awake();

		InitScripts();
		
		SetUIData();
	}
	
	protected override void FindGameObject()
	{
		base.FindGameObject();

		// The common hero profile object is created under "ProfileUI" and kept, so that SetUIData
		// can attach and configure the profile component on it.
		m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);
		
		m_DescriptionUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
		m_DescTitleLabelObj = m_DescriptionUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_DescLabelObj = m_DescriptionUIObj.transform.Find("Desc/LabelOffset/DescLabel").gameObject;
		m_VIPIconSpriteObj = m_DescriptionUIObj.transform.Find("VIPIconSprite").gameObject;
		m_MailMarkBtnObj = m_DescriptionUIObj.transform.Find("MailMarkBtn").gameObject;
		
		m_MoveBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Move").gameObject;
		m_MoveBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Move/LabelOffset/BtnLabel").gameObject;

		m_DescTitleLabel = m_DescTitleLabelObj.GetComponent<UILabel>();
		m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
		m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();
		// The atlas is assigned here so that the VIP sprite name set later in SetUIData resolves
		// against the shop item profile atlas.
		m_VIPIconSprite.atlas = GL.Inst.LoadResMgrShopItemProfileAtlas();
		m_MoveBtnLabel = m_MoveBtnLabelObj.GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Handlers are bound by method name as a string, so renaming OnTerritoryVisitBtnClick or
		// OnMailBtnClick means updating these strings.
		GL.Inst.InstallButtonEvent(m_MoveBtnObj, this, "OnTerritoryVisitBtnClick");
		GL.Inst.InstallButtonEvent(m_MailMarkBtnObj, this, "OnMailBtnClick");
	}

	private void SetUIData()
	{
		// For example, nickname "Kai" with address "1:2:3" gives the title "Kai (1:2:3)".
		m_DescTitleLabel.text = string.Format("{0} ({1})", m_TradePromotionData.UserNickName, m_TradePromotionData.AddrString);
		m_DescLabel.text = m_TradePromotionData.KingdomMessage;
		
		m_MoveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TerritoryVisit);

		// A VIP point that matches no VIP entry yields null, and the icon is then hidden instead
		// of showing a stale sprite.
		VIPInfoData vipInfoData = DM.Inst.GetVIPInfoDataByPoint(m_TradePromotionData.VIPPoint);
		m_VIPIconSpriteObj.SetActive((vipInfoData != null));
		if( vipInfoData != null )
			m_VIPIconSprite.spriteName = vipInfoData.IconSprite;

		// The object is deactivated before the component is added so that the component's Unity
		// start-up callbacks wait until the fields below are assigned, and run when it is
		// reactivated.
		m_HeroProfileUIObj.SetActive(false);
		PopupCommonHeroProfileUI heroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		heroProfileUI.m_TerritoryData = null;
		heroProfileUI.m_HeroUnitData = m_TradePromotionData.LordHeroData;
		heroProfileUI.m_UserNickName = m_TradePromotionData.UserNickName;
		// The callback receives territory and hero data, but OnHeroProfileClick ignores both and
		// uses m_TradePromotionData instead.
		heroProfileUI.m_ProfileClickCallBack = OnHeroProfileClick;
		m_HeroProfileUIObj.SetActive(true);
	}

	private void OnMailBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// The popup instance is configured after ShowPopup returns: it opens on the write tab with
		// the promotion owner as recipient.
		MessageListPopup messageListPopup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
		messageListPopup.TargetNickname = m_TradePromotionData.UserNickName;
		messageListPopup.ActiveTab = GLEnum.MessageListType.Write;
	}

	private void OnHeroProfileClick(TerritoryData territoryData, HeroUnitData heroUnitData)
	{
		KingdomLandInfoPopup kingdomLandInfoPopup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
		// The promotion data itself is passed as the selected land, and the info popup is told to
		// hide its diplomacy controls.
		kingdomLandInfoPopup.SelectedLandData = m_TradePromotionData;
		kingdomLandInfoPopup.HideDiplomacy = true;
	}
	
	private void OnTerritoryVisitBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Beginner-kingdom users must pass a server kingdom-type check before the address lookup.
		if( DM.Inst.UserInfoData.IsBeginnerKingdom )
		{
			GL.Inst.ShowLoadingPopup();
			
			// The loading popup stays up across both requests and is hidden only when
			// CanGoingWorld refuses or the address lookup fails.
			GL.Inst.HttpNetMgr.CheckTerrKingdomType(CheckTerrKingdomTypeForKingdomCallBack);
		}
		else
		{
			// Loading Popup 보이는 상태에서 포탈 이동 시작
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.KingdomAddrInfo(m_TradePromotionData.Kingdom.WorldAddress, m_TradePromotionData.Kingdom.KingdomAddress, KingdomAddrInfoCallBack);
		}
	}
	
	private void CheckTerrKingdomTypeForKingdomCallBack(CommonCBData cbData)
	{
		if( GL.Inst.CheckNTCommonCBData(cbData) == true )
		{
			// If travel is not allowed, the loading popup is hidden and the chain ends here.
			if( DM.Inst.UserInfoData.CanGoingWorld() )
			{
				GL.Inst.HttpNetMgr.KingdomAddrInfo(m_TradePromotionData.Kingdom.WorldAddress, m_TradePromotionData.Kingdom.KingdomAddress, KingdomAddrInfoCallBack);
			}
			else
			{
				GL.Inst.HideLoadingPopup();
			}
		}
	}

	private void KingdomAddrInfoCallBack(CommonCBData cbData)
	{
		if( GL.Inst.CheckNTCommonCBData(cbData) == true )
		{
			KingdomAddrInfoCBData cb_data = cbData as KingdomAddrInfoCBData;
			switch( cb_data.AddrResCode )
			{
			// On success the target land is stored in user info before the kingdom scene launches;
			// the loading popup is left showing during the scene change.
			case 0:
				DM.Inst.UserInfoData.KingdomLandTargeted = true;				// 타겟 면 설정
				DM.Inst.UserInfoData.KingdomLandTarget = m_TradePromotionData.LandIndex;	// 번호 설정
				
				GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.KingdomScene, true);
				break;	
			// Code 1 means the land info did not match, and code 2 means a beginner kingdom; both
			// hide the loading popup and show an alert.
			case 1:
				// 실패 안내 팝업(영토정보 불일치)
				GL.Inst.HideLoadingPopup();
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidAddrTitle, GLEnum.MessageStringType.InvalidAddrMessage);
				break;	
			case 2:
				// 실패 안내 팝업(초보자 국토)
				GL.Inst.HideLoadingPopup();
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidAddrBeginnerTitle, GLEnum.MessageStringType.InvalidAddrBeginnerMessage);
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
			}
		}
	}
}
