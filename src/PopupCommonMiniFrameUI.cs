using System;
using UnityEngine;

/// <summary>
/// Centered small frame with a title and a close button, laid out from m_PopupWidth and
/// m_PopupHeight, which must be set before Start.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonMiniFrameUI")]
public class PopupCommonMiniFrameUI : MonoBehaviour
{
	public Action		m_CloseBtnClickCallBack;

	public float		m_PopupWidth;
	public float		m_PopupHeight;

	private GameObject	m_BGSpriteObj;
	private GameObject	m_CloseBtnObj;
	private GameObject	m_TitleUIObj;

	private UISprite	m_BGSprite;
	private UILabel		m_TitleLabel;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		DoStretch();
	}

	// Relies on the label found in Start.
	public string Title
	{
		set { m_TitleLabel.text = value; }
	}

	private void FindGameObjects()
	{
		m_BGSpriteObj = transform.Find("Anchor_MM/Offset/BGSprite").gameObject;
		m_CloseBtnObj = transform.Find("Anchor_MM/Offset/CloseBtn").gameObject;
		m_TitleUIObj = transform.Find("Anchor_MM/Offset/TitleUI").gameObject;

		m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
		m_TitleLabel = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// The frame draws under the popup's panel.
		DestroyImmediate(GetComponent<UIPanel>());
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
	}

	private void DoStretch()
	{
		GL.Inst.StretchUIWidget(m_BGSprite, m_PopupWidth, m_PopupHeight);

		Vector3 pos = m_TitleUIObj.transform.localPosition;
		pos.x = 0f;
		pos.y = m_PopupHeight / 2f - 30f;
		m_TitleUIObj.transform.localPosition = pos;

		pos = m_CloseBtnObj.transform.localPosition;
		pos.x = m_PopupWidth / 2f - 45f;
		pos.y = m_PopupHeight / 2f - 45f;
		m_CloseBtnObj.transform.localPosition = pos;
	}

	public void ChangePopupSize(float width, float height)
	{
		m_PopupWidth = width;
		m_PopupHeight = height;
		if (m_BGSprite != null)
			DoStretch();
	}

	private void OnCloseBtnClick()
	{
		if (m_CloseBtnClickCallBack != null)
			m_CloseBtnClickCallBack();
	}
}
