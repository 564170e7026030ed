/*
 * A recyclable row in the hero action popup for one hero stationed outside its home territory,
 * either dispatched to another land or exploring a shrine. It shows the hero's profile, the land's
 * owner/lord and address, corps stats and HP, and at most one action button. Awake reads the hero
 * and land from m_ExternalHeroData, builds a dispatch-back request, wires the buttons and fills
 * the labels. UpdateItemUI swaps in new data and repeats the request and label steps. Every
 * refresh ends in SetTimer, which starts or stops the exploration countdown and then picks the
 * visible button; button handlers open popups whose callbacks call the server and react to result
 * codes.
 */
using static GLEnum;
using UnityEngine;

[AddComponentMenu("Project/Popup/HeroActionPopup/HeroActionDispatchItemUI")]
public class HeroActionDispatchItemUI : PopupCommonItemUIBase, IRecyclerView
{
	/// <summary>
	/// Display cap for the attack, armor and unit counts; UpdateUIData passes the same value as a
	/// literal.
	/// </summary>
	private const long COUNT_MAX_PROP = 999999999L;

	/// <summary>
	/// Display cap for the current and maximum HP numbers in the HP label.
	/// </summary>
	private const long COUNT_MAX_HP = 999999L;

	/// <summary>
	/// Seconds between countdown refreshes, so the time label updates four times a second while an
	/// exploration runs.
	/// </summary>
	private const float TIMELABEL_UPDATE_INTERVAL = 0.25f;

	/// <summary>
	/// Cleared after every shrine member delete response that passes the common check.
	/// </summary>
	public HeroActionPopupContentsUI m_ContentsUI;

	public TerritoryData m_TerritoryData;

	public ExternalHeroData m_ExternalHeroData;

	public HeroShrineExpData m_HeroShrineExpData;

	public DispatchHeroData m_DispatchHeroData;

	/// <summary>
	/// Chooses the dispatch button text, which nickname the profile shows, the owner-versus-lord
	/// title, and whether the dispatch button opens a recall confirm or the action popup.
	/// </summary>
	public bool m_IsMine;

	private GameObject m_HeroProfileParentObj;

	private GameObject m_HeroProfileUIObj;

	private GameObject m_DescriptionUIObj;

	private GameObject m_TerritoryTitleLabelObj;

	private GameObject m_TerritoryTextLabelObj;

	private GameObject m_LordTitleLabelObj;

	private GameObject m_LordTextLabelObj;

	private GameObject m_AddrTitleLabelObj;

	private GameObject m_AddrTextLabelObj;

	private GameObject m_PropertiesUIObj;

	private GameObject m_AttackCountLabelObj;

	private GameObject m_ArmorCountLabelObj;

	private GameObject m_ArmUnitCountLabelObj;

	private GameObject m_HPCountLabelObj;

	private GameObject m_HPProgressObj;

	private GameObject m_DispatchingBtnObj;

	private GameObject m_DispatchingBtnLabelObj;

	private GameObject m_ReturnExploreBtnObj;

	private GameObject m_ReturnExploreBtnLabelObj;

	private GameObject m_ExploreProgressBtnObj;

	private GameObject m_ExploreProgressBtnLabelObj;

	private GameObject m_ExploreProgressBtnTimeLabelObj;

	private UILabel m_TerritoryTitleLabel;

	private UILabel m_TerritoryTextLabel;

	private UILabel m_LordTitleLabel;

	private UILabel m_LordTextLabel;

	private UILabel m_AddrTitleLabel;

	private UILabel m_AddrTextLabel;

	private UILabel m_AttackCountLabel;

	private UILabel m_ArmorCountLabel;

	private UILabel m_ArmUnitCountLabel;

	private UILabel m_HPCountLabel;

	private UISlider m_HPProgress;

	private UILabel m_DispatchingBtnLabel;

	private UILabel m_ReturnExploreBtnLabel;

	private UILabel m_ExploreProgressBtnLabel;

