/*
 * Forces the GUI camera to GlobalClass.CAM_FORCED_ASPECT in Awake. It records how far the device
 * aspect was from that value in GlobalClass.aspectDiff, which GUIBase uses to stretch elements.
 */
using UnityEngine;

public class GuiController : MonoBehaviour
{
	static GuiController guiController;
	private Camera guiCam;

	public static GuiController GetInstance ()
	{
		return guiController;
	}
	
	void Awake ()
	{
		guiController = this;
		guiCam = GetComponent<Camera> ();
		float prev = guiCam.aspect;
		guiCam.aspect = GlobalClass.CAM_FORCED_ASPECT;
		// For example, a device aspect of 1.0 against a forced 0.8 gives an aspectDiff of 0.2.
		GlobalClass.aspectDiff = prev - GlobalClass.CAM_FORCED_ASPECT;
	}
	
	public Camera GetGuiCam ()
	{
		return guiCam; 	
	}
}
