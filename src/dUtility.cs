/*
 * Static helpers that map screen size to scale factors and screen pixels to world lengths.
 */
using UnityEngine;

public class dUtility
{
	public const float PIXEL_UNIT = 1f/32f;
	public static float pixelToUnit = dUtility.PIXEL_UNIT;

	public static Vector2 scale = Vector2.one;
	public static float minScale = 1;

	public static void SetScale()
	{
		// Ratios against a 480×320 reference; a 960×640 screen gives (2, 2) and minScale 2.
		scale.x = (float)Screen.width/480;
		scale.y = (float)Screen.height/320;
		minScale = Mathf.Min(scale.x,scale.y);
	}

	public static float PixelToUnit(Camera cam, float z)
	{
		if(cam == null)
		{
			cam = Camera.main;
		}

		// Turns the world z into a depth from the camera, then measures the world distance between
		// two screen points one pixel apart at that depth.
		z-=cam.transform.position.z;

		Vector3 lengthVec = cam.ScreenToWorldPoint(new Vector3(0,0,z)) - cam.ScreenToWorldPoint(new Vector3(1,0,z));

		return lengthVec.magnitude;
	}
}
