/*
 * The base weapon fires a pooled bolt from every spawn point at most once per fireRate seconds and
 * plays its sound. A non-default weapon starts a weaponDuration timer in ActivateWeapon. When the
 * timer runs out, OnTimerOver deactivates the weapon and switches the player back to the default
 * one. Deactivate cancels a pending timer.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public bool isDefaultWeapon;
	public WeaponType thisWeapon;
	public BoltType thisBolt;
	public float fireRate;
	public Transform[]  shotSpawn;
	public bool isInvoking;

	public float weaponDuration = 30;

	/// <summary>
	/// The earliest time the next shot may fire. Each shot sets it to Time.time plus fireRate.
	/// </summary>
	protected float nextFire;
	protected PoolManager poolManager;
	protected PlayerController playerControl;
	
	// Use this for initialization
	void Start ()
	{
		// Cached in Start, so PoolManager and PlayerController must have assigned their instances
		// in Awake beforehand.
		poolManager = PoolManager.GetInstance ();
		playerControl = PlayerController.GetInstance ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void ActivateWeapon ()
	{
		if (!isDefaultWeapon) {
			Invoke ("OnTimerOver",weaponDuration);
			isInvoking = true;
		}
	}

	public void Deactivate ()
	{
		if (isInvoking) {
			Debug.Log("call here On deactivate" );
			CancelInvoke ("OnTimerOver");
			isInvoking = false;
		}
	}

	public void OnTimerOver ()
	{
		// The flag ignores a timer callback after Deactivate has already run.
		if(isInvoking) {
			Debug.Log("call here on time over");
			Deactivate ();
			playerControl.OnWeaponCollected(WeaponType.DefaultWeapon);
		}
	}

	public virtual void Fire ()
	{
		if (Time.time > nextFire) {
			nextFire = Time.time + fireRate;
			foreach (Transform shotTrans in shotSpawn) {
				poolManager.GetBoltTypeFromPool(thisBolt).ActivateBolt(shotTrans);
			}
			audio.Play ();
		}    
	}
}
