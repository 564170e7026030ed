using UnityEngine;
using System.Collections.Generic;


public class UIDragDropItemExtend : UIDragDropItem
{
    //Const
    private const float DRAG_ITEM_UPSCALE = 1.2f;
    /// <summary>
    /// Press-and-hold time before dragging starts, applied in Awake.
    /// </summary>
    private const float HOLD_DRAG_TIME = 0.3f;

    public List<UIDragDropContainerExtend> m_ReturnParentList = null;

    //Value
    protected GameObject m_BeforeParent;

    //Get & Set
    public GameObject BeforeParent
    {
        get { return m_BeforeParent; }
        set { m_BeforeParent = value; }
    }

    //Execurte

    protected override void Awake()
    {
        base.Awake();

        //드래그를 할 때 delay 부여
        pressAndHoldDelay = HOLD_DRAG_TIME;
    }

    //Drag 시작시
    //원래 Container 보관
    public override void StartDragging()
    {
        //Item의 경우 부모오브젝트가 root가 되므로
        m_BeforeParent = NGUITools.FindInParents<UIDragDropContainerExtend>(gameObject).gameObject;

        // The source container is recorded first because the base call moves the item under the
        // drag root, where FindInParents no longer reaches it.
        base.StartDragging();
    }

    //드래그를 시작할 때
    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        // Enlarged only while parented to a UIDragDropRoot.
        UIDragDropRoot root = transform.parent.gameObject.GetComponent<UIDragDropRoot>();

        if (root != null)
        {
            //Drag 시작 시, Scale변환.
            transform.localScale = new Vector3(DRAG_ITEM_UPSCALE, DRAG_ITEM_UPSCALE, 1);
        }
    }

    //드래그를 할 때마다
    protected override void OnDrag(Vector2 delta)
    {
        if (!interactable) 
            return;
        if (!mDragging || !enabled || mTouch != UICamera.currentTouch)
        {
            return;
        }

        //Root가 있다면, 각 컴포넌트 별 조정을 해준다.
        if (mRoot != null)
        {
            OnDragDropMove(delta);
        }
        else
        {
            OnDragDropMove(delta);
        }
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        //NOTE : UIRoot 컴포넌트를 사용하면, screen 대신, UIRoot 로 컴포넌트가 부착된 object의 width, height 가 할당된다.
        delta.x = delta.x * GL.Inst.UICameraScreenSize.x / Screen.width;
        delta.y = delta.y * GL.Inst.UICameraScreenSize.y / Screen.height;

        //DragIcon 이동
        mTrans.localPosition += mTrans.InverseTransformDirection(delta);
    }

    //드래그를 놓았을 때
    //Slot Type의 Container의 경우 한개 이상이 들어가면 Drop되지 않는다.
    protected override void OnDragDropRelease(GameObject surface)
    {
        //Drag 종료시, Scale 복구.
        UIDragDropRoot root = transform.parent.gameObject.GetComponent<UIDragDropRoot>();

        // Scale is restored before any branch, so every drop ends at scale 1.
        if (root != null)
        {
            //Drag 종료 시, Scale복구.
            transform.localScale = new Vector3(1, 1, 1);
        }

        if (surface == null)
        {
            // With no surface, the base class decides where the item goes.
            base.OnDragDropRelease(null);
            return;
        }

        UIDragDropContainerExtend container = surface.GetComponent<UIDragDropContainerExtend>();

        UIDragDropItemExtend item;

        //Drag & Drop
        //Container로 아이템을 옮길 경우(UIDragDropItem Script가 없는 경우)
        if (container != null)
        {
            //EquipSlot일 경우.
            if (container.IsEquipSlot && !container.CanAppendItem())
            {
                Transform tr = container.transform;

                foreach (Transform child in tr)
                {
                    GameObject origitem = child.gameObject;
                    item = origitem.GetComponent<UIDragDropItemExtend>();

                    if (item != null)
                    {
                        //스왑
                        base.OnDragDropRelease(surface);
                        transform.localPosition = Vector3.zero; //Item 초기화
                        item.OnDragDropCancelRelease(m_BeforeParent);
                        return;
                    }
                }
            }

            // An equip slot takes the item even when CanAppendItem is false.
            if (container.IsEquipSlot)
            {
                //아이템을 바로 옮긴다.
                base.OnDragDropRelease(surface);
                transform.localPosition = Vector3.zero; //Item 초기화
                if (container.IsContainerRestriction)
                {
                    // The item takes on the container's restriction once it is inside.
                    restriction = container.ContainerRestriction;
                }
            }
            else if (!container.IsEquipSlot && container.CanAppendItem())
            {
                //아이템을 바로 옮길 수 있다.
                base.OnDragDropRelease(surface);
                transform.localPosition = Vector3.zero; //Item 초기화
                if (container.IsContainerRestriction)
                {
                    restriction = container.ContainerRestriction;
                }
            }
            else
            {
                // Passing null lets the base class handle a container that is full.
                base.OnDragDropRelease(null);
                transform.localPosition = Vector3.zero; //Item 초기화
            }

            return;
        }

        //같은 Type으로 Swap 진행 (예 : Slot에 있는 아이템을 Swap하려고 하는 경우)
        item = surface.GetComponent<UIDragDropItemExtend>();
        // Dropped onto another item: the container is looked up from that item's parent upward.
        container = NGUITools.FindInParents<UIDragDropContainerExtend>(surface.transform.parent);

        if (container != null)
        {
            // An equip slot always swaps: the target item goes back to the dragged item's source
            // container.
            if (container.IsEquipSlot)
            {
                //스왑
                base.OnDragDropRelease(surface);
                transform.localPosition = Vector3.zero; //Item 초기화
                if (item != null)
                {
                    item.OnDragDropCancelRelease(m_BeforeParent);
                    item.transform.localPosition = Vector3.zero;
                }
            }
            else if (container.CanAppendItem())
            {
                //스왑
                base.OnDragDropRelease(surface);
                transform.localPosition = Vector3.zero; //Item 초기화
                if (container.IsContainerRestriction)
                {
                    restriction = container.ContainerRestriction;
                }
            }
            else
            {
                base.OnDragDropRelease(null);
                transform.localPosition = Vector3.zero; //Item 초기화
            }

            return;
        }

        // Dropped outside any container after leaving an equip slot: the item goes to the first
        // return container that has room.
        if (m_BeforeParent != null && m_ReturnParentList != null)
        {
            //이전 ReturnParentList에 들어갈 컨테이너 정보를 지정하여 이전 아이템에 아이템을 Swap한다.
            container = NGUITools.FindInParents<UIDragDropContainerExtend>(m_BeforeParent.transform);

            if (container != null && container.IsEquipSlot)
            {
                foreach (UIDragDropContainerExtend returnParent in m_ReturnParentList)
                {
                    if (returnParent != null && returnParent.CanAppendItem())
                    {
                        base.OnDragDropRelease(returnParent.gameObject);
                        return;
                    }
                }             
            }
        }

        //이 밑으로는 false일 경우일 때.
        //Container에 Drop되지 않은 경우, 원래 위치로 아이템을 돌리기 위해 OnDrop 설정
        base.OnDragDropRelease(surface);
        transform.localPosition = Vector3.zero; //Item 초기화
    }

    //Custom

    //Cancel시 지정한 surface로 아이템을 되돌린다
    public virtual void OnDragDropCancelRelease(GameObject surface)
    {
        // Used during swaps to send this item to the given surface and reset its position.
        base.OnDragDropRelease(surface);
        transform.localPosition = Vector3.zero; //Item 초기화
    }
}
