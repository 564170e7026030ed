/*
 * Fills one icon-and-text row from m_SpriteMessageData, which must be assigned before Start runs.
 * It finds the icon sprite and value label by child path, then sets the sprite name and text.
 */
using UnityEngine;


public class SpriteMsgUI : MonoBehaviour {

    public      SpriteMessageData       m_SpriteMessageData;

    private     GameObject              m_IconSpriteObj;
    private     GameObject              m_ValueLabelObj;

    private     UISprite                m_IconSprite;
    private     UILabel                 m_ValueLabel;

    private void Start() {

        FindGameObjects();
        SetUIData();
    }

    private void FindGameObjects() {

        m_IconSpriteObj             =   this.transform.Find("IconSprite").gameObject;
        m_ValueLabelObj             =   this.transform.Find("LabelOffset/ValueLabel").gameObject;

        m_IconSprite                =   m_IconSpriteObj.GetComponent<UISprite>();
        m_ValueLabel                =   m_ValueLabelObj.GetComponent<UILabel>();
    }

    private void SetUIData() {

        m_IconSprite.spriteName     =   m_SpriteMessageData.SpriteName;
        // Resets the sprite to its natural pixel size for the new sprite name. The uniform
        // SpriteScale applied to the icon's transform below then scales it from that size.
        m_IconSprite.MakePixelPerfect();
        m_ValueLabel.text           =   m_SpriteMessageData.MsgText;

        m_IconSpriteObj.transform.localScale = new Vector2(m_SpriteMessageData.SpriteScale, m_SpriteMessageData.SpriteScale);
    }
}
