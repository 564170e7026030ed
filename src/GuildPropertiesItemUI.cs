/*
 * Holds TextItemUI, a component that shows an icon beside a localized title-value line and can
 * redraw it when the value text changes.
 */
using UnityEngine;

public class GuildPropertiesItemUI
{
	public class TextItemUI : MonoBehaviour
	{
		public GLEnum.PopupIconType m_TitleIconType;
		public GLEnum.ButtonStringType m_TitleText;
		public string m_MessageText;

		IconTextUI	m_IconTextUI;

		//=============================================================
		// UNITY
		//=============================================================
		void	Start()
		{
			FindGameObjects();
			SetUIData();
		}

		//=============================================================
		// GuildPropertiesItemUI.TextItemUI
		//=============================================================
		protected virtual void	FindGameObjects()
		{
			// IconTextUI is created here at Start with fixed icon and text scales; SetUIData draws
			// through it.
			m_IconTextUI = gameObject.AddComponent<IconTextUI>();
			m_IconTextUI.m_IconDefSize = new Vector2(0.92f, 0.92f);
			m_IconTextUI.m_DefSize = new Vector2(1.1f, 1.1f);
		}
		protected virtual void	SetUIData()
		{
			m_IconTextUI.SetData(
				m_TitleIconType,
				GL.Inst.LocalStringMgr.GetTitleValueString(m_TitleText, m_MessageText));
		}

		public void	UpdateMessageText(string msg)
		{
			// Stores the new value so later redraws keep it, then redraws at once.
			m_MessageText = msg;
			SetUIData();
		}
	}
}
