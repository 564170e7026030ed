/*
 * Shows, for gold, food, wood, iron and trade gold, the current amount, the protected amount and
 * the unprotected amount above it, in a table of labels found by path under this object. Start
 * reads the current territory, then finds and caches each label and sprite. It stretches the
 * backgrounds and spreads the columns to the UI camera width, then writes header text, names and
 * protect amounts before marking the panel ready. UpdateUIData, callable from outside, refreshes
 * only the counts, the unprotected amounts and the warning tip, and does nothing until Start has
 * finished. The four base resources share one protect amount, while trade gold uses its own.
 */
using UnityEngine;

public class WarehouseProtectResUI : MonoBehaviour
{
    /// <summary>
    /// Passed as the first argument to every StringUtil.GetCountString call here, alongside the
    /// value being formatted.
    /// </summary>
    private const long              COUNT_MAX = 999999999999;
    private const float             TIME_INTERVAL = 1f;

    //==============================================
    private GameObject              m_BGSpriteObj;
    private GameObject              m_TitleLabelObj;

    /// <summary>
    /// Root of the warning tip; it is hidden once the objects are found, then SetUpdateUIData shows
    /// it only while some amount exceeds its protect amount.
    /// </summary>
    private GameObject              m_TipUIObj;
    private GameObject              m_TipLabelObj;
    private GameObject              m_TipBGSpriteObj;

    private GameObject              m_ResourceUIObj;
    private GameObject              m_ResourceUIBGSpriteObj;

    private GameObject              m_TitleCountLabelObj;
    private GameObject              m_TitleProtectLabelObj;
    private GameObject              m_TitleUnProtectLabelObj;

    private GameObject              m_GoldNameLabelObj;
    private GameObject              m_GoldCountLabelObj;
    private GameObject              m_GoldProtectLabelObj;
    private GameObject              m_GoldUnProtectLabelObj;

    private GameObject              m_WoodNameLabelObj;
    private GameObject              m_WoodCountLabelObj;
    private GameObject              m_WoodProtectLabelObj;
    private GameObject              m_WoodUnProtectLabelObj;

    private GameObject              m_FoodNameLabelObj;
    private GameObject              m_FoodCountLabelObj;
    private GameObject              m_FoodProtectLabelObj;
    private GameObject              m_FoodUnProtectLabelObj;

    private GameObject              m_IronNameLabelObj;
    private GameObject              m_IronCountLabelObj;
    private GameObject              m_IronProtectLabelObj;
    private GameObject              m_IronUnProtectLabelObj;

    private GameObject              m_TradeNameLabelObj;
    private GameObject              m_TradeCountLabelObj;
    private GameObject              m_TradeProtectLabelObj;
    private GameObject              m_TradeUnProtectLabelObj;
    //==============================================
    private UILabel                 m_TitleLabel;
    private UILabel                 m_TipLabel;

    private UILabel                 m_TitleCountLabel;
    private UILabel                 m_TitleProtectLabel;
    private UILabel                 m_TitleUnProtectLabel;

    private UILabel                 m_GoldNameLabel;
    private UILabel                 m_GoldCountLabel;
    private UILabel                 m_GoldProtectLabel;
    private UILabel                 m_GoldUnProtectLabel;

    private UILabel                 m_WoodNameLabel;
    private UILabel                 m_WoodCountLabel;
    private UILabel                 m_WoodProtectLabel;
    private UILabel                 m_WoodUnProtectLabel;

    private UILabel                 m_FoodNameLabel;
    private UILabel                 m_FoodCountLabel;
    private UILabel                 m_FoodProtectLabel;
    private UILabel                 m_FoodUnProtectLabel;

    private UILabel                 m_IronNameLabel;
    private UILabel                 m_IronCountLabel;
    private UILabel                 m_IronProtectLabel;
    private UILabel                 m_IronUnProtectLabel;

