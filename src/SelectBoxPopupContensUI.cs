/*
 * Start finds the prefab's labels and two group containers, fills the texts, then builds each
 * group by cloning a hidden template row once per item and stacking the clones downward. Every row
 * sends its click to the one OnItemClick handler, which looks up the row's group and index in
 * m_ItemObjDict, edits that group's dictionary and then redraws the group. The dictionary is the
 * group's source of truth: UpdateCheckUI copies it into each item's IsCheck flag and check sprite.
 * The public fields are read in SetUIData, so the popup must assign them before this component's
 * Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body of SelectBoxPopup: the titles, the tip, and a main and an optional sub group of
/// checkboxes cloned from ItemSrc. Each group keeps between its min and max checked items (with a
/// max of one, a new pick replaces the old). The checked item indices are written into the shared
/// dictionaries (key and value are the item's index in its list); any change sets the popup's
/// m_IsChange so the callers are told when the popup goes.
/// </summary>
public class SelectBoxPopupContensUI : MonoBehaviour
{
	/// <summary>
	/// Row i sits ITEM_Y_GAP * i below the template, so the third row (i = 2) is placed 140 units
	/// lower.
	/// </summary>
	private const float ITEM_Y_GAP = 70f;

	public SelectBoxPopup m_SelectBoxPopup;

	public string m_TitleString;
	public string m_TipString;
	public string m_ContentsTitleString;

	public List<SelectBoxPopup.CheckBoxItem> m_CheckBoxItemList;
	public List<SelectBoxPopup.CheckBoxItem> m_SubCheckBoxItemList;
	public int m_MaxSelectCount;
	public int m_MinSelectCount;
	public int m_SubMaxSelectCount;
	public int m_SubMinSelectCount;

	/// <summary>
	/// Entries already in the dictionary when the popup opens are kept, and they count toward the
	/// max both while rows are built and on clicks.
	/// </summary>
	public Dictionary<int, int> m_SelectedDict;
	public Dictionary<int, int> m_SubSelectedDict;

	/// <summary>
	/// State of one checkbox group; m_CheckSpriteObjs[i] belongs to m_Items[i], and UpdateCheckUI
	/// relies on both lists having the same order.
	/// </summary>
	private class CheckGroup
	{
		public List<SelectBoxPopup.CheckBoxItem> m_Items;
		public Dictionary<int, int> m_Selected;
		public int m_Max;
		public int m_Min;
		public List<GameObject> m_CheckSpriteObjs = new List<GameObject>();
	}

	private CheckGroup m_MainGroup;
	private CheckGroup m_SubGroup;
	/// <summary>
	/// Maps each cloned row to its group and index, so a single click handler serves the rows of
	/// both groups.
	/// </summary>
	private Dictionary<GameObject, KeyValuePair<CheckGroup, int>> m_ItemObjDict = new Dictionary<GameObject, KeyValuePair<CheckGroup, int>>();

	private GameObject m_CheckBoxUIObj;
	private GameObject m_SubCheckBoxUIObj;
	private GameObject m_TipUIObj;
	private GameObject m_OKBtnObj;

	private UILabel m_TitleLabel;
	private UILabel m_TipLabel;
	private UILabel m_ContentsTitleLabel;
	private UILabel m_OKBtnLabel;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	private void FindGameObjects()
	{
		Transform offset = transform.Find("Anchor_MM/Offset");
		m_TitleLabel = offset.Find("TitleUI/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_TipUIObj = offset.Find("TipUI").gameObject;
		m_TipLabel = m_TipUIObj.transform.Find("LabelOffset/TipLabel").GetComponent<UILabel>();
		m_CheckBoxUIObj = offset.Find("CheckBoxUI").gameObject;
		m_ContentsTitleLabel = m_CheckBoxUIObj.transform.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_SubCheckBoxUIObj = offset.Find("SubCheckBoxUI").gameObject;
		m_OKBtnObj = offset.Find("ButtonUI/OKBtn").gameObject;
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
	}

	private void SetUIData()
	{
		m_TitleLabel.text = m_TitleString ?? string.Empty;
		m_ContentsTitleLabel.text = m_ContentsTitleString ?? string.Empty;
		m_TipUIObj.SetActive(!string.IsNullOrEmpty(m_TipString));
		m_TipLabel.text = m_TipString ?? string.Empty;
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);

		m_MainGroup = MakeGroup(m_CheckBoxUIObj, m_CheckBoxItemList, m_SelectedDict, m_MaxSelectCount, m_MinSelectCount);
		// The sub group is null when its item list is null or empty; its container is then hidden
		// and no row refers to it.
		m_SubGroup = MakeGroup(m_SubCheckBoxUIObj, m_SubCheckBoxItemList, m_SubSelectedDict, m_SubMaxSelectCount, m_SubMinSelectCount);
	}

	private CheckGroup MakeGroup(GameObject uiObj, List<SelectBoxPopup.CheckBoxItem> items, Dictionary<int, int> selected, int max, int min)
	{
		// The template is hidden even when the group is empty, so it never shows up as an extra
		// blank row.
		GameObject srcObj = uiObj.transform.Find("ItemList/ItemSrc").gameObject;
		srcObj.SetActive(false);

		if (items == null || items.Count == 0)
		{
			uiObj.SetActive(false);
			return null;
		}

		CheckGroup group = new CheckGroup();
		group.m_Items = items;
		group.m_Selected = selected;
		group.m_Max = max;
		group.m_Min = min;

		for (int i = 0; i < items.Count; i++)
		{
			SelectBoxPopup.CheckBoxItem item = items[i];

			// Setting transform.parent keeps the clone's world transform, so the local scale is
			// reset to one and the local position is set from the template afterwards.
			GameObject itemObj = GameObject.Instantiate(srcObj);
			itemObj.transform.parent = srcObj.transform.parent;
			itemObj.transform.localScale = Vector3.one;
			Vector3 pos = srcObj.transform.localPosition;
			pos.y -= ITEM_Y_GAP * i;
			itemObj.transform.localPosition = pos;

			itemObj.transform.Find("IconSprite").GetComponent<UISprite>().spriteName = item.IconSpriteName;
			itemObj.transform.Find("LabelOffset/NameLabel").GetComponent<UILabel>().text = GL.Inst.LocalStringMgr.GetButtonString(item.ItemNameType);
			itemObj.transform.Find("DisableSprite").gameObject.SetActive(!item.IsEnable);
			group.m_CheckSpriteObjs.Add(itemObj.transform.Find("CheckSprite").gameObject);

			// A pre-checked item is kept only while the group is below its max: with max 2 and
			// three pre-checked items, the first two stay checked and UpdateCheckUI clears IsCheck
			// on the third. The min is not enforced here.
			if (item.IsCheck && selected.Count < max)
			{
				selected[i] = i;
			}

			m_ItemObjDict.Add(itemObj, new KeyValuePair<CheckGroup, int>(group, i));
			GL.Inst.InstallButtonMsg(itemObj, gameObject, "OnItemClick");
			itemObj.SetActive(true);
		}

		// UpdateCheckUI also writes IsCheck back into the caller's item list, so that list
		// reflects the selection as well.
		UpdateCheckUI(group);
		return group;
	}

	private void UpdateCheckUI(CheckGroup group)
	{
		for (int i = 0; i < group.m_CheckSpriteObjs.Count; i++)
		{
			group.m_Items[i].IsCheck = group.m_Selected.ContainsKey(i);
			group.m_CheckSpriteObjs[i].SetActive(group.m_Items[i].IsCheck);
		}
	}

	private void OnItemClick()
	{
		KeyValuePair<CheckGroup, int> pair;
		// UICamera.selectedObject is the row that was clicked; an object that is not one of the
		// rows is ignored.
		if (UICamera.selectedObject == null || !m_ItemObjDict.TryGetValue(UICamera.selectedObject, out pair))
			return;

		CheckGroup group = pair.Key;
		int index = pair.Value;

		// A disabled row plays no sound and changes nothing.
		if (!group.m_Items[index].IsEnable)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Example with max 1 and min 1, item 0 checked: a click on 0 stops at the min check; a
		// click on 2 finds the group full and, since max is 1, replaces 0 with 2. With max 3 and
		// three items checked, a click on a fourth returns without a change.
		if (group.m_Selected.ContainsKey(index))
		{
			// 最小数は外せない
			if (group.m_Selected.Count <= group.m_Min)
				return;

			group.m_Selected.Remove(index);
		}
		else if (group.m_Selected.Count < group.m_Max)
		{
			group.m_Selected[index] = index;
		}
		else if (group.m_Max == 1)
		{
			group.m_Selected.Clear();
			group.m_Selected[index] = index;
		}
		else
		{
			return;
		}

		// Reached only when the selection actually changed, so a click that is refused leaves
		// m_IsChange as it was.
		m_SelectBoxPopup.m_IsChange = true;
		UpdateCheckUI(group);
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// The dictionaries already hold the final selection, so OK only has to close the popup.
		m_SelectBoxPopup.ClosePopup();
	}
}
