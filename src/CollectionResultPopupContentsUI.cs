/*
 * Lays out a collection's result: the title, a message with the collection points, and one card
 * per hero in the collection. Each card is cloned from a hidden template in the scroll view. Start
 * fetches the current territory, finds the objects, and then SetUIData creates the cards with
 * staggered fade and scale tweens. SetUIData then starts DragScroll, which slides the scroll panel
 * along as cards appear and turns on the firework effect when the run ends. Each card is a nested
 * CollectHeroItemUI that builds its hero profile in its own Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectionResultPopupContentsUI : MonoBehaviour
{
    public CollectionResultPopup m_CollectionResultPopup;
    public UIPanel m_PopupPanel;
    public HeroCollectionData m_HeroCollectionData;

    //GameObject변수 리스트
    private GameObject m_TitleLabelObj;
    private GameObject m_InfoLabelObj;
    private GameObject m_EffectUIObj;
    private GameObject m_FireworkEffectObj;
    private GameObject m_HeroScrollViewObj;
    private GameObject m_HeroItemUISrcObj;

    private UILabel m_TitleLabel;
    private UILabel m_InfoLabel;
    private UIPanel m_HeroScrollPanel;

    private TerritoryData m_TerritoryData;

    private Queue<CollectHeroItemUI> m_ItemUIQueue;



    //-------------------------------------------------------------
    // Implements Methods
    //-------------------------------------------------------------
    private void Start()
    {
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        m_ItemUIQueue = new Queue<CollectHeroItemUI>();

        FindGameObjects();
        SetUIData();
    }


    //-------------------------------------------------------------
    // private Methods
    //-------------------------------------------------------------
    //오브젝트 찾기
    private void FindGameObjects()
    {
        m_TitleLabelObj = transform.Find("Anchor_MM/Offset/Anchor_M/Title/LabelOffset/TitleLabel").gameObject;
        m_InfoLabelObj = transform.Find("Anchor_MM/Offset/Anchor_M/InfoLabel").gameObject;
        m_EffectUIObj = transform.Find("Anchor_MM/Offset/Anchor_M/EffectUI").gameObject;
        m_FireworkEffectObj = m_EffectUIObj.transform.Find("FireworkEffect").gameObject;

        m_HeroScrollViewObj = transform.Find("Anchor_MM/Offset/Anchor_M/HeroUI/ScrollView").gameObject;
        m_HeroItemUISrcObj = m_HeroScrollViewObj.transform.Find("HeroItemUI").gameObject;

        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_InfoLabel = m_InfoLabelObj.GetComponent<UILabel>();
        m_HeroScrollPanel = m_HeroScrollViewObj.GetComponent<UIPanel>();
        // Puts the scroll panel one depth above the popup panel so the cards draw on top of it.
        m_HeroScrollPanel.depth = m_PopupPanel.depth + 1;
        // The template is only a source for clones, so it is hidden and each clone is activated on
        // its own.
        m_HeroItemUISrcObj.SetActive(false);
    }


    //UI 셋팅
    private void SetUIData()
    {
        m_TitleLabel.text = m_HeroCollectionData.Title;
        m_InfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CollectCompleteMessage, StringUtil.GetCountString(m_HeroCollectionData.CollectPoint));

        List<HeroUnitData> heroUnitList = m_HeroCollectionData.GetCollectionHeroList();
        int unitCount = heroUnitList.Count;
        // Every card shows its hero at the collection's level limit, not at the hero's own level.
        int limitLevel = m_HeroCollectionData.LevelLimit;
        
        GameObject newObj = null;
        CollectHeroItemUI ItemUI = null;
        UIWidget widget = null;
        int count = 0;
        Vector3 newPos = Vector3.zero;
        // Cards sit 115 units apart, and each fades and grows in over 0.3 s, starting 0.15 s after
        // the one before. For the fourth card (count 3), the x offset is 345 and its tweens wait
        // 0.45 s.
        float width = 115f;
        float moveTime = 0.3f;
        float delayTime = 0.15f;
        foreach (HeroUnitData data in heroUnitList)
        {
            newObj = GameObject.Instantiate(m_HeroItemUISrcObj);
            newObj.transform.parent = m_HeroItemUISrcObj.transform.parent;
            widget = newObj.GetComponent<UIWidget>();
            // Clones start fully transparent, so they stay hidden until their delayed alpha tween
            // begins.
            widget.alpha = 0f;

            //스크롤뷰상에서 몇번째 아이템인지에따라 위치값 지정
            newPos = m_HeroItemUISrcObj.transform.localPosition;
            newPos.x += width * count;

			ItemUI = newObj.AddComponent<CollectHeroItemUI>();
			ItemUI.m_TerritoryData = m_TerritoryData;
			ItemUI.m_HeroUnitData = data;
            ItemUI.m_LimitLevel = limitLevel;
            ItemUI.m_Pos = newPos;

            //처음 생성될땐 보이지 않기 때문에 포지션값 바로지정
            newObj.transform.localPosition = newPos;
            newObj.transform.localScale = Vector3.one;

            //연출을 위해 애니메이션 툴 컴포넌트 추가
            TweenAlpha alpha = newObj.AddComponent<TweenAlpha>();
            alpha.from = 0f;
            alpha.to = 1f;
            alpha.duration = moveTime;
            alpha.delay = count * delayTime;

            TweenScale scale = newObj.AddComponent<TweenScale>();
            scale.from = new Vector3(0.5f, 0.5f, 0.5f);
            scale.to = Vector3.one;
            scale.duration = moveTime;
            scale.delay = count * delayTime;

            newObj.SetActive(true);
            m_ItemUIQueue.Enqueue(ItemUI);

            count++;
        }

        // The scroll covers the distance to the last card over the time that card needs to finish
        // appearing. With 6 cards that is 5 × 115 = 575 units over 0.15 × 5 + 0.3 = 1.05 s. With
        // no cards the width is -115 and nothing scrolls, but the firework still starts after 0.15
        // s.
        StartCoroutine(DragScroll((count - 1) * width, delayTime * (count - 1) + moveTime));
    }


    IEnumerator DragScroll(float width, float time)
    {
        float totalTime = 0;
        Vector2 panelPos = m_HeroScrollPanel.transform.localPosition;
        Vector2 offSetPos = Vector2.zero;
        while (totalTime < time)
        {
            totalTime += Time.deltaTime;
            // Progress is clamped to 1, so the last frame, whose totalTime may overshoot time,
            // moves exactly width.
            float moveWidth = Mathf.Min(totalTime / time, 1f) * width;
            
            //카드 3장 이전부터 스크롤 시작
            moveWidth -= 322f;
            // Nothing scrolls until progress passes 322 units. After that, the panel moves left
            // and its clip offset right by the same amount, so the clip window follows the newest
            // cards. With 6 cards the end state is a clip offset of 253 and a panel x of -248.
            if (moveWidth > 0)
            {
                offSetPos.x = moveWidth;
                panelPos.x = -moveWidth + 5f;
                m_HeroScrollPanel.transform.localPosition = panelPos;
                m_HeroScrollPanel.clipOffset = offSetPos;
            }

            yield return null;
        }

        m_FireworkEffectObj.SetActive(true);
    }


    /// <summary>
    /// Per-card script whose fields are filled right after AddComponent, before its Start runs.
    /// Start loads the common hero profile UI under the card's ProfileParent and configures it.
    /// </summary>
    class CollectHeroItemUI : MonoBehaviour
    {
        public TerritoryData m_TerritoryData;
        public HeroUnitData m_HeroUnitData;
        public Vector3 m_Pos;
        public int m_LimitLevel;

        private GameObject m_ProfileParentObj;
        private GameObject m_ProfileObj;


        public CollectHeroItemUI() { }


        private void Start()
        {
            FindGameObject();
            SetUIData();
        }


        private void FindGameObject()
        {
            m_ProfileParentObj = transform.Find("ProfileParent").gameObject;
            m_ProfileObj = GL.Inst.LoadCommonHeroProfileUI(m_ProfileParentObj);
        }

        private PopupCommonHeroProfileUI2 m_HeroProfileUI;

        private void SetUIData()
        {
            // The profile object is inactive while the component is added and configured, so the
            // component's Awake and OnEnable run only after all its fields are set.
            m_ProfileObj.SetActive(false);
            m_HeroProfileUI = m_ProfileObj.AddComponent<PopupCommonHeroProfileUI2>();
            m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
            m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
            m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
            // Clicking the profile opens the profile popup through the component's own method.
            m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;
            m_HeroProfileUI.m_IsStarSpace = true;
            m_HeroProfileUI.m_HeroLevel = m_LimitLevel;
            m_HeroProfileUI.m_IsShowNewItem = false;
            m_ProfileObj.SetActive(true);
        }
    }
}
