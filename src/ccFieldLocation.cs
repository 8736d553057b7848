/// <summary>
/// Two field sides: Left is 0 and Right is 1.
/// </summary>
public enum ccFieldLocation
{
	Left,
	Right
};
