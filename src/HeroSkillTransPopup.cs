using UnityEngine;

/// <summary>
/// Skill transfer popup: moves one skill of TransHeroData onto a slot of TargetHeroData. The
/// contents UI swaps between the Base (pick slots) and Advance (pay and transfer) contents and asks
/// the frame for the matching size. TargetHeroData and TransHeroData must be set before the popup
/// loads.
/// </summary>
public class HeroSkillTransPopup : MiniFramePopupBase
{
	private const float BASE_POPUP_WIDTH = 900.0f;
	private const float BASE_POPUP_HEIGHT = 560.0f;
	private const float ADVANCE_POPUP_WIDTH = 1100.0f;
	private const float ADVANCE_POPUP_HEIGHT = 620.0f;

	/// <summary>
	/// Set by the contents UI once its first content is built.
	/// </summary>
	public bool m_InitLayout;

	private TerritoryData m_TerritoryData;
	private TerritoryHeroData m_TargetHeroData;
	private TerritoryHeroData m_TransHeroData;

	private GameObject m_ContentsUIObj;
	private HeroSkillTransPopupContentsUI m_ContentsUI;

	public HeroSkillTransPopup() : base()
	{
		m_InitLayout = false;
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}

	public TerritoryHeroData TargetHeroData { set { m_TargetHeroData = value; } get { return m_TargetHeroData; } }

	public TerritoryHeroData TransHeroData { set { m_TransHeroData = value; } get { return m_TransHeroData; } }

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = BASE_POPUP_WIDTH;
		m_PopupHeight = BASE_POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroSkillTransPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<HeroSkillTransPopupContentsUI>();
		m_ContentsUI.m_SkillTransPopup = this;
		m_ContentsUI.m_HeroSkillTransPopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;
		m_ContentsUI.m_TargetHeroData = m_TargetHeroData;
		m_ContentsUI.m_TransHeroData = m_TransHeroData;
		m_ContentsUI.m_PopupWidth = m_PopupWidth;
		m_ContentsUI.m_PopupHeight = m_PopupHeight;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroSkillTransPopup);
	}

	/// <summary>
	/// The Advance content is larger than the Base one.
	/// </summary>
	public void PopupSizeChange(GLEnum.HeroSkillTransPopupType type)
	{
		if (type == GLEnum.HeroSkillTransPopupType.Advance)
			ChangePopupSize(ADVANCE_POPUP_WIDTH, ADVANCE_POPUP_HEIGHT);
		else
			ChangePopupSize(BASE_POPUP_WIDTH, BASE_POPUP_HEIGHT);
	}
}
