/*
 * Shows a row of heart sprites, one per target heart. Show fades them in one after another and
 * Hide fades them out together. Once the game has started, the first hearts are tinted with
 * unlocked colors. Update calls Show again when the level changes during the tutorial.
 */
using UnityEngine;

public class PolygonsPanel : MonoBehaviour 
{
	private const float MAX_ALPHA = 1f;
	private const float MAX_INDEX_TIMER = 0.2f;	
	
	private const float SHOW_CHANGE_SPEED = 1f;	
	private const float HIDE_CHANGE_SPEED = 4f;	
	private const float CHANGE_COLOR_SPEED = 5f;	
	
	public UISprite[] Hearts;

	private float indexTimer;
	private bool fade;
	private int index;
	private float targetAlpha;
	private int lastLevel;

	void Start () 
	{
		foreach (UISprite heart in Hearts)
		{
			heart.gameObject.SetActive(false);
		}
		targetAlpha = MAX_ALPHA;
		indexTimer = MAX_INDEX_TIMER;
	}
	
	void Update () 
	{
		HandleColor();
		HandleFade();
		
		if(ProjectManager.CurrentGameState == GameStates.Tutorial && lastLevel != LevelManager.CurrentLevel)
		{
			Show ();
		}
		lastLevel = LevelManager.CurrentLevel;
	}
	
	public void Show()
	{
		targetAlpha = MAX_ALPHA;
		fade = true;
		// The index starts at -2 and rises by one every MAX_INDEX_TIMER seconds. The first heart
		// therefore begins fading in after three steps, about 0.6 seconds, and each later heart
		// follows 0.2 seconds after the one before.
		index = -2;
		indexTimer = MAX_INDEX_TIMER;
		for(int i = 0; i < Mathf.Min (LevelManager.TargetHearts, Hearts.Length); i++)
		{
			Hearts[i].gameObject.SetActive(true);
			Hearts[i].color = new Color(Hearts[i].color.r, Hearts[i].color.g, Hearts[i].color.b, 0f);
		}
		HandleFade();
	}
	
	public void Hide()
	{
		targetAlpha = 0f;
		fade = true;
		// Setting the index to the full count makes every shown heart fade out at once, at the
		// faster hide speed.
		index = LevelManager.TargetHearts;
	}
		
	private void HandleFade()
	{
		if(!fade)
		{
			return;
		}
		for(int i = 0; i < Mathf.Min (index, Hearts.Length); i++)
		{
			float alpha = Mathf.Lerp(Hearts[i].color.a, targetAlpha, Time.deltaTime * (targetAlpha == 0 ? HIDE_CHANGE_SPEED : SHOW_CHANGE_SPEED));
			Hearts[i].color = new Color(Hearts[i].color.r, Hearts[i].color.g, Hearts[i].color.b, alpha);
		}
		indexTimer-=Time.deltaTime;
		if(indexTimer < 0f)
		{
			indexTimer = MAX_INDEX_TIMER;
			index = Mathf.Min(LevelManager.TargetHearts, index + 1);
		}
	}
	
	private void HandleColor()
	{
		if(!GameManager.Started)
		{
			return;
		}
		
		// Heart i takes color index 0 when i is 0 and i + 1 otherwise, keeping its own alpha. With
		// four unlocked colors, hearts 0 and 1 take colors 0 and 2.
		for(int i = 0; i < ColorsManager.UnlockedColors - 2; i++)
		{
			float alpha = Hearts[i].color.a;
			Hearts[i].color = Color.Lerp(Hearts[i].color, ColorsManager.GetColor((i == 0) ? 0 : i + 1), Time.deltaTime * CHANGE_COLOR_SPEED);
			Hearts[i].color = new Color(Hearts[i].color.r, Hearts[i].color.g, Hearts[i].color.b, alpha);
		}		
	}
}
