/*
 * Shows the in-a-row count as count/target and rewrites the label when either number changes; the
 * -1 starting values force the first write.
 */
using UnityEngine;

public class InRowLabel : MonoBehaviour 
{
	public UILabel text;
	private int lastInRowCount = -1;
	private int lastInRowTarget = -1;
	
	void Update () 
	{
		if(lastInRowCount != GameManager.InRowCount || lastInRowTarget != GameManager.InRowTarget)
		{
			text.text = GameManager.InRowCount + "/" + GameManager.InRowTarget;
		}
		lastInRowCount = GameManager.InRowCount;
		lastInRowTarget = GameManager.InRowTarget;
	}
}
