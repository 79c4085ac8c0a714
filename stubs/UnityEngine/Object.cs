// Stand-in for the game engine's UnityEngine.Object: the base of objects and components. A destroyed
// object compares equal to null and converts to false, as in the engine.
namespace UnityEngine
{
	public class Object
	{
		[System.NonSerialized] internal bool m_Destroyed;
		[System.NonSerialized] string m_Name;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Copies a game object with its children and components into the scene.
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }

		// Destroyed at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				Engine.s_Destroys.Add(obj);
		}

		public override string ToString() { return name; }
	}
}
