/*
 * Static front for the gameplay and pause panels. Awake stores the instance, so the static methods
 * work only after it has run, and showing either panel hides the other.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour 
{
	private static GUIManager instance;
	public GamePlayPanel gamePlayPanel;
	public PausePanel pausePanel;
	
	void Awake ()
	{
		instance = this;
	}
	
	void Start () 
	{	
	}

	public static void Show_GamePlayPanel()
	{
		instance.gamePlayPanel.Show();
	}	
	
	public static void Hide_GamePlayPanel()
	{
		instance.gamePlayPanel.Hide();
	}	
	
	public static void Show_PausePanel()
	{
		instance.gamePlayPanel.Hide();
		instance.pausePanel.Show();
	}		
	
	public static void Hide_PausePanel()
	{
		instance.pausePanel.Hide();
		instance.gamePlayPanel.Show();
	}	
}
