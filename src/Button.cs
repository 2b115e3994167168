/*
 * Scales a GUI element to 95% of its size while it is touched and restores the size on release.
 */
using UnityEngine;

public class Button : GUIBase
{
	public Vector3 initButtonScale;
	protected override void Start ()
	{
		base.Start ();
		// Read after base.Start, so the restored scale keeps the y stretch that GUIBase applies.
		initButtonScale = trans.localScale;
	}

	public void OnTouchDown(){
		trans.localScale = initButtonScale * 0.95f;
	}
	
	public void OnTouchRelease(){
		trans.localScale = initButtonScale;
	}

	void Update ()
	{
	}
}
