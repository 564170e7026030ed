/// <summary>
/// Event card showing an event's profile sprite and title, drawn once when the object wakes. Awake
/// finds the sprite and label, loads the event profile atlas onto the sprite, moves the card onto
/// its parent's layer, removes its own UIPanel, then fills both from m_EventData. That field must
/// therefore be set before the object wakes, since it is read without a null check.
/// </summary>
[UnityEngine.AddComponentMenu("Project/Popup/Common/PopupCommonEventItemProfileUI")]
public class PopupCommonEventItemProfileUI : UnityEngine.MonoBehaviour
{
    public EventData.IEvent             m_EventData;
    public float                        m_TitleLabelLocalScale;

    public System.Action<IShopItemData> m_ProfileClickCallBack;

    private UnityEngine.GameObject m_ProfileSpriteObj;
    private UnityEngine.GameObject m_ProfileNameLabelObj;

    private UISprite m_ProfileSprite;
    private UILabel  m_ProfileNameLabel;

    private UIAtlas m_ProfileAtlas;

    private void Awake()
    {
        FindGameObject();
        InitScripts();
        SetUIData();
    }

    private void FindGameObject()
    {
        m_ProfileSpriteObj    = base.transform.Find("ProfileSprite").gameObject;
        m_ProfileNameLabelObj = base.transform.Find("LabelOffset/NameLabel").gameObject;

        m_ProfileSprite     = m_ProfileSpriteObj.GetComponent<UISprite>();
        m_ProfileNameLabel  = m_ProfileNameLabelObj.GetComponent<UILabel>();

        m_ProfileAtlas              = GL.Inst.LoadResMgrEventProfileAtlas();
        m_ProfileSprite.atlas       = m_ProfileAtlas;
    }

    private void InitScripts()
    {
        // When the layers differ, every descendant, this object included, is moved to the parent's
        // layer so the card renders and takes clicks with its host.
        if (base.transform.parent != null && base.transform.gameObject.layer != base.transform.parent.gameObject.layer)
        {
            UnityEngine.Transform[] components = base.transform.GetComponentsInChildren<UnityEngine.Transform>();
            foreach (UnityEngine.Transform transform in components)
            {
                transform.gameObject.layer = base.transform.parent.gameObject.layer;
            }
        }

        // With its own UIPanel gone, the card's widgets fall to the nearest UIPanel above it, the
        // host popup's.
        UnityEngine.Object.DestroyImmediate(base.GetComponent<UIPanel>());
    }

    private void SetUIData()
    {
        m_ProfileSprite.spriteName       = m_EventData.ProfileSpriteName;
        m_ProfileNameLabel.text          = m_EventData.Title;  
    }
}
