using UnityEngine;
using System;
using System.Collections.Generic;


#region GameObject 가 생성될때 속성 추가
#if UNITY_EDITOR

using UnityEditor;
using System.Linq;

#endif
#endregion


[AddComponentMenu("Project/Scenes/MainUI/QuickButtonTask/QuickButtonTaskUI")]
public class QuickButtonTaskUI : MonoBehaviour
{
    #region Variables

    private GameObject                      m_TaskItemParentObj;
    private GameObject                      m_TaskItemSrcObj;

    private GameObject                      m_ItemBGSpriteObj;

    private UIScrollView                    m_TaskItemScrollView;
    
    private UISprite                        m_ItemBGSprite;

    private List<IQuickButtonTaskData>      m_TaskDataList = null;

    private GLEnum.QuickTaskType            m_CurShowType = GLEnum.QuickTaskType.None;
    private HashSet<GameObject>             m_ExceptObj = new HashSet<GameObject>();

    #endregion


    #region Animations

    private void Start()
    {
        UICamera.onClick += onTouch;
        UICamera.onDrag += DestroySubItem;

        FindGameObjects();
        InitScripts();
        DoStretch();
        ShowTaskUIInternal(false);
    }

    public void AddExceptButton(GameObject btnObj)
    {
        m_ExceptObj.Add(btnObj);
    }

    private void OnDestroy()
    {
        UICamera.onClick -= onTouch;
        UICamera.onDrag -= DestroySubItem;
    }

    private void DestroySubItem(GameObject obj, Vector2 delta)
    {
        if (m_TaskItemParentObj == null)
        {
            return;
        }

        if ((obj != null) && (obj.transform.IsChildOf(m_TaskItemParentObj.transform) == true))
        {
            return;
        }

        m_CurShowType = GLEnum.QuickTaskType.None;
        ShowTaskUIInternal(false);
    }

    private void onTouch(GameObject obj)
    {
        if (m_TaskItemParentObj == null)
        {
            return;
        }

        if (m_ExceptObj.Contains(obj) == true)
        {
            return;
        }

        m_CurShowType = GLEnum.QuickTaskType.None;
        ShowTaskUIInternal(false);
    }

    public void ShowTaskUI(GLEnum.QuickTaskType taskType, List<IQuickButtonTaskData> taskDataList)
    {
        m_TaskDataList = taskDataList;

        if ((m_CurShowType != taskType) &&
            (m_TaskDataList != null) &&
            (m_TaskDataList.Count > 0))
        {
            if (m_CurShowType != GLEnum.QuickTaskType.None)
            {
                ShowTaskUIInternal(false);
            }

            m_CurShowType = taskType;
            ShowTaskUIInternal(true);
        }
        else
        {
            m_CurShowType = GLEnum.QuickTaskType.None;
            ShowTaskUIInternal(false);
        }
    }

    #endregion


    #region Methods

    private void FindGameObjects()
    {
        m_TaskItemParentObj = transform.Find("TaskItemParent").gameObject;
        m_TaskItemSrcObj = m_TaskItemParentObj.transform.Find("TaskItemUI").gameObject;

        m_ItemBGSpriteObj = m_TaskItemSrcObj.transform.Find("BGSprite").gameObject;

        m_TaskItemScrollView = m_TaskItemParentObj.GetComponent<UIScrollView>();

        m_ItemBGSprite = m_ItemBGSpriteObj.GetComponent<UISprite>();

        m_TaskItemSrcObj.SetActive(false);
    }

    private void InitScripts()
    {
        GL.Inst.InstallButtonEvent(m_ItemBGSpriteObj, this, "OnTaskUIBGClick");
    }

    private void DoStretch()
    {
        float tValue = GL.Inst.UICameraScreenSize.x;
        Vector3 tVec = m_TaskItemParentObj.transform.localPosition;

        tVec.x = tValue / 2.0f - 135;
        m_TaskItemParentObj.transform.localPosition = tVec;
    }

    private void ShowTaskUIInternal(bool show)
    {
        if (show == true)
        {
            SetListItem();
        }
        else
        {
            GL.Inst.DestroyChildren(m_TaskItemParentObj.transform);
        }
    }

    private void SetListItem()
    {
        GameObject tEquipMentObj = null;
        Vector3 tItemPoint = Vector3.zero;
        QuickButtonTaskItemUI tEquipSlotUI = null;
        float tSize = m_ItemBGSpriteObj.transform.localScale.y * m_ItemBGSprite.height + 2.0f;

        for (int i = 0, iend = m_TaskDataList.Count; i < iend; ++i)
        {
            tEquipMentObj = UnityEngine.Object.Instantiate(m_TaskItemSrcObj);

            tEquipMentObj.transform.parent = m_TaskItemSrcObj.transform.parent;
            tEquipMentObj.transform.localScale = m_TaskItemSrcObj.transform.localScale;
            tEquipMentObj.SetActive(false);

            tItemPoint = m_TaskItemSrcObj.transform.localPosition;
            tItemPoint.y -= (tSize * i);

            tEquipMentObj.transform.localPosition = tItemPoint;

            tEquipSlotUI = tEquipMentObj.AddComponent<QuickButtonTaskItemUI>();
            tEquipSlotUI.m_TaskData = m_TaskDataList[i];

            tEquipMentObj.SetActive(true);
        }

        m_TaskItemScrollView.ResetPosition();
    }

    private void OnTaskUIBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,
                                         GLEnum.GlobalSound.EFM_ButtonNormal);

        m_CurShowType = GLEnum.QuickTaskType.None;
        ShowTaskUIInternal(false);
    }

    #endregion
}
