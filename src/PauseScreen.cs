/*
 * Pause screen kept as a static singleton: Awake stores the instance that GetInstance returns, so
 * GetInstance yields null until Awake has run. InitScreen picks a random thumbnail, turns on every
 * object in screenObjects and then signals that loading is complete, while ExitScreen turns those
 * objects off again. UpdateInput acts on the selected button by its name, resuming play, returning
 * to the menu, restarting, or opening one of two links, and then clears the selection.
 */
using UnityEngine;

public class PauseScreen : ScreenBase
{
	//public properties
	public GameObject[] screenObjects;
	
	public RandomThumb randomThumb;
	
	//private properties
	private static PauseScreen pauseScreen;
	
	//public methods
	public static PauseScreen GetInstance()
	{
		return pauseScreen;
	}
	
	protected override void Awake()
	{
		pauseScreen = this;
		
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	public override void InitScreen()
	{
		base.InitScreen();
		
		randomThumb.RandomizeThumb();
		
		foreach (GameObject screenObject in screenObjects)
		{
			screenObject.SetActive(true);
		}
		
		OnScreenLoadComplete();
	}
	
	public override void OnScreenLoadComplete()
	{
		base.OnScreenLoadComplete();
	}
	
	public override void ExitScreen()
	{
		base.ExitScreen();
		
		foreach(GameObject screenObject in screenObjects)
		{
			screenObject.SetActive(false);
		}
	}
	
	//protected methods
	protected override void UpdateInput()
	{
		base.UpdateInput();
		
		// Acts only when the selected button is the one tracked as _uiButton; a name that matches
		// no branch does nothing but still clears the selection, so one press is handled once.
		if(selectButton && selectButton == _uiButton)
		{
			if(_uiButton.name == "PlayAgain")
			{
				//running the game again
				PlayAgain();
			}
			else if(_uiButton.name == "Menu")
			{
				//load the menu
				LoadMenu();
			}
			else if(_uiButton.name == "Resume")
			{
				//resume game
				ResumeGame();
			}
			else if(_uiButton.name == "Ixdetro")
			{
				Application.OpenURL(GlobalClass.IxdetroLink);
			}
			else if(_uiButton.name == "Sponsor" || _uiButton.name == "Random")
			{
				Application.OpenURL(GlobalClass.SponsorLink);
			}
			
			selectButton = null;
		}
	}
	
	//private methods
	private void ResumeGame()
	{
		ExitScreen();
		
		MainDirector.GetInstance().ResumerGame();
	}
	
	private void LoadMenu()
	{
		// The game is left before this screen closes and the menu opens.
		MainDirector.GetInstance().LeaveGame();
		
		ExitScreen();
		
		MenuScreen.GetInstance().InitScreen();
	}
	
	private void PlayAgain()
	{
		// Restart is leave then load, with the pause objects hidden in between.
		MainDirector.GetInstance().LeaveGame();
		
		ExitScreen();
		
		MainDirector.GetInstance().LoadGame();
	}
}
