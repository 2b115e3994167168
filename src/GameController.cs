/*
 * Runs a play session. LoadGame spawns the selected player ship, zeroes the score and starts from
 * the first wave. InitGame then shows the wave banner and starts the SpawnWaves coroutine. That
 * coroutine spawns each wave's enemies at timed intervals, pauses, then moves to a randomly drawn
 * wave that differs from the current one, spawning a power-up on even wave numbers. GameOver and
 * EndGame set the gameOver flag and stop the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
	public Wave[] enemyWaves;
	public Wave currentWave;
	
	public GameObject[] playerShips;
	public Transform playerSpawnPos;
	public Vector3 spawnValues;
	public float startWait;
	public float waveWait;
	public int score;
	public int waveNumber;
	
	public TextMesh scoreText;
	
	private bool gameOver;
	
	static GameController gameController;

	public static GameController GetInstance ()
	{
		return gameController;
	}

	void Awake ()
	{
		gameController = this;
	}

	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void LoadGame ()
	{
		gameOver = false;
		InitPlayerShip ();
		score = 0;
		UpdateScore ();
		currentWave = enemyWaves [0];
	}

	public void InitGame ()
	{
		waveNumber = 1;
		GameplayScreen.GetInstance ().ShowWaveText (waveNumber);
  		StartCoroutine ("SpawnWaves");	
	}
	
	private void InitPlayerShip ()
	{
		GameObject currentPlayerShip = playerShips [GlobalClass.playerIndex];
		Vector3 currentPlayerPos = playerSpawnPos.localPosition;
		Quaternion playerRot = Quaternion.identity;
		Instantiate (currentPlayerShip, currentPlayerPos, playerRot);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);
		while (true) {
				// Checking gameOver before each spawn ends the current wave early once the game is
				// finished.
				for (int i = 0; i < currentWave.enemyCount; i++) {
					if (gameOver) {
						break;
					}
					EnemyBase hazard;
					// Fixed waves pick the enemy by its spawn index, while other waves let the
					// Wave choose.
					if (currentWave.isFixedWave) {
						hazard = currentWave.GetNextEnemy (i);
					} else {
						hazard = currentWave.GetNextEnemy ();
					}

					// A null result skips this slot, but the waveSpawnTime delay still passes
					// before the next one.
					if (hazard != null) {
						StartCoroutine (hazard.InitEnemy (currentWave));
					}
					yield return new WaitForSeconds (currentWave.waveSpawnTime);
				}
				yield return new WaitForSeconds (waveWait);
				// Checked after the waveWait pause, so a game that ends during the pause gets no
				// new wave or banner.
				if (gameOver)
					break;
				waveNumber++;
				// Waves 2, 4, 6 and so on each get a power-up, spawned before that wave's banner
				// is shown.
				if (waveNumber % 2 == 0) {
					CollectableController.GetInstance ().SpawnPowerUp ();
				}
				GameplayScreen.GetInstance ().ShowWaveText (waveNumber);
				currentWave = GetNextWave();
		}
	}
	
	public void AddScore (int newScoreValue)
	{
		score += newScoreValue;
		UpdateScore ();
	}

	void ShowWaveText ()
	{
	}
	
	void UpdateScore ()
	{
		scoreText.text = score.ToString ();
	}
	
	/// <summary>
	/// Draws random waves until one differs from currentWave, so the same wave never plays twice in
	/// a row.
	/// </summary>
	Wave GetNextWave ()
	{
		Wave wave = null;
		bool isSame = true;
		while (isSame) {
			wave = enemyWaves [Random.Range (0, enemyWaves.Length)];
			if (wave != currentWave) {
				break;
			}
		}
		
		return wave;
	}
	
	public void GameOver ()
	{	
		GameplayScreen.GetInstance ().ExitScreen ();
		// MainDirector's game-over handling runs two seconds later, while the gameplay screen is
		// already sliding out.
		Invoke ("WaitForTwoSeconds", 2.0f);
		EndGame ();
	}
	
	public void EndGame ()
	{
		gameOver = true;
		// Stopping by name matches the string form used to start SpawnWaves in InitGame.
		StopCoroutine ("SpawnWaves");
	}
	 
	void WaitForTwoSeconds ()
	{
		MainDirector.GetInstance ().GameOver ();
	}
}
