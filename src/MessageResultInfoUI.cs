/*
 * Shows a result title and up to four item icons with counts for a message. Start caches the Item1
 * to Item4 children, hidden, and then fills and shows as many as m_MessageItemData lists. The
 * public fields must be set before Start runs.
 */
using UnityEngine;

public class MessageResultInfoUI : MonoBehaviour {

	/// <summary>
	/// Upper limit passed to the count formatting.
	/// </summary>
	private const long COUNT_MAX = 999999;
	private const int ITEM_COUNT = 4;

	public string m_Title;
	public UserMessageData m_UserMessageData;
	public GLEnum.MessageItemType[] m_MessageItemData;

	private GameObject m_ResultLabelObj;
	private GameObject[] m_ResultItemObj;
	private GameObject[] m_ResultItemSpriteObj;
	private GameObject[] m_ResultItemLabelObj;

	private UILabel m_ResultLabel;
	private UISprite[] m_ResultItemSprite;
	private UILabel[] m_ResultItemLabel;

	// Use this for initialization
	void Start () {
		FindGameObjects ();
		SetUIData ();
	}

	private void FindGameObjects()
	{
		m_ResultItemObj = new GameObject[ITEM_COUNT];
		m_ResultItemSpriteObj = new GameObject[ITEM_COUNT];
		m_ResultItemLabelObj = new GameObject[ITEM_COUNT];
		m_ResultItemSprite = new UISprite[ITEM_COUNT];
		m_ResultItemLabel = new UILabel[ITEM_COUNT];

		m_ResultLabelObj = this.transform.Find ("LabelOffset/ResultLabel").gameObject;

		for (int i = 0; i < ITEM_COUNT; ++i) {
			m_ResultItemObj [i] = this.transform.Find (string.Format("Item{0}", i+1)).gameObject;
			m_ResultItemSpriteObj [i] = m_ResultItemObj[i].transform.Find ("ItemSprite").gameObject;
			m_ResultItemLabelObj [i] = m_ResultItemObj[i].transform.Find ("LabelOffset/ItemLabel").gameObject;
			m_ResultItemSprite [i] = m_ResultItemSpriteObj [i].GetComponent<UISprite> ();
			m_ResultItemLabel [i] = m_ResultItemLabelObj [i].GetComponent<UILabel> ();
			// All slots start hidden; SetUIData shows only the ones it fills.
			m_ResultItemObj [i].SetActive (false);
		}

		m_ResultLabel = m_ResultLabelObj.GetComponent<UILabel>();
	}

	private void SetUIData()
	{
		// An empty title keeps the label text from the prefab.
		if(!string.IsNullOrEmpty(m_Title))
			m_ResultLabel.text = m_Title;

		if (m_MessageItemData != null) {
			// Extra entries are ignored: six item types still fill only four slots.
			int itemLen = Mathf.Min (m_MessageItemData.Length, ITEM_COUNT);
			for (int i = 0; i < itemLen; ++i) {
				m_ResultItemSprite [i].spriteName = SNConst.GetMessageItemSpriteName (m_MessageItemData [i]);
				// ScoutingSelf messages pass false as the last formatting flag, and every other
				// type passes true.
				if (m_UserMessageData.MessageType == GLEnum.MessageType.ScoutingSelf) {
					m_ResultItemLabel [i].text = StringUtil.GetCountString (COUNT_MAX, m_UserMessageData.GetItemData (m_MessageItemData [i]), false);
				} else {
					m_ResultItemLabel [i].text = StringUtil.GetCountString (COUNT_MAX, m_UserMessageData.GetItemData (m_MessageItemData [i]), true);
				}
				// The prefab height is kept and the width follows the sprite's native ratio. For
				// example, a 60×30 sprite in a 40×40 slot gives a rate of 2, so the icon ends 80
				// wide and 40 high.
				int origHeight = m_ResultItemSprite [i].height;
				int origWidth = m_ResultItemSprite [i].width;

				m_ResultItemSprite [i].MakePixelPerfect ();

				// 비율은 유지하면서 최대 사이즈로 변경
				float rate = (float)m_ResultItemSprite [i].width / (float)m_ResultItemSprite [i].height;
				m_ResultItemSprite [i].height = origHeight;
				m_ResultItemSprite [i].width = (int)(origWidth * rate);

				m_ResultItemObj[i].SetActive (true);
			}
		}
	}
}
