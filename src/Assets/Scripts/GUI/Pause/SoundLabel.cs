/*
 * Keeps a label reading Sound On or Sound Off in step with ProjectManager.SoundOn; Start sets it
 * and Update rewrites it when the flag flips.
 */
using UnityEngine;

public class SoundLabel : MonoBehaviour 
{
	public UILabel label;
	private bool lastValue;

	void Start () 
	{
		lastValue = ProjectManager.SoundOn;
		UpdateValue();
	}

	void Update () 
	{
		if(lastValue != ProjectManager.SoundOn)
		{
			UpdateValue();
		}
		lastValue = ProjectManager.SoundOn;
	}
	
	private void UpdateValue()
	{
		label.text = ProjectManager.SoundOn ? "Sound On" : "Sound Off";
	}	
}
