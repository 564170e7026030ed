using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 건물 정보 팝업의 컨텐츠 UI 클래스.
/// </summary>
[AddComponentMenu("Project/Popup/MarketInfoPopup/MarketInfoPopupContentsUI")]
public class MarketInfoPopupContentsUI : MonoBehaviour
{
    #region Constants
    /// <summary> 최대 처리 단위 </summary>
    private const long COUNT_MAX_PAY = 9999L;                      
    #endregion

    #region Data Members
    /// <summary> 팝업 </summary>
    public MarketInfoPopup m_InfoPopup = null;
    /// <summary> 팝업 루트 패널 </summary>
    public UIPanel m_InfoPopupPanel = null;
    /// <summary> 보유행성지역 데이터 </summary>
    public TerritoryData m_TerritoryData = null;
    /// <summary> 관리통계 데이터 </summary>
    public ManageInfoData m_ManageInfoData = null;
    /// <summary> 사용자정보 데이터 </summary>
    public UserInfoData m_UserInfoData = null;

    /// <summary> 건물상태 탭 객체 </summary>
    private GameObject m_StateTabObj = null;
    /// <summary> 건물 정보 컴포넌트 객체 </summary>
    private GameObject m_CommonBuildingStateUIObj = null;
    /// <summary> 패널 객체 </summary>
    private GameObject m_ItemPanelObj = null;
    /// <summary> 파츠 원본 객체 </summary>
    private GameObject m_ShopItemSrcObj = null;
    /// <summary> 등록파츠 배경 객체 </summary>
    private GameObject m_ShopItemBGSpriteObj = null;
    /// <summary> 스크롤 바 </summary>
    private GameObject m_ScrollBarUIObj = null;
    /// <summary> 다이아 카운트 객체 </summary>
    private GameObject m_DiaCountObj = null;
    /// <summary> 다이아 카운트 레이블 객체 </summary>
    private GameObject m_DiaCountLabelObj = null;
    /// <summary> 시장 탭 객체 </summary>
    private GameObject m_MarketTabObj = null;
    /// <summary> 시장 아이템 원본 객체 </summary>
    private GameObject m_MarketItemSrcObj = null;
    /// <summary> 시장 아이템 배경 객체 </summary>
    private GameObject m_MarketItemBGSpriteObj = null;
    /// <summary> 메세지 UI 객체 </summary>
    private GameObject m_MessageUIObj = null;
    /// <summary> 메세지 배경 객체 </summary>
    private GameObject m_MessageBGSpriteObj = null;
    /// <summary> 메세지 레이블 객체 </summary>
    private GameObject m_MessageLabelObj = null;

    /// <summary> 파츠 패널 </summary>
    private UIPanel m_ItemPanel = null;
    /// <summary> 파츠 스크롤 뷰 </summary>
    private UIScrollView m_ItemDraggablePanel = null;
    /// <summary> 파츠 배경 콜라이더 </summary>
    private BoxCollider m_ItemBGBoxCollider = null;
    /// <summary> 다이아 카운트 레이블 </summary> 
    private UILabel m_DiaCountLabel = null;
    /// <summary> 메세지 배경 스프라이트 인스턴스 </summary>
    private UISprite m_MessageBGSprite;
    /// <summary> 메세지 레이블 인스턴스 </summary>
    private UILabel m_MessageLabel;
    /// <summary> 시장 아이템 배경 콜라이더 </summary>
    private BoxCollider m_MarketItemBGBoxCollider = null;

    /// <summary> 건물 상태 스크립트 </summary>
    private PopupCommonBuildingStateUI m_PopupCommonBuildingStateUI = null; 
    /// <summary> 상점 아이템 UI 리스트 </summary>
    private List<ShopItemListItemUI> m_ShopItemUIList = null;
    /// <summary> 아이템 구매 유무 </summary>
    private bool m_IsBuyed = false;
    #endregion

    #region Unity Methods
    void Start()
    {
        m_ShopItemUIList = new List<ShopItemListItemUI>();
        FindGameObjects();
        InitScripts();
        DoStretch();
        UpdateUIData();
    }
    #endregion

