using UnityEngine;

/// <summary>
/// One colour choice of the stadium widget. A selected item shows its marker, tinted with the
/// colour of the slot it fills.
/// </summary>
public class ccCustomizeColourItem : MonoBehaviour
{
	public int ColorType;
	public UIWidget Marker;

	private bool _isSelected;

	public bool IsSelected
	{
		get { return _isSelected; }
		set
		{
			_isSelected = value;
			ccUtils.SetVisibility(Marker, value);
		}
	}

	public Color Color
	{
		get { return Marker.color; }
		set { Marker.color = value; }
	}
}
