/*
 * Enumerates bolt kinds with fixed values: two enemy bolts, then five player bolts.
 */
using UnityEngine;

public enum BoltType
{
	EnemyBolt1 = 0,
	EnemyBolt2 = 1,
	PlayerBolt1 = 2,
	PlayerBolt2 = 3,
	PlayerBolt3 = 4,
	PlayerBolt4 = 5,
	PlayerBolt5 = 6
}
