// Stand-in for the engine's built-in components: nothing is drawn or heard; boxes, views and logs are real.
using System;

namespace UnityEngine
{
	// A unit quad or cube, centred on the object and sized by its world scale.
	public class Renderer : Component
	{
		public Material material = new Material();

		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	[Serializable]
	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;

		// No shader runs here, so shader properties are not kept.
		public void SetFloat(string name, float value)
		{
		}
	}

	public class Texture : Object
	{
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
	}

	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }
	}

	// A trigger box: size and center in the object's own space.
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	// Orthographic, looking down +z; orthographicSize is half the view's height in world units.
	public class Camera : Component
	{
		public float orthographicSize = 300;
		public float pixelWidth = 800;
		public float pixelHeight = 600;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float height = orthographicSize * 2;
			return new Vector3(d.x / (height * pixelWidth / pixelHeight) + 0.5f, d.y / height + 0.5f, d.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float height = orthographicSize * 2;
			return transform.position + new Vector3((position.x / pixelWidth - 0.5f) * height * pixelWidth / pixelHeight, (position.y / pixelHeight - 0.5f) * height, position.z);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		// No sound device: the clip is logged.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("Playing " + clip.name + " at " + position);
		}
	}
}
