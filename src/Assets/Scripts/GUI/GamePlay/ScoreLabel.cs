/*
 * Shows score/max score, rewriting the label only when the score itself changes.
 */
using UnityEngine;

public class ScoreLabel : MonoBehaviour 
{
	public UILabel text;
	private int lastScore = -1;
	
	void Update () 
	{
		if(lastScore != GameManager.Score)
		{
			text.text = GameManager.Score + "/" + GameManager.MaxScore;
		}
		lastScore = GameManager.Score;
	}
}
