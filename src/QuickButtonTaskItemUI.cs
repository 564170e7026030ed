using UnityEngine;


#region GameObject 가 생성될때 속성 추가
#if UNITY_EDITOR

using UnityEditor;
using System;

#endif
#endregion


[AddComponentMenu("Project/Scenes/MainUI/QuickButtonTask/QuickButtonTaskItemUI")]
public class QuickButtonTaskItemUI : MonoBehaviour
{
    #region Constants

    private const float                 TIMELABEL_UPDATE_INTERVAL    = 0.25f;

    #endregion


    #region Variables

    public IQuickButtonTaskData         m_TaskData;

    private GameObject                  m_TitleLabelObj;
    private GameObject                  m_DescLabelObj;
    private GameObject                  m_TimeLabelObj;
    private UILabel                     m_TitleLabel;
    private UILabel                     m_DescLabel;
    private UILabel                     m_TimeLabel;

    private SimpleTimer                 m_UpdateUITimer;

    #endregion


    #region Animations

    private void Awake()
    {
        m_UpdateUITimer = null;

        FindGameObjects();
        SetUIData();
        InstallUpdateUITimer();
    }

    #endregion


    #region Methods

    private void FindGameObjects()
    {
        m_TitleLabelObj = transform.Find("LabelOffset/TitleLabel").gameObject;
        m_DescLabelObj = transform.Find("LabelOffset/DescLabel").gameObject;
        m_TimeLabelObj = transform.Find("LabelOffset/TimeLabel").gameObject;
        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
        m_TimeLabel = m_TimeLabelObj.GetComponent<UILabel>();
    }

    private void SetUIData()
    {
        m_TitleLabel.text = m_TaskData.GetTaskTitle();
        m_DescLabel.text = m_TaskData.GetTaskDescription();
        UpdateUIData();
    }

    private void UpdateUIData()
    {
        m_TimeLabel.text = m_TaskData.GetTaskRemainingTime();
        if (m_TaskData.GetTaskProgressValue() >= 1.0f)
        {
            UnityEngine.Object.Destroy(m_UpdateUITimer);
        }
    }

    private void InstallUpdateUITimer()
    {
        m_UpdateUITimer = gameObject.AddComponent<SimpleTimer>();
        m_UpdateUITimer.m_Interval = TIMELABEL_UPDATE_INTERVAL;
        m_UpdateUITimer.m_IgnoreTimeScale = false;
        m_UpdateUITimer.m_CallBack = UpdateUIData;
    }

    #endregion
}
