/*
 * Reusable projectile. ActivateBolt places it at a spawn transform, shows it and starts its Mover.
 * DisableBolt stops and hides it and moves it back to the position recorded in Awake, so it is
 * ready for the next activation.
 */
using UnityEngine;

public class Bolt : MonoBehaviour
{
	public float damage;
	public BoltType thisType;
	private bool _isActive;
	
	private Vector3 initPos;
	private Transform trans;
	private Mover thisMover;

	public bool isBoltActive {
		get { return _isActive; }
	}

	void Awake()
	{
		thisMover = GetComponent<Mover>();
		trans = transform;
		initPos = trans.position;
	}

	public virtual void ActivateBolt(Transform _spawnTrans)
	{
		_isActive = true;
		trans.position = _spawnTrans.position;
		trans.rotation = _spawnTrans.rotation;
		gameObject.SetActive(true);
		thisMover.Init(0);
	}

	public virtual void DisableBolt()
	{
		_isActive = false;
		thisMover.Deactivate();
		gameObject.SetActive(false);
		trans.position = initPos;
	}

	void OnTriggerEnter(Collider other) 
	{
		
	}
}
