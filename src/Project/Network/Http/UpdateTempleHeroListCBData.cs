/// <summary>
/// Temple hero list update reply: UpdateListResCode plus the UpdateType it carries.
/// </summary>
public class UpdateTempleHeroListCBData : CommonCBData {
    public int UpdateListResCode;
    public GLEnum.TempleUpdateType UpdateType;
}
