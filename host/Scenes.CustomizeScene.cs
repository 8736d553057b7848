// The customize table: the stadium (two rows of seats, eight crowd sprites) and its widget with one
// colour item per stadium colour, shared by the base and tint radio groups; the coin counter and store.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	private static void CustomizeScene(GameObject root, ccScene scene)
	{
		var stadium = Child<ccStadium>(root, "Stadium");
		stadium.Rows = new[] { Child<ccStadiumRow>(stadium.gameObject, "Row1"), Child<ccStadiumRow>(stadium.gameObject, "Row2") };
		stadium.CrowdSprites = Enumerable.Range(0, 8).Select(i => new Sprite()).ToArray();
		var widget = Child<ccCustomizeStadiumWidget>(root, "StadiumWidget");
		widget.Stadium = stadium;
		var items = new ccRadioButton[ccCustomizer.STADIUM_COLORS.Length];
		for (int i = 0; i < items.Length; i++)
		{
			var item = Child(widget.gameObject, "Colour" + i, typeof(ccCustomizeColourItem), typeof(ccRadioButton));
			item.GetComponent<ccCustomizeColourItem>().ColorType = i;
			items[i] = item.GetComponent<ccRadioButton>();
		}
		widget.RadioButtonGroups = new[] { Child<ccRadioButtonGroup>(widget.gameObject, "BaseGroup"), Child<ccRadioButtonGroup>(widget.gameObject, "TintGroup") };
		foreach (var group in widget.RadioButtonGroups)
		{
			group.Buttons = items;
			group.InitialButton = items[0];
		}
		((ccCustomizeScene)scene).CustomizeWidgets = new ccCustomizeItemWidget[] { widget };
		CoinStore(root);
	}
}
