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
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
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
	private int valueShape; // 0 float, 1 Vector2, 2 Vector3, 3 Color, 4 Vector4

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
			object e = lower["easetype"];
			tween.ease = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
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
				to = Target(from, "position");
				if (speed > 0f)
				{
					duration = Vector3.Distance(from, to) / speed;
				}
				break;
			case Kind.Scale:
				from = tr.localScale;
				to = Target(from, "scale");
				if (speed > 0f)
				{
					duration = Vector3.Distance(from, to) / speed;
				}
				break;
		}
	}

	private Vector3 Target(Vector3 start, string whole)
	{
		Vector3 end = start;
		if (args.Contains(whole))
		{
			object v = args[whole];
			end = v is Transform ? ((Transform)v).position : (Vector3)v;
		}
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
		if (v is Vector2)
		{
			shape = 1;
			Vector2 v2 = (Vector2)v;
			return new Vector4(v2.x, v2.y, 0f, 0f);
		}
		if (v is Vector3)
		{
			shape = 2;
			Vector3 v3 = (Vector3)v;
			return new Vector4(v3.x, v3.y, v3.z, 0f);
		}
		if (v is Vector4)
		{
			shape = 4;
			return (Vector4)v;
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
					case 1: value = new Vector2(v.x, v.y); break;
					case 2: value = new Vector3(v.x, v.y, v.z); break;
					case 3: value = new Color(v.x, v.y, v.z, v.w); break;
					case 4: value = v; break;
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
		const float pi = Mathf.PI;
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 3f) / 2f;
			case EaseType.easeInQuart: return Mathf.Pow(t, 4f);
			case EaseType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
			case EaseType.easeInOutQuart: return t < 0.5f ? 8f * Mathf.Pow(t, 4f) : 1f - Mathf.Pow(2f - 2f * t, 4f) / 2f;
			case EaseType.easeInQuint: return Mathf.Pow(t, 5f);
			case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - t, 5f);
			case EaseType.easeInOutQuint: return t < 0.5f ? 16f * Mathf.Pow(t, 5f) : 1f - Mathf.Pow(2f - 2f * t, 5f) / 2f;
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * pi / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * pi / 2f);
			case EaseType.easeInOutSine: return (1f - Mathf.Cos(pi * t)) / 2f;
			case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo:
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case EaseType.easeInOutCirc:
				return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(2f - 2f * t, 2f)) + 1f) / 2f;
			case EaseType.spring:
				return t >= 1f ? 1f : (Mathf.Sin(t * pi * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			case EaseType.easeInBounce: return 1f - Bounce(1f - t);
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
			case EaseType.easeInBack: return 2.70158f * t * t * t - 1.70158f * t * t;
			case EaseType.easeOutBack: return 1f + 2.70158f * Mathf.Pow(t - 1f, 3f) + 1.70158f * Mathf.Pow(t - 1f, 2f);
			case EaseType.easeInOutBack:
				{
					const float c = 1.70158f * 1.525f;
					return t < 0.5f
						? (Mathf.Pow(2f * t, 2f) * ((c + 1f) * 2f * t - c)) / 2f
						: (Mathf.Pow(2f * t - 2f, 2f) * ((c + 1f) * (t * 2f - 2f) + c) + 2f) / 2f;
				}
			case EaseType.easeInElastic:
				if (t <= 0f || t >= 1f) return t;
				return -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * (2f * pi / 3f));
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f) return t;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * pi / 3f)) + 1f;
			case EaseType.easeInOutElastic:
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f
					? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * (2f * pi / 4.5f))) / 2f
					: Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * (2f * pi / 4.5f)) / 2f + 1f;
			case EaseType.punch:
				// A shake that dies away and ends where it started.
				if (t <= 0f || t >= 1f) return 0f;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * pi) / 0.3f);
			default: return t;
		}
	}

	private static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
