/*
 * Shows health as current/max, rewriting the label only when the health value changes.
 */
using UnityEngine;

public class HealthLabel : MonoBehaviour 
{
	public UILabel text;
	private int lastHealthCount = -1;
	
	void Update () 
	{
		if(lastHealthCount != GameManager.Health)
		{
			text.text = GameManager.Health + "/" + GameManager.MaxHealth;
		}
		lastHealthCount = GameManager.Health;
	}
}
