/*
 * Shows a one-line chat preview on the main UI and opens the chatting popup when it is tapped.
 * Start caches the child objects and wires the background and icon as buttons. It then widens the
 * box to fit the screen and fills the label from the chatting manager. A SimpleTimer added in
 * Start calls UpdateADUIData every second, which turns on the reward mark once the user's
 * remaining ad time reaches zero, but only while the config flag allows it. UpdateNewMark keeps
 * the new-message mark hidden while the reward mark is up.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/MainUI/ChattingPreviewUI")]
public class ChattingPreviewUI : MonoBehaviour 
{
	// 상수 ==============================================================
	// 아이콘 유무에 따른 여백
	private const float	ICON_SPACE = 30f;
	// ==================================================================
	
	// 속성
	// 아이콘 유무
	public bool m_IsIconSpace = false;
	// ==================================================================

	// 캐쉬
	private GameObject  	    m_BGSpriteObj = null;
	private GameObject  	    m_IconSpriteObj = null;
	private GameObject  	    m_NewMarkSpriteObj = null;
	private GameObject  	    m_RewardMarkSpriteObj = null;
	private GameObject  	    m_ContentsLabelObj = null;
	private UISprite    	    m_BGSprite = null;
	private UILabel     	    m_ContentsLabel = null;
	/// <summary>
	/// Filled from DM.Inst in Start; the public Update methods read these and the cached objects,
	/// so they must not run before Start.
	/// </summary>
	private ConfigData  	    m_ConfigData;
	private UserInfoData   		m_UserInfoData;
	// ==================================================================
	
	// 플래그
	private	bool	    		m_IsChatAvailable = false;
	/// <summary>
	/// Whether the reward mark is showing now; UpdateADUIData sets it, and a click or
	/// UpdateADIconStatus clears it.
	/// </summary>
	private	bool				m_ShowADReward = false;
	/// <summary>
	/// Local copy of ConfigData.ShowADReward that gates UpdateADUIData; it is reloaded only in
	/// Start and UpdateADIconStatus, or cleared on click.
	/// </summary>
	private	bool				m_ShowADRewardConfig = false;
	// ==================================================================

	// 광고 보상 표시 타이머
	private SimpleTimer m_Timer = null;
	// ==================================================================

	// 초기화
	void Start()
	{
		m_IsChatAvailable = false;

		m_ConfigData = DM.Inst.ConfigData;
		m_UserInfoData = DM.Inst.UserInfoData;

		// Copied before the timer exists, so the first tick already sees the config value.
		m_ShowADRewardConfig = m_ConfigData.ShowADReward;

		FindGameObjects();
		InitScripts();

		// DoStretch shifts the position by the icon space, so it must run only once; a second call
		// would push the preview further right.
		DoStretch();
		SetUIData();

		// The timer is added only once; with an interval of 1, UpdateADUIData runs about once per
		// second, and m_IgnoreTimeScale is false.
		if(m_Timer == null)
		{
			m_Timer = gameObject.AddComponent<SimpleTimer>();
            m_Timer.m_Interval = 1f;
            m_Timer.m_IgnoreTimeScale = false;
			m_Timer.m_CallBack = UpdateADUIData;
		}
	}
	// ==================================================================

	// UI 데이터 업데이트
    public void UpdateUIData()
    {
		SetUIData();
    }
	// ==================================================================

	// 새 메시지 도착 표시
    public void UpdateNewMark()
    {
		// ORs together the new-message state of each channel enabled in config; a channel turned
		// off never lights the mark. Example: only guild is on and guild has a new message, so
		// isNew is true.
		bool isNew = false;

		if(m_ConfigData.ChatCommonOn == true)
		{
			isNew |= GL.Inst.ChattingMgr.IsNewMessage(GLEnum.ChattingMessageType.Common);
		}

		if(m_ConfigData.ChatKingdomOn == true)
		{
			isNew |= GL.Inst.ChattingMgr.IsNewMessage(GLEnum.ChattingMessageType.Kingdom);
		}

		if(m_ConfigData.ChatGuildOn == true)
		{
			isNew |= GL.Inst.ChattingMgr.IsNewMessage(GLEnum.ChattingMessageType.Guild);
		}

		if(m_ConfigData.ChatCountryOn == true)
		{
			isNew |= GL.Inst.ChattingMgr.IsNewMessage(GLEnum.ChattingMessageType.Country);
		}

		// The reward mark takes priority: the new mark shows only when there is news and no reward
		// is displayed.
		m_NewMarkSpriteObj.SetActive(isNew && (m_ShowADReward == false));
    }
	// ==================================================================

	// GameObject 찾기
	private void FindGameObjects()
	{
        m_BGSpriteObj = transform.Find("BGSprite").gameObject;
        m_IconSpriteObj = transform.Find("IconSprite").gameObject;
        m_NewMarkSpriteObj = transform.Find("NewMark").gameObject;
        m_RewardMarkSpriteObj = transform.Find("RewardMark").gameObject;
        m_ContentsLabelObj = transform.Find("LabelOffset/ContentsLabel").gameObject;

        m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
        m_ContentsLabel = m_ContentsLabelObj.GetComponent<UILabel>();

        // Both marks start hidden and are turned on later by UpdateNewMark and UpdateADUIData.
        m_NewMarkSpriteObj.SetActive(false);
        m_RewardMarkSpriteObj.SetActive(false);
	}
	// ==================================================================
	
	// 스크립트 초기화
	private void InitScripts()
	{
		// Clicks are routed by method name, so these strings must match the private callbacks
		// below.
		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");
		GL.Inst.InstallButtonMsg(m_IconSpriteObj, gameObject, "OnIconClick");
	}
	// ==================================================================
	
	// Stretch
	private void DoStretch()
	{
        float screenWidth = GL.Inst.UICameraScreenSize.x;
        // The offset is doubled, so with the icon the shift is 60 and without it 0.
        float iconSpace = m_IsIconSpace ? ICON_SPACE * 2f : 0f;

        // 아이콘 유무에 따른 위치 조정
        Vector2 posValue = transform.localPosition;
        posValue.x += iconSpace;
        transform.localPosition = posValue;

        // 메시지 창 가로 지정
		GL.Inst.StretchUIWidget(m_BGSprite, screenWidth - 310 - iconSpace);
		// Example at screen width 1280 with the icon: background 1280-310-60 = 910 and label
		// 1280-360-60 = 860, so the label stays 50 narrower than its background.
		GL.Inst.StretchUIWidget(m_ContentsLabel, screenWidth - 360 - iconSpace);
	}
	// ==================================================================
	
	// UI 데이터 설정
	private void SetUIData()
	{
		// Stored so that ShowChattingPopup can later refuse to open while chat is unavailable.
		m_IsChatAvailable = GL.Inst.ChattingMgr.IsChattingAvailable;

        if(m_IsChatAvailable == true)
        {
	    	ChattingMessageData messageData = GL.Inst.ChattingMgr.GetLastMessageData();

	    	// With no message yet, the logged-in text is shown, prefixed with the channel title
	    	// unless the current type is None.
	    	if(messageData == null)
	    	{
				GLEnum.ChattingMessageType messageType = GL.Inst.ChattingMgr.GetCurrentMessageType();
				GLEnum.ChattingMessageClass messageClass = GLEnum.ChattingMessageClass.User;
		    	
		    	if(messageType == GLEnum.ChattingMessageType.None)
		    	{
	    			m_ContentsLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChatServerLoggedInMessage);
		    	}
		    	else
		    	{
		    		m_ContentsLabel.text = string.Format("{0} {1}", GL.Inst.ChattingMgr.GetTitleString(messageType, messageClass), GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChatServerLoggedInMessage));
		    	}
	    	}
	    	else
	    	{
	    		// A positive TargetUserID selects the private-message format; the flag tells
	    		// whether the current user sent it.
	    		if(messageData.TargetUserID > 0)
	    		{
	    			m_ContentsLabel.text = messageData.GetPrivateMessageContentsForPreviewUI(messageData.UserID == m_UserInfoData.UserID);
	    		}
	    		else
	    		{
	    			m_ContentsLabel.text = messageData.GetMessageContentsForPreviewUI(false);
	    		}
	    	}
    	}
    	else
    	{
    		m_ContentsLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChatServerNotAvailableMessage);
            // While chat is unavailable, the new mark is forced off whatever UpdateNewMark last
            // set.
            m_NewMarkSpriteObj.SetActive(false);
    	}
	}
	// ==================================================================

	// 버튼 콜백 ========================================================
	private void OnBGClick()
	{
		ShowChattingPopup();
	}
	
	private void OnIconClick()
	{
		ShowChattingPopup();
	}
	// ==================================================================

	// 기타 ============================================================
	
	// ChattingPopup 보여주기
	private	void	ShowChattingPopup()
	{
		// The popup opens only while chat is available, but the reward-clearing block below runs
		// on every click.
		if(m_IsChatAvailable == true)
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
			ChattingPopup popup = GL.Inst.PopupMgr.ShowPopup<ChattingPopup>();
			popup.ActiveTab = (GLEnum.ChattingType)GL.Inst.ChattingMgr.GetCurrentMessageType();
            // When the popup closes, UpdateADIconStatus reloads the config flag.
            popup.m_CloseCallBack = UpdateADIconStatus;
		}

		if(m_ShowADReward == true)
		{
			// Writing false into the config and the local copy stops later timer ticks from
			// showing the mark again.
			m_ConfigData.ShowADReward = false;
			m_ShowADReward = m_ShowADRewardConfig = false;
			m_RewardMarkSpriteObj.SetActive(m_ShowADReward);
		}
	}
	
	public void	UpdateADIconStatus()
	{
		// Hides the mark and reloads the gate from config; if the config is still true, the next
		// tick with zero remaining time shows it again.
		m_ShowADReward = false;
		m_ShowADRewardConfig = m_ConfigData.ShowADReward;

		m_RewardMarkSpriteObj.SetActive(m_ShowADReward);
	}

	public void	UpdateADUIData()
	{
		// Once the mark is up, the ticks do nothing until a click or UpdateADIconStatus clears it.
		if(m_ShowADReward == true)
		{
			return;
		}

		if(m_ShowADRewardConfig == false)
		{
			return;
		}

		// 남은 시간이 없다면 보상 표시
		if(m_UserInfoData.ADTimeRemainingSeconds == 0)
		{
			// Only a remaining time of exactly zero shows the mark.
			m_ShowADReward = true;

			m_RewardMarkSpriteObj.SetActive(m_ShowADReward);
		}
	}
	// ==================================================================
}
