// Stand-in for Unity's UI and event system (UnityEngine.UI.dll), see Object.cs: only the members
// the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call) { listeners.Add(call); }

			public void Invoke()
			{
				foreach (Action call in listeners.ToArray()) call();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		// true while the player stand-in presses a UI button
		internal bool pointerOverUI;

		public bool IsPointerOverGameObject() { return pointerOverUI; }
	}
}
