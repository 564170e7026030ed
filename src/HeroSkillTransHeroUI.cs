using UnityEngine;

/// <summary>
/// One hero of the skill transfer: its card and its four skill slots. A click on a slot selects it
/// (SelectedSlotID, -1 while none is chosen) and tells the contents UI. HeroSkillTransPopupBaseUI
/// adds it and sets the public fields before its object is activated.
/// </summary>
public class HeroSkillTransHeroUI : MonoBehaviour
{
	private const int SKILL_SLOT_COUNT = 4;

	public HeroSkillTransPopupContentsUI m_ContentsUI;
	public UIPanel m_HeroSkillTransPopupPanel;
	public TerritoryData m_TerritoryData;
	public TerritoryHeroData m_HeroUnitData;
	/// <summary>
	/// true for the hero that receives the skill, false for the one that gives it.
	/// </summary>
	public bool m_IsTarget;
	public bool m_IsStarSpace;

	private GameObject m_ProfileUIObj;
	private GameObject[] m_SlotObj = new GameObject[SKILL_SLOT_COUNT];
	private UISprite[] m_SlotSprite = new UISprite[SKILL_SLOT_COUNT];
	private GameObject[] m_SlotSelectObj = new GameObject[SKILL_SLOT_COUNT];

	private int m_SelectedSlotID = -1;

	public int SelectedSlotID { get { return m_SelectedSlotID; } }

	private void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	private void FindGameObjects()
	{
		m_ProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(transform.Find("ProfileUI").gameObject);

		Transform slotUI = transform.Find("SkillUI");
		for (int i = 0; i < SKILL_SLOT_COUNT; i++)
		{
			m_SlotObj[i] = slotUI.Find(string.Format("Slot{0:00}", i)).gameObject;
			m_SlotSprite[i] = m_SlotObj[i].GetComponent<UISprite>();
			m_SlotSelectObj[i] = m_SlotObj[i].transform.Find("SelectSprite").gameObject;
		}
	}

	private void InitScripts()
	{
		m_ProfileUIObj.SetActive(false);
		PopupCommonHeroProfileUI profileUI = m_ProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
		profileUI.m_TerritoryData = m_TerritoryData;
		profileUI.m_HeroUnitData = m_HeroUnitData;
		profileUI.m_HeroLevel = m_HeroUnitData.Level;
		profileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		profileUI.m_IsStarSpace = m_IsStarSpace;
		m_ProfileUIObj.SetActive(true);

		for (int i = 0; i < SKILL_SLOT_COUNT; i++)
		{
			GL.Inst.InstallButtonMsg(m_SlotObj[i], gameObject, string.Format("OnSlot{0:00}Click", i));
		}
	}

	/// <summary>
	/// An empty slot, or one whose icon is missing from the atlas, shows Skill_None.
	/// </summary>
	private void SetUIData()
	{
		UIAtlas skillAtlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();
		for (int i = 0; i < SKILL_SLOT_COUNT; i++)
		{
			TerritoryHeroData.LearnedSkillData learnedSkillData = m_HeroUnitData.GetLearnedSkillDataBySlot(i, true);
			HeroSkillData skillData = learnedSkillData == null ? null : learnedSkillData.HeroSkillData;

			if (skillAtlas != null)
				m_SlotSprite[i].atlas = skillAtlas;
			m_SlotSprite[i].spriteName = (skillData != null && GL.Inst.HasAtlasSprite(skillAtlas, skillData.ProfileSpriteName)) ? skillData.ProfileSpriteName : "Skill_None";
			m_SlotSelectObj[i].SetActive(false);
		}
	}

	private void SelectSlot(int slotID)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_SelectedSlotID = slotID;
		for (int i = 0; i < SKILL_SLOT_COUNT; i++)
		{
			m_SlotSelectObj[i].SetActive(i == slotID);
		}

		m_ContentsUI.SkillSlotSelected(m_HeroUnitData, slotID);
	}

	private void OnSlot00Click() { SelectSlot(0); }
	private void OnSlot01Click() { SelectSlot(1); }
	private void OnSlot02Click() { SelectSlot(2); }
	private void OnSlot03Click() { SelectSlot(3); }
}
