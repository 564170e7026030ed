/*
 * Builds one horizontal row of NGUI labels and icon sprites from a mixed argument list, placing
 * each piece right after the previous one and then shifting the whole object to honour m_Align.
 * Awake clones a shared template holding one sprite child and one label child, hides it, and saves
 * the starting local position. SetData needs Awake to have run: it destroys the previous pieces,
 * clones a template child per argument through AddString or AddImage, each of which advances the
 * running width, and finally offsets x from the saved position.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconTextUI : MonoBehaviour
{
    public float m_DefSpace = 3f;
    /// <summary>
    /// Scale given to every label clone, and to icons too while m_IconDefSize is zero; its x also
    /// multiplies each piece's advance.
    /// </summary>
    public Vector2 m_DefSize = Vector2.one;
    public Vector2 m_IconDefSize = Vector2.zero;
    public int m_FontSize = 16;
    public Color32 m_FontColor = new Color32(255, 255, 255, 255);
    public Color32 m_FontEffectColor = new Color32(255, 255, 255, 255);
    public UILabel.Effect m_FontEffect = UILabel.Effect.None;
    public Align m_Align = Align.Left;
    public enum Align
    {
        Left,
        Center,
        Right,
    }

    const string ICON_SPRITE = "IconSprite";
    const string TEXT_LABEL = "TextLabel";

    /// <summary>
    /// Running x offset, in this object's local units, where the next piece starts; after SetData
    /// it is the full row width used for alignment.
    /// </summary>
    float m_TotalWidth = 0f;

    GameObject m_IconSpriteSrcObj = null;
    GameObject m_TextLabelSrcObj = null;
    List<GameObject> m_DataObj = null;

    /// <summary>
    /// Captured once in Awake; every alignment starts from it, so repeated SetData calls do not
    /// pile up shifts.
    /// </summary>
    private Vector3 m_CurrectPosition;

    // Use this for initialization
    public void Awake()
    {
        m_TotalWidth = 0f;
        m_DataObj = new List<GameObject>();

        GameObject src = GL.Inst.LoadCommonIconTextUI(gameObject);
        src.name = "IconTextUI";
        m_IconSpriteSrcObj = src.transform.Find(ICON_SPRITE).gameObject;
        m_TextLabelSrcObj = src.transform.Find(TEXT_LABEL).gameObject;
        src.SetActive(false);

        m_CurrectPosition = gameObject.transform.localPosition;
    }

    public void SetData(params object[] args)
    {
        m_TotalWidth = 0f;
        foreach (GameObject obj in m_DataObj)
        {
            Destroy(obj);
        }
        m_DataObj.Clear();

        // Arguments of any other type, including null, match no branch and add nothing.
        foreach (var data in args)
        {
            if (data is string)
            {
                AddString((string)data);
            }
            else if (data is GLEnum.ButtonStringType)
            {
                AddString((GLEnum.ButtonStringType)data);
            }
            else if (data is GLEnum.PopupIconType)
            {
                AddImage((GLEnum.PopupIconType)data);
            }
        }

        if (Align.Left == m_Align)
        {
            gameObject.transform.localPosition = m_CurrectPosition;
        }
        else if (Align.Center == m_Align)
        {
            gameObject.transform.localPosition = m_CurrectPosition;
            Vector3 newPos = gameObject.transform.localPosition;
            // Centre shifts left by half the scaled row width, e.g. width 100, localScale.x 0.5
            // and saved x 10 give 10 - 100*0.5*0.5 = -15.
            newPos.x = m_CurrectPosition.x - m_TotalWidth * 0.5f * gameObject.transform.localScale.x;

            gameObject.transform.localPosition = newPos;
        }
        else if (Align.Right == m_Align)
        {
            gameObject.transform.localPosition = m_CurrectPosition;
            Vector3 newPos = gameObject.transform.localPosition;
            // Right alignment shifts by the full scaled width so the row ends at the saved
            // position.
            newPos.x = m_CurrectPosition.x - m_TotalWidth * gameObject.transform.localScale.x;

            gameObject.transform.localPosition = newPos;
        }
    }

    private void AddString(GLEnum.ButtonStringType text)
    {
        AddString(GL.Inst.LocalStringMgr.GetButtonString(text));
    }

    private void AddString(string text)
    {
        GameObject obj = (GameObject)Instantiate(m_TextLabelSrcObj);

        obj.transform.parent = this.transform;
        obj.transform.localPosition = new Vector2(m_TotalWidth, -1);
        obj.transform.localScale = m_DefSize;
        obj.name = TEXT_LABEL;

        UILabel label = obj.GetComponent<UILabel>();

        label.text = text;
        label.fontSize = m_FontSize;
        label.color = m_FontColor;
        label.effectColor = m_FontEffectColor;
        label.effectStyle = m_FontEffect;

        // Advance is scaled label width plus the gap, e.g. label width 40, m_DefSpace 3 and
        // m_DefSize.x 1 give 43.
        m_TotalWidth += (label.width + m_DefSpace) * m_DefSize.x;

        m_DataObj.Add(obj);
    }

    private void AddImage(GLEnum.PopupIconType icon)
    {
        Vector2 size = m_IconDefSize == Vector2.zero ? m_DefSize : m_IconDefSize;

        GameObject newImage = (GameObject)Instantiate(m_IconSpriteSrcObj);

        newImage.transform.parent = this.transform;
        newImage.transform.localPosition = new Vector2(m_TotalWidth, 0);
        newImage.transform.localScale = size;
        newImage.name = ICON_SPRITE;

        UISprite sprite = newImage.GetComponent<UISprite>();
        sprite.spriteName = SNConst.GetPopupIconSpriteName(icon);
        // Width is read only after the sprite name and GL.Inst.FixedSpriteRatio have been applied,
        // so the advance uses the width they leave.
        GL.Inst.FixedSpriteRatio(sprite);

        m_TotalWidth += (sprite.width + m_DefSpace) * size.x;

        m_DataObj.Add(newImage);
    }
}
