/// <summary>
/// Reply to deleting a hero item, with its DeleteResCode.
/// </summary>
public class HeroItemDeleteCBData : CommonCBData {
    public int DeleteResCode;
}
