using UnityEngine;

/// <summary>
/// Heart points glide onto the points of the same index in a new shape.
/// </summary>
public class Polygon : MonoBehaviour
{
	// The corner points, children of this transform.
	public PolygonPoint[] objects;
}
