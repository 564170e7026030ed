/*
 * Draws one shrine row in the guild building list. It shows a profile block, a title saying
 * whether the shrine is in use, the buff text in a small scroll panel, and a time bar while the
 * shrine is in use. m_GuildData and m_GuildBuildingData must be set before Awake, which reads
 * MyGuild and builds the whole row. Usage data is looked up once in InitScripts, and while it
 * exists a SimpleTimer ticks every second to update the bar. When the remaining seconds reach
 * zero, the row drops the usage data, redraws as not in use and removes the timer.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Popup/GuildBuilingPopup/GuildBuildingShrineItemUI")]
public class GuildBuildingShrineItemUI : PopupCommonItemUIBase
{

    public System.Action m_UpdateItemUIStateCallBack;
    public GuildData m_GuildData;
    public GuildBuildingData m_GuildBuildingData;

    private GameObject m_BuildingProfileParentObj;
    private GameObject m_BuildingProfileUIObj;

    private GameObject m_TitleUIObj;
    private GameObject m_TitleLabelObj;

    private GameObject m_BuffUIObj;
    private GameObject m_BuffPanelObj;
    private GameObject m_BuffInfoLabelObj;


    private GameObject m_TimeUIObj;
    private GameObject m_TimeProgressObj;
    private GameObject m_TimeLabelObj;


    //UILabel
    private UILabel m_TitleLabel;
    private UILabel m_TimeLabel;

    //UiPanel
    private UIPanel m_BuffPanel;

    //UIScrollView
    private UIScrollView m_BuffScrollView;

    //UILabel
    private UILabel m_BuffInfoLabel;

    //UISlider
    private UISlider m_TimeProgress;

    PopupCommonGuildBuildingProfileUI m_GuildBuildingProfileUI;

    private GuildData.MyGuildData m_MyGuildData;
    private GuildData.BuildingLevelData m_LevelData;
    private GuildData.BuildingUsingData m_UsingData;

    private SimpleTimer m_Timer;

    /// <summary>
    /// MyGuild is read before base.Awake. InitScripts and SetUIData use objects assigned in
    /// FindGameObject, so they run only after base.Awake.
    /// </summary>
    protected override void Awake()
    {
        m_MyGuildData = m_GuildData.MyGuild;
        base.Awake();
        InitScripts();
        SetUIData();
    }



    protected override void FindGameObject()
    {
        base.FindGameObject();
        m_BuildingProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        m_BuildingProfileUIObj = GL.Inst.LoadCommonGuildBuildingProfileUI(m_BuildingProfileParentObj);

        m_TitleUIObj = m_AnchorMOffsetObj.transform.Find("TitleUI").gameObject;
        m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

        m_BuffUIObj = m_AnchorMOffsetObj.transform.Find("BuffUI").gameObject;
        m_BuffPanelObj = m_BuffUIObj.transform.Find("BuffPanel").gameObject;
        m_BuffInfoLabelObj = m_BuffPanelObj.transform.Find("InfoLabel").gameObject;

        m_TimeUIObj = m_AnchorMOffsetObj.transform.Find("TimeUI").gameObject;
        m_TimeProgressObj = m_TimeUIObj.transform.Find("ProgressBar").gameObject;
        m_TimeLabelObj = m_TimeUIObj.transform.Find("ProgressBar/LabelOffset/TimeLabel").gameObject;

        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_TimeLabel = m_TimeLabelObj.GetComponent<UILabel>();

        m_TimeProgress = m_TimeProgressObj.GetComponent<UISlider>();
        
        m_BuffPanel = m_BuffPanelObj.GetComponent<UIPanel>();
        // Puts the buff panel one depth above the nearest parent panel. If there is no parent
        // panel, it keeps the prefab's depth.
        UIPanel parentPanel = gameObject.GetComponentInParent<UIPanel>();
        if (parentPanel)
        {
            m_BuffPanel.depth = parentPanel.depth + 1;
        }
        m_BuffScrollView = m_BuffPanelObj.GetComponent<UIScrollView>();

        m_BuffInfoLabel = m_BuffInfoLabelObj.GetComponent<UILabel>();

    }

    protected override void DoStretch()
    {
        base.DoStretch();

    }





    /// <summary>
    /// The profile object is inactive while its component is added and filled, so the component's
    /// Awake sees the fields once it is reactivated. Clicking the profile calls that component's
    /// own ShowProfilePopup.
    /// </summary>
    private void InitScripts()
    {
        //Guild Info
        m_BuildingProfileUIObj.SetActive(false);
        m_GuildBuildingProfileUI = m_BuildingProfileUIObj.AddComponent<PopupCommonGuildBuildingProfileUI>();
        m_GuildBuildingProfileUI.m_MyGuildData = m_MyGuildData;
        m_GuildBuildingProfileUI.m_GuildBuildingData = m_GuildBuildingData;
        m_GuildBuildingProfileUI.m_ProfileClickCallBack = m_GuildBuildingProfileUI.ShowProfilePopup;
        m_BuildingProfileUIObj.SetActive(true);

        SetGuildBuildingInfoData();
    }

    private void SetUIData()
    {
        // The profile always shows level 1 data, whatever level m_LevelData holds.
        GuildBuildingData.LevelData buildLevelData = m_GuildBuildingData.GetLevelData(1);
        m_GuildBuildingProfileUI.m_GuildBuildingLevelData = buildLevelData;
        m_GuildBuildingProfileUI.UpdateUIData();

        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_UsingData != null ? GLEnum.ButtonStringType.GuildBuildingActivatedState : GLEnum.ButtonStringType.GuildBuildingAbleActiveState);

        m_TimeUIObj.SetActive(m_UsingData != null);

        m_BuffInfoLabel.text = StringUtil.GetShrineBuffInfoString(DM.Inst.GuildData, m_GuildBuildingData, m_MyGuildData.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType));
        // When the buff text is at least as tall as the visible clip height, the scroll view is
        // reset to its start. Otherwise the clip offset and the panel's y are zeroed, so short
        // text shows with no leftover scroll.
        if (m_BuffInfoLabel.printedSize.y >= m_BuffPanel.finalClipRegion.w)
        {
            m_BuffScrollView.ResetPosition();
        }
        else
        {
            m_BuffPanel.clipOffset = Vector3.zero;
            Vector3 buffPos = m_BuffPanelObj.transform.localPosition;
            buffPos.y = 0.0f;
            m_BuffPanelObj.transform.localPosition = buffPos;
        }

        SetTimer();
    }

    private void SetGuildBuildingInfoData()
    {
        m_LevelData = m_MyGuildData.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType);
        m_UsingData = m_MyGuildData.GetGuildBuildingUsingtData(m_GuildBuildingData.BuildingType);
    }

    /// <summary>
    /// Adds at most one timer and destroys it once the usage data is gone, so repeated SetUIData
    /// calls never stack timers. The timer follows the time scale because m_IgnoreTimeScale is
    /// false.
    /// </summary>
    private void SetTimer()
    {

        if (m_UsingData != null)
        {
            UpdateUsingProgress();
            if (m_Timer == null)
            {
                m_Timer = this.gameObject.AddComponent<SimpleTimer>();

                m_Timer.m_Interval = 1.0f;
                m_Timer.m_IgnoreTimeScale = false;
                m_Timer.m_CallBack = SetUpdateUIData;
            }
        }
        else
        {
            if (m_Timer != null)
            {
                GameObject.Destroy(m_Timer);
                m_Timer = null;
            }
        }
    }

    /// <summary>
    /// Runs on each timer tick and does nothing without both level and usage data. At zero seconds
    /// it clears m_UsingData and calls SetUIData, which hides the time UI, switches the title and
    /// removes the timer through SetTimer.
    /// </summary>
    private void SetUpdateUIData()
    {
        if (m_LevelData != null && m_UsingData != null)
        {
            if (m_UsingData.RemainingSeconds > 0)
            {
                UpdateUsingProgress();
            }
            else
            {
                m_UsingData = null;
                SetUIData();
            }

        }
    }
    /// <summary>
    /// ProgressValue drives the slider, and RemainingSeconds is turned into a TimeSpan by TimeMgr
    /// and then formatted for the label.
    /// </summary>
    private void UpdateUsingProgress()
    {
        m_TimeProgress.value = m_UsingData.ProgressValue;
        m_TimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_UsingData.RemainingSeconds));
    }
}
