/// <summary>
/// Thirty-seven countries in alphabetical order, with values from 0 for Algeria to 36 for USA.
/// </summary>
public enum ccCountries
{
    Algeria,
    Argentina,
    Australia,
    Belgium,
    Brazil,
    Cameroon,
    Canada,
    Chile,
    China,
    Colombia,
    Czech,
    Denmark,
    England,
    Finland,
    France,
    Germany,
    Ghana,
    Greece,
    India,
    Italy,
    Ivory_Coast,
    Japan,
    Netherlands,
    Nigeria,
    Norway,
    Portugal,
    Russia,
    Slovakia,
    South_Africa,
    South_Korea,
    Spain,
    Sweden,
    Switzerland,
    Turkey,
    Ukraine,
    Uruguay,
    USA
};
