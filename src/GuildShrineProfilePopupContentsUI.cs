/*
 * Builds and fills the body of the shrine profile popup. The owning popup sets the public fields
 * before Unity calls Start. Start then finds child objects by fixed hierarchy paths, attaches the
 * shared building-profile component, and fills the labels. UpdateUIData repeats the fill, so
 * guild-data callbacks can refresh the text after the level changes.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildShrineProfilePopup/GuildShrineProfilePopupContentsUI")]
public class GuildShrineProfilePopupContentsUI : MonoBehaviour
{
    #region VARIABLES
    public GuildData m_GuildData;
    public GuildData.GuildCodeData m_GuildCodeData;
    public GuildBuildingData m_GuildBuildingData;

    public UIPanel m_PopupPanel;
    public float m_PopupWidth;
    public float m_PopupHeight;

    private GameObject m_AnchorLObj;

    private GameObject m_BuildingProfileParentObj;
    private GameObject m_BuildingProfileUIObj;
    private GameObject m_BuffInfoUIObj;

    private GameObject m_BuffInfoLabelObj;
    private GameObject m_BuffInfoTitleLabelObj;

    private GameObject m_DescPanelObj;
    private GameObject m_DescLabelObj;
    private GameObject m_DescTitleLabelObj;

    private UILabel m_BuffInfoLabel;
    private UILabel m_BuffInfoTitleLabel;

    private UIPanel m_DescPanel;
    private UIScrollView m_DescScrollView;
    private UILabel m_DescLabel;
    private UILabel m_DescTitleLabel;

    private PopupCommonGuildBuildingProfileUI m_BuildingProfileUI;
    #endregion

    // Use this for initialization
    void Start()
    {
        FindGameObjects();
        InitScripts();
        SetUIData();
    }
    
	public void UpdateUIData()
    {
        SetUIData();
    }

	#region FIND GAMEOBJECT, INIT SCRIPS, SET UIDATA
    private void FindGameObjects()
    {
        m_AnchorLObj = transform.Find("Anchor_MM/Offset/Anchor_L").gameObject;

        ///> BuildingProfile UI
        m_BuildingProfileParentObj = m_AnchorLObj.transform.Find("ProfileUI").gameObject;
        // The returned object gets its profile component in InitScripts.
        m_BuildingProfileUIObj = GL.Inst.LoadCommonBuildingProfileUI(m_BuildingProfileParentObj);

        ///> Buff UI
        m_BuffInfoUIObj = m_AnchorLObj.transform.Find("BuffInfoUI").gameObject;

        ///> Buff Info UI
        m_BuffInfoLabelObj = m_BuffInfoUIObj.transform.Find("BuffInfo/LabelOffset/InfoLabel").gameObject;

        ///> Buff Title UI
        m_BuffInfoTitleLabelObj = m_BuffInfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

        ///> Desc UI
        m_DescPanelObj = m_AnchorLObj.transform.Find("DescriptionUI/Desc/DescPanel").gameObject;
        m_DescLabelObj = m_DescPanelObj.transform.Find("DescLabel").gameObject;

        ///> Desc Title UI
        m_DescTitleLabelObj = m_AnchorLObj.transform.Find("DescriptionUI/Title/LabelOffset/TitleLabel").gameObject;

        m_BuffInfoLabel = m_BuffInfoLabelObj.GetComponent<UILabel>();
        m_BuffInfoTitleLabel = m_BuffInfoTitleLabelObj.GetComponent<UILabel>();

        ///> Desc
        m_DescPanel = m_DescPanelObj.GetComponent<UIPanel>();
        // One above the popup panel, so the clipped description draws over the popup background.
        m_DescPanel.depth = m_PopupPanel.depth + 1;
        m_DescScrollView = m_DescPanelObj.GetComponent<UIScrollView>();
        m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
        m_DescTitleLabel = m_DescTitleLabelObj.GetComponent<UILabel>();
    }

    private void InitScripts()
    {
        // Kept inactive while the component is added and configured. Unity defers Awake, OnEnable
        // and Start on an inactive object, so those run only after the fields below are assigned.
        m_BuildingProfileUIObj.SetActive(false);
        m_BuildingProfileUI = m_BuildingProfileUIObj.AddComponent<PopupCommonGuildBuildingProfileUI>();
        m_BuildingProfileUI.m_MyGuildData = m_GuildData.MyGuild;
        m_BuildingProfileUI.m_GuildBuildingData = m_GuildBuildingData;
        // A null callback leaves the profile without a click action in this popup.
        m_BuildingProfileUI.m_ProfileClickCallBack = null;
        m_BuildingProfileUIObj.SetActive(true);
    }

    private void SetUIData()
    {
        GuildData.MyGuildData myGuildData = m_GuildData.MyGuild;

        // Shrine-category buildings always read level 1 data. Other categories use the guild's
        // built level for that building type.
        int currentLevel = 1;

        if(m_GuildBuildingData.BuildingCategory != GLEnum.GuildBuildingCategory.Shrine)
        {
            GuildData.BuildingLevelData myBuildingLevelData = myGuildData.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType);
            // An unbuilt building has no level record and maps to level 0. Example: a non-shrine
            // building with no record calls GetLevelData(0), and if that returns null, the buff
            // label shows the null mark.
            currentLevel = (myBuildingLevelData == null) ? 0 : myBuildingLevelData.BuildingLevel;
        }
        

        GuildBuildingData.LevelData buildingLevelData = m_GuildBuildingData.GetLevelData(currentLevel);

        string nullMark = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NullTextMark);

        m_BuffInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingBuff);
        m_BuffInfoLabel.text = (buildingLevelData == null) ? nullMark : buildingLevelData.BuffInfo;

        m_DescTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingDesc);

        // Refreshes the profile widget, which holds the same building data reference.
        m_BuildingProfileUI.UpdateUIData();

        m_DescLabel.text = m_GuildBuildingData.Description;
        // In NGUI, w is the clip region's height. When the printed text is at least as tall as the
        // visible area, the scroll view is reset so the text starts at its beginning rather than
        // at a leftover offset.
        if (m_DescLabel.printedSize.y >= m_DescPanel.finalClipRegion.w)
        {
            m_DescScrollView.ResetPosition();
        }
    }
    #endregion

}
