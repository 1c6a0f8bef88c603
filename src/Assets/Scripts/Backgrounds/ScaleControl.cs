/*
 * Eases the uniform scale each frame toward 1 or 1.2 times an extra factor; at 1/60 s a frame,
 * each frame closes a twelfth of the gap.
 */
using UnityEngine;

public class ScaleControl : MonoBehaviour
{
	private const float SMALL_SCALE = 1f;
	private const float BIG_SCALE = 1.2f;
	private const float CHANGE_SPEED = 5f;
	
	private float targetScale = SMALL_SCALE;
	private float additionalScale = 1f;
	
	void Update()
	{
		transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * (targetScale * additionalScale), Time.deltaTime * CHANGE_SPEED);
	}
	
	public void SetBig()
	{
		targetScale = BIG_SCALE;
	}
	
	public void SetSmall()
	{
		targetScale = SMALL_SCALE;
	}
	
	public void SetAdditionalScale(float scale)
	{
		additionalScale = scale;
	}
}
