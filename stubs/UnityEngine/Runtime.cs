// Stand-in for Unity's runtime services: Time, Screen, Application, PlayerPrefs, Debug, Input,
// Camera, 2D/3D box colliders and raycasts, renderers and Animation. Only what the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float deltaTime { get { return Engine.FrameStep; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 640 by 1136, unlike Unity, which reports the actual screen or
		/// window size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		/// <summary>There is no browser: the URL is printed.</summary>
		public static void OpenURL(string url) { Engine.Print("[url] " + url); }
	}

	/// <summary>Kept in a file between runs: PlayerPrefs.FilePath, or the PLAYERPREFS setting.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values;
		private static string path;

		public static string FilePath
		{
			get { return path ?? Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.prefs"; }
			set { path = value; values = null; }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) { values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1)); }
						}
					}
				}
				return values;
			}
		}

		private static void Set(string key, string value)
		{
			Values[key] = value;
			// Each change rewrites the whole file at once, unlike Unity, which keeps changes in
			// memory until Save or quit.
			Save();
		}

		public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + Uri.EscapeDataString(kv.Value))); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		/// <summary>
		/// Values are stored without their type, so GetString reads a key set with SetInt. Unity
		/// keeps the type and gives the default value for a key of another type.
		/// </summary>
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("[log] " + message); }
		public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
		public static void LogError(object message) { Engine.Print("[error] " + message); }
		public static void LogException(Exception e) { Engine.Print("[exception] " + e); }
	}

	/// <summary>The frame's input, set by the host.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		/// <summary>
		/// Only button 0 can ever be down here, unlike Unity, which also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		internal static void Clear()
		{
			mousePosition = Vector3.zero;
			mouseDown = mouseHeld = mouseUp = false;
			touches = new Touch[0];
			acceleration = Vector3.zero;
		}
	}

	/// <summary>One fixed orthographic mapping: 100 pixels a unit, world origin at the screen's centre.</summary>
	public class Camera : Behaviour
	{
		public const float PixelsPerUnit = 100f;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			// The camera's position and orthographic size are ignored, unlike Unity, where the
			// mapping follows them.
			return new Vector3(p.x * PixelsPerUnit + Screen.width / 2f, p.y * PixelsPerUnit + Screen.height / 2f, p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit, (p.y - Screen.height / 2f) / PixelsPerUnit, p.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
	}

	/// <summary>A unit box at the object's position, scaled by its scale.</summary>
	internal static class Box
	{
		/// <summary>
		/// The collider's own size and offset and all rotation are ignored, unlike Unity, which
		/// uses them for bounds.
		/// </summary>
		internal static Bounds Of(Component c) { return new Bounds(c.transform.position, c.transform.lossyScale); }
	}

	public class Collider2D : Behaviour
	{
		public Bounds bounds { get { return Box.Of(this); } }
	}
	public class BoxCollider2D : Collider2D { }
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds { get { return Box.Of(this); } }
	}
	public class BoxCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds { get { return Box.Of(this); } }
	}
	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;

		private static IEnumerable<Collider2D> Live(int mask)
		{
			// Nearest the camera (the lowest z) first; of one depth, the newest, as the last drawn.
			return Engine.Objects.Where(g => g.activeInHierarchy && ((1 << g.layer) & mask) != 0)
				.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null && c.enabled).Reverse().OrderBy(c => c.transform.position.z);
		}
		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return Live(layerMask).FirstOrDefault(c => c.bounds.Contains(point));
		}
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			// Only the straight-down cast is used: the nearest box below (or around) the origin.
			Collider2D best = null;
			float bestDistance = float.MaxValue;
			foreach (Collider2D c in Live(layerMask))
			{
				Bounds b = c.bounds;
				// The direction argument is never read, unlike Unity, which casts along it.
				if (origin.x < b.min.x || origin.x > b.max.x || b.min.y > origin.y) { continue; }
				float d = Math.Max(0f, origin.y - b.max.y);
				if (d < bestDistance && d <= distance) { best = c; bestDistance = d; }
			}
			return new RaycastHit2D { collider = best };
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			// The cast runs along z from the camera: the first enabled box under the point.
			Collider c = Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>())
				.LastOrDefault(x => x != null && x.enabled && x.bounds.Contains(ray.origin));
			hit = new RaycastHit { collider = c };
			return c != null;
		}
	}

	/// <summary>Clips are scene data: when one ends, the host's ClipEvent names the message sent to this object.</summary>
	public class Animation : Behaviour
	{
		/// <summary>
		/// Every clip lasts this fixed half second, unlike Unity, which uses each clip's own
		/// length.
		/// </summary>
		public const float ClipLength = 0.5f;
		public static Func<Animation, string, string> ClipEvent;
		private static readonly List<Animation> playing = new List<Animation>();
		private string clip;
		private float started;

		public bool isPlaying { get { return playing.Contains(this); } }
		public bool IsPlaying(string name) { return isPlaying && clip == name; }
		public bool Play() { return Play(null); }
		public bool Play(string name)
		{
			clip = name;
			started = Time.time;
			if (!playing.Contains(this)) { playing.Add(this); }
			Engine.Print("[animation] " + this.name + " " + (name ?? "play"));
			// Play always returns true, even for an unknown clip name, unlike Unity, which returns
			// false when the clip cannot be played.
			return true;
		}
		public void Stop() { playing.Remove(this); }

		internal static void Tick()
		{
			foreach (Animation a in playing.ToList())
			{
				if (!a || !a.gameObject.activeInHierarchy) { playing.Remove(a); continue; }
				if (Time.time - a.started < ClipLength) { continue; }
				playing.Remove(a);
				string message = ClipEvent?.Invoke(a, a.clip);
				if (message != null) { a.gameObject.SendMessage(message); }
			}
		}
	}
}
