// Stand-in for the Unity engine (written for this project): the player loop that the host drives,
// the messages of a frame, scenes, time, input and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's part that examples/Host drives: scenes, frames, input and what is shown.</summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Component> Components = new List<Component>();
		internal static readonly List<Object> PendingDestroy = new List<Object>();
		internal static bool Building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string PendingScene;
		internal static string ActiveScene = "";
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		static GameObject mouseOver, mouseDownOn;

		/// <summary>The folder that holds Assets/Resources (src/).</summary>
		public static string ResourceRoot = ".";
		/// <summary>Game time of one frame, in seconds.</summary>
		public static float FrameStep = 0.02f;
		public static bool QuitRequested;
		/// <summary>GUI labels drawn by OnGUI in the last frame.</summary>
		public static readonly List<KeyValuePair<Rect, string>> Labels = new List<KeyValuePair<Rect, string>>();
		/// <summary>Exceptions thrown by messages and listeners, as Unity's console shows them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Destroys every object and builds the scene registered under the name.</summary>
		public static void LoadNow(string name)
		{
			foreach (var o in Objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(o);
			Objects.Clear();
			Components.Clear();
			touching.Clear();
			mouseOver = mouseDownOn = null;
			PendingScene = null;
			ActiveScene = name;
			if (!scenes.ContainsKey(name)) throw new ArgumentException("No scene registered as " + name);
			Building = true;
			try { scenes[name](); }
			finally { Building = false; }
			foreach (var c in Components.ToList())
				if (c.gameObject.activeInHierarchy) AwakeComponent(c);
		}

		public static IEnumerable<GameObject> AllObjects() { return Objects.Where(o => !o.destroyed).ToList(); }
		internal static IEnumerable<Component> AllComponents() { return Components.Where(c => !c.destroyed).ToList(); }

		internal static void AwakeTree(GameObject root)
		{
			var tree = new HashSet<Component>(root.transform.Tree().SelectMany(t => t.gameObject.components));
			foreach (var c in Components.Where(tree.Contains).ToList())
				if (c.gameObject.activeInHierarchy) AwakeComponent(c);
		}

		internal static void AwakeComponent(Component c)
		{
			var audio = c as AudioSource;
			if (audio != null && audio.playOnAwake && audio.clip != null && !audio.isPlaying) audio.Play();
			var mb = c as MonoBehaviour;
			if (mb == null || mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		static MethodInfo Message(Type type, string name)
		{
			Dictionary<string, MethodInfo> table;
			if (!messages.TryGetValue(type, out table)) messages[type] = table = new Dictionary<string, MethodInfo>();
			MethodInfo method;
			if (!table.TryGetValue(name, out method))
			{
				for (var t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && !m.IsAbstract);
				table[name] = method;
			}
			return method;
		}

		/// <summary>Calls a message on a behaviour, printing what it throws as Unity's console does.</summary>
		public static void Send(MonoBehaviour target, string name, params object[] args)
		{
			var method = Message(target.GetType(), name);
			if (method == null) return;
			Guard(() => method.Invoke(target, method.GetParameters().Length == 0 ? null : args));
		}

		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Errors.Add(e);
				Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return Components.OfType<MonoBehaviour>().Where(IsLive).ToList();
		}

		static bool IsLive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Each(string message, params object[] args)
		{
			foreach (var b in Live())
			{
				if (!IsLive(b)) continue;
				StartIfNeeded(b);
				if (IsLive(b)) Send(b, message, args);
			}
		}

		static void StartIfNeeded(MonoBehaviour b)
		{
			if (b.started) return;
			b.started = true;
			Send(b, "Start");
		}

		/// <summary>Runs one frame: input, mouse messages, FixedUpdate, triggers, Update, OnGUI, destroys, scene load.</summary>
		public static void Frame()
		{
			// Every frame advances by the fixed FrameStep, and FixedUpdate runs exactly once per
			// frame. In Unity, by contrast, deltaTime follows real frame time and FixedUpdate runs
			// zero or more times per frame on its own timestep.
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += FrameStep;
			Input.BeginFrame();
			foreach (var b in Live()) if (IsLive(b)) StartIfNeeded(b);
			MouseMessages();
			Each("FixedUpdate");
			Triggers();
			Each("Update");
			Each("LateUpdate");
			Labels.Clear();
			Each("OnGUI");
			foreach (var o in PendingDestroy.ToList()) DestroyNow(o);
			PendingDestroy.Clear();
			Input.EndFrame();
			if (PendingScene != null) LoadNow(PendingScene);
		}

		/// <summary>
		/// Only Enter, Exit, Down and Up are sent here. Unity also sends OnMouseOver, OnMouseDrag
		/// and OnMouseUpAsButton.
		/// </summary>
		static void MouseMessages()
		{
			var world = Camera.main != null ? Camera.main.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
			var hit = (Component)Physics2D.Pick(world) ?? Physics.Pick(world);
			var over = hit != null ? hit.gameObject : null;
			if (over != mouseOver)
			{
				if (mouseOver) SendAll(mouseOver, "OnMouseExit");
				mouseOver = over;
				if (over) SendAll(over, "OnMouseEnter");
			}
			if (Input.GetMouseButtonDown(0) && over)
			{
				mouseDownOn = over;
				SendAll(over, "OnMouseDown");
			}
			if (Input.GetMouseButtonUp(0) && mouseDownOn)
			{
				SendAll(mouseDownOn, "OnMouseUp");
				mouseDownOn = null;
			}
		}

		public static void SendAll(GameObject target, string message, params object[] args)
		{
			foreach (var b in target.GetComponents<MonoBehaviour>().ToList())
				if (IsLive(b)) Send(b, message, args);
		}

		static void Triggers()
		{
			// Any two overlapping, enabled 2D colliders on different objects get OnTriggerEnter2D,
			// with no Rigidbody2D or isTrigger needed and no Stay or Exit messages. Unity differs
			// on all three points.
			var colliders = Components.OfType<Collider2D>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (var i = 0; i < colliders.Count; i++)
				for (var j = i + 1; j < colliders.Count; j++)
				{
					if (colliders[i].gameObject == colliders[j].gameObject || !colliders[i].bounds.Intersects2D(colliders[j].bounds)) continue;
					var pair = Tuple.Create(colliders[i], colliders[j]);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					SendAll(colliders[i].gameObject, "OnTriggerEnter2D", colliders[j]);
					if (colliders[j].gameObject) SendAll(colliders[j].gameObject, "OnTriggerEnter2D", colliders[i]);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (var t in go.transform.Tree().ToList())
				{
					t.gameObject.destroyed = true;
					foreach (var c in t.gameObject.components) c.destroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			var component = (Component)obj;
			if (component is Transform) { DestroyNow(component.gameObject); return; }
			component.destroyed = true;
			component.gameObject.components.Remove(component);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
		public static float unscaledTime;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		LeftShift, RightShift, LeftControl, RightControl,
		Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static Vector3 mouse, mouseBefore;
		static Vector3 mouseDelta;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		/// <summary>
		/// Only the mouse axes exist, as raw movement since the last frame, and other names throw.
		/// Unity's default input settings also define axes such as Horizontal.
		/// </summary>
		public static float GetAxis(string axis)
		{
			if (axis == "Mouse X") return mouseDelta.x;
			if (axis == "Mouse Y") return mouseDelta.y;
			throw new ArgumentException("Input Axis " + axis + " is not setup.");
		}

		/// <summary>The host holds or releases a key (or mouse button) between frames.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		/// <summary>The host holds a key for the next frame only (a fresh press, even right after another).</summary>
		public static void Press(KeyCode key) { held.Add(key); pressed.Add(key); before.Remove(key); }
		public static void SetMousePosition(Vector3 position) { mouse = position; }

		internal static void BeginFrame() { mouseDelta = mouse - mouseBefore; }
		internal static void EndFrame()
		{
			before.Clear();
			before.UnionWith(held);
			foreach (var k in pressed) held.Remove(k);
			pressed.Clear();
			mouseBefore = mouse;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable 800 by 600 fields, unlike Unity's read-only properties that
		/// follow the window.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}

	public static class Application
	{
		public static void Quit() { EngineLoop.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			// Only sprites load, as a blank 1 by 1 texture named after the file; other types give
			// null. Unity loads the asset's real content, of any type.
			if (typeof(T) != typeof(Sprite) || !File.Exists(Path.Combine(EngineLoop.ResourceRoot, "Assets", "Resources", path + ".png"))) return null;
			return (T)(Object)new Sprite(new Texture2D(1, 1)) { name = Path.GetFileName(path) };
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return EngineLoop.Objects.Where(o => !o.destroyed).Cast<Object>().Concat(EngineLoop.AllComponents()).OfType<T>().ToArray();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string name) { EngineLoop.PendingScene = name; }
		public static Scene GetActiveScene() { return new Scene { name = EngineLoop.ActiveScene }; }
	}
}
