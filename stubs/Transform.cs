// Stand-in for the Unity engine's Transform and RectTransform: a parent and children, with world
// and local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public override Transform transform { get { return this; } }

		internal void CopyFrom(Transform t)
		{
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
			parentValue = t.parentValue;
			if (parentValue != null) parentValue.children[parentValue.children.IndexOf(t)] = this;
			children.AddRange(t.children);
			foreach (Transform c in children) c.parentValue = this;
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }

		/// <summary>Keeps the world pose, as the engine does.</summary>
		public void SetParent(Transform p)
		{
			// Only this form exists and it always keeps the world pose. Unity also has
			// SetParent(parent, worldPositionStays).
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			position = pos;
			rotation = rot;
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set
			{
				if (parentValue == null) { localPosition = value; return; }
				Vector3 d = Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position);
				Vector3 s = parentValue.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		/// <summary>Size of the rectangle, centred on its position.</summary>
		public Vector2 sizeDelta = new Vector2(100, 100);

		/// <summary>Bottom-left, top-left, top-right, bottom-right, in local space.</summary>
		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			// The corners are centred on the position. Unity places them by the rectangle's pivot,
			// which is only centred by default.
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			fourCornersArray[0] = new Vector3(-w, -h, 0);
			fourCornersArray[1] = new Vector3(-w, h, 0);
			fourCornersArray[2] = new Vector3(w, h, 0);
			fourCornersArray[3] = new Vector3(w, -h, 0);
		}
	}
}
