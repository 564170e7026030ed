// Stand-in for NGUI's UIDragDropContainer: where dropped items go (reparentTarget, else itself).
using UnityEngine;

public class UIDragDropContainer : MonoBehaviour
{
	public Transform reparentTarget;

	protected virtual void Start()
	{
		if (reparentTarget == null)
		{
			reparentTarget = transform;
		}
	}
}
