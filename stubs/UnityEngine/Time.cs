// Stand-ins for the game engine's Time, WaitForSeconds (on scaled time) and Coroutine.
using System.Collections;

namespace UnityEngine
{
	public static class Time
	{
		// Scaled seconds since the program started; scene loads don't reset it.
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public class WaitForSeconds
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal bool m_Done;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
	}
}
