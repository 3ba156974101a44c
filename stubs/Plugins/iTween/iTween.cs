// Stand-in for iTween, the tween library, as the game's modified copy offers it (with DNumberTo, GaugeTo, ClipWidthTo, UpdateTime and IsPlaying): each call adds an iTween component to the target, which moves its value over the engine's frames.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
		easeOutCubic,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeOutExpo,
		easeOutSine,
		easeInBack,
		easeOutBack,
		easeInOutBack,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	Hashtable args;
	string method;
	float time;
	float delay;
	EaseType easeType;
	LoopType loopType;
	bool isLocal;

	bool started;
	bool stopped;
	bool reverse;
	float runningTime;
	float lastEase;

	Vector3 from;
	Vector3 to;
	float fromF;
	float toF;
	Renderer[] renderers;
	Color[] fromColors;
	Color[] toColors;

	// ---- the calls ----

	// Keys are read whatever their case ("easeType" and "easetype" alike).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// Unity warms its tween machinery up here; nothing needs warming in this build.
	public static void Init(GameObject target)
	{
	}

	// x/y/z: the position to reach (axes not given stay); "speed" instead of "time" gives units per second.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "MoveTo");
	}

	// x/y/z: the position to start from; the tween returns to where the object is.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, "MoveFrom");
	}

	// x/y/z: an offset along the object's own axes (along its parent's with "islocal").
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "MoveBy");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "ScaleTo");
	}

	// x/y/z: Euler angles in degrees to reach.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "RotateTo");
	}

	// x/y/z: whole turns (1 = 360 degrees) around the object's own axes.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "RotateBy");
	}

	// x/y/z: how far the object may be thrown off its place; the throw shrinks to nothing over the time.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, "ShakePosition");
	}

	// "alpha": the alpha to reach, on the materials of the object and its children.
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "FadeTo");
	}

	// "a": the alpha to reach, as FadeTo.
	public static void ColorTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "ColorTo");
	}

	// "a": the alpha to start from; the tween returns to the current colours.
	public static void ColorFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, "ColorFrom");
	}

	// Counts the text of the target's label from "start" (default 0) up by "value", written as
	// head + whole number + tail.
	public static void DNumberTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "DNumberTo");
	}

	// "width": the width to reach for the target's sprite (a gauge bar).
	public static void GaugeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "GaugeTo");
	}

	// Opens the target's sprite, an image of "imagewidth" x "imageheight", until it shows the
	// part "clipwidth" (0 to 1) of its width.
	public static void ClipWidthTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "ClipWidthTo");
	}

	// A timer: changes nothing, and calls oncomplete after "delay" + "time".
	public static void UpdateTime(GameObject target, Hashtable args)
	{
		Launch(target, args, "UpdateTime");
	}

	// Ends every tween on the target, without their oncomplete.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			t.Dispose();
	}

	// Whether a tween (waiting for its delay or running) is on the target.
	public static bool IsPlaying(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
		{
			if (!t.stopped)
				return true;
		}
		return false;
	}

	static void Launch(GameObject target, Hashtable args, string method)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.method = method;
		t.time = t.Float("time", 1f);
		t.delay = t.Float("delay", 0f);
		t.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		t.loopType = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		t.isLocal = args.Contains("islocal") && (bool)args["islocal"];
	}

	// ---- the frame loop ----

	void Update()
	{
		if (stopped)
			return;
		if (!started)
		{
			delay -= Time.deltaTime;
			if (delay > 0f)
				return;
			started = true;
			Begin();
		}
		runningTime += Time.deltaTime;
		if (runningTime < time)
		{
			float p = runningTime / time;
			Apply(reverse ? 1f - p : p);
			return;
		}
		Apply(reverse ? 0f : 1f);
		switch (loopType)
		{
		case LoopType.loop:
			runningTime = 0f;
			Apply(0f);
			break;
		case LoopType.pingPong:
			runningTime = 0f;
			reverse = !reverse;
			break;
		default:
			Complete();
			break;
		}
	}

	void Dispose()
	{
		stopped = true;
		Destroy(this);
	}

	void Complete()
	{
		Dispose();
		if (!args.Contains("oncomplete"))
			return;
		GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (receiver == null)
			return;
		if (args.Contains("oncompleteparams"))
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		else
			receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
	}

	// A tween that starts takes over from the older ones on the same object that drive the same value.
	static string Channel(string method)
	{
		switch (method)
		{
		case "MoveTo":
		case "MoveFrom":
			return "position";
		case "FadeTo":
		case "ColorTo":
		case "ColorFrom":
			return "color";
		case "UpdateTime":
			return null;
		}
		return method;
	}

	// Takes the start values when the delay is over, as the object is then.
	void Begin()
	{
		string channel = Channel(method);
		if (channel != null)
		{
			foreach (iTween t in gameObject.GetComponents<iTween>())
			{
				if (t != this && t.started && !t.stopped && Channel(t.method) == channel)
					t.Dispose();
			}
		}

		Transform tr = transform;
		switch (method)
		{
		case "MoveTo":
			from = isLocal ? tr.localPosition : tr.position;
			to = Axes(from);
			if (args.Contains("speed"))
				time = Vector3.Distance(from, to) / Float("speed", 1f);
			break;
		case "MoveFrom":
			to = isLocal ? tr.localPosition : tr.position;
			from = Axes(to);
			SetPosition(from);
			break;
		case "MoveBy":
			to = Axes(Vector3.zero);
			break;
		case "ShakePosition":
			from = isLocal ? tr.localPosition : tr.position;
			to = Axes(Vector3.zero);
			break;
		case "ScaleTo":
			from = tr.localScale;
			to = Axes(from);
			break;
		case "RotateTo":
			from = isLocal ? tr.localRotation.eulerAngles : tr.eulerAngles;
			to = Axes(from);
			to = new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
			break;
		case "RotateBy":
			to = Axes(Vector3.zero) * 360f;
			break;
		case "FadeTo":
		case "ColorTo":
		case "ColorFrom":
			BeginColor();
			break;
		case "DNumberTo":
			fromF = Float("start", 0f);
			toF = fromF + Float("value", 0f);
			break;
		case "GaugeTo":
			exSpriteBase gauge = GetComponent<exSpriteBase>();
			fromF = gauge != null ? gauge.width : 0f;
			toF = Float("width", fromF);
			break;
		case "ClipWidthTo":
			exSprite clip = GetComponent<exSprite>();
			float imageWidth = Float("imagewidth", 1f);
			fromF = clip != null && imageWidth != 0f ? clip.width / imageWidth : 0f;
			toF = Float("clipwidth", 1f);
			break;
		}
		if (time <= 0f)
			time = 0f;
	}

	void BeginColor()
	{
		renderers = Array.FindAll(GetComponentsInChildren<Renderer>(), r => r.material != null);
		fromColors = new Color[renderers.Length];
		toColors = new Color[renderers.Length];
		float alpha = method == "FadeTo" ? Float("alpha", 0f) : Float("a", 0f);
		for (int i = 0; i < renderers.Length; i++)
		{
			Color c = renderers[i].material.color;
			Color a = new Color(c.r, c.g, c.b, alpha);
			fromColors[i] = method == "ColorFrom" ? a : c;
			toColors[i] = method == "ColorFrom" ? c : a;
			if (method == "ColorFrom")
				renderers[i].material.color = a;
		}
	}

	// The shortest turn from angle a to angle b, in degrees (-180 to 180).
	static float Turn(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f)
			d -= 360f;
		else if (d < -180f)
			d += 360f;
		return d;
	}

	// The given x/y/z replace the axes of v.
	Vector3 Axes(Vector3 v)
	{
		return new Vector3(Float("x", v.x), Float("y", v.y), Float("z", v.z));
	}

	float Float(string key, float def)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : def;
	}

	void SetPosition(Vector3 v)
	{
		if (isLocal)
			transform.localPosition = v;
		else
			transform.position = v;
	}

	void Apply(float p)
	{
		float e = Ease(easeType, p);
		Transform tr = transform;
		switch (method)
		{
		case "MoveTo":
		case "MoveFrom":
			SetPosition(Lerp(from, to, e));
			break;
		case "MoveBy":
			Vector3 move = to * (e - lastEase);
			if (isLocal)
				tr.localPosition = tr.localPosition + move;
			else
				tr.Translate(move.x, move.y, move.z);
			break;
		case "ShakePosition":
			// The throw shrinks with time, whatever the ease; at the end the object is back in place.
			float left = 1f - p;
			SetPosition(from + new Vector3(UnityEngine.Random.Range(-to.x, to.x) * left, UnityEngine.Random.Range(-to.y, to.y) * left, UnityEngine.Random.Range(-to.z, to.z) * left));
			break;
		case "ScaleTo":
			tr.localScale = Lerp(from, to, e);
			break;
		case "RotateTo":
			Quaternion q = Quaternion.Euler(Lerp(from, to, e));
			if (isLocal)
				tr.localRotation = q;
			else
				tr.rotation = q;
			break;
		case "RotateBy":
			Vector3 turn = to * (e - lastEase);
			tr.Rotate(turn.x, turn.y, turn.z);
			break;
		case "FadeTo":
		case "ColorTo":
		case "ColorFrom":
			for (int i = 0; i < renderers.Length; i++)
			{
				if (renderers[i] != null && renderers[i].material != null)
				{
					Color a = fromColors[i];
					Color b = toColors[i];
					renderers[i].material.color = new Color(Lerp(a.r, b.r, e), Lerp(a.g, b.g, e), Lerp(a.b, b.b, e), Lerp(a.a, b.a, e));
				}
			}
			break;
		case "DNumberTo":
			SetText(Text("head") + (int)Lerp(fromF, toF, e) + Text("tail"));
			break;
		case "GaugeTo":
			exSpriteBase gauge = GetComponent<exSpriteBase>();
			if (gauge != null)
			{
				gauge.width = Lerp(fromF, toF, e);
				gauge.Commit();
			}
			break;
		case "ClipWidthTo":
			exSprite clip = GetComponent<exSprite>();
			if (clip != null)
				clip.SetClip(new Vector2(Float("imagewidth", 0f), Float("imageheight", 0f)), new Vector2(Lerp(fromF, toF, e) * 100f, 100f));
			break;
		}
		lastEase = e;
	}

	// At the end (e = 1) exactly the end value, without rounding error.
	static Vector3 Lerp(Vector3 a, Vector3 b, float e)
	{
		return e == 1f ? b : a + (b - a) * e;
	}

	static float Lerp(float a, float b, float e)
	{
		return e == 1f ? b : a + (b - a) * e;
	}

	string Text(string key)
	{
		return args.Contains(key) ? args[key].ToString() : "";
	}

	// The label is whichever component of the target has a string `text` (the game's dynamic
	// font, an ex2D font); its Commit() is called after.
	void SetText(string s)
	{
		foreach (MonoBehaviour c in gameObject.GetComponents<MonoBehaviour>())
		{
			Type type = c.GetType();
			PropertyInfo prop = type.GetProperty("text", typeof(string));
			FieldInfo field = type.GetField("text");
			if (prop != null && prop.CanWrite)
				prop.SetValue(c, s);
			else if (field != null && field.FieldType == typeof(string))
				field.SetValue(c, s);
			else
				continue;
			MethodInfo commit = type.GetMethod("Commit", Type.EmptyTypes);
			if (commit != null)
				commit.Invoke(c, null);
		}
	}

	// ---- easing: p from 0 to 1 gives 0 to 1 (the Back curves overshoot) ----

	static float Ease(EaseType type, float p)
	{
		const float s = 1.70158f;
		float u = 1f - p;
		switch (type)
		{
		case EaseType.easeInQuad:
			return p * p;
		case EaseType.easeOutQuad:
			return 1f - u * u;
		case EaseType.easeOutCubic:
			return 1f - u * u * u;
		case EaseType.easeInOutCubic:
			return p < 0.5f ? 4f * p * p * p : 1f - 4f * u * u * u;
		case EaseType.easeInQuart:
			return p * p * p * p;
		case EaseType.easeOutQuart:
			return 1f - u * u * u * u;
		case EaseType.easeInOutQuart:
			return p < 0.5f ? 8f * p * p * p * p : 1f - 8f * u * u * u * u;
		case EaseType.easeOutExpo:
			return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
		case EaseType.easeOutSine:
			return Mathf.Sin(p * Mathf.PI * 0.5f);
		case EaseType.easeInBack:
			return p * p * ((s + 1f) * p - s);
		case EaseType.easeOutBack:
			return 1f - u * u * ((s + 1f) * u - s);
		case EaseType.easeInOutBack:
			const float s2 = s * 1.525f;
			if (p < 0.5f)
				return 2f * p * p * ((s2 + 1f) * 2f * p - s2);
			return 1f - 2f * u * u * ((s2 + 1f) * 2f * u - s2);
		}
		return p;
	}
}
