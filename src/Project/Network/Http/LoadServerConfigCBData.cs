/// <summary>
/// The language support data and description URL read from the server config JSON.
/// </summary>
public class LoadServerConfigCBData : CommonCBData {
    public SupportLangData SupportLangData;
    public string ServerDescUrl;
}
