/// <summary>
/// Language file text, decoded from the response bytes as UTF-8.
/// </summary>
public class LoadLocalLanguageCBData : CommonCBData {
    public string LangText;
}
