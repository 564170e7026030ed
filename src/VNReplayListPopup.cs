using UnityEngine;

/// <summary>
/// Tabbed popup of the cleared stories, opened from the quest list's replay button. Tab index i is
/// VNReplayListType i: Replay lists each cleared story, VisualNovel each chapter (category).
/// </summary>
public class VNReplayListPopup : TabbedFramePopupBase
{
	private GameObject					m_ContentsUIObj = null;
	private VNReplayListPopupContentsUI	m_ContentsUI = null;
	private GLEnum.VNReplayListType		m_ActivatedTab;

	public VNReplayListPopup()
	{
		m_ActivatedTab = GLEnum.VNReplayListType.None;
	}

	/// <summary>
	/// A tab set before loading finishes is only stored; SetCommonFrameUIData applies it.
	/// </summary>
	public GLEnum.VNReplayListType ActiveTab
	{
		set
		{
			m_ActivatedTab = value;
			if (m_LoadPopupComplete)
			{
				m_CommonFrameUI.ActiveTab = (int)m_ActivatedTab;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.VNReplayListPopup, (int)m_ActivatedTab);
				m_ContentsUI.ActiveTab = m_ActivatedTab;
			}
		}
		get { return m_ActivatedTab; }
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/VNReplayListPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<VNReplayListPopupContentsUI>();
		m_ContentsUI.m_VNReplayListPopup = this;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.VNReplayListPopup);

		string[] titles = new string[(int)GLEnum.VNReplayListType.Count];
		for (int i = 0; i < titles.Length; ++i)
			titles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.VNReplayListPopup, i);
		m_CommonFrameUI.TabTitles = titles;

		ActiveTab = (m_ActivatedTab != GLEnum.VNReplayListType.None) ? m_ActivatedTab : GLEnum.VNReplayListType.Replay;
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		ActiveTab = (GLEnum.VNReplayListType)index;
	}
}
