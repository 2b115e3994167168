using UnityEngine;

public class FPS : MonoBehaviour
{

	public GUIText fpsText;
	int frames = 0;
	float timeleft;
	public float updateInterval = 0.5F;

	void Start()
	{
		timeleft = updateInterval;

	}

	void Update()
	{
		timeleft -= Time.deltaTime;
		frames++;

		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			timeleft = updateInterval;
			// Frames counted over one interval, divided by its length, e.g. 30 / 0.5 = 60.
			frames = (int)(frames / updateInterval);
			fpsText.text = frames.ToString();
			frames = 0;
		}
	}
}
