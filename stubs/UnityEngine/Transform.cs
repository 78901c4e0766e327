// Stand-in for the engine's Transform: a child's world position is its parent's plus its local position.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		private Transform parentXform;

		public Vector3 position
		{
			get { return parentXform == null ? localPosition : parentXform.position + localPosition; }
			set { localPosition = parentXform == null ? value : value - parentXform.position; }
		}

		public Vector3 lossyScale
		{
			get { return parentXform == null ? localScale : Vector3.Scale(parentXform.lossyScale, localScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		// Only a root object is in the scene's list; a child is reached through its parent.
		public Transform parent
		{
			get { return parentXform; }
			set
			{
				if(parentXform != null)
				{
					parentXform.children.Remove(this);
				}
				else
				{
					Engine.scene.Remove(gameObject);
				}
				parentXform = value;
				if(value != null)
				{
					value.children.Add(this);
				}
				else
				{
					Engine.scene.Add(gameObject);
				}
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.name == name);
		}

		// Turns about an axis in the object's own space.
		public void Rotate(Vector3 axis, float degrees)
		{
			rotation = rotation * Quaternion.AngleAxis(degrees, axis);
		}

		// The old form: turns about a world axis through the object's own position.
		public void RotateAround(Vector3 axis, float degrees)
		{
			rotation = Quaternion.AngleAxis(degrees, axis) * rotation;
		}
	}
}
