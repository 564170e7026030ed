/*
 * Builds an alert popup that shows a tip line, a message and optional icon-and-text rows, sized to
 * fit its text. Start first finds the child objects by path. SetUIData then fills the labels and
 * measures them. From that measured size it stretches the three backgrounds and places the title,
 * message, button and rows. The hidden SpriteMsgUI child is a template, and one clone per entry in
 * m_SpriteMsgDataList is stacked under the message.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/AlertPopup/AlertPopupTipUI")]
public class AlertPopupTipUI : MonoBehaviour {

	/// <summary>
	/// Floor sizes for the measured text area, so short text still gets a popup at least 500 by 50.
	/// TEXT_HEIGHT is also the vertical spacing between the icon rows.
	/// </summary>
	const float	MIN_WIDTH				=	500f;
	const float	MIN_HEIGHT				=	50f;
	const float TEXT_HEIGHT				=	30f;

	// Inspector Values.....................................
	public		GameObject			m_TitleUIObj;
	public		GameObject			m_ButtonUIObj;
	public		UISprite			m_BGSprite;
	public		string				m_TipText;
	public		string				m_MsgText;
	public		SpriteMessageData[]	m_SpriteMsgDataList;

	// Private Vars...................................
	private		GameObject	m_TipUI;
	private		GameObject	m_MessageUI;
	private		GameObject  m_SpriteMsgUIObjSrc;
	private		GameObject	m_TipBGSpriteObj;
	private		GameObject	m_TipLabelObj;
	private		GameObject	m_MessageBGSpriteObj;
	private		GameObject	m_MessageLabelObj;

	private		UISprite	m_TipBGSprite;
	private		UISprite	m_MessageBGSprite;
	private		UILabel		m_TipLabel;
	private		UILabel		m_MessageLabel;


	/// <summary>
	/// FindGameObjects must run first, because SetUIData writes through the label and sprite
	/// references it fills.
	/// </summary>
	private void Start() {

		FindGameObjects();
		SetUIData();
	}

	private void FindGameObjects() {
		m_TipUI				=	transform.Find("TipUI").gameObject;
		m_MessageUI			=	transform.Find("MessageUI").gameObject;
		m_SpriteMsgUIObjSrc	=	transform.Find("SpriteMsgUI").gameObject;

		m_TipBGSpriteObj	=	m_TipUI.transform.Find("BGSprite").gameObject;
		m_TipLabelObj		=	m_TipUI.transform.Find("LabelOffset/TipLabel").gameObject;
		m_MessageBGSpriteObj=	m_MessageUI.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj	=	m_MessageUI.transform.Find("LabelOffset/MsgLabel").gameObject;

		m_TipBGSprite		=	m_TipBGSpriteObj.GetComponent<UISprite>();
		m_TipLabel			=	m_TipLabelObj.GetComponent<UILabel>();

		m_MessageBGSprite	=	m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel		=	m_MessageLabelObj.GetComponent<UILabel>();

        // Hiding the template keeps it from showing as an extra row of its own; only its clones
        // are displayed.
        m_SpriteMsgUIObjSrc.SetActive(false);
	}

	private void SetUIData() {
		m_TipLabel.text		=	m_TipText;
		m_MessageLabel.text	=	m_MsgText;

        // 가로 최대값 체크, 팁 or 메시지 더 큰 값 찾기
        float tipW		=	m_TipLabel.printedSize.x * m_TipLabel.transform.localScale.x;	
        float tipH		=	m_TipLabel.printedSize.y * m_TipLabel.transform.localScale.y;
        float msgW		=	m_MessageLabel.printedSize.x * m_MessageLabel.transform.localScale.x;	
        float msgH		=	m_MessageLabel.printedSize.y * m_MessageLabel.transform.localScale.y;	
        // Example: a tip 300 wide and a message 620 wide give label_w 620. The outer background
        // then becomes 720 wide and the tip and message backgrounds 640 wide.
        float label_w	=	Mathf.Max(tipW, msgW, MIN_WIDTH);
        float label_h	=	Mathf.Max(tipH, msgH, MIN_HEIGHT);

        GL.Inst.StretchUIWidget(m_BGSprite, label_w + 100f, label_h + 210f);
		GL.Inst.StretchUIWidget(m_TipBGSprite, label_w + 20f);
		GL.Inst.StretchUIWidget(m_MessageBGSprite, label_w + 20f, label_h + TEXT_HEIGHT);

		m_TitleUIObj.transform.localPosition			=	new Vector2((label_w * 0.5f - 100f) * -1f, label_h * 0.5f + 150f);
		m_MessageLabelObj.transform.localPosition		=	new Vector2(label_w * 0.5f * -1f, label_h * 0.5f); 
		m_ButtonUIObj.transform.localPosition			=	new Vector2(0f, label_h * 0.5f * -1f - MIN_HEIGHT);

		if(m_SpriteMsgDataList != null) {

			int count		=	m_SpriteMsgDataList.Length;
			// The rows are centred on zero: with three entries posY is 30 and the rows land at 30,
			// 0 and -30. A null list skips this block, and an empty one makes the loop run zero
			// times.
			float posY		=	(TEXT_HEIGHT * 0.5f) * (count - 1) ;


			for(int i = 0 ; i < count ; i++) {

				GameObject spriteMsgUIObj	=	GameObject.Instantiate(m_SpriteMsgUIObjSrc);

				// Each clone goes under the template's parent with the template's scale, so it
				// shares the template's coordinate space.
				spriteMsgUIObj.transform.parent		=	m_SpriteMsgUIObjSrc.transform.parent;
				spriteMsgUIObj.transform.localScale	=	m_SpriteMsgUIObjSrc.transform.localScale;
				spriteMsgUIObj.SetActive(false);

				Vector2 pos							=	new Vector2(label_w * 0.5f * -1f + 10f, posY - (TEXT_HEIGHT * i));

				spriteMsgUIObj.transform.localPosition	=	pos;

				SpriteMsgUI spriteMsgUI				=	spriteMsgUIObj.AddComponent<SpriteMsgUI>();
				spriteMsgUI.m_SpriteMessageData		=	m_SpriteMsgDataList[i];

				// The clone is activated only after its data is set, so SpriteMsgUI has
				// m_SpriteMessageData ready when it starts.
				spriteMsgUIObj.SetActive(true);
			}
		}
	}
}
