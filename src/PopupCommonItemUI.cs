/*
 * Adds click handling and a UIHeroItemUI component to the item profile view. Its own Start runs
 * FindGameObject, InitScripts and SetUIData; the overrides call the base steps and then add the
 * component, copy data into it and install the click event. OnItemProfileClick marks an unseen
 * item as looked at and opens the item profile popup.
 */
using UnityEngine;

public class PopupCommonItemUI : PopupCommonItemProfileUI
{
    public System.Action m_ItemClickCallBack = null;
    public System.Action<ITerritoryHeroItemData, HeroItemData> m_ItemClickInfoCallBack = null;

    private UIHeroItemUI m_UIHeroItemUI = null;

    public UIHeroItemUI UIHeroItemUI
    {
        get { return m_UIHeroItemUI; }
    }

    void Start()
    {
        FindGameObject();
        InitScripts();
        SetUIData();
    }

    //Protected
    protected override void FindGameObject()
    {
        base.FindGameObject();

        //컨테이너 Component만 추가하고 외부에서 초기화 필요
        m_UIHeroItemUI = gameObject.AddComponent<UIHeroItemUI>();
    }

    protected override void InitScripts()
    {
        base.InitScripts();

        // Copied at Start; later changes to these fields through the base class are not copied
        // again.
        m_UIHeroItemUI.m_HeroItemData = m_HeroItemData;
        m_UIHeroItemUI.m_TerritoryHeroData = m_TerritoryHeroData;
        m_UIHeroItemUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
        GL.Inst.InstallButtonEvent(gameObject, this, "OnItemClick");
    }

    protected override void SetUIData() 
    {
        base.SetUIData();
    }

    //Private
    private void OnItemClick() 
    {
        // Both callbacks may fire on one click, and each plays the button sound.
        if(m_ItemClickCallBack != null) 
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,
                GLEnum.GlobalSound.EFM_ButtonNormal);
            m_ItemClickCallBack();
        }

        // 아이템 클릭 프로필 콜백
        if (m_ItemClickInfoCallBack != null) 
        {
            m_NewIconSpriteObj.SetActive(false);
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,
                GLEnum.GlobalSound.EFM_ButtonNormal);
            m_ItemClickInfoCallBack(m_TerritoryHeroItemData, m_HeroItemData);
        }
    }

    public void OnItemProfileClick() 
    {
        OnItemProfileClick(m_TerritoryHeroItemData, m_HeroItemData);
    }

    public void OnItemProfileClick(ITerritoryHeroItemData territoryHeroItemData, HeroItemData itemData)
    {
        // ItemState
        TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        // An entry whose ItemState is false counts as unseen; it is recorded as looked at and its
        // new mark is hidden before the popup opens.
        TerritoryData.ItemGainedData itemGainedData = territoryData.GetItemGainedData(m_TerritoryHeroItemData.ItemGainedID);
        if (itemGainedData != null && itemGainedData.ItemState == false) 
        {
            territoryData.AddLookedItemGainedID(territoryHeroItemData.ItemGainedID);
            m_NewIconSpriteObj.SetActive(false);
        }

        // The popup's fields are set after ShowPopup returns the instance.
        HeroItemProfilePopup profilePopup = GL.Inst.PopupMgr.ShowPopup<HeroItemProfilePopup>();
        profilePopup.m_TerritoryHeroData = this.m_TerritoryHeroData;
        profilePopup.m_TerritoryHeroItemData = territoryHeroItemData;
        profilePopup.m_HeroItemData = itemData;
    }
}
