// Stand-in for the engine's runtime, not the engine: the scene, the frame step, time, input, layers,
// resources and the log. The host builds the scene, registers assets and calls Step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Reset()
		{
			scene.Clear();
			destroyed.Clear();
			touching.Clear();
			Resources.assets.Clear();
			Input.axes.Clear();
			Input.buttonsDown.Clear();
			LayerMask.names = new List<string> { "Default" };
			Time.time = 0;
			Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
		}

		// Keeps an asset out of the scene for Resources.Load.
		public static void Register(string path, Object asset)
		{
			scene.Remove(asset as GameObject);
			Resources.assets[path] = asset;
		}

		// One frame: dt is real time; game time moves on by dt scaled by Time.timeScale.
		public static void Step(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			foreach(MonoBehaviour script in All<MonoBehaviour>())
			{
				if(script.enabled && !script.started)
				{
					script.started = true;
					script.Message("Start", null);
				}
			}
			Triggers();
			foreach(string message in new[] { "Update", "LateUpdate" })
			{
				foreach(MonoBehaviour script in All<MonoBehaviour>())
				{
					if(script.enabled && script.started)
					{
						script.Message(message, null);
					}
				}
			}
			foreach(Object obj in destroyed)
			{
				if(obj is GameObject gameObject)
				{
					gameObject.transform.parent = null;
					scene.Remove(gameObject);
				}
				else
				{
					((Component)obj).gameObject.components.Remove((Component)obj);
				}
			}
			destroyed.Clear();
			Input.buttonsDown.Clear();
		}

		// Every component of type T in the scene, children included.
		internal static List<T> All<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach(GameObject obj in scene)
			{
				Collect(obj.transform, found);
			}
			return found;
		}

		private static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			foreach(Component c in t.gameObject.components)
			{
				if(c is T match)
				{
					found.Add(match);
				}
			}
			foreach(Transform child in t.children)
			{
				Collect(child, found);
			}
		}

		// Each pair of colliders that begins to overlap, still overlaps or stops is told so on both sides.
		private static void Triggers()
		{
			List<Collider> colliders = All<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					bool was = touching.Contains((a, b));
					string message = null;
					if(Overlap(a.bounds, b.bounds))
					{
						now.Add((a, b));
						message = was ? "OnTriggerStay" : "OnTriggerEnter";
					}
					else if(was)
					{
						message = "OnTriggerExit";
					}
					if(message != null && a.gameObject != b.gameObject)
					{
						a.gameObject.SendMessage(message, b);
						b.gameObject.SendMessage(message, a);
					}
				}
			}
			touching = now;
		}

		private static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 d = a.center - b.center;
			Vector3 e = a.extents + b.extents;
			return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static float realtimeSinceStartup;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class LayerMask
	{
		public static List<string> names = new List<string> { "Default" };

		public static int NameToLayer(string layerName)
		{
			return names.IndexOf(layerName);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			assets.TryGetValue(path, out Object asset);
			return asset;
		}
	}

	// Set by the host; a button is down for the one frame that follows.
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> buttonsDown = new HashSet<string>();

		public static float GetAxis(string axisName)
		{
			axes.TryGetValue(axisName, out float value);
			return value;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}
	}
}
