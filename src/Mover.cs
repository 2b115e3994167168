/*
 * When Init gets a presetZ of exactly 0, the body is launched along its forward axis at speed. Any
 * other value leaves its velocity unchanged.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
	public float speed;

	private Rigidbody body;
	private Transform trans;
	
	void Awake ()
	{
		body = rigidbody;
		trans = transform;
	}
	
	public void Init (float presetZ)
	{
		if (presetZ == 0) {
			body.velocity = trans.forward * speed;
		}
	}
	
	public void Deactivate ()
	{
	
	}
}
