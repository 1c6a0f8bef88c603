/*
 * Sets the heartbeat volume from how far the score has moved from the previous max score toward
 * the current one, and recalculates when either value changes. For example, a previous max of 10,
 * a max of 20 and a score of 15 give 0.5 × 0.8 = 0.4.
 */
using UnityEngine;

public class HeartBeatControl : MonoBehaviour 
{
	private const float MAX_VOLUME = 0.8f;
	
	private int prevMaxScore;
	private int lastScore = -1;
	private int lastMaxScore = -1;
	
	void Start () 
	{
		lastMaxScore = 0;
	}
	
	void Update () 
	{
		if(lastScore != GameManager.Score)
		{
			UpdateVolume();
		}
		if(lastMaxScore!= GameManager.MaxScore)
		{
			prevMaxScore = lastMaxScore;
			lastMaxScore = GameManager.MaxScore;
			UpdateVolume();
		}
		lastScore = GameManager.Score;
	}
	
	private void UpdateVolume()
	{
		float newVolume = (float)(GameManager.Score - prevMaxScore) / (GameManager.MaxScore - prevMaxScore);
		SoundsManager.SetVolume("heartbeat", newVolume * MAX_VOLUME);
	}
}
