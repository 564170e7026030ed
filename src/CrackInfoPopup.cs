/*
 * Builds a crack info popup whose closing is controlled by its contents. FindGameObjects
 * instantiates the prefab under the game UI root and finds the title label and contents object.
 * InitScripts attaches CrackInfoPopupContentsUI and passes it m_CommonCBData. LateLoadPopup sets
 * the localized title before the base runs. A background click does nothing. ClosePopup hides the
 * popup only when the contents' m_IsClose is true, and otherwise routes to the contents' exit
 * handler.
 */
using UnityEngine;
using System;

public class CrackInfoPopup : ScalablePopupBase
{
	/// <summary>
	/// Copied into the contents UI during InitScripts, so it must be assigned before that runs.
	/// </summary>
	public CommonCBData m_CommonCBData;

	private CrackInfoPopupContentsUI 	m_ContentsUI;
	private GameObject 					m_TitleUIObj;
	private GameObject 					m_TitleLabelObj;
	private GameObject 					m_ContentsUIObj;

	private UILabel					m_TitleLabel;

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// The title label was found in FindGameObjects, so the title can be set here before the
		// base late load.
		SetUIData();
		base.LateLoadPopup();
	}	

	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	/*===========================================================
	 * <G>GameObject Fine, Init</G>
	 *=========================================================*/
	protected override void FindGameObjects()
	{
		m_PopupRootObj  = Instantiate(Resources.Load("Prefabs/Popup/CrackInfoPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_TitleUIObj 	= m_PopupPanelObj.transform.Find("Anchor_MM/Offset/TitleUI").gameObject;
        m_TitleLabelObj = m_TitleUIObj.transform.Find("TitleLabel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("Anchor_MM/Offset/ContentsUI").gameObject;

        m_TitleLabel   = m_TitleLabelObj.GetComponent<UILabel>();

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
        m_ContentsUI 		 = m_ContentsUIObj.AddComponent<CrackInfoPopupContentsUI>();
        m_ContentsUI.m_CommonCBData = m_CommonCBData;

        base.InitScripts();		
	}

	/*===========================================================
	 * <G>Popup Base Action Override</G>
	 *=========================================================*/
	// 빈화면 클릭 시 닫히지 않도록 설정
	protected override void OnBGClick()
	{
		// 닫히지 않도록	
	}

	// 단 닫기 요청이 있으면 실제 닫는다
	public override void ClosePopup()
	{
		// Closing is gated on the contents' flag. Until it is set, a close request goes through
		// the exit button logic instead of hiding the popup.
		if(m_ContentsUI.m_IsClose == true)
		{
			// Hides through HidePopup directly rather than the base ClosePopup, so this override
			// is not entered again.
			base.HidePopup();
		}
		else
		{
			// Lets the contents decide how an exit is handled; it may later set m_IsClose and
			// close the popup.
			m_ContentsUI.OnExitBtnClick();
		}
	}

	void SetUIData()
	{
		m_TitleLabel.text   = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.CrackInfoPopup);
	}
}
