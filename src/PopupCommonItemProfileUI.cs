/*
 * Shows one hero item: a profile sprite from the item atlas, a type icon for equipment, and
 * background and grade sprites chosen by attribute and grade. When a territory item entry is set
 * it also shows enchant text, a new mark and a capped count. Start runs FindGameObject,
 * InitScripts, SetInitUIData and SetUIData in that order, and these steps are virtual so a
 * subclass can extend them. Gained-item state is looked up in the territory captured by the
 * constructor.
 */
using UnityEngine;

public class PopupCommonItemProfileUI : MonoBehaviour
{
    /// <summary>
    /// Optional; while null, the enchant and count labels are cleared.
    /// </summary>
    public ITerritoryHeroItemData m_TerritoryHeroItemData = null;
    /// <summary>
    /// Needed for any display; SetUIData returns at once while this is null and leaves earlier
    /// content as it was.
    /// </summary>
    public HeroItemData m_HeroItemData = null;

    public TerritoryHeroData m_TerritoryHeroData = null;

    protected GameObject m_IconSpriteObj = null;
    protected GameObject m_BSSpriteSpriteObj = null;
    protected GameObject m_ItemProfileSpriteObj = null;
    protected GameObject m_ItemGradeSpriteObj = null;
    protected GameObject m_EnchantLabelObj = null;
    protected GameObject m_CountLabelObj = null;
    protected GameObject m_NewIconSpriteObj = null;
    protected GameObject m_NewIconMarkLabelObj;

    protected UISprite m_IconSprite = null;
    protected UISprite m_BSSpriteSprite = null;
    protected UISprite m_ItemProfileSprite = null;
    protected UISprite m_ItemGradeSprite = null;
    protected UILabel m_EnchantLabel = null;
    protected UILabel m_CountLabel = null;
    protected UILabel m_NewIconMarkLabel = null;

    protected UIAtlas m_ItemProfileAtlas = null; // Resource에서 직접로드되어 : UIRoot 에 위치하지 않음

    private TerritoryData m_TerritoryData = null;

    private const long MAX_ITEM_COUNT = 9999; //아이템 카운트 용 최대값.


    /// <summary>
    /// Runs when the component is constructed, so the current territory is captured then; this
    /// field is not assigned anywhere else.
    /// </summary>
    public PopupCommonItemProfileUI()
    {
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
    }

    void Start()
    {
        FindGameObject();
        InitScripts();
        SetInitUIData();
        SetUIData();
    }

    //Public
    public void UpdateUI()
    {
        SetUIData();
    }

    public void UpdateUIData (ITerritoryHeroItemData territoryHeroItemData)
    {
        m_TerritoryHeroItemData = territoryHeroItemData;
        SetUIData();
    }

    //Protected
    protected virtual void FindGameObject()
    {
        m_IconSpriteObj = transform.Find("IconSprite").gameObject;
        m_BSSpriteSpriteObj = transform.Find("BGSprite").gameObject;
        m_ItemProfileSpriteObj = transform.Find("ItemProfileSprite").gameObject;
        m_ItemGradeSpriteObj = transform.Find("ItemGradeSprite").gameObject;

        m_EnchantLabelObj = transform.Find("EnchantLabel").gameObject;

        m_CountLabelObj = transform.Find("CountLabel").gameObject;
        m_NewIconSpriteObj = transform.Find("NewIconSprite").gameObject;
		m_NewIconMarkLabelObj = m_NewIconSpriteObj.transform.Find("MarkLabel").gameObject;

        m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
        m_BSSpriteSprite = m_BSSpriteSpriteObj.GetComponent<UISprite>();
        m_ItemProfileSprite = m_ItemProfileSpriteObj.GetComponent<UISprite>();
        m_ItemGradeSprite = m_ItemGradeSpriteObj.GetComponent<UISprite>();
        m_EnchantLabel = m_EnchantLabelObj.GetComponent<UILabel>();
        m_CountLabel = m_CountLabelObj.GetComponent<UILabel>();
        m_NewIconMarkLabel = m_NewIconMarkLabelObj.GetComponent<UILabel>();

        // The new mark stays hidden until SetUIData finds the item has not been viewed yet
        // (ItemState false).
        m_NewIconSpriteObj.SetActive(false);
    }

    protected virtual void InitScripts()
    {
    }

    protected virtual void SetInitUIData() 
    {
        m_NewIconMarkLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroItemProfileNewMark);
    }

    protected virtual void SetUIData() 
    {
        if(m_HeroItemData == null) 
        {
            return;
        }

        // Profile Sprite
        string strProfileSpriteName = m_HeroItemData.ProfileSpriteName;
        m_ItemProfileAtlas = GL.Inst.LoadResMgrItemProfileAtlas();
        m_ItemProfileSprite.atlas = m_ItemProfileAtlas;
        m_ItemProfileSprite.spriteName = strProfileSpriteName;

        // Icon Sprite
        m_IconSpriteObj.SetActive(m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Equipment);
        // The icon name is set even when the icon is hidden.
        m_IconSprite.spriteName = SNConst.GetItemSpriteName(m_HeroItemData.ItemType);

        // BS Sprite
        m_BSSpriteSprite.spriteName = SNConst.GetItemBGSpriteSpriteName
            (m_HeroItemData.ItemAttribute, m_HeroItemData.ItemGrade);

        // Grade Bg Sprite
        m_ItemGradeSprite.spriteName = SNConst.GetItemGradeSpriteName(m_HeroItemData.ItemGrade);

        // Lookup by ItemGainedID; if no entry is found, the enchant text and new mark keep their
        // earlier state, but the count is still written.
        if (m_TerritoryHeroItemData != null)
        {
            TerritoryData.ItemGainedData itemData = m_TerritoryData.GetItemGainedData(m_TerritoryHeroItemData.ItemGainedID);
            if (itemData != null) 
            {
                // Item Enchant
                m_EnchantLabel.text = itemData.EnchantValue > 0 ? 
                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemEnchantProfileFormat, itemData.EnchantValue.ToString())
                    : string.Empty;

                // Item New Icon
                m_NewIconSpriteObj.SetActive(!itemData.ItemState);
            }
                
            switch (m_HeroItemData.ItemCategory)
            {
                // Rings show no count.
                case GLEnum.ItemCategory.Ring:
                    {
                        m_CountLabel.text = string.Empty;
                        break;
                    }
                default:
                    {
                        // The count is formatted with 9999 as the cap.
                        m_CountLabel.text =
                            StringUtil.GetCountString(MAX_ITEM_COUNT,m_TerritoryHeroItemData.ItemCount);
                        break;
                    }
            }

        }
        else 
        {
            m_EnchantLabel.text = string.Empty;
            m_CountLabel.text = string.Empty;
        }
    }
}
