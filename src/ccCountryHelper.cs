using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Persistent holder of every team's ccCountry, read at Awake from Resources/Countries.csv: a
/// header row of ccCountry field names, then one row per team in ccCountries order.
/// </summary>
public class ccCountryHelper : MonoBehaviour
{
	#region  interface
	/// <summary>
	/// Null until the first instance's Awake has run; later duplicates destroy themselves.
	/// </summary>
	public static ccCountryHelper Instance { get { return _instance; } }

	public void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		load();
	}

	public ccCountry GetCountry(int index) { return _countries[index]; }
	public ccCountry GetCountry(ccCountries country) { return _countries[(int)country]; }

	/// <summary>
	/// Indexes of every team but the player's own.
	/// </summary>
	public List<int> GetCountries(int teamIndex)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < _countries.Count; i++)
			if (i != teamIndex) list.Add(i);
		return list;
	}

	/// <summary>
	/// Indexes of the teams of one difficulty, the player's own left out.
	/// </summary>
	public List<int> GetCountries(ccDifficulty difficulty, int teamIndex)
	{
		List<int> list = GetCountries(teamIndex);
		list.RemoveAll(i => _countries[i].Difficulty != difficulty);
		return list;
	}

	public Sprite GetKit(ccCountries country, bool isAway)
	{
		ccCountry c = GetCountry(country);
		return isAway ? c.KitSpriteAway : c.KitSpriteHome;
	}
	#endregion

	#region  protected
	const string DATA_FILE = "Countries";
	static ccCountryHelper _instance;
	List<ccCountry> _countries;

	void load()
	{
		string[] lines = Resources.Load<TextAsset>(DATA_FILE).text.Split('\n');
		string[] columns = lines[0].Trim().Split(',');
		_countries = new List<ccCountry>();
		for (int i = 1; i < lines.Length; i++)
		{
			string[] values = lines[i].Trim().Split(',');
			if (values.Length < columns.Length) continue;

			ccCountry country = new ccCountry();
			for (int j = 0; j < columns.Length; j++)
			{
				FieldInfo field = typeof(ccCountry).GetField(columns[j]);
				field.SetValue(country, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, values[j])
					: Convert.ChangeType(values[j], field.FieldType, CultureInfo.InvariantCulture));
			}
			// Kit art is not shipped: blank placeholders.
			country.KitSpriteHome = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
			country.KitSpriteAway = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
			_countries.Add(country);
		}
	}
	#endregion
}
