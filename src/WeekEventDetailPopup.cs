/*
 * Popup that shows one weekly event's details. It loads its prefab under the game UI root,
 * attaches a WeekEventDetailPopupContentsUI to the ContentsUI child and hands it this popup, the
 * event data and m_WeeklyData. It then sets the title from the week's ID. m_WeeklyData must be
 * assigned before FindGameObjects runs, because both the contents and the title read it.
 */
using UnityEngine;
using System;

public class WeekEventDetailPopup : ScalablePopupBase
{
    public EventData.Weekly         m_WeeklyData;

    //=============================================
    private GameObject              m_ContentsUIObj;
    private GameObject              m_TitleLabelObj;

    //=============================================
    private WeekEventDetailPopupContentsUI m_ContentsUI;

    //=============================================
    private UILabel                 m_TitleLabel;

    //=============================================
    private Action m_ClsoePopupCallBack = null;

    //==============================================
    private EventData       m_EventCodeData;

    //==============================================
    public WeekEventDetailPopup()
    {
        // Event data taken at construction and passed on to the contents UI.
        m_EventCodeData = DM.Inst.EventData;
        m_ClsoePopupCallBack = null;
    }
    private Action ClsoePopupCallBack
    {
        get { return m_ClsoePopupCallBack; }
        set
        {
            m_ClsoePopupCallBack = value;
        }
    }
    //===============================================
    public override void LoadPopup()
    {
        base.LoadPopup();
    }
    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }
    public override void DestroyPopup()
    {
        // The stored close callback runs once and is then cleared, so a repeated DestroyPopup does
        // not call it again; it runs before the base teardown.
        if( m_ClsoePopupCallBack != null )
        {
            m_ClsoePopupCallBack();
            m_ClsoePopupCallBack = null;
        }

        base.DestroyPopup();
    }
    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate( Resources.Load( "Prefabs/Popup/WeekEventDetailPopup" ) ) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find( "PopupPanel" ).gameObject;

        //=============================================
        m_ContentsUIObj = m_PopupPanelObj.transform.Find( "ContentsUI" ).gameObject;

        m_ContentsUI = m_ContentsUIObj.AddComponent<WeekEventDetailPopupContentsUI>();
        m_ContentsUI.m_WeekEventDetailPopup = this;
        m_ContentsUI.m_EventCodeData = m_EventCodeData;
        m_ContentsUI.m_WeeklyData = m_WeeklyData;

        // The title is looked up inside the contents object, so the contents prefab must contain
        // this path.
        m_TitleLabelObj = m_ContentsUI.transform.Find( "Anchor_MM/Offset/TitleUI/LabelOffset/TitleLabel" ).gameObject;
        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();

        base.FindGameObjects();
    }
    protected override void InitScripts()
    {
        // The title uses the EventWeek button string as a format pattern, with
        // StringUtil.GetOderText of the week ID as its argument; m_TitleLabel must already have
        // been found by FindGameObjects.
        m_TitleLabel.text = string.Format( GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.EventWeek ), 
            StringUtil.GetOderText( m_WeeklyData.WeeklyID ) );

        base.InitScripts();
    }
}
