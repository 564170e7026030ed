/*
 * Builds the events popup. InitVariables sets its fixed size, and FindGameObjects loads the prefab
 * and hides the event item template before the base class runs. InitScripts clones one item per
 * current event before calling the base. Each clone is stored in m_EventItemDict with its event
 * and sends its click to OnEventItemClick, which finds the event from the clicked object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the events running now (EventData.GetEventDataList): title, description and the time
/// left. A weekly event opens the weekly event popup; an event with a link opens that link.
/// </summary>
public class EventMainPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 950f;
	private const float POPUP_HEIGHT = 630f;

	private GameObject m_ContentsUIObj;
	private GameObject m_ItemGridObj;
	private GameObject m_EventItemSrcObj;

	/// <summary>
	/// Maps each item clone to its event, since a click carries no data and is resolved from
	/// UICamera.selectedObject.
	/// </summary>
	private Dictionary<GameObject, EventData.Event> m_EventItemDict;

	public EventMainPopup()
	{
		m_EventItemDict = new Dictionary<GameObject, EventData.Event>();
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/EventMainPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		m_ItemGridObj = m_ContentsUIObj.transform.Find("Anchor_MM/Offset/EventGrid").gameObject;
		m_EventItemSrcObj = m_ItemGridObj.transform.Find("EventItem").gameObject;
		m_EventItemSrcObj.SetActive(false);

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		SetEventItems();

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.EventMainPopup);
	}

	private void SetEventItems()
	{
		List<EventData.Event> eventList = DM.Inst.EventData.GetEventDataList();

		// Items are named by order so the grid keeps the list's order.
		for (int i = 0; i < eventList.Count; ++i)
		{
			EventData.Event eventData = eventList[i];

			GameObject itemObj = Instantiate(m_EventItemSrcObj) as GameObject;
			// The two-digit format gives EventItem03 for index 3, so names keep the same length
			// below 100 items.
			itemObj.name = string.Format("EventItem{0:00}", i);
			itemObj.transform.parent = m_ItemGridObj.transform;
			itemObj.transform.localScale = m_EventItemSrcObj.transform.localScale;
			itemObj.SetActive(true);

			itemObj.transform.Find("TitleLabel").GetComponent<UILabel>().text = eventData.Title;
			itemObj.transform.Find("DescLabel").GetComponent<UILabel>().text = eventData.Description;
			itemObj.transform.Find("IconSprite").GetComponent<UISprite>().spriteName = eventData.IconSpriteName;

			// An event without a duration runs until it is taken off the list.
			string timeString = string.Empty;
			if (eventData.DurationTime > 0)
			{
				System.TimeSpan remainTime = GL.Inst.TimeMgr.GetEventRemainTime(eventData.StartTime, eventData.DurationTime);
				// An event whose time has run out gets an empty time label, the same as an event
				// without a duration.
				if (remainTime.TotalSeconds > 0)
					timeString = StringUtil.GetBuildTimeString(remainTime);
			}
			itemObj.transform.Find("TimeLabel").GetComponent<UILabel>().text = timeString;

			// Every clone is a new object, so Add never meets a repeated key.
			m_EventItemDict.Add(itemObj, eventData);
			GL.Inst.InstallButtonMsg(itemObj, gameObject, "OnEventItemClick");
		}

		UIGrid grid = m_ItemGridObj.GetComponent<UIGrid>();
		// When EventGrid has no UIGrid, this is skipped and the clones stay where they were
		// created.
		if (grid != null)
			grid.Reposition();
	}

	private void OnEventItemClick()
	{
		EventData.Event eventData;
		// Clicks with no selected object, or on an object not made here, are ignored.
		if (UICamera.selectedObject == null || m_EventItemDict.TryGetValue(UICamera.selectedObject, out eventData) == false)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// A weekly event opens WeekEventPopup even if it has a link. Any other event opens its
		// link, and does nothing without one.
		if (eventData.EventType == GLEnum.EventType.Weekly)
			GL.Inst.PopupMgr.ShowPopup<WeekEventPopup>();
		else if (!string.IsNullOrEmpty(eventData.URLScheme))
			GL.Inst.OpenCustomURL(eventData.URLScheme);
	}
}
