/// <summary>
/// A row that RecyclerView reuses: when the row scrolls to another entry, UpdateItemUI binds it to
/// that entry's data and redraws it.
/// </summary>
public interface IRecyclerView
{
	void UpdateItemUI<T>(T itemData);
}
