using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the open popups in the order they were opened. Each popup gets an object of its own
/// under this manager; a queued popup waits there inactive until its turn. A hidden popup is
/// destroyed (DestroyPopup, then its objects) in the next Update, after which the change
/// callbacks run and a queued popup may open.
/// </summary>
public class PopupManager : MonoBehaviour
{
	private const int		POPUP_BASE_DEPTH	= 100;
	private const int		POPUP_DEPTH_STEP	= 20;

	private class QueuedPopup
	{
		public PopupBase	m_Popup;
		public PopupBase	m_AfterPopup;	// null: opens once no popup is open
	}

	private List<PopupBase>		m_PopupList		= new List<PopupBase>();
	private List<PopupBase>		m_ClosingList	= new List<PopupBase>();
	private List<QueuedPopup>	m_QueueList		= new List<QueuedPopup>();

	/// <summary>
	/// Called with true when a popup opens on an empty screen and false when the last one closes.
	/// </summary>
	public Action<bool>			PopupChangeCallBack;

	/// <summary>
	/// Called with the popup on top whenever the open popups change.
	/// </summary>
	public Action<object>		PopupUpdatedCallBack;

	public T ShowPopup<T>() where T : PopupBase
	{
		T popup = CreatePopup<T>(true);
		AddPopup(popup);
		return popup;
	}

	/// <summary>
	/// Creates the popup now (so the caller can fill it) and opens it after afterPopup closes, or,
	/// without afterPopup, once no popup is open.
	/// </summary>
	public T EnqueuePopup<T>(PopupBase afterPopup = null) where T : PopupBase
	{
		if (afterPopup == null && m_PopupList.Count == 0 && m_QueueList.Count == 0)
			return ShowPopup<T>();

		T popup = CreatePopup<T>(false);
		QueuedPopup queued = new QueuedPopup();
		queued.m_Popup = popup;
		queued.m_AfterPopup = afterPopup;
		m_QueueList.Add(queued);
		return popup;
	}

	/// <summary>
	/// Closes oldPopup and opens a T in its place.
	/// </summary>
	public T SwapPopup<T>(PopupBase oldPopup) where T : PopupBase
	{
		if (oldPopup != null)
			oldPopup.ClosePopup();
		return ShowPopup<T>();
	}

	public bool HasPopup()
	{
		return m_PopupList.Count > 0;
	}

	public bool IsExistPopup(PopupBase popup)
	{
		return popup != null && m_PopupList.Contains(popup);
	}

	public bool IsExistPopup(Type popupType)
	{
		foreach (PopupBase popup in m_PopupList)
		{
			if (popup.GetType() == popupType)
				return true;
		}
		return false;
	}

	public void CloseLastPopup()
	{
		if (m_PopupList.Count > 0)
			m_PopupList[m_PopupList.Count - 1].ClosePopup();
	}

	/// <summary>
	/// Closes every popup at once, queued ones included (used when the scene changes).
	/// </summary>
	public void CloseAllPopup()
	{
		List<PopupBase> popups = new List<PopupBase>(m_ClosingList);
		popups.AddRange(m_PopupList);
		foreach (QueuedPopup queued in m_QueueList)
			popups.Add(queued.m_Popup);

		bool hadPopup = m_PopupList.Count > 0;
		m_ClosingList.Clear();
		m_PopupList.Clear();
		m_QueueList.Clear();

		foreach (PopupBase popup in popups)
		{
			if (popup != null)
				popup.DestroyPopupObjects();
		}

		if (hadPopup && PopupChangeCallBack != null)
			PopupChangeCallBack(false);
	}

	/// <summary>
	/// Called by PopupBase.HidePopup.
	/// </summary>
	public void RemovePopup(PopupBase popup)
	{
		if (m_PopupList.Remove(popup))
		{
			m_ClosingList.Add(popup);
			return;
		}

		// A queued popup that hides before it opens is simply dropped.
		for (int i = 0; i < m_QueueList.Count; i++)
		{
			if (m_QueueList[i].m_Popup == popup)
			{
				m_QueueList.RemoveAt(i);
				m_ClosingList.Add(popup);
				return;
			}
		}
	}

	public int GetPopupDepth(PopupBase popup)
	{
		int index = m_PopupList.IndexOf(popup);
		if (index < 0)
			index = m_PopupList.Count;
		return POPUP_BASE_DEPTH + index * POPUP_DEPTH_STEP;
	}

	private T CreatePopup<T>(bool active) where T : PopupBase
	{
		GameObject popupObj = new GameObject(typeof(T).Name);
		popupObj.transform.parent = transform;
		popupObj.SetActive(active);
		return popupObj.AddComponent<T>();
	}

	private void AddPopup(PopupBase popup)
	{
		popup.gameObject.SetActive(true);
		m_PopupList.Add(popup);

		if (m_PopupList.Count == 1 && PopupChangeCallBack != null)
			PopupChangeCallBack(true);
		if (PopupUpdatedCallBack != null)
			PopupUpdatedCallBack(popup);
	}

	private void Update()
	{
		if (m_ClosingList.Count == 0)
			return;

		List<PopupBase> closing = new List<PopupBase>(m_ClosingList);
		m_ClosingList.Clear();
		foreach (PopupBase popup in closing)
		{
			if (popup != null)
				popup.DestroyPopupObjects();
		}

		// Queued popups whose turn has come open now.
		for (int i = 0; i < m_QueueList.Count; i++)
		{
			QueuedPopup queued = m_QueueList[i];
			bool canShow = queued.m_AfterPopup == null ? m_PopupList.Count == 0 : IsExistPopup(queued.m_AfterPopup) == false;
			if (canShow)
			{
				m_QueueList.RemoveAt(i);
				AddPopup(queued.m_Popup);
				// One popup without a predecessor at a time: the rest wait for it to close.
				if (queued.m_AfterPopup == null)
					break;
				i--;
			}
		}

		if (m_PopupList.Count == 0)
		{
			if (PopupChangeCallBack != null)
				PopupChangeCallBack(false);
		}
		else if (PopupUpdatedCallBack != null)
		{
			PopupUpdatedCallBack(m_PopupList[m_PopupList.Count - 1]);
		}
	}
}
