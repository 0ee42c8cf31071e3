// Stand-in for looking at an NGUI screen (not part of NGUI): what the active objects show, one
// line each, and typing into an input, for the program's start and the tests.
using System.Collections.Generic;
using UnityEngine;

public static class NGUIScreen
{
	/// <summary>One line per active object that shows something: its path, then
	/// label "text", sprite "name", input "text", checkbox on/off, and [tap] when a tap would reach
	/// a handler (a button, a listener's onClick or onPress, a component's OnClick) and its
	/// collider is not switched off.</summary>
	public static List<string> Describe()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Engine.allObjects())
		{
			if (!go.activeInHierarchy)
				continue;
			string line = string.Empty;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.text.Length > 0)
				line += " label \"" + oneLine(label.text) + "\"";
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.spriteName.Length > 0)
				line += " sprite \"" + sprite.spriteName + "\"";
			UIInput input = go.GetComponent<UIInput>();
			if (input != null)
				line += " input \"" + oneLine(input.text) + "\"";
			UICheckbox checkbox = go.GetComponent<UICheckbox>();
			if (checkbox != null)
				line += checkbox.isChecked ? " checkbox on" : " checkbox off";
			if (tappable(go))
				line += " [tap]";
			if (line.Length > 0)
				lines.Add(Engine.PathOf(go) + line);
		}
		return lines;
	}

	/// <summary>Types into the object's input (replacing its text); false when it has none or is
	/// not active.</summary>
	public static bool Type(GameObject go, string text)
	{
		UIInput input = go == null ? null : go.GetComponent<UIInput>();
		if (input == null || !go.activeInHierarchy)
			return false;
		input.text = text;
		return true;
	}

	static bool tappable(GameObject go)
	{
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled)
			return false;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			if (mb is UIButton)
				return true;
			UIEventListener listener = mb as UIEventListener;
			if (listener != null)
			{
				if (listener.onClick != null || listener.onPress != null)
					return true;
			}
			else if (Engine.findMethod(mb.GetType(), "OnClick", 0) != null)
				return true;
		}
		return false;
	}

	static string oneLine(string text)
	{
		return text.Replace("\r", string.Empty).Replace("\n", "\\n");
	}
}
