using UnityEngine;

/// <summary>
/// Starts loading the game as soon as it starts, without waiting for a press.
/// </summary>
public class PreloaderScreen : MonoBehaviour
{
	//private properties
	private bool isUpdateInput = true;
	
	//public methods	
	void Start()
	{
		GlobalClass.SponsorLink = "http://www.sponsor-games.example/arcade/featured-game?utm_source=SpaceGuardians&utm_medium=SpaceGuardians&utm_campaign=SpaceGuardians";
		// The main level loads 2.5 seconds later; a Start press while that load is pending schedules
		// no other.
		OnPlayPress();
	}
	
	private void StartPreloader()
	{
		Invoke("ShowThumbs", 1.0f);
	}
	
	private void loadMainGame()
	{
		// Loads the scene at build index 1.
		Application.LoadLevelAsync(1);
	}
	
	void Update()
	{
		if(isUpdateInput)
		{
			Update_Input();
		}
	}
	
	//private methods
	private void Update_Input()
	{
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray;
			RaycastHit hitInfo;
			Vector3 position = Input.mousePosition;
			
			ray = Camera.main.ScreenPointToRay(position);
			
			Transform hitObject = null;
			
			if(Physics.Raycast(ray, out hitInfo))
			{
				hitObject = hitInfo.transform;
			}
			
			if(hitObject != null)
			{
				if(hitObject.name == "Start")
				{
					OnPlayPress();
				
					return;
				}
				else if(hitObject.name == "Ixdetro")
				{
					Application.OpenURL(GlobalClass.IxdetroLink);
					return;
				}
			}
			
			// Any click that misses Start and Ixdetro, including empty space, opens this.
			Application.OpenURL(GlobalClass.SponsorLink);
			Debug.Log("goto link");
		}
	}

	private void OnPlayPress()
	{
		Debug.Log("test");
		if(!IsInvoking("loadMainGame"))
		{
			Invoke("loadMainGame", 2.5f);
		}
	}
	
}
