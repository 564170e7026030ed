// Stand-in for NGUI's BetterList<T>.
using System.Collections.Generic;

public class BetterList<T>
{
	private List<T> m_Items = new List<T>();

	public int size
	{
		get { return m_Items.Count; }
	}

	public T this[int i]
	{
		get { return m_Items[i]; }
	}

	public void Add(T item)
	{
		m_Items.Add(item);
	}

	public bool Contains(T item)
	{
		return m_Items.Contains(item);
	}

	public T[] ToArray()
	{
		return m_Items.ToArray();
	}
}
