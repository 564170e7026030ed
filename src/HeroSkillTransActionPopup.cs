/*
 * Skill transfer action popup. The caller sets its inputs (territory, source and target heroes and
 * skills, slot IDs and payment) before loading. On load it instantiates its prefab under the game
 * UI root and adds a contents component to the ContentsUI child. It then copies every input into
 * that component once, so changes made afterwards do not reach it. A background click hides the
 * popup only while m_CanClose is true, and on destroy m_CloseAction runs only when
 * m_CanParentClose is true.
 */
using UnityEngine;

public class HeroSkillTransActionPopup : ScalablePopupBase
{
    /// <summary>
    /// 점령지 데이터 - FindGameobject 로드 이전에 Set 해두어야 함.
    /// </summary>
    public TerritoryData m_TerritoryData = null;
    /// <summary>
    /// 이전 대상 영웅 데이터
    /// </summary>
    public TerritoryHeroData m_TransHeroData = null;
    /// <summary>
    /// 전수 대상 영웅 데이터
    /// </summary>
    public TerritoryHeroData m_TargetHeroData = null;
    /// <summary>
    /// 이전 대상 스킬 데이터
    /// </summary>
    public HeroSkillData m_TransSkillData = null;
    /// <summary>
    /// 전수 대상 스킬 데이터
    /// </summary>
    public HeroSkillData m_TargetSkillData = null;

    /// <summary>
    /// 스킬 전수 대상 슬롯 ID - 0 Base
    /// </summary>
    public int m_TransSlotID = 0;
    /// <summary>
    /// 스킬 전수 타겟 슬롯 ID - 0 Base. {-1 == Error value}
    /// </summary>
    public int m_TargetSlotID = -1;

    /// <summary>
    /// 선택된 재화
    /// </summary>
    public ManageInfoData.SkillTransPaymentData m_SelectedPaymentData = null;
    /// <summary>
    /// 선택된 재화
    /// </summary>
    public GLEnum.SkillTransPayType m_SelectedPaymentType = GLEnum.SkillTransPayType.TotalPayTypeCount;

    /// <summary>
    /// Invoked at most once from DestroyPopup and cleared afterwards, and only when
    /// m_CanParentClose is true.
    /// </summary>
    public System.Action m_CloseAction = null;

    private GameObject m_ContentsUIObj = null;
    private HeroSkillTransActionPopupContentsUI m_ContentsUI = null;

    public bool m_CanClose;

    public bool m_CanParentClose;

    /// <summary>
    /// By default the background can close the popup, no parent close is requested and no close
    /// action is set.
    /// </summary>
    public HeroSkillTransActionPopup()
    {
        m_CanClose = true;
        m_CanParentClose = false;
        m_CloseAction = null;
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }
    
    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        if (m_CloseAction != null && m_CanParentClose == true)
        {
            m_CloseAction();
            m_CloseAction = null;
        }

        base.DestroyPopup();
    }

    protected override void OnBGClick()
    {
        // With m_CanClose false, a background click is ignored entirely, with no sound and no
        // hide.
        if (m_CanClose == false)
            return;

        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        HidePopup();
    }

    protected override void FindGameObjects()
    {
        m_PopupRootObj = Object.Instantiate(Resources.Load("Prefabs/Popup/HeroSkillTransActionPopup")) as GameObject;
        // The new root is parented to the game UI root right after instantiation, so the popup
        // sits in the UI hierarchy.
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        // The base lookup runs last, after m_PopupRootObj and m_PopupPanelObj have been assigned.
        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // The component is added and then filled from this popup's fields before base.InitScripts
        // runs, so the fields must already be set at that point.
        m_ContentsUI = m_ContentsUIObj.AddComponent<HeroSkillTransActionPopupContentsUI>();
        m_ContentsUI.m_HeroSkillTransActionPopup = this;
        m_ContentsUI.m_TerritoryData = m_TerritoryData;
        m_ContentsUI.m_TransHeroData = m_TransHeroData;
        m_ContentsUI.m_TargetHeroData = m_TargetHeroData;
        m_ContentsUI.m_TransSkillData = m_TransSkillData;
        m_ContentsUI.m_TargetSkillData = m_TargetSkillData;
        m_ContentsUI.m_TransSlotID = m_TransSlotID;
        m_ContentsUI.m_TargetSlotID = m_TargetSlotID;
        m_ContentsUI.m_SelectedPaymentData = m_SelectedPaymentData;
        m_ContentsUI.m_SelectedPaymentType = m_SelectedPaymentType;

        base.InitScripts();
    }
}
