using UnityEngine;

/// <summary>
/// Frame of the event popups (Prefabs/Popup/Common/EventRootFrameUI): a background sized to
/// m_PopupWidth by m_PopupHeight and a close button that m_IsHideCloseBtn hides. The sizes must be
/// set before Start. The close button calls m_CloseBtnClickCallBack, as the common frames do.
/// </summary>
[AddComponentMenu("Project/Popup/Common/EventRootFrameUI")]
public class EventRootFrameUI : MonoBehaviour
{
	public System.Action	m_CloseBtnClickCallBack;

	public float			m_PopupWidth;
	public float			m_PopupHeight;
	public bool				m_IsHideCloseBtn = false;

	private GameObject		m_CloseBtnObj;
	private UISprite		m_BGSprite;

	void Start()
	{
		m_BGSprite = transform.Find("Anchor_MM/Offset/BGSprite").GetComponent<UISprite>();
		m_CloseBtnObj = transform.Find("Anchor_MM/Offset/CloseBtn").gameObject;

		// The frame draws under the popup's panel.
		DestroyImmediate(GetComponent<UIPanel>());
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
		m_CloseBtnObj.SetActive(!m_IsHideCloseBtn);

		DoStretch();
	}

	/// <summary>
	/// The close button sits 45 outside the right edge and 45 below the top.
	/// </summary>
	private void DoStretch()
	{
		GL.Inst.StretchUIWidget(m_BGSprite, m_PopupWidth, m_PopupHeight);

		Vector3 localPos = m_CloseBtnObj.transform.localPosition;
		localPos.x = m_PopupWidth / 2f + 45;
		localPos.y = m_PopupHeight / 2f - 45;
		m_CloseBtnObj.transform.localPosition = localPos;
	}

	private void OnCloseBtnClick()
	{
		if (m_CloseBtnClickCallBack != null)
			m_CloseBtnClickCallBack();
	}
}
