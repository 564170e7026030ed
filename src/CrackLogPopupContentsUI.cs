/*
 * Fills the crack log popup with one line per territory whose crack count is nonzero. Positive
 * counts use the west word, negative counts use the east word, and each line shows the count's
 * magnitude. The background then grows to fit the text. The owning popup, its panel and the data
 * list must be set before Start, as CrackLogPopup.InitScripts does. The close button plays a click
 * sound and asks the owner to close.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CrackLogPopupContentsUI : MonoBehaviour
{
	public CrackLogPopup m_CrackLogPopup;
	public UIPanel m_PopupPanel;
	public List<TerritoryCrackListCBData.TerritoryCrackData>	m_TerritoryCrackDataList;
	
	private GameObject				m_ContentsObj;
	private GameObject				m_ContentsPanelObj;
	private GameObject				m_ContentsBGSpriteObj;
	private GameObject				m_TitleLabelObj;
	private GameObject				m_LogLabelObj;
	private GameObject				m_BtnUIObj;
	private GameObject				m_BtnBGSpriteObj;
	private GameObject				m_BtnUILabelObj;
	
	private UIPanel					m_ContentsPanel;
	private UISprite				m_ContentsBGSprite;
	private UILabel					m_TitleLabel;
	private UILabel					m_LogLabel;
	private UILabel					m_BtnUILabel;
	
	private void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}
	
	private void FindGameObjects()
	{		
		m_ContentsObj					= transform.Find ( "Contents" ).gameObject;
		m_ContentsPanelObj				= m_ContentsObj.transform.Find ( "CrackLogPanel" ).gameObject;
		m_ContentsBGSpriteObj			= m_ContentsPanelObj.transform.Find ( "BGSprite" ).gameObject;
		m_TitleLabelObj					= m_ContentsPanelObj.transform.Find ( "TitleLabel" ).gameObject;
		m_LogLabelObj					= m_ContentsPanelObj.transform.Find ( "LogLabel" ).gameObject;
		
		m_BtnUIObj						= transform.Find( "ButtonUI" ).gameObject;
		m_BtnUILabelObj					= m_BtnUIObj.transform.Find ( "BtnLabel" ).gameObject;
		
		m_ContentsPanel					= m_ContentsPanelObj.GetComponent<UIPanel>();
		m_ContentsBGSprite				= m_ContentsBGSpriteObj.GetComponent<UISprite> ();
		m_TitleLabel					= m_TitleLabelObj.GetComponent<UILabel>();
		m_LogLabel						= m_LogLabelObj.GetComponent<UILabel>();	
		
		m_BtnUILabel					= m_BtnUILabelObj.GetComponent<UILabel>();
		
		// The contents panel is drawn one depth above the popup panel. For example, popup depth 5
		// gives 6.
		m_ContentsPanel.depth			= m_PopupPanel.depth + 1;
	}
	
	private void InitScripts()
	{
		// The handler is found by this name string, so it must match OnCloseBtnClick.
		GL.Inst.InstallButtonMsg ( m_BtnUIObj, gameObject, "OnCloseBtnClick" );
	}
	
	private void SetUIData()
	{
		m_BtnUILabel.text				= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.OK );
		
		m_TitleLabel.text				= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.CrackLogTitle );	
		string dispFormat				= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.CrackLogContents );
		string dispMoveEast				= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.MoveEast );
		string dispMoveWest				= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.MoveWest );
		 
		StringBuilder sb				= new StringBuilder();
		// An empty list leaves the log text empty.
		foreach ( TerritoryCrackListCBData.TerritoryCrackData data in m_TerritoryCrackDataList )
		{			
			int crackCount				= data.CrackCount;
			string dispStr				= "";
			if ( crackCount > 0 )
				dispStr					= dispMoveWest;
			else if ( crackCount < 0 )
				dispStr					= dispMoveEast;
			else
				continue;
			
			// For example, a count of -3 formats the territory name with the east word and 3.
			sb.AppendFormat ( dispFormat, data.TerritoryName, dispStr, Mathf.Abs(crackCount) );
			sb.AppendLine ();			
		}
		
		m_LogLabel.text					= sb.ToString();
		// The width is kept and the height becomes the title height plus the log height plus 10.
		// For example, 40 and 120 give 170.
		GL.Inst.StretchUIWidget ( m_ContentsBGSprite, m_ContentsBGSprite.width, m_TitleLabel.height + m_LogLabel.height + 10 );
	}
	
	public void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound ( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
		// The sound is played before the close call.
		m_CrackLogPopup.ClosePopup ();
	}
}
