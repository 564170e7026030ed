/// <summary>
/// Reply to a guild bankruptcy, with its BankruptcyResCode.
/// </summary>
public class GuildBankruptcyCBData : CommonCBData {
    public int BankruptcyResCode;
}
