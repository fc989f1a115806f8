// Stand-in for iTween: tweens with linear easing, each run by an iTween component on its target,
// as the scripts call them. A plain stand-in written from the scripts' calls; not iTween's code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>
	/// Only linear easing exists in this stub; real iTween offers many ease types and uses
	/// easeOutExpo by default.
	/// </summary>
	public enum EaseType { linear }

	Action<float> apply;
	float duration, elapsed;
	string onComplete;
	GameObject completeTarget;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 from = target.transform.position, to = (Vector3)args["position"];
		Launch(target, args, t => target.transform.position = Vector3.Lerp(from, to, t));
	}

	/// <summary>Scales to "scale"; without it the scale stays.</summary>
	public static void ScaleTo(GameObject target, Hashtable args) {
		Vector3 from = target.transform.localScale, to = args.ContainsKey("scale") ? (Vector3)args["scale"] : from;
		Launch(target, args, t => target.transform.localScale = Vector3.Lerp(from, to, t));
	}

	/// <summary>Sends "onupdate" with the value to the target each frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		string onUpdate = (string)args["onupdate"];
		Launch(target, args, t => { if (onUpdate != null) target.SendMessage(onUpdate, from + (to - from) * t); });
	}

	/// <summary>Tweens the renderer's colour, then sends "oncomplete" to "oncompletetarget".</summary>
	public static void ColorTo(GameObject target, Hashtable args) {
		Renderer r = target.renderer;
		Color from = r != null ? r.color : Color.white, to = (Color)args["color"];
		Launch(target, args, t => { if (r) r.color = Color.Lerp(from, to, t); });
	}

	public static void AudioTo(GameObject target, Hashtable args) {
		AudioSource source = target.audio;
		float volume = args.ContainsKey("volume") ? Convert.ToSingle(args["volume"]) : source.volume;
		float pitch = args.ContainsKey("pitch") ? Convert.ToSingle(args["pitch"]) : source.pitch;
		AudioTo(target, volume, pitch, Convert.ToSingle(args["time"]));
	}

	public static void AudioTo(GameObject target, float volume, float pitch, float time) {
		AudioSource source = target.audio;
		float fromVolume = source.volume, fromPitch = source.pitch;
		Launch(target, Hash("time", time), t => {
			source.volume = fromVolume + (volume - fromVolume) * t;
			source.pitch = fromPitch + (pitch - fromPitch) * t;
		});
	}

	/// <summary>
	/// Reads only time, oncomplete and oncompletetarget, ignoring delay, easetype and looptype. A
	/// missing time converts to 0, so the tween ends in one frame, where iTween defaults to one
	/// second.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, Action<float> apply) {
		iTween tween = target.AddComponent<iTween>();
		tween.apply = apply;
		tween.duration = Convert.ToSingle(args["time"]);
		tween.onComplete = (string)args["oncomplete"];
		tween.completeTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	void Update() {
		if (apply == null) { Destroy(this); return; }
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		apply(t);
		if (t < 1) return;
		apply = null;
		Destroy(this);
		if (onComplete != null && completeTarget) completeTarget.SendMessage(onComplete);
	}
}
