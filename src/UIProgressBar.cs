using UnityEngine;

/// <summary>
/// A bar that shows Percentage (0 to 1) of its length: its x scale is the scale it had at Awake times
/// the percentage.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
	private Transform trans;
	private Vector3 fullScale;

	void Awake ()
	{
		trans = transform;
		fullScale = trans.localScale;
	}

	public float Percentage {
		set { trans.localScale = new Vector3 (fullScale.x * value, fullScale.y, fullScale.z); }
	}
}
