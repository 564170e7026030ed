/*
 * Customer message popup. The caller sets its strings and type before loading. The constructor
 * reads the user data and defaults to type Default with no tip contents. FindGameObjects picks the
 * full prefab for Default and Guest and the simple prefab for every other type. InitScripts copies
 * the strings and user data into a CustomerMessagePopupContentsUI. The frame title falls back to
 * the localized popup title when m_Title is null or empty. Loading hides the bottom banner ad.
 */
using UnityEngine;

public class CustomerMessagePopup : MiniFramePopupBase
{
	public string				m_Title;
	public string				m_Tip;
	public string				m_TipContents;
	public string				m_HideContents;
	public string				m_Contents;
	public GLEnum.CustomerMessagePopupType		m_PopupType;

	const float					POPUP_WIDTH				= 900f;	
	const float					POPUP_HEIGHT			= 600f;

	private GameObject			m_ContentsUIObj;

	private CustomerMessagePopupContentsUI		m_ContentsUI;

	private UserInfoData		m_UserInfoData;

	public CustomerMessagePopup()
	{
		m_UserInfoData			= DM.Inst.UserInfoData;

		m_PopupType				= GLEnum.CustomerMessagePopupType.Default;
		m_TipContents			= null;
	}

	public override void LoadPopup ()
	{
		base.LoadPopup ();
	}

	public override void LateLoadPopup ()
	{
		GL.Inst.GoogleADMgr.HideBottomBanner ();
		base.LateLoadPopup ();
	}

	public override void DestroyPopup ()
	{
		base.DestroyPopup ();
	}

	protected override void InitVariables ()
	{
		// The base defaults are applied first and then overwritten by the fixed 900 by 600 size.
		base.InitVariables ();

		m_PopupWidth		= POPUP_WIDTH;
		m_PopupHeight		= POPUP_HEIGHT;
	}

	protected override void FindGameObjects ()
	{
		// Only Default and Guest use the full prefab.
		if ( m_PopupType == GLEnum.CustomerMessagePopupType.Default || m_PopupType == GLEnum.CustomerMessagePopupType.Guest )
		{
			m_PopupRootObj		= Instantiate ( Resources.Load ( "Prefabs/Popup/CustomerMessagePopup" ) ) as GameObject;
		}
		else
		{
			m_PopupRootObj		= Instantiate ( Resources.Load ( "Prefabs/Popup/CustomerMessageSimplePopup" ) ) as GameObject;
		}

		// The root and panel are assigned before base.FindGameObjects, which uses them.
		m_PopupRootObj.transform.parent		= GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj						= m_PopupRootObj.transform.Find ( "PopupPanel" ).gameObject;
		m_ContentsUIObj						= m_PopupPanelObj.transform.Find ( "ContentsUI" ).gameObject;

		base.FindGameObjects ();
	}

	protected override void InitScripts ()
	{
		// The strings are copied here, so changes made after InitScripts do not reach the contents
		// UI.
		m_ContentsUI						= m_ContentsUIObj.AddComponent<CustomerMessagePopupContentsUI>();
		m_ContentsUI.m_CustomerPopup		= this;
		m_ContentsUI.m_CustomerPopupPanel 	= m_PopupPanel;
		m_ContentsUI.m_UserInfoData			= m_UserInfoData;
		m_ContentsUI.m_Tip					= m_Tip;
		m_ContentsUI.m_HideContents			= m_HideContents;
		m_ContentsUI.m_TipContents			= m_TipContents;
		m_ContentsUI.m_Contents				= m_Contents;
		
		base.InitScripts ();
	}

	protected override void SetCommonFrameUIData ()
	{
		m_CommonFrameUI.Title				= string.IsNullOrEmpty ( m_Title ) ? GL.Inst.LocalStringMgr.GetPopupTitle ( GLEnum.PopupType.CustomerMessagePopup ) : m_Title;
	}
}
