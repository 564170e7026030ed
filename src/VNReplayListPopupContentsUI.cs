using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body of VNReplayListPopup: a grid of story cards (PopupCommonVNCategoryProfileUI) built from the
/// user's finished quests, grouped by the unlocked categories. The Replay tab has one card a
/// story; the VisualNovel tab one card a chapter, which replays the chapter from its first story.
/// A card starts the replay with its chapter's story IDs as the replay list.
/// </summary>
public class VNReplayListPopupContentsUI : MonoBehaviour
{
	public VNReplayListPopup m_VNReplayListPopup;

	private GLEnum.VNReplayListType m_ActiveTab = GLEnum.VNReplayListType.None;

	private GameObject m_ItemGridObj;
	private GameObject m_CardSrcObj;
	private GameObject m_MessageUIObj;
	private UILabel m_MessageLabel;

	private void Awake()
	{
		m_ItemGridObj = transform.Find("Anchor_MM/Offset/ItemPanel/ItemGrid").gameObject;
		m_CardSrcObj = m_ItemGridObj.transform.Find("CardSrc").gameObject;
		m_MessageUIObj = transform.Find("Anchor_MM/Offset/MessageUI").gameObject;
		m_MessageLabel = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").GetComponent<UILabel>();

		m_CardSrcObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
	}

	public GLEnum.VNReplayListType ActiveTab
	{
		set
		{
			m_ActiveTab = value;
			SetListItem();
		}
		get { return m_ActiveTab; }
	}

	private void SetListItem()
	{
		// The template is kept; every copy made for the previous tab goes.
		foreach (Transform child in m_ItemGridObj.transform)
		{
			if (child.gameObject != m_CardSrcObj)
				Destroy(child.gameObject);
		}

		List<VisualNovelCategoryData> categoryList = DM.Inst.VNDataMgr.GetCategoryDataList(DM.Inst.UserInfoData.GetLastMainMissionID());
		List<VisualNovelReplayData> replayList = DM.Inst.VNDataMgr.VisualNovelReplayDataList(categoryList, DM.Inst.UserInfoData.GetUserQuestReplayList());

		int index = 0;
		foreach (VisualNovelReplayData replayData in replayList)
		{
			VisualNovelCategoryData categoryData = replayData.VNCategoryData;
			GLEnum.QuestType questType = categoryData.MainQuestFlag ? GLEnum.QuestType.Main : GLEnum.QuestType.None;

			List<int> idList = new List<int>();
			foreach (VisualNovelReplayData.ReplayData data in replayData.VNReplayDataList)
				idList.Add(data.VisualNovelID);

			if (m_ActiveTab == GLEnum.VNReplayListType.VisualNovel)
			{
				AddCard(index++, questType, categoryData.CategoryTitle, categoryData.ProfileSpriteName, idList[0], idList);
				continue;
			}

			foreach (VisualNovelReplayData.ReplayData data in replayData.VNReplayDataList)
				AddCard(index++, questType, data.Title, data.ProfileName, data.VisualNovelID, idList);
		}

		m_MessageUIObj.SetActive(index == 0);
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.VNReplayListPopup, (int)m_ActiveTab);

		UIGrid grid = m_ItemGridObj.GetComponent<UIGrid>();
		if (grid != null)
			grid.Reposition();
	}

	private void AddCard(int index, GLEnum.QuestType questType, string subTitle, string spriteName, int visualNovelID, List<int> idList)
	{
		GameObject cardObj = Instantiate(m_CardSrcObj) as GameObject;
		// Named by order so the grid keeps the list's order.
		cardObj.name = string.Format("Card{0:000}", index);
		cardObj.transform.parent = m_ItemGridObj.transform;
		cardObj.transform.localScale = m_CardSrcObj.transform.localScale;

		// The card reads its fields in Awake, so they are set while the copy is still inactive.
		PopupCommonVNCategoryProfileUI card = cardObj.AddComponent<PopupCommonVNCategoryProfileUI>();
		card.m_QuestType = questType;
		card.m_SubTitle = subTitle;
		card.m_ProfileSpriiteName = spriteName;
		card.m_VisualNovelID = visualNovelID;
		card.m_VisualNovelIDList = idList;
		card.m_ProfileClickCallBack = card.OnReplayBtnClick;

		cardObj.SetActive(true);
	}
}
