/*
 * Returns a random surname for a region by drawing without replacement from a per-region pool.
 * GetName maps the region to its fixed array. On first use, or when that region's pool is empty,
 * it builds the pool in the shared static dictionary. It then picks a random index, removes that
 * entry and returns it. Pools persist for the life of the process, so every call for a region
 * draws from the same shrinking list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random opponent surnames by region, each handed out once before any is handed out again.
/// </summary>
public static class ccNames
{
    // FIELDS
    static private string[] _english = new string[]         { "Bates", "Hyde", "Evans", "Stokes", "Higgins", "Giles", "Coles", "Jennings", "West", "Gray", "Johnson", "Law", "Carter", "Baker", "Hale", "Smith" };
    static private string[] _french = new string[]          { "Paquet", "Desroches", "Savard", "René", "Proulx", "Henrichon", "Dubois", "Couture", "Levesque" };
    static private string[] _spanish = new string[]         { "Fajardo", "Barrientos", "Ibarra", "Corrales", "Mora", "Cabrera", "Patino", "Solórzano", "Garica", "Cordero", "Quintero", "Palomino", "Nava", "Luiz" };
    static private string[] _german = new string[]          { "Dresner", "Achen", "Jaeger", "Schneider", "König", "Gersten", "Schaefer", "Ziegler", "Gehlert" };
    static private string[] _portugese = new string[]       { "Pereira", "Ribeiro", "Gomes", "Lima", "Cardoso", "Costa", "Melo", "Pinto", "Joao", "Gonzalo", "Oliveira" };
    static private string[] _russian = new string[]         { "Bazarov", "Komarov", "Kapustin", "Yegorov", "Pokrovski", "Voronkov", "Vassiliev", "Zotov" };
    static private string[] _japanese = new string[]        { "Ikegami", "Iwai", "Hoshi", "Higa", "Matsuura", "Nakada", "Tarou", "Miyazaki", "Yoshiro" };
    static private string[] _korean = new string[]          { "Dae", "Kim", "Seok", "Minjun", "Kyung", "Young", "Sung", "Ch'o", "T'ae" };
    static private string[] _african = new string[]         { "Issa", "Masih", "Kouri", "Dilibe", "Nnaife", "Ikenna", "Ugorji", "Chizoba" };
    static private string[] _italian = new string[]         { "Gallo", "Milanesi", "Angelo", "Romano", "Folliero", "Rizzo", "Palerma", "Samuele", "Pisani", "Matarazzo" };
    static private string[] _dutch = new string[]           { "De Jong", "Dewald", "Joost", "van Heeren", "Koevoets", "Kanis", "Vilar", "Kater", "van Geelen", "Lieke" };
    static private string[] _american = new string[]        { "Fennel", "Furrow", "Peeler", "Givens", "Crystal", "Predmore", "Donahue", "Beardsley", "Dolby", "Kesler" };

    // the names must not repeat
    static private Dictionary<ccRegions, List<string>> _availableNames = new Dictionary<ccRegions, List<string>>();

    // METHODS
    static public string GetName(ccRegions region)
    {
        string[] names = null;
        switch (region)
        {
        case ccRegions.African:     names = _african;   break;
        case ccRegions.English:     names = _english;   break;
        case ccRegions.French:      names = _french;    break;
        case ccRegions.German:      names = _german;    break;
        case ccRegions.Italian:     names = _italian;   break;
        case ccRegions.Japanese:    names = _japanese;  break;
        case ccRegions.Korean:      names = _korean;    break;
        case ccRegions.Portugese:   names = _portugese; break;
        case ccRegions.Russian:     names = _russian;   break;
        case ccRegions.Spanish:     names = _spanish;   break;
        case ccRegions.Dutch:       names = _dutch;     break;
        case ccRegions.American:    names = _american;  break;
        }

        // prepare the list of names, again once all have been handed out
        if (!_availableNames.ContainsKey(region) || _availableNames[region].Count == 0)
        {
            // The pool is a fresh copy, so removals never alter the fixed arrays that refill it.
            // English has 16 entries: 16 calls empty the pool and the 17th rebuilds it, so the
            // last name of one round can come up again as the first of the next.
            List<string> newNames = new List<string>();
            for (int i = 0; i < names.Length; ++i)
            {
                newNames.Add(names[i]);
            }

            // Assignment replaces an emptied list as well as adding a missing key.
            _availableNames[region] = newNames;
        }
            
        // get a random name
        int maxNames = _availableNames[region].Count;
        // Unity's integer Random.Range excludes the maximum, so with 5 names left the index is 0
        // to 4 and always points at an entry.
        int nameIdx = Random.Range(0, maxNames);
        string randName = _availableNames[region][nameIdx];
        // Removing the drawn entry is what keeps a name from repeating until the pool is refilled.
        _availableNames[region].RemoveAt(nameIdx);
        return randName;
    }
}
