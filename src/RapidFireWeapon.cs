/*
 * Fires one bolt per shot, taking the spawn points in turn, instead of one bolt from every spawn
 * point at once.
 */
using UnityEngine;

public class RapidFireWeapon : Weapon
{
	public int cannonIndex;
	
  	public override void Fire ()
	{
		if (Time.time > nextFire) {
			nextFire = Time.time + fireRate;
			poolManager.GetBoltTypeFromPool(thisBolt).ActivateBolt(shotSpawn[cannonIndex]);
			cannonIndex++;
			// Wraps the index, so with 3 spawn points the shots go 0, 1, 2, 0.
			if (cannonIndex >= shotSpawn.Length) {
				cannonIndex = 0;
			}
			audio.Play ();
		}    
	}
}
