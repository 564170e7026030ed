/// <summary>
/// Territory list reply with only ResCode; the territories go into the user info data.
/// </summary>
public class TerritoryListCBData : CommonCBData {
}
