/*
 * Shows the first NumStars entries of StarObjects at VisibleScale and hides the rest by scaling
 * them to zero.
 */
using UnityEngine;

public class ccStars : MonoBehaviour
{
	public UnityEngine.GameObject[] StarObjects;
	public Vector3 VisibleScale;

	public int _numStars;
	private int _maxStars;

	public int NumStars
	{
		get { return _numStars; }
		set 
		{ 
			_numStars = value; 
			// _maxStars is set in Awake, so a value assigned before Awake clamps to 0.
			_numStars = Mathf.Clamp(value, 0, _maxStars);
			refresh();
		}
	}

	public void Awake()
	{
		_maxStars = StarObjects.Length;
	}

	public void Start()
	{
		refresh();
	}

	private void refresh()
	{
		for(int i = 0; i < _maxStars; i++)
		{
			StarObjects[i].transform.localScale = (i < _numStars) ? VisibleScale : Vector3.zero;
		}
	}
}
