/*
 * Base for pooled pickups. A pickup stays kinematic until InitCollectable is started as a
 * coroutine; that coroutine turns physics on, waits one fixed step, then places the pickup at a
 * random x within the spawn band and starts its Mover. Touching a Player while active reports the
 * pickup to CollectableController and disables it.
 */
using UnityEngine;
using System.Collections;
using System;

public class CollectableBase : MonoBehaviour
{
	public CollectableType thisType;

	[HideInInspector]
	public GameObject thisGo;
	[HideInInspector]
	public Transform thisTrans;
	[HideInInspector]
	public Rigidbody thisBody;

	private bool _isActive;
	private Vector3 spawnValues;
	private Mover thisMover;

	public bool isCollectableActive {
		get { return _isActive; }
	}

	protected virtual void Awake()
	{
		thisGo = gameObject;
		thisTrans = transform;
		thisBody = rigidbody;
		thisMover = GetComponent<Mover>();
		thisBody.isKinematic = true;
	}

	void Start()
	{
		spawnValues = GameController.GetInstance().spawnValues;
	}

	public IEnumerator InitCollectable()
	{
		thisBody.isKinematic = false;

		// An object that has never been active has not run Start, so the spawn band is read again
		// while it is still unset.
		if(spawnValues == Vector3.zero)
		{
			spawnValues = GameController.GetInstance().spawnValues;
		}	
		
		yield return new WaitForFixedUpdate();

		ActivateCollectable();
	}

	public virtual void ActivateCollectable()
	{
		thisGo.SetActive(true);

		Vector3 spawnPosition = new Vector3 (UnityEngine.Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
		Quaternion spawnRotation = Quaternion.identity;

		thisTrans.position = spawnPosition;
		thisTrans.rotation = spawnRotation;

		_isActive = true;

		thisMover.Init(0);
	}

	public virtual void DisableCollectable()
	{
		_isActive = false;
		thisMover.Deactivate();
		thisGo.SetActive(false);
	}

	void OnTriggerEnter(Collider other) 
	{
		if(_isActive == false)
		{
			return;
		}

		if (other.tag == "Player" )
		{
			CollectableController.GetInstance().OnCollectableCollect(thisGo);
			DisableCollectable();
		}
	}
}
