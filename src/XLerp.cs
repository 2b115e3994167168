/*
 * Scrolls this object's material texture vertically whenever its renderer is enabled.
 */
using UnityEngine;

public class XLerp : MonoBehaviour
{
	//private properties
	private Material thisMaterial;
	
	//public properties
	public float lerpRate = 0.1f;
	
	//public methods
	void Start()
	{
		thisMaterial = gameObject.renderer.material;
	}
	
	void Update()
	{
		if(gameObject.renderer.enabled)
		{
			// The offset grows from game start, not from enabling: at 10 s with a rate of 0.1 it
			// is 1.0.
			float yOffset = Time.time * lerpRate;
			thisMaterial.mainTextureOffset = new Vector2(0.0f, yOffset);
		}
	}
}
