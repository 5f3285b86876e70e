// Stands in for the Unity engine: where an object stands, local to its parent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Position, rotation and scale of an object, local to its parent; scale stays out of the
	/// world pose, since nothing is drawn.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTform;

		///////////////////////////////////////////////////////////////////////////
		// Properties
		///////////////////////////////////////////////////////////////////////////

		// Keeps the world pose, as the engine does.
		public Transform parent
		{
			get { return parentTform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Attach(value);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Transform root { get { return parent == null ? this : parent.root; } }

		///////////////////////////////////////////////////////////////////////////
		// Public methods
		///////////////////////////////////////////////////////////////////////////

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			if(relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
			else
				rotation = Quaternion.Euler(xAngle, yAngle, zAngle) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		// Turns forward toward the point, keeping the world's up.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 way = worldPosition - position;
			float yaw = MathF.Atan2(way.x, way.z);
			float pitch = -MathF.Atan2(way.y, MathF.Sqrt(way.x * way.x + way.z * way.z));
			rotation = Quaternion.Euler(pitch / Mathf.Deg2Rad, yaw / Mathf.Deg2Rad, 0);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		///////////////////////////////////////////////////////////////////////////
		// Private methods
		///////////////////////////////////////////////////////////////////////////

		// Keeps the local pose.
		internal void Attach(Transform newParent)
		{
			if(parentTform != null)
				parentTform.children.Remove(this);
			parentTform = newParent;
			if(newParent != null)
				newParent.children.Add(this);
		}
	}

	/// <summary>
	/// Axes a rotation is given in.
	/// </summary>
	public enum Space
	{
		World,
		Self
	}
}
