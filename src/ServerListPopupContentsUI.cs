/*
 * Builds the server selection screen. Start caches the child UI nodes, wires the three buttons,
 * sets localized captions and clones one list row per configured server. It then requests a
 * per-language XML of server descriptions over HTTP. The callback parses that XML into a
 * dictionary keyed by server ID and refreshes the detail area. Selecting a server stores its ID in
 * config data and writes the selection to the owning popup, then refreshes every row and the
 * detail area. Each detail view is a fresh clone of a hidden template that rotates and fades in
 * while the previous clone fades out and is destroyed through two queues.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using static GLEnum;

/*************************************************************
 * Popup/Server/ServerListPopup/ServerListPopupContentsUI.cs
 *************************************************************/

[AddComponentMenu("Project/Popup/ServerListPopup/ServerListPopupContentsUI")]
public class ServerListPopupContentsUI : MonoBehaviour 
{
    // Type constant.
    private const string XML_ROOT = "resources";
    /// <summary>
    /// Expected XML shape: a top-level "resources" element holding "server" elements; each has an
    /// id, icon and name attribute, and its inner text is the description.
    /// </summary>
    private const string XML_DATA = "server";
    private const string XML_ATTR_ID = "id";
    private const string XML_ATTR_ICON = "icon";
    private const string XML_ATTR_NAME = "name";

    /// <summary>
    /// These three are read during Start (panel depth, language support flag, description URL), so
    /// they must be assigned before the component starts.
    /// </summary>
    public ServerListPopup m_ServerListPopup;
    public UIPanel m_ServerListPopupPanel;
    public LoadServerConfigCBData m_ServerConfigData;

    // GameObjects.
    private GameObject m_AnchorMObj;
    private GameObject m_ServerListUIObj;
    private GameObject m_ItemTitleObj;
    private GameObject m_TitleCheckLabelObj;
    private GameObject m_TitleNameLabelObj;
    private GameObject m_TitleStatusLabelObj;
    private GameObject m_TitleSpeedLabelObj;
    private GameObject m_ItemPanelObj;
    private GameObject m_ItemSrcObj;
    private GameObject m_ItemBGSpriteObj;
    private GameObject m_ServerInfoUIObj;
    private GameObject m_ServerInfoMsgLabelObj;
    private GameObject m_ServerInfoItemSrcObj;
    private GameObject m_ButtonUIObj;
    private GameObject m_OKButtonObj;
    private GameObject m_OKButtonLabelObj;
    private GameObject m_CancelButtonObj;
    private GameObject m_CancelButtonLabelObj;
    private GameObject m_LangButtonObj;
    private GameObject m_LangButtonLabelObj;

    // UI.
    private UILabel m_TitleCheckLabel;
    private UILabel m_TitleNameLabel;
    private UILabel m_TitleStatusLabel;
    private UILabel m_TitleSpeedLabel;
    private UIPanel m_ItemPanel;
    private UIScrollView m_ItemDraggablePanel;
    private BoxCollider m_ItemBGBoxCollider;
    private UILabel m_ServerInfoMsgLabel;
    private UILabel m_OKButtonLabel;
    private UILabel m_CancelButtonLabel;
    private UILabel m_LangButtonLabel;

    // Private.
    private List<ServerListItemUI> m_ServerListItemUIList;
    /// <summary>
    /// Filled only by a parse; keyed by ServerID. While it is empty, UpdateServerDescUI treats
    /// descriptions as not yet loaded and requests them again.
    /// </summary>
    private Dictionary<int, ServerConfig.ServerDescData> m_ServerDescDataDict;
    /// <summary>
    /// Set while an HTTP request is pending so LoadServerDescData never issues a second request at
    /// the same time.
    /// </summary>
    private bool m_IsServerDescLoading;
    /// <summary>
    /// The first queue holds the detail clone currently shown; the second holds clones that are
    /// fading out, oldest first, waiting for ClearOldServerInfo to destroy them.
    /// </summary>
    private Queue<GameObject> m_InfoObjQueue;
    private Queue<GameObject> m_DestroyInfoObjQueue;
    /// <summary>
    /// ServerID whose description is currently shown; -1 means none, so the first real selection
    /// always builds a detail view.
    /// </summary>
    private int m_currIndex;

