// Stand-in for UnityEngine.UI and UnityEngine.Events: the values the UI would show, and button
// clicks as events. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			_listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction listener in _listeners.ToArray())
			{
				listener();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;

		public Texture mainTexture
		{
			get { return sprite?.texture; }
		}
	}

	public class RawImage : Component
	{
		public Texture texture;
	}

	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class Button : Component
	{
		public UnityEvent onClick = new UnityEvent();
	}
}
