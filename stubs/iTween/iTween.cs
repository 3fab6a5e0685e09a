// Small working replacement for the iTween tween library (no registry serves it), written from what
// MoveSample and RotateSample ask, not from the library: MoveBy and RotateBy tween a GameObject frame
// by frame as a component on it.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Ease names other than easeInOutExpo and easeInOutBack run linearly, and a missing easeType means
/// linear here, where iTween defaults to easeOutExpo and knows many more curves.
/// </summary>
public class iTween : MonoBehaviour
{
	bool rotate;
	Vector3 from, amount;
	float time = 1, delay, elapsed;
	string easeType = "linear", loopType = "none";

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length - 1; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveBy(GameObject target, Hashtable args) { Tween(target, args, false); }

	/// <summary>Amounts are whole turns: .25 is 90 degrees.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Tween(target, args, true); }

	static void Tween(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.amount = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)) * (rotate ? 360 : 1);
		tween.from = rotate ? target.transform.eulerAngles : target.transform.position;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		if (args.ContainsKey("easeType")) tween.easeType = (string)args["easeType"];
		if (args.ContainsKey("loopType")) tween.loopType = (string)args["loopType"];
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = (elapsed - delay) / time;
		if (t < 0) return;
		int cycle = (int)t;
		t -= cycle;
		if (loopType == "none" && cycle > 0)
		{
			t = 1;
			enabled = false;
		}
		else if (loopType == "pingPong" && cycle % 2 == 1) t = 1 - t;
		Vector3 value = from + amount * Ease(t);
		if (rotate) transform.eulerAngles = value;
		else transform.position = value;
	}

	float Ease(float t)
	{
		switch (easeType)
		{
		case "easeInOutExpo":
			if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
			return t < .5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * t) / 2;
		case "easeInOutBack":
			float s = 1.70158f * 1.525f, u = 2 * t;
			if (u < 1) return u * u * ((s + 1) * u - s) / 2;
			u -= 2;
			return (u * u * ((s + 1) * u + s) + 2) / 2;
		default:
			return t;
		}
	}
}
