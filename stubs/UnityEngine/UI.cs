// Stand-in for the Unity engine (written for this project): UI components, events and pointer
// handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		/// <summary>
		/// Does nothing here; in Unity it forces layout and rendering updates on all canvases.
		/// </summary>
		public static void ForceUpdateCanvases() { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		internal readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (var l in listeners.ToList()) EngineLoop.Guard(() => l()); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		internal override void CopyState(Component original, Func<object, object> map)
		{
			base.CopyState(original, map);
			color = ((Graphic)original).color;
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		internal override void CopyState(Component original, Func<object, object> map)
		{
			base.CopyState(original, map);
			sprite = ((Image)original).sprite;
		}
	}

	public class Text : Graphic
	{
		public string text = "";
		internal override void CopyState(Component original, Func<object, object> map)
		{
			base.CopyState(original, map);
			text = ((Text)original).text;
		}
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		internal override void CopyState(Component original, Func<object, object> map)
		{
			base.CopyState(original, map);
			var o = (Button)original;
			interactable = o.interactable;
			// Copies listeners added with AddListener, which Unity does not carry into an
			// Instantiate clone.
			foreach (var l in o.onClick.listeners) onClick.AddListener((UnityAction)map(l));
		}
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition = 1;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public List<GameObject> hovered = new List<GameObject>();
		public Vector2 position;
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
