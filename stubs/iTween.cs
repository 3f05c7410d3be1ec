// Replacement for iTween, the tweening library that Unity projects copy in; no registry serves it.
// Written from the game's calls: MoveTo, MoveBy, RotateTo and ValueTo with x/y/z, time, delay,
// easetype, islocal, from/to/onupdate and oncomplete/oncompleteparams/oncompletetarget (numbers as
// int, float or double). A tween is a component of the tweened object that runs on the engine's
// frame clock, ends exactly on its target and then sends its oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeInOutQuad }

	string kind;
	Hashtable args;
	float duration, startsAt;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { launch(target, "MoveTo", args); }
	public static void MoveBy(GameObject target, Hashtable args) { launch(target, "MoveBy", args); }
	public static void RotateTo(GameObject target, Hashtable args) { launch(target, "RotateTo", args); }
	public static void ValueTo(GameObject target, Hashtable args) { launch(target, "ValueTo", args); }

	static void launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.duration = tween.number("time", 1);
		tween.startsAt = Time.time + tween.number("delay", 0);
	}

	float number(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	bool local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	// the given axes, the others as they are
	Vector3 axes(Vector3 current) { return new Vector3(number("x", current.x), number("y", current.y), number("z", current.z)); }

	void Update()
	{
		if (Time.time < startsAt - 1e-4f) return;
		if (!running) begin();
		float t = duration <= 0 ? 1 : Mathf.Clamp01((Time.time - startsAt) / duration);
		apply(from + (to - from) * ease(t));
		if (t >= 1) complete();
	}

	void begin()
	{
		running = true;
		Transform tr = gameObject.transform;
		if (kind == "MoveTo") {
			from = local ? tr.localPosition : tr.position;
			to = axes(from);
		} else if (kind == "MoveBy") {
			// along the object's own axes
			from = tr.localPosition;
			to = from + tr.localRotation * axes(Vector3.zero);
		} else if (kind == "RotateTo") {
			from = local ? tr.localEulerAngles : tr.eulerAngles;
			Vector3 target = axes(from);
			to = new Vector3(from.x + turn(from.x, target.x), from.y + turn(from.y, target.y), from.z + turn(from.z, target.z));
		} else {
			from = new Vector3(number("from", 0), 0, 0);
			to = new Vector3(number("to", 0), 0, 0);
		}
	}

	// the shorter way round
	static float turn(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }

	float ease(float t)
	{
		EaseType type = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		if (t >= 1) return 1;
		if (type == EaseType.easeInQuad) return t * t;
		if (type == EaseType.easeInOutQuad) return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		return t;
	}

	void apply(Vector3 v)
	{
		Transform tr = gameObject.transform;
		if (kind == "MoveTo" && local || kind == "MoveBy") tr.localPosition = v;
		else if (kind == "MoveTo") tr.position = v;
		else if (kind == "RotateTo" && local) tr.localEulerAngles = v;
		else if (kind == "RotateTo") tr.eulerAngles = v;
		else if (args.ContainsKey("onupdate")) gameObject.SendMessage((string)args["onupdate"], v.x);
	}

	void complete()
	{
		Destroy(this);
		if (!args.ContainsKey("oncomplete")) return;
		GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}
}
