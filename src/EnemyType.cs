/*
 * Lists eight kinds, three Astroid then five Enemy, implicitly numbered from zero.
 */
using UnityEngine;

public enum EnemyType
{
	Astroid1,
	Astroid2,
	Astroid3,
	Enemy1,
	Enemy2,
	Enemy3,
	Enemy4,
	Enemy5
}
