/*
 * Scene singleton that applies collected power-ups to the player and spawns new ones from the
 * pool.
 */
using UnityEngine;

public class CollectableController : MonoBehaviour {

	public AudioClip powerUpCollectClip;

	private static CollectableController collectableController;

	public static CollectableController GetInstance()
	{
		return collectableController;
	}

	void Awake()
	{
		collectableController = this;
	}

	public void OnCollectableCollect(GameObject collectable)
	{
		Debug.Log("Power up collected");

		// Only PowerUps trigger an effect and the collect sound; any other collectable is only
		// logged.
		if(collectable.GetComponent<PowerUps>())
		{
			PowerUps thisPower = collectable.GetComponent<PowerUps>();

			if(thisPower.thisType == CollectableType.Weapon)
			{
				PlayerController.GetInstance().OnWeaponCollected(thisPower.thisWeapon);
			}
			else if(thisPower.thisType == CollectableType.Shield)
			{
				PlayerController.GetInstance().OnShieldCollected();
			}

			AudioSource.PlayClipAtPoint(powerUpCollectClip, Vector3.zero);
		}
	}

	public void SpawnPowerUp()
	{
		float roll = UnityEngine.Random.value;

		PowerUps thisPower;

		// A roll above 0.7 gives a shield, about 30% of spawns. Otherwise Random.Range(1, 4) picks
		// 1, 2 or 3, because the int overload excludes the upper bound, and the result is cast to
		// a WeaponType.
		if (roll > 0.7f)
		{
			thisPower = PoolManager.GetInstance().GetShieldFromPool();
		}
		else
		{
			int randomPower = UnityEngine.Random.Range(1, 4);

			thisPower = PoolManager.GetInstance().GetWeaponTypeFromPool((WeaponType)randomPower);
		}

		if(thisPower != null) 
		{
			StartCoroutine(thisPower.InitCollectable());
		}
	}
}
