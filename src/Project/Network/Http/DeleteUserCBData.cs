/// <summary>
/// Reply to deleting the user; it adds no fields to CommonCBData.
/// </summary>
public class DeleteUserCBData : CommonCBData {
}
