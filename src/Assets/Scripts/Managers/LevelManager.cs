// The running level; the game's rules, which are not part of these scripts, set it.
public static class LevelManager
{
	public static int CurrentLevel;
	/// <summary>
	/// Setting this starts the heart's growth into the win state.
	/// </summary>
	public static bool Finished;
	public static int TargetHearts;
}
