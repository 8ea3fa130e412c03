// Stand-in for the Unity engine (not Unity's code): the frame loop. It runs the scripts'
// callbacks by name, coroutines, Invoke, the plain motion of rigid bodies, solid walls and
// floors, trigger events, Destroy at the end of the frame and the scene swap of LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float at;
		}

		class Pending
		{
			public Object target;
			public float at;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Pending> destroys = new List<Pending>();
		/// <summary>The objects that Destroy with no delay was called on this frame.</summary>
		static readonly HashSet<GameObject> dying = new HashSet<GameObject>();
		static readonly Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Exceptions thrown by scripts: the frame goes on, as in the engine; play/ prints them.</summary>
		public static Action<Exception> onError = e => { };

		/// <summary>The objects of the scene, in the order they were created.</summary>
		public static IReadOnlyList<GameObject> sceneObjects { get { return objects; } }

		internal static void Register(GameObject go)
		{
			if (go.registered) return;
			go.registered = true;
			objects.Add(go);
		}

		/// <summary>Takes an object tree out of the scene, as a prefab asset that scripts instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			objects.Remove(go);
			go.registered = true;
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
			return go;
		}

		/// <summary>Empties the scene and builds the named one through Application.sceneLoader.</summary>
		public static void LoadScene(string name)
		{
			Clear();
			Application.loadedLevelName = name;
			Application.sceneLoader?.Invoke(name);
		}

		static void Clear()
		{
			foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			dying.Clear();
			touching.Clear();
			Application.pendingLevel = null;
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started || !Runs(mb)) continue;
				mb.started = true;
				Call(mb, "Start", null);
			}
			Broadcast("FixedUpdate");
			Move();
			Solids();
			Triggers();
			Broadcast("Update");
			RunCoroutines();
			RunInvokes();
			Broadcast("OnGUI");
			EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static bool Runs(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>Calls the behaviours that were running when the pass began: one turned on
		/// during the pass runs from the next frame, one stopped or destroyed meanwhile is skipped.</summary>
		static void Broadcast(string method)
		{
			foreach (MonoBehaviour mb in Behaviours().FindAll(mb => mb.started && Runs(mb)))
				if (Runs(mb)) Call(mb, method, null);
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			methods[key] = found;
			return found;
		}

		static void Call(MonoBehaviour mb, string method, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, arg == null ? 0 : 1);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, arg == null ? null : new[] { arg });
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { onError(e.InnerException); }
		}

		/// <summary>Runs a coroutine up to its next yield.</summary>
		internal static void Advance(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { onError(e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object yielded = top.Current;
				if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitingFor = yielded as Coroutine;
				co.resumeAt = yielded is WaitForSeconds w ? Time.time + w.seconds : 0;
				co.yieldFrame = Time.frameCount;
				return;
			}
			co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.yieldFrame >= Time.frameCount) continue;
				if (co.waitingFor != null && !co.waitingFor.done) continue;
				if (Time.time < co.resumeAt - 1e-4f) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (Time.time < inv.at - 1e-4f) continue;
				invokes.Remove(inv);
				if (!inv.target.destroyed) Call(inv.target, inv.method, null);
			}
		}

		static void Move()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null) continue;
				if (!body.isKinematic) body.velocity = body.velocity + new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
				go.transform.position = go.transform.position + (Vector3)(body.velocity * Time.deltaTime);
				if (body.angularVelocity != 0) go.transform.Rotate(new Vector3(0, 0, body.angularVelocity * Time.deltaTime));
			}
		}

		/// <summary>Friction of the engine's default material: a contact takes this much of the
		/// change in speed into the wall off the speed along it.</summary>
		const float Friction = 0.4f;

		/// <summary>A non-kinematic body whose solid collider overlaps a solid collider with no body
		/// is pushed back out the shorter way, its speed that way is turned back times the
		/// bounciness and friction slows it along the wall. Trigger messages are not affected.</summary>
		static void Solids()
		{
			List<Collider2D> colliders = ActiveColliders();
			foreach (Collider2D c in colliders)
			{
				Rigidbody2D body = c.gameObject.GetComponent<Rigidbody2D>();
				if (!c.solid || body == null || body.isKinematic) continue;
				foreach (Collider2D wall in colliders)
				{
					if (!wall.solid || (object)wall.attachedRigidbody != null) continue;
					Box(c, out Vector2 min, out Vector2 max);
					Box(wall, out Vector2 wmin, out Vector2 wmax);
					float left = max.x - wmin.x, right = wmax.x - min.x, down = max.y - wmin.y, up = wmax.y - min.y;
					if (left <= 0 || right <= 0 || down <= 0 || up <= 0) continue;
					float bounce = Math.Max(c.bounciness, wall.bounciness);
					bool sideways = Math.Min(left, right) < Math.Min(down, up);
					Vector2 push = sideways ? new Vector2(left < right ? -left : right, 0) : new Vector2(0, down < up ? -down : up);
					float into = sideways ? body.velocity.x : body.velocity.y, along = sideways ? body.velocity.y : body.velocity.x;
					if (into * (sideways ? push.x : push.y) < 0)
					{
						along = Math.Sign(along) * Math.Max(0, Math.Abs(along) - Friction * (1 + bounce) * Math.Abs(into));
						into = -into * bounce;
					}
					body.velocity = sideways ? new Vector2(into, along) : new Vector2(along, into);
					c.transform.position = c.transform.position + (Vector3)push;
				}
			}
		}

		internal static List<Collider2D> ActiveColliders()
		{
			var list = new List<Collider2D>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D col && col.enabled && !col.destroyed) list.Add(col);
			return list;
		}

		/// <summary>The box a collider covers: a circle by its radius, a polygon by its points' bounds.</summary>
		internal static void Box(Collider2D c, out Vector2 min, out Vector2 max)
		{
			Vector3 s = c.transform.localScale;
			var scale = new Vector2(Math.Abs(s.x), Math.Abs(s.y));
			if (c is CircleCollider2D) scale.x = scale.y = Math.Max(scale.x, scale.y);
			Vector2 centre = (Vector2)c.transform.position + new Vector2(c.Center.x * s.x, c.Center.y * s.y);
			Vector2 half = new Vector2(c.HalfExtents.x * scale.x, c.HalfExtents.y * scale.y);
			min = centre - half;
			max = centre + half;
		}

		static void Triggers()
		{
			List<Collider2D> colliders = ActiveColliders();
			var bodies = new Dictionary<Collider2D, Rigidbody2D>();
			var boxes = new Dictionary<Collider2D, (Vector2, Vector2)>();
			foreach (Collider2D c in colliders)
			{
				bodies[c] = c.attachedRigidbody;
				Box(c, out Vector2 min, out Vector2 max);
				boxes[c] = (min, max);
			}
			var now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = bodies[a], rb = bodies[b];
					if ((object)ra == null && (object)rb == null) continue;
					if ((object)ra == rb) continue;
					var (amin, amax) = boxes[a];
					var (bmin, bmax) = boxes[b];
					if (amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y) now.Add((a, b));
				}
			}
			var still = new HashSet<(Collider2D, Collider2D)>();
			foreach (var pair in now)
			{
				var key = touching.ContainsKey((pair.Item2, pair.Item1)) ? (pair.Item2, pair.Item1) : pair;
				still.Add(key);
				string method = touching.ContainsKey(key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				touching[key] = true;
				Notify(key.Item1, key.Item2, method);
			}
			foreach (var key in new List<(Collider2D, Collider2D)>(touching.Keys))
			{
				if (still.Contains(key)) continue;
				touching.Remove(key);
				if (!key.Item1.destroyed && !key.Item2.destroyed) Notify(key.Item1, key.Item2, "OnTriggerExit2D");
			}
		}

		/// <summary>Tells both sides; an object going at the end of the frame, or under one that is,
		/// is told no more.</summary>
		static void Notify(Collider2D a, Collider2D b, string method)
		{
			foreach (Component c in a.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && mb.started && Runs(mb) && !b.destroyed && !Dying(a.gameObject)) Call(mb, method, b);
			foreach (Component c in b.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && mb.started && Runs(mb) && !a.destroyed && !Dying(b.gameObject)) Call(mb, method, a);
		}

		static bool Dying(GameObject go)
		{
			for (Transform t = go.transform; (object)t != null; t = t.parent)
				if (dying.Contains(t.gameObject)) return true;
			return false;
		}

		internal static void ScheduleDestroy(Object target, float seconds)
		{
			destroys.Add(new Pending { target = target, at = Time.time + seconds });
			if (seconds <= 0 && target is GameObject go) dying.Add(go);
		}

		static void EndFrame()
		{
			foreach (Pending p in destroys.ToArray())
			{
				if (Time.time < p.at - 1e-4f) continue;
				destroys.Remove(p);
				if (p.target is GameObject go) MarkDestroyed(go);
				else if (p.target is Component c && !(c is Transform))
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
				else p.target.destroyed = true;
			}
			dying.Clear();
			objects.RemoveAll(o => o.destroyed);
			Time.time += Time.deltaTime;
			Time.frameCount++;
			if (Application.pendingLevel != null) LoadScene(Application.pendingLevel);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
			if (go.transform.parent != null && !go.transform.parent.destroyed) go.transform.parent.children.Remove(go.transform);
		}

		/// <summary>Forgets every object, timer, key and scene: a fresh start for each test.</summary>
		public static void Reset()
		{
			Clear();
			Application.loadedLevelName = "";
			Input.ReleaseAll();
			Input.BeginFrame();
			Application.isQuitting = false;
			Time.time = 0;
			Time.frameCount = 0;
		}
	}
}
