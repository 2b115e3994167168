/*
 * Fires pooled bolts on a timer. Init schedules Fire after delay and then every fireRate seconds,
 * until Deactivate cancels it.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {

	public GameObject shot;
	public Transform[] shotSpawn;
	public BoltType thisBolt;

	public float fireRate;
	public float delay;

	private PoolManager poolManager;

	void Start () {
		poolManager = PoolManager.GetInstance();
	}

	public void Init()
	{
		InvokeRepeating ("Fire", delay, fireRate);
	}

	void Fire ()
	{
		rigidbody.velocity = transform.forward * -5;

		foreach(Transform spawn in shotSpawn)
		{
			// One bolt per spawn point, each placed at that point's position and rotation.
			poolManager.GetBoltTypeFromPool(thisBolt).ActivateBolt(spawn);
		}

		audio.Play();
	}
	
	public void Deactivate()
	{
		CancelInvoke("Fire");
	}
}
