/*
 * Keeps a label reading Music On or Music Off in step with ProjectManager.MusicOn; Start sets it
 * and Update rewrites it when the flag flips.
 */
using UnityEngine;

public class MusicLabel : MonoBehaviour 
{
	public UILabel label;
	private bool lastValue;
	
	void Start () 
	{
		lastValue = ProjectManager.MusicOn;
		UpdateValue();
	}

	void Update () 
	{
		if(lastValue != ProjectManager.MusicOn)
		{
			UpdateValue();
		}
		lastValue = ProjectManager.MusicOn;
	}
	
	private void UpdateValue()
	{
		label.text = ProjectManager.MusicOn ? "Music On" : "Music Off";
	}
}
