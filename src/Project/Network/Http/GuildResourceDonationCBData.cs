/// <summary>
/// Reply to donating resources to a guild, with its DonationResCode.
/// </summary>
public class GuildResourceDonationCBData : CommonCBData {
    public int DonationResCode;
}
