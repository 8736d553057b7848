/// <summary>
/// Helpers for the two-sided ccSide value.
/// </summary>
public static class ccSideHelper
{
	public static ccSide GetOpposite(ccSide side)
	{
		// Any value other than Left maps to Left.
		return side == ccSide.Left ? ccSide.Right : ccSide.Left;
	}
}
