/*
 * Runs the quest, mail and event buttons on the main UI; each button has a count badge and a new
 * mark. Start caches the child objects, wires clicks by method name and sets localized labels. It
 * then calls UpdateButtonState to refresh all three buttons. Each Update method first resets its
 * button to zero, then returns early when MainUIManager has no current territory, so the buttons
 * are left blank rather than keep stale numbers. Otherwise it reads counts from the territory's
 * user data and passes them to the matching SetXButtonState method.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/MainUI/EventButtonUI")]
public class EventButtonUI : MonoBehaviour 
{
	// 상수 ==============================================================
	private const int MAX_COUNT = 999;
	// ==================================================================

	// 캐쉬
	private GameObject	m_BtnQuestObj = null;
	private GameObject	m_BtnQuestLabelObj = null;
	private	GameObject	m_BtnQuestCountObj = null;
	private	GameObject	m_BtnQuestCountLabelObj = null;
	private	GameObject	m_BtnQuestNewMarkSpriteObj = null;
	private GameObject	m_BtnMailObj = null;
	private GameObject	m_BtnMailLabelObj = null;
	private	GameObject	m_BtnMailCountObj = null;
	private	GameObject	m_BtnMailCountLabelObj = null;
	private	GameObject	m_BtnMailNewMarkSpriteObj = null;
	private GameObject	m_BtnEventObj = null;
	private GameObject	m_BtnEventLabelObj = null;
	private	GameObject	m_BtnEventCountObj = null;
	private	GameObject	m_BtnEventCountLabelObj = null;
	private	GameObject	m_BtnEventNewMarkSpriteObj = null;
	private UISprite	m_BtnQuestNewMarkSprite;
	private UILabel		m_BtnQuestLabel;
	private UILabel		m_BtnQuestCountLabel;
	private UISprite	m_BtnMailSprite;
	private UILabel		m_BtnMailLabel;
	private UILabel		m_BtnMailCountLabel;
	private UILabel		m_BtnEventLabel;
	private UILabel		m_BtnEventCountLabel;
	// ==================================================================

	// 초기화
	void Start()
	{
		FindGameObjects();
		InitScripts();

		SetUIData();

		UpdateButtonState();
	}
	// ==================================================================

	// Mail 버튼 GameObject 반환
	public GameObject BtnMail { get { return m_BtnMailObj; } }
	// ==================================================================
	
	// 버튼 상태 갱신
	public void	UpdateButtonState()
	{
		UpdateMessageButton();
		UpdateQuestButtonByList();
		UpdateEventButton();
	}
	// ==================================================================

	// 메시지 버튼 세팅
	public void	UpdateMessageButton()
	{
		// Clears the badge first, so a missing territory leaves the button empty.
		SetMessageButtonState(0, 0);

		TerritoryData territoryData = MainUIManager.Inst.CurrTerritoryData;

		if(territoryData == null)
		{
			return;
		}

		// Only New messages in the Important group drive the new mark. The badge counts New plus
		// Listed messages of every group: for example 2 new and 3 listed gives a badge of 5.
		int importantCount = territoryData.UserInfoData.GetMessageCount(GLEnum.MessageGroupType.Important, GLEnum.MessageState.New);
		int newCount = territoryData.UserInfoData.GetMessageCount(GLEnum.MessageState.New);
		newCount += territoryData.UserInfoData.GetMessageCount(GLEnum.MessageState.Listed);
		
		// The important count goes into the second parameter, which switches the mail new mark on
		// or off.
		SetMessageButtonState(newCount, importantCount);
	}
	// ==================================================================

	// 퀘스트 버튼 세팅 / StartQuest를 이용한 갱신
	public void	UpdateQuestButtonByList(long orderedID)
	{
		UpdateQuestButtonByList();
	}
	// ==================================================================

	// 퀘스트 버튼 세팅 / GetQuestList를 이용한 갱신
	public void UpdateQuestButtonByList()
	{
		SetQuestButtonState(0, 0, 0);

		TerritoryData territoryData = MainUIManager.Inst.CurrTerritoryData;

		if(territoryData == null)
		{
			return;
		}

		// Each count is the length of a list fetched from the user data with the flag false.
		int orderedCount = territoryData.UserInfoData.GetUserQuestList(GLEnum.QuestProgressType.Ordered, false).Count;
		int newCount = territoryData.UserInfoData.GetUserQuestList(GLEnum.QuestProgressType.New, false).Count;
		int rewardCount = territoryData.UserInfoData.GetUserQuestList(GLEnum.QuestProgressType.Reward, false).Count;

		// The badge counts ordered plus reward quests but not new ones. Example: 2 ordered, 1
		// reward and 4 new give a badge of 3, with the mark on and the reward sprite chosen.
		SetQuestButtonState(orderedCount + rewardCount, newCount, rewardCount);
	}
	// ==================================================================

	// 퀘스트 버튼 세팅 / GetQuestCount를 이용한 갱신
	public void	UpdateQuestButtonByCount()
	{
		SetQuestButtonState(0, 0, 0);

		TerritoryData territoryData = MainUIManager.Inst.CurrTerritoryData;

		if(territoryData == null)
		{
			return;
		}

		// Same result as UpdateQuestButtonByList, but the counts come from GetQuestCount instead
		// of list lengths.
		int orderedCount = territoryData.UserInfoData.GetQuestCount(GLEnum.QuestProgressType.Ordered);
		int rewardCount = territoryData.UserInfoData.GetQuestCount(GLEnum.QuestProgressType.Reward);
		int newCount = territoryData.UserInfoData.GetQuestCount(GLEnum.QuestProgressType.New);

		SetQuestButtonState(orderedCount + rewardCount, newCount, rewardCount);
	}
	// ==================================================================

	// 이벤트 버튼 세팅
	public void	UpdateEventButton()
	{
		SetEventButtonState(0, false);
		
		TerritoryData territoryData = MainUIManager.Inst.CurrTerritoryData;

		if(territoryData == null)
		{
			return;
		}

		// Event counts come from DM event data rather than from the territory, but they are still
		// skipped when there is no territory.
		System.Collections.Generic.List<EventData.Event> eventList = DM.Inst.EventData.GetEventDataList();
		// The event new mark follows the ShowEventPopup config flag, not the event list.
		bool isNew = DM.Inst.ConfigData.ShowEventPopup;

		SetEventButtonState(eventList.Count, isNew);
	}
	// ==================================================================
	
	// GameObject 찾기
	private void FindGameObjects()
	{
        // These paths must match the prefab hierarchy; a missing child makes Find return null, and
        // the .gameObject access then throws.
        m_BtnQuestObj = transform.Find("Btn00_Quest").gameObject;
        m_BtnQuestLabelObj = m_BtnQuestObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnQuestCountObj = m_BtnQuestObj.transform.Find("CountBadge").gameObject;
        m_BtnQuestCountLabelObj = m_BtnQuestObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnQuestNewMarkSpriteObj = m_BtnQuestObj.transform.Find("NewMark").gameObject;

        m_BtnMailObj = transform.Find("Btn01_Mail").gameObject;
        m_BtnMailLabelObj = m_BtnMailObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnMailCountObj = m_BtnMailObj.transform.Find("CountBadge").gameObject;
        m_BtnMailCountLabelObj = m_BtnMailObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnMailNewMarkSpriteObj = m_BtnMailObj.transform.Find("NewMark").gameObject;

        m_BtnEventObj = transform.Find("Btn02_Event").gameObject;
        m_BtnEventLabelObj = m_BtnEventObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_BtnEventCountObj = m_BtnEventObj.transform.Find("CountBadge").gameObject;
        m_BtnEventCountLabelObj = m_BtnEventObj.transform.Find("CountBadge/LabelOffset/CountLabel").gameObject;
        m_BtnEventNewMarkSpriteObj = m_BtnEventObj.transform.Find("NewMark").gameObject;

        m_BtnQuestNewMarkSprite = m_BtnQuestNewMarkSpriteObj.GetComponent<UISprite>();
        m_BtnQuestLabel = m_BtnQuestLabelObj.GetComponent<UILabel>();
        m_BtnQuestCountLabel = m_BtnQuestCountLabelObj.GetComponent<UILabel>();
        // This sprite sits on the mail button root, so SetMessageButtonState can swap the whole
        // button's look.
        m_BtnMailSprite = m_BtnMailObj.GetComponent<UISprite>();
        m_BtnMailLabel = m_BtnMailLabelObj.GetComponent<UILabel>();
        m_BtnMailCountLabel = m_BtnMailCountLabelObj.GetComponent<UILabel>();
        m_BtnEventLabel = m_BtnEventLabelObj.GetComponent<UILabel>();
        m_BtnEventCountLabel = m_BtnEventCountLabelObj.GetComponent<UILabel>();
	}
	// ==================================================================
	
	// 스크립트 초기화
	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_BtnQuestObj, gameObject, "OnBtnQuestClick");
		GL.Inst.InstallButtonMsg(m_BtnMailObj, gameObject, "OnBtnMailClick");
		GL.Inst.InstallButtonMsg(m_BtnEventObj, gameObject, "OnBtnEventClick");
	}
	// ==================================================================
	
	// UI 데이터 설정
	private void SetUIData()
	{
        m_BtnQuestLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainEvent_Quest);
        m_BtnMailLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainEvent_Mail);
        m_BtnEventLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MainEvent_Event);
	}
	// ==================================================================
	
	// 메시지 버튼 상태 결정
	private void	SetMessageButtonState(int msgCount, int newCount)
	{
		// The button sprite switches on whether there is any message, and the badge hides at zero.
		m_BtnMailSprite.spriteName = SNConst.GetMailEventBtnSpriteName(msgCount > 0);
		m_BtnMailCountObj.SetActive(msgCount > 0);
		m_BtnMailCountLabel.text = GetCountString(msgCount);
		m_BtnMailNewMarkSpriteObj.SetActive(newCount > 0);
	}
	// ==================================================================

	// 퀘스트 버튼 상태 결정
	private void SetQuestButtonState(int questCount, int newCount, int rewardCount)
	{
		m_BtnQuestCountObj.SetActive(questCount > 0);
		m_BtnQuestCountLabel.text = GetCountString(questCount);
        // The reward variant of the mark sprite wins whenever at least one reward is pending;
        // otherwise the ordered variant is used.
        m_BtnQuestNewMarkSprite.spriteName = SNConst.GetQuestEventBtnNewMarkSpriteName((rewardCount > 0) ? GLEnum.QuestProgressType.Reward : GLEnum.QuestProgressType.Ordered);
        // The mark shows for new quests or pending rewards; ordered quests alone only raise the
        // badge.
        m_BtnQuestNewMarkSpriteObj.SetActive((newCount > 0) || (rewardCount > 0));
	}
	// ==================================================================

	// 이벤트 버튼 상태 결정
    private void	SetEventButtonState(int eventCount, bool isNew)
    {
		m_BtnEventCountObj.SetActive(eventCount > 0);
		m_BtnEventCountLabel.text = GetCountString(eventCount);
		m_BtnEventNewMarkSpriteObj.SetActive(isNew);
    }
	// ==================================================================

	// 버튼 콜백 ========================================================
	private void OnBtnQuestClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		QuestListPopup popup = GL.Inst.PopupMgr.ShowPopup<QuestListPopup>();
		// Always opens on the Main tab.
		popup.ActiveTab = GLEnum.QuestListType.Main;
	}
	
	private void OnBtnMailClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		MessageListPopup popup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
		// Always opens on the Normal tab.
		popup.ActiveTab = GLEnum.MessageListType.Normal;
	}
	
	private void OnBtnEventClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.PopupMgr.ShowPopup<EventMainPopup>();
	}
	// ==================================================================

	// 기타 ============================================================
	
	private string	GetCountString(int count)
	{
		// Example: 1000 becomes "999+", while 999 stays "999"; zero and negative values are
		// printed as they are.
		return count > MAX_COUNT ? MAX_COUNT.ToString() + "+" : count.ToString();
	}
	// ==================================================================
}
