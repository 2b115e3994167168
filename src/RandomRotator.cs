/*
 * Keeps the body kinematic until Init, which releases it with a random spin whose size is at most
 * tumble. Deactivate freezes it again.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour
{
	public float tumble;
	
	private Rigidbody body;
	
	void Awake ()
	{
		body = rigidbody;
		body.isKinematic = true;
	}
	
	public void Init ()
	{
		body.isKinematic = false;
		body.angularVelocity = Random.insideUnitSphere * tumble;
	}
	
	public void Deactivate ()
	{
		body.isKinematic = true;
	}
}
