/*
 * Shake sets an amount, and each Update jitters the object around the rest position taken in Awake
 * while that amount decays toward zero.
 */
using UnityEngine;

public class CameraShakeControl : MonoBehaviour
{
	private const float SETTLE_SPEED = 4f;
	private const float MIN_SHAKE = 0.01f;
	
	private static CameraShakeControl instance;
	private Vector3 restPosition;
	private float shakeAmount;
	
	void Awake()
	{
		instance = this;
		restPosition = transform.localPosition;
	}
	
	void Update()
	{
		if(shakeAmount > 0f)
		{
			shakeAmount = Mathf.Lerp(shakeAmount, 0f, Time.deltaTime * SETTLE_SPEED);
			if(shakeAmount < MIN_SHAKE)
			{
				// Lerp alone never reaches zero, so the shake stops here and this frame puts the
				// object back at rest.
				shakeAmount = 0f;
			}
			transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * shakeAmount;
		}
	}
	
	public static void Shake(float amount)
	{
		instance.shakeAmount = amount;
	}
}
