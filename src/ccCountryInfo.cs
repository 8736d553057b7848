using System;
using System.Collections.Generic;

using I2.Loc;

/// <summary>
/// Fixed facts of the selectable teams: names, list position and language region.
/// </summary>
public static class ccCountryInfo
{
	#region  interface
	/// <summary>
	/// Every team in ccCountries order.
	/// </summary>
	public static readonly List<ccCountries> Countries = new List<ccCountries>((ccCountries[])Enum.GetValues(typeof(ccCountries)));

	public static int NumCountries { get { return Countries.Count; } }

	/// <summary>
	/// Plain English name, e.g. "Ivory Coast"; used in file names and Parse rows, and as the
	/// localization term of the translated name.
	/// </summary>
	public static string GetName(ccCountries country) { return country.ToString().Replace('_', ' '); }
	public static string GetName(int country) { return GetName((ccCountries)country); }

	public static string GetName_Translated(ccCountries country) { return LocalizationManager.GetTermTranslation(GetName(country)); }
	public static string GetName_Translated(int country) { return GetName_Translated((ccCountries)country); }

	public static int GetIndex(ccCountries country) { return (int)country; }

	public static ccRegions GetRegion(ccCountries country) { return _regions[(int)country]; }
	#endregion

	#region  protected
	static readonly ccRegions[] _regions = {
		ccRegions.African,		// Algeria
		ccRegions.Spanish,		// Argentina
		ccRegions.English,		// Australia
		ccRegions.Dutch,		// Belgium
		ccRegions.Portugese,	// Brazil
		ccRegions.African,		// Cameroon
		ccRegions.American,		// Canada
		ccRegions.Spanish,		// Chile
		ccRegions.English,		// China
		ccRegions.Spanish,		// Colombia
		ccRegions.Russian,		// Czech
		ccRegions.German,		// Denmark
		ccRegions.English,		// England
		ccRegions.English,		// Finland
		ccRegions.French,		// France
		ccRegions.German,		// Germany
		ccRegions.African,		// Ghana
		ccRegions.Italian,		// Greece
		ccRegions.English,		// India
		ccRegions.Italian,		// Italy
		ccRegions.African,		// Ivory Coast
		ccRegions.Japanese,		// Japan
		ccRegions.Dutch,		// Netherlands
		ccRegions.African,		// Nigeria
		ccRegions.German,		// Norway
		ccRegions.Portugese,	// Portugal
		ccRegions.Russian,		// Russia
		ccRegions.Russian,		// Slovakia
		ccRegions.African,		// South Africa
		ccRegions.Korean,		// South Korea
		ccRegions.Spanish,		// Spain
		ccRegions.German,		// Sweden
		ccRegions.German,		// Switzerland
		ccRegions.English,		// Turkey
		ccRegions.Russian,		// Ukraine
		ccRegions.Spanish,		// Uruguay
		ccRegions.American		// USA
	};
	#endregion
}
