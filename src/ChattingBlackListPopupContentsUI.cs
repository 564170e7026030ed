/*
 * Lists the blocked users held by the chatting manager as rows cloned from a hidden template. Row
 * taps toggle nicknames in a set of checked nicknames, and the button sends the checked nicknames
 * to the manager for removal and rebuilds the list. Start runs the steps in order: find objects,
 * install the button, set the fixed texts, build the rows. The rows, the map from each row's
 * background to its nickname and the checked set are cleared and refilled together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body of ChattingBlackListPopup: one row per blocked user (nickname and day of blocking); a
/// tap on a row checks or unchecks it, and the button unblocks every checked user.
/// </summary>
[AddComponentMenu("Project/Popup/ChattingBlackListPopup/ChattingBlackListPopupContentsUI")]
public class ChattingBlackListPopupContentsUI : MonoBehaviour
{
	private const float ITEM_GAP = 5f;

	public ChattingBlackListPopup m_BlackListPopup;
	public UIPanel m_PopupPanel;
	public ChattingUserData m_chattingUserData;
	public Action m_UpdateCallback;

	private GameObject m_ItemPanelObj;
	private GameObject m_ItemSrcObj;
	private GameObject m_MessageUIObj;
	private GameObject m_CancelBtnObj;

	private UIPanel m_ItemPanel;
	private UIScrollView m_ItemScrollView;
	private UILabel m_TipLabel;
	private UILabel m_MessageLabel;
	private UILabel m_CancelBtnLabel;
	/// <summary>
	/// The row pitch comes from the template background's collider height, read once in
	/// FindGameObjects.
	/// </summary>
	private float m_ItemHeight;

	private List<GameObject> m_ItemObjList = new List<GameObject>();
	private Dictionary<GameObject, string> m_ItemNickNameDict = new Dictionary<GameObject, string>();
	private HashSet<string> m_CheckedNickNameSet = new HashSet<string>();

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
		SetListItem();
	}

	private void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");

		m_TipLabel = anchorM.Find("TipUI/LabelOffset/TipLabel").GetComponent<UILabel>();
		m_ItemPanelObj = anchorM.Find("ItemPanel").gameObject;
		m_ItemSrcObj = m_ItemPanelObj.transform.Find("BlackListItemUI").gameObject;
		m_MessageUIObj = anchorM.Find("MessageUI").gameObject;
		m_MessageLabel = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").GetComponent<UILabel>();
		m_CancelBtnObj = anchorM.Find("ButtonUI/BlockCancel").gameObject;
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemScrollView = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_ItemHeight = m_ItemSrcObj.transform.Find("BGSprite").GetComponent<BoxCollider>().size.y;

		// The item panel is drawn one depth above the popup panel so the rows appear over it; the
		// template is hidden so only its clones show.
		m_ItemPanel.depth = m_PopupPanel.depth + 1;
		m_ItemSrcObj.SetActive(false);
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnBlockCancelBtnClick");
	}

	private void SetUIData()
	{
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChattingBlackListPopupTipMessage);
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingBlackList);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingBlockCancelinGroup);
	}

	private void SetListItem()
	{
		// Rebuilding starts from nothing: old rows are destroyed and every check is dropped,
		// including after an unblock.
		foreach (GameObject itemObj in m_ItemObjList)
			Destroy(itemObj);
		m_ItemObjList.Clear();
		m_ItemNickNameDict.Clear();
		m_CheckedNickNameSet.Clear();

		string dateTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingBlockDate) + StringUtil.GetDelimiterSimbol();

		foreach (ChattingManager.ChattingBlockData blockData in GL.Inst.ChattingMgr.GetChattingBlockDataList())
		{
			GameObject itemObj = Instantiate(m_ItemSrcObj);
			itemObj.transform.parent = m_ItemSrcObj.transform.parent;
			itemObj.transform.localScale = m_ItemSrcObj.transform.localScale;
			Vector3 pos = m_ItemSrcObj.transform.localPosition;
			// Rows stack downward from the template's position by the row height plus ITEM_GAP;
			// with a height of 60 the third row (Count 2) sits 130 below the template.
			pos.y -= (m_ItemHeight + ITEM_GAP) * m_ItemObjList.Count;
			itemObj.transform.localPosition = pos;

			itemObj.transform.Find("LabelOffset/NameLabel").GetComponent<UILabel>().text = blockData.BlockUserNickName;
			itemObj.transform.Find("LabelOffset/DateLabel").GetComponent<UILabel>().text = dateTitle + blockData.BlockDate;
			itemObj.transform.Find("CheckSprite").gameObject.SetActive(false);

			GL.Inst.InstallButtonMsg(itemObj.transform.Find("BGSprite").gameObject, gameObject, "OnItemClick");

			itemObj.SetActive(true);
			m_ItemObjList.Add(itemObj);
			// Keyed by the background object, since that is what the click handler receives.
			m_ItemNickNameDict.Add(itemObj.transform.Find("BGSprite").gameObject, blockData.BlockUserNickName);
		}

		// The empty-list message shows only when no row was built; the scroll view is then reset
		// to its start.
		m_MessageUIObj.SetActive(m_ItemObjList.Count == 0);
		m_ItemScrollView.ResetPosition();
	}

	/// <summary>
	/// Each row's background is its button; the clicked background comes in as the argument.
	/// </summary>
	private void OnItemClick(GameObject bgObj)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string nickName;
		// A null or unknown background is ignored; the sound has already played.
		if (bgObj == null || m_ItemNickNameDict.TryGetValue(bgObj, out nickName) == false)
			return;

		bool isChecked = !m_CheckedNickNameSet.Contains(nickName);
		if (isChecked)
			m_CheckedNickNameSet.Add(nickName);
		else
			m_CheckedNickNameSet.Remove(nickName);

		// The check mark is a sibling of the background under the row root.
		bgObj.transform.parent.Find("CheckSprite").gameObject.SetActive(isChecked);
	}

	private void OnBlockCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// With nothing checked, the button only plays its sound.
		if (m_CheckedNickNameSet.Count == 0)
			return;

		// Taken before SetListItem, which clears the checked set; it decides whether the caller's
		// update callback runs.
		bool includesUser = (m_chattingUserData != null && m_CheckedNickNameSet.Contains(m_chattingUserData.UserNickName));

		// The manager gets a copy of the set as a list, so clearing the set in SetListItem does
		// not touch what was sent.
		GL.Inst.ChattingMgr.RemoveChattingBlockDataList(new List<string>(m_CheckedNickNameSet));

		if (includesUser && m_UpdateCallback != null)
			m_UpdateCallback();

		SetListItem();
	}
}
