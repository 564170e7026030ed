using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the list contents UIs whose rows are recycled: only as many rows as fit in the clip
/// height (plus one) are built from the template, and scrolling rebinds them to other entries
/// through IRecyclerView.UpdateItemUI. A new row gets its data from SetViewUIData before it is
/// activated, so its Awake sees it.
/// </summary>
[AddComponentMenu("Project/Popup/Common/RecyclerView")]
public class RecyclerView : MonoBehaviour
{
	#region Definition
	private const float EFFECT_DURATION = 0.2f;
	private const float EFFECT_DELAY = 0.05f;
	#endregion

	private GameObject				m_RecyclerPanelObj;
	private GameObject				m_RecyclerItemSrcObj;
	private UIPanel					m_RecyclerPanel;
	private UIWidget				m_RecyclerBoundsWidget;
	private float					m_RecyclerViewHeight;
	private float					m_RecyclerItemHeight;
	private int						m_RecyclerMaxItemCount;
	private int						m_RecyclerStartIndex = -1;
	private bool					m_IsScrollHooked;

	// The entries of the list and the rows built for them; row k shows entry m_RecyclerStartIndex + k.
	private IList					m_RecyclerDataList;
	private List<MonoBehaviour>		m_ViewItemUIList = new List<MonoBehaviour>();
	private List<object>			m_ViewItemDataList = new List<object>();

	// Rebinds a row to an entry; set by the generic calls, which know the row and data types.
	private System.Action<MonoBehaviour, int>	m_BindItemAction;
	private System.Func<int, MonoBehaviour>		m_CreateItemFunc;

	#region Properties

	/// <summary>
	/// The rows that show an entry now, from the top.
	/// </summary>
	public IEnumerable ViewItemUIDataList
	{
		get { return new List<MonoBehaviour>(m_ViewItemUIList); }
	}

	#endregion

	#region Virtual

	/// <summary>
	/// Fills a new row's fields from its entry before the row wakes.
	/// </summary>
	protected virtual void SetViewUIData<T, U>(U itemUIObj, T itemDataObj) where U : MonoBehaviour, IRecyclerView
	{
	}

	protected virtual void ShowEmptyMessageUI(bool isEmpty)
	{
	}

	/// <summary>
	/// Rebinds the rows when the first visible entry changed; hooked to the scroll bar.
	/// </summary>
	protected virtual void OnScrollValueChange()
	{
		UpdateViewItems(false);
	}

	#endregion

	#region RecyclerView

	/// <summary>
	/// Builds the rows for dataList under panelObj from itemSrcObj (a hidden template). viewHeight is
	/// the clip height and itemHeight the distance between rows; isShowEffect plays the rows'
	/// appearing effect.
	/// </summary>
	protected void SetRecyclerView<T, U>(GameObject panelObj, GameObject itemSrcObj, float viewHeight, float itemHeight, List<T> dataList, bool isShowEffect = true) where U : MonoBehaviour, IRecyclerView
	{
		m_RecyclerPanelObj = panelObj;
		m_RecyclerItemSrcObj = itemSrcObj;
		m_RecyclerPanel = panelObj.GetComponent<UIPanel>();
		m_RecyclerViewHeight = viewHeight;
		m_RecyclerItemHeight = itemHeight;
		// One row more than fits, so a row partly scrolled out is still drawn, e.g. clip 300 and row
		// 80 give 5.
		m_RecyclerMaxItemCount = Mathf.CeilToInt(viewHeight / itemHeight) + 1;
		m_RecyclerStartIndex = 0;
		// A null list shows as an empty one.
		dataList = dataList ?? new List<T>();
		m_RecyclerDataList = dataList;

		m_CreateItemFunc = CreateViewItem<T, U>;
		m_BindItemAction = delegate(MonoBehaviour itemUI, int dataIndex)
		{
			((U)itemUI).UpdateItemUI<T>(dataList[dataIndex]);
		};

		foreach (MonoBehaviour itemUI in m_ViewItemUIList)
		{
			if (itemUI != null)
				Destroy(itemUI.gameObject);
		}
		m_ViewItemUIList.Clear();
		m_ViewItemDataList.Clear();

		if (m_RecyclerBoundsWidget != null)
			Destroy(m_RecyclerBoundsWidget.gameObject);

		// An invisible widget as tall as every row together, so the scroll view's bounds cover the
		// whole list although only some rows exist.
		GameObject boundsObj = new GameObject("RecyclerViewBounds");
		boundsObj.transform.parent = panelObj.transform;
		boundsObj.transform.localScale = Vector3.one;
		boundsObj.layer = panelObj.layer;
		m_RecyclerBoundsWidget = boundsObj.AddComponent<UIWidget>();

		HookScrollBar();

		panelObj.SetActive(dataList.Count > 0);
		UpdateViewItems(true);

		UIScrollView scrollView = panelObj.GetComponent<UIScrollView>();
		if (scrollView != null)
			scrollView.ResetPosition();

		ShowEmptyMessageUI(dataList.Count <= 0);

		if (isShowEffect)
			ShowEffectItemUI();
	}

