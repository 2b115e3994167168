/*
 * Drives the in-game HUD. InitScreen slides the screen into place with iTween, and the tutorial is
 * shown on the first completed load. ExitScreen stops input and slides the screen away.
 * UpdateInput handles pause, menu, mute and URL buttons. PlayerController feeds the health bar,
 * and GameController shows the animated wave banner.
 */
using UnityEngine;
using System.Collections;

public class GameplayScreen : ScreenBase
{
	public UIProgressBar healthBar;
	public GameObject[] screenObjects;
	public GameObject[] tutorialObject;
	public Renderer[] muteUI;
	public TextMesh waveNumberTextBox;
		
	private static GameplayScreen gameplayScreen;

	public static GameplayScreen GetInstance ()
	{
		return gameplayScreen;
	}

	protected override void Awake ()
	{
		gameplayScreen = this;
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();
		// offScreen is set after base.Start, so this value replaces whatever the base class set.
		offScreen = new Vector3 (0.0f, 10.0f, 50.0f);
	}
	
	public override void InitScreen ()
	{
		// muteUI[0] is shown while sound is on (SoundVoulme 1), and muteUI[1] is shown while it is
		// muted.
		if (GlobalClass.SoundVoulme == 1) {
			muteUI [0].enabled = true;
			muteUI [1].enabled = false;
		} else {
			muteUI [1].enabled = true;
			muteUI [0].enabled = false;
		}
		Hashtable initMove = new Hashtable ();
		initMove.Add ("islocal", true);
		initMove.Add ("y", 0);
		initMove.Add ("time", 0.3f);
		initMove.Add ("oncomplete", "OnScreenLoadComplete");
		// ignoretimescale lets the slide finish even when Time.timeScale is 0, as it is while the
		// game is paused.
		initMove.Add ("ignoretimescale", true);
		// When the move ends, iTween calls OnScreenLoadComplete on this object.
		initMove.Add ("oncompletetarget", gameObject);
		iTween.MoveTo (gameObject, initMove);
		foreach (GameObject obj in screenObjects) {
			obj.SetActive (true);
		}
		waveNumberTextBox.renderer.enabled = true;
	}
	
	public override void OnScreenLoadComplete ()
	{
		base.OnScreenLoadComplete ();
		// Only the key's presence matters, not the stored 0, so the tutorial is shown once per
		// install and hidden after 4 seconds.
		if (!PlayerPrefs.HasKey ("isTutorialSet")) {
			ShowTutorial ();
			PlayerPrefs.SetInt ("isTutorialSet", 0);
		}
	}
	
    void ShowTutorial ()
	{
		tutorialObject [0].SetActive (true);
		Invoke ("HideTurorial", 4.0f);
		
	}

	void HideTurorial ()
	{
		tutorialObject [0].SetActive (false);
	}
	
	public override void ExitScreen ()
	{
		// Input is switched off first, so no button acts while the screen slides away.
		isUpdateInput = false;
		
		Hashtable exitMove = new Hashtable ();
		exitMove.Add ("islocal", true);
		exitMove.Add ("y", 10);
		exitMove.Add ("time", 1);
		exitMove.Add ("ignoretimescale", true);
		iTween.MoveTo (gameObject, exitMove);
		waveNumberTextBox.renderer.enabled = false;
		
		foreach (GameObject obj in screenObjects) {
			obj.SetActive (false);
		}
	}
		
	protected override void UpdateInput ()
	{
		base.UpdateInput ();
		
		if (selectButton && selectButton == _uiButton) {
			
			if (_uiButton.name == "Pause") {
				// PauseGame freezes time and opens the pause screen. This screen then slides out,
				// using unscaled time.
				MainDirector.GetInstance ().PauseGame ();
				ExitScreen();
			} else if (_uiButton.name == "Menu") {
				LoadMenu ();
			} else if (_uiButton.name == "Mute") {
				// Toggles between 1 and 0 and swaps the icons to match. PlayMuteBG then applies
				// the setting and saves it.
				if (GlobalClass.SoundVoulme == 1) {
					GlobalClass.SoundVoulme = 0;
					muteUI [1].enabled = true;
					muteUI [0].enabled = false;
				} else if (GlobalClass.SoundVoulme == 0) {
					GlobalClass.SoundVoulme = 1;
					muteUI [0].enabled = true;
					muteUI [1].enabled = false;
				}
				MainDirector.GetInstance ().PlayMuteBG ();
			} else if (_uiButton.name == "Ixdetro") {
				Application.OpenURL (GlobalClass.IxdetroLink);
			}
			selectButton = null;
		}
	}

	public void UpdateHealthBar (float health)
	{
		// The bar is clamped to at least 13% while health is not 0, so low health stays visible.
		// For example, health 10 against MAX_HEALTH 100 gives 0.1, shown as 0.13. Only a health of
		// exactly 0 shows an empty bar.
		float fillAmt = health / GlobalClass.MAX_HEALTH;
		Debug.Log (fillAmt);
		if (health != 0) {
			fillAmt = Mathf.Clamp (fillAmt, 0.13f, 1.0f);
		}
		healthBar.Percentage = fillAmt;
		
	}

	public void ShowWaveText(int _waveNo)
	{
		// The banner starts at local y 7, slides to 0 in 0.5 s, then OnWaveTextDisplayed takes it
		// on to y -7.
		Vector3 toPos = new Vector3(0.0f, 7.0f, -0.5f);
		waveNumberTextBox.transform.localPosition = toPos;
		waveNumberTextBox.text = "Wave "+_waveNo;
        Hashtable showWaveNo = new Hashtable();
        showWaveNo.Add("islocal", true);
        showWaveNo.Add("y", 0);
        showWaveNo.Add("time", 0.5f);
		showWaveNo.Add("oncomplete", "OnWaveTextDisplayed");
		showWaveNo.Add("oncompletetarget", gameObject);
		iTween.MoveTo(waveNumberTextBox.gameObject, showWaveNo);	
	}
	
	void OnWaveTextDisplayed ()
	{
		// After a 1 s hold, the banner leaves downward. Unlike the screen slides, these moves do
		// not set ignoretimescale.
		Hashtable initMove = new Hashtable ();
        initMove.Add("islocal", true);
        initMove.Add("y", -7);
		initMove.Add("delay", 1);
        initMove.Add("time", 0.5f);
		iTween.MoveTo(waveNumberTextBox.gameObject, initMove);
	}

	void LoadMenu ()
	{
		// LeaveGame runs first, removing the player, resetting the pool and stopping spawns before
		// the menu appears.
		MainDirector.GetInstance ().LeaveGame ();
		ExitScreen ();
		MenuScreen.GetInstance().InitScreen();
	}
	
	void PlayAgain ()
	{
		ExitScreen ();
		MainDirector.GetInstance ().LoadGame ();
	}
}
