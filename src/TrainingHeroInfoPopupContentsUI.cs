using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Contents of the hero training hall popup. State shows the building state; Training lists the
/// heroes that can train, each opening the training popup; ExpOrSkillTrans lists the same heroes
/// to pick a target and the heroes it absorbs, shown by TrainingHeroInfoUI (sub tab 0 moves
/// experience from up to four heroes, any other sub tab moves a skill from one hero). The popup
/// sets the public fields before Start runs.
/// </summary>
[AddComponentMenu("Project/Popup/TrainingHeroInfoPopup/TrainingHeroInfoPopupContentsUI")]
public class TrainingHeroInfoPopupContentsUI : MonoBehaviour
{
	private const int MAX_EXP_SOURCE_COUNT = 4;
	private const long NO_HERO = -1L;

	public TrainingHeroInfoPopup m_InfoPopup;
	public UIPanel m_InfoPopupPanel;
	public TerritoryData m_TerritoryData;
	public UserInfoData m_UserInfoData;
	public ManageInfoData m_ManageInfoData;
	public int m_SubTabIndex;
	public int m_SubTabIndex2;

	/// <summary>
	/// The hero that receives experience or a skill; NO_HERO while none is chosen.
	/// </summary>
	public long m_TargetHeroHiredID = NO_HERO;
	/// <summary>
	/// The hero that gives its skill (skill sub tab).
	/// </summary>
	public long m_SourceHeroHiredID = NO_HERO;
	/// <summary>
	/// The heroes that give their experience (exp sub tab).
	/// </summary>
	public List<long> m_SourceHeroHiredIDList = new List<long>();

	private GameObject m_StateTabObj;
	private GameObject m_CommonBuildingStateUIObj;
	private GameObject m_TransTabObj;
	private GameObject m_ExpSubTabBtnObj;
	private GameObject m_SkillSubTabBtnObj;
	private GameObject m_HeroListUIObj;
	private GameObject m_ItemPanelObj;
	private GameObject m_ItemSrcObj;

	private UIScrollView m_ItemScrollView;
	private BoxCollider m_ItemBGBoxCollider;
	private TrainingHeroInfoUI m_TransInfoUI;

	private GLEnum.TrainingHeroInfoType m_ActiveTab = GLEnum.TrainingHeroInfoType.None;
	private List<TrainingHeroItemUI> m_HeroItemUIList = new List<TrainingHeroItemUI>();
	private bool m_InitComplete = false;

	public int SubTabIndex { get { return m_SubTabIndex; } }

	#region Initialization

	private void Start()
	{
		FindGameObjects();
		InitScripts();

		m_InitComplete = true;
		ActiveTab = m_ActiveTab;
	}

	private void FindGameObjects()
	{
		Transform offset = transform.Find("Anchor_TL/Offset");
		m_StateTabObj = offset.Find("StateTab").gameObject;
		m_CommonBuildingStateUIObj = GL.Inst.LoadCommonBuildingStateUI(m_StateTabObj);

		m_TransTabObj = offset.Find("TransTab").gameObject;
		m_ExpSubTabBtnObj = m_TransTabObj.transform.Find("SubTabUI/Exp").gameObject;
		m_SkillSubTabBtnObj = m_TransTabObj.transform.Find("SubTabUI/Skill").gameObject;

		m_HeroListUIObj = offset.Find("HeroListUI").gameObject;
		m_ItemPanelObj = m_HeroListUIObj.transform.Find("ItemPanel").gameObject;
		m_ItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
		m_ItemScrollView = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_ItemBGBoxCollider = m_ItemSrcObj.transform.Find("BGSprite").GetComponent<BoxCollider>();

		// One above the popup panel so the rows draw over it; the template row stays hidden.
		m_ItemPanelObj.GetComponent<UIPanel>().depth = m_InfoPopupPanel.depth + 1;
		m_ItemSrcObj.SetActive(false);
	}

