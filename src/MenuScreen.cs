/*
 * Shows the main menu. InitScreen shuffles the random thumbnail, sets the mute icons from the
 * saved sound setting and activates the screen's objects. UpdateInput maps button names to
 * actions: Play hands over to MainDirector.LoadGame, Mute toggles and saves the sound setting, and
 * the remaining buttons open URLs.
 */
using UnityEngine;

public class MenuScreen : ScreenBase
{
	public bool showContent;
	public GameObject[] screenObjects;
	public Renderer[] muteUI;
	public RandomThumb  randomThumb;
	
	
	static MenuScreen menuScreen;

	public static MenuScreen GetInstance ()
	{
		return menuScreen;
	}

	protected override void Awake ()
	{
		menuScreen = this;
		base.Awake ();
		// Set in Awake, so MainDirector.Start finds it true and opens this screen at launch.
		showContent = true;
	}


	/// <summary>
	/// Each entry is a URL prefix. A page served from a localhost port matches the entry ending in
	/// a colon.
	/// </summary>
	public string[] m_permittedLocalHosts = new string[] {
        "file://",
        "http://localhost/",
        "http://localhost:",
        "https://localhost/",
        "https://localhost:"
    };
    /// <summary>
    /// Returns true when Application.absoluteURL starts with any prefix in hosts, and false for an
    /// empty list. Debug builds log the list first.
    /// </summary>
    private bool IsValidHost(string[] hosts)
    {
        if (Debug.isDebugBuild)
        {
            // Log the host names we are checking:
            System.Text.StringBuilder logsb = new System.Text.StringBuilder();
            logsb.Append("Checking against list of hosts: ");
            foreach (string host in hosts)
            {
                logsb.Append(host);
                logsb.Append(",");
            }
            Debug.Log(logsb.ToString());
        }
        foreach (string host in hosts)
        {
            // An IndexOf result of 0 means the prefix sits at the very start, so a prefix found
            // later in the URL does not count.
            if (Application.absoluteURL.IndexOf(host) == 0)
            {
                // We found a valid host:
                return true;
            }
        }

        // We did not find any hosts:
        return false;
    }

	protected override void Start ()
	{
		base.Start ();
	}
	
	public void InitialiseGame ()
	{
		
		InitScreen ();
	}

	public override void InitScreen ()
	{
		// The thumbnail is randomized before the base setup runs, so each visit to the menu can
		// show a different one.
		randomThumb.RandomizeThumb();
		base.InitScreen ();
		// muteUI[0] is shown while sound is on (SoundVoulme 1), and muteUI[1] is shown while it is
		// muted.
		if (GlobalClass.SoundVoulme == 1) {
			muteUI [0].enabled = true;
			muteUI [1].enabled = false;
		} else {
			muteUI [1].enabled = true;
			muteUI [0].enabled = false;
		}
		foreach (GameObject obj in screenObjects) {
			obj.SetActive (true);
		}
		OnScreenLoadComplete ();
	}
	
	public override void OnScreenLoadComplete ()
	{
		base.OnScreenLoadComplete ();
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
		
		// The code acts only when selectButton matches _uiButton. Clearing it below means later
		// calls do nothing until a new selection is made.
		if (selectButton && selectButton == _uiButton) {
			if (_uiButton.name == "Play") {
				InitGame ();
			} else if (_uiButton.name == "Mute") {
				// Any value other than 1 or 0 changes neither the setting nor the icons, but
				// PlayMuteBG still runs.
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
			} else if (_uiButton.name == "Sponsor" || _uiButton.name == "Random") {
				Application.OpenURL (GlobalClass.SponsorLink);
			} else if (_uiButton.name == "Google Play") {
				Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
			} else if (_uiButton.name == "iTunes") {
				Application.OpenURL ("https://itunes.apple.com/app/idYOUR_APP_ID");
			}
			selectButton = null;
		}
	}

	void InitGame ()
	{
		// The menu exits before LoadGame, so its objects are hidden when gameplay begins.
		ExitScreen ();
		MainDirector.GetInstance ().LoadGame ();
	}
}
