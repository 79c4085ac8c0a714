// Stand-in for the game engine's GameObject. `active` is the object's own flag, as in the engine's
// API of that generation: a child keeps its own unless SetActiveRecursively sets it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		// False for prefabs (assets): not updated, not found.
		internal bool m_InScene;
		Transform m_Transform;

		public GameObject(string name)
		{
			this.name = name;
			m_InScene = !Engine.MakingAssets;
			if (m_InScene)
				Engine.s_Objects.Add(this);
			m_Transform = AddComponent<Transform>();
		}

		public Transform transform { get { return m_Transform; } }

		public bool active
		{
			get { return m_Active; }
			set
			{
				if (m_Active == value)
					return;
				m_Active = value;
				Engine.ActiveChanged(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in m_Components)
				if (component is T)
					return (T)component;
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)System.Activator.CreateInstance(typeof(T), true);
			component.m_GameObject = this;
			m_Components.Add(component);
			Engine.Wake(component);
			return component;
		}

		// The components of this object and its descendants that are active.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			CollectComponents(found);
			return found.ToArray();
		}

		void CollectComponents<T>(List<T> found) where T : Component
		{
			if (m_Active)
				foreach (Component component in m_Components)
					if (component is T)
						found.Add((T)component);
			foreach (Transform child in m_Transform.m_Children)
				child.gameObject.CollectComponents(found);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		// An active scene object with this name.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.s_Objects)
				if (go.m_Active && go.name == name)
					return go;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}
}
