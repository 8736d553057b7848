/*
 * Colors and populates a stadium's rows of seats and crowd. Colors come from the saved stadium
 * customization code or from explicit indexes into ccCustomizer.STADIUM_COLORS. Every setter ends
 * in RefreshColors, which tints rows alternately and reassigns random crowd sprites. TriggerCheer
 * passes the cheer on to each row.
 */
using UnityEngine;

public class ccStadium : MonoBehaviour
{
	public bool IsCrowdEnabled = true;

	public bool IsTintEnabled;

	public Sprite[] CrowdSprites;

	public ccStadiumRow[] Rows;

	public Color BaseColor = Color.white;
	public Color TintColor = Color.white;

	public void Start()
	{
		LoadCustomColors();
	}

	public void RefreshColors()
	{
		int numRows = Rows.Length;

		for(int i = 0; i < numRows; i++)
		{
			if(IsTintEnabled)
			{
				// Even rows (0, 2, ...) get TintColor and odd rows get BaseColor; with tinting
				// off, rows keep their current tint.
				Rows[i].SetTint( (i%2 != 0) ? BaseColor : TintColor);
			}

			Rows[i].IsCrowdEnabled = IsCrowdEnabled;
			Rows[i].SetCrowdSprites(this);
		}
	}

	public void TriggerCheer()
	{
		int numRows = Rows.Length;

		for(int i = 0; i < numRows; i++)
		{
			Rows[i].TriggerCheer();
		}
	}

	public void SetCustomColors(int code)
	{
		Color[] colors = GetCustomColors(code);

		BaseColor = colors[0];
		TintColor = colors[1];

		RefreshColors();
	}

	public void SetCustomColors(int baseType, int tintType)
	{
		BaseColor = ccCustomizer.STADIUM_COLORS[baseType];
		TintColor = ccCustomizer.STADIUM_COLORS[tintType];

		RefreshColors();
	}

	public void LoadCustomColors()
	{
		Color[] colors = GetCustomColors();

		if(colors != null)
		{
			BaseColor = colors[0];
			TintColor = colors[1];
		}

		RefreshColors();
	}

	public Color[] GetCustomColors()
	{
		int selectedStadium = ccCustomizer.GetSelected(ccCustomizationType.Stadium);

		// -1 means no stadium is selected, so LoadCustomColors keeps the current colors.
		if(selectedStadium == -1)
			return null;

		return GetCustomColors(selectedStadium);  
	}

	public Sprite GetRandomCrowdSprite(ccCrowdDensity density)
	{
		// Random.Range with ints excludes the upper bound, so Dense picks sprites 0-4 and any
		// other density picks 4-7; CrowdSprites needs at least 8 entries.
		int lower = (density == ccCrowdDensity.Dense) ? 0 : 4;
		int upper = (density == ccCrowdDensity.Dense) ? 5 : 8;

		int i = UnityEngine.Random.Range(lower, upper);

		return CrowdSprites[i]; 
	}

	// utilities 

	public static int GetCustomColorsCode(int baseColor, int tintColor)
	{
		// Packs two palette indexes as tint*100+base: base 3 and tint 7 give 703. Each index must
		// be under 100 to decode back.
		return (tintColor*100) + baseColor;
	}

	public static int[] GetCustomColorIndexes(int data)
	{
		int[] result = new int[2];
		
		// Reverses GetCustomColorsCode: 703 gives base 3 (703 % 100) and tint 7 ((703 - 3) / 100).
		result[0] = data % 100;
		result[1] = ((data - result[0])/100);

		return result;
	}

	public static Color[] GetCustomColors(int data)
	{
		int[] indexes = GetCustomColorIndexes(data);
		
		int baseIndex = indexes[0];
		int tintIndex = indexes[1];
		
		Color[] colors = new Color[2];
		colors[0] = ccCustomizer.STADIUM_COLORS[baseIndex];
		colors[1] = ccCustomizer.STADIUM_COLORS[tintIndex];

		return colors;
	}
}
