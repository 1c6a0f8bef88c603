/*
 * Keeps the game state and the sound and music switches in statics. Awake loads the switches from
 * PlayerPrefs, defaulting to on, and SaveGame writes them back as 1 or 0.
 */
using UnityEngine;

public class ProjectManager : MonoBehaviour
{
	private const string SOUND_KEY = "SoundOn";
	private const string MUSIC_KEY = "MusicOn";
	
	public static GameStates CurrentGameState;
	public static bool SoundOn = true;
	public static bool MusicOn = true;
	public static int TargetLevelId;
	
	private GameStates lastGameState;
	
	void Awake()
	{
		SoundOn = PlayerPrefs.GetInt(SOUND_KEY, 1) == 1;
		MusicOn = PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
		lastGameState = CurrentGameState;
	}
	
	void Update()
	{
		// The level loads once, on the frame the state changes to ResetGame or ToMenu, and not on
		// every frame it stays there.
		if(CurrentGameState != lastGameState && (CurrentGameState == GameStates.ResetGame || CurrentGameState == GameStates.ToMenu))
		{
			Application.LoadLevel(TargetLevelId);
		}
		lastGameState = CurrentGameState;
	}
	
	public static void SaveGame()
	{
		PlayerPrefs.SetInt(SOUND_KEY, SoundOn ? 1 : 0);
		PlayerPrefs.SetInt(MUSIC_KEY, MusicOn ? 1 : 0);
	}
}
