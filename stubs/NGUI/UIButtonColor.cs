// Stand-in for NGUI's UIButtonColor: keeps the colour a button returns to.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public Color defaultColor = Color.white;
}
