/*
 * Euclidean distance between two colours over all four channels, alpha included.
 */
using UnityEngine;

public static class MathHelper
{
	public static float ColorDistance(Color a, Color b)
	{
		return Mathf.Sqrt((a.r - b.r) * (a.r - b.r) + (a.g - b.g) * (a.g - b.g) + (a.b - b.b) * (a.b - b.b) + (a.a - b.a) * (a.a - b.a));
	}
}
