/*
 * Pooled enemy base. InitEnemy, run as a coroutine, enables physics, stores the wave, waits one
 * fixed step and calls ActivateEnemy. ActivateEnemy places the enemy, restores its health and arms
 * its contact damage and its Mover. ApplyDamage adds the score and disables the enemy once health
 * falls below zero. DisableEnemy clears the presets, stops the enemy's parts, hides it and moves
 * it back to its Awake position. Astroid and EnemyShip extend both methods by calling the base
 * first.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemyBase : MonoBehaviour {

	public EnemyType thisType;

	[HideInInspector]
	public GameObject thisGo;
	[HideInInspector]
	public Transform thisTrans;
	[HideInInspector]
	public Rigidbody thisBody;
	[HideInInspector]
	public float presetZPos;
	[HideInInspector]
	public float presetXPos = -100;
	public float enemyHealth = 10;
	public int score = 10;
	public GameObject explosion;
	protected Wave currentWave;

	private bool _isActive;
	private float initHealth;
	private Vector3 initPos;
	private Vector3 spawnValues;
	private Mover thisMover;
	private DestroyByContact thisDestroyedByContact;

	public bool isEnemyActive {
		get { return _isActive; }
	}

	protected virtual void Awake()
	{
		thisGo = gameObject;
		thisTrans = transform;
		thisBody = rigidbody;
		thisMover = GetComponent<Mover>();
		thisDestroyedByContact = GetComponent<DestroyByContact>();
		// Snapshot of the inspector health, restored on every activation.
		initHealth = enemyHealth;
		thisBody.isKinematic = true;
		initPos = thisTrans.position;
	}

	void Start () {
		spawnValues = GameController.GetInstance().spawnValues;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public virtual void ApplyDamage(float damage)
	{
		enemyHealth -= damage;

		// Death needs health strictly below zero. An enemy with 10 health hit for 10 reaches 0 and
		// survives; a further hit kills it.
		if(enemyHealth < 0)
		{
			GameController.GetInstance().AddScore(score);

			if( explosion != null)
			{
				Instantiate(explosion, transform.position, transform.rotation);
			}
			
			DisableEnemy();
		}
	}

	public IEnumerator InitEnemy(Wave _currWave)
	{
		thisBody.isKinematic = false;

		currentWave = _currWave;
		if(spawnValues == Vector3.zero)
		{
			spawnValues = GameController.GetInstance().spawnValues;
		}	
		
		yield return new WaitForFixedUpdate();

		ActivateEnemy();
	}

	public virtual void ActivateEnemy()
	{
		thisGo.SetActive(true);

		Vector3 spawnPosition;

		if(presetXPos == -100)
		{
			spawnPosition = new Vector3 (UnityEngine.Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
		}
		else
		{
			spawnPosition = new Vector3 (presetXPos, spawnValues.y, spawnValues.z);
		}

		Quaternion spawnRotation = Quaternion.identity;

		thisTrans.position = spawnPosition;
		thisTrans.rotation = spawnRotation;

		_isActive = true;

		enemyHealth = initHealth;

		thisDestroyedByContact.Init();
		thisMover.Init(presetZPos);

	}

	public virtual void DisableEnemy()
	{
		presetXPos = -100;
		presetZPos = 0;
		_isActive = false;
		thisMover.Deactivate();
		thisDestroyedByContact.Deactivate();
		thisGo.SetActive(false);
		thisTrans.position = initPos;
	}
}