	private void InitScripts()
	{
		PopupCommonBuildingStateUI commonBuildingStateUI = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingStateUI>();
		commonBuildingStateUI.m_BuildBtnClickCallBack = m_InfoPopup.OnBuildBtnClick;
		commonBuildingStateUI.m_ImmediateBtnClickCallBack = m_InfoPopup.OnImmediateBtnClick;
		commonBuildingStateUI.m_CancelBtnClickCallBack = m_InfoPopup.OnCancelBtnClick;
		commonBuildingStateUI.m_ReduceBtnClickCallBack = m_InfoPopup.OnReduceBtnClick;
		commonBuildingStateUI.m_DestroyBtnClickCallBack = m_InfoPopup.OnDestroyBtnClick;
		commonBuildingStateUI.m_SelectedLandData = m_InfoPopup.SelectedLandData;

		// The info UI reads m_ContentsUI in its Start, so it is set while the tab is inactive.
		m_TransTabObj.SetActive(false);
		m_TransInfoUI = m_TransTabObj.AddComponent<TrainingHeroInfoUI>();
		m_TransInfoUI.m_ContentsUI = this;

		m_ExpSubTabBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TrainingExpTrans);
		m_SkillSubTabBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TrainingSkillTrans);
		GL.Inst.InstallButtonMsg(m_ExpSubTabBtnObj, gameObject, "OnExpSubTabClick");
		GL.Inst.InstallButtonMsg(m_SkillSubTabBtnObj, gameObject, "OnSkillSubTabClick");
	}

	#endregion

	#region Properties

	/// <summary>
	/// A tab set before Start is kept and shown once the objects exist.
	/// </summary>
	public GLEnum.TrainingHeroInfoType ActiveTab
	{
		set
		{
			m_ActiveTab = value;
			if (!m_InitComplete)
				return;

			m_StateTabObj.SetActive(m_ActiveTab == GLEnum.TrainingHeroInfoType.State);
			m_TransTabObj.SetActive(m_ActiveTab == GLEnum.TrainingHeroInfoType.ExpOrSkillTrans);
			ResetHeroListItem();
			m_TransInfoUI.UpdateUI();
		}
	}

	#endregion

	#region Territory Callbacks

	/// <summary>
	/// Rebuilds the hero list for the active tab; chosen heroes that are gone are dropped.
	/// </summary>
	public void ResetHeroListItem()
	{
		ClearHeroListItem();

		if (m_TerritoryData.GetHeroData(m_TargetHeroHiredID) == null)
			m_TargetHeroHiredID = NO_HERO;
		if (m_TerritoryData.GetHeroData(m_SourceHeroHiredID) == null)
			m_SourceHeroHiredID = NO_HERO;
		m_SourceHeroHiredIDList.RemoveAll(hiredID => m_TerritoryData.GetHeroData(hiredID) == null);

		if (m_ActiveTab != GLEnum.TrainingHeroInfoType.Training && m_ActiveTab != GLEnum.TrainingHeroInfoType.ExpOrSkillTrans)
			return;

		m_HeroListUIObj.SetActive(true);
		float itemOffsetY = m_ItemBGBoxCollider.transform.localScale.y * m_ItemBGBoxCollider.size.y;
		List<TerritoryHeroData> heroList = m_TerritoryData.GetTrainingableHeroDataList(false);
		for (int i = 0; i < heroList.Count; ++i)
		{
			GameObject itemObj = (GameObject)Instantiate(m_ItemSrcObj);
			itemObj.transform.parent = m_ItemSrcObj.transform.parent;
			itemObj.transform.localScale = m_ItemSrcObj.transform.localScale;
			Vector3 itemPos = m_ItemSrcObj.transform.localPosition;
			itemPos.y -= itemOffsetY * i;
			itemObj.transform.localPosition = itemPos;
			itemObj.SetActive(false);

			TrainingHeroItemUI itemUI = itemObj.AddComponent<TrainingHeroItemUI>();
			itemUI.m_ContentsUI = this;
			itemUI.m_HeroUnitData = heroList[i];
			m_HeroItemUIList.Add(itemUI);
			itemObj.SetActive(true);
		}

		m_ItemScrollView.ResetPosition();
	}

	public void UpdateItemUIStates()
	{
		foreach (TrainingHeroItemUI itemUI in m_HeroItemUIList)
		{
			itemUI.UpdateItemUIState();
		}
	}

	public void UpdateItemUIState(long hiredID)
	{
		foreach (TrainingHeroItemUI itemUI in m_HeroItemUIList)
		{
			if (itemUI.m_HeroUnitData.HiredID == hiredID)
			{
				itemUI.m_HeroUnitData = m_TerritoryData.GetHeroData(hiredID) ?? itemUI.m_HeroUnitData;
				itemUI.UpdateItemUIState();
			}
		}
		m_TransInfoUI.UpdateUI();
	}

	/// <summary>
	/// A hero's drill count changed: its row shows the new level and experience.
	/// </summary>
	public void UpdateHeroTrainingCard(long hiredID)
	{
		UpdateItemUIState(hiredID);
	}

	#endregion

	#region Selection

	private void ClearHeroListItem()
	{
		foreach (TrainingHeroItemUI itemUI in m_HeroItemUIList)
		{
			GL.Inst.DestroyListItemObject(itemUI.gameObject);
		}
		m_HeroItemUIList.Clear();
		m_HeroListUIObj.SetActive(false);
	}

	private bool IsSelectedHero(long hiredID)
	{
		if (hiredID == m_TargetHeroHiredID)
			return true;
		return m_SubTabIndex == 0 ? m_SourceHeroHiredIDList.Contains(hiredID) : hiredID == m_SourceHeroHiredID;
	}

	/// <summary>
	/// Training opens the training popup. Otherwise the first hero picked becomes the target and the
	/// next ones the heroes it absorbs; picking a chosen hero again lets it go (the target takes its
	/// sources with it).
	/// </summary>
	private void OnHeroItemClick(TerritoryHeroData heroData)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_ActiveTab == GLEnum.TrainingHeroInfoType.Training)
		{
			HeroTrainingPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroTrainingPopup>();
			popup.m_TerritoryData = m_TerritoryData;
			popup.m_UserInfoData = m_UserInfoData;
			popup.HeroTrainingUnitData = heroData;
			return;
		}

		long hiredID = heroData.HiredID;
		if (hiredID == m_TargetHeroHiredID)
		{
			m_TargetHeroHiredID = NO_HERO;
			m_SourceHeroHiredID = NO_HERO;
			m_SourceHeroHiredIDList.Clear();
		}
		else if (m_TargetHeroHiredID == NO_HERO)
		{
			m_TargetHeroHiredID = hiredID;
		}
		else if (m_SubTabIndex == 0)
		{
			if (m_SourceHeroHiredIDList.Contains(hiredID))
				m_SourceHeroHiredIDList.Remove(hiredID);
			else if (m_SourceHeroHiredIDList.Count < MAX_EXP_SOURCE_COUNT)
				m_SourceHeroHiredIDList.Add(hiredID);
		}
		else
		{
			m_SourceHeroHiredID = (hiredID == m_SourceHeroHiredID) ? NO_HERO : hiredID;
		}

		UpdateItemUIStates();
		m_TransInfoUI.UpdateUI();
	}

	private void SetSubTab(int subTabIndex)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_SubTabIndex = subTabIndex;
		UpdateItemUIStates();
		m_TransInfoUI.UpdateUI();
	}

	private void OnExpSubTabClick() { SetSubTab(0); }
	private void OnSkillSubTabClick() { SetSubTab(1); }

	#endregion

	/// <summary>
	/// One hero row: card, level and a button that trains (Training tab) or picks the hero (trans
	/// tab); the select mark shows a chosen hero.
	/// </summary>
	private class TrainingHeroItemUI : MonoBehaviour
	{
		public TrainingHeroInfoPopupContentsUI m_ContentsUI;
		public TerritoryHeroData m_HeroUnitData;

		private GameObject m_SelectBtnObj;
		private GameObject m_SelectMarkObj;
		private UILabel m_InfoLabel;
		private UILabel m_SelectBtnLabel;
		private PopupCommonHeroProfileUI m_HeroProfileUI;

		private void Awake()
		{
			GameObject profileUIObj = GL.Inst.LoadCommonHeroProfileUI(transform.Find("ProfileUI").gameObject);
			m_InfoLabel = transform.Find("LabelOffset/InfoLabel").GetComponent<UILabel>();
			m_SelectMarkObj = transform.Find("SelectSprite").gameObject;
			m_SelectBtnObj = transform.Find("ButtonUI/Select").gameObject;
			m_SelectBtnLabel = m_SelectBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

			profileUIObj.SetActive(false);
			m_HeroProfileUI = profileUIObj.AddComponent<PopupCommonHeroProfileUI>();
			m_HeroProfileUI.m_TerritoryData = m_ContentsUI.m_TerritoryData;
			m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
			m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
			m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;
			m_HeroProfileUI.m_IsStarSpace = true;
			profileUIObj.SetActive(true);

			GL.Inst.InstallButtonMsg(m_SelectBtnObj, gameObject, "OnSelectBtnClick");
			UpdateItemUIState();
		}

		public void UpdateItemUIState()
		{
			m_HeroProfileUI.UpdateUI(m_HeroUnitData);
			m_InfoLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelFormat, m_HeroUnitData.Level);

			bool isTraining = m_ContentsUI.m_ActiveTab == GLEnum.TrainingHeroInfoType.Training;
			bool isSelected = !isTraining && m_ContentsUI.IsSelectedHero(m_HeroUnitData.HiredID);
			m_SelectMarkObj.SetActive(isSelected);
			m_SelectBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(isTraining ? GLEnum.ButtonStringType.TrainingCardUp
				: (isSelected ? GLEnum.ButtonStringType.Deselect : GLEnum.ButtonStringType.Select));
		}

		private void OnSelectBtnClick()
		{
			m_ContentsUI.OnHeroItemClick(m_HeroUnitData);
		}
	}
}
