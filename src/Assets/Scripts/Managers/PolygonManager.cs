/*
 * Gives static access by index to the scene's polygons through the instance stored in Awake.
 */
using UnityEngine;

public class PolygonManager : MonoBehaviour
{
	private static PolygonManager instance;
	public static int CurrentHeartId;
	public static int UnlockedPolygons;
	
	public Polygon[] polygons;
	
	void Awake()
	{
		instance = this;
	}
	
	public static Polygon GetPolygon(int id)
	{
		return instance.polygons[id];
	}
}
