/*
 * Holds the term keys for UI text and exposes each key as a static property that asks the I2
 * LocalizationManager for its translation in the current language. The STR_ values are lookup
 * terms, so renaming one means the matching term must exist in the localization data. Nothing is
 * cached: every read performs a new lookup, so a language change shows up on the next read.
 */
using UnityEngine;

using I2.Loc;

public static class ccStrings
{
	// localized
	public const string LOC_ENGLISH = "English (United States)";

	// game
	public const string STR_START_GAME = "START GAME";
	/// <summary>
	/// Keys are matched exactly as written, spaces included, so STR_PAUSE_QUIT_TITLE looks up the
	/// term "PAUSE QUIT TITLE" and not an underscored form.
	/// </summary>
	public const string STR_CONTINUE_GAME = "CONTINUE GAME";
	/// <summary>
	/// These are public const, so C# copies their values into any compiled code that uses them; a
	/// changed key reaches other assemblies only once they are rebuilt.
	/// </summary>
	public const string STR_SEASON = "SEASON"; 
	public const string STR_WIN = "WIN";
	public const string STR_MATCHES = "MATCHES";
	public const string STR_NICKNAME = "NICKNAME";

	public const string STR_PAUSE_QUIT_TITLE = "PAUSE QUIT TITLE";
	public const string STR_PAUSE_QUIT_CAPTION = "PAUSE QUIT CAPTION";
	public const string STR_PAUSE_QUIT_CONFIRM = "PAUSE QUIT CONFIRM";
	public const string STR_PAUSE_QUIT_REJECT = "PAUSE QUIT REJECT";

	// highscores
	public const string STR_HIGHSCORE_LOADING = "LOADING...";
	/// <summary>
	/// Punctuation such as the dots in "LOADING..." and the mark in "COMPLETED!" is part of the
	/// term name, so the localization data must spell it the same way.
	/// </summary>
	public const string STR_HIGHSCORE_LOADING_ERROR = "LOADING ERROR";

	public const string STR_HIGHSCORE_MOST_CHAMPS = "MOST CHAMPIONSHIPS";
	public const string STR_HIGHSCORE_MOST_GOALS = "MOST GOALS";
	public const string STR_HIGHSCORE_MOST_SEASONS = "MOST SEASONS";
	public const string STR_HIGHSCORE_MOST_MATCHES = "MOST MATCHES PLAYED";

	// end result broadcast 
	public const string STR_YOU_WON = "YOU WON!";
	public const string STR_YOU_LOST = "YOU LOST!";

	public const string STR_SEASON_CHOICE_FANTASTIC = "FANTASTIC SEASON";
	public const string STR_SEASON_CHOICE_GREAT = "GREAT SEASON";
	public const string STR_SEASON_CHOICE_GOOD = "GOOD SEASON";
	public const string STR_SEASON_CHOICE_TOUGH = "TOUGH SEASON";

	public const string STR_CHAMPION = "CHAMPION";
	public const string STR_YOU_FINISHED_IN = "YOU FINISHED IN";
	public const string STR_WELL_DONE = "WELL DONE";
	public const string STR_GREAT_JOB = "GREAT JOB";
	public const string STR_CONGRATULATIONS = "CONGRATULATIONS";
	public const string STR_POSITION = "POSITION";

	// updating
	public const string STR_UPDATE_AVAILABLE = "UPDATE AVAILABLE";
	public const string STR_NO_UPDATE = "NO UPDATE";
	public const string STR_UPDATE_NEW_VERSION = "NEW VERSION";
	public const string STR_UPDATE_CHECKING = "CHECKING FOR UPDATE";

	// reset game dialog
	public const string STR_RESET_DIALOG_TITLE = "RESET DIALOG TITLE";
	public const string STR_RESET_DIALOG_CAPTION = "RESET DIALOG CAPTION";
	public const string STR_YES = "YES";
	public const string STR_NO = "NO";

	// tickers 
	public const string STR_TO_THE = "TO THE";
	public const string STR_IN_THE = "IN THE";

