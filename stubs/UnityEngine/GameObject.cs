// Stand-in for the Unity engine (not Unity's code): a scene object holding a Transform and
// other components, found by name or tag while it is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A scene object that holds a Transform and other components and joins the engine's object
	/// list when it is built, unless it is built as a copy. Unlike Unity, SetActive only sets the
	/// flag and sends no enable or disable callbacks.
	/// </summary>
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool registered;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform();
			AttachComponent(transform);
			if (register) Engine.Register(this);
		}

		/// <summary>Whether this object and all its parents are active.</summary>
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		internal void AttachComponent(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		/// <summary>Adds a component, as a scene file or a script would (play/ builds scenes with it).</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			AttachComponent(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }

		void SendMessage(string methodName, object value, bool hasValue)
		{
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, hasValue ? 1 : 0) ?? Engine.FindMethod(c.GetType(), methodName, hasValue ? 0 : 1);
				if (m == null) continue;
				object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
		}

		/// <summary>
		/// Matches the whole name only, while Unity also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, while Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var found = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}
}
