using UnityEngine;

/// <summary>
/// One hero row of the kingdom action popup. Clicking the row adds the hero to the action's corps
/// or takes him out (on the lord panel: makes him the accompanying lord); the first hero in the
/// corps is its commander.
/// </summary>
[AddComponentMenu("Project/Popup/KingdomActionPopup/KingdomActionHeroItemUI")]
public class KingdomActionHeroItemUI : PopupCommonItemUIBase, IRecyclerView
{
	public KingdomActionCorpsUI			m_ActionCorpsUI;
	public KingdomActionLordUI			m_ActionLordUI;
	public KingdomActionData.ReqData	m_ActionReqData;
	public TerritoryHeroData			m_HeroUnitData;

	private GameObject					m_HeroProfileParentObj;
	private GameObject					m_HeroProfileUIObj;
	private GameObject					m_StateLabelObj;
	private GameObject					m_SelectSpriteObj;

	private UILabel						m_StateLabel;
	private PopupCommonMiniHeroProfileUI m_HeroProfileUI;

	public void UpdateItemUI<T>(T heroData)
	{
		m_HeroUnitData = heroData as TerritoryHeroData;
		if (m_HeroProfileUI != null)
			m_HeroProfileUI.UpdateUI(m_HeroUnitData);
		UpdateUIData();
	}

	public void UpdateItemUIState()
	{
		UpdateUIData();
	}

	/// <summary>
	/// The fields are set before the row wakes (RecyclerView fills it while inactive).
	/// </summary>
	override protected void Awake()
	{
		base.Awake();

		InitScripts();
		UpdateUIData();
	}

	override protected void FindGameObject()
	{
		base.FindGameObject();

		m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_HeroProfileUIObj = GL.Inst.LoadCommonMiniHeroProfileUI(m_HeroProfileParentObj);
		m_StateLabelObj = m_AnchorMOffsetObj.transform.Find("StateLabel").gameObject;
		m_SelectSpriteObj = m_AnchorROffsetObj.transform.Find("SelectSprite").gameObject;

		m_StateLabel = m_StateLabelObj.GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Inactive while the profile is added, so its Awake sees the fields already set.
		m_HeroProfileUIObj.SetActive(false);
		m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonMiniHeroProfileUI>();
		m_HeroProfileUI.m_TerritoryData = m_ActionReqData.StartTerritory;
		m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
		m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
		m_HeroProfileUI.m_UserNickName = m_ActionReqData.StartTerritory.UserInfoData.NickName;
		m_HeroProfileUIObj.SetActive(true);

		GL.Inst.InstallButtonEvent(m_BGSpriteObj, this, "OnBGClick");
	}

	private void UpdateUIData()
	{
		bool isSelected = m_ActionReqData.IsCorpsHero(m_HeroUnitData);
		bool isMaster = isSelected && m_ActionReqData.MasterHero != null && m_ActionReqData.MasterHero.HiredID == m_HeroUnitData.HiredID;

		m_SelectSpriteObj.SetActive(isSelected);
		if (m_ActionLordUI == null && isMaster)
			m_StateLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Commander);
		else if (isSelected)
			m_StateLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Select);
		else
			m_StateLabel.text = string.Empty;
	}

	private void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_ActionLordUI != null)
		{
			m_ActionReqData.RegisterLordHero(m_HeroUnitData);
			m_ActionLordUI.UpdateUI();
			return;
		}

		// A scouting party takes one hero only.
		if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Scouting &&
			m_ActionReqData.HeroCount > 0 && m_ActionReqData.IsCorpsHero(m_HeroUnitData) == false)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionMultipleHeroTitle, GLEnum.MessageStringType.CantActionMultipleHeroMessage);
			return;
		}

		m_ActionReqData.RegisterCorpsHero(m_HeroUnitData);
		m_ActionCorpsUI.OnHeroItemClick(m_HeroUnitData);
	}
}
