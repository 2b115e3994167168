/*
 * Enemy that shoots and may dodge. Activation starts its WeaponController, and starts its
 * EvasiveManeuver only when the wave enables maneuvers; disabling stops both.
 */
using UnityEngine;

public class EnemyShip : EnemyBase
{
	private WeaponController thisWeaponController;
	private EvasiveManeuver thisEvasiveManeuver;

	protected override void Awake ()
	{
		thisWeaponController = GetComponent<WeaponController>();

		thisEvasiveManeuver = GetComponent<EvasiveManeuver>();

		base.Awake();
	}

	public override void ApplyDamage (float damage)
	{
		base.ApplyDamage (damage);
	}

	public override void ActivateEnemy ()
	{
		base.ActivateEnemy ();

		// currentWave is set by InitEnemy, so activation must go through that coroutine.
		if(currentWave.isManeuverEnabled)
		{
			thisEvasiveManeuver.Init();
		}

		thisWeaponController.Init();
		
	}

	public override void DisableEnemy ()
	{
		base.DisableEnemy ();

		thisEvasiveManeuver.Deactivate();

		thisWeaponController.Deactivate();
		
	}
}