    #region Properties
    /// <summary>
    /// 활성화된 탭 프로퍼티
    /// </summary>
    public GLEnum.MarketInfoType ActiveTab
    {
        get { return m_InfoPopup.ActiveTab; }
        set
        {
            // Every tab switch first destroys the previously built items and hides the market,
            // scroll bar, diamond counter and message UI, so each tab is rebuilt from scratch.
            ClearMarketItem();

            m_StateTabObj.SetActive(false);            

            switch (value)
            {
                case GLEnum.MarketInfoType.State:
                    {
                        m_StateTabObj.SetActive(true);                        
                        // The state view is refreshed only after SetBuyed was called, and the flag
                        // is cleared so later switches back to this tab skip the refresh.
                        if (m_PopupCommonBuildingStateUI != null && m_IsBuyed)
                        {
                            m_PopupCommonBuildingStateUI.UpdateItemUIState();
                            m_IsBuyed = false;
                        }
                    }
                    break;
                case GLEnum.MarketInfoType.BuyResource: SetBuyMarketItem(); break;
                case GLEnum.MarketInfoType.SellResource: SetSellMarketItem(); break;
                case GLEnum.MarketInfoType.MarketResource:
                    m_DiaCountObj.SetActive(true);
                    SetShopListItem(DM.Inst.GetShopItemList(GLEnum.ShopItemCategory.Resource)); break;
                default: break;
            }
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// 팝업 정보 갱신
    /// </summary>
    public void UpdateMarketItem()
    {
        // Reassigning the current tab runs the setter again, which clears and rebuilds the visible
        // tab with the latest resource counts.
        m_InfoPopup.ActiveTab = m_InfoPopup.ActiveTab;
        UpdateUIData();
    }

    /// <summary>
    /// 구매 유무 true로 설정
    /// </summary>
    public void SetBuyed()
    {
        m_IsBuyed = true;
    }

    /// <summary>
    /// 게임 오브젝트 참조 가져오기
    /// </summary>
    private void FindGameObjects()
    {
        m_StateTabObj = transform.Find("Anchor_TL/Offset/StateTab").gameObject;
        // The shared building state UI is created under the state tab, and InitScripts later adds
        // its script to this object.
        m_CommonBuildingStateUIObj = GL.Inst.LoadCommonBuildingStateUI(m_StateTabObj);

        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        // The loaded shop item is kept hidden as a template; SetShopListItem clones it for each
        // row.
        m_ShopItemSrcObj = GL.Inst.LoadShopItemUI(m_ItemPanelObj);
        m_ShopItemBGSpriteObj = m_ShopItemSrcObj.transform.Find("BGSprite").gameObject;

        m_DiaCountObj = transform.Find("Anchor_TR/Offset/DiaCounterUI").gameObject;
        m_DiaCountLabelObj = m_DiaCountObj.transform.Find("LabelOffset/CountLabel").gameObject;

        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

        m_MarketTabObj = transform.Find("Anchor_TL/Offset/MarketTab").gameObject;
        m_MarketItemSrcObj = m_MarketTabObj.transform.Find("MarketItemUI").gameObject;
        m_MarketItemBGSpriteObj = m_MarketItemSrcObj.transform.Find("BGSprite").gameObject;

        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_ItemBGBoxCollider = m_ShopItemBGSpriteObj.GetComponent<BoxCollider>();

        m_DiaCountLabel = m_DiaCountLabelObj.GetComponent<UILabel>();

        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

        m_MarketItemBGBoxCollider = m_MarketItemBGSpriteObj.GetComponent<BoxCollider>();

        // The item panel draws one depth above the popup panel so the scrolled items render on top
        // of it.
        m_ItemPanel.depth = m_InfoPopupPanel.depth + 1;
        m_MarketItemSrcObj.SetActive(false);
        m_ShopItemSrcObj.SetActive(false);
    }

    /// <summary>
    /// 스크립트 초기화 메서드
    /// </summary>
    private void InitScripts()
    {
        m_PopupCommonBuildingStateUI = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingStateUI>();
        m_PopupCommonBuildingStateUI.m_BuildBtnClickCallBack = m_InfoPopup.OnBuildBtnClick;
        m_PopupCommonBuildingStateUI.m_ImmediateBtnClickCallBack = m_InfoPopup.OnImmediateBtnClick;
        m_PopupCommonBuildingStateUI.m_CancelBtnClickCallBack = m_InfoPopup.OnCancelBtnClick;
        m_PopupCommonBuildingStateUI.m_ReduceBtnClickCallBack = m_InfoPopup.OnReduceBtnClick;
        m_PopupCommonBuildingStateUI.m_DestroyBtnClickCallBack = m_InfoPopup.OnDestroyBtnClick;
        m_PopupCommonBuildingStateUI.m_SelectedLandData = m_InfoPopup.SelectedLandData;
    }

    /// <summary>
    /// 화면 길이에 비율 맞게 늘려주기
    /// </summary>
    private void DoStretch()
    {
        // Despite the variable name this is the x component of the UI camera screen size; the clip
        // width and the message widths are derived from it.
        float uiCameraScreenSizeHeight = GL.Inst.UICameraScreenSize.x;
        {
            Vector4 region = m_ItemPanel.baseClipRegion;
            region.z = uiCameraScreenSizeHeight - 90f;
            // Centers the clip region on its width, e.g. a width of 800 gives a clip of 710 wide
            // with its center at 355.
            region.x = region.z / 2;
            m_ItemPanel.baseClipRegion = region;
        }

        GL.Inst.StretchUIWidget(m_MessageBGSprite, uiCameraScreenSizeHeight - 60f);
        GL.Inst.StretchUIWidget(m_MessageLabel, uiCameraScreenSizeHeight - 100f);
    }

    /// <summary>
    /// UI 데이터 갱신
    /// </summary>
    private void UpdateUIData()
    {
        // The diamond count is formatted with COUNT_MAX_PAY as the limit passed to GetCountString.
        m_DiaCountLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Diamond),
                StringUtil.GetCountString(COUNT_MAX_PAY, m_UserInfoData.DiamondCount));
    }
    #endregion

