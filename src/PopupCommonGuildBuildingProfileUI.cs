/// <summary>
/// Guild building card showing a building's profile sprite, name and level, with a click that
/// reports the building and its level data to m_ProfileClickCallBack. Awake finds the children,
/// loads the guild building atlas, moves the card to its parent's layer, wires the click and draws
/// once, so the fields must be set before the object wakes. UpdateUIData redraws after a change.
/// ShowProfilePopup is the popup opener a host can pass as that callback.
/// </summary>
[UnityEngine.AddComponentMenu("Project/Popup/Common/PopupCommonGuildBuildingProfileUI")]
public class PopupCommonGuildBuildingProfileUI : UnityEngine.MonoBehaviour
{
    public GuildData.MyGuildData            m_MyGuildData;
    public GuildBuildingData                m_GuildBuildingData;
    public GuildBuildingData.LevelData      m_GuildBuildingLevelData;

    public System.Action<GuildBuildingData, GuildBuildingData.LevelData>   m_ProfileClickCallBack;

    private UnityEngine.GameObject m_ProfileSpriteObj;
    private UnityEngine.GameObject m_ProfileLevelLabelObj;
    private UnityEngine.GameObject m_ProfileNameLabelObj;

    private UISprite m_ProfileSprite;
    private UILabel  m_ProfileLevelLabel;
    private UILabel  m_ProfileNameLabel;

    private UnityEngine.Vector3      m_LabelDefaultPos;

    private UIAtlas m_ProfileAtlas;

    private void Awake()
    {
        FindGameObject();
        InitScripts();
        SetUIData();
    }

    /// <summary>
    /// Ignored before the card wakes, since m_ProfileSprite is only found in Awake; afterwards it
    /// redraws from the public fields.
    /// </summary>
    public void UpdateUIData()
    {
        if (m_ProfileSprite != null)
        {
            SetUIData();
        }
    }

    /// <summary>
    /// Shrines open their own profile popup, which is given only the building; any other category
    /// opens the building profile popup with the level data as well.
    /// </summary>
    public void ShowProfilePopup(GuildBuildingData guildBuildingData, GuildBuildingData.LevelData guildBuildLevelData)
    {
        if (guildBuildingData.BuildingCategory == GLEnum.GuildBuildingCategory.Shrine)
        {
            GuildShrineProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<GuildShrineProfilePopup>();
            popup.GuildBuildingData = guildBuildingData;
        }
        else
        {
            GuildBuildingProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<GuildBuildingProfilePopup>();
            popup.GuildBuildingData = guildBuildingData;
            popup.GuildBuildingLevelData = guildBuildLevelData;
        }
    }

    private void FindGameObject()
    {
        m_ProfileSpriteObj      = base.transform.Find("ProfileSprite").gameObject;
        m_ProfileLevelLabelObj  = base.transform.Find("LabelOffset/LevelLabel").gameObject;
        m_ProfileNameLabelObj   = base.transform.Find("LabelOffset/NameLabel").gameObject;

        m_ProfileSprite         = m_ProfileSpriteObj.GetComponent<UISprite>();
        m_ProfileLevelLabel     = m_ProfileLevelLabelObj.GetComponent<UILabel>();
        m_ProfileNameLabel      = m_ProfileNameLabelObj.GetComponent<UILabel>();

        // The name label's prefab position is kept so SetUIData can restore it for a non-shrine
        // building after a shrine has moved it to x 0.
        m_LabelDefaultPos       = m_ProfileNameLabelObj.transform.localPosition;

        m_ProfileAtlas          = GL.Inst.LoadResMgrGuildBuildingProfileAtlas();
        m_ProfileSprite.atlas   = m_ProfileAtlas;
    }

    private void InitScripts()
    {
        if (base.transform.parent != null && base.transform.gameObject.layer != base.transform.parent.gameObject.layer)
        {
            UnityEngine.Transform[] components = base.transform.GetComponentsInChildren<UnityEngine.Transform>();
            foreach (UnityEngine.Transform transform in components)
            {
                transform.gameObject.layer = base.transform.parent.gameObject.layer;
            }
        }

        // The click reaches the private OnProfileClick by name, so renaming that method silently
        // breaks the button.
        GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, base.gameObject, "OnProfileClick");
    }

    private void SetUIData()
    {
        // Without building data the card hides itself; a later UpdateUIData with data shows it
        // again.
        if (m_GuildBuildingData == null)
        {
            base.gameObject.SetActive(false);
            return;
        }

        base.gameObject.SetActive(true);
        m_ProfileSprite.spriteName       = m_GuildBuildingData.ProfileSpriteName;
        m_ProfileNameLabel.text          = m_GuildBuildingData.Name;
        
        // Shrines have no level: the level label is hidden and the name takes the freed room, 130
        // wide and centred at x 0, while other buildings keep width 100 at the saved position.
        bool isShrine = (m_GuildBuildingData.BuildingCategory == GLEnum.GuildBuildingCategory.Shrine);
        m_ProfileLevelLabelObj.SetActive(!isShrine);
        m_ProfileNameLabel.width    = (isShrine)?130:100;
        
        UnityEngine.Vector3 labelPos    = new UnityEngine.Vector3(m_LabelDefaultPos.x, m_LabelDefaultPos.y, m_LabelDefaultPos.z);

        if (m_GuildBuildingData.BuildingCategory == GLEnum.GuildBuildingCategory.Shrine)
        {
             labelPos.x = 0;
        }
        
        m_ProfileNameLabelObj.transform.localPosition   = labelPos;
            
        // Missing level data prints level 0.
        m_ProfileLevelLabel.text         = StringUtil.GetCountString((m_GuildBuildingLevelData != null)? m_GuildBuildingLevelData.Level : 0);
    }

    private void OnProfileClick()
    {
        // Without a callback the click plays no sound and does nothing.
        if (m_ProfileClickCallBack != null)
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);     
            m_ProfileClickCallBack(m_GuildBuildingData, m_GuildBuildingLevelData);
        }
    }
}
