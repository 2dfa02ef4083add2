// Stand-in for Unity (UnityEngine): values, static services and the 2D components the game's
// scripts use. Nothing is drawn or played: sprites are blank placeholders, sounds are names.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
		public bool Overlaps(Rect o) { return x < o.x + o.width && o.x < x + width && y < o.y + o.height && o.y < y + height; }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same sequence until Seed is called, unlike Unity,
		/// which seeds its generator differently at each start.
		/// </summary>
		static System.Random rng = new System.Random(0);
		internal static void Seed(int seed) { rng = new System.Random(seed); }
		/// <summary>An int from min up to max, max excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public static class Debug
	{
		/// <summary>Where the log goes; the start prints it, the tests read it.</summary>
		public static Action<string> sink = s => { };
		public static void Log(object message) { sink("" + message); }
		public static void LogError(object message) { sink("ERROR " + message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}
	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		/// <summary>
		/// Only button 0 is known here, so any other button always gives false, unlike Unity, which
		/// reports the right and middle buttons too; the same holds for GetMouseButtonUp.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
		public static Touch[] touches { get { return Engine.touches; } }
		public static int touchCount { get { return Engine.touches.Length; } }
		public static bool GetKeyUp(KeyCode key) { return Engine.escapeUp; }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor }
	public enum SystemLanguage { Japanese, English, Chinese, ChineseSimplified, ChineseTraditional, Korean, Spanish, Indonesian, French }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-save");
		/// <summary>The last URL the game opened.</summary>
		public static string openedURL;
		public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public static class Screen
	{
		public static int width = 720, height = 1280;
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "stand-in";
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		/// <summary>No art ships: every path gives a blank placeholder, an asset object with a SpriteRenderer.</summary>
		public static Object Load(string path)
		{
			// A path with no asset still gives an object here, unlike Unity, which returns null
			// when nothing is found at the path.
			if (!loaded.TryGetValue(path, out GameObject go) || go == null)
			{
				go = Engine.Prefab(new GameObject(path));
				go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = path };
				loaded[path] = go;
			}
			return go;
		}
	}

	public class Sprite : Object
	{
		/// <summary>A blank placeholder's size in world units.</summary>
		public Vector2 size = new Vector2(80, 80);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Bounds bounds
		{
			get
			{
				Vector2 s = sprite == null ? new Vector2(0, 0) : sprite.size;
				Vector3 ls = transform.lossyScale;
				return new Bounds { size = new Vector3(Math.Abs(s.x * ls.x), Math.Abs(s.y * ls.y), 0) };
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 640;
		public int pixelHeight { get { return Screen.height; } }
		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 s = WorldToScreenPoint(w);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		/// <summary>
		/// The body is empty, so the clip is ignored and nothing is heard, unlike Unity, which
		/// plays the clip once on this source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Rect WorldRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
			return new Rect(p.x + offset.x * s.x - w / 2, p.y + offset.y * s.y - h / 2, w, h);
		}
	}

	public class HideInInspector : Attribute { }

	public class ScriptableObject : Object { }

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		internal object waitingFor;
		internal bool done;
	}
}
