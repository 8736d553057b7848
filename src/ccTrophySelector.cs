/*
 * Shows one trophy model for a final placing. Awake hides every champion and runner-up trophy,
 * then SetTrophy turns on the one matching the division and rank.
 */
using UnityEngine;

public class ccTrophySelector : MonoBehaviour
{
    public GameObject[] ChampionTrophies;

    public GameObject[] RunnerupTrophies_Div1;
    public GameObject[] RunnerupTrophies_Div2;
    public GameObject[] RunnerupTrophies_Div3;

	public void Awake()
	{
		ccUtils.SetVisibility(ChampionTrophies[0], false);
		ccUtils.SetVisibility(ChampionTrophies[1], false);
		ccUtils.SetVisibility(ChampionTrophies[2], false);

		ccUtils.SetVisibility(RunnerupTrophies_Div1[0], false);
		ccUtils.SetVisibility(RunnerupTrophies_Div1[1], false);

		ccUtils.SetVisibility(RunnerupTrophies_Div2[0], false);
		ccUtils.SetVisibility(RunnerupTrophies_Div2[1], false);

		ccUtils.SetVisibility(RunnerupTrophies_Div3[0], false);
		ccUtils.SetVisibility(RunnerupTrophies_Div3[1], false);
	}

    public void SetTrophy(int div, int rank)
    {
		// Rank 1 shows ChampionTrophies[div - 1]; a div outside 1 to 3 hides all three.
		if(rank == 1)
		{
			ccUtils.SetVisibility(ChampionTrophies[0], div==1);
			ccUtils.SetVisibility(ChampionTrophies[1], div==2);
			ccUtils.SetVisibility(ChampionTrophies[2], div==3);
		}
		else
		{
			GameObject[] which = null;

			// Unknown divisions fall back to the division 1 set. Rank 2 shows index 0 and rank 3
			// shows index 1; for example, div 2 with rank 3 shows RunnerupTrophies_Div2[1].
			switch(div)
			{
				default:
					which = RunnerupTrophies_Div1;
					break;
				case 2:
					which = RunnerupTrophies_Div2;
					break;
				case 3:
					which = RunnerupTrophies_Div3;
					break;
			}

			ccUtils.SetVisibility(which[0], rank==2);
			ccUtils.SetVisibility(which[1], rank==3);

			// Every trophy in the chosen set needs a ccRays child; its transform is refreshed even
			// when that trophy is hidden.
			for (int i = 0; i < which.Length; i++) 
			{
				which[i].GetComponentInChildren<ccRays>().RefreshTransform();
			}

		}
    }
}
