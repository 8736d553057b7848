/*
 * Forwards each drag delta this object receives to Dragged listeners.
 */
using UnityEngine;
using System;

public class ccScrollButton : MonoBehaviour
{
	public event Action<Vector2> Dragged;
	
	public void OnDrag(Vector2 d)
	{
		Dragged.Raise(d);
	}
}
