// Global variables can be stored here.

public static class ccGlobals {
	/// <summary>
	/// Global value; changing it affects every user at once.
	/// </summary>
	public static float PTM_RATIO = 100;
}