	/// <summary>
	/// Swaps in a new list for the rows built by SetRecyclerView. A row whose entry is the same object
	/// as before is redrawn only when isForceUpdate is set.
	/// </summary>
	protected void UpdateRecyclerView<T, U>(List<T> dataList, bool isForceUpdate = false) where U : MonoBehaviour, IRecyclerView
	{
		// A null list redraws the rows from the list they already show.
		dataList = dataList ?? (List<T>)m_RecyclerDataList;
		m_RecyclerDataList = dataList;
		m_BindItemAction = delegate(MonoBehaviour itemUI, int dataIndex)
		{
			((U)itemUI).UpdateItemUI<T>(dataList[dataIndex]);
		};

		m_RecyclerPanelObj.SetActive(dataList.Count > 0);
		UpdateViewItems(true, isForceUpdate);

		ShowEmptyMessageUI(dataList.Count <= 0);
	}

	/// <summary>
	/// Binds one shown row to a new entry, which replaces the row's entry in the list.
	/// </summary>
	protected void UpdateRecyclerViewData<T, U>(U itemUIObj, T itemDataObj) where U : MonoBehaviour, IRecyclerView
	{
		int index = m_ViewItemUIList.IndexOf(itemUIObj);
		if (index < 0)
			return;

		m_RecyclerDataList[m_RecyclerStartIndex + index] = itemDataObj;
		m_ViewItemDataList[index] = itemDataObj;
		itemUIObj.UpdateItemUI<T>(itemDataObj);
	}

	/// <summary>
	/// Slides the shown rows in from the right, one after another.
	/// </summary>
	protected void ShowEffectItemUI()
	{
		UpdateViewItems(false);

		float width = (m_RecyclerPanel != null) ? m_RecyclerPanel.baseClipRegion.z : 0.0f;
		for (int i = 0; i < m_ViewItemUIList.Count; ++i)
		{
			GameObject itemObj = m_ViewItemUIList[i].gameObject;
			Vector3 pos = itemObj.transform.localPosition;
			itemObj.transform.localPosition = new Vector3(pos.x + width, pos.y, pos.z);

			TweenPosition tween = TweenPosition.Begin(itemObj, EFFECT_DURATION, pos);
			tween.delay = EFFECT_DELAY * i;
			tween.method = UITweener.Method.EaseOut;
		}
	}

	#endregion

	#region Local

	private void HookScrollBar()
	{
		if (m_IsScrollHooked)
			return;

		UIScrollView scrollView = m_RecyclerPanelObj.GetComponent<UIScrollView>();
		if (scrollView == null || scrollView.verticalScrollBar == null)
			return;

		m_IsScrollHooked = true;
		scrollView.verticalScrollBar.onChange.Add(GL.Inst.GetEventDelegate(this, "OnScrollValueChange"));
	}

	/// <summary>
	/// New row for entry dataIndex: a copy of the template beside it, filled while inactive.
	/// </summary>
	private MonoBehaviour CreateViewItem<T, U>(int dataIndex) where U : MonoBehaviour, IRecyclerView
	{
		GameObject itemObj = (GameObject)GameObject.Instantiate(m_RecyclerItemSrcObj);
		itemObj.transform.parent = m_RecyclerPanelObj.transform;
		itemObj.transform.localScale = m_RecyclerItemSrcObj.transform.localScale;
		itemObj.SetActive(false);
		itemObj.transform.localPosition = GetItemPosition(m_RecyclerItemSrcObj.transform.localPosition, dataIndex);

		U itemUI = itemObj.AddComponent<U>();
		SetViewUIData<T, U>(itemUI, (T)m_RecyclerDataList[dataIndex]);

		itemObj.SetActive(true);
		return itemUI;
	}

