using UnityEngine;

/// <summary>
/// Small popup showing one technology's profile; refreshes when any research completes in the
/// territory.
/// </summary>
public class TechProfilePopup : MiniFramePopupBase
{
	private GameObject m_ContentsUIObj = null;
	private TechProfilePopupContentsUI m_ContentsUI = null;

	/// <summary>
	/// Both must be set before loading: InitScripts copies them into the contents and
	/// LateLoadPopup subscribes on the territory.
	/// </summary>
	private TerritoryData m_CurrentTerritoryData = null;
	private TechnologyData m_SelectedTechnologyData = null;

	public override void LateLoadPopup()
	{
		m_CurrentTerritoryData.ResearchCompleteCallBack += m_ContentsUI.UpdateUIData;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		m_CurrentTerritoryData.ResearchCompleteCallBack -= m_ContentsUI.UpdateUIData;

		base.DestroyPopup();
	}

	public TerritoryData CurrentTerritoryData { get { return m_CurrentTerritoryData; } set { m_CurrentTerritoryData = value; } }
	public TechnologyData SelectedTechnologyData { get { return m_SelectedTechnologyData; } set { m_SelectedTechnologyData = value; } }

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/TechProfilePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<TechProfilePopupContentsUI>();
		m_ContentsUI.m_TerritoryData = m_CurrentTerritoryData;
		m_ContentsUI.m_TechData = m_SelectedTechnologyData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.TechProfilePopup);
	}
}
