// Stand-in for I2 Localization's LocalizationManager: looks terms up in the CSV term table Resources/I2Languages.csv.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		// Header: Key, then one column per language; each row: a term, then its texts (no commas in them).
		static readonly string[] _header;
		static readonly Dictionary<string, string[]> _terms = new Dictionary<string, string[]>();

		static LocalizationManager()
		{
			var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv"));
			_header = lines[0].Split(',');
			for (int i = 1; i < lines.Length; i++)
			{
				var cells = lines[i].Split(',');
				if (cells[0].Length > 0)
					_terms[cells[0]] = cells;
			}
			CurrentLanguage = _header[1];
		}

		public static string CurrentLanguage { get; set; }

		public static List<string> GetAllLanguages()
		{
			return new List<string>(_header[1..]);
		}

		/// <summary>
		/// An empty cell gives the English text; an unknown term comes back as it is, so labels show the key.
		/// </summary>
		public static string GetTermTranslation(string term)
		{
			string[] cells;
			if (!_terms.TryGetValue(term, out cells))
				return term;
			int col = Array.IndexOf(_header, CurrentLanguage);
			return col > 0 && col < cells.Length && cells[col].Length > 0 ? cells[col] : cells[1];
		}
	}
}
