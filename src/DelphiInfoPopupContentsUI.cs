using UnityEngine;

[AddComponentMenu("Project/Popup/DelphiInfoPopup/DelphiInfoPopupContentsUI")]
public class DelphiInfoPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Passed as the first argument to every StringUtil.GetCountString call that formats a diamond
	/// cost on a button label.
	/// </summary>
	const long COUNT_MAX_DIA = 999999L;

	/// <summary>
	/// The four public references are read without null checks. Start dereferences m_TerritoryData
	/// at once, InitScripts reads m_InfoPopup.SelectedLandData, and SetUIData reads
	/// m_ManageInfoData.
	/// </summary>
	public DelphiInfoPopup		m_InfoPopup				= null;
	public UIPanel				m_InfoPopupPanel		= null;
	public TerritoryData		m_TerritoryData			= null;
	public ManageInfoData		m_ManageInfoData		= null;

	/// <summary>
	/// Fetched in Start before FindGameObjects, because FindGameObjects hands it to the hero
	/// profile component it attaches.
	/// </summary>
	TerritoryHeroData			m_LordHeroData			= null;

	/// <summary>
	/// Stays false until ShrineMessageInfoCallBack succeeds. While false, selecting the Promotion
	/// tab sends a request instead of showing the tab.
	/// </summary>
	bool						m_IsPromoDataLoad		= false;

	GameObject					m_InfoTabObj			= null;

	GameObject					m_CommonBuildingInfoUIObj = null;

	GameObject					m_NoticeUIObj			= null;
	GameObject					m_NoticeUIBGSpriteObj	= null;
	GameObject					m_NoticeTextBGSpriteObj	= null;
	GameObject					m_NoticeTitleLabelObj	= null;
	GameObject					m_NoticeLabelObj		= null;
	GameObject					m_NoticeButtonUIObj		= null;
	GameObject					m_NoticeEditButtonObj	= null;
	GameObject					m_NoticeEditButtonLabelObj		= null;
	GameObject					m_NoticeEditButtonCountLabelObj	= null;

	UISprite					m_NoticeUIBGSprite		= null;
	UISprite					m_NoticeTextBGSprite	= null;
	UILabel						m_NoticeTitleLabel		= null;
	UILabel						m_NoticeLabel			= null;
	UILabel						m_NoticeEditButtonLabel			= null;
	UILabel						m_NoticeEditButtonCountLabel	= null;


	GameObject					m_PromoTabObj			= null;

	GameObject					m_PromoUIObj			= null;

	GameObject					m_PromoHeroProfileParentObj = null;
	GameObject					m_PromoHeroProfileUIObj		= null;

	GameObject					m_PromoUIBGSpriteObj	= null;
	GameObject					m_PromoTextBGSpriteObj	= null;
	GameObject					m_PromoTitleLabelObj	= null;
	GameObject					m_PromoLabelObj			= null;
	GameObject					m_PromoButtonUIObj		= null;
	GameObject					m_PromoActionBtnObj		= null;
	GameObject					m_PromoActionBtnSpriteObj		= null;
	GameObject					m_PromoActionBtnLabelObj		= null;
	GameObject					m_PromoActionBtnCountLabelObj	= null;
	GameObject					m_PromoEditBtnObj		= null;
	GameObject					m_PromoEditBtnLabelObj			= null;
	GameObject					m_PromoEditBtnCountLabelObj		= null;
	GameObject					m_InfoUIObj				= null;
	GameObject					m_InfoUIBGSpriteObj		= null;
	GameObject					m_InfoTextBGSpriteObj	= null;
	GameObject					m_InfoTitleLabelObj		= null;
	GameObject					m_InfoLabelObj			= null;
	GameObject					m_InfoProgressBarUIObj	= null;
	GameObject					m_InfoProgressBarObj	= null;
	GameObject					m_InfoProgressTimeLabelObj		= null;

	UISprite					m_PromoUIBGSprite		= null;
	UISprite					m_PromoTextBGSprite		= null;
	UILabel						m_PromoTitleLabel		= null;
	UILabel						m_PromoLabel			= null;
	UISprite					m_PromoActionBtnSprite	= null;
	UILabel						m_PromoActionBtnLabel	= null;
	UILabel						m_PromoActionBtnCountLabel		= null;
	UILabel						m_PromoEditBtnLabel				= null;
	UILabel						m_PromoEditBtnCountLabel		= null;
	UISprite					m_InfoUIBGSprite		= null;
	UISprite					m_InfoTextBGSprite		= null;
	UILabel						m_InfoTitleLabel		= null;
	UILabel						m_InfoLabel				= null;
	UISlider					m_InfoProgressBar		= null;
	UILabel						m_InfoProgressTimeLabel			= null;

	GameObject					m_NameLabelObj			= null;
	GameObject					m_AddressLabelObj		= null;
	GameObject					m_EmptyTerrtoryLabelObj	= null;
	GameObject					m_MilitaryGarrisonLabelObj		= null;
	GameObject					m_SettleLandLabelObj	= null;
	GameObject					m_SettleUserLabelObj	= null;
	GameObject					m_CancelBtnObj			= null;
	GameObject					m_CancelBtnLabelObj		= null;

	UILabel						m_NameLabel			= null;
	UILabel						m_AddressLabel		= null;
	UILabel						m_EmptyTerrtoryLabel			= null;
	UILabel						m_MilitaryGarrisonLabel			= null;
	UILabel						m_SettleLandLabel	= null;
	UILabel						m_SettleUserLabel	= null;
	UILabel						m_CancelBtnLabel	= null;

	/// <summary>
	/// The call order matters. FindGameObjects needs m_LordHeroData, while InitScripts, DoStretch
	/// and SetUIData all dereference the widgets FindGameObjects stores, so reordering these lines
	/// causes null dereferences.
	/// </summary>
	void Start()
	{
		m_LordHeroData = m_TerritoryData.GetLordHero();

		m_IsPromoDataLoad = false;

		FindGameObjects();
		InitScripts();
		DoStretch();
		SetUIData();
	}

	/// <summary>
	/// Write-only switch between tabs. Both tabs are hidden first, so any value other than the two
	/// handled cases leaves nothing visible.
	/// </summary>
	public GLEnum.DelphiInfoType ActiveTab
	{
		set
		{
			m_InfoTabObj.SetActive(false);
			m_PromoTabObj.SetActive(false);

			switch (value)
			{
				case GLEnum.DelphiInfoType.Notice:
					m_InfoTabObj.SetActive(true);
					break;
				case GLEnum.DelphiInfoType.Promotion:
					// On the first selection no tab is shown here; SetPromoUIData activates the
					// promotion tab once the data arrives. Until then both tabs stay hidden behind
					// the loading popup.
					if (m_IsPromoDataLoad == false)
					{
						ReqShrineMessageInfo();
					}
					else
					{
						m_PromoTabObj.SetActive(true);
					}
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Shows the loading popup before sending the info request. Either ShrineMessageInfoCallBack or
	/// its failure handler hides it again.
	/// </summary>
	void ReqShrineMessageInfo()
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ShrineMessageInfo(new System.Action<CommonCBData>(ShrineMessageInfoCallBack));
	}

	/// <summary>
	/// Overload shaped as Action&lt;bool&gt; so an alert popup can trigger a reload when closed.
	/// The flag is ignored. It is used after result code 4 from the promotion start and edit
	/// requests.
	/// </summary>
	void ReqShrineMessageInfo(bool isOK)
	{
		ReqShrineMessageInfo();
	}

	/// <summary>
	/// Only when the check passes are the flag set and the promotion labels filled. Reloading
	/// through the overload above runs SetPromoUIData again and rewrites every label, not just the
	/// changing ones.
	/// </summary>
	void ShrineMessageInfoCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData, new System.Action<bool>(ShrineMessageInfoFailCallBack)))
		{
			m_IsPromoDataLoad = true;
			GL.Inst.HideLoadingPopup();
			SetPromoUIData();
		}
	}

	/// <summary>
	/// Failure handler given to the check. It hides the loading popup and closes the whole info
	/// popup rather than leaving an empty tab on screen.
	/// </summary>
	void ShrineMessageInfoFailCallBack(bool isFail)
	{
		GL.Inst.HideLoadingPopup();
		m_InfoPopup.ClosePopup();
	}

	/// <summary>
	/// Transform.Find returns null for a path that does not exist, so any renamed or moved child in
	/// the prefab makes the following .gameObject access throw a NullReferenceException. The paths
	/// must match the prefab hierarchy exactly.
	/// </summary>
	void FindGameObjects()
	{
		m_InfoTabObj = transform.Find("Anchor_TL/Offset/InfoTab").gameObject;

		// The common building info UI is created as a child of the info tab. InitScripts later
		// attaches its controller to the returned object.
		m_CommonBuildingInfoUIObj = GL.Inst.LoadCommonBuildingInfoUI(m_InfoTabObj);

		m_NoticeUIObj = m_InfoTabObj.transform.Find("NoticeUI").gameObject;
		m_NoticeUIBGSpriteObj = m_NoticeUIObj.transform.Find("BGSprite").gameObject;
		m_NoticeTextBGSpriteObj = m_NoticeUIObj.transform.Find("Notice/BGSprite").gameObject;
		m_NoticeTitleLabelObj = m_NoticeUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_NoticeLabelObj = m_NoticeUIObj.transform.Find("Notice/LabelOffset/NoticeLabel").gameObject;
		m_NoticeButtonUIObj = m_NoticeUIObj.transform.Find("ButtonUI").gameObject;
		m_NoticeEditButtonObj = m_NoticeButtonUIObj.transform.Find("Edit").gameObject;
		m_NoticeEditButtonLabelObj = m_NoticeEditButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_NoticeEditButtonCountLabelObj = m_NoticeEditButtonObj.transform.Find("LabelOffset/CountLabel").gameObject;

		m_NoticeUIBGSprite = m_NoticeUIBGSpriteObj.GetComponent<UISprite>();
		m_NoticeTextBGSprite = m_NoticeTextBGSpriteObj.GetComponent<UISprite>();
		m_NoticeTitleLabel = m_NoticeTitleLabelObj.GetComponent<UILabel>();
		m_NoticeLabel = m_NoticeLabelObj.GetComponent<UILabel>();
		m_NoticeEditButtonLabel = m_NoticeEditButtonLabelObj.GetComponent<UILabel>();
		m_NoticeEditButtonCountLabel = m_NoticeEditButtonCountLabelObj.GetComponent<UILabel>();

		m_PromoTabObj = transform.Find("Anchor_TL/Offset/PromoTab").gameObject;

		m_PromoUIObj = m_PromoTabObj.transform.Find("PromoUI").gameObject;

		m_PromoHeroProfileParentObj = m_PromoUIObj.transform.Find("ProfileUI").gameObject;
		m_PromoHeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_PromoHeroProfileParentObj);

		m_PromoUIBGSpriteObj = m_PromoUIObj.transform.Find("BGSprite").gameObject;
		m_PromoTextBGSpriteObj = m_PromoUIObj.transform.Find("Notice/BGSprite").gameObject;
		m_PromoTitleLabelObj = m_PromoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_PromoLabelObj = m_PromoUIObj.transform.Find("Notice/LabelOffset/NoticeLabel").gameObject;
		m_PromoButtonUIObj = m_PromoUIObj.transform.Find("ButtonUI").gameObject;
		m_PromoActionBtnObj = m_PromoButtonUIObj.transform.Find("Action").gameObject;
		m_PromoActionBtnSpriteObj = m_PromoActionBtnObj.transform.Find("BGSprite").gameObject;
		m_PromoActionBtnLabelObj = m_PromoActionBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_PromoActionBtnCountLabelObj = m_PromoActionBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;
		m_PromoEditBtnObj = m_PromoButtonUIObj.transform.Find("Edit").gameObject;
		m_PromoEditBtnLabelObj = m_PromoEditBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_PromoEditBtnCountLabelObj = m_PromoEditBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;

		m_PromoUIBGSprite = m_PromoUIBGSpriteObj.GetComponent<UISprite>();
		m_PromoTextBGSprite = m_PromoTextBGSpriteObj.GetComponent<UISprite>();
		m_PromoTitleLabel = m_PromoTitleLabelObj.GetComponent<UILabel>();
		m_PromoLabel = m_PromoLabelObj.GetComponent<UILabel>();
		m_PromoActionBtnSprite = m_PromoActionBtnSpriteObj.GetComponent<UISprite>();
		m_PromoActionBtnLabel = m_PromoActionBtnLabelObj.GetComponent<UILabel>();
		m_PromoActionBtnCountLabel = m_PromoActionBtnCountLabelObj.GetComponent<UILabel>();
		m_PromoEditBtnLabel = m_PromoEditBtnLabelObj.GetComponent<UILabel>();
		m_PromoEditBtnCountLabel = m_PromoEditBtnCountLabelObj.GetComponent<UILabel>();

		// The territory info panel, including the progress bar and the cancel button, sits under
		// the promotion tab, not the info tab. It is therefore shown and hidden together with the
		// promotion tab.
		m_InfoUIObj = m_PromoTabObj.transform.Find("InfoUI").gameObject;
		m_InfoUIBGSpriteObj = m_InfoUIObj.transform.Find("BGSprite").gameObject;
		m_InfoTextBGSpriteObj = m_InfoUIObj.transform.Find("Notice/BGSprite").gameObject;
		m_InfoTitleLabelObj = m_InfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_InfoProgressBarUIObj = m_InfoUIObj.transform.Find("TimeProgressUI").gameObject;
		m_InfoProgressBarObj = m_InfoProgressBarUIObj.transform.Find("ProgressBar").gameObject;
		m_InfoProgressTimeLabelObj = m_InfoProgressBarObj.transform.Find("LabelOffset/TimeLabel").gameObject;

		m_NameLabelObj = m_InfoUIObj.transform.Find("Notice/LabelOffset/NameLabel").gameObject;
		m_AddressLabelObj = m_InfoUIObj.transform.Find("Notice/LabelOffset/AddressLabel").gameObject;
		m_EmptyTerrtoryLabelObj = m_InfoUIObj.transform.Find("Notice/LabelOffset/EmptyTerrtoryLabel").gameObject;
		m_MilitaryGarrisonLabelObj = m_InfoUIObj.transform.Find("Notice/LabelOffset/MilitaryGarrisonLabel").gameObject;
		m_SettleLandLabelObj = m_InfoUIObj.transform.Find("Notice/LabelOffset/SettleLandLabel").gameObject;
		m_SettleUserLabelObj = m_InfoUIObj.transform.Find("Notice/LabelOffset/SettleUserLabel").gameObject;
		m_CancelBtnObj = m_InfoUIObj.transform.Find("ButtonUI/Remove").gameObject;
		m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_InfoUIBGSprite = m_InfoUIBGSpriteObj.GetComponent<UISprite>();
		m_InfoTextBGSprite = m_InfoTextBGSpriteObj.GetComponent<UISprite>();
		m_InfoTitleLabel = m_InfoTitleLabelObj.GetComponent<UILabel>();

		m_NameLabel = m_NameLabelObj.GetComponent<UILabel>();
		m_AddressLabel = m_AddressLabelObj.GetComponent<UILabel>();
		m_EmptyTerrtoryLabel = m_EmptyTerrtoryLabelObj.GetComponent<UILabel>();
		m_MilitaryGarrisonLabel = m_MilitaryGarrisonLabelObj.GetComponent<UILabel>();
		m_SettleLandLabel = m_SettleLandLabelObj.GetComponent<UILabel>();
		m_SettleUserLabel = m_SettleUserLabelObj.GetComponent<UILabel>();
		m_InfoProgressBar = m_InfoProgressBarObj.GetComponent<UISlider>();
		m_InfoProgressTimeLabel = m_InfoProgressTimeLabelObj.GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();

		// The object is deactivated before AddComponent and reactivated after its fields are set.
		// Unity defers Awake and OnEnable on an inactive object, so the new profile component
		// first runs with its territory and hero data already assigned.
		m_PromoHeroProfileUIObj.SetActive(false);
		PopupCommonHeroProfileUI profileCtrl = m_PromoHeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		profileCtrl.m_TerritoryData = m_TerritoryData;
		profileCtrl.m_HeroUnitData = m_LordHeroData;
		m_PromoHeroProfileUIObj.SetActive(true);
	}

	/// <summary>
	/// Attaches the building info controller and wires the buttons. The controller gets the
	/// selected land's building and a width 40 units narrower than the screen, the same margin
	/// DoStretch uses for the outer backgrounds.
	/// </summary>
	void InitScripts()
	{
		PopupCommonBuildingInfoUI commonBuildingInfoUI = m_CommonBuildingInfoUIObj.AddComponent<PopupCommonBuildingInfoUI>();
		commonBuildingInfoUI.m_BuildingData = m_InfoPopup.SelectedLandData.Building;
		commonBuildingInfoUI.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40.0f;
		commonBuildingInfoUI.m_ProfileClickCallBack = null;

		// Handlers are installed by method name as a string. Renaming OnNoticeEditBtnClick or the
		// three promotion handlers below breaks the wiring without a compile error.
		GL.Inst.InstallButtonMsg(m_NoticeEditButtonObj, gameObject, "OnNoticeEditBtnClick");

		GL.Inst.InstallButtonMsg(m_PromoActionBtnObj, gameObject, "OnPromoActionBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnPromoCancelBtnClick");
		GL.Inst.InstallButtonMsg(m_PromoEditBtnObj, gameObject, "OnPromoEditBtnClick");
	}

	/// <summary>
	/// All sizes derive from the screen width. With xWidth 1280, the notice background becomes
	/// 1240, its text background 980 and its label 940. The promotion text background becomes 830
	/// and its label 790, so each label stays 40 narrower than its background.
	/// </summary>
	void DoStretch()
	{
		float xWidth = GL.Inst.UICameraScreenSize.x;
		GL.Inst.StretchUIWidget(m_NoticeUIBGSprite, xWidth - 40.0f);
		GL.Inst.StretchUIWidget(m_NoticeTextBGSprite, xWidth - 300.0f);
		GL.Inst.StretchUIWidget(m_NoticeLabel, xWidth - 340.0f);

		GL.Inst.StretchUIWidget(m_PromoUIBGSprite, xWidth - 40.0f);
		GL.Inst.StretchUIWidget(m_PromoTextBGSprite, xWidth - 450.0f);
		GL.Inst.StretchUIWidget(m_PromoLabel, xWidth - 490.0f);
		GL.Inst.StretchUIWidget(m_InfoUIBGSprite, xWidth - 40.0f);
		GL.Inst.StretchUIWidget(m_InfoTextBGSprite, xWidth - 100.0f);

		// Both button groups are pinned at 160 units from the right edge, for example at x = 1120
		// when xWidth is 1280. Only x is replaced, so the prefab's y and z stay.
		Vector3 rightSidePos = m_NoticeButtonUIObj.transform.localPosition;
		rightSidePos.x = xWidth - 160.0f;
		m_NoticeButtonUIObj.transform.localPosition = rightSidePos;

		rightSidePos = m_PromoButtonUIObj.transform.localPosition;
		rightSidePos.x = xWidth - 160.0f;
		m_PromoButtonUIObj.transform.localPosition = rightSidePos;

		Vector3 centerPos = m_InfoProgressBarUIObj.transform.localPosition;
		// This simplifies to xWidth * 0.5 + 20, which keeps the progress bar at a fixed offset
		// from the horizontal centre. It gives 500 for xWidth 960 and 660 for xWidth 1280.
		centerPos.x = xWidth - 460.0f - (xWidth - 960.0f) * 0.5f;
		m_InfoProgressBarUIObj.transform.localPosition = centerPos;
	}

	/// <summary>
	/// Fills the notice tab's fixed texts once, then delegates the notice body to SetUpdateUIData
	/// so a successful edit can refresh just that part.
	/// </summary>
	void SetUIData()
	{
		m_NoticeTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrineNotice);
		m_NoticeEditButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrineNoticeEdit);
		m_NoticeEditButtonCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, m_ManageInfoData.ShrineNoticeDiaCount);

		SetUpdateUIData();
	}

	/// <summary>
	/// Rereads the notice from m_TerritoryData instead of using the submitted text, so after an
	/// edit the label shows whatever the territory data holds when this runs.
	/// </summary>
	void SetUpdateUIData()
	{
		m_NoticeLabel.text = m_TerritoryData.KingdomNotice;
	}

	/// <summary>
	/// Runs only after the promotion info request succeeds. Each territory line is a localized
	/// format string with one value inserted, and the land ID is cast to int for the address
	/// helper.
	/// </summary>
	void SetPromoUIData()
	{
		m_PromoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrinePromo);
		m_InfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomInfo);
		m_PromoEditBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrinePromoEdit);
		m_PromoEditBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, m_ManageInfoData.ShrineMessageChangeDiaCount);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrinePromoCancel);

		m_NameLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomInfoName), m_TerritoryData.UserInfoData.NickName);
		m_AddressLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomInfoAddr), StringUtil.GetKingdomLandAddressString(m_TerritoryData.WorldAddress, m_TerritoryData.KingdomAddress, (int)m_TerritoryData.KingdomLandID));
		m_EmptyTerrtoryLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomInfoEmpty), m_TerritoryData.ShrinePromotionData.EmptyTerrCount);
		m_MilitaryGarrisonLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomInfoGarrison), m_TerritoryData.ShrinePromotionData.OccupyGarrisonCount);
		m_SettleLandLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomInfoSettleLand), m_TerritoryData.ShrinePromotionData.OccupyTerrCount);
		m_SettleUserLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomInfoSettleUser), m_TerritoryData.ShrinePromotionData.OccupyUserCount);

		SetUpdatePromoUIData();

		// This is the only place the promotion tab becomes visible after loading, so an exception
		// earlier in this method leaves it hidden.
		m_PromoTabObj.SetActive(true);
	}

	/// <summary>
	/// Rebuilds every label that depends on the promotion state. It runs after the data loads and
	/// after each successful start, edit, extension or cancel.
	/// </summary>
	void SetUpdatePromoUIData()
	{
		bool isPromotion = m_TerritoryData.ShrinePromotionData.IsPromotion;

		// With no running promotion, the action button offers to start one at the
		// ShrineMessageDiaCount cost. During a promotion it offers an extension at the
		// ShrineMessageDelayDiaCount cost. OnPromoActionBtnClick branches on the same flag, so the
		// label and the action always agree.
		if (isPromotion == false)
		{
			m_PromoActionBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrinePromoStart);
			m_PromoActionBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, m_ManageInfoData.ShrineMessageDiaCount);
		}
		else
		{
			m_PromoActionBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrinePromoExtend);
			m_PromoActionBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, m_ManageInfoData.ShrineMessageDelayDiaCount);
		}

		// The button sprite is chosen with the negated flag, so it receives true when no promotion
		// is running.
		m_PromoActionBtnSprite.spriteName = SNConst.GetPromoActSpriteName(isPromotion == false);

		// Edit, cancel and the progress bar only make sense for a running promotion, so they are
		// shown exactly when isPromotion is true.
		m_PromoEditBtnObj.SetActive(isPromotion);
		m_CancelBtnObj.SetActive(isPromotion);
		m_InfoProgressBarUIObj.SetActive(isPromotion);

		m_PromoLabel.text = m_TerritoryData.ShrinePromotionData.KingdomMessage;

		UpdatePromoProgressUI();
	}

	/// <summary>
	/// Sets the slider and the remaining-time text from the promotion data. Nothing in this class
	/// calls it on a timer, so the values only change when SetUpdatePromoUIData runs.
	/// </summary>
	void UpdatePromoProgressUI()
	{
		m_InfoProgressBar.value = m_TerritoryData.ShrinePromotionData.ProgressValue;
		m_InfoProgressTimeLabel.text = m_TerritoryData.ShrinePromotionData.GetTaskRemainingTime();
	}

	/// <summary>
	/// Public, unlike the other click handlers, but all four are reached the same way through
	/// InstallButtonMsg. The confirm message embeds the current notice cost.
	/// </summary>
	public void OnNoticeEditBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrineNoticeConfirmTitle);
		string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrineNoticeConfirmMessage);
		string message = string.Format(messageFormat, m_ManageInfoData.ShrineNoticeDiaCount);
		GL.Inst.ShowConfirmPopup(title, message, new System.Action<bool>(NoticeEditConfirmCallBack));
	}

	/// <summary>
	/// A declined confirm returns quietly. The diamond check uses strict less-than, so owning
	/// exactly the cost passes: with 100 diamonds and a cost of 100 the input popup opens, while
	/// with 99 the lack-of-diamond popup appears instead.
	/// </summary>
	void NoticeEditConfirmCallBack(bool ok)
	{
		if (ok == false)
			return;

		if (m_TerritoryData.UserInfoData.DiamondCount < m_ManageInfoData.ShrineNoticeDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		// The input popup is prefilled with the current notice and limited by the notice min and
		// max character counts. Its ending callback carries on the chain.
		InputPopup inputPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
		inputPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrineNotice);
		inputPopup.MinCharCount = m_ManageInfoData.ShrineNoticeMinChar;
		inputPopup.MaxCharCount = m_ManageInfoData.ShrineNoticeMaxChar;
		inputPopup.FilterText = DM.Inst.ManageData.ChatFilterText;
		inputPopup.DefaultValue = m_TerritoryData.KingdomNotice;
		inputPopup.IsPassword = false;
		inputPopup.InputEndingCallBack = new System.Action<bool, string>(NoticeInputCallBack);
	}

	/// <summary>
	/// Cancelling input stops the chain before any loading popup is shown, so nothing needs hiding.
	/// </summary>
	void NoticeInputCallBack(bool inputOK, string inputString)
	{
		if (inputOK == false)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.SetShrineNotice(inputString, new System.Action<CommonCBData>(SetShrineNoticeCallBack));
	}

	/// <summary>
	/// The loading popup is hidden only inside the passing branch of the check. The response is
	/// cast to the notice result type, whose ChangeResCode picks the outcome.
	/// </summary>
	void SetShrineNoticeCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			SetShrineNoticeCBData noticeCBData = cbData as SetShrineNoticeCBData;
			switch (noticeCBData.ChangeResCode)
			{
				// Code 0 refreshes the notice label. Code 1 shows an alert whose close handler
				// changes territory, codes 2 and 3 only alert, and any other code gets the generic
				// alert.
				case 0:
					SetUpdateUIData();
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ShrineNoticeSuccessMessage);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, new System.Action<bool>(InvalidShrineAlertCallBack));
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// Called when the alert closes, whatever the flag. It asks to switch to the primary territory
	/// of the selected land's owner, read through m_InfoPopup rather than m_TerritoryData.
	/// </summary>
	void InvalidShrineAlertCallBack(bool ok)
	{
		GL.Inst.RequestSetCurrentTerritory(m_InfoPopup.SelectedLandData.Territory.UserInfoData.PrimaryTerritoryID);
	}

	/// <summary>
	/// Chooses the start or the extension confirm from the current promotion state, each with its
	/// own cost in the message and its own follow-up callback.
	/// </summary>
	void OnPromoActionBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_TerritoryData.ShrinePromotionData.IsPromotion == false)
		{
			string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrinePromoConfirmTitle);
			string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrinePromoConfirmMessage);
			string message = string.Format(messageFormat, m_ManageInfoData.ShrineMessageDiaCount);
			GL.Inst.ShowConfirmPopup(title, message, new System.Action<bool>(PromoStartConfirmCallBack));
		}
		else
		{
			string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrinePromoExtensionConfirmTitle);
			string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrinePromoExtensionConfirmMessage);
			string message = string.Format(messageFormat, m_ManageInfoData.ShrineMessageDelayDiaCount);
			GL.Inst.ShowConfirmPopup(title, message, new System.Action<bool>(PromoExtensionConfirmCallBack));
		}
	}

	/// <summary>
	/// Same decline and diamond checks as the notice chain, against the start cost. The input popup
	/// starts empty because a new message is being written.
	/// </summary>
	void PromoStartConfirmCallBack(bool ok)
	{
		if (ok == false)
			return;

		if (m_TerritoryData.UserInfoData.DiamondCount < m_ManageInfoData.ShrineMessageDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		InputPopup inputPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
		inputPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrinePromo);
		inputPopup.MinCharCount = m_ManageInfoData.ShrineMessageMinChar;
		inputPopup.MaxCharCount = m_ManageInfoData.ShrineMessageMaxChar;
		inputPopup.FilterText = DM.Inst.ManageData.ChatFilterText;
		inputPopup.DefaultValue = string.Empty;
		inputPopup.IsPassword = false;
		inputPopup.InputEndingCallBack = new System.Action<bool, string>(PromoStartInputCallBack);
	}

	/// <summary>
	/// As with the notice, cancelling input ends the chain without sending anything.
	/// </summary>
	void PromoStartInputCallBack(bool inputOK, string inputString)
	{
		if (inputOK == false)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.SetShrineMessage(inputString, new System.Action<CommonCBData>(SetShrinePromoCallBack));
	}

	/// <summary>
	/// Same result codes as the notice request, plus code 4, whose alert reloads the promotion info
	/// when closed so the tab shows the server's current state.
	/// </summary>
	void SetShrinePromoCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			SetShrineMessageCBData messageCBData = cbData as SetShrineMessageCBData;
			switch (messageCBData.ChangeResCode)
			{
				case 0:
					SetUpdatePromoUIData();
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ShrinePromoSuccessMessage);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, new System.Action<bool>(InvalidShrineAlertCallBack));
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ShrinePromoConfirmTitle, GLEnum.MessageStringType.ShrinePromoAlreadyMessage, new System.Action<bool>(ReqShrineMessageInfo));
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// The edit confirm shows the message change cost, which also appears on the edit button label.
	/// </summary>
	void OnPromoEditBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrinePromoEditConfirmTitle);
		string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrinePromoEditConfirmMessage);
		string message = string.Format(messageFormat, m_ManageInfoData.ShrineMessageChangeDiaCount);
		GL.Inst.ShowConfirmPopup(title, message, new System.Action<bool>(PromoEditConfirmCallBack));
	}

	/// <summary>
	/// The diamond check uses the change cost. The input popup is prefilled with the current
	/// promotion message so it can be edited in place.
	/// </summary>
	void PromoEditConfirmCallBack(bool ok)
	{
		if (ok == false)
			return;

		if (m_TerritoryData.UserInfoData.DiamondCount < m_ManageInfoData.ShrineMessageChangeDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		InputPopup inputPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
		inputPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrinePromo);
		inputPopup.MinCharCount = m_ManageInfoData.ShrineMessageMinChar;
		inputPopup.MaxCharCount = m_ManageInfoData.ShrineMessageMaxChar;
		inputPopup.FilterText = DM.Inst.ManageData.ChatFilterText;
		inputPopup.DefaultValue = m_TerritoryData.ShrinePromotionData.KingdomMessage;
		inputPopup.IsPassword = false;
		inputPopup.InputEndingCallBack = new System.Action<bool, string>(PromoEditInputCallBack);
	}

	/// <summary>
	/// Sends the edited text through ShrineMessageChange; cancelling input sends nothing.
	/// </summary>
	void PromoEditInputCallBack(bool inputOK, string inputString)
	{
		if (inputOK == false)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ShrineMessageChange(inputString, new System.Action<CommonCBData>(ShrineEditPromoCallBack));
	}

	/// <summary>
	/// Mirrors SetShrinePromoCallBack, including the code 4 reload, but success and code 4 use
	/// edit-specific texts where they differ.
	/// </summary>
	void ShrineEditPromoCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			ShrineMessageChangeCBData changeCBData = cbData as ShrineMessageChangeCBData;
			switch (changeCBData.ChangeResCode)
			{
				case 0:
					SetUpdatePromoUIData();
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ShrinePromoSuccessMessage);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, new System.Action<bool>(InvalidShrineAlertCallBack));
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ShrinePromoEditConfirmTitle, GLEnum.MessageStringType.ShrinePromoEditFailMessage, new System.Action<bool>(ReqShrineMessageInfo));
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// Extending needs no text, so after the decline and delay-cost checks the request is sent
	/// directly, with no input popup.
	/// </summary>
	void PromoExtensionConfirmCallBack(bool isOK)
	{
		if (isOK == false)
			return;

		if (m_TerritoryData.UserInfoData.DiamondCount < m_ManageInfoData.ShrineMessageDelayDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ShrineMessageDelay(new System.Action<CommonCBData>(PromoExtensionCallBack));
	}

	/// <summary>
	/// The outcome comes from DelayResCode rather than ChangeResCode. Codes 0 to 3 are handled like
	/// the other promotion requests, and there is no code 4 branch.
	/// </summary>
	void PromoExtensionCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			ShrineMessageDelayCBData delayCBData = cbData as ShrineMessageDelayCBData;
			switch (delayCBData.DelayResCode)
			{
				case 0:
					SetUpdatePromoUIData();
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ShrinePromoExtensionSuccessMessage);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, new System.Action<bool>(InvalidShrineAlertCallBack));
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// Unlike the other actions, cancelling shows no cost in its confirm message.
	/// </summary>
	void OnPromoCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrinePromoCancelConfirmTitle);
		string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrinePromoCancelConfirmMessage);
		GL.Inst.ShowConfirmPopup(title, message, new System.Action<bool>(PromoCancelConfirmCallBack));
	}

	/// <summary>
	/// No diamond check is made before the delete request, only the confirm.
	/// </summary>
	void PromoCancelConfirmCallBack(bool isOK)
	{
		if (isOK == false)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ShrineMessageDelete(new System.Action<CommonCBData>(PromoCancelCallBack));
	}

	/// <summary>
	/// Only codes 0 and 1 are handled here. Success refreshes the promotion labels, and every other
	/// code gets the generic alert.
	/// </summary>
	void PromoCancelCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			ShrineMessageDeleteCBData deleteCBData = cbData as ShrineMessageDeleteCBData;
			switch (deleteCBData.DeleteResCode)
			{
				case 0:
					SetUpdatePromoUIData();
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ShrinePromoCancelSuccessMessage);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, new System.Action<bool>(InvalidShrineAlertCallBack));
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}
}
