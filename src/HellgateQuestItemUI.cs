/*
 * Shows one quest row: a loaded profile sub-UI, a description, up to five reward icons laid out
 * left to right, and five state buttons whose visibility follows the quest's status flags. Button
 * clicks and profile callbacks drive a server flow: accept goes through an optional confirm and a
 * visual-novel check to an order request, and reward goes through an optional diamond confirm to
 * an end request. A successful end plays staggered reward effects, then refreshes the quest list
 * after a delay and either reloads the territory hero list or runs the main-quest share check.
 * Reward icons are active clones of an inactive template under the same parent and with the same
 * name; they are rebuilt on enable and when new data arrives while the row is active. m_HiredLogID
 * carries the end response's log ID into the delayed heroine share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/QuestListPopup/HellgateQuestItemUI")]
public class HellgateQuestItemUI : PopupCommonItemUIBase {

	/// <summary>
	/// Length of each icon's reward effect, and the base wait before the quest list is requested
	/// again after a reward.
	/// </summary>
	private const float REWARD_EFFECT_DURATION = 0.5f;
	/// <summary>
	/// Stagger step between icons: icon i starts its effect i × 0.1 s after the first.
	/// </summary>
	private const float DELAY_REWARD_EFFECT_DURATION = 0.1f;
	/// <summary>
	/// Only main-quest categories with an ID below this value trigger the chapter share.
	/// </summary>
	private const int MAX_SHARE_MISSION_CATEGORY = 3;

	public HellgateInfoPopupContentsUI m_ContentsUI;
	public UserQuestData m_UserQuestData;
	private GameObject m_QuestProfileParentObj;
	private GameObject m_QuestProfileUIObj;
	private GameObject m_DescUIObj;
	private GameObject m_DescLabelObj;
	private GameObject m_RewardUIObj;
	private GameObject m_RewardItemSrcObj;
	private GameObject m_RewardMessageLabelObj;
	private GameObject m_AcceptBtnObj;
	private GameObject m_AcceptBtnLabelObj;
	private GameObject m_ProgressBtnObj;
	private GameObject m_ProgressBtnLabelObj;
	private GameObject m_InvalidBtnObj;
	private GameObject m_InvalidBtnLabelObj;
	private GameObject m_RewardBtnObj;
	private GameObject m_RewardBtnLabelObj;
	private GameObject m_RewardedBtnObj;
	private GameObject m_RewardedBtnLabelObj;

	private UILabel m_DescLabel;
	private UILabel m_RewardMessageLabel;
	private UILabel m_AcceptBtnLabel;
	private UILabel m_ProgressBtnLabel;
	private UILabel m_InvalidBtnLabel;
	private UILabel m_RewardBtnLabel;
	private UILabel m_RewardedBtnLabel;

	private PopupCommonQuestProfileUI m_QuestProfileUI;
	private List<QuestRewardItemUI> m_RewardItemUIList;
	/// <summary>
	/// Log ID from the last successful end response, passed to the heroine share; stays 0 until
	/// then.
	/// </summary>
	private long m_HiredLogID;

	//------------------------------------------------------------------
	public void UpdateItemUI<T> (T questData)
	{
		m_UserQuestData = questData as UserQuestData;
		UpdateUIData();
		m_QuestProfileUI.UpdateProfileUI();
		if (gameObject.activeSelf)
		{
			UpdateRewardItemData();
		}
	}
	//------------------------------------------------------------------
	void OnEnable()
	{
		// Rebuilds the icons each time the row becomes active so they match the current
		// m_UserQuestData.
		UpdateRewardItemData();
	}
	//------------------------------------------------------------------
	public void UpdateItemUIState()
	{
		// Refreshes buttons, description and profile state but leaves the reward icons as they
		// are.
		UpdateUIData();
		m_QuestProfileUI.UpdateProfileUIState();
	}
	//------------------------------------------------------------------
	override protected void Awake()
	{
		base.Awake();

		// The list must exist before SetUIData builds the icons; m_UserQuestData must also be
		// assigned before Awake, since InitScripts and SetUIData read it.
		m_RewardItemUIList = new List<QuestRewardItemUI>();
		m_HiredLogID = 0L;

		InitScripts();
		SetUIData();		
	}
	//------------------------------------------------------------------
	override protected void FindGameObject()
	{
		base.FindGameObject();

		m_QuestProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		// The shared quest profile UI is loaded as a child of the ProfileUI anchor.
		m_QuestProfileUIObj = GL.Inst.LoadCommonQuestProfileUI(m_QuestProfileParentObj);

		m_DescUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
		m_DescLabelObj = m_DescUIObj.transform.Find("LabelOffset/DescLabel").gameObject;
		m_RewardUIObj = m_DescUIObj.transform.Find("RewardUI").gameObject;
		m_RewardItemSrcObj = m_RewardUIObj.transform.Find("RewardItemSrc").gameObject;
		m_RewardMessageLabelObj = m_RewardUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_AcceptBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Accept").gameObject;
		m_AcceptBtnLabelObj = m_AcceptBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ProgressBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Progress").gameObject;
		m_ProgressBtnLabelObj = m_ProgressBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_InvalidBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Invalid").gameObject;
		m_InvalidBtnLabelObj = m_InvalidBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_RewardBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Reward").gameObject;
		m_RewardBtnLabelObj = m_RewardBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_RewardedBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Rewarded").gameObject;
		m_RewardedBtnLabelObj = m_RewardedBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
		m_RewardMessageLabel = m_RewardMessageLabelObj.GetComponent<UILabel>();
		m_AcceptBtnLabel = m_AcceptBtnLabelObj.GetComponent<UILabel>();
		m_ProgressBtnLabel = m_ProgressBtnLabelObj.GetComponent<UILabel>();
		m_InvalidBtnLabel = m_InvalidBtnLabelObj.GetComponent<UILabel>();
		m_RewardBtnLabel = m_RewardBtnLabelObj.GetComponent<UILabel>();
		m_RewardedBtnLabel = m_RewardedBtnLabelObj.GetComponent<UILabel>();

		// The template stays inactive; this is what lets UpdateRewardItemData tell the active
		// clones apart from it.
		m_RewardMessageLabelObj.SetActive(false);
		m_RewardItemSrcObj.SetActive(false);
	}
	//------------------------------------------------------------------
	private void InitScripts()
	{
		// The object is kept inactive while the component is added, so Unity delays that
		// component's Awake until the data and callbacks below are set.
		m_QuestProfileUIObj.SetActive(false);
		m_QuestProfileUI = m_QuestProfileUIObj.AddComponent<PopupCommonQuestProfileUI>();
		m_QuestProfileUI.m_UserQuestData = m_UserQuestData;
		m_QuestProfileUI.m_ProfileEndingCallBack = OnQuestProfileEnding;
		m_QuestProfileUI.m_ProfileClickCallBack = m_QuestProfileUI.ShowProfilePopup;
		// When the profile's progress timer ends, the buttons and description are refreshed for
		// the new state.
		m_QuestProfileUI.m_ProgressTimerEndCallBack = UpdateUIData;
		m_QuestProfileUIObj.SetActive(true);

		GL.Inst.InstallButtonEvent(m_AcceptBtnObj, this, "OnAcceptBtnClick");
		GL.Inst.InstallButtonEvent(m_ProgressBtnObj, this, "OnProgressBtnClick");
		// The invalid button shares the progress handler, so it also opens the profile popup.
		GL.Inst.InstallButtonEvent(m_InvalidBtnObj, this, "OnProgressBtnClick");
		GL.Inst.InstallButtonEvent(m_RewardBtnObj, this, "OnRewardBtnClick");
	}
	//------------------------------------------------------------------
	private void SetUIData()
	{
		m_AcceptBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Accept);
		m_ProgressBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Progress);
		m_InvalidBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Invalid);
		m_RewardBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Reward);
		m_RewardedBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Rewarded);

		UpdateUIData();

		SetRewardItemData();
	}
	//------------------------------------------------------------------
	private void UpdateUIData()
	{
		// Keeps the profile UI pointed at the current quest; each button's visibility then follows
		// its own status flag independently.
		m_QuestProfileUI.m_UserQuestData = m_UserQuestData;
		m_AcceptBtnObj.SetActive(m_UserQuestData.IsNew);
		m_ProgressBtnObj.SetActive(m_UserQuestData.IsOrdered);
		m_InvalidBtnObj.SetActive(m_UserQuestData.IsInvalid);
		m_RewardBtnObj.SetActive(m_UserQuestData.IsReward);
		m_RewardedBtnObj.SetActive(m_UserQuestData.IsFinish);

		m_DescLabel.text = StringUtil.GetQuestEndConditionString(m_UserQuestData);
	}
	//------------------------------------------------------------------
	private void UpdateRewardItemData()
	{
		// Clears the list first, then destroys every active sibling that carries the template's
		// name. The inactive template itself survives, and Unity's deferred Destroy lets the loop
		// keep enumerating the children.
		m_RewardItemUIList.Clear();
		GameObject rewardItemObj = null;
		foreach (Transform child in m_RewardItemSrcObj.transform.parent)
		{
			rewardItemObj = child.gameObject;
			if (rewardItemObj.activeSelf && child.name == m_RewardItemSrcObj.name)
			{
				Destroy(rewardItemObj);
			}
		}

		SetRewardItemData();
	}
	//------------------------------------------------------------------
	private void SetRewardItemData()
	{
		List<MissionRewardData> missionRewardDataList = m_UserQuestData.MissionData.GetRewardDataList();
		m_RewardMessageLabelObj.SetActive(false);
		// With no rewards, the no-reward message is shown and no icons are built.
		if (missionRewardDataList.Count == 0)
		{
			m_RewardMessageLabelObj.SetActive(true);
			m_RewardMessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.QuestNoRewardMessage);
			return;
		}

		// 길드가 파산하면 길트머천트 퀘스트 보상보정 적용
		foreach (MissionRewardData missionRewardData in missionRewardDataList)
		{
			// In the non-bankrupt case every reward's correction is reset to 0; when bankrupt,
			// only daily merchant rewards with a positive count get the rate, and other rewards
			// are left unchanged.
			if (DM.Inst.GuildData.IsMyGuildBankruptcy)
			{
				if (m_UserQuestData.QuestData.QuestType == GLEnum.QuestType.Daily &&
					m_UserQuestData.QuestData.DailyQuestType == GLEnum.DailyQuestType.Merchant && missionRewardData.RewardCount > 0L)
				{
					missionRewardData.FixRewardValue = DM.Inst.ManageData.BkcyGuildMerchantQuestRewardIncRate;
				}
			}
			else
			{
				missionRewardData.FixRewardValue = 0f;
			}
		}

		GameObject rewardItemObj = null;
		QuestRewardItemUI rewardItemUI = null;
		int rewardItemCount = 0;
		Vector3 offsetPos = Vector3.zero;
		foreach (MissionRewardData missionRewardData in missionRewardDataList)
		{
			// The check runs before each clone, so at most five icons are built even if the
			// mission lists more rewards.
			if (rewardItemCount > 4) break;

			rewardItemObj = (GameObject)Instantiate(m_RewardItemSrcObj);
			rewardItemObj.name = m_RewardItemSrcObj.name;
			rewardItemObj.transform.parent = m_RewardItemSrcObj.transform.parent;
			rewardItemObj.transform.localScale = m_RewardItemSrcObj.transform.localScale;
			
			// Each clone starts at the template's position; the layout loop below then moves it to
			// its final place.
			offsetPos = m_RewardItemSrcObj.transform.localPosition;
			rewardItemObj.transform.localPosition = offsetPos;
			
			rewardItemUI = rewardItemObj.AddComponent<QuestRewardItemUI>();
			rewardItemUI.m_RewardData = missionRewardData;

			rewardItemObj.SetActive(true);

			m_RewardItemUIList.Add(rewardItemUI);
			rewardItemCount++;
		}

		// Lays out the icons left to right from the template position, advancing x by each icon's
		// own width: for example, widths 80 and 60 give x0, x0+80 and x0+140.
		Vector3 prevOffsetPos = m_RewardItemSrcObj.transform.localPosition;
		foreach (QuestRewardItemUI rewardUI in m_RewardItemUIList)
		{
			rewardUI.gameObject.transform.localPosition = prevOffsetPos;
			prevOffsetPos.x += rewardUI.RewardWidth;
		}
	}
	//------------------------------------------------------------------
	private void ShowRewardEffect()
	{
		QuestRewardItemUI rewardItemUI = null;
		// With three icons, the effects start at 0, 0.1 and 0.2 s, and each lasts 0.5 s.
		for (int i = 0, icount = m_RewardItemUIList.Count; i < icount; i++)
		{
			rewardItemUI = m_RewardItemUIList[i];
			rewardItemUI.ShowRewardEffect(REWARD_EFFECT_DURATION, DELAY_REWARD_EFFECT_DURATION * i);
		}
	}
	//------------------------------------------------------------------
	private void OnAcceptBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Only quests ending on CallHellArmUnit ask for confirmation first; a cancel stops the
		// flow, and every other quest goes straight on.
		if (m_UserQuestData.MissionData.HasEndCondition(GLEnum.QuestEndType.CallHellArmUnit))
		{
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.QuestCallHellArmUnitTitle, GLEnum.MessageStringType.QuestCallHellArmUnitConfirm,
				(bool ok) =>
				{
					if (!ok) return;

					CheckVisualNovel();
				});
		}
		else
		{
			CheckVisualNovel();
		}


	}
	//------------------------------------------------------------------
	private void OnProgressBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The profile popup reports its result to OnQuestProfileEnding, which picks the next step.
		m_QuestProfileUI.ShowProfilePopup(m_UserQuestData, OnQuestProfileEnding);
	}
	//------------------------------------------------------------------
	private void OnRewardBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		ConfirmQuestProgressEnd();
	}
	//------------------------------------------------------------------
	private void OnQuestProfileEnding(UserQuestData questData, GLEnum.QuestProgressType progressType)
	{
		// Progress types other than these three are ignored.
		switch (progressType)
		{
			case GLEnum.QuestProgressType.Ordered:
				CheckVisualNovel();
				break;
			case GLEnum.QuestProgressType.Reward:
				ConfirmQuestProgressEnd();
				break;
			case GLEnum.QuestProgressType.Again:
				// 다시보기
				AgainVisualNovel();
				break;
		}
	}
	//------------------------------------------------------------------
	private void AgainVisualNovel()
	{
		// Replay launches the scene only when the log list reports the scene as finished;
		// otherwise the loading popup just closes.
		if (m_UserQuestData.MissionData.HasVisualNovel)
		{
			// Without a visual novel, nothing happens and no loading popup is shown.
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.VisualNovelLogList(m_UserQuestData.MissionData.VisualNovelID, AgainVisualNovelLogListCallBack);
		}
	}
	//------------------------------------------------------------------
	private void AgainVisualNovelLogListCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			if (DM.Inst.VNDataMgr.HasCurrVisualNovelLogEnd())
			{
				DM.Inst.VNDataMgr.SetCurrVisualNovel(m_UserQuestData.MissionData.VisualNovelID, m_UserQuestData, GL.Inst.SceneMgr.CurrSceneType);
				GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.VisualNovelScene, false);
			}
			else
			{
				GL.Inst.HideLoadingPopup();
			}
		}
	}
	//------------------------------------------------------------------
	private void CheckVisualNovel()
	{
		// Unlike a replay, this plays the scene only when the log shows it unfinished; an already
		// finished scene goes straight to the order request.
		if (m_UserQuestData.MissionData.HasVisualNovel)
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.VisualNovelLogList(m_UserQuestData.MissionData.VisualNovelID, VisualNovelLogListCallBack);
		}
		else
		{
			RequestQuestProgressOrder();
		}
	}
	//------------------------------------------------------------------
	protected virtual void RequestQuestProgressOrder()
	{
		// Virtual, so a subclass can send a different order request while keeping this callback
		// flow.
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ShrineQuestProgressOrder(m_UserQuestData.OrderedID, ShrineQuestProgressOrderCallBack);
	}
	//------------------------------------------------------------------
	private void ConfirmQuestProgressEnd()
	{
		// When the reward consumes diamonds, the confirm popup passes the user's answer into
		// RequestQuestProgressEnd; otherwise the request is sent as if confirmed.
		if (m_UserQuestData.MissionData.HasConsumeDiamonReward())
		{
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.QuestRewardDiaConfirmTitle, GLEnum.MessageStringType.QuestRewardDiaConfirmMessage, RequestQuestProgressEnd);
		}
		else
		{
			RequestQuestProgressEnd(true);
		}
	}
	//------------------------------------------------------------------
	protected virtual void RequestQuestProgressEnd(bool ok)
	{
		// A declined confirm sends nothing.
		if (ok)
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.ShrineQuestProgressEnd(m_UserQuestData.OrderedID, ShrineQuestProgressEndCallBack);
		}
	}
	//------------------------------------------------------------------
	private void VisualNovelLogListCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			if (DM.Inst.VNDataMgr.HasCurrVisualNovelLogEnd())
			{
				RequestQuestProgressOrder();
			}
			else
			{
				DM.Inst.VNDataMgr.SetCurrVisualNovel(m_UserQuestData.MissionData.VisualNovelID, m_UserQuestData, GL.Inst.SceneMgr.CurrSceneType);
				GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.VisualNovelScene, false);
			}
		}
	}
	//------------------------------------------------------------------
	protected void ShrineQuestProgressOrderCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			ShrineQuestProgressOrderCBData shrineCBData = cbData as ShrineQuestProgressOrderCBData;
			// Code 0 hides the loading popup and, for CallHellArmUnit quests, refreshes the
			// kingdom action data; it does not request the quest list. Code 1 alerts and then
			// leaves the shrine territory, and code 2 alerts and then reloads the quest list.
			switch (shrineCBData.QuestResCode)
			{
				case 0:
					GL.Inst.HideLoadingPopup();
					if (m_UserQuestData.MissionData.HasEndCondition(GLEnum.QuestEndType.CallHellArmUnit))
					{
						DM.Inst.UserInfoData.KingdomActionDataUpdate();
					}
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
										   GLEnum.MessageStringType.InvalidTargetMessage,
										   InvalidShrineAlertCallBack);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
										   GLEnum.MessageStringType.InvalidTargetMessage,
										   RequestQuestList);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}
	//------------------------------------------------------------------
	protected void ShrineQuestProgressEndCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			// The loading popup is hidden before the switch, whatever the result code is.
			GL.Inst.HideLoadingPopup();

			ShrineQuestProgressEndCBData shrineCBData = cbData as ShrineQuestProgressEndCBData;
			switch (shrineCBData.QuestResCode)
			{
				case 0:
					m_HiredLogID = shrineCBData.HiredLogID;
					ShowRewardEffect();
					CheckQuestRewardGetHeroine();
					// The wait before the list refresh covers the staggered effects: three icons
					// give 0.5 + 0.1 × 3 = 0.8 s.
					float requestDelayTime = REWARD_EFFECT_DURATION;
					if (m_RewardItemUIList.Count > 0)
					{
						requestDelayTime += (DELAY_REWARD_EFFECT_DURATION * m_RewardItemUIList.Count);
					}
					StartCoroutine(DelayRequestQuestList(requestDelayTime));
					break;
				case 2:
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
										   GLEnum.MessageStringType.InvalidTargetMessage,
										   RequestQuestList);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
										   GLEnum.MessageStringType.InvalidTargetMessage,
										   InvalidShrineAlertCallBack);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
										   GLEnum.MessageStringType.DuplicateHeroMessage,
										   RequestQuestList);
					break;
				case 5:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
										   GLEnum.MessageStringType.CantShrineRecevedPostMessage,
										   RequestQuestList);
					break;
				case 6:
					// The storage-full message is shown only when the territory has an item
					// storage; otherwise the message for a missing storage is shown.
					if (DM.Inst.UserInfoData.CurrTerritoryData.IsExistItemStorage())
					{
						GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
							                   GLEnum.MessageStringType.ItemTransFailStorageFull,
							                   RequestQuestList);
					}
					else
					{
						GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
											   GLEnum.MessageStringType.ItemTransFailNotExistStorage,
											   RequestQuestList);
					}
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}
	//------------------------------------------------------------------
	private void CheckQuestRewardGetHeroine()
	{
		if (GL.Inst.IsKakao) return;

		// The share coroutine waits for the staggered effects before it checks the rewards.
		StartCoroutine(QuestRewardGetHeroine());
	}
	//------------------------------------------------------------------
	private void InvalidShrineAlertCallBack(bool ok)
	{
		// The ok value is ignored; the only effect is moving back to the primary territory when
		// the current territory is a shrine.
		if (DM.Inst.UserInfoData.CurrTerritoryData.IsShrine)
		{
			GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
		}
	}
	//------------------------------------------------------------------
	private IEnumerator QuestRewardGetHeroine()
	{
		List<MissionRewardData> missionRewardDataList = m_UserQuestData.MissionData.GetRewardDataList();
		// The wait uses the full reward list, not the capped icon count: three rewards give 0.3 s.
		yield return new WaitForSeconds(DELAY_REWARD_EFFECT_DURATION * missionRewardDataList.Count);

		foreach (MissionRewardData missionRewardData in missionRewardDataList)
		{
			switch (missionRewardData.RewardType)
			{
				case GLEnum.QuestRewardType.TakeHeroCard:
				case GLEnum.QuestRewardType.ExchangeHeroCard:
					HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(missionRewardData.RewardTarget);
					// Only hero-card rewards whose hero has an NPC or Unique coming section
					// trigger the share.
					if (heroUnitData.HasComingSection(GLEnum.HeroSectionType.NPC) ||
						heroUnitData.HasComingSection(GLEnum.HeroSectionType.Unique))
					{
						DM.Inst.FacebookShare(GLEnum.FacebookShareType.GetHeroine, heroUnitData, m_HiredLogID);
					}
					break;
				default:
					break;
			}
		}
	}
	//------------------------------------------------------------------
	private void QuestCompleteCheck()
	{
		// 퀘스트 정보 공유하기 체크
		if (m_UserQuestData.QuestData.QuestType != GLEnum.QuestType.Main) return;

		// Runs only for main quests; the share fires when the category's mission count is non-zero
		// and equals its replay count, the category ID is below 3, and the config reports the
		// chapter as updated. For example, category 1 with 5 missions and 5 replays shares. The
		// chapter is recorded before sharing.
		VisualNovelCategoryData missionCategoryData = DM.Inst.VNDataMgr.GetLastMainQuestCategoryData(DM.Inst.UserInfoData.GetLastMainMissionID());
		List<VisualNovelReplayData.ReplayData> replayDataList = DM.Inst.VNDataMgr.VisualNovelReplayDataList(
			missionCategoryData, DM.Inst.UserInfoData.GetUserQuestReplayList());

		int curMissionCount = DM.Inst.VNDataMgr.GetCategoryCount(missionCategoryData.CategoryID);
		int replayCount = replayDataList.Count;
		int shareMissionCategory = missionCategoryData.CategoryID;

		if (curMissionCount != 0 && curMissionCount == replayCount &&
			shareMissionCategory < MAX_SHARE_MISSION_CATEGORY &&
			DM.Inst.ConfigData.IsCurMainQuestChapterUpdated(missionCategoryData.CategoryID))
		{
			DM.Inst.ConfigData.CurMainQuestChapter = missionCategoryData.CategoryID;
			DM.Inst.FacebookShare(GLEnum.FacebookShareType.MainQuest, null, shareMissionCategory);
		}
	}

	//------------------------------------------------------------------
	private IEnumerator DelayRequestQuestList(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		// The delayed refresh always calls RequestQuestList as confirmed.
		RequestQuestList(true);
	}
	//------------------------------------------------------------------
	protected virtual void RequestQuestList(bool ok)
	{
		// The ok value is ignored, so this method also works directly as an alert callback.
		GL.Inst.HttpNetMgr.ShrineQuestList(QuestListCallBack);
	}
	//------------------------------------------------------------------
	protected void QuestListCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			// Quests with hero rewards reload the territory hero list, whose callback hides the
			// loading popup; the share check therefore runs only for quests without hero rewards.
			if (m_UserQuestData.MissionData != null &&
				m_UserQuestData.MissionData.HasHeroReward())
			{
				GL.Inst.HttpNetMgr.TerritoryHeroList(TerritoryHeroListCallBack);
			}
			else
			{
				GL.Inst.HideLoadingPopup();
				QuestCompleteCheck();
			}
		}
	}
	//------------------------------------------------------------------
	private void TerritoryHeroListCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
		}
	}
	//------------------------------------------------------------------
	public int CompareTo(QuestListItemUI other)
	{
		// Ordering comes entirely from the quest data's own comparison.
		return m_UserQuestData.CompareTo(other.m_UserQuestData);
	}
}
