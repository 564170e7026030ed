/*
 * Loads the collection popup prefab, wires a CollectionPopupContentsUI to it and keeps the active
 * tab, which both the frame's tab buttons and the contents follow. A frame tab index and a
 * CollectionType value are the same number, so titles, tips and clicks all convert by casting.
 */
using UnityEngine;

/// <summary>
/// The hero collection popup, with a tab for each CollectionType (collections in progress,
/// completed collections). Tab titles and tips are looked up by CollectionType value.
/// </summary>
public class CollectionPopup : TabbedFramePopupBase
{
	private GameObject				m_ContentsUIObj = null;
	private CollectionPopupContentsUI	m_ContentsUI = null;

	private GLEnum.CollectionType	m_ActivatedTab = GLEnum.CollectionType.None;

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	/// <summary>
	/// Before the frame is loaded only the value is kept; SetCommonFrameUIData shows it.
	/// </summary>
	public GLEnum.CollectionType ActiveTab
	{
		get
		{
			return m_ActivatedTab;
		}
		set
		{
			m_ActivatedTab = value;

			// While m_LoadPopupComplete is false, or for None, the value is only stored;
			// afterwards the frame highlight, the contents rebuild and the tip change together.
			if (m_LoadPopupComplete && m_ActivatedTab != GLEnum.CollectionType.None)
			{
				m_CommonFrameUI.ActiveTab = (int)m_ActivatedTab;
				m_ContentsUI.ActiveTab = m_ActivatedTab;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.CollectionPopup, (int)m_ActivatedTab);
			}
		}
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/CollectionPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<CollectionPopupContentsUI>();
		m_ContentsUI.m_CollectionPopup = this;
		m_ContentsUI.m_CollectionPopupPanel = m_PopupPanel;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.CollectionPopup);

		// One title per CollectionType below Count, looked up with the type's value as the tab
		// index.
		string[] tabTitles = new string[(int)GLEnum.CollectionType.Count];
		for (int i = 0; i < tabTitles.Length; i++)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.CollectionPopup, i);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		// Assigned through the property so the setter's display step runs; a tab chosen before
		// loading is kept, otherwise HeroLevel is shown first.
		ActiveTab = (m_ActivatedTab == GLEnum.CollectionType.None) ? GLEnum.CollectionType.HeroLevel : m_ActivatedTab;
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Clicks pass the tab index, which becomes the CollectionType of the same value.
		ActiveTab = (GLEnum.CollectionType)index;
	}
}
