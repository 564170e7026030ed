/*
 * Shows a waiting message with a live countdown and polls the server until it reports that play
 * can resume. The countdown target is m_CommonCBData's start time plus its duration, extended by a
 * random extra. m_CommonCBData must be assigned before Start runs. Start adds two timers: one
 * calls UpdateUIData every second and one calls CheckServerStatus every 60. When the countdown
 * reaches zero, UpdateUIData starts a check itself. Every check reports to CheckSessionCallBack,
 * which either moves to the logo scene, retries by creating a session, or adopts new wait data.
 * m_IsServerCheck marks a request in flight so the per-second tick does not send another.
 */
using UnityEngine;

public class CrackInfoPopupContentsUI : MonoBehaviour
{
	public bool m_IsClose;
	public CommonCBData m_CommonCBData;

	const float				SERVER_CHECK_INTERVER	= 60f;
	const int				SERVER_RETRY_INTERVER	= 10;
	const float				TIMEUI_UPDATE_INTERVER	= 1f;

	GameObject				m_TipUIObj;
	GameObject				m_TipLabelObj;

	GameObject				m_MsgUIObj;
	GameObject				m_MsgUIIconSpriteObj;
	GameObject				m_MsgUIMsgLabelObj;
	GameObject				m_MsgUITimeLabelObj;

	GameObject				m_BtnUIObj;
	GameObject				m_BtnBGSpriteObj;
	GameObject				m_BtnUILabelObj;

	UILabel					m_TipLabel;

	UILabel					m_MsgUIMsgLabel;
	UILabel					m_MsgUITimeLabel;

	UISprite				m_BtnBGSprite;
	UILabel					m_BtnUILabel;

	SimpleTimer				m_CheckTimer;
	SimpleTimer				m_UITimer;
	
	bool					m_IsServerCheck;
	int						m_PlusLeftTime;
	
	void Start()
	{
		m_IsServerCheck		= false;
		m_IsClose			= false;
		// Random.Range with int arguments excludes the maximum, so the extra is 0 to 29. It is
		// added to every duration below, which staggers the moment different clients reach zero.
		m_PlusLeftTime		= Random.Range( 0, 30 );
		
		FindGameObjects();
		InitScripts();
		
		SetUIData();

		// 서버 체크 타이머 갱신
		if ( m_CheckTimer == null )
		{			
			m_CheckTimer						= gameObject.AddComponent<SimpleTimer>();
			m_CheckTimer.m_Interval				= SERVER_CHECK_INTERVER;
			m_CheckTimer.m_IgnoreTimeScale		= false;
			m_CheckTimer.m_CallBack				= CheckServerStatus;
		}

		// UI 타이머 갱신
		if ( m_UITimer == null )
		{			
			m_UITimer							= gameObject.AddComponent<SimpleTimer>();
			m_UITimer.m_Interval				= TIMEUI_UPDATE_INTERVER;
			m_UITimer.m_IgnoreTimeScale			= false;
			m_UITimer.m_CallBack				= UpdateUIData;
		}

		GL.Inst.TimeMgr.UpdateServerTime();
	}

	private void FindGameObjects()
	{
		m_TipUIObj							= transform.Find( "TipUI" ).gameObject;
		m_TipLabelObj						= m_TipUIObj.transform.Find ( "TipLabel" ).gameObject;

		m_MsgUIObj							= transform.Find( "MessageUI" ).gameObject;
		m_MsgUIIconSpriteObj				= m_MsgUIObj.transform.Find ( "IconSprite" ).gameObject;
		m_MsgUIMsgLabelObj					= m_MsgUIObj.transform.Find ( "MsgLabel" ).gameObject;
		m_MsgUITimeLabelObj					= m_MsgUIObj.transform.Find ( "TimeLabel" ).gameObject;

		m_BtnUIObj							= transform.Find( "ButtonUI" ).gameObject;
		m_BtnBGSpriteObj					= m_BtnUIObj.transform.Find ( "BGSprite" ).gameObject;
		m_BtnUILabelObj						= m_BtnUIObj.transform.Find ( "BtnLabel" ).gameObject;

		m_TipLabel							= m_TipLabelObj.GetComponent<UILabel>();

		m_MsgUIMsgLabel						= m_MsgUIMsgLabelObj.GetComponent<UILabel>();
		m_MsgUITimeLabel					= m_MsgUITimeLabelObj.GetComponent<UILabel>();

		m_BtnBGSprite						= m_BtnBGSpriteObj.GetComponent<UISprite>();
		m_BtnUILabel						= m_BtnUILabelObj.GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// The handler is looked up by this name string, so renaming OnExitBtnClick breaks the
		// button.
		GL.Inst.InstallButtonMsg( m_BtnUIObj, gameObject, "OnExitBtnClick" );
	}

