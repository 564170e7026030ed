/*
 * A drag-and-drop widget for one hero item that, on drop, moves into an empty slot, swaps with
 * another item, sends the item to another store, or is released with no surface. StartDragging
 * refuses to lift an item out of an equipped container while its hero is the lord, on patrol,
 * deployed, training, absent or at zero hit points. OnDragDropRelease sorts the drop by whether
 * the surface is a container and routes to CheckNeighborContainer, BaseOnDragDropRelease or
 * SwapItemDragDropRelease, which repeat the hero checks, place widgets through the base class,
 * record positions with ItemMoveData and refresh both containers. m_BeforeParent, set as dragging
 * starts, is the home container.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHeroItemUI : UIDragDropItemExtend
{
    /// <summary>
    /// Per-item data; the clone made in StartDragging receives the same three references.
    /// </summary>
    public ITerritoryHeroItemData       m_TerritoryHeroItemData;
    public HeroItemData                 m_HeroItemData;
    public TerritoryHeroData            m_TerritoryHeroData;

    //--------------------------------------------------------------------------
    public GLEnum.ItemCategory ItemCategory
    {
        get
        {
            // Null data reports None, which fails every Material/Item test below and disables the
            // cross-store send in BaseOnDragDropRelease.
            if (null == m_HeroItemData)
            {
                return GLEnum.ItemCategory.None;
            }
            return m_HeroItemData.ItemCategory;
        }
    }

    //--------------------------------------------------------------------------
    public GLEnum.ItemType ItemType
    {
        get
        {
            if (null == m_HeroItemData)
            {
                return GLEnum.ItemType.None;
            }
            return m_HeroItemData.ItemType;
        }
    }

    public override void StartDragging()
    {
        // The home container is recorded before any check, so it is set even when the drag is
        // refused; the release handlers destroy this object instead of placing it whenever it is
        // null.
        m_BeforeParent = NGUITools.FindInParents<UIDragDropContainerExtend>(gameObject).gameObject;
        UIHeroItemContainer beforeContainer = NGUITools.FindInParents<UIHeroItemContainer>(m_BeforeParent);

        // These guards apply only to an item leaving an equipped container of a known hero, and
        // their order picks the message, e.g. a lord at zero hit points gets the lord message.
        // Each refusal returns before mDragging is set or a clone is made.
        if(null != m_TerritoryHeroData && true == beforeContainer && beforeContainer.ItemStoreType == GLEnum.ItemStoreType.Equiped)
        {
            if (m_TerritoryHeroData.CurrTerritory.IsLordHero(m_TerritoryHeroData))
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLord);
                return;
            }
            else if (m_TerritoryHeroData.CurrTerritory.IsPatrolHero(m_TerritoryHeroData.HiredID) ||
                     m_TerritoryHeroData.CurrTerritory.IsHeroDeployedBuilding(m_TerritoryHeroData.HiredID) ||
                     m_TerritoryHeroData.CurrTerritory.IsTrainingHero(m_TerritoryHeroData.HiredID))
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailDeployHero);
                return;
            }
            else if(false == m_TerritoryHeroData.IsExistInTerritory())
            {
                // 영토에 영웅없으면 막는다.
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailNotTerritory);
                return;
            }
            else if(0 >= m_TerritoryHeroData.HitPoint)
            {
                // 체력 0의 경우(내상) 장비 드래그를 막는다
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemUntouchableEquip);
                return;
            }
        }

        // The interactable test comes after the hero guards, so a non-interactable item can still
        // show those popups.
        if (false == interactable)
        {
            return;
        }

        if (false == mDragging)
        {
            // With cloneOnDrag the original stays in its slot and the clone takes over the touch:
            // the original drops its press and hover and clears mTouch, while the clone is marked
            // pressed and dragging.
            if (true == cloneOnDrag)
            {
                mPressed = false;
                GameObject clone  = NGUITools.AddChild(transform.parent.gameObject, gameObject);
                clone.transform.localPosition = transform.localPosition;
                clone.transform.localRotation = transform.localRotation;
                clone.transform.localScale    = transform.localScale;
                UIButtonColor bc              = clone.GetComponent<UIButtonColor>();

                if (null != bc)
                {
                    bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;
                }

                // The touch is redirected only when this object is the one currently pressed.
                if (null != mTouch && mTouch.pressed == gameObject)
                {
                    mTouch.current = clone;
                    mTouch.pressed = clone;
                    mTouch.dragged = clone;
                    mTouch.last    = clone;
                }
                
                UIHeroItemUI item                 = clone.GetComponent<UIHeroItemUI>();

                // Data is copied before Start, OnClone and OnDragDropStart run on the clone, so
                // those calls see the same item and hero.
                item.mTouch                       = mTouch;
                item.mPressed                     = true;
                item.mDragging                    = true;
                item.m_TerritoryHeroItemData      = m_TerritoryHeroItemData;
                item.m_HeroItemData               = m_HeroItemData;
                item.m_TerritoryHeroData          = m_TerritoryHeroData;
                item.Start();
                item.OnClone(gameObject);
                item.OnDragDropStart();

                if(null == UICamera.currentTouch)
                {
                    UICamera.currentTouch = mTouch;
                }
                mTouch = null;
                UICamera.Notify(gameObject, "OnPress", false);
                UICamera.Notify(gameObject, "OnHover", false);
            }
            else
            {
                // Without cloning, this object itself is dragged.
                mDragging = true;
                OnDragDropStart();
            }
        }
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        // The home container is asked to re-check its contents once the item has started leaving
        // it.
        UIHeroItemContainer curContainer = NGUITools.FindInParents<UIHeroItemContainer>(m_BeforeParent);

        if (null != curContainer)
        {
            curContainer.CheckContainerItemChange();
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // Scale is reset to 1 when the item's parent carries a UIDragDropRoot.
        UIDragDropRoot root = transform.parent.gameObject.GetComponent<UIDragDropRoot>();

        if (null != root)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // The surface is either a container itself or an object inside one; the two cases are
        // handled separately below.
        UIHeroItemContainer theContainer = surface.GetComponent<UIHeroItemContainer>();
        UIHeroItemUI        theItem      = null;

        if (null != theContainer)
        {
            // Dropping back onto the home container just releases the item with no surface.
            if (theContainer == (null == m_BeforeParent ? null : NGUITools.FindInParents<UIHeroItemContainer>(m_BeforeParent.transform)))
            {
                BaseOnDragDropRelease(null);
                return;
            }

            // A matching container is filled when empty or swapped with the first child carrying
            // UIHeroItemUI; if it reports an item but no child has the component, control falls to
            // CheckNeighborContainer.
            if (theContainer.IsMatchItemType(ItemType))
            {
                //드래그한 아이템 컨테이너의 ItemType과 드랍된 컨테이너의 ItemType이 같아야 교환이 된다
                if (theContainer.IsExistItem())
                {
                    Transform childTransform = theContainer.transform;

                    foreach (Transform child in childTransform)
                    {
                        GameObject childObj = child.gameObject;
                        theItem             = childObj.GetComponent<UIHeroItemUI>();
                        
                        if (null != theItem)
                        {
                            SwapItemDragDropRelease(surface, theItem);
                            return;
                        }
                    }
                }
                else
                {
                    BaseOnDragDropRelease(surface);
                    return;
                }
            }

            // A container that does not accept this type redirects to its neighbours.
            CheckNeighborContainer(theContainer);
            return;
        }
        else
        {
            bool isSwap = false;

            // The surface is treated as an item, and its container is looked up from the surface's
            // parent.
            theItem      = surface.GetComponent<UIHeroItemUI>();
            theContainer = NGUITools.FindInParents<UIHeroItemContainer>(surface.transform.parent);

            if(null != theContainer)
            {
                if (theContainer.IsMatchItemType(ItemType))
                {
                    // When the target container accepts this type: if the dragged item is Material
                    // or Item, swap when both share a store type, else move into the target
                    // container; if only the target item is, swap on a shared store type, else try
                    // neighbours; otherwise swap when the home container accepts the target item's
                    // type, try neighbours for inventory or storage, and release with no surface
                    // elsewhere.
                    if (ItemCategory == GLEnum.ItemCategory.Material || 
                        ItemCategory == GLEnum.ItemCategory.Item)
                    {
                        if (m_TerritoryHeroItemData.CurItemStoreType == theItem.m_TerritoryHeroItemData.CurItemStoreType)
                        {
                            isSwap = true;
                        }
                        else
                        {
                            BaseOnDragDropRelease(theContainer.gameObject);
                            return;
                        }
                    }
                    else if (theItem.ItemCategory == GLEnum.ItemCategory.Material ||
                             theItem.ItemCategory == GLEnum.ItemCategory.Item)
                    {
                        if (m_TerritoryHeroItemData.CurItemStoreType == theItem.m_TerritoryHeroItemData.CurItemStoreType)
                        {
                            isSwap = true;
                        }
                        else
                        {
                            CheckNeighborContainer(theContainer);
                            return;
                        }
                    }
                    else
                    {
                        // When m_BeforeParent is null, movedContainer is null and no swap is
                        // chosen.
                        UIHeroItemContainer movedContainer = null == m_BeforeParent ? null : NGUITools.FindInParents<UIHeroItemContainer>(m_BeforeParent);

                        if (null != movedContainer &&
                            true == movedContainer.IsMatchItemType(theItem.m_HeroItemData.ItemType))
                        {
                            isSwap = true;
                        }
                        else if(GLEnum.ItemStoreType.Inventory == theContainer.ItemStoreType ||
                                GLEnum.ItemStoreType.Storage   == theContainer.ItemStoreType)
                        {
                            CheckNeighborContainer(theContainer);
                            return;
                        }
                        else
                        {
                            BaseOnDragDropRelease(null);
                            return;
                        }
                    }

                    if (isSwap == true)
                    {
                        SwapItemDragDropRelease(surface, theItem);
                        return;
                    }
                }
                else
                {
                    // The target container rejects this type: materials and items still go to the
                    // surface through BaseOnDragDropRelease, anything else tries neighbours.
                    if (ItemCategory == GLEnum.ItemCategory.Material ||
                        ItemCategory == GLEnum.ItemCategory.Item)
                    {
                        BaseOnDragDropRelease(surface);
                        return;
                    }
                    else
                    {
                        CheckNeighborContainer(theContainer);
                        return;
                    }
                }
            }

            // No container above the surface: the item is released onto the surface as it is.
            BaseOnDragDropRelease(surface);
        }
    }

    /// <summary>
    /// Finds another slot among a container's neighbours when the drop target itself cannot take
    /// the item. A dummy container that is not an equipped one is handled first as a whole store;
    /// then a first pass takes the first empty neighbour accepting this type, and a second pass
    /// swaps with the item in an occupied equip slot. With no neighbours, or when nothing fits, the
    /// item is released with no surface.
    /// </summary>
    private void CheckNeighborContainer(UIHeroItemContainer container)
    {
        if(null == container ||
           container.NeighborContainerList == null ||
           container.NeighborContainerList.Count == 0)
        {
            BaseOnDragDropRelease(null);
            return;
        }

        // Dummy, non-equipped container: sending to the store already holding the item just
        // releases it with no surface.
        if (container.IsDummy == true && container.ItemStoreType != GLEnum.ItemStoreType.Equiped)
        {
            if (m_TerritoryHeroItemData.CurItemStoreType == container.ItemStoreType)
            {
                BaseOnDragDropRelease(null);
                return;
            }

            // For items and materials the territory decides whether the store can take it and
            // which slot; the widget is released with no surface first and the data move follows.
            if (ItemCategory == GLEnum.ItemCategory.Item || ItemCategory == GLEnum.ItemCategory.Material)
            {
                bool isSendable = false;

                int findEmptySlot = -1;
                m_TerritoryHeroData.CurrTerritory.CanSendToItem(container.ItemStoreType, 
                                                                m_TerritoryHeroData, 
                                                                m_TerritoryHeroItemData,
                                                                out isSendable, out findEmptySlot);

                // If refused, the error message is shown and execution continues into the
                // neighbour passes below.
                if (isSendable == true)
                {
                    BaseOnDragDropRelease(null);
                    m_TerritoryHeroData.CurrTerritory.MoveHeroItemTransData(m_TerritoryHeroItemData, 
                                                                            m_HeroItemData,
                                                                            m_TerritoryHeroData,
                                                                            container.ItemStoreType,
                                                                            findEmptySlot);
                    return;
                }
                else
                {
                    // 여기로 드래깅됬다면 돌려보내는 이의 인벤토리에 container.ItemStoreType으로 넘어갈수 있는 슬롯은 없다.
                    container.ShowContrainerErrorMessage();
                }
            }
            else
            {
                // 장비는 창고에 들어갈 수 없다
                foreach (UIHeroItemContainer tempContainer in container.NeighborContainerList)
                {
                    if (null == tempContainer)
                    {
                        // 빈 컨테이너다. 이전 로직에선 null이 들어갈 수 없었지만 여러 아이템타입을 동시에 가지는 슬롯은 null이 들어가는 것을 체크해줌
                        continue;
                    }

                    // Equipment goes to the first empty neighbour of any type, skipping null
                    // entries, and the neighbour's restriction is copied after release; with none
                    // empty, the error is shown and the item is released with no surface.
                    if (tempContainer.IsExistItem() == false)
                    {
                        BaseOnDragDropRelease(tempContainer.gameObject);

                        if (true == tempContainer.IsContainerRestriction)
                        {
                            restriction = tempContainer.ContainerRestriction;
                        }

                        return;
                    }
                }

                container.ShowContrainerErrorMessage();
                BaseOnDragDropRelease(null);
                return;
            }
        }

        // First pass: the first empty neighbour accepting this type wins; a null entry ends the
        // search with a release with no surface, unlike the dummy loop above, which skips nulls.
        foreach (UIHeroItemContainer tempContainer in container.NeighborContainerList)
        {
            if (null == tempContainer)
            {
                BaseOnDragDropRelease(null);
                return;
            }

            if (tempContainer.IsMatchItemType(ItemType) == true && tempContainer.IsExistItem() == false)
            {
                // 교환이 없을뿐이지 슬롯에 원하는 아이템 타입만 맞으면 통과다
                BaseOnDragDropRelease(tempContainer.gameObject);

                // 아이템 장착 가능한 컨테이너라면 컨테이너속성상 장착가능한 타입에 대한정보를 보내서 팝업으로 띄워준다.
                if (true == tempContainer.IsContainerRestriction)
                {
                    restriction = tempContainer.ContainerRestriction;
                }

                return;
            }
        }

        // Second pass, reached only when no empty match was found: an occupied equip slot of a
        // matching type triggers a swap with its first listed item, while occupied non-equip slots
        // are passed over.
        foreach (UIHeroItemContainer tempContainer in container.NeighborContainerList)
        {
            if (null == tempContainer)
            {
                BaseOnDragDropRelease(null);
                return;
            }

            if (tempContainer.IsMatchItemType(ItemType) == true)
            {
                // 교환이 없을뿐이지 슬롯에 원하는 아이템 타입만 맞으면 통과다
                if (true == tempContainer.IsExistItem())
                {
                    // 장비겟 시스템처럼 착용중인 장비와 교환해야하는경우
                    if (true == tempContainer.IsEquipSlot)
                    {
                        // 콘테이너에 들어있는 아이템
                        List<PopupCommonItemUI> itemList = tempContainer.GetItemList();

                        if (null != itemList && 0 < itemList.Count)
                        {
                            // 장비타입은 무조건 하나만 착용가능하니 하드코딩한다.
                            UIHeroItemUI theItem = itemList[0].UIHeroItemUI;

                            if (null != theItem)
                            {
                                SwapItemDragDropRelease(tempContainer.gameObject, theItem);
                                return;
                            }
                        }

                        // An equip slot with nothing to swap releases the item with no surface,
                        // still passing on the slot's restriction.
                        BaseOnDragDropRelease(null);

                        // 아이템 장착 가능한 컨테이너라면 컨테이너속성상 장착가능한 타입에 대한정보를 보내서 팝업으로 띄워준다.
                        if (true == tempContainer.IsContainerRestriction)
                        {
                            restriction = tempContainer.ContainerRestriction;
                        }

                        return;
                    }
                }
                else
                {
                    // 일반적인 슬롯형태
                    BaseOnDragDropRelease(tempContainer.gameObject);

                    // 아이템 장착 가능한 컨테이너라면 컨테이너속성상 장착가능한 타입에 대한정보를 보내서 팝업으로 띄워준다.
                    if (true == tempContainer.IsContainerRestriction)
                    {
                        restriction = tempContainer.ContainerRestriction;
                    }

                    return;
                }
            }
        }
        // No neighbour could take the item.
        BaseOnDragDropRelease(null);
    }

    //--------------------------------------------------------------------------
    private void BaseOnDragDropRelease(GameObject surface)
    {
        // Places the item after a drop, or destroys this object when m_BeforeParent is null.
        // fromContainer is the container around the surface and toContainer is the home container.
        if(null == m_BeforeParent)
        {
            // 원래대로 출력할 수 없는 경우 클론된것이므로 제거한다
            Destroy(gameObject);
            return;
        }
        else
        {
            UIHeroItemContainer fromContainer = NGUITools.FindInParents<UIHeroItemContainer>(surface);
            UIHeroItemContainer toContainer = m_BeforeParent.GetComponent<UIHeroItemContainer>();

            // The same hero guards as StartDragging, but tested against the destination being an
            // equipped container; each refusal shows a popup, releases with no surface and zeroes
            // the local position.
            if (null != m_TerritoryHeroData && true == fromContainer && 
                fromContainer.ItemStoreType == GLEnum.ItemStoreType.Equiped)
            {
                if (true == fromContainer  && true == m_TerritoryHeroData.CurrTerritory.IsLordHero(m_TerritoryHeroData))
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLord);
                    base.OnDragDropRelease(null);
                    transform.localPosition = Vector3.zero;
                    return;
                }
                else if (true == fromContainer)
                {
                    if (m_TerritoryHeroData.CurrTerritory.IsPatrolHero(m_TerritoryHeroData.HiredID) ||
                        m_TerritoryHeroData.CurrTerritory.IsHeroDeployedBuilding(m_TerritoryHeroData.HiredID) ||
                        m_TerritoryHeroData.CurrTerritory.IsTrainingHero(m_TerritoryHeroData.HiredID))
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailDeployHero);
                        base.OnDragDropRelease(null);
                        transform.localPosition = Vector3.zero;
                        return;
                    }
                }

                if (true == fromContainer && false == m_TerritoryHeroData.IsExistInTerritory())
                {
                    // 영토에 영웅없으면 막는다.
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailNotTerritory);
                    base.OnDragDropRelease(null);
                    transform.localPosition = Vector3.zero;
                    return;
                }
                else if(0 >= m_TerritoryHeroData.HitPoint)
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemUntouchableEquip);
                    base.OnDragDropRelease(null);
                    transform.localPosition = Vector3.zero;
                    return;
                }
            }

            // A known category moving between different store types: the territory checks whether
            // the destination store can take it and the data move goes through
            // MoveHeroItemTransData, while the widget itself is released with no surface and reset
            // to zero.
            if (GLEnum.ItemCategory.None != ItemCategory &&
                null     != fromContainer                &&
                null     != toContainer                  &&
                fromContainer.ItemStoreType != toContainer.ItemStoreType)
            {
                bool isSendable = false;
                bool isDummy = false;

                int findEmptySlot = -1;
                m_TerritoryHeroData.CurrTerritory.CanSendToItem(fromContainer.ItemStoreType, 
                                                                m_TerritoryHeroData, 
                                                                m_TerritoryHeroItemData,
                                                                out isSendable, out findEmptySlot, out isDummy);

                if (isSendable == true)
                {
                    // 다른가방으로, 장비의경우 destroy했을때 dragDropItem의 상태가 이상해지므로 그대로 놔두면 안된다.
                    int destSlot = (true == isDummy || true == fromContainer.IsExistItem() ? findEmptySlot : fromContainer.SlotID);

                    m_TerritoryHeroData.CurrTerritory.MoveHeroItemTransData(m_TerritoryHeroItemData, 
                                                                            m_HeroItemData,
                                                                            m_TerritoryHeroData,
                                                                            fromContainer.ItemStoreType,
                                                                            destSlot);
                }
                else
                {
                    fromContainer.ShowContrainerErrorMessage();
                }
                base.OnDragDropRelease(null);
                transform.localPosition = Vector3.zero;
                return;
            }
            else
            {
                // Same store: the base class places the widget on the surface, the zero position
                // puts it at its new parent's origin, ItemMoveData records the destination, then
                // both containers refresh.
                base.OnDragDropRelease(surface);

                transform.localPosition = Vector3.zero;
                if (null != fromContainer)
                {
                    ItemMoveData(fromContainer);
                    //이동시킬 컨테이너 about 잊지 않으셨죠??
                    fromContainer.CheckContainerItemChange();
                }

                if (null != toContainer)
                {
                    //짝을 잊지 마세요 ..
                    toContainer.CheckContainerItemChange();
                }
            }
        }
    }
    //--------------------------------------------------------------------------
    private void SwapItemDragDropRelease(GameObject surface, UIHeroItemUI item)
    {
        // Swaps this item with item: this widget is released through OnDragDropCancelRelease onto
        // the surface and item onto m_BeforeParent. After the same hero guards as
        // BaseOnDragDropRelease, both widgets are placed before either records data, and both
        // record data before either container refreshes.
        if (null == m_BeforeParent)
        {
            // 원래대로 출력할 수 없는 경우 클론된것이므로 제거한다
            Destroy(gameObject);
            return;
        }
        else
        {
            UIHeroItemContainer fromContainer = NGUITools.FindInParents<UIHeroItemContainer>(surface);
            UIHeroItemContainer toContainer = m_BeforeParent.GetComponent<UIHeroItemContainer>();

            if (null != m_TerritoryHeroData && true == fromContainer &&
                fromContainer.ItemStoreType == GLEnum.ItemStoreType.Equiped)
            {
                if (true == fromContainer && true == m_TerritoryHeroData.CurrTerritory.IsLordHero(m_TerritoryHeroData))
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLord);
                    base.OnDragDropRelease(null);
                    transform.localPosition = Vector3.zero;
                    return;
                }
                else if (true == fromContainer)
                {
                    if (m_TerritoryHeroData.CurrTerritory.IsPatrolHero(m_TerritoryHeroData.HiredID) ||
                        m_TerritoryHeroData.CurrTerritory.IsHeroDeployedBuilding(m_TerritoryHeroData.HiredID) ||
                        m_TerritoryHeroData.CurrTerritory.IsTrainingHero(m_TerritoryHeroData.HiredID))
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailDeployHero);
                        base.OnDragDropRelease(null);
                        transform.localPosition = Vector3.zero;
                        return;
                    }
                }

                if (true == fromContainer && false == m_TerritoryHeroData.IsExistInTerritory())
                {
                    // 영토에 영웅없으면 막는다.
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailNotTerritory);
                    base.OnDragDropRelease(null);
                    transform.localPosition = Vector3.zero;
                    return;
                }
                else if (0 >= m_TerritoryHeroData.HitPoint)
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemUntouchableEquip);
                    base.OnDragDropRelease(null);
                    transform.localPosition = Vector3.zero;
                    return;
                }
            }

            OnDragDropCancelRelease(surface);
            transform.localPosition = Vector3.zero;
            item.OnDragDropCancelRelease(m_BeforeParent);

            if (null != toContainer)
            {
                // item records the home container's store and slot, and this item records the
                // surface's container.
                item.ItemMoveData(toContainer);
            }

            if (null != fromContainer)
            {
                ItemMoveData(fromContainer);
            }

            if(null != toContainer)
            {
                //짝을 잊지 마세요 ..
                toContainer.CheckContainerItemChange();
            }

            if (null != fromContainer)
            {
                //이동시킬 컨테이너 about 잊지 않으셨죠??
                fromContainer.CheckContainerItemChange();
            }
        }
    }

    //--------------------------------------------------------------------------
    public void ItemMoveData(UIHeroItemContainer curContainer)
    {

        // Writes this item's new store type and slot into the territory held by
        // DM.Inst.UserInfoData, passing the item's full ItemCount; the caller supplies the
        // container the widget now sits in.
        var curTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

        curTerritoryData.TransItemPosition(m_TerritoryHeroItemData,
                                           curContainer.ItemStoreType,
                                           m_TerritoryHeroItemData.ItemCount,
                                           curContainer.SlotID);
    }

}
