// Stand-in for the iOS sound plug-in: no other app plays music here.
public static class iOSSoundPlugin
{
	public static bool IsMusicPlaying() { return false; }
}
