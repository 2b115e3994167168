using UnityEngine;

/// <summary>
/// Static fields hold settings shared across scenes; they are not serialized, so Inspector values
/// never override them.
/// </summary>
public class GlobalClass : MonoBehaviour {

	//camera animation
	public static readonly float SHIP_ASPECT_MULTIPLIER = 9.0f;
	public static readonly float CAM_FORCED_ASPECT = 0.656f;
	public static readonly float MAX_HEALTH = 100.0f;
	public static int SoundVoulme = 1;
	public static string SponsorLink = string.Empty; 
	public static string IxdetroLink = "http://www.gamestudio.example/talk_to_us.html";

	/// <summary>
	/// Only 1 or 2 are expected.
	/// </summary>
	public static int playerIndex; // 2 player game then play ID between 1, 2
	public static float aspectDiff; // used to calibrate hud to work with different aspects
}
