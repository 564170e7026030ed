/// <summary>
/// Bundles a sprite name, a scale and a line of text for showing one message with an image. Both
/// constructors set all three values, and every value can be replaced later through its property.
/// </summary>
public class SpriteMessageData
{
    //------------------------------------------------------------------------------
    // variable
    //------------------------------------------------------------------------------
    protected string m_SpriteName  = string.Empty;
    protected float m_SpriteScale  = 0;
    protected string m_MsgText = string.Empty;

    //------------------------------------------------------------------------------
    // property
    //------------------------------------------------------------------------------
    public string SpriteName { get { return m_SpriteName; } set { m_SpriteName = value; } }
    public float SpriteScale { get { return m_SpriteScale; } set { m_SpriteScale = value; } }
    public string MsgText { get { return m_MsgText; } set { m_MsgText = value; } }


    //------------------------------------------------------------------------------
    // constructor
    //------------------------------------------------------------------------------
    public SpriteMessageData(string spriteName, float spriteScale, string msgText)
    {
        m_SpriteName = spriteName;
        m_SpriteScale = spriteScale;
        m_MsgText = msgText;
    }

    public SpriteMessageData(string spriteName, float spriteScale, int msgValue)
    {
        m_SpriteName = spriteName;
        m_SpriteScale = spriteScale;
        // Stores the number already converted to text; MsgText holds only strings, so the number
        // can't be read back as an int.
        m_MsgText = msgValue.ToString();
    }

}
