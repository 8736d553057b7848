/*
 * Fills a player info panel from a ccTriclopsData. Stat slots 0–2 take speed, power and strength
 * as base plus extra; slot 3 and the energy bar take energy; slot 4 takes total XP. The metrics
 * show matches played, matches won and goals scored.
 */
using UnityEngine;

public class ccTriclopsInfoWidget : MonoBehaviour {

	public UILabel TriclopsNameLabel;
	public ccCountries Country;
	public ccTriclopsStatsWidget[] Stats;
	public ccTriclopsMetricsWidget[] Metrics;
	public ccProgressBar EnergyBar;
	public ccTriclopsViewWidget TriclopsView;
	public UILabel RestFlagLabel;

	private Vector3 _restFlagScale = new Vector3(0.01f, 0.01f, 1f);

	public void Start() {
	}

	public void Set(ccTriclopsData data) {
		TriclopsView.Set(data, Country);
		Stats[0].BaseValue = data.BaseSpeed; Stats[1].BaseValue = data.BasePower;
		Stats[2].BaseValue = data.BaseStrenght; 

		Stats[0].ExtraValue = data.ExtraSpeed; Stats[1].ExtraValue = data.ExtraPower;
		Stats[2].ExtraValue = data.ExtraStrenght;

		Stats[3].BaseValue = data.Energy;
		EnergyBar.BaseValue = data.Energy;
		Stats[4].BaseValue = data.TotalXpEarned;
		Metrics[0].Value = data.NumMatchesPlayed;
		Metrics[1].Value = data.NumMatchesWon; 
		Metrics[2].Value = data.NumGoalsScored;

		TriclopsNameLabel.text = data.Name.ToUpper();

		// Shows the rest flag at its small scale when energy is under 30, and collapses it to zero
		// scale otherwise.
		bool isTired = data.Energy < ccTriclopsData.TIRED_THRESHOLD;
		RestFlagLabel.transform.localScale = isTired ? _restFlagScale : Vector3.zero;

	}
}
