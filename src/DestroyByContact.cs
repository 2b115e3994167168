/*
 * Contact damage for an enemy, armed by Init and disarmed by Deactivate. While it is armed,
 * touching the Player hurts the player by collisionDamage.
 */
using UnityEngine;

public class DestroyByContact : MonoBehaviour
{
	public float collisionDamage;

	private bool isActive;
	private EnemyBase thisEnemy;

	void Start()
	{
		thisEnemy = GetComponent<EnemyBase>();
	}

	public void Init()
	{
		isActive = true;
	}

	public void Deactivate()
	{
		isActive = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(isActive == false)
		{
			return;
		}

		if (other.tag != "Player")
		{
			return;
		}

		if(thisEnemy)
		{
			// Infinite damage drives health below zero, so the enemy dies on contact.
			thisEnemy.ApplyDamage(Mathf.Infinity);
		}

		PlayerController.GetInstance().ApplyDamage(collisionDamage);
	}
}
