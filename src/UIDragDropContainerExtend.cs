using UnityEngine;

public class UIDragDropContainerExtend : UIDragDropContainer
{
    //Equip 슬롯인가?
    public bool m_IsEquipSlot;

    //최대 몇개의 아이템만 보유 가능한지. -1일 경우 무제한으로 설정한다.
    public int m_MaxCount;

    //Container 제한설정. 예) Eenchant 전용 슬롯. None일 경우 모든 Item 종류를 설정 받는다.
    public bool IsContainerRestriction;
    public UIDragDropItem.Restriction Restriction;

    /// <summary>
    /// Constructor defaults allow unlimited items and no restriction. Serialized inspector values
    /// replace them.
    /// </summary>
    public UIDragDropContainerExtend()
    {
        m_MaxCount = -1;
        IsContainerRestriction = false;
        Restriction = UIDragDropItem.Restriction.None;
    }

    //Get & Set
    public bool IsEquipSlot
    {
        get { return m_IsEquipSlot; }
        set { m_IsEquipSlot = value; }
    }

    public int MaxCount
    {
        get { return m_MaxCount; }
        set { m_MaxCount = value; }
    }

    /// <summary>
    /// Container 검색을 통하여 아이템 여부 검출
    /// </summary>
    public bool IsExistItem()
    {
        // A container without reparentTarget counts as empty.
        if (reparentTarget == null)
        {
            return false;
        }

        Transform tr = reparentTarget.transform;

        // Only direct children that carry UIDragDropItemExtend count. Other children are ignored.
        foreach (Transform child in tr)
        {
            GameObject origitem = child.gameObject;
            UIDragDropItemExtend ddItem = origitem.GetComponent<UIDragDropItemExtend>();
            if (ddItem != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Container 기준 아이템 수 검색
    /// </summary>
    public int GetItemCount()
    {
        int itemCount = 0;

        Transform tr = (reparentTarget != null) ? reparentTarget : transform;

        foreach (Transform child in tr)
        {
            GameObject origitem = child.gameObject;
            UIDragDropItemExtend ddItem = origitem.GetComponent<UIDragDropItemExtend>();
            if (ddItem != null)
            {
                itemCount++;
            }
        }

        return itemCount;
    }

    /// <summary>
    /// 아이템 보유수에 관한 로직
    /// </summary>
    public virtual bool CanAppendItem()
    {
        //무제한인 경우에는 항상 Return true이다.
        if (m_MaxCount == -1)
        {
            return true;
        }
        
        int itemCount = 0;

        Transform tr = (reparentTarget != null) ? reparentTarget : transform;
        foreach (Transform child in tr)
        {
            GameObject origitem = child.gameObject;
            UIDragDropItemExtend ddItem = origitem.GetComponent<UIDragDropItemExtend>();
            if (ddItem != null)
            {
                itemCount++;
            }
        }

        // True when one more item fits: with MaxCount 1 and one item present, the result is false.
        return (m_MaxCount >= itemCount + 1) ? true : false;
    }

    //Container에 따른 제한 (예 : 인첸트만 드래그 가능)
    public bool IsContainer
    {
        get { return IsContainerRestriction; }
        set { IsContainerRestriction = value; }
    }

    public UIDragDropItem.Restriction ContainerRestriction
    {
        get { return Restriction; }
        set { Restriction = value; }
    }
}
