// Stand-in for the game engine's Component, Behaviour and MonoBehaviour. The engine calls a
// MonoBehaviour's messages (Awake, OnEnable, Start, Update, ...) by name, whatever their access.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		[System.NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public ParticleEmitter particleEmitter { get { return m_GameObject.particleEmitter; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[System.NonSerialized] internal bool m_Awoken;
		[System.NonSerialized] internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, null, false), methodName);
		}

		// Stops the coroutines this behaviour started by that name.
		public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }
	}
}
