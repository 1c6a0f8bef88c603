using UnityEngine;

/// <summary>
/// Target is rewired whenever the heart takes a new shape.
/// </summary>
public class PolygonPoint : MonoBehaviour
{
	public bool Changing;
	// The point this one joins to.
	public PolygonPoint Target;
}
