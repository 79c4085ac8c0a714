// Stand-in for the game engine's Transform: local position, rotation and scale under a parent, and
// the world values they give. Setting the parent keeps the world position and rotation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[System.NonSerialized] internal Transform m_Parent;
		[System.NonSerialized] internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			// Unlike Unity, localScale is left as is, so the world scale is not kept.
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (m_Parent != null)
					m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null)
					value.m_Children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.Scale(), localPosition); }
			set
			{
				if (m_Parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
				Vector3 scale = m_Parent.Scale();
				localPosition = new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
			}
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		Vector3 Scale() { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.Scale(), localScale); }

		static float Divide(float value, float scale) { return scale == 0 ? value : value / scale; }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		// A direct child by name.
		public Transform FindChild(string name)
		{
			// A name with "/" finds nothing here; Unity reads it as a path to deeper children.
			foreach (Transform child in m_Children)
				if (child.name == name)
					return child;
			return null;
		}
	}
}
