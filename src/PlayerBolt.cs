/*
 * A player shot that damages the first enemy it enters and then disables itself. Hits while
 * inactive, and contacts with boundary or player colliders, are ignored.
 */
using UnityEngine;

public class PlayerBolt : Bolt
{
	public override void ActivateBolt (Transform _spawnTrans)
	{
		base.ActivateBolt (_spawnTrans);
	}

	public override void DisableBolt ()
	{
		base.DisableBolt ();
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (!isBoltActive) {
			return;
		}

		// Without this early return, leaving through the boundary or overlapping the player ship
		// would reach the enemy check.
		if (other.tag == "Boundary"	|| other.tag == "Player") {
			return;
		}
		
		if (other.GetComponent<EnemyBase> ()) {
			other.GetComponent<EnemyBase> ().ApplyDamage (damage);
			DisableBolt ();
		}

	}
}
