// Stand-ins for the game engine's built-in components. Nothing is rendered or heard: renderers,
// particle emitters and audio sources keep the state the game sets; animations keep their clips and
// states. The ground of CharacterController.Move is the plane y = 0.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The scene's first active camera.
		public static Camera main
		{
			get
			{
				// Unity's Camera.main returns the first enabled camera tagged MainCamera. This
				// stub ignores tags and takes the first active object that has any Camera.
				foreach (GameObject go in Engine.s_Objects)
					if (go.m_Active && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public enum CollisionFlags
	{
		None = 0,
		CollidedBelow = 4
	}

	public class CharacterController : Collider
	{
		public Vector3 velocity;

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			Vector3 end = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			if (end.y <= 0)
			{
				end.y = 0;
				flags = CollisionFlags.CollidedBelow;
			}
			transform.position = end;
			velocity = Time.deltaTime > 0 ? (end - start) / Time.deltaTime : Vector3.zero;
			return flags;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode
	{
		Default = 0,
		Loop = 2,
		ClampForever = 8
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public WrapMode wrapMode;
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<AnimationClip> m_Clips = new List<AnimationClip>();
		[System.NonSerialized] Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;

		public void AddClip(AnimationClip clip, string newName)
		{
			// This stub renames the passed clip itself to newName, whereas Unity adds a state
			// under newName and leaves the clip's name alone.
			clip.name = newName;
			m_Clips.Add(clip);
		}

		public AnimationClip GetClip(string name)
		{
			foreach (AnimationClip clip in m_Clips)
				if (clip.name == name)
					return clip;
			return null;
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_States.TryGetValue(name, out state) && GetClip(name) != null)
				{
					state = new AnimationState();
					state.name = name;
					state.length = GetClip(name).length;
					m_States[name] = state;
				}
				return state;
			}
		}

		public bool Play()
		{
			m_Playing = clip == null ? null : clip.name;
			return clip != null;
		}

		public bool Play(string animation)
		{
			m_Playing = animation;
			return GetClip(animation) != null;
		}

		/// <summary>
		/// Unity stops reporting a clip that is not looping once it ends. This stub reports the
		/// last name played until Stop or another Play.
		/// </summary>
		public bool IsPlaying(string name) { return m_Playing == name; }

		public void CrossFade(string animation) { Play(animation); }

		public void Stop() { m_Playing = null; }
	}
}
