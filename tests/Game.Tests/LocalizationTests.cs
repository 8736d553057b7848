using I2.Loc;
using Xunit;

public class LocalizationTests
{
	[Fact]
	public void TermTranslatesToItsEnglishText()
	{
		Assert.Equal("PLAY", ccStrings.PLAY);
	}

	[Fact]
	public void EmptyCellFallsBackToEnglish()
	{
		LocalizationManager.CurrentLanguage = ccLanguage.Languages[4];
		try { Assert.Equal("QUIT MATCH?", ccStrings.PAUSE_QUIT_TITLE); }
		finally { LocalizationManager.CurrentLanguage = ccStrings.LOC_ENGLISH; }
	}
}
