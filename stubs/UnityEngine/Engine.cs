// The engine stand-in's own host-facing part, not an engine API: the scene's objects, scene loads,
// copies (Instantiate), Unity messages called by name, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// One frame of real time.
		public const float FrameTime = 1f / 30f;
		// Builds the scene's objects; called by every load (the host's scene builder).
		public static Action SceneBuilder;
		// While true, new game objects are prefabs (assets) outside the scene.
		public static bool MakingAssets;
		public static bool QuitRequested;
		// Exceptions thrown by the game's scripts: logged, and the game goes on, as in the engine.
		public static List<Exception> Errors = new List<Exception>();

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Object> s_Destroys = new List<Object>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static bool s_Loading;

		public static List<GameObject> SceneObjects { get { return s_Objects; } }

		// Destroys the scene and builds it again; Awake and OnEnable run once it is built.
		public static void Load()
		{
			// Clearing the old scene sends OnDisable to the behaviours of active objects but never
			// sends OnDestroy, unlike Unity, which calls OnDestroy on every behaviour of a scene
			// it unloads.
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Active)
					ActiveChanged(go, false);
				go.m_Destroyed = true;
				foreach (Component component in go.m_Components)
					component.m_Destroyed = true;
			}
			s_Objects = new List<GameObject>();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			s_Loading = true;
			try
			{
				SceneBuilder();
			}
			finally
			{
				s_Loading = false;
				MakingAssets = false;
			}
			foreach (GameObject go in s_Objects.ToArray())
				foreach (Component component in go.m_Components.ToArray())
					Wake(component);
		}

		// Awake (once) and OnEnable, for a behaviour that enters the scene active.
		internal static void Wake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			GameObject go = component.m_GameObject;
			if (behaviour == null || s_Loading || !go.m_InScene || !go.m_Active || go.m_Destroyed || behaviour.m_Destroyed)
				return;
			if (!behaviour.m_Awoken)
			{
				behaviour.m_Awoken = true;
				Call(behaviour, "Awake", null, false);
			}
			if (behaviour.enabled)
				Call(behaviour, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject go) { ActiveChanged(go, go.m_Active); }

		static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component component in go.m_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (active)
					Wake(component);
				else if (behaviour != null && behaviour.m_Awoken && behaviour.enabled && go.m_InScene)
					Call(behaviour, "OnDisable", null, false);
			}
		}

		static bool IsRunning(MonoBehaviour behaviour)
		{
			GameObject go = behaviour.m_GameObject;
			return !behaviour.m_Destroyed && behaviour.enabled && !go.m_Destroyed && go.m_Active && go.m_InScene;
		}

		// Calls a method by name whatever its access, with the value where it takes one.
		internal static object Call(Component target, string methodName, object value, bool hasValue)
		{
			MethodInfo method = FindMethod(target.GetType(), methodName, hasValue);
			if (method == null)
				return null;
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static MethodInfo FindMethod(Type type, string methodName, bool hasValue)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods.TryGetValue(type, out methods))
				s_Methods[type] = methods = new Dictionary<string, MethodInfo>();
			string key = methodName + (hasValue ? "(value)" : "()");
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = method.GetParameters().Length;
					if (method.Name == methodName && (count == 0 || (count == 1 && hasValue)) && (found == null || count == 1))
						found = method;
				}
			methods[key] = found;
			return found;
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
		{
			foreach (Component component in go.m_Components.ToArray())
				if (component is MonoBehaviour)
					Call(component, methodName, value, hasValue);
		}

		// Runs the routine to its first yield, then once a frame from the next frame on.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.m_Owner = owner;
			coroutine.m_Routine = routine;
			coroutine.m_Name = name;
			if (routine == null)
				return coroutine;
			Step(coroutine);
			if (!coroutine.m_Done)
				s_Coroutines.Add(coroutine);
			return coroutine;
		}

		static void Step(Coroutine coroutine)
		{
			try
			{
				coroutine.m_Done = !coroutine.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				coroutine.m_Done = true;
			}
			if (coroutine.m_Done)
				return;
			WaitForSeconds wait = coroutine.m_Routine.Current as WaitForSeconds;
			coroutine.m_ResumeFrame = Time.frameCount + 1;
			coroutine.m_ResumeTime = wait == null ? 0 : Time.time + wait.m_Seconds;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Coroutine coroutine in s_Coroutines)
				if (coroutine.m_Owner == owner && coroutine.m_Name == name)
					coroutine.m_Done = true;
		}

		// One frame of FrameTime real seconds, scaled by Time.timeScale: pending Starts, Update,
		// coroutines, LateUpdate, then the destroys.
		public static void Frame()
		{
			// The clock always moves by the fixed FrameTime scaled by timeScale, unlike Unity,
			// where deltaTime is the measured length of the last frame; for example, a timeScale
			// of 0.5 gives 1/60 s each frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects)
				foreach (Component component in go.m_Components)
					if (component is MonoBehaviour)
						behaviours.Add((MonoBehaviour)component);
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.m_Started && IsRunning(behaviour))
				{
					behaviour.m_Started = true;
					IEnumerator routine = Call(behaviour, "Start", null, false) as IEnumerator;
					if (routine != null)
						StartCoroutine(behaviour, routine, null);
				}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.m_Started && IsRunning(behaviour))
					Call(behaviour, "Update", null, false);
			foreach (Coroutine coroutine in s_Coroutines.ToArray())
			{
				// A coroutine ends with its behaviour's object, or when that object is deactivated.
				if (coroutine.m_Owner == null || !coroutine.m_Owner.m_GameObject.m_Active)
					coroutine.m_Done = true;
				if (!coroutine.m_Done && Time.frameCount >= coroutine.m_ResumeFrame && Time.time >= coroutine.m_ResumeTime)
					Step(coroutine);
			}
			s_Coroutines.RemoveAll(delegate(Coroutine coroutine) { return coroutine.m_Done; });
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.m_Started && IsRunning(behaviour))
					Call(behaviour, "LateUpdate", null, false);
			FlushDestroys();
		}

		// Destroys what Object.Destroy asked for.
		public static void FlushDestroys()
		{
			Object[] destroys = s_Destroys.ToArray();
			s_Destroys.Clear();
			foreach (Object obj in destroys)
			{
				Component component = obj as Component;
				// A destroyed component only leaves its object, with no OnDisable or OnDestroy
				// sent, unlike Unity, which calls both on an enabled behaviour it destroys.
				if (component != null)
				{
					component.m_GameObject.m_Components.Remove(component);
					component.m_Destroyed = true;
				}
				else
					DestroyObject((GameObject)obj);
			}
		}

		static void DestroyObject(GameObject go)
		{
			if (go.m_Destroyed)
				return;
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyObject(child.gameObject);
			// Destroying a whole object sends OnDisable through ActiveChanged but never OnDestroy,
			// unlike Unity.
			if (go.m_Active)
				ActiveChanged(go, false);
			if (go.transform.m_Parent != null)
				go.transform.m_Parent.m_Children.Remove(go.transform);
			go.m_Destroyed = true;
			foreach (Component component in go.m_Components)
				component.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		// Instantiate: copies the object with its children and components into the scene. Public
		// fields (all fields of the stand-in's own components) are copied; those that point inside
		// the copied hierarchy, and [Serializable] plain classes, are copied to point at the copies.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			bool makingAssets = MakingAssets;
			MakingAssets = false;
			GameObject copy = CopyTree(original, null, copies);
			MakingAssets = makingAssets;
			copy.name = original.name + "(Clone)";
			// The root copy is always made active, unlike Unity, whose Instantiate keeps the
			// original's active state; children keep their own state through CopyTree.
			copy.m_Active = true;
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, copies);
			foreach (Object obj in new List<Object>(copies.Values))
				if (obj is MonoBehaviour)
					Wake((Component)obj);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.m_Active = original.m_Active;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.m_Parent = parent;
			if (parent != null)
				parent.m_Children.Add(copy.transform);
			foreach (Component component in original.m_Components)
				if (!(component is Transform))
				{
					Component added = (Component)Activator.CreateInstance(component.GetType(), true);
					added.m_GameObject = copy;
					copy.m_Components.Add(added);
					copies[component] = added;
				}
			foreach (Transform child in original.transform.m_Children)
				CopyTree(child.gameObject, copy.transform, copies);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> copies)
		{
			for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsNotSerialized && (field.IsPublic || t.Assembly == typeof(Engine).Assembly)
					    && !typeof(Delegate).IsAssignableFrom(field.FieldType))
						field.SetValue(to, CopyValue(field.GetValue(from), copies));
		}

		static object CopyValue(object value, Dictionary<Object, Object> copies)
		{
			Object obj = value as Object;
			Array array = value as Array;
			if (!ReferenceEquals(obj, null))
			{
				Object copy;
				return copies.TryGetValue(obj, out copy) ? copy : obj;
			}
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), copies), i);
				return copy;
			}
			if (value != null && value.GetType().IsClass && value.GetType().IsSerializable && value.GetType().Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, copies);
				return copy;
			}
			return value;
		}
	}
}
