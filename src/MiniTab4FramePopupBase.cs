/*
 * Puts a four-tab mini frame on a popup's panel and sends the frame's close and tab clicks back to
 * the popup. FindGameObjects loads the frame under m_PopupPanelObj and InitScripts adds its script
 * and hooks up the callbacks. LateLoadPopup lets the subclass fill in the frame once the frame has
 * started.
 */
using UnityEngine;

/// <summary>
/// Popup base with the small four-tab frame. Subclasses set m_PopupPanelObj before calling
/// base.FindGameObjects, fill the frame in SetCommonFrameUIData and switch tabs in OnTabBtnClick.
/// </summary>
public class MiniTab4FramePopupBase : ScalablePopupBase
{
	protected GameObject					m_CommonFrameUIObj;
	protected PopupCommonMiniTab4FrameUI	m_CommonFrameUI;

	protected bool							m_LoadPopupComplete;

	public MiniTab4FramePopupBase() : base()
	{
		m_LoadPopupComplete = false;
	}

	public override void LateLoadPopup()
	{
		// The flag is set before SetCommonFrameUIData, so a subclass override already sees it as
		// true.
		m_LoadPopupComplete = true;
		SetCommonFrameUIData();
		base.LateLoadPopup();
	}

	protected override void FindGameObjects()
	{
		if (m_PopupPanelObj == null)
		{
			GL.Inst.DebugLogWarning("MiniTab4FramePopupBase::FindGameObjects() : m_PopupPanelObj is null!");
			return;
		}
		m_CommonFrameUIObj = Instantiate(Resources.Load("Prefabs/Popup/Common/CommonMiniTab4FrameUI")) as GameObject;
		m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
		SetObjectZPos(m_CommonFrameUIObj, 0f);

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// Needs the frame object that FindGameObjects created from the prefab.
		m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMiniTab4FrameUI>();
		m_CommonFrameUI.m_CloseBtnClickCallBack = OnCloseBtnClick;
		m_CommonFrameUI.m_TabBtnClickCallBack = OnTabBtnClick;

		base.InitScripts();
	}

	protected virtual void SetCommonFrameUIData() { }

	protected virtual void OnTabBtnClick(int index) { }

	protected virtual void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		HidePopup();
	}
}
