using System.Collections.Generic;

// Keeps which tutorial is showing; the tutorial screens, which pause the game, are not part of these scripts.
public static class TutorialManager
{
	public static TutorialType? Showing;
	public static readonly List<TutorialType> Shown = new List<TutorialType>();
	
	public static void ShowTutorial(TutorialType type, bool pause, bool once)
	{
		if(once && Shown.Contains(type))
		{
			return;
		}
		Shown.Add(type);
		Showing = type;
	}
}
