/// <summary>
/// Village abandon reply; KingdomVilAbandon applies land updates only when AbandonResCode is 0.
/// </summary>
public class KingdomVilAbandonCBData : CommonCBData {
    public int AbandonResCode;
}
