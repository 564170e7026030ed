/*
 * Builds a popup from a prefab with one clickable row for each running kingdom action that has a
 * target land, showing the land's name and address, or a message when no row was made. The
 * overridden setup steps set its size, find the objects under the loaded prefab and fill the rows
 * before the base InitScripts runs. Each row is kept in a dictionary with its land, so a click can
 * play a sound, hide the popup and ask for the kingdom map on that land.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists where the user's corps were sent (the running kingdom actions, each with its target's
/// name and address). A click opens the kingdom map on that target.
/// </summary>
public class QuickMovePopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 720f;
	private const float POPUP_HEIGHT = 480f;

	private GameObject m_ContentsUIObj;
	private GameObject m_ItemGridObj;
	private GameObject m_ItemSrcObj;
	private GameObject m_MessageLabelObj;

	/// <summary>
	/// Row object to the land it shows; SetItems fills it and OnItemClick reads it to learn which
	/// land a clicked row stands for.
	/// </summary>
	private Dictionary<GameObject, KingdomData.LandData> m_LandItemDict;

	public QuickMovePopup()
	{
		m_LandItemDict = new Dictionary<GameObject, KingdomData.LandData>();
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/QuickMovePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		m_ItemGridObj = m_ContentsUIObj.transform.Find("Anchor_MM/Offset/ItemGrid").gameObject;
		m_ItemSrcObj = m_ItemGridObj.transform.Find("MoveItem").gameObject;
		m_MessageLabelObj = m_ContentsUIObj.transform.Find("Anchor_MM/Offset/MessageLabel").gameObject;
		// The template stays hidden, so only its copies, activated below, appear as rows.
		m_ItemSrcObj.SetActive(false);

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		SetItems();

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.QuickMovePopup);
	}

	private void SetItems()
	{
		List<KingdomActionData.ActionData> actionList = DM.Inst.UserInfoData.KingdomActionData.GetActionDataList();

		// Counts the rows made, not the actions: actions without a target land are skipped, so the
		// message shows when none had one.
		int index = 0;
		foreach (KingdomActionData.ActionData actionData in actionList)
		{
			KingdomData.LandData landData = actionData.TargetLandData;
			if (landData == null)
				continue;

			// Items are named by order so the grid keeps the list's order.
			GameObject itemObj = Instantiate(m_ItemSrcObj) as GameObject;
			itemObj.name = string.Format("MoveItem{0:00}", index++);
			itemObj.transform.parent = m_ItemGridObj.transform;
			// Setting the parent keeps the world transform, so the local scale is copied back from
			// the template.
			itemObj.transform.localScale = m_ItemSrcObj.transform.localScale;
			itemObj.SetActive(true);

			itemObj.transform.Find("NameLabel").GetComponent<UILabel>().text = landData.LandNameForUI;
			itemObj.transform.Find("AddrLabel").GetComponent<UILabel>().text = landData.AddrString;

			m_LandItemDict.Add(itemObj, landData);
			GL.Inst.InstallButtonMsg(itemObj, gameObject, "OnItemClick");
		}

		UILabel messageLabel = m_MessageLabelObj.GetComponent<UILabel>();
		messageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoMovingCorpsMessage);
		m_MessageLabelObj.SetActive(index == 0);

		UIGrid grid = m_ItemGridObj.GetComponent<UIGrid>();
		if (grid != null)
			grid.Reposition();
	}

	private void OnItemClick()
	{
		KingdomData.LandData landData;
		// Only a click on one of this popup's rows goes on; any other selected object is ignored.
		if (UICamera.selectedObject == null || m_LandItemDict.TryGetValue(UICamera.selectedObject, out landData) == false)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		HidePopup();
		GL.Inst.RequestTargetKingdomMap(landData);
	}
}
