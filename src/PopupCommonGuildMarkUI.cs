/// <summary>
/// Guild mark badge: the mark sprite, replaced by a bankruptcy sprite when the guild is bankrupt,
/// over a background that adds a slave sprite when the guild has a master guild. Awake looks up the
/// children and resets m_BGSpriteDepth and m_MarkStyle, so those two must be set after the object
/// wakes and before Init. Init then applies depths, scale and data in that order. UpdateGuildMark
/// redraws only the data, for instance after m_GuildMarkData changes.
/// </summary>
[UnityEngine.AddComponentMenu("Project/Popup/Common/PopupCommonGuildMarkUI")]
public class PopupCommonGuildMarkUI : UnityEngine.MonoBehaviour
{
    public GuildData.IGuildMark         m_GuildMarkData;
    public GLEnum.GuildMarkStyle        m_MarkStyle;

    public int                          m_BGSpriteDepth;

    private UnityEngine.GameObject m_GuildMarkUIObj;
    private UnityEngine.GameObject m_GuildMarkSpriteObj;
    private UnityEngine.GameObject m_GuildBankruptcySpriteObj;

    private UnityEngine.GameObject m_GuildMarkBGUIObj;
    private UnityEngine.GameObject m_GuildMarkBGSpriteObj;
    private UnityEngine.GameObject m_GuildSlaveSpriteObj;

    private UISprite            m_GuildMarkSprite;
    private UISprite            m_GuildBankruptcySprite;
    
    private UISprite            m_GuildMarkBGSprite;
    private UISprite            m_GuildSlaveSprite;

    private UIAtlas             m_GuildMarkAtlas;

    private GuildData.GuildCodeData     m_GuildCodeData;

    private void Awake()
    {
        m_GuildCodeData     = DM.Inst.GuildCodeData;
        // Any depth or style assigned before waking is overwritten here.
        m_BGSpriteDepth     = -1;
        m_MarkStyle         = GLEnum.GuildMarkStyle.None;

        FindGameObject();
    }

    public void Init()
    {
        InitScripts();
        SetMarkScale();
        SetUIData();
    }

    public void UpdateGuildMark()
    {
        SetUIData();
    }

    private void SetMarkScale()
    {
        switch (m_MarkStyle)
        {
            // The diplomacy popup shrinks the mark to 0.9 and the background to 0.8 and centres
            // the mark; every other style uses scale 1 with the mark raised 5 units.
            case GLEnum.GuildMarkStyle.GuildDiplomacyPopup:
            {
                m_GuildMarkUIObj.transform.localScale       = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                m_GuildMarkBGUIObj.transform.localScale     = new UnityEngine.Vector3(0.8f, 0.8f, 0.8f);

                m_GuildMarkUIObj.transform.localPosition   = UnityEngine.Vector3.zero;
            }       
            break;
            default:
            {
                m_GuildMarkUIObj.transform.localScale       = UnityEngine.Vector3.one;
                m_GuildMarkBGUIObj.transform.localScale     = UnityEngine.Vector3.one;
                m_GuildMarkUIObj.transform.localPosition    = new UnityEngine.Vector2(0, 5);
            }
            break;
        }
    }
    
    private void FindGameObject()
    {
        m_GuildMarkUIObj        = base.transform.Find("MarkUI").gameObject;
        m_GuildMarkSpriteObj    = m_GuildMarkUIObj.transform.Find("MarkSprite").gameObject;
        m_GuildBankruptcySpriteObj = m_GuildMarkUIObj.transform.Find("BankruptcySprite").gameObject;

        m_GuildMarkBGUIObj      = base.transform.Find("MarkBGUI").gameObject;
        m_GuildMarkBGSpriteObj  = m_GuildMarkBGUIObj.transform.Find("MarkBGSprite").gameObject;
        m_GuildSlaveSpriteObj   = m_GuildMarkBGUIObj.transform.Find("SlaveSprite").gameObject;

        m_GuildMarkSprite           = m_GuildMarkSpriteObj.GetComponent<UISprite>();
        m_GuildBankruptcySprite     = m_GuildBankruptcySpriteObj.GetComponent<UISprite>();
        m_GuildMarkBGSprite         = m_GuildMarkBGSpriteObj.GetComponent<UISprite>();
        m_GuildSlaveSprite          = m_GuildSlaveSpriteObj.GetComponent<UISprite>();

        // A failed atlas load leaves the prefab's atlas on the mark sprite.
        m_GuildMarkAtlas            = GL.Inst.LoadResMgrGuildMarkAtlas();
        if (m_GuildMarkAtlas != null)
        {
            m_GuildMarkSprite.atlas     = m_GuildMarkAtlas;
        }

        // Both overlays stay hidden until SetUIData reads the guild's state.
        m_GuildBankruptcySpriteObj.SetActive(false);
        m_GuildSlaveSpriteObj.SetActive(false);
    }

    private void InitScripts()
    {
        // Only a positive depth restacks the sprites: background at that depth, mark and
        // bankruptcy one above, slave two above, so 10 gives 10, 11, 11, 12; otherwise the prefab
        // depths remain.
        if (m_BGSpriteDepth > 0)
        {
            m_GuildMarkBGSprite.depth   = m_BGSpriteDepth;
            m_GuildMarkSprite.depth     = m_BGSpriteDepth + 1;
            m_GuildBankruptcySprite.depth = m_BGSpriteDepth + 1;
            m_GuildSlaveSprite.depth    = m_BGSpriteDepth + 2;
        }
    }

    private void SetUIData()
    {
        // A null mark hides the whole badge; setting data and calling UpdateGuildMark shows it
        // again.
        base.gameObject.SetActive(m_GuildMarkData != null);
        if (m_GuildMarkData != null)
        {
            m_GuildBankruptcySpriteObj.SetActive(m_GuildMarkData.IsBankruptcy);
            m_GuildMarkSpriteObj.SetActive(!m_GuildMarkData.IsBankruptcy);
            m_GuildMarkSprite.spriteName    = m_GuildCodeData.GetGuildMarkSpriteName(m_GuildMarkData.GuildMarkID);
            // -1 is the only MasterGuildID that keeps the slave sprite hidden.
            m_GuildSlaveSpriteObj.SetActive(m_GuildMarkData.MasterGuildID != -1);
        }
    }
}
