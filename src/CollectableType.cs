/*
 * Lists three pickup kinds, numbered explicitly from zero: coin, shield and weapon.
 */
using UnityEngine;

public enum CollectableType
{
	Coin = 0,
	Shield = 1,
	Weapon = 2
}