	/// <summary>
	/// Order matters: the collections must exist before SetServerListItem, because a single-server
	/// list selects immediately and that path reaches the row list, the dictionary and the queues.
	/// </summary>
	void Start ()
    {
        m_ServerDescDataDict     = new Dictionary<int, ServerConfig.ServerDescData>();
        m_ServerListItemUIList   = new List<ServerListItemUI>();
        m_InfoObjQueue           = new Queue<GameObject>();
        m_DestroyInfoObjQueue    = new Queue<GameObject>();

        m_IsServerDescLoading    = false;

        m_currIndex = -1;

        FindGameObjects();
        InitScripts();
        SetUIData();

        SetServerListItem();

        LoadServerDescData();
	}

    /// <summary>
    /// The selection lives on the owning popup, not here, so the popup and this contents UI read
    /// the same value.
    /// </summary>
    public ServerConfig.ServerData SelectedServerData
    {
        get { return m_ServerListPopup.SelectedServerData; }
        set { m_ServerListPopup.SelectedServerData = value; }
    }

    /// <summary>
    /// Saves the ID to config data first, then sets the selection, so each row's UpdateUIData and
    /// the detail refresh already see the new server.
    /// </summary>
    public void SelectServerData( ServerConfig.ServerData serverData)
    {
        DM.Inst.ConfigData.SavedServerID = serverData.ServerID;

        SelectedServerData = serverData;

        foreach(ServerListItemUI listItemUI in m_ServerListItemUIList)
        {
            listItemUI.UpdateUIData();
        }

        UpdateServerDescUI();
    }


    // --------------------------------------------------------
    // Initialize.
    // --------------------------------------------------------
    private void FindGameObjects()
    {      
        m_AnchorMObj            = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
        m_ServerListUIObj       = m_AnchorMObj.transform.Find("ServerListUI").gameObject;
        m_ButtonUIObj           = m_AnchorMObj.transform.Find("ButtonUI").gameObject;

        m_ItemTitleObj          = m_ServerListUIObj.transform.Find("ItemTitle").gameObject;
        m_TitleCheckLabelObj    = m_ItemTitleObj.transform.Find("LabelOffset/CheckLabel").gameObject;
        m_TitleNameLabelObj     = m_ItemTitleObj.transform.Find("LabelOffset/NameLabel").gameObject;
        m_TitleStatusLabelObj   = m_ItemTitleObj.transform.Find("LabelOffset/StatusLabel").gameObject;
        m_TitleSpeedLabelObj    = m_ItemTitleObj.transform.Find("LabelOffset/SpeedLabel").gameObject;

        m_ItemPanelObj          = m_ServerListUIObj.transform.Find("ItemPanel").gameObject;
        m_ItemSrcObj            = m_ItemPanelObj.transform.Find("ServerItemUI").gameObject;
        m_ItemBGSpriteObj       = m_ItemSrcObj.transform.Find("BGSprite").gameObject;

        m_ServerInfoUIObj       = m_AnchorMObj.transform.Find("ServerInfoUI").gameObject;
        m_ServerInfoMsgLabelObj = m_ServerInfoUIObj.transform.Find("MessageLabel").gameObject;
        m_ServerInfoItemSrcObj  = m_ServerInfoUIObj.transform.Find("ItemUI").gameObject;

        m_OKButtonObj           = m_ButtonUIObj.transform.Find("OK").gameObject;
        m_OKButtonLabelObj      = m_OKButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_CancelButtonObj       = m_ButtonUIObj.transform.Find("Cancel").gameObject;
        m_CancelButtonLabelObj  = m_CancelButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_LangButtonObj         = m_ButtonUIObj.transform.Find("Language").gameObject;
        m_LangButtonLabelObj    = m_LangButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    
        m_TitleCheckLabel       = m_TitleCheckLabelObj.GetComponent<UILabel>();
        m_TitleNameLabel        = m_TitleNameLabelObj.GetComponent<UILabel>();
        m_TitleStatusLabel      = m_TitleStatusLabelObj.GetComponent<UILabel>();
        m_TitleSpeedLabel       = m_TitleSpeedLabelObj.GetComponent<UILabel>();

        m_ItemPanel             = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemDraggablePanel    = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_ItemBGBoxCollider     = m_ItemBGSpriteObj.GetComponent<BoxCollider>();

        m_ServerInfoMsgLabel    = m_ServerInfoMsgLabelObj.GetComponent<UILabel>();

        m_OKButtonLabel         = m_OKButtonLabelObj.GetComponent<UILabel>();
        m_CancelButtonLabel     = m_CancelButtonLabelObj.GetComponent<UILabel>();
        m_LangButtonLabel       = m_LangButtonLabelObj.GetComponent<UILabel>();

        // Puts the clipped list panel one depth above the popup panel so the rows draw over it.
        m_ItemPanel.depth       = m_ServerListPopupPanel.depth + 1;

        // Both templates stay hidden; only their clones are shown.
        m_ItemSrcObj.SetActive(false);
        m_ServerInfoItemSrcObj.SetActive(false);
	}

