/*
 * Groups radio buttons so that one is selected at a time. A press first asks PreSelectionChanged
 * listeners, who may cancel it; otherwise the group recolours the old and new buttons and raises
 * SelectionChanged.
 */
using UnityEngine;
using System;

public class ccRadioButtonGroup : MonoBehaviour
{
	public ccRadioButton[] Buttons;
	public ccRadioButton InitialButton;
	public ccRadioButton SelectedButton;
	public Action<ccRadioButtonGroupPreviewArgs> PreSelectionChanged;
	public Action<ccRadioButton> SelectionChanged;

	// Use this for initialization
	public void Start ()
	{
		// Falls back to every ccRadioButton under this object when none are assigned.
		if(Buttons == null || Buttons.Length < 1)
			Buttons = GetComponentsInChildren<ccRadioButton>();

		int len = Buttons.Length;
		for(int i = 0; i < len; i++)
		{
			Buttons[i].Pressed += (button) =>
			{
					var args = new ccRadioButtonGroupPreviewArgs();
					PreSelectionChanged.Raise(args);

					if(!args.IsCancelled)
						select(button);
			};
		}
		
		// With no InitialButton set, the first button starts selected.
		if(InitialButton == null) InitialButton = Buttons[0];
		select(InitialButton);
	}
	
	void select(ccRadioButton button)
	{
		// Pressing the already selected button raises no SelectionChanged.
		if(SelectedButton == button) return;
		if(SelectedButton != null)
		{
			SelectedButton.IsSelected = false;
			SelectedButton.Refresh();
		}
		
		button.IsSelected = true;
		button.Refresh();
		SelectedButton = button;
		
		SelectionChanged.Raise(button);
	}
}

/// <summary>
/// Passed to PreSelectionChanged; a listener that calls CancelSelect stops the pending selection.
/// </summary>
public class ccRadioButtonGroupPreviewArgs
{
	public bool IsCancelled { get; private set; }

	public void CancelSelect() { IsCancelled = true; }
}
