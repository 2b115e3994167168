/*
 * Enemy variant that spins while active: after the base activation it starts the RandomRotator
 * fetched in Awake, and it stops the rotator after the base disable.
 */
using UnityEngine;

public class Astroid : EnemyBase {

	private RandomRotator thisRandomRotator;

	protected override void Awake ()
	{
		thisRandomRotator = GetComponent<RandomRotator>();

		base.Awake();
	}

	public override void ApplyDamage (float damage)
	{
		base.ApplyDamage (damage);
	}

	public override void ActivateEnemy ()
	{
		base.ActivateEnemy ();
		
		thisRandomRotator.Init();
	}

	public override void DisableEnemy ()
	{
		base.DisableEnemy ();

		thisRandomRotator.Deactivate();
	}
}