	private Vector3 GetItemPosition(Vector3 pos, int dataIndex)
	{
		// Rows stack downward from the template, one row height apart.
		pos.y = m_RecyclerItemSrcObj.transform.localPosition.y - m_RecyclerItemHeight * dataIndex;
		return pos;
	}

	/// <summary>
	/// First entry shown, from how far the clip region has moved down the rows.
	/// </summary>
	private int GetStartIndex()
	{
		int dataCount = m_RecyclerDataList.Count;
		if (m_RecyclerPanel == null || dataCount <= m_RecyclerMaxItemCount)
			return 0;

		Vector4 clip = m_RecyclerPanel.finalClipRegion;
		float contentTop = m_RecyclerItemSrcObj.transform.localPosition.y + m_RecyclerItemHeight / 2.0f;
		float clipTop = clip.y + clip.w / 2.0f;
		// e.g. scrolled 100 with rows of 80 gives 1.
		int startIndex = Mathf.FloorToInt((contentTop - clipTop) / m_RecyclerItemHeight);
		return Mathf.Clamp(startIndex, 0, dataCount - m_RecyclerMaxItemCount);
	}

	/// <summary>
	/// Makes the row count fit the list and binds each row to its entry. Without isRebuild nothing
	/// happens unless the first shown entry changed.
	/// </summary>
	private void UpdateViewItems(bool isRebuild, bool isForceUpdate = false)
	{
		if (m_RecyclerDataList == null || m_RecyclerPanelObj == null)
			return;

		int dataCount = m_RecyclerDataList.Count;
		int startIndex = GetStartIndex();
		if (!isRebuild && startIndex == m_RecyclerStartIndex)
			return;

		UpdateBoundsWidget(dataCount);

		int itemCount = Mathf.Min(dataCount, m_RecyclerMaxItemCount);
		// Rows past the list's end go.
		while (m_ViewItemUIList.Count > itemCount)
		{
			MonoBehaviour lastItemUI = m_ViewItemUIList[m_ViewItemUIList.Count - 1];
			m_ViewItemUIList.RemoveAt(m_ViewItemUIList.Count - 1);
			m_ViewItemDataList.RemoveAt(m_ViewItemDataList.Count - 1);
			if (lastItemUI != null)
				Destroy(lastItemUI.gameObject);
		}

		m_RecyclerStartIndex = startIndex;

		for (int i = 0; i < itemCount; ++i)
		{
			int dataIndex = startIndex + i;
			if (i >= m_ViewItemUIList.Count)
			{
				m_ViewItemUIList.Add(m_CreateItemFunc(dataIndex));
				m_ViewItemDataList.Add(m_RecyclerDataList[dataIndex]);
				continue;
			}

			MonoBehaviour itemUI = m_ViewItemUIList[i];
			itemUI.transform.localPosition = GetItemPosition(itemUI.transform.localPosition, dataIndex);
			// A row keeping the same entry object is redrawn only when forced.
			if (isForceUpdate || !ReferenceEquals(m_ViewItemDataList[i], m_RecyclerDataList[dataIndex]))
			{
				m_ViewItemDataList[i] = m_RecyclerDataList[dataIndex];
				m_BindItemAction(itemUI, dataIndex);
			}
		}
	}

	private void UpdateBoundsWidget(int dataCount)
	{
		if (m_RecyclerBoundsWidget == null)
			return;

		float srcY = m_RecyclerItemSrcObj.transform.localPosition.y;
		m_RecyclerBoundsWidget.width = 0;
		m_RecyclerBoundsWidget.height = Mathf.RoundToInt(m_RecyclerItemHeight * dataCount);
		// Centred between the top of the first row and the bottom of the last.
		m_RecyclerBoundsWidget.transform.localPosition = new Vector3(m_RecyclerItemSrcObj.transform.localPosition.x, srcY - m_RecyclerItemHeight * (dataCount - 1) / 2.0f, 0.0f);
		m_RecyclerBoundsWidget.gameObject.SetActive(dataCount > 0);
	}

	#endregion
}