	private UILabel m_ExploreProgressBtnTimeLabel;

	private PopupCommonHeroProfileUI m_HeroProfileUI;

	private TerritoryHeroData m_HeroUnitData;

	private KingdomData.NeighborLandData m_LandData;

	/// <summary>
	/// Request sent by a confirmed recall; it is rebuilt whenever the row's data is reset.
	/// </summary>
	private KingdomActionData.ReqData m_ActionReqData;

	private KingdomActionData m_ActionData;

	/// <summary>
	/// Exists only while a shrine exploration is counting down; SetTimer creates and destroys it.
	/// </summary>
	private SimpleTimer m_Timer;

	public void UpdateItemUI<T>(T heroData)
	{
		// The as-casts yield null for other types: if heroData is not an ExternalHeroData, the
		// next lines throw. Each subtype field stays null unless the data is that subtype.
		m_ExternalHeroData = heroData as ExternalHeroData;
		m_DispatchHeroData = m_ExternalHeroData as DispatchHeroData;
		m_HeroShrineExpData = m_ExternalHeroData as HeroShrineExpData;
		m_HeroUnitData = m_ExternalHeroData.TerritoryHeroData;
		m_LandData = m_ExternalHeroData.DispatchLandData;
		// With no hero, the data fields are still replaced, but the request, profile and labels
		// keep their previous contents.
		if (m_HeroUnitData != null)
		{
			if (m_HeroProfileUI != null)
			{
				m_HeroProfileUI.UpdateUI(m_HeroUnitData);
			}
			ResetActionReqData();
			UpdateUIData();
		}
	}

	public void UpdateItemInPanel(bool inPanel)
	{
		m_HeroProfileParentObj.SetActive(inPanel);
		m_DescriptionUIObj.SetActive(inPanel);
		m_PropertiesUIObj.SetActive(inPanel);
	}

