// Stand-ins for the NGUI widgets the GUI uses. They draw nothing: they keep what the game sets, for
// the host to print, and the slider sends a change of its value to its receiver, as the widget does.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public int lineWidth;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float m_Value = 1;

	public float sliderValue
	{
		get { return m_Value; }
		set
		{
			float old = m_Value;
			m_Value = Mathf.Clamp01(value);
			if (m_Value != old && eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, m_Value);
		}
	}
}
