using UnityEngine;

/// <summary>
/// One quest row of the quest list popup. The row works as the hellgate quest row does (profile,
/// description, rewards and the accept / progress / reward buttons); the quest list's
/// RecyclerView reuses it for other quests.
/// </summary>
[AddComponentMenu("Project/Popup/QuestListPopup/QuestListItemUI")]
public class QuestListItemUI : HellgateQuestItemUI, IRecyclerView
{
	public new QuestListPopupContentsUI m_ContentsUI;
}
