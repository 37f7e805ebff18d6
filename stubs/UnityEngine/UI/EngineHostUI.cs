// Part of the stand-in of the Unity engine: the host's side of UnityEngine.UI (read the texts, use the controls by
// the name of their object, as a player's tap would).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>The text of every active and enabled UI Text, in scene order.</summary>
		public static List<string> UITexts()
		{
			var list = new List<string>();
			foreach (Text t in Object.FindObjectsOfType<Text>())
				if (t.enabled) list.Add(t.text);
			return list;
		}

		/// <summary>Invokes onClick of the Button on the active object named objectName; false if there is none or it is not interactable.</summary>
		public static bool ClickButton(string objectName)
		{
			Button b = UIControl<Button>(objectName);
			if (b == null) return false;
			b.onClick.Invoke();
			return true;
		}

		/// <summary>Types text into the InputField on objectName (onValueChanged, then onEndEdit).</summary>
		public static bool TypeText(string objectName, string text)
		{
			InputField f = UIControl<InputField>(objectName);
			if (f == null) return false;
			f.text = text;
			f.onEndEdit.Invoke(f.text);
			return true;
		}

		/// <summary>Sets the Slider on objectName (clamped; onValueChanged fires on a change).</summary>
		public static bool SetSlider(string objectName, float value)
		{
			Slider s = UIControl<Slider>(objectName);
			if (s == null) return false;
			s.value = value;
			return true;
		}

		/// <summary>Sets the Toggle on objectName (onValueChanged fires on a change).</summary>
		public static bool SetToggle(string objectName, bool isOn)
		{
			Toggle t = UIControl<Toggle>(objectName);
			if (t == null) return false;
			t.isOn = isOn;
			return true;
		}

		static T UIControl<T>(string objectName) where T : Selectable
		{
			foreach (T c in Object.FindObjectsOfType<T>())
				if (c.gameObject.name == objectName && c.IsInteractable()) return c;
			return null;
		}
	}
}
