/*
 * When an object leaves the trigger, the first matching disable runs: enemy, then bolt, then
 * collectable. Other objects are ignored.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
	void OnTriggerExit(Collider other)
	{
		if(other.GetComponent<EnemyBase>())
		{
			other.GetComponent<EnemyBase>().DisableEnemy();
		}
		else if(other.GetComponent<Bolt>())
		{
			other.GetComponent<Bolt>().DisableBolt();
		}
		else if (other.GetComponent<CollectableBase>())
		{
			other.GetComponent<CollectableBase>().DisableCollectable();
		}
	}
}
