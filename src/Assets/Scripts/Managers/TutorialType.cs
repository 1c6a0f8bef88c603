/// <summary>
/// Tutorials that ShowTutorial records in Shown and sets as Showing.
/// </summary>
public enum TutorialType
{
	Level01_SHAPE,
	Level01_FIRST_SCORE
}