	protected override void Awake()
	{
		base.Awake();
		// m_ExternalHeroData must be assigned before Awake runs, because it is dereferenced here
		// without a null check.
		m_HeroUnitData = m_ExternalHeroData.TerritoryHeroData;
		m_LandData = m_ExternalHeroData.DispatchLandData;
		m_ActionData = DM.Inst.UserInfoData.KingdomActionData;
		// The request is built before InitScripts and SetUIData, and it reads m_TerritoryData for
		// corps heroes, so that field must also be set by now.
		ResetActionReqData();
		InitScripts();
		SetUIData();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();
		// Every Find path must match the prefab hierarchy; a missing child makes Find return null
		// and the following .gameObject throw.
		m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		// The shared hero profile widget is instantiated under ProfileUI by the GL helper, and
		// InitScripts later attaches the profile script to it.
		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);
		m_DescriptionUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
		m_TerritoryTitleLabelObj = m_DescriptionUIObj.transform.Find("Territory/LabelOffset/TitleLabel").gameObject;
		m_TerritoryTextLabelObj = m_DescriptionUIObj.transform.Find("Territory/LabelOffset/TextLabel").gameObject;
		m_LordTitleLabelObj = m_DescriptionUIObj.transform.Find("Lord/LabelOffset/TitleLabel").gameObject;
		m_LordTextLabelObj = m_DescriptionUIObj.transform.Find("Lord/LabelOffset/TextLabel").gameObject;
		m_AddrTitleLabelObj = m_DescriptionUIObj.transform.Find("Addr/LabelOffset/TitleLabel").gameObject;
		m_AddrTextLabelObj = m_DescriptionUIObj.transform.Find("Addr/LabelOffset/TextLabel").gameObject;
		m_PropertiesUIObj = m_AnchorMOffsetObj.transform.Find("PropertiesUI").gameObject;
		m_AttackCountLabelObj = m_PropertiesUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
		m_ArmorCountLabelObj = m_PropertiesUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
		m_ArmUnitCountLabelObj = m_PropertiesUIObj.transform.Find("ArmUnit/LabelOffset/CountLabel").gameObject;
		m_HPCountLabelObj = m_PropertiesUIObj.transform.Find("HP/LabelOffset/CountLabel").gameObject;
		m_HPProgressObj = m_PropertiesUIObj.transform.Find("HP/ProgressBar").gameObject;
		m_DispatchingBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Dispatching").gameObject;
		m_DispatchingBtnLabelObj = m_DispatchingBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ReturnExploreBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/ReturnExplore").gameObject;
		m_ReturnExploreBtnLabelObj = m_ReturnExploreBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ExploreProgressBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Progress").gameObject;
		m_ExploreProgressBtnLabelObj = m_ExploreProgressBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ExploreProgressBtnTimeLabelObj = m_ExploreProgressBtnObj.transform.Find("LabelOffset/TimeLabel").gameObject;
		m_TerritoryTitleLabel = m_TerritoryTitleLabelObj.GetComponent<UILabel>();
		m_TerritoryTextLabel = m_TerritoryTextLabelObj.GetComponent<UILabel>();
		m_LordTitleLabel = m_LordTitleLabelObj.GetComponent<UILabel>();
		m_LordTextLabel = m_LordTextLabelObj.GetComponent<UILabel>();
		m_AddrTitleLabel = m_AddrTitleLabelObj.GetComponent<UILabel>();
		m_AddrTextLabel = m_AddrTextLabelObj.GetComponent<UILabel>();
		m_AttackCountLabel = m_AttackCountLabelObj.GetComponent<UILabel>();
		m_ArmorCountLabel = m_ArmorCountLabelObj.GetComponent<UILabel>();
		m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
		m_HPCountLabel = m_HPCountLabelObj.GetComponent<UILabel>();
		m_HPProgress = m_HPProgressObj.GetComponent<UISlider>();
		m_DispatchingBtnLabel = m_DispatchingBtnLabelObj.GetComponent<UILabel>();
		m_ReturnExploreBtnLabel = m_ReturnExploreBtnLabelObj.GetComponent<UILabel>();
		m_ExploreProgressBtnLabel = m_ExploreProgressBtnLabelObj.GetComponent<UILabel>();
		m_ExploreProgressBtnTimeLabel = m_ExploreProgressBtnTimeLabelObj.GetComponent<UILabel>();
	}

	private void ResetActionReqData()
	{
		// Before the old request is replaced, its collaborating-hero list is cleared.
		if (m_ActionReqData != null)
		{
			m_ActionReqData.ClearHeroCollaboHeroList();
		}
		m_ActionReqData = new KingdomActionData.ReqData();
		// The action type is always DispatchBack, even for other players' heroes, whose button
		// opens a different popup instead of sending this request.
		m_ActionReqData.ActionType = KingdomActionType.DispatchBack;
		// For a corps, every hero whose hired ID is listed for the corps is registered, e.g. a
		// corps of three heroes gives three entries. Otherwise only this row's hero is registered.
		if (m_DispatchHeroData != null && m_DispatchHeroData.IsCorps)
		{
			foreach (TerritoryHeroData item in m_TerritoryData.GetHeroData(m_TerritoryData.GetDispatchCorpsHiredIDList(m_DispatchHeroData.CorpsID)))
			{
				m_ActionReqData.RegisterCorpsHero(item);
			}
		}
		else
		{
			m_ActionReqData.RegisterCorpsHero(m_HeroUnitData);
		}
	}

	private void InitScripts()
	{
		m_HeroProfileUIObj.SetActive(false);
		m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		m_HeroProfileUI.m_TerritoryData = null;
		m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
		m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
		if (m_IsMine)
		{
			// Our own hero shows our nickname; a foreign hero shows the land owner's nickname.
			m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		}
		else
		{
			m_HeroProfileUI.m_UserNickName = m_LandData.UserNickName;
		}
		m_HeroProfileUI.m_ProfileClickCallBack = OnHeroProfileClick;
		m_HeroProfileUIObj.SetActive(true);
		// Handlers are bound by method name string, so renaming any On...Click method silently
		// breaks its button.
		GL.Inst.InstallButtonEvent(m_DispatchingBtnObj, this, "OnDispatchingBtnClick");
		GL.Inst.InstallButtonEvent(m_ReturnExploreBtnObj, this, "OnReturnExploreBtnClick");
		GL.Inst.InstallButtonEvent(m_ExploreProgressBtnObj, this, "OnExploreProgressBtnClick");
		GL.Inst.InstallButtonEvent(m_BGSpriteObj, this, "OnBGClick");
	}

	private void SetUIData()
	{
		// These button captions depend only on ownership, so they are set once here rather than on
		// every refresh.
		if (m_IsMine)
		{
			m_DispatchingBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.DispatchBack);
		}
		else
		{
			m_DispatchingBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.KingdomActionAction);
		}
		m_ReturnExploreBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.CancelExplore);
		m_ExploreProgressBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.HeroStateShrineExplore);
		UpdateUIData();
	}

	private void UpdateUIData()
	{
		string delimiterSimbol = StringUtil.GetDelimiterSimbol();
		// The first row's title reads "lord" for our own heroes and "owner" for others, followed
		// by the locale's delimiter symbol.
		string buttonString = GL.Inst.LocalStringMgr.GetButtonString((!m_IsMine) ? ButtonStringType.KingdomAddOwner : ButtonStringType.KingdomAddLord);
		m_TerritoryTitleLabel.text = buttonString + delimiterSimbol;
		m_TerritoryTextLabel.text = m_LandData.LandNameForUI;
		m_LordTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.KingdomLordName) + delimiterSimbol;
		m_LordTextLabel.text = m_LandData.UserNickName;
		m_AddrTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.KingdomAddr) + delimiterSimbol;
		m_AddrTextLabel.text = m_LandData.AddrString;
		m_AttackCountLabel.text = StringUtil.GetCountString(999999999L, m_HeroUnitData.GetCorpsAttackPoint());
		m_ArmorCountLabel.text = StringUtil.GetCountString(999999999L, m_HeroUnitData.GetCorpsArmorPoint());
		m_ArmUnitCountLabel.text = StringUtil.GetCountString(999999999L, m_HeroUnitData.GetCorpsUnitCount());
		long hitPoint = m_HeroUnitData.HitPoint;
		long maxHitPoint = m_HeroUnitData.HitPointMax;
		m_HPCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(999999L, hitPoint), StringUtil.GetCountString(999999L, maxHitPoint));
		// The slider takes the HP ratio; e.g. 300 of 1200 HP gives 0.25. The float division is not
		// guarded against a zero maximum.
		m_HPProgress.value = (float)hitPoint / (float)maxHitPoint;
		// Runs last so the timer and the visible button follow every data refresh.
		SetTimer();
	}

	private void SetTimer()
	{
		if (m_HeroShrineExpData != null)
		{
			System.TimeSpan remainTime = GL.Inst.TimeMgr.GetRemainTime(m_HeroShrineExpData.EndTime);
			// A timer is needed only while the status is Exploring and time remains; otherwise any
			// existing one is removed.
			if (m_HeroShrineExpData.ExplorationStatus == ExplorationStatus.Exploring && remainTime.TotalSeconds > 0.0)
			{
				// The null check keeps a second refresh from adding a second SimpleTimer to the
				// same object.
				if (m_Timer == null)
				{
					m_Timer = base.gameObject.AddComponent<SimpleTimer>();
					m_Timer.m_Interval = 0.25f;
					m_Timer.m_IgnoreTimeScale = false;
					m_Timer.m_CallBack = UpdateTimerUI;
				}
			}
			else if (m_Timer != null)
			{
				// DestroyImmediate removes the component at once, so nulling the field keeps later
				// SetTimer calls consistent.
				Object.DestroyImmediate(m_Timer);
				m_Timer = null;
			}
			// Both branches end by recomputing the buttons, because the exploration state may have
			// changed.
			UpdateButtonUI();
		}
		else
		{
			if (m_Timer != null)
			{
				Object.DestroyImmediate(m_Timer);
				m_Timer = null;
			}
			UpdateButtonUI();
		}
	}

	/// <summary>
	/// Timer callback: while the countdown runs it writes the remaining time. Once the time is up
	/// or the status changes, it calls SetTimer, which destroys the timer and switches buttons; the
	/// time label keeps its last text.
	/// </summary>
	private void UpdateTimerUI()
	{
		if (m_HeroShrineExpData != null)
		{
			System.TimeSpan remainTime = GL.Inst.TimeMgr.GetRemainTime(m_HeroShrineExpData.EndTime);
			if (m_HeroShrineExpData.ExplorationStatus == ExplorationStatus.Exploring && remainTime.TotalSeconds > 0.0)
			{
				m_ExploreProgressBtnTimeLabel.text = StringUtil.GetBuildTimeString(remainTime);
			}
			else
			{
				SetTimer();
			}
		}
	}

	private void UpdateButtonUI()
	{
		// Everything is hidden first so at most one button is visible afterwards, and none when
		// the row has neither dispatch nor shrine data.
		m_DispatchingBtnObj.SetActive(false);
		m_ReturnExploreBtnObj.SetActive(false);
		m_ExploreProgressBtnObj.SetActive(false);
		if (m_HeroShrineExpData != null)
		{
			// An exploration that is Ready, or whose EndTime is still DateTime.MinValue (not set),
			// can be cancelled. Otherwise the progress button shows, and clicking it only reports
			// that exploration has already started.
			if (m_HeroShrineExpData.ExplorationStatus == ExplorationStatus.Ready || System.DateTime.Compare(m_HeroShrineExpData.EndTime, System.DateTime.MinValue) == 0)
			{
				m_ReturnExploreBtnObj.SetActive(true);
			}
			else
			{
				m_ExploreProgressBtnObj.SetActive(true);
			}
		}
		else if (m_DispatchHeroData != null)
		{
			m_DispatchingBtnObj.SetActive(true);
		}
	}

	/// <summary>
	/// Both arguments from the profile widget are ignored; the popup always shows this row's land.
	/// </summary>
	private void OnHeroProfileClick(TerritoryData territoryData, HeroUnitData heroUnitData)
	{
		KingdomLandInfoPopup kingdomLandInfoPopup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
		kingdomLandInfoPopup.SelectedLandData = m_LandData;
	}

	private void OnDispatchingBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		if (m_IsMine)
		{
			string messageString = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.DispatchBackConfirmTitle);
			string messageString2 = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.DispatchBackConfirmMessage);
			// The confirm text is a format string with the hero's display name, built from our own
			// nickname, inserted.
			string message = string.Format(messageString2, DM.Inst.GetHeroUnitName(m_HeroUnitData, m_TerritoryData.UserInfoData.NickName));
			GL.Inst.ShowConfirmPopup(messageString, message, DispatchBackConfirmCallBack);
		}
		else
		{
			// For another player's hero, no recall is offered; the dispatch data is handed to the
			// action popup instead.
			DispatchActionPopup dispatchActionPopup = GL.Inst.PopupMgr.ShowPopup<DispatchActionPopup>();
			dispatchActionPopup.m_DispatchHeroData = m_DispatchHeroData;
		}
	}

	private void DispatchBackConfirmCallBack(bool ok)
	{
		if (ok)
		{
			// The loading popup stays up until KingdomActionStartCallBack hides it, which it does
			// only when the common check passes.
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.KingdomActionStart(m_ActionReqData, KingdomActionStartCallBack);
		}
	}

	private void OnReturnExploreBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		if (m_HeroShrineExpData == null)
		{
			return;
		}
		// When the hero's territory matches the explored land's territory, the leader alert is
		// shown instead of a cancel confirmation.
		if (m_HeroShrineExpData.TerritoryHeroData.TerritoryID == m_HeroShrineExpData.DispatchLandData.TerritoryID)
		{
			GL.Inst.ShowAlertPopup(MessageStringType.ShrineExplorationCancelTitle, MessageStringType.ShrineExplorationCancelLeader);
		}
		else
		{
			GL.Inst.ShowConfirmPopup(MessageStringType.ShrineExplorationCancelTitle, MessageStringType.ShrineExplorationCancelHeroConfirm, ShrineExplorationCancelCallBack);
		}
	}

	private void OnExploreProgressBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.ShowAlertPopup(MessageStringType.ShrineExplorationCancelTitle, MessageStringType.ShrineExplorationCancelFailAlreadyStart);
	}

	private void ShrineExplorationCancelCallBack(bool isOK)
	{
		if (isOK)
		{
			GL.Inst.ShowLoadingPopup();
			// Only this row's hero is removed, so the list holds one hired ID.
			System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
			list.Add(m_HeroShrineExpData.HeroHiredID);
			GL.Inst.HttpNetMgr.ShrineExpMemberDelete(m_HeroShrineExpData.ExplorationID, false, list, ShrineExpMemberDeleteCallBack);
		}
	}

	private void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Background clicks open the detail popup only for dispatched heroes; shrine-only rows
		// ignore them.
		if (m_DispatchHeroData != null)
		{
			DispatchDetailPopup dispatchDetailPopup = GL.Inst.PopupMgr.ShowPopup<DispatchDetailPopup>();
			dispatchDetailPopup.m_DispatchHeroData = m_DispatchHeroData;
			dispatchDetailPopup.m_IsMine = m_IsMine;
		}
	}

	private void KingdomActionStartCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			KingdomActionStartCBData kingdomActionStartCBData = cbData as KingdomActionStartCBData;
			// 0 means success: the action sound plays and the hero's action state is updated. 11,
			// 12 and 99 show specific alerts. Any other code does nothing after the loading popup
			// is hidden.
			switch (kingdomActionStartCBData.ActionResCode)
			{
			case 0:
				GL.Inst.PlayKingdomActionSound(m_ActionReqData.ActionType, m_HeroUnitData.Sex);
				m_ActionData.UpdateHeroAction(m_HeroUnitData.HiredID);
				break;
			case 11:
				GL.Inst.ShowAlertPopup(MessageStringType.CantActionLackResourcesTitle, MessageStringType.CantActionLackResourcesMessage);
				break;
			case 12:
				GL.Inst.ShowAlertPopup(MessageStringType.CantActionLackConvoyTitle, MessageStringType.CantActionLackConvoyMessage);
				break;
			case 99:
				GL.Inst.ShowAlertPopup(MessageStringType.CantActionAbnormalDataTitle, MessageStringType.CantActionAbnormalDataMessage);
				break;
			}
		}
	}

	private void ShrineExpMemberDeleteCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			ShrineExpMemberDeleteCBData shrineExpMemberDeleteCBData = cbData as ShrineExpMemberDeleteCBData;
			switch (shrineExpMemberDeleteCBData.DeleteResCode)
			{
			case 0:
				// Only on success is the exploration record removed. Codes 1 to 3 share one
				// invalid-target alert, and 4 means exploration already started.
				m_TerritoryData.RemoveHeroShrineExpData(m_HeroShrineExpData.ExplorationID);
				break;
			case 1:
			case 2:
			case 3:
				GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage);
				break;
			case 4:
				GL.Inst.ShowAlertPopup(MessageStringType.ShrineExplorationCancelTitle, MessageStringType.ShrineExplorationCancelFailAlreadyStart);
				break;
			}
			// Whatever the result code, the contents view is cleared and the territory's
			// hero-update callback, if set, is invoked so the list rebuilds.
			m_ContentsUI.ClearInfoData();
			if (m_TerritoryData.HeroDataUpdatedCallBack != null)
			{
				m_TerritoryData.HeroDataUpdatedCallBack();
			}
		}
	}
}
