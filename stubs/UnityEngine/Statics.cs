// Stand-in for the Unity engine (not Unity's code): time, input, the application, logging,
// immediate-mode GUI and the physics queries that the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Frames run at a fixed 60 a second.</summary>
		public const float FrameSeconds = 1f / 60f;
		public static float deltaTime { get { return FrameSeconds; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> wasHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>Sets whether a key is held from the next frame on (play/ and tests type with it).</summary>
		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (isHeld) held.Add(key); else held.Remove(key);
		}

		/// <summary>Releases every key.</summary>
		public static void ReleaseAll() { held.Clear(); }

		/// <summary>At the start of a frame: a key held now and not on the last frame is down.</summary>
		internal static void BeginFrame()
		{
			down.Clear();
			foreach (KeyCode k in held) if (!wasHeld.Contains(k)) down.Add(k);
			wasHeld.Clear();
			wasHeld.UnionWith(held);
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(string key) { return Enum.TryParse(key, true, out KeyCode k) && down.Contains(k); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		public static float GetAxisRaw(string axis)
		{
			float v = 0;
			if (axis == "Horizontal")
			{
				if (held.Contains(KeyCode.RightArrow) || held.Contains(KeyCode.D)) v += 1;
				if (held.Contains(KeyCode.LeftArrow) || held.Contains(KeyCode.A)) v -= 1;
			}
			else if (axis == "Vertical")
			{
				if (held.Contains(KeyCode.UpArrow) || held.Contains(KeyCode.W)) v += 1;
				if (held.Contains(KeyCode.DownArrow) || held.Contains(KeyCode.S)) v -= 1;
			}
			return v;
		}

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	public static class Application
	{
		internal static string pendingLevel;
		/// <summary>Builds a scene's objects for its name; play/ registers it.</summary>
		public static Action<string> sceneLoader;
		/// <summary>Set once Quit has been called.</summary>
		public static bool isQuitting { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; }

		public static void LoadLevel(string name) { pendingLevel = name; }
		public static void Quit() { isQuitting = true; }
	}

	public static class Debug
	{
		/// <summary>Messages are kept, not printed, so that play/'s screen stays the game's.</summary>
		public static readonly List<string> messages = new List<string>();
		public static void Log(object message)
		{
			if (messages.Count > 1000) messages.RemoveAt(0);
			messages.Add(Convert.ToString(message));
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
	}

	public static class Physics
	{
		/// <summary>The game has no 3D colliders: nothing is hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public static class Physics2D
	{
		/// <summary>The first enabled collider, on an active object in the layer mask, whose box the segment crosses.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			foreach (Collider2D c in Engine.ActiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Engine.Box(c, out Vector2 min, out Vector2 max);
				if (SegmentCrossesBox(start, end, min, max)) return new RaycastHit2D { collider = c };
			}
			return new RaycastHit2D();
		}

		static bool SegmentCrossesBox(Vector2 a, Vector2 b, Vector2 min, Vector2 max)
		{
			float t0 = 0, t1 = 1;
			float[] p = { a.x, a.y }, d = { b.x - a.x, b.y - a.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (p[i] < lo[i] || p[i] > hi[i]) return false;
					continue;
				}
				float u0 = (lo[i] - p[i]) / d[i], u1 = (hi[i] - p[i]) / d[i];
				if (u0 > u1) { float s = u0; u0 = u1; u1 = s; }
				t0 = Math.Max(t0, u0);
				t1 = Math.Min(t1, u1);
				if (t0 > t1) return false;
			}
			return true;
		}
	}
}
