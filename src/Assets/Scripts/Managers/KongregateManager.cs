/// <summary>
/// When set, social buttons open pages by page script instead of openURL.
/// </summary>
public static class KongregateManager
{
	// True only when the game runs inside Kongregate's web page.
	public static bool Enable;
}
