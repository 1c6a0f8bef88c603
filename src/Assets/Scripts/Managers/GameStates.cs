/// <summary>
/// States of play; ResetGame and ToMenu make ProjectManager load TargetLevelId.
/// </summary>
public enum GameStates
{
	GamePlay,
	GameWin,
	Death,
	Pause,
	Tutorial,
	ResetGame,
	ToMenu
}
