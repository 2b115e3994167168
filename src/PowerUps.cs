/*
 * Collectable that also carries the WeaponType granted by a weapon pickup.
 */
using UnityEngine;

public class PowerUps : CollectableBase
{
	public WeaponType thisWeapon;
}
