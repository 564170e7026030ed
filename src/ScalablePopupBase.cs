using UnityEngine;

/// <summary>
/// Popup with a screen-wide background plane under its panel; a click on the plane goes to
/// OnBGClick. The popup shows at its full size at once, so OnShowingEnd follows LateLoadPopup.
/// </summary>
public class ScalablePopupBase : PopupBase
{
	protected GameObject	m_PopupBGPlaneObj;
	protected UISprite		m_PopupBGPlaneSprite;

	public ScalablePopupBase() : base()
	{
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
		OnShowingEnd();
	}

	protected override void FindGameObjects()
	{
		if (m_PopupPanelObj != null)
		{
			m_PopupBGPlaneObj = new GameObject("PopupBGPlane");
			m_PopupBGPlaneObj.transform.parent = m_PopupPanelObj.transform;
			m_PopupBGPlaneSprite = m_PopupBGPlaneObj.AddComponent<UISprite>();
			m_PopupBGPlaneSprite.width = (int)GL.Inst.UICameraScreenSize.x;
			m_PopupBGPlaneSprite.height = (int)GL.Inst.UICameraScreenSize.y;
			m_PopupBGPlaneSprite.depth = -1;
			m_PopupBGPlaneSprite.color = new Color(0f, 0f, 0f, 0.5f);
			m_PopupBGPlaneObj.AddComponent<BoxCollider>();
			SetObjectZPos(m_PopupBGPlaneObj, 10f);
		}

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		if (m_PopupBGPlaneObj != null)
			GL.Inst.InstallButtonMsg(m_PopupBGPlaneObj, gameObject, "OnBGClick");

		base.InitScripts();
	}

	/// <summary>
	/// Called once the popup is fully shown.
	/// </summary>
	protected virtual void OnShowingEnd()
	{
	}

	protected void SetPopupPos(Vector3 pos)
	{
		if (m_PopupPanelObj != null)
			m_PopupPanelObj.transform.position = pos;
	}
}
