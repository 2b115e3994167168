// Stand-in for the Facebook SDK, a sign-in and sharing service that is not rebuilt here: FB.Init reports
// back at once, FB.Login signs the local user in (hiding the game while it does) and FB.Feed prints the
// post it was given. No network.
using System;
using System.Collections.Generic;

namespace Facebook
{
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isGameShown);
	public delegate void FacebookDelegate (FBResult result);

	public class FBResult
	{
		public FBResult (string text) { Text = text; }
		public string Text { get; private set; }
		public string Error { get; private set; }
	}

	public static class FB
	{
		static HideUnityDelegate onHideUnity;

		public static string AppId { get; private set; }
		public static string UserId { get; private set; }
		public static bool IsLoggedIn { get { return UserId != null; } }

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHide)
		{
			AppId = "local";
			onHideUnity = onHide;
			onInitComplete ();
		}

		public static void Login (string scope, FacebookDelegate callback)
		{
			onHideUnity (false);
			UserId = Environment.UserName;
			onHideUnity (true);
			callback (new FBResult ("{\"user_id\":\"" + UserId + "\"}"));
		}

		public static void Feed (string toId, string link, string linkName, string linkCaption, string linkDescription,
			string picture, string mediaSource, string actionName, string actionLink, string reference,
			Dictionary<string, string[]> properties, FacebookDelegate callback)
		{
			Console.WriteLine ("FB.Feed: " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link);
			callback (new FBResult ("{\"id\":\"" + UserId + "_post\"}"));
		}
	}
}
