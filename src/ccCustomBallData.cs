using UnityEngine;

/// <summary>
/// One ball of the customizer's table: its name, its two colours and its unlock cost in coins.
/// </summary>
public class ccCustomBallData
{
	public string Name;
	public Color32 BaseColor;
	public Color32 OverlayColor;
	public int Cost;
}
