/*
 * Lays out an optional icon and a text label side by side according to m_Align. Awake finds the
 * two children and applies the public fields at once so that widths are known. A caller who
 * changes the fields later must call UpdateUIData, which sets the content first and then positions
 * both parts from the resulting widths.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/Common/PopupCommonIconTextUI")]
public class PopupCommonIconTextUI : MonoBehaviour
{
    /// <summary>
    /// None is the default; it leaves positions as they are and logs a warning.
    /// </summary>
    public enum Align
    {
        None,
        Left,
        Center,
        Right
    }

    public Align m_Align = Align.None;
    public UIAtlas m_UIAtlas = null;
    public string m_IconName = null;
    public string m_Text = null;
    public float m_IconScale = 1f;
    public float m_TextScale = 1f;
    public Color m_TextColor = Color.white;

    private GameObject m_IconSpriteObj = null;
    private GameObject m_TextLabelObj = null;

    private UISprite m_IconSprite = null;
    private UILabel m_TextLabel = null;

    private void Awake()
    {
        FindGameObject();
        UpdateUIData(); // 크기 Align지정을 위해 Awake에서 UI셋팅
    }

    // Public
    public void UpdateUIData()
    {
        SetUIData();
        SetUIPos();
    }

    // Private
    private void FindGameObject()
    {
        m_IconSpriteObj = transform.Find("IconSprite").gameObject;
        m_TextLabelObj = transform.Find("TextLabel").gameObject;

        m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
        m_TextLabel = m_TextLabelObj.GetComponent<UILabel>();
    }

    private void SetUIData()
    {
        if (m_UIAtlas != null) 
        {
            m_IconSprite.atlas = m_UIAtlas;
        }

        // A null or empty icon name hides the icon, and SetUIPos then counts its width as zero.
        if (string.IsNullOrEmpty(m_IconName) == false)
        {
            m_IconSpriteObj.SetActive(true);
            m_IconSprite.spriteName = m_IconName;
            m_IconSpriteObj.transform.localScale = new Vector2(m_IconScale, m_IconScale);
        }
        else 
        {
            m_IconSpriteObj.SetActive(false);
        }

        m_TextLabel.text = m_Text;
        m_TextLabel.color = m_TextColor;
        m_TextLabelObj.transform.localScale = new Vector2(m_TextScale, m_TextScale);
    }

    private void SetUIPos() 
    {
        // Widths are multiplied by the same factors applied to localScale. Example: icon 30 at
        // scale 1 and text 60 give an interval of 10 and a total of 100.
        int IconWidth = m_IconSpriteObj.activeSelf ? (int)(m_IconSprite.width * m_IconScale) : 0;
        int TextWidth = (int)(m_TextLabel.printedSize.x * m_TextScale);
        int IconLabelInterval = IconWidth / 3;
        int TotalWidth = IconWidth + IconLabelInterval + TextWidth;
        
        switch (m_Align) 
        {
            case Align.Left: 
                {
                    Vector2 labelPos = m_TextLabelObj.transform.localPosition;
                    // Left moves only the label: an icon width of 30 puts the label at x 45, and
                    // the icon keeps its position.
                    labelPos.x = IconWidth + (IconWidth / 2);
                    m_TextLabelObj.transform.localPosition = labelPos;
                    break;
                }
            case Align.Center: 
                {
                    // With a total of 100, the icon goes to x -50 and the label to 50 - 60 = -10.
                    int halfTotalWidth = TotalWidth / 2;

                    // Icon
                    Vector2 iconPos = m_IconSpriteObj.transform.localPosition;
                    iconPos.x = -halfTotalWidth;
                    m_IconSpriteObj.transform.localPosition = iconPos;

                    // Label
                    Vector2 labelPos = m_TextLabelObj.transform.localPosition;
                    labelPos.x = halfTotalWidth - TextWidth;
                    m_TextLabelObj.transform.localPosition = labelPos;
                    break;
                }
            case Align.Right: 
                {
                    // Icon
                    Vector2 iconPos = m_IconSpriteObj.transform.localPosition;
                    // With a total of 100 and text 60, the icon goes to x -100 and the label to
                    // -60.
                    iconPos.x = -TotalWidth;
                    m_IconSpriteObj.transform.localPosition = iconPos;

                    // Label
                    Vector2 labelPos = m_TextLabelObj.transform.localPosition;
                    labelPos.x = -TextWidth;
                    m_TextLabelObj.transform.localPosition = labelPos;
                    break;
                }
            default: 
                {
                    GL.Inst.DebugLogWarning("PopupCommonIconTextUI::SetUIPos UnSetting Align!!!");
                    break;
                }
        }
    }
}