    private void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_OKButtonObj, this.gameObject, "OnOKBtnClick");
        GL.Inst.InstallButtonMsg(m_CancelButtonObj, this.gameObject, "OnCancelBtnClick");
        GL.Inst.InstallButtonMsg(m_LangButtonObj, this.gameObject, "OnLangBtnClick");
    }

    private void SetUIData()
    {
        m_ServerInfoMsgLabel.text   = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Notice_Loading);
        m_OKButtonLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.OK);
        m_CancelButtonLabel.text    = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Quit);
        m_LangButtonLabel.text      = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Lang_TitleLanguage);
        m_TitleCheckLabel.text      = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Server_Select);
        m_TitleNameLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Server_Name);
        m_TitleStatusLabel.text     = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Server_Status);
        m_TitleSpeedLabel.text      = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Server_Latency);

        // The language button is shown only when more than one language is supported.
        m_LangButtonObj.SetActive(m_ServerConfigData.SupportLangData.IsMultiLang);
        m_ServerInfoMsgLabelObj.SetActive(true);
    }

    private void SetServerListItem()
    {
        GameObject serverItemUIObj   = null;
        Vector3 pos                  = Vector3.zero;
        ServerListItemUI itemUI      = null;
        // Row height is the background's Y scale times its collider height; for example, a scale
        // of 1 and a height of 60 place rows at y0, y0-60, y0-120 and so on.
        float bgHeight               = m_ItemBGSpriteObj.transform.localScale.y * m_ItemBGBoxCollider.size.y;

        List<ServerConfig.ServerData> serverDataList = GL.Inst.ServerCfg.ServerDataList;
        // Sorts the shared server list in place by ServerData's own ordering, so ParseXMLData
        // later walks the same order.
        serverDataList.Sort();

        // 만들기.
        for (int i = 0, iMax = serverDataList.Count; i < iMax; ++i)
        {
            serverItemUIObj = (GameObject)GameObject.Instantiate(m_ItemSrcObj);
            serverItemUIObj.transform.parent    = m_ItemSrcObj.transform.parent;
            // The clone stays inactive until its ServerListItemUI has its contents UI and server
            // data, so its startup code sees both.
            serverItemUIObj.SetActive(false);

            pos = m_ItemSrcObj.transform.localPosition;
            pos.y -= (bgHeight * i);

            serverItemUIObj.transform.localPosition  = pos;
            serverItemUIObj.transform.localScale     = m_ItemSrcObj.transform.localScale;

            itemUI = serverItemUIObj.AddComponent<ServerListItemUI>();
            itemUI.m_ContentsUI = this;
            itemUI.m_ServerData = serverDataList[i];

            m_ServerListItemUIList.Add(itemUI);

            serverItemUIObj.SetActive(true);
        }

        // With exactly one server it is selected at once; with several, nothing is selected here.
        if(serverDataList.Count == 1)
        {
            SelectServerData(serverDataList[0]);
        }

        // Re-fits the scroll view to the rows just added.
        m_ItemDraggablePanel.ResetPosition();
    }

    // --------------------------------------------------------
    // Server Desc.
    // --------------------------------------------------------
    private void LoadServerDescData()
    {
        // A request is already pending; its callback will refresh the UI.
        if (m_IsServerDescLoading == true)
        {
            return;
        }

        // Appends "Server_<language code>.xml" to the configured base URL; a code of "en", for
        // example, gives ...Server_en.xml.
        string xmlUrl = m_ServerConfigData.ServerDescUrl + string.Format("Server_{0}.xml", DM.Inst.ConfigData.LanguageCode);

        m_IsServerDescLoading = true;

        GL.Inst.HttpNetMgr.LoadServerDesc(xmlUrl, LoadServerDescCallBack);
    }

    private void LoadServerDescCallBack(CommonCBData cbData)
    {
        // Cleared before the result is checked so that, after a failed request, a later selection
        // can retry through UpdateServerDescUI.
        m_IsServerDescLoading = false;

        // The null test catches a callback that arrives after this UI's objects were destroyed. On
        // a nonzero ResCode the loading message stays visible.
        if (cbData.ResCode == 0 && m_ServerInfoMsgLabelObj != null)
        {
            m_ServerInfoMsgLabelObj.SetActive(false);

            LoadServerDescCBData descCBData = cbData as LoadServerDescCBData;
            bool isParseXML = ParseXMLData(descCBData.XMLString);
            if (isParseXML == true)
            {
                // The detail area is refreshed only when parsing returned true.
                UpdateServerDescUI();
            }
        }
    }

    /// <summary>
    /// Returns null when the dictionary has no entry for the ID.
    /// </summary>
    private ServerConfig.ServerDescData GetServerDescData(int serverID)
    {
        ServerConfig.ServerDescData descData = null;
        m_ServerDescDataDict.TryGetValue(serverID, out descData);
        return descData;
    }

    // --------------------------------------------------------
    // UI Update.
    // --------------------------------------------------------
    private void UpdateServerDescUI()
    {
        // With no selection, a placeholder view showing the "select a server" message is built;
        // m_currIndex is left unchanged.
        if (SelectedServerData == null)
        {
            ShowServerInfo(null);
            return;
        }

        if (SelectedServerData != null)
        {
            // Same server as already shown: skip, so the swap animation is not replayed.
            if (SelectedServerData.ServerID == m_currIndex)
            {
                return;
            }

            ServerConfig.ServerDescData descData = GetServerDescData(SelectedServerData.ServerID);

            if (descData == null)
            {
                // Reload only if nothing has been parsed yet; if other servers have entries, this
                // server simply has none and the current view stays.
                if (m_ServerDescDataDict.Count == 0)
                {
                    LoadServerDescData();
                }
                return;
            }

            // Recorded only once a description exists, so a later load callback can still show
            // this server.
            m_currIndex = SelectedServerData.ServerID;

            ShowServerInfo(descData);
        }
    }

    private bool ParseXMLData(string xmlData)
    {
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Disables resolution of external resources, such as DTDs, while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlData);

            if (xmlDoc == null)
            {
                GL.Inst.DebugLogWarning("ServerListPopupContentsUI::ParseXMLData Couldn't load");
            }

            // Searches only the document's direct children for the root element.
            XmlNode root = FindChildNode(xmlDoc, XML_ROOT);
            if (root == null)
            {
                GL.Inst.DebugLogWarning("ServerListPopupContentsUI::ParseXMLData Error resources parsing");
            }

            List<ServerConfig.ServerData> serverDataList = GL.Inst.ServerCfg.ServerDataList;
            foreach (ServerConfig.ServerData serverData in serverDataList)
            {
                // IDs are matched as text from ServerID.ToString(), so an id attribute of "07"
                // would not match server 7. Servers without a matching element get no entry.
                XmlElement serverXMLData = (XmlElement)FindXMLData(root, serverData.ServerID.ToString());

                if (serverXMLData != null)
                {
                    string iconName  = serverXMLData.GetAttribute(XML_ATTR_ICON);
                    string serverName = serverXMLData.GetAttribute(XML_ATTR_NAME);
                    string serverDesc = serverXMLData.InnerText;

                    // Dictionary.Add throws on a repeated ServerID, which ends in the catch below;
                    // any entries added before the throw stay in the dictionary.
                    m_ServerDescDataDict.Add(serverData.ServerID, new ServerConfig.ServerDescData(iconName, serverName, serverDesc));
                }
            }

            return true;
        }
        catch(Exception ex)
        {
            // Any exception while loading or reading the XML is logged, and false keeps the caller
            // from refreshing the UI.
            GL.Inst.DebugLogWarning("ServerListPopupContentsUI::ParseXMLData Error resources parsing : " + ex);
            return false;
        }
    }

    /// <summary>
    /// Returns the first direct child whose name matches exactly, case-sensitively, or null; deeper
    /// descendants are not searched.
    /// </summary>
    private XmlNode FindChildNode(XmlNode parent, string name)
    {
        for (XmlNode child = parent.FirstChild; child != null; child = child.NextSibling)
        {
            if (child.Name.Equals(name))
            {
                return child;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first direct child element named "server" whose id attribute equals the given
    /// text, or null.
    /// </summary>
    private XmlNode FindXMLData(XmlNode parent, string name)
    {
        for (XmlNode child = parent.FirstChild; child != null; child = child.NextSibling)
        {
            if (child.Name.Equals(XML_DATA) && child is XmlElement && ((XmlElement)child).GetAttribute(XML_ATTR_ID) == name)
            {
                return child;
            }
        }
        return null;
    }

    private void OnOKBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

        // Closing requires a selection; otherwise an alert asks the player to pick a server.
        if (SelectedServerData == null)
        {
            GL.Inst.ShowAlertPopup(MessageStringType.ServerSelectionTitle, MessageStringType.ServerSelectionMessage);
        }
        else
        {
            m_ServerListPopup.ClosePopup();
        }
    }

    private void OnCancelBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

        // The cancel button quits the game, but only after the confirmation returns true in
        // QuitGameCallBack.
        GL.Inst.ShowConfirmPopup(MessageStringType.QuitGameConfirmTitle, MessageStringType.QuitGameConfirmMessage, QuitGameCallBack);
    }

    private void OnLangBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);

        LanguageListPopup popup         = GL.Inst.PopupMgr.ShowPopup<LanguageListPopup>();
        popup.SupportLangData           = m_ServerConfigData.SupportLangData;
        // The callback is attached after the popup is shown, so it is set on the instance PopupMgr
        // returned.
        popup.LanguageListEndingCallBack = LanguageListEndingCallBack;
    }


    private void LanguageListEndingCallBack()
    {
        // The server list's ending callback is cleared before the restart, so the relaunch to the
        // logo scene runs without it still set.
        m_ServerListPopup.ServerListEndingCallBack = null;
        GL.Inst.SceneMgr.CurrScene.LaunchNextScene(SceneType.LogoScene, false);
    }

    private void QuitGameCallBack(bool quit)
    {
        if(quit == true)
        {
            GL.Inst.ApplicationExit();
        }
    }

    // --------------------------------------------------------
    // Server Detail Info UI.
    // --------------------------------------------------------
    private void ShowServerInfo(ServerConfig.ServerDescData serverDescData)
    {
        // The new view rotates in over 0.7 s and fades in over 0.35 s. The old view waits 0.35 s
        // and then fades out over 0.35 s, so both finish at 0.7 s.
        float tweenTime     = 0.7f;

        GameObject serverInfoUIObj = (GameObject)GameObject.Instantiate(m_ServerInfoItemSrcObj);
        serverInfoUIObj.transform.parent        = m_ServerInfoItemSrcObj.transform.parent;
        serverInfoUIObj.transform.localPosition = m_ServerInfoItemSrcObj.transform.localPosition;
        serverInfoUIObj.transform.localScale    = m_ServerInfoItemSrcObj.transform.localScale;
        // Starts at the rotation tween's "from" value so the clone shows no frame at rest before
        // the tween begins.
        serverInfoUIObj.transform.localRotation = Quaternion.Euler(90, -10, 0);

        var tweenRotation   = serverInfoUIObj.AddComponent<TweenRotation>();
        tweenRotation.from  = new Vector3(90, -10, 0);
        tweenRotation.to    = new Vector3(0, 0, 0);
        tweenRotation.duration = tweenTime;
        tweenRotation.method   = UITweener.Method.EaseIn;

        var tweenAlpha      = serverInfoUIObj.AddComponent<TweenAlpha>();
        tweenAlpha.from     = 0;
        tweenAlpha.to       = 1.0f;
        tweenAlpha.duration = tweenTime/2;
        tweenAlpha.method   = UITweener.Method.EaseIn;

        var serverDescUI                = serverInfoUIObj.AddComponent<ServerDescUI>();
        serverDescUI.m_ServerDescData   = serverDescData;


        // Only the one view currently shown is faded; after this the shown-queue again holds just
        // the new clone.
        if (m_InfoObjQueue.Count >= 1)
        {
            GameObject oldServerDescObj = m_InfoObjQueue.Dequeue();
            var oldTweenAlpha       = oldServerDescObj.AddComponent<TweenAlpha>();
            oldTweenAlpha.from      = 1.0f;
            oldTweenAlpha.to        = 0;
            oldTweenAlpha.delay     = tweenTime / 2;
            oldTweenAlpha.duration  = tweenTime/2;
            oldTweenAlpha.method    = UITweener.Method.EaseIn;
            // When the fade ends, NGUI sends ClearOldServerInfo to this object. All fades have the
            // same length, so they finish in enqueue order, which matches the queue.
            oldTweenAlpha.eventReceiver = this.gameObject;
            oldTweenAlpha.callWhenFinished = "ClearOldServerInfo";

            m_DestroyInfoObjQueue.Enqueue(oldServerDescObj);
        }

        m_InfoObjQueue.Enqueue(serverInfoUIObj);
        // Activated last so ServerDescUI.Start runs with m_ServerDescData already set.
        serverInfoUIObj.SetActive(true);
    }

    /// <summary>
    /// Destroys the oldest faded-out view; with an empty queue it does nothing.
    /// </summary>
    private void ClearOldServerInfo()
    {
        GameObject objToDestroy = null;

        if (m_DestroyInfoObjQueue.Count > 0)
        {
            objToDestroy = m_DestroyInfoObjQueue.Dequeue();
            Destroy(objToDestroy);
        }
    }

    /// <summary>
    /// Fills one cloned detail view from its description data when it first becomes active; null
    /// data shows the selection prompt instead.
    /// </summary>
    private class ServerDescUI : MonoBehaviour
    {
        public ServerConfig.ServerDescData m_ServerDescData;

        private GameObject m_NameLabelObj;
        private GameObject m_DescLabelObj;
        private GameObject m_MessageLabelObj;
        private GameObject m_IconSpriteObj;

        private UILabel m_NameLabel;
        private UILabel m_DescLabel;
        private UILabel m_MessageLabel;
        private UISprite m_IconSprite;

        void Start()
        {
            FindGameObjects();
            SetUIData();
        }

        private void FindGameObjects()
        { 
            m_NameLabelObj      = transform.Find("NameLabel").gameObject;
            m_DescLabelObj      = transform.Find("DescLabel").gameObject;
            m_MessageLabelObj   = transform.Find("MessageLabel").gameObject;
            m_IconSpriteObj     = transform.Find("IconSprite").gameObject;

            m_NameLabel         = m_NameLabelObj.GetComponent<UILabel>();
            m_DescLabel         = m_DescLabelObj.GetComponent<UILabel>();
            m_MessageLabel      = m_MessageLabelObj.GetComponent<UILabel>();
            m_IconSprite        = m_IconSpriteObj.GetComponent<UISprite>();

            // The message label is hidden by default and shown only for the null-data placeholder.
            m_MessageLabelObj.SetActive(false);
        }

        private void SetUIData()
        {
            // Null data comes from UpdateServerDescUI when nothing is selected: the texts are
            // cleared, the icon is hidden and the prompt is shown.
            if(m_ServerDescData == null)
            {
                m_NameLabel.text    = string.Empty;
                m_DescLabel.text    = string.Empty;
                m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.ServerSelectionMessage);
                m_IconSpriteObj.SetActive(false);
                m_MessageLabelObj.SetActive(true);
            }
            else
            {
                m_NameLabel.text    = m_ServerDescData.ServerName;
                m_DescLabel.text    = m_ServerDescData.ServerDesc;
                // The sprite name comes from the XML icon attribute and must name a sprite in the
                // label's atlas.
                m_IconSprite.spriteName = m_ServerDescData.IconName;
            }
        }
    }
}
