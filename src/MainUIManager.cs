/*
 * Builds and drives the main in-game HUD as a lazily created singleton. The constructor loads the
 * MainUIPanel prefab under the game UI root, looks up its child widgets by fixed paths, attaches a
 * behaviour component to each one and sizes the tutorial banner. Assigning CurrTerritoryData moves
 * every event subscription from the old territory to the new one, so widgets refresh when
 * territory, user-info or chat data change, and then sends message-count, quest-count and
 * chat-list requests. SetSceneType shows or hides the widget groups for each scene. Destroy
 * unsubscribes, destroys the panel and clears the instance, so the next Inst read rebuilds
 * everything.
 */
using UnityEngine;
using System.Collections.Generic;
public class MainUIManager
{
    /// <summary>
    /// Folder prefix for Resources.Load. FindGameObjects appends "MainUIPanel", so the prefab must
    /// sit at Prefabs/UI/MainUIPanel under a Resources folder.
    /// </summary>
    private const string UI_RES_PATH = "Prefabs/UI/";

    private UnityEngine.GameObject m_GameUIRootObj = null;
    /// <summary>
    /// The instantiated panel. Every other GameObject field below is a descendant of it, so
    /// destroying it in Destroy removes them all.
    /// </summary>
    private UnityEngine.GameObject m_MainUIPanelObj = null;
    private UnityEngine.GameObject m_MainButtonUIObj = null;
    /// <summary>
    /// The ButtonPanel child of the main button group. Its UIScrollView is reset on each scene
    /// change.
    /// </summary>
    private UnityEngine.GameObject m_MainButtonPanelObj = null;
    private UnityEngine.GameObject m_ResourceBarUIObj = null;
    private UnityEngine.GameObject m_UserNameBarUIObj = null;
    private UnityEngine.GameObject m_HeroProfileUIObj = null;
    private UnityEngine.GameObject m_QuickButtonUIObj = null;
    private UnityEngine.GameObject m_QuickButtonTaskUIObj = null;
    private UnityEngine.GameObject m_EventButtonUIObj = null;
    private UnityEngine.GameObject m_ChattingPreviewUIObj = null;
    private UnityEngine.GameObject m_LArrowButtonUIObj = null;
    private UnityEngine.GameObject m_RArrowButtonUIObj = null;
    private UnityEngine.GameObject m_TArrowButtonUIObj = null;
    private UnityEngine.GameObject m_BArrowButtonUIObj = null;
    private UnityEngine.GameObject m_TutorialUIObj = null;
    /// <summary>
    /// Parts of the tutorial banner: a background sprite and two labels. DoStretch sizes the sprite
    /// from the labels' printed widths.
    /// </summary>
    private UnityEngine.GameObject m_TutorialUIBGSpriteObj = null;
    private UnityEngine.GameObject m_TutorialMainLabelObj = null;
	private UnityEngine.GameObject m_TutorialSubLabelObj = null;
	private UnityEngine.GameObject m_GoogleButtonUIObj;
	private UnityEngine.GameObject m_TitleUIObj;
	private UnityEngine.GameObject m_TitleItemObj;
    private UnityEngine.GameObject m_BuildingMenuUIObj;
	
    /// <summary>
    /// Behaviours added in InitScripts, one per widget object. The public getters expose them, and
    /// InstallTerritoryCallBack wires their methods to territory and chat events.
    /// </summary>
    private MainButtonUI m_MainButtonUI = null;
    private ResourceBarUI m_ResourceBarUI = null;
    private UserNameBarUI m_UserNameBarUI = null;
    private HeroProfileUI m_HeroProfileUI = null;
    private QuickButtonUI m_QuickButtonUI = null;
    private QuickButtonTaskUI m_QuickButtonTaskUI = null;
    private EventButtonUI m_EventButtonUI = null;
    private ChattingPreviewUI m_ChattingPreviewUI = null;
    private ArrowButtonUI m_LArrowButtonUI = null;
    private ArrowButtonUI m_RArrowButtonUI = null;
    private ArrowButtonUI m_TArrowButtonUI = null;
    private ArrowButtonUI m_BArrowButtonUI = null;
	private MainTitleUI m_MainTitleUI = null;
    private BuildingMenuUI m_BuildingMenuUI = null;

