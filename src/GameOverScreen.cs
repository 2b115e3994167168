/*
 * Shows the end-of-game screen. InitScreen activates its objects, and MainDirector then fills in
 * the score, high score and wave count through UpdateScore. UpdateInput turns a button selection
 * into an action: starting a new game, returning to the menu, sharing the stored score, or opening
 * a URL.
 */
using UnityEngine;

public class GameOverScreen : ScreenBase
{
	/// <summary>
	/// Kept from UpdateScore so that the Share button posts the score last shown on this screen.
	/// </summary>
	private int score;

	public TextMesh scoreTxt;
	public TextMesh highScoreTxt;
	public TextMesh waveCountTxt;
	public GameObject[] screenObjects;

	static GameOverScreen gameOverScreen;

	public static GameOverScreen GetInstance ()
	{
		return gameOverScreen;
	}

	protected override void Awake ()
	{
		gameOverScreen = this;
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();
	}
		
	public override void InitScreen ()
	{
		base.InitScreen ();
		foreach (GameObject obj in screenObjects) {
			obj.SetActive (true);
		}
		OnScreenLoadComplete ();
	}
	
	public override void OnScreenLoadComplete ()
	{
		base.OnScreenLoadComplete ();
	}

	public void UpdateScore (int _score, int _highScore, int _waveCount)
	{
		score = _score;
		scoreTxt.text = _score.ToString ();
		highScoreTxt.text = _highScore.ToString ();
		waveCountTxt.text = _waveCount.ToString ();
	}
	
	public override void ExitScreen ()
	{
		base.ExitScreen ();
		foreach (GameObject obj in screenObjects) {
			obj.SetActive (false);
		}
	}
	
	protected override void UpdateInput ()
	{
		base.UpdateInput ();
		
		// The code acts only when selectButton is set and equals _uiButton. Clearing it afterwards
		// means later calls do nothing until a new selection is made.
		if (selectButton && selectButton == _uiButton) {
			if (_uiButton.name == "Play") {
				PlayAgain ();
			} else if (_uiButton.name == "Menu") {
				LoadMenu ();
			} else if (_uiButton.name == "Share") {
				FacebookManager.GetInstance().Share(score);
			} else if (_uiButton.name == "Ixdetro") {
				Application.OpenURL (GlobalClass.IxdetroLink);
			} else if (_uiButton.name == "Sponsor") {
				Application.OpenURL (GlobalClass.SponsorLink);
			}
			selectButton = null;
		}
	}
	
	void LoadMenu ()
	{
		ExitScreen ();
		MenuScreen.GetInstance().InitScreen();
	}
	
	/// <summary>
	/// The screen exits before LoadGame, so its objects are hidden by the time the gameplay screen
	/// slides in.
	/// </summary>
	void PlayAgain ()
	{
		ExitScreen ();
		MainDirector.GetInstance ().LoadGame ();
	}
	

}
