/*
 * Builds a popup frame with two panels, each holding up to three tab buttons, and sizes and places
 * the panels side by side around the centre. Start finds the children, installs click handlers and
 * stretches the backgrounds from the width, height and gap fields. It then shifts the extra
 * content listed in m_LeftTabObjs and m_RightTabObjs by each panel's new position. Callers set tab
 * titles and the active tab through the setters and receive clicks as tab indices through the
 * callbacks. A click does not restyle the tabs, so the owner must set LeftActiveTab or
 * RightActiveTab in response.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("Project/Popup/Common/PopupCommonTwinTabFrameUI")]
public class PopupCommonTwinTabFrameUI : MonoBehaviour
{
    /// <summary>
    /// Fixed number of tab buttons on each side; each TabUI must contain TabButtons/Btn00 to Btn02.
    /// </summary>
    const int TABBUTTON_MAX_COUNT = 3;

    // Sub UI Control에 사용할 callback
    public Action                   m_CloseBtnClickCallBack;
    /// <summary>
    /// Receives the index of the clicked left tab, from 0 to the number of titles shown minus one.
    /// </summary>
    public Action<int>              m_LeftTabBtnClickCallBack;
    public Action<int>              m_RightTabBtnClickCallBack;

    // 팝업 UI 자체 Width, Height
    public float m_LeftTabWidth;
    /// <summary>
    /// DoStretch reads all four sizes once, during Start; changing them afterwards does not resize
    /// the panels.
    /// </summary>
    public float m_LeftTabHeight;
    public float m_RightTabWidth;
    public float m_RightTabHeight;
    // Left, Right Tab의 gap 
    public float m_TabGap;

    /// <summary>
    /// Extra content that moves with each panel; only the Offset child of each UIAnchor inside
    /// these objects is shifted.
    /// </summary>
    public List<GameObject> m_LeftTabObjs;
    public List<GameObject> m_RightTabObjs;
    //------------------------------------------------------------
    // outlook 세팅할 gameObject (Popup 중간부터 시작)
    GameObject m_LeftTabObj;
    GameObject m_RightTabObj;

    GameObject m_LeftTabUIObj;
    GLStruct.TabButton[] m_LeftTabBtns;
    GameObject m_LeftBGSpriteObj;

    GameObject m_RightTabUIObj;
    GLStruct.TabButton[] m_RightTabBtns;
    GameObject m_RightBGSpriteObj;
    GameObject m_CloseBtnObj;

    UISprite m_LeftBGSprite;
    UISprite m_RightBGSprite;

    /// <summary>
    /// Number of visible tab buttons on each side, capped at three; click lookup and highlighting
    /// only consider this many buttons.
    /// </summary>
    int m_LeftActivatedTabCount;
    int m_LeftActivatedTabIndex;
    int m_RightActivatedTabCount;
    int m_RightActivatedTabIndex;
    /// <summary>
    /// Label scale for the highlighted tab; inactive tabs use the slightly smaller 0.7 below.
    /// </summary>
    readonly Vector3 TAB_ENABLED_FONTSCALE = new Vector3(0.8f, 0.8f, 0.8f);
    readonly Vector3 TAB_DISABLED_FONTSCALE = new Vector3(0.7f, 0.7f, 0.7f);
    //------------------------------------------------------------
    void Start()
    {
        // Until titles are set, all three buttons on each side count as active.
        m_LeftActivatedTabCount = TABBUTTON_MAX_COUNT;
        m_LeftActivatedTabIndex = 0;
        m_RightActivatedTabCount = TABBUTTON_MAX_COUNT;
        m_RightActivatedTabIndex = 0;

        // This must run first: every later step and every setter reads the arrays and objects it
        // fills, so setting titles or the active tab before Start throws.
        this.FindGameObjects();
        this.InitScripts();

        // DoStretch must run before SetPosTabUI, which reads the panel positions DoStretch writes.
        this.DoStretch();
        this.SetPosTabUI();
    }
    //------------------------------------------------------------
    public string[] LeftTabTitles
    {
        set
        {
            // Example: two titles give a count of 2, so Btn00 and Btn01 show them and Btn02 is
            // hidden; titles beyond the third are ignored. A null array throws here.
            m_LeftActivatedTabCount = Mathf.Min(value.Length, TABBUTTON_MAX_COUNT);

            for (int i = 0; i < TABBUTTON_MAX_COUNT; ++i)
            {
                if (i < m_LeftActivatedTabCount)
                {
                    m_LeftTabBtns[i].m_TabBtnLabel.text = value[i];
                    m_LeftTabBtns[i].m_TabBtnObj.SetActive(true);
                }
                else
                {
                    m_LeftTabBtns[i].m_TabBtnObj.SetActive(false);
                }
            }
        }
    }
    //------------------------------------------------------------
    public string[] RightTabTitles
    {
        set
        {
            m_RightActivatedTabCount = Mathf.Min(value.Length, TABBUTTON_MAX_COUNT);

            for (int i = 0; i < TABBUTTON_MAX_COUNT; ++i)
            {
                if (i < m_RightActivatedTabCount)
                {
                    m_RightTabBtns[i].m_TabBtnLabel.text = value[i];
                    m_RightTabBtns[i].m_TabBtnObj.SetActive(true);
                }
                else
                {
                    m_RightTabBtns[i].m_TabBtnObj.SetActive(false);
                }
            }
        }
    }
    //------------------------------------------------------------
    public int LeftActiveTab
    {
        set
        {
            // The highlight loop only visits visible buttons, so set the titles first; an index
            // outside that range, such as -1, leaves every visible tab in the inactive style.
            m_LeftActivatedTabIndex = value;

            for (int i = 0; i < m_LeftActivatedTabCount; ++i)
            {
                if (i == m_LeftActivatedTabIndex)
                {
                    // The active tab loses its press-scale effect and gets the active background,
                    // the enabled colours and the larger label scale.
                    m_LeftTabBtns[i].m_TabBtnScale.enabled = false;
                    m_LeftTabBtns[i].m_TabBtnBGSprite.spriteName = "TabBtnActive";
                    m_LeftTabBtns[i].m_TabBtnLabel.effectStyle = UILabel.Effect.Outline;
                    m_LeftTabBtns[i].m_TabBtnLabel.effectColor = CLConst.TABBTN_ENABLEDOUTLINE_COLOR;
                    m_LeftTabBtns[i].m_TabBtnLabel.color = CLConst.TABBTN_ENABLED_COLOR;
                    m_LeftTabBtns[i].m_TabBtnLabel.transform.localScale = TAB_ENABLED_FONTSCALE;
                }
                else
                {
                    m_LeftTabBtns[i].m_TabBtnScale.enabled = true;
                    m_LeftTabBtns[i].m_TabBtnBGSprite.spriteName = "TabBtnBack";
                    m_LeftTabBtns[i].m_TabBtnLabel.effectStyle = UILabel.Effect.Outline;
                    m_LeftTabBtns[i].m_TabBtnLabel.effectColor = CLConst.TABBTN_DISABLEDOUTLINE_COLOR;
                    m_LeftTabBtns[i].m_TabBtnLabel.color = CLConst.TABBTN_DISABLED_COLOR;
                    m_LeftTabBtns[i].m_TabBtnLabel.transform.localScale = TAB_DISABLED_FONTSCALE;
                }
            }
        }
    }
    //------------------------------------------------------------
    public int RightActiveTab
    {
        set
        {
            // Same rules as LeftActiveTab, applied to the right panel.
            m_RightActivatedTabIndex = value;

            for (int i = 0; i < m_RightActivatedTabCount; ++i)
            {
                if (i == m_RightActivatedTabIndex)
                {
                    m_RightTabBtns[i].m_TabBtnScale.enabled = false;
                    m_RightTabBtns[i].m_TabBtnBGSprite.spriteName = "TabBtnActive";
                    m_RightTabBtns[i].m_TabBtnLabel.effectStyle = UILabel.Effect.Outline;
                    m_RightTabBtns[i].m_TabBtnLabel.effectColor = CLConst.TABBTN_ENABLEDOUTLINE_COLOR;
                    m_RightTabBtns[i].m_TabBtnLabel.color = CLConst.TABBTN_ENABLED_COLOR;
                    m_RightTabBtns[i].m_TabBtnLabel.transform.localScale = TAB_ENABLED_FONTSCALE;
                }
                else
                {
                    m_RightTabBtns[i].m_TabBtnScale.enabled = true;
                    m_RightTabBtns[i].m_TabBtnBGSprite.spriteName = "TabBtnBack";
                    m_RightTabBtns[i].m_TabBtnLabel.effectStyle = UILabel.Effect.Outline;
                    m_RightTabBtns[i].m_TabBtnLabel.effectColor = CLConst.TABBTN_DISABLEDOUTLINE_COLOR;
                    m_RightTabBtns[i].m_TabBtnLabel.color = CLConst.TABBTN_DISABLED_COLOR;
                    m_RightTabBtns[i].m_TabBtnLabel.transform.localScale = TAB_DISABLED_FONTSCALE;
                }
            }
        }
    }

    //------------------------------------------------------------
    // Private Methods 
    //------------------------------------------------------------
    // Init Methods 
    //------------------------------------------------------------
    // 해당 UI에서 사용하는 GameObject 찾는 함수 
    void FindGameObjects()
    {
        m_LeftTabObj = transform.Find("Anchor_MM/Offset/LeftTab").gameObject;

        m_LeftTabUIObj = m_LeftTabObj.transform.Find("TabUI").gameObject;
        m_LeftTabBtns = new GLStruct.TabButton[TABBUTTON_MAX_COUNT];

        Transform targetTrans = null;
        for (int i = 0; i < TABBUTTON_MAX_COUNT; ++i)
        {
            // {0:00} pads the index to two digits, giving Btn00, Btn01 and Btn02; if the path is
            // missing, the lookups that follow throw.
            targetTrans = m_LeftTabUIObj.transform.Find(string.Format("TabButtons/Btn{0:00}", i));

            m_LeftTabBtns[i].m_TabBtnObj = targetTrans.gameObject;
            m_LeftTabBtns[i].m_TabBtnScale = targetTrans.GetComponent<UIButtonScale>();
            m_LeftTabBtns[i].m_TabBtnBGSprite = targetTrans.Find("BGSprite").GetComponent<UISprite>();
            m_LeftTabBtns[i].m_TabBtnLabel = targetTrans.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
        }

        m_LeftBGSpriteObj = m_LeftTabObj.transform.Find("BGSprite").gameObject;

        //----------------------------------------------------------
        m_RightTabObj = transform.Find("Anchor_MM/Offset/RightTab").gameObject;

        m_RightTabUIObj = m_RightTabObj.transform.Find("TabUI").gameObject;
        m_RightTabBtns = new GLStruct.TabButton[TABBUTTON_MAX_COUNT];
        for (int i = 0; i < TABBUTTON_MAX_COUNT; ++i)
        {
            targetTrans = m_RightTabUIObj.transform.Find(string.Format("TabButtons/Btn{0:00}", i));

            m_RightTabBtns[i].m_TabBtnObj = targetTrans.gameObject;
            m_RightTabBtns[i].m_TabBtnScale = targetTrans.GetComponent<UIButtonScale>();
            m_RightTabBtns[i].m_TabBtnBGSprite = targetTrans.Find("BGSprite").GetComponent<UISprite>(); ;
            m_RightTabBtns[i].m_TabBtnLabel = targetTrans.Find("LabelOffset/BtnLabel").GetComponent<UILabel>(); ;
        }

        m_RightBGSpriteObj = m_RightTabObj.transform.Find("BGSprite").gameObject;
        // The close button sits under the right panel, so it moves with that panel.
        m_CloseBtnObj = m_RightTabObj.transform.Find("CloseBtn").gameObject;

        //----------------------------------------------------------
        m_LeftBGSprite = m_LeftBGSpriteObj.GetComponent<UISprite>();
        m_RightBGSprite = m_RightBGSpriteObj.GetComponent<UISprite>();
    }
    //------------------------------------------------------------
    // UIPanel, Button event를 설치 
    void InitScripts()
    {
        // Destroying this object's own UIPanel leaves its widgets to a panel higher in the
        // hierarchy.
        UnityEngine.Object.DestroyImmediate(this.GetComponent<UIPanel>());

        for (int i = 0; i < TABBUTTON_MAX_COUNT; ++i)
        {
            // All tab buttons on one side share one handler, which works out which button was
            // pressed from UICamera.selectedObject. The strings must match the method names.
            GL.Inst.InstallButtonMsg(m_LeftTabBtns[i].m_TabBtnObj, gameObject, "OnLeftTabBtnClick");
            GL.Inst.InstallButtonMsg(m_RightTabBtns[i].m_TabBtnObj, gameObject, "OnRightTabBtnClick");
        }

        GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
    }
    //------------------------------------------------------------
    // Popup size와 position 조정
    void DoStretch()
    {
        // The backgrounds are stretched 58 units shorter than the configured panel height, while
        // the positions below use the full height.
        GL.Inst.StretchUIWidget(m_LeftBGSprite, m_LeftTabWidth, m_LeftTabHeight - 58f);
        GL.Inst.StretchUIWidget(m_RightBGSprite, m_RightTabWidth, m_RightTabHeight - 58f);

        Vector3 localPosVector3 = Vector3.zero;
        // Centres the pair. With left width 400, right width 600 and gap 20, sizeGapHalf is 100.
        // The left centre lands at -200-100-10 = -310 and the right at 300-100+10 = 210, so the
        // panels span -510 to 510 with 20 units between them.
        float sizeGapHalf = (m_RightTabWidth - m_LeftTabWidth) / 2f;

        localPosVector3 = m_LeftTabObj.transform.localPosition;
        localPosVector3.x = -m_LeftTabWidth / 2f - sizeGapHalf - (m_TabGap / 2f);
        m_LeftTabObj.transform.localPosition = localPosVector3;

        localPosVector3 = m_RightTabObj.transform.localPosition;
        localPosVector3.x = m_RightTabWidth / 2f - sizeGapHalf + (m_TabGap / 2f);
        m_RightTabObj.transform.localPosition = localPosVector3;

        //----
        localPosVector3 = m_LeftTabUIObj.transform.localPosition;
        // Puts each tab strip at its panel's left edge and 2.5 units above its top edge.
        localPosVector3.x = -m_LeftTabWidth / 2f;
        localPosVector3.y = m_LeftTabHeight / 2f + 2.5f;
        m_LeftTabUIObj.transform.localPosition = localPosVector3;

        localPosVector3 = m_RightTabUIObj.transform.localPosition;
        localPosVector3.x = -m_RightTabWidth / 2f;
        localPosVector3.y = m_RightTabHeight / 2f + 2.5f;
        m_RightTabUIObj.transform.localPosition = localPosVector3;

        //------
        localPosVector3 = m_CloseBtnObj.transform.localPosition;
        // The close button sits 45 units in from the right panel's top-right corner, on both axes.
        localPosVector3.x = m_RightTabWidth / 2f - 45f;
        localPosVector3.y = m_RightTabHeight / 2f - 45f;
        m_CloseBtnObj.transform.localPosition = localPosVector3;
    }
    //------------------------------------------------------------
    // 설정된 Tab UI의 position에 맞추어 OutLook UI position을 변경 
    void SetPosTabUI()
    {
        // Adds the panel's x and y to each anchored Offset. The shift adds up, so running this
        // twice would move the content twice; only Start calls it.
        foreach (GameObject leftTabOutLook in m_LeftTabObjs)
        {
            UIAnchor[] anchorList = leftTabOutLook.GetComponentsInChildren<UIAnchor>();

            Transform targetTrans = null;
            Vector3 posVector3 = Vector3.zero;
            for (int i = 0; i < anchorList.Length; ++i)
            {
                // Anchors without a direct child named Offset are left alone.
                targetTrans = anchorList[i].transform.Find("Offset");
                if (targetTrans != null)
                {
                    posVector3 = targetTrans.localPosition;
                    posVector3.x = posVector3.x + m_LeftTabObj.transform.localPosition.x;
                    posVector3.y = posVector3.y + m_LeftTabObj.transform.localPosition.y;

                    targetTrans.localPosition = posVector3;
                }
            }
        }

        //----
        foreach (GameObject rightTabOutLook in m_RightTabObjs)
        {
            UIAnchor[] anchorList = rightTabOutLook.GetComponentsInChildren<UIAnchor>();

            Transform targetTrans = null;
            Vector3 posVector3 = Vector3.zero;
            for (int i = 0; i < anchorList.Length; ++i)
            {
                targetTrans = anchorList[i].transform.Find("Offset");
                if (targetTrans != null)
                {
                    posVector3 = targetTrans.localPosition;
                    posVector3.x = posVector3.x + m_RightTabObj.transform.localPosition.x;
                    posVector3.y = posVector3.y + m_RightTabObj.transform.localPosition.y;

                    targetTrans.localPosition = posVector3;
                }
            }
        }
    }
    //------------------------------------------------------------
    // UI Event callback 
    //------------------------------------------------------------
    void OnLeftTabBtnClick()
    {
        for (int i = 0; i < m_LeftActivatedTabCount; ++i)
        {
            // Finds the pressed button by comparing it with NGUI's selected object. Hidden buttons
            // beyond the active count are never matched, and no callback fires if nothing matches.
            if (UICamera.selectedObject == m_LeftTabBtns[i].m_TabBtnObj)
            {
                if (i != m_LeftActivatedTabCount
                    && m_LeftTabBtnClickCallBack != null)
                {
                    m_LeftTabBtnClickCallBack(i);
                }
                break;
            }
        }
    }
    //------------------------------------------------------------
    void OnRightTabBtnClick()
    {
        for (int i = 0; i < m_RightActivatedTabCount; ++i)
        {
            if (UICamera.selectedObject == m_RightTabBtns[i].m_TabBtnObj)
            {
                if (i != m_RightActivatedTabCount
                    && m_RightTabBtnClickCallBack != null)
                {
                    m_RightTabBtnClickCallBack(i);
                }
                break;
            }
        }
    }
    //------------------------------------------------------------
    void OnCloseBtnClick()
    {
        // With no callback set, the close button does nothing.
        if (m_CloseBtnClickCallBack != null)
        {
            m_CloseBtnClickCallBack();
        }
    }
}
