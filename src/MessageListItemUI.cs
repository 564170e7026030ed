/*
 * Renders one row of the message list popup and handles the clicks on it. A row is either a date
 * separator, which shows only the middle anchor with a formatted date, or a message row with a
 * check box, new mark, mail icon, title and a Replay or Gift button. SetUIData picks the layout
 * for the current data item, and SetUpdateUIData refreshes only the parts that depend on state, so
 * selection toggles and gift receipt re-run that alone. Claiming a gift runs local checks, then a
 * server request whose result code leads to an alert, a reward effect, or a hero-list reload
 * followed by a new-hero popup. Reselling a hero gift asks for confirmation first and then shows
 * the diamond reward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

[AddComponentMenu("Project/Popup/MessageListPopup/MessageListItemUI")]
public class MessageListItemUI : PopupCommonItemUIBase, IRecyclerView {

	// Public - Reference
	public MessageListPopupContentsUI m_ContentsUI;
	/// <summary>
	/// Assigned from outside; OnGiftBtnClick and InvalidShrineAlertCallBack read its current
	/// territory, so it must be set before the Gift button can be pressed.
	/// </summary>
	public UserInfoData m_UserInfoData;
	/// <summary>
	/// SetUIData reads this inside Awake, so it has to be assigned before the component wakes, or
	/// later through UpdateItemUI.
	/// </summary>
	public UserMessageData m_UserMessageData;

	// Private - GameObject
	private GameObject	m_CheckBoxObj;
	private GameObject	m_CheckFGSpriteObj;

	private GameObject	m_MailNewSpriteObj;
	private GameObject	m_MailIconSpriteObj;
	private GameObject	m_TitleLabelObj;
	private GameObject	m_ReplayButtonObj;
	private GameObject	m_GiftButtonObj;

	private GameObject	m_DateLabelObj;
	private GameObject	m_DateLabelBGSpriteObj;
	private GameObject	m_DateBGSpriteObj;

	// Private - Cache
	private UISprite 	m_MailIconSprite;
	private TweenScale		m_MailIconTweenS;
	private TweenRotation	m_MailIconTweenR;

	private UILabel		m_TitleLabel;
	private UILabel		m_DateLabel;

	private UISprite	m_DateLabelBGSprite;
	private UISprite	m_DateBGSprite;
	// etc
	private Vector2 m_IconDefalutSize;
	/// <summary>
	/// Alpha given to the mail icon of messages that are already read; unread icons go back to 1.
	/// </summary>
	private const float MAILICON_ALPHA_OLD = 0.7f;
	/// <summary>
	/// Filled from a successful gift response and passed to the later share calls; stays 0 until a
	/// gift is claimed on this row.
	/// </summary>
	private long m_HiredLogID;
	/// <summary>
	/// Lifetime of each reward effect that ShowGiftEffect spawns.
	/// </summary>
	private const float DURATION_GIFT_EFFECT = 0.8f;
	/// <summary>
	/// Delay between successive gift effects; ShowRewardGetHeroine also multiplies it by the gift
	/// count to wait until the effects have played.
	/// </summary>
	private const float DURATION_GIFT_EFFECT_GAB = 0.5f;

	/// <summary>
	/// Entry point for the recycler when it rebinds this row to another item; going through
	/// SetUIData lets a reused row switch between the separator and message layouts.
	/// </summary>
	public void UpdateItemUI<T>(T userMessageData) {
		m_UserMessageData = userMessageData as UserMessageData;
		SetUIData ();
	}

	protected override void Awake () {
		
		// Cleared on wake so a log id is only ever the one from this row's own gift response.
		m_HiredLogID = 0;
		
		base.Awake ();

		// Handlers are bound by method name strings, so these strings must match the private
		// handler names below.
		InitScripts ();

		SetUIData ();
	}

	protected override void FindGameObject() {
		base.FindGameObject();

		m_CheckBoxObj = m_AnchorLOffsetObj.transform.Find("CheckBox").gameObject;
		m_CheckFGSpriteObj = m_CheckBoxObj.transform.Find("FGSprite").gameObject;

		m_MailNewSpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/NewSprite").gameObject;
		m_MailIconSpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/MailSprite").gameObject;
		m_TitleLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_ReplayButtonObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Replay").gameObject;
		m_GiftButtonObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Gift").gameObject;

		m_DateLabelObj = m_AnchorMOffsetObj.transform.Find("DateLabel").gameObject;
		m_DateLabelBGSpriteObj = m_AnchorMOffsetObj.transform.Find("DateLabelBGSprite").gameObject;
		m_DateBGSpriteObj = m_AnchorMOffsetObj.transform.Find("DateBGSprite").gameObject;

		m_MailIconSprite = m_MailIconSpriteObj.GetComponent<UISprite>();
		m_MailIconTweenS = m_MailIconSpriteObj.GetComponent<TweenScale>();
		m_MailIconTweenR = m_MailIconSpriteObj.GetComponent<TweenRotation>();

		m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();

		// Records the icon size from the prefab before any MakePixelPerfect call, so that
		// SetUpdateUIData can restore it on rows whose message type is not RequestSubmit.
		m_IconDefalutSize = m_MailIconSprite.localSize;

		m_DateLabel = m_DateLabelObj.GetComponent<UILabel>();
		m_DateLabelBGSprite = m_DateLabelBGSpriteObj.GetComponent<UISprite>();
		m_DateBGSprite = m_DateBGSpriteObj.GetComponent<UISprite>();

		// Hidden by default; SetUIData turns it on only for date separator rows.
		m_AnchorMOffsetObj.SetActive (false);
	}

	protected override void DoStretch() {
		// The title keeps 190 units for the right-hand buttons, and the date label background is
		// 20 narrower than the full-width date background.
		GL.Inst.StretchUIWidget(m_TitleLabel, m_StretchXWidth - 190);

		GL.Inst.StretchUIWidget(m_DateBGSprite, m_StretchXWidth);
		GL.Inst.StretchUIWidget(m_DateLabelBGSprite, m_StretchXWidth - 20);
		// The collider size is saved before base.DoStretch and only its new width is kept. For
		// example, (400, 80) stretched by the base to (600, h) ends as (600, 80).
		var box = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 size = box.size;
		base.DoStretch();
		size.x = box.size.x;
		box.size = size;
	}

	/// <summary>
	/// Stored on the data object rather than on the row, so the check state follows the message
	/// when the row is recycled; the setter refreshes the check mark.
	/// </summary>
	public bool Selected {
		get {
			return m_UserMessageData.IsSelected;
		}
		set {
			m_UserMessageData.IsSelected = value;

			SetUpdateUIData();
		}
	}
	public void UpdateUIData() {
		SetUpdateUIData();
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonEvent (m_BGSpriteObj, this, "OnBGClick");
		GL.Inst.InstallButtonEvent (m_CheckBoxObj, this, "OnCheckBoxClick");
		GL.Inst.InstallButtonEvent (m_ReplayButtonObj, this, "OnReplayBtnClick");
		GL.Inst.InstallButtonEvent (m_GiftButtonObj, this, "OnGiftBtnClick");
	}

	private void SetUIData()
	{
		if (m_UserMessageData.MessageType == GLEnum.MessageType.DateSplite) {
			m_AnchorMOffsetObj.SetActive (true);
			m_AnchorLOffsetObj.SetActive (false);
			m_AnchorROffsetObj.SetActive (false);

			m_DateLabel.text = GL.Inst.TimeMgr.DateString( m_UserMessageData.CreatedTime);
			// Hiding the background also removes the click target, so separator rows never open a
			// detail view.
			m_BGSpriteObj.SetActive( false);

		} else {
			m_AnchorMOffsetObj.SetActive (false);
			m_AnchorLOffsetObj.SetActive (true);
			m_AnchorROffsetObj.SetActive (true);

			m_BGSpriteObj.SetActive(true);

			// Stays empty for messages that are neither sent nor received by a user. If both flags
			// are set, the sent format wins because it is applied second.
			string userNickname = string.Empty;
			if (m_UserMessageData.IsUserRecvMessage) {
				userNickname = string.Format (GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.UserRecvMessageTitleNickname), 
					                        m_UserMessageData.SenderNickName);
			}
			if (m_UserMessageData.IsUserSendedMessage) {
				userNickname = string.Format (GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.UserSendedMessageTitleNickname), 
					m_UserMessageData.SenderNickName);
			}
			m_TitleLabel.text = m_UserMessageData.Title + userNickname;
			SetUpdateUIData();
		}
	}

	private void SetUpdateUIData()
	{
		// Replay shows only for user messages with no gift waiting and Gift shows exactly when a
		// gift is waiting, so the two buttons never appear together.
		m_ReplayButtonObj.SetActive (!m_UserMessageData.HasGiftToReceive () && 
			(m_UserMessageData.IsUserRecvMessage || m_UserMessageData.IsUserSendedMessage));
		m_GiftButtonObj.SetActive (m_UserMessageData.HasGiftToReceive ());

		m_MailNewSpriteObj.SetActive (m_UserMessageData.IsNew);
		m_CheckFGSpriteObj.SetActive (m_UserMessageData.IsSelected);

		string mailIconSpriteName = SNConst.GetMessageIconSpriteName (m_UserMessageData.MessageType);

		// Falls back to the User icon when the atlas has no sprite for this message type.
		if (!GL.Inst.HasAtlasSprite (m_MailIconSprite.atlas, mailIconSpriteName)) {
			mailIconSpriteName = SNConst.GetMessageIconSpriteName (GLEnum.MessageType.User);
		}

		if (m_UserMessageData.IsOld) {

			// Tweens are stopped and scale and rotation reset, so a recycled icon does not stay
			// frozen in a mid-animation pose.
			m_MailIconTweenS.enabled = false;
			m_MailIconTweenR.enabled = false;
			m_MailIconSprite.transform.localScale = Vector3.one;
			m_MailIconSprite.transform.localEulerAngles = Vector3.zero;

			Color mailIconColor = m_MailIconSprite.color;
			mailIconColor.a = MAILICON_ALPHA_OLD;
			m_MailIconSprite.color = mailIconColor;

			// Only received user messages swap to the Old icon; other read messages keep their
			// type icon, dimmed.
			if (m_UserMessageData.IsUserRecvMessage) {
				mailIconSpriteName = SNConst.GetMessageIconSpriteName (GLEnum.MessageType.Old);
			}
		} else {
			
			// Unread messages animate again at full opacity.
			m_MailIconTweenS.enabled = true;
			m_MailIconTweenR.enabled = true;

			Color mailIconColor = m_MailIconSprite.color;
			mailIconColor.a = 1;
			m_MailIconSprite.color = mailIconColor;
		}

		m_MailIconSprite.spriteName = mailIconSpriteName;

		// RequestSubmit icons sit 2 units higher at their native sprite size. Every other type is
		// reset to the origin and the recorded default size, which undoes a pixel-perfect size
		// left over from earlier data on a reused row.
		if (m_UserMessageData.MessageType == GLEnum.MessageType.RequestSubmit) {
			Vector3 newPos = m_MailIconSpriteObj.transform.localPosition;
			newPos.y = 2;
			m_MailIconSpriteObj.transform.localPosition = newPos;

			m_MailIconSprite.MakePixelPerfect ();
		} else {
			m_MailIconSpriteObj.transform.localPosition = Vector3.zero;
			m_MailIconSprite.width = (int)m_IconDefalutSize.x;
			m_MailIconSprite.height = (int)m_IconDefalutSize.y;
		}
	}

	/// <summary>
	/// Spawns one reward effect per gift. Each effect starts at (-50 + 30·i, -50), rises 150 and
	/// grows from 1.2 to 1.44 scale, and starts i·0.5 s late. Returns the total running time; for
	/// three gifts that is 0.8 + 0.5·2 = 1.8 s.
	/// </summary>
	private float ShowGiftEffect()
	{
		object[] effectParams = null;

		Vector3 fromPos = Vector3.zero;
		Vector3 toPos = Vector3.zero;
		Vector3 fromScale = new Vector3 (1.2f, 1.2f, 1.2f);
		Vector3 toScale = fromScale * 1.2f;
		float duration = DURATION_GIFT_EFFECT;
		float effectGab = DURATION_GIFT_EFFECT_GAB;
		float XToPosGabRate = 30f;
		float YToPosGabRate = 150f;
		float gabTime = 0;
		
		float effectDeltaX = 0;

		List<MessageGiftData> giftDataList = m_UserMessageData.GetGiftDataList();
		
		foreach( MessageGiftData giftData in giftDataList) {
			
			fromPos = new Vector3 (-50 + effectDeltaX, -50, 0);
			toPos = new Vector3 (fromPos.x, fromPos.y + YToPosGabRate, fromPos.z);
			effectParams = new object[] { giftData, fromPos, toPos, fromScale, toScale, duration };
			GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, effectParams, gabTime);
			
			gabTime += effectGab;
			effectDeltaX += XToPosGabRate;
		}
		
		return duration + effectGab * (giftDataList.Count-1);
	}

	private void CheckRewardGetHeroine()
	{
		// Returns at once when the platform flag is set; otherwise the check runs as a coroutine
		// so it can wait for the effects.
		if (GL.Inst.IsKakao) {
			return;
		}

		StartCoroutine (ShowRewardGetHeroine ());
	}

	private IEnumerator ShowRewardGetHeroine()
	{
		List<MessageGiftData> giftDataList = m_UserMessageData.GetGiftDataList();

		// Waits 0.5 s per gift, so three gifts give 1.5 s.
		yield return new WaitForSeconds (DURATION_GIFT_EFFECT_GAB*giftDataList.Count);

		foreach (MessageGiftData giftData in giftDataList) {

			// Only hero card rewards (taken or exchanged) whose hero has an NPC or Unique section
			// trigger the share, which carries the hired log id from the gift response.
			switch (giftData.RewardType) 
			{
			case GLEnum.QuestRewardType.TakeHeroCard :
			case GLEnum.QuestRewardType.ExchangeHeroCard :
				{
					HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData (giftData.RewardTarget);
					if (heroUnitData.HasComingSection (GLEnum.HeroSectionType.NPC) ||
						heroUnitData.HasComingSection (GLEnum.HeroSectionType.Unique)) {
						DM.Inst.FacebookShare (GLEnum.FacebookShareType.GetHeroine, heroUnitData, m_HiredLogID);
					}
				}
				break;
			}
		}
	}

	private void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound (GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Opening the detail view is left to the contents UI, which owns the popup-level panels.
		m_ContentsUI.ShowMessageDetail (m_UserMessageData);
	}

	private void OnCheckBoxClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound (GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Flips the flag on the data object and redraws, so the check mark shows the new value.
		m_UserMessageData.IsSelected = !m_UserMessageData.IsSelected;
		SetUpdateUIData ();
	}

	private void OnReplayBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound (GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_ContentsUI.ShowReplayUI (m_UserMessageData);
	}

	private void OnGiftBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound (GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		//Shrine일 경우 TradeGoods 배달 불가.
		if (m_UserInfoData.CurrTerritoryData.IsShrine) {
			// The scan stops at the first TradeGoods, HeroDrillCard or HeroItem reward, shows the
			// alert and returns without any server request.
			bool bShowAlert = false;

			List<MessageGiftData> giftDataList = m_UserMessageData.GetGiftDataList();
			foreach (MessageGiftData messageData in giftDataList) {
				switch (messageData.RewardType) {
				case GLEnum.QuestRewardType.TradeGoods:
				case GLEnum.QuestRewardType.HeroDrillCard:
				case GLEnum.QuestRewardType.HeroItem:
					bShowAlert = true;
					break;
				}

				if (bShowAlert)
					break;
			}

			if (bShowAlert) {
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle,
					GLEnum.MessageStringType.CantShrineRecevedPostMessage);

				return;
			}
		}

		// A hero gift needs a free hiring slot in the current territory, as reported by the
		// territory check, before anything is sent.
		if (m_UserMessageData.HasHeroGift () && 
			!m_UserInfoData.CurrTerritoryData.CheckHiringHeroLineCountCount ()) {
			
			GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.ItemUseFailTitle,
                GLEnum.MessageStringType.HireHeroFailInMessage);
			return;
		}

		// A resellable hero gift first opens a confirmation popup showing the diamond amount; the
		// request is only sent from HeroSellConfirmCallBack. All other gifts are claimed directly.
		if (m_UserMessageData.CanHSellHeroGiftToReceive ()) {
			MessageGiftData giftData = m_UserMessageData.GetGiftData (GLEnum.QuestRewardType.TakeHeroCard);
			if (giftData != null && giftData.RewardType == GLEnum.QuestRewardType.TakeHeroCard) {
				HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData (giftData.RewardTarget);
				if (heroUnitData == null)
					return;

				string title = GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroResellTitle);
				string message = GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroResellMessage, 
					                        StringUtil.GetCountString (m_UserMessageData.GetDiaFromSellHeroGift ()));
				GL.Inst.ShowConfirmWithHeroPopup (title, message, heroUnitData, HeroSellConfirmCallBack);
			}
		} else {

			GL.Inst.ShowLoadingPopup ();
			// The keep flag is sent as its integer value together with the message id.
			GL.Inst.HttpNetMgr.MessageGift (m_UserMessageData.MessageID, (int)m_UserMessageData.MessageKeepFlag, MessageGiftCallBack);
		}
	}

	private void MessageGiftCallBack(CommonCBData cbData)
	{
		// Nothing happens unless the common check passes; after that the loading popup is hidden
		// before the result code is examined.
		if (GL.Inst.CheckNTCommonCBData (cbData)) {

			GL.Inst.HideLoadingPopup ();

			MessageGiftCBData msgCBData = cbData as MessageGiftCBData;

			switch (msgCBData.GiftResCode) {
			case 0:
				{
					// On success the log id is stored first, because CheckRewardGetHeroine and
					// ShowNewHeroPopup read it later.
					m_HiredLogID = msgCBData.HiredLogID;

					// Hero gifts get no flying effect; they end in the new-hero popup once the
					// territory hero list has been reloaded.
					if (!m_UserMessageData.HasHeroGift ()) {
						ShowGiftEffect ();
					}
					CheckRewardGetHeroine ();
					// Redraws so the Gift button reflects the updated gift state.
					SetUpdateUIData ();


					if (m_UserMessageData.HasHeroGift ()) {
						GL.Inst.HttpNetMgr.TerritoryHeroList (TerritoryHeroListCallBack);
					} else
						GL.Inst.HideLoadingPopup ();
				}
				break;
			case 1:
            case 2:
				GL.Inst.HideLoadingPopup ();

				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, 
					GLEnum.MessageStringType.InvalidTargetMessage);
				break;
			case 3:	// Shrine일때 게잍발송 불가
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, 
					GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack);
				break;
			case 4:	// 이미 얻음
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, 
                    GLEnum.MessageStringType.DuplicateHeroMessage);
				break;
			case 5:	// Shrine일때 Item등은 발송 불가
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, 
					GLEnum.MessageStringType.CantShrineRecevedPostMessage);
				break;
			case 6:
				// The storage-full message is shown only when the territory has item storage;
				// otherwise the alert says there is no storage.
				if (DM.Inst.UserInfoData.CurrTerritoryData.IsExistItemStorage ()) {
					GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, 
						GLEnum.MessageStringType.ItemTransFailStorageFull);
				} else {
					GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, 
						GLEnum.MessageStringType.ItemTransFailNotExistStorage);
				}
				break;
			case 7:	// 영주 임무 중이거나 결혼 상태라서 영웅 배치 자리가 없을때
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
                    GLEnum.MessageStringType.HireHeroFailInMessage);
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup ();

				break;
			}
		}
	}

	private void TerritoryHeroListCallBack(CommonCBData cbData) { 
		if (GL.Inst.CheckNTCommonCBData (cbData)) {
			GL.Inst.HideLoadingPopup ();

			// The hero is looked up after the list reload. A hero that was not yet collected is
			// added to the collection first and then shown with isNew set to true.
			int heroID = m_UserMessageData.MessageHeroID ();
			HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData (heroID);
			if (heroUnitData != null) {
				if (heroUnitData.IsCollected) {
					ShowNewHeroPopup (heroUnitData, false);
				} else {
					DM.Inst.AddCollectedHero (heroID);
					ShowNewHeroPopup (heroUnitData, true);
				}
			}
		}
	}

	private void InvalidShrineAlertCallBack(bool ok)
	{
		// Rechecked when the alert closes, so the territory is changed only if the player is still
		// in a shrine.
		if (m_UserInfoData.CurrTerritoryData.IsShrine) {
			GL.Inst.RequestSetCurrentTerritory (m_UserInfoData.PrimaryTerritoryID);
		}
	}

	private void HeroSellConfirmCallBack(bool isOK)
	{
		// A cancel leaves the gift unclaimed and sends no request.
		if (!isOK)
			return;

		GL.Inst.ShowLoadingPopup ();

		GL.Inst.HttpNetMgr.MessageGiftResell (m_UserMessageData.MessageID, (int)m_UserMessageData.MessageKeepFlag, MessageGiftResellCallBack);
	}

	private void MessageGiftResellCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData (cbData)) {

			GL.Inst.HideLoadingPopup ();

			MessageGiftResellCBData resellCBData = cbData as MessageGiftResellCBData;

			switch (resellCBData.ResellResCode) {
			case 0:
				// The diamond effect is placed at the Gift button, and ResellFailCallBack(true)
				// then marks the gift as received on success as well.
				Vector3 toPos = m_GiftButtonObj.transform.position;
				GL.Inst.ShowRewardEffect (toPos, GLEnum.QuestRewardType.Diamond, m_UserMessageData.GetDiaFromSellHeroGift ());
				ResellFailCallBack (true);
				break;
			case 1:
				// Resell - fail : no target(8)
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.HeroResellTitle, 
					GLEnum.MessageStringType.HeroResellFailNoTarget, ResellFailCallBack);
				break;
			case 2:
				// Resell - fail : already resold(9)
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.HeroResellTitle, 
					GLEnum.MessageStringType.HeroResellFailAlready, ResellFailCallBack);
				break;
			// An already-hired result also reloads the territory hero list after the alert is
			// closed.
			case 3:
				// Resell - fail : already hired(10)
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.HeroResellTitle, 
					GLEnum.MessageStringType.HeroResellFailUnhireHero, ResellFailAndHeroListRefreshCallBack);
				break;
			}
		}
	}
		
	/// <summary>
	/// Marks the gift as received so that the redraw hides the Gift button; used for success and
	/// for result codes 1 and 2.
	/// </summary>
	private void ResellFailCallBack(bool ok)
	{
		m_UserMessageData.SetGiftReceived ();
		SetUpdateUIData ();
	}

	private void ResellFailAndHeroListRefreshCallBack(bool ok)
	{
		GL.Inst.ShowLoadingPopup ();

		// The reload only refreshes hero data; its callback just hides the loading popup.
		GL.Inst.HttpNetMgr.TerritoryHeroList (TerritoryHeroListResellCallBack);
	}

	private void TerritoryHeroListResellCallBack(CommonCBData cbData) {
		if (GL.Inst.CheckNTCommonCBData (cbData)) {
			GL.Inst.HideLoadingPopup ();
		}
	}

	/// <summary>
	/// A newly collected hero of grade 5 or above, off the flagged platform, tries the share call
	/// first, and the temple popup opens only if that call returns false. All other cases open the
	/// popup directly with the current territory.
	/// </summary>
	private void ShowNewHeroPopup(HeroUnitData heroInitData, bool isNew)
	{
		if (!GL.Inst.IsKakao && isNew && heroInitData.Grade >=5) // 5성 이상 히로인 영입 시에만 페이스북 등록
        {
            if (!DM.Inst.FacebookShare(GLEnum.FacebookShareType.HireHero, heroInitData, m_HiredLogID))
            {
                TempleNewHeroPopup templePanel = GL.Inst.PopupMgr.ShowPopup<TempleNewHeroPopup>();
                templePanel.m_HeroUnitData = heroInitData;
                templePanel.m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
            }
		} 
		else
        {
			TempleNewHeroPopup templePanel = GL.Inst.PopupMgr.ShowPopup<TempleNewHeroPopup>();
			templePanel.m_HeroUnitData = heroInitData;
			templePanel.m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
		}
	}
}
