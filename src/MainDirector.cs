/*
 * Coordinates the app. On Start it either seeds or loads saved settings from PlayerPrefs, applies
 * the sound setting and opens the menu. It then routes game start, pause, resume, leaving and game
 * over between GameController, the screens and AdmobManager. It also keeps the play count and high
 * score persisted.
 */
using UnityEngine;

public class MainDirector : MonoBehaviour
{

	private int playCount;
	public AudioListener  mainAudioListener;
	public int highScore;
	



	static MainDirector mainDirector;
	
	public static MainDirector GetInstance ()
	{
		return mainDirector;
	}

	void Awake ()
	{
		mainDirector = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		// On the first run, defaults are written but not read back, so highScore and playCount
		// keep their field values and the sound setting keeps GlobalClass's value.
		if (!PlayerPrefs.HasKey("FirstTime")) {
			PlayerPrefs.SetInt ("SoundVolume", 1);
			PlayerPrefs.SetInt ("HighScore", 0);
			PlayerPrefs.SetInt ("PlayCount", 0);
			PlayerPrefs.SetInt ("FirstTime", 0);
		} else {
			GlobalClass.SoundVoulme = PlayerPrefs.GetInt ("SoundVolume");
			highScore = PlayerPrefs.GetInt ("HighScore");
			playCount = PlayerPrefs.GetInt ("PlayCount");
		}
		// Besides pausing or unpausing audio, this also saves the current sound setting.
		PlayMuteBG ();

		
		InitApp ();
	}
	
	public void InitApp ()
	{
		InitScreens ();
	}
	
	public void InitScreens ()
	{
		if (MenuScreen.GetInstance ().showContent) {
			MenuScreen.GetInstance ().InitialiseGame ();
		}
		
	}

	public void LoadGame ()
	{
		playCount ++;
		PlayerPrefs.SetInt ("PlayCount", playCount);
		
		// The rate-us prompt can appear on plays 5, 10, 15 and so on, but once its key is stored
		// it never appears again.
		if (playCount % 5 == 0) {
			if(!PlayerPrefs.HasKey("IsRateUsSet")){
				AdmobManager.GetInstance ().ShowRateUs ();
				PlayerPrefs.SetInt ("IsRateUsSet", 0);
			}
		}
		// The game state is loaded before the HUD slides in. The waves themselves start later,
		// through InitGame.
		GameController.GetInstance ().LoadGame ();
		GameplayScreen.GetInstance ().InitScreen ();
	}
	
	public void InitGame ()
	{		
		// PlayerController calls this once its ship has finished its opening move into position.
		GameController.GetInstance ().InitGame ();
		AdmobManager.GetInstance ().ShowBanner ();

	}
	
	public void PauseGame ()
	{
		Time.timeScale = 0;
		PauseScreen.GetInstance ().InitScreen ();
	}

	public void ResumerGame ()
	{
		Time.timeScale = 1;
		GameplayScreen.GetInstance ().InitScreen ();
	}

	public void LeaveGame ()
	{
		AdmobManager.GetInstance ().HideBanner ();
		// This runs in order: remove the ship, return pooled objects, stop the spawning, and then
		// restore normal time in case the game was paused.
		Destroy (PlayerController.GetInstance ().gameObject);
		PoolManager.GetInstance ().ResetPool ();
		GameController.GetInstance ().EndGame ();
		Time.timeScale = 1;
	}
	
	public void GameOver ()
	{
		AdmobManager.GetInstance ().HideBanner ();
		AdmobManager.GetInstance ().ShowInterstitial ();
		GameOverScreen.GetInstance ().InitScreen ();
		int currScore = GameController.GetInstance ().score;
		// The wave in progress at death is not counted, so dying during wave 3 reports 2.
		int waveCount = GameController.GetInstance ().waveNumber - 1;
		if (currScore > highScore) {
			highScore = currScore;
			PlayerPrefs.SetInt ("HighScore", currScore);
		}
		GameOverScreen.GetInstance ().UpdateScore (currScore, highScore, waveCount);
	}
	
	public void DeallocGameObjects ()
	{
	}

	public void PlayMuteBG ()
	{
		// Pausing the AudioListener silences all audio while the setting is 0.
		if (GlobalClass.SoundVoulme == 0) {
			AudioListener.pause = true;
		} else {
			AudioListener.pause = false;
		}
		PlayerPrefs.SetInt ("SoundVolume", GlobalClass.SoundVoulme);
	}
}
