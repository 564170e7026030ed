/// <summary>
/// Server description text decoded as UTF-8; XML parsing is left to the caller.
/// </summary>
public class LoadServerDescCBData : CommonCBData {
    public string XMLString;
}
