/*
 * Holds the reusable enemies, bolts and power-ups found among its children. Each getter returns
 * the first inactive object of the requested kind, or null when all of them are in use. ResetPool
 * disables everything, and it runs at start and when a game is left.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour
{
	public EnemyBase[] enemyArray;
	public Bolt[] boltArray;
	public PowerUps[] powerUpArray;
	static PoolManager poolManager;

	public static PoolManager GetInstance ()
	{
		return poolManager;	
	}

	void Awake ()
	{
		poolManager = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		// The arrays are rebuilt from the children, replacing anything assigned in the inspector.
		enemyArray = GetComponentsInChildren<EnemyBase> ();
		boltArray = GetComponentsInChildren<Bolt> ();
		powerUpArray = GetComponentsInChildren<PowerUps> ();
		// Everything starts disabled, so every object in the pool begins as available.
		ResetPool ();
	}
	
	/// <summary>
	/// Scans the array in order. For example, if the first two enemies of the type are active, the
	/// third is returned.
	/// </summary>
	public EnemyBase GetEnemyTypeFromPool (EnemyType type)
	{
		foreach (EnemyBase ship in enemyArray) {
			if (!ship.isEnemyActive) {
				if (ship.thisType == type) {
					return ship;
				}
			}
		}
		return null;
	}
	
	public Bolt GetBoltTypeFromPool (BoltType type)
	{
		foreach (Bolt bolt in boltArray) {
			if (!bolt.isBoltActive) {
				if (bolt.thisType == type) {
					return bolt;
				}
			}
		}
		return null;
	}

	public PowerUps GetShieldFromPool ()
	{
		foreach (PowerUps powerUp in powerUpArray) {
			if (!powerUp.isCollectableActive) {
				if (powerUp.thisType == CollectableType.Shield) {
					return powerUp;
				}
			}
		}
		return null;
	}

	public PowerUps GetWeaponTypeFromPool (WeaponType _type)
	{
		foreach (PowerUps powerUp in powerUpArray) {
			if (!powerUp.isCollectableActive) {
				if (powerUp.thisType == CollectableType.Weapon && powerUp.thisWeapon == _type) {
					return powerUp;
				}
			}
		}
		return null;
	}
	
	public void ResetPool ()
	{
		foreach (EnemyBase enemy in enemyArray) {
			enemy.DisableEnemy ();	
		}
		foreach (Bolt bolt in boltArray) {
			bolt.DisableBolt ();	
		}
		// Power-ups are disabled through their CollectableBase type.
		foreach (CollectableBase collectable in powerUpArray) {
			collectable.DisableCollectable ();	
		}
	}
	
}
