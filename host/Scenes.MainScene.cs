// The main menu table: the alternate layout (nickname, coins, flag, portrait) and the triclops on
// the wheel (bodies with kits).
using UnityEngine;

public static partial class Scenes
{
	private static void MainScene(GameObject root, ccScene scene)
	{
		var main = (ccMainScene)scene;
		main.IsAlternate = true;
		main.Flag = Flag(root, "Flag");
		main.TriclopsWidget = TriclopsView(root, "Triclops");
		main.Triclops = new ccTriclopsDumb[3];
		for (int i = 0; i < main.Triclops.Length; i++)
			main.Triclops[i] = Child(root, "Wheel" + i, typeof(Rigidbody2D), typeof(ccTriclopsMatchKit), typeof(ccTriclopsDumb)).GetComponent<ccTriclopsDumb>();
	}
}
