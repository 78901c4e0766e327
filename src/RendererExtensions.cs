using UnityEngine;

public static class RendererExtensions
{
	// True while any part of the renderer's box is inside the camera's view.
	public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
	{
		Bounds bounds = renderer.bounds;
		Vector3 min = camera.WorldToViewportPoint(bounds.center - bounds.extents);
		Vector3 max = camera.WorldToViewportPoint(bounds.center + bounds.extents);
		return min.x < 1 && max.x > 0 && min.y < 1 && max.y > 0;
	}
}
