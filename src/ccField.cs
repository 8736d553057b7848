/*
 * Colours the field material from the saved field choice, using FIELD_COLORS[0] when none is
 * saved.
 */
using UnityEngine;

/// <summary>
/// Field.
/// </summary>
public class ccField : MonoBehaviour {

	public static bool IsStarted;

	public Color32 Color;
	public MeshRenderer Renderer;

	public void Start() {
		// The static flag lets only the first Start in the process apply the saved colour.
		if (IsStarted) return;

		int index = ccCustomizer.GetSelected(ccCustomizationType.Field);

		if (index == -1) {
			index = 0;
		}

		Color32 color = ccCustomizer.FIELD_COLORS[index];

		SetColour(color);

		IsStarted = true;
	}

	public void SetColour(Color32 colour) {
		this.Color = colour;
		
		Renderer.sharedMaterial.color = this.Color;
	}

}
