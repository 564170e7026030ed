using UnityEngine;

/// <summary>
/// One quest row of the quest list popup. The row works as the hellgate quest row does (profile,
/// description, rewards and the accept / progress / reward buttons), but sends the quest protocols
/// and reloads the quest list; the quest list's RecyclerView reuses it for other quests.
/// </summary>
[AddComponentMenu("Project/Popup/QuestListPopup/QuestListItemUI")]
public class QuestListItemUI : HellgateQuestItemUI, IRecyclerView
{
	public new QuestListPopupContentsUI m_ContentsUI;

	protected override void RequestQuestProgressOrder()
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.QuestProgressOrder(m_UserQuestData.OrderedID, GLEnum.QuestProgressType.Ordered, ShrineQuestProgressOrderCallBack);
	}

	protected override void RequestQuestProgressEnd(bool ok)
	{
		if (ok)
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.QuestProgressEnd(m_UserQuestData.OrderedID, ShrineQuestProgressEndCallBack);
		}
	}

	protected override void RequestQuestList(bool ok)
	{
		GL.Inst.HttpNetMgr.QuestList(QuestListCallBack);
	}
}
