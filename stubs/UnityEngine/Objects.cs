// Stand-in for the Unity engine (written for this project): objects, components, the hierarchy,
// Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, null, null, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, position, rotation, parent); }

		public static void Destroy(Object obj) { if (obj) EngineLoop.PendingDestroy.Add(obj); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineLoop.AllComponents().Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			var rect = types.Contains(typeof(RectTransform));
			transform = rect ? new RectTransform() : new Transform();
			Attach(transform);
			EngineLoop.Objects.Add(this);
			foreach (var t in types.Where(t => t != typeof(RectTransform) && t != typeof(Transform)))
				AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (activeInHierarchy) EngineLoop.AwakeTree(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			EngineLoop.Components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(transform is RectTransform))
			{
				var old = transform;
				var rect = new RectTransform();
				rect.CopyFrom(old);
				components[components.IndexOf(old)] = rect;
				rect.gameObject = this;
				EngineLoop.Components[EngineLoop.Components.IndexOf(old)] = rect;
				transform = rect;
				return rect;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy && !EngineLoop.Building) EngineLoop.AwakeComponent(c);
			return c;
		}

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentInChildren<T>(); }
		/// <summary>
		/// Includes components on inactive children, whereas Unity's overload without
		/// includeInactive skips them; the includeInactive argument of the overloads is ignored.
		/// </summary>
		public T[] GetComponentsInChildren<T>() { return transform.Tree().SelectMany(t => t.gameObject.GetComponents<T>()).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public bool CompareTag(string value) { return tag == value; }

		public static GameObject Find(string name)
		{
			// Compares the whole name only, unlike Unity, which treats a name containing '/' as a
			// path through the hierarchy.
			return EngineLoop.Objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public bool CompareTag(string value) { return gameObject.CompareTag(value); }

		/// <summary>Copies the engine's own state of a built-in component into a clone.</summary>
		internal virtual void CopyState(Component original, Func<object, object> map) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal override void CopyState(Component original, Func<object, object> map) { enabled = ((Behaviour)original).enabled; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// A plain field not tied to the parent, whereas Unity's rotation is the world rotation
		/// derived from the parent chain.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Vector3 position
		{
			// Adds the parent's position only, ignoring its rotation and scale, unlike Unity,
			// which composes the full parent transform.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var world = position;
			var wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			if (!wasActive && gameObject.activeInHierarchy && !EngineLoop.Building) EngineLoop.AwakeTree(gameObject);
		}

		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }
		public Transform GetChild(int index) { return children[index]; }
		public void SetAsLastSibling()
		{
			if (parentTransform == null) return;
			parentTransform.children.Remove(this);
			parentTransform.children.Add(this);
		}
		public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
		/// <summary>
		/// Moves along world axes, unlike Unity, whose Translate defaults to the object's own axes.
		/// </summary>
		public void Translate(Vector3 v) { position = position + v; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (var c in children.ToList())
				foreach (var t in c.Tree())
					yield return t;
		}

		internal void CopyFrom(Transform o)
		{
			localPosition = o.localPosition;
			localScale = o.localScale;
			rotation = o.rotation;
			var rt = o as RectTransform;
			if (rt != null && this is RectTransform) ((RectTransform)this).sizeDelta = rt.sizeDelta;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}

	/// <summary>Instantiate: clones a hierarchy and points references inside it at the clones.</summary>
	static class Cloner
	{
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			var rootObject = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var building = EngineLoop.Building;
			EngineLoop.Building = true;
			var cloneRoot = CloneTree(rootObject.transform, map);
			cloneRoot.name = rootObject.name + "(Clone)";
			Func<object, object> mapper = null;
			mapper = v => MapValue(v, map, mapper);
			foreach (var pair in map.ToList())
			{
				var source = pair.Key as Component;
				if (source == null) continue;
				var clone = (Component)pair.Value;
				if (clone is Transform) continue;
				clone.CopyState(source, mapper);
				for (var type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component) && type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
				{
					foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
						f.SetValue(clone, mapper(f.GetValue(source)));
					}
				}
			}
			var rootTransform = cloneRoot.transform;
			rootTransform.SetParent(parent, false);
			if (position.HasValue) rootTransform.position = position.Value;
			if (rotation.HasValue) rootTransform.rotation = rotation.Value;
			EngineLoop.Building = building;
			if (cloneRoot.activeInHierarchy && !building) EngineLoop.AwakeTree(cloneRoot);
			return original is GameObject ? cloneRoot : map[original];
		}

		static GameObject CloneTree(Transform source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = source.gameObject.tag;
			go.active = source.gameObject.active;
			go.transform.CopyFrom(source);
			map[source.gameObject] = go;
			map[source] = go.transform;
			foreach (var c in source.gameObject.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(clone);
				map[c] = clone;
			}
			foreach (var child in source.children.Where(c => !c.destroyed))
				CloneTree(child, map).transform.SetParent(go.transform, false);
			return go;
		}

		static object MapValue(object value, Dictionary<Object, Object> map, Func<object, object> mapper)
		{
			var obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			var array = value as Array;
			if (array != null)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (var i = 0; i < array.Length; i++) copy.SetValue(mapper(array.GetValue(i)), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(mapper(item));
				return copy;
			}
			var d = value as Delegate;
			if (d != null && d.Target is Object && map.ContainsKey((Object)d.Target))
				return Delegate.CreateDelegate(d.GetType(), map[(Object)d.Target], d.Method);
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
