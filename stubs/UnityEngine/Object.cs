// Stand-in for the engine's object model, not the engine: objects, components and the scripts' messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int lastID;
		private int instanceID = ++lastID;

		public virtual string name { get; set; }

		public int GetInstanceID()
		{
			return instanceID;
		}

		// Copies a GameObject with its children and components; the copy enters the scene.
		public static Object Instantiate(Object original)
		{
			// Only GameObjects can be copied here; any other Object fails the cast. Unity's
			// Instantiate also accepts components and assets.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name += "(Clone)";
			return copy;
		}

		// Marks the object; it leaves the scene at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.destroyed.Add(obj);
		}
	}

	public class GameObject : Object
	{
		public int layer;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform
		{
			get { return GetComponent<Transform>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public static GameObject Find(string name)
		{
			foreach(GameObject obj in Engine.All<Transform>().ConvertAll(t => t.gameObject))
			{
				if(obj.name == name)
				{
					return obj;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.Find(c => c is T) as T;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the named method, private ones too, on every script of this object.
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently here. With its default options,
			// Unity's SendMessage logs an error when no receiver is found.
			foreach(Component c in components.ToArray())
			{
				(c as MonoBehaviour)?.Message(methodName, value);
			}
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.layer = layer;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach(Component c in components)
			{
				if(!(c is Transform))
				{
					copy.components.Add(c.Copy(copy));
				}
			}
			foreach(Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public Collider collider
		{
			get { return gameObject.GetComponent<Collider>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		// Fields are copied as the engine serializes them: arrays and [Serializable] classes by value.
		internal Component Copy(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			for(Type type = GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// References to objects or components inside the copied hierarchy still point
					// at the originals here. Unity's Instantiate redirects them to the copies.
					field.SetValue(copy, CopyValue(field.GetValue(this)));
				}
			}
			return copy;
		}

		private static object CopyValue(object value)
		{
			if(value is Array array)
			{
				array = (Array)array.Clone();
				for(int i = 0; i < array.Length; i++)
				{
					array.SetValue(CopyValue(array.GetValue(i)), i);
				}
				return array;
			}
			if(value != null && !(value is Object) && value.GetType().Assembly != typeof(object).Assembly && value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			}
			return value;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Message(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new object[] { value }, null);
			}
		}
	}
}
