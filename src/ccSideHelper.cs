/// <summary>
/// Helpers for the two-sided ccSide value.
/// </summary>
public static class ccSideHelper
{
	public static ccSide GetOpposite(ccSide side)
	{
		// Any value other than Home maps to Home.
		return side == ccSide.Home ? ccSide.Away : ccSide.Home;
	}
}
