// Stand-in for the iTween package: a small working replacement with the calls the game makes.
// Each tween is an iTween component on the tweened object, eased linearly; Destroy stops it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	enum Kind { Position, Scale, Rotation, Shake }

	Kind kind;
	bool isLocal;
	Vector3 from, to;
	float time, elapsed;
	LoopType loopType;
	string oncomplete;
	GameObject oncompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args["islocal"] is bool && (bool)args["islocal"];
		Vector3 from = local ? target.transform.localPosition : target.transform.position;
		Vector3 to = args.ContainsKey("position") ? (Vector3)args["position"] : from;
		Launch(target, Kind.Position, local, from, new Vector3(Get(args, "x", to.x), Get(args, "y", to.y), Get(args, "z", to.z)), args);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		bool local = args["islocal"] is bool && (bool)args["islocal"];
		Vector3 from = local ? target.transform.localPosition : target.transform.position;
		Launch(target, Kind.Position, local, from, from + new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0)), args);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, true, target.transform.localScale, (Vector3)args["scale"], args);
	}

	// Turns the short way round to the given angles.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.localEulerAngles;
		Vector3 angles = (Vector3)args["rotation"];
		Vector3 to = from + new Vector3(Mathf.DeltaAngle(from.x, angles.x), Mathf.DeltaAngle(from.y, angles.y), Mathf.DeltaAngle(from.z, angles.z));
		Launch(target, Kind.Rotation, true, from, to, args);
	}

	// Shakes by up to amount degrees, dying away, and ends where it began.
	public static void ShakeRotation(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Shake, true, target.transform.localEulerAngles, amount, Hash("time", time));
	}

	static float Get(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	/// <summary>
	/// Any "easetype" or "delay" given is ignored here, so motion is linear and starts at once;
	/// iTween's default ease is easeOutExpo. Tweens of the same kind on one object also run side by
	/// side, where iTween stops the older conflicting one.
	/// </summary>
	static void Launch(GameObject target, Kind kind, bool local, Vector3 from, Vector3 to, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.isLocal = local;
		tween.from = from;
		tween.to = to;
		tween.time = args.ContainsKey("speed") ? Vector3.Distance(from, to) / Get(args, "speed", 1) : Get(args, "time", 1);
		tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteTarget = args["oncompletetarget"] as GameObject;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		Apply(t);
		if (t < 1)
		{
			return;
		}
		if (loopType == LoopType.pingPong)
		{
			Vector3 swap = from;
			from = to;
			to = swap;
			elapsed -= time;
			return;
		}
		Destroy(this);
		if (oncomplete != null)
		{
			(oncompleteTarget ?? gameObject).SendMessage(oncomplete);
		}
	}

	void Apply(float t)
	{
		Vector3 value = Vector3.Lerp(from, to, t);
		switch (kind)
		{
			case Kind.Position:
				if (isLocal)
				{
					transform.localPosition = value;
				}
				else
				{
					transform.position = value;
				}
				break;
			case Kind.Scale:
				transform.localScale = value;
				break;
			case Kind.Rotation:
				transform.localEulerAngles = value;
				break;
			case Kind.Shake:
				float left = t < 1 ? 1 - t : 0;
				transform.localEulerAngles = from + new Vector3(to.x * UnityEngine.Random.Range(-left, left), to.y * UnityEngine.Random.Range(-left, left), to.z * UnityEngine.Random.Range(-left, left));
				break;
		}
	}
}
