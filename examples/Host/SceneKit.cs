// Small helpers that build scene objects in code: named objects with components, UI texts and
// buttons, blank placeholder art and clips, and the inactive holder that keeps prefabs.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	public static class SceneKit
	{
		/// <summary>An object in the world (Transform), under a parent when one is given.</summary>
		public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		/// <summary>A UI object (RectTransform; its position is in screen pixels).</summary>
		public static GameObject Ui(string name, Transform parent = null, float x = 0, float y = 0, float width = 100, float height = 30)
		{
			var go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
			return go;
		}

		public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

		public static T Add<T>(this GameObject go, Action<T> setup) where T : Component
		{
			var c = go.AddComponent<T>();
			setup(c);
			return c;
		}

		public static Text Label(string name, Transform parent, string text = "", float x = 0, float y = 0)
		{
			var t = Ui(name, parent, x, y).Add<Text>();
			t.text = text;
			return t;
		}

		/// <summary>A button with a Text child that carries its caption.</summary>
		public static Button Button(string name, Transform parent, UnityAction onClick, string caption = null, float x = 0, float y = 0)
		{
			var go = Ui(name, parent, x, y);
			go.Add<Image>();
			var button = go.Add<Button>();
			if (onClick != null) button.onClick.AddListener(onClick);
			Label("Text", go.transform, caption ?? name);
			return button;
		}

		public static GameObject Inactive(GameObject go)
		{
			go.SetActive(false);
			return go;
		}

		/// <summary>The inactive holder that keeps a scene's prefabs out of play.</summary>
		public static Transform PrefabHolder() { return Inactive(Obj("Prefabs")).transform; }

		/// <summary>Blank placeholder art.</summary>
		public static Sprite Blank(string name) { return new Sprite(new Texture2D(1, 1)) { name = name }; }

		/// <summary>A blank placeholder sound.</summary>
		public static AudioClip Clip(string name, float length = 1) { return new AudioClip(name, length); }

		public static Camera MainCamera(float x = 0, float y = 0)
		{
			var go = Obj("Main Camera", null, x, y);
			go.transform.localPosition = new Vector3(x, y, -10);
			go.tag = "MainCamera";
			return go.Add<Camera>();
		}
	}
}
