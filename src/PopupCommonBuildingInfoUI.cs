/*
 * Fills a building info popup from `m_BuildingData` and an optional `m_SelectedLandData`. Start
 * finds the child widgets by fixed paths, sizes them from `m_StretchXWidth`, removes this object's
 * `UIPanel`, hooks the profile sprite's click and writes the sprite and texts. Because Start reads
 * these fields once, they must be assigned before it runs. Later, `UpdateUI` only rewrites the
 * sprite and texts, not the sizes. Clicking the profile plays a button sound and hands the
 * building to `m_ProfileClickCallBack`.
 */
using System;
using UnityEngine;

[AddComponentMenu("Project/Popup/Common/PopupCommonBuildingInfoUI")]
public class PopupCommonBuildingInfoUI : MonoBehaviour
{
    /// <summary>
    /// Must be set before Start, because `SetUIData` reads it without a null check.
    /// </summary>
    public BuildingData m_BuildingData;
    /// <summary>
    /// Optional: when null, the name label shows only the building name, otherwise the name is
    /// followed by this land's building level in color.
    /// </summary>
    public TerritoryData.LandData m_SelectedLandData;

    /// <summary>
    /// Full width given to the background; the description label gets this minus 270 and its
    /// background this minus 210, so 800 gives 530 and 590.
    /// </summary>
    public float m_StretchXWidth;

    public Action<BuildingData> m_ProfileClickCallBack;

    GameObject m_BGSpriteObj;
    GameObject m_AnchorLObj;

    GameObject m_ProfileUIObj;
    GameObject m_ProfileSpriteObj;
    GameObject m_ProfileNameLabelObj;

    GameObject m_InfoUIObj;
    GameObject m_InfoTitleLabelObj;
    GameObject m_InfoDescLabelObj;
    GameObject m_InfoDescBGSpriteObj;

    UISprite m_BGSprite;

    UISprite m_ProfileSprite;
    UILabel m_ProfileNameLabel;

    UILabel m_InfoTitleLabel;
    UILabel m_InfoDescLabel;
    UISprite m_InfoDescBGSprite;

    /// <summary>
    /// `FindGameObject` must run first, since it fills the widget fields that the other three steps
    /// read.
    /// </summary>
    void Start()
    {
        FindGameObject();
        DoStretch();
        InitScripts();
        SetUIData();
    }

    public void UpdateUI()
    {
        SetUIData();
    }

    void FindGameObject()
    {
        // `Find` returns null for a missing child, so `.gameObject` throws if the prefab lacks any
        // of these paths.
        m_BGSpriteObj       = transform.Find("BGSprite").gameObject;
        m_AnchorLObj        = transform.Find("Anchor_L").gameObject;

        m_ProfileUIObj      = m_AnchorLObj.transform.Find("Offset/ProfileUI").gameObject;
        m_ProfileSpriteObj  = m_ProfileUIObj.transform.Find("ProfileSprite").gameObject;
        m_ProfileNameLabelObj = m_ProfileUIObj.transform.Find("LabelOffset/NameLabel").gameObject;
        
        m_InfoUIObj         = m_AnchorLObj.transform.Find("Offset/InfoUI").gameObject;
        m_InfoTitleLabelObj = m_InfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_InfoDescLabelObj  = m_InfoUIObj.transform.Find("Desc/LabelOffset/DescLabel").gameObject;
        m_InfoDescBGSpriteObj = m_InfoUIObj.transform.Find("Desc/BGSprite").gameObject;

        m_BGSprite          = m_BGSpriteObj.GetComponent<UISprite>();

        m_ProfileSprite     = m_ProfileSpriteObj.GetComponent<UISprite>();
        m_ProfileNameLabel  = m_ProfileNameLabelObj.GetComponent<UILabel>();

        m_InfoTitleLabel    = m_InfoTitleLabelObj.GetComponent<UILabel>();
        m_InfoDescLabel     = m_InfoDescLabelObj.GetComponent<UILabel>();
        m_InfoDescBGSprite  = m_InfoDescBGSpriteObj.GetComponent<UISprite>();
    }

    void DoStretch()
    {
        float stretchWidth = m_StretchXWidth;

        GL.Inst.StretchUIWidget(m_BGSprite, stretchWidth);
        GL.Inst.StretchUIWidget(m_InfoDescLabel, stretchWidth - 270.0f);
        GL.Inst.StretchUIWidget(m_InfoDescBGSprite, stretchWidth - 210.0f);
    }

    void InitScripts()
    {
        DestroyImmediate(GetComponent<UIPanel>());

        // The handler is named by a string, so renaming `OnProfileClick` silently stops the click
        // from reaching it.
        GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");
    }

    void SetUIData()
    {
        m_ProfileSprite.spriteName = SNConst.GetBLDGProfileSpriteName(m_BuildingData.BuildingType);        

        if (m_SelectedLandData == null)
        {
            m_ProfileNameLabel.text = m_BuildingData.Name;
        }
        else
        {
            // Two spaces separate name and level; name "Farm" at level 3 gives "Farm  " plus color
            // start, "3" and color end.
            m_ProfileNameLabel.text = string.Format("{0}  {1}{2}{3}",
                                                    m_BuildingData.Name,
                                                    StringUtil.NGUIColorStartSimbol(CLConst.BNAMELABEL_LEVELTEXT_COLOR),
                                                    m_SelectedLandData.BuildingLevel,
                                                    StringUtil.NGUIColorEndSimbol());
        }
            

        m_InfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingDesc);
        m_InfoDescLabel.text = m_BuildingData.Description;
    }

    void OnProfileClick()
    {
        // With no callback assigned, a click does nothing, not even the sound.
        if (m_ProfileClickCallBack != null)
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
            m_ProfileClickCallBack(m_BuildingData);
        }
    }
}