	// HUD calls 
	public const string STR_LEVEL = "LEVEL";
	public const string STR_SELECT = "SELECT";
	public const string STR_SELECTED = "SELECTED";
	public const string STR_FREE = "FREE";

	// Sequential HUD caption
	public const string STR_GOAL = "GOAL";
	public const string STR_IN_A = "IN A";
	public const string STR_MATCH = "MATCH";
	public const string STR_SCORE = "SCORE";
	public const string STR_SEASONS = "SEASONS";
	public const string STR_PLAY_2 = "PLAY_2";
	public const string STR_NEED = "NEED";
	public const string STR_BEST = "BEST";
	public const string STR_COMPLETED = "COMPLETED!";

	// GET GAME STRINGS 
	public static string START_GAME 		{ get { return LocalizationManager.GetTermTranslation(STR_START_GAME); } }
	/// <summary>
	/// Each getter performs a fresh GetTermTranslation call and stores nothing, so code reading
	/// these every frame repeats the lookup every frame.
	/// </summary>
	public static string CONTINUE_GAME 		{ get { return LocalizationManager.GetTermTranslation(STR_CONTINUE_GAME); } }
	public static string SEASON 			{ get { return LocalizationManager.GetTermTranslation(STR_SEASON); } }
	public static string WIN 				{ get { return LocalizationManager.GetTermTranslation(STR_WIN); } }
	public static string MATCHES 			{ get { return LocalizationManager.GetTermTranslation(STR_MATCHES); } }
	public static string NICKNAME			{ get { return LocalizationManager.GetTermTranslation(STR_NICKNAME); } }
	public static string PAUSE_QUIT_TITLE   { get { return LocalizationManager.GetTermTranslation(STR_PAUSE_QUIT_TITLE); } }
	public static string PAUSE_QUIT_CAPTION { get { return LocalizationManager.GetTermTranslation(STR_PAUSE_QUIT_CAPTION); } }
	public static string PAUSE_QUIT_CONFIRM { get { return LocalizationManager.GetTermTranslation(STR_PAUSE_QUIT_CONFIRM); } }
	public static string PAUSE_QUIT_REJECT  { get { return LocalizationManager.GetTermTranslation(STR_PAUSE_QUIT_REJECT); } }

	// highscores
	public static string HIGHSCORE_LOADING			 { get { return LocalizationManager.GetTermTranslation(STR_HIGHSCORE_LOADING); } }
	public static string HIGHSCORE_LOADING_ERROR 	 { get { return LocalizationManager.GetTermTranslation(STR_HIGHSCORE_LOADING_ERROR); } }
	public static string HIGHSCORE_MOST_CHAMPS  	 { get { return LocalizationManager.GetTermTranslation(STR_HIGHSCORE_MOST_CHAMPS); } }
	public static string HIGHSCORE_MOST_GOALS 		 { get { return LocalizationManager.GetTermTranslation(STR_HIGHSCORE_MOST_GOALS); } }
	public static string HIGHSCORE_MOST_SEASONS 	 { get { return LocalizationManager.GetTermTranslation(STR_HIGHSCORE_MOST_SEASONS); } }
	public static string HIGHSCORE_MOST_MATCHES 	 { get { return LocalizationManager.GetTermTranslation(STR_HIGHSCORE_MOST_MATCHES); } }

	// end result broadcast 
	public static string YOU_WON 					{ get { return LocalizationManager.GetTermTranslation(STR_YOU_WON); } }
	public static string YOU_LOST 					{ get { return LocalizationManager.GetTermTranslation(STR_YOU_LOST); } }

