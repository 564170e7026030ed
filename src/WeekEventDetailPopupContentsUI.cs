/*
 * Fills the weekly event detail contents. It finds a hidden profile template and the message
 * label, and wires the close button. It then clones the template once for each of the week's first
 * three event IDs, sets each clone's sprite and joins the events' descriptions into the message
 * label. The owning popup must set m_WeekEventDetailPopup, m_EventCodeData and m_WeeklyData before
 * Start runs, and closing goes back through that popup.
 */
using UnityEngine;
using System.Text;

public class WeekEventDetailPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Horizontal spacing between event profiles; combined with the start positions in SetUIData,
    /// it centres the profiles around x = 0.
    /// </summary>
    private const float         ITEM_X_GAP = 180f;

    //=========================================
    public WeekEventDetailPopup m_WeekEventDetailPopup;
    public EventData            m_EventCodeData;
    public EventData.Weekly     m_WeeklyData;

    //=============================================
    private GameObject          m_EventListObj;
    private GameObject          m_EventProfileSrcObj;
    private GameObject          m_EventMsgLabelObj;

    private GameObject          m_CloseBtnObj;
    private GameObject          m_CloseBtnLabelObj;

    //=========================================
    private UISprite            m_EventProfileSrcSprite;

    //=============================================
    private UILabel             m_TitleLabel;
    private UILabel             m_EventMsgLabel;

    private UILabel             m_CloseBtnLabel;

    //=============================================
    public WeekEventDetailPopupContentsUI()
    {
    }
    private void Start()
    {
        FindGameObjects();
        InitScripts();

        SetUIData();
    }
    private void FindGameObjects()
    {
        m_EventListObj = transform.Find( "Anchor_MM/Offset/EventUI/EventList" ).gameObject;
        m_EventProfileSrcObj = m_EventListObj.transform.Find( "Profile" ).gameObject;

        m_EventMsgLabelObj = transform.Find( "Anchor_MM/Offset/EventUI/MsgLabel" ).gameObject;

        m_EventProfileSrcSprite = m_EventProfileSrcObj.GetComponent<UISprite>();
        // The atlas is set on the template before any cloning, so each instantiated profile
        // carries the same atlas.
        m_EventProfileSrcSprite.atlas = GL.Inst.LoadResMgrEventProfileAtlas();

        m_CloseBtnObj = transform.Find( "Anchor_MM/Offset/ButtonUI/CloseBtn" ).gameObject;
        m_CloseBtnLabelObj = m_CloseBtnObj.transform.Find( "LabelOffset/BtnLabel" ).gameObject;

        m_EventMsgLabel = m_EventMsgLabelObj.GetComponent<UILabel>();

        m_CloseBtnLabel = m_CloseBtnLabelObj.GetComponent<UILabel>();

        //===========================================
        m_EventProfileSrcObj.SetActive( false );
    }
    private void InitScripts()
    {
        // The button is bound by method name, so OnCloseBtnClick must keep that exact name.
        GL.Inst.InstallButtonEvent( m_CloseBtnObj, gameObject, "OnCloseBtnClick" );
    }
    private void SetUIData()
    {
        m_CloseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.OK );

        int idCnt = m_WeeklyData.WeeklyEventIDList.Count;
        float startXPos = 0f;
        // The start x centres the row: one event sits at 0, two at -90 and 90, and three or more
        // at -180, 0 and 180.
        if( idCnt == 2 )
        {
            startXPos = -90f;
        }
        else if( idCnt >= 3 )
        {
            startXPos = -180f;
        }

        //=================================================
        GameObject profileObj = null;
        Vector3 localPos = Vector3.zero;
        StringBuilder msg = new StringBuilder();
        bool isFirst = true;
        EventData.WeeklyEvent weekEventData = null;
        // Only the first three IDs are shown; with no IDs the loop is skipped and the message
        // label is left empty.
        for( int i = 0; i < Mathf.Min( idCnt, 3 ); ++i )
        {
            weekEventData = m_EventCodeData.GetWeeklyEventData( m_WeeklyData.WeeklyEventIDList[i] );

            profileObj = GameObject.Instantiate( m_EventProfileSrcObj );
            // The clone stays inactive while it is parented and placed, and its scale is reset to
            // one because assigning transform.parent keeps the world scale.
            profileObj.transform.parent = m_EventProfileSrcObj.transform.parent;
            profileObj.SetActive( false );

            localPos = m_EventProfileSrcObj.transform.localPosition;
            localPos.x = startXPos + ( ITEM_X_GAP * i );
            profileObj.transform.localPosition = localPos;
            profileObj.transform.localScale = Vector3.one;

            UISprite sprite = profileObj.GetComponent<UISprite>();
            sprite.spriteName = weekEventData.ProfileSpriteName;

            // Descriptions are joined with a newline between entries, with none before the first
            // or after the last.
            if( isFirst == true )
            {
                isFirst = false;    
            }
            else
            {
                msg.Append( "\n" );
            }
            msg.Append( weekEventData.Description );

            profileObj.SetActive( true );
        }

        m_EventMsgLabel.text = msg.ToString();
    }
    //=======================================================
    private void OnCloseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );

        m_WeekEventDetailPopup.ClosePopup();
    }
}
