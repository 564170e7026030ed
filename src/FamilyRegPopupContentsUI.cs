/*
 * Contents of FamilyRegPopup, holding the tip, an optional icon, the text field and an OK button.
 * Start builds the UI from settings on m_InputPopup and from public fields assigned right after
 * AddComponent. An OK press runs three checks in order: length, unchanged default, then forbidden
 * words. Only text that passes all three is handed back to the popup.
 */
using UnityEngine;

public class FamilyRegPopupContentsUI : MonoBehaviour
{
    public FamilyRegPopup m_InputPopup;
    /// <summary>
    /// Assigned by the popup and kept here, but not read in the code shown.
    /// </summary>
    public UserInfoData m_UserInfoData;
    public string m_IconSpriteName;
    public GLEnum.ButtonStringType m_InputButtonStringtype;

    private GameObject m_AnchorMObj;
    private GameObject m_TipUIObj;
    private GameObject m_InputUIObj;
    private GameObject m_ButtonUIObj;
    private GameObject m_InputTipLabelObj;
    private GameObject m_IconSpriteObj;
    private GameObject m_InputObj;
    private GameObject m_InputTitleLabelObj;
    private GameObject m_InputBGSpriteObj;
    private GameObject m_OKBtnObj;
    private GameObject m_OKBtnLabelObj;

    private UILabel m_InputTipLabel;
    private UILabel m_InputTitleLabel;
    private UIInput m_InputInputComp;
    private UISprite m_IconSprite;
    private UILabel m_OKBtnLabel;

    public bool m_CanDefaultValuePass = false;

    //-------------------------------------------------------
    private void Start()
    {
        // Runs in Start rather than Awake, after the popup has filled the public fields.
        FindGameObjects();
        InitScripts();
        SetUIData();
    }
    
    //-------------------------------------------------------
    private void FindGameObjects()
    {
        m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
        m_TipUIObj = m_AnchorMObj.transform.Find("TipUI").gameObject;
        m_InputUIObj = m_AnchorMObj.transform.Find("InputUI").gameObject;
        m_ButtonUIObj = m_AnchorMObj.transform.Find("ButtonUI").gameObject;
        m_InputTipLabelObj = m_TipUIObj.transform.Find("LabelOffset/TipLabel").gameObject;
        m_IconSpriteObj = m_InputUIObj.transform.Find("IconSprite").gameObject;
        m_InputObj = m_InputUIObj.transform.Find("Input").gameObject;
        m_InputTitleLabelObj = m_InputObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_InputBGSpriteObj = m_InputObj.transform.Find("InputBGSprite").gameObject;        
        m_OKBtnObj = m_ButtonUIObj.transform.Find("OK").gameObject;
        m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_InputTipLabel = m_InputTipLabelObj.GetComponent<UILabel>();
        m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
        m_InputTitleLabel = m_InputTitleLabelObj.GetComponent<UILabel>();
        m_InputInputComp = m_InputBGSpriteObj.GetComponent<UIInput>();
        m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
    }

    private void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
    }

    private void SetUIData()
    {
        m_InputTipLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(m_InputPopup.PopupType, 0);
        m_InputTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_InputPopup.PopupTitle);

        // None means no override was given, and the generic register label is used.
        if(m_InputButtonStringtype == GLEnum.ButtonStringType.None)
        {
            m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyRegRegister);
        }
        else
        {
            m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_InputButtonStringtype);
        }        

        
        // An empty name keeps whatever sprite the prefab already shows.
        if (!string.IsNullOrEmpty(m_IconSpriteName))
        {
            m_IconSprite.spriteName = m_IconSpriteName;
        }

        // A null DefaultValue becomes an empty field.
        m_InputInputComp.value = m_InputPopup.DefaultValue == null ? string.Empty : m_InputPopup.DefaultValue;
        m_InputInputComp.defaultText = string.Empty;
        m_InputInputComp.inputType = UIInput.InputType.Standard;
        // This caps typing only, so OnOKBtnClick still checks both bounds itself.
        m_InputInputComp.characterLimit = m_InputPopup.MaxCharCount;
    }

    //-------------------------------------------------------
    private void OnOKBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        string sendString = m_InputInputComp.value.Trim();

        // Both bounds are inclusive on the trimmed text. With min 2 and max 8, "ab" and "abcdefgh"
        // pass while "a" is rejected.
        if (sendString.Length < m_InputPopup.MinCharCount || sendString.Length > m_InputPopup.MaxCharCount)
        {
            string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidNickNameTitle);
            string message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage),
                GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleLordName), 
                m_InputPopup.MinCharCount, 
                m_InputPopup.MaxCharCount);

            GL.Inst.ShowAlertPopup(title, message);
            return;
        }

        // Unchanged text is ignored silently, with no alert, unless m_CanDefaultValuePass allows
        // it.
        if (!m_CanDefaultValuePass && sendString.Equals(m_InputPopup.DefaultValue))
        {
            return;
        }

        if (!string.IsNullOrEmpty(m_InputPopup.FilterText))
        {
            // The filter list is comma-separated, and empty entries such as the middle one in
            // "a,,b" are skipped.
            string[] filters = m_InputPopup.FilterText.Split(','); 
            foreach (string filter in filters)
            {
                if (!string.IsNullOrEmpty(filter))
                {
                    // The lowercased text is checked as well, so a lowercase filter "abc" also
                    // rejects "xABCx". A filter with capitals matches only the exact case.
                    if (sendString.Contains(filter) || sendString.ToLower().Contains(filter))
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputFilterTitle, GLEnum.MessageStringType.InvalidInputFilterMessage);
                        return;
                    }
                }
            }
        }
        
        m_InputPopup.OnInputBtnClick(true, sendString);
    }       

}
