/*
 * Builds the scrolling list of guild history entries shown inside the history popup. The owning
 * popup fills the public fields, then Unity's Start finds the child objects, widens the background
 * to the screen and builds the list. The list merges the guild's diplomacy history with one extra
 * entry for the guild's creation, sorts it, and clones a hidden template row for each entry. Each
 * row is filled and measured by the nested HistoryItemUI helper. The rows are stacked downward by
 * their measured heights, then the background and scroll view are fitted to the total.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GuildHistoryData = GuildData.DiplomacyHistoryData;

/// <summary>
/// 길드 정보 팝업 역사 탭 UI
/// </summary>
public class GuildHistoryPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Assigned by GuildHistoryPopup.InitScripts right after AddComponent, so these are in place
    /// before Start runs.
    /// </summary>
    public GuildHistoryPopup m_GuildHistoryPopup;
    public UIPanel m_GuildHistoryPopupPanel;

    /// <summary>
    /// Supplies the creation time and guild name for the extra creation entry; m_GuildData supplies
    /// the diplomacy entries.
    /// </summary>
    public GuildData.GuildMasterBaseData m_GuildMasterBaseData;
    public GuildData m_GuildData;


    // UI Objects
    private GameObject m_BGSpriteObj;
    private GameObject m_ItemPanelObj;
    private GameObject m_ItemBGSpriteObj;
    
    // Items;
    private GameObject m_HistoryItemUISrcObj;
    

    // Unity Objects
    private UISprite m_BGSprite;
    private UIPanel m_ItemPanel;
    private UIScrollView m_ItemDraggablePanel;
    private UISprite m_ItemBGSprite;
    
    
    //
    //
    // MonoBehaviour 상속


    /// <summary>
    /// 최초 업데이트문 수행 전 프레임.
    /// </summary>
    private void Start()
    {
        // Order matters: the panels and template row must be found before stretching, and
        // SetHistoryItemList clones the template found here.
        FindGameObjects();
        DoStretch();
        SetHistoryItemList();
    }
    


    //
    //
    // 초기화부    


    /// <summary>
    /// 필요한 게임오브젝트를 찾아옵니다.
    /// </summary>
    private void FindGameObjects()
    {
        m_BGSpriteObj = transform.Find("Anchor_TL/Offset/BGSprite").gameObject;
        m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        m_ItemBGSpriteObj = m_ItemPanelObj.transform.Find("BGSprite").gameObject;
        m_HistoryItemUISrcObj = m_ItemPanelObj.transform.Find("HistoryItemUI").gameObject;

        m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_ItemBGSprite = m_ItemBGSpriteObj.GetComponent<UISprite>();

        // One depth above the popup panel so the item list draws over the popup's own widgets.
        m_ItemPanel.depth = m_GuildHistoryPopupPanel.depth + 1;
        // The template row itself stays hidden; only its clones are shown, and its local position
        // anchors the first clone.
        m_HistoryItemUISrcObj.SetActive(false);
    }

    /// <summary>
    /// 게임오브젝트를 ui 크기에 맞게 확장.
    /// </summary>
    private void DoStretch()
    {
        float parentWidth = GL.Inst.UICameraScreenSize.x;

        // Background width is the UI camera width minus an 80 unit margin; e.g. a width of 1280
        // gives 1200.
        GL.Inst.StretchUIWidget(m_BGSprite, parentWidth - 80f);
    }


    //
    //
    // 공용 메소드부
    

    
    private void SetHistoryItemList()
    {
        List<GuildHistoryData> historyDataList = m_GuildData.GetDiplomacyHistoryDataList();
        // Appends the creation entry to the fetched list; its text is the localized format string
        // with the guild name inserted.
        historyDataList.Add(new GuildHistoryData(m_GuildMasterBaseData.CreatedTime, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildCreateHistory), m_GuildMasterBaseData.GuildName)));
        // Sorting uses the element type's own ordering, so the creation entry lands wherever that
        // ordering puts it among the diplomacy entries.
        historyDataList.Sort();
        int DiplomacyHistoryCount = historyDataList.Count;
        GameObject itemObj = null;
        Vector3 v3 = Vector3.zero;
        float totalHeight = 0f;
        for (int i = 0; i < DiplomacyHistoryCount; ++i)
        {
            itemObj = Instantiate(m_HistoryItemUISrcObj);
            
            itemObj.transform.parent = m_HistoryItemUISrcObj.transform.parent;
            // Kept inactive while it is filled and moved, and shown only once it is placed.
            itemObj.SetActive(false);
            // Row text width comes from the clipping width of the item panel (baseClipRegion.z).
            HistoryItemUI itemuitemp = new HistoryItemUI(itemObj.transform, m_ItemPanel.baseClipRegion.z, historyDataList[i].IconType, GetMessageContentsForUI(historyDataList[i]));
            float height = itemuitemp.PrintedHeight;

            v3 = m_HistoryItemUISrcObj.transform.localPosition;
            // Each row sits below the template by the summed heights of all earlier rows; with
            // heights 40 and 60, the rows sit at 0, -40 and -100 relative to the template.
            v3.y -= totalHeight;
            itemObj.transform.localPosition = v3;
            totalHeight += height;
            
            itemObj.SetActive(true);
        }
        
        // Item background keeps its width and takes the summed row height, so the scrollable
        // content matches the list.
        GL.Inst.StretchUIWidget(m_ItemBGSprite, m_ItemBGSprite.width, totalHeight);

        // Rows were added after the scroll view was set up, so it is reset to its starting
        // position for the new content size.
        m_ItemDraggablePanel.ResetPosition();
    }

    private string GetMessageContentsForUI(GuildHistoryData data)
    {
        // Result is the contents, a space, then the short date in parentheses wrapped in NGUI
        // color codes; e.g. contents X gives X, a space, the start code, (date), and the end code.
        string nguiStartColorSimbol = StringUtil.NGUIColorStartSimbol(CLConst.CHATTING_TEXT_TIME_COLOR);
        string nguiEndColorSimbol = StringUtil.NGUIColorEndSimbol();

        return string.Format("{0} {1}({2}){3}", data.Contents, nguiStartColorSimbol, GL.Inst.TimeMgr.DateTimeShortString(data.HistoryTime), nguiEndColorSimbol);
    }
    /// <summary>
    /// Plain helper, not a component, that fills one cloned row and reports its height; it keeps
    /// references to that row's icon sprite and message label.
    /// </summary>
    private class HistoryItemUI
    {
        private GameObject m_IconSpriteObj;
        private GameObject m_MessageLabelObj;


        private UISprite m_IconSprite;
        private UILabel m_MessageLabel;

        private float m_StretchXWidth;
        private GLEnum.GuildDiplomacyReqType m_IconType;
        private string m_MessageText;

        

        public HistoryItemUI(Transform transform, float stretchXWidth, GLEnum.GuildDiplomacyReqType iconType, string messageText)
        {
            m_StretchXWidth = stretchXWidth;
            m_IconType = iconType;
            m_MessageText = messageText;
            
            // Text must be set before DoStretch, because stretching reads PrintedHeight from the
            // label's printed size.
            FindGameObjects(transform);

            SetUIData();

            DoStretch();
        }

        public float PrintedHeight
        {
            // The label's printed height, scaled by its local y scale, plus 12.5 of padding; e.g.
            // a printed height of 40 at scale 1 gives 52.5.
            get { return m_MessageLabel.printedSize.y * m_MessageLabel.transform.localScale.y + 12.5f; }
        }


        private void FindGameObjects(Transform transform)
        {
            m_IconSpriteObj = transform.Find("IconSprite").gameObject;
            m_MessageLabelObj = transform.Find("LabelOffset/MessageLabel").gameObject;

            m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
            m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        }

        private void SetUIData()
        {
            // With None, the icon keeps whatever sprite the template row already has.
            if (m_IconType != GLEnum.GuildDiplomacyReqType.None)
            {
                m_IconSprite.spriteName = SNConst.GetGuildDiplomacyIconSpriteName(m_IconType);
            }

            m_MessageLabel.text = m_MessageText;
        }

        private void DoStretch()
        {
            // Label width is the panel clip width less 35 (e.g. 600 gives 565), and its height is
            // the current printed height.
            GL.Inst.StretchUIWidget(m_MessageLabel, m_StretchXWidth - 35f, PrintedHeight);
        }

    }
}
