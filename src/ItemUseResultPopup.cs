/*
 * Loads the item-use result popup prefab under the game UI root, attaches an
 * ItemUseResultPopupContentsUI to its ContentsUI child and hands it the popup's public data
 * fields; the contents component then builds the display itself. Callers set the public fields
 * before InitScripts runs, because they are copied only once there.
 */
using UnityEngine;

public class ItemUseResultPopup : ScalablePopupBase
{
    public HeroItemData m_OriginalHeroItemData;
    public HeroItemData m_HeroItemData;
    public InfoType m_InfoType;
    public TerritoryHeroData m_TerritoryHeroData;
    public ITerritoryHeroItemData m_TerritoryHeroItemData;
    public enum InfoType { None, LoginReward, }
    
    private GameObject m_ContentsUIObj;   
    
    private GameObject m_TitleLabelObj;
    
    private ItemUseResultPopupContentsUI m_ContentsUI;
    
    ////////////////////////////////////////////////////////
    public ItemUseResultPopup()
    {
        // Defaults to the ordinary item-use layout; only LoginReward switches the contents to the
        // attendance title and background effect.
        m_InfoType = InfoType.None;             // 미리 초기화
    }
    
    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        GL.Inst.EffectMgr.DestoryEffects(GLEnum.EffectType.ShineEffect);
        
        base.DestroyPopup();        
    }

    protected override void FindGameObjects()
    {
        m_PopupRootObj = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/ItemUseResultPopup"));      
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
        
        base.FindGameObjects(); // 컨텐츠는 기본 팝업 오브젝트를 상속받음.
    }

    protected override void InitScripts()
    {
        base.InitScripts();
        
        // Fields assigned right after AddComponent are in place when the component's Start runs,
        // since Unity calls Start later, before the component's first update.
        m_ContentsUI  = m_ContentsUIObj.AddComponent<ItemUseResultPopupContentsUI>();
        m_ContentsUI.m_OriginalHeroItemData = m_OriginalHeroItemData;
        m_ContentsUI.m_HeroItemData = m_HeroItemData;
        m_ContentsUI.m_ItemUseResultPopup = this;
        m_ContentsUI.m_InfoType = m_InfoType;
        m_ContentsUI.m_PopupBGPlaneSprite = m_PopupBGPlaneSprite;
        m_ContentsUI.m_TerritoryHeroData = m_TerritoryHeroData;
        m_ContentsUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
    }    
}