	private UIScrollView m_MainButtonDraggablePanel = null;

    private UISprite m_TutorialUIBGSprite = null;
	private UILabel m_TutorialMainLabel = null;
	private UILabel m_TutorialSubLabel = null;

    /// <summary>
    /// The territory whose events the widgets are subscribed to. It is null until the first
    /// assignment through CurrTerritoryData.
    /// </summary>
    private TerritoryData m_CurrTerritoryData = null;
	/// <summary>
	/// Set by TutorialSetting when the matching quest is found. TutorialComplete hides the banner
	/// only when this is true.
	/// </summary>
	private bool m_IsTutorial;


	/// <summary>
	/// The last scene passed to SetSceneType. SetButtonUIUpdate replays it to the main buttons.
	/// </summary>
	private GLEnum.SceneType m_CurrentSceneType = GLEnum.SceneType.None;


	#region Singleton
    /// <summary>
    /// The order matters. FindGameObjects locates the objects the other two steps use, and
    /// InitScripts writes the label text that DoStretch then measures.
    /// </summary>
    private MainUIManager()
    {
        FindGameObjects();
        InitScripts();
		DoStretch();

        m_CurrTerritoryData = null;
        m_IsTutorial = false;
    }

    private static MainUIManager m_Instance = null;
    /// <summary>
    /// Creates the manager, and with it the whole panel, on the first read. Later reads return the
    /// same instance until Destroy clears it.
    /// </summary>
    public static MainUIManager Inst
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MainUIManager();
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// Lets callers test for an existing instance without triggering construction through Inst.
    /// </summary>
    public static bool IsInit
    {
        get
        {
            if (m_Instance == null)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Unsubscribing first stops the territory and the chat manager from holding delegates into
    /// widgets that are about to be destroyed. Only the static reference is cleared, so the next
    /// Inst read builds a fresh manager and panel.
    /// </summary>
    public void Destroy()
    {
        if (m_Instance != null)
        {
            RemoveTerritoryCallBack();
            GameObject.Destroy(m_MainUIPanelObj);

            m_Instance = null;
        }
    }
	#endregion

    #region Public Property
    public MainButtonUI MainBtnUI
    {
        get { return m_MainButtonUI; }
    }

    public ResourceBarUI ResBarUI
    {
        get { return m_ResourceBarUI; }
    }

    public UserNameBarUI UserNameBarUI
    {
        get { return m_UserNameBarUI; }
    }

    public HeroProfileUI HeroProfileUI
    {
        get { return m_HeroProfileUI; }
    }

    public QuickButtonUI QuickBtnUI
    {
        get { return m_QuickButtonUI; }
    }

    public QuickButtonTaskUI QuickBtnTaskUI
    {
        get { return m_QuickButtonTaskUI; }
    }

    public EventButtonUI EventBtnUI
    {
        get { return m_EventButtonUI; }
    }

    public ChattingPreviewUI ChattingPreviewUI
    {
        get { return m_ChattingPreviewUI; }
    }

    public ArrowButtonUI LArrowBtnUI
    {
        get { return m_LArrowButtonUI; }
    }

    public ArrowButtonUI RArrowBtnUI
    {
        get { return m_RArrowButtonUI; }
    }

    public ArrowButtonUI TArrowBtnUI
    {
        get { return m_TArrowButtonUI; }
    }

    public ArrowButtonUI BArrowBtnUI
    {
        get { return m_BArrowButtonUI; }
    }

	public MainTitleUI MainTitleUI
	{
		get { return m_MainTitleUI; }
	}

    public BuildingMenuUI BuildingMenuUI
    {
        get { return m_BuildingMenuUI; }
    }

    public TerritoryData CurrTerritoryData
    {
        get { return m_CurrTerritoryData; }

        // Remove, assign, install in that order keeps handlers attached only to the current
        // territory. Assigning the same territory again removes its handlers and re-adds them, so
        // none are doubled. Assigning null detaches everything, and the three requests below are
        // still sent.
        set 
        {
            RemoveTerritoryCallBack();
            m_CurrTerritoryData = value;
            InstallTerritoryCallBack();

            // These run whatever the new value is. Count replies come back through
            // MessageCountCallBack and QuestCountCallBack.
            RequestMessageCount();
            RequestQuestCount();
            RequestChattingMessage();

            // TutorialSetting reads m_CurrTerritoryData.UserInfoData without a null check, so
            // it runs only when a territory is set.
            if (m_CurrTerritoryData != null)
            {
                TutorialSetting();
            }
        }
    }

    /// <summary>
    /// Write-only toggles for the arrow widgets. SetSceneType switches all four arrows off on every
    /// scene change, so set these after calling it.
    /// </summary>
    public bool ShowLeftArrowButtonUI
    {
        set { m_LArrowButtonUIObj.SetActive(value); }
    }

    public bool ShowRightArrowButtonUI
    {
        set { m_RArrowButtonUIObj.SetActive(value); }
    }

    public bool ShowTopArrowButtonUI
    {
        set { m_TArrowButtonUIObj.SetActive(value); }
    }

    public bool ShowBottomArrowButtonUI
    {
        set { m_BArrowButtonUIObj.SetActive(value); }
    }
	#endregion

	/// <summary>
	/// Re-applies the stored scene type to the main buttons without resetting the scroll panel or
	/// toggling any widgets.
	/// </summary>
	public void SetButtonUIUpdate()
	{
		m_MainButtonUI.SetSceneType(m_CurrentSceneType);
	}

	public void SetBtnNewMark(GLEnum.MainButtonType btnType, bool isActive)
	{
		m_MainButtonUI.SetBtnIconActive(btnType, isActive);
	}

    public void SetSceneType(GLEnum.SceneType sceneType)
    {
        // The main buttons get the new scene and the scroll panel is reset before the visibility
        // switch runs. QuickButtonTaskUI, the tutorial banner, the title, the building menu and
        // the Google button are not touched here.
        m_MainButtonUI.SetSceneType(sceneType);
        m_MainButtonDraggablePanel.ResetPosition();

        m_CurrentSceneType = sceneType;

        // Only None is special-cased. It hides every listed group, while every other scene type
        // takes the default branch, which shows them. Both branches hide the four arrows.
        switch (sceneType)
        {
            case GLEnum.SceneType.None:
                {
                    m_MainButtonUIObj.SetActive(false);
                    m_ResourceBarUIObj.SetActive(false);
                	m_UserNameBarUIObj.SetActive(false);
						m_HeroProfileUIObj.SetActive(false);
						m_QuickButtonUIObj.SetActive(false);
						m_EventButtonUIObj.SetActive(false);
						m_ChattingPreviewUIObj.SetActive(false);
						m_LArrowButtonUIObj.SetActive(false);
						m_RArrowButtonUIObj.SetActive(false);
						m_TArrowButtonUIObj.SetActive(false);
						m_BArrowButtonUIObj.SetActive(false);
            	}
                break;

			default:
				{
					m_MainButtonUIObj.SetActive(true);
					m_ResourceBarUIObj.SetActive(true);
					m_UserNameBarUIObj.SetActive(true);
					m_HeroProfileUIObj.SetActive(true);
					m_QuickButtonUIObj.SetActive(true);
					m_EventButtonUIObj.SetActive(true);
					m_ChattingPreviewUIObj.SetActive(true);
					m_LArrowButtonUIObj.SetActive(false);
					m_RArrowButtonUIObj.SetActive(false);
					m_TArrowButtonUIObj.SetActive(false);
                    m_BArrowButtonUIObj.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// If a path passed to Find is absent, Find returns null and the following .gameObject throws.
    /// The prefab hierarchy must therefore match these anchor paths exactly.
    /// </summary>
    private void FindGameObjects()
    {
        m_GameUIRootObj = GL.Inst.GameUIRootObj;
        m_MainUIPanelObj = Object.Instantiate(UnityEngine.Resources.Load(UI_RES_PATH + "MainUIPanel")) as GameObject;
        // Setting transform.parent keeps the clone's world transform rather than its local one.
        m_MainUIPanelObj.transform.parent = m_GameUIRootObj.transform;
        
        
        m_MainButtonUIObj = m_MainUIPanelObj.transform.Find("Anchor_TR/MainButtonUI").gameObject;
        m_MainButtonPanelObj = m_MainButtonUIObj.transform.Find("ButtonPanel").gameObject;
        m_ResourceBarUIObj = m_MainUIPanelObj.transform.Find("Anchor_TR/ResourceBarUI").gameObject;
        m_UserNameBarUIObj = m_MainUIPanelObj.transform.Find("Anchor_TL/UserNameBarUI").gameObject;
        m_HeroProfileUIObj = m_MainUIPanelObj.transform.Find("Anchor_TL/HeroProfileUI").gameObject;
        m_QuickButtonUIObj = m_MainUIPanelObj.transform.Find("Anchor_TR/QuickButtonUI").gameObject;
        m_QuickButtonTaskUIObj = m_MainUIPanelObj.transform.Find("Anchor_MM/QuickButtonTaskUI").gameObject;
        m_EventButtonUIObj = m_MainUIPanelObj.transform.Find("Anchor_TL/EventButtonUI").gameObject;
        m_ChattingPreviewUIObj = m_MainUIPanelObj.transform.Find("Anchor_TL/ChattingPreviewUI").gameObject;
        m_LArrowButtonUIObj = m_MainUIPanelObj.transform.Find("Anchor_TL/LArrowButtonUI").gameObject;
        m_RArrowButtonUIObj = m_MainUIPanelObj.transform.Find("Anchor_TR/RArrowButtonUI").gameObject;
        m_TArrowButtonUIObj = m_MainUIPanelObj.transform.Find("Anchor_MM/TArrowButtonUI").gameObject;
        m_BArrowButtonUIObj = m_MainUIPanelObj.transform.Find("Anchor_MM/BArrowButtonUI").gameObject;
        m_TutorialUIObj = m_MainUIPanelObj.transform.Find("Anchor_TL/TutorialUI").gameObject;
        m_GoogleButtonUIObj = m_MainUIPanelObj.transform.Find("Anchor_TL/GoogleButtonUI").gameObject;
		


		// The scroll view sits on ButtonPanel, not on the MainButtonUI object itself.
		m_MainButtonDraggablePanel = m_MainButtonPanelObj.GetComponent<UIScrollView>();

        m_TutorialUIBGSpriteObj = m_TutorialUIObj.transform.Find("BGSprite").gameObject;
		m_TutorialMainLabelObj = m_TutorialUIObj.transform.Find("LabelOffSet/Main").gameObject;
		m_TutorialSubLabelObj = m_TutorialUIObj.transform.Find("LabelOffSet/Sub").gameObject;
		m_TitleUIObj = m_MainUIPanelObj.transform.Find("Anchor_MM/TitleUI").gameObject;
		m_TitleItemObj = m_TitleUIObj.transform.Find("TitleItem").gameObject;
        m_BuildingMenuUIObj = m_MainUIPanelObj.transform.Find("Anchor_MM/BuildingMenuUI").gameObject;
		


        m_TutorialUIBGSprite = m_TutorialUIBGSpriteObj.GetComponent<UISprite>();
		m_TutorialMainLabel = m_TutorialMainLabelObj.GetComponent<UILabel>();
		m_TutorialSubLabel = m_TutorialSubLabelObj.GetComponent<UILabel>();
        // The banner starts hidden. In this class only TutorialSetting shows it.
        m_TutorialUIObj.SetActive(false);

        // The Google button is visible only for the GooglePlayID login type. InitScripts adds its
        // component under the same test.
        m_GoogleButtonUIObj.SetActive(GL.Inst.AccountMgr.LoginType == GLEnum.LoginType.GooglePlayID);

        m_TitleItemObj.SetActive(false);

    }

    private void InitScripts()
    {
        // AddComponent attaches a new behaviour to each located object. If the same object is ever
        // processed twice, it ends up with a second instance.
        m_MainButtonUI = m_MainButtonUIObj.AddComponent<MainButtonUI>();
        m_ResourceBarUI = m_ResourceBarUIObj.AddComponent<ResourceBarUI>();
        m_UserNameBarUI = m_UserNameBarUIObj.AddComponent<UserNameBarUI>();
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<HeroProfileUI>();
        m_QuickButtonUI = m_QuickButtonUIObj.AddComponent<QuickButtonUI>();
        m_QuickButtonTaskUI = m_QuickButtonTaskUIObj.AddComponent<QuickButtonTaskUI>();
        m_EventButtonUI = m_EventButtonUIObj.AddComponent<EventButtonUI>();
        m_ChattingPreviewUI = m_ChattingPreviewUIObj.AddComponent<ChattingPreviewUI>();
        m_LArrowButtonUI = m_LArrowButtonUIObj.AddComponent<ArrowButtonUI>();
        m_RArrowButtonUI = m_RArrowButtonUIObj.AddComponent<ArrowButtonUI>();
        m_TArrowButtonUI = m_TArrowButtonUIObj.AddComponent<ArrowButtonUI>();
        m_BArrowButtonUI = m_BArrowButtonUIObj.AddComponent<ArrowButtonUI>();

		m_MainTitleUI = m_TitleUIObj.AddComponent<MainTitleUI>();
        m_BuildingMenuUI = m_BuildingMenuUIObj.AddComponent<BuildingMenuUI>();

        // Only for this login type does the chat preview get m_IsIconSpace set, alongside the
        // Google button's component.
        if (GL.Inst.AccountMgr.LoginType == GLEnum.LoginType.GooglePlayID)
        {
            m_GoogleButtonUIObj.AddComponent<GoogleButtonUI>();
			m_ChattingPreviewUI.m_IsIconSpace = true;
        }      
		
		// The texts are set here so that DoStretch, which runs next in the constructor, measures
		// the localized strings.
		m_TutorialMainLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TutorialMainMessage);
        m_TutorialSubLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TutorialSubMessage);
    }

	/// <summary>
	/// Centres the narrower tutorial label against the wider one and widens the background to fit
	/// both. Example: a main printed width of 200 and a sub width of 140, both at scale 1, give
	/// maxWidth 200, main x = 0 and sub x = (200-140)/2 = 30, and the sprite is stretched to 310.
	/// Only x is overwritten; each label keeps its y and z.
	/// </summary>
	private void DoStretch()
	{
		float mainWith = m_TutorialMainLabel.printedSize.x * m_TutorialMainLabelObj.transform.localScale.x;
		float subWith = m_TutorialSubLabel.printedSize.x * m_TutorialSubLabelObj.transform.localScale.x;

		float maxWidth = Mathf.Max(mainWith, subWith);
		Vector3 m_mlPos = m_TutorialMainLabelObj.transform.localPosition;
		m_mlPos.x = (maxWidth - mainWith)/2;
		m_TutorialMainLabelObj.transform.localPosition = m_mlPos;

		Vector3 m_slPos = m_TutorialSubLabelObj.transform.localPosition;
		m_slPos.x = (maxWidth - subWith)/2;
		m_TutorialSubLabelObj.transform.localPosition = m_slPos;
		 
		GL.Inst.StretchUIWidget(m_TutorialUIBGSprite, maxWidth + 110f);
	}

    /// <summary>
    /// Does nothing for a null territory. Otherwise it refreshes the quick buttons, event buttons
    /// and hero profile once, so they match the new data before any event fires. Every += here has
    /// a matching -= in RemoveTerritoryCallBack. A subscription added here without its removal
    /// would keep firing on an old territory after reassignment, or fire twice when the same
    /// territory is set again.
    /// </summary>
    private void InstallTerritoryCallBack()
    {
        if (m_CurrTerritoryData != null)
        {
            m_QuickButtonUI.UpdateButtonState();

            m_CurrTerritoryData.ResCountUpdatedCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.BuildingCompleteCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.ResearchCompleteCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.ArmUnitCountUpdatedCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.HeroCountUpdatedCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.HeroDataUpdatedCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.HeroHealingDataUpdatedCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.DispatchDataUpdatedCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.NeighborTradeDataUpdatedCallBack += m_QuickButtonUI.UpdateButtonState;
            // UserInfoData is dereferenced without a check, so any territory assigned must carry
            // user info.
            m_CurrTerritoryData.UserInfoData.ActionDataUpdatedCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.HeroDeployBuildingUpdateCallBack += m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.UserInfoData.UserQuestListUpdatedCallBack += m_QuickButtonUI.UpdateButtonState;

            m_EventButtonUI.UpdateButtonState();

            m_CurrTerritoryData.UserInfoData.UserQuestDataUpdatedCallBack += m_EventButtonUI.UpdateQuestButtonByList;
            // UserQuestListUpdatedCallBack drives both the quick buttons and the event quest
            // button.
            m_CurrTerritoryData.UserInfoData.UserQuestListUpdatedCallBack += m_EventButtonUI.UpdateQuestButtonByList;
            m_CurrTerritoryData.UserInfoData.UserQuestCountUpdatedCallBack += m_EventButtonUI.UpdateQuestButtonByCount;
			m_CurrTerritoryData.UserInfoData.UserMessageCountUpdatedCallBack += m_EventButtonUI.UpdateMessageButton;
            m_CurrTerritoryData.ItemUsingDataUpdatedCallBack += m_EventButtonUI.UpdateEventButton;
            
            m_HeroProfileUI.ResetHeroProfileUI();

            m_CurrTerritoryData.UserInfoData.UserInfoDataUpdatedCallBack += m_HeroProfileUI.UpdateProfileUI;
            m_CurrTerritoryData.UserInfoData.UserInfoDataUpdatedCallBack += m_UserNameBarUI.UpdateNameData;
            m_CurrTerritoryData.LordHeroUpdatedCallBack += m_HeroProfileUI.ResetHeroProfileUI;

            m_CurrTerritoryData.BuildingCompleteCallBack += m_BuildingMenuUI.UpdateBuildState;

            // These subscriptions sit on the global chat manager rather than the territory, but
            // they are added and removed together with the territory ones.
            GL.Inst.ChattingMgr.ChatMessageCountUpdatedCallBack += m_ChattingPreviewUI.UpdateNewMark;
            GL.Inst.ChattingMgr.ChatMessageListUpdatedCallBack += m_ChattingPreviewUI.UpdateUIData;
            GL.Inst.ChattingMgr.ChatBlackListUpdatedCallBack += m_ChattingPreviewUI.UpdateUIData;

            // If the chat manager has no current type, the type saved in config data is used; if
            // that is None as well, nothing is set. If the manager already has a type,
            // currMessageType stays None and the existing type is kept.
            GLEnum.ChattingMessageType currMessageType = GLEnum.ChattingMessageType.None;
            if (GL.Inst.ChattingMgr.GetCurrentMessageType() == GLEnum.ChattingMessageType.None)
            {
                currMessageType = DM.Inst.ConfigData.ChatCurrentType;   
            }

            if (currMessageType != GLEnum.ChattingMessageType.None)
            {
                GL.Inst.ChattingMgr.SetCurrentMessageType(currMessageType);
            }
        }
    }

    private void RemoveTerritoryCallBack()
    {
        if (m_CurrTerritoryData != null)
        {
            m_CurrTerritoryData.ResCountUpdatedCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.BuildingCompleteCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.ResearchCompleteCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.ArmUnitCountUpdatedCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.HeroCountUpdatedCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.HeroDataUpdatedCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.HeroHealingDataUpdatedCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.DispatchDataUpdatedCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.NeighborTradeDataUpdatedCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.UserInfoData.ActionDataUpdatedCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.HeroDeployBuildingUpdateCallBack -= m_QuickButtonUI.UpdateButtonState;
            m_CurrTerritoryData.UserInfoData.UserQuestListUpdatedCallBack -= m_QuickButtonUI.UpdateButtonState;
           
            m_CurrTerritoryData.UserInfoData.UserQuestDataUpdatedCallBack -= m_EventButtonUI.UpdateQuestButtonByList;
            m_CurrTerritoryData.UserInfoData.UserQuestListUpdatedCallBack -= m_EventButtonUI.UpdateQuestButtonByList;
            m_CurrTerritoryData.UserInfoData.UserQuestCountUpdatedCallBack -= m_EventButtonUI.UpdateQuestButtonByCount;
			m_CurrTerritoryData.UserInfoData.UserMessageCountUpdatedCallBack -= m_EventButtonUI.UpdateMessageButton;
			m_CurrTerritoryData.ItemUsingDataUpdatedCallBack -= m_EventButtonUI.UpdateEventButton;
            
            m_CurrTerritoryData.UserInfoData.UserInfoDataUpdatedCallBack -= m_HeroProfileUI.UpdateProfileUI;
            m_CurrTerritoryData.UserInfoData.UserInfoDataUpdatedCallBack -= m_UserNameBarUI.UpdateNameData;
            m_CurrTerritoryData.LordHeroUpdatedCallBack -= m_HeroProfileUI.ResetHeroProfileUI;

            m_CurrTerritoryData.BuildingCompleteCallBack -= m_BuildingMenuUI.UpdateBuildState;

            GL.Inst.ChattingMgr.ChatMessageCountUpdatedCallBack -= m_ChattingPreviewUI.UpdateNewMark;
            GL.Inst.ChattingMgr.ChatMessageListUpdatedCallBack -= m_ChattingPreviewUI.UpdateUIData;
            GL.Inst.ChattingMgr.ChatBlackListUpdatedCallBack -= m_ChattingPreviewUI.UpdateUIData;
        }
    }
    
    private void RequestMessageCount()
    {
        // Sends a network request. The reply arrives later through MessageCountCallBack.
        GL.Inst.HttpNetMgr.MessageCount(MessageCountCallBack);
    }

    private void RequestQuestCount()
    {
        // Sends a network request. The reply arrives later through QuestCountCallBack.
        GL.Inst.HttpNetMgr.QuestCount(QuestCountCallBack);
    }
    
    private void RequestChattingMessage()
    {
        // Asks the chat manager to refresh its list. The ChattingPreviewUI handlers installed
        // above react to the resulting list-updated event.
        GL.Inst.ChattingMgr.UpdateMessageList();
    }

    private void MessageCountCallBack(CommonCBData cbData)
    {
        if (cbData.ResCode == 99)
        {
            
        }
    }

    private void QuestCountCallBack(CommonCBData cbData)
    {
        if (cbData.ResCode == 99)
        {
            
        }
    }

    /// <summary>
    /// Scans the valid quests of the Main and CondNormal types and stops at the first one whose
    /// quest ID is 1000 and mission ID is 10. That match sets m_IsTutorial and shows the banner. If
    /// nothing matches, neither the flag nor the banner changes, so a banner shown for an earlier
    /// territory stays visible.
    /// </summary>
    private void TutorialSetting()
    {
		List<UserQuestData> validQuestData =  
            m_CurrTerritoryData.UserInfoData.GetUserQuestValidList(GLEnum.QuestType.Main, GLEnum.QuestType.CondNormal);

        foreach (UserQuestData questData in validQuestData)
        {
            int questMeta = questData.QuestData.ID;
            int questMissionId = questData.MissionID;
            if (questMeta == 1000 && questMissionId == 10)
            {
                m_IsTutorial = true;
                m_TutorialUIObj.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Hides the banner only if TutorialSetting showed it during this instance's life. m_IsTutorial
    /// is left true, so later calls hide the banner again.
    /// </summary>
    public  void TutorialComplete()
    {
        if (m_IsTutorial)
        {
            m_TutorialUIObj.SetActive(false);
			
        }
    }
}
