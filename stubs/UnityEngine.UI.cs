// Stand-in for Unity's UI (UnityEngine.UI): the state of texts, images and dropdowns, with
// only the members the game calls. It draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Dropdown : Component
	{
		public class OptionData
		{
			public string text;
		}

		public class DropdownEvent
		{
			List<Action<int>> listeners = new List<Action<int>>();
			public void AddListener(Action<int> call) { listeners.Add(call); }
			public void Invoke(int value) { foreach (Action<int> call in listeners) call(value); }
		}

		public List<OptionData> options = new List<OptionData>();
		public Text captionText = new Text();
		public DropdownEvent onValueChanged = new DropdownEvent();
		int iValue;

		// As in Unity: a new value within the options shows its text and runs the listeners.
		public int value
		{
			get { return iValue; }
			set
			{
				if (value == iValue || options.Count == 0) return;
				iValue = Math.Clamp(value, 0, options.Count - 1);
				captionText.text = options[iValue].text;
				onValueChanged.Invoke(iValue);
			}
		}
	}
}
