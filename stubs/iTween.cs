// Stand-in for the iTween animation plug-in: a component on the tweened object that moves, scales,
// turns or fades it in a straight line, then sends oncomplete by SendMessage.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// An odd number of arguments throws here, where iTween logs an error and returns null.
/// </summary>
public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInBounce, easeInBack, easeOutBack }
	public enum LoopType { none, pingPong }

	string kind;
	Hashtable args;
	double delay, duration, elapsed;
	bool begun;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }

	/// <summary>
	/// A new tween of the same kind on an object replaces the one running there.
	/// </summary>
	static void Launch(GameObject target, string kind, Hashtable args) {
		iTween tween = null;
		foreach (iTween t in target.GetComponents<iTween>()) {
			if (t.kind == kind) tween = t;
		}
		if (tween == null) {
			tween = target.AddComponent<iTween>();
			tween.kind = kind;
		}
		tween.args = args;
		tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0;
		tween.elapsed = 0;
		tween.begun = false;
	}

	bool Local { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	Vector3 Read() {
		switch (kind) {
			case "move": return Local ? transform.localPosition : transform.position;
			case "rotate": return Local ? transform.localRotation.eulerAngles : transform.eulerAngles;
			case "fade": return new Vector3(GetComponent<Renderer>().material.color.a, 0, 0);
			default: return transform.localScale;
		}
	}

	void Write(Vector3 value) {
		switch (kind) {
			case "move":
				if (Local) transform.localPosition = value; else transform.position = value;
				break;
			case "rotate":
				if (Local) transform.localRotation = Quaternion.Euler(value); else transform.eulerAngles = value;
				break;
			case "fade":
				// Only this object's own renderer fades in this stub, while iTween's FadeTo also
				// fades the children by default.
				GetComponent<Renderer>().material.color.a = value.x;
				break;
			default:
				transform.localScale = value;
				break;
		}
	}

	/// <summary>
	/// Only the axes given change; a punch gives the amounts to push out by.
	/// </summary>
	Vector3 Target(Vector3 start) {
		Vector3 end = kind == "punch" ? Vector3.zero : start;
		if (args.Contains("x")) end.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) end.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) end.z = Convert.ToSingle(args["z"]);
		if (args.Contains("alpha")) end.x = Convert.ToSingle(args["alpha"]);
		return end;
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) {
			begun = true;
			from = Read();
			to = Target(from);
		}
		float t = duration > 0 ? (float)Math.Min((elapsed - delay) / duration, 1) : 1;
		if (kind == "punch") {
			// A punch here swells once along a sine half-wave and settles back, where iTween's
			// punch shakes back and forth with a decaying swing.
			Write(from + to * (float)Math.Sin(Math.PI * t));
		} else if (kind == "rotate") {
			Write(new Vector3(Mathf.LerpAngle(from.x, to.x, t), Mathf.LerpAngle(from.y, to.y, t), Mathf.LerpAngle(from.z, to.z, t)));
		} else {
			Write(from + (to - from) * t);
		}
		if (t < 1) return;
		if (Equals(args["looptype"], LoopType.pingPong)) {
			Vector3 end = to;
			to = from;
			from = end;
			elapsed = delay;
			return;
		}
		Write(kind == "punch" ? from : to);
		Destroy(this);
		if (args.Contains("oncomplete")) {
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}