    #region 시장 탭
    /// <summary>
    /// 시장 아이템 정보 초기화
    /// </summary>
    private void ClearMarketItem()
    {
        // Destroys the generated children of both containers; m_ShopItemUIList is cleared below so
        // it does not keep references to destroyed rows.
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        GL.Inst.DestroyChildren(m_MarketTabObj.transform);

        m_ShopItemUIList.Clear();
        m_DiaCountObj.SetActive(false);
        m_MarketTabObj.SetActive(false);
        m_ScrollBarUIObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
    }

    /// <summary>
    /// 원재료 구매 아이템 셋팅 메서드
    /// </summary>
    private void SetBuyMarketItem()
    {
        List<ShopItemData> resourceBuyList = DM.Inst.GetMarketItemList(GLEnum.ShopItemCategory.Resource, GLEnum.ShopItemPayType.Gold);
        if (resourceBuyList == null || resourceBuyList.Count <= 0)
        {
            ShowMessageUI();
        }
        else
        {
            m_MarketTabObj.SetActive(true);
            int idx = 0;
            // Builds one row for each ShopItemType value 101 to 103, with the row index giving its
            // vertical slot; a type with no matching items still gets a row with an empty list.
            for (int i = 101; i <= 103; ++i)
            {
                SetMarketItem(GetMarketItemTypeList(resourceBuyList, (GLEnum.ShopItemType)i), idx, true);
                ++idx;
            }
        }
    }

    /// <summary>
    /// 원재료 판매 아이템 셋팅 메서드
    /// </summary>
    private void SetSellMarketItem()
    {
        List<ShopItemData> resourceSellList = DM.Inst.GetMarketItemList(GLEnum.ShopItemCategory.Resource, GLEnum.ShopItemType.Gold);
        if (resourceSellList == null || resourceSellList.Count <= 0)
        {
            ShowMessageUI();
        }
        else
        {
            m_MarketTabObj.SetActive(true);
            int idx = 0;
            // Builds one row for each pay type value 3 to 5, filtering the sell list by PayType
            // instead of ItemType.
            for (int i = 3; i <= 5; ++i)
            {
                SetMarketItem(GetMarketItemTypeList(resourceSellList, (GLEnum.ShopItemPayType)i), idx, false);
                ++idx;
            }
        }
    }

    /// <summary>
    /// 시장 아이템 위치정보 가져온후 초기 셋팅 처리
    /// </summary>
    /// <param name="itemList">시장 아이템 정보 리스트</param>
    /// <param name="itemDataIndex">시장 아이템 리스트 인덱스</param>
    private void SetMarketItem(List<ShopItemData> itemList, int itemDataIndex, bool isBuyResource)
    {
        GameObject itemObj = null;
        Vector3 itemLocalPos = Vector3.zero;
        MarketItemUI itemScript = null;

        // Row height is the background's scale times its collider height, so row n is placed n row
        // heights below the template.
        float bgSpriteHeight = m_MarketItemBGSpriteObj.transform.localScale.y * m_MarketItemBGBoxCollider.size.y;

        {
            itemObj = Instantiate(m_MarketItemSrcObj) as GameObject;
            // Clones share the template's parent and stay inactive until their fields are set, so
            // the script's Start sees a fully configured item.
            itemObj.transform.parent = m_MarketItemSrcObj.transform.parent;
            itemObj.SetActive(false);

            itemLocalPos = m_MarketItemSrcObj.transform.localPosition;
            itemLocalPos.y -= bgSpriteHeight * itemDataIndex;
            itemObj.transform.localPosition = itemLocalPos;

            itemScript = itemObj.AddComponent<MarketItemUI>();
            itemScript.m_PopupPanel = m_InfoPopupPanel;
            itemScript.m_IsBuyResource = isBuyResource;
            itemScript.m_TerritoryData = m_TerritoryData;
            itemScript.m_ShopItemDataList = itemList;
            itemScript.m_MarketInfoPopupContentsUI = this;

            itemObj.SetActive(true);
        }
    }

