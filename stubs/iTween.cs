// Stand-in for the iTween tween library: MoveTo, RotateTo, ScaleTo and FadeTo with the keys that the game
// passes (x, y, z, alpha, time, easetype). As in iTween, a tween is a component on its target that runs
// in game time; a new tween of the same kind on the same object replaces the one running.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Vector3 from, to;
	float time, elapsed;
	string ease;

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void FadeTo(GameObject target, Hashtable args) => Launch(target, "fade", args);

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (var old in target.GetComponents<iTween>().Where(t => t.kind == kind))
			old.Stop();
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = tween.to = tween.Value;
		tween.to.x = args.ContainsKey("alpha") ? Convert.ToSingle(args["alpha"]) : Key(args, "x", tween.to.x);
		tween.to.y = Key(args, "y", tween.to.y);
		tween.to.z = Key(args, "z", tween.to.z);
		tween.time = Key(args, "time", 1);
		tween.ease = args["easetype"] as string ?? "linear";
		if (tween.time <= 0)
			tween.Finish();
	}

	static float Key(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	Vector3 Value
	{
		get => kind == "move" ? transform.position : kind == "rotate" ? transform.eulerAngles
			: kind == "scale" ? transform.localScale : new Vector3(guiTexture.color.a, 0, 0);
		set
		{
			if (kind == "move") transform.position = value;
			else if (kind == "rotate") transform.eulerAngles = value;
			else if (kind == "scale") transform.localScale = value;
			else guiTexture.color.a = value.x;
		}
	}

	public void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= time - 1e-4f)
		{
			Finish();
			return;
		}
		float k = elapsed / time;
		k = ease == "easeOutSine" ? MathF.Sin(k * MathF.PI / 2) : ease == "easeInBack" ? k * k * (2.70158f * k - 1.70158f) : k;
		Value = from + (to - from) * k;
	}

	void Finish()
	{
		Value = to;
		Stop();
	}

	void Stop()
	{
		gameObject.components.Remove(this);
		destroyed = true;
	}
}