	// end result & season choice 
	public static string SEASON_CHOICE_FANTASTIC	{ get { return LocalizationManager.GetTermTranslation(STR_SEASON_CHOICE_FANTASTIC); } }
	public static string SEASON_CHOICE_GREAT		{ get { return LocalizationManager.GetTermTranslation(STR_SEASON_CHOICE_GREAT); } }
	public static string SEASON_CHOICE_GOOD			{ get { return LocalizationManager.GetTermTranslation(STR_SEASON_CHOICE_GOOD); } }
	public static string SEASON_CHOICE_TOUGH		{ get { return LocalizationManager.GetTermTranslation(STR_SEASON_CHOICE_TOUGH); } }
	public static string CHAMPION					{ get { return LocalizationManager.GetTermTranslation(STR_CHAMPION); } }
	public static string YOU_FINISHED_IN 			{ get { return LocalizationManager.GetTermTranslation(STR_YOU_FINISHED_IN); } }
	public static string WELL_DONE  				{ get { return LocalizationManager.GetTermTranslation(STR_WELL_DONE); } }
	public static string GREAT_JOB					{ get { return LocalizationManager.GetTermTranslation(STR_GREAT_JOB); } }
	public static string CONGRATULATIONS			{ get { return LocalizationManager.GetTermTranslation(STR_CONGRATULATIONS); } }
	public static string POSITION					{ get { return LocalizationManager.GetTermTranslation(STR_POSITION); } }

	// updating
	public static string UPDATE_AVAILABLE			{ get { return LocalizationManager.GetTermTranslation(STR_UPDATE_AVAILABLE); } }
	public static string NO_UPDATE					{ get { return LocalizationManager.GetTermTranslation(STR_NO_UPDATE); } }
	public static string UPDATE_NEW_VERSION			{ get { return LocalizationManager.GetTermTranslation(STR_UPDATE_NEW_VERSION); } }
	public static string UPDATE_CHECKING			{ get { return LocalizationManager.GetTermTranslation(STR_UPDATE_CHECKING); } }

	// reset game dialog 
	public static string RESET_DIALOG_TITLE			{ get { return LocalizationManager.GetTermTranslation(STR_RESET_DIALOG_TITLE); } }
	public static string RESET_DIALOG_CAPTION		{ get { return LocalizationManager.GetTermTranslation(STR_RESET_DIALOG_CAPTION); } }
	public static string YES						{ get { return LocalizationManager.GetTermTranslation(STR_YES); } }
	public static string NO							{ get { return LocalizationManager.GetTermTranslation(STR_NO); } }

	// tickers 
	public static string TO_THE						{ get { return LocalizationManager.GetTermTranslation(STR_TO_THE); } }
	public static string IN_THE						{ get { return LocalizationManager.GetTermTranslation(STR_IN_THE); } }

	// HUD calls 
	public static string LEVEL						{ get { return LocalizationManager.GetTermTranslation(STR_LEVEL); } }
	public static string SELECT						{ get { return LocalizationManager.GetTermTranslation(STR_SELECT); } }
	public static string SELECTED					{ get { return LocalizationManager.GetTermTranslation(STR_SELECTED); } }
	public static string FREE						{ get { return LocalizationManager.GetTermTranslation(STR_FREE); } }

	// Sequential HUD caption
	public static string GOAL						{ get { return LocalizationManager.GetTermTranslation(STR_GOAL); } }
	public static string IN_A						{ get { return LocalizationManager.GetTermTranslation(STR_IN_A); } }
	public static string MATCH						{ get { return LocalizationManager.GetTermTranslation(STR_MATCH); } }
	public static string SCORE						{ get { return LocalizationManager.GetTermTranslation(STR_SCORE); } }
	public static string SEASONS					{ get { return LocalizationManager.GetTermTranslation(STR_SEASONS); } }
	/// <summary>
	/// Unlike its neighbours, this property does not share its key's name: PLAY reads STR_PLAY_2.
	/// </summary>
	public static string PLAY						{ get { return LocalizationManager.GetTermTranslation(STR_PLAY_2); } }
	public static string NEED						{ get { return LocalizationManager.GetTermTranslation(STR_NEED); } }
	public static string BEST						{ get { return LocalizationManager.GetTermTranslation(STR_BEST); } }
	/// <summary>
	/// A new string needs both a constant and a property, and each property must pass its own
	/// constant, because a property pointing at the wrong key still compiles.
	/// </summary>
	public static string COMPLETED					{ get { return LocalizationManager.GetTermTranslation(STR_COMPLETED); } }
}
