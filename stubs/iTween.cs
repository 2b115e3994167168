// Stand-in for the iTween tweening library, which cannot be had here: only MoveTo(GameObject, Hashtable)
// with the keys that the game passes (x, y, z, islocal, time, delay, ignoretimescale, oncomplete,
// oncompletetarget). The move is linear; a new move on an object replaces the one it had.
using UnityEngine;
using System;
using System.Collections;

public class iTween : MonoBehaviour
{
	private Hashtable args;
	private bool isLocal;
	private bool isMoving;
	private bool isStarted;
	private float elapsed;
	private Vector3 from;

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween> ();
		if (!tween) {
			tween = target.AddComponent<iTween> ();
		}
		tween.args = args;
		tween.isLocal = args.ContainsKey ("islocal") && (bool)args ["islocal"];
		tween.elapsed = -Number ("delay", args, 0);
		tween.isMoving = true;
		tween.isStarted = false;
	}

	static float Number (string key, Hashtable args, float fallback)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : fallback;
	}

	void Update ()
	{
		if (!isMoving) {
			return;
		}
		elapsed += args.ContainsKey ("ignoretimescale") && (bool)args ["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < 0) {
			return;
		}
		if (!isStarted) {
			from = isLocal ? transform.localPosition : transform.position;
			isStarted = true;
		}
		Vector3 to = new Vector3 (Number ("x", args, from.x), Number ("y", args, from.y), Number ("z", args, from.z));
		float duration = Number ("time", args, 1);
		Vector3 now = elapsed >= duration ? to : Vector3.Lerp (from, to, elapsed / duration);
		if (isLocal) {
			transform.localPosition = now;
		} else {
			transform.position = now;
		}
		if (elapsed >= duration) {
			isMoving = false;
			if (args.ContainsKey ("oncomplete")) {
				GameObject target = args.ContainsKey ("oncompletetarget") ? (GameObject)args ["oncompletetarget"] : gameObject;
				target.SendMessage ((string)args ["oncomplete"]);
			}
		}
	}
}