	private void SetUIData()
	{
		m_TipLabel.text					= GL.Inst.LocalStringMgr.GetPopupTipString( GLEnum.PopupType.CrackInfoPopup );
		m_MsgUIMsgLabel.text			= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.CrackInfo );
	
		m_BtnUILabel.text				= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.CrackExitBtn );
		// The background is sized to fit the button text. For example, a label 120 wide gives a
		// sprite 170 wide.
		m_BtnBGSprite.width				= (int)m_BtnUILabel.width + 50;
	
		// The countdown is filled once right away so the label is not blank until the first UI
		// timer tick.
		UpdateUIData();
	}

	private void UpdateUIData()
	{
		// The remaining time is counted toward the completion time of StartTime plus DurationTime
		// plus the random extra. For example, DurationTime 300 and an extra of 12 complete 312
		// after StartTime.
		System.TimeSpan diffSpan		= GL.Inst.TimeMgr.GetRemainTime ( GL.Inst.TimeMgr.GetCompleteTime( m_CommonCBData.StartTime, m_CommonCBData.DurationTime + m_PlusLeftTime ) );
		m_MsgUITimeLabel.text			= string.Format ( GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.CrackWaitTime ), StringUtil.GetTextTime( diffSpan ) );

		Vector2 pos						= m_MsgUIIconSpriteObj.transform.localPosition;
		// The icon is placed half the printed text width plus 15 to the left of the origin. For
		// example, text 200 wide gives x = -115.
		pos.x							= -(m_MsgUITimeLabel.printedSize.x / 2) - 15;
		m_MsgUIIconSpriteObj.transform.localPosition = pos;

		// 서버 체크
		if ( diffSpan.TotalSeconds <= 0 && m_IsServerCheck == false )
		{
			CheckServerStatus();
		}
	}

	private void CheckServerStatus()
	{
		// This is set before the request so the per-second check in UpdateUIData does not issue
		// duplicates while one is outstanding.
		m_IsServerCheck							= true;

		// With a login ID the existing session is checked; without one a new session is created.
		// Both report to the same callback.
		if ( string.IsNullOrEmpty( GL.Inst.AccountMgr.LoginID ) == false )
		{			
			GL.Inst.HttpNetMgr.CheckSession( CheckSessionCallBack );
		}
		else
		{
			GL.Inst.HttpNetMgr.CreateSession( DM.Inst.ConfigData.LanguageCode, CheckSessionCallBack ); // 세션 재연결
		}
	}

	private void CheckSessionCallBack( CommonCBData cbData )
	{
		// This is cleared first so that any result allows the next check. Case 1 sets it again
		// because it sends a new request.
		m_IsServerCheck							= false;

		switch ( cbData.ResCode )
		{
			case 0:
			case 2:
			case 3:
			case 10:
				// Both timers are stopped before the scene change so neither callback fires again
				// on this object.
				m_CheckTimer.enabled			= false;
				m_UITimer.enabled				= false;
				m_IsClose						= true;
				GL.Inst.SceneMgr.CurrScene.LaunchNextScene( GLEnum.SceneType.LogoScene );
				break;

			case 1:
				m_IsServerCheck					= true;
				GL.Inst.HttpNetMgr.CreateSession( DM.Inst.ConfigData.LanguageCode, 
												  CheckSessionCallBack ); // 세션 재연결
				break;

			case 4:
				// The returned data replaces the countdown source. If that time has already
				// passed, the countdown restarts from server time with 10 plus the extra. For
				// example, an extra of 12 gives 22, so the next check waits that long instead of
				// firing on the next tick.
				m_CommonCBData					= cbData;
				// 타임 꼬임 방지
				System.TimeSpan diffSpan		= GL.Inst.TimeMgr.GetRemainTime ( GL.Inst.TimeMgr.GetCompleteTime( m_CommonCBData.StartTime, m_CommonCBData.DurationTime + m_PlusLeftTime ) );
				if ( diffSpan.TotalSeconds <= 0 )
				{
					m_CommonCBData.StartTime	= GL.Inst.TimeMgr.ServerTime;
					m_CommonCBData.DurationTime	= SERVER_RETRY_INTERVER + m_PlusLeftTime;				
				}

				break;
				
			// Other codes leave the timers running, so the 60-second timer keeps retrying.
			default:
				break;
		}
	}

	public void OnExitBtnClick()
	{
		GL.Inst.ShowConfirmPopup( GLEnum.MessageStringType.QuitGameConfirmTitle, 
								  GLEnum.MessageStringType.QuitGameConfirmMessage,
								  ( bool isOK) =>
								  	{
									  	if ( isOK )
									  	{
											// The application exits only when the player confirms;
											// cancelling leaves the popup and timers as they were.
											GL.Inst.ApplicationExit();
									  	}
								  	} );
	}
}
