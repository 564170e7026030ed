/// <summary>
/// Outcome of IResourceManager.LoadResource.
/// </summary>
public interface ResCompResult
{
	bool IsSuccess { get; }
	string Error { get; }
}
