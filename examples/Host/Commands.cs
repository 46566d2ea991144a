// The host's typed commands: wait, press, down/up, mouse, hover, click, screen, list, inspect, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Turns one typed command into engine input or a text report. The key, click and wait commands
	/// advance the frame loop so their effect shows. The mouse and hover commands only move the
	/// pointer.
	/// </summary>
	public static class Commands
	{
		public static void Run(Game game, string command, string argument)
		{
			switch (command)
			{
				// Seconds become frames in Game.Frames: 0.5 seconds at a 0.02 step is 25 frames.
				case "wait": game.Frames(float.Parse(argument, CultureInfo.InvariantCulture)); break;
				// press holds the key for one frame only, while down and up keep it held or
				// released across frames.
				case "press": Input.Press(Key(argument)); game.Frame(); break;
				case "down": Input.SetKey(Key(argument), true); game.Frame(); break;
				case "up": Input.SetKey(Key(argument), false); game.Frame(); break;
				case "mouse":
					// "mouse 400 300" gives (400, 300, 0). A missing number throws, and Execute
					// prints the message.
					var xy = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
					Input.SetMousePosition(new Vector3(xy[0], xy[1]));
					break;
				case "hover": Input.SetMousePosition(ScreenPoint(Find(argument))); break;
				case "click": Click(game, Find(argument)); break;
				case "screen": game.Output.Write(Screen()); break;
				case "list": game.Output.Write(List(argument)); break;
				case "inspect": game.Output.Write(Inspect(Find(argument))); break;
				case "quit": game.Quit(); break;
				default: throw new ArgumentException("unknown command " + command);
			}
		}

		/// <summary>
		/// Parsing ignores case, so "space" gives KeyCode.Space. An unknown name throws.
		/// </summary>
		static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

		public static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		/// <summary>The active object by name or path a/b/c, with #N for the N-th (from 1) of that name.</summary>
		public static GameObject Find(string name)
		{
			var index = 1;
			// A # in first position is kept as part of the name. "Answer#2" gives the second match
			// for Answer.
			var hash = name.LastIndexOf('#');
			if (hash > 0) { index = int.Parse(name.Substring(hash + 1)); name = name.Substring(0, hash); }
			// Matching the path suffix after a slash means "Text" finds Canvas/Button/Text but not
			// MyText. Matches keep the order of EngineLoop's object list.
			var found = EngineLoop.AllObjects().Where(o => o.activeInHierarchy && ("/" + PathOf(o)).EndsWith("/" + name)).ToList();
			if (found.Count < index) throw new ArgumentException("no active object " + name + (hash > 0 ? "#" + index : ""));
			return found[index - 1];
		}

		static bool OnCanvas(GameObject go) { return go.transform is RectTransform; }

		public static Vector3 ScreenPoint(GameObject go)
		{
			// UI objects are already placed in screen pixels. World objects go through the main
			// camera, or stay as they are when there is no camera.
			return OnCanvas(go) || Camera.main == null ? go.transform.position : Camera.main.WorldToScreenPoint(go.transform.position);
		}

		public static void Click(Game game, GameObject go)
		{
			// There are three routes. A Button has its listeners invoked. An object with pointer
			// handlers up its parent chain, or any UI object, gets synthetic pointer events.
			// Anything else gets a real mouse press at its screen point.
			var button = go.GetComponent<Button>();
			if (button != null)
			{
				if (button.interactable && button.enabled) button.onClick.Invoke();
				game.Frame();
				return;
			}
			// Only the nearest object in the chain that has enabled handlers contributes; handlers
			// further up are never reached.
			var handlers = go.GetComponentsInParentChain<IEventSystemHandler>();
			if (handlers.Any() || OnCanvas(go))
			{
				var data = new PointerEventData { position = go.transform.position };
				for (var t = go.transform; t != null; t = t.parent) data.hovered.Add(t.gameObject);
				// Events go down, up, then click, each wrapped in Guard, so one handler's
				// exception is recorded and the rest still run.
				foreach (var h in handlers.OfType<IPointerDownHandler>()) EngineLoop.Guard(() => h.OnPointerDown(data));
				foreach (var h in handlers.OfType<IPointerUpHandler>()) EngineLoop.Guard(() => h.OnPointerUp(data));
				foreach (var h in handlers.OfType<IPointerClickHandler>()) EngineLoop.Guard(() => h.OnPointerClick(data));
				game.Frame();
				return;
			}
			Input.SetMousePosition(ScreenPoint(go));
			// The press holds Mouse0 for the next frame only, so that frame sends OnMouseDown and
			// the frame after it sends OnMouseUp.
			Input.Press(KeyCode.Mouse0);
			game.Frame();
		}

		static List<IEventSystemHandler> GetComponentsInParentChain<T>(this GameObject go)
		{
			for (var t = go.transform; t != null; t = t.parent)
			{
				var found = t.gameObject.GetComponents<IEventSystemHandler>().Where(h => ((Behaviour)h).enabled).ToList();
				if (found.Any()) return found;
			}
			return new List<IEventSystemHandler>();
		}

		public static string Screen()
		{
			var text = new StringBuilder();
			foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
				text.AppendLine(PathOf(t.gameObject) + ": " + t.text);
			foreach (var label in EngineLoop.Labels)
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "label ({0:F0}, {1:F0}): {2}", label.Key.x, label.Key.y, label.Value));
			// Each image prints as text art sampled at every fourth pixel, from near the top row
			// down. Transparent pixels give a space, mostly green ones give @, and all others give
			// #. A texture 64 pixels wide gives 16 characters per row.
			foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.sprite != null && i.sprite.texture.Applied > 0))
			{
				text.AppendLine(PathOf(image.gameObject) + ":");
				var tex = image.sprite.texture;
				for (var y = tex.height - 4; y >= 0; y -= 4)
				{
					var row = new StringBuilder();
					for (var x = 0; x < tex.width; x += 4)
					{
						var c = tex.GetPixel(x, y);
						row.Append(c.a == 0 ? ' ' : c.g > 0.5f && c.r < 0.5f ? '@' : '#');
					}
					text.AppendLine(row.ToString().TrimEnd());
				}
			}
			return text.ToString();
		}

		public static string List(string typeName)
		{
			var text = new StringBuilder();
			foreach (var go in EngineLoop.AllObjects().Where(o => o.activeInHierarchy))
				if (go.GetComponents<Component>().Any(c => c.GetType().Name == typeName || c.GetType().BaseType != null && c.GetType().BaseType.Name == typeName))
					text.AppendLine(PathOf(go) + " " + go.transform.position);
			return text.ToString();
		}

		public static string Inspect(GameObject go)
		{
			var text = new StringBuilder(PathOf(go) + " " + go.transform.position + (go.tag != "Untagged" ? " tag " + go.tag : "") + Environment.NewLine);
			foreach (var c in go.GetComponents<Component>())
			{
				text.AppendLine("  " + c.GetType().Name);
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					text.AppendLine("    " + f.Name + " = " + Show(f.GetValue(c)));
				// Indexers and members declared on Component or Object themselves are skipped. A
				// getter that throws shows its message in parentheses.
				foreach (var p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object)))
				{
					object value;
					try { value = p.GetValue(c); } catch (Exception e) { value = "(" + (e.InnerException ?? e).Message + ")"; }
					text.AppendLine("    " + p.Name + " = " + Show(value));
				}
			}
			return text.ToString();
		}

		static string Show(object value)
		{
			if (value == null) return "null";
			var obj = value as UnityEngine.Object;
			// Unity objects test false once destroyed, so a dangling reference prints (destroyed)
			// instead of a name.
			if (!ReferenceEquals(obj, null)) return obj ? obj.name : "(destroyed)";
			if (value is string) return "\"" + value + "\"";
			var items = value as System.Collections.IEnumerable;
			// Strings are handled above, because they are also IEnumerable and would otherwise
			// print as a list of characters.
			if (items != null) return "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]";
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
