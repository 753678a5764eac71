// Stand-in for the Unity engine (UnityEngine): bodies, colliders, camera, sound, animation, text and
// sprites. Not the engine: bodies only keep velocity (EngineHost moves them), and nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Impulse }
	public enum ForceMode { Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
		public float mass = 1;

		public void AddForce(Vector2 force, ForceMode2D mode) { velocity = velocity + force / mass; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force / mass; }
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	// A 3D collider is a box of the transform's scale around its position.
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public struct LayerMask
	{
	}

	public static class Physics2D
	{
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
		{
			EngineHost.ignoredPairs.Add(new KeyValuePair<Collider2D, Collider2D>(collider1, collider2));
			EngineHost.ignoredPairs.Add(new KeyValuePair<Collider2D, Collider2D>(collider2, collider1));
		}
	}

	public static class Physics
	{
		// The game is seen straight on: a ray hits a collider whose box holds its x and y.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			// Unity casts along ray.direction, but this stub ignores the direction and only keeps
			// colliders whose z lies within distance of the origin's z, taking the nearest of
			// those in z.
			Collider hit = EngineHost.objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Collider>())
				.Where(c => c.enabled && Holds(c.transform, ray.origin) && Mathf.Abs(c.transform.position.z - ray.origin.z) <= distance)
				.OrderBy(c => Mathf.Abs(c.transform.position.z - ray.origin.z)).FirstOrDefault();
			hitInfo = new RaycastHit { transform = hit == null ? null : hit.transform };
			return hit != null;
		}

		static bool Holds(Transform box, Vector3 point)
		{
			Vector3 half = box.lossyScale / 2;
			return Mathf.Abs(point.x - box.position.x) <= Mathf.Abs(half.x) && Mathf.Abs(point.y - box.position.y) <= Mathf.Abs(half.y);
		}
	}

	// An orthographic camera on a screen of pixelWidth by pixelHeight.
	public class Camera : Component
	{
		public float orthographicSize = 5;
		public float pixelWidth = 800;
		public float pixelHeight = 480;
		public float far = 1000;

		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / pixelHeight;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - pixelWidth / 2) * unitsPerPixel, centre.y + (position.y - pixelHeight / 2) * unitsPerPixel, centre.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// With no clip in this stub, isPlaying stays true until Stop is called, whereas in Unity
		/// it turns false once a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Component
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) { int value; integers.TryGetValue(name, out value); return value; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Color color = Color.white;
	}

	public class GUIStyle
	{
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { EngineHost.Labels.Add(text); }
	}
}
