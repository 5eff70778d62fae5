// Stands in for iTween: real tweens on the simulated clock. Each tween is an iTween component on its
// target, driven by its Update with the scaled deltaTime, as the package does. Calls: ValueTo, MoveTo,
// ScaleTo, Stop, Hash; keys: from, to, time, speed, easetype, position, x, y, onupdate, oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeOutExpo, linear
	}

	private enum Kind { Value, Move, Scale }

	private Kind kind;
	private Hashtable args;
	private EaseType ease = EaseType.easeOutExpo;
	private float duration = 1f;
	private float elapsed;
	private bool started;
	private bool stopped;
	private float speed = -1f;
	private Vector4 from;
	private Vector4 to;
	private int valueShape; // 0 float, 3 Color

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	// Stops every tween on the target at once.
	public static void Stop(GameObject target)
	{
		foreach (Component c in target.GetComponents(typeof(iTween)))
		{
			((iTween)c).Finish(false);
		}
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry e in args)
		{
			lower[e.Key.ToString().ToLowerInvariant()] = e.Value;
		}
		// A new move or scale ends the older one of the same kind on the target, as in the package.
		if (kind != Kind.Value)
		{
			foreach (Component c in target.GetComponents(typeof(iTween)))
			{
				if (((iTween)c).kind == kind)
				{
					((iTween)c).Finish(false);
				}
			}
		}
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.args = lower;
		if (lower.Contains("time")) tween.duration = Convert.ToSingle(lower["time"]);
		if (lower.Contains("speed")) tween.speed = Convert.ToSingle(lower["speed"]);
		if (lower.Contains("easetype"))
		{
			tween.ease = (EaseType)lower["easetype"];
		}
	}

	private void Update()
	{
		if (stopped)
		{
			return;
		}
		if (!started)
		{
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(t);
		if (t >= 1f)
		{
			Finish(true);
		}
	}

	// The start values are taken when the tween begins.
	private void Begin()
	{
		started = true;
		Transform tr = transform;
		switch (kind)
		{
			case Kind.Value:
				from = ToVector(args["from"], out valueShape);
				int shape;
				to = ToVector(args["to"], out shape);
				break;
			case Kind.Move:
				from = tr.position;
				to = (Vector3)args["position"];
				if (speed > 0f)
				{
					duration = Vector3.Distance(from, to) / speed;
				}
				break;
			case Kind.Scale:
				from = tr.localScale;
				to = Target(from);
				break;
		}
	}

	private Vector3 Target(Vector3 start)
	{
		Vector3 end = start;
		if (args.Contains("x")) end.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) end.y = Convert.ToSingle(args["y"]);
		return end;
	}

	private static Vector4 ToVector(object v, out int shape)
	{
		if (v is Color)
		{
			Color c = (Color)v;
			shape = 3;
			return new Vector4(c.r, c.g, c.b, c.a);
		}
		shape = 0;
		return new Vector4(Convert.ToSingle(v), 0f, 0f, 0f);
	}

	private void Apply(float t)
	{
		float k = Ease(ease, t);
		Vector4 v = from + (to - from) * k;
		Transform tr = transform;
		switch (kind)
		{
			case Kind.Value:
				object value;
				switch (valueShape)
				{
					case 3: value = new Color(v.x, v.y, v.z, v.w); break;
					default: value = v.x; break;
				}
				if (args.Contains("onupdate"))
				{
					SendMessage(args["onupdate"].ToString(), value, SendMessageOptions.DontRequireReceiver);
				}
				break;
			case Kind.Move:
				tr.position = v;
				break;
			case Kind.Scale:
				tr.localScale = v;
				break;
		}
	}

	private void Finish(bool complete)
	{
		if (stopped)
		{
			return;
		}
		stopped = true;
		Destroy(this);
		if (complete && args.Contains("oncomplete"))
		{
			SendMessage(args["oncomplete"].ToString(), SendMessageOptions.DontRequireReceiver);
		}
	}

	// The share of the way from start to end at time t (0 to 1) for each ease.
	private static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default: return t;
		}
	}
}
