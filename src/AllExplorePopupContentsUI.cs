using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body of AllExplorePopup: holds the territory's heroes, which of them go (keyed by HiredID, the
/// value being the index in the hero list) and the commander's index, and swaps between the hero
/// selection panel and the commander panel, each cloned from its hidden template.
/// </summary>
[AddComponentMenu("Project/Popup/AllExplorePopup/AllExplorePopupContentsUI")]
public class AllExplorePopupContentsUI : MonoBehaviour
{
	private const string CHILD_PATH_SELECT_UI = "Anchor_TL/Offset/SelectUI";
	private const string CHILD_PATH_COMMANDER_UI = "Anchor_TL/Offset/CommanderUI";

	public AllExplorePopup m_ActionPopup;
	public UIPanel m_ActionPopupPanel;
	public TerritoryData m_TerritoryData;

	/// <summary>
	/// Index of the commander in the hero list; the commander is registered first, so it becomes
	/// the request's master hero.
	/// </summary>
	public int m_ExploreHeroCommanderIndex = 0;

	private GameObject m_SelectUISrcObj;
	private GameObject m_CommanderUISrcObj;
	private GameObject m_ContentsObj;

	private List<TerritoryHeroData> m_TerritoryHeroList;
	private Dictionary<long, int> m_ExploreHeroHiredIDDict;
	private KingdomActionData.ReqData m_ActionReqData;

	/// <summary>
	/// The hero list and the saved commander must be known before the first panel is built.
	/// </summary>
	private void Start()
	{
		FindGameObjects();
		SetHeroData();
		RegenerateActionReqData(true);

		SetContentsType(GLEnum.AllExplorePopupType.SelectHero);
	}

	/// <summary>
	/// Builds a new request from the commander and the chosen heroes. With resetSelect every hero
	/// of the list is chosen again.
	/// </summary>
	public KingdomActionData.ReqData RegenerateActionReqData(bool resetSelect)
	{
		if (m_ActionReqData != null)
			m_ActionReqData.ClearHeroCollaboHeroList();

		if (resetSelect)
		{
			m_ExploreHeroHiredIDDict.Clear();
			for (int i = 0, count = m_TerritoryHeroList.Count; i < count; ++i)
				m_ExploreHeroHiredIDDict.Add(m_TerritoryHeroList[i].HiredID, i);
		}

		m_ActionReqData = new KingdomActionData.ReqData();
		m_ActionReqData.ActionType = GLEnum.KingdomActionType.TotalExploration;
		m_ActionReqData.TargetLandData = null;
		m_ActionReqData.StartTerritory = m_TerritoryData;

		if (m_TerritoryHeroList.Count > 0)
		{
			TerritoryHeroData commander = m_TerritoryHeroList[m_ExploreHeroCommanderIndex];
			// The commander always goes, even when it was unselected in the list.
			if (m_ExploreHeroHiredIDDict.ContainsKey(commander.HiredID) == false)
				m_ExploreHeroHiredIDDict.Add(commander.HiredID, m_ExploreHeroCommanderIndex);
			m_ActionReqData.RegisterCorpsHero(commander);

			foreach (int index in m_ExploreHeroHiredIDDict.Values)
			{
				if (index != m_ExploreHeroCommanderIndex)
					m_ActionReqData.RegisterCorpsHero(m_TerritoryHeroList[index]);
			}
		}

		return m_ActionReqData;
	}

	public void SetContentsType(GLEnum.AllExplorePopupType type)
	{
		if (m_ContentsObj != null)
		{
			Destroy(m_ContentsObj);
			m_ContentsObj = null;
		}

		GameObject srcObj = (type == GLEnum.AllExplorePopupType.Commander) ? m_CommanderUISrcObj : m_SelectUISrcObj;
		m_ContentsObj = Instantiate(srcObj);
		m_ContentsObj.transform.parent = srcObj.transform.parent;
		m_ContentsObj.transform.localPosition = srcObj.transform.localPosition;
		m_ContentsObj.transform.localScale = srcObj.transform.localScale;
		// The clone stays inactive until its fields are set, because the panels read them in Awake.
		m_ContentsObj.SetActive(false);

		if (type == GLEnum.AllExplorePopupType.Commander)
		{
			AllExplorePopupCommanderUI commanderUI = m_ContentsObj.AddComponent<AllExplorePopupCommanderUI>();
			commanderUI.m_ContentsUI = this;
			commanderUI.m_PopupPanel = m_ActionPopupPanel;
			commanderUI.m_TerritoryHeroList = m_TerritoryHeroList;
			commanderUI.m_ExploreHeroHiredIDDict = m_ExploreHeroHiredIDDict;
			commanderUI.m_ActionReqData = m_ActionReqData;
		}
		else
		{
			AllExplorePopupSelectUI selectUI = m_ContentsObj.AddComponent<AllExplorePopupSelectUI>();
			selectUI.m_ContentsUI = this;
			selectUI.m_PopupPanel = m_ActionPopupPanel;
			selectUI.m_TerritoryHeroList = m_TerritoryHeroList;
			selectUI.m_ExploreHeroHiredIDDict = m_ExploreHeroHiredIDDict;
			selectUI.m_ExploreHeroCommanderIndex = m_ExploreHeroCommanderIndex;
			selectUI.m_ActionReqData = m_ActionReqData;
		}

		m_ContentsObj.SetActive(true);
	}

	public void ClosePopup()
	{
		m_ActionPopup.ClosePopup();
	}

	private void FindGameObjects()
	{
		m_SelectUISrcObj = transform.Find(CHILD_PATH_SELECT_UI).gameObject;
		m_CommanderUISrcObj = transform.Find(CHILD_PATH_COMMANDER_UI).gameObject;

		// Templates only; each panel switch clones one of them.
		m_SelectUISrcObj.SetActive(false);
		m_CommanderUISrcObj.SetActive(false);
	}

	/// <summary>
	/// Every hero that can leave the territory goes; the commander saved for this territory is
	/// chosen again when it is still in the list, otherwise the first hero leads.
	/// </summary>
	private void SetHeroData()
	{
		m_TerritoryHeroList = m_TerritoryData.GetMovableHeroDataList(true);
		m_ExploreHeroHiredIDDict = new Dictionary<long, int>();

		m_ExploreHeroCommanderIndex = 0;
		long commanderHiredID = DM.Inst.ConfigData.LoadAllExPloreCommander(m_TerritoryData.TerritoryID);
		for (int i = 0, count = m_TerritoryHeroList.Count; i < count; ++i)
		{
			if (m_TerritoryHeroList[i].HiredID == commanderHiredID)
			{
				m_ExploreHeroCommanderIndex = i;
				break;
			}
		}
	}
}
