// Stand-in for Unity's engine: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the scene's object list. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objname = string.Empty;
		internal bool destroyed;
		internal bool keepOnLoad;

		public virtual string name { get { return objname; } set { objname = value; } }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) { return IsNull(a) && IsNull(b); }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) { Engine.Destroy(obj, t); }
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			// The root of the hierarchy is kept even when a child is passed, unlike Unity, which
			// keeps only root objects and, for a child, logs a warning and keeps nothing.
			if (go != null) { go.transform.Root().gameObject.keepOnLoad = true; }
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			if (original is Component c) { return Engine.Clone(c.gameObject, null).GetComponent(c.GetType()); }
			return Engine.Clone((GameObject)original, null);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Objects.ToList())
			{
				if (!go.activeInHierarchy) { continue; }
				Component c = go.GetComponent(type);
				if (c != null) { return c; }
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			Engine.Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) { return; }
			bool before = activeInHierarchy;
			active = value;
			if (!before && activeInHierarchy) { Engine.Activate(this); }
			if (before && !activeInHierarchy) { Engine.Deactivate(this); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (!Engine.Building && activeInHierarchy) { Engine.Awake(c); }
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() where T : class { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public static GameObject Find(string name)
		{
			// Only an exact name matches here, unlike Unity's GameObject.Find, which also accepts
			// a slash-separated path from parent to child.
			return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// Any tag string is accepted, and a tag no object has gives null, unlike Unity, which
			// throws for a tag that is not defined.
			return Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }
		internal void Attach(GameObject go) { gameObject = go; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, args));
			if (co != null) { co.name = methodName; }
			return co;
		}
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.name == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			// The local position is kept, so the object's world position moves with the new
			// parent, unlike Unity's parent setter, which keeps the world position.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Vector3 position
		{
			// The world position is the sum of the parents' local positions, with their rotation
			// and scale ignored, unlike Unity, which applies both.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>
		/// Only direct children are searched, by exact name, unlike Unity's Transform.Find, which
		/// also takes a slash-separated path.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(t => t.name == name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		internal Transform Root() { return parentTransform == null ? this : parentTransform.Root(); }
	}
}
