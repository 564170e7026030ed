// Stand-in for NGUI's UICamera.MouseOrTouch (top-level as the game names it): the touch being handled.
using UnityEngine;

public class MouseOrTouch
{
	public Vector2 pos;
	public Vector2 delta;
	public GameObject current;
	public GameObject pressed;
	public GameObject dragged;
	public GameObject last;
}
