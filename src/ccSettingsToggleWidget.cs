/*
 * A two-state toggle that shows either its On or its Off object and raises `StateChanged` when the
 * value changes.
 */
using UnityEngine;
using System;

public class ccSettingsToggleWidget : MonoBehaviour
{
	public GameObject On;
	public GameObject Off;

	public event Action<ccSettingsToggleWidget> StateChanged;

	public bool IsOn
	{
		get { return _isOn; }
		
		set
		{
			// Assigning the current value does nothing, so listeners hear only real changes.
			if (_isOn != value)
			{
				_isOn = value;
				refresh();
			
				StateChanged.Raise(this);
			}}
	}
	
	private bool		_isOn;
	
	public void Start()
	{
		// Syncs the visible objects with the initial state.
		refresh();
	}
	
	public void HandleOn()
	{
		IsOn = true;
	}
	
	public void HandleOff()
	{
		IsOn = false;
	}

	private void refresh()
	{
		ccUtils.SetVisibility(On, _isOn);
		ccUtils.SetVisibility(Off, !_isOn);
	}
}
