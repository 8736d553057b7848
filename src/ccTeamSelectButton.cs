/*
 * Carousel team button: setting Country updates its flag and an upper-cased translated name label,
 * and press and drag input is raised again as events.
 */
using System;
using UnityEngine;

public class ccTeamSelectButton : MonoBehaviour
{
	private ccFlag _flag;

	private UILabel _name;

	public ccCountries Country
	{
		get { return _flag.Country; }
		set 
		{ 
			_flag.Country = value;
			_name.text = ccCountryInfo.GetName_Translated(value).ToUpper();
		}
	}

	public event Action<ccTeamSelectButton> Selected;
	public event Action<Vector2> Drag;
	public event Action DragEnd;
	
	public void Awake()
	{
		// Both references are found in Awake, so Country must not be set before Awake, because the
		// setter writes through both.
		_flag = GetComponent<ccFlag>();
		_name = GetComponentInChildren<UILabel>();
	}

	public void HandlePressed()
	{
		if(Selected != null)
			Selected(this);
	}

	public void OnDrag(Vector2 d)
	{
		if(Drag != null)
		{  
			Drag(d);
		}
	}
	
	public void OnDragEnd()
	{
		if(DragEnd != null)
		{ 
			DragEnd(); 
		}
	}
}
