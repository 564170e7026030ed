/// <summary>
/// Reply to the chat config request; it adds no fields to CommonCBData.
/// </summary>
public class ChatConfigDataCBData : CommonCBData {
}
