// Stand-in for NGUI's UIDragDropRoot: dragged items are lifted under the enabled root.
using UnityEngine;

public class UIDragDropRoot : MonoBehaviour
{
	public static Transform root;

	void OnEnable()
	{
		root = transform;
	}

	void OnDisable()
	{
		if (root == transform)
		{
			root = null;
		}
	}
}
