// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and
// behaviours. Not the engine: the scene is a list kept by EngineHost, which plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string ownName;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		// Removed at the end of the frame, as in Unity.
		public static void Destroy(Object obj)
		{
			if (obj)
			{
				EngineHost.destroyQueue.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return EngineHost.objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		// Copies the object's hierarchy; references inside it are pointed at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = Clone(source, null, map);
			foreach (Component c in map.Values.OfType<Component>().ToList())
			{
				// Only fields that directly hold a copied object are remapped. A reference inside
				// an array or list still points at the original, unlike Unity, which remaps those
				// too.
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value != null && map.ContainsKey(value))
						{
							f.SetValue(c, map[value]);
						}
					}
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
			{
				// Awake goes to each copy even on an inactive object, and OnEnable is never sent.
				// Unity waits for activation and also sends OnEnable.
				EngineHost.Send(b, "Awake");
			}
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParentLocal(parent);
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component clone = c.CloneFor(copy);
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform)
			{
				Clone(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keepOnLoad;

		public string tag { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes, and no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component
		{
			return (T)components.FirstOrDefault(c => c is T && !c.destroyed);
		}

		// Awake runs at once, Start before the component's first Update.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour)
			{
				// Awake is sent even when the object is inactive, while Unity holds it until the
				// object is activated.
				EngineHost.Send(component as MonoBehaviour, "Awake");
			}
			return component;
		}

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				EngineHost.Send(b, methodName);
			}
		}

		public static GameObject Find(string name)
		{
			// The name is matched whole, so a path with '/' finds nothing unless an object has
			// that exact name. Unity walks the hierarchy for such paths.
			return EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that was never defined gives null in this stub, unlike Unity, which throws.
			return EngineHost.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal virtual Component CloneFor(GameObject owner)
		{
			// Every field is copied, private and unserialized ones too, unlike Unity's
			// Instantiate, which copies only serialized fields.
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				SetParentLocal(value);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value != null)
			{
				value.children.Add(this);
			}
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
		}

		// In the transform's own axes, as Unity's Translate with Space.Self.
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { EngineHost.routines.RemoveAll(r => r.owner == this); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => i.owner == this); }

		public static void print(object message) { Debug.Log(message); }

		internal override Component CloneFor(GameObject owner)
		{
			var copy = (MonoBehaviour)base.CloneFor(owner);
			copy.started = false;
			return copy;
		}
	}

	public class Coroutine
	{
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
