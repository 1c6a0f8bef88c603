/*
 * Holds the scene's colours on the instance stored in Awake and hands them out through static
 * getters, so none of them works before that Awake.
 */
using UnityEngine;

public class ColorsManager : MonoBehaviour
{
	private static ColorsManager instance;
	public static int UnlockedColors;
	
	public Color[] colors;
	public Color deathColor;
	public Color deathParticlesColor;
	public Color winColor;
	public Color winParticlesColor;
	
	void Awake()
	{
		instance = this;
	}
	
	public static Color CurrentHeartColor
	{
		get
		{
			// Heart id 0 takes colour 0, and any other id skips one slot: id 1 gives colour 2.
			return GetColor((PolygonManager.CurrentHeartId == 0) ? 0 : PolygonManager.CurrentHeartId + 1);
		}
	}
	
	public static Color GetColor(int id)
	{
		return instance.colors[id];
	}
	
	public static Color GetDeathColor()
	{
		return instance.deathColor;
	}
	
	public static Color GetDeathParticlesColor()
	{
		return instance.deathParticlesColor;
	}
	
	public static Color GetWinColor()
	{
		return instance.winColor;
	}
	
	public static Color GetWinParticlesColor()
	{
		return instance.winParticlesColor;
	}
}