    /// <summary>
    /// 메세지 표시 처리 메서드
    /// </summary>
    private void ShowMessageUI()
    {
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoMarketItemMessage);
        m_MessageUIObj.SetActive(true);
    }

    /// <summary>
    /// 타입으로 필터링 처리된 리스트 취득
    /// </summary>
    /// <param name="itemList">대상 리스트</param>
    /// <param name="itemType">타입</param>
    /// <returns>타입으로 필터링 처리된 리스트</returns>
    private List<ShopItemData> GetMarketItemTypeList(List<ShopItemData> itemList, GLEnum.ShopItemType itemType)
    {
        List<ShopItemData> typeList = new List<ShopItemData>();
        foreach (ShopItemData itemData in itemList)
        {
            if (itemData.ItemType == itemType)
                typeList.Add(itemData);
        }

        return typeList;
    }

    /// <summary>
    /// 결제 타입으로 필터링 처리된 리스트 취득
    /// </summary>
    /// <param name="itemList">대상 리스트</param>
    /// <param name="payType">결제 타입</param>
    /// <returns>결제 타입으로 필터링 처리된 리스트</returns>
    private List<ShopItemData> GetMarketItemTypeList(List<ShopItemData> itemList, GLEnum.ShopItemPayType payType)
    {
        List<ShopItemData> typeList = new List<ShopItemData>();
        foreach (ShopItemData itemData in itemList)
        {
            if (itemData.PayType == payType)
                typeList.Add(itemData);
        }

        return typeList;
    }
    #endregion

    #region 리스트 아이템 관련
    /// <summary>
    /// 상점 아이템 리스트 셋팅 메서드
    /// </summary>
    /// <param name="itemDataList">상점 아이템 정보 리스트</param>
    private void SetShopListItem(List<ShopItemData> itemDataList)
    {
        // An empty or null list shows the no-item message instead of an empty scroll area.
        if (itemDataList == null || itemDataList.Count <= 0)
        {
            ShowMessageUI();
        }
        else
        {
            m_ScrollBarUIObj.SetActive(true);
            m_ItemPanelObj.SetActive(true);

            GameObject itemObj = null;
            Vector3 itemLocalPos = Vector3.zero;
            ShopItemListItemUI itemScript = null;
            float bgSpriteHeight = m_ShopItemBGSpriteObj.transform.localScale.y * m_ItemBGBoxCollider.size.y;

            for (int i = 0, count = itemDataList.Count; i < count; ++i)
            {
                itemObj = Instantiate(m_ShopItemSrcObj) as GameObject;
                itemObj.transform.parent = m_ShopItemSrcObj.transform.parent;
                itemObj.SetActive(false);

                itemLocalPos = m_ShopItemSrcObj.transform.localPosition;
                itemLocalPos.y -= bgSpriteHeight * i;
                itemObj.transform.localPosition = itemLocalPos;

                itemScript = itemObj.AddComponent<ShopItemListItemUI>();
                itemScript.m_ContentsUI = null;
                // Rows stretch to the clip width set in DoStretch, which Start runs before any tab
                // is built.
                itemScript.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
                itemScript.m_TerritoryData = m_TerritoryData;
                itemScript.m_UserInfoData = m_TerritoryData.UserInfoData;
                itemScript.m_ShopItemData = itemDataList[i];
                itemScript.m_ManageInfoData = m_ManageInfoData;

                m_ShopItemUIList.Add(itemScript);

                itemObj.SetActive(true);
            }

            // Moves the scroll view back to the top after a rebuild so the new list is not shown
            // at the previous scroll offset.
            m_ItemDraggablePanel.ResetPosition();
        }
    }
    #endregion
}
