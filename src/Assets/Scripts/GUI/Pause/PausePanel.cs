/*
 * Slides the pause screen in and out horizontally and handles its buttons. Start sizes the
 * background to the screen width in UI units and sets the slide offset to minus that width. Show
 * targets the start position plus that offset and sets the state to Pause. Hide targets the local
 * origin and sets GamePlay. Update eases the panel toward the target, with the pause title and
 * buttons following its x position. Every button handler does nothing unless the game is paused.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour 
{
	private const float MIN_DISTANCE = 2f;

	public UIRoot root;
	public GameObject PausePanelObject;
	public float Offset = -360f;
	public float Speed = 5f;
	
	public GameObject PauseBottomObject;
	public GameObject Blackout;
	public UISprite Background;
	public GameObject PauseObject;
	public GameObject PauseButtonObject;
	public GameObject ResumeButtonObject;
	public ParticleSystem particles;

	private Vector3 offsetVector;	
	private Vector3 normalPosition;
	private Vector3 targetPosition;
	private bool animate;	
	
	private Vector3 pauseStartPosition;
	private Vector3 pauseButtonStartPosition;
	private Vector3 resumeButtonStartPosition;
	
	void Start () 
	{
		// The width in UI units is the root's active height times the aspect ratio. With 720 on a
		// 16:9 screen it is 1280, so Offset becomes -1280 and the pause title is placed at x 640.
		float width = root.activeHeight * ((float)Screen.width / Screen.height);
		Background.transform.localScale = new Vector3(width, Background.transform.localScale.y, Background.transform.localScale.z);
		Offset = -width;
		
		
		PauseObject.transform.localPosition = new Vector3(-Offset * 0.5f, PauseObject.transform.localPosition.y, PauseObject.transform.localPosition.z);
		pauseStartPosition = PauseObject.transform.localPosition;
		pauseButtonStartPosition = PauseButtonObject.transform.localPosition;
		resumeButtonStartPosition = ResumeButtonObject.transform.localPosition;
		normalPosition = transform.localPosition;
		offsetVector = new Vector3(Offset, 0f, 0f);
		particles.Stop();
	}
	
	void Update () 
	{
		if(animate)
		{
			PausePanelObject.transform.localPosition = Vector3.Lerp(PausePanelObject.transform.localPosition, targetPosition, Time.deltaTime * Speed);
			// The bottom strip copies the panel's x, and the title and buttons add that x to their
			// start positions, so all of them move as one.
			PauseBottomObject.transform.localPosition = new Vector3(PausePanelObject.transform.localPosition.x, PauseBottomObject.transform.localPosition.y, PauseBottomObject.transform.localPosition.z);
			PauseObject.transform.localPosition = pauseStartPosition + new Vector3(PausePanelObject.transform.localPosition.x, 0f, 0f);
			PauseButtonObject.transform.localPosition = pauseButtonStartPosition + new Vector3(PausePanelObject.transform.localPosition.x, 0f, 0f);
			ResumeButtonObject.transform.localPosition = resumeButtonStartPosition + new Vector3(PausePanelObject.transform.localPosition.x, 0f, 0f);
			
			// Within MIN_DISTANCE units, the slide ends by snapping everything to the target.
			if(Vector3.Distance(PausePanelObject.transform.localPosition, targetPosition) < MIN_DISTANCE)
			{
				PausePanelObject.transform.localPosition = targetPosition;
				PauseObject.transform.localPosition = pauseStartPosition + new Vector3(PausePanelObject.transform.localPosition.x, 0f, 0f);
				PauseButtonObject.transform.localPosition = pauseButtonStartPosition + new Vector3(PausePanelObject.transform.localPosition.x, 0f, 0f);
				ResumeButtonObject.transform.localPosition = resumeButtonStartPosition + new Vector3(PausePanelObject.transform.localPosition.x, 0f, 0f);
				animate = false;
			}
		}
	}
	
	public void Show()
	{
		ProjectManager.CurrentGameState = GameStates.Pause;
		animate = true;
		targetPosition = normalPosition + offsetVector;
		particles.Clear();
		particles.Play();
		
		Blackout.SetActive(true);
		// The particle renderer is switched on and off together with the blackout, so the
		// particles show only while paused.
		particles.gameObject.renderer.enabled = true;
	}
	
	public void Hide()
	{
		ProjectManager.CurrentGameState = GameStates.GamePlay;
		animate = true;
		targetPosition = Vector3.zero;
		particles.Stop();
		
		Blackout.SetActive(false);
		particles.gameObject.renderer.enabled = false;
	}
	
	#region UI Events
	
	public void OnResetClick()
	{
		if(ProjectManager.CurrentGameState != GameStates.Pause)
		{
			return;
		}
		// Hide sets the state to GamePlay, so it has to run before ResetGame is assigned, or that
		// state would be overwritten.
		Hide();
		ProjectManager.CurrentGameState = GameStates.ResetGame;
		ProjectManager.TargetLevelId = 2;
	}
	
	public void OnMenuClick()
	{
		if(ProjectManager.CurrentGameState != GameStates.Pause)
		{
			return;
		}
		// Hide runs first for the same reason as in OnResetClick.
		Hide();
		ProjectManager.CurrentGameState = GameStates.ToMenu;
		ProjectManager.TargetLevelId = 1;
	}
	
	public void OnSoundClick()
	{
		if(ProjectManager.CurrentGameState != GameStates.Pause)
		{
			return;
		}
		// The setting is toggled and saved at once through ProjectManager.SaveGame.
		ProjectManager.SoundOn = !ProjectManager.SoundOn;	
		ProjectManager.SaveGame();
	}
	
	public void OnMusicClick()
	{
		if(ProjectManager.CurrentGameState != GameStates.Pause)
		{
			return;
		}
		ProjectManager.MusicOn = !ProjectManager.MusicOn;
		ProjectManager.SaveGame();
	}
	
	public void OnFacebookButton()
	{
		if(ProjectManager.CurrentGameState != GameStates.Pause)
		{
			return;
		}
		// When KongregateManager.Enable is set, the page opens through JavaScript in the top
		// browser window; otherwise Application.OpenURL is used.
		if(KongregateManager.Enable)
		{
			Application.ExternalEval("window.open('https://www.facebook.com/ExampleStudioGames','_top')");
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/ExampleStudioGames");
		}
	}
	
	public void OnTwitterButton()
	{
		if(ProjectManager.CurrentGameState != GameStates.Pause)
		{
			return;
		}
		if(KongregateManager.Enable)
		{
			Application.ExternalEval("window.open('https://twitter.com/ExampleStudio','_top')");
		}
		else
		{
			Application.OpenURL("https://twitter.com/ExampleStudio");
		}
	}	
	
	#endregion
}
