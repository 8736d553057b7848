using UnityEngine;
using System;

public class ccRadioButton : MonoBehaviour
{
	public UIButton Button;
	public bool IsSelected;
	public Color SelectedColor;
	public Color UnSelectedColor;
	public Action<ccRadioButton> Pressed;

	// Use this for initialization; in Awake, so a group's Start finds the button ready
	public void Awake ()
	{
		if(Button == null)
			Button = GetComponent<UIButton>();
		
		// The handler is added only when no click handler was set in the inspector, so both never
		// fire together.
		if(Button.onClick.Count < 1)
			Button.onClick.Add(new EventDelegate(this, "HandlePress"));
	}

	public void HandlePress()
	{
		Pressed.Raise(this);
	}

	public void Refresh()
	{
		// Colour is refreshed only through Refresh, so changing IsSelected directly shows no
		// change until Refresh is called.
		Button.defaultColor = IsSelected ? SelectedColor : UnSelectedColor;
		Button.UpdateColor(true);
	}
}
