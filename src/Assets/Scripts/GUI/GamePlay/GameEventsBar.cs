/*
 * Eases a slider toward GameManager.EventsScore divided by six and clamped to 0..1, recomputing
 * the target whenever that score changes.
 */
using UnityEngine;

public class GameEventsBar : MonoBehaviour 
{
	private const float CHANGE_SPEED = 5.0f;	
	private const float MINIMAL_DISTANCE = 0.001f;	
	
	public UISlider slider;
	private float lastEventsScore;
	private float targetValue;
	private bool change;
	
	void Start () 
	{
		lastEventsScore = GameManager.EventsScore;
		UpdateScore();
	}
	
	void Update () 
	{
		if(lastEventsScore != GameManager.EventsScore)
		{
			UpdateScore();
		}
		lastEventsScore = GameManager.EventsScore;

		if(change)
		{
			slider.sliderValue = Mathf.Lerp(slider.sliderValue, targetValue, Time.deltaTime * CHANGE_SPEED);
			// Once within MINIMAL_DISTANCE, the slider snaps to the target and easing stops.
			if(Mathf.Abs(slider.sliderValue - targetValue) < MINIMAL_DISTANCE)
			{
				change = false;
				slider.sliderValue = targetValue;
			}
		}
	}
	
	private void UpdateScore()
	{
		// For example, an events score of 3 gives 0.5, and 6 or more gives 1.
		targetValue = Mathf.Clamp01(GameManager.EventsScore / 6f);
		change = true;
	}
}
