// Stand-in for the Unity engine (written for this project): camera, sprites, textures, renderers,
// sound and animation state, GUI labels. Nothing is drawn or played; the host shows the state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return EngineLoop.AllComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")); }
		}

		internal float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			// Ignores the camera's rotation, unlike Unity, which maps screen points through the
			// camera's full transform.
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		/// <summary>
		/// The ray always points along world forward, whereas Unity's follows the camera's facing.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }

		internal override void CopyState(Component original, Func<object, object> map)
		{
			base.CopyState(original, map);
			orthographicSize = ((Camera)original).orthographicSize;
		}
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { RGB24, RGBA32, ARGB32 }

	public class Texture2D : Object
	{
		readonly Color[] pixels;
		public int width { get; private set; }
		public int height { get; private set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public int Applied { get; private set; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		// RGB24 keeps no alpha: every pixel it stores is opaque.
		readonly bool opaque;
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { opaque = format == TextureFormat.RGB24; }

		public void SetPixel(int x, int y, Color color) { if (opaque) color.a = 1; if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		/// <summary>
		/// Only counts calls; in Unity, Apply uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { Applied++; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public Sprite(Texture2D texture) : this(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero) { }
		Sprite(Texture2D texture, Rect rect, Vector2 pivot) { this.texture = texture; this.rect = rect; this.pivot = pivot; name = ""; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture, rect, pivot); }
		/// <summary>
		/// pixelsPerUnit is ignored here, while Unity uses it to size the sprite in world units.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite(texture, rect, pivot); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; foreach (var p in source.floats) floats[p.Key] = p.Value; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		Material own;
		public Material material
		{
			// In Unity, reading material also makes the copy the renderer's sharedMaterial; here
			// sharedMaterial keeps the original.
			get { if (own == null) own = new Material(sharedMaterial); return own; }
			set { own = value; }
		}
		internal override void CopyState(Component original, Func<object, object> map)
		{
			var o = (Renderer)original;
			enabled = o.enabled;
			sharedMaterial = o.sharedMaterial;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		internal override void CopyState(Component original, Func<object, object> map)
		{
			base.CopyState(original, map);
			var o = (SpriteRenderer)original;
			sprite = o.sprite;
			color = o.color;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>A blank clip of the given length (the host's placeholder sound).</summary>
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		float startedAt = float.NaN;

		public bool isPlaying
		{
			get { return !float.IsNaN(startedAt) && clip != null && Time.unscaledTime - startedAt < clip.length; }
		}
		public void Play() { startedAt = Time.unscaledTime; }
		public void Stop() { startedAt = float.NaN; }
		internal override void CopyState(Component original, Func<object, object> map)
		{
			base.CopyState(original, map);
			var o = (AudioSource)original;
			clip = o.clip;
			playOnAwake = o.playOnAwake;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Always returns true and stays playing until Stop, unlike Unity, which returns false with
		/// no default clip and stops when the clip ends.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { EngineLoop.Labels.Add(new KeyValuePair<Rect, string>(position, text)); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Ignores the transform's scale and rotation, which Unity's collider bounds follow.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
		internal override void CopyState(Component original, Func<object, object> map)
		{
			var o = (BoxCollider)original;
			center = o.center; size = o.size; enabled = o.enabled;
		}
	}

	public class Collider2D : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds
		{
			get
			{
				var b = new Bounds(transform.position + (Vector3)offset, new Vector3(size.x, size.y, 0));
				// On a UI object (screen pixels) the collider lies where the main camera shows those pixels.
				var camera = transform is RectTransform ? Camera.main : null;
				return camera == null ? b : new Bounds(camera.ScreenToWorldPoint(b.center), b.size * camera.UnitsPerPixel);
			}
		}
		internal override void CopyState(Component original, Func<object, object> map)
		{
			base.CopyState(original, map);
			var o = (BoxCollider2D)original;
			offset = o.offset; size = o.size;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector3 point { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector2 point { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	/// <summary>The nearest collider to the camera under a point wins; among equals, the one made last.</summary>
	static class Picking
	{
		public static T Pick<T>(IEnumerable<T> colliders, Func<T, Bounds> bounds, Vector3 point) where T : Component
		{
			return colliders.Where(c => !c.destroyed && c.gameObject.activeInHierarchy && bounds(c).Contains2D(point))
				.Select((c, i) => new { c, i }).OrderBy(x => x.c.transform.position.z).ThenByDescending(x => x.i).Select(x => x.c).FirstOrDefault();
		}
	}

	public static class Physics
	{
		internal static Collider Pick(Vector3 point)
		{
			return Picking.Pick(EngineLoop.Components.OfType<Collider>().Where(c => c.enabled), c => c.bounds, point);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// Only finds a collider whose bounds hold the ray's origin, ignoring the direction,
			// unlike Unity, which casts along the ray.
			var c = Pick(ray.origin);
			hit = new RaycastHit { collider = c, point = ray.origin };
			return c != null;
		}
	}

	public static class Physics2D
	{
		internal static Collider2D Pick(Vector3 point)
		{
			return Picking.Pick(EngineLoop.Components.OfType<Collider2D>().Where(c => c.enabled), c => c.bounds, point);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			// Direction and distance are ignored and only a collider under the origin is found,
			// unlike Unity, which casts along the direction.
			return new RaycastHit2D { collider = Pick(origin), point = origin };
		}
	}
}
