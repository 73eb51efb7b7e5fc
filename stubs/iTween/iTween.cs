// Replacement of the iTween tweening plug-in: only what the project's scripts and TweenManager call, run on the engine stand-in's player loop.
using UnityEngine;
using System.Collections;

/// <summary>
/// Each tween is one iTween component on the tweened object. After its delay (scaled time, unless "ignoretimescale") it moves
/// the value along the ease curve over its time, sets the end value exactly, sends "oncomplete" to
/// "oncompletetarget" (default: the tweened object) and removes itself. Hash keys are read in any case.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInBack, easeOutBack, easeInOutBack,
		easeInBounce, easeOutBounce,
		spring, punch
	}

	enum Kind { Move, Scale, Rotate, RotateBy, Color, Value }

	Hashtable args;
	Kind kind;
	EaseType easeType;
	bool isLocal, isFloat, started, ignoreTimeScale;
	float time, delay, runningTime;
	Vector3 v0, v1;
	Renderer[] renderers;
	Color[] c0, c1;

	/// <summary>Pairs of key and value into a Hashtable.</summary>
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
			throw new System.ArgumentException("iTween.Hash needs an even number of arguments.");
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>To "position" or "x"/"y"/"z"; world space unless "islocal".</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	/// <summary>Puts the object at the given position now and moves it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	/// <summary>Local scale to "scale" or "x"/"y"/"z".</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	/// <summary>Euler angles to "rotation" or "x"/"y"/"z" in degrees, the short way round.</summary>
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }
	/// <summary>Adds "amount" or "x"/"y"/"z" in whole turns (1 is 360 degrees) to the euler angles.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy, false); }
	/// <summary>Material color of the object's and its children's renderers to "color" (or "r","g","b","a").</summary>
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, false); }
	/// <summary>Material alpha of the object's and its children's renderers to "alpha" (or "amount").</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Fade(args), Kind.Color, false); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, Fade(args), Kind.Color, true); }
	/// <summary>Sends each value between "from" and "to" (float or Vector3) as "onupdate" to "onupdatetarget".</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }

	static Hashtable Fade(Hashtable args)
	{
		args = Clean(args);
		if (args.Contains("alpha"))
			args["a"] = args["alpha"];
		else if (args.Contains("amount"))
			args["a"] = args["amount"];
		return args;
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args = Clean(args);
		tween.kind = kind;
		tween.time = Float(args, "time", 1f);
		tween.delay = Float(args, "delay", 0f);
		tween.isLocal = args["islocal"] is bool && (bool)args["islocal"];
		tween.ignoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		object ease = args["easetype"];
		EaseType parsed;
		if (ease is EaseType)
			tween.easeType = (EaseType)ease;
		else if (ease is string && System.Enum.TryParse<EaseType>((string)ease, true, out parsed))
			tween.easeType = parsed;
		else
			tween.easeType = EaseType.easeOutExpo; // iTween's default
		if (from)
		{
			// The "from" forms take their values now, swap the ends and show the start at once.
			tween.Begin();
			Vector3 v = tween.v0; tween.v0 = tween.v1; tween.v1 = v;
			Color[] c = tween.c0; tween.c0 = tween.c1; tween.c1 = c;
			tween.Apply(0f, false);
		}
	}

	/// <summary>Keys in lower case; null values left out, so they fall back to the defaults.</summary>
	static Hashtable Clean(Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
			if (entry.Value != null)
				clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		return clean;
	}

	static float Float(Hashtable args, string key, float value)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : value;
	}

	/// <summary>The Vector3 under key, else v with any of "x","y","z" replaced.</summary>
	static Vector3 Target(Hashtable args, string key, Vector3 v)
	{
		if (args[key] is Vector3)
			return (Vector3)args[key];
		v.x = Float(args, "x", v.x);
		v.y = Float(args, "y", v.y);
		v.z = Float(args, "z", v.z);
		return v;
	}

	static Vector3 ToVector(object value)
	{
		return value is Vector3 ? (Vector3)value : new Vector3(value == null ? 0f : System.Convert.ToSingle(value), 0f, 0f);
	}

	Vector3 Euler()
	{
		return isLocal ? transform.localEulerAngles : transform.eulerAngles;
	}

	/// <summary>Takes the start and end values when the tween starts.</summary>
	void Begin()
	{
		started = true;
		Transform t = transform;
		switch (kind)
		{
		case Kind.Move:
			v0 = isLocal ? t.localPosition : t.position;
			v1 = Target(args, "position", v0);
			break;
		case Kind.Scale:
			v0 = t.localScale;
			v1 = Target(args, "scale", v0);
			break;
		case Kind.Rotate:
			v0 = Euler();
			v1 = Target(args, "rotation", v0);
			break;
		case Kind.RotateBy:
			v0 = Euler();
			v1 = v0 + Target(args, "amount", Vector3.zero) * 360f;
			break;
		case Kind.Value:
			isFloat = !(args["from"] is Vector3);
			v0 = ToVector(args["from"]);
			v1 = ToVector(args["to"]);
			break;
		case Kind.Color:
			renderers = GetComponentsInChildren<Renderer>();
			c0 = new Color[renderers.Length];
			c1 = new Color[renderers.Length];
			for (int i = 0; i < renderers.Length; i++)
			{
				c0[i] = renderers[i].material.color;
				Color c = args["color"] is Color ? (Color)args["color"] : c0[i];
				c1[i] = new Color(Float(args, "r", c.r), Float(args, "g", c.g), Float(args, "b", c.b), Float(args, "a", c.a));
			}
			break;
		}
	}

	/// <summary>Sets the value at eased progress p, or exactly the end value.</summary>
	void Apply(float p, bool end)
	{
		if (kind == Kind.Color)
		{
			for (int i = 0; i < renderers.Length; i++)
			{
				if (renderers[i] == null)
					continue;
				Color a = c0[i], b = c1[i];
				renderers[i].material.color = end ? b : new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
			}
			return;
		}
		Vector3 d = v1 - v0;
		if (kind == Kind.Rotate)
			d = new Vector3(ShortAngle(d.x), ShortAngle(d.y), ShortAngle(d.z));
		Vector3 v = end ? v1 : v0 + d * p;
		switch (kind)
		{
		case Kind.Move:
			if (isLocal) transform.localPosition = v; else transform.position = v;
			break;
		case Kind.Scale:
			transform.localScale = v;
			break;
		case Kind.Rotate:
		case Kind.RotateBy:
			if (isLocal) transform.localEulerAngles = v; else transform.eulerAngles = v;
			break;
		case Kind.Value:
			Send("onupdate", isFloat ? (object)v.x : v);
			break;
		}
	}

	static float ShortAngle(float d)
	{
		d %= 360f;
		if (d > 180f) d -= 360f;
		else if (d < -180f) d += 360f;
		return d;
	}

	/// <summary>Sends the method named under key to key+"target" (default: this object), no receiver required.</summary>
	void Send(string key, object param)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method))
			return;
		object to = args[key + "target"];
		GameObject target = to == null ? gameObject : to as GameObject;
		if (target != null)
			target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		float step = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= step;
			return;
		}
		if (!started)
			Begin();
		runningTime += step;
		if (runningTime < time)
		{
			Apply(Ease(easeType, runningTime / time), false);
			return;
		}
		Apply(1f, true);
		Destroy(this);
		Send("oncomplete", args["oncompleteparams"]);
	}

	/// <summary>Progress along the curve for t in 0..1 (0 at the start, 1 at the end, punch excepted).</summary>
	static float Ease(EaseType ease, float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return t * (2f - t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		case EaseType.easeInCubic: return t * t * t;
		case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
		case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
		case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
		case EaseType.easeInOutSine: return 0.5f * (1f - Mathf.Cos(t * Mathf.PI));
		case EaseType.easeInExpo: return Mathf.Pow(2f, 10f * (t - 1f));
		case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInOutExpo: return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, 10f - 20f * t);
		case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
		case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
		case EaseType.easeInOutBack:
			const float s2 = s * 1.525f;
			t *= 2f;
			if (t < 1f) return 0.5f * t * t * ((s2 + 1f) * t - s2);
			t -= 2f;
			return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
		case EaseType.easeInBounce: return 1f - Bounce(1f - t);
		case EaseType.easeOutBounce: return Bounce(t);
		case EaseType.spring: return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
		// A shake that dies back to the start; the end value is still set when the time is up.
		case EaseType.punch: return t <= 0f ? 0f : Mathf.Pow(2f, -10f * t) * Mathf.Sin(t * 2f * Mathf.PI / 0.3f);
		default: return t;
		}
	}

	static float Bounce(float t)
	{
		const float k = 7.5625f;
		if (t < 1f / 2.75f) return k * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}
}
