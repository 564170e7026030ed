/*
 * Alert popup content that shows only m_MsgText in its message label; the text must be set before
 * Start, because it is copied once and never read again.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/AlertPopup/AlertPopupWithNikeUI")]
public class AlertPopupWithNikeUI : MonoBehaviour {

    // Inspector Values
    public      string          m_MsgText;

    // Private Vars
    private     GameObject                  m_SimpleMsgLabelObj;
    private     UILabel                     m_SimpleMsgLabel;

    private void Start() {

		FindGameObjects();
        UpdateUIData();
	}

	private void FindGameObjects() {

        m_SimpleMsgLabelObj         =   this.transform.Find("LabelOffset/MsgLabel").gameObject;
        m_SimpleMsgLabel            =   m_SimpleMsgLabelObj.GetComponent<UILabel>();
	}

	private void UpdateUIData() {

        m_SimpleMsgLabel.text       =   m_MsgText;
	}
}
