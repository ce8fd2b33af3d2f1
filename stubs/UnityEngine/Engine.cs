// Stand-in for Unity's player loop: the scene's objects, Awake/Start/Update, coroutines,
// SendMessage, deferred Destroy and level loading. The host calls Frame() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<float, Object>> doomed = new List<KeyValuePair<float, Object>>();
		private static string pendingLevel;

		/// <summary>True while the host builds a scene: Awake waits until it is complete.</summary>
		public static bool Building;
		/// <summary>The host's scene builder, asked for each loaded level.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Where log lines, sounds, URLs and web views are printed.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>
		/// Time advances by this fixed step on each Frame, so Time.deltaTime is constant, unlike
		/// Unity, where it is the measured length of the last frame.
		/// </summary>
		public const float FrameStep = 1f / 30f;

		public static void Print(string line) { Output?.Invoke(line); }

		/// <summary>Ends the scene's objects but those kept, then builds and wakes the named scene.</summary>
		public static void LoadScene(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) { DestroyNow(go); }
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0f;
			Print("[scene] " + name);
			Building = true;
			try { SceneBuilder?.Invoke(name); }
			finally { Building = false; }
			foreach (GameObject go in Objects.ToList()) { if (go.activeInHierarchy) { WakeObject(go); } }
		}

		/// <summary>A new run: every object ends, time and the records start again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects.Where(g => g.transform.parent == null).ToList()) { DestroyNow(go); }
			Objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			doomed.Clear();
			pendingLevel = null;
			Time.time = 0f;
			Time.timeSinceLevelLoad = 0f;
			Input.Clear();
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>One frame: time advances, then Start, Update, coroutines, destroys and a level load.</summary>
		public static void Frame()
		{
			Time.time += FrameStep;
			Time.timeSinceLevelLoad += FrameStep;
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (Live(mb) && mb.awoken && !mb.started && mb.enabled)
				{
					mb.started = true;
					object r = Call(mb, "Start", null);
					if (r is IEnumerator e) { StartCoroutine(mb, e); }
				}
			}
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (Live(mb) && mb.started && mb.enabled) { Call(mb, "Update", null); }
			}
			foreach (Coroutine co in coroutines.ToList())
			{
				if (!co.done && co.Ready()) { Resume(co); }
			}
			coroutines.RemoveAll(c => c.done);
			Animation.Tick();
			foreach (var d in doomed.Where(d => d.Key <= Time.time).ToList())
			{
				doomed.Remove(d);
				DestroyNow(d.Value);
			}
			if (pendingLevel != null) { LoadScene(pendingLevel); }
		}

		private static bool Live(MonoBehaviour mb) { return mb && mb.gameObject.activeInHierarchy; }

		// ---- life cycle ----
		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awoken)
			{
				mb.awoken = true;
				if (!behaviours.Contains(mb)) { behaviours.Add(mb); }
				Call(mb, "Awake", null);
			}
		}

		private static void WakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToList()) { if (!c.destroyed) { Awake(c); } }
		}

		internal static void Activate(GameObject go)
		{
			if (Building || !go.activeInHierarchy) { return; }
			WakeObject(go);
			foreach (Transform child in go.transform.children.ToList()) { Activate(child.gameObject); }
		}

		internal static void Deactivate(GameObject go)
		{
			// Unity stops the coroutines of an object that is deactivated.
			foreach (Coroutine co in coroutines.Where(co => co.owner.gameObject == go)) { co.done = true; }
			foreach (Transform child in go.transform.children) { Deactivate(child.gameObject); }
		}

		internal static void Destroy(Object obj, float t) { doomed.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed) { return; }
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) { DestroyNow(child.gameObject); }
				foreach (Component c in go.components.ToList()) { DestroyNow(c); }
				go.destroyed = true;
				go.transform.parent = null;
				Objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.awoken) { Call(mb, "OnDestroy", null); }
					foreach (Coroutine co in coroutines.Where(co => co.owner == mb)) { co.done = true; }
					behaviours.Remove(mb);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			bool building = Building;
			Building = true;
			GameObject go = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			go.tag = original.tag;
			go.layer = original.layer;
			go.active = original.active;
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component copy = go.AddComponent(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					// Every instance field is copied as it stands, serialized or not, and a
					// reference to an object inside the original hierarchy still points at the
					// original. Unity's Instantiate copies only serialized fields and remaps such
					// references to the new copies.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.Name.Contains("awoken") || f.Name.Contains("started")) { continue; }
						f.SetValue(copy, f.GetValue(c));
					}
				}
			}
			foreach (Transform child in original.transform.children) { Clone(child.gameObject, go.transform); }
			Building = building;
			if (!Building && parent == null) { Activate(go); }
			return go;
		}

		// ---- reflection calls ----
		public static MethodInfo FindMethod(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if (m != null) { return m; }
			}
			return null;
		}

		public static object Call(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) { return null; }
			return Invoke(mb, m, args);
		}

		public static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				int n = m.GetParameters().Length;
				return m.Invoke(mb, n == 0 ? null : (args ?? new object[] { null }));
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>Calls the method on every MonoBehaviour of an active object; IEnumerators run as coroutines.</summary>
		internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) { return; }
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = FindMethod(mb.GetType(), name);
				if (m == null) { continue; }
				received = true;
				object r = Invoke(mb, m, hasValue ? new[] { value } : null);
				if (r is IEnumerator e) { StartCoroutine(mb, e); }
			}
			if (!received) { Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")"); }
		}

		public static void Broadcast(string name, object value)
		{
			foreach (GameObject go in Objects.ToList())
			{
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					MethodInfo m = FindMethod(mb.GetType(), name);
					if (m != null && go.activeInHierarchy) { Invoke(mb, m, new[] { value }); }
				}
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) { return null; }
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		private static void Resume(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.LogException(e);
				return;
			}
			object y = co.routine.Current;
			co.wait = y;
			co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
			co.startFrame = Time.time;
			if (y is IEnumerator nested) { co.wait = StartCoroutine(co.owner, nested); }
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner && which(c))) { co.done = true; }
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal string name;
		internal bool done;
		internal object wait;
		internal float resumeAt, startFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Ready()
		{
			if (wait is WaitForSeconds) { return Time.time >= resumeAt - 0.0001f; }
			if (wait is Coroutine c) { return c.done; }
			if (wait is WWW www) { return www.isDone; }
			return Time.time > startFrame;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
