/*
 * One drop slot for a hero item. Awake finds the children, adds a UIHeroItemContainer that holds
 * at most one item, copies the slot settings into it, and then shows the lock and the allowed-type
 * icons. The container reports changes through ItemSlotChangeCallBack, which toggles the empty
 * placeholder and passes the news to the parent's callback. The public getters wrap the container
 * and return null until it exists.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/Common/PopupCommonItemSlotUI")]
public class PopupCommonItemSlotUI : MonoBehaviour
{
    private const int ICON_SIZE = 20;

    private int m_SlotID = 0;

    // Parent에게 보내질 Callback 함수
    private System.Action m_ItemSlotDataChangeCallBack = null;

    /// <summary>
    /// When true and no item types were added, the lock sprite is shown.
    /// </summary>
    private bool m_IsEquipSlot = true; // 숨겨진 장착 슬롯 인지

    // UI
    private GameObject m_BGSpriteObj = null;
    private GameObject m_LockSpriteObj = null;
    private GameObject m_TypeUIObj = null;
    private GameObject m_TypeIconSrcObj = null;
    private UISprite m_BGSprite = null;

    // Container Data
    private GLEnum.ItemStoreType m_ItemStoreType = GLEnum.ItemStoreType.None;
    private List<GLEnum.ItemType> m_ItemTypeList = new List<GLEnum.ItemType>();
    private UIHeroItemContainer m_DragDropContainer = null;

    private BoxCollider m_SlotBoxCollider = null;

    // Sibling Container Info
    private List<UIHeroItemContainer> m_NeighborContainerList = null;

    // Enable
    private bool m_Enable = true;

    // Property
    public int SlotID
    {
        // The value is copied into the container only in Awake; setting it later does not reach
        // the container.
        get { return m_SlotID; }
        set { m_SlotID = value; }
    }

    public GLEnum.ItemStoreType ItemStoreType
    {
        get { return m_ItemStoreType; }
        set { m_ItemStoreType = value; }
    }

    public System.Action ItemSlotDataChangeCallBack
    {
        get { return m_ItemSlotDataChangeCallBack; }
        set { m_ItemSlotDataChangeCallBack = value; }
    }

    public UIHeroItemContainer DragDropContainer
    {
        get { return m_DragDropContainer; }
    }

    public List<UIHeroItemContainer> NeighborContainerList
    {
        get { return m_NeighborContainerList; }
        // Passes the list on to the container once it exists, unlike the other setters here.
        set 
        {
            m_NeighborContainerList = value;
            if (m_DragDropContainer != null) 
            {
                m_DragDropContainer.NeighborContainerList = m_NeighborContainerList;
            }
        }
    }

    public bool IsEquipSlot 
    {
        get { return m_IsEquipSlot; }
        set { m_IsEquipSlot = value; }
    }

    //======================================================================
    // Unity Method
    //======================================================================
    private void Awake()
    {
        FindGameObject();
        InitScripts();
        SetUIData();
    }

    //======================================================================
    // Public Method
    //======================================================================
    public void AddItemType(GLEnum.ItemType itemType)
    {
        m_ItemTypeList.Add(itemType);
    }

    /// <summary>
    /// If called before Awake, the value is stored and FindGameObject applies it to the collider;
    /// after that the collider is toggled directly.
    /// </summary>
    public void SetEnable(bool isEnable) 
    {
        m_Enable = isEnable;
        if(m_SlotBoxCollider != null) 
        {
            m_SlotBoxCollider.enabled = m_Enable;
        }
    }

    public void UpdateUI()
    {
        if (m_DragDropContainer == null)
        {
            return;
        }

        // The placeholder is shown exactly when the container holds no item.
        bool isExist = m_DragDropContainer.IsExistItem();
        UpdateUI(!isExist);
    }

    public void UpdateUI(bool IsEmpty)
    {
        m_TypeUIObj.SetActive(IsEmpty);
        m_BGSpriteObj.SetActive(IsEmpty);
    }


    //======================================================================
    // Private Method
    //======================================================================
    private void FindGameObject()
    {
        m_BGSpriteObj = transform.Find("BGSprite").gameObject;
        m_LockSpriteObj = transform.Find("LockSprite").gameObject;
        m_TypeUIObj = transform.Find("TypeUI").gameObject;
        m_TypeIconSrcObj = m_TypeUIObj.transform.Find("IconSprite").gameObject;
        // A BoxCollider is required; the next line uses it without a null check.
        m_SlotBoxCollider = transform.GetComponent<BoxCollider>();

        m_SlotBoxCollider.enabled = m_Enable;

        // Clone source for SetItemTypeUI, so it stays hidden itself.
        m_TypeIconSrcObj.SetActive(false);
    }

    private void InitScripts()
    {
        m_DragDropContainer = gameObject.AddComponent<UIHeroItemContainer>();
        m_DragDropContainer.IsEquipSlot = m_IsEquipSlot;
        m_DragDropContainer.ItemTypeList = m_ItemTypeList;
        m_DragDropContainer.ContainerItemChangeCallBack = ItemSlotChangeCallBack;
        m_DragDropContainer.ItemStoreType = m_ItemStoreType;
        m_DragDropContainer.SlotID = m_SlotID;
        // A slot holds one item.
        m_DragDropContainer.MaxCount = 1;
        m_DragDropContainer.NeighborContainerList = m_NeighborContainerList;
    }

    private void SetUIData()
    {
        // Locked means an equip slot with no allowed types. Both this and the icons are built only
        // in Awake, so types added afterwards do not change them.
        m_LockSpriteObj.SetActive(m_IsEquipSlot && m_ItemTypeList.Count == 0);
        SetItemTypeUI();
    }

    private void SetItemTypeUI()
    {
        int count = m_ItemTypeList.Count;
        GameObject tmpObj = null;
        UISprite iconSprite = null;

        for (int i = 0, iMax = m_ItemTypeList.Count; i < iMax; i++)
        {
            // Grid of three per row: index 4 gives column 1, row 1, at (20, 20).
            int iHorizontal = i % 3;
            int iVertical = i / 3;

            tmpObj = GameObject.Instantiate(m_TypeIconSrcObj) as GameObject;
            tmpObj.transform.parent = m_TypeIconSrcObj.transform.parent;
            tmpObj.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
            tmpObj.SetActive(false);

            Vector3 tmpVec = Vector3.zero;
            tmpVec.x = iHorizontal * ICON_SIZE;
            tmpVec.y = iVertical * ICON_SIZE;
            tmpObj.transform.localPosition = tmpVec;

            iconSprite = tmpObj.GetComponent<UISprite>();
            iconSprite.spriteName = SNConst.GetItemSpriteName(m_ItemTypeList[i]);
            tmpObj.SetActive(true);
        }
    }

    //======================================================================
    // ItemSlotDataChange CallBack
    //======================================================================
    private void ItemSlotChangeCallBack(bool isExist) 
    {
        // Mirrors UpdateUI(bool): the placeholder is visible only while the slot is empty.
        m_TypeUIObj.SetActive(!isExist);
        m_BGSpriteObj.SetActive(!isExist);

        // Parent에게 ItemSlotData변경을 알림.
        if (m_ItemSlotDataChangeCallBack != null) 
        {
            m_ItemSlotDataChangeCallBack();
        }
    }

    //======================================================================
    // DragDropContainer Wrapping
    //======================================================================
    public HeroItemData GetHeroItemData()
    {
        if (m_DragDropContainer == null)
        {
            return null;
        }

        return m_DragDropContainer.GetHeroItemData();
    }

    public TerritoryData.ItemGainedData GetHeroItemGainedData()
    {
        if (m_DragDropContainer == null)
        {
            return null;
        }

        return m_DragDropContainer.GetHeroItemGainedData();
    }

    public List<PopupCommonItemUI> GetItemList()
    {
        if (m_DragDropContainer == null) 
        {
            return null;
        }

        return m_DragDropContainer.GetItemList();
    }
}
