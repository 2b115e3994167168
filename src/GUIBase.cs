/*
 * Stretches each GUI element's y scale by 1.5 times the aspect difference that GuiController
 * records when it forces the camera aspect.
 */
using UnityEngine;

public class GUIBase : MonoBehaviour
{

	protected Transform trans;
	
	protected virtual void Start ()
	{
		trans = transform;
		Vector3 tempScale = transform.localScale;
		// For example, an aspectDiff of 0.2 adds 0.3 to y, and a negative difference shrinks it.
		tempScale.y += (3.0f / 2) * GlobalClass.aspectDiff;
		
		trans.localScale = tempScale; 
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
