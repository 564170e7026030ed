using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body of WeekEventPopup: one card a week (EventData.GetWeeklyDataList, by week ID) with its
/// picture, its "week N" title and a mark on the week in progress. A card opens
/// WeekEventDetailPopup for that week.
/// </summary>
public class WeekEventPopupContentsUI : MonoBehaviour
{
    public WeekEventPopup       m_WeekEventPopup;

    //=============================================
    private GameObject          m_WeekGridObj;
    private GameObject          m_WeekItemSrcObj;
    private UILabel             m_TitleLabel;

    private Dictionary<GameObject, EventData.Weekly> m_WeekItemDict = new Dictionary<GameObject, EventData.Weekly>();

    //=============================================
    private void Start()
    {
        FindGameObjects();
        SetUIData();
    }
    private void FindGameObjects()
    {
        m_TitleLabel = transform.Find( "Anchor_MM/Offset/TitleUI/LabelOffset/TitleLabel" ).GetComponent<UILabel>();
        m_WeekGridObj = transform.Find( "Anchor_MM/Offset/WeekGrid" ).gameObject;
        m_WeekItemSrcObj = m_WeekGridObj.transform.Find( "WeekItem" ).gameObject;

        // The template's atlas is set before any copies are made, so every card inherits it.
        m_WeekItemSrcObj.transform.Find( "ProfileSprite" ).GetComponent<UISprite>().atlas = GL.Inst.LoadResMgrEventProfileAtlas();
        m_WeekItemSrcObj.SetActive( false );
    }
    private void SetUIData()
    {
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle( GLEnum.PopupType.WeekEventPopup );

        List<EventData.Weekly> weeklyList = DM.Inst.EventData.GetWeeklyDataList();
        weeklyList.Sort( ( a, b ) => a.WeeklyID.CompareTo( b.WeeklyID ) );

        // Items are named by order so the grid keeps the list's order.
        for( int i = 0; i < weeklyList.Count; ++i )
        {
            EventData.Weekly weeklyData = weeklyList[i];

            GameObject itemObj = Instantiate( m_WeekItemSrcObj ) as GameObject;
            itemObj.name = string.Format( "WeekItem{0:00}", i );
            itemObj.transform.parent = m_WeekGridObj.transform;
            itemObj.transform.localScale = m_WeekItemSrcObj.transform.localScale;
            itemObj.SetActive( true );

            itemObj.transform.Find( "ProfileSprite" ).GetComponent<UISprite>().spriteName = weeklyData.ProfileSpriteName;
            itemObj.transform.Find( "TitleLabel" ).GetComponent<UILabel>().text = string.Format(
                GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.EventWeek ), StringUtil.GetOderText( weeklyData.WeeklyID ) );
            itemObj.transform.Find( "ProgressSprite" ).gameObject.SetActive( weeklyData.IsProgress );

            m_WeekItemDict.Add( itemObj, weeklyData );
            GL.Inst.InstallButtonMsg( itemObj, gameObject, "OnWeekItemClick" );
        }

        UIGrid grid = m_WeekGridObj.GetComponent<UIGrid>();
        if( grid != null )
            grid.Reposition();
    }
    //=======================================================
    private void OnWeekItemClick()
    {
        EventData.Weekly weeklyData;
        if( UICamera.selectedObject == null || m_WeekItemDict.TryGetValue( UICamera.selectedObject, out weeklyData ) == false )
            return;

        GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );

        WeekEventDetailPopup popup = GL.Inst.PopupMgr.ShowPopup<WeekEventDetailPopup>();
        popup.m_WeeklyData = weeklyData;
    }
}
