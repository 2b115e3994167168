/*
 * Lists four weapon modes, numbered explicitly from zero, with the default weapon first.
 */
using UnityEngine;

public enum WeaponType
{
	DefaultWeapon = 0,
	RapidFire = 1,
	MegaDamage = 2,
	SplitFire = 3
	
}
