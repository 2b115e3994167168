using UnityEngine;
using Facebook;

public class FacebookManager : MonoBehaviour
{
	private static FacebookManager facebookManager;
	private string callBackSource = string.Empty;
	private int gameoverScore;
	
	// Use this for initialization
	void Start ()
	{
		// Other scripts reach this object through GetInstance, which returns null until Start has
		// run.
		facebookManager = this;
		// Kept disabled until FB.Init reports back through SetInit, so nothing runs against an
		// uninitialised SDK.
		enabled = false;
		FB.Init (SetInit, OnHideUnity);
	}

	public static FacebookManager GetInstance ()
	{
		return facebookManager;	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	private void SetInit ()
	{
		Debug.Log ("SetInit");
		enabled = true;
		
		// "enabled" is basically what it sounds like. Unity
		// will disable components that are no loved by their entity
		// or are on objects that arent active in the scene. So this
		// check is just making sure we arent calling code on a disabled
		// object.
		if (FB.IsLoggedIn) {
			Debug.Log ("Already logged in");
			OnLoggedIn ();
		}
	}
	
	/// <summary>
	/// The SDK calls this when it covers or uncovers the game; time is frozen while the game is
	/// hidden and restored to normal speed afterwards.
	/// </summary>
	private void OnHideUnity (bool isGameShown)
	{
		Debug.Log ("OnHideUnity");
		if (!isGameShown) {
			
			// pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
	}
	
	void OnLoggedIn ()
	{
		Debug.Log ("Logged in. ID: " + FB.UserId);
	}
	
	// Login to facebook..
	public void LoginToFB (string callbackStr)
	{ 
		callBackSource = callbackStr;
		FB.Login ("", LoginCallback);	
	}

	/// <summary>
	/// callBackSource records which screen asked for the login, so a successful login from the
	/// game-over screen goes on to post the score it saved.
	/// </summary>
	void LoginCallback (FBResult result)
	{
		Debug.Log ("LoginCallback  : " + result.Text);
		if (FB.IsLoggedIn) {
			OnLoggedIn ();
			switch (callBackSource) {
			case "GameOver":
				Share (gameoverScore);
				break;
			}
		}
	}

	/// <summary>
	/// If nobody is logged in, the score is saved and a login is started, and LoginCallback posts
	/// it once the login succeeds.
	/// </summary>
	public void Share (int score = 0)
	{
		if (FB.IsLoggedIn) {
			string scoreString = "I am playing Space Guardians and I got a score of " + score;
			FB.Feed (
				"", 
				"http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"),
				"Astro Buster",
				scoreString,
				"I got a score of " + score + "in Astro Buster. Dare to beat me?",
				"http://www.arcade-studio.example/images/Astro Buster/FBShareIcon.jpg",
				"",
				"",
				"",
				"",
				null,
				OnShareCompleteCallBack);
		} else {
			gameoverScore = score;
			LoginToFB("GameOver");
		}
	}

	void OnShareCompleteCallBack (FBResult result)
	{
		if (result.Error == null)
			Debug.Log (result.Text);

	}
}
