// Stand-in for the iTween tweening library: MoveTo, ValueTo and AudioTo really move, count or
// fade over the host's frames (scaled time, or real time with "ignoretimescale"), send
// "onupdate" with the value, and at the end send "oncomplete" to "oncompletetarget" (or the
// tweened object) with "oncompleteparams".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeInOutExpo, linear }

	string kind;
	Hashtable args;
	float duration, elapsed, lastRealtime;
	Vector3 fromPosition, toPosition;
	float fromValue, toValue;
	AudioSource source;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, "audio", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		// A new tween of the same kind replaces the one running on the object, as iTween does.
		foreach (Component c in target.GetComponentsInChildren(typeof(iTween)))
			if (c.gameObject == target && ((iTween)c).kind == kind) Destroy(c);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.lastRealtime = Time.realtimeSinceStartup;
		bool local = args.Contains("isLocal") && (bool)args["isLocal"];
		if (kind == "move")
		{
			tween.fromPosition = local ? target.transform.localPosition : target.transform.position;
			tween.toPosition = (Vector3)args["position"];
		}
		else if (kind == "value")
		{
			tween.fromValue = Convert.ToSingle(args["from"]);
			tween.toValue = Convert.ToSingle(args["to"]);
		}
		else
		{
			tween.source = target.audio;
			tween.fromValue = tween.source.volume;
			tween.toValue = Convert.ToSingle(args["volume"]);
		}
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeInOutExpo:
				if (t <= 0 || t >= 1) return t;
				return t < 0.5f ? 0.5f * (float)Math.Pow(2, 10 * (2 * t - 1)) : 0.5f * (2 - (float)Math.Pow(2, -10 * (2 * t - 1)));
			default: return t;
		}
	}

	public void Update()
	{
		bool realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		elapsed += realTime ? Time.realtimeSinceStartup - lastRealtime : Time.deltaTime;
		lastRealtime = Time.realtimeSinceStartup;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		float e = Ease(args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeInOutExpo, t);
		if (kind == "move")
		{
			Vector3 p = fromPosition + (toPosition - fromPosition) * e;
			if (args.Contains("isLocal") && (bool)args["isLocal"]) transform.localPosition = p;
			else transform.position = p;
		}
		else
		{
			float v = fromValue + (toValue - fromValue) * e;
			if (kind == "audio") { if (source) source.volume = v; }
			else if (args.Contains("onupdate")) Send("onupdatetarget", (string)args["onupdate"], v);
		}
		if (t >= 1)
		{
			Destroy(this);
			if (args.Contains("oncomplete")) Send("oncompletetarget", (string)args["oncomplete"], args["oncompleteparams"]);
		}
	}

	void Send(string targetKey, string method, object value)
	{
		GameObject target = args.Contains(targetKey) ? (GameObject)args[targetKey] : gameObject;
		if (target) target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
