/// <summary>
/// One cross-promotion ad of ICrossShockManager.GetAdList. Nothing in the game reads its members.
/// </summary>
public class CrossShockAdItem
{
}
