/*
 * Fills the completion popup's title, messages and OK label with localized text, wires the OK
 * button to close the owning popup, and shows a back-shine effect on the popup's background
 * sprite. Start runs find, wire, fill, then effect, each step relying on fields set by the
 * previous one. DestroyEffect removes those effects and is called from
 * CoffeeCompletePopup.HidePopup.
 */
using UnityEngine;


[AddComponentMenu("Project/Popup/CoffeeCompletePopup/CoffeeCompletePopupContentsUI")]
public class CoffeeCompletePopupContentsUI : MonoBehaviour
{
    #region OBJECTS -------------------------------------------

    /// <summary>
    /// Both set by CoffeeCompletePopup.InitScripts right after this component is added, so they are
    /// in place when Start runs.
    /// </summary>
    public CoffeeCompletePopup  m_CoffeeCompletePopup;

    public UISprite  m_PopupBGPlaneSprite;

    private GameObject  m_TitleUIObj;
    private GameObject  m_LabelUIObj;
    private GameObject  m_ButtonUIObj;

    private GameObject  m_TitleLabelObj;
    private GameObject  m_MainLabelObj;
    private GameObject  m_SubLabelObj;

    private GameObject  m_OKBtnObj;
    private GameObject  m_OKBtnLabelObj;


    private UILabel m_TitleLabel;
    private UILabel m_MainLabel;
    private UILabel m_SubLabel;
    private UILabel m_OKBtnLabel;

    #endregion

    #region STATES METHODS -------------------------------------------

    void Start()
    {
        FindGameObjects();
        InitScripts();
        SetUIData();
        SetEffect();
    }

    #endregion

    #region VIRTUAL METHODS -------------------------------------------

    private void FindGameObjects()
    {
        // Paths are relative to the Anchor_MM/Offset object this component sits on; a missing
        // child makes .gameObject throw.
        m_TitleUIObj = transform.Find("TitleUI").gameObject;
        m_LabelUIObj = transform.Find("LabelUI").gameObject;
        m_ButtonUIObj = transform.Find("ButtonUI").gameObject;
        m_OKBtnObj = m_ButtonUIObj.transform.Find("OKBtn").gameObject;
        m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_MainLabelObj = m_LabelUIObj.transform.Find("LabelOffset/MainLabel").gameObject;
        m_SubLabelObj = m_LabelUIObj.transform.Find("LabelOffset/SubLabel").gameObject;
        m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_MainLabel = m_MainLabelObj.GetComponent<UILabel>();
        m_SubLabel = m_SubLabelObj.GetComponent<UILabel>();
        m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();

    }

    private void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnBtnOKClick");
    }

    private void SetUIData()
    {
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.CoffeeCompletePopup);
        m_MainLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CoffeePackageComplete);
        m_SubLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CoffeePackageThanks);
        m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
    }

    private void SetEffect()
    {
        DisplayBackEffect();
    }

    private void DisplayBackEffect()
    {
        object[] obj = null;
        Vector3 tempPos = Vector3.zero;
        Vector3 tempScale = new Vector3(2.2f, 2.2f, 2.2f);

        // The effect is attached to the background sprite's GameObject, with its settings passed
        // as an untyped array: zero position, a 2.2 scale on each axis, and 1f.
        obj = new object[] {tempPos, tempScale, 1f};
        GL.Inst.EffectMgr.ShowEffect(m_PopupBGPlaneSprite.gameObject,
            GLEnum.EffectType.BackShineEffect, obj, 0f);
    }

    #endregion

    #region MAIN FUNC -------------------------------------------

    private void OnBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,
                                         GLEnum.GlobalSound.EFM_ButtonNormal);

        m_CoffeeCompletePopup.ClosePopup();
    }

    public void DestroyEffect()
    {
        // ShineEffect is removed by type alone with no target object, while the back-shine effect
        // is removed from the background sprite that DisplayBackEffect used.
        GL.Inst.EffectMgr.DestoryEffects(GLEnum.EffectType.ShineEffect);
        GL.Inst.EffectMgr.DestoryEffect(m_PopupBGPlaneSprite.gameObject,
            GLEnum.EffectType.BackShineEffect);
    }
    
    #endregion
    

}
