/*
 * Maps profile language indexes to I2 localization language names and to short display names, and
 * syncs the profile with the localization system. Init runs once: with no saved choice it adopts
 * the localization system's current language into the profile, otherwise it pushes the saved index
 * into the localization system.
 */
using UnityEngine;
using System.Collections.Generic;

using I2.Loc;

public static class ccLanguage
{
	public static Dictionary<int, string> Languages = new Dictionary<int, string>()
	{
		{ 0, ccStrings.LOC_ENGLISH },	
		{ 1, "French (France)" },
		{ 2, "Spanish (Spain)" },
		{ 3, "Spanish (Mexico)" },
		{ 4, "German (Standard)" },
		{ 5, "Portuguese (Brazil)" },
		{ 6, "Russian (Russia)" },
		{ 7, "Italian (Italy)" },
		{ 8, "Dutch (Standard)" },
		{ 9, "Polish" }
	};

	/// <summary>
	/// Indexed by the same keys as Languages, so indexes 2 and 3 both read Spanish.
	/// </summary>
	private static string[] _friendlyNames = new string[]
	{
		"English", 
		"French", 
		"Spanish",
		"Spanish",
		"German", 
		"Portuguese",
		"Russian", 
		"Italian", 
		"Dutch",
		"Polish"
	};

	public static string CurrentLanguage
	{
		get
		{
			int i = ccProfile.Language;

			// An out-of-range profile index yields the text "error" instead of indexing past the
			// array.
			if(i < 0 || i >= _friendlyNames.Length)
			{
				return "error";
			}

			return _friendlyNames[i];
		}
	}

	public static bool IsInitialized { get; private set; }

	public static void Init()
	{
		if(IsInitialized)
			return;

		var langs = LocalizationManager.GetAllLanguages();
		
		// A count mismatch only logs a warning; initialization still continues.
		if(langs.Count != Languages.Count)
		{
			Debug.LogWarning ("Languages: there seems to be a discrepancy between detected languages & listed languages");
		}

		if(!ccProfile.IsLanguageSet)
		{
			Debug.Log ("Languages: language has not been set... checking default language now");

			// If no listed name matches the current localization language, the profile language is
			// left unchanged.
			for(int i = 0; i < Languages.Count; i++)
			{
				if(LocalizationManager.CurrentLanguage == Languages[i])
				{ 
					ccProfile.Language = i;
					Debug.Log ("Languages: set language to " + Languages[i]);
					break;
				}
			}
		}
		else
		{
			LocalizationManager.CurrentLanguage = Languages[ccProfile.Language];
		}

		IsInitialized = true;
	}
}
