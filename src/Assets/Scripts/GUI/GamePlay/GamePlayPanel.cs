/*
 * Fades the gameplay HUD labels, icons and, from level 3 on, the progress bar in and out together,
 * and maps Escape to pause or menu. Show activates the elements and fades them to full alpha. Hide
 * fades them to zero, and HandleAlpha deactivates them once zero is reached. GUIManager calls Show
 * and Hide when switching to and from the pause panel.
 */
using UnityEngine;

public class GamePlayPanel : MonoBehaviour 
{
	private const float MAX_ALPHA = 1.0f;
	private const float FADE_SPEED = 5.0f;
	private const float FADE_MINIMAL_DISTANCE = 0.05f;	
	
	public GameObject PauseButton;
	public UISprite PauseBackground;
	public UILabel InRowLabel;
	public UILabel HealthLabel;
	public UILabel ScoreLabel;	
	
	public GameObject ProgressBar;
	public UISprite HeartIcon;
	public UISprite InRowIcon;
	public UISprite ProgressBarForeground;
	public UISprite ProgressBarBackground;	

	public PolygonsPanel polygonsPanel;

	private float progressBarForegroundAlpha;
	private float progressBarBackgroundAlpha;	
	
	private float targetAlpha;
	private bool fade;

	void Awake()
	{
		// The original progress bar alphas are kept so that fades scale them instead of replacing
		// them.
		progressBarForegroundAlpha =ProgressBarForeground.color.a;
		progressBarBackgroundAlpha = ProgressBarBackground.color.a;

		targetAlpha = 0f;
		Color color = new Color(1f, 1f, 1f, targetAlpha);
		InRowLabel.color = color;
		HealthLabel.color = color;
		ScoreLabel.color = color;
		PauseBackground.color = color;
		HeartIcon.color = color;
		InRowIcon.color = color;
		if(LevelManager.CurrentLevel >= 3)
		{
			ProgressBarForeground.color = new Color(ProgressBarForeground.color.r, ProgressBarForeground.color.g, ProgressBarForeground.color.b, targetAlpha * progressBarForegroundAlpha);
			ProgressBarBackground.color = new Color(ProgressBarBackground.color.r, ProgressBarBackground.color.g, ProgressBarBackground.color.b, targetAlpha * progressBarBackgroundAlpha);
		}
		
		// Every alpha is already zero here, so the first HandleAlpha after this Hide finishes at
		// once and deactivates the HUD elements, and the panel starts hidden.
		Hide();
	}
	
	void Update () 
	{
		if(fade)
		{
			HandleAlpha();
		}
		
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			if(ProjectManager.CurrentGameState == GameStates.GamePlay)
			{
				OnPauseClick();
			}
			else if(ProjectManager.CurrentGameState == GameStates.Pause)
			{
				// While paused, Escape acts as the menu button of a PausePanel found on this same
				// GameObject.
				this.GetComponent<PausePanel>().OnMenuClick();
			}
		}	
	}
	
	private void HandleAlpha()
	{
		// Every element follows InRowLabel's alpha. Fading from 0 toward 1 with a 0.02 s frame,
		// the first step is 0.1, and the fade snaps to the target once within 0.05.
		float newAlpha = Mathf.Lerp(InRowLabel.color.a, targetAlpha, Time.deltaTime * FADE_SPEED);
		if(Mathf.Abs(newAlpha - targetAlpha) < FADE_MINIMAL_DISTANCE)
		{
			newAlpha = targetAlpha;
			fade = false;
			
			if(targetAlpha == 0f)
			{
				PauseButton.SetActive(false);
				ScoreLabel.gameObject.SetActive(false);
				InRowLabel.gameObject.SetActive(false);
				HealthLabel.gameObject.SetActive(false);
				InRowIcon.gameObject.SetActive(false);
				HeartIcon.gameObject.SetActive(false);
				ProgressBar.SetActive(false);
			}
		}
		
		Color color = new Color(1f, 1f, 1f, newAlpha);
		InRowLabel.color = color;
		HealthLabel.color = color;
		ScoreLabel.color = color;
		PauseBackground.color = color;
		HeartIcon.color = color;
		InRowIcon.color = color;
		if(LevelManager.CurrentLevel >= 3)
		{
			// The progress bar alphas come from targetAlpha, not newAlpha, so the bar jumps to its
			// end alpha instead of following the fade.
			ProgressBarForeground.color = new Color(ProgressBarForeground.color.r, ProgressBarForeground.color.g, ProgressBarForeground.color.b, targetAlpha * progressBarForegroundAlpha);
			ProgressBarBackground.color = new Color(ProgressBarBackground.color.r, ProgressBarBackground.color.g, ProgressBarBackground.color.b, targetAlpha * progressBarBackgroundAlpha);
		}
	}
	
	public void Show()
	{
		PauseButton.SetActive(true);
		ScoreLabel.gameObject.SetActive(true);
		InRowLabel.gameObject.SetActive(true);
		HealthLabel.gameObject.SetActive(true);
		HeartIcon.gameObject.SetActive(true);
		InRowIcon.gameObject.SetActive(true);
		if(LevelManager.CurrentLevel >= 3)
		{
			ProgressBar.SetActive(true);
		}		
		targetAlpha = MAX_ALPHA;
		fade = true;
		polygonsPanel.Show();
	}
	
	public void Hide()
	{
		targetAlpha = 0f;
		fade = true;
		polygonsPanel.Hide();
	}
	
	#region UI Events
	
	public void OnPauseClick()
	{
		if(ProjectManager.CurrentGameState == GameStates.Pause)
		{
			GUIManager.Hide_PausePanel();
		}
		else
		{
			GUIManager.Show_PausePanel();
		}
	}

	#endregion
}
