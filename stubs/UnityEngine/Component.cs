// Stand-in for the Unity engine (not Unity's code): components, behaviours and scripts, with
// coroutines and Invoke run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }

		/// <summary>A copy for Instantiate: engine components copy all their state.</summary>
		internal virtual Component CloneComponent()
		{
			var copy = (Component)MemberwiseClone();
			copy.owner = null;
			copy.destroyed = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeAt;
		internal Coroutine waitingFor;
		internal bool done;
		internal int yieldFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			Engine.Advance(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void Invoke(string methodName, float seconds)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.time + seconds });
		}

		/// <summary>Scripts are copied through their public fields, as Unity serializes them;
		/// private state starts afresh.</summary>
		internal override Component CloneComponent()
		{
			var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
			copy.enabled = enabled;
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v is Array a) v = a.Clone();
					f.SetValue(copy, v);
				}
			}
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 euler;
		Quaternion rot = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Unity applies the parent's rotation and scale here; this stub only adds or subtracts the
		/// parent's position, so a child of a rotated or scaled parent gets a different world
		/// position. The parent setter below likewise keeps only the world position, not the world
		/// rotation and scale that Unity keeps.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return rot; }
			set { rot = value; euler = value.eulerAngles; }
		}

		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = value; rot = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void Rotate(Vector3 angles) { eulerAngles = euler + angles; }

		/// <summary>The local y axis, turned by the z rotation.</summary>
		public Vector3 up
		{
			get
			{
				float r = euler.z * Mathf.Deg2Rad;
				return new Vector3(-Mathf.Sin(r), Mathf.Cos(r), 0);
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				SetParentKeepLocal(value);
				position = world;
			}
		}

		internal void SetParentKeepLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
