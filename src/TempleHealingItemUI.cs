/*
 * Displays one row of a temple's healing list in one of two modes, chosen by which half of the
 * nested HeroHealingData is set. The first mode is an injured hero with corps stats, an HP bar and
 * a Healing button. The second is a healing under way with a progress bar, remaining time, diamond
 * cost and an Immediate button. The recycler passes each row's data to UpdateItemUI, and SetUIData
 * unpacks it into m_HeroData and m_HealingData, hides every section and shows the set that fits.
 * Button handlers run local checks, show a loading popup and send a server request; the matching
 * callback hides the popup and reports result codes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/TempleInfoPopup/TempleHealingItemUI")]
public class TempleHealingItemUI : PopupCommonItemUIBase, IRecyclerView
{
	/// <summary>
	/// Wraps either a hero waiting for healing or a healing in progress. Each one-argument
	/// constructor sets one field and leaves the other null, and the row's display mode follows
	/// whichever field is non-null.
	/// </summary>
	public class HeroHealingData : IComparable<HeroHealingData>, IEqualityComparer<HeroHealingData>
	{
		public TerritoryData.HeroHealingData m_HealingData = null;
		public TerritoryHeroData m_HeroData = null;

		public HeroHealingData()
		{
			m_HealingData = null;
			m_HeroData = null;
		}

		public HeroHealingData(TerritoryData.HeroHealingData healingData)
		{
			m_HealingData = healingData;
			m_HeroData = null;
		}

		public HeroHealingData(TerritoryHeroData heroData)
		{
			m_HealingData = null;
			m_HeroData = heroData;
		}

		/// <summary>
		/// The rows of a territory's healing list: its injured heroes, then its healings under way.
		/// </summary>
		public static List<HeroHealingData> GetHealingList(TerritoryData territoryData)
		{
			// Nothing is sorted here; each group keeps the order in which the territory returns
			// it.
			List<HeroHealingData> srcList = new List<HeroHealingData>();
			foreach (TerritoryHeroData thd in territoryData.GetHealingHeroDataList())
			{
				srcList.Add(new HeroHealingData(thd));
			}
			foreach (TerritoryData.HeroHealingData thd in territoryData.GetHeroHealingDataList())
			{
				srcList.Add(new HeroHealingData(thd));
			}
			return srcList;
		}

		/// <summary>
		/// A hero row hashes as its hero, and a healing row hashes as the hero being healed. A
		/// healing row and its hero's row can therefore share a hash while Equals still calls them
		/// different, which a hash allows.
		/// </summary>
		public int GetHashCode(HeroHealingData co)
		{
			if (co == null)
				return 0;

			if (co.m_HeroData != null)
				return co.m_HeroData.GetHashCode();

			if (co.m_HealingData != null)
				return co.m_HealingData.HeroData.GetHashCode();

			return 0;
		}

		public bool Equals(HeroHealingData x1, HeroHealingData x2)
		{
			// Check whether the compared objects reference the same data.
			if (object.ReferenceEquals(x1, x2))
				return true;

			// Check whether any of the compared objects is null.
			if (object.ReferenceEquals(x1, null) || object.ReferenceEquals(x2, null))
				return false;

			// Two hero rows match on HiredID, and two healing rows match on HealingID. A hero row
			// never equals a healing row, and two distinct rows with both fields null are also
			// unequal.
			if (x1.m_HeroData != null && x2.m_HeroData != null)
				return x1.m_HeroData.HiredID == x2.m_HeroData.HiredID;

			if (x1.m_HealingData != null && x2.m_HealingData != null)
				return x1.m_HealingData.HealingID == x2.m_HealingData.HealingID;

			return false;
		}

		public int CompareTo(HeroHealingData other)
		{
			// Each side is resolved to the hero it concerns, so hero rows and healing rows sort
			// together by HeroUnitData's own ordering. A side whose hero is null sorts after one
			// whose hero is set.
			HeroUnitData myHeroData = (m_HeroData != null) ? (m_HeroData) : (m_HealingData.HeroData);
			HeroUnitData otherHeroData = (other.m_HeroData != null) ? (other.m_HeroData) : (other.m_HealingData.HeroData);

			if (myHeroData == null)
				return 1;

			if (otherHeroData == null)
				return -1;

			return myHeroData.CompareTo(otherHeroData);
		}
	}

	/// <summary>
	/// These are the limits passed to StringUtil.GetCountString for corps stats, HP and diamond
	/// cost, in that order.
	/// </summary>
	private const long COUNT_MAX_PROP = 99999999999;
	private const long COUNT_MAX_HP = 9999999;
	private const long COUNT_MAX_DIA = 999999;

	/// <summary>
	/// Set from outside and read by SetUIData, the cost display and the button handlers. It must be
	/// assigned before Awake runs SetUIData on a hero row, because that path reads UserInfoData.
	/// </summary>
	public TerritoryData m_TerritoryData;

	/// <summary>
	/// Private copies unpacked from m_HeroHealingData by SetUIData. Every other method reads these
	/// copies instead of the wrapper.
	/// </summary>
	private TerritoryData.HeroHealingData m_HealingData = null;
	private TerritoryHeroData m_HeroData = null;

	public HeroHealingData m_HeroHealingData;

	private GameObject m_HeroProfileParentObj;
	private GameObject m_HeroProfileUIObj;
	private GameObject m_HealingProfileObj;

	private GameObject m_PropertiesUIObj;
	private GameObject m_AttackCountLabelObj;
	private GameObject m_ArmorCountLabelObj;
	private GameObject m_ArmUnitCountLabelObj;
	private GameObject m_HPCountLabelObj;
	private GameObject m_HPProgressObj;

	private GameObject m_UnderConstUIObj;
	private GameObject m_ProgressBarObj;
	private GameObject m_ProgressTimeLabelObj;
	private GameObject m_ProgressMsgLabelObj;
	private GameObject m_ProgressInfoLabelObj;

	private GameObject m_HealingBtnObj;
	private GameObject m_HealingBtnLabelObj;
	private GameObject m_ImmediateBtnObj;
	private GameObject m_ImmediateBtnLabelObj;
	private GameObject m_ImmediateBtnCountLabelObj;

	private UILabel m_AttackCountLabel;
	private UILabel m_ArmorCountLabel;
	private UILabel m_ArmUnitCountLabel;
	private UILabel m_HPCountLabel;
	private UISlider m_HPProgress;

	private UISlider m_ProgressBar;
	private UILabel m_ProgressTimeLabel;
	private UILabel m_ProgressMsgLabel;
	private UILabel m_ProgressInfoLabel;
	private UILabel m_HealingBtnLabel;
	private UILabel m_ImmediateBtnLabel;
	private UILabel m_ImmediateBtnCountLabel;

	private PopupCommonHeroProfileUI m_HeroProfileUI;

	/// <summary>
	/// The argument is cast with "as", so a value of another type leaves m_HeroHealingData null.
	/// SetUIData then keeps the previous row's hero and healing fields.
	/// </summary>
	public void UpdateItemUI<T>(T heroHealingData)
	{
		m_HeroHealingData = heroHealingData as HeroHealingData;
		SetUIData();
	}

	/// <summary>
	/// Refreshes only hero stats; healing rows are refreshed each frame by Update.
	/// </summary>
	public void UpdateItemUIState()
	{
		UpdateUIData();
	}

	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();

		// InitScripts and SetUIData use the objects and labels that FindGameObject stores, so
		// those must already be assigned when these lines run.
		InitScripts();
		SetUIData();
	}

	// Update is called once per frame
	protected override void Update()
	{
		// Update progress data
		if (m_HealingData != null)
			UpdateConstructionProgress();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		// Children are looked up under the three anchor objects of the base class. The hero
		// profile is a new object loaded under ProfileUI, not a child found by path.
		m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_HealingProfileObj = m_HeroProfileParentObj.transform.Find("HealingProfile").gameObject;
		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);

		m_PropertiesUIObj = m_AnchorMOffsetObj.transform.Find("PropertiesUI").gameObject;
		m_AttackCountLabelObj = m_PropertiesUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
		m_ArmorCountLabelObj = m_PropertiesUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
		m_ArmUnitCountLabelObj = m_PropertiesUIObj.transform.Find("ArmUnit/LabelOffset/CountLabel").gameObject;
		m_HPCountLabelObj = m_PropertiesUIObj.transform.Find("HP/LabelOffset/CountLabel").gameObject;
		m_HPProgressObj = m_PropertiesUIObj.transform.Find("HP/ProgressBar").gameObject;

		m_UnderConstUIObj = m_AnchorMOffsetObj.transform.Find("UnderConstUI").gameObject;
		m_ProgressBarObj = m_UnderConstUIObj.transform.Find("ProgressBar").gameObject;
		m_ProgressTimeLabelObj = m_UnderConstUIObj.transform.Find("ProgressBar/LabelOffset/TimeLabel").gameObject;
		m_ProgressMsgLabelObj = m_UnderConstUIObj.transform.Find("ProgressBar/LabelOffset/MessageLabel").gameObject;
		m_ProgressInfoLabelObj = m_UnderConstUIObj.transform.Find("ProgressBar/LabelOffset/InfoLabel").gameObject;

		m_HealingBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Healing").gameObject;
		m_HealingBtnLabelObj = m_HealingBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ImmediateBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Immediate").gameObject;
		m_ImmediateBtnLabelObj = m_ImmediateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ImmediateBtnCountLabelObj = m_ImmediateBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;

		m_AttackCountLabel = m_AttackCountLabelObj.GetComponent<UILabel>();
		m_ArmorCountLabel = m_ArmorCountLabelObj.GetComponent<UILabel>();
		m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
		m_HPCountLabel = m_HPCountLabelObj.GetComponent<UILabel>();
		m_HPProgress = m_HPProgressObj.GetComponent<UISlider>();

		m_ProgressBar = m_ProgressBarObj.GetComponent<UISlider>();
		m_ProgressTimeLabel = m_ProgressTimeLabelObj.GetComponent<UILabel>();
		m_ProgressMsgLabel = m_ProgressMsgLabelObj.GetComponent<UILabel>();
		m_ProgressInfoLabel = m_ProgressInfoLabelObj.GetComponent<UILabel>();

		m_HealingBtnLabel = m_HealingBtnLabelObj.GetComponent<UILabel>();
		m_ImmediateBtnLabel = m_ImmediateBtnLabelObj.GetComponent<UILabel>();
		m_ImmediateBtnCountLabel = m_ImmediateBtnCountLabelObj.GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonEvent(m_BGSpriteObj, this, "OnBGClick");
		GL.Inst.InstallButtonEvent(m_HealingBtnObj, this, "OnHealingBtnClick");
		GL.Inst.InstallButtonEvent(m_ImmediateBtnObj, this, "OnImmediateBtnClick");
	}

	private void SetUIData()
	{
		if (m_HeroHealingData != null)
		{
			m_HeroData = m_HeroHealingData.m_HeroData;
			m_HealingData = m_HeroHealingData.m_HealingData;
		}

		m_HealingBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Healing);
		m_ImmediateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ImmediateHealing);

		// Every section is hidden first so that a recycled row shows nothing left over from its
		// previous mode.
		m_HealingProfileObj.SetActive(false);
		m_UnderConstUIObj.SetActive(false);
		m_ImmediateBtnObj.SetActive(false);

		m_HeroProfileUIObj.SetActive(false);
		m_PropertiesUIObj.SetActive(false);
		m_HealingBtnObj.SetActive(false);

		if (m_HeroData != null)
		{
			// The profile component is added only for the first hero this row shows, and its
			// fields are set while its object is inactive. Later rows reuse it through UpdateUI,
			// which receives only the hero, so the territory and nickname stay as first set.
			if (m_HeroProfileUI == null)
			{
				m_HeroProfileUIObj.SetActive(false);
				m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
				m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
				m_HeroProfileUI.m_HeroUnitData = m_HeroData;
				m_HeroProfileUI.m_HeroLevel = m_HeroData.Level;
				m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;

				m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;

				m_HeroProfileUIObj.SetActive(true);
			}
			else
				m_HeroProfileUI.UpdateUI(m_HeroData);

			m_HeroProfileUIObj.SetActive(true);
			m_PropertiesUIObj.SetActive(true);
			m_HealingBtnObj.SetActive(true);

			UpdateUIData();
		}
		else
		{
			// Healing row: the message and task description are set once here, and the changing
			// values are filled in right away by UpdateConstructionProgress instead of waiting for
			// the next frame.
			m_HealingProfileObj.SetActive(true);
			m_UnderConstUIObj.SetActive(true);
			m_ImmediateBtnObj.SetActive(true);

			m_ProgressMsgLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderHealing);
			m_ProgressInfoLabel.text = m_HealingData.GetTaskDescription();

			UpdateConstructionProgress();
		}
	}

	private void UpdateUIData()
	{
		if (m_HeroData != null)
		{
			m_AttackCountLabel.text = StringUtil.GetCountString(COUNT_MAX_PROP, m_HeroData.GetCorpsAttackPoint());
			m_ArmorCountLabel.text = StringUtil.GetCountString(COUNT_MAX_PROP, m_HeroData.GetCorpsArmorPoint());
			m_ArmUnitCountLabel.text = StringUtil.GetCountString(COUNT_MAX_PROP, m_HeroData.GetCorpsUnitCount());

			long hpCount = m_HeroData.HitPoint;
			long hpMax = m_HeroData.HitPointMax;

			m_HPCountLabel.text = string.Format("{0}/{1}",
												StringUtil.GetCountString(COUNT_MAX_HP, hpCount),
												StringUtil.GetCountString(COUNT_MAX_HP, hpMax));
			// HP fills the slider as a fraction, so 300 HP out of 1200 gives 0.25.
			m_HPProgress.value = (float)hpCount / (float)hpMax;
		}
	}

	private void UpdateConstructionProgress()
	{
		// Runs on every frame for healing rows. The diamond cost is recomputed from
		// RemainingSeconds each time, so the displayed price follows the remaining time.
		m_ProgressBar.value = m_HealingData.ProgressValue;
		m_ProgressTimeLabel.text = m_HealingData.GetTaskRemainingTime();
		m_ImmediateBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, m_TerritoryData.UserInfoData.GetRequiredDiaCount(m_HealingData.RemainingSeconds));
	}

	private void OnBGClick()
	{
		// Only hero rows open the corps popup; a click on a healing row does nothing.
		if (m_HeroData != null)
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

			MilitaryCorpsPopup popup = GL.Inst.PopupMgr.ShowPopup<MilitaryCorpsPopup>();
			popup.CurrentTerritoryData = m_TerritoryData;
			popup.SelectedHeroData = m_HeroData;
		}
	}

	private void OnHealingBtnClick()
	{
		// The sound plays before the checks, so it is heard even when an alert stops the request.
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_Action_HealHero);

		// Check injured hero cnt
		if (m_TerritoryData.HealingHeroCount == 0)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InjuredHeroCantHealTitle, GLEnum.MessageStringType.InjuredHeroCantHealMessage);
			return;
		}

		// Check exceed healing line count
		if (!m_TerritoryData.CheckHeroHealingLineCount())
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ExceedHealingLineTitle, GLEnum.MessageStringType.ExceedHealingLineMessage);
			return;
		}

		GL.Inst.ShowLoadingPopup();
		// The hero is identified by HiredID. The loading popup stays up until
		// StartHeroHealingCallBack hides it.
		GL.Inst.HttpNetMgr.StartHeroHealing(m_HeroData.HiredID,
											0,
											StartHeroHealingCallBack);
	}

	private void OnImmediateBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Only the remaining seconds are shown here; diamonds are checked and spent only after the
		// user confirms in ImmediateHealingConfirmCallBack.
		GL.Inst.ShowImmediateTaskConfirmPopup(m_HealingData.RemainingSeconds,
											  ImmediateHealingConfirmCallBack);
	}

	private void ImmediateHealingConfirmCallBack(bool ok)
	{
		if (!ok)
			return;

		// Check user diamond cnt
		if (!m_TerritoryData.UserInfoData.CheckRequiredDiaCount(m_HealingData.RemainingSeconds))
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ImmediateHealing(m_HealingData.HealingID,
											ImmediateHealingCallBack);
	}

	//	----------------------------------------------------------------------
	private void StartHeroHealingCallBack(CommonCBData cbData)
	{
		// Result codes are read only when the common check passes; otherwise this method does
		// nothing, including hiding the loading popup.
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			StartHeroHealingCBData dataCB = cbData as StartHeroHealingCBData;

			// error checking
			switch (dataCB.HealingResCode)
			{
				// On success this method takes no further action and leaves the row as it is.
				case 0:	// success
					break;

				case 1:	// exceed healing line count
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ExceedHealingLineTitle, GLEnum.MessageStringType.ExceedHealingLineMessage);
					break;

				case 3:	// invalid target
					// After the alert, InvalidHeroAlertCallBack may move the user away from a
					// shrine.
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage
											, InvalidHeroAlertCallBack);
					break;

				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	private void ImmediateHealingCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			ImmediateHealingCBData dataCB = cbData as ImmediateHealingCBData;

			// error checking
			switch (dataCB.HealingResCode)
			{
				case 0:	// success
					break;

				case 1:	// user diamond lack
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
					break;

				case 2:	// 공성전 침공으로 UI 수정
					// Codes 2 and 3 show the same alert with different callbacks, and the two
					// callbacks have identical bodies.
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage
										, InvalidHeroAlertCallBack);
					break;

				case 3:	// shrine invalid target
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage
											, InvalidShrineAlertCallBack);
					break;

				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	//	----------------------------------------------------------------------
	private void InvalidHeroAlertCallBack(bool ok)
	{
		// 신전인 경우 강제 이동
		if (m_TerritoryData.IsShrine)
			GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
	}

	/// <summary>
	/// Like InvalidHeroAlertCallBack, this ignores ok and sends a shrine territory's user to their
	/// primary territory.
	/// </summary>
	private void InvalidShrineAlertCallBack(bool ok)
	{
		// 신전인 경우 강제 이동
		if (m_TerritoryData.IsShrine)
			GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
	}
}
