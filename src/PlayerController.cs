/*
 * Controls the player ship. After spawning, it eases toward its start point and then starts the
 * game once. From then on it follows the pointer within the boundary and fires its current weapon
 * every frame. It also handles damage, shield pickups and weapon swaps.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	static PlayerController playerController;
		
	public bool isShieldActive;
	
	public float speed;
	public float tilt;
	public GameObject explosion;
	public Renderer  shieldRenderer;
	public Boundary boundary;

	public Weapon currentWeapon;
	public Weapon[] weaponsArray;

	public float playerHealth = 10.0f;

	public float initLerpZ = -2.0f;
	
	private Vector3 inputPos;
	private Vector3 initLerpPos;
	/// <summary>
	/// True until the opening move ends. While it is true, Update does no firing and FixedUpdate
	/// does no steering.
	/// </summary>
	private bool isInitLerp = true;
	private Rigidbody body;
	private Transform trans;

	public static PlayerController GetInstance ()
	{
		return playerController;	
	}

	void Awake ()
	{
		playerController = this;
		trans = transform;
		body = rigidbody;
		initLerpPos = new Vector3 (0.0f, 0.0f, initLerpZ);
		// The main camera gets the same forced aspect as the GUI camera, so screen-to-world
		// mapping matches the HUD.
		Camera.main.aspect = GlobalClass.CAM_FORCED_ASPECT;
	}
	
	void Start ()
	{
		GameplayScreen.GetInstance ().UpdateHealthBar (playerHealth);
	}
	
	void Update ()
	{
		if (isInitLerp) {
			// Each frame covers a fraction speed/2*deltaTime of the remaining distance, so the
			// ship slows as it nears the start point.
			trans.position = Vector3.Lerp (trans.position, initLerpPos, speed / 2 * Time.deltaTime);
			// Only z is tested. Once it is within 0.1 of initLerpZ the waves start, and the flag
			// makes that happen only once.
			if (Mathf.Abs (trans.position.z - initLerpZ) < 0.1f) {
				MainDirector.GetInstance ().InitGame ();
				isInitLerp = false;
			}
			return;
		}
		// Called every frame, because each Weapon limits its own rate through fireRate.
		currentWeapon.Fire();
	}
	
	void FixedUpdate ()
	{
		if (isInitLerp) {
			return;
		}
		inputPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// The target is clamped 0.5 beyond the boundary, so the ship can still be pulled firmly
		// against each edge.
		inputPos = new Vector3 (
			Mathf.Clamp (inputPos.x, boundary.xMin - 0.5f, boundary.xMax + 0.5f), 
			0.0f, 
			Mathf.Clamp (inputPos.z, boundary.zMin - 0.5f, boundary.zMax + 0.5f)
		);

		Vector3 movement = inputPos - trans.position;
		// Velocity grows with distance: a target 2 units away at speed 5 gives a velocity of 10.
		body.velocity = movement * speed;
		body.position = new Vector3 (
			Mathf.Clamp (body.position.x, boundary.xMin, boundary.xMax), 
			0.0f, 
			Mathf.Clamp (body.position.z, boundary.zMin, boundary.zMax)
		);
		// The ship rolls against its sideways velocity: an x velocity of 2 with a tilt of 5 gives
		// -10 degrees.
		body.rotation = Quaternion.Euler (0.0f, 0.0f, body.velocity.x * -tilt);
	}


	public void ApplyDamage (float damage)
	{
		// An active shield blocks all damage, and the health bar stays unchanged.
		if (isShieldActive) {
			return;
		}
		playerHealth -= damage;
		GameplayScreen.GetInstance ().UpdateHealthBar (playerHealth);
		// On death, GameOver stops spawning and starts the game-over sequence before the ship
		// destroys itself.
		if(playerHealth <= 0) {
			if (explosion != null) {
				Instantiate (explosion, trans.position, trans.rotation);
			}
			GameController.GetInstance().GameOver();
			Destroy (gameObject);
		}
	}
	
	public void OnWeaponCollected (WeaponType _weaponType)
	{
		// The default type skips this step because Weapon.OnTimerOver has already deactivated the
		// expiring weapon.
		if (_weaponType != WeaponType.DefaultWeapon) {
			currentWeapon.Deactivate();
		}
		// The loop does not stop at the first match, so the last matching weapon in the array
		// becomes current.
		foreach (Weapon weapon in weaponsArray) {
			if (weapon.thisWeapon == _weaponType) {
				currentWeapon = weapon;
				currentWeapon.ActivateWeapon();
			}
		}
	}

	public void OnShieldCollected ()
	{
		// Picking up a shield while one is active restarts the full 15 second timer instead of
		// adding to it.
		if (isShieldActive) {
			CancelInvoke ("DisableShield");
		}
		shieldRenderer.enabled = true;
		isShieldActive = true;
		Invoke ("DisableShield", 15);
	}

	void DisableShield ()
	{
		shieldRenderer.enabled = false;
		isShieldActive = false;
	}
}

[System.Serializable]
public class Boundary
{
	public float xMin, xMax, zMin, zMax;
}
