// The home screen table: the flag, the triclops info panel (five stats, three metrics, portrait)
// and the selector of the three triclops (portraits and energy bars).
using UnityEngine;

public static partial class Scenes
{
	private static void HomeScene(GameObject root, ccScene scene)
	{
		((ccHomeScene)scene).Flag = Flag(root, "Flag");
		var info = Child<ccTriclopsInfoWidget>(root, "Info");
		info.Stats = new ccTriclopsStatsWidget[5];
		for (int i = 0; i < info.Stats.Length; i++) info.Stats[i] = Child<ccTriclopsStatsWidget>(info.gameObject, "Stat" + i);
		info.Metrics = new ccTriclopsMetricsWidget[3];
		for (int i = 0; i < info.Metrics.Length; i++) info.Metrics[i] = Child<ccTriclopsMetricsWidget>(info.gameObject, "Metric" + i);
		info.TriclopsView = TriclopsView(info.gameObject, "Triclops");
		var selector = Child<ccTriclopsSelectorWidget>(root, "Selector");
		selector.TriclopsViews = new ccTriclopsViewWidget[ccProfile.NUM_TRICLOPS];
		selector.TriclopsEnergy = new ccProgressBar[ccProfile.NUM_TRICLOPS];
		for (int i = 0; i < ccProfile.NUM_TRICLOPS; i++)
		{
			selector.TriclopsViews[i] = TriclopsView(selector.gameObject, "Triclops" + (i + 1));
			selector.TriclopsEnergy[i] = Child<ccProgressBar>(selector.gameObject, "Energy" + (i + 1));
		}
	}
}
