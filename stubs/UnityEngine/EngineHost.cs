// Stand-in for the Unity engine: the host's part. Not Unity API: this is what a run calls to make
// the scene, step frames, deliver contacts and application messages, and read what was recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public Coroutine handle;
			public float resumeAt;
			public int frame;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> ignoredPairs = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
		internal static string levelToLoad;
		static int frame;

		public static readonly List<string> Logs = new List<string>();
		public static readonly List<string> Labels = new List<string>();
		public static readonly List<KeyValuePair<string, double>> Achievements = new List<KeyValuePair<string, double>>();
		public static readonly List<KeyValuePair<string, object[]>> JavaCalls = new List<KeyValuePair<string, object[]>>();

		// Empties the scene and what was recorded, and restarts time.
		public static void NewScene()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			invokes.Clear();
			ignoredPairs.Clear();
			Logs.Clear();
			Labels.Clear();
			Achievements.Clear();
			JavaCalls.Clear();
			levelToLoad = null;
			Application.loadedLevelName = null;
			Time.time = 0;
			Time.timeScale = 1;
			Input.mouseHeld = false;
		}

		// Plays frames of dt seconds until the given game time has passed.
		public static void Run(float seconds, float dt = 1 / 60f)
		{
			for (float played = 0; played < seconds - dt / 2; played += dt)
			{
				Step(dt);
			}
		}

		public static void Step(float dt = 1 / 60f)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					Send(b, "Start");
				}
			}

			foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList())
			{
				// Bodies here move once a frame by velocity alone and gravityScale is never read,
				// so a body that Unity would pull down keeps its height.
				Rigidbody2D body2D = o.rigidbody2D;
				if (body2D != null && !body2D.isKinematic)
				{
					o.transform.position += (Vector3)body2D.velocity * Time.deltaTime;
				}
				if (o.rigidbody != null)
				{
					o.transform.position += o.rigidbody.velocity * Time.deltaTime;
				}
			}

			Broadcast("Update");
			foreach (Invocation i in invokes.ToList())
			{
				if (i.owner.destroyed || Time.time < i.at || !invokes.Contains(i))
				{
					continue;
				}
				if (i.rate > 0)
				{
					i.at += i.rate;
				}
				else
				{
					invokes.Remove(i);
				}
				Send(i.owner, i.method);
			}
			Resume(r => !(r.body.Current is WaitForEndOfFrame) && r.frame < frame
				&& (!(r.body.Current is Coroutine) || ((Coroutine)r.body.Current).done)
				&& (!(r.body.Current is WaitForSeconds) || Time.time >= r.resumeAt));
			Broadcast("LateUpdate");
			Labels.Clear();
			Broadcast("OnGUI");
			Resume(r => r.body.Current is WaitForEndOfFrame);

			List<Object> doomed = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (Object o in doomed)
			{
				DestroyNow(o);
			}
			// Unity would also build the requested level's objects, but here loading only destroys
			// the root objects not marked keepOnLoad, and nothing new is made.
			if (levelToLoad != null)
			{
				levelToLoad = null;
				foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList())
				{
					DestroyNow(o);
				}
			}
		}

		// A 2D contact between two objects, sent to both, as the physics engine would.
		public static void Collide(GameObject a, GameObject b) { Contact(a, b, "OnCollisionEnter2D"); }
		public static void CollideStay(GameObject a, GameObject b) { Contact(a, b, "OnCollisionStay2D"); }
		public static void Trigger(GameObject a, GameObject b) { Contact(a, b, "OnTriggerEnter2D"); }
		public static void TriggerStay(GameObject a, GameObject b) { Contact(a, b, "OnTriggerStay2D"); }
		public static void TriggerExit(GameObject a, GameObject b) { Contact(a, b, "OnTriggerExit2D"); }

		static void Contact(GameObject a, GameObject b, string message)
		{
			Collider2D ca = a.collider2D, cb = b.collider2D;
			if (!a.activeInHierarchy || !b.activeInHierarchy || ca == null || cb == null || !ca.enabled || !cb.enabled
				|| ignoredPairs.Contains(new KeyValuePair<Collider2D, Collider2D>(ca, cb)))
			{
				return;
			}
			bool collision = message.StartsWith("OnCollision");
			Send(a, message, collision ? (object)new Collision2D { gameObject = b } : cb);
			Send(b, message, collision ? (object)new Collision2D { gameObject = a } : ca);
		}

		// The mouse (or one finger) held or let go, at a screen position.
		public static void SetMouse(bool held, Vector3 position)
		{
			Input.mouseHeld = held;
			Input.mousePosition = position;
		}

		// A message such as OnApplicationPause, OnApplicationQuit or OnBecameVisible to one object.
		public static void Send(GameObject target, string message, params object[] args)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
			{
				Send(b, message, args);
			}
		}

		// A message to every behaviour in the scene.
		public static void SendToAll(string message, params object[] args)
		{
			foreach (GameObject o in objects.ToList())
			{
				Send(o, message, args);
			}
		}

		internal static object Send(MonoBehaviour target, string message, params object[] args)
		{
			if (target.destroyed || destroyQueue.Contains(target))
			{
				return null;
			}
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == message && (m.GetParameters().Length == args.Length || m.GetParameters().Length == 0));
				if (method != null && !method.IsAbstract)
				{
					object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
					if (result is IEnumerator)
					{
						StartCoroutine(target, (IEnumerator)result);
					}
					return result;
				}
			}
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body, handle = new Coroutine() };
			Advance(routine);
			if (!routine.handle.done)
			{
				routines.Add(routine);
			}
			return routine.handle;
		}

		static void Advance(Routine r)
		{
			if (!r.body.MoveNext())
			{
				r.handle.done = true;
				routines.Remove(r);
				// What waits on this coroutine resumes in the frame it ends, as in Unity.
				routines.Where(w => w.body.Current == r.handle).ToList().ForEach(Advance);
				return;
			}
			r.frame = frame;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			if (wait != null)
			{
				r.resumeAt = Time.time + wait.seconds;
			}
		}

		// Coroutines of a destroyed or switched-off object stop, as in Unity.
		static void Resume(Func<Routine, bool> ready)
		{
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r))
				{
					continue;
				}
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
				}
				else if (ready(r))
				{
					Advance(r);
				}
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b.gameObject.activeInHierarchy)
				{
					Send(b, message);
				}
			}
		}

		static void DestroyNow(Object target)
		{
			if (target.destroyed)
			{
				return;
			}
			GameObject go = target as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform)
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components.ToList())
				{
					DestroyNow(c);
				}
				go.transform.SetParentLocal(null);
				objects.Remove(go);
			}
			else
			{
				Component c = (Component)target;
				if (c is MonoBehaviour)
				{
					// Only OnDestroy is sent here, while Unity first calls OnDisable on a
					// behaviour that is enabled when it is destroyed.
					Send((MonoBehaviour)c, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
			}
			target.destroyed = true;
		}
	}
}
