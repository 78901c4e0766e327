using UnityEngine;

public static class Utility
{
	// Mirrors the sprite: the sign of the z scale tells which way it faces.
	public static void FlipSprite(GameObject obj, Vector3 scale)
	{
		obj.transform.localScale = new Vector3(scale.x, scale.y, -scale.z);
	}
}
