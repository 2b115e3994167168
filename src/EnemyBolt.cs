/*
 * Enemy projectile. While active it ignores boundaries and enemies, damages the player on contact,
 * and disables itself on any other hit, including the player.
 */
using UnityEngine;

public class EnemyBolt : Bolt {

	public override void ActivateBolt (Transform _spawnTrans)
	{
		base.ActivateBolt (_spawnTrans);
		
	}

	public override void DisableBolt ()
	{
		base.DisableBolt ();
	}

	void OnTriggerEnter(Collider other) 
	{
		if(!isBoltActive)
		{
			return;
		}

		if (other.tag == "Boundary")
		{
			return;
		}

		if (other.tag == "Enemy")
		{
			return;
		}

		if (other.tag == "Player")
		{
			PlayerController.GetInstance().ApplyDamage(damage);
		}

		DisableBolt();
	}

}
