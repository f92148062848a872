// Stand-in for the LeanTween plug-in, written from ChibiTown's calls: tweens advance once a frame on the engine's clock.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// Only the ease types the game uses are listed, far fewer than LeanTween's own LeanTweenType; once
/// and pingPong serve here only as loop types.
/// </summary>
public enum LeanTweenType { linear, easeInCubic, easeInOutCubic, easeOutBack, easeSpring, once, pingPong }

// One running tween; the setters chain as in LeanTween.
public class LTDescr
{
	internal GameObject obj, on_complete_target;
	internal string on_complete;
	internal float time, delay, passed;
	internal int loops = 1; // passes to run (a ping-pong pass is one way); 0 = forever
	internal bool ping_pong, started;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action begin; // takes the start value when the delay is over
	internal Action<float> apply; // sets the value for an eased progress (0 = start, 1 = end)

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setLoopPingPong() { ping_pong = true; loops = 0; return this; }
	public LTDescr setLoopCount(int count) { loops = count; return this; }
}

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Runtime.frameUpdate += advance;
		Runtime.reset += () => tweens.Clear();
	}

	public static LTDescr scale(GameObject obj, Vector3 to, float time)
	{
		Transform t = obj.transform;
		Vector3 from = Vector3.zero;
		return add(obj, time, () => from = t.localScale, f => t.localScale = from + (to - from) * f);
	}

	public static LTDescr scale(GameObject obj, Vector3 to, float time, Hashtable options) { return setOptions(scale(obj, to, time), options); }

	public static LTDescr move(GameObject obj, Vector3 to, float time, Hashtable options)
	{
		Transform t = obj.transform;
		Vector3 from = Vector3.zero;
		return setOptions(add(obj, time, () => from = t.position, f => t.position = from + (to - from) * f), options);
	}

	public static LTDescr value(GameObject obj, Action<float> on_update, float from, float to, float time)
	{
		return add(obj, time, null, f => on_update(from + (to - from) * f));
	}

	public static LTDescr value(GameObject obj, Action<float> on_update, float from, float to, float time, Hashtable options) { return setOptions(value(obj, on_update, from, to, time), options); }

	public static bool isTweening(GameObject obj) { return tweens.Exists(d => d.obj == obj); }

	static LTDescr add(GameObject obj, float time, Action begin, Action<float> apply)
	{
		LTDescr d = new LTDescr { obj = obj, time = time, begin = begin, apply = apply };
		tweens.Add(d);
		return d;
	}

	// The Hashtable options the scripts pass: ease, loopType, delay, repeat, onComplete (a method name) sent to onCompleteTarget.
	static LTDescr setOptions(LTDescr d, Hashtable options)
	{
		if (options.ContainsKey("ease")) d.ease = (LeanTweenType)options["ease"];
		if (options.ContainsKey("loopType") && (LeanTweenType)options["loopType"] == LeanTweenType.pingPong) d.setLoopPingPong();
		if (options.ContainsKey("repeat")) d.loops = Convert.ToInt32(options["repeat"]);
		if (options.ContainsKey("delay")) d.delay = Convert.ToSingle(options["delay"]);
		d.on_complete = (string)options["onComplete"];
		d.on_complete_target = (GameObject)(options["onCompleteTarget"] ?? d.obj);
		return d;
	}

	static void advance()
	{
		foreach (LTDescr d in tweens.ToArray()) {
			if (d.obj == null) { tweens.Remove(d); continue; }
			d.passed += Time.deltaTime;
			if (d.passed < d.delay) continue;
			if (!d.started) { d.started = true; d.begin?.Invoke(); }
			float passes = (d.passed - d.delay) / d.time;
			bool done = d.loops > 0 && passes >= d.loops;
			int pass = done ? d.loops - 1 : (int)passes;
			float f = done ? 1f : passes - pass;
			d.apply(eased(d.ease, d.ping_pong && pass % 2 == 1 ? 1f - f : f));
			if (!done) continue;
			tweens.Remove(d);
			if (d.on_complete != null && d.on_complete_target != null) d.on_complete_target.SendMessage(d.on_complete);
		}
	}

	/// <summary>
	/// Only four curves are computed here; any other value, pingPong and once included, gives
	/// linear progress, where LeanTween has a curve for each of its own ease types.
	/// </summary>
	static float eased(LeanTweenType type, float x)
	{
		switch (type) {
		case LeanTweenType.easeInCubic: return x * x * x;
		case LeanTweenType.easeInOutCubic: return x < 0.5f ? 4f * x * x * x : 1f - (float)Math.Pow(2f - 2f * x, 3) / 2f;
		case LeanTweenType.easeOutBack: { float s = 1.70158f, y = x - 1f; return 1f + (s + 1f) * y * y * y + s * y * y; }
		case LeanTweenType.easeSpring: return 1f - (float)(Math.Cos(x * Math.PI * 4.5) * Math.Pow(1f - x, 2.2));
		default: return x;
		}
	}
}
