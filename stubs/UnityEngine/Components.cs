// Stand-in for the Unity engine (not Unity's code): drawing, sound, animation and physics
// components. They keep the state that the scripts set and read back; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public void SetColor(string property, Color value) { color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override Component CloneComponent()
		{
			var copy = (Renderer)base.CloneComponent();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		/// <summary>Set by play/ only: a scene's solid (non-trigger) collider. A solid collider on a
		/// non-kinematic body is kept out of solid colliders that have no body (walls, floors).</summary>
		public bool solid;
		/// <summary>Set by play/ only: how much of a body's speed into a solid wall comes back out
		/// (0 stops it, 1 bounces it back); the larger of the two colliders' values counts.</summary>
		public float bounciness;
		/// <summary>The Rigidbody2D on this object or the nearest parent that has one.</summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}
		/// <summary>Half the size of the box this collider covers, before the object's scale.</summary>
		internal virtual Vector2 HalfExtents { get { return new Vector2(0.5f, 0.5f); } }
		internal virtual Vector2 Center { get { return offset; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 HalfExtents { get { return size * 0.5f; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 HalfExtents { get { return new Vector2(radius, radius); } }
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		internal override Vector2 HalfExtents { get { Bounds(out Vector2 min, out Vector2 max); return (max - min) * 0.5f; } }
		internal override Vector2 Center { get { Bounds(out Vector2 min, out Vector2 max); return offset + (max + min) * 0.5f; } }
		void Bounds(out Vector2 min, out Vector2 max)
		{
			min = new Vector2(float.MaxValue, float.MaxValue);
			max = new Vector2(float.MinValue, float.MinValue);
			foreach (Vector2 p in points)
			{
				min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
				max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1;
		/// <summary>Mass 1: the velocity changes by force × 0.02.</summary>
		public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop;
		public float pitch = 1;
		public AudioClip clip;
		/// <summary>What was started last, and at what volume (nothing is heard).</summary>
		public AudioClip lastPlayed;
		public float lastVolume;
		public void Play() { lastPlayed = clip; lastVolume = volume; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastPlayed = clip; lastVolume = volume * volumeScale; }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public struct AnimatorStateInfo { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>The state last asked for with Play.</summary>
		public string state = "";
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
		internal override Component CloneComponent()
		{
			var copy = new Animator { enabled = enabled, state = state };
			foreach (var pair in bools) copy.bools[pair.Key] = pair.Value;
			return copy;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera of the active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
	}
}
