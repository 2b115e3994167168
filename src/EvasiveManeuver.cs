using UnityEngine;
using System.Collections;

/// <summary>
/// Between Init and Deactivate an enemy ship dodges sideways at random moments, easing toward each new
/// sideways speed, while it goes on moving down. It is kept within the boundary on x.
/// </summary>
public class EvasiveManeuver : MonoBehaviour
{
	public Boundary boundary;
	public float tilt = 10.0f;
	public float dodge = 5.0f;
	public float smoothing = 7.5f;
	public Vector2 startWait = new Vector2 (0.5f, 1.0f);
	public Vector2 maneuverTime = new Vector2 (1.0f, 2.0f);
	public Vector2 maneuverWait = new Vector2 (1.0f, 2.0f);

	private bool isManeuvering;
	private float targetManeuver;
	private Rigidbody body;
	private Transform trans;

	void Awake ()
	{
		body = rigidbody;
		trans = transform;
	}

	public void Init ()
	{
		isManeuvering = true;
		targetManeuver = 0.0f;
		StartCoroutine ("Evade");
	}

	public void Deactivate ()
	{
		isManeuvering = false;
		targetManeuver = 0.0f;
		StopCoroutine ("Evade");
	}

	IEnumerator Evade ()
	{
		yield return new WaitForSeconds (Random.Range (startWait.x, startWait.y));
		while (true) {
			// The dodge heads toward the middle, away from the side the ship is on.
			targetManeuver = Random.Range (1.0f, dodge) * -Mathf.Sign (trans.position.x);
			yield return new WaitForSeconds (Random.Range (maneuverTime.x, maneuverTime.y));
			targetManeuver = 0.0f;
			yield return new WaitForSeconds (Random.Range (maneuverWait.x, maneuverWait.y));
		}
	}

	void FixedUpdate ()
	{
		if (!isManeuvering) {
			return;
		}
		float newManeuver = Mathf.MoveTowards (body.velocity.x, targetManeuver, smoothing * Time.deltaTime);
		body.velocity = new Vector3 (newManeuver, 0.0f, body.velocity.z);
		body.position = new Vector3 (Mathf.Clamp (body.position.x, boundary.xMin, boundary.xMax), 0.0f, body.position.z);
		body.rotation = Quaternion.Euler (0.0f, 0.0f, body.velocity.x * -tilt);
	}
}
