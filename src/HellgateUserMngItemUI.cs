/*
 * Builds one row of a hero list for exploration member management. Awake fills the hero's
 * portrait, name, level, owner and stats from m_ExploreHeroData, so that field and the selection
 * flags have to be set before the component wakes. The checkbox shows only when m_CanSelect is
 * true. Clicking it asks m_ContentsUI to toggle the hero's hired ID and stores the returned state.
 * The mail button opens the message popup on its write tab, addressed to the hero's owner.
 */
using UnityEngine;
using System;

/// <summary>
/// 헬게이트 유저관리 항목 UI
/// </summary>
public class HellgateUserMngItemUI : PopupCommonItemUIBase
{	
    /// <summary>
    /// Cap passed to StringUtil.GetCountString for the level, attack and armor labels; HP uses the
    /// smaller MAX_HP_COUNT.
    /// </summary>
    private const long MAX_COUNT = 99999;
    private const long MAX_HP_COUNT = 9999;
    // Data
    public ShrineExplorationInfoData.ExploreHeroData m_ExploreHeroData;
    public HellgateUserMngPopupContentsUI m_ContentsUI;
    /// <summary>
    /// Read in FindGameObject to show or hide the checkbox, so a non-selectable row cannot be
    /// toggled.
    /// </summary>
    public bool m_CanSelect;
    public bool m_IsSelected;

    // Object
    private GameObject m_CheckBoxObj;
    private GameObject m_CheckFGSpriteObj;
    private GameObject m_HeroPorfileSpriteObj;
    private GameObject m_HeroNameLabelObj;
    private GameObject m_HeroLevelLabelObj;
    private GameObject m_LordNameLabelObj;
    private GameObject m_AtkLabelObj;
    private GameObject m_ArmorLabelObj;
    private GameObject m_HpLabelObj;
    private GameObject m_MailBtnObj;

    // Script
    private UISprite m_HeroPorfileSprite;
    private UILabel m_HeroNameLabel;
    private UILabel m_HeroLevelLabel;
    private UILabel m_LordNameLabel;
    private UILabel m_AtkLabel;
    private UILabel m_ArmorLabel;
    private UILabel m_HpLabel;
    #region Override
    /// <summary>
    /// 초기화
    /// </summary>
    override protected void Awake()
    {
        base.Awake();

        InitScripts();
        SetUIData();
        SetUpdateUIData();
    }

    /// <summary>
    /// 게임오브젝트 찾기
    /// </summary>
    override protected void FindGameObject()
    {
        base.FindGameObject();
        m_CheckBoxObj = m_AnchorLOffsetObj.transform.Find("CheckBox").gameObject;
        m_CheckFGSpriteObj = m_CheckBoxObj.transform.Find("FGSprite").gameObject;
        m_HeroPorfileSpriteObj = m_AnchorLOffsetObj.transform.Find("HeroProfileSprite").gameObject;
        m_HeroNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/HeroNameLabel").gameObject;
        m_HeroLevelLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/HeroLevelLabel").gameObject;
        m_LordNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/LordNameLabel").gameObject;
        m_AtkLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/AtkLabel").gameObject;
        m_ArmorLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ArmorLabel").gameObject;
        m_HpLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/HpLabel").gameObject;
        m_MailBtnObj = m_AnchorLOffsetObj.transform.Find("Mail").gameObject;

        m_HeroPorfileSprite = m_HeroPorfileSpriteObj.GetComponent<UISprite>();
        m_HeroNameLabel = m_HeroNameLabelObj.GetComponent<UILabel>();
        m_HeroLevelLabel = m_HeroLevelLabelObj.GetComponent<UILabel>();
        m_LordNameLabel = m_LordNameLabelObj.GetComponent<UILabel>();
        m_AtkLabel = m_AtkLabelObj.GetComponent<UILabel>();
        m_ArmorLabel = m_ArmorLabelObj.GetComponent<UILabel>();
        m_HpLabel = m_HpLabelObj.GetComponent<UILabel>();

        // This is decided once at setup; changing m_CanSelect afterwards does not show or hide the
        // checkbox.
        m_CheckBoxObj.SetActive(m_CanSelect);
    }

    /// <summary>
    /// 스트레치
    /// </summary>
    override protected void DoStretch()
    {
        BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
        Vector2 itemSize = boxCollider.size;

        base.DoStretch();

        // Only the stretched width is taken from the base stretch; the collider's original height
        // is restored.
        itemSize.x = boxCollider.size.x;
        boxCollider.size = itemSize;
    }
    #endregion Override

    #region Init
    /// <summary>
    /// 스크립트 초기화
    /// </summary>
    private void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_CheckBoxObj, gameObject, "OnCheckBoxClick");
        // The checkbox is wired by message name and the mail button as an event, both targeting
        // this row's GameObject.
        GL.Inst.InstallButtonEvent(m_MailBtnObj, gameObject, "OnMailBtnClick");
    }

    /// <summary>
    /// UI 데이터 셋팅
    /// </summary>
    private void SetUIData()
    {
        // 프로필
        string resName = m_ExploreHeroData.HeroUnitData.ProfileSpriteName;
        UIAtlas heroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(resName);
        m_HeroPorfileSprite.atlas = heroProfileAtlas;

        // If the loaded atlas has no sprite with the profile name, the row uses the "TransParent"
        // sprite instead.
        resName = GL.Inst.HasAtlasSprite(heroProfileAtlas, resName) ? resName : "TransParent";
        m_HeroPorfileSprite.spriteName = resName;

        // UI 텍스트
        m_HeroNameLabel.text = DM.Inst.GetHeroUnitName(m_ExploreHeroData.HeroUnitData, m_ExploreHeroData.UserNickName);
        m_HeroLevelLabel.text = StringUtil.GetCountString(MAX_COUNT, m_ExploreHeroData.Level);
        m_LordNameLabel.text = m_ExploreHeroData.UserNickName;
        m_AtkLabel.text = StringUtil.GetCountString(MAX_COUNT, m_ExploreHeroData.AttackPoint);
        m_ArmorLabel.text = StringUtil.GetCountString(MAX_COUNT, m_ExploreHeroData.ArmorPoint);
        m_HpLabel.text = StringUtil.GetCountString(MAX_HP_COUNT, m_ExploreHeroData.HitPoint);
    }

    /// <summary>
    /// UI 데이터 셋팅(갱신)
    /// </summary>
    private void SetUpdateUIData()
    {
        // The check mark is the foreground sprite, shown only while the row is selected.
        m_CheckFGSpriteObj.SetActive(m_IsSelected);
    }
    #endregion Init

    #region BundyEvent

    /// <summary>
    /// 체크박스 클릭
    /// </summary>
    private void OnCheckBoxClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // The owner decides the new state from the hired ID; this row only mirrors the value it
        // returns.
        m_IsSelected = m_ContentsUI.SelectHeroData(m_ExploreHeroData.HiredID);
        SetUpdateUIData();
    }

    /// <summary>
    /// 메일버튼 클릭
    /// </summary>
    private void OnMailBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        MessageListPopup messageListPopup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
        messageListPopup.TargetNickname = m_ExploreHeroData.UserNickName;
        // The nickname and tab are set on the popup after ShowPopup returns.
        messageListPopup.ActiveTab = GLEnum.MessageListType.Write;
    }
    #endregion BundyEvent
}
