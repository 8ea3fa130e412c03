// Stand-in for the Unity engine (not Unity's code): the base of every engine object, with
// Unity's null semantics for destroyed objects, Destroy at the end of the frame and Instantiate
// that copies a whole object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The base of every engine object. A destroyed object compares equal to null and is false as a
	/// bool, Destroy is queued for the engine, and Instantiate copies the whole object tree through
	/// Cloner.
	/// </summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString() { return name; }
		public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float seconds)
		{
			if ((object)obj == null || obj.destroyed) return;
			Engine.ScheduleDestroy(obj, seconds);
		}

		public static Object Instantiate(Object original)
		{
			// A null original ends in a NullReferenceException here, while Unity throws an
			// ArgumentException.
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject copy = Cloner.CloneTree(source);
			if (original is Component oc) return copy.components[source.components.IndexOf(oc)];
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is Component c ? c.transform : ((GameObject)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	// Copies an object tree: engine components field by field, scripts through their public fields
	// (as Unity serializes them), with references into the tree pointed at the copy.
	static class Cloner
	{
		public static GameObject CloneTree(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyObject(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			foreach (var pair in map)
				if (pair.Value is Component comp) Remap(comp, map);
			foreach (var pair in map)
				if (pair.Value is GameObject go) Engine.Register(go);
			return root;
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component copy;
				if (c is Transform st)
				{
					copy = go.transform;
					go.transform.localPosition = st.localPosition;
					go.transform.localScale = st.localScale;
					go.transform.eulerAngles = st.eulerAngles;
				}
				else
				{
					copy = c.CloneComponent();
					go.AttachComponent(copy);
				}
				map[c] = copy;
			}
			if (parent != null) go.transform.SetParentKeepLocal(parent);
			foreach (Transform child in source.transform.children.ToArray())
				CopyObject(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component comp, Dictionary<Object, Object> map)
		{
			if (comp is Transform) return;
			// Every instance field is remapped here, private ones too, and among collections only
			// arrays are remapped; Unity remaps its serialized fields, lists included.
			for (Type t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(comp);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(comp, mapped);
					else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						f.SetValue(comp, copy);
					}
				}
			}
		}
	}
}
