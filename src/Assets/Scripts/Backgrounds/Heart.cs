/*
 * Drives the background heart shape. Each frame Update runs the handler for currentState, fades
 * the polygon color, starts the end particles once, and plays the hit bounce. In Normal the
 * polygon's points pulse on a sine wave. When PolygonManager.CurrentHeartId changes, the state
 * becomes Changing and every point eases toward the point with the same index in the target
 * polygon. Once all points are close, the state returns to Normal, or goes from WinChange to Win,
 * where the heart grows. Other scripts call OnHeartHit and OnHeartGoodHit.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
	/// <summary>
	/// A polygon change ends once every point is within this world distance of its target point.
	/// </summary>
	private const float CHANGE_MAX_DISTANCE = 0.1f;
	private const float CHANGING_SPEED = 5f;
	
	private const float COLOR_CHANGING_SPEED = 5f;
	private const float COLOR_MIN_DISTANCE = 0.01f;
	
	private const float HIT_CHANGING_SPEED = 5f;
	private const float HIT_CHANGE_MAX = 0.01f;
	
	private const float WIN_CHANGE_SPEED = 0.6f;
	private const float WIN_SCALE = 1.6f;
	
	
	public Material deathParticlesMaterial;
	public HeartState currentState;
	public ScaleControl scaleControl;
	public Polygon polygon;
	public ParticleSystem particles1;
	public ParticleSystem particles2;
	public GameObject ParticlesPrefab;
	private int polygonId;
	private int targetId;
	
	private Color lastColor;
	private bool changingColor;
	private Vector3 hitLocalScale;
	private bool wasHit;
	private bool shrinking;
	
	private Polygon targetPolygon;
	private float normalTimer;
	private float Speed = 2f;
	private float Scale = 0.0003f;

	private bool endParticles;
	
	/// <summary>
	/// The local scale the heart shrinks to on a hit before easing back to one; Start copies it
	/// into hitLocalScale.
	/// </summary>
	private float hitScale = 0.85f;
	
	
	/// <summary>
	/// Starts at -1 so that the first Normal frame sees a different id and loads the current
	/// polygon.
	/// </summary>
	private int lastPolygonId = -1;
	
	
	void Start()
	{
		currentState = HeartState.Normal;
		hitLocalScale = new Vector3(hitScale, hitScale, hitScale);
	}
	
	void Update()
	{
		switch(currentState)
		{
		case HeartState.Normal:
			NormalControl();
			break;
		case HeartState.Changing:
		case HeartState.WinChange:
			ChangingControl();
			break;
		case HeartState.Win:
			WinControl();
			break;
		}
		// Color is handled only in these states and HandleEnd always runs. The hit bounce runs
		// only during GamePlay, so a bounce in progress freezes if the game leaves that state.
		if(ProjectManager.CurrentGameState == GameStates.GamePlay 
		   || ProjectManager.CurrentGameState == GameStates.GameWin 
		   || ProjectManager.CurrentGameState == GameStates.Death)
		{
			HandleChangingColor();			

		}

		HandleEnd();
		
		if(ProjectManager.CurrentGameState!= GameStates.GamePlay)
		{
			return;
		}
		HandleHit();
	}
	
	private void WinControl()
	{
		transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * WIN_SCALE, Time.deltaTime * WIN_CHANGE_SPEED);
	}
	
	private void NormalControl()
	{
		// The pulse follows the sine of the timer times Speed, so with Speed 2 one cycle lasts pi
		// seconds. Each frame moves a point by at most Scale along the line to the heart's center:
		// inward while the sine is positive, outward while it is negative. The offsets add up over
		// time rather than being set absolutely.
		normalTimer +=Time.deltaTime;
		foreach(PolygonPoint point in polygon.objects)
		{
			Vector3 direction = (gameObject.transform.position - point.transform.position).normalized;
			point.transform.position += direction * Mathf.Sin(normalTimer * Speed) * Scale;
		}
		if(lastPolygonId != PolygonManager.CurrentHeartId)
		{
			ChangePolygon();
		}
		lastPolygonId = PolygonManager.CurrentHeartId;
	}
	
	private void ChangingControl()
	{
		// Starts at float.MinValue, so an empty point list counts as finished on the first frame.
		float maxDistance = float.MinValue;
		for(int i = 0; i < polygon.objects.Length; i++)
		{
			// Points are paired by index, so the target polygon needs at least as many points as
			// this one.
			polygon.objects[i].transform.position = Vector3.Lerp(polygon.objects[i].transform.position, targetPolygon.objects[i].transform.position, Time.deltaTime * CHANGING_SPEED);
			float distance = Vector3.Distance(polygon.objects[i].transform.position, targetPolygon.objects[i].transform.position);
			if(distance > maxDistance)
			{
				maxDistance = distance;
			}
		}
		if(maxDistance < CHANGE_MAX_DISTANCE)
		{
			if(currentState == HeartState.WinChange)
			{
				currentState = HeartState.Win;
			}
			else
			{
				currentState = HeartState.Normal;
				if(LevelManager.CurrentLevel == 0 && PolygonManager.UnlockedPolygons > 1)
				{
					TutorialManager.ShowTutorial(TutorialType.Level01_SHAPE, true, true);
				}
			}
			// On finishing, each point is snapped exactly onto its target and its Changing flag is
			// cleared, leaving no leftover lerp error.
			polygonId = targetId;
			for(int i = 0; i < polygon.objects.Length; i++)
			{
				polygon.objects[i].Changing = false;
				polygon.objects[i].transform.position = targetPolygon.objects[i].transform.position;
			}
		}
	}

	private void HandleChangingColor()
	{
		// The win color is checked after the death color, so a finished level overrides death.
		Color targetColor = ColorsManager.CurrentHeartColor;
		Color targetParticlesColor = ColorsManager.CurrentHeartColor;
		if(GameManager.Health <= 0)
		{
			targetColor = ColorsManager.GetDeathColor();
			targetParticlesColor = ColorsManager.GetDeathParticlesColor();
			// While health is zero or below, the particle material and size are reassigned on
			// every call.
			particles1.renderer.material = deathParticlesMaterial;
			particles2.renderer.material = deathParticlesMaterial;
			particles1.startSize = 0.5f;
			particles2.startSize = 0.5f;
		}
		if(LevelManager.Finished)
		{
			targetColor = ColorsManager.GetWinColor();
			targetParticlesColor = ColorsManager.GetWinParticlesColor();
		}
		// The polygon color fades at COLOR_CHANGING_SPEED and snaps to the target once the
		// MathHelper color distance is under COLOR_MIN_DISTANCE.
		if(changingColor)
		{
			polygon.renderer.material.color = Color.Lerp(polygon.renderer.material.color, targetColor, Time.deltaTime * COLOR_CHANGING_SPEED);
			if(MathHelper.ColorDistance(polygon.renderer.material.color, targetColor) < COLOR_MIN_DISTANCE)
			{
				polygon.renderer.material.color = targetColor;
				changingColor = false;
			}
		}
		// Fading is switched on, and the particle start colors are set, on a frame whose target
		// equals the previous frame's target; lastColor is updated afterwards.
		if(lastColor == targetColor)
		{
			changingColor = true;
			particles1.startColor = targetParticlesColor;
			particles2.startColor = targetParticlesColor;
		}
		lastColor = targetColor;
	}
	
	private void ChangePolygon()
	{
		targetId = PolygonManager.CurrentHeartId;
		targetPolygon = PolygonManager.GetPolygon(targetId);
		// Resetting the timer restarts the pulse at phase zero once the change is over.
		normalTimer = 0f;
		currentState = HeartState.Changing;
		for(int i = 0; i < polygon.objects.Length; i++)
		{ 
			polygon.objects[i].Changing = true;
			// Each point's Target in the target polygon is mapped into this heart's own polygon by
			// finding the child with the same GameObject name, so the point names in both polygons
			// must match.
			if(targetPolygon.objects[i].Target != null)
			{
				string name = targetPolygon.objects[i].Target.gameObject.name;
				polygon.objects[i].Target = polygon.transform.FindChild(name).GetComponent<PolygonPoint>();
			}
			else
			{
				polygon.objects[i].Target = null;
			}
		}
	}
	
	private void HandleHit()
	{
		// A hit bounce has two phases. First the heart eases down to hitLocalScale until within
		// HIT_CHANGE_MAX. Then it eases back to one, after which wasHit clears and scaleControl
		// returns to small.
		if(wasHit)
		{
			if(shrinking)
			{
				transform.localScale = Vector3.Lerp(transform.localScale, hitLocalScale, Time.deltaTime * HIT_CHANGING_SPEED);
				if(Vector3.Distance(transform.localScale, hitLocalScale) < HIT_CHANGE_MAX)
				{
					shrinking = false;
				}
			}
			else
			{
				transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * HIT_CHANGING_SPEED);
				if(Vector3.Distance(transform.localScale, Vector3.one) < HIT_CHANGE_MAX)
				{
					wasHit = false;
					scaleControl.SetSmall();
				}
			}
		}
	}
	
	private void HandleEnd()
	{
		if(GameManager.Health <= 0 || LevelManager.Finished)
		{
			// endParticles makes the end burst happen only once, whether the level ended by death
			// or by a win.
			if(!endParticles)
			{
				endParticles = true;
				
				if(GameManager.Health <= 0)
				{
					GameObject partFirst = Instantiate(ParticlesPrefab, Vector3.zero, Quaternion.Euler(270f, 0f, 0f)) as GameObject;
					ParticleSystem particlesFirst = partFirst.GetComponent<ParticleSystem>();
					particlesFirst.startColor = ColorsManager.GetDeathParticlesColor();
					particlesFirst.renderer.material = deathParticlesMaterial;

				}
				else
				{
					// A win first enters WinChange; ChangingControl moves it to Win when the
					// points settle on the current target.
					currentState = HeartState.WinChange;
					scaleControl.SetAdditionalScale(WIN_SCALE);				
					
					GameObject partFirst = Instantiate(ParticlesPrefab, Vector3.zero, Quaternion.Euler(270f, 0f, 0f)) as GameObject;
					ParticleSystem particlesFirst = partFirst.GetComponent<ParticleSystem>();
					// The first win burst uses 80% of the prefab's start speed and the win
					// particle color; the second uses normal speed and the win color.
					particlesFirst.startSpeed = particlesFirst.startSpeed * 0.8f;
					particlesFirst.startColor = ColorsManager.GetWinParticlesColor();
					
					GameObject partSecond = Instantiate(ParticlesPrefab, Vector3.zero, Quaternion.Euler(270f, 0f, 0f)) as GameObject;
					ParticleSystem particlesSecond = partSecond.GetComponent<ParticleSystem>();
					particlesSecond.startColor = ColorsManager.GetWinColor();
				}
			}
		}
	}
	#region From Scripts
	public void OnHeartHit()
	{
		// A hit shakes the camera, starts the shrink phase that HandleHit plays, and keeps
		// scaleControl big until the bounce ends.
		CameraShakeControl.Shake(0.8f);
		wasHit = true;
		shrinking = true;
		scaleControl.SetBig();
		SoundsManager.Play("hit");	
	}		
	
	public void OnHeartGoodHit()
	{
		// A good hit emits one burst at the world origin in the current heart color.
		GameObject part = Instantiate(ParticlesPrefab, Vector3.zero, Quaternion.Euler(270f, 0f, 0f)) as GameObject;
		ParticleSystem particles = part.GetComponent<ParticleSystem>();
		particles.startColor = ColorsManager.CurrentHeartColor;	

		if(LevelManager.CurrentLevel == 0)
		{
			TutorialManager.ShowTutorial(TutorialType.Level01_FIRST_SCORE, true, true);
		}		
	}
	
	#endregion
}
