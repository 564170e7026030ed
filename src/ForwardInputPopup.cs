using UnityEngine;

/// <summary>
/// Forward Input Popup.
/// </summary>
public class ForwardInputPopup : MiniFramePopupBase
{
	#region property
	
	/// <summary>
	/// InitVariables copies these sizes into the base popup's width and height.
	/// </summary>
	private const float POPUP_WIDTH = 620;
	private const float POPUP_HEIGHT = 460;

	/// <summary>
	/// User message data
	/// </summary>
	public UserMessageData m_UserMessageData;

	/// <summary>
	/// Contents UI
	/// </summary>
	private GameObject m_ContentsUIObj;
	private ForwardInputPopupContentsUI m_ContentsUI;

	/// <summary>
	/// User info data
	/// </summary>
	private UserInfoData m_UserInfoData;
	#endregion

	#region constructor
	/// <summary>
	/// Constructor
	/// </summary>
	public ForwardInputPopup() : base()
	{
		// User info is read when the popup is constructed and passed later to the contents UI in
		// InitScripts.
		m_UserInfoData = DM.Inst.UserInfoData;
	}
	#endregion

	#region method.
	/// <summary>
	/// Load Popup Event
	/// </summary>
	public override void LoadPopup()
	{
		base.LoadPopup();
	}
	
	/// <summary>
	/// After Load Popup Event
	/// </summary>
	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}

	/// <summary>
	/// Destroy Popup Event
	/// </summary>
	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	/// <summary>
	/// Inits the variables.
	/// </summary>
	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;	
		m_PopupHeight = POPUP_HEIGHT;
	}
	
	/// <summary>
	/// Finds the game objects.
	/// </summary>
	protected override void FindGameObjects()
	{
		// The root, popup panel and contents must be found before base.FindGameObjects, which runs
		// after these are set.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ForwardInputPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;		
		
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}
	
	/// <summary>
	/// Inits the scripts.
	/// </summary>
	protected override void InitScripts()
	{
		// Fields are assigned right after AddComponent, so they are set before the component's
		// Start, and before base.InitScripts.
		m_ContentsUI = m_ContentsUIObj.AddComponent<ForwardInputPopupContentsUI>();
		m_ContentsUI.m_ForwardInputPopup = this;
		m_ContentsUI.m_UserMessageData = m_UserMessageData;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;

		base.InitScripts();
	}
	
	/// <summary>
	/// Sets the common frame user interface data.
	/// </summary>
	protected override void SetCommonFrameUIData()
	{
		// Only the title is set, and the base version is not called.
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ForwardInputPopup);
	}
	#endregion
}