    private UILabel                 m_TradeNameLabel;
    private UILabel                 m_TradeCountLabel;
    private UILabel                 m_TradeProtectLabel;
    private UILabel                 m_TradeUnProtectLabel;
    //==============================================
    private UISprite                m_BGSprite;
    private UISprite                m_TipBGSprite;
    private UISprite                m_ResourceUIBGSprite;
    //=============================================
    private TerritoryData           m_TerritoryData = null;
    /// <summary>
    /// Land data for the trading post building, or null when GetLandData returns none; when null,
    /// the trade unprotected amount shows 0 and trade never raises the tip.
    /// </summary>
    private TerritoryData.LandData  m_TradingPostLandData = null;

    //==============================================
    private bool                    m_InitUI;

    //==============================================
    public WarehouseProtectResUI()
    {
        // Stays false until Start has found every label, so UpdateUIData cannot reach null
        // references before then.
        m_InitUI = false;
    }
    public void UpdateUIData()
    {
        // A call made before Start is dropped, not queued; the first full refresh happens inside
        // Start through SetUIData.
        if( m_InitUI == false )
        {
            return;
        }

        SetUpdateUIData();
    }
    private void Start()
    {
        // The territory must be read first, because SetUIData and SetUpdateUIData dereference it
        // for every count.
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        m_TradingPostLandData = m_TerritoryData.GetLandData( GLEnum.BuildingType.TradingPost );

        // Order matters: FindGameObjects fills every field that DoStretch and the text setters
        // use.
        FindGameObjects();
        InitScripts();
        DoStretch();

        SetInitUIData();
        SetUIData();

        // Set last so that UpdateUIData works only once all references and initial text are in
        // place.
        m_InitUI = true;
    }
    private void FindGameObjects()
    {
        // Each path must match the hierarchy under this object; Transform.Find returns null for a
        // missing path, and reading .gameObject then throws, which stops Start before m_InitUI is
        // set.
        m_BGSpriteObj = transform.Find( "BGSprite" ).gameObject;
        m_TitleLabelObj = transform.Find( "Title/LabelOffset/TitleLabel" ).gameObject;

        m_TipUIObj = transform.Find( "Tip" ).gameObject;
        m_TipLabelObj = transform.Find( "Tip/TitleLabel" ).gameObject;
        m_TipBGSpriteObj = transform.Find( "Tip/BGSprite" ).gameObject;

        m_ResourceUIObj = transform.Find( "ResourceUI" ).gameObject;
        // Row lookups are relative to ResourceUI, so paths such as Gold/CountLabel resolve inside
        // it rather than from this object's root.
        m_ResourceUIBGSpriteObj = m_ResourceUIObj.transform.Find( "BGSprite" ).gameObject;

        m_TitleCountLabelObj = m_ResourceUIObj.transform.Find( "Title/CountLabel" ).gameObject;
        m_TitleProtectLabelObj = m_ResourceUIObj.transform.Find( "Title/ProtectLabel" ).gameObject;
        m_TitleUnProtectLabelObj = m_ResourceUIObj.transform.Find( "Title/UnprotectLabel" ).gameObject;

        m_GoldNameLabelObj = m_ResourceUIObj.transform.Find( "Gold/NameLabel" ).gameObject;
        m_GoldCountLabelObj = m_ResourceUIObj.transform.Find( "Gold/CountLabel" ).gameObject;
        m_GoldProtectLabelObj = m_ResourceUIObj.transform.Find( "Gold/ProtectLabel" ).gameObject;
        m_GoldUnProtectLabelObj = m_ResourceUIObj.transform.Find( "Gold/UnprotectLabel" ).gameObject;

        m_WoodNameLabelObj = m_ResourceUIObj.transform.Find( "Wood/NameLabel" ).gameObject;
        m_WoodCountLabelObj = m_ResourceUIObj.transform.Find( "Wood/CountLabel" ).gameObject;
        m_WoodProtectLabelObj = m_ResourceUIObj.transform.Find( "Wood/ProtectLabel" ).gameObject;
        m_WoodUnProtectLabelObj = m_ResourceUIObj.transform.Find( "Wood/UnprotectLabel" ).gameObject;

        m_FoodNameLabelObj = m_ResourceUIObj.transform.Find( "Food/NameLabel" ).gameObject;
        m_FoodCountLabelObj = m_ResourceUIObj.transform.Find( "Food/CountLabel" ).gameObject;
        m_FoodProtectLabelObj = m_ResourceUIObj.transform.Find( "Food/ProtectLabel" ).gameObject;
        m_FoodUnProtectLabelObj = m_ResourceUIObj.transform.Find( "Food/UnprotectLabel" ).gameObject;

        m_IronNameLabelObj = m_ResourceUIObj.transform.Find( "Iron/NameLabel" ).gameObject;
        m_IronCountLabelObj = m_ResourceUIObj.transform.Find( "Iron/CountLabel" ).gameObject;
        m_IronProtectLabelObj = m_ResourceUIObj.transform.Find( "Iron/ProtectLabel" ).gameObject;
        m_IronUnProtectLabelObj = m_ResourceUIObj.transform.Find( "Iron/UnprotectLabel" ).gameObject;

        m_TradeNameLabelObj = m_ResourceUIObj.transform.Find( "Trade/NameLabel" ).gameObject;
        m_TradeCountLabelObj = m_ResourceUIObj.transform.Find( "Trade/CountLabel" ).gameObject;
        m_TradeProtectLabelObj = m_ResourceUIObj.transform.Find( "Trade/ProtectLabel" ).gameObject;
        m_TradeUnProtectLabelObj = m_ResourceUIObj.transform.Find( "Trade/UnprotectLabel" ).gameObject;

        m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
        m_TipBGSprite = m_TipBGSpriteObj.GetComponent<UISprite>();
        m_ResourceUIBGSprite = m_ResourceUIBGSpriteObj.GetComponent<UISprite>();

        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        
        m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();

        m_TitleCountLabel = m_TitleCountLabelObj.GetComponent<UILabel>();
        m_TitleProtectLabel = m_TitleProtectLabelObj.GetComponent<UILabel>();
        m_TitleUnProtectLabel = m_TitleUnProtectLabelObj.GetComponent<UILabel>();

        m_GoldNameLabel = m_GoldNameLabelObj.GetComponent<UILabel>();
        m_GoldCountLabel = m_GoldCountLabelObj.GetComponent<UILabel>();
        m_GoldProtectLabel = m_GoldProtectLabelObj.GetComponent<UILabel>();
        m_GoldUnProtectLabel = m_GoldUnProtectLabelObj.GetComponent<UILabel>();

        m_WoodNameLabel = m_WoodNameLabelObj.GetComponent<UILabel>();
        m_WoodCountLabel = m_WoodCountLabelObj.GetComponent<UILabel>();
        m_WoodProtectLabel = m_WoodProtectLabelObj.GetComponent<UILabel>();
        m_WoodUnProtectLabel = m_WoodUnProtectLabelObj.GetComponent<UILabel>();

        m_FoodNameLabel = m_FoodNameLabelObj.GetComponent<UILabel>();
        m_FoodCountLabel = m_FoodCountLabelObj.GetComponent<UILabel>();
        m_FoodProtectLabel = m_FoodProtectLabelObj.GetComponent<UILabel>();
        m_FoodUnProtectLabel = m_FoodUnProtectLabelObj.GetComponent<UILabel>();

        m_IronNameLabel = m_IronNameLabelObj.GetComponent<UILabel>();
        m_IronCountLabel = m_IronCountLabelObj.GetComponent<UILabel>();
        m_IronProtectLabel = m_IronProtectLabelObj.GetComponent<UILabel>();
        m_IronUnProtectLabel = m_IronUnProtectLabelObj.GetComponent<UILabel>();

        m_TradeNameLabel = m_TradeNameLabelObj.GetComponent<UILabel>();
        m_TradeCountLabel = m_TradeCountLabelObj.GetComponent<UILabel>();
        m_TradeProtectLabel = m_TradeProtectLabelObj.GetComponent<UILabel>();
        m_TradeUnProtectLabel = m_TradeUnProtectLabelObj.GetComponent<UILabel>();

        // The tip starts hidden; SetUpdateUIData decides its visibility from the current amounts.
        m_TipUIObj.SetActive( false );
    }
    private void InitScripts()
    {
    }
    private void DoStretch()
    {
        // Every size and offset below derives from the UI camera screen width, so the layout
        // follows the screen rather than fixed sizes.
        float width = GL.Inst.UICameraScreenSize.x;

        GL.Inst.StretchUIWidget( m_BGSprite, width-40 );
        // This overload is given the tip background's current width together with width - 280.
        GL.Inst.StretchUIWidget( m_TipBGSprite, m_TipBGSprite.width, width - 280 );
        GL.Inst.StretchUIWidget( m_TipLabel, width - 315 );

        GL.Inst.StretchUIWidget( m_ResourceUIBGSprite, width - 80 );
        // Column spacing: with a width of 1280, gap is (1280 - 590) / 2 = 345, so each row's
        // protect label sits 345 right of its count label and its unprotect label 690 right; a
        // width under 590 gives a negative gap and the columns run leftwards.
        float gap = (width - 590) / 2f;

        // Each row starts from its own count label position and keeps that label's y and z, so
        // only x shifts; the count labels themselves are not moved.
        Vector3 localPos = m_TitleCountLabelObj.transform.localPosition;
        localPos.x += gap;
        m_TitleProtectLabelObj.transform.localPosition = localPos;
        // The second step adds to the already shifted x, placing the unprotect column two gaps
        // from the count.
        localPos.x += gap;
        m_TitleUnProtectLabelObj.transform.localPosition = localPos;

        localPos = m_GoldCountLabelObj.transform.localPosition;
        localPos.x += gap;
        m_GoldProtectLabelObj.transform.localPosition = localPos;
        localPos.x += gap;
        m_GoldUnProtectLabelObj.transform.localPosition = localPos;

        localPos = m_WoodCountLabelObj.transform.localPosition;
        localPos.x += gap;
        m_WoodProtectLabelObj.transform.localPosition = localPos;
        localPos.x += gap;
        m_WoodUnProtectLabelObj.transform.localPosition = localPos;

        localPos = m_FoodCountLabelObj.transform.localPosition;
        localPos.x += gap;
        m_FoodProtectLabelObj.transform.localPosition = localPos;
        localPos.x += gap;
        m_FoodUnProtectLabelObj.transform.localPosition = localPos;

        localPos = m_IronCountLabelObj.transform.localPosition;
        localPos.x += gap;
        m_IronProtectLabelObj.transform.localPosition = localPos;
        localPos.x += gap;
        m_IronUnProtectLabelObj.transform.localPosition = localPos;

        localPos = m_TradeCountLabelObj.transform.localPosition;
        localPos.x += gap;
        m_TradeProtectLabelObj.transform.localPosition = localPos;
        localPos.x += gap;
        m_TradeUnProtectLabelObj.transform.localPosition = localPos;
    }
    private void SetInitUIData()
    {
        // Header texts are set once, since they do not depend on territory values.
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ResInfoTitle );
        m_TipLabel.text = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ResInfoTip );

        m_TitleCountLabel.text = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ResInfoCurRes );
        m_TitleProtectLabel.text = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ResInfoProtectRes );
        m_TitleUnProtectLabel.text = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ResInfoUnprotectRes );
    }
    private void SetUIData()
    {
        // Row names come from button strings; the trade row uses TradeGold.
        m_GoldNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.ResGold );
        m_FoodNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.ResFood );
        m_WoodNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.ResWood );
        m_IronNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.ResIron );
        m_TradeNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.TradeGold );

        // Protect amounts are written only here, so UpdateUIData never refreshes them; the four
        // base resources all show ProtectResStorageCount.
        m_GoldProtectLabel.text = ProtectValueString( m_TerritoryData.ProtectResStorageCount );
        m_FoodProtectLabel.text = ProtectValueString( m_TerritoryData.ProtectResStorageCount );
        m_WoodProtectLabel.text = ProtectValueString( m_TerritoryData.ProtectResStorageCount );
        m_IronProtectLabel.text = ProtectValueString( m_TerritoryData.ProtectResStorageCount );
        // Trade shows SecretStorageCount whether or not a trading post exists, unlike the trade
        // unprotected amount.
        m_TradeProtectLabel.text = ProtectValueString( m_TerritoryData.SecretStorageCount );

        // Counts, unprotected amounts and the tip are filled by the same routine that UpdateUIData
        // uses.
        SetUpdateUIData();
    }
    private void SetUpdateUIData()
    {
        m_GoldCountLabel.text = StringUtil.GetCountString( COUNT_MAX, m_TerritoryData.UIGoldCount );
        // The unprotected amount is the count above the shared protect amount: 1500 gold with 1000
        // protected gives 500, while 800 gold gives -200, which UnprotectValueString shows as 0.
        long unprotectValue = m_TerritoryData.UIGoldCount - m_TerritoryData.ProtectResStorageCount;
        m_GoldUnProtectLabel.text = UnprotectValueString( unprotectValue );

        m_FoodCountLabel.text = StringUtil.GetCountString( COUNT_MAX, m_TerritoryData.UIFoodCount );
        unprotectValue = m_TerritoryData.UIFoodCount - m_TerritoryData.ProtectResStorageCount;
        m_FoodUnProtectLabel.text = UnprotectValueString( unprotectValue );

        m_WoodCountLabel.text = StringUtil.GetCountString( COUNT_MAX, m_TerritoryData.UIWoodCount );
        unprotectValue = m_TerritoryData.UIWoodCount - m_TerritoryData.ProtectResStorageCount;
        m_WoodUnProtectLabel.text = UnprotectValueString( unprotectValue );

        m_IronCountLabel.text = StringUtil.GetCountString( COUNT_MAX, m_TerritoryData.UIIronCount );
        unprotectValue = m_TerritoryData.UIIronCount - m_TerritoryData.ProtectResStorageCount;
        m_IronUnProtectLabel.text = UnprotectValueString( unprotectValue );

        m_TradeCountLabel.text = StringUtil.GetCountString( COUNT_MAX, m_TerritoryData.TotalTradeGoldCount );
        // Defaults to 0 so that without a trading post the trade label reads 0 regardless of trade
        // gold.
        unprotectValue = 0;
        if( m_TradingPostLandData != null )
        {
            // With a trading post, 3000 trade gold against 2000 secret storage gives 1000
            // unprotected.
            unprotectValue = m_TerritoryData.TotalTradeGoldCount - m_TerritoryData.SecretStorageCount;
        }
        m_TradeUnProtectLabel.text = UnprotectValueString( unprotectValue );

        // The tip shows when any row has something unprotected, using the same comparisons as the
        // amounts above; a count equal to its protect amount does not trigger it, and trade counts
        // only with a trading post.
        m_TipUIObj.SetActive( 
            m_TerritoryData.UIGoldCount > m_TerritoryData.ProtectResStorageCount ||
            m_TerritoryData.UIFoodCount > m_TerritoryData.ProtectResStorageCount ||
            m_TerritoryData.UIWoodCount > m_TerritoryData.ProtectResStorageCount ||
            m_TerritoryData.UIIronCount > m_TerritoryData.ProtectResStorageCount ||
            ( m_TradingPostLandData != null && m_TerritoryData.TotalTradeGoldCount > m_TerritoryData.SecretStorageCount ) );
    }
    /// <summary>
    /// Zero or negative amounts show a bare 0 instead of the formatted message; positive ones are
    /// formatted by GetCountString and inserted into the ResInfoProtectFormat message.
    /// </summary>
    private string ProtectValueString( long value )
    {
        if( value <= 0 )
        {
            return "0";
        }
        else
        {
            return GL.Inst.LocalStringMgr.GetMessageString( 
                GLEnum.MessageStringType.ResInfoProtectFormat, StringUtil.GetCountString( COUNT_MAX, value ) );
        }
    }
    /// <summary>
    /// Follows the same rule as ProtectValueString but uses the ResInfoUnprotectFormat message, so
    /// a count at or below its protect amount reads 0.
    /// </summary>
    private string UnprotectValueString( long value )
    {
        if( value <= 0 )
        {
            return "0";
        }
        else
        {
            return GL.Inst.LocalStringMgr.GetMessageString( 
                GLEnum.MessageStringType.ResInfoUnprotectFormat, StringUtil.GetCountString( COUNT_MAX, value ) );
        }
    }
}
