// Stand-in for the iTween plug-in, as far as the game calls it: ValueTo eases a number from "from" to
// "to" over "time" seconds (easeInOutExpo) and sends each step to the "onupdate" method of the
// target's scripts, once a frame.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInOutExpo
	}

	float m_From;
	float m_To;
	float m_Time;
	float m_Elapsed;
	string m_OnUpdate;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_From = System.Convert.ToSingle(args["from"]);
		tween.m_To = System.Convert.ToSingle(args["to"]);
		tween.m_Time = System.Convert.ToSingle(args["time"]);
		tween.m_OnUpdate = (string)args["onupdate"];
	}

	// Stops the target's tweens; "value" is the only kind ValueTo makes.
	public static void Stop(GameObject target, string type)
	{
		foreach (Component component in target.m_Components.ToArray())
			if (component is iTween)
			{
				((iTween)component).enabled = false;
				Destroy(component);
			}
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		float t = m_Time > 0 ? Mathf.Clamp01(m_Elapsed / m_Time) : 1;
		gameObject.SendMessage(m_OnUpdate, m_From + (m_To - m_From) * EaseInOutExpo(t));
		if (t >= 1)
			Destroy(this);
	}

	static float EaseInOutExpo(float t)
	{
		if (t <= 0 || t >= 1)
			return t <= 0 ? 0 : 1;
		t *= 2;
		if (t < 1)
			return 0.5f * Mathf.Pow(2, 10 * (t - 1));
		return 0.5f * (2 - Mathf.Pow(2, -10 * (t - 1)));
	}
}
