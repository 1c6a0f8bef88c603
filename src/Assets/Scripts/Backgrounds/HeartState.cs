/// <summary>
/// Heart phases: Normal, Changing to a new shape, WinChange while growing, then Win.
/// </summary>
public enum HeartState
{
	Normal,
	Changing,
	WinChange,
	Win
}
