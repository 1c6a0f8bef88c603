// The running level's values; the game's rules, which are not part of these scripts, set them.
public static class GameManager
{
	/// <summary>
	/// Zero turns the heart to death colours and gives one burst.
	/// </summary>
	public static int Health;
	public static int MaxHealth;
	public static int Score;
	public static int MaxScore;
	public static int InRowCount;
	public static int InRowTarget;
	public static int EventsScore;
	public static bool Started;
}
