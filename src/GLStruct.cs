using UnityEngine;

/// <summary>
/// Small structs shared by the UI.
/// </summary>
public class GLStruct
{
	/// <summary>
	/// One tab button of a tabbed frame. A struct: the frames fill the array's elements field by field.
	/// </summary>
	public struct TabButton
	{
		public GameObject		m_TabBtnObj;
		public UIButtonScale	m_TabBtnScale;
		public UISprite			m_TabBtnBGSprite;
		public UILabel			m_TabBtnLabel;
		public GameObject		m_NewBtnObj;
	}
}
